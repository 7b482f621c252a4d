/*
 * Holds form, item, column and field identifiers together with an action kind, a query ID and
 * three nullable switches, and tracks changes to each. Setters store a differing value and raise
 * the matching flag in DirtyFields. Nullable members use a null-aware test, so moving between null
 * and a value is a change even when that value equals the type's default. The constructor calls
 * ResetDirtyFields first so the flags exist before any assignment.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FennoVia.DataObjects
{
    public class DTOUserDefinedValue : LWDataTransferObject
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myFormID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myItemID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myColumnID;
        /// <summary>
        /// The action kind is nullable, which keeps "not set" apart from ValidValues, the enum's
        /// zero value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DTOUserDefinedValue.VVActionType? myActionType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myQueryID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? myIsRefresh;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myFieldID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? myIsForceRefresh;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? myIsByField;

        /// <summary>
        /// DirtyFields is created here, and every setter below writes to it directly.
        /// </summary>
        public DTOUserDefinedValue()
        {
            this.ResetDirtyFields();
        }

        public DirtyFieldsClass DirtyFields { get; private set; }

        public string FormID
        {
            get { return this.myFormID; }
            set
            {
                if (this.myFormID != value)
                {
                    this.myFormID = value;
                    this.DirtyFields.FormID = true;
                }
            }
        }

        public string ItemID
        {
            get { return this.myItemID; }
            set
            {
                if (this.myItemID != value)
                {
                    this.myItemID = value;
                    this.DirtyFields.ItemID = true;
                }
            }
        }

        public string ColumnID
        {
            get { return this.myColumnID; }
            set
            {
                if (this.myColumnID != value)
                {
                    this.myColumnID = value;
                    this.DirtyFields.ColumnID = true;
                }
            }
        }

        public VVActionType? ActionType
        {
            get { return this.myActionType; }
            set
            {
                VVActionType? nullable1 = this.myActionType;
                VVActionType? nullable2 = value;
                // Stored null and new ValidValues both give ValidValues from GetValueOrDefault,
                // but HasValue differs. The test yields 0, so the assignment is stored and
                // flagged. Stored ValidValues and new Query also yield 0, because the values
                // differ.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myActionType = value;
                    this.DirtyFields.ActionType = true;
                }
            }
        }

        public int? QueryID
        {
            get { return this.myQueryID; }
            set
            {
                int? nullable1 = this.myQueryID;
                int? nullable2 = value;
                // Moving QueryID from 12 to 12 yields 1 and does nothing. Moving from 12 to null
                // yields 0, so clearing the query ID is recorded.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myQueryID = value;
                    this.DirtyFields.QueryID = true;
                }
            }
        }

        public bool? IsRefresh
        {
            get { return this.myIsRefresh; }
            set
            {
                bool? nullable1 = this.myIsRefresh;
                bool? nullable2 = value;
                // For bool? the default is false, so null and false differ only in HasValue. The
                // test still treats that as a change and raises IsRefresh.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myIsRefresh = value;
                    this.DirtyFields.IsRefresh = true;
                }
            }
        }

        public string FieldID
        {
            get { return this.myFieldID; }
            set
            {
                // Null and an empty FieldID differ under the string comparison, so switching
                // between them raises the flag.
                if (this.myFieldID != value)
                {
                    this.myFieldID = value;
                    this.DirtyFields.FieldID = true;
                }
            }
        }

        public bool? IsForceRefresh
        {
            get { return this.myIsForceRefresh; }
            set
            {
                bool? nullable1 = this.myIsForceRefresh;
                bool? nullable2 = value;
                // IsForceRefresh uses the same three-state test: null, false and true are all
                // distinct, so any move among them raises the flag.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myIsForceRefresh = value;
                    this.DirtyFields.IsForceRefresh = true;
                }
            }
        }

        public bool? IsByField
        {
            get { return this.myIsByField; }
            set
            {
                bool? nullable1 = this.myIsByField;
                bool? nullable2 = value;
                // Assigning the value already held, whether null, false or true, is the only case
                // that leaves IsByField's flag unchanged.
                if ((nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault() ? (nullable1.HasValue == nullable2.HasValue ? 1 : 0) : 0) == 0)
                {
                    this.myIsByField = value;
                    this.DirtyFields.IsByField = true;
                }
            }
        }

        public override void ResetDirtyFields()
        {
            this.DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// With no explicit numbers, ValidValues has the underlying value 0 and Query has 1.
        /// Reordering the members would change those values and what GetValueOrDefault returns for
        /// an unset ActionType.
        /// </summary>
        public enum VVActionType
        {
            ValidValues,
            Query,
        }

        /// <summary>
        /// Nine flags mirror the nine tracked properties, and ResetDirtyFields replaces them all
        /// together.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool FormID { get; set; }
            public bool ItemID { get; set; }
            public bool ColumnID { get; set; }
            public bool ActionType { get; set; }
            public bool QueryID { get; set; }
            public bool IsRefresh { get; set; }
            public bool FieldID { get; set; }
            public bool IsForceRefresh { get; set; }
            public bool IsByField { get; set; }
        }
    }
}
