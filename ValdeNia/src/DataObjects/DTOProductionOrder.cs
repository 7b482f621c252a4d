/*
 * Holds one production-order record: its identifiers, product code, status, planned, completed and
 * rejected quantities, due date, warehouse and series. It records which fields changed since
 * construction or the last reset. Each setter compares the incoming value with the backing field
 * and, only on a difference, stores it and raises the same-named flag in DirtyFields. The
 * constructor installs the first, all-false flag set, which the setters depend on.
 * ResetDirtyFields swaps in a new one, and the flags alone tell a caller which properties were
 * assigned new values.
 */
using System;
using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOProductionOrder : FennoVia.LWDataTransferObject
    {

        /// <summary>
        /// DocEntry and DocNum are non-nullable ints, so they start at 0 rather than null.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int myDocEntry;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int myDocNum;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myProductCode;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private VVStatus? myStatus;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private decimal? myPlannedQuantity;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private decimal? myCompletedQuantity;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private decimal? myRejectedQuantity;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private DateTime? myDueDate;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myWarehouse;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int? mySeries;
        /// <summary>
        /// Values are pinned explicitly, so Planned stays 0 and Canceled stays 3 regardless of
        /// member order. A null Status means no value has been set.
        /// </summary>
        public enum VVStatus { Planned = 0, Released = 1, Closed = 2, Canceled = 3 }


        /// <summary>
        /// ResetDirtyFields runs first so that DirtyFields exists before any setter runs.
        /// </summary>
        public DTOProductionOrder()
        {
            ResetDirtyFields();
        }


        public DirtyFieldsClass DirtyFields { get; private set; }

        public int DocEntry
        {
            get { return myDocEntry; }
            set
            {
                // Example: on a new object, DocEntry = 0 matches the default and leaves the flag
                // false, while DocEntry = 12 stores 12 and raises it.
                if( myDocEntry != value )
                {
                    myDocEntry = value;
                    DirtyFields.DocEntry = true;
                }
            }
        }

        public int DocNum
        {
            get { return myDocNum; }
            set
            {
                if( myDocNum != value )
                {
                    myDocNum = value;
                    DirtyFields.DocNum = true;
                }
            }
        }

        public string ProductCode
        {
            get { return myProductCode; }
            set
            {
                if( myProductCode != value )
                {
                    myProductCode = value;
                    DirtyFields.ProductCode = true;
                }
            }
        }

        public VVStatus? Status
        {
            get { return myStatus; }
            set
            {
                if( myStatus != value )
                {
                    myStatus = value;
                    DirtyFields.Status = true;
                }
            }
        }

        public decimal? PlannedQuantity
        {
            get { return myPlannedQuantity; }
            set
            {
                // Decimal comparison ignores trailing zeros: 10m and 10.000m are equal, so neither
                // replaces the other nor flags a change.
                if( myPlannedQuantity != value )
                {
                    myPlannedQuantity = value;
                    DirtyFields.PlannedQuantity = true;
                }
            }
        }

        public decimal? CompletedQuantity
        {
            get { return myCompletedQuantity; }
            set
            {
                if( myCompletedQuantity != value )
                {
                    myCompletedQuantity = value;
                    DirtyFields.CompletedQuantity = true;
                }
            }
        }

        public decimal? RejectedQuantity
        {
            get { return myRejectedQuantity; }
            set
            {
                if( myRejectedQuantity != value )
                {
                    myRejectedQuantity = value;
                    DirtyFields.RejectedQuantity = true;
                }
            }
        }

        public DateTime? DueDate
        {
            get { return myDueDate; }
            set
            {
                // Two DateTime values with equal ticks but different Kind compare equal here, so
                // the earlier Kind is kept.
                if( myDueDate != value )
                {
                    myDueDate = value;
                    DirtyFields.DueDate = true;
                }
            }
        }

        public string Warehouse
        {
            get { return myWarehouse; }
            set
            {
                if( myWarehouse != value )
                {
                    myWarehouse = value;
                    DirtyFields.Warehouse = true;
                }
            }
        }

        public int? Series
        {
            get { return mySeries; }
            set
            {
                if( mySeries != value )
                {
                    mySeries = value;
                    DirtyFields.Series = true;
                }
            }
        }

        /// <summary>
        /// The old flag object is abandoned, not cleared, so a reference captured earlier still
        /// reports the old changes.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// This holds one flag per tracked property, each set only by its own setter or by outside
        /// code.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool DocEntry { get; set; }
            public bool DocNum { get; set; }
            public bool ProductCode { get; set; }
            public bool Status { get; set; }
            public bool PlannedQuantity { get; set; }
            public bool CompletedQuantity { get; set; }
            public bool RejectedQuantity { get; set; }
            public bool DueDate { get; set; }
            public bool Warehouse { get; set; }
            public bool Series { get; set; }
        }
    }
}
