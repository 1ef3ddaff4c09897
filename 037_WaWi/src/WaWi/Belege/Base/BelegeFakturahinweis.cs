/*
 * Collects the Fakturahinweis texts of the source Belege that a given Beleg descends from, by
 * following predecessor links in the database, and wraps each hit with its type, number and ID.
 * The static search first reads the starting Beleg's positions. It then follows
 * einkaufartikelpositionen predecessors and bestellungartikelpositionen predecessors round by
 * round, gathering parent Beleg IDs. Finally it loads only those parents whose hint text is not
 * empty. The file also holds plain data classes for consistency errors and document totals, and an
 * exception that carries the position it concerns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Klasse zur Ermittlung von quellbelegabhängen Fakturierungshinweisen.
	/// </summary>
	public class BelegeFakturahinweis
	{
		/// <summary>
		/// All four values are set once by the constructor and exposed read-only, so an instance
		/// does not change after creation.
		/// </summary>
		private BelegTyp belegTyp;
		private int belegID;
		private int belegNummer;
		private string fakturaHinweis;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public BelegeFakturahinweis(int BelegNummer, BelegTyp BelegTyp, string FakturaHinweis, int BelegID)
		{
			belegNummer = BelegNummer;
			belegTyp = BelegTyp;
			fakturaHinweis = FakturaHinweis;
			belegID = BelegID;
		}

		/// <summary>
		/// Liefert den Belegtyp
		/// </summary>
		public BelegTyp BelegTyp
		{
			get { return belegTyp; }
		}

		/// <summary>
		/// Liefert die Belegid
		/// </summary>
		public int BelegID
		{
			get { return belegID; }
		}

		/// <summary>
		/// Liefert die Belegnummer
		/// </summary>
		public int BelegNummer
		{
			get { return belegNummer; }
		}

		/// <summary>
		/// Liefert die Belegbezeichung zusammengesetzt aus BelegTyp und Belegnummer
		/// </summary>
		public string Bezeichnung
		{
			// Joins the type's short code, a space and the number; number 1234 gives the short
			// code followed by " 1234".
			get { return BelegeToolkit.BelegTypKurzzeichen(belegTyp) + " " + belegNummer.ToString(); }
		}

		/// <summary>
		/// Liefert den restlichen Faktinfotext ohne Bezeichung aus Belegtyp und Nummer.
		/// </summary>
		public string FakturaHinweis
		{
			get { return fakturaHinweis; }
		}

		/// <summary>
		/// Ermittelt eine Liste der Eltern Belege mit Faktinfotext
		/// </summary>
		public static List<BelegeFakturahinweis> GetElternBelegFakturahinweise(int Belegid)
		{
			// ebelegids collects the parent Beleg IDs found. The e-lists hold IDs waiting to be
			// expanded in the next round, while posids and bestellpositionids remember IDs already
			// expanded, so a shared ancestor or circular link is not queried again.
			List<int> ebelegids = new List<int>();
			List<int> ebestellungartikelpositionenids = new List<int>();
			List<int> evorgaengerpositionids = new List<int>();
			List<int> bestellpositionids = new List<int>();
			List<int> posids = new List<int>();

			List<BelegeFakturahinweis> info = new List<BelegeFakturahinweis>();

			// The first part returns the predecessor and order-position links of the Beleg's
			// purchase positions. The second part treats the same ID as an order and returns each
			// order position's predecessor in the order-position column, with 0 as predecessor, so
			// it only feeds the second walk.
			string sqlzw = "SELECT vorgaengerpositionid, bestellungartikelpositionenid FROM einkaufartikelpositionen WHERE belegid="
				+ Belegid.ToString()
				+ " UNION ALL SELECT 0 AS vorgaengerpositionid, vorgaengerartikelpositionenid AS bestellungartikelpositionenid FROM bestellungartikelpositionen WHERE vorgaengerartikelpositionenid IS NOT NULL AND bestellungid=" + Belegid.ToString();

			bool found = true;
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlzw)) {
				int tmpbestellungartikelpositionenid = 0;
				int tmpvorgaengerpositionid = 0;
				while (reader.Read()) {
					tmpbestellungartikelpositionenid = reader.GetNullsafeInt("BestellungartikelpositionenID");
					// Only positive IDs are kept, and each only once, so zero links and repeats
					// from several positions drop out.
					if (tmpbestellungartikelpositionenid > 0) {
						if (!ebestellungartikelpositionenids.Contains(tmpbestellungartikelpositionenid)) {
							ebestellungartikelpositionenids.Add(tmpbestellungartikelpositionenid);
						}
					}

					tmpvorgaengerpositionid = reader.GetNullsafeInt("VorgaengerpositionID");
					if (tmpvorgaengerpositionid > 0) {
						if (!evorgaengerpositionids.Contains(tmpvorgaengerpositionid)) {
							evorgaengerpositionids.Add(tmpvorgaengerpositionid);
						}
					}
				}
			}
			// Each round queries all queued predecessor IDs at once, and the walk ends when none
			// are left or a round brings no unseen ID. Example: Beleg 10 has a position pointing
			// to position 5; round one reads position 5 and records its Beleg 7 and its
			// predecessor 3; round two reads 3, and so on until a position has no predecessor.
			while (evorgaengerpositionids.Count > 0 & found) {
				found = false;

				sqlzw = "SELECT DISTINCT vorgaengerpositionid, bestellungartikelpositionenid, belegid FROM einkaufartikelpositionen WHERE einkaufartikelpositionenid IN ("
					+ evorgaengerpositionids[0].ToString();
				for (int i = 1; i < evorgaengerpositionids.Count; i++) {
					sqlzw += "," + evorgaengerpositionids[i].ToString();
				}
				sqlzw += ")";

				// Marks this round's IDs as visited; if all of them were seen before, the loop
				// stops here, which keeps circular predecessor links from repeating endlessly.
				for (int i = 0; i < evorgaengerpositionids.Count; i++) {
					if (!posids.Contains(evorgaengerpositionids[i])) {
						posids.Add(evorgaengerpositionids[i]);
						found = true;
					}
				}
				if (!found) {
					break;
				}
				// Cleared only after the query text and the visited set were taken from it,
				// because the reader below refills it with the next level's IDs.
				evorgaengerpositionids.Clear();

				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlzw)) {
					int tmpbestellungartikelpositionenid = 0;
					int tmpvorgaengerpositionid = 0;
					int tmpbelegid = 0;
					while (reader.Read()) {
						tmpbelegid = reader.GetNullsafeInt("belegid");
						if (tmpbelegid > 0) {
							if (!ebelegids.Contains(tmpbelegid)) {
								ebelegids.Add(tmpbelegid);
							}
						}

						// Order-position links found along the purchase chain are queued for the
						// second walk.
						tmpbestellungartikelpositionenid = reader.GetNullsafeInt("bestellungartikelpositionenid");
						if (tmpbestellungartikelpositionenid > 0) {
							if (!ebestellungartikelpositionenids.Contains(tmpbestellungartikelpositionenid)) {
								ebestellungartikelpositionenids.Add(tmpbestellungartikelpositionenid);
							}
						}

						tmpvorgaengerpositionid = reader.GetNullsafeInt("vorgaengerpositionid");
						if (tmpvorgaengerpositionid > 0) {
							if (!evorgaengerpositionids.Contains(tmpvorgaengerpositionid)) {
								evorgaengerpositionids.Add(tmpvorgaengerpositionid);
							}
						}
					}
				}
			}

			found = true;
			// Same round-by-round walk over order positions: each round records the order
			// (bestellungid) of every queued position as a parent Beleg and queues that position's
			// predecessor, with bestellpositionids guarding against revisits.
			while (ebestellungartikelpositionenids.Count > 0 & found) {
				found = false;
				sqlzw = "SELECT DISTINCT vorgaengerartikelpositionenid, bestellungid FROM bestellungartikelpositionen WHERE bestellungartikelpositionenid IN ("
					+ ebestellungartikelpositionenids[0].ToString();
				for (int i = 1; i < ebestellungartikelpositionenids.Count; i++) {
					sqlzw += "," + ebestellungartikelpositionenids[i].ToString();
				}
				sqlzw += ")";

				for (int i = 0; i < ebestellungartikelpositionenids.Count; i++) {
					if (!bestellpositionids.Contains(ebestellungartikelpositionenids[i])) {
						bestellpositionids.Add(ebestellungartikelpositionenids[i]);
						found = true;
					}
				}
				if (!found) {
					break;
				}
				ebestellungartikelpositionenids.Clear();

				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlzw)) {
					int tmpvorgaengerartikelpositionenid = 0;
					int tmpbelegid = 0;
					while (reader.Read()) {
						tmpbelegid = reader.GetNullsafeInt("bestellungid");
						if (tmpbelegid > 0) {
							if (!ebelegids.Contains(tmpbelegid)) {
								ebelegids.Add(tmpbelegid);
							}
						}

						tmpvorgaengerartikelpositionenid = reader.GetNullsafeInt("vorgaengerartikelpositionenid");
						if (tmpvorgaengerartikelpositionenid > 0) {
							if (!ebestellungartikelpositionenids.Contains(tmpvorgaengerartikelpositionenid)) {
								ebestellungartikelpositionenids.Add(tmpvorgaengerartikelpositionenid);
							}
						}
					}
				}
			}

			// Skipped when no parent was found, so the result is then an empty list and no final
			// query runs.
			if (ebelegids.Count > 0) {
				sqlzw = "";
				if (ebelegids.Count > 0) {
					sqlzw = "SELECT DISTINCT BelegID, aFakturahinweis, Belegtyp, Belegnummer FROM einkaufbeleg WHERE BelegID IN(" + ebelegids[0].ToString();
					for (int i = 1; i < ebelegids.Count; i++) {
						sqlzw += "," + ebelegids[i].ToString();
					}
					// Parents with an empty hint are left out, so the returned list can be shorter
					// than the number of parents found.
					sqlzw += ") AND aFakturahinweis<>''";
				}
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlzw)) {
					while (reader.Read()) {
						// One entry per row, in the order the database returns them, since the
						// query has no ORDER BY.
						info.Add(new BelegeFakturahinweis(reader.GetInt32("Belegnummer"), (BelegTyp)reader.GetInt32("Belegtyp"), reader.GetString("aFakturahinweis"),reader.GetInt32("BelegID")));
					}
				}
			}

			return info;
		}
	}

	/// <summary>
	/// Pairs a consistency error kind with its message text.
	/// </summary>
	public class KonsistenzFehler
	{
		public KonsistenzFehlerTyp Typ;
		public string Message;
	}

	/// <summary>
	/// Holds the computed totals of one document; each of the two arrays has one slot per tax key,
	/// three in all, indexed from 0.
	/// </summary>
	public class BelegStatistik
	{
		/// <summary>EKP gesamt-Preis netto.</summary>
		public decimal EkpTotal;
		/// <summary>Bruttosumme des Belegs.</summary>
		public decimal BruttoGesamtWert;
		/// <summary>Nettosumme des Belegs</summary>
		public decimal NettoGesamtWert;
		/// <summary>Rohgewinnsumme (Netto) des Belegs</summary>
		public decimal RohGesamtWertNetto;
		/// <summary>Rohgewinnsumme (Brutto) des Beleg</summary>
		public decimal RohGesamtWertBrutto;
		/// <summary>Rohgewinn des Belegs</summary>
		public decimal Rohgewinn;
		/// <summary>Marge des Belegs</summary>
		public decimal Marge;
		/// <summary>Mwst-Betrag</summary>
		public decimal SteuerBetrag;
		/// <summary>Skontobetrag1</summary>
		public decimal Skontobetrag1;
		/// <summary>Skontobetrag2</summary>
		public decimal Skontobetrag2;
		/// <summary>Skontiert 1. Stufe</summary>
		public decimal Skontiert1;
		/// <summary>Skontiert 2. Stufe</summary>
		public decimal Skontiert2;
		/// <summary>Gesamtwerte der 3 Steuerschlüssel</summary>
		public decimal[] StSchlGesamtWert = new decimal[3];
		/// <summary>Mwst-Beträge der 3 Steuerschlüssel</summary>
		public decimal[] StSchlSteuerBetrag = new decimal[3];

		public decimal QStGewinnBasisBetrag;
		public decimal QStMwStBasisBetrag;
		public decimal QStGwStBasisBetrag;

		public decimal QStGewinnSteuerBetrag;
		public decimal QStMwStSteuerBetrag;
		public decimal QStGwStSteuerBetrag;
	}

	/// <summary>
	/// Steht für eine nicht restverfügbare Position.
	/// </summary>
	class PositionIncompleteException : DatabaseLibrary.Base.ZephirIllegalOperationException
	{
		/// <summary>
		/// The position the exception refers to, passed to the constructor and exposed read-only
		/// through Position.
		/// </summary>
		private IArtikelPosition pos;
		
		public IArtikelPosition Position { get { return pos; } }

		public PositionIncompleteException(string msg, IArtikelPosition pos) : base(msg)
		{
			this.pos = pos;
		}
	}
}
