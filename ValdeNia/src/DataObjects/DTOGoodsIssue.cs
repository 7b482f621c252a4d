/*
 * Holds goods issue document fields and tracks, field by field, whether each was changed since the
 * last reset. Each setter writes its backing field and sets the same-named flag in DirtyFields
 * only when the new value differs under !=. For the nullable members, != treats null as distinct
 * from every value. The constructor calls ResetDirtyFields so DirtyFields exists before the first
 * setter, and later calls replace it with a fresh all-false instance while keeping the field
 * values.
 */
using System;
using System.Diagnostics;
using FennoVia;

namespace ValdeNia.DataObjects
{
    public class DTOGoodsIssue : LWDataTransferObject
    {
        /// <summary>
        /// Each of the four enums pins explicit integers starting at 0. The properties typed with
        /// them are nullable, so null, not the 0 member, means unset.
        /// </summary>
        public enum VVPrinted {
            Copy = 0,
            Original = 1,
            Amended = 2
        }
        public enum VVDocumentStatus {
            Open = 0,
            Closed = 1
        }
        public enum VVDocumentType {
            Item = 0,
            Service = 1
        }
        /// <summary>
        /// VVObjectType has a single member, so ObjectType can only hold GoodsIssue or null.
        /// </summary>
        public enum VVObjectType {
            GoodsIssue = 0
        }
        public DTOGoodsIssue()
        {
            ResetDirtyFields();
        }
        public DirtyFieldsClass DirtyFields { get; private set; }

        /// <summary>
        /// Numerator and DocumentNumber are non-nullable ints starting at 0, so setting either to 0
        /// on a new object leaves its flag false.
        /// </summary>
        public int Numerator
        {
            get
            {
                return myNumerator;
            }
            set 
            {
                if (myNumerator != value)
                {
                    myNumerator = value;
                    DirtyFields.Numerator = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myNumerator;

        public int DocumentNumber
        {
            get
            {
                return myDocumentNumber;
            }
            set 
            {
                if (myDocumentNumber != value)
                {
                    myDocumentNumber = value;
                    DirtyFields.DocumentNumber = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myDocumentNumber;

        public VVDocumentType? DocumentType
        {
            get
            {
                return myDocumentType;
            }
            set 
            {
                if (myDocumentType != value)
                {
                    myDocumentType = value;
                    DirtyFields.DocumentType = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVDocumentType? myDocumentType;

        /// <summary>
        /// Canceled is a bool? with three states: null, false and true. Moving between any two of
        /// them raises the flag, so null to false counts as a change.
        /// </summary>
        public bool? Canceled
        {
            get
            {
                return myCanceled;
            }
            set 
            {
                if (myCanceled != value)
                {
                    myCanceled = value;
                    DirtyFields.Canceled = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? myCanceled;

        public VVPrinted? Printed
        {
            get
            {
                return myPrinted;
            }
            set 
            {
                if (myPrinted != value)
                {
                    myPrinted = value;
                    DirtyFields.Printed = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVPrinted? myPrinted;

        public VVDocumentStatus? DocumentStatus
        {
            get
            {
                return myDocumentStatus;
            }
            set 
            {
                if (myDocumentStatus != value)
                {
                    myDocumentStatus = value;
                    DirtyFields.DocumentStatus = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVDocumentStatus? myDocumentStatus;

        public VVObjectType? ObjectType
        {
            get
            {
                return myObjectType;
            }
            set 
            {
                if (myObjectType != value)
                {
                    myObjectType = value;
                    DirtyFields.ObjectType = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVObjectType? myObjectType;

        /// <summary>
        /// DateTime equality compares ticks only, so assigning the same instant with a different
        /// DateTimeKind does not flag PostingDate. Null to any date, or any date to null, does.
        /// </summary>
        public DateTime? PostingDate
        {
            get
            {
                return myPostingDate;
            }
            set 
            {
                if (myPostingDate != value)
                {
                    myPostingDate = value;
                    DirtyFields.PostingDate = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myPostingDate;

        /// <summary>
        /// DueDate follows the same rule as PostingDate and is tracked by its own flag.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return myDueDate;
            }
            set 
            {
                if (myDueDate != value)
                {
                    myDueDate = value;
                    DirtyFields.DueDate = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myDueDate;

        /// <summary>
        /// LinkedActivity and EmployeeID are nullable ints. Assigning null clears them and flags
        /// them only if a number was stored before.
        /// </summary>
        public int? LinkedActivity
        {
            get
            {
                return myLinkedActivity;
            }
            set 
            {
                if (myLinkedActivity != value)
                {
                    myLinkedActivity = value;
                    DirtyFields.LinkedActivity = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myLinkedActivity;

        public int? EmployeeID
        {
            get
            {
                return myEmployeeID;
            }
            set 
            {
                if (myEmployeeID != value)
                {
                    myEmployeeID = value;
                    DirtyFields.EmployeeID = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myEmployeeID;

        /// <summary>
        /// Creating a new tracker means earlier references to DirtyFields keep their old flags.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// Eleven flags named after the properties above. Each starts false and, within this class,
        /// is set only by its setter.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Numerator { get; set; }
            public bool DocumentNumber { get; set; }
            public bool DocumentType { get; set; }
            public bool Canceled { get; set; }
            public bool Printed { get; set; }
            public bool DocumentStatus { get; set; }
            public bool ObjectType { get; set; }
            public bool PostingDate { get; set; }
            public bool DueDate { get; set; }
            public bool LinkedActivity { get; set; }
            public bool EmployeeID { get; set; }
        }
    }
}
