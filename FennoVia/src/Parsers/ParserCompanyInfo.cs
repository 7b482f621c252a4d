using System;
using SAPbobsCOM;
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
	public class ParserCompanyInfo : LWParser<DTOCompanyInfo>
    {
        #region Constructor

        public ParserCompanyInfo()
        {
            OnCreated();
        }

        private void OnCreated()
        {
        }

        #endregion

        #region Column properties

		public LWColumn ColumnLanguageOnCreateCompany { get; private set; }
		public LWColumn ColumnInstallationNumber { get; private set; }
		public LWColumn ColumnVersion { get; private set; }

		#endregion
    
        #region Overridden methods which get called by the constructor (Initialize methods)

        /// <summary>
        /// Instantiates and assigns the Table object which defines the db table which this parser will get data for.
        /// </summary>
        protected override void InitializeTable()
        {
			// Marked as a system table, since the parser only reads this record.
			this.Table = new LWTable("CINF", LWResource.CompanyInfo, LWTableAttribute.System, "");
        }

        /// <summary>
        /// Instantiates all of the column objects which defines the db table and assigns them with the appropriate properties.
        /// </summary>
        protected override void InitializeColumns()
        {
			this.ColumnLanguageOnCreateCompany = new LWColumn("Language", LWResource.CompanyInfo__LanguageOnCreateCompany, LWColumnAttribute.System, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnInstallationNumber = new LWColumn("InstallNo", LWResource.CompanyInfo__InstallationNumber, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnVersion = new LWColumn("Version", LWResource.CompanyInfo__Version, LWColumnAttribute.System, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);

            // The array lists the same three columns that GetColumnOrdinals maps; a column added
            // here also needs an ordinal and a DTO assignment there.
            this.Columns = new LWColumn[] { this.ColumnLanguageOnCreateCompany, this.ColumnInstallationNumber, this.ColumnVersion };
        }

        #endregion

        #region Overridden methods which get called by other methods of the base class

		/// <summary>
        /// Gets and returns a new ColumnOrdinals object populated with indexes to specific columns returned by a data reader.
        /// </summary>
        /// <remarks>
        /// Implicit in the return of this function is mapping the relative position of columns to the DTO which this parser is 
		/// intended to process.  Mapping is accomplished by calling the SetDTOField() function on the ColumnOrdinals object which is
		/// returned from this function.
        /// </remarks>
        /// <param name="reader">An IDataReader object from which to get the ordinal positions.</param>
        /// <returns>A ColumnOrdinals object populated with the ordinal positions for the columns returned by a data reader.</returns>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
			// The collection is sized to the reader's field count so that DTOFields can flag every
			// column position, including unmapped ones.
			ColumnOrdinals coll = new ColumnOrdinals(reader.FieldCount);
			// GetOrdinal is called directly, so a result set lacking any of these three column
			// names fails here instead of yielding a negative ordinal.
			coll.LanguageOnCreateCompany = reader.GetOrdinal(this.ColumnLanguageOnCreateCompany.Name);
			coll.SetDTOField(coll.LanguageOnCreateCompany);
			coll.InstallationNumber = reader.GetOrdinal(this.ColumnInstallationNumber.Name);
			coll.SetDTOField(coll.InstallationNumber);
			coll.Version = reader.GetOrdinal(this.ColumnVersion.Name);
			coll.SetDTOField(coll.Version);
			return coll;
        }
        
        /// <summary>
        /// Instantiates and returns a new DTO from a DataReader.
        /// </summary>
        /// <param name="reader">The IDataReader object which should be mapped to a new DTO.</param>
		/// <param name="ordinals">The ColumnOrdinals object which defines the ordinal positions of the columns in the reader.</param>
        /// <returns>A DTOCompanyInfo object with properties populated from the reader.</returns>
		public override DTOCompanyInfo GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
			DTOCompanyInfo dto = new DTOCompanyInfo();
            ColumnOrdinals c = ordinals as ColumnOrdinals;
			// An ordinal below zero means the column was not mapped, and the property is then left
			// at its default rather than read.
			if(c.LanguageOnCreateCompany >= 0) dto.LanguageOnCreateCompany = this.GetIntNull(reader, c.LanguageOnCreateCompany);
			if(c.InstallationNumber >= 0) dto.InstallationNumber = this.GetStringNull(reader, c.InstallationNumber);
			// Version is read with GetInt rather than a null-tolerant getter, matching its column
			// definition as the non-nullable one; the other two columns allow nulls and use the
			// Null variants.
			if(c.Version >= 0) dto.Version = this.GetInt(reader, c.Version);

			// Load the UserFields property
			for(int i = 0; i < reader.FieldCount; i++)
			{
				// Every reader column not claimed through SetDTOField in GetColumnOrdinals lands
				// in UserFields, so a column added to the query without mapping it there shows up
				// as a user field instead of a DTO property.
				if(!c.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
				}
			}
			
			// Signal that the DTO's properties have all been set from the database
			dto.IsNew = false;
			// Clearing dirty flags after loading keeps the values just read from counting as user
			// changes.
			dto.ResetDirtyFields();
			return dto;
		}

		/// <summary>
		/// Gets the parameter collection of objects required to insert a DTO
		/// </summary>
		/// <param name="dto">The DTO</param>
		/// <returns>The parameter collection required to insert the DTO</returns>
		public override LWParameterCollection GetParametersForInsert(DTOCompanyInfo dto)
		{
            // The record is read-only, so no parameters are supplied for an insert.
            LWParameterCollection parms = new LWParameterCollection();
			return parms;
		}

		/// <summary>
		/// Gets the parameter collection of objects required to update a DTO
		/// </summary>
		/// <param name="dto">The DTO</param>
		/// <returns>The parameter collection required to update the DTO</returns>
		public override LWParameterCollection GetParametersForUpdate(DTOCompanyInfo dto)
		{
            // As with inserts, no parameters are supplied for an update because the record is
            // read-only.
            LWParameterCollection parms = new LWParameterCollection();
			return parms;
		}
        #endregion

    	#region ColumnOrdinals class

		/// <summary>
		/// Defines column ordinal positions.
		/// </summary>
		public class ColumnOrdinals : LWColumnOrdinals
		{
			/// <summary>Gets or sets the ordinal position of the LanguageOnCreateCompany column.</summary>
			public int LanguageOnCreateCompany {get; set;}

			/// <summary>Gets or sets the ordinal position of the InstallationNumber column.</summary>
			public int InstallationNumber {get; set;}

			/// <summary>Gets or sets the ordinal position of the Version column.</summary>
			public int Version {get; set;}

			/// <summary>
			/// Instantiates a new ColumnOrdinals object.
			/// </summary>
			/// <param name="columnCount">The number of columns the ColumnOrdinals collection can contain.</param>
			public ColumnOrdinals(int columnCount): base (columnCount){}
		}

		#endregion
	}
}
