/*
 * Defines three storage-holder keys, each with an id, a translated description and a short code
 * read through VDAcode. DurchLieferant's code is a literal space, while the codes for DurchEDL and
 * DurchSpedition go through Translate. A failed id lookup in GetByID yields DurchLieferant, id 0.
 */
using WindowsControlLibrary.Base;

namespace WaWi.Belege.Interfaces {
	public class VDAlagerhalterSchlüssel : EnumWrapper {
		public static readonly VDAlagerhalterSchlüssel DurchLieferant = new VDAlagerhalterSchlüssel(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferant"), " ");
		public static readonly VDAlagerhalterSchlüssel DurchEDL = new VDAlagerhalterSchlüssel(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("EDL"), WindowsControlLibrary.Globalization.Sprachtools.Translate("1"));
		public static readonly VDAlagerhalterSchlüssel DurchSpedition = new VDAlagerhalterSchlüssel(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Spedition"), WindowsControlLibrary.Globalization.Sprachtools.Translate("S"));

		private string vdaCode;

		private VDAlagerhalterSchlüssel(int id, string bez, string vdaCode) : base(id, bez) {
			this.vdaCode = vdaCode;
		}

		public static VDAlagerhalterSchlüssel GetByID(int val) {
			try { return (VDAlagerhalterSchlüssel)EnumWrapper.GetByID(typeof(VDAlagerhalterSchlüssel), val); } catch { return DurchLieferant; }
		}

		/// <summary>
		/// The array cast works only if the base returns an array typed as this class. Otherwise it
		/// throws InvalidCastException, which is not caught here as it is in GetByID.
		/// </summary>
		public static VDAlagerhalterSchlüssel[] GetValues() {
			return (VDAlagerhalterSchlüssel[])EnumWrapper.GetValues(typeof(VDAlagerhalterSchlüssel));
		}

		public override string ToString() {
			return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(Bezeichnung);
		}

		public string VDAcode {
			get { return this.vdaCode; }
		}
	}
}
