using System;
using System.ComponentModel;
using System.Globalization;

namespace DatabaseLibrary
{
	/// <summary>
	/// A calendar date as the program keeps it in DATE columns; one made from a DateTime keeps its time
	/// of day in Date (read by the callers of times), but compares as a date. A null reference stands
	/// for "no date" (NULL) and holds no order; DateTime.MinValue (the server's 0001-01-01) counts as empty too.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ZephirDateConverter))]
	public class ZephirDate : IComparable, IComparable<ZephirDate>, IEquatable<ZephirDate>
	{
		public static readonly DateTime MaxDate = new DateTime(9999, 12, 31);

		protected DateTime date;

		public ZephirDate()
		{
			this.date = DateTime.MinValue;
		}

		public ZephirDate(DateTime Date)
		{
			this.date = Date;
		}

		public ZephirDate(int Year, int Month, int Day)
		{
			this.date = new DateTime(Year, Month, Day);
		}

		public ZephirDate(ZephirDate Other)
		{
			this.date = Other == null ? DateTime.MinValue : Other.date;
		}

		/// <summary>
		/// Text in the current culture's or the server's (yyyy-MM-dd) form; "" gives the empty date.
		/// </summary>
		public ZephirDate(string Date)
		{
			if (string.IsNullOrEmpty(Date))
				this.date = DateTime.MinValue;
			else
				this.date = DB_Connection.DBStringToDateTime(Date).Date;
		}

		public DateTime Date
		{
			get { return this.date; }
			set { this.date = value; }
		}

		public int Year => this.date.Year;
		public int Month => this.date.Month;
		public int Day => this.date.Day;
		public DayOfWeek DayOfWeek => this.date.DayOfWeek;
		public int DayOfYear => this.date.DayOfYear;

		/// <summary>
		/// True for the empty date (0001-01-01).
		/// </summary>
		public bool IsNull => this.date == DateTime.MinValue;
		public bool IsEmpty => this.IsNull;

		public ZephirDate AddDays(double Days) => new ZephirDate(this.date.AddDays(Days));
		public ZephirDate AddMonths(int Months) => new ZephirDate(this.date.AddMonths(Months));
		public ZephirDate AddYears(int Years) => new ZephirDate(this.date.AddYears(Years));

		public string ToShortDateString() => this.IsNull ? "" : this.date.ToShortDateString();
		public string ToLongDateString() => this.IsNull ? "" : this.date.ToLongDateString();
		public string ToLongTimeString() => this.IsNull ? "" : this.date.ToLongTimeString();
		public override string ToString() => this.ToShortDateString();
		public string ToString(string Format) => this.IsNull ? "" : this.date.ToString(Format);
		public string ToString(string Format, IFormatProvider Provider) => this.IsNull ? "" : this.date.ToString(Format, Provider);

		/// <summary>
		/// The server's form yyyy-MM-dd.
		/// </summary>
		public string ToDBString() => DB_Connection.DateToDBString(this.date);

		public int CompareTo(ZephirDate Other) => Other == null ? 1 : this.date.Date.CompareTo(Other.date.Date);
		public int CompareTo(object Obj)
		{
			if (Obj == null) return 1;
			if (Obj is ZephirDate z) return this.CompareTo(z);
			if (Obj is FenvitoDate f) return this.date.Date.CompareTo(f.Date.Date);
			if (Obj is DateTime d) return this.date.Date.CompareTo(d.Date);
			throw new ArgumentException();
		}

		public bool Equals(ZephirDate Other) => !ReferenceEquals(Other, null) && this.date.Date == Other.date.Date;
		public override bool Equals(object Obj)
		{
			if (Obj is ZephirDate z) return this.Equals(z);
			if (Obj is FenvitoDate f) return this.date.Date == f.Date.Date;
			if (Obj is DateTime d) return this.date.Date == d.Date;
			return false;
		}
		public override int GetHashCode() => this.date.Date.GetHashCode();

		public static bool operator ==(ZephirDate A, ZephirDate B) => ReferenceEquals(A, null) ? ReferenceEquals(B, null) : A.Equals(B);
		public static bool operator !=(ZephirDate A, ZephirDate B) => !(A == B);
		public static bool operator <(ZephirDate A, ZephirDate B) => Cmp(A, B) < 0;
		public static bool operator >(ZephirDate A, ZephirDate B) => Cmp(A, B) > 0;
		public static bool operator <=(ZephirDate A, ZephirDate B) => Cmp(A, B) <= 0;
		public static bool operator >=(ZephirDate A, ZephirDate B) => Cmp(A, B) >= 0;
		public static TimeSpan operator -(ZephirDate A, ZephirDate B) => A.date.Date - B.date.Date;

		/// <summary>
		/// The order of the two dates; null (no order) when one is missing, so that every comparison with it is false.
		/// </summary>
		private static int? Cmp(ZephirDate A, ZephirDate B)
		{
			if (ReferenceEquals(A, null) || ReferenceEquals(B, null))
				return null;
			return A.date.Date.CompareTo(B.date.Date);
		}

