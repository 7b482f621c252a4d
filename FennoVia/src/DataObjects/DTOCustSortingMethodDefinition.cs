/*
 * Describes a user-defined sort method as a data transfer object with change tracking per
 * property. Each setter writes its backing field and raises the matching flag in DirtyFieldsClass
 * only when the new value differs from the stored one, so the flags reflect real changes since
 * construction or the last ResetDirtyFields call. The constructor must create DirtyFields first,
 * because every setter dereferences it. Once raised, a flag stays set even if the value is later
 * restored, until ResetDirtyFields replaces the flags object.
 */
using System;
namespace FennoVia.DataObjects
{
    public class DTOCustSortingMethodDefinition: LWDataTransferObject
    {
        /// <summary>
        /// The numeric values are given explicitly, so Ascending and Descending map to 0 and 1
        /// wherever the enum is cast to or from an integer. Reordering the members would not change
        /// those numbers.
        /// </summary>
        public enum VVMode {Ascending = 0,Descending = 1}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myModule;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myScreen;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myDataRepeater;
        /// <summary>
        /// Nullable, so an unset index is null rather than 0 and can be told apart from a stored 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myIndex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myDescription;
        /// <summary>
        /// Also nullable: a new instance has no mode at all, rather than defaulting to Ascending as
        /// a plain VVMode field would.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVMode? myMode;
        /// <summary>
        /// Field1 to Field4 are independent strings, each with its own flag; the setters do not tie
        /// their values to one another.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myField1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myField2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myField3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myField4;
        public DTOCustSortingMethodDefinition()
        {
            ResetDirtyFields();
        }
        /// <summary>
        /// The private set means only ResetDirtyFields can replace the flags object, while callers
        /// can still read and write individual flags through it.
        /// </summary>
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
        public string Module
        {
            get {return myModule;}
            set
            {
                if (myModule != value)
                {
                    myModule = value;
                    DirtyFields.Module = true;
                }
            }
        }
        public string Screen
        {
            get {return myScreen;}
            set
            {
                if (myScreen != value)
                {
                    myScreen = value;
                    DirtyFields.Screen = true;
                }
            }
        }
        public string DataRepeater
        {
            get {return myDataRepeater;}
            set
            {
                if (myDataRepeater != value)
                {
                    myDataRepeater = value;
                    DirtyFields.DataRepeater = true;
                }
            }
        }
        public int? Index
        {
            get {return myIndex;}
            set
            {
                // With int?, setting Index from null to 0 counts as a change, and setting it from
                // 3 to 3 does not.
                if (myIndex != value)
                {
                    myIndex = value;
                    DirtyFields.Index = true;
                }
            }
        }
        public string Description
        {
            get {return myDescription;}
            set
            {
                if (myDescription != value)
                {
                    myDescription = value;
                    DirtyFields.Description = true;
                }
            }
        }
        public VVMode? Mode
        {
            get {return myMode;}
            set
            {
                // Lifted enum comparison treats null and Ascending as different, so assigning
                // Ascending to a new instance raises the Mode flag.
                if (myMode != value)
                {
                    myMode = value;
                    DirtyFields.Mode = true;
                }
            }
        }
        public string Field1
        {
            get {return myField1;}
            set
            {
                if (myField1 != value)
                {
                    myField1 = value;
                    DirtyFields.Field1 = true;
                }
            }
        }
        public string Field2
        {
            get {return myField2;}
            set
            {
                if (myField2 != value)
                {
                    myField2 = value;
                    DirtyFields.Field2 = true;
                }
            }
        }
        public string Field3
        {
            get {return myField3;}
            set
            {
                if (myField3 != value)
                {
                    myField3 = value;
                    DirtyFields.Field3 = true;
                }
            }
        }
        public string Field4
        {
            get {return myField4;}
            set
            {
                if (myField4 != value)
                {
                    myField4 = value;
                    DirtyFields.Field4 = true;
                }
            }
        }
        /// <summary>
        /// All twelve flags go back to false in one step, and the property values themselves are
        /// kept.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
        /// <summary>
        /// Flag names mirror the outer properties one for one. A property whose setter lacks its
        /// flag assignment would never show as changed.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool Module { get; set; }
            public bool Screen { get; set; }
            public bool DataRepeater { get; set; }
            public bool Index { get; set; }
            public bool Description { get; set; }
            public bool Mode { get; set; }
            public bool Field1 { get; set; }
            public bool Field2 { get; set; }
            public bool Field3 { get; set; }
            public bool Field4 { get; set; }
        }
    }
}
