/*
 * Holds a set of booking settings as typed properties and records, for each property, whether it
 * has been changed since the last reset. Each public property reads a private backing field. Its
 * setter writes the field and raises the matching flag in DirtyFields only when the new value
 * differs from the stored one. The constructor creates DirtyFields through ResetDirtyFields, so it
 * exists before any setter runs, and later calls to ResetDirtyFields swap in a fresh all-false
 * instance. Within this class the flags are only ever raised, never lowered, so a reader sees
 * every property touched since the last reset.
 */
using System.Diagnostics;
using FennoVia;

namespace ValdeNia.DataObjects
{
    public class DTOBookingConfig : LWDataTransferObject
    {
        /// <summary>
        /// Explicit values pin each member to a fixed integer, so All is 0 and UserQuery is 3
        /// whatever the declaration order. All is also what an unset MaterialQueryType holds,
        /// because a non-nullable enum field starts at 0.
        /// </summary>
        public enum VVMaterialQueryType {
            All = 0,
            AllAbove = 1,
            ResourceAsMilestone = 2,
            UserQuery = 3
        }
        /// <summary>
        /// ResetDirtyFields must run here because every setter dereferences DirtyFields; without
        /// this call, the first assignment of a differing value would throw a
        /// NullReferenceException. The fields keep their language defaults (null, false, 0), so a
        /// fresh object has no dirty flags.
        /// </summary>
        public DTOBookingConfig()
        {
            ResetDirtyFields();
        }
        /// <summary>
        /// The setter is private, so only this class can replace the tracker, which it does through
        /// ResetDirtyFields. Outside code can still change individual flags, because
        /// DirtyFieldsClass exposes public setters.
        /// </summary>
        public DirtyFieldsClass DirtyFields { get; private set; }

        /// <summary>
        /// Strings compare by value with !=, so assigning an equal but distinct string instance
        /// does not mark Code dirty. Changing from null to any string does mark it.
        /// </summary>
        public string Code
        {
            get
            {
                return myCode;
            }
            set 
            {
                if (myCode != value)
                {
                    myCode = value;
                    DirtyFields.Code = true;
                }
            }
        }
        /// <summary>
        /// Hidden from debugger variable windows, so only the Code property shows there and not
        /// this duplicate of its value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCode;

