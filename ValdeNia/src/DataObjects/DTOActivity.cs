namespace ValdeNia.DataObjects
{
    /// <summary>
    /// Each property marks its own flag in DirtyFields only when the stored value actually changes.
    /// Assigning a value equal to the current one leaves the flag as it is. A flag stays true once
    /// set, even if the property is later set back to its earlier value, until ResetDirtyFields
    /// runs.
    /// </summary>
    public class DTOActivity : FennoVia.LWDataTransferObject
    {
        #region Enumerations

        /// <summary>
        /// enumeration for Activity property of DTOActivity.
        /// </summary>
        public enum VVActivity
        {
            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            PhoneCall,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Meeting,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Task,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Note,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Campaign,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Other,
        }

        /// <summary>
        /// enumeration for BookingStatus property of DTOActivity.
        /// </summary>
        public enum VVBookingStatus
        {
            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Started,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Completed,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Partial,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            None,
        }

        /// <summary>
        /// enumeration for BookingType property of DTOActivity.
        /// </summary>
        public enum VVBookingType
        {
            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Job,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Setup,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Error,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            None,
        }

        /// <summary>
        /// enumeration for DurationUoM property of DTOActivity.
        /// </summary>
        public enum VVDurationUoM
        {
            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Seconds,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Minutes,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Hours,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Days,
        }

        /// <summary>
        /// enumeration for LinkedDocument property of DTOActivity.
        /// </summary>
        public enum VVLinkedDocument
        {
            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            ARInvoice,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            ARCreditMemo,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Delivery,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Return,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            SalesOrder,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            APInvoice,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            APCreditMemo,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            GoodsReceiptPO,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            GoodsReturn,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            PurchaseOrder,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            SalesQuotation,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            IncomingPayment,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Deposit,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            JournalEntry,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            OutgoingPayment,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            ChecksForPayment,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            GoodsReceipt,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            GoodsIssue,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            InventoryTransferRequest,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            InventoryTransfer,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            WorkOrder,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            LandedCosts,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            CorrectionInvoice,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            MaterialRevaluation,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            ProductionOrder,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            ARDownPayment,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            APDownPayment,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            OutgoingExciseInvoice,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            IncomingExciseInvoice,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Items,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            APCorrectionInvoice,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            APCorrectionInvoiceReversal,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            ARCorrectionInvoice,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            ARCorrectionInvoiceReversal,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Campaign,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            PurchaseQuotation,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            BlanketAgreements,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            PurchaseRequest,
        }

        /// <summary>
        /// enumeration for Priority property of DTOActivity.
        /// </summary>
        public enum VVPriority
        {
            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Low,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            Normal,

            /// <summary>
            /// User-defined enumeration member, with no mapped value.
            /// </summary>
            High,
        }

        #endregion

        #region Private Members

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVActivity? myActivity;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private short? myAssignedBy;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myEmployeeID;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myStartTime;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myCardCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Int32 myActivityNumber;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myClosedActivity;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myDetails;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myLinkedDocEntry;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myLinkedDocNumber;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVLinkedDocument? myLinkedDocument;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal? myDuration;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVDurationUoM? myDurationUoM;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime? myEndDate;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myEndTime;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myIsInactive;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myIsPersonal;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVPriority? myPriority;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime? myStartDate;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? mySeriesNumber;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myErrorDescription;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myItemCodeOnError;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal? myItemQuantityOnError;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string mySBNumbersOnError;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal? myDurationInMinutes;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal? myResourceQuantity;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime? myLastBookingDate;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.TimeSpan? myLastBookingTime;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myResUnitsPerTimePeriod;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVBookingType? myBookingType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private VVBookingStatus? myBookingStatus;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myLineNumber;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private short? mySubject;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private short? myActivityType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myStatus;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myMobileWorkerActivityType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myResourceCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myMaterialError;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myResourceError;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myProductError;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myByProductError;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal? myProductQuantity;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool? myFinished;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal? myCompletionPercentage;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myResourceName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime? myPlannedStartDate;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.TimeSpan? myPlannedStartTime;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime? myPlannedStopDate;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.TimeSpan? myPlannedStopTime;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myOriginalRemark;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myPreviousActivity;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myMachineCode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myResourceUnitOfMeasureText;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string myTimePerResourceUnit;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? myLaborEmployeeNumber;
        #endregion Private Members

        #region Construction and Initialization
        /// <summary>
        /// Initializes an instance of DTOActivity.
        /// </summary>
        public DTOActivity()
        {
            // Runs before any setter can be used, so DirtyFields is never null when a property is
            // assigned and every flag starts false.
            ResetDirtyFields();
        } //DTOActivity

        /// <summary>
        /// Indicates if Content property of this dto changed since last check.
        /// </summary>
        public DirtyFieldsClass DirtyFields { get; private set; }
        #endregion Construction and Initialization

        #region Public Properties

        /// <summary>
        /// Gets or sets Activity.
        /// Mandatory.
        /// </summary>
        public VVActivity? Activity
        {
            get { return myActivity; }
            set
            {
                // Comparing nullables this way treats null and a value as different and two nulls
                // as equal, so assigning null to an unset property does not mark it dirty.
                if (myActivity != value)
                {
                    myActivity = value;
                    // Only the flag for this property is set. Other flags and other values are
                    // left untouched.
                    DirtyFields.Activity = true;
                }
            }//set
        }//Activity

        /// <summary>
        /// Gets or sets AssignedBy.
        /// Mandatory.
        /// </summary>
        public short? AssignedBy
        {
            get { return myAssignedBy; }
            set
            {
                if (myAssignedBy != value)
                {
                    myAssignedBy = value;
                    DirtyFields.AssignedBy = true;
                }
            }//set
        }//AssignedBy

        /// <summary>
        /// Gets or sets EmployeeID.
        /// Optional.
        /// </summary>
        public int? EmployeeID
        {
            get { return myEmployeeID; }
            set
            {
                if (myEmployeeID != value)
                {
                    myEmployeeID = value;
                    // The flag records only that the value differs from the previous assignment,
                    // not from any value stored elsewhere.
                    DirtyFields.EmployeeID = true;
                }
            }//set
        }//EmployeeID

        /// <summary>
        /// Gets or sets StartTime.
        /// Optional.
        /// </summary>
        public int? StartTime
        {
            get { return myStartTime; }
            set
            {
                if (myStartTime != value)
                {
                    myStartTime = value;
                    DirtyFields.StartTime = true;
                }
            }//set
        }//StartTime

        /// <summary>
        /// Gets or sets CardCode.
        /// Mandatory.
        /// </summary>
        public string CardCode
        {
            get { return myCardCode; }
            set
            {
                // String comparison is by content, not reference, so assigning an equal string
                // from another source does not mark CardCode dirty.
                if (myCardCode != value)
                {
                    myCardCode = value;
                    DirtyFields.CardCode = true;
                }
            }//set
        }//CardCode

        /// <summary>
        /// Gets or sets ActivityNumber.
        /// Mandatory.
        /// Default is "0".
        /// </summary>
        public int ActivityNumber
        {
            get { return myActivityNumber; }
            set
            {
                // This field is not nullable and starts at 0, so assigning 0 to a fresh instance
                // is not a change and leaves the flag false.
                if (myActivityNumber != value)
                {
                    myActivityNumber = value;
                    DirtyFields.ActivityNumber = true;
                }
            }//set
        }//ActivityNumber

        /// <summary>
        /// Gets or sets ClosedActivity.
        /// Mandatory.
        /// </summary>
        public bool? ClosedActivity
        {
            get { return myClosedActivity; }
            set
            {
                if (myClosedActivity != value)
                {
                    myClosedActivity = value;
                    DirtyFields.ClosedActivity = true;
                }
            }//set
        }//ClosedActivity

        /// <summary>
        /// Gets or sets Details.
        /// Optional.
        /// </summary>
        public string Details
        {
            get { return myDetails; }
            set
            {
                if (myDetails != value)
                {
                    myDetails = value;
                    DirtyFields.Details = true;
                }
            }//set
        }//Details

        /// <summary>
        /// Gets or sets LinkedDocEntry.
        /// Optional.
        /// </summary>
        public string LinkedDocEntry
        {
            get { return myLinkedDocEntry; }
            set
            {
                if (myLinkedDocEntry != value)
                {
                    myLinkedDocEntry = value;
                    DirtyFields.LinkedDocEntry = true;
                }
            }//set
        }//LinkedDocEntry

        /// <summary>
        /// Gets or sets LinkedDocNumber.
        /// Optional.
        /// </summary>
        public string LinkedDocNumber
        {
            get { return myLinkedDocNumber; }
            set
            {
                if (myLinkedDocNumber != value)
                {
                    myLinkedDocNumber = value;
                    DirtyFields.LinkedDocNumber = true;
                }
            }//set
        }//LinkedDocNumber

        /// <summary>
        /// Gets or sets LinkedDocument.
        /// Optional.
        /// </summary>
        public VVLinkedDocument? LinkedDocument
        {
            get { return myLinkedDocument; }
            set
            {
                if (myLinkedDocument != value)
                {
                    myLinkedDocument = value;
                    DirtyFields.LinkedDocument = true;
                }
            }//set
        }//LinkedDocument

        /// <summary>
        /// Gets or sets Duration.
        /// Optional.
        /// </summary>
        public decimal? Duration
        {
            get { return myDuration; }
            set
            {
                // Decimal equality ignores scale, so replacing 1.5 with 1.50 is not a change and
                // the flag is not set.
                if (myDuration != value)
                {
                    myDuration = value;
                    DirtyFields.Duration = true;
                }
            }//set
        }//Duration

        /// <summary>
        /// Gets or sets DurationUoM.
        /// Optional.
        /// </summary>
        public VVDurationUoM? DurationUoM
        {
            get { return myDurationUoM; }
            set
            {
                if (myDurationUoM != value)
                {
                    myDurationUoM = value;
                    DirtyFields.DurationUoM = true;
                }
            }//set
        }//DurationUoM

        /// <summary>
        /// Gets or sets EndDate.
        /// Optional.
        /// </summary>
        public System.DateTime? EndDate
        {
            get { return myEndDate; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in its Kind
                // is not treated as a change.
                if (myEndDate != value)
                {
                    myEndDate = value;
                    DirtyFields.EndDate = true;
                }
            }//set
        }//EndDate

        /// <summary>
        /// Gets or sets EndTime.
        /// Optional.
        /// </summary>
        public int? EndTime
        {
            get { return myEndTime; }
            set
            {
                if (myEndTime != value)
                {
                    myEndTime = value;
                    DirtyFields.EndTime = true;
                }
            }//set
        }//EndTime

        /// <summary>
        /// Gets or sets IsInactive.
        /// Mandatory.
        /// </summary>
        public bool? IsInactive
        {
            get { return myIsInactive; }
            set
            {
                if (myIsInactive != value)
                {
                    myIsInactive = value;
                    DirtyFields.IsInactive = true;
                }
            }//set
        }//IsInactive

        /// <summary>
        /// Gets or sets IsPersonal.
        /// Mandatory.
        /// </summary>
        public bool? IsPersonal
        {
            get { return myIsPersonal; }
            set
            {
                if (myIsPersonal != value)
                {
                    myIsPersonal = value;
                    DirtyFields.IsPersonal = true;
                }
            }//set
        }//IsPersonal

        /// <summary>
        /// Gets or sets Priority.
        /// Optional.
        /// </summary>
        public VVPriority? Priority
        {
            get { return myPriority; }
            set
            {
                if (myPriority != value)
                {
                    myPriority = value;
                    DirtyFields.Priority = true;
                }
            }//set
        }//Priority

        /// <summary>
        /// Gets or sets StartDate.
        /// Optional.
        /// </summary>
        public System.DateTime? StartDate
        {
            get { return myStartDate; }
            set
            {
                if (myStartDate != value)
                {
                    myStartDate = value;
                    DirtyFields.StartDate = true;
                }
            }//set
        }//StartDate

        /// <summary>
        /// Gets or sets SeriesNumber.
        /// Mandatory.
        /// </summary>
        public int? SeriesNumber
        {
            get { return mySeriesNumber; }
            set
            {
                if (mySeriesNumber != value)
                {
                    mySeriesNumber = value;
                    DirtyFields.SeriesNumber = true;
                }
            }//set
        }//SeriesNumber

        /// <summary>
        /// Gets or sets ErrorDescription.
        /// Optional.
        /// </summary>
        public string ErrorDescription
        {
            get { return myErrorDescription; }
            set
            {
                if (myErrorDescription != value)
                {
                    myErrorDescription = value;
                    DirtyFields.ErrorDescription = true;
                }
            }//set
        }//ErrorDescription

        /// <summary>
        /// Gets or sets ItemCodeOnError.
        /// Optional.
        /// </summary>
        public string ItemCodeOnError
        {
            get { return myItemCodeOnError; }
            set
            {
                if (myItemCodeOnError != value)
                {
                    myItemCodeOnError = value;
                    DirtyFields.ItemCodeOnError = true;
                }
            }//set
        }//ItemCodeOnError

        /// <summary>
        /// Gets or sets ItemQuantityOnError.
        /// Optional.
        /// </summary>
        public decimal? ItemQuantityOnError
        {
            get { return myItemQuantityOnError; }
            set
            {
                if (myItemQuantityOnError != value)
                {
                    myItemQuantityOnError = value;
                    DirtyFields.ItemQuantityOnError = true;
                }
            }//set
        }//ItemQuantityOnError

        /// <summary>
        /// Gets or sets SBNumbersOnError.
        /// Optional.
        /// </summary>
        public string SBNumbersOnError
        {
            get { return mySBNumbersOnError; }
            set
            {
                if (mySBNumbersOnError != value)
                {
                    mySBNumbersOnError = value;
                    DirtyFields.SBNumbersOnError = true;
                }
            }//set
        }//SBNumbersOnError

        /// <summary>
        /// Gets or sets DurationInMinutes.
        /// Optional.
        /// </summary>
        public decimal? DurationInMinutes
        {
            get { return myDurationInMinutes; }
            set
            {
                if (myDurationInMinutes != value)
                {
                    myDurationInMinutes = value;
                    DirtyFields.DurationInMinutes = true;
                }
            }//set
        }//DurationInMinutes

        /// <summary>
        /// Gets or sets ResourceQuantity.
        /// Optional.
        /// </summary>
        public decimal? ResourceQuantity
        {
            get { return myResourceQuantity; }
            set
            {
                if (myResourceQuantity != value)
                {
                    myResourceQuantity = value;
                    DirtyFields.ResourceQuantity = true;
                }
            }//set
        }//ResourceQuantity

        /// <summary>
        /// Gets or sets LastBookingDate.
        /// Optional.
        /// </summary>
        public System.DateTime? LastBookingDate
        {
            get { return myLastBookingDate; }
            set
            {
                if (myLastBookingDate != value)
                {
                    myLastBookingDate = value;
                    DirtyFields.LastBookingDate = true;
                }
            }//set
        }//LastBookingDate

        /// <summary>
        /// Gets or sets LastBookingTime.
        /// Optional.
        /// </summary>
        public System.TimeSpan? LastBookingTime
        {
            get { return myLastBookingTime; }
            set
            {
                // TimeSpan equality compares ticks, so the same duration built from different
                // units, such as 60 minutes and 1 hour, is not a change.
                if (myLastBookingTime != value)
                {
                    myLastBookingTime = value;
                    DirtyFields.LastBookingTime = true;
                }
            }//set
        }//LastBookingTime

        /// <summary>
        /// Gets or sets ResUnitsPerTimePeriod.
        /// Optional.
        /// </summary>
        public int? ResUnitsPerTimePeriod
        {
            get { return myResUnitsPerTimePeriod; }
            set
            {
                if (myResUnitsPerTimePeriod != value)
                {
                    myResUnitsPerTimePeriod = value;
                    DirtyFields.ResUnitsPerTimePeriod = true;
                }
            }//set
        }//ResUnitsPerTimePeriod

        /// <summary>
        /// Gets or sets BookingType.
        /// Optional.
        /// </summary>
        public VVBookingType? BookingType
        {
            get { return myBookingType; }
            set
            {
                if (myBookingType != value)
                {
                    myBookingType = value;
                    DirtyFields.BookingType = true;
                }
            }//set
        }//BookingType

        /// <summary>
        /// Gets or sets BookingStatus.
        /// Optional.
        /// </summary>
        public VVBookingStatus? BookingStatus
        {
            get { return myBookingStatus; }
            set
            {
                if (myBookingStatus != value)
                {
                    myBookingStatus = value;
                    DirtyFields.BookingStatus = true;
                }
            }//set
        }//BookingStatus

        /// <summary>
        /// Gets or sets LineNumber.
        /// Optional.
        /// </summary>
        public int? LineNumber
        {
            get { return myLineNumber; }
            set
            {
                if (myLineNumber != value)
                {
                    myLineNumber = value;
                    DirtyFields.LineNumber = true;
                }
            }//set
        }//LineNumber

        /// <summary>
        /// Gets or sets Subject.
        /// Mandatory.
        /// </summary>
        public short? Subject
        {
            get { return mySubject; }
            set
            {
                if (mySubject != value)
                {
                    mySubject = value;
                    DirtyFields.Subject = true;
                }
            }//set
        }//Subject

        /// <summary>
        /// Gets or sets ActivityType.
        /// Mandatory.
        /// </summary>
        public short? ActivityType
        {
            get { return myActivityType; }
            set
            {
                if (myActivityType != value)
                {
                    myActivityType = value;
                    DirtyFields.ActivityType = true;
                }
            }//set
        }//ActivityType

        /// <summary>
        /// Gets or sets Status.
        /// Mandatory.
        /// </summary>
        public int? Status
        {
            get { return myStatus; }
            set
            {
                // Any int value is accepted. The range is not checked here.
                if (myStatus != value)
                {
                    myStatus = value;
                    DirtyFields.Status = true;
                }
            }//set
        }//Status

        /// <summary>
        /// Gets or sets MobileWorkerActivityType.
        /// Optional.
        /// </summary>
        public bool? MobileWorkerActivityType
        {
            get { return myMobileWorkerActivityType; }
            set
            {
                if (myMobileWorkerActivityType != value)
                {
                    myMobileWorkerActivityType = value;
                    DirtyFields.MobileWorkerActivityType = true;
                }
            }//set
        }//MobileWorkerActivityType

        /// <summary>
        /// Gets or sets ResourceCode.
        /// Optional.
        /// </summary>
        public string ResourceCode
        {
            get { return myResourceCode; }
            set
            {
                if (myResourceCode != value)
                {
                    myResourceCode = value;
                    DirtyFields.ResourceCode = true;
                }
            }//set
        }//ResourceCode

        /// <summary>
        /// Gets or sets MaterialError.
        /// Mandatory.
        /// </summary>
        public bool? MaterialError
        {
            get { return myMaterialError; }
            set
            {
                if (myMaterialError != value)
                {
                    myMaterialError = value;
                    DirtyFields.MaterialError = true;
                }
            }//set
        }//MaterialError

        /// <summary>
        /// Gets or sets ResourceError.
        /// Mandatory.
        /// </summary>
        public bool? ResourceError
        {
            get { return myResourceError; }
            set
            {
                if (myResourceError != value)
                {
                    myResourceError = value;
                    DirtyFields.ResourceError = true;
                }
            }//set
        }//ResourceError

        /// <summary>
        /// Gets or sets ProductError.
        /// Mandatory.
        /// </summary>
        public bool? ProductError
        {
            get { return myProductError; }
            set
            {
                if (myProductError != value)
                {
                    myProductError = value;
                    DirtyFields.ProductError = true;
                }
            }//set
        }//ProductError

        /// <summary>
        /// Gets or sets ByProductError.
        /// Mandatory.
        /// </summary>
        public bool? ByProductError
        {
            get { return myByProductError; }
            set
            {
                if (myByProductError != value)
                {
                    myByProductError = value;
                    DirtyFields.ByProductError = true;
                }
            }//set
        }//ByProductError

        /// <summary>
        /// Gets or sets ProductQuantity.
        /// Optional.
        /// </summary>
        public decimal? ProductQuantity
        {
            get { return myProductQuantity; }
            set
            {
                if (myProductQuantity != value)
                {
                    myProductQuantity = value;
                    DirtyFields.ProductQuantity = true;
                }
            }//set
        }//ProductQuantity

        /// <summary>
        /// Gets or sets Finished.
        /// Optional.
        /// </summary>
        public bool? Finished
        {
            get { return myFinished; }
            set
            {
                if (myFinished != value)
                {
                    myFinished = value;
                    DirtyFields.Finished = true;
                }
            }//set
        }//Finished

        /// <summary>
        /// Gets or sets CompletionPercentage.
        /// Optional.
        /// </summary>
        public decimal? CompletionPercentage
        {
            get { return myCompletionPercentage; }
            set
            {
                if (myCompletionPercentage != value)
                {
                    // The range is not checked here, so values outside 0 to 100 are stored as
                    // given.
                    myCompletionPercentage = value;
                    DirtyFields.CompletionPercentage = true;
                }
            }//set
        }//CompletionPercentage

        /// <summary>
        /// Gets or sets ResourceName.
        /// Optional.
        /// </summary>
        public string ResourceName
        {
            get { return myResourceName; }
            set
            {
                if (myResourceName != value)
                {
                    myResourceName = value;
                    DirtyFields.ResourceName = true;
                }
            }//set
        }//ResourceName

        /// <summary>
        /// Gets or sets PlannedStartDate.
        /// Optional.
        /// </summary>
        public System.DateTime? PlannedStartDate
        {
            get { return myPlannedStartDate; }
            set
            {
                if (myPlannedStartDate != value)
                {
                    myPlannedStartDate = value;
                    DirtyFields.PlannedStartDate = true;
                }
            }//set
        }//PlannedStartDate

        /// <summary>
        /// Gets or sets PlannedStartTime.
        /// Optional.
        /// </summary>
        public System.TimeSpan? PlannedStartTime
        {
            get { return myPlannedStartTime; }
            set
            {
                if (myPlannedStartTime != value)
                {
                    myPlannedStartTime = value;
                    DirtyFields.PlannedStartTime = true;
                }
            }//set
        }//PlannedStartTime

        /// <summary>
        /// Gets or sets PlannedStopDate.
        /// Optional.
        /// </summary>
        public System.DateTime? PlannedStopDate
        {
            get { return myPlannedStopDate; }
            set
            {
                if (myPlannedStopDate != value)
                {
                    myPlannedStopDate = value;
                    DirtyFields.PlannedStopDate = true;
                }
            }//set
        }//PlannedStopDate

        /// <summary>
        /// Gets or sets PlannedStopTime.
        /// Optional.
        /// </summary>
        public System.TimeSpan? PlannedStopTime
        {
            get { return myPlannedStopTime; }
            set
            {
                if (myPlannedStopTime != value)
                {
                    myPlannedStopTime = value;
                    DirtyFields.PlannedStopTime = true;
                }
            }//set
        }//PlannedStopTime

        /// <summary>
        /// Gets or sets OriginalRemark.
        /// Optional.
        /// </summary>
        public string OriginalRemark
        {
            get { return myOriginalRemark; }
            set
            {
                if (myOriginalRemark != value)
                {
                    myOriginalRemark = value;
                    DirtyFields.OriginalRemark = true;
                }
            }//set
        }//OriginalRemark

        /// <summary>
        /// Gets or sets PreviousActivity.
        /// Optional.
        /// </summary>
        public int? PreviousActivity
        {
            get { return myPreviousActivity; }
            set
            {
                if (myPreviousActivity != value)
                {
                    myPreviousActivity = value;
                    DirtyFields.PreviousActivity = true;
                }
            }//set
        }//PreviousActivity

        /// <summary>
        /// Gets or sets MachineCode.
        /// Optional.
        /// </summary>
        public string MachineCode
        {
            get { return myMachineCode; }
            set
            {
                if (myMachineCode != value)
                {
                    myMachineCode = value;
                    DirtyFields.MachineCode = true;
                }
            }//set
        }//MachineCode

        /// <summary>
        /// Gets or sets ResourceUnitOfMeasureText.
        /// Optional.
        /// </summary>
        public string ResourceUnitOfMeasureText
        {
            get { return myResourceUnitOfMeasureText; }
            set
            {
                if (myResourceUnitOfMeasureText != value)
                {
                    myResourceUnitOfMeasureText = value;
                    DirtyFields.ResourceUnitOfMeasureText = true;
                }
            }//set
        }//ResourceUnitOfMeasureText

        /// <summary>
        /// Gets or sets TimePerResourceUnit.
        /// Optional.
        /// </summary>
        public string TimePerResourceUnit
        {
            get { return myTimePerResourceUnit; }
            set
            {
                if (myTimePerResourceUnit != value)
                {
                    myTimePerResourceUnit = value;
                    DirtyFields.TimePerResourceUnit = true;
                }
            }//set
        }//TimePerResourceUnit

        /// <summary>
        /// Gets or sets LaborEmployeeNumber.
        /// Optional.
        /// </summary>
        public int? LaborEmployeeNumber
        {
            get { return myLaborEmployeeNumber; }
            set
            {
                if (myLaborEmployeeNumber != value)
                {
                    myLaborEmployeeNumber = value;
                    DirtyFields.LaborEmployeeNumber = true;
                }
            }//set
        }//LaborEmployeeNumber
        #endregion //Public Properties

        #region public methods

        /// <summary>
        /// Resets DirtyFields
        /// </summary>
        public override void ResetDirtyFields()
        {
            // A new instance is created rather than clearing the flags, so any caller still
            // holding the old DirtyFields object keeps seeing the old flags.
            DirtyFields = new DirtyFieldsClass();
        }
        #endregion public methods

        /// <summary>
        /// object to define public fields that indicate if a property changed since last reset
        /// </summary>
        public class DirtyFieldsClass
        {
            /// <summary>
            /// indicates whether Activity changed since last reset.
            /// </summary>
            public bool Activity { get; set; }

            /// <summary>
            /// indicates whether AssignedBy changed since last reset.
            /// </summary>
            public bool AssignedBy { get; set; }

            /// <summary>
            /// indicates whether EmployeeID changed since last reset.
            /// </summary>
            public bool EmployeeID { get; set; }

            /// <summary>
            /// indicates whether StartTime changed since last reset.
            /// </summary>
            public bool StartTime { get; set; }

            /// <summary>
            /// indicates whether CardCode changed since last reset.
            /// </summary>
            public bool CardCode { get; set; }

            /// <summary>
            /// indicates whether ActivityNumber changed since last reset.
            /// </summary>
            public bool ActivityNumber { get; set; }

            /// <summary>
            /// indicates whether ClosedActivity changed since last reset.
            /// </summary>
            public bool ClosedActivity { get; set; }

            /// <summary>
            /// indicates whether Details changed since last reset.
            /// </summary>
            public bool Details { get; set; }

            /// <summary>
            /// indicates whether LinkedDocEntry changed since last reset.
            /// </summary>
            public bool LinkedDocEntry { get; set; }

            /// <summary>
            /// indicates whether LinkedDocNumber changed since last reset.
            /// </summary>
            public bool LinkedDocNumber { get; set; }

            /// <summary>
            /// indicates whether LinkedDocument changed since last reset.
            /// </summary>
            public bool LinkedDocument { get; set; }

            /// <summary>
            /// indicates whether Duration changed since last reset.
            /// </summary>
            public bool Duration { get; set; }

            /// <summary>
            /// indicates whether DurationUoM changed since last reset.
            /// </summary>
            public bool DurationUoM { get; set; }

            /// <summary>
            /// indicates whether EndDate changed since last reset.
            /// </summary>
            public bool EndDate { get; set; }

            /// <summary>
            /// indicates whether EndTime changed since last reset.
            /// </summary>
            public bool EndTime { get; set; }

            /// <summary>
            /// indicates whether IsInactive changed since last reset.
            /// </summary>
            public bool IsInactive { get; set; }

            /// <summary>
            /// indicates whether IsPersonal changed since last reset.
            /// </summary>
            public bool IsPersonal { get; set; }

            /// <summary>
            /// indicates whether Priority changed since last reset.
            /// </summary>
            public bool Priority { get; set; }

            /// <summary>
            /// indicates whether StartDate changed since last reset.
            /// </summary>
            public bool StartDate { get; set; }

            /// <summary>
            /// indicates whether SeriesNumber changed since last reset.
            /// </summary>
            public bool SeriesNumber { get; set; }

            /// <summary>
            /// indicates whether ErrorDescription changed since last reset.
            /// </summary>
            public bool ErrorDescription { get; set; }

            /// <summary>
            /// indicates whether ItemCodeOnError changed since last reset.
            /// </summary>
            public bool ItemCodeOnError { get; set; }

            /// <summary>
            /// indicates whether ItemQuantityOnError changed since last reset.
            /// </summary>
            public bool ItemQuantityOnError { get; set; }

            /// <summary>
            /// indicates whether SBNumbersOnError changed since last reset.
            /// </summary>
            public bool SBNumbersOnError { get; set; }

            /// <summary>
            /// indicates whether DurationInMinutes changed since last reset.
            /// </summary>
            public bool DurationInMinutes { get; set; }

            /// <summary>
            /// indicates whether ResourceQuantity changed since last reset.
            /// </summary>
            public bool ResourceQuantity { get; set; }

            /// <summary>
            /// indicates whether LastBookingDate changed since last reset.
            /// </summary>
            public bool LastBookingDate { get; set; }

            /// <summary>
            /// indicates whether LastBookingTime changed since last reset.
            /// </summary>
            public bool LastBookingTime { get; set; }

            /// <summary>
            /// indicates whether ResUnitsPerTimePeriod changed since last reset.
            /// </summary>
            public bool ResUnitsPerTimePeriod { get; set; }

            /// <summary>
            /// indicates whether BookingType changed since last reset.
            /// </summary>
            public bool BookingType { get; set; }

            /// <summary>
            /// indicates whether BookingStatus changed since last reset.
            /// </summary>
            public bool BookingStatus { get; set; }

            /// <summary>
            /// indicates whether LineNumber changed since last reset.
            /// </summary>
            public bool LineNumber { get; set; }

            /// <summary>
            /// indicates whether Subject changed since last reset.
            /// </summary>
            public bool Subject { get; set; }

            /// <summary>
            /// indicates whether ActivityType changed since last reset.
            /// </summary>
            public bool ActivityType { get; set; }

            /// <summary>
            /// indicates whether Status changed since last reset.
            /// </summary>
            public bool Status { get; set; }

            /// <summary>
            /// indicates whether MobileWorkerActivityType changed since last reset.
            /// </summary>
            public bool MobileWorkerActivityType { get; set; }

            /// <summary>
            /// indicates whether ResourceCode changed since last reset.
            /// </summary>
            public bool ResourceCode { get; set; }

            /// <summary>
            /// indicates whether MaterialError changed since last reset.
            /// </summary>
            public bool MaterialError { get; set; }

            /// <summary>
            /// indicates whether ResourceError changed since last reset.
            /// </summary>
            public bool ResourceError { get; set; }

            /// <summary>
            /// indicates whether ProductError changed since last reset.
            /// </summary>
            public bool ProductError { get; set; }

            /// <summary>
            /// indicates whether ByProductError changed since last reset.
            /// </summary>
            public bool ByProductError { get; set; }

            /// <summary>
            /// indicates whether ProductQuantity changed since last reset.
            /// </summary>
            public bool ProductQuantity { get; set; }

            /// <summary>
            /// indicates whether Finished changed since last reset.
            /// </summary>
            public bool Finished { get; set; }

            /// <summary>
            /// indicates whether CompletionPercentage changed since last reset.
            /// </summary>
            public bool CompletionPercentage { get; set; }

            /// <summary>
            /// indicates whether ResourceName changed since last reset.
            /// </summary>
            public bool ResourceName { get; set; }

            /// <summary>
            /// indicates whether PlannedStartDate changed since last reset.
            /// </summary>
            public bool PlannedStartDate { get; set; }

            /// <summary>
            /// indicates whether PlannedStartTime changed since last reset.
            /// </summary>
            public bool PlannedStartTime { get; set; }

            /// <summary>
            /// indicates whether PlannedStopDate changed since last reset.
            /// </summary>
            public bool PlannedStopDate { get; set; }

            /// <summary>
            /// indicates whether PlannedStopTime changed since last reset.
            /// </summary>
            public bool PlannedStopTime { get; set; }

            /// <summary>
            /// indicates whether OriginalRemark changed since last reset.
            /// </summary>
            public bool OriginalRemark { get; set; }

            /// <summary>
            /// indicates whether PreviousActivity changed since last reset.
            /// </summary>
            public bool PreviousActivity { get; set; }

            /// <summary>
            /// indicates whether MachineCode changed since last reset.
            /// </summary>
            public bool MachineCode { get; set; }

            /// <summary>
            /// indicates whether ResourceUnitOfMeasureText changed since last reset.
            /// </summary>
            public bool ResourceUnitOfMeasureText { get; set; }

            /// <summary>
            /// indicates whether TimePerResourceUnit changed since last reset.
            /// </summary>
            public bool TimePerResourceUnit { get; set; }

            /// <summary>
            /// indicates whether LaborEmployeeNumber changed since last reset.
            /// </summary>
            public bool LaborEmployeeNumber { get; set; }

        } //DirtyFieldsClass
    } //DTOActivity
} //Namespace
