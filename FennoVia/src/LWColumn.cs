using System;
using System.Collections.Generic;
using SAPbobsCOM;

namespace FennoVia
{
    /// <summary>
    /// SQL server column
    /// </summary>
    public class LWColumn
    {
        /// <summary>
        /// Column name
        /// </summary>
        public String Name { get; private set; }
        /// <summary>
        /// Resolved through LWUtility on every read, so it is not stored alongside Name.
        /// </summary>
        public String DBName { get { return LWUtility.DBColumnName(this); } }

        public String Description { get; private set; }

        /// <summary>
        /// Attribute, main, line or not mapped
        /// </summary>
        public LWColumnAttribute Attribute { get; private set; }

        /// <summary>
        /// Size of column
        /// </summary>
        public int Size { get; private set; }


        /// <summary>
        /// The type of column
        /// </summary>
        public BoFieldTypes Type { get; private set; }

        /// <summary>
        /// The SubType of column
        /// </summary>
        public BoFldSubTypes SubType { get; private set; }

        /// <summary>
        /// Indicates whether NULL values are allowed in this column.
        /// </summary>
        public bool AllowNulls { get; private set; }

        /// <summary>
        /// Identifies the column as part of the primary key.
        /// </summary>
        public bool IsPrimaryKey { get; private set; }

        /// <summary>
        /// Gets the default value for this column.
        /// </summary>
        public String DefaultValue { get; private set; }

        /// <summary>
        /// Holds the list passed to the constructor, which may be null; there is no empty-list
        /// default.
        /// </summary>
        public IList<LWValidValue> ValidValues { get; private set; }

        /// <summary>
        /// Stored as given; nothing in this class reads it.
        /// </summary>
        public string Tag { get; private set; }

        /// <summary>
        /// Stored as given; nothing in this class reads it.
        /// </summary>
        public string LinkedTable { get; private set; }

        /// <summary>
        /// Main constructor
        /// </summary>
        public LWColumn(String name, String description, LWColumnAttribute attribute = LWColumnAttribute.System, int size = 0, BoFieldTypes type = BoFieldTypes.db_Alpha, BoFldSubTypes subType = BoFldSubTypes.st_None, bool IsNull = false, bool isPrimaryKey = false, String defaultValue = null, List<LWValidValue> validValues = null, string linkedTable = null, string tag = null)
        {
            // All properties have private setters, so a column does not change after construction.
            Name = name;
            Description = description;
            Attribute = attribute;
            Size = size;
            Type = type;
            SubType = subType;
            AllowNulls = IsNull;
            IsPrimaryKey = isPrimaryKey;
            DefaultValue = defaultValue;
            ValidValues = validValues;
            LinkedTable = linkedTable;
            Tag = tag;
        }

        /// <summary>
        /// The same column in the named form some module parsers use; nothing reads name_in_sap,
        /// parser_function or serializer_function.
        /// </summary>
        public LWColumn(String name, String description, LWColumnAttribute attribute, int size, BoFieldTypes type, BoFldSubTypes sub_type, bool null_value, bool primary_key, object name_in_sap, List<LWValidValue> valid_values, object parser_function, object serializer_function)
            : this(name, description, attribute, size, type, sub_type, null_value, primary_key, null, valid_values)
        {
        }
    }
}