		/// <summary>
		/// A DateTime stands wherever a ZephirDate is asked for; the way back is .Date.
		/// </summary>
		public static implicit operator ZephirDate(DateTime D) => new ZephirDate(D);

		public static ZephirDate Today => new ZephirDate(DateTime.Today);
		public static ZephirDate MinValue => new ZephirDate(DateTime.MinValue);
		public static ZephirDate MaxValue => new ZephirDate(MaxDate);

		/// <summary>
		/// Short date text of a date that may be null or empty ("" then).
		/// </summary>
		public static string ToShortDateString(ZephirDate Date) => ReferenceEquals(Date, null) ? "" : Date.ToShortDateString();

		public static string ToShortDateString(FenvitoDate Date) => ReferenceEquals(Date, null) ? "" : Date.ToShortDateString();

		/// <summary>
		/// The earlier of two dates; a null one counts as missing, so the other is returned.
		/// </summary>
		public static ZephirDate Min(ZephirDate A, ZephirDate B)
		{
			if (ReferenceEquals(A, null)) return B;
			if (ReferenceEquals(B, null)) return A;
			return A.date <= B.date ? A : B;
		}

		public static ZephirDate Max(ZephirDate A, ZephirDate B)
		{
			if (ReferenceEquals(A, null)) return B;
			if (ReferenceEquals(B, null)) return A;
			return A.date >= B.date ? A : B;
		}

		public static DateTime Min(DateTime A, DateTime B) => A <= B ? A : B;
		public static DateTime Max(DateTime A, DateTime B) => A >= B ? A : B;

		/// <summary>
		/// The date as the number yyyyMMdd; null or the empty date give 0.
		/// </summary>
		public static int ZephirDateToInt(ZephirDate Date)
		{
			if (ReferenceEquals(Date, null) || Date.IsNull)
				return 0;
			return Date.Year * 10000 + Date.Month * 100 + Date.Day;
		}

		public static int ZephirDateToInt(DateTime Date) => ZephirDateToInt(new ZephirDate(Date));

		/// <summary>
		/// The reverse of ZephirDateToInt; 0 gives null.
		/// </summary>
		public static ZephirDate IntToZephirDate(int Value)
		{
			if (Value <= 0)
				return null;
			return new ZephirDate(Value / 10000, Value / 100 % 100, Value % 100);
		}

		/// <summary>
		/// A yyyyMMdd number split into the parameters of a date: { year, month, day } (0 gives
		/// { 0, 0, 0 }).
		/// </summary>
		public static int[] IntToZephirDateParameter(int Value)
		{
			return new int[] { Value / 10000, Value / 100 % 100, Value % 100 };
		}

		/// <summary>
		/// The name of the weekday in the current culture.
		/// </summary>
		public static string WochenTagName(DateTime Date) => CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(Date.DayOfWeek);

		public static string WochenTagName(ZephirDate Date) => ReferenceEquals(Date, null) ? "" : WochenTagName(Date.Date);

		/// <summary>
		/// The first day (0:00) of the calendar week after the one Date lies in, by the given calendar,
		/// week rule and first day of the week.
		/// </summary>
		public static DateTime GetBeginnNächsteKalenderwoche(DateTime Date, Calendar Calendar, CalendarWeekRule Rule, DayOfWeek FirstDay)
		{
			DateTime d = Date.Date.AddDays(1);
			int week = Calendar.GetWeekOfYear(Date, Rule, FirstDay);
			while (d.DayOfWeek != FirstDay || Calendar.GetWeekOfYear(d, Rule, FirstDay) == week && d.Year == Date.Year)
				d = d.AddDays(1);
			return d;
		}

		public static bool IsMaxDate(DateTime Date) => Date.Date >= MaxDate;
		public static bool IsMaxDate(ZephirDate Date) => !ReferenceEquals(Date, null) && IsMaxDate(Date.Date);
	}

	/// <summary>
	/// The newer name of ZephirDate; the two convert into each other freely.
	/// </summary>
	[Serializable]
	public class FenvitoDate : ZephirDate
	{
		public FenvitoDate() : base() { }
		public FenvitoDate(DateTime Date) : base(Date) { }
		public FenvitoDate(int Year, int Month, int Day) : base(Year, Month, Day) { }
		public FenvitoDate(ZephirDate Other) : base(Other) { }
		public FenvitoDate(string Date) : base(Date) { }

		public new FenvitoDate AddDays(double Days) => new FenvitoDate(this.date.AddDays(Days));
		public new FenvitoDate AddMonths(int Months) => new FenvitoDate(this.date.AddMonths(Months));
		public new FenvitoDate AddYears(int Years) => new FenvitoDate(this.date.AddYears(Years));

		public static new FenvitoDate Today => new FenvitoDate(DateTime.Today);
		public static new FenvitoDate MinValue => new FenvitoDate(DateTime.MinValue);
		public static new FenvitoDate MaxValue => new FenvitoDate(MaxDate);

		public static implicit operator FenvitoDate(DateTime D) => new FenvitoDate(D);

		public static FenvitoDate From(ZephirDate Z) => ReferenceEquals(Z, null) ? null : Z as FenvitoDate ?? new FenvitoDate(Z);
	}
}
