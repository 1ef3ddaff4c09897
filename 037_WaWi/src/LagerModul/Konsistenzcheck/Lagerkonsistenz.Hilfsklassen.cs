/*
 * Gathers display and repair data for checking stock consistency of article variants.
 * GetLagerVarianten merges the stock-location rows of a variant with the summed single objects per
 * storage place and builds a readable place label for each. KorrigiereLagerbewegung first requires
 * the article, single-object and location quantities to agree. It then compares the signed
 * movement sums per place with the single-object sums through AbweichendeLagerbewegungen, and
 * books one correction movement per deviating place inside one transaction. ArtikelImLager loads
 * the base article data of a variant, and the plain classes and enums carry values between these
 * steps and the display.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using System.Data.Odbc;
using System.Collections;
using System.Collections.Generic;

using DatabaseLibrary;
using ArtikelModul;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LagerModul.Konsistenzcheck
{
	public partial class Lagerkonsistenz
	{
		/// <summary>
		/// The values run from 1, so Leo is 1, Lv is 2 and Lbw is 3; 0 is no member.
		/// </summary>
		public enum ArraySuche {Leo = 1,Lv,Lbw};
		public enum StringCaption { Artikelnummer = 1, ArtikelBezeichnung};
	      
		/// <summary>
		///  Anzeige der Lagerorte
		/// </summary>
		/// <param name="variantenID">Artikelvariante für die die zugehörigen Lagerorte geholt werden sollen</param>
		/// <returns></returns>
		private List<LagerVariantenAnzeigeObjekt> GetLagerVarianten(int variantenID)
		{ 
			List<LagerVariantenAnzeigeObjekt> lList = new List<LagerVariantenAnzeigeObjekt>();
			
			// Reads every lagervariante row of the variant with its place, area and location
			// names; LPBez falls back to the place number when the place name is empty, and the
			// fragment from Format_ZuIgnorierendeLager adds a condition on b.eTyp to the area
			// join.
			DataReaderEx dr = dbConn.getResultReaderEx("SELECT v.*,o.aBez AS LOBez,b.aBez AS LBBez,b.bDefault AS DefaultLB,"+ 
				"IF(p.aBez='',p.Nummer,p.aBez) AS LPBez,p.bDefault AS DefaultLP FROM lagervariante v "+
				"JOIN lagerplatz p ON p.LagerplatzID=v.LagerplatzID "+
				"JOIN lagerbereich b ON b.LagerbereichID=p.LagerbereichID"+Format_ZuIgnorierendeLager(" AND b.eTyp NOT IN{0}")+" "+
				"JOIN lagerort o ON o.LagerortID=b.LagerortID WHERE v.VariantenID="+variantenID);
			string s;
			// The using disposes this first reader after the loop, so dr can be reassigned to the
			// second query further down.
			using (dr)
			while (dr.Read())
			{
				LagerVariantenAnzeigeObjekt lvao = new LagerVariantenAnzeigeObjekt();
				lvao.ID = dr.GetNullsafeInt("LagerVarianteID");
				// Artikel.Load is called again for every row with the same variantenID.
				lvao.Artikel = Artikel.Load(variantenID);

				s = dr.GetString("LOBez");
				lvao.LagerplatzID = dr.GetInt32("LagerplatzID");
				// The label always starts with the location name; the area name is appended only
				// for a non-default area, and the place name only when both area and place are
				// non-default, e.g. location plus Separator plus area, but no place when the place
				// is the default.
				if (!dr.GetBoolean("DefaultLB"))
				{
					s += Lager.Separator + dr.GetString("LBBez");
					if (!dr.GetBoolean("DefaultLP")) 
					{
						s += Lager.Separator + dr.GetString("LPBez");
					}
				}
				lvao.Lagerplatzbez = s;
				lvao.Menge = dr.GetDecimal("fpBestand");
				lList.Add(lvao);
			}

			// The second query sums fpMenge of the single objects per storage place;
			// LagerVarianteID is selected as NULL because these rows have no lagervariante record.
			using (dr = dbConn.getResultReaderEx("SELECT NULL AS LagerVarianteID,"+ 
				"SUM(fpMenge) AS fpBestand,"+
				"leo.VariantenID,leo.LagerplatzID,"+
				"o.aBez AS LOBez,b.aBez AS LBBez,b.bDefault AS DefaultLB,"+
				"IF(p.aBez='',p.Nummer,p.aBez) AS LPBez,p.bDefault AS DefaultLP\r\n "+
				"FROM lagereinzelobjekte leo\r\n JOIN lagerplatz p ON p.LagerplatzID=leo.LagerplatzID \r\n "+
				"JOIN lagerbereich b ON b.LagerbereichID=p.LagerbereichID"+Format_ZuIgnorierendeLager(" AND b.eTyp NOT IN{0}")+"\r\n JOIN lagerort o ON o.LagerortID=b.LagerortID "+
				" \r\n WHERE leo.VariantenID="+variantenID+" GROUP BY leo.LagerplatzID"))
			while (dr.Read())
			{
				LagerVariantenAnzeigeObjekt lvao = null;
				int platzid = dr.GetInt32("LagerplatzID");
				// Linear search for an entry with the same place; on a match the larger quantity
				// wins, e.g. a location stock of 5 with a single-object sum of 8 becomes 8, while
				// 10 against 8 stays 10.
				foreach (LagerVariantenAnzeigeObjekt x in lList)
				{
					if (platzid == x.LagerplatzID)
					{
						lvao = x;
						decimal fpBestand = dr.GetDecimal("fpBestand");
						if (lvao.Menge < fpBestand) lvao.Menge = fpBestand;
						break;
					}
				}
				// Places that hold single objects but have no lagervariante row are added as new
				// entries, labelled by the same rule as above.
				if (lvao == null)
				{
					lvao = new LagerVariantenAnzeigeObjekt();
					lvao.ID = dr.GetNullsafeInt("LagerVarianteID");
					lvao.Artikel = Artikel.Load(variantenID);
					lvao.LagerplatzID = platzid;

					s = dr.GetString("LOBez");
					if (!dr.GetBoolean("DefaultLB"))
					{
						s += Lager.Separator + dr.GetString("LBBez");
						if (!dr.GetBoolean("DefaultLP")) 
						{
							s += Lager.Separator + dr.GetString("LPBez");
						}
					}
					lvao.Lagerplatzbez = s;
					lvao.Menge = dr.GetDecimal("fpBestand");
					lList.Add(lvao);
				}
			}
			return lList;
		}

		/// <summary>
		/// Struktur für Bestellt/Verfügt-Probleme
		/// </summary>
		public class BestelltVerfügtAbweichnung
		{
			public int ArtikelID;				// ArtikelID
			public int LagerplatzID;			// LagerplatzID
			public string Bezeichnung;			// Artikelbezeichnung
			public string Artikelnummer;		// Artikelnummer
			public decimal VerfügtIst;			// verfügt ist-Wert
			public decimal VerfügtSoll;			// verfügt soll-Wert
			public decimal BestelltIst;			// bestellt ist-Wert
			public decimal BestelltSoll;		// bestelltsoll-Wert
			public decimal LeihSoll1;			// leih-Soll1
			public decimal LeihSoll2;			// leih-Soll2
			public decimal ReserviertIst;		// reserviert ist
			public decimal ReserviertSoll;		// reserviert Soll
			public decimal RetoureEKIst;		// retourEK ist
			public decimal RetoureEKSoll;		// retourEK Soll
			public decimal RetoureVKIst;		// retourVK ist
			public decimal RetoureVKSoll;		// retourVK soll
			public decimal InProduktionIst;		// in Produktion ist
			public decimal InProduktionSoll;	// in Produktion soll
			public string Key;					// key
		}

		/// <summary>
		/// Bestimmt, nach welchem Parameter ein Artikel im Lagerarray identifiziert wird
		/// </summary>
		public enum ArtikelSuche {Variante,Artikel};
		/// <summary>
		/// Der Artikel im Lagerarray
		/// </summary>
		public class ArtikelImLager 
		{
			// ID der übergebenen VariantenID
			private int übergebeneVariantenID;

			// BasisartikelID
			private int basisArtikelID;

			// Liste der Varianten im Lager
			ArrayList varianten = new ArrayList();

			// Ist der Basisartikel negativbestandzugelassen?
			bool negativbestandZulassen = true;

			/// <summary>
			/// Stays empty when GetArtikel finds no row.
			/// </summary>
			string artikelnummer="";

			public ArtikelImLager()
			{
			}

			/// <summary>
			/// Every returned row appends variantenID to varianten again and overwrites the fields;
			/// with no row the IDs stay 0, negativbestandZulassen stays true and artikelnummer
			/// stays empty, and a second call appends the ID once more.
			/// </summary>
			public void GetArtikel(int variantenID) 
			{
				string s = "SELECT b.BasisartikelID,b.bNegativbestandZulassen,v.aArtikelnummer FROM basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID WHERE v.VariantenID="+variantenID;
				using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(s))
				{
					while (dr.Read())
					{
						varianten.Add(variantenID);
						basisArtikelID = dr.GetNullsafeInt("BasisartikelID");
						übergebeneVariantenID = variantenID;
						// The flag counts as set only when the byte is exactly 1.
						negativbestandZulassen = (dr.GetByte("bNegativbestandZulassen")==1);
						artikelnummer = dr.GetNullsafeString("aArtikelnummer");
					}
				}
			}
			/// <summary>
			/// Liste der Varianten im Lager holen
			/// </summary>
			public ArrayList VariantenIDs{
				// Returns the internal list itself, so changes made by a caller change this
				// object.
				get {
					return varianten;
				}}

			/// <summary>
			///ID der übergebenen VariantenID
			/// </summary>
			public int VariantenID {
				get{
					return übergebeneVariantenID;
				}}

			/// <summary>
			/// Artikelnummer des Artikel
			/// </summary>
			public string Artikelnummer{
				get{
					return artikelnummer;
				}}
			/// <summary>
			///  Ist der Basisartikel negativbestandzugelassen?
			/// </summary>
		public bool NegativbestandZulassen{
				get{
					return negativbestandZulassen;
				}}
			public int BasisArtikelID{
				get{
					return basisArtikelID;
				}}
		}
		/// <summary>
		/// Art der Lagerbewegungen
		/// </summary>
		public enum Lagerbewegungen {A,E}

		public class ArtikelLagerwerteAbweichnung
		{
			public string Artikelnummer;
			public string ArtikelBezeichnung;
			public decimal Bestand;
			public decimal Bestellt;
			public decimal Verfügt;
			public decimal Produziert;
			public decimal Bestand2;
			public decimal Bestellt2;
			public decimal Verfügt2;
			public decimal Produziert2;
		}

		/// <summary>
		/// This overwrites the stored stock of the variant with an absolute value; it does not
		/// add a difference.
		/// </summary>
		private void KorrigiereBasisartikel(int ID,decimal menge)
		{
			// Basisartikel anpassen
			dbConn.nonquery("UPDATE varianten SET fpBestand="+DbTools.ValueToDBValue(menge)+" WHERE VariantenID="+ID);
		}



		public enum SuchOrtImLager {Lagervariante,Lagereinzelobjekt,Lagerbewegungen}

		/// <summary>
		/// LeoAnpassen is 0 and the others follow as 1, 2 and 3, unlike ArraySuche, which starts at
		/// 1.
		/// </summary>
		public enum Lagerreparaturart
		{
			LeoAnpassen = 0,
			LvAnpassen,
			Lbwkorrigieren,
			BasisartikelAnpassen,
		}


		/// <summary>
		/// Pairs one inconsistency with the repair kinds chosen for it; both fields start as
		/// non-null empty objects.
		/// </summary>
		public class LagerRepairOptions
		{
			public LagerInkonsistenzAnzeigeObjekt liao = new LagerInkonsistenzAnzeigeObjekt();
			public List<Lagerreparaturart> lr = new List<Lagerreparaturart>();
		}

		/// <summary>
		/// Returns true only when all quantities agree, deviating places exist, their sums explain
		/// the whole difference and every booking succeeded; every other path returns false.
		/// </summary>
		private bool KorrigiereLagerbewegung(LagerRepairOptions LRO)
		{
            LagerInkonsistenzAnzeigeObjekt liao = LRO.liao;

			// The expected change is inward minus outward minus the article stock, e.g.
			// Einlagerungen 20, Auslagerungen 12 and MengeArtikel 5 give abgang 17 and anwachs 3.
			decimal abgang = liao.Auslagerungen + LRO.liao.MengeArtikel;
			decimal zugang = liao.Einlagerungen;

			decimal anwachs = zugang - abgang;

			// Only movements are repaired here, so any disagreement between article, single-object
			// and location quantities stops the repair and is only traced.
			if (liao.MengeArtikel != liao.MengeLEO || liao.MengeArtikel != liao.MengeLV)
			{
				System.Diagnostics.Trace.WriteLine("BA="+liao.MengeArtikel+" / LEO="+liao.MengeLEO+" / LV="+liao.MengeLV);
				return false;
			}

			decimal restwert = anwachs;

			bool neg = (anwachs < 0);
			if (neg) anwachs = -anwachs;

			// abweichende Bewegungen holen
			ZephirDataTable dt = AbweichendeLagerbewegungen(dbConn,liao.VariantenID);
						
			// sind die Lagerbewegungen ordentlich ;-)
			if (dt.RowCount == 0) return false;

			// The deviating place sums must add up to the expected change within 1E-4, e.g.
			// anwachs 3 with places +2 and +1 leaves 0 and goes on, while only +2 leaves 1 and
			// returns false.
			dt.First();
			while (!dt.EOF)
			{
				restwert -= dt.GetDecimal("fpSumMenge");
				dt.Next();
			}
			if (Math.Abs(restwert) >= 1E-4M)
			{
				System.Diagnostics.Trace.WriteLine("Restmenge="+restwert);
				return false;
			}

			// Korrekturbewegungen einfügen

			try 
			{
				// All correction bookings share one transaction; an exception in any of them rolls
				// back every booking and returns false.
				dbConn.BeginTransaction();

				int lagerplatzID;
				Lagerkonsistenz.ArtikelImLager ail = GetArtikelZuVariante(liao.VariantenID);

				dt.First();
				while (!dt.EOF) 
				{
					// Each place is booked with the absolute amount of its deviation, and the sign
					// is passed as the last argument of LagerBewegungBuchen.
					anwachs = dt.GetDecimal("fpSumMenge");
					neg = (anwachs < 0);
					if (neg) anwachs = -anwachs;

					lagerplatzID = dt.GetNullsafeInt("LagerPlatzID");


					// The place's FullName from LagerManager is passed as the place text, and the
					// Bewegungsobjekt marks the booking as a Lagerkorrektur.
					Lagerbewegung.LagerBewegungBuchen(dbConn,anwachs,0M,LagerManager.GetLagerPlatz(lagerplatzID).FullName,lagerplatzID,
						new Bewegungsobjekt("Lagerkorrektur","",0,0,WaWi.Artikel.Lagerverwaltung.Lagerhistory.Bewegungsbereich.Lagerkorrektur),ail.Artikelnummer,ail.VariantenID,
						"","","","","",neg);
					dt.Next();
				}
				dbConn.Commit();
			}
			catch(Exception ex) 
			{
				System.Diagnostics.Trace.WriteLine(ex.Message,"Lagerkonsistenz::KorrigiereLagerbewegung");
				dbConn.Rollback();
				return false;
			}
			
			return true;
        }

        /// <summary>
        /// Findet alle abweichenden Lagerbewegungen für eine Variante und gibt sie als table zurück
        /// </summary>
        /// <param name="dbConn">Datenbankverbindung</param>
        /// <param name="VariantenID">VariantenID</param>
        /// <returns>DataTable mit LagerplatzID,SumMenge | null wenn DB NULL</returns>
		public static ZephirDataTable AbweichendeLagerbewegungen(DB_Connection dbConn,int VariantenID)
		{
			// A null connection returns null instead of a table.
			if (dbConn == null) return null;

			// Movements are signed with bBewegungTyp * 2 - 1, so type 1 adds and type 0 subtracts,
			// and single objects without fapid are subtracted; e.g. in 10, out 3 and objects 6
			// leave 1 on that place, and only places with an absolute sum of at least 1E-4 are
			// returned.
			return new ZephirDataTable(dbConn, "SELECT LagerPlatzID,SUM(fpMenge) AS fpSumMenge FROM\r\n"+
				"(SELECT b.LagerplatzID,(b.fpMenge * (b.bBewegungTyp * 2 - 1)) AS fpMenge FROM lagerbewegung b "+
				"JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID "+
				" JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"+Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}")+
				" WHERE b.VariantenID="+VariantenID+"\r\n"+
				" UNION ALL\r\n SELECT leo.LagerplatzID, -leo.fpMenge FROM lagereinzelobjekte leo "+
				"JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID "+
				" JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"+Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}")+
				" WHERE leo.fapid IS NULL AND leo.VariantenID="+VariantenID+") a\r\n"+
				"GROUP BY LagerPlatzID HAVING ABS(fpSumMenge) >= 1E-4");
		}

        /// <summary>
        /// Findet alle abweichenden Lagerbewegungen für mehrere Varianten und Gibt sie als Table zurück        
        /// </summary>
        /// <param name="dbConn">Datenbankverbindung</param>
        /// <param name="dictVID">VariantenIDs als Schlüssel</param>
        /// <returns></returns>
		[Obsolete("Prüfen, ob noch irgendwo gebraucht")]
		public static ZephirDataTable AbweichendeLagerbewegungen(DB_Connection dbConn,Dictionary<int,int> dictVID)
		{
			if (dbConn == null) return null;

			// leere Tabelle erstellen
			ZephirDataTable dt = new ZephirDataTable(dbConn, 
				"SELECT LagerplatzID,fpBestand AS fpSumMenge FROM lagervariante WHERE FALSE");

			// Variantenobjekte überprüfen
			int iCounter=0;
			// An empty dictionary runs no query and returns the empty table.
			int iMaxRecords=dictVID.Count;
			StringBuilder sbBuilder = new StringBuilder();

			// IDs are sent in groups of 10 and the last group takes the rest, e.g. 23 IDs give
			// queries for 10, 10 and 3 variants.
			foreach (int variantenID in dictVID.Keys)
			{
				// Variantennummer anhängen
				sbBuilder.Append(variantenID);
				sbBuilder.Append(',');
				iCounter++;

				// Falls alle Variantennummer für eine
				// Abfrage gefunden wurden, Select laufen lassen
				if (iCounter%10==0 || iCounter == iMaxRecords)
				{
					if (sbBuilder.Length > 0)
					{
						// The trailing comma becomes the closing parenthesis of the IN list, which
						// is why no ")" follows sbBuilder in the query text.
						sbBuilder[sbBuilder.Length - 1] = ')';

						// Same statement as the single-variant overload, with an IN list instead
						// of one ID; groups of IDs that share a place produce one row per query,
						// not one per variant.
						using (DataReaderEx dr = dbConn.getResultReaderEx(
							"SELECT LagerplatzID,SUM(fpMenge) AS fpSumMenge FROM\r\n"+
							"(SELECT b.LagerplatzID,(b.fpMenge * (b.bBewegungTyp * 2 - 1)) AS fpMenge FROM lagerbewegung b "+
							"JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID "+
							" JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"+Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}")+
							" WHERE b.VariantenID IN ("+sbBuilder.ToString()+
							"\r\n UNION ALL\r\n"+
							" SELECT leo.LagerplatzID,-leo.fpMenge FROM lagereinzelobjekte leo "+
							"JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID "+
							" JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID"+Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}")+
							" WHERE leo.fapid IS NULL AND leo.VariantenID IN ("+sbBuilder.ToString()+") a\r\n"+
							"GROUP BY LagerPlatzID HAVING ABS(fpSumMenge) >= 1E-4"))
						{
							while (dr.Read())
							{
								// Each result row is added to the table and filled by column
								// index, 0 for the place and 1 for the sum.
								dt.AddRow();
								dt[0] = dr.GetInt32(0);
								dt[1] = dr.GetDecimal(1);
							}
						}

						// Stringbuilder löschen
						sbBuilder.Length = 0;
					}
				}
			}
			return dt;
		}
	}


	/// <summary>
	/// Anzeigeobjekt für die Darstellung einer Lagervariante auf der Lagerkonsistenz-Forum
	/// </summary>
	public class BezeichnungObjekt
	{
		public string ArtikelNummer;
		public string ArtikelBezeichnung;	  
		public int VariantenID;
		/// <summary>
		/// These two quantities, together with MengeArtikel, must be equal before
		/// KorrigiereLagerbewegung books anything.
		/// </summary>
		public decimal MengeLEO;
		public decimal MengeLV;
	}

	public class LagerInkonsistenzAnzeigeObjekt : BezeichnungObjekt
	{
		/// <summary>
		/// Einlagerungen, Auslagerungen and MengeArtikel give the expected change that the
		/// deviating movements must explain.
		/// </summary>
		public decimal Einlagerungen;
		public decimal Auslagerungen;
		public decimal MengeLBW;
		public decimal MengeArtikel;
	}
}
