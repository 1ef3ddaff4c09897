using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
	/// <summary>
	/// Richtung eines Posteintrags (Spalte ePosttyp, Vorgabe 0): Posteingang oder Postausgang.
	/// </summary>
	public class Posttyp : EnumWrapper
	{
		public static readonly Posttyp Posteingang = new Posttyp(0, Sprachtools.Translate("Posteingang"), Sprachtools.Translate("Ein"));
		public static readonly Posttyp Postausgang = new Posttyp(1, Sprachtools.Translate("Postausgang"), Sprachtools.Translate("Aus"));

		private readonly string abkürzung;

		private Posttyp(int id, string bezeichnung, string abkürzung) : base(id, bezeichnung)
		{
			this.abkürzung = abkürzung;
		}

		/// <summary>Die Kurzform für die Spalte der Postliste.</summary>
		public string Abkürzung
		{
			get { return abkürzung; }
		}

		public static Posttyp GetByID(int id)
		{
			return (Posttyp)GetByID(typeof(Posttyp), id);
		}

		public static Array GetValues()
		{
			return GetValues(typeof(Posttyp));
		}
	}
}
