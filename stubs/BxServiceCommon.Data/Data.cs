// Replacement for the platform library BxServiceCommon.Data (not served by any registry): the data
// classes of the service layer, with the members the project uses only.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BxServiceCommon.Data
{
    /// <summary>A named parameter of a user query or a printed layout; Value is written with the
    /// invariant culture and Type names its .NET type (e.g. "Int32", "DateTime"; empty: a string).</summary>
    public class UserQueryNamedParameter
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public static class UserQueryNamedParameterUtil
    {
        /// <summary>The parameter's value as an object of its type.</summary>
        public static object DeserializeValue(UserQueryNamedParameter parameter)
        {
            if (parameter.Value == null || string.IsNullOrEmpty(parameter.Type))
                return parameter.Value;
            Type type = System.Type.GetType(parameter.Type) ?? System.Type.GetType("System." + parameter.Type, true);
            return Convert.ChangeType(parameter.Value, type, CultureInfo.InvariantCulture);
        }
    }

    public class UserQueryRequest
    {
        public string UserQueryID { get; set; }
        public List<UserQueryNamedParameter> NamedParameters { get; set; } = new List<UserQueryNamedParameter>();
    }

    public class UserQueryResults
    {
        public UQResultRowHeader Header { get; set; }
        public List<UQResultRow> Rows { get; set; }
    }

    public class UQResultRowHeader
    {
        public List<string> ColumnNames { get; set; }
        public List<string> ColumnTypes { get; set; }
    }

    public class UQResultRow
    {
        public List<string> Values { get; set; }
    }

    public class CustomizationData
    {
        public string MobileProgramID { get; set; }
        public List<CustomSortingMethod> CustomSortingMethods { get; set; }
        public List<CustomScreenField> ScreenFields { get; set; }
        public List<string> UserQueries { get; set; }
    }

    public class CustomScreenField
    {
        public string Screen { get; set; }
        public string Label { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string FieldDisplayType { get; set; }
        public string FolderName { get; set; }
        public bool IsOnExternalForm { get; set; }
        public bool Visible { get; set; }
        public bool ReadOnly { get; set; }
        public string DataRepeater { get; set; }
        public int EditSize { get; set; }
    }

    public class CustomSortingMethod
    {
        public string DataRepeater { get; set; }
        public string Description { get; set; }
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public int Index { get; set; }
        public bool IsAscending { get; set; }
        public string Module { get; set; }
        public string Screen { get; set; }
    }

    public class UserPrintingRequest
    {
        public string LayoutName { get; set; }
        public string PrinterName { get; set; }
        public int Copies { get; set; }
        public List<UserQueryNamedParameter> PrintParameters { get; set; } = new List<UserQueryNamedParameter>();
    }

    public class UserPrintingResults
    {
    }
}

namespace BxServiceCommon.Data
{
    /// <summary>A single value as an endpoint result.</summary>
    public class Variant<T>
    {
        public Variant(T value) { Value = value; }

        public T Value { get; set; }
    }

    /// <summary>Base of data items that carry the user fields of their row.</summary>
    public class DataItemBase
    {
        public Dictionary<string, object> UserFields { get; set; } = new Dictionary<string, object>();
    }

    public class CustomFieldDefintion
    {
    }
}
