/*
 * Carries one serial-number record as a transfer object with eleven writable properties. Each has
 * a same-named flag on DirtyFields that turns true only when an assignment changes the stored
 * value. Strings compare by content, and nullable decimals and dates count a change when the
 * values differ or only one side is null. The int SystemNumber and the Status enum compare
 * directly. The constructor calls ResetDirtyFields so the flags exist before any setter runs, and
 * later calls clear every flag while keeping the values.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;


namespace ValdeNia.DataObjects
{
    public class DTOSerialNumber : FennoVia.LWDataTransferObject
    {
        /// <summary>
        /// Creates the flag object that every setter dereferences on a change.
        /// </summary>
        public DTOSerialNumber()
        {
            ResetDirtyFields();
        }
        #region DirtyFields

        public DirtyFieldsClass DirtyFields { get; private set; }

        public new class DirtyFieldsClass
        {
            public bool ItemCode { get; set; }
            public bool SystemNumber { get; set; }
            public bool ManufacturerSerialNo { get; set; }
            public bool SerialNumber { get; set; }
            public bool ExpirationDate { get; set; }
            public bool ManufacturingDate { get; set; }
            public bool AdmissionDate { get; set; }
            public bool WarehouseCode { get; set; }
            public bool Location { get; set; }
            public bool Quantity { get; set; }
            public bool Status { get; set; }
        }

        #endregion

        #region EnumsForClass

        /// <summary>
        /// Available is 0, so a new object already reports Available before Status is ever set.
        /// </summary>
        public enum VVStatus : int
        { 
            Available,

            Unavailable,
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myItemCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int mySystemNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myManufacturerSerialNo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mySerialNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<DateTime> myExpirationDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<DateTime> myManufacturingDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<DateTime> myAdmissionDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myWarehouseCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLocation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<decimal> myQuantity;

        /// <summary>
        /// Not nullable, so Status can never be null and a fresh object starts at Available.
        /// Assigning Available to a fresh object therefore flags nothing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVStatus myStatus;

        public string ItemCode
        {
            get
            {
                return this.myItemCode;
            }
            set
            {
                if ((this.myItemCode != value))
                {
                    this.myItemCode = value;
                    DirtyFields.ItemCode = true;
                }
            }
        }

        /// <summary>
        /// Starts at 0, so assigning 0 to a fresh object counts as no change and leaves the flag
        /// false.
        /// </summary>
        public int SystemNumber
        {
            get
            {
                return this.mySystemNumber;
            }
            set
            {
                if ((this.mySystemNumber != value))
                {
                    this.mySystemNumber = value;
                    DirtyFields.SystemNumber = true;
                }
            }
        }

        public string ManufacturerSerialNo
        {
            get
            {
                return this.myManufacturerSerialNo;
            }
            set
            {
                if ((this.myManufacturerSerialNo != value))
                {
                    this.myManufacturerSerialNo = value;
                    DirtyFields.ManufacturerSerialNo = true;
                }
            }
        }

        public string SerialNumber
        {
            get
            {
                return this.mySerialNumber;
            }
            set
            {
                if ((this.mySerialNumber != value))
                {
                    this.mySerialNumber = value;
                    DirtyFields.SerialNumber = true;
                }
            }
        }

        public Nullable<DateTime> ExpirationDate
        {
            get
            {
                return this.myExpirationDate;
            }
            set
            {
                // Equivalent to the decimal form used for Quantity: first test whether exactly one
                // side is null, then compare values only when both are set. Examples: null
                // replaced by null is no change, a date replaced by the same date is no change,
                // and a date replaced by null sets the flag. DateTime != compares ticks only, so
                // two dates with equal ticks but a different Kind count as unchanged.
                if ((this.myExpirationDate.HasValue
                            != value.HasValue)
                            || ((this.myExpirationDate.HasValue
                                == true)
                                && (this.myExpirationDate.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    this.myExpirationDate = value;
                    DirtyFields.ExpirationDate = true;
                }
            }
        }

        public Nullable<DateTime> ManufacturingDate
        {
            get
            {
                return this.myManufacturingDate;
            }
            set
            {
                if ((this.myManufacturingDate.HasValue
                            != value.HasValue)
                            || ((this.myManufacturingDate.HasValue
                                == true)
                                && (this.myManufacturingDate.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    this.myManufacturingDate = value;
                    DirtyFields.ManufacturingDate = true;
                }
            }
        }

        public Nullable<DateTime> AdmissionDate
        {
            get
            {
                return this.myAdmissionDate;
            }
            set
            {
                if ((this.myAdmissionDate.HasValue
                            != value.HasValue)
                            || ((this.myAdmissionDate.HasValue
                                == true)
                                && (this.myAdmissionDate.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    this.myAdmissionDate = value;
                    DirtyFields.AdmissionDate = true;
                }
            }
        }

        public string WarehouseCode
        {
            get
            {
                return this.myWarehouseCode;
            }
            set
            {
                if ((this.myWarehouseCode != value))
                {
                    this.myWarehouseCode = value;
                    DirtyFields.WarehouseCode = true;
                }
            }
        }

        public string Location
        {
            get
            {
                return this.myLocation;
            }
            set
            {
                if ((this.myLocation != value))
                {
                    this.myLocation = value;
                    DirtyFields.Location = true;
                }
            }
        }

        public Nullable<decimal> Quantity
        {
            get
            {
                return this.myQuantity;
            }
            set
            {
                // Decimal comparison ignores trailing zeros, so assigning 4.0 over a stored 4 is
                // no change and the stored 4 stays. Going from null to 0 is still a change through
                // HasValue.
                if ((this.myQuantity.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myQuantity.HasValue != value.HasValue))
                {
                    this.myQuantity = value;
                    DirtyFields.Quantity = true;
                }
            }
        }

        public VVStatus Status
        {
            get
            {
                return this.myStatus;
            }
            set
            {
                if ((this.myStatus != value))
                {
                    this.myStatus = value;
                    DirtyFields.Status = true;
                }
            }
        }

        /// <summary>
        /// Swaps in a fresh flag object, so all eleven flags read false and no stored value
        /// changes.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
    }
}
