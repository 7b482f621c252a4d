namespace FennoVia
{
    /// <summary>
    /// Database table information. Describes a table's information.
    /// </summary>
    public class LWTable
    {
        /// <summary>
        /// SAP Business One table name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// DBName as seen in database
        /// </summary>
        public string DBName { get { return LWUtility.DBTableName(this); } }

        /// <summary>
        /// Table description
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Different attributes of the table defined by you
        /// </summary>
        public LWTableAttribute Attribute { get; private set; }

        /// <summary>
        /// Additional information of the table, format TAG|TAG1NAME=TAG1VALUE|TAG2NAME=TAG2VALUE
        /// </summary>
        public string Tag { get; private set; } 

        /// <summary>
        /// Values are fixed at construction. DBName is derived from Name on each read using the
        /// current IsHana: [Items] on SQL Server, "Items" on HANA.
        /// </summary>
        public LWTable(string name, string description, LWTableAttribute attribute = LWTableAttribute.System, string tag = null)
        {
            this.Name = name;
            this.Description = description;
            this.Attribute = attribute;
            this.Tag = tag;
        }
    }
}
