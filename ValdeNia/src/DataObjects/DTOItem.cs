/*
 * Holds one item master record: stock-control flags, group, description, code, unit of measure and
 * default warehouse. It also remembers which of those fields were actually changed. Every tracked
 * setter stores the new value and raises the same-named flag in DirtyFields, and only when the
 * value differs, so a changed-fields list can be built from the flags. The constructor installs an
 * empty flag set. ResetDirtyFields replaces it to start tracking again. One computed quantity is
 * read through the inherited UserFields rather than from a backing field.
 */
using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOItem : FennoVia.LWDataTransferObject
    {

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool? myIsSerial;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool? myIsBatch;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private short? myItemGroup;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myItemDescription;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myItemCode;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myInventoryUoM;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool? myIsInventoryItem;
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string myDefaultWarehouse;


        /// <summary>
        /// This is recomputed on every read from the "OnHand" entry of the inherited UserFields. It
        /// has no setter and no dirty flag, so it never shows up as a changed field.
        /// </summary>
        public int? InStockEx { get { return UserFields.GetInt( "OnHand" ); } }

        /// <summary>
        /// The flag object is created before any property can be set, so the setters never hit a
        /// null DirtyFields.
        /// </summary>
        public DTOItem()
        {
            ResetDirtyFields();
        }


        public DirtyFieldsClass DirtyFields { get; private set; }

        public bool? IsSerial
        {
            get { return myIsSerial; }
            set
            {
                if( myIsSerial != value )
                {
                    myIsSerial = value;
                    DirtyFields.IsSerial = true;
                }
            }
        }

        public bool? IsBatch
        {
            get { return myIsBatch; }
            set
            {
                if( myIsBatch != value )
                {
                    myIsBatch = value;
                    DirtyFields.IsBatch = true;
                }
            }
        }

        public short? ItemGroup
        {
            get { return myItemGroup; }
            set
            {
                if( myItemGroup != value )
                {
                    myItemGroup = value;
                    DirtyFields.ItemGroup = true;
                }
            }
        }

        public string ItemDescription
        {
            get { return myItemDescription; }
            set
            {
                // String != compares values ordinally and case-sensitively. Changing "abc" to
                // "ABC" marks the field dirty, and so does changing null to an empty string.
                if( myItemDescription != value )
                {
                    myItemDescription = value;
                    DirtyFields.ItemDescription = true;
                }
            }
        }

        public string ItemCode
        {
            get { return myItemCode; }
            set
            {
                if( myItemCode != value )
                {
                    myItemCode = value;
                    DirtyFields.ItemCode = true;
                }
            }
        }

        public string InventoryUoM
        {
            get { return myInventoryUoM; }
            set
            {
                if( myInventoryUoM != value )
                {
                    myInventoryUoM = value;
                    DirtyFields.InventoryUoM = true;
                }
            }
        }

        public bool? IsInventoryItem
        {
            get { return myIsInventoryItem; }
            set
            {
                if( myIsInventoryItem != value )
                {
                    myIsInventoryItem = value;
                    DirtyFields.IsInventoryItem = true;
                }
            }
        }

        public string DefaultWarehouse
        {
            get { return myDefaultWarehouse; }
            set
            {
                if( myDefaultWarehouse != value )
                {
                    myDefaultWarehouse = value;
                    DirtyFields.DefaultWarehouse = true;
                }
            }
        }

        /// <summary>
        /// This discards the current flags by allocating a new flag object. Values already set are
        /// kept and only their change markers are cleared.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// Each flag mirrors the property of the same name. The nested class has no members beyond
        /// these flags.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool IsSerial { get; set; }
            public bool IsBatch { get; set; }
            public bool ItemGroup { get; set; }
            public bool ItemDescription { get; set; }
            public bool ItemCode { get; set; }
            public bool InventoryUoM { get; set; }
            public bool IsInventoryItem { get; set; }
            public bool DefaultWarehouse { get; set; }
        }
    }
}
