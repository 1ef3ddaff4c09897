using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Threading;
using WindowsControlLibrary.Globalization;

namespace DatabaseLibrary
{
	/// <summary>
	/// Turning values into SQL text for statements that are put together as strings. Escape and
	/// EscapeFullText give the inside of a quoted string; the ...DBValue methods give a whole literal.
	/// </summary>
	public static class DbTools
	{
		private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		/// <summary>
		/// The German culture the program formats with (de-DE).
		/// </summary>
		public static readonly CultureInfo CI_de_DE = new CultureInfo("de-DE");

		/// <summary>
		/// The culture for the user's language, set by Update_CurrentCulture.
		/// </summary>
		public static CultureInfo CurrentCulture { get; private set; } = CI_de_DE;

		/// <summary>
		/// Escapes a text for use between single quotes in MySQL: backslash, quotes, NUL, line breaks
		/// and Ctrl-Z get a backslash. null gives "".
		/// </summary>
		public static string Escape(string Value)
		{
			if (string.IsNullOrEmpty(Value))
				return "";
			StringBuilder sb = new StringBuilder(Value.Length + 8);
			foreach (char c in Value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\0': sb.Append("\\0"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\x1a': sb.Append("\\Z"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		public static string Escape(object Value)
		{
			return Value == null || Value is DBNull ? "" : Escape(Convert.ToString(Value, inv));
		}

		/// <summary>
		/// Escape for free text typed by a user (article numbers, names); surrounding blanks are kept.
		/// </summary>
		public static string EscapeFullText(string Value)
		{
			return Escape(Value);
		}

		/// <summary>
		/// A value as a whole SQL literal: NULL, a number (invariant), 1/0, a quoted date
		/// ('yyyy-MM-dd' or 'yyyy-MM-dd HH:mm:ss') or a quoted escaped text.
		/// </summary>
		public static string ValueToDBValue(this object Value)
		{
			if (Value == null || Value is DBNull)
				return "NULL";
			if (Value is DBValue || Value is DBDefaultValue)
				return Value.ToString();
			if (Value is string s)
				return "'" + Escape(s) + "'";
			if (Value is bool b)
				return b ? "1" : "0";
			if (Value is Enum)
				return Convert.ToInt64(Value, inv).ToString(inv);
			if (Value is ZephirDate zd)
				return DateToDBValue(zd);
			if (Value is DateTime dt)
				return dt.TimeOfDay == TimeSpan.Zero ? DateToDBValue(dt) : DateTimeToDBValueApostr(dt);
			if (Value is TimeSpan ts)
				return "'" + SafeTimeString(ts) + "'";
			if (Value is char ch)
				return "'" + Escape(ch.ToString()) + "'";
			if (Value is byte[] bytes)
			{
				StringBuilder sb = new StringBuilder("0x", bytes.Length * 2 + 2);
				foreach (byte x in bytes)
					sb.Append(x.ToString("X2"));
				return bytes.Length == 0 ? "''" : sb.ToString();
			}
			if (Value is IFormattable f)
				return f.ToString(null, inv);
			return "'" + Escape(Value.ToString()) + "'";
		}

		/// <summary>
		/// A date as the quoted SQL literal 'yyyy-MM-dd'.
		/// </summary>
		public static string DateToDBValue(DateTime Value)
		{
			return "'" + DB_Connection.DateToDBString(Value) + "'";
		}

		/// <summary>
		/// A date as the quoted SQL literal 'yyyy-MM-dd'; null gives NULL.
		/// </summary>
		public static string DateToDBValue(ZephirDate Value)
		{
			return ReferenceEquals(Value, null) ? "NULL" : DateToDBValue(Value.Date);
		}

		public static string DateToDBValue(DateTime? Value)
		{
			return Value.HasValue ? DateToDBValue(Value.Value) : "NULL";
		}

		/// <summary>
		/// Date and time as yyyy-MM-dd HH:mm:ss, without quotes.
		/// </summary>
		public static string DateTimeToDBValue(DateTime Value)
		{
			return DB_Connection.DateTimeToDBString(Value);
		}

		public static string DateTimeToDBValue(DateTime? Value)
		{
			return DB_Connection.DateTimeToDBString(Value ?? DateTime.MinValue);
		}

		public static string DateTimeToDBValue(ZephirDate Value)
		{
			return DB_Connection.DateTimeToDBString(ReferenceEquals(Value, null) ? DateTime.MinValue : Value.Date);
		}

		/// <summary>
		/// Date and time as the quoted SQL literal 'yyyy-MM-dd HH:mm:ss'.
		/// </summary>
		public static string DateTimeToDBValueApostr(DateTime Value)
		{
			return "'" + DB_Connection.DateTimeToDBString(Value) + "'";
		}

		public static string DateTimeToDBValueApostr(ZephirDate Value)
		{
			return ReferenceEquals(Value, null) ? "NULL" : DateTimeToDBValueApostr(Value.Date);
		}

		public static string DateTimeToDBValueApostr(DateTime? Value)
		{
			return Value.HasValue ? DateTimeToDBValueApostr(Value.Value) : "NULL";
		}

		/// <summary>
		/// A foreign key value: IDs below 1 become NULL.
		/// </summary>
		public static object NullSafeID(this int ID)
		{
			return ID > 0 ? ID : DBNull.Value;
		}

		public static object NullSafeID(this int? ID)
		{
			return ID.HasValue ? NullSafeID(ID.Value) : DBNull.Value;
		}

		/// <summary>
		/// A decimal for a nullable column: null becomes DBNull.
		/// </summary>
		public static object NullSafeDecimal(decimal? Value)
		{
			return Value.HasValue ? Value.Value : DBNull.Value;
		}

		/// <summary>
		/// 0 (or NULL) becomes DBNull, every other value stays as it is.
		/// </summary>
		public static object CheckDBNull0(object Value)
		{
			if (Value == null || Value is DBNull)
				return DBNull.Value;
			try
			{
				if (Convert.ToDecimal(Value, inv) == 0m)
					return DBNull.Value;
			}
			catch (FormatException) { }
			catch (InvalidCastException) { }
			return Value;
		}

		/// <summary>
		/// A value read from the database (or its text in invariant or current culture) as decimal;
		/// NULL and "" give 0.
		/// </summary>
		public static decimal ToDecimal(object Value)
		{
			if (Value == null || Value is DBNull)
				return 0m;
			if (Value is string s)
			{
				s = s.Trim();
				if (s.Length == 0)
					return 0m;
				decimal d;
				if (decimal.TryParse(s, NumberStyles.Number | NumberStyles.AllowExponent, inv, out d))
					return d;
				return decimal.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture);
			}
			if (Value is bool b)
				return b ? 1m : 0m;
			return Convert.ToDecimal(Value, inv);
		}

		/// <summary>
		/// A list as SQL tuple "(a,b,c)" for IN; an empty list gives "(NULL)", which matches nothing.
		/// </summary>
		public static string Tuple2String(IEnumerable Values)
		{
			StringBuilder sb = new StringBuilder("(");
			bool first = true;
			if (Values != null)
				foreach (object o in Values)
				{
					if (!first)
						sb.Append(',');
					sb.Append(ValueToDBValue(o));
					first = false;
				}
			if (first)
				sb.Append("NULL");
			return sb.Append(')').ToString();
		}

		/// <summary>
		/// A time of day as HH:mm:ss; text that is no time gives 00:00:00.
		/// </summary>
		public static string SafeTimeString(object Value)
		{
			if (Value is TimeSpan ts)
				return ((int)ts.TotalHours).ToString("00", inv) + ":" + ts.Minutes.ToString("00", inv) + ":" + ts.Seconds.ToString("00", inv);
			if (Value is DateTime dt)
				return dt.ToString("HH:mm:ss", inv);
			string s = Value == null || Value is DBNull ? "" : Value.ToString().Trim();
			TimeSpan t;
			if (s.Length > 0 && TimeSpan.TryParse(s, inv, out t))
				return SafeTimeString(t);
			DateTime d;
			if (s.Length > 0 && DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
				return d.ToString("HH:mm:ss", inv);
			return "00:00:00";
		}

		/// <summary>
		/// Sets the thread's culture for a language code (ISO 639-2/B: ger, eng, fre, ...).
		/// </summary>
		public static void Update_CurrentCulture(string ISO639_2B)
		{
			string name;
			switch ((ISO639_2B ?? "").Trim().ToLowerInvariant())
			{
				case "eng": name = "en-GB"; break;
				case "fre": name = "fr-FR"; break;
				case "ita": name = "it-IT"; break;
				case "spa": name = "es-ES"; break;
				case "dut": name = "nl-NL"; break;
				case "pol": name = "pl-PL"; break;
				case "cze": name = "cs-CZ"; break;
				default: name = "de-DE"; break;
			}
			CultureInfo ci;
			try { ci = new CultureInfo(name); }
			catch (CultureNotFoundException) { ci = CI_de_DE; }
			CurrentCulture = ci;
			Thread.CurrentThread.CurrentCulture = ci;
		}

		public static void Update_CurrentCulture(ISOcode ISO639_2B)
		{
			Update_CurrentCulture(ISO639_2B == null ? null : ISO639_2B.ToString());
		}

		/// <summary>
		/// A version text "10.11.19-MariaDB" as number with Parts groups of two digits (101119).
		/// </summary>
		public static long StripVersion(string Version, int Parts)
		{
			long res = 0;
			string[] nums = (Version ?? "").Split('.', '-', ' ');
			for (int i = 0; i < Parts; i++)
			{
				int n = 0;
				if (i < nums.Length)
					int.TryParse(nums[i], NumberStyles.Integer, inv, out n);
				res = res * 100 + n;
			}
			return res;
		}

		/// <summary>
		/// A value read from the database as text: dates as yyyy-MM-dd (with time when it has one),
		/// numbers invariant, bools 1/0, bytes as UTF-8.
		/// </summary>
		public static string DBValueToString(object Value)
		{
			if (Value == null || Value is DBNull)
				return null;
			if (Value is string s)
				return s;
			if (Value is DateTime dt)
				return dt.TimeOfDay == TimeSpan.Zero ? DB_Connection.DateToDBString(dt) : DB_Connection.DateTimeToDBString(dt);
			if (Value is bool b)
				return b ? "1" : "0";
			if (Value is byte[] bytes)
				return Encoding.UTF8.GetString(bytes);
			if (Value is TimeSpan ts)
				return SafeTimeString(ts);
			if (Value is IFormattable f)
				return f.ToString(null, inv);
			return Value.ToString();
		}
	}
}