        public string Name
        {
            get
            {
                return myName;
            }
            set 
            {
                if (myName != value)
                {
                    myName = value;
                    DirtyFields.Name = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myName;

        /// <summary>
        /// For bool properties the flag is raised only on an actual flip. On a new object
        /// EnforcePlannedSetup is false, so assigning false leaves the flag clear and assigning
        /// true sets it.
        /// </summary>
        public bool EnforcePlannedSetup
        {
            get
            {
                return myEnforcePlannedSetup;
            }
            set 
            {
                if (myEnforcePlannedSetup != value)
                {
                    myEnforcePlannedSetup = value;
                    DirtyFields.EnforcePlannedSetup = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myEnforcePlannedSetup;

        public bool PrefillMaterialQuantities
        {
            get
            {
                return myPrefillMaterialQuantities;
            }
            set 
            {
                if (myPrefillMaterialQuantities != value)
                {
                    myPrefillMaterialQuantities = value;
                    DirtyFields.PrefillMaterialQuantities = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myPrefillMaterialQuantities;

        /// <summary>
        /// Worked example: on a new object MaterialQueryType is All (0). Assigning All leaves the
        /// flag false, and assigning UserQuery sets it true. Assigning All again restores the
        /// value, but the flag stays true until ResetDirtyFields.
        /// </summary>
        public VVMaterialQueryType MaterialQueryType
        {
            get
            {
                return myMaterialQueryType;
            }
            set 
            {
                if (myMaterialQueryType != value)
                {
                    myMaterialQueryType = value;
                    DirtyFields.MaterialQueryType = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVMaterialQueryType myMaterialQueryType;

        /// <summary>
        /// ActivityUpdateText, ActivityCreateText and ActivityErrorText follow the same pattern
        /// independently. Each has its own flag, so changing one never marks the others.
        /// </summary>
        public string ActivityUpdateText
        {
            get
            {
                return myActivityUpdateText;
            }
            set 
            {
                if (myActivityUpdateText != value)
                {
                    myActivityUpdateText = value;
                    DirtyFields.ActivityUpdateText = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myActivityUpdateText;

        public string ActivityCreateText
        {
            get
            {
                return myActivityCreateText;
            }
            set 
            {
                if (myActivityCreateText != value)
                {
                    myActivityCreateText = value;
                    DirtyFields.ActivityCreateText = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myActivityCreateText;

        public string ActivityErrorText
        {
            get
            {
                return myActivityErrorText;
            }
            set 
            {
                if (myActivityErrorText != value)
                {
                    myActivityErrorText = value;
                    DirtyFields.ActivityErrorText = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myActivityErrorText;

        public string Remark
        {
            get
            {
                return myRemark;
            }
            set 
            {
                if (myRemark != value)
                {
                    myRemark = value;
                    DirtyFields.Remark = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myRemark;

        public bool ResourcePickingAllowed
        {
            get
            {
                return myResourcePickingAllowed;
            }
            set 
            {
                if (myResourcePickingAllowed != value)
                {
                    myResourcePickingAllowed = value;
                    DirtyFields.ResourcePickingAllowed = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myResourcePickingAllowed;

        public bool PrefillByProductQuantities
        {
            get
            {
                return myPrefillByProductQuantities;
            }
            set 
            {
                if (myPrefillByProductQuantities != value)
                {
                    myPrefillByProductQuantities = value;
                    DirtyFields.PrefillByProductQuantities = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myPrefillByProductQuantities;

        /// <summary>
        /// The int? properties use the lifted != operator: null to null is no change, null to 5 or
        /// 5 to null is a change, and 5 to 5 is not. Clearing a code by assigning null therefore
        /// marks it dirty.
        /// </summary>
        public int? ActivityErrorSubjectCode
        {
            get
            {
                return myActivityErrorSubjectCode;
            }
            set 
            {
                if (myActivityErrorSubjectCode != value)
                {
                    myActivityErrorSubjectCode = value;
                    DirtyFields.ActivityErrorSubjectCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myActivityErrorSubjectCode;

        public int? ActivityJobSubjectCode
        {
            get
            {
                return myActivityJobSubjectCode;
            }
            set 
            {
                if (myActivityJobSubjectCode != value)
                {
                    myActivityJobSubjectCode = value;
                    DirtyFields.ActivityJobSubjectCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myActivityJobSubjectCode;

        public int? ActivitySetupSubjectCode
        {
            get
            {
                return myActivitySetupSubjectCode;
            }
            set 
            {
                if (myActivitySetupSubjectCode != value)
                {
                    myActivitySetupSubjectCode = value;
                    DirtyFields.ActivitySetupSubjectCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myActivitySetupSubjectCode;

        public int? ActivityStartedStatusCode
        {
            get
            {
                return myActivityStartedStatusCode;
            }
            set 
            {
                if (myActivityStartedStatusCode != value)
                {
                    myActivityStartedStatusCode = value;
                    DirtyFields.ActivityStartedStatusCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myActivityStartedStatusCode;

        public int? ActivityPartialStatusCode
        {
            get
            {
                return myActivityPartialStatusCode;
            }
            set 
            {
                if (myActivityPartialStatusCode != value)
                {
                    myActivityPartialStatusCode = value;
                    DirtyFields.ActivityPartialStatusCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myActivityPartialStatusCode;

        public bool CanInsertNewMaterials
        {
            get
            {
                return myCanInsertNewMaterials;
            }
            set 
            {
                if (myCanInsertNewMaterials != value)
                {
                    myCanInsertNewMaterials = value;
                    DirtyFields.CanInsertNewMaterials = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myCanInsertNewMaterials;

        public bool SetupBookingsAllowed
        {
            get
            {
                return mySetupBookingsAllowed;
            }
            set 
            {
                if (mySetupBookingsAllowed != value)
                {
                    mySetupBookingsAllowed = value;
                    DirtyFields.SetupBookingsAllowed = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool mySetupBookingsAllowed;

        /// <summary>
        /// ActivityCompletedStatusCode sits apart from the other status codes but is tracked the
        /// same way, by its own flag in DirtyFieldsClass.
        /// </summary>
        public int? ActivityCompletedStatusCode
        {
            get
            {
                return myActivityCompletedStatusCode;
            }
            set 
            {
                if (myActivityCompletedStatusCode != value)
                {
                    myActivityCompletedStatusCode = value;
                    DirtyFields.ActivityCompletedStatusCode = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? myActivityCompletedStatusCode;

        /// <summary>
        /// RFPForMainProduct follows the bool rule above: only a change from its current value
        /// raises its flag.
        /// </summary>
        public bool RFPForMainProduct
        {
            get
            {
                return myRFPForMainProduct;
            }
            set 
            {
                if (myRFPForMainProduct != value)
                {
                    myRFPForMainProduct = value;
                    DirtyFields.RFPForMainProduct = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myRFPForMainProduct;

        /// <summary>
        /// Like every setter here, this one does not clear the flag when a value is set back to
        /// what it was before. The flag therefore means "touched since reset", not "different from
        /// the value at reset time".
        /// </summary>
        public bool LogOutAfterBooking
        {
            get
            {
                return myLogOutAfterBooking;
            }
            set 
            {
                if (myLogOutAfterBooking != value)
                {
                    myLogOutAfterBooking = value;
                    DirtyFields.LogOutAfterBooking = true;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool myLogOutAfterBooking;

        /// <summary>
        /// Replaces DirtyFields with a new instance instead of clearing the flags in place. A
        /// reference to the old tracker taken earlier keeps its flags and no longer reflects later
        /// changes. Property values are not touched.
        /// </summary>
        public override void ResetDirtyFields()
        {
            DirtyFields = new DirtyFieldsClass();
        }

        /// <summary>
        /// Holds one bool per tracked property, with matching names, and all start false. Within
        /// this class each is set to true only by the same-named setter above, so the true flags
        /// are exactly the properties changed since the last reset.
        /// </summary>
        public class DirtyFieldsClass
        {
            public bool Code { get; set; }
            public bool Name { get; set; }
            public bool EnforcePlannedSetup { get; set; }
            public bool PrefillMaterialQuantities { get; set; }
            public bool MaterialQueryType { get; set; }
            public bool ActivityUpdateText { get; set; }
            public bool ActivityCreateText { get; set; }
            public bool ActivityErrorText { get; set; }
            public bool Remark { get; set; }
            public bool ResourcePickingAllowed { get; set; }
            public bool PrefillByProductQuantities { get; set; }
            public bool ActivityErrorSubjectCode { get; set; }
            public bool ActivityJobSubjectCode { get; set; }
            public bool ActivitySetupSubjectCode { get; set; }
            public bool ActivityStartedStatusCode { get; set; }
            public bool ActivityPartialStatusCode { get; set; }
            public bool CanInsertNewMaterials { get; set; }
            public bool SetupBookingsAllowed { get; set; }
            public bool ActivityCompletedStatusCode { get; set; }
            public bool RFPForMainProduct { get; set; }
            public bool LogOutAfterBooking { get; set; }
        }
    }
}
