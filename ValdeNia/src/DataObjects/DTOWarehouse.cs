/*
 * Holds a warehouse code, name and inactive flag as a transfer object. Each setter stores a value
 * and sets its same-named flag on DirtyFields only when the value actually changes. String
 * properties compare by content, and the nullable flag compares both its value and whether it is
 * null. The constructor calls ResetDirtyFields so the flag object exists before any setter runs.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;
using FennoVia;


namespace ValdeNia.DataObjects
{
    public class DTOWarehouse : FennoVia.LWDataTransferObject
    {
        public DTOWarehouse()
        {
            ResetDirtyFields();
        }
        #region DirtyFields

        public DirtyFieldsClass DirtyFields { get; private set; }

        public new class DirtyFieldsClass
        {
            public bool WarehouseCode { get; set; }
            public bool WarehouseName { get; set; }
            public bool InactiveYN { get; set; }
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myWarehouseCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myWarehouseName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<bool> myInactiveYN;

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

        public string WarehouseName
        {
            get
            {
                return this.myWarehouseName;
            }
            set
            {
                if ((this.myWarehouseName != value))
                {
                    this.myWarehouseName = value;
                    DirtyFields.WarehouseName = true;
                }
            }
        }

        /// <summary>
        /// Being nullable keeps three states apart. Going from null to false counts as a change
        /// through HasValue even though both unwrap to false, while false to false does not.
        /// </summary>
        public Nullable<bool> InactiveYN
        {
            get
            {
                return this.myInactiveYN;
            }
            set
            {
                if ((this.myInactiveYN.GetValueOrDefault() != value.GetValueOrDefault())
                    || (this.myInactiveYN.HasValue != value.HasValue))
                {
                    this.myInactiveYN = value;
                    DirtyFields.InactiveYN = true;
                }
            }
        }

        /// <summary>
        /// Clears all three flags together by replacing the flag object; values are kept.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

    }
}
