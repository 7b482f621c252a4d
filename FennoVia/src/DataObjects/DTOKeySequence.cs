/*
 * Holds a named key sequence entry as a data transfer object with Code, Name and Value strings.
 * Each setter saves a differing value and raises its DirtyFields flag. The constructor must call
 * ResetDirtyFields before any setter dereferences that flags object.
 */
namespace FennoVia.DataObjects
{
    public class DTOKeySequence: LWDataTransferObject
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myValue;
        public DTOKeySequence()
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
        public string Value
        {
            get {return myValue;}
            set
            {
                // Setting Value to null on a new instance does not flag it, since the field
                // already holds null, but setting an empty string does.
                if (myValue != value)
                {
                    myValue = value;
                    DirtyFields.Value = true;
                }
            }
        }
        /// <summary>
        /// Replaces the flags object, so all three flags read false afterwards while Code, Name and
        /// Value stay as set.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool Value { get; set; }
        }
    }
}
