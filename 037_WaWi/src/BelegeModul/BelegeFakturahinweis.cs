/*
 * Collects the invoicing hints (Fakturahinweise) of all documents that precede a given document
 * through its positions. The static method first reads the document's own position links, then
 * follows predecessor links among einkaufartikelpositionen, then follows predecessor links among
 * bestellungartikelpositionen, gathering document IDs along the way. A last query loads those
 * documents and wraps each one that has a hint in an immutable instance. All queries go through
 * the current user's database connection.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
namespace BelegeModul {
	/// <summary>
	/// Read-only value holder: every field is set once in the constructor and exposed only through
	/// getters.
	/// </summary>
	public class BelegeFakturahinweis {
		private int belegNummer;
		private BelegTyp belegTyp;
		private string fakturaHinweis;
		private int belegID;
		public int BelegID {
			get {return this.belegID;}
		}
		public int BelegNummer {
			get {return this.belegNummer;}
		}
		public BelegTyp BelegTyp {
			get {return this.belegTyp;}
		}
		public string FakturaHinweis {
			get {return this.fakturaHinweis;}
		}
		/// <summary>
		/// Joins the short code of the document type with the document number and a space, so short
		/// code "X" and number 42 give "X 42".
		/// </summary>
		public string Bezeichnung {
			get {return BelegeToolkit.BelegTypKurzzeichen(this.belegTyp) + " " + this.belegNummer;}
		}
		public BelegeFakturahinweis(int belegNummer, BelegTyp belegTyp, string fakturaHinweis, int belegID) {
			this.belegNummer=belegNummer;
			this.belegTyp=belegTyp;
			this.fakturaHinweis=fakturaHinweis;
			this.belegID=belegID;
		}
		/// <summary>
		/// gibt alle als Liste von BelegeFakturahinweis-Objekten zurück
		/// </summary>
		public static List<BelegeFakturahinweis> GetElternBelegFakturahinweise(int belegid) {
			// Each "Done" list records IDs already queried, so every pass queries only the current
			// frontier and a cycle of links still terminates.
			List<int> belegIDs = new List<int>();
			List<int> bestellartikelposIDs = new List<int>();
			List<int> vorgaengerposIDs = new List<int>();
			List<int> vorgaengerartikelposIDsDone = new List<int>();
			List<int> bestellartikelposIDsDone = new List<int>();
			List<BelegeFakturahinweis> instances = new List<BelegeFakturahinweis>();

			// The second SELECT returns 0 as vorgaengerpositionid, which the checks below skip, so
			// order positions of this document add only their predecessor order positions.
			string SQL = "SELECT vorgaengerpositionid, bestellungartikelpositionenid "+
					"FROM einkaufartikelpositionen WHERE belegid="+belegid+" "+
					"UNION ALL "+
					"SELECT 0 AS vorgaengerpositionid, vorgaengerartikelpositionenid AS bestellungartikelpositionenid "+
					"FROM bestellungartikelpositionen WHERE vorgaengerartikelpositionenid IS NOT NULL AND bestellungid="+belegid;

			bool more = true;

			using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(SQL)) {
				int bestellartikelposID=0;
				int vorgaengerposID=0;
				while (reader.Read()) {
					bestellartikelposID = reader.GetNullsafeInt("BestellungartikelpositionenID");
					if (bestellartikelposID>0 && (! bestellartikelposIDs.Contains(bestellartikelposID))) {
						bestellartikelposIDs.Add(bestellartikelposID);
					}
					vorgaengerposID = reader.GetNullsafeInt("VorgaengerpositionID");
					if (vorgaengerposID>0 && (! vorgaengerposIDs.Contains(vorgaengerposID))) {
						vorgaengerposIDs.Add(vorgaengerposID);
					}
				}
			}


			// Walks predecessor purchase positions breadth-first: position 5 of document 10 is
			// queried, its row gives document 7 and predecessor 3, and the next pass queries 3.
			while ((vorgaengerposIDs.Count>0) && (more)) {
				more=false;
				SQL="SELECT DISTINCT vorgaengerpositionid, bestellungartikelpositionenid, belegid "+
					"FROM einkaufartikelpositionen WHERE einkaufartikelpositionenid IN ("+vorgaengerposIDs[0];
				for (int i=1;i<vorgaengerposIDs.Count;i++) {
					SQL+=","+vorgaengerposIDs[i];
				}
				SQL+=")";
				// The frontier is marked done before its query runs; if every ID in it was already
				// done, the loop stops, so a cycle such as 3 pointing back to 5 ends here.
				for (int i=0;i<vorgaengerposIDs.Count;i++) {
					if (! vorgaengerartikelposIDsDone.Contains(vorgaengerposIDs[i])) {
						vorgaengerartikelposIDsDone.Add(vorgaengerposIDs[i]);
						more=true;
					}
				}
				if (! more) break;

				// Cleared only after the SQL string has been built from it, so the reader below
				// can refill it with the next level.
				vorgaengerposIDs.Clear();

				using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(SQL)) {
					int vorgaengerartikelposID=0;
					int vorgaengerposID=0;
					int posBelegID=0;
					while (reader.Read()) {
						// The starting document itself is not added unless it is reached again
						// through a predecessor row.
						posBelegID = reader.GetNullsafeInt("belegid");
						if (posBelegID>0 && (! belegIDs.Contains(posBelegID))) {
							belegIDs.Add(posBelegID);
						}
						vorgaengerartikelposID = reader.GetNullsafeInt("bestellungartikelpositionenid");
						// Order positions found here are added to the list that the order-position
						// walk below starts from.
						if (vorgaengerartikelposID>0 && (! bestellartikelposIDs.Contains(vorgaengerartikelposID))) {
							bestellartikelposIDs.Add(vorgaengerartikelposID);
						}
						vorgaengerposID = reader.GetNullsafeInt("vorgaengerpositionid");
						if (vorgaengerposID>0 && (! vorgaengerposIDs.Contains(vorgaengerposID))) {
							vorgaengerposIDs.Add(vorgaengerposID);
						}
					}
				}
			}


			more=true;
			// Same frontier walk over order positions, seeded by the first query and the purchase
			// walk, adding each order's bestellungid as a document ID.
			while((bestellartikelposIDs.Count>0)  && (more)) {
				more=false;

				SQL="SELECT DISTINCT vorgaengerartikelpositionenid, bestellungid "+
					"FROM bestellungartikelpositionen WHERE bestellungartikelpositionenid IN ("+bestellartikelposIDs[0];
				for (int i=1;i<bestellartikelposIDs.Count;i++) {
					SQL+=","+bestellartikelposIDs[i];
				}
				SQL+=")";
				for (int i=0;i<bestellartikelposIDs.Count;i++) {
					if (! bestellartikelposIDsDone.Contains(bestellartikelposIDs[i])) {
						bestellartikelposIDsDone.Add(bestellartikelposIDs[i]);
						more=true;
					}
				}
				if (! more) break;

				bestellartikelposIDs.Clear();
				using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(SQL)) {
					int vorgaengerartikelposID=0;
					int bestellid=0;
					while (reader.Read()) {
						bestellid = reader.GetNullsafeInt("bestellungid");
						if (bestellid>0 && (! belegIDs.Contains(bestellid))) {
							belegIDs.Add(bestellid);
						}
						vorgaengerartikelposID = reader.GetNullsafeInt("vorgaengerartikelpositionenid");
						if (vorgaengerartikelposID>0 && (! bestellartikelposIDs.Contains(vorgaengerartikelposID))) {
							bestellartikelposIDs.Add(vorgaengerartikelposID);
						}
					}
				}
			}

			// With no collected document IDs no query runs and the empty list is returned.
			if (belegIDs.Count > 0) {
				SQL="";
				if (belegIDs.Count > 0) {
					SQL = "SELECT DISTINCT BelegID, aFakturahinweis, Belegtyp, Belegnummer FROM einkaufbeleg WHERE BelegID IN("+belegIDs[0];
					for (int i=1;i<belegIDs.Count;i++) {
						SQL+=","+belegIDs[i];
					}
					// Only documents whose hint is not the empty string become instances.
					SQL+=") AND aFakturahinweis<>''";
				}
				using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(SQL)) {
					while (reader.Read()) {
						// The stored type number is cast straight to BelegTyp.
						instances.Add(new BelegeFakturahinweis(reader.GetInt32("Belegnummer"), (BelegTyp)reader.GetInt32("Belegtyp"), reader.GetString("aFakturahinweis"), reader.GetInt32("BelegID")));
					}
				}
			}
			return instances;
		}
	}
}
