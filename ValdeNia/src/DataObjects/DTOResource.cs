/*
 * Carries a resource record as a transfer object with eleven writable properties over private
 * fields. Each property sets its own flag on DirtyFields when assigned a value different from the
 * stored one. Nullable setters count a change when the unwrapped values differ or only one side is
 * null, and string setters compare by content. The constructor calls ResetDirtyFields so the flag
 * object exists before any setter dereferences it; later calls clear every flag together and keep
 * the values. Its VVResourceType enum is also the type that DTOProductionOrderLine.ResourceType
 * returns.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;



namespace ValdeNia.DataObjects
{
    public class DTOResource : FennoVia.LWDataTransferObject
    {
        /// <summary>
        /// Gives DirtyFields an instance with all flags false, which the setters below need
        /// whenever a value changes.
        /// </summary>
        public DTOResource()
        {
            ResetDirtyFields();
        }

        #region DirtyFields
        /// <summary>
        /// The private setter means only ResetDirtyFields swaps the instance, though any caller can
        /// still set each flag inside it.
        /// </summary>
        public DirtyFieldsClass DirtyFields { get; private set; }

        /// <summary>
        /// Flag names match the property names one to one. A flag set by a change stays true until
        /// ResetDirtyFields runs, even if the original value is assigned back.
        /// </summary>
        public new class DirtyFieldsClass
        {
            public bool ResourceCode { get; set; }
            public bool VisibleResourceCode { get; set; }
            public bool ResourceDescription { get; set; }
            public bool ResourceType { get; set; }
            public bool ResourceGroup { get; set; }
            public bool UoM { get; set; }
            public bool IssueMethod { get; set; }
            public bool DefaultWarehouse { get; set; }
            public bool NumberOfResourceUnits { get; set; }
            public bool TimePerResourceUnits { get; set; }
            public bool ResourceAllocation { get; set; }
        }

        #endregion

        #region EnumsForClass
        /// <summary>
        /// Backflush is 0 and Manual is 1, the reverse of DTOProductionOrderLine.VVIssueType. A
        /// null IssueMethod therefore reads as Backflush in the setter's value comparison.
        /// </summary>
        public enum VVIssueMethod : int
        {
            Backflush,

            Manual,
        }


        public enum VVResourceAllocation : int
        {
            OnStartDate,

            OnEndDate,

            StartDateForwards,

            EndDateBackwards,
        }


        /// <summary>
        /// Machine is 0, so a null ResourceType compares equal to Machine on value and is told
        /// apart only by HasValue.
        /// </summary>
        public enum VVResourceType : int
        {
            Machine,

            Labor,

            Other,
        }
        #endregion

        /// <summary>
        /// Backing fields are hidden from debugger views, so inspect the properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myResourceCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myVisibleResourceCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myResourceDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<VVResourceType> myResourceType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<short> myResourceGroup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myUoM;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<VVIssueMethod> myIssueMethod;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myDefaultWarehouse;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<int> myNumberOfResourceUnits;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<int> myTimePerResourceUnits;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<VVResourceAllocation> myResourceAllocation;

        /// <summary>
        /// Assigning the same text again, even as another string object, leaves the flag unset.
        /// Going from null to an empty string counts as a change.
        /// </summary>
        public string ResourceCode
        {
            get
            {
                return this.myResourceCode;
            }
            set
            {
                if ((this.myResourceCode != value))
                {
                    this.myResourceCode = value;
                    DirtyFields.ResourceCode = true;
                }
            }
        }

        public string VisibleResourceCode
        {
            get
            {
                return this.myVisibleResourceCode;
            }
            set
            {
                if ((this.myVisibleResourceCode != value))
                {
                    this.myVisibleResourceCode = value;
                    DirtyFields.VisibleResourceCode = true;
                }
            }
        }

        public string ResourceDescription
        {
            get
            {
                return this.myResourceDescription;
            }
            set
            {
                if ((this.myResourceDescription != value))
                {
                    this.myResourceDescription = value;
                    DirtyFields.ResourceDescription = true;
                }
            }
        }

        public Nullable<VVResourceType> ResourceType
        {
            get
            {
                return this.myResourceType;
            }
            set
            {
                if ((this.myResourceType.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myResourceType.HasValue != value.HasValue))
                {
                    this.myResourceType = value;
                    DirtyFields.ResourceType = true;
                }
            }
        }

        /// <summary>
        /// Example: with 3 stored, assigning 3 sets no flag. With null stored, assigning 0 gives
        /// equal defaults but different HasValue, so the value is stored and ResourceGroup is
        /// flagged.
        /// </summary>
        public Nullable<short> ResourceGroup
        {
            get
            {
                return this.myResourceGroup;
            }
            set
            {
                if ((this.myResourceGroup.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myResourceGroup.HasValue != value.HasValue))
                {
                    this.myResourceGroup = value;
                    DirtyFields.ResourceGroup = true;
                }
            }
        }

        public string UoM
        {
            get
            {
                return this.myUoM;
            }
            set
            {
                if ((this.myUoM != value))
                {
                    this.myUoM = value;
                    DirtyFields.UoM = true;
                }
            }
        }

        public Nullable<VVIssueMethod> IssueMethod
        {
            get
            {
                return this.myIssueMethod;
            }
            set
            {
                if ((this.myIssueMethod.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myIssueMethod.HasValue != value.HasValue))
                {
                    this.myIssueMethod = value;
                    DirtyFields.IssueMethod = true;
                }
            }
        }

        public string DefaultWarehouse
        {
            get
            {
                return this.myDefaultWarehouse;
            }
            set
            {
                if ((this.myDefaultWarehouse != value))
                {
                    this.myDefaultWarehouse = value;
                    DirtyFields.DefaultWarehouse = true;
                }
            }
        }

        /// <summary>
        /// Only a real change sets the flag, so assigning the same unit count twice in a row marks
        /// it once and the second assignment does nothing.
        /// </summary>
        public Nullable<int> NumberOfResourceUnits
        {
            get
            {
                return this.myNumberOfResourceUnits;
            }
            set
            {
                if ((this.myNumberOfResourceUnits.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myNumberOfResourceUnits.HasValue != value.HasValue))
                {
                    this.myNumberOfResourceUnits = value;
                    DirtyFields.NumberOfResourceUnits = true;
                }
            }
        }

        public Nullable<int> TimePerResourceUnits
        {
            get
            {
                return this.myTimePerResourceUnits;
            }
            set
            {
                if ((this.myTimePerResourceUnits.GetValueOrDefault() != value.GetValueOrDefault())
                            || (this.myTimePerResourceUnits.HasValue != value.HasValue))
                {
                    this.myTimePerResourceUnits = value;
                    DirtyFields.TimePerResourceUnits = true;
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
        /// Clears every flag by swapping in a fresh flag object; stored values stay as they are.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }
    }
}
