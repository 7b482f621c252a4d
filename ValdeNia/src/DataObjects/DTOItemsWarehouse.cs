/*
 * Holds one item-per-warehouse record: the item and warehouse keys plus three nullable quantities.
 * It tracks which of those values were changed. Each setter stores and flags a value only if it
 * differs from the current one. ResetDirtyFields starts a new change round by replacing the flag
 * object.
 */
using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOItemsWarehouse : FennoVia.LWDataTransferObject
    {

        /// <summary>
        /// Both key fields are plain strings, so their change check is an ordinal, case-sensitive
        /// comparison.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myItemNo;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myWarehouseCode;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private decimal? myInStock;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private decimal? myDefined;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private decimal? myOrdered;


        public DTOItemsWarehouse()
        {
            ResetDirtyFields();
        }


        public DirtyFieldsClass DirtyFields { get; private set; }

        public string ItemNo
        {
            get { return myItemNo; }
            set
            {
                if( myItemNo != value )
                {
                    myItemNo = value;
                    DirtyFields.ItemNo = true;
                }
            }
        }

        public string WarehouseCode
        {
            get { return myWarehouseCode; }
            set
            {
                if( myWarehouseCode != value )
                {
                    myWarehouseCode = value;
                    DirtyFields.WarehouseCode = true;
                }
            }
        }

        public decimal? InStock
        {
            get { return myInStock; }
            set
            {
                // Decimal equality compares numeric value, not scale. Assigning 5.00m over a
                // stored 5.0m is no change: the field keeps 5.0m and the flag stays false.
                if( myInStock != value )
                {
                    myInStock = value;
                    DirtyFields.InStock = true;
                }
            }
        }

        public decimal? Defined
        {
            get { return myDefined; }
            set
            {
                if( myDefined != value )
                {
                    myDefined = value;
                    DirtyFields.Defined = true;
                }
            }
        }

        public decimal? Ordered
        {
            get { return myOrdered; }
            set
            {
                if( myOrdered != value )
                {
                    myOrdered = value;
                    DirtyFields.Ordered = true;
                }
            }
        }

        /// <summary>
        /// After this call every flag reads false until the next differing assignment.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        public class DirtyFieldsClass
        {
            public bool ItemNo { get; set; }
            public bool WarehouseCode { get; set; }
            public bool InStock { get; set; }
            public bool Defined { get; set; }
            public bool Ordered { get; set; }
        }
    }
}
