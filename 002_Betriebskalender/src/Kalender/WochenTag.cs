/*
 * Defines the seven weekdays as fixed instances with IDs 1 to 7, Monday first, found through the
 * base class by type or ID.
 */
namespace Betriebskalender.Kalender
{
#region WochenTag
	public class WochenTag : WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// Private, so the static fields below are the only instances.
		/// </summary>
		private WochenTag(int val, string bez)
			: base(val,bez)
		{
		}
		#region Values
		public static WochenTag[] GetValues()
		{
			return (WochenTag[])GetValues(typeof(WochenTag));
		}
		public static readonly WochenTag Montag		= new WochenTag(1,"Montag");
		public static readonly WochenTag Dienstag	= new WochenTag(2,"Dienstag");
		public static readonly WochenTag Mittwoch	= new WochenTag(3,"Mittwoch");
		public static readonly WochenTag Donnerstag	= new WochenTag(4,"Donnerstag");
		public static readonly WochenTag Freitag	= new WochenTag(5,"Freitag");
		public static readonly WochenTag Samstag	= new WochenTag(6,"Samstag");
		/// <summary>
		/// Sunday is 7 here, while System.DayOfWeek uses 0, so DayOfWeek values need mapping before
		/// GetByID.
		/// </summary>
		public static readonly WochenTag Sonntag	= new WochenTag(7,"Sonntag");
		public static WochenTag GetByID(int val)
		{
			return (WochenTag)GetByID(typeof(WochenTag),val);
		}
		#endregion
	}
#endregion
}
