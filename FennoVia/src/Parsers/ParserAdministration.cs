/*
 * Maps rows of the "OADM" table into DTOAdministration objects, and converts the table's coded
 * date and time template values to and from enums. InitializeTable and InitializeColumns define
 * the table and its seventeen column descriptors. GetColumnOrdinals then resolves each
 * descriptor's name to a position in a given IDataReader. GetDTO uses those positions to fill one
 * DTO per row and adds every remaining reader column to UserFields. The ordinals passed to GetDTO
 * must come from GetColumnOrdinals on a reader with the same column layout, and both parameter
 * builders here return empty collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers 
{
    /// <summary>
    /// Parser for DTOAdministration rows; each column property below stays null until
    /// InitializeColumns assigns it.
    /// </summary>
    public class ParserAdministration : LWParser<DTOAdministration>
    {
        void OnCreated()
        {}

        #region Constructor

        /// <summary>
        /// OnCreated is an empty private hook, so the constructor adds nothing beyond the base
        /// class's own construction.
        /// </summary>
        public ParserAdministration() { OnCreated(); }

        #endregion

        #region Columns

        /// <summary>
        /// Each column property can only be set inside this class and is assigned in
        /// InitializeColumns; GetColumnOrdinals reads its Name, so that call needs
        /// InitializeColumns to have run first or it dereferences a null property.
        /// </summary>
        public LWColumn ColumnCode { get; private set; }

        public LWColumn ColumnCompanyName { get; private set; }

        public LWColumn ColumnDisplayCurrencyOnTheRight { get; private set; }

        public LWColumn ColumnDateTemplate { get; private set; }

        public LWColumn ColumnDateSeparator { get; private set; }

        public LWColumn ColumnDecimalSeparator { get; private set; }

        public LWColumn ColumnDefaultWarehouse { get; private set; }

        public LWColumn ColumnLocalCurrency { get; private set; }

        public LWColumn ColumnMeasuringAccuracy { get; private set; }

        public LWColumn ColumnPercentageRateAccuracy { get; private set; }

        public LWColumn ColumnPriceAccuracy { get; private set; }

        public LWColumn ColumnQuantityAccuracy { get; private set; }

        public LWColumn ColumnRateAccuracy { get; private set; }

        public LWColumn ColumnTotalsAccuracy { get; private set; }

        public LWColumn ColumnSystemCurrency { get; private set; }

        public LWColumn ColumnThousandthsSeparator { get; private set; }

        public LWColumn ColumnTimeTemplate { get; private set; }

        #endregion

        #region Override Methods

        /// <summary>
        /// Builds the single table descriptor; unlike the table in ParserBXMobileGeneralConfig, it
        /// is flagged LWTableAttribute.System.
        /// </summary>
        protected override void InitializeTable()
        {
            Table = new LWTable("OADM", LWResource.Administration, LWTableAttribute.System, "");
        }

        /// <summary>
        /// Creates one LWColumn per database column, then stores all seventeen in Columns in the
        /// order the properties are declared. Code is the only descriptor built with the two
        /// boolean arguments as false, true; every other column passes true, false. Text columns
        /// use db_Alpha, with the size as the fourth argument (3 for the currency codes, 1 for the
        /// separators and template codes). Numeric columns use db_Numeric and are read back as int
        /// for Code or Int16 for the accuracy columns.
        /// </summary>
        protected override void InitializeColumns()
        {
            #region ColumnCode - Code (int)

            ColumnCode = new LWColumn("Code", LWResource.Administration__Code, LWColumnAttribute.System, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, true, null, null, null, null);

            #endregion

            #region ColumnCompanyName - CompnyName (nvarchar)

            ColumnCompanyName = new LWColumn("CompnyName", LWResource.Administration__CompanyName, LWColumnAttribute.System, 100, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnDisplayCurrencyOnTheRight - CurOnRight (nvarchar)

            // Valid values restrict CurOnRight to "N" and "Y", each paired with a localized label;
            // GetDTO reads this column through GetBoolNull.
            ColumnDisplayCurrencyOnTheRight = new LWColumn("CurOnRight", LWResource.Administration__DisplayCurrencyOnTheRight, LWColumnAttribute.System, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, new List<LWValidValue> { new LWValidValue("N",LWResource._No), new LWValidValue("Y",LWResource._Yes)}, null, null);

            #endregion

            #region ColumnDateTemplate - DateFormat (nvarchar)

            // The codes "0" to "6" here must stay in step with VVDateTemplateToEnum and
            // VVDateTemplateToString, which map the same codes to the same enum members; a code
            // listed here but not there makes GetDTO throw on any row holding it.
            List<LWValidValue> columnDateTemplateValidValues = new List<LWValidValue>
            {
                new LWValidValue("0",LWResource.Administration__DateTemplate__DDMMYY), 
                new LWValidValue("1",LWResource.Administration__DateTemplate__DDMMCCYY), 
                new LWValidValue("2",LWResource.Administration__DateTemplate__MMDDYY), 
                new LWValidValue("3",LWResource.Administration__DateTemplate__MMDDCCYY), 
                new LWValidValue("4",LWResource.Administration__DateTemplate__CCYYMMDD),
                new LWValidValue("5",LWResource.Administration__DateTemplate__DDMonthYYYY),
                new LWValidValue("6",LWResource.Administration__DateTemplate__YYMMDD)
            };

            ColumnDateTemplate = new LWColumn("DateFormat", LWResource.Administration__DateTemplate, LWColumnAttribute.System, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, columnDateTemplateValidValues, null, null);
            
            #endregion

            #region ColumnDateSeparator - DateSep (nvarchar)

            ColumnDateSeparator = new LWColumn("DateSep", LWResource.Administration__DateSeparator, LWColumnAttribute.System, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnDecimalSeparator - DecSep (nvarchar)

            ColumnDecimalSeparator = new LWColumn("DecSep", LWResource.Administration__DecimalSeparator, LWColumnAttribute.System, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnDefaultWarehouse - DfltWhs (nvarchar)

            ColumnDefaultWarehouse = new LWColumn("DfltWhs", LWResource.Administration__DefaultWarehouse, LWColumnAttribute.System, 8, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            
            #endregion

            #region ColumnLocalCurrency - MainCurncy (nvarchar)

            ColumnLocalCurrency = new LWColumn("MainCurncy", LWResource.Administration__LocalCurrency, LWColumnAttribute.System, 3, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnMeasuringAccuracy - MeasureDec (smallint)

            // The six accuracy columns share one layout, db_Numeric with size 6, and GetDTO reads
            // each of them with GetInt16Null.
            ColumnMeasuringAccuracy = new LWColumn("MeasureDec", LWResource.Administration__MeasuringAccuracy, LWColumnAttribute.System, 6, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnPercentageRateAccuracy - PercentDec (smallint)

            ColumnPercentageRateAccuracy = new LWColumn("PercentDec", LWResource.Administration__PercentageRateAccuracy, LWColumnAttribute.System, 6, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnPriceAccuracy - PriceDec (smallint)

            ColumnPriceAccuracy = new LWColumn("PriceDec", LWResource.Administration__PriceAccuracy, LWColumnAttribute.System, 6, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnQuantityAccuracy - QtyDec (smallint)

            ColumnQuantityAccuracy = new LWColumn("QtyDec", LWResource.Administration__QuantityAccuracy, LWColumnAttribute.System, 6, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnRateAccuracy - RateDec (smallint)

            ColumnRateAccuracy = new LWColumn("RateDec", LWResource.Administration__RateAccuracy, LWColumnAttribute.System, 6, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnTotalsAccuracy - SumDec (smallint)

            ColumnTotalsAccuracy = new LWColumn("SumDec", LWResource.Administration__TotalsAccuracy, LWColumnAttribute.System, 6, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnSystemCurrency - SysCurrncy (nvarchar)

            ColumnSystemCurrency = new LWColumn("SysCurrncy", LWResource.Administration__SystemCurrency, LWColumnAttribute.System, 3, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnThousandthsSeparator - ThousSep (nvarchar)

            ColumnThousandthsSeparator = new LWColumn("ThousSep", LWResource.Administration__ThousandthsSeparator, LWColumnAttribute.System, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);

            #endregion

            #region ColumnTimeTemplate - TimeFormat (nvarchar)

            // Only "0" and "1" are listed, matching the two cases VVTimeTemplateToEnum accepts.
            List<LWValidValue> columnTimeTemplateValidValues = new List<LWValidValue>
            {
                new LWValidValue("0",LWResource.Administration__TimeTemplate__H24), 
                new LWValidValue("1",LWResource.Administration__TimeTemplate__H12), 
            };

            ColumnTimeTemplate = new LWColumn("TimeFormat", LWResource.Administration__TimeTemplate, LWColumnAttribute.System, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, columnTimeTemplateValidValues, null, null);
            
            #endregion

            // Collection
            Columns = new[] {
                ColumnCode,
                ColumnCompanyName,
                ColumnDisplayCurrencyOnTheRight,
                ColumnDateTemplate,
                ColumnDateSeparator,
                ColumnDecimalSeparator,
                ColumnDefaultWarehouse,
                ColumnLocalCurrency,
                ColumnMeasuringAccuracy,
                ColumnPercentageRateAccuracy,
                ColumnPriceAccuracy,
                ColumnQuantityAccuracy,
                ColumnRateAccuracy,
                ColumnTotalsAccuracy,
                ColumnSystemCurrency,
                ColumnThousandthsSeparator,
                ColumnTimeTemplate
            };
        }

        /// <summary>
        /// Looks up each column's position in the reader by its Name, stores it in the matching
        /// ColumnOrdinals property and passes it to SetDTOField, so GetDTO's user-field loop skips
        /// those positions. For a reader returning all seventeen columns in declaration order plus
        /// one more, positions 0 to 16 are flagged and position 17 is left for UserFields.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // Sized by the reader's FieldCount, the same bound GetDTO's loop uses to index
            // DTOFields, so one ordinals object should be reused only with readers of the same
            // column count and order.
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
            ordinals.SetDTOField(ordinals.Code);
            ordinals.CompanyName = reader.GetOrdinal(ColumnCompanyName.Name);
            ordinals.SetDTOField(ordinals.CompanyName);
            ordinals.DisplayCurrencyOnTheRight = reader.GetOrdinal(ColumnDisplayCurrencyOnTheRight.Name);
            ordinals.SetDTOField(ordinals.DisplayCurrencyOnTheRight);
            ordinals.DateTemplate = reader.GetOrdinal(ColumnDateTemplate.Name);
            ordinals.SetDTOField(ordinals.DateTemplate);
            ordinals.DateSeparator = reader.GetOrdinal(ColumnDateSeparator.Name);
            ordinals.SetDTOField(ordinals.DateSeparator);
            ordinals.DecimalSeparator = reader.GetOrdinal(ColumnDecimalSeparator.Name);
            ordinals.SetDTOField(ordinals.DecimalSeparator);
            ordinals.DefaultWarehouse = reader.GetOrdinal(ColumnDefaultWarehouse.Name);
            ordinals.SetDTOField(ordinals.DefaultWarehouse);
            ordinals.LocalCurrency = reader.GetOrdinal(ColumnLocalCurrency.Name);
            ordinals.SetDTOField(ordinals.LocalCurrency);
            ordinals.MeasuringAccuracy = reader.GetOrdinal(ColumnMeasuringAccuracy.Name);
            ordinals.SetDTOField(ordinals.MeasuringAccuracy);
            ordinals.PercentageRateAccuracy = reader.GetOrdinal(ColumnPercentageRateAccuracy.Name);
            ordinals.SetDTOField(ordinals.PercentageRateAccuracy);
            ordinals.PriceAccuracy = reader.GetOrdinal(ColumnPriceAccuracy.Name);
            ordinals.SetDTOField(ordinals.PriceAccuracy);
            ordinals.QuantityAccuracy = reader.GetOrdinal(ColumnQuantityAccuracy.Name);
            ordinals.SetDTOField(ordinals.QuantityAccuracy);
            ordinals.RateAccuracy = reader.GetOrdinal(ColumnRateAccuracy.Name);
            ordinals.SetDTOField(ordinals.RateAccuracy);
            ordinals.TotalsAccuracy = reader.GetOrdinal(ColumnTotalsAccuracy.Name);
            ordinals.SetDTOField(ordinals.TotalsAccuracy);
            ordinals.SystemCurrency = reader.GetOrdinal(ColumnSystemCurrency.Name);
            ordinals.SetDTOField(ordinals.SystemCurrency);
            ordinals.ThousandthsSeparator = reader.GetOrdinal(ColumnThousandthsSeparator.Name);
            ordinals.SetDTOField(ordinals.ThousandthsSeparator);
            ordinals.TimeTemplate = reader.GetOrdinal(ColumnTimeTemplate.Name);
            ordinals.SetDTOField(ordinals.TimeTemplate);

            return ordinals;
        }

        /// <summary>
        /// Builds one DTO from the reader's current row. The as-cast yields null for any
        /// LWColumnOrdinals that is not this parser's ColumnOrdinals, and the first property access
        /// then throws. Each known column is copied only when its ordinal is zero or greater. Code
        /// is read with GetInt while the other columns use the Null-suffixed getters. The date and
        /// time template codes pass through VVDateTemplateToEnum and VVTimeTemplateToEnum, which
        /// throw on codes they do not list.
        /// </summary>
        public override DTOAdministration GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var result = new DTOAdministration();
            var theOrdinals = ordinals as ColumnOrdinals;

            if (theOrdinals.Code >= 0) result.Code = GetInt(reader, theOrdinals.Code);
            if (theOrdinals.CompanyName >= 0) result.CompanyName = GetStringNull(reader, theOrdinals.CompanyName);
            if (theOrdinals.DisplayCurrencyOnTheRight >= 0) result.DisplayCurrencyOnTheRight = GetBoolNull(reader, theOrdinals.DisplayCurrencyOnTheRight);
            if (theOrdinals.DateTemplate >= 0) result.DateTemplate = VVDateTemplateToEnum(GetStringNull(reader, theOrdinals.DateTemplate));
            if (theOrdinals.DateSeparator >= 0) result.DateSeparator = GetStringNull(reader, theOrdinals.DateSeparator);
            if (theOrdinals.DecimalSeparator >= 0) result.DecimalSeparator = GetStringNull(reader, theOrdinals.DecimalSeparator);
            if (theOrdinals.DefaultWarehouse >= 0) result.DefaultWarehouse = GetStringNull(reader, theOrdinals.DefaultWarehouse);
            if (theOrdinals.LocalCurrency >= 0) result.LocalCurrency = GetStringNull(reader, theOrdinals.LocalCurrency);
            if (theOrdinals.MeasuringAccuracy >= 0) result.MeasuringAccuracy = GetInt16Null(reader, theOrdinals.MeasuringAccuracy);
            if (theOrdinals.PercentageRateAccuracy >= 0) result.PercentageRateAccuracy = GetInt16Null(reader, theOrdinals.PercentageRateAccuracy);
            if (theOrdinals.PriceAccuracy >= 0) result.PriceAccuracy = GetInt16Null(reader, theOrdinals.PriceAccuracy);
            if (theOrdinals.QuantityAccuracy >= 0) result.QuantityAccuracy = GetInt16Null(reader, theOrdinals.QuantityAccuracy);
            if (theOrdinals.RateAccuracy >= 0) result.RateAccuracy = GetInt16Null(reader, theOrdinals.RateAccuracy);
            if (theOrdinals.TotalsAccuracy >= 0) result.TotalsAccuracy = GetInt16Null(reader, theOrdinals.TotalsAccuracy);
            if (theOrdinals.SystemCurrency >= 0) result.SystemCurrency = GetStringNull(reader, theOrdinals.SystemCurrency);
            if (theOrdinals.ThousandthsSeparator >= 0) result.ThousandthsSeparator = GetStringNull(reader, theOrdinals.ThousandthsSeparator);
            if (theOrdinals.TimeTemplate >= 0) result.TimeTemplate = VVTimeTemplateToEnum(GetStringNull(reader, theOrdinals.TimeTemplate));

            // Every reader column not flagged through SetDTOField is added to UserFields under its
            // column name, so extra columns in a query reach the DTO without changes to this
            // method.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!theOrdinals.DTOFields[i])
                {
                    result.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            // ResetDirtyFields runs after all assignments, so the values just loaded are not
            // themselves flagged as changes.
            result.IsNew = false;
            result.ResetDirtyFields();
            return result;
        }
        
        /// <summary>
        /// Returns an empty collection, so no column values of this table are supplied for an
        /// insert.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOAdministration dto)
        {
            var result = new LWParameterCollection();

            return result;
        }
        
        /// <summary>
        /// Also returns an empty collection, whatever the DTO's dirty flags hold.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOAdministration dto)
        {
            var result = new LWParameterCollection();

            return result;
        }

        #endregion

        /// <summary>
        /// Converts a stored date template code to the enum. Null stays null, and "0" to "6" map in
        /// the order of the valid-values list; for example, "4" gives CCYYMMDD. Any other string
        /// throws an Exception whose message includes the value.
        /// </summary>
        public Nullable<DTOAdministration.VVDateTemplate> VVDateTemplateToEnum(string value)
        {
            switch (value)
            {
                case null:
                    return null;
                
                case "0":
                    return DTOAdministration.VVDateTemplate.DDMMYY;

                case "1":
                    return DTOAdministration.VVDateTemplate.DDMMCCYY;

                case "2":
                    return DTOAdministration.VVDateTemplate.MMDDYY;

                case "3":
                    return DTOAdministration.VVDateTemplate.MMDDCCYY;

                case "4":
                    return DTOAdministration.VVDateTemplate.CCYYMMDD;

                case "5":
                    return DTOAdministration.VVDateTemplate.DDMonthYYYY;

                case "6":
                    return DTOAdministration.VVDateTemplate.YYMMDD;

                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        
        /// <summary>
        /// Inverse of VVDateTemplateToEnum. Null returns null, and each of the seven named members
        /// returns its code; for example, DDMonthYYYY gives "5". An enum value outside those
        /// members, such as one cast from an integer, reaches the default branch and throws.
        /// </summary>
        public string VVDateTemplateToString(Nullable<DTOAdministration.VVDateTemplate> value)
        {
            if (value == null)
                return null;
                
            switch (value)
            {
                case DTOAdministration.VVDateTemplate.DDMMYY:
                    return "0";

                case DTOAdministration.VVDateTemplate.DDMMCCYY:
                    return "1";

                case DTOAdministration.VVDateTemplate.MMDDYY:
                    return "2";

                case DTOAdministration.VVDateTemplate.MMDDCCYY:
                    return "3";

                case DTOAdministration.VVDateTemplate.CCYYMMDD:
                    return "4";

                case DTOAdministration.VVDateTemplate.DDMonthYYYY:
                    return "5";

                case DTOAdministration.VVDateTemplate.YYMMDD:
                    return "6";

                default:
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }

        /// <summary>
        /// Time counterpart: null gives null, "0" gives H24, "1" gives H12, and anything else
        /// throws, which in GetDTO stops the DTO for that row from being built.
        /// </summary>
        public Nullable<DTOAdministration.VVTimeTemplate> VVTimeTemplateToEnum(string value)
        {
            switch (value)
            {
                case null:
                    return null;
                
                case "0":
                    return DTOAdministration.VVTimeTemplate.H24;

                case "1":
                    return DTOAdministration.VVTimeTemplate.H12;

                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        
        /// <summary>
        /// Maps H24 back to "0" and H12 to "1", so a round trip through VVTimeTemplateToEnum
        /// returns the starting code for both valid codes.
        /// </summary>
        public string VVTimeTemplateToString(Nullable<DTOAdministration.VVTimeTemplate> value)
        {
            if (value == null)
                return null;
                
            switch (value)
            {
                case DTOAdministration.VVTimeTemplate.H24:
                    return "0";

                case DTOAdministration.VVTimeTemplate.H12:
                    return "1";

                default:
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }

        /// <summary>
        /// Holds, for one reader layout, the position of each known column; GetColumnOrdinals fills
        /// every property, and GetDTO reads a column only when its property is zero or greater.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            #region Ordinals

            public int Code { get; set; }
            public int CompanyName { get; set; }
            public int DisplayCurrencyOnTheRight { get; set; }
            public int DateTemplate { get; set; }
            public int DateSeparator { get; set; }
            public int DecimalSeparator { get; set; }
            public int DefaultWarehouse { get; set; }
            public int LocalCurrency { get; set; }
            public int MeasuringAccuracy { get; set; }
            public int PercentageRateAccuracy { get; set; }
            public int PriceAccuracy { get; set; }
            public int QuantityAccuracy { get; set; }
            public int RateAccuracy { get; set; }
            public int TotalsAccuracy { get; set; }
            public int SystemCurrency { get; set; }
            public int ThousandthsSeparator { get; set; }
            public int TimeTemplate { get; set; }

            #endregion

            /// <summary>
            /// Hands the column count to the base constructor; GetColumnOrdinals supplies the
            /// reader's FieldCount here.
            /// </summary>
            public ColumnOrdinals(int columnCount) : base(columnCount)
            {}
        }
    }
}
