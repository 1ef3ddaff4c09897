using System;
using DatabaseLibrary;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	/// <summary>
	/// Übergibt einen Beleg an den Transportdienst: eine Sendung (Tabelle sendung) mit einem Paket des
	/// Belegs (Tabelle pakete), beide als versendet und heute übergeben vermerkt.
	/// </summary>
	public static class Senden
	{
		/// <summary>
		/// Ob der Beleg versendet werden kann: er ist gespeichert und hat noch kein versendetes Paket.
		/// </summary>
		/// <param name="Meldung">true: warum nicht, wird dem Anwender gemeldet.</param>
		public static bool BelegPaketTest(IBeleg beleg, DB_Connection dbConn, bool Meldung)
		{
			if (beleg == null || beleg.ID <= 0)
				return false;
			object anzahl = dbConn.getScalar("SELECT COUNT(*) FROM pakete WHERE BelegID=@beleg AND bVersendet=1", new Parameter("beleg", beleg.ID));
			if (anzahl == null || Convert.ToInt32(anzahl) == 0)
				return true;
			if (Meldung)
				ZephirEvents.Notification(Sprachtools.Translate("Der Beleg wurde bereits versendet."));
			return false;
		}

		/// <summary>
		/// Ob der Beleg schon mit einem Paket versendet ist.
		/// </summary>
		public static bool BelegGesendet(int BelegID)
		{
			object anzahl = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM pakete WHERE BelegID=@beleg AND bVersendet=1", new Parameter("beleg", BelegID));
			return anzahl != null && Convert.ToInt32(anzahl) > 0;
		}

		/// <summary>
		/// Legt für den Beleg eine übergebene Sendung mit einem Paket an, wenn er noch nicht versendet ist.
		/// </summary>
		public static void Versenden(IBeleg beleg)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			if (!BelegPaketTest(beleg, dbConn, true))
				return;
			DateTime jetzt = DateTime.Now;
			int sendungID = dbConn.InsertValues_ID("sendung",
				new Parameter("dateErstelltAm", jetzt),
				new Parameter("dateUebergebenAm", jetzt),
				new Parameter("BearbeiterID", User.Current.ID),
				new Parameter("bVersendet", true));
			dbConn.InsertValues_ID("pakete",
				new Parameter("SendungID", sendungID),
				new Parameter("BelegID", beleg.ID),
				new Parameter("BearbeiterID", User.Current.ID),
				new Parameter("Nummer", 1),
				new Parameter("bVersendet", true));
		}
	}
}
