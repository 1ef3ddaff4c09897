using DatabaseLibrary.Misc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using WindowsControlLibrary.Globalization;

namespace DatabaseLibrary.JSON
{
    /// <summary>
    /// Holds one text per language, keyed by the language code string, and serializes the whole set
    /// as a flat JSON object of string to string.
    /// </summary>
    public class ZJson
    {
        public static readonly bool HasJoker = false;

        public static readonly string Empty = "{}";

        private Dictionary<string, string> dict;

        public static readonly string Joker = null;

        private ISOcode defaultISO;
        private string defaultKey;

        private int id = -1;
        private string tempKey;

        public ZJson(ISOcode DefaultISO639_2B)
        {
            if (DefaultISO639_2B == null) throw new ArgumentNullException();
            defaultKey = DefaultISO639_2B.ToString();
            defaultISO = DefaultISO639_2B;
            dict = new Dictionary<string, string>();
        }

        public ZJson(ISOcode DefaultISO639_2B, string Json)
        {
            if (DefaultISO639_2B == null) throw new ArgumentNullException();
            defaultKey = DefaultISO639_2B.ToString();
            defaultISO = DefaultISO639_2B;
            // A null Json gives an empty set; text that is not a JSON object is kept whole as the
            // "ger" entry rather than rejected.
            if (Json == null)
                dict = new Dictionary<string, string>();
            else
            {
                string json = Json.Trim();

                if (json == "" || json == ZJson.Empty)
                    dict = new Dictionary<string, string>();
                else
                    dict = _Deserialize_Object_(json);

                // _Deserialize_Object_ returns null both for non-braced text and for braced text
                // that fails to parse, so both end up here.
                if (dict == null)
                {
                    dict = new Dictionary<string, string>();
                    dict.Add("ger", Json);
                }
            }
        }

        public ZJson(ISOcode DefaultISO639_2B, Dictionary<string, string> Dict)
        {
            if (DefaultISO639_2B == null) throw new ArgumentNullException();
            defaultKey = DefaultISO639_2B.ToString();
            defaultISO = DefaultISO639_2B;
            // The passed dictionary is used directly, not copied, so later changes by the caller
            // show through.
            dict = Dict ?? new Dictionary<string, string>();
        }

        public ZJson(string Wert, ISOcode DefaultISO639_2B) : this(DefaultISO639_2B)
        {
            SetString(Wert);
        }

        public ZJson(ISOcode DefaultISO639_2B, string Json, int ID) : this(DefaultISO639_2B, Json)
        {
            this.id = ID;
        }

        #region -------- DATA CACHE --------

        internal Dictionary<string, string> JsonDict
        {
            get { return dict; }
        }
        [JsonIgnore]
        public List<string> Keys
        {
            get
            {
                var ret = new List<string>(dict.Count);
                foreach (var key in dict.Keys)
                {
                    // Null keys are skipped, so the count here can be lower than dict.Count.
                    if (key != null)
                        ret.Add(string.Copy(key));
                }
                return ret;
            }
        }
        public List<ISOcode> IsoCodeKeys
        {
            get
            {
                var ret = new List<ISOcode>(dict.Count);
                foreach (var key in dict.Keys)
                {
                    if (key != null)
                        ret.Add(new ISOcode(string.Copy(key)));
                }
                return ret;
            }
        }
        /// <summary>
        /// Distinct values without null entries
        /// </summary>
        public List<string> Values
        {
            get
            {
                var ret = new List<string>(dict.Count);
                foreach (var val in dict.Values)
                {
                    // Duplicate texts in different languages appear once, in first-seen order; the
                    // Contains check makes this quadratic in the entry count.
                    if (val != null && !ret.Contains(val))
                        ret.Add(string.Copy(val));
                }
                return ret;
            }
        }
        public bool IsEmpty => dict.Keys.Count == 0;
        public int ID => id;

        public string JSON
        {
            get
            {
                // An empty set always yields "{}" so stored values stay valid JSON.
                if (dict.Count == 0)
                    return ZJson.Empty;
                return JsonConvert.SerializeObject(dict);
            }
            set
            {
                string json = (value ?? "").Trim();
                if (json == "" || json == ZJson.Empty)
                    dict.Clear();
                else
                if (IsJSON(json))
                    dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                else
                {
                    dict.Clear();
                    // The original untrimmed value is stored, not the trimmed one.
                    dict.Add("ger", value);
                }
            }
        }

        public void Clear()
        {
            dict.Clear();
        }

        public void Clear(string IsoCode)
        {
            if (IsoCode == null)
                throw new ArgumentNullException();

            if (dict.ContainsKey(IsoCode))
                dict.Remove(IsoCode);
        }

        public ZJson Clone()
        {
            return new ZJson(defaultISO, CloneDict());
        }

