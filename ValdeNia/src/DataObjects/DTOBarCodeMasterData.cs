/*
 * Holds a barcode master-data record that links a barcode to an item number and a unit-of-measure
 * entry, with nullable creation and update dates. Every setter stores the new value and sets the
 * property's DirtyFields flag only when that value differs from the stored one. After construction
 * or ResetDirtyFields, the flags show which properties have since been given a different value.
 * Backing fields are hidden from the debugger, so only the properties appear there.
 */
using System;

using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOBarCodeMasterData : LWDataTransferObject
    {
        #region Constructors and Destructors
        public DTOBarCodeMasterData()
        {
            // DirtyFields must exist before any setter runs, or the first assignment throws.
            ResetDirtyFields();
        }
        #endregion


        #region Properties
        public DirtyFieldsClass DirtyFields { get; private set; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myBarCodeAbsEntry;
        public int BarCodeAbsEntry
        {
            get
            {
                return myBarCodeAbsEntry;
            }
            set
            {
                // BarCodeAbsEntry and UoMAbsEntry are plain ints starting at 0, so assigning 0 to
                // a new object is not flagged, while any other number is.
                if (myBarCodeAbsEntry != value)
                {
                    myBarCodeAbsEntry = value;
                    DirtyFields.BarCodeAbsEntry = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBarCodeCode;
        public string BarCodeCode
        {
            get
            {
                return myBarCodeCode;
            }
            set
            {
                // String comparison is by content: re-assigning an equal code leaves the flag
                // false, but switching between null and an empty string sets it.
                if (myBarCodeCode != value)
                {
                    myBarCodeCode = value;
                    DirtyFields.BarCodeCode = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBarCodeName;
        public string BarCodeName
        {
            get
            {
                return myBarCodeName;
            }
            set
            {
                if (myBarCodeName != value)
                {
                    myBarCodeName = value;
                    DirtyFields.BarCodeName = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myItemNo;
        public string ItemNo
        {
            get
            {
                return myItemNo;
            }
            set
            {
                if (myItemNo != value)
                {
                    myItemNo = value;
                    DirtyFields.ItemNo = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myUoMAbsEntry;
        public int UoMAbsEntry
        {
            get
            {
                return myUoMAbsEntry;
            }
            set
            {
                if (myUoMAbsEntry != value)
                {
                    myUoMAbsEntry = value;
                    DirtyFields.UoMAbsEntry = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myDateOfUpdate;
        public DateTime? DateOfUpdate
        {
            get
            {
                return myDateOfUpdate;
            }
            set
            {
                // DateTime? comparison uses ticks only and ignores Kind, so replacing a local time
                // with a UTC value of the same ticks is not flagged. Null to any date is flagged.
                if (myDateOfUpdate != value)
                {
                    myDateOfUpdate = value;
                    DirtyFields.DateOfUpdate = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myCreationDate;
        public DateTime? CreationDate
        {
            get
            {
                return myCreationDate;
            }
            set
            {
                if (myCreationDate != value)
                {
                    // Once raised, a flag stays true until ResetDirtyFields. Setting CreationDate
                    // to a new date and then back to the old one leaves the flag set.
                    myCreationDate = value;
                    DirtyFields.CreationDate = true;
                }
            }
        }

        #endregion


        #region Public methods
        public override void ResetDirtyFields()
        {
            // The new object has every flag false, since bool auto-properties default to false.
            DirtyFields = new DirtyFieldsClass();
        }
        #endregion


        #region Nested Classes

        public class DirtyFieldsClass
        {
            #region Constructors and Destructors
            public DirtyFieldsClass()
            {
            }
            #endregion


            #region Properties
            public bool BarCodeAbsEntry { get; set; }

            public bool BarCodeCode { get; set; }

            public bool BarCodeName { get; set; }

            public bool ItemNo { get; set; }

            public bool UoMAbsEntry { get; set; }

            public bool DateOfUpdate { get; set; }

            public bool CreationDate { get; set; }
            #endregion
        }
        #endregion
    }
}
