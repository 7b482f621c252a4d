/*
 * Holds a stored query with its key, category and description as a change-tracking transfer
 * object. Each setter compares the new value with the current one, stores only a difference and
 * raises that property's flag in DirtyFields. The constructor builds the all-false flag set
 * through ResetDirtyFields.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOQuery : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myInternalKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myQueryCategory;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myQueryDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myQuery;

        /// <summary>
        /// Without this call DirtyFields would be null, and the first tracked assignment would
        /// throw a NullReferenceException.
        /// </summary>
        public DTOQuery()
        {
            this.ResetDirtyFields();
        }

        public DirtyFieldsClass DirtyFields { get; private set; }

        public int InternalKey
        {
            get { return this.myInternalKey; }
            set
            {
                // InternalKey starts at 0, so an object whose key is set to 0 looks unchanged. Any
                // other key raises the flag.
                if (this.myInternalKey != value)
                {
                    this.myInternalKey = value;
                    this.DirtyFields.InternalKey = true;
                }
            }
        }

        public int QueryCategory
        {
            get { return this.myQueryCategory; }
            set
            {
                // QueryCategory is a plain int compared by value. The setter does not check it
                // against any category list.
                if (this.myQueryCategory != value)
                {
                    this.myQueryCategory = value;
                    this.DirtyFields.QueryCategory = true;
                }
            }
        }

        public string QueryDescription
        {
            get { return this.myQueryDescription; }
            set
            {
                if (this.myQueryDescription != value)
                {
                    this.myQueryDescription = value;
                    this.DirtyFields.QueryDescription = true;
                }
            }
        }

        public string Query
        {
            get { return this.myQuery; }
            set
            {
                // The query text is compared as a whole, case-sensitive string. A change in letter
                // case or whitespace alone still counts as a change.
                if (this.myQuery != value)
                {
                    this.myQuery = value;
                    this.DirtyFields.Query = true;
                }
            }
        }

        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        public class DirtyFieldsClass
        {
            public bool InternalKey { get; set; }
            public bool QueryCategory { get; set; }
            public bool QueryDescription { get; set; }
            public bool Query { get; set; }
        }
    }
}
