/*
 * Links a resource identifier to an item code in a transfer object. Each of its two string setters
 * stores a new value and flags it on DirtyFields only when the content differs. ResetDirtyFields,
 * called by the constructor, creates the flag object the setters need and later clears both flags
 * together.
 */
using System.Diagnostics;


namespace ValdeNia.DataObjects
{
    public class DTOResourcesFixedAsset : FennoVia.LWDataTransferObject
    {
        public DTOResourcesFixedAsset()
        {
            ResetDirtyFields();
        }
        #region DirtyFields

        public DirtyFieldsClass DirtyFields { get; private set; }

        public new class DirtyFieldsClass
        {
            public bool InternalResourceID { get; set; }
            public bool ItemCode { get; set; }
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myInternalResourceID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myItemCode;

        public string InternalResourceID
        {
            get
            {
                return this.myInternalResourceID;
            }
            set
            {
                if ((this.myInternalResourceID != value))
                {
                    this.myInternalResourceID = value;
                    DirtyFields.InternalResourceID = true;
                }
            }
        }

        /// <summary>
        /// Assigning the current code again leaves DirtyFields.ItemCode as it was.
        /// </summary>
        public string ItemCode
        {
            get
            {
                return this.myItemCode;
            }
            set
            {
                if ((this.myItemCode != value))
                {
                    this.myItemCode = value;
                    DirtyFields.ItemCode = true;
                }
            }
        }

        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

    }
}
