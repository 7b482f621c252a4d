/*
 * Holds one license set as a change-tracking transfer object. Each tracked property keeps its
 * value in a private backing field. A setter that receives a value different from the stored one
 * writes it and raises the matching flag in DirtyFields. The constructor builds that flag set
 * through ResetDirtyFields, so every flag starts false, and each later reset swaps in a new
 * all-false set. Strings are compared with the string inequality operator, while nullable numbers
 * and dates use an explicit HasValue and value check, so a move between null and a value counts as
 * a change.
 */
using FennoVia.BusinessObjects;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOLicenseSet : LWDataTransferObject
    {
        /// <summary>
        /// Backing fields start at their defaults, which is null for the strings and nullable
        /// types. Assigning null to a freshly built object therefore leaves that property's flag
        /// false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myExpirationDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myHardwareAndOtherKeys;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLicenseExtCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myLicenseFormatVersion;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLicenseType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myModuleTokenList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myNumberOfEmployees;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myNumberOfTerminals;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myNumberOfUsers;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mySignature;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mySignatureKeyID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myStartDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myVersion;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLastModif;

        /// <summary>
        /// These five auto-properties sit outside the dirty-flag scheme. Assigning them never
        /// touches DirtyFields, and DirtyFieldsClass has no entries for them.
        /// </summary>
        public string _ErrorMessage { get; set; }
        public int _AllocatedUsersCount { get; set; }
        public int _AllocatedTerminalsCount { get; set; }
        public int _AllocatedEmployeesCount { get; set; }
        public BOLicenseSet.LWHardwareLicenseInfo _HardwareInfo { get; set; }

        /// <summary>
        /// The flag set must exist before any tracked setter runs, because each setter writes to
        /// DirtyFields without a null check. Building it here also means a new object reports no
        /// changes.
        /// </summary>
        public DTOLicenseSet()
        {
            this.ResetDirtyFields();
        }

        /// <summary>
        /// Only ResetDirtyFields replaces this instance. Code that kept a reference to the earlier
        /// instance still sees the old flags after a reset.
        /// </summary>
        public DirtyFieldsClass DirtyFields { get; private set; }

        public string Code
        {
            get { return this.myCode; }
            set
            {
                // String inequality compares contents, so an equal string from another source
                // leaves the flag alone. Null and an empty string count as different and do raise
                // it.
                if (this.myCode != value)
                {
                    this.myCode = value;
                    // The flag is only ever set to true here. Assigning the original value back
                    // later does not lower it, so the flag means "changed since the last reset"
                    // rather than "differs from the first value".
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

        public DateTime? ExpirationDate
        {
            get { return this.myExpirationDate; }
            set
            {
                DateTime? nullable1 = this.myExpirationDate;
                DateTime? nullable2 = value;
                // The nested conditional yields 1 (changed) when exactly one side has a value, or
                // when both have values that differ. Two nulls or two equal dates yield 0. For
                // example, stored null and a new value present gives differing HasValue, so the
                // result is 1 and the date is written and flagged.
                if ((nullable1.HasValue == nullable2.HasValue ? (nullable1.HasValue ? (nullable1.GetValueOrDefault() != nullable2.GetValueOrDefault() ? 1 : 0) : 0) : 1) != 0)
                {
                    this.myExpirationDate = value;
                    this.DirtyFields.ExpirationDate = true;
                }
            }
        }

        public string HardwareAndOtherKeys
        {
            get { return this.myHardwareAndOtherKeys; }
            set
            {
                if (this.myHardwareAndOtherKeys != value)
                {
                    this.myHardwareAndOtherKeys = value;
                    this.DirtyFields.HardwareAndOtherKeys = true;
                }
            }
        }

        public string LicenseExtCode
        {
            get { return this.myLicenseExtCode; }
            set
            {
                if (this.myLicenseExtCode != value)
                {
                    this.myLicenseExtCode = value;
                    this.DirtyFields.LicenseExtCode = true;
                }
            }
        }

        public int? LicenseFormatVersion
        {
            get { return this.myLicenseFormatVersion; }
            set
            {
                int? nullable1 = this.myLicenseFormatVersion;
                int? nullable2 = value;
                // This test runs the other way: it yields 1 (unchanged) only when the
                // default-filled values match and both HasValue flags match, and the body runs on
                // 0. For example, stored null and new 0 both give 0 from GetValueOrDefault, but
                // HasValue differs, so the result is 0 and the 0 is stored and flagged.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myLicenseFormatVersion = value;
                    this.DirtyFields.LicenseFormatVersion = true;
                }
            }
        }

        public string LicenseType
        {
            get { return this.myLicenseType; }
            set
            {
                if (this.myLicenseType != value)
                {
                    this.myLicenseType = value;
                    this.DirtyFields.LicenseType = true;
                }
            }
        }

        public string ModuleTokenList
        {
            get { return this.myModuleTokenList; }
            set
            {
                if (this.myModuleTokenList != value)
                {
                    this.myModuleTokenList = value;
                    this.DirtyFields.ModuleTokenList = true;
                }
            }
        }

        public int? NumberOfEmployees
        {
            get { return this.myNumberOfEmployees; }
            set
            {
                int? nullable1 = this.myNumberOfEmployees;
                int? nullable2 = value;
                // Stored 5 and new 5 yields 1, so nothing is written and NumberOfEmployees stays
                // unflagged.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myNumberOfEmployees = value;
                    this.DirtyFields.NumberOfEmployees = true;
                }
            }
        }

        public int? NumberOfTerminals
        {
            get { return this.myNumberOfTerminals; }
            set
            {
                int? nullable1 = this.myNumberOfTerminals;
                int? nullable2 = value;
                // Stored 3 and new null give 3 and 0 from GetValueOrDefault, which differ. The
                // result is 0, so clearing the terminal count is recorded as a change.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myNumberOfTerminals = value;
                    this.DirtyFields.NumberOfTerminals = true;
                }
            }
        }

        public int? NumberOfUsers
        {
            get { return this.myNumberOfUsers; }
            set
            {
                int? nullable1 = this.myNumberOfUsers;
                int? nullable2 = value;
                // When both are null, the values 0 and 0 match and HasValue matches. Re-assigning
                // null to NumberOfUsers is therefore treated as no change.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myNumberOfUsers = value;
                    this.DirtyFields.NumberOfUsers = true;
                }
            }
        }

        public string Signature
        {
            get { return this.mySignature; }
            set
            {
                // Each property has its own flag, so setting Signature raises nothing for
                // SignatureKeyID, even when the two are assigned together.
                if (this.mySignature != value)
                {
                    this.mySignature = value;
                    this.DirtyFields.Signature = true;
                }
            }
        }

        public string SignatureKeyID
        {
            get { return this.mySignatureKeyID; }
            set
            {
                if (this.mySignatureKeyID != value)
                {
                    this.mySignatureKeyID = value;
                    this.DirtyFields.SignatureKeyID = true;
                }
            }
        }

        public DateTime? StartDate
        {
            get { return this.myStartDate; }
            set
            {
                DateTime? nullable1 = this.myStartDate;
                DateTime? nullable2 = value;
                // This uses the same two-level test as ExpirationDate. When both dates are present
                // but differ, the inner check gives 1 and the new start date is stored.
                if ((nullable1.HasValue == nullable2.HasValue ? (nullable1.HasValue ? (nullable1.GetValueOrDefault() != nullable2.GetValueOrDefault() ? 1 : 0) : 0) : 1) != 0)
                {
                    this.myStartDate = value;
                    this.DirtyFields.StartDate = true;
                }
            }
        }

        public int? Version
        {
            get { return this.myVersion; }
            set
            {
                int? nullable1 = this.myVersion;
                int? nullable2 = value;
                // Version is tracked like the counts above, and setting it leaves
                // LicenseFormatVersion's flag untouched.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myVersion = value;
                    this.DirtyFields.Version = true;
                }
            }
        }

        public string LastModif
        {
            get { return this.myLastModif; }
            set
            {
                // LastModif is held as text rather than a date, so its change test is the string
                // comparison, not the nullable date check used for StartDate and ExpirationDate.
                if (this.myLastModif != value)
                {
                    this.myLastModif = value;
                    this.DirtyFields.LastModif = true;
                }
            }
        }

        /// <summary>
        /// Swaps in a new DirtyFieldsClass, which clears every flag at once. The values already in
        /// the backing fields are kept.
        /// </summary>
        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// Holds one boolean per tracked property, with the same name. Adding a tracked property
        /// needs a matching flag here and a setter that raises it.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool Description { get; set; }
            public bool ExpirationDate { get; set; }
            public bool HardwareAndOtherKeys { get; set; }
            public bool LicenseExtCode { get; set; }
            public bool LicenseFormatVersion { get; set; }
            public bool LicenseType { get; set; }
            public bool ModuleTokenList { get; set; }
            public bool NumberOfEmployees { get; set; }
            public bool NumberOfTerminals { get; set; }
            public bool NumberOfUsers { get; set; }
            public bool Signature { get; set; }
            public bool SignatureKeyID { get; set; }
            public bool StartDate { get; set; }
            public bool Version { get; set; }
            public bool LastModif { get; set; }
        }
    }
}
