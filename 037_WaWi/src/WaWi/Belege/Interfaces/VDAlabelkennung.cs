/*
 * Lists the label choices as fixed instances with ids 0 to 3, each with a description translated
 * at type initialization. GetByID, GetValues and ToString follow the same pattern as the other
 * wrappers here.
 */
using WindowsControlLibrary.Base;

namespace WaWi.Belege.Interfaces {
	public class VDAlabelkennung : EnumWrapper {
		public static readonly VDAlabelkennung automatisch = new VDAlabelkennung(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("automatisch"));
		public static readonly VDAlabelkennung groß = new VDAlabelkennung(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("groß (210 x 148)"));
		public static readonly VDAlabelkennung klein = new VDAlabelkennung(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("klein (210 x 74)"));
		public static readonly VDAlabelkennung keine = new VDAlabelkennung(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("kein Label"));

		private VDAlabelkennung(int id, string bez) : base(id, bez) { }

		/// <summary>
		/// Falls back to automatisch, id 0, whenever the base lookup throws for any reason.
		/// </summary>
		public static VDAlabelkennung GetByID(int val) {
			try { return (VDAlabelkennung)EnumWrapper.GetByID(typeof(VDAlabelkennung), val); } catch { return automatisch; }
		}

		/// <summary>
		/// The cast works only if the base returns an array whose runtime element type is this
		/// class.
		/// </summary>
		public static VDAlabelkennung[] GetValues() {
			return (VDAlabelkennung[])EnumWrapper.GetValues(typeof(VDAlabelkennung));
		}

		public override string ToString() {
			return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(Bezeichnung);
		}
	}
}
