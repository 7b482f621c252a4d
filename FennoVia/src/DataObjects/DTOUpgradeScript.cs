/*
 * Records an upgrade script's code, name, script name, hash and module as strings. Each differing
 * assignment is stored and raises its flag in DirtyFields. The constructor builds an all-false
 * flag set through ResetDirtyFields, and a later reset replaces it.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOUpgradeScript : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myScriptName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myScriptHash;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myModule;

        public DTOUpgradeScript()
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

        public string ScriptName
        {
            get { return this.myScriptName; }
            set
            {
                // ScriptName and ScriptHash have separate flags. A new hash for the same script
                // name therefore shows up only as ScriptHash being dirty.
                if (this.myScriptName != value)
                {
                    this.myScriptName = value;
                    this.DirtyFields.ScriptName = true;
                }
            }
        }

        public string ScriptHash
        {
            get { return this.myScriptHash; }
            set
            {
                // The hash is compared with case-sensitive ordinal string equality, so the same
                // hash written in different letter case counts as a change.
                if (this.myScriptHash != value)
                {
                    this.myScriptHash = value;
                    this.DirtyFields.ScriptHash = true;
                }
            }
        }

        public string Module
        {
            get { return this.myModule; }
            set
            {
                // Module is a plain string with no link to any module object. Any differing text,
                // null included, raises the flag.
                if (this.myModule != value)
                {
                    this.myModule = value;
                    this.DirtyFields.Module = true;
                }
            }
        }

        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// Holds five flags, one per property. Each stays true until ResetDirtyFields swaps in a
        /// new instance.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool ScriptName { get; set; }
            public bool ScriptHash { get; set; }
            public bool Module { get; set; }
        }
    }
}
