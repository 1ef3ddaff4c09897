using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	/// <summary>
	/// Ein Paket des Versands (Tabelle pakete): zu einem Beleg, mit Nummer, Paketnummer des Transportdienstes,
	/// Empfänger, Gewicht und Bemerkung, Packer, Transportart und Lieferanschrift; ein neues Paket nimmt Packer und
	/// Transportart aus der Logistik-Einrichtung, die Anschrift aus der Lieferanschrift des Belegs. Versendet ist es, sobald
	/// es einer übergebenen Sendung (Tabelle sendung, mit dem Transportdienst der Transportart) angehört.
	/// </summary>
	public class Paket
	{
		private int id;

		public int ID { get { return id; } }
		public int BelegID;
		public int Nummer;
		public int SendungID;
		public string Paketnummer = "";
		public string Empfänger = "";
		public string Gewicht = "";
		public string Bemerkung = "";
		public bool Versendet;
		public int PackerID;
		public int TransportArtID;
		public int AnschriftID;

		/// <summary>Ein neues Paket zum Beleg BelegID mit der nächsten Nummer des Belegs.</summary>
		public Paket(int BelegID)
		{
			this.BelegID = BelegID;
			DB_Connection db = User.Current.Datenbankverbindung;
			Nummer = Convert.ToInt32(db.getScalar("SELECT IFNULL(MAX(Nummer),0)+1 FROM pakete WHERE BelegID=@beleg", new Parameter("beleg", BelegID)));
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT PackerID, TransportArtID FROM logistikeinrichtung"))
				if (dr.Read())
				{
					PackerID = dr.GetNullsafeInt("PackerID");
					TransportArtID = dr.GetNullsafeInt("TransportArtID");
				}
			// Lieferanschrift des Belegs: die feste, sonst die Standard-Lieferanschrift, sonst die Anschrift des Belegs
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT FixeLieferanschriftID, StandardlieferanschriftID, AnschriftID FROM einkaufbeleg WHERE BelegID=@beleg", new Parameter("beleg", BelegID)))
				if (dr.Read())
					foreach (string spalte in new[] { "FixeLieferanschriftID", "StandardlieferanschriftID", "AnschriftID" })
						if (AnschriftID <= 0)
							AnschriftID = dr.GetNullsafeInt(spalte);
		}

		private Paket()
		{
		}

		/// <summary>Liest die Pakete; nurOffene: nur die noch nicht versendeten.</summary>
		public static List<Paket> Laden(bool nurOffene)
		{
			List<Paket> liste = new List<Paket>();
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM pakete" + (nurOffene ? " WHERE bVersendet=0" : "") + " ORDER BY PaketID DESC"))
			{
				while (dr.Read())
				{
					Paket p = new Paket();
					p.id = dr.GetInt32("PaketID");
					p.BelegID = dr.GetNullsafeInt("BelegID");
					p.Nummer = dr.GetNullsafeInt("Nummer");
					p.SendungID = dr.GetNullsafeInt("SendungID");
					p.Paketnummer = dr.GetNullsafeString("aPaketNummer");
					p.Empfänger = dr.GetNullsafeString("aEmpfaenger");
					p.Gewicht = dr.GetNullsafeString("aGewicht");
					p.Bemerkung = dr.GetNullsafeString("aBemerkung");
					p.Versendet = !dr.IsDBNull("bVersendet") && Convert.ToBoolean(dr.GetValue("bVersendet"));
					p.PackerID = dr.GetNullsafeInt("PackerID");
					p.TransportArtID = dr.GetNullsafeInt("TransportArtID");
					p.AnschriftID = dr.GetNullsafeInt("AnschriftID");
					liste.Add(p);
				}
			}
			return liste;
		}

		/// <summary>Schreibt das Paket (neu: legt es an).</summary>
		public void Speichern()
		{
			if (BelegID <= 0)
				throw new ApplicationException(Sprachtools.Translate("Das Paket braucht einen Beleg."));
			Parameter[] werte = {
				new Parameter("BelegID", BelegID), new Parameter("Nummer", Nummer), new Parameter("SendungID", SendungID),
				new Parameter("aPaketNummer", Paketnummer ?? ""), new Parameter("aEmpfaenger", Empfänger ?? ""),
				new Parameter("aGewicht", Gewicht ?? ""), new Parameter("aBemerkung", Bemerkung ?? ""),
				new Parameter("bVersendet", Versendet), new Parameter("BearbeiterID", User.Current.ID),
				new Parameter("PackerID", PackerID), new Parameter("TransportArtID", TransportArtID), new Parameter("AnschriftID", AnschriftID)
			};
			if (id == 0)
				id = User.Current.Datenbankverbindung.InsertValues_ID("pakete", werte);
			else
				User.Current.Datenbankverbindung.UpdateValues("pakete", "PaketID=" + id, werte);
		}

		/// <summary>
		/// Übergibt das Paket dem Transportdienst seiner Transportart: eine heute übergebene Sendung, das Paket als versendet.
		/// </summary>
		public void Versenden()
		{
			if (Versendet)
				return;
			DateTime jetzt = DateTime.Now;
			object dienst = User.Current.Datenbankverbindung.getScalar("SELECT glTransportdienstID FROM transportarten WHERE glTransportartenID=@art", new Parameter("art", TransportArtID));
			SendungID = User.Current.Datenbankverbindung.InsertValues_ID("sendung", new Parameter("dateErstelltAm", jetzt),
				new Parameter("dateUebergebenAm", jetzt), new Parameter("BearbeiterID", User.Current.ID), new Parameter("bVersendet", true),
				new Parameter("TransportdienstID", dienst == null || dienst == DBNull.Value ? 0 : Convert.ToInt32(dienst)));
			Versendet = true;
			Speichern();
		}

		/// <summary>Löscht ein noch nicht versendetes Paket.</summary>
		public void Löschen()
		{
			if (Versendet)
				throw new ApplicationException(Sprachtools.Translate("Ein versendetes Paket kann nicht gelöscht werden."));
			User.Current.Datenbankverbindung.nonquery("DELETE FROM pakete WHERE PaketID=@id", new Parameter("id", id));
		}
	}
}
