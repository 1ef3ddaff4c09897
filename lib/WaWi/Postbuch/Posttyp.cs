using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
	/// <summary>
	/// Richtung eines Posteintrags (Spalte ePosttyp): Eingang oder Ausgang.
	/// </summary>
	public class Posttyp : EnumWrapper
	{
		public static readonly Posttyp Posteingang = new Posttyp(0, Sprachtools.Translate("Posteingang"), Sprachtools.Translate("E"));
		public static readonly Posttyp Postausgang = new Posttyp(1, Sprachtools.Translate("Postausgang"), Sprachtools.Translate("A"));

		private Posttyp(int id, string bezeichnung, string abkürzung) : base(id, bezeichnung)
		{
			Abkürzung = abkürzung;
		}

		/// <summary>
		/// Kurzzeichen für die Spalte der Postliste.
		/// </summary>
		public string Abkürzung { get; private set; }

		public static Posttyp GetByID(int id)
		{
			return (Posttyp)GetByID(typeof(Posttyp), id);
		}

		public static Posttyp[] GetValues()
		{
			return (Posttyp[])GetValues(typeof(Posttyp));
		}
	}
}
