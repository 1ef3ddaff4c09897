/*
 * Defines three fixed status values, 0 to 2, as single instances of an enum-like wrapper whose
 * names are translated once, when the type is first initialized. Listing all values or finding one
 * by number is passed to the base class along with this type.
 */
using System;

namespace Betriebskalender.Schichtmodell {
	public class Status : WindowsControlLibrary.Base.EnumWrapper {

		#region Enum Instance Declaration
		private Status(int val, string bez) : base(val, bez) { }

		public static readonly Status Planung = new Status(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("in Planung"));
		public static readonly Status Gesperrt = new Status(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Gesperrt"));
		public static readonly Status Aktiv = new Status(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Aktiv"));
		#endregion

		#region Methods
		public static new Status[] GetValues() {
			return (Status[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(Status));
		}

		public static Status GetByID(int val) {
			return (Status)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(Status), val);
		}
		#endregion
	}
}
