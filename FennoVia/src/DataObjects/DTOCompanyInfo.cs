/*
 * Carries company-level values as a data transfer object. Its setters store a value and mark its
 * DirtyFields flag only when it differs from the current one, so after construction or
 * ResetDirtyFields only changed properties are flagged.
 */
using System;
namespace FennoVia.DataObjects
{
    public class DTOCompanyInfo: LWDataTransferObject
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myLanguageOnCreateCompany;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myInstallationNumber;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int myVersion;
        public DTOCompanyInfo()
        {
            ResetDirtyFields();
        }
        public DirtyFieldsClass DirtyFields {get;private set;}
        public int? LanguageOnCreateCompany
        {
            get {return myLanguageOnCreateCompany;}
            set
            {
                // Nullable comparison treats null as different from any number, so going from null
                // to 0 raises the flag, while assigning null again does not.
                if (myLanguageOnCreateCompany != value)
                {
                    myLanguageOnCreateCompany = value;
                    DirtyFields.LanguageOnCreateCompany = true;
                }
            }
        }
        public string InstallationNumber
        {
            get {return myInstallationNumber;}
            set
            {
                if (myInstallationNumber != value)
                {
                    myInstallationNumber = value;
                    DirtyFields.InstallationNumber = true;
                }
            }
        }
        /// <summary>
        /// Version starts at 0, so setting it to 0 on a fresh instance is not recorded as a change.
        /// </summary>
        public int Version
        {
            get {return myVersion;}
            set
            {
                if (myVersion != value)
                {
                    myVersion = value;
                    DirtyFields.Version = true;
                }
            }
        }
        /// <summary>
        /// Swapping in a new flags object clears all three flags without touching the stored
        /// values.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
        public class DirtyFieldsClass
        {
            public bool LanguageOnCreateCompany { get; set; }
            public bool InstallationNumber { get; set; }
            public bool Version { get; set; }
        }
    }
}
