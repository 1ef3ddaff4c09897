/*
 * Provides packaging-kind instances with ids 0 to 4 and translated descriptions. GetByID restores
 * them from stored ids and GetValues enumerates them. ToString passes the base's Bezeichnung
 * through TranslateVar rather than returning it directly.
 */
using WindowsControlLibrary.Base;

namespace WaWi.Belege.Interfaces {
	public class VDApackkennung : EnumWrapper {
		public static readonly VDApackkennung kein = new VDApackkennung(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("keine Angabe"));
		public static readonly VDApackkennung E = new VDApackkennung(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Einweg-Verpackung"));
		public static readonly VDApackkennung MK = new VDApackkennung(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Mehrweg (Eigentum K)"));
		public static readonly VDApackkennung ML = new VDApackkennung(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("Mehrweg (Eigentum L)"));
		public static readonly VDApackkennung MD = new VDApackkennung(4, WindowsControlLibrary.Globalization.Sprachtools.Translate("Mehrweg (Eigentum D)"));

		/// <summary>
		/// Only this class can create instances, which keeps the set limited to the five fields
		/// above.
		/// </summary>
		private VDApackkennung(int id, string bez) : base(id, bez) { }

		/// <summary>
		/// Returns kein, id 0, whenever the base lookup throws, so exceptions never reach the
		/// caller.
		/// </summary>
		public static VDApackkennung GetByID(int val) {
			try { return (VDApackkennung)EnumWrapper.GetByID(typeof(VDApackkennung), val); } catch { return kein; }
		}

		public static VDApackkennung[] GetValues() {
			return (VDApackkennung[])EnumWrapper.GetValues(typeof(VDApackkennung));
		}

		public override string ToString() {
			return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(Bezeichnung);
		}
	}
}
