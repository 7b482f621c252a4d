/*
 * Holds a company's formatting settings, each in a private field behind a property whose setter
 * keeps a same-named Boolean in DirtyFieldsClass. A setter stores a value and raises its flag only
 * when the new value differs from the stored one, so DirtyFields lists the settings that changed
 * since construction or the last ResetDirtyFields. The constructor must create the flag object
 * before anything else, because every setter writes to it. A caller reads DirtyFields and then
 * calls ResetDirtyFields; the reset swaps in a new object, so flags must be read again through the
 * property afterwards.
 */
using System;
using System.Diagnostics;

namespace FennoVia.DataObjects
{
    /// <summary>
    /// Company format settings: separators, currencies, accuracies and date and time templates,
    /// with a flag for each field that changes.
    /// </summary>
    public class DTOAdministration : LWDataTransferObject
    {
        /// <summary>
        /// The lowercase members are aliases with the same numbers, 0 to 6, as the uppercase ones,
        /// so ddmmyyyy == DDMMCCYY is true. Because of this, Enum.ToString on such a value may
        /// return either name.
        /// </summary>
        public enum VVDateTemplate
        {
            DDMMYY = 0,
            DDMMCCYY = 1,
            MMDDYY = 2,
            MMDDCCYY = 3,
            CCYYMMDD = 4,
            DDMonthYYYY = 5,
            YYMMDD = 6,
            // Names used by module code; yymmdd is the four-digit-year form.
            ddmmyy = DDMMYY,
            ddmmyyyy = DDMMCCYY,
            mmddyy = MMDDYY,
            mmddyyyy = MMDDCCYY,
            yymmdd = CCYYMMDD,
            ddmmmyyyy = DDMonthYYYY,
            /// <summary>
            /// yyddmm takes its value from YYMMDD, so both names are 6 and select the same
            /// template.
            /// </summary>
            yyddmm = YYMMDD,
        }

        /// <summary>
        /// HH12 is an alias of H12 with the value 1.
        /// </summary>
        public enum VVTimeTemplate
        {
            H24 = 0,
            H12 = 1,
            HH12 = H12,
        }

        /// <summary>
        /// Each flag is false on a new instance and matches one outer property by name, 17 of each.
        /// A new property needs its own flag here, set in its setter, or its changes are never
        /// reported.
        /// </summary>
        public class DirtyFieldsClass
        {
            public Boolean Code { get; set; }
            public Boolean CompanyName { get; set; }
            public Boolean DisplayCurrencyOnTheRight { get; set; }
            public Boolean DateTemplate { get; set; }
            public Boolean DateSeparator { get; set; }
            public Boolean DecimalSeparator { get; set; }
            public Boolean DefaultWarehouse { get; set; }
            public Boolean LocalCurrency { get; set; }
            public Boolean MeasuringAccuracy { get; set; }
            public Boolean PercentageRateAccuracy { get; set; }
            public Boolean PriceAccuracy { get; set; }
            public Boolean QuantityAccuracy { get; set; }
            public Boolean RateAccuracy { get; set; }
            public Boolean TotalsAccuracy { get; set; }
            public Boolean SystemCurrency { get; set; }
            public Boolean ThousandthsSeparator { get; set; }
            public Boolean TimeTemplate { get; set; }
        }

        /// <summary>
        /// DirtyFields must exist before any setter runs, since each setter writes to it.
        /// </summary>
        public DTOAdministration()
        {
            ResetDirtyFields();
        }

        /// <summary>
        /// The private setter means only ResetDirtyFields replaces the instance. Outside code can
        /// still change single flags through the public properties of DirtyFieldsClass.
        /// </summary>
        public DirtyFieldsClass DirtyFields { get; private set; }

