/*
 * Holds one valid value of a user field and records which properties have changed. Each setter
 * stores the value and raises its flag in DirtyFields only when the new value differs from the old
 * one. The constructor calls ResetDirtyFields, so every flag starts false.
 */
using System;
using System.Diagnostics;

namespace FennoVia.DataObjects
{
	public class DTOUserFieldValidValue : LWDataTransferObject 
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string myTable;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private short myField;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private short myIndex;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string myValue;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string myDescription;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? myDateValue;


		public DTOUserFieldValidValue()
		{
			ResetDirtyFields();
		}

		public DirtyFieldsClass DirtyFields { get; private set; }

		public string Table
		{
			get { return myTable;}
			set {
				// Uses string equality, so assigning an equal string leaves the flag alone. A
				// raised flag stays true even if the old value is later restored.
				if(myTable!=value) {
					myTable = value;
					DirtyFields.Table = true;
				}
			}
		}

		public short Field
		{
			get { return myField;}
			set {
				if(myField!=value) {
					myField = value;
					DirtyFields.Field = true;
				}
			}
		}

		public short Index
		{
			get { return myIndex;}
			set {
				// A new object holds 0 here, so setting Index to 0 does not mark it dirty, while
				// setting it to 1 does.
				if(myIndex!=value) {
					myIndex = value;
					DirtyFields.Index = true;
				}
			}
		}

		public string Value
		{
			get { return myValue;}
			set {
				if(myValue!=value) {
					myValue = value;
					DirtyFields.Value = true;
				}
			}
		}

		public string Description
		{
			get { return myDescription;}
			set {
				if(myDescription!=value) {
					myDescription = value;
					DirtyFields.Description = true;
				}
			}
		}

		public DateTime? DateValue
		{
			get { return myDateValue;}
			set {
				// Nullable comparison: null to null is no change, while null to any date is a
				// change.
				if(myDateValue!=value) {
					myDateValue = value;
					DirtyFields.DateValue = true;
				}
			}
		}



		/// <summary>
		/// Replaces the flag object with a new one, clearing every flag at once.
		/// </summary>
		public override void ResetDirtyFields()
		{
			DirtyFields = new DirtyFieldsClass();
		}

		public class DirtyFieldsClass 
		{
			public bool Table { get; set; }
			public bool Field { get; set; }
			public bool Index { get; set; }
			public bool Value { get; set; }
			public bool Description { get; set; }
			public bool DateValue { get; set; }
		}
	}



}
