/*
 * Names a user field by table and numeric field index, with a title and description. Flags in
 * DirtyFields track which of the four has changed since construction or the last ResetDirtyFields.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOUserField : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myTable;
        /// <summary>
        /// As a short, the field number ranges from -32768 to 32767. Wider integer values need an
        /// explicit conversion before assignment.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short myField;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myTitle;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myDescription;

        public DTOUserField()
        {
            this.ResetDirtyFields();
        }

        public DirtyFieldsClass DirtyFields { get; private set; }

        public string Table
        {
            get { return this.myTable; }
            set
            {
                if (this.myTable != value)
                {
                    this.myTable = value;
                    this.DirtyFields.Table = true;
                }
            }
        }

        public short Field
        {
            get { return this.myField; }
            set
            {
                // Field starts at 0, so setting 0 on a new object is no change. Setting 3 stores
                // it and raises the flag.
                if (this.myField != value)
                {
                    this.myField = value;
                    this.DirtyFields.Field = true;
                }
            }
        }

        public string Title
        {
            get { return this.myTitle; }
            set
            {
                // Title and Description are compared separately. Setting the same text into both
                // raises each flag only if it differed from that property's own stored value.
                if (this.myTitle != value)
                {
                    this.myTitle = value;
                    this.DirtyFields.Title = true;
                }
            }
        }

        public string Description
        {
            get { return this.myDescription; }
            set
            {
                if (this.myDescription != value)
                {
                    this.myDescription = value;
                    this.DirtyFields.Description = true;
                }
            }
        }

        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        public class DirtyFieldsClass
        {
            public bool Table { get; set; }
            public bool Field { get; set; }
            public bool Title { get; set; }
            public bool Description { get; set; }
        }
    }
}
