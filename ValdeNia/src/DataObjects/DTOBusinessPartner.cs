/*
 * Holds business partner fields and tracks which ones changed since the last reset. Each setter
 * stores a differing value and raises the same-named flag in DirtyFields; an equal value, compared
 * with != on the string or nullable enum, leaves it untouched. The constructor creates DirtyFields
 * through ResetDirtyFields so the setters never see it null, and later calls replace it with an
 * all-false instance.
 */
using System.Diagnostics;
using FennoVia;

namespace ValdeNia.DataObjects
{
    public class DTOBusinessPartner : LWDataTransferObject
    {
        /// <summary>
        /// Customer is 0, so it is the value a non-nullable VVBPType would default to. BPType below
        /// is nullable, so an unset partner type is null instead.
        /// </summary>
        public enum VVBPType {
            Customer = 0,
            Vendor = 1,
            Lead = 2
        }
        /// <summary>
        /// Needed before any property assignment, since each setter writes to DirtyFields.
        /// </summary>
        public DTOBusinessPartner()
        {
            ResetDirtyFields();
        }
        public DirtyFieldsClass DirtyFields { get; private set; }

        public string BPCode
        {
            get
            {
                return myBPCode;
            }
            set 
            {
                if (myBPCode != value)
                {
                    myBPCode = value;
                    DirtyFields.BPCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBPCode;

        public string BPName
        {
            get
            {
                return myBPName;
            }
            set 
            {
                if (myBPName != value)
                {
                    myBPName = value;
                    DirtyFields.BPName = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBPName;

        /// <summary>
        /// This is a nullable enum comparison. Null to Customer counts as a change even though
        /// Customer is 0, because null and 0 are not equal under the lifted operator.
        /// </summary>
        public VVBPType? BPType
        {
            get
            {
                return myBPType;
            }
            set 
            {
                if (myBPType != value)
                {
                    myBPType = value;
                    DirtyFields.BPType = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVBPType? myBPType;

        /// <summary>
        /// Bill-to and ship-to street and zip are four independent strings with four flags. Copying
        /// the same address into both sets each pair of flags separately.
        /// </summary>
        public string BillToStreet
        {
            get
            {
                return myBillToStreet;
            }
            set 
            {
                if (myBillToStreet != value)
                {
                    myBillToStreet = value;
                    DirtyFields.BillToStreet = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBillToStreet;

        public string BillToZipCode
        {
            get
            {
                return myBillToZipCode;
            }
            set 
            {
                if (myBillToZipCode != value)
                {
                    myBillToZipCode = value;
                    DirtyFields.BillToZipCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBillToZipCode;

        public string ShipToStreet
        {
            get
            {
                return myShipToStreet;
            }
            set 
            {
                if (myShipToStreet != value)
                {
                    myShipToStreet = value;
                    DirtyFields.ShipToStreet = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myShipToStreet;

        public string ShipToZipCode
        {
            get
            {
                return myShipToZipCode;
            }
            set 
            {
                if (myShipToZipCode != value)
                {
                    myShipToZipCode = value;
                    DirtyFields.ShipToZipCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myShipToZipCode;

        public string Telephone1
        {
            get
            {
                return myTelephone1;
            }
            set 
            {
                if (myTelephone1 != value)
                {
                    myTelephone1 = value;
                    DirtyFields.Telephone1 = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myTelephone1;

        /// <summary>
        /// Swaps in a new tracker rather than clearing the old one; property values are kept.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// Holds eight flags, one for each property of the outer class, all false after a reset.
        /// Within this class each is raised only by its matching setter.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool BPCode { get; set; }
            public bool BPName { get; set; }
            public bool BPType { get; set; }
            public bool BillToStreet { get; set; }
            public bool BillToZipCode { get; set; }
            public bool ShipToStreet { get; set; }
            public bool ShipToZipCode { get; set; }
            public bool Telephone1 { get; set; }
        }
    }
}
