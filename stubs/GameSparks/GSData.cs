// Stand-in for the GameSparks data objects (GameSparks.Core): GSData reads JSON-like values, GSRequestData builds them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameSparks.Core
{
    // Read-only view of a JSON object: string, long/double, bool, nested Dictionary<string, object> and List<object>.
    public class GSData
    {
        internal readonly IDictionary<string, object> data;

        public GSData() : this(null)
        {
        }

        public GSData(IDictionary<string, object> data)
        {
            this.data = data ?? new Dictionary<string, object>();
        }

        object Get(string key)
        {
            object value;
            return key != null && data.TryGetValue(key, out value) ? value : null;
        }

        // Numbers, and strings holding a number.
        double? GetNumber(string key)
        {
            object value = Get(key);
            double number;
            if (value is long || value is int || value is double || value is float)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            if (value is string && double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return null;
        }

        public string GetString(string key)
        {
            object value = Get(key);
            if (value is string || value == null)
            {
                return (string)value;
            }
            return value is IConvertible ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        public int? GetInt(string key)
        {
            double? number = GetNumber(key);
            return number.HasValue ? (int?)(int)number.Value : null;
        }

        public float? GetFloat(string key)
        {
            double? number = GetNumber(key);
            return number.HasValue ? (float?)(float)number.Value : null;
        }

        public GSData GetGSData(string key)
        {
            IDictionary<string, object> value = Get(key) as IDictionary<string, object>;
            return value == null ? null : new GSData(value);
        }

        public List<GSData> GetGSDataList(string key)
        {
            List<object> values = Get(key) as List<object>;
            if (values == null)
            {
                return null;
            }
            List<GSData> list = new List<GSData>();
            foreach (object value in values)
            {
                IDictionary<string, object> item = value as IDictionary<string, object>;
                list.Add(item == null ? null : new GSData(item));
            }
            return list;
        }

        public List<string> GetStringList(string key)
        {
            List<object> values = Get(key) as List<object>;
            if (values == null)
            {
                return null;
            }
            List<string> list = new List<string>();
            foreach (object value in values)
            {
                list.Add(value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            return list;
        }

        public override string ToString()
        {
            return Facebook.MiniJSON.Json.Serialize(data);
        }
    }

    // Builds the attribute objects a request carries.
    public class GSRequestData : GSData
    {
        public GSRequestData Add(string key, long value)
        {
            data[key] = value;
            return this;
        }

        public GSRequestData Add(string key, string value)
        {
            data[key] = value;
            return this;
        }

        // Dates travel as ISO-8601 UTC text.
        public GSRequestData Add(string key, DateTime value)
        {
            data[key] = value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            return this;
        }
    }
}