        /// <summary>
        /// Hides the backing field from debugger variable windows, so only the property shows. The
        /// same attribute is on every field below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int myCode;
        /// <summary>
        /// Code is a non-nullable int, so a new instance holds 0, and assigning 0 then leaves
        /// DirtyFields.Code false.
        /// </summary>
        public int Code
        {
            get { return myCode; }
            set
            {
                // Each setter sets its flag only when the value actually changes, so assigning the
                // same value leaves the field clean. Nullable values compare as equal when both
                // are null.
                if (myCode != value) { myCode = value; DirtyFields.Code = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myCompanyName;
        public string CompanyName
        {
            get { return myCompanyName; }
            set
            {
                // String properties compare by value, so assigning an equal string held in another
                // instance does not mark the field dirty.
                if (myCompanyName != value) { myCompanyName = value; DirtyFields.CompanyName = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? myDisplayCurrencyOnTheRight;
        /// <summary>
        /// This has three states. A change from null to false counts as a change and sets the flag,
        /// even though neither value means true.
        /// </summary>
        public bool? DisplayCurrencyOnTheRight
        {
            get { return myDisplayCurrencyOnTheRight; }
            set
            {
                if (myDisplayCurrencyOnTheRight != value) { myDisplayCurrencyOnTheRight = value; DirtyFields.DisplayCurrencyOnTheRight = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVDateTemplate? myDateTemplate;
        /// <summary>
        /// The comparison uses the underlying number, so assigning ddmmyy while DDMMYY is stored
        /// changes nothing and sets no flag.
        /// </summary>
        public VVDateTemplate? DateTemplate
        {
            get { return myDateTemplate; }
            set
            {
                if (myDateTemplate != value) { myDateTemplate = value; DirtyFields.DateTemplate = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myDateSeparator;
        public string DateSeparator
        {
            get { return myDateSeparator; }
            set
            {
                // String != is ordinal and case-sensitive. Changing null to "" therefore sets the
                // flag, and so does changing "." to "," or "a" to "A".
                if (myDateSeparator != value) { myDateSeparator = value; DirtyFields.DateSeparator = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myDecimalSeparator;
        public string DecimalSeparator
        {
            get { return myDecimalSeparator; }
            set
            {
                if (myDecimalSeparator != value) { myDecimalSeparator = value; DirtyFields.DecimalSeparator = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myDefaultWarehouse;
        public string DefaultWarehouse
        {
            get { return myDefaultWarehouse; }
            set
            {
                if (myDefaultWarehouse != value) { myDefaultWarehouse = value; DirtyFields.DefaultWarehouse = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myLocalCurrency;
        public string LocalCurrency
        {
            get { return myLocalCurrency; }
            set
            {
                if (myLocalCurrency != value) { myLocalCurrency = value; DirtyFields.LocalCurrency = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myMeasuringAccuracy;
        public short? MeasuringAccuracy
        {
            get { return myMeasuringAccuracy; }
            set
            {
                // No range check is made on accuracies. For example, 2 then null sets the flag, 2
                // then 2 does not, and a negative value is stored as given.
                if (myMeasuringAccuracy != value) { myMeasuringAccuracy = value; DirtyFields.MeasuringAccuracy = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myPercentageRateAccuracy;
        public short? PercentageRateAccuracy
        {
            get { return myPercentageRateAccuracy; }
            set
            {
                if (myPercentageRateAccuracy != value) { myPercentageRateAccuracy = value; DirtyFields.PercentageRateAccuracy = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myPriceAccuracy;
        public short? PriceAccuracy
        {
            get { return myPriceAccuracy; }
            set
            {
                if (myPriceAccuracy != value) { myPriceAccuracy = value; DirtyFields.PriceAccuracy = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myQuantityAccuracy;
        public short? QuantityAccuracy
        {
            get { return myQuantityAccuracy; }
            set
            {
                if (myQuantityAccuracy != value) { myQuantityAccuracy = value; DirtyFields.QuantityAccuracy = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myRateAccuracy;
        public short? RateAccuracy
        {
            get { return myRateAccuracy; }
            set
            {
                if (myRateAccuracy != value) { myRateAccuracy = value; DirtyFields.RateAccuracy = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short? myTotalsAccuracy;
        public short? TotalsAccuracy
        {
            get { return myTotalsAccuracy; }
            set
            {
                if (myTotalsAccuracy != value) { myTotalsAccuracy = value; DirtyFields.TotalsAccuracy = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mySystemCurrency;
        public string SystemCurrency
        {
            get { return mySystemCurrency; }
            set
            {
                if (mySystemCurrency != value) { mySystemCurrency = value; DirtyFields.SystemCurrency = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string myThousandthsSeparator;
        public string ThousandthsSeparator
        {
            get { return myThousandthsSeparator; }
            set
            {
                if (myThousandthsSeparator != value) { myThousandthsSeparator = value; DirtyFields.ThousandthsSeparator = true; }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VVTimeTemplate? myTimeTemplate;
        public VVTimeTemplate? TimeTemplate
        {
            get { return myTimeTemplate; }
            set
            {
                // HH12 and H12 are the same value, so switching between the two names never marks
                // TimeTemplate dirty.
                if (myTimeTemplate != value) { myTimeTemplate = value; DirtyFields.TimeTemplate = true; }
            }
        }

        /// <summary>
        /// Replaces the flag object instead of clearing it, so a DirtyFields reference taken
        /// earlier keeps its old flags.
        /// </summary>
        public override void ResetDirtyFields()
        {
            // All earlier flags are discarded. This runs from the constructor before any field is
            // set, so it must not read or write any property of this class.
            DirtyFields = new DirtyFieldsClass();
        }
    }
}
