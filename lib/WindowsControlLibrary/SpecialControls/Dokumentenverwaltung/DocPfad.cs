using System;
using System.Collections.Generic;
using System.IO;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// Die Ablageverzeichnisse der Dokumente je Bereich (Tabelle dokumentenpfade, eine Zeile des
	/// Mandanten). Jeder Pfad endet mit einem Trenner, so dass Unterordner und Dateiname direkt
	/// angehängt werden können; ein nicht eingerichteter Bereich liefert "". Getrennt wird mit dem
	/// Trenner des Systems: ein "\" nähme Mono als Teil des Namens (Directory.CreateDirectory
	/// "Post\4" in einem relativen Ordner, auch mit MONO_IOMAP).
	/// </summary>
	public class DocPfad
	{
		private readonly Dictionary<string, string> pfade = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public DocPfad(User user)
		{
			User u = user ?? User.Current;
			if (u == null || u.Datenbankverbindung == null)
				return;
			using (IDataReaderEx dr = u.Datenbankverbindung.getResultReaderEx("SELECT * FROM dokumentenpfade ORDER BY ID"))
			{
				if (!dr.Read())
					return;
				for (int i = 0; i < dr.FieldCount; i++)
				{
					string name = dr.GetName(i);
					if (!pfade.ContainsKey(name))
						pfade[name] = dr.IsDBNull(i) ? "" : Convert.ToString(dr.GetValue(i));
				}
			}
		}

		private string Pfad(string spalte)
		{
			string wert;
			if (!pfade.TryGetValue(spalte, out wert) || string.IsNullOrEmpty(wert) || wert.Trim().Length == 0)
				return "";
			wert = wert.Trim().Replace('\\', Path.DirectorySeparatorChar);
			if (!wert.EndsWith("\\", StringComparison.Ordinal) && !wert.EndsWith("/", StringComparison.Ordinal))
				wert += Path.DirectorySeparatorChar;
			return wert;
		}

		public string Allgemein { get { return Pfad("Allgemein"); } }
		public string Kunde { get { return Pfad("Kunden"); } }
		public string Lieferanten { get { return Pfad("Lieferanten"); } }
		public string Mandanten { get { return Pfad("Mandanten"); } }
		public string Personal { get { return Pfad("Personal"); } }
		public string Leihpersonal { get { return Pfad("Leiharbeiter"); } }
		public string Artikel { get { return Pfad("Artikel"); } }
		public string Projekte { get { return Pfad("Projekte"); } }
		public string Planung { get { return Pfad("Planung"); } }
		public string Postbuch { get { return Pfad("Postbuch"); } }
		public string Technologie { get { return Pfad("Technologie"); } }
		public string Briefe { get { return Pfad("Briefe"); } }
		public string Aktionen { get { return Pfad("Aktionen"); } }
		public string PPS_Ressourcen { get { return Pfad("PPS_Ressourcen"); } }
		public string Import { get { return Pfad("Import"); } }
		public string PPS_AG { get { return Pfad("PPS_AG"); } }
		public string Anlagengut { get { return Pfad("Anlagengut"); } }
		public string Vertraege_Einkauf { get { return Pfad("Vertraege_Einkauf"); } }
		public string Vertraege_Verkauf { get { return Pfad("Vertraege_Verkauf"); } }
		public string PPS_Fertigung { get { return Pfad("PPS_Fertigung"); } }
		public string Pruefauftraege { get { return Pfad("Pruefauftraege"); } }
		public string Pruefplaene { get { return Pfad("Pruefplaene"); } }
		public string Rechnungswesen { get { return Pfad("Rechnungswesen"); } }
	}
}