        public Dictionary<string, string> CloneDict()
        {
            var ret = new Dictionary<string, string>(dict.Count);
            foreach (var key in dict.Keys)
            {
                // Null texts are copied as null.
                ret.Add(string.Copy(key), dict[key] == null ? null : string.Copy(dict[key]));
            }
            return ret;
        }

        public bool ContainsKey(string IsoCode)
        {
            if (string.IsNullOrEmpty(IsoCode))
                throw new ArgumentNullException();
            return dict.ContainsKey(IsoCode);
        }

        public string GetString()
        {
            if (dict.Count == 0)
                return "";

            // A hit on the default language clears tempKey, so SubSearchString stops using a
            // fallback language found earlier.
            if (dict.TryGetValue(defaultKey, out string retVal))
            {
                tempKey = null;
                return retVal;
            }

            // Falls back to the first non-blank text in dictionary order and remembers its key in
            // tempKey.
            return GetTempString() ?? "";
        }

        public string GetString(string IsoCode)
        {
            if (string.IsNullOrEmpty(IsoCode))
                throw new ArgumentNullException();

            if (!dict.TryGetValue(IsoCode, out string retVal))
                return null;
            return retVal;
        }

        public string GetString(ISOcode IsoCode)
        {
            if (IsoCode == null)
                throw new ArgumentNullException();

            if (!dict.TryGetValue(IsoCode.ToString(), out string retVal))
                return null;
            return retVal;
        }

        /// <exception cref="KeyNotFoundException"></exception>
        public string GetStringExc()
        {
            return dict[defaultKey];
        }

        /// <exception cref="KeyNotFoundException"></exception>
        public string GetStringExc(ISOcode IsoCode)
        {
            if (IsoCode == null)
                throw new ArgumentNullException();
            return dict[IsoCode.ToString()];
        }

        /// <summary>
        /// Returns null, not "", when every text is null or whitespace, and then tempKey is null as
        /// well.
        /// </summary>
        public string GetTempString()
        {
            tempKey = null;
            foreach (var key in dict.Keys)
            {
                string retVal = dict[key];
                if (!string.IsNullOrWhiteSpace(retVal))
                {
                    tempKey = key;
                    return retVal;
                }
            }
            return null;
        }

        public bool SetString(string Value)
        {
            return SetString(defaultISO, Value);
        }

        public bool SetString(string IsoCode, string Value)
        {
            return SetString(new ISOcode(IsoCode), Value);
        }

        public bool SetString(ISOcode IsoCode, string Value)
        {
            if (IsoCode == null)
                throw new ArgumentNullException();

            if (Value == null)
                Value = "";

            string iso = IsoCode.ToString();

            // An existing key keeps its position; the return value tells whether a new language
            // was added.
            if (dict.ContainsKey(iso))
            {
                dict[iso] = Value;
                return false; // So it was just replaced
            }

            // If it has to be sorted, this creates a new dictionary of sorted data pairs
            Dictionary<string, string> itmp = new Dictionary<string, string>(dict.Count);
            SortedList<string, string> sls = new SortedList<string, string>();

            if (dict.TryGetValue("ger", out string lsVal))
            {
                itmp.Add("ger", lsVal);
                sls.Add(iso, null);
            }
            else
            if (iso == "ger")
            {
                // The new field, the dict contains no "ger" record. In this case the new value is included again as the first and main field
                itmp.Add("ger", Value);
                // IsoCode is cleared here but never read again after this point.
                IsoCode = null;
            }
            else
                sls.Add(iso, null);

            foreach (var key in dict.Keys)
            {
                if (key != "ger")
                    sls.Add(key, null);
            }

            foreach (var key in sls.Keys)
            {
                // The new key gets Value, all others keep their old text; "ger" is not in sls, so
                // it is never added twice.
                itmp.Add(key, (key == iso) ? Value : dict[key]);
            }
            dict = itmp;

            return true;
        }

        /// <summary>
        /// Search for a language and a non-partial text as the Database Statement Value 
        /// parameter LIKE Statements (see searchClause(..))
        /// </summary>
        public string SubSearchString(string Value)
        {
            return SubSearchString(Value, false);
        }

        /// <summary>
        /// Search for a language and a non-partial text as the Database Statement Value 
        /// parameter LIKE Statements (see searchClause(..))
        /// </summary>
        public string SubSearchString(string Value, bool Partiell)
        {
            // It is important for speed that a language is determined for the search
            // otherwise it becomes a general% text% search pattern, which 
            // makes the database query very slow

            string lang;
            // Without a language the pattern would be an unanchored %text% match, so null is
            // returned instead.
            if (!string.IsNullOrEmpty(defaultKey))
                lang = defaultKey;
            else
            if (!string.IsNullOrEmpty(tempKey))
                lang = tempKey;
            else
                return null;

            // Builds a LIKE pattern over the serialized JSON. Example: ger, "Haus", partial gives
            // %"ger":"%Haus%"%.
            StringBuilder str = new StringBuilder("%\"");
            str.Append(lang).Append("\":\"");
            if (Partiell)
                str.Append('%');
            str.Append(DbTools.Escape(Value ?? ""));
            if (Partiell)
                str.Append('%');
            str.Append("\"%");

            return str.ToString();
        }

