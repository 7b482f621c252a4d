/*
 * Holds one query category's numeric ID and name. It tracks which of the two has been given a
 * different value since construction or the last ResetDirtyFields.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOQueryCategory : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myCategoryID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCategoryName;

        public DTOQueryCategory()
        {
            this.ResetDirtyFields();
        }

        public DirtyFieldsClass DirtyFields { get; private set; }

        public int CategoryID
        {
            get { return this.myCategoryID; }
            set
            {
                // A new object has CategoryID 0, so setting 0 leaves the flag false. Setting 7
                // stores it and raises CategoryID.
                if (this.myCategoryID != value)
                {
                    this.myCategoryID = value;
                    this.DirtyFields.CategoryID = true;
                }
            }
        }

        public string CategoryName
        {
            get { return this.myCategoryName; }
            set
            {
                // The name starts as null, so assigning an empty name to a new object counts as a
                // change.
                if (this.myCategoryName != value)
                {
                    this.myCategoryName = value;
                    this.DirtyFields.CategoryName = true;
                }
            }
        }

        public override void ResetDirtyFields()
        {
            // Resets both flags to false without touching the ID or name.
            this.DirtyFields = new DirtyFieldsClass();
        }

        public class DirtyFieldsClass
        {
            public bool CategoryID { get; set; }
            public bool CategoryName { get; set; }
        }
    }
}
