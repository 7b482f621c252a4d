/*
 * Holds a set of mobile configuration values as a data transfer object that records which of its
 * properties have changed since construction or the last reset. Each property setter compares the
 * incoming value with its private backing field. Only when they differ does it store the value and
 * raise the matching flag in the nested DirtyFieldsClass instance. The constructor calls
 * ResetDirtyFields before any setter can run, because every setter writes through DirtyFields and
 * would hit a null reference otherwise. Callers read DirtyFields to see which properties changed
 * and call ResetDirtyFields to start a new tracking round.
 */
namespace FennoVia.DataObjects
{
    public class DTOBXMobileGeneralConfig: LWDataTransferObject
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so inspecting an instance shows only the
        /// public properties, which return the same values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int myIdleTimeOutInSeconds;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool myLoginIsPasswordProtected;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int myScreenTimeOutInSeconds;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool myAutoAddTerminalLicences;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool myAutoAddEmployeeLicences;
        public DTOBXMobileGeneralConfig()
        {
            ResetDirtyFields();
        }
        /// <summary>
        /// Replaced as a whole by ResetDirtyFields rather than cleared flag by flag, so a reference
        /// to an earlier DirtyFields object keeps its old flags.
        /// </summary>
        public DirtyFieldsClass DirtyFields {get;private set;}
        public string Code
        {
            get {return myCode;}
            // Flags only go up here: setting Code to a new value and then back to its earlier one
            // leaves DirtyFields.Code true until the next reset.
            set
            {
                // String != compares contents, so assigning an equal string leaves the flag alone,
                // while null and an empty string count as different.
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
        public int IdleTimeOutInSeconds
        {
            get {return myIdleTimeOutInSeconds;}
            set
            {
                if (myIdleTimeOutInSeconds != value)
                {
                    myIdleTimeOutInSeconds = value;
                    DirtyFields.IdleTimeOutInSeconds = true;
                }
            }
        }
        public bool LoginIsPasswordProtected
        {
            get {return myLoginIsPasswordProtected;}
            set
            {
                if (myLoginIsPasswordProtected != value)
                {
                    myLoginIsPasswordProtected = value;
                    DirtyFields.LoginIsPasswordProtected = true;
                }
            }
        }
        public int ScreenTimeOutInSeconds
        {
            get {return myScreenTimeOutInSeconds;}
            set
            {
                if (myScreenTimeOutInSeconds != value)
                {
                    myScreenTimeOutInSeconds = value;
                    DirtyFields.ScreenTimeOutInSeconds = true;
                }
            }
        }
        public bool AutoAddTerminalLicences
        {
            get {return myAutoAddTerminalLicences;}
            set
            {
                if (myAutoAddTerminalLicences != value)
                {
                    myAutoAddTerminalLicences = value;
                    DirtyFields.AutoAddTerminalLicences = true;
                }
            }
        }
        public bool AutoAddEmployeeLicences
        {
            get {return myAutoAddEmployeeLicences;}
            set
            {
                if (myAutoAddEmployeeLicences != value)
                {
                    myAutoAddEmployeeLicences = value;
                    DirtyFields.AutoAddEmployeeLicences = true;
                }
            }
        }
        /// <summary>
        /// Overrides the base class member. A fresh DirtyFieldsClass has every flag false, so
        /// afterwards all properties count as unchanged while their values are kept.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
        /// <summary>
        /// Holds one flag per property of the outer class, with the same name. Adding a property
        /// means adding both a flag here and the assignment in its setter.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool IdleTimeOutInSeconds { get; set; }
            public bool LoginIsPasswordProtected { get; set; }
            public bool ScreenTimeOutInSeconds { get; set; }
            public bool AutoAddTerminalLicences { get; set; }
            public bool AutoAddEmployeeLicences { get; set; }
        }
    }
}
