using System;
using System.Collections.Generic;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Die Kategorie (Dimension) einer Einheit; nur Einheiten derselben Kategorie lassen sich
	/// ineinander umrechnen. Die IDs entsprechen der Spalte KategorieID der Tabelle ppseinheit
	/// (Tabelle einheitkategorie).
	/// </summary>
	public sealed class EinheitKategorie
	{
		public static readonly EinheitKategorie Sonstige = new EinheitKategorie(0, "Sonstige");
		public static readonly EinheitKategorie Menge = new EinheitKategorie(1, "Menge");
		public static readonly EinheitKategorie Zeit = new EinheitKategorie(2, "Zeit");
		public static readonly EinheitKategorie Länge = new EinheitKategorie(3, "Länge");
		public static readonly EinheitKategorie Gewicht = new EinheitKategorie(4, "Gewicht");
		public static readonly EinheitKategorie Weg = new EinheitKategorie(5, "Weg");
		public static readonly EinheitKategorie Fläche = new EinheitKategorie(6, "Fläche");
		public static readonly EinheitKategorie Volumen = new EinheitKategorie(7, "Volumen");

		private static readonly EinheitKategorie[] alle = { Sonstige, Menge, Zeit, Länge, Gewicht, Weg, Fläche, Volumen };

		private readonly int id;
		private readonly string bezeichnung;

		private EinheitKategorie(int id, string bezeichnung)
		{
			this.id = id;
			this.bezeichnung = bezeichnung;
		}

		public int ID
		{
			get { return id; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
		}

		/// <summary>
		/// Alle Kategorien, z.B. für eine Auswahlliste.
		/// </summary>
		public static EinheitKategorie[] GetValues()
		{
			return (EinheitKategorie[])alle.Clone();
		}

		/// <summary>
		/// Die Kategorie mit der ID; unbekannte IDs liefern Sonstige.
		/// </summary>
		public static EinheitKategorie GetByID(int id)
		{
			foreach (EinheitKategorie k in alle)
				if (k.id == id)
					return k;
			return Sonstige;
		}

		public static bool SindGleich(EinheitKategorie a, EinheitKategorie b)
		{
			if (a == null || b == null)
				return a == null && b == null;
			return a.id == b.id;
		}

		public override string ToString()
		{
			return bezeichnung;
		}
	}
}
