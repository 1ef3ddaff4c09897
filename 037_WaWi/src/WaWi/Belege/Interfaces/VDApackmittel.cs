/*
 * Defines packaging-means instances with ids 0 to 3 and descriptions translated at type
 * initialization. They follow the same lookup, listing and display pattern as the sibling
 * wrappers.
 */
using WindowsControlLibrary.Base;

namespace WaWi.Belege.Interfaces {
	public class VDApackmittel : EnumWrapper {
		public static readonly VDApackmittel Ladungsträger = new VDApackmittel(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ladungsträger"));
		public static readonly VDApackmittel Packmittelträger = new VDApackmittel(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Packmittelträger"));
		public static readonly VDApackmittel vereinfachteLadeeinheit = new VDApackmittel(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("vereinfachte Ladeeinheit"));
		public static readonly VDApackmittel Packhilfsmittel = new VDApackmittel(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("Packhilfsmittel"));

		private VDApackmittel(int id, string bez) : base(id, bez) { }

		public static VDApackmittel GetByID(int val) {
			// Unlike the other wrappers, this fallback is vereinfachteLadeeinheit with id 2, not
			// Ladungsträger with id 0.
			try { return (VDApackmittel)EnumWrapper.GetByID(typeof(VDApackmittel), val); } catch { return vereinfachteLadeeinheit; }
		}

		public static VDApackmittel[] GetValues() {
			return (VDApackmittel[])EnumWrapper.GetValues(typeof(VDApackmittel));
		}

		public override string ToString() {
			// Translates again at display time through TranslateVar, on top of the translation
			// done at initialization.
			return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(Bezeichnung);
		}
	}
}
