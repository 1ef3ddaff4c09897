using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul.Sachkonto
{
	/// <summary>
	/// Eine durchgeführte Aktualisierung des Sachkontenrahmens (Tabelle skraktualisierung): Bezeichnung,
	/// Jahr und Zeitpunkt. Die Hinweise (Hinweise.aktualisierung) nennen sie mit Bezeichnung und Jahr.
	/// </summary>
	public class SKRAktualisierung
	{
		public int ID { get; private set; }
		public string Bezeichnung { get; private set; }
		public int Jahr { get; private set; }
		public DateTime AktualisierungsDatum { get; private set; }

		private SKRAktualisierung()
		{
		}

		public SKRAktualisierung(User User, int ID)
		{
			using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx(
				"SELECT ID, Bezeichnung, Jahr, AktualisierungsDatum FROM skraktualisierung WHERE ID=@id", new Parameter("id", ID)))
			{
				if (!dr.Read())
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Sachkontenrahmen-Aktualisierung {0} existiert nicht.", ID));
				Lesen(dr);
			}
		}

		private void Lesen(IDataReaderEx dr)
		{
			ID = dr.GetInt32("ID");
			Bezeichnung = dr.GetString("Bezeichnung");
			Jahr = dr.GetInt32("Jahr");
			AktualisierungsDatum = dr.IsDBNull("AktualisierungsDatum") ? DateTime.MinValue : dr.GetDateTime("AktualisierungsDatum");
		}

		/// <summary>Hält eine Aktualisierung mit Bezeichnung und Jahr zum jetzigen Zeitpunkt fest.</summary>
		public static SKRAktualisierung Anlegen(User User, string Bezeichnung, int Jahr)
		{
			DB_Connection db = User.Datenbankverbindung;
			int id = db.InsertValues_ID("skraktualisierung",
				new Parameter("Bezeichnung", Bezeichnung ?? string.Empty),
				new Parameter("Jahr", Jahr),
				new Parameter("AktualisierungsDatum", db.GetDateTime()));
			return new SKRAktualisierung(User, id);
		}

		/// <summary>Alle Aktualisierungen, die jüngste zuerst.</summary>
		public static List<SKRAktualisierung> Alle(User User)
		{
			List<SKRAktualisierung> result = new List<SKRAktualisierung>();
			using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx(
				"SELECT ID, Bezeichnung, Jahr, AktualisierungsDatum FROM skraktualisierung ORDER BY AktualisierungsDatum DESC, ID DESC"))
			{
				while (dr.Read())
				{
					SKRAktualisierung a = new SKRAktualisierung();
					a.Lesen(dr);
					result.Add(a);
				}
			}
			return result;
		}
	}
}
