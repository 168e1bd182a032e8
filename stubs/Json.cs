// Stand-in for the Boomlagoon JSON plug-in: a small JSON object model that reads with System.Text.Json and writes plain JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public enum JSONValueType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }

    /// <summary>
    /// One JSON value. Setting one of the typed properties also sets Type to match.
    /// </summary>
    public class JSONValue
    {
        private string _str;
        private double _number;
        private JSONObject _obj;
        private JSONArray _array;
        private bool _boolean;

        // No public constructor takes a JSONValueType, so new JSONValue(0) means the number 0.
        private JSONValue()
        {
            Type = JSONValueType.Null;
        }

        public JSONValue(string str)
        {
            Str = str;
        }

        public JSONValue(double number)
        {
            Number = number;
        }

        public JSONValue(JSONObject obj)
        {
            Obj = obj;
        }

        public JSONValue(JSONArray array)
        {
            Array = array;
        }

        public JSONValue(bool boolean)
        {
            Boolean = boolean;
        }

        public JSONValueType Type { get; private set; }

        public string Str
        {
            get { return _str; }
            set { _str = value; Type = JSONValueType.String; }
        }

        public double Number
        {
            get { return _number; }
            set { _number = value; Type = JSONValueType.Number; }
        }

        public JSONObject Obj
        {
            get { return _obj; }
            set { _obj = value; Type = JSONValueType.Object; }
        }

        public JSONArray Array
        {
            get { return _array; }
            set { _array = value; Type = JSONValueType.Array; }
        }

        public bool Boolean
        {
            get { return _boolean; }
            set { _boolean = value; Type = JSONValueType.Boolean; }
        }

        public static implicit operator JSONValue(string str)
        {
            return new JSONValue(str);
        }

        public static implicit operator JSONValue(double number)
        {
            return new JSONValue(number);
        }

        public static implicit operator JSONValue(JSONObject obj)
        {
            return new JSONValue(obj);
        }

        public static implicit operator JSONValue(JSONArray array)
        {
            return new JSONValue(array);
        }

        public static implicit operator JSONValue(bool boolean)
        {
            return new JSONValue(boolean);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            Write(builder);
            return builder.ToString();
        }

        internal void Write(StringBuilder builder)
        {
            switch (Type)
            {
                case JSONValueType.String:
                    WriteString(builder, _str);
                    break;
                case JSONValueType.Number:
                    if (double.IsFinite(_number))
                        builder.Append(_number.ToString("R", CultureInfo.InvariantCulture));
                    else
                        builder.Append("null");
                    break;
                case JSONValueType.Object:
                    if (_obj == null) builder.Append("null");
                    else _obj.Write(builder);
                    break;
                case JSONValueType.Array:
                    if (_array == null) builder.Append("null");
                    else _array.Write(builder);
                    break;
                case JSONValueType.Boolean:
                    builder.Append(_boolean ? "true" : "false");
                    break;
                default:
                    builder.Append("null");
                    break;
            }
        }

        internal static void WriteString(StringBuilder builder, string text)
        {
            if (text == null)
            {
                builder.Append("null");
                return;
            }
            builder.Append('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else
                            builder.Append(c);
                        break;
                }
            }
            builder.Append('"');
        }

        internal static JSONValue FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    return new JSONValue(element.GetString());
                case JsonValueKind.Number:
                    return new JSONValue(element.GetDouble());
                case JsonValueKind.Object:
                    return new JSONValue(JSONObject.FromElement(element));
                case JsonValueKind.Array:
                    return new JSONValue(JSONArray.FromElement(element));
                case JsonValueKind.True:
                    return new JSONValue(true);
                case JsonValueKind.False:
                    return new JSONValue(false);
                default:
                    return new JSONValue();
            }
        }

        /// <summary>
        /// Parses the text with System.Text.Json; null if it is not valid JSON.
        /// </summary>
        internal static JSONValue ParseValue(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(text))
                {
                    return FromElement(document.RootElement);
                }
            }
            catch (Exception e) when (e is JsonException || e is FormatException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// A JSON object; keys keep the order in which they were first added.
    /// </summary>
    public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
    {
        private readonly Dictionary<string, JSONValue> _values = new Dictionary<string, JSONValue>();
        private readonly List<string> _keys = new List<string>();

        /// <summary>
        /// Null for a missing key; setting adds or replaces.
        /// </summary>
        public JSONValue this[string key]
        {
            get
            {
                JSONValue value;
                return _values.TryGetValue(key, out value) ? value : null;
            }
            set { Add(key, value); }
        }

        /// <summary>
        /// Adds the key, or replaces its value if it is already there.
        /// </summary>
        public void Add(string key, JSONValue value)
        {
            if (!_values.ContainsKey(key))
            {
                _keys.Add(key);
            }
            _values[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Remove(string key)
        {
            if (_values.Remove(key))
            {
                _keys.Remove(key);
            }
        }

        public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
        {
            foreach (string key in _keys)
            {
                yield return new KeyValuePair<string, JSONValue>(key, _values[key]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Null if the text is not valid JSON or is not an object.
        /// </summary>
        public static JSONObject Parse(string jsonString)
        {
            JSONValue value = JSONValue.ParseValue(jsonString);
            return value != null && value.Type == JSONValueType.Object ? value.Obj : null;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            Write(builder);
            return builder.ToString();
        }

        internal void Write(StringBuilder builder)
        {
            builder.Append('{');
            for (int i = 0; i < _keys.Count; i++)
            {
                if (i > 0) builder.Append(',');
                JSONValue.WriteString(builder, _keys[i]);
                builder.Append(':');
                JSONValue value = _values[_keys[i]];
                if (value == null) builder.Append("null");
                else value.Write(builder);
            }
            builder.Append('}');
        }

        internal static JSONObject FromElement(JsonElement element)
        {
            var obj = new JSONObject();
            foreach (JsonProperty property in element.EnumerateObject())
            {
                obj.Add(property.Name, JSONValue.FromElement(property.Value));
            }
            return obj;
        }
    }

    public class JSONArray : IEnumerable<JSONValue>
    {
        private readonly List<JSONValue> _values = new List<JSONValue>();

        public int Length
        {
            get { return _values.Count; }
        }

        public JSONValue this[int index]
        {
            get { return _values[index]; }
            set { _values[index] = value; }
        }

        public void Add(JSONValue value)
        {
            _values.Add(value);
        }

        public IEnumerator<JSONValue> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Null if the text is not valid JSON or is not an array.
        /// </summary>
        public static JSONArray Parse(string jsonString)
        {
            JSONValue value = JSONValue.ParseValue(jsonString);
            return value != null && value.Type == JSONValueType.Array ? value.Array : null;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            Write(builder);
            return builder.ToString();
        }

        internal void Write(StringBuilder builder)
        {
            builder.Append('[');
            for (int i = 0; i < _values.Count; i++)
            {
                if (i > 0) builder.Append(',');
                if (_values[i] == null) builder.Append("null");
                else _values[i].Write(builder);
            }
            builder.Append(']');
        }

        internal static JSONArray FromElement(JsonElement element)
        {
            var array = new JSONArray();
            foreach (JsonElement item in element.EnumerateArray())
            {
                array.Add(JSONValue.FromElement(item));
            }
            return array;
        }
    }
}
