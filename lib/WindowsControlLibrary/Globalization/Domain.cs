using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Fachgebiet einer Übersetzung (Sprachtools.TranslateDom): derselbe kurze Text kann je Gebiet
	/// anders übersetzt werden. Schlüssel häufiger Texte eines Gebiets beginnen mit dessen Präfixzeichen,
	/// dem ersten Buchstaben des Namens (Groß-/Kleinschreibung zählt, so bleiben Fibu/fibu und PPS/personal
	/// getrennt); System (ID 0) hat keins (' ').
	/// </summary>
	public class Domain : EnumWrapper
	{
		Domain(int id, string bez) : base(id, bez) { }

		public char Prefix
		{
			get { return this.ID == 0 ? ' ' : this.Bezeichnung[0]; }
		}

		public static Domain[] GetValues()
		{
			return (Domain[])EnumWrapper.GetValues(typeof(Domain));
		}

		public readonly static Domain System = new Domain(0, "System");
		public readonly static Domain Fibu = new Domain(1, "Fibu");
		public readonly static Domain fibu = new Domain(2, "fibu");
		public readonly static Domain PPS = new Domain(3, "PPS");
		public readonly static Domain personal = new Domain(4, "personal");
		public readonly static Domain Artikel = new Domain(5, "Artikel");
		public readonly static Domain Logistik = new Domain(6, "Logistik");
		public readonly static Domain Belege = new Domain(7, "Belege");
		public readonly static Domain Zeit = new Domain(8, "Zeit");
		public readonly static Domain Kunden = new Domain(9, "Kunden");
		public readonly static Domain WaWi = new Domain(10, "WaWi");
		public readonly static Domain leitstand = new Domain(11, "leitstand");
		public readonly static Domain handheld = new Domain(12, "handheld");
	}
}
