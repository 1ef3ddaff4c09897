/*
 * Defines delivery-kind instances that carry an id, a translated description and a short code
 * exposed through VDAcode. Standard's code is a literal single space, while the JIT and Express
 * codes go through Translate like the descriptions. GetByID falls back to Standard.
 */
using WindowsControlLibrary.Base;

namespace WaWi.Belege.Interfaces {
	public class VDAlieferungskennung : EnumWrapper {
		public static readonly VDAlieferungskennung Standard = new VDAlieferungskennung(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Standard"), " ");
		public static readonly VDAlieferungskennung JIT = new VDAlieferungskennung(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Just in time"), WindowsControlLibrary.Globalization.Sprachtools.Translate("J"));
		public static readonly VDAlieferungskennung Express = new VDAlieferungskennung(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Express"), WindowsControlLibrary.Globalization.Sprachtools.Translate("E"));

		/// <summary>
		/// Set only by the private constructor and read through VDAcode. With no setter, it stays
		/// fixed for each instance.
		/// </summary>
		private string vdaCode;

		private VDAlieferungskennung(int id, string bez, string vdaCode) : base(id, bez) {
			this.vdaCode = vdaCode;
		}

		public static VDAlieferungskennung GetByID(int val) {
			try { return (VDAlieferungskennung)EnumWrapper.GetByID(typeof(VDAlieferungskennung), val); } catch { return Standard; }
		}

		public static VDAlieferungskennung[] GetValues() {
			return (VDAlieferungskennung[])EnumWrapper.GetValues(typeof(VDAlieferungskennung));
		}

		public override string ToString() {
			return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(Bezeichnung);
		}

		public string VDAcode {
			get { return this.vdaCode; }
		}
	}
}
