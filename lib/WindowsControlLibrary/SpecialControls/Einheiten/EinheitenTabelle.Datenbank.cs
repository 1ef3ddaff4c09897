using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Datenbankteil der Einheitentabelle: liest und schreibt ppseinheit über die Verbindung des
	/// angemeldeten Benutzers.
	/// </summary>
	public partial class EinheitenTabelle
	{
		static partial void LadenAusDatenbank(List<Einheit> liste)
		{
			User user = User.Current;
			if (user == null || user.Datenbankverbindung == null)
				return;
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT EinheitID, KategorieID, fpFaktor, bDefault, bSystem, aBez, aBezeichnungMZ, aEinheitenzeichen, bGesperrt FROM ppseinheit ORDER BY EinheitID"))
			{
				while (dr.Read())
				{
					liste.Add(new Einheit(
						dr.GetInt32("EinheitID"),
						dr.GetNullsafeString("aBez"),
						dr.GetNullsafeString("aBezeichnungMZ"),
						dr.GetNullsafeString("aEinheitenzeichen"),
						dr.IsDBNull("fpFaktor") ? 1m : dr.GetDecimal("fpFaktor"),
						EinheitKategorie.GetByID(dr.GetNullsafeInt("KategorieID")),
						dr.GetNullsafeBoolean("bDefault"),
						dr.GetNullsafeBoolean("bSystem"),
						dr.GetNullsafeBoolean("bGesperrt")));
				}
			}
		}

		static partial void SpeichernInDatenbank(Einheit einheit, ref int id)
		{
			User user = User.Current;
			if (user == null || user.Datenbankverbindung == null)
				return;
			DB_Connection db = user.Datenbankverbindung;
			Parameter[] werte = new Parameter[]
			{
				new Parameter("@KategorieID", einheit.Kategorie.ID),
				new Parameter("@fpFaktor", einheit.Faktor),
				new Parameter("@bDefault", einheit.IsDefault),
				new Parameter("@aBez", einheit.Bezeichnung),
				new Parameter("@aBezeichnungMZ", einheit.BezeichnungMZ),
				new Parameter("@aEinheitenzeichen", einheit.Einheitenzeichen),
				new Parameter("@bGesperrt", einheit.Gesperrt),
				new Parameter("@EinheitID", id),
			};
			if (id == 0)
			{
				db.nonquery("INSERT INTO ppseinheit (KategorieID, fpFaktor, bDefault, bSystem, aBez, aBezeichnungMZ, aEinheitenzeichen, bGesperrt) " +
					"VALUES (@KategorieID, @fpFaktor, @bDefault, 0, @aBez, @aBezeichnungMZ, @aEinheitenzeichen, @bGesperrt)", werte);
				using (IDataReaderEx dr = db.getResultReaderEx("SELECT MAX(EinheitID) AS EinheitID FROM ppseinheit WHERE aBez=@aBez", werte))
				{
					if (dr.Read())
						id = dr.GetInt32("EinheitID");
				}
			}
			else
			{
				db.nonquery("UPDATE ppseinheit SET KategorieID=@KategorieID, fpFaktor=@fpFaktor, bDefault=@bDefault, aBez=@aBez, " +
					"aBezeichnungMZ=@aBezeichnungMZ, aEinheitenzeichen=@aEinheitenzeichen, bGesperrt=@bGesperrt WHERE EinheitID=@EinheitID", werte);
			}
		}
	}
}