        public override string ToString()
        {
            return GetString();
        }

        #endregion -------- DATA CACHE --------

        #region -------- STATIC --------

        /// <summary>
        /// Only braced text is tried; any parse failure is swallowed and reported as null.
        /// </summary>
        private static Dictionary<string, string> _Deserialize_Object_(string Value)
        {
            if (Value.StartsWith("{") && Value.EndsWith("}"))
            {
                try
                {
                    return JsonConvert.DeserializeObject<Dictionary<string, string>>(Value);
                }
                catch
                {
                    // OK, object could not be deserialized
                }
            }
            return null;
        }

        public static bool Compare(ZJson ZJ1, ZJson ZJ2)
        {
            if (ZJ1 == null) { return ZJ2 == null; }
            if (ZJ2 == null) { return false; }

            // Comparison is ordinal and language by language; key order does not matter.
            if (ZJ1.Keys.Count != ZJ2.Keys.Count)
                return false;

            foreach (var key in ZJ1.Keys)
            {
                if (!ZJ2.ContainsKey(key) || string.CompareOrdinal(ZJ1.GetString(key), ZJ2.GetString(key)) != 0)
                    return false;
            }
            return true;
        }

        public static T DeserializeObject<T>(string Value)
        {
            if (Value != null)
            {
                string json = Value.Trim();
                // Anything not wrapped in {} or [] gives default(T) without parsing; malformed
                // braced text still throws.
                if ((json.StartsWith("{") && json.EndsWith("}")) || (json.StartsWith("[") && json.EndsWith("]")))
                {
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
            return default(T);
        }

        public static Dictionary<string, string> DeserializeObject(string Value)
        {
            if (Value != null)
            {
                return _Deserialize_Object_(Value.Trim());
            }
            return null;
        }

        /// <summary>
        /// ZJ in a setting or lookup table
        /// </summary>
        /// <param name="DBConn">If there adds a data record and yourself can use the gained ID</param>
        /// <param name="IsoCode">e.g.: ger, any language</param>
        /// <param name="Table">Name of the Table</param>
        /// <param name="IdField">ID Field Name</param>
        /// <param name="ValueField">JSON Field Name</param>
        /// <param name="Value">Content stored in the language field IsoCode to search</param>
        public static int FindID(DB_Connection DBConn, ISOcode IsoCode, string Table, string IdField, string ValueField, string Value)
        {
            return FindID(DBConn, IsoCode, Table, IdField, ValueField, Value, "");
        }

        /// <summary>
        /// ZJ in a setting or lookup table
        /// </summary>
        /// <param name="DBConn">If there adds a data record and yourself can use the gained ID</param>
        /// <param name="IsoCode">e.g.: ger, any language</param>
        /// <param name="Table">Name of the Table</param>
        /// <param name="IdField">ID Field Name</param>
        /// <param name="ValueField">JSON Field Name</param>
        /// <param name="Value">Content stored in the language field IsoCode to search</param>
        /// <param name="Where">The further search conditions, begin with a blank space</param>
        public static int FindID(DB_Connection DBConn, ISOcode IsoCode, string Table, string IdField, string ValueField,
            string Value, string Where)
        {
            if (IsoCode == null)
                throw new ArgumentNullException();

            // Value is inserted raw, not escaped, so it must match the serialized JSON text
            // exactly.
            string val = '"' + Value + '"';
            string lsValue = '"' + IsoCode.ToString() + "\":" + val;
            val = ':' + val;
            ZephirDataTable dt = new ZephirDataTable(DBConn, "SELECT " + IdField + ',' + ValueField + " FROM " + Table + Where);
            // First pass looks for the text under the given language; only if that finds nothing
            // does the second pass accept it under any language.
            dt.First();
            while (!dt.EOF)
            {
                if (dt.GetString(1).Contains(lsValue))
                    return dt.GetInt32(0);
                dt.Next();
            }
            dt.First();
            while (!dt.EOF)
            {
                if (dt.GetString(1).Contains(val))
                    return dt.GetInt32(0);
                dt.Next();
            }
            // -1 means no row matched.
            return -1;
        }

        public static bool IsJSON(string Text)
        {
            if (Text == null)
                return false;
            // Spaces, tabs and line breaks are removed before the checks, so a text containing
            // them still counts as JSON.
            string json = Text.Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("\n", "");
            if (json == ZJson.Empty)
                return true;
            return json.StartsWith("{\"") && json.Contains("\":\"") && json.EndsWith("\"}");
        }

        public static bool IsJSON(string Text, out Dictionary<string, string> Dict)
        {
            Dict = new Dictionary<string, string>();
            if (Text == null)
                return false;
            string json = Text.Replace(" ", "");
            // The untrimmed Text is checked here and deserialized below; only the "{}" test uses
            // the space-free copy.
            if (Text == "")
                return false;
            if (json == ZJson.Empty)
                return true;

            try
            {
                Dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(Text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reformat a JSON document with standard indentation
        /// </summary>
        public static string Reformat_Indented(string JSON)
        {
            JObject o = JObject.Parse(JSON);
            return JsonConvert.SerializeObject(o, Formatting.Indented);
        }

        /// <summary>
        /// Reformat a JSON document with simple white spaces instead indented
        /// </summary>
        public static string Reformat_NoIndented(string JSON)
        {
            JObject o = JObject.Parse(JSON);
            return JsonConvert.SerializeObject(o, Formatting.None);
        }

        /// <summary>
        /// Corrects incomplete JSON with additional quotation marks and brackets
        /// </summary>
        public static Dictionary<string, string> Repair(string Value)
        {
            // Returns null for blank input, for text not starting with a brace, and when repair fails.
            if (string.IsNullOrWhiteSpace(Value))
                return null;

            string tmp = Value.Trim();

            try
            {
                if (tmp.StartsWith("{"))
                    return JsonConvert.DeserializeObject<Dictionary<string, string>>(tmp);
            }
            catch
            {
                // repair try

                if (tmp.EndsWith("\""))
                    tmp += "}";
                else
                if (!tmp.EndsWith("}"))
                    tmp += "\"}";

                try
                {
                    return DeserializeObject(tmp);
                }
                catch
                {
                    // Sorry, could not be repaired
                }
            }
            return null;
        }

        public static string SerializeObject(object Value, bool Indent)
        {
            return JsonConvert.SerializeObject(Value, (Indent) ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// If you need only the search syntax for a particular language
        /// </summary>
        /// <param name="Value">Value to compare</param>
        public static string SubSearchString(ISOcode DefaultISO639_2B, string Value)
        {
            string val = Value == null ? "" : DbTools.Escape(Value);

            if (DefaultISO639_2B != null)
                return "%\"" + DefaultISO639_2B.ToString() + "\":\"" + val + "\"%";
            else
                return "%\"___\":\"" + val + "\"%";
        }

        /// <summary>
        /// Combines two JSON values to a larger amount of language data
        /// </summary>
        /// <param name="ZjOrg">This data is in a data record or setting</param>
        /// <param name="ZjNew">And this data will be involved</param>
        /// <param name="Merge">Keep ZjOrg language tags for the combination addition</param>
        /// <param name="Replace">Name the overlapping language fields overwrites with the new data</param>
        public static ZJson Unite(ZJson ZjOrg, ZJson ZjNew, bool Merge, bool Replace)
        {
            // Unite with Merge=false and Replace=false keeps only the languages found solely in
            // ZjNew.
            if (ZjOrg == null || ZjNew == null)
                throw new ArgumentNullException("ZJson.Unite(..)");

            // The result always takes ZjOrg's default language.
            ZJson ret = new ZJson(ZjOrg.defaultISO);

            #region Original of the set or table filter

            if (ZjOrg.Keys.Count > 0)
            {
                foreach (var key in ZjOrg.Keys)
                {
                    string newVal = ZjNew.GetString(key);

                    if (newVal == null)
                    {
                        // Languages only in ZjOrg are kept only when Merge is set.
                        if (Merge)
                            ret.SetString(key, ZjOrg.GetString(key));
                    }
                    else
                    if (Replace)
                        ret.SetString(key, newVal);
                    else
                    if (Merge)
                        ret.SetString(key, ZjOrg.GetString(key));
                }
            }

            #endregion Original of the set or table filter

            #region New application of the set or table filter

            if (ZjNew.Keys.Count > 0)
            {
                foreach (var key in ZjNew.Keys)
                {
                    // Languages set in the first pass are not touched again; empty new texts are
                    // never added.
                    if (!ret.ContainsKey(key) && !ZjOrg.ContainsKey(key))
                    {
                        string newVal = ZjNew.GetString(key);
                        if (!string.IsNullOrEmpty(newVal))
                            ret.SetString(key, newVal);
                    }
                }
            }

            #endregion New application of the set or table filter

            return ret;
        }

        #endregion -------- STATIC --------
    }
}
