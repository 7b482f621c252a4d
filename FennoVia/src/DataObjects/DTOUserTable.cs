/*
 * Carries one user table definition and tracks changed properties. A setter raises its DirtyFields
 * flag only when the value actually changes, and ResetDirtyFields, called by the constructor,
 * starts all flags false.
 */
using System.Diagnostics;

namespace FennoVia.DataObjects
{
	public class DTOUserTable : LWDataTransferObject 
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string myTableName;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string myDescription;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? myTableNumber;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private VVObjectType? myObjectType;


		public DTOUserTable()
		{
			ResetDirtyFields();
		}

		public DirtyFieldsClass DirtyFields { get; private set; }

		public string TableName
		{
			get { return myTableName;}
			set {
				if(myTableName!=value) {
					myTableName = value;
					DirtyFields.TableName = true;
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
		public int? TableNumber
		{
			get { return myTableNumber;}
			set {
				// A new object holds null, so assigning null leaves TableNumber clean, while
				// changing 5 to null marks it dirty.
				if(myTableNumber!=value) {
					myTableNumber = value;
					DirtyFields.TableNumber = true;
				}
			}
		}
		public VVObjectType? ObjectType
		{
			get { return myObjectType;}
			set {
				if(myObjectType!=value) {
					myObjectType = value;
					DirtyFields.ObjectType = true;
				}
			}
		}



		/// <summary>
		/// Swaps in a fresh flag object, clearing all four flags.
		/// </summary>
		public override void ResetDirtyFields()
		{
			DirtyFields = new DirtyFieldsClass();
		}

		public class DirtyFieldsClass 
		{
			public bool TableName { get; set; }
			public bool Description { get; set; }
			public bool TableNumber { get; set; }
			public bool ObjectType { get; set; }
		}

		/// <summary>
		/// Values run from 0 to 4. ObjectType stays null until it is set, which is distinct from
		/// NoObject.
		/// </summary>
		public enum VVObjectType { NoObject = 0, MasterData = 1, MasterDataRows = 2, Document = 3, DocumentRows = 4 }
	}



}
