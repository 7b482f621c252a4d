/*
 * Holds one activity status record and tracks which of its properties were changed since
 * construction or the last reset. Each setter compares the incoming value with the stored one.
 * Only when they differ does it store the value and raise the matching flag in DirtyFields.
 * ResetDirtyFields clears every flag at once by replacing that flag object.
 */
using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOActivityStatus : LWDataTransferObject
    {
        #region Constructors and Destructors
        public DTOActivityStatus()
        {
            // Must run before any setter, because every setter writes to DirtyFields; without it
            // the first assignment would throw NullReferenceException.
            ResetDirtyFields();
        }
        #endregion


        #region Properties
        public DirtyFieldsClass DirtyFields { get; private set; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myStatusID;
        public int StatusID
        {
            get
            {
                return myStatusID;
            }
            set
            {
                // The field starts at 0, so setting StatusID to 0 on a new object leaves the flag
                // false. Setting 5 stores it and raises the flag, and setting 5 again does
                // nothing.
                if (myStatusID != value)
                {
                    myStatusID = value;
                    DirtyFields.StatusID = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myStatusName;
        public string StatusName
        {
            get
            {
                return myStatusName;
            }
            set
            {
                if (myStatusName != value)
                {
                    myStatusName = value;
                    DirtyFields.StatusName = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myStatusDescription;
        public string StatusDescription
        {
            get
            {
                return myStatusDescription;
            }
            set
            {
                if (myStatusDescription != value)
                {
                    myStatusDescription = value;
                    DirtyFields.StatusDescription = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? myLocked;
        public bool? Locked
        {
            get
            {
                return myLocked;
            }
            set
            {
                // Lifted comparison on bool?: null and false count as different, so changing null
                // to false marks Locked dirty, while null to null does not.
                if (myLocked != value)
                {
                    myLocked = value;
                    DirtyFields.Locked = true;
                }
            }
        }

        #endregion


        #region Public methods
        public override void ResetDirtyFields()
        {
            // Replaces the flag object rather than clearing it, so a reference to the earlier
            // DirtyFieldsClass keeps its old flags.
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
            public bool StatusID { get; set; }

            public bool StatusName { get; set; }

            public bool StatusDescription { get; set; }

            public bool Locked { get; set; }
            #endregion
        }

        #endregion
    }
}
