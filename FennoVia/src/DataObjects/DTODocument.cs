/*
 * Holds a document entry as a data transfer object with three string properties. Each setter
 * stores a new value and flags it in DirtyFields only when it differs from the current one. The
 * constructor creates the flags object first, and ResetDirtyFields clears all flags while keeping
 * the values.
 */
namespace FennoVia.DataObjects
{
    public class DTODocument: LWDataTransferObject
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myReportBinaryData;
        public DTODocument()
        {
            ResetDirtyFields();
        }
        public DirtyFieldsClass DirtyFields {get;private set;}
        public string Code
        {
            get {return myCode;}
            set
            {
                if (myCode != value)
                {
                    myCode = value;
                    DirtyFields.Code = true;
                }
            }
        }
        public string Name
        {
            get {return myName;}
            set
            {
                if (myName != value)
                {
                    myName = value;
                    DirtyFields.Name = true;
                }
            }
        }
        public string ReportBinaryData
        {
            get {return myReportBinaryData;}
            set
            {
                // Compared as an ordinary string by content; the setter does not decode or check
                // it.
                if (myReportBinaryData != value)
                {
                    myReportBinaryData = value;
                    DirtyFields.ReportBinaryData = true;
                }
            }
        }
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
        /// <summary>
        /// Flags mirror Code, Name and ReportBinaryData and start false in every new instance.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool ReportBinaryData { get; set; }
        }
    }
}
