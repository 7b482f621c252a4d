/*
 * Base class for DTOs: each new object starts with IsNew set to true and an empty user-field
 * dictionary, and ResetDirtyFields is a hook that does nothing here, which LWCommand calls after
 * each update and insert. LWUserFields maps field names to raw values and offers typed getters
 * that return null when the key is missing.
 */
using System;
using System.Collections.Generic;

namespace FennoVia
{
    public class LWDataTransferObject
    {
        public LWDataTransferObject()
        {
            IsNew = true;
            UserFields = new LWUserFields();
        }
        public LWUserFields UserFields { get; private set; }
        public bool IsNew { get; set; }
        public virtual void ResetDirtyFields()
        { }
    }
    public class LWUserFields : Dictionary<string, object>
    {
        public LWUserFields()
        { }
        public DateTime? GetDateTime(string key)
        {
            // The getters return null only for a missing key; a key stored with a null value goes
            // through Convert, so GetInt gives 0 and GetString gives null.
            if (ContainsKey(key))
                return Convert.ToDateTime(this[key]);
            else
                return null;
        }
        public TimeSpan? GetTimeSpan(string key)
        {
            // The stored value is read as Int16 and turned into a TimeSpan by the LWFromInt16
            // extension.
            if (ContainsKey(key))
                return default(TimeSpan).LWFromInt16(Convert.ToInt16(this[key]));
            else
                return null;
        }
        public Int32? GetInt(string key)
        {
            if (ContainsKey(key))
                return Convert.ToInt32(this[key]);
            else
                return null;
        }
        public String GetString(string key)
        {
            if (ContainsKey(key))
                return Convert.ToString(this[key]);
            else
                return null;
        }
        public Int16? GetSmallInt(string key)
        {
            if (ContainsKey(key))
                return Convert.ToInt16(this[key]);
            else
                return null;
        }
        public decimal? GetDecimal(string key)
        {
            if (ContainsKey(key))
                return Convert.ToDecimal(this[key]);
            else
                return null;
        }
        public double? GetDouble(string key)
        {
            if (ContainsKey(key))
                return Convert.ToDouble(this[key]);
            else
                return null;
        }
        public bool? GetBool(string key)
        {
            // Only the exact text "Y" is true; "y", "N", an empty string or a null value all give
            // false.
            if (ContainsKey(key))
                return Convert.ToString(this[key]) == "Y";
            else
                return null;
        }
    }
}
