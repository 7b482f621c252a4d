/*
 * Carries a record's values as a transfer object with twelve writable properties, each over a
 * private field, plus read-only properties that fetch further values by string key from the
 * inherited UserFields. Each setter compares the incoming value with the stored one, and only on a
 * change stores it and sets the same-named flag on DirtyFields. The constructor calls
 * ResetDirtyFields so that DirtyFields exists before any setter runs. Later calls clear every flag
 * at once and leave the stored values alone. The read-only properties neither store nor flag
 * anything, so their results depend only on what UserFields holds when they are read.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Diagnostics;


namespace ValdeNia.DataObjects
{
    public class DTOProductionOrderLine : FennoVia.LWDataTransferObject
    {
        /// <summary>
        /// Reads the integer under the key "DocNum" from UserFields on every access. None of the
        /// read-only properties keep a copy, so each result follows whatever UserFields holds at
        /// the moment it is read.
        /// </summary>
        public int? DocNumEx
        {
            get
            {
                return UserFields.GetInt("DocNum");
            }
        }

        /// <summary>
        /// Reads the same "ItemName" key as ItemDescriptionEx, so the two properties always return
        /// the same value.
        /// </summary>
        public string MainProductNameEx
        {
            get
            {
                return UserFields.GetString("ItemName");
            }
        }

        public string MainProductCodeEx
        {
            get
            {
                return UserFields.GetString("ProductCode");
            }
        }

        public string ResourceDescriptionEx
        {
            get
            {
                return UserFields.GetString("ResName");
            }
        }

        public string ResourceUoMEx
        {
            get
            {
                return UserFields.GetString("UnitOfMsr");
            }
        }

        public DateTime? DueDateEx
        {
            get
            {
                return UserFields.GetDateTime("DueDate");
            }
        }

        public string StatusEx
        {
            get
            {
                return UserFields.GetString("Status");
            }
        }

        public string AssetCodeEx
        {
            get
            {
                return UserFields.GetString("U_BXPMachCode");
            }
        }

        public int? LaborEmpNumEx
        {
            get
            {
                return UserFields.GetInt("U_BXPLabEmpNo");
            }
        }

        public string Notes
        {
            get
            {
                return UserFields.GetString("Details");
            }
        }

        public int? TimePerResourceUnitEx
        {
            get
            {
                return UserFields.GetInt("TimeResUn");
            }
        }

        public int? ResourceUnitPerTimeEx
        {
            get
            {
                return UserFields.GetInt("NumResUnit");
            }
        }

        /// <summary>
        /// Passes the raw "ResType" string to ParserResource.VVResourceTypeToEnum and returns that
        /// result, so callers get a DTOResource.VVResourceType instead of the stored text.
        /// </summary>
        public DTOResource.VVResourceType? ResourceType
        {
            get
            {
                return ValdeNia.Parsers.ParserResource.VVResourceTypeToEnum(UserFields.GetString("ResType"));
            }
        }

        public string ItemDescriptionEx
        {
            get
            {
                return UserFields.GetString("ItemName");
            }
        }

        public string ItemInventoryUoMEx
        {
            get
            {
                return UserFields.GetString("InvntryUom");
            }
        }

        /// <summary>
        /// IsSerialEx and IsBatchEx are nullable, so callers must handle null separately from
        /// false.
        /// </summary>
        public bool? IsSerialEx
        {
            get
            {
                return UserFields.GetBool("ManSerNum");
            }
        }

        public bool? IsBatchEx
        {
            get
            {
                return UserFields.GetBool("ManBtchNum");
            }
        }

        /// <summary>
        /// The start date comes from the "Recontact" key and the start time separately from
        /// "BeginTime"; nothing here joins them into one value.
        /// </summary>
        public DateTime? StartDateEx
        {
            get
            {
                return UserFields.GetDateTime("Recontact");
            }
        }

        public TimeSpan? StartTimeEx
        {
            get
            {
                return UserFields.GetTimeSpan("BeginTime");
            }
        }

        public string DurationEx
        {
            get
            {
                return UserFields.GetString("Duration");
            }
        }

        /// <summary>
        /// Reads the same "endDate" key as LastJobDateEx, so both always return the same value.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return UserFields.GetDateTime("endDate");
            }
        }

        public DateTime? LastJobEndDateEx
        {
            get
            {
                return UserFields.GetDateTime("U_BXPLstBDt");
            }
        }

        public TimeSpan? LastJobEndTimeEx
        {
            get
            {
                return UserFields.GetTimeSpan("U_BXPLstBTm");
            }
        }

        public DateTime? LastJobDateEx
        {
            get
            {
                return UserFields.GetDateTime("endDate");
            }
        }

        public TimeSpan? LastJobTimeEx
        {
            get
            {
                return UserFields.GetTimeSpan("ENDTime");
            }
        }

        public int? LastSubjectEx
        {
            get
            {
                return UserFields.GetInt("U_BXPSubjectType");
            }
        }

        public int? LastStatusEx
        {
            get
            {
                return UserFields.GetInt("U_BXPStatus");
            }
        }

        /// <summary>
        /// Shares the "ClgCode" key with ActivityCode, so both always return the same number.
        /// </summary>
        public int? LastJobNumberEx
        {
            get
            {
                return UserFields.GetInt("ClgCode");
            }
        }

        public int? ActivityCode
        {
            get
            {
                return UserFields.GetInt("ClgCode");
            }
        }

        /// <summary>
        /// Calling ResetDirtyFields here gives DirtyFields an instance with every flag false before
        /// any setter runs. Each setter below dereferences DirtyFields when its value changes.
        /// </summary>
        public DTOProductionOrderLine()
        {
            ResetDirtyFields();
        }
        #region DirtyFields

        /// <summary>
        /// Only ResetDirtyFields replaces this instance. Any caller can still set the individual
        /// flags, because each one has a public setter.
        /// </summary>
        public DirtyFieldsClass DirtyFields { get; private set; }

        /// <summary>
        /// Each flag starts false and turns true on the first real change to its property.
        /// Assigning the original value back afterwards does not clear it; only ResetDirtyFields
        /// does.
        /// </summary>
        public new class DirtyFieldsClass
        {
            public bool DocEntry { get; set; }
            public bool LineNum { get; set; }
            public bool ItemCode { get; set; }
            public bool BaseQuantity { get; set; }
            public bool PlannedQuantity { get; set; }
            public bool IssuedQuantity { get; set; }
            public bool IssueType { get; set; }
            public bool Warehouse { get; set; }
            public bool VisualOrder { get; set; }
            public bool ItemType { get; set; }
            public bool AdditionalQuantity { get; set; }
            public bool ResourceAllocation { get; set; }
        }

        #endregion

        #region EnumsForClass

        /// <summary>
        /// Manual is 0 and Backflush is 1, so Manual is what GetValueOrDefault yields for a null
        /// IssueType. DTOResource.VVIssueMethod lists the same names in the opposite order, so
        /// converting between the two by number swaps their meaning.
        /// </summary>
        public enum VVIssueType : int
        {
            Manual,

            Backflush,
        }


        public enum VVItemType : int
        {
            Item,

            Resource,

            Text,
        }


        /// <summary>
        /// Same names in the same order as DTOResource.VVResourceAllocation, so values 0 to 3 match
        /// between the two enums.
        /// </summary>
        public enum VVResourceAllocation : int
        {
            OnStartDate,

            OnEndDate,

            StartDateForwards,

            EndDateBackwards,
        }
        #endregion

        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from debugger windows, so only the
        /// properties show there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myDocEntry;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myLineNum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myItemCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<decimal> myBaseQuantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<decimal> myPlannedQuantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<decimal> myIssuedQuantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<VVIssueType> myIssueType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myWarehouse;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<int> myVisualOrder;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<VVItemType> myItemType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<decimal> myAdditionalQuantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<VVResourceAllocation> myResourceAllocation;

        /// <summary>
        /// DocEntry is not nullable, so a fresh object already holds 0. Assigning 0 before any
        /// other change leaves DirtyFields.DocEntry false, and the same holds for LineNum.
        /// </summary>
        public int DocEntry
        {
            get
            {
                return this.myDocEntry;
            }
            set
            {
                if ((this.myDocEntry != value))
                {
                    this.myDocEntry = value;
                    DirtyFields.DocEntry = true;
                }
            }
        }

        public int LineNum
        {
            get
            {
                return this.myLineNum;
            }
            set
            {
                if ((this.myLineNum != value))
                {
                    this.myLineNum = value;
                    DirtyFields.LineNum = true;
                }
            }
        }

        /// <summary>
        /// String != compares content ordinally, so assigning an equal string that is a different
        /// object flags nothing. Changing null to an empty string does set the ItemCode flag.
        /// </summary>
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
        /// A change counts when the unwrapped values differ or exactly one side is null. Example:
        /// going from null to 0 compares 0 with 0 on value, but HasValue is false against true, so
        /// the flag is set. Going from 2.5 to 2.50 compares equal as decimals, so the field keeps
        /// 2.5 and nothing is flagged.
        /// </summary>
        public Nullable<decimal> BaseQuantity
        {
            get
            {
                return this.myBaseQuantity;
            }
            set
            {
                if ((this.myBaseQuantity.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myBaseQuantity.HasValue != value.HasValue))
                {
                    this.myBaseQuantity = value;
                    DirtyFields.BaseQuantity = true;
                }
            }
        }

        public Nullable<decimal> PlannedQuantity
        {
            get
            {
                return this.myPlannedQuantity;
            }
            set
            {
                if ((this.myPlannedQuantity.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myPlannedQuantity.HasValue != value.HasValue))
                {
                    this.myPlannedQuantity = value;
                    DirtyFields.PlannedQuantity = true;
                }
            }
        }

        public Nullable<decimal> IssuedQuantity
        {
            get
            {
                return this.myIssuedQuantity;
            }
            set
            {
                if ((this.myIssuedQuantity.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myIssuedQuantity.HasValue != value.HasValue))
                {
                    this.myIssuedQuantity = value;
                    DirtyFields.IssuedQuantity = true;
                }
            }
        }

        /// <summary>
        /// For a null side, GetValueOrDefault yields Manual, so a change from null to Manual is
        /// caught only by the HasValue comparison.
        /// </summary>
        public Nullable<VVIssueType> IssueType
        {
            get
            {
                return this.myIssueType;
            }
            set
            {
                if ((this.myIssueType.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myIssueType.HasValue != value.HasValue))
                {
                    this.myIssueType = value;
                    DirtyFields.IssueType = true;
                }
            }
        }

        public string Warehouse
        {
            get
            {
                return this.myWarehouse;
            }
            set
            {
                if ((this.myWarehouse != value))
                {
                    this.myWarehouse = value;
                    DirtyFields.Warehouse = true;
                }
            }
        }

        public Nullable<int> VisualOrder
        {
            get
            {
                return this.myVisualOrder;
            }
            set
            {
                if ((this.myVisualOrder.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myVisualOrder.HasValue != value.HasValue))
                {
                    this.myVisualOrder = value;
                    DirtyFields.VisualOrder = true;
                }
            }
        }

        public Nullable<VVItemType> ItemType
        {
            get
            {
                return this.myItemType;
            }
            set
            {
                if ((this.myItemType.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myItemType.HasValue != value.HasValue))
                {
                    this.myItemType = value;
                    DirtyFields.ItemType = true;
                }
            }
        }

        public Nullable<decimal> AdditionalQuantity
        {
            get
            {
                return this.myAdditionalQuantity;
            }
            set
            {
                if ((this.myAdditionalQuantity.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myAdditionalQuantity.HasValue != value.HasValue))
                {
                    this.myAdditionalQuantity = value;
                    DirtyFields.AdditionalQuantity = true;
                }
            }
        }

        public Nullable<VVResourceAllocation> ResourceAllocation
        {
            get
            {
                return this.myResourceAllocation;
            }
            set
            {
                if ((this.myResourceAllocation.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myResourceAllocation.HasValue != value.HasValue))
                {
                    this.myResourceAllocation = value;
                    DirtyFields.ResourceAllocation = true;
                }
            }
        }

        /// <summary>
        /// Replaces the whole flag object, which clears every flag at once and leaves stored values
        /// untouched. A caller still holding the previous DirtyFields instance keeps the old flags.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
    }
}
