/*
 * Maps integer ids 0 to 4 to date-key instances. Each description is translated once at type
 * initialization and again by ToString through TranslateVar. GetByID restores an instance from a
 * stored id, and GetValues lists them all.
 */
using WindowsControlLibrary.Base;

namespace WaWi.Belege.Interfaces {
	public class VDAdatumSchlüssel : EnumWrapper {
		public static readonly VDAdatumSchlüssel Normal = new VDAdatumSchlüssel(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Normal"));
		public static readonly VDAdatumSchlüssel Zeitraum = new VDAdatumSchlüssel(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Zeitraum"));
		public static readonly VDAdatumSchlüssel Rückstand = new VDAdatumSchlüssel(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Rückstand"));
		public static readonly VDAdatumSchlüssel Sofort = new VDAdatumSchlüssel(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("sofort"));
		public static readonly VDAdatumSchlüssel Vorschau = new VDAdatumSchlüssel(4, WindowsControlLibrary.Globalization.Sprachtools.Translate("Vorschau"));

		/// <summary>
		/// Private, so the five static fields are the only instances that exist.
		/// </summary>
		private VDAdatumSchlüssel(int id, string bez) : base(id, bez) { }

		/// <summary>
		/// Any exception from the base lookup is swallowed and Normal is returned, so this method
		/// never throws.
		/// </summary>
		public static VDAdatumSchlüssel GetByID(int val) {
			try { return (VDAdatumSchlüssel)EnumWrapper.GetByID(typeof(VDAdatumSchlüssel), val); } catch { return Normal; }
		}

		public static VDAdatumSchlüssel[] GetValues() {
			return (VDAdatumSchlüssel[])EnumWrapper.GetValues(typeof(VDAdatumSchlüssel));
		}

		public override string ToString() {
			return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(Bezeichnung);
		}
	}
}
