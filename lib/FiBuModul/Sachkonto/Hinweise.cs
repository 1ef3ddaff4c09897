using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul.Sachkonto
{
	/// <summary>
	/// Ein Hinweis zur Sachkontenrahmen-Aktualisierung (Tabelle skraktualisierung_hinweise): Name, Erklärung
	/// und die Aktualisierung, zu der er gehört (0: keiner). SKRSteuerschlüsselEinfügeDlg legt die Hinweise
	/// auf fehlende Steuerschlüssel an, SKRAktualisierungHinweiseDlg zeigt und löscht sie.
	/// </summary>
	public class Hinweise
	{
		public int id;
		public string name = string.Empty;
		public string erklärung = string.Empty;
		public SKRAktualisierung aktualisierung;

		/// <summary>Ein neuer Hinweis ohne Aktualisierung (Speichern legt ihn an).</summary>
		public Hinweise()
		{
		}

		/// <summary>Liest den gespeicherten Hinweis mit der ID.</summary>
		public Hinweise(int ID)
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT ID, Name, Erklaerung, SkrAktualisierungID FROM skraktualisierung_hinweise WHERE ID=@id", new Parameter("id", ID)))
			{
				if (!dr.Read())
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Hinweis {0} existiert nicht.", ID));
				id = dr.GetInt32("ID");
				name = dr.GetString("Name");
				erklärung = dr.GetString("Erklaerung");
				int aktualisierungID = dr.GetInt32("SkrAktualisierungID");
				if (aktualisierungID > 0)
					aktualisierung = new SKRAktualisierung(User.Current, aktualisierungID);
			}
		}

		/// <summary>Legt den Hinweis an (id 0) oder schreibt Name, Erklärung und Aktualisierung zurück.</summary>
		public void Speichern()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] werte = {
				new Parameter("Name", name ?? string.Empty),
				new Parameter("Erklaerung", erklärung ?? string.Empty),
				new Parameter("SkrAktualisierungID", aktualisierung != null ? aktualisierung.ID : 0) };
			if (id == 0)
				id = db.InsertValues_ID("skraktualisierung_hinweise", werte);
			else
				db.UpdateValues("skraktualisierung_hinweise", "ID=" + id, werte);
		}

		/// <summary>Löscht den Hinweis mit der ID.</summary>
		public void löschen(int ID)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM skraktualisierung_hinweise WHERE ID=@id", new Parameter("id", ID));
		}
	}
}
