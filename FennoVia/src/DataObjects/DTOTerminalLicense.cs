/*
 * Describes a terminal license entry as a change-tracking transfer object. Every property is a
 * string compared with its current value; a differing value is stored and its flag in DirtyFields
 * is raised. ResetDirtyFields, which the constructor calls first, clears all flags at once.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOTerminalLicense : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myComment;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myIPAddress;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLastModif;

        /// <summary>
        /// Calls ResetDirtyFields so the flag set exists before an object initializer assigns any
        /// property.
        /// </summary>
        public DTOTerminalLicense()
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

        public string Comment
        {
            get { return this.myComment; }
            set
            {
                if (this.myComment != value)
                {
                    this.myComment = value;
                    this.DirtyFields.Comment = true;
                }
            }
        }

        public string IPAddress
        {
            get { return this.myIPAddress; }
            set
            {
                // IPAddress is kept as free text, and the setter does no parsing or format check.
                // Any string, including an empty one, is stored and flagged when it differs.
                if (this.myIPAddress != value)
                {
                    this.myIPAddress = value;
                    this.DirtyFields.IPAddress = true;
                }
            }
        }

        public string LastModif
        {
            get { return this.myLastModif; }
            set
            {
                // Setting LastModif to the text it already holds raises nothing, so an unchanged
                // timestamp text does not mark the object dirty.
                if (this.myLastModif != value)
                {
                    this.myLastModif = value;
                    this.DirtyFields.LastModif = true;
                }
            }
        }

        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool Comment { get; set; }
            public bool IPAddress { get; set; }
            public bool LastModif { get; set; }
        }
    }
}
