/*
 * Carries a module's code, name and version as a change-tracking transfer object. Each setter
 * stores a differing value and raises the matching flag in DirtyFields. The constructor creates
 * the flags through ResetDirtyFields, and a later reset replaces them with an all-false set.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOModuleVersion : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myVersion;

        public DTOModuleVersion()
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

        public int Version
        {
            get { return this.myVersion; }
            set
            {
                // Version is a plain int that starts at 0. Assigning 0 to a new object is seen as
                // no change and leaves the flag false, while assigning 1 raises it.
                if (this.myVersion != value)
                {
                    this.myVersion = value;
                    this.DirtyFields.Version = true;
                }
            }
        }

        /// <summary>
        /// Clears the flags only; Code, Name and Version keep their values.
        /// </summary>
        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool Version { get; set; }
        }
    }
}
