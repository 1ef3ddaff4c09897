using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WährungsModul;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Logistik.Tools
{
	/// <summary>
	/// Abfragen rund um Fahrtenbuch und Fuhrpark: Kilometerstand, Überschneidung von Fahrten, fällige Erinnerungen,
	/// Fahrer und die Währung, in der Kosten angezeigt werden.
	/// </summary>
	public static class FBToolkit
	{
		/// <summary>Der Umsatzsteuersatz, mit dem neue Fahrzeuge und Ereignisse beginnen (Regelsteuersatz).</summary>
		public static decimal StdUST => 19m;

		private static DB_Connection Db => User.Current.Datenbankverbindung;

		/// <summary>Das Kürzel der Mandantenwährung ("" ohne Währung).</summary>
		public static string GetWährung()
		{
			Währung w = Währung.GetByIDnullSafe(0);
			return w == null ? "" : w.Kurzbez;
		}

		/// <summary>Die Zahl der Fahrten des Fahrzeugs im Fahrtenbuch.</summary>
		public static int AnzahlDerFahrten(int FahrzeugID)
		{
			return Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM fahrtenbuch WHERE FahrzeugID=@id", new Parameter("id", FahrzeugID)));
		}

		/// <summary>
		/// Der Kilometerstand am Ende der letzten nicht stornierten Fahrt; ohne Fahrt der Anfangs-Kilometerstand des Fahrzeugs.
		/// </summary>
		public static decimal GetAktuellenKmStand(int FahrzeugID)
		{
			object km = Db.getScalar("SELECT MAX(fpKmStandEnde) FROM fahrtenbuch WHERE bStorniert=0 AND FahrzeugID=@id",
				new Parameter("id", FahrzeugID));
			if (km == null || km is DBNull)
				km = Db.getScalar("SELECT fpAnfangsKm FROM fahrzeug WHERE FahrzeugID=@id", new Parameter("id", FahrzeugID));
			return km == null || km is DBNull ? 0m : Convert.ToDecimal(km);
		}

		/// <summary>
		/// true, wenn eine andere nicht stornierte Fahrt des Fahrzeugs sich mit der Zeit von Abfahrt bis Ankunft
		/// überschneidet (die Fahrt mit genau denselben Zeiten ist die Fahrt selbst und zählt nicht).
		/// </summary>
		public static bool CheckFahrtzeit(int FahrzeugID, DateTime Abfahrt, DateTime Ankunft)
		{
			object n = Db.getScalar("SELECT COUNT(*) FROM fahrtenbuch WHERE bStorniert=0 AND FahrzeugID=@id" +
				" AND datetimeAbfahrt<@ankunft AND datetimeAnkunft>@abfahrt AND NOT (datetimeAbfahrt=@abfahrt AND datetimeAnkunft=@ankunft)",
				new Parameter("id", FahrzeugID), new Parameter("abfahrt", Abfahrt), new Parameter("ankunft", Ankunft));
			return Convert.ToInt32(n) > 0;
		}

		/// <summary>
		/// Die IDs der angezeigten Erinnerungen des Fahrzeugs, die fällig sind: Art 0 nach Datum, 1 nach Kilometerstand,
		/// 2 wenn beides erreicht ist, 3 wenn eines von beiden erreicht ist.
		/// </summary>
		public static List<int> CheckErinnerung(int FahrzeugID)
		{
			List<int> fällig = new List<int>();
			DateTime jetzt = Db.GetDateTime();
			decimal km = GetAktuellenKmStand(FahrzeugID);
			using (IDataReaderEx rd = Db.getResultReaderEx("SELECT * FROM fahrzeugerinnerung WHERE eAnzeigen=1 AND FahrzeugID=@id",
				new Parameter("id", FahrzeugID)))
			{
				while (rd.Read())
				{
					DateTime datum = rd.GetNullsafeDateTime("dateErinnerungsdatum");
					bool datumErreicht = datum != DateTime.MinValue && datum <= jetzt;
					bool kmErreicht = km >= rd.GetNullsafeDecimal("fpKmStand");
					int art = rd.GetInt16("eArt");
					if ((art == 0 && datumErreicht) || (art == 1 && kmErreicht) || (art == 2 && datumErreicht && kmErreicht)
						|| (art == 3 && (datumErreicht || kmErreicht)))
						fällig.Add(rd.GetInt32("FahrzeugErinnerungID"));
				}
			}
			return fällig;
		}

		/// <summary>
		/// Erledigte Erinnerungen werden gelöscht, die nicht mehr anzuzeigenden bleiben mit eAnzeigen=0 stehen.
		/// </summary>
		public static void ErinnerungenUpdaten(List<int> Erledigt, List<int> DontShow)
		{
			if (DontShow != null)
				foreach (int id in DontShow)
					Db.nonquery("UPDATE fahrzeugerinnerung SET eAnzeigen=0 WHERE FahrzeugErinnerungID=@id", new Parameter("id", id));
			if (Erledigt != null)
				foreach (int id in Erledigt)
					Db.nonquery("DELETE FROM fahrzeugerinnerung WHERE FahrzeugErinnerungID=@id", new Parameter("id", id));
		}

		/// <summary>Die Fahrer, die im Fahrtenbuch eingetragen sind (Personal oder Fremdpersonal), nach Namen.</summary>
		public static List<Fahrerdaten> GetFahrernamen()
		{
			List<Fahrerdaten> fahrer = new List<Fahrerdaten>();
			using (IDataReaderEx rd = Db.getResultReaderEx("SELECT DISTINCT PersID, LeihArbID, aFahrerName, aFahrerVorname FROM fahrtenbuch" +
				" ORDER BY aFahrerName, aFahrerVorname"))
			{
				while (rd.Read())
				{
					Fahrerdaten d = new Fahrerdaten();
					int persID = rd.GetNullsafeInt("PersID", 0);
					d.IsPersonal = persID > 0;
					d.ID = persID > 0 ? persID : rd.GetNullsafeInt("LeihArbID", 0);
					d.Name = rd.GetNullsafeString("aFahrerName") + ", " + rd.GetNullsafeString("aFahrerVorname");
					fahrer.Add(d);
				}
			}
			return fahrer;
		}
	}
}
