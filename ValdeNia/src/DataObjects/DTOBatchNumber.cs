/*
 * Holds one batch-number record with batch and item identifiers, warehouse and location, and two
 * attributes. It also carries three nullable dates, three decimal quantities, a system number and
 * a nullable status from the nested VVStatus enum. Each setter changes its backing field and
 * raises the matching DirtyFields flag only when the new value differs. The flags therefore record
 * which properties changed since the constructor or the latest ResetDirtyFields. Because reset
 * replaces DirtyFields instead of clearing it, a caller that keeps the old instance sees its stale
 * flags.
 */
using System;

using FennoVia;
using System.Diagnostics;
namespace ValdeNia.DataObjects
{
    public class DTOBatchNumber : LWDataTransferObject
    {
        #region Constructors and Destructors
        public DTOBatchNumber()
        {
            // Runs first so the setters, which all write to DirtyFields, never find it null.
            ResetDirtyFields();
        }
        #endregion


        #region Properties
        public DirtyFieldsClass DirtyFields { get; private set; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBatchNumber;
        public string BatchNumber
        {
            get
            {
                return myBatchNumber;
            }
            set
            {
                // String != compares characters ordinally, so changing 'B1' to 'b1' is flagged.
                // Null and an empty string also differ.
                if (myBatchNumber != value)
                {
                    myBatchNumber = value;
                    DirtyFields.BatchNumber = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBatchAttribute2;
        public string BatchAttribute2
        {
            get
            {
                return myBatchAttribute2;
            }
            set
            {
                // The same value check applies to every string property below; a flag is raised
                // only by an actual change of content.
                if (myBatchAttribute2 != value)
                {
                    myBatchAttribute2 = value;
                    DirtyFields.BatchAttribute2 = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myItemCode;
        public string ItemCode
        {
            get
            {
                return myItemCode;
            }
            set
            {
                if (myItemCode != value)
                {
                    myItemCode = value;
                    DirtyFields.ItemCode = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myItemDescription;
        public string ItemDescription
        {
            get
            {
                return myItemDescription;
            }
            set
            {
                if (myItemDescription != value)
                {
                    myItemDescription = value;
                    DirtyFields.ItemDescription = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLocation;
        public string Location
        {
            get
            {
                return myLocation;
            }
            set
            {
                if (myLocation != value)
                {
                    myLocation = value;
                    DirtyFields.Location = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myBatchAttribute1;
        public string BatchAttribute1
        {
            get
            {
                return myBatchAttribute1;
            }
            set
            {
                if (myBatchAttribute1 != value)
                {
                    myBatchAttribute1 = value;
                    DirtyFields.BatchAttribute1 = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myWarehouseCode;
        public string WarehouseCode
        {
            get
            {
                return myWarehouseCode;
            }
            set
            {
                if (myWarehouseCode != value)
                {
                    myWarehouseCode = value;
                    DirtyFields.WarehouseCode = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myExpirationDate;
        public DateTime? ExpirationDate
        {
            get
            {
                return myExpirationDate;
            }
            set
            {
                // Nullable DateTime comparison: null to a date, or a date to null, is flagged. Two
                // dates with the same ticks but a different Kind compare equal and are not
                // flagged.
                if (myExpirationDate != value)
                {
                    myExpirationDate = value;
                    DirtyFields.ExpirationDate = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myAdmissionDate;
        public DateTime? AdmissionDate
        {
            get
            {
                return myAdmissionDate;
            }
            set
            {
                if (myAdmissionDate != value)
                {
                    myAdmissionDate = value;
                    DirtyFields.AdmissionDate = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? myManufacturingDate;
        public DateTime? ManufacturingDate
        {
            get
            {
                return myManufacturingDate;
            }
            set
            {
                if (myManufacturingDate != value)
                {
                    myManufacturingDate = value;
                    DirtyFields.ManufacturingDate = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? myDefined;
        public decimal? Defined
        {
            get
            {
                return myDefined;
            }
            set
            {
                // Decimal equality ignores scale, so changing Defined from 1.0 to 1.00 stores
                // nothing new and leaves the flag false; the field keeps 1.0.
                if (myDefined != value)
                {
                    myDefined = value;
                    DirtyFields.Defined = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal myOrdered;
        public decimal Ordered
        {
            get
            {
                return myOrdered;
            }
            set
            {
                // Ordered is non-nullable and starts at 0, so a new object assigned Ordered = 0
                // shows no change.
                if (myOrdered != value)
                {
                    myOrdered = value;
                    DirtyFields.Ordered = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? myQuantity;
        public decimal? Quantity
        {
            get
            {
                return myQuantity;
            }
            set
            {
                // Quantity starts at null, so assigning 0 is flagged, unlike Ordered; assigning 0
                // a second time is not.
                if (myQuantity != value)
                {
                    myQuantity = value;
                    DirtyFields.Quantity = true;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int mySystemNumber;
        public int SystemNumber
        {
            get
            {
                return mySystemNumber;
            }
            set
            {
                // SystemNumber starts at 0, and only a different int raises its flag.
                if (mySystemNumber != value)
                {
                    mySystemNumber = value;
                    DirtyFields.SystemNumber = true;
                }
            }
        }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private VVStatus? myStatus;
    public VVStatus? Status
    {
      get
      {
        return myStatus;
      }
      set
      {
        // Null and Released (0) differ under the lifted comparison, so setting Released on a fresh
        // object is flagged even though Released is the enum's zero value.
        if (myStatus != value)
        {
          myStatus = value;
          DirtyFields.Status = true;
        }
      }
    }

        #endregion


        #region Public methods
        public override void ResetDirtyFields()
        {
            // Every flag of the new object starts false, and earlier flag objects are left as they
            // were.
            DirtyFields = new DirtyFieldsClass();
        }
        #endregion


        #region Nested Classes

        /// <summary>
        /// Holds one bool per outer property under the same name. Its public setters also let
        /// callers raise or clear a flag directly, without touching the value.
        /// </summary>
        public class DirtyFieldsClass
        {
            #region Constructors and Destructors
            public DirtyFieldsClass()
            {
            }
            #endregion


            #region Properties
            public bool BatchNumber { get; set; }

            public bool BatchAttribute2 { get; set; }

            public bool ItemCode { get; set; }

            public bool ItemDescription { get; set; }

            public bool Location { get; set; }

            public bool BatchAttribute1 { get; set; }

            public bool WarehouseCode { get; set; }

            public bool ExpirationDate { get; set; }

            public bool AdmissionDate { get; set; }

            public bool ManufacturingDate { get; set; }

            public bool Defined { get; set; }

            public bool Ordered { get; set; }

            public bool Quantity { get; set; }

            public bool SystemNumber { get; set; }

            public bool Status { get; set; }
            #endregion
        }
        #endregion

    /// <summary>
    /// Nested in DTOBatchNumber, so code elsewhere names it DTOBatchNumber.VVStatus. Released is 0,
    /// the default of a non-nullable VVStatus; the nullable Status property starts at null instead.
    /// </summary>
    public enum VVStatus
    {
      Released = 0,
      NotAccessible = 1,
      Locked = 2,
    }
    }
}
