/*
 * Holds a user license's code and name with an employee ID, an IP switch, a license set name, a
 * terminal code, a user name and last-modified text. Each setter stores a differing value and
 * raises the matching DirtyFields flag. EmployeeID is nullable and uses a null-aware comparison,
 * while IsIP is a plain bool compared directly. The constructor calls ResetDirtyFields so all
 * flags exist and start false before the first assignment.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOUserLicense : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myName;
        /// <summary>
        /// Being nullable, this keeps "no employee" apart from an employee ID of 0, and the setter
        /// treats the two as different.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myEmployeeID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myIsIP;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLicenseSetName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myTerminalCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myUserName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLastModif;

        public DTOUserLicense()
        {
            this.ResetDirtyFields();
        }

        public DirtyFieldsClass DirtyFields { get; private set; }

        public string Code
        {
            get { return this.myCode; }
            set
            {
                if (this.myCode != value)
                {
                    this.myCode = value;
                    this.DirtyFields.Code = true;
                }
            }
        }

        public string Name
        {
            get { return this.myName; }
            set
            {
                if (this.myName != value)
                {
                    this.myName = value;
                    this.DirtyFields.Name = true;
                }
            }
        }

        public int? EmployeeID
        {
            get { return this.myEmployeeID; }
            set
            {
                int? nullable1 = this.myEmployeeID;
                int? nullable2 = value;
                // Stored null and new 0 both give 0 from GetValueOrDefault, but HasValue differs.
                // The test yields 0, so 0 is stored and EmployeeID is flagged. Stored 0 and new 0
                // yield 1, and nothing happens.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myEmployeeID = value;
                    this.DirtyFields.EmployeeID = true;
                }
            }
        }

        public bool IsIP
        {
            get { return this.myIsIP; }
            set
            {
                // IsIP starts false, so assigning false to a new object leaves its flag down. Only
                // true, or a later switch back, raises it.
                if (this.myIsIP != value)
                {
                    this.myIsIP = value;
                    this.DirtyFields.IsIP = true;
                }
            }
        }

        public string LicenseSetName
        {
            get { return this.myLicenseSetName; }
            set
            {
                // LicenseSetName and TerminalCode are plain text compared by string content. The
                // setters do not check them against any license set or terminal.
                if (this.myLicenseSetName != value)
                {
                    this.myLicenseSetName = value;
                    this.DirtyFields.LicenseSetName = true;
                }
            }
        }

        public string TerminalCode
        {
            get { return this.myTerminalCode; }
            set
            {
                if (this.myTerminalCode != value)
                {
                    this.myTerminalCode = value;
                    this.DirtyFields.TerminalCode = true;
                }
            }
        }

        public string UserName
        {
            get { return this.myUserName; }
            set
            {
                if (this.myUserName != value)
                {
                    this.myUserName = value;
                    this.DirtyFields.UserName = true;
                }
            }
        }

        public string LastModif
        {
            get { return this.myLastModif; }
            set
            {
                if (this.myLastModif != value)
                {
                    this.myLastModif = value;
                    this.DirtyFields.LastModif = true;
                }
            }
        }

        /// <summary>
        /// Clears all eight flags and leaves the stored code, name, IDs and texts as they are.
        /// </summary>
        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// Holds one flag per tracked property. Each flag stays true after its first real change
        /// until the next reset, even if the value is later set back.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool EmployeeID { get; set; }
            public bool IsIP { get; set; }
            public bool LicenseSetName { get; set; }
            public bool TerminalCode { get; set; }
            public bool UserName { get; set; }
            public bool LastModif { get; set; }
        }
    }
}
