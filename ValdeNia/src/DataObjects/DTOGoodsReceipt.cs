/*
 * Holds the editable fields of one goods-receipt record and records which of them have been
 * assigned a different value since construction or the last reset. Each public property reads its
 * private backing field. Its setter writes the field and raises the matching flag on the shared
 * DirtyFields instance, but only when the new value differs from the stored one. A caller can
 * therefore send or inspect only the changed fields, then call ResetDirtyFields to start a fresh
 * round of tracking. A flag stays raised even if the value is later set back to what it was,
 * because only a reset clears flags.
 */
using System;
using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOGoodsReceipt : FennoVia.LWDataTransferObject
    {

        /// <summary>
        /// The backing fields are hidden from debugger variable windows, so watches show each value
        /// once, through its property.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool? myCanceled;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private DateTime? myPostingDate;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private DateTime? myDueDate;
        /// <summary>
        /// This field is not nullable, so it starts at 0. Assigning 0 to a new object leaves its
        /// flag false.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int myNumerator;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int myDocumentNumber;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private VVDocumentStatus? myDocumentStatus;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private VVDocumentType? myDocumentType;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private VVObjectType? myObjectType;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private VVPrinted? myPrinted;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int? myLinkedActivity;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int? myEmployeeID;
        /// <summary>
        /// Each enum member has an explicit underlying integer, so reordering or inserting members
        /// does not change the number any existing member stands for.
        /// </summary>
        public enum VVDocumentStatus { Open = 0, Closed = 1 }
        public enum VVDocumentType { Item = 0, Service = 1 }
        public enum VVObjectType { GoodsReceipt = 0 }
        public enum VVPrinted { Copy = 0, Original = 1, Amended = 2 }


        /// <summary>
        /// ResetDirtyFields must run here, because every setter dereferences DirtyFields and would
        /// throw NullReferenceException while it is still null.
        /// </summary>
        public DTOGoodsReceipt()
        {
            ResetDirtyFields();
        }


        /// <summary>
        /// The setter is private, so ResetDirtyFields is the only way the instance gets replaced.
        /// Callers can still flip individual flags on the instance they read.
        /// </summary>
        public DirtyFieldsClass DirtyFields { get; private set; }

        public bool? Canceled
        {
            get { return myCanceled; }
            set
            {
                // This is a lifted nullable comparison. Setting true on a null field counts as a
                // change, while null onto null does not.
                if( myCanceled != value )
                {
                    myCanceled = value;
                    DirtyFields.Canceled = true;
                }
            }
        }

        public DateTime? PostingDate
        {
            get { return myPostingDate; }
            set
            {
                // DateTime equality compares ticks only, not Kind. A UTC value with the same ticks
                // as the stored local value is treated as unchanged: the old Kind is kept and no
                // flag is set.
                if( myPostingDate != value )
                {
                    myPostingDate = value;
                    DirtyFields.PostingDate = true;
                }
            }
        }

        public DateTime? DueDate
        {
            get { return myDueDate; }
            set
            {
                if( myDueDate != value )
                {
                    myDueDate = value;
                    DirtyFields.DueDate = true;
                }
            }
        }

        public int Numerator
        {
            get { return myNumerator; }
            set
            {
                if( myNumerator != value )
                {
                    myNumerator = value;
                    DirtyFields.Numerator = true;
                }
            }
        }

        public int DocumentNumber
        {
            get { return myDocumentNumber; }
            set
            {
                if( myDocumentNumber != value )
                {
                    myDocumentNumber = value;
                    DirtyFields.DocumentNumber = true;
                }
            }
        }

        public VVDocumentStatus? DocumentStatus
        {
            get { return myDocumentStatus; }
            set
            {
                if( myDocumentStatus != value )
                {
                    myDocumentStatus = value;
                    DirtyFields.DocumentStatus = true;
                }
            }
        }

        public VVDocumentType? DocumentType
        {
            get { return myDocumentType; }
            set
            {
                if( myDocumentType != value )
                {
                    myDocumentType = value;
                    DirtyFields.DocumentType = true;
                }
            }
        }

        public VVObjectType? ObjectType
        {
            get { return myObjectType; }
            set
            {
                if( myObjectType != value )
                {
                    myObjectType = value;
                    DirtyFields.ObjectType = true;
                }
            }
        }

        public VVPrinted? Printed
        {
            get { return myPrinted; }
            set
            {
                if( myPrinted != value )
                {
                    myPrinted = value;
                    DirtyFields.Printed = true;
                }
            }
        }

        public int? LinkedActivity
        {
            get { return myLinkedActivity; }
            set
            {
                if( myLinkedActivity != value )
                {
                    myLinkedActivity = value;
                    DirtyFields.LinkedActivity = true;
                }
            }
        }

        public int? EmployeeID
        {
            get { return myEmployeeID; }
            set
            {
                if( myEmployeeID != value )
                {
                    myEmployeeID = value;
                    DirtyFields.EmployeeID = true;
                }
            }
        }

        /// <summary>
        /// This swaps in a new all-false flag object rather than clearing the old one. Any
        /// reference to the previous DirtyFields keeps its old flags.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// There is one bool per tracked property, and every flag starts false.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Canceled { get; set; }
            public bool PostingDate { get; set; }
            public bool DueDate { get; set; }
            public bool Numerator { get; set; }
            public bool DocumentNumber { get; set; }
            public bool DocumentStatus { get; set; }
            public bool DocumentType { get; set; }
            public bool ObjectType { get; set; }
            public bool Printed { get; set; }
            public bool LinkedActivity { get; set; }
            public bool EmployeeID { get; set; }
        }
    }
}
