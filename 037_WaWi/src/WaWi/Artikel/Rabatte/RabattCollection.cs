using System;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary;
using DatabaseLibrary;
using CrystalDecisions.CrystalReports.Engine;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Geschäftspartner;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WaWi.Belege.Interfaces;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using ProjektModul;
using WindowsControlLibrary.KategorienControls;

namespace WaWi.Artikel.Rabatte
{
	public class RabattCollection
    {
		#region Variablen

		private Rabatt defaultWerte;
		private int matEingenleistungID;
		private int techPosID;

		/// <summary>
		/// Liste aller im Objekt enthaltenen Rabatte
		/// </summary>
		internal List<Rabatt> liste = new List<Rabatt>();
		private List<Rabatt> aussortiertePreiseMitFalscherMenge = new List<Rabatt>();
		private string query;
		private string baseQuery = " FROM rabatte r ";
		public string artikelBezeichnung = "";
		private string joins = "";
		private string limit = "";
		//selectfields sind DISTINCT damit keine doppelten eintraege erstellt werden.
		private string selectFields = "SELECT DISTINCT r.*";

		#endregion Variablen

		#region Konstruktor

		public RabattCollection()
		{
			defaultWerte = new Rabatt();
		}

		#endregion

		#region Eigenschaften

		#region intern

		/// <summary>
		/// Wird benutzt um die Eigenschaften der neuen Rabatte zu setzen und zu bestimmen welche Rabatte ins Ergebnis zählen (In der Mehrheit)
		/// und welche nicht sprich Bruch (bei Doppelstaffeln gelegentlich)
		/// </summary>
		internal Rabatt DefaultWerte { get { return defaultWerte; } }

		#endregion

		/// <summary>
		/// Rabatte dieser Collection als Array
		/// </summary>
		public Rabatt[] Rabatte { get { return liste.ToArray(); } }

		/// <summary>
		/// Preise bei denen die Mengenstaffel zwar stimmt aber die eigentliche Menge nicht?!
		/// BSP: (0.000009|0)=>200 heißt die eigentliche Menge ist nur kleiner 1, aber größer als der minimale staffel wert
		/// </summary>
		public Rabatt[] AussortiertePreiseMitFalscherMenge
		{
			get
			{
				return aussortiertePreiseMitFalscherMenge.ToArray();
			}
		}

		/// <summary>
		/// Rabatte dieser Collection aber ungleich der normalen Reihenfolge in die die Datenbankabfrage sie zurückgibt.
		/// Jede Liste die mit LoadRabatte geladen wurde ist standardmäßig schon sortiert. Im Moment nur dafür verwendet die links der Technologieposition
		/// auch nach dem Kundenstyp zu sortieren. In anderer Form so wie diese neue Möglichkeit vom CollectionSortieren her gedacht ist macht es aber keinen Sinn
		/// alles was mit ids zu tun hat absteigend ab kunden artikelgruppen artikeln etc zu sortieren da dann kunden auf Staffel wert &gt; 50 vor Staffel wert &gt;= 1 ausgegeben würde. 
		/// </summary>
		public Rabatt[] RabatteSortiertNachMenge
		{
			// Sorts liste in place, so afterwards Rabatte returns the same order.
			get
			{
				liste.Sort();
				return liste.ToArray();
			}
		}

		#endregion

		/// <summary>
		/// Bestimmt das neueste Startdatum der in dieser Collection gefundenen zeitlich begrenzten Rabatte
		/// Dies wird im Moment genutzt um nach dem importieren der Katalogartikelpreise alle älteren zeitlich begrenzenden Rabatte zu löschen
		/// </summary>
		/// <param name="Datumsgrenze">Datumsgrenze welchen Daten auf keinen Fall Startdatum sind sind werden ignoriert und es wird maximal dieses Datum zurückgegeben</param>
		/// <returns>null wenn es kein startdatum gibt bzw es kein startdatum gibt.</returns>
		public ZephirDate GetLetztesRabattDatumAb(ZephirDate Datumsgrenze)
		{
			// Only rows that have both a start and an end date are considered. The start date must
			// lie strictly before Datumsgrenze. The result is null if no row qualifies.
			ZephirDate ret = null;
			foreach (Rabatt rab in Rabatte)
			{
				if (rab.DateVon != null && rab.DateVon.Date != DateTime.MinValue && (rab.DateBis != null && rab.DateBis.Date != DateTime.MinValue) && rab.DateVon < Datumsgrenze)
				{
					if ((ret == null) || (ret < rab.DateVon))
					{
						ret = rab.DateVon;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Löscht alle enthaltenen Rabatte die ein BisDatum vor einem bestimmten Datum besitzen. Es werden auch nur die Rabatte gelöscht die ein Bisdatum haben.
		/// Macht noch keinen Sinn außerhalb genutzt zu werden weil es durch den Catch Pattern nicht wirklich anpassbar ist und Datum Nullvalues nicht abgedeckt sind.
		/// </summary>
		public void LöscheRabatteVorDatum(ZephirDate Vordatum)
		{
			// With no date nothing is deleted, and no transaction is opened.
			if(Vordatum == null)
            {
				return;
            }
			// All deletions run in one transaction, so a failure on any row rolls back the ones
			// already deleted. The error is rethrown as a cancel exception with a translated
			// message.
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				foreach (Rabatt rab in Rabatte)
				{
					// Rows without an end date are never deleted here. A row with an end date goes
					// when its start date lies before Vordatum.
					if (rab.DateBis != null && rab.DateBis.Date != DateTime.MinValue)
					{
						if (rab.DateVon < Vordatum)
						{
							rab.Delete();
						}
					}
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ZephirCancelOperationException(Sprachtools.Translate("Rabatte konnten nicht gelöscht werden: {0}", ex.Message));
			}
		}

		#region LoadAbhängigkeiten

		/// <summary>
		/// Lädt die (variablen) Daten des verbundenen Artikels
		/// </summary>
		private void LoadArtikelData()
		{
			// The variant filter is placed in the join condition, not in the WHERE clause. The
			// joins stay LEFT either way, so rows without a matching variant keep their own data
			// and only lose the article columns.
			bool gefiltert = defaultWerte != null && defaultWerte.Artikel != null && defaultWerte.Artikel.ID != 0;

			selectFields += ",vd.aBez AS Artikelbez,vd.aArtikelNummer AS ArtikelNr,ba.aZeichnungsnummer AS ZeichnungsNr,ekef.fpEKmenge AS ekfEKmenge,ekef2.fpEKmenge AS ekfEKLAmenge,ba.fpFaktorVkZuPPS,ekef.fpFaktorekzuvk AS ekfEKzuVK,ekef.bFaktorVkZuEk AS ekfbFaktorVkZuEk,ekef2.fpFaktorekzuvk AS ekfEKLAzuVK, ekef2.bFaktorVkZuEk AS ekf2bFaktorVkZuEk ";
			//hier muss explizit ein left join angegeben werden obwohl er noch aus dem anderen stammt.
			string preix = gefiltert ? "LEFT" : "LEFT";
			// A variant is joined either directly from the row or through its catalogue item. The
			// two factor joins ekef2 (catalogue) and ekef (base article) supply the columns read
			// in LoadRabatte.
			joins += " LEFT JOIN lieferantenartikelstamm katart ON katart.LieferantenartikelstammID=r.LieferantenartikelID LEFT JOIN einkauffaktor ekef2 ON katart.ekFaktorID=ekef2.ekFaktorID  " + preix + " JOIN varianten vd ON (r.VariantenID=vd.VariantenID OR vd.VariantenID=katart.VariantenID)";
			if (gefiltert)
			{
				joins += " AND vd.VariantenID=" + defaultWerte.Artikel.ID.ToString();
			}
			joins += " LEFT JOIN basisartikel ba ON ba.BasisartikelID=vd.BasisartikelID LEFT JOIN einkauffaktor ekef ON ba.ekFaktorID=ekef.ekFaktorID";
		}

		/// <summary>
		/// Lädt die Daten der verbundenen Artikelkategorie
		/// </summary>
		private void LoadArtikelgruppeData()
		{
			selectFields += ",xakat.aBez AS Artikelkategorienbezeichnung";
			joins += " LEFT JOIN kategorien xakat ON r.ArtikelKategorieID=xakat.KategorienID";
		}

		/// <summary>
		/// Lädt die (variable) Daten des verbundenen Herstellers
		/// </summary>
		private void LoadHerstellerData()
		{
			selectFields += ",hd.aFirm1 AS Herstellerbez,hd.Nummer AS HerstellerNr";
			joins += " LEFT JOIN kunden hd ON r.HerstellerID=hd.KundenID";
		}

		/// <summary>
		/// Läd die (variablen) Daten des verbundenen Kunden
		/// </summary>
		private void LoadKundenData()
		{
			selectFields += ",kd.aFirm1 AS Kundenbez,kd.Nummer AS KundenNr,kd.Preisliste AS Kundenpreisliste";
			joins += " LEFT JOIN kunden kd ON r.KundenID=kd.KundenID";
		}

		/// <summary>
		/// Lädt die (variablen) Daten der verbundenen Kundenkategorie
		/// </summary>
		private void LoadKundengruppeData()
		{
			selectFields += ",xkkat.aBez AS kundenkategorienbezeichnung";
			joins += " LEFT JOIN kategorien xkkat ON r.KundenKategorieID=xkkat.KategorienID";
		}

		/// <summary>
		/// läd die (variablen) informationen des lieferanten
		/// </summary>
		private void LoadLieferantenData()
		{
			selectFields += ",ld.aFirm1 AS Lieferantenbez,ld.Nummer AS LieferantenNr";
			joins += " LEFT JOIN kunden ld ON r.LieferantID=ld.KundenID";
		}

		/// <summary>
		/// Lädt die (variablen) Daten des verbundenen Projekts
		/// </summary>
		private void LoadProjektData()
		{
			selectFields += ",proj.aBezeichnung AS Projektbezeichnung";
			joins += " LEFT JOIN projekte proj ON r.ProjektID=proj.ProjektID";
		}

		private void LoadRabatte(decimal Menge, MengenBezug Bezug)
		{
			LoadRabatte(Menge, Bezug, true);
		}
		/// <summary>
		/// Loads the rows matching the assembled query into this collection. When Menge is
		/// non-zero, each row's fpAbMenge is first converted with the stored unit factors and then
		/// checked against Menge. Rows that fail the check go to aussortiertePreiseMitFalscherMenge
		/// instead of liste. The method appends to query, selectFields and joins, so it may run
		/// only once per instance; a second call would repeat the joins and select fields.
		/// </summary>
		private void LoadRabatte(decimal Menge, MengenBezug Bezug, bool Sortieren)
		{
			// Without a valid techpos ID, only rows that have no techpos are loaded. This keeps
			// technology-position prices out of plain article lookups.
			if (DatensatzToolkit.IsValidID(techPosID))
			{
				query += " AND techposID=" + techPosID;
			}
			else
			{
				query += " AND techposID IS NULL";
			}
			// A material position is matched by variant ID when an article is set. Otherwise it is
			// matched by the stored article description, for direct articles that have no variant.
			if (DatensatzToolkit.IsValidID(matEingenleistungID))
			{
				query += " AND MatEigenleistungID=" + matEingenleistungID;
				if (defaultWerte.Artikel != null && defaultWerte.Artikel.ID > 0)
				{
					query += " AND r.VariantenID=" + defaultWerte.Artikel.ID;
				}
				else
				{
					query += " AND r.VariantenID IS NULL AND r.aArtikelBez='" + DbTools.Escape(artikelBezeichnung) + "'";
				}
			}
			else
			{
				query += " AND MatEigenleistungID IS NULL";
			}
			// The article join must come first. The kategorien joins that BelegPositionsrabatte
			// puts into query use the alias xakat, which only exists once LoadArtikelgruppeData
			// has run. The WHERE conditions also reference katart and ld.
			LoadArtikelData();
			LoadKundenData();
			LoadHerstellerData();
			LoadLieferantenData();
			LoadKundengruppeData();
			LoadArtikelgruppeData();
			LoadProjektData();
			if (Sortieren)
			{
				// The first sort key scores how unspecific a row is: each empty reference adds its
				// weight. Example: a row with only VariantenID and KundenID set scores 3+2+2+1+1 =
				// 9. A row with nothing set scores 15. So the most specific rows come first, and
				// callers using LIMIT 1 get that row.
				query += " ORDER BY IF(r.VariantenID IS NULL,3,0)+IF(r.kundenid IS NULL,3,0)+IF(r.lieferantid IS NULL,3,0)+IF(r.projektid IS NULL,2,0)+IF(r.herstellerid IS NULL,2,0)+IF(r.artikelkategorieid IS NULL,1,0)+IF(r.kundenkategorieid IS NULL,1,0)";
				// Second key: for eRabatttyp up to 6, rows with larger fpAbMenge come first. Above
				// 6, rows with smaller fpAbMenge come first.
				query += ",r.fpAbMenge*IF(r.eRabatttyp>6,1,-1)";
			}
			// The statement is assembled in a fixed order: select list, the FROM clause, the
			// joins, then query, then limit. Every caller must put its WHERE into query before
			// this method runs, because the techpos and material conditions above are appended
			// with a leading AND.
			string commandString = selectFields.TrimEnd(',', ' ') + baseQuery + joins + query + limit;
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(commandString))
			{
				while (reader.Read())
				{
					bool aussortiert = false;
					// With Menge 0 no quantity check is made and every row lands in liste.
					if (Menge != 0)
					{
						decimal fpAbMenge = reader.GetDecimal("fpAbMenge");
						RabattTyp rabattTyp = RabattTyp.GetByID(reader.GetInt32("eRabattTyp"));
						decimal zweitfaktor = reader.GetNullsafeDecimal("ekfEKLAzuVK"); //wenn nicht in der preisbearbeitungsart gleitpreis eingetragen ist kann keine zweite verrechnungsrunde durchgeführt werden.
						decimal erstfaktor = reader.GetNullsafeDecimal("ekfEKzuVK");
						bool erstInvertiert = false;
						bool zweitInvertiert = false;
						if (!reader.IsDBNull("ekfbFaktorVkZuEk"))
						{
							erstInvertiert = reader.GetBoolean("ekfbFaktorVkZuEk");
						}
						if (!reader.IsDBNull("ekf2bFaktorVkZuEk"))
						{
							zweitInvertiert = reader.GetBoolean("ekf2bFaktorVkZuEk");
						}
						bool eigenbezug = reader.GetInt16("eWaWiBereich") == (Int16)WaWiBereich.Einkauf.ID;

						// A factor of 0 (a NULL read null-safe, or a stored 0) is treated as 1, so
						// the divisions below never divide by zero. Whether a factor really exists
						// is still decided with IsDBNull, not by this value.
						if (zweitfaktor == 0)
						{
							zweitfaktor = 1;
						}
						if (erstfaktor == 0)
						{
							erstfaktor = 1;
						}
						//Da ich ein decimal 1 und einen 1.0 bezeichner nicht unterscheiden kann ist das getnullsafe wichtig damit nicht alle faktoren benutzt werden die null waren und es nachher eine gleitpreisberechnung mit dem Wert eins gibt die die eingestellten Standards überschreibt
						if (Bezug == MengenBezug.Automatisch)
						{
							if (!reader.IsDBNull("ekfEKLAzuVK"))
							{
								fpAbMenge *= zweitInvertiert ? 1 / zweitfaktor : zweitfaktor;
								if (eigenbezug && !reader.IsDBNull("ekfEKzuVK"))
								{
									fpAbMenge /= erstInvertiert ? 1 / erstfaktor : erstfaktor;
								}
							}
						}
						//EKStamm auswählen zum ekstamm kein faktor beachten.
						else if (Bezug == MengenBezug.EKstamm)
						{
							if (!reader.IsDBNull("ekfEKLAzuVK"))
							{
								fpAbMenge *= zweitInvertiert ? 1 / zweitfaktor : zweitfaktor;
								if (!reader.IsDBNull("ekfEKzuVK"))
								{
									fpAbMenge /= erstInvertiert ? 1 / erstfaktor : erstfaktor;
								}
							}
							else if (!eigenbezug && !reader.IsDBNull("ekfEKzuVK"))
							{
								fpAbMenge /= erstInvertiert ? 1 / erstfaktor : erstfaktor;
							}
						}
                        else
                        {
							if (!reader.IsDBNull("ekfEKLAzuVK"))
							{
								fpAbMenge *= zweitInvertiert ? 1 / zweitfaktor : zweitfaktor;
							}
							else if (eigenbezug && !reader.IsDBNull("ekfEKzuVK"))
							{
								fpAbMenge *= erstInvertiert ? 1 / erstfaktor : erstfaktor;
							}
							// Wenn das PPS nicht Null ist addiert der mengenfaktor auf den einkaufswert auf, sonst ist dieser zwar null bzw gleich 1. 
							if (Bezug == MengenBezug.PPS && !reader.IsDBNull("fpFaktorVkZuPPS"))
							{
								decimal mengenfaktor = reader.GetDecimal("fpFaktorVkZuPPS");
								if (mengenfaktor != 0)
								{
									fpAbMenge *= mengenfaktor;
								}
							}
						}
						// "From quantity" types use a tolerance of 0.001. Example: a row from
						// 10.0005 still counts for Menge 10. A quantity below 1 never matches a
						// tier starting at 1 or more, so 0.5 is not counted against a tier from 1.
						if (rabattTyp == RabattTyp.NachlassFestAbMenge
							|| rabattTyp == RabattTyp.FestpreisAbMenge
							|| rabattTyp == RabattTyp.RabattAbMenge)
						{
							if (((fpAbMenge - 0.001M) > Menge) || (Menge < 1 && fpAbMenge >= 1))
							{
								aussortiert = true;
							}
						}
						else if (rabattTyp == RabattTyp.FestpreisBisMenge
							|| rabattTyp == RabattTyp.AufschlagFestBisMenge
							|| rabattTyp == RabattTyp.AufschlagProzentBisMenge)
						{
							if ((fpAbMenge + 0.001M) < Menge)
							{
								aussortiert = true;
							}
						}
					}
					// The created object is not kept here. The list passed in decides whether the
					// row counts as a valid price or as a set-aside one.
					Rabatt rab = new Rabatt(this, reader, aussortiert ? aussortiertePreiseMitFalscherMenge : liste);
				}
			}
		}
		/// <summary>
		/// Reads purchase rows of this catalogue item directly with SELECT *. It uses none of the
		/// joins, the sorting or the quantity conversion, and it ignores the query prepared by the
		/// caller.
		/// </summary>
		private void QuickLoadRabatteLieferantenArtikel(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Lieferantenartikel)
		{
			string commandString = "SELECT * FROM rabatte WHERE eWaWiBereich=1 AND LieferantenartikelID=" + Lieferantenartikel.ID + " AND TechposID IS NULL";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(commandString))
			{
				while (reader.Read())
				{
					Rabatt rab = new Rabatt(this, reader, ImportModus.Update);
				}
			}
		}

		#endregion LoadAbhängigkeiten

		#region public Außenmethoden

        /// <summary>
        /// Ändert die Rabatte vom Typ eMatPositionsart, sowie verbundene techposrabatte mit dem BelegtypID EIGENLEISTUNG vom alt angegeben Bezeichnung in die angegeben Bezeichnung um.
        /// Diese Methode ist super riskant, da sie unsachgemäß angewendet existierende Artikelrabatte manipulieren kann. Sollte diese Situation auftreten, sollte man sich mit einem Entwickler
        /// zusammensetzen und nach einem besseren Weg für diese Funktion suchen.
        /// </summary>
        public static void AktualisiereArtikelBezVonDirektArtikel(int EigenleistungID, string AltBez, string NeuBez)
        {
            // Matches on the exact old description within one material position. All rows with
            // that text are renamed together.
            User.Current.Datenbankverbindung.nonquery("UPDATE rabatte SET aArtikelBez='" + DbTools.Escape(NeuBez) + "' WHERE MateigenleistungID=" + EigenleistungID + " AND aArtikelBez='" + DbTools.Escape(AltBez) + "'");
        }


        /// <summary>
        /// Copies all non-catalogue price rows of one variant onto another variant. Catalogue-bound
        /// rows and rows of a techpos or material position are skipped, as are the document
        /// columns not listed.
        /// </summary>
        public static void ArtikelRabatteKopieren(int OriginalArtikelID, int NewArtikelID)
		{
			User.Current.Datenbankverbindung.nonquery("INSERT INTO rabatte (VariantenID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert, bKalkulationsSperre)" +
													  "SELECT " + NewArtikelID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert, bKalkulationsSperre FROM rabatte WHERE LieferantenartikelID IS NULL AND techposID IS NULL AND MatEigenleistungID IS NULL AND VariantenID=" + OriginalArtikelID);
		}
		/// <summary>
		/// Copies the purchase fixed-price rows of an article onto a material position. It first
		/// removes existing copies for the same suppliers, so rows are not doubled. Then it adds
		/// catalogue prices for suppliers that have no price rows yet.
		/// </summary>
		public static void ArtikelRabatteZuMaterialPositionKopieren(int Artikelid, string Bezeichnung, int Neweigenleistungid, int Originaleigenleistungid)
		{
			// Errors while clearing old copies are swallowed, and the insert below still runs.
			try
			{
				string EKString = new Parameter("eRabattTyp", RabattTyp.FestpreisAbMenge).odbcparm.Value.ToString();
				string PPSString = new Parameter("eRabattTyp", RabattTyp.FestpreisBisMenge).odbcparm.Value.ToString();
				string WaWibereichsString = new Parameter("eWawibereich", WaWiBereich.Einkauf).odbcparm.Value.ToString();

				string idliste = "";
				IDataReaderEx getallerabatte = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT LieferantID FROM rabatte WHERE VariantenID=" + Artikelid + " AND (eRabattTyp=" + EKString + " OR eRabattTyp=" + PPSString + ") AND eWaWiBereich=" + WaWibereichsString);
				while (getallerabatte.Read())
				{
					idliste += "," + getallerabatte.GetInt32("LieferantID");
				}

				if (idliste.Length > 1)
				{
					User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE LieferantID IN (" + idliste.Substring(1) + ") AND MatEigenleistungID = " + Neweigenleistungid + " AND VariantenID=" + Artikelid);
				}
			}
			catch
			{
			}
			// With Artikelid 0, rows without a variant are copied. Rows of another material
			// position are copied only when Originaleigenleistungid is given; otherwise only rows
			// without a material position are copied. The new rows always get techposID NULL and
			// the given description.
			User.Current.Datenbankverbindung.nonquery("INSERT INTO rabatte (VariantenID,LieferantenartikelID,techposID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert,bKalkulationsSperre,MatEigenleistungID,aArtikelBez, belegnr, belegtyp, aangebotnummer ) " +
				"SELECT DISTINCT " + (Artikelid != 0 ? Artikelid.ToString() : "NULL") + ",LieferantenartikelID,NULL,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert, bKalkulationsSperre, " + Neweigenleistungid + ", '" + DbTools.Escape(Bezeichnung) + "' , belegnr, belegtyp, aangebotnummer " +
				" FROM rabatte WHERE VariantenID " + (Artikelid != 0 ? "=" + Artikelid : "IS NULL") + " AND techposID IS NULL AND (eRabattTyp=" + (int)RabattTyp.FestpreisAbMenge + " OR eRabattTyp=" + (int)RabattTyp.FestpreisBisMenge + ") AND eWaWiBereich=" + (int)WaWiBereich.Einkauf + " " + (Originaleigenleistungid != 0 ? " AND MatEigenleistungID=" + Originaleigenleistungid : " AND MatEigenleistungID IS NULL"));
			//lieferantenstaffelstamm vergleichen und einfügen
			try
			{
				// Suppliers that already have price rows for the variant are skipped. For the
				// others, the catalogue price is written into all six price fields from quantity
				// 1. It is valid from today with no end date.
				IDataReaderEx addKat = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT l.LieferantID,l.fpPreis,l.LieferantenartikelstammID,l.fpLieferzeit,l.fpLieferzeitWE,WaehrungID FROM lieferantenartikelstamm l WHERE VariantenID=" + Artikelid + " AND LieferantID NOT IN" +
					"(SELECT DISTINCT r.LieferantID FROM Rabatte r WHERE VariantenID=" + Artikelid + " AND r.LieferantID IS NOT NULL)");
				while (addKat.Read())
				{
					decimal fpPreis = addKat.GetDecimal("fpPreis");
					int lieferant = addKat.GetInt32("LieferantID");
					ZephirDate heutigesDatum = new ZephirDate(DateTime.Now.Date);
					decimal Lieferzeit = addKat.GetDecimal("fpLieferzeit");
					int lieferzeitwe = addKat.GetInt32("fpLieferzeitWE");
					int katalogid = addKat.GetInt32("LieferantenartikelstammID");
					Parameter waehrungid = new Parameter("WaehrungID", addKat.IsDBNull("WaehrungID") ? null : addKat.GetInt32("WaehrungID"));
					User.Current.Datenbankverbindung.InsertValues_ID("rabatte", new Parameter("VariantenID", Artikelid), new Parameter("LieferantID", lieferant), new Parameter("fpPL1", fpPreis), new Parameter("fpPL2", fpPreis), new Parameter("fpPL3", fpPreis), new Parameter("fpPL4", fpPreis), new Parameter("fpPL5", fpPreis), new Parameter("fpPL6", fpPreis), new Parameter("fpAbMenge", 1M), new Parameter("eWaWiBereich", 1), new Parameter("eRabattTyp", 4), new Parameter("lieferzeit", Lieferzeit), new Parameter("LieferzeitWE", lieferzeitwe), new Parameter("TechPosID", null), new Parameter("MatEigenleistungID", Neweigenleistungid), new Parameter("BelegNr", -1), new Parameter("BelegTyp", 0), new Parameter("LieferantenartikelID", katalogid), new Parameter("dateVon", heutigesDatum), new Parameter("dateBis", null), waehrungid);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Same as the material copy, but onto a technology position. With
		/// Technologiespeziefischignorieren set, only suppliers of non-technology-specific rows are
		/// cleared first.
		/// </summary>
		public static void ArtikelRabatteZuTechnologiePositionsRabattenKopieren(int OriginalArtikelID, int NewTechposID, bool Technologiespeziefischignorieren)
		{
			try
			{
				string EKString = new Parameter("eRabattTyp", RabattTyp.FestpreisAbMenge).odbcparm.Value.ToString();
				string PPSString = new Parameter("eRabattTyp", RabattTyp.FestpreisBisMenge).odbcparm.Value.ToString();
				string WaWibereichsString = new Parameter("eWawibereich", WaWiBereich.Einkauf).odbcparm.Value.ToString();

				string idliste = "";
				IDataReaderEx getallerabatte = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT LieferantID FROM rabatte WHERE VariantenID=" + OriginalArtikelID + " AND (eRabattTyp=" + EKString + " OR eRabattTyp=" + PPSString + ") AND eWaWiBereich=" + WaWibereichsString + (Technologiespeziefischignorieren ? " AND  bTechnologiespezifisch = 0" : ""));
				while (getallerabatte.Read())
				{
					idliste += "," + getallerabatte.GetInt32("LieferantID");
				}

				if (idliste.Length > 1)
				{
					User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE LieferantID IN (" + idliste.Substring(1) + ") AND techposID = " + NewTechposID);
				}
			}
			catch
			{
			}
			// The copied rows keep the original variant ID and get the new techpos ID. Only rows
			// without a techpos are taken as source.
			User.Current.Datenbankverbindung.nonquery("insert into rabatte (VariantenID, LieferantenartikelID,techposID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert,bKalkulationsSperre,BelegNr,BelegTyp,aAngebotNummer)" +
				"SELECT DISTINCT " + OriginalArtikelID + ",LieferantenartikelID," + NewTechposID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert,bKalkulationsSperre,BelegNr,BelegTyp,aAngebotNummer" +
				" FROM rabatte WHERE VariantenID=" + OriginalArtikelID + " AND techposID IS NULL AND (eRabattTyp=? OR eRabattTyp=?)and eWaWiBereich=?",
				new Parameter("eRabattTyp", RabattTyp.FestpreisAbMenge), new Parameter("eRabattTyp", RabattTyp.FestpreisBisMenge), new Parameter("eWawibereich", WaWiBereich.Einkauf));
			//lieferantenstaffelstamm vergleichen und einfügen
			try
			{
				// Catalogue prices are added only for suppliers with no price row on the variant.
				// The check looks at all rows of the variant, not only techpos rows.
				IDataReaderEx addKat = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT l.LieferantID,l.fpPreis,l.LieferantenartikelstammID,l.fpLieferzeit,l.fpLieferzeitWE,WaehrungID FROM lieferantenartikelstamm l WHERE VariantenID=" + OriginalArtikelID + " AND LieferantID NOT IN" +
					"(SELECT DISTINCT r.LieferantID FROM Rabatte r WHERE VariantenID=" + OriginalArtikelID + " AND r.LieferantID IS NOT NULL)");
				while (addKat.Read())
				{
					decimal fpPreis = addKat.GetDecimal("fpPreis");
					int lieferant = addKat.GetInt32("LieferantID");
					ZephirDate heutigesDatum = new ZephirDate(DateTime.Now.Date);
					decimal Lieferzeit = addKat.GetDecimal("fpLieferzeit");
					int lieferzeitwe = addKat.GetInt32("fpLieferzeitWE");
					int katalogid = addKat.GetInt32("LieferantenartikelstammID");
					Parameter waehrungid = new Parameter("WaehrungID", addKat.IsDBNull("WaehrungID") ? null : addKat.GetInt32("WaehrungID"));
					User.Current.Datenbankverbindung.InsertValues_ID("rabatte", new Parameter("LieferantID", lieferant), new Parameter("VariantenID", OriginalArtikelID), new Parameter("fpPL1", fpPreis), new Parameter("fpPL2", fpPreis), new Parameter("fpPL3", fpPreis), new Parameter("fpPL4", fpPreis), new Parameter("fpPL5", fpPreis), new Parameter("fpPL6", fpPreis), new Parameter("fpAbMenge", 1M), new Parameter("eWaWiBereich", 1), new Parameter("eRabattTyp", 4), new Parameter("lieferzeit", Lieferzeit), new Parameter("LieferzeitWE", lieferzeitwe), new Parameter("TechPosID", NewTechposID), new Parameter("BelegNr", -1), new Parameter("BelegTyp", 0), new Parameter("LieferantenartikelID", katalogid), new Parameter("dateVon", heutigesDatum), new Parameter("dateBis", null), waehrungid);
				}
			}
			catch
			{
			}
		}
        public static RabattCollection BelegPositionsrabatte(IArtikelPosition Pos, decimal Menge, WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner, DateTime Datum)
		{
			return BelegPositionsrabatte(Pos, Menge, ZugeordneterGeschäftspartner, BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) ? WaWiBereich.Einkauf : WaWiBereich.Verkauf, Datum, false);
		}
		public static RabattCollection BelegPositionsrabatte(IArtikelPosition Pos, decimal Menge, WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner, DateTime Datum, bool AlleRabatte)
		{
			return BelegPositionsrabatte(Pos, Menge, ZugeordneterGeschäftspartner, BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) ? WaWiBereich.Einkauf : WaWiBereich.Verkauf, Datum, AlleRabatte);
		}
		public static RabattCollection BelegPositionsrabatte(IArtikelPosition Pos, decimal Menge, WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner, WaWiBereich WawiBereich, DateTime Datum, bool AlleRabatte)
		{
			// Purchase documents can only be priced in the purchase area. The mixed area and null
			// are rejected as well.
			if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp) && WawiBereich == WaWiBereich.Verkauf)
			{
				throw new ArgumentException(Sprachtools.Translate("Verkaufspreisberechnung für Einkaufsbelege noch nicht unterstützt."));
			}

			if (WawiBereich == WaWiBereich.EinkaufUndVerkauf || WawiBereich == null)
			{
				throw new ArgumentException(Sprachtools.Translate("Darf nicht null sein und muß entweder Einkauf oder Verkauf sein"), Sprachtools.Translate("WaWiBereich"));
			}

			Kunden kunde;
			Lieferant lieferant;
			// For a customer document, the assigned partner is taken as the supplier. Otherwise
			// the document partner is the supplier and the assigned partner is the customer.
			// Either side may end up null when the cast does not fit.
			if (Pos.Beleg.Geschäftspartner is Kunden)
			{
				kunde = Pos.Beleg.Geschäftspartner as Kunden;
				lieferant = ZugeordneterGeschäftspartner as Lieferant;
			}
			else
			{
				kunde = ZugeordneterGeschäftspartner as Kunden;
				lieferant = Pos.Beleg.Geschäftspartner as Lieferant;
			}

			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.WaWiBereich = WawiBereich;
			ret.defaultWerte.Artikel = Pos.Artikel;
			ret.defaultWerte.Katalogartikel = Pos.Lieferantenartikel;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.defaultWerte.Kunde = kunde;
			ret.defaultWerte.Lieferant = lieferant;
			// These joins are put into query, so they land after the standard joins and before the
			// WHERE. The lft/rgt comparison on the same root selects every category inside the one
			// stored on the row. A rule on a parent category therefore also hits articles of its
			// subcategories.
			if (Pos.Artikel != null)
			{
				ret.query += " LEFT JOIN artikelkategorienzuordnung akz ON akz.BasisArtikelID=" + Pos.Artikel.BasisArtikel.ID + " LEFT JOIN kategorien akat ON akat.KategorienID=akz.KategorienID LEFT JOIN kategorien rakat ON xakat.lft<=rakat.lft AND xakat.rgt>=rakat.rgt AND xakat.root=rakat.root ";
			}
			if (kunde != null)
			{
				ret.query += " LEFT JOIN kundenkategorienzuordnung kkz ON kkz.KundenID=" + kunde.ID + " LEFT JOIN kategorien kkat ON kkat.KategorienID=kkz.KategorienID LEFT JOIN kategorien rkkat ON xkkat.lft<=rkkat.lft AND xkkat.rgt>=rkkat.rgt AND xkkat.root=rkkat.root";
			}
			// Archived catalogue items are excluded. Rows with no catalogue item have a NULL
			// barchiv and stay in.
			ret.query += " WHERE eWaWiBereich=" + (int)WawiBereich + " AND (katart.barchiv=0 OR katart.barchiv IS NULL)";
			if (kunde != null)
			{
				// Each restriction also keeps rows where the reference is empty, so general prices
				// are loaded alongside the specific ones. The sort order later puts the specific
				// rows first.
				ret.query += " AND (r.KundenID IS NULL OR r.KundenID=" + kunde.ID + ")";
			}
			if (lieferant != null)
			{
				ret.query += " AND (r.LieferantID IS NULL OR r.LieferantID=" + lieferant.ID + ")";
			}
			// Without a project on the position, project-bound prices are excluded completely.
			if (Pos.Projekt == null)
			{
				ret.query += " AND r.projektID IS NULL";
			}
			else
			{
				ret.query += " AND (r.projektID IS NULL OR r.projektID=" + Pos.Projekt.ID + ")";
			}
			ret.query += " AND (r.VariantenID IS NULL OR r.VariantenID=" + Pos.ArtikelID + ")";
			if (Pos.Artikel != null)
			{
				ret.query += " AND (akat.kategorienid=rakat.kategorienid OR r.ArtikelKategorieID IS NULL)";
			}
			if (kunde != null)
			{
				ret.query += " AND (kkat.kategorienid=rkkat.kategorienid OR r.KundenKategorieID IS NULL)";
			}
			// Unless all discounts are wanted, only rows valid on Datum are loaded. A caller
			// without a date passes DateTime.MinValue and gets no date filter.
			if (!AlleRabatte && Datum != DateTime.MinValue)
				ret.query += GültigkeitsBedingung(Datum);
			// Quantities are converted with MengenBezug.Automatisch before the tier check.
			ret.LoadRabatte(Menge, MengenBezug.Automatisch);
			return ret;
		}

		/// <summary>
		/// Läd Artikelpreise von bestimtem Lieferantenartikel für einen angegebenen Artikel (nur Farben und Materialoberbegriffe)
		/// Es wird SortOrder angewendet (Absteigend).
		/// Das macht das erste Element der Liste zum kleinsten Element.
        /// Irgendwie zurückgelassen bei der Version des Rabattilators 02-2017.
		/// </summary>
		/// <param name="Artikel">Artikel die gesucht werden sollen</param>
		/// <param name="RabattID">LieferantenartikelstammID wonach gesucht werden soll</param>
		/// <returns>Collectin</returns>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(WaWi.Artikel.Artikelstamm.Artikel Artikel, int RabattID)
		{
			RabattCollection ret = new RabattCollection
			{
				defaultWerte =
				{
					Artikel = Artikel,
					WaWiBereich = WaWiBereich.Einkauf,
					RabattTyp = RabattTyp.FestpreisAbMenge
				}
			};

			ret.query += " WHERE r.RabattID = "  + RabattID;
			ret.query += " AND ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			ret.LoadRabatte(0, MengenBezug.Automatisch);
			return ret;
		}

		/// <summary>
		/// Läd Artikelpreise von bestimtem Lieferantenartikel für einen angegebenen Artikel (nur Farben und Materialoberbegriffe)
		/// Es wird SortOrder angewendet (Absteigend).
		/// Das macht das erste Element der Liste zum kleinsten Element.
		/// </summary>
		/// <param name="RabattID">LieferantenartikelstammID wonach gesucht werden soll</param>
		/// <returns>Collectin</returns>
		public static RabattCollection EinkaufArtikelAnhandVonRabattID(int RabattID, int TechPosID)
		{
			RabattCollection ret = new RabattCollection
			{
				defaultWerte =
				{
					WaWiBereich = WaWiBereich.Einkauf,
					RabattTyp = RabattTyp.FestpreisAbMenge,
					TechnologiePositionsID = TechPosID
				}
			};

			ret.query += " WHERE ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			ret.query += " AND r.rabattID = " + RabattID;
			ret.techPosID = TechPosID;
			ret.LoadRabatte(0, MengenBezug.Automatisch);
			return ret;
		}

		/// <summary>
		/// läd von einem Artikel alle Preise auf die ein Lieferant verknüpft ist. Preise ohne Lieferantenzuordnung werden ignoriert.
		/// Es wird in der Anzeige schon unterschieden Lagerwährung angezeigt wird. Der Hauptgrund warum diese Methode nicht durch die mit mehr Optionen
		/// ersetzt wurde ist damit nicht ein akutes Sicherheiterisiko aufgemacht wurde.
		/// Sie wird von dem lila Appetizer des Rabattilators verwendet.
		/// </summary>
		/// <param name="Artikel">Artikel die gesucht werden sollen</param>
		/// <returns>Collectin</returns>
		public static RabattCollection EinkaufArtikelMitLieferantenStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel)
		{
			RabattCollection ret = new RabattCollection
			{
				defaultWerte =
				{
					Artikel = Artikel,
					WaWiBereich = WaWiBereich.Einkauf,
					RabattTyp = RabattTyp.FestpreisAbMenge
				}
			};

			ret.query += " WHERE lieferantenartikelid is NOT NULL AND r.VariantenID=" + Artikel.ID;
			ret.query += " AND ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			ret.query += GültigkeitsBedingung();
			ret.LoadRabatte(0, MengenBezug.Automatisch);
			return ret;

		}
		public static RabattCollection EinkaufArtikelStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel)
		{
			return EinkaufArtikelStaffelpreise(Artikel, decimal.Zero);
		}
		public static RabattCollection EinkaufArtikelStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge)
		{
			return EinkaufArtikelStaffelpreise(Artikel, Menge, true);
		}
		public static RabattCollection EinkaufArtikelStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge, bool MitAuftragssperre)
		{
			return EinkaufArtikelStaffelpreise(Artikel, Menge, MitAuftragssperre, 0, 0, true, true);
		}
		public static RabattCollection EinkaufArtikelStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel, bool MitAuftragssperre, int LieferantenID)
		{
			return EinkaufArtikelStaffelpreise(Artikel, decimal.Zero, MitAuftragssperre, LieferantenID, 0, false, true);
		}
		public static RabattCollection EinkaufArtikelStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge, bool MitAuftragssperre, int LieferantenID, long Belegnummer = -1)
		{
			return EinkaufArtikelStaffelpreise(Artikel, Menge, MitAuftragssperre, LieferantenID, 0, true, true, Belegnummer);
		}
		/// <summary>
		/// Lädt Einkaufsstaffelpreise AUF EINEN ARTIKEL COLLECTION OBJEKT mit den angegebenen Spezifikationen. Nutzt die aussortiertenpreise.
		/// Auf Menge Filtern funktioniert nur wenn man einen Keine 1 Menge mit einer Kommazahl mit 3 stellen angegeben wurde
		/// Wird nachher sortiert, sortiert aber absteigend.
		/// Das macht das erste Element der Liste zum kleinsten Element.
		/// </summary>
		/// <param name="Artikel">Artikel die gesucht werden sollen</param>
		/// <param name="Menge">Menge wonach gesucht werden soll kann praktisch aber fast zum problem werden</param>
		/// <param name="MitAuftragssperre">Auftragssperre beachten?</param>
		/// <param name="LieferantenID">LieferanteID wonach gesucht werden soll, wenn 0 wird die LieferantenID auf die ID des jeweiligen Lieferanten gesetzt.</param>
		/// <param name="KatalogartikelID">Katalogartikel dessen Verknüpfte Staffelpreise herausgesucht werden sollen</param>
		/// <param name="MengeBerücksichtigen">Menge wird exakt rausgefiltert</param>
		/// <param name="NurGültigePreise">Es werden nur Rabatte rausgesucht die momentan gültig sind</param>
		/// <returns>Collection</returns>
		public static RabattCollection EinkaufArtikelStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge, bool MitAuftragssperre, int LieferantenID, int KatalogartikelID, bool MengeBerücksichtigen, bool NurGültigePreise,  long Belegnummer = -1)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Artikel = Artikel;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.query += " WHERE" + (DatensatzToolkit.IsValidID(Artikel.ID) ? " r.VariantenID=" + Artikel.ID : " r.VariantenID IS NULL");
			ret.query += " AND (katart.barchiv=0 OR katart.barchiv IS NULL) ";
			// -1 means no document filter.
			ret.query += Belegnummer != -1 ? " AND r.BelegNr=" + Belegnummer : "";
			// Note that true leaves supplier order locks unchecked, while false requires
			// ld.bAuftragssperre=0.
			if (MitAuftragssperre)
			{
				ret.query += " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			}
			else
			{
				ret.query += " AND ld.bAuftragssperre=0 AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			}
			if (LieferantenID != 0)
			{
				ret.query += " AND r.LieferantID =" + LieferantenID;
			}
			// The SQL quantity condition is used only together with a catalogue item. Without one,
			// the quantity is checked in LoadRabatte instead; see the argument below.
			if (KatalogartikelID != 0)
			{
				ret.query += " AND r.LieferantenartikelID =" + KatalogartikelID;
				if (MengeBerücksichtigen)
				{
					ret.query += MengenBedingung(Menge);
				}
			}
			if (NurGültigePreise)
			{
				ret.query += GültigkeitsBedingung();
			}
			// Menge is passed to LoadRabatte only when no catalogue item is given, so the same
			// quantity is never filtered twice.
			ret.LoadRabatte((MengeBerücksichtigen && KatalogartikelID == 0) ? Menge : decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}
		public static RabattCollection EinkaufArtikelStaffelpreiseByKatalogartikel(WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge, bool MitAuftragssperre, int KatalogartikelID)
		{
			return EinkaufArtikelStaffelpreise(Artikel, Menge, MitAuftragssperre, 0, KatalogartikelID, true, true);
		}

		/// <summary>
		/// Lädt Einkaufsstaffelpreise AUF EINEN TECHNOLGIECOLLECTION OBJEKT mit den angegebenen Spezifikationen
		/// Auf Menge Filtern funktioniert nur wenn man einen Keine 1 Menge mit einer Kommazahl mit 3 stellen angegeben wurde
		/// Wird nachher sortiert.
		/// </summary>
		/// <param name="TechposID">Technologieposition deren Verknüpfte Staffelpreise herausgesucht werden sollen</param>
		/// <param name="Menge">Menge wonach gesucht werden soll kann praktisch aber fast zum problem werden</param>
		/// <param name="MitAuftragssperre">Auftragssperre beachten?</param>
		/// <param name="LieferantenID">LieferanteID wonach gesucht werden soll, wenn 0 wird die LieferantenID auf die ID des jeweiligen Lieferanten gesetzt.</param>
		/// <returns>Collection</returns>
		public static RabattCollection EinkaufArtikelStaffelpreiseNachTechpos(int TechposID, decimal Menge, MengenBezug MengenBezug, bool MitAuftragssperre, int LieferantenID)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.TechnologiePositionsID = TechposID;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.techPosID = TechposID;
			ret.query += " WHERE eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			ret.query += " AND (katart.barchiv=0 OR katart.barchiv IS NULL)";
			if (MitAuftragssperre == false)
			{
				ret.query += " AND ld.bAuftragssperre=0";
			}
			if (LieferantenID != 0)
			{
				ret.query += " AND r.LieferantID =" + LieferantenID;
			}
			ret.query += GültigkeitsBedingung();
			ret.LoadRabatte(Menge, MengenBezug);
			return ret;
		}

		/// <summary>
		/// Läd Einkaufs Staffelpreise auf einen Katalogartikel
		/// </summary>
		/// <param name="Lieferantenartikel">Katalogartikel</param>
		/// <returns>Collection</returns>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Lieferantenartikel)
		{
			return EinkaufKatalogartikelStaffelpreise(Lieferantenartikel, true);
		}
		/// <summary>
		/// Läd Einkaufs Staffelpreise auf einen Katalogartikel
		/// </summary>
		/// <param name="Lieferantenartikel">Katalogartikel</param>
		/// <param name="MitAuftragssperre">Sollen gesperrte Preise einbezogen werden?</param>
		/// <returns>Collection</returns>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Lieferantenartikel, bool MitAuftragssperre)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.Katalogartikel = Lieferantenartikel;
			ret.defaultWerte.Artikel = Lieferantenartikel.Artikel;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.defaultWerte.Lieferant = Lieferantenartikel.Lieferant;
			ret.defaultWerte.Lieferzeit = Lieferantenartikel.Lieferzeit;
			// Takes the rows of the catalogue item plus the supplier's rows that are not tied to
			// any catalogue item.
			ret.query += string.Format(" WHERE eWaWiBereich={0} AND ", WaWiBereich.Einkauf.ID);
			if (!MitAuftragssperre)
			{
				ret.query += "ld.bAuftragssperre=0 AND ";
			}
			ret.query += string.Format("(r.LieferantenartikelID={0} OR (r.lieferantenartikelID IS NULL AND r.LieferantID={1}))", Lieferantenartikel.ID, Lieferantenartikel.LieferantenID);
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}
		/// <summary>
		/// Läd Einkaufs Staffelpreise auf einen Katalogartikel
		/// </summary>
		/// <param name="Lieferantenartikel">Katalogartikel</param>
		/// <param name="Menge">Zu filternde Menge</param>
		/// <returns>Collection</returns>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Lieferantenartikel, decimal Menge)
		{
			return EinkaufKatalogartikelStaffelpreise(Lieferantenartikel, Menge, true);
		}
		/// <summary>
		/// Läd Einkaufs Staffelpreise auf einen Katalogartikel
		/// </summary>
		/// <param name="Lieferantenartikel">Katalogartikel</param>
		/// <param name="Menge">Zu filternde Menge</param>
		/// <param name="MitAuftragssperre">Sollen gesperrte Preise einbezogen werden?</param>
		/// <returns>Collection</returns>
		public static RabattCollection EinkaufKatalogartikelStaffelpreise(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Lieferantenartikel, decimal Menge, bool MitAuftragssperre)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.Katalogartikel = Lieferantenartikel;
			ret.defaultWerte.Artikel = Lieferantenartikel.Artikel;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.defaultWerte.Lieferant = Lieferantenartikel.Lieferant;
			ret.defaultWerte.Lieferzeit = Lieferantenartikel.Lieferzeit;
			ret.query += " WHERE r.LieferantenartikelID=" + Lieferantenartikel.ID + " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			if (!MitAuftragssperre)
			{
				ret.query += " AND ld.bAuftragssperre=0";
			}
			ret.query += GültigkeitsBedingung();
			// The quantity is filtered in SQL here, so LoadRabatte is called with 0.
			ret.query += MengenBedingung(Menge);
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}

		/// <summary>
		/// Läd Einkaufs Staffelpreise auf einen Katalogartikel
		/// </summary>
		/// <param name="Lieferantenartikel">Katalogartikel</param>
		/// <returns>Collection</returns>
		public static RabattCollection EinkaufKatalogartikelStaffelpreiseQuickLoad(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Lieferantenartikel)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.Katalogartikel = Lieferantenartikel;
			ret.defaultWerte.Artikel = Lieferantenartikel.Artikel;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.defaultWerte.Lieferzeit = Lieferantenartikel.Lieferzeit;
			ret.defaultWerte.LieferantID = Lieferantenartikel.LieferantenID;
			// This query is never run; QuickLoadRabatteLieferantenArtikel builds its own
			// statement.
			ret.query += string.Format(" WHERE eWaWiBereich={0} AND (r.LieferantenartikelID={1} OR r.LieferantenartikelID IS NULL) AND r.LieferantID={2}", WaWiBereich.Einkauf.ID, Lieferantenartikel.ID, Lieferantenartikel.LieferantenID);
			ret.QuickLoadRabatteLieferantenArtikel(Lieferantenartikel);
			return ret;
		}
		public static RabattCollection EinkaufLieferantenArtikelpreise(Lieferant Lieferant)
		{
			return EinkaufLieferantenArtikelpreise(Lieferant, true);
		}
		public static RabattCollection EinkaufLieferantenArtikelpreise(Lieferant Lieferant, bool MitAuftragssperre)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Lieferant = Lieferant;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.query += " WHERE r.LieferantID=" + Lieferant.ID + " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			if (!MitAuftragssperre)
			{
				ret.query += " AND ld.bAuftragssperre=0";
			}
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}
		public static RabattCollection EinkaufProjektArtikelpreise(Projekt Projekt)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Projekt = Projekt;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.query += " WHERE r.projektID=" + Projekt.ID + " AND eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}

		public static Rabatt GetStaffelPreis(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Kat, decimal Menge, long Belegnummer = -1)
		{
			RabattCollection ret = new RabattCollection();
			ret.query += " WHERE r.LieferantID=" + Kat.LieferantenID + " AND r.LieferantenartikelID=" + Kat.ID + " AND r.fpAbMenge<="
				+ DbTools.ValueToDBValue(Menge) + " AND r.eRabatttyp=" + RabattTyp.FestpreisAbMenge.ID +
				" AND r.eWaWiBereich=" + WaWiBereich.Einkauf.ID + (Belegnummer != -1 ? " AND r.BelegNr=" + Belegnummer : "") + SonstigeFelderLeerBedingung();
			// LIMIT 1 together with the ORDER BY from LoadRabatte returns the most specific row
			// with fpAbMenge at or below Menge. If none exists, the method returns null.
			ret.limit = " LIMIT 1 ";
			ret.LoadRabatte(0, MengenBezug.Automatisch);
			if (ret.Rabatte.Length > 0)
			{
				return ret.Rabatte[0];
			}
			return null;

		}

		/// <summary>
		/// Bedingung für Filterung nach gültigen Preisen (Gültigkeitsdaten)
		/// </summary>
		/// <returns>SQL Bedingung Query Startet mit spaceAND Endet ohne space</returns>
		private static string GültigkeitsBedingung()
		{
			// Both bounds are inclusive and compared with the database's current date. An empty
			// bound counts as open.
			return string.Format(" AND (r.dateVon IS NULL OR r.dateVon<={0})" +
				"AND(r.dateBis IS NULL OR r.dateBis>={0})",
				User.Current.Datenbankverbindung.Functions.Date.ExpressionValue);
		}
		private static string GültigkeitsBedingung(DateTime Datum)
		{
			return " AND (r.dateVon IS NULL OR r.dateVon<="
				+ DbTools.DateToDBValue(Datum)
				+ ") AND (r.dateBis IS NULL OR r.dateBis>="
				+ DbTools.DateToDBValue(Datum) + ")";
		}
		/// <summary>
		/// Ändert die Lieferantenzuordnung eines Rabattes wenn ein zugehöriger Katalogartikel gesetzt wird. Mich schockt es immer noch dass das sowas alleine nicht funktioniert. Für den Moment
		/// wird aber nur die handjob methode im wpf editkatalog von dieser dann angestoßen.
		/// </summary>
		/// <param name="KatalogartikelID">Katalogartikel dessen neuer Lieferant gesetzt werden soll.</param>
		/// <param name="LieferantID">LieferantenID zum Katalogartikel</param>
		public static void KatalogartikelLieferantSetzen(int KatalogartikelID, int LieferantID)
		{
			User.Current.Datenbankverbindung.nonquery("UPDATE rabatte SET LieferantID = " + LieferantID +
				" WHERE lieferantenartikelID = " + KatalogartikelID);
		}
		//Diese methode wird im momment nicht benutzt weil das kopieren in lieferantenartikelstamm beim Editor nicht funktioniert.
		public static void KatalogartikelRabatteKopieren(int OriginalKatalogartikelID, int NewKatalogartikelID, int NewArtikelID)
		{
			User.Current.Datenbankverbindung.nonquery("insert into rabatte (VariantenID,LieferantenartikelID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert, bKalkulationsSperre)" +
													  "SELECT " + NewArtikelID + "," + NewKatalogartikelID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert,bKalkulationsSperre FROM rabatte WHERE LieferantenartikelID=" + OriginalKatalogartikelID);
		}
		public static Rabatt KundenArtikelPreis(WaWi.Artikel.Artikelstamm.Artikel Artikel, Kunden Kunde, decimal Menge)
		{
			RabattCollection ret = new RabattCollection();
			ret.query += " WHERE r.KundenID=" + Kunde.ID + (Artikel != null ? " AND r.VariantenID=" + Artikel.ID : "") + " AND r.fpAbMenge<="
				+ DbTools.ValueToDBValue(Menge) + " AND r.eRabatttyp=" + RabattTyp.FestpreisAbMenge.ID +
				" AND r.eWaWiBereich=" + WaWiBereich.Verkauf.ID +
				SonstigeFelderLeerBedingung();
			ret.limit = " LIMIT 1 ";
			ret.LoadRabatte(0, MengenBezug.Automatisch);
			if (ret.Rabatte.Length > 0)
			{
				return ret.Rabatte[0];
			}
			return null;
		}
		public static Rabatt KundenArtikelRabatt(WaWi.Artikel.Artikelstamm.Artikel Artikel, Kunden Kunde, decimal Menge)
		{
			RabattCollection ret = new RabattCollection();
			ret.query += " WHERE r.KundenID=" + Kunde.ID + " AND r.VariantenID=" + Artikel.ID + " AND r.fpAbMenge<="
				+ DbTools.ValueToDBValue(Menge) + " AND r.eRabatttyp=" + RabattTyp.RabattAbMenge.ID +
				" AND r.eWaWiBereich=" + WaWiBereich.Verkauf.ID +
				SonstigeFelderLeerBedingung();
			ret.limit = " LIMIT 1 ";
			ret.LoadRabatte(0, MengenBezug.Automatisch);
			if (ret.Rabatte.Length > 0)
			{
				return ret.Rabatte[0];
			}
			return null;
		}
		public static Rabatt LieferantenArtikelPreis(WaWi.Artikel.Artikelstamm.Artikel Artikel, Lieferant Lieferant, decimal Menge)
		{
			RabattCollection ret = new RabattCollection();
			ret.query += " WHERE r.LieferantID=" + Lieferant.ID + " AND r.VariantenID=" + Artikel.ID + " AND r.fpAbMenge<="
				+ DbTools.ValueToDBValue(Menge) + " AND r.eRabatttyp=" + RabattTyp.FestpreisAbMenge.ID +
				" AND r.eWaWiBereich=" + WaWiBereich.Einkauf.ID +
				SonstigeFelderLeerBedingung();
			ret.limit = " LIMIT 1 ";
			ret.LoadRabatte(0, MengenBezug.Automatisch);
			if (ret.Rabatte.Length > 0)
			{
				return ret.Rabatte[0];
			}
			return null;
		}

		/// <summary>
		/// Alle Materialposition Lieferantenstaffelpreise auf einen Artikel finden ohne Filterung!
		/// </summary>
		public static RabattCollection materialPositionLieferantenStaffelpreise(int EigenleistungID, int VariantenID, decimal Menge, string ArtikelBezeichnung, int LieferantenID)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.MaterialEigenleistungID = EigenleistungID;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.matEingenleistungID = EigenleistungID;
			ret.query += " WHERE eWaWiBereich=" + WaWiBereich.Einkauf.ID;
			ret.query += " AND (katart.barchiv=0 OR katart.barchiv IS NULL) ";

			// IDs of 1 or below are treated as "no variant". The material position is then matched
			// by its description.
			if (VariantenID > 1)
			{
				ret.artikelBezeichnung = ArtikelBezeichnung;
				ret.defaultWerte.VariantenID = VariantenID;
			}
			else
			{
				ret.artikelBezeichnung = ArtikelBezeichnung;
				ret.defaultWerte.Artikelbezeichnung = ArtikelBezeichnung;
				ret.defaultWerte.VariantenID = 0;

			}

			if (LieferantenID != 0)
			{
				ret.query += " AND r.LieferantID =" + LieferantenID;
			}
			ret.query += GültigkeitsBedingung();
			// The sort is switched off here, so rows keep database order. Quantities are converted
			// with MengenBezug.EKstamm.
			ret.LoadRabatte(Menge, MengenBezug.EKstamm, false);
			return ret;
		}
		/// <summary>
		/// Gibt die Rabatte einer Materialposition für den oberen Prozentkasten im Rabattilator zurück
		/// </summary>
		public static RabattCollection materialPositionRabatteVonRabattID(int EigenleistungID, WaWi.Artikel.Artikelstamm.Artikel Material, string ArtikelBez, int RabattID)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.MaterialEigenleistungID = EigenleistungID;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.matEingenleistungID = EigenleistungID;
			if (Material != null && Material.VariantenID > 1)
			{
				ret.artikelBezeichnung = Material.Bezeichnung;
				ret.defaultWerte.VariantenID = Material.VariantenID;
			}
			else
			{
				ret.artikelBezeichnung = ArtikelBez;
				ret.defaultWerte.Artikelbezeichnung = ArtikelBez;
				ret.defaultWerte.VariantenID = 0;
			}
			ret.query += " WHERE r.RabattID=" + RabattID;
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}
		public static RabattCollection materialPositionStaffelpreise(int EigenleistungID, WaWi.Artikel.Artikelstamm.Artikel Material, string ArtikelBez)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.MaterialEigenleistungID = EigenleistungID;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.matEingenleistungID = EigenleistungID;
			if (Material != null && Material.VariantenID > 1)
			{
				ret.artikelBezeichnung = Material.Bezeichnung;
				ret.defaultWerte.VariantenID = Material.VariantenID;
			}
			else
			{
				ret.artikelBezeichnung = ArtikelBez;
				ret.defaultWerte.Artikelbezeichnung = ArtikelBez;
				ret.defaultWerte.VariantenID = 0;
			}
			ret.query += " WHERE 1=1 ";
			ret.query += " AND (katart.barchiv=0 OR katart.barchiv IS NULL)";
			ret.LoadRabatte(decimal.Zero, MengenBezug.EKstamm);
			return ret;
		}
		public static RabattCollection materialPositionStaffelpreiseByLieferanten(int EigenleistungID, WaWi.Artikel.Artikelstamm.Artikel Material, string ArtikelBez, int LieferantenID)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.MaterialEigenleistungID = EigenleistungID;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.defaultWerte.lieferantenartikelID = LieferantenID;
			ret.matEingenleistungID = EigenleistungID;
			if (Material != null && Material.VariantenID > 1)
			{
				ret.artikelBezeichnung = Material.Bezeichnung;
				ret.defaultWerte.VariantenID = Material.VariantenID;
			}
			else
			{
				ret.artikelBezeichnung = ArtikelBez;
				ret.defaultWerte.Artikelbezeichnung = ArtikelBez;
				ret.defaultWerte.VariantenID = 0;
			}
			ret.query += " WHERE 1=1 ";
			ret.query += " AND (katart.barchiv=0 OR katart.barchiv IS NULL)";
			ret.LoadRabatte(decimal.Zero, MengenBezug.EKstamm);
			return ret;
		}

		public static void MatPositionRabatteLöschen(int Eigenleistungid)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE MatEigenleistungID=" + Eigenleistungid);
		}
		public static void MatPositionRabatteLöschen(int Eigenleistungid, int Variantenid, string Bez)
		{
			string query = "DELETE FROM rabatte WHERE MatEigenleistungID=" + Eigenleistungid;
			// Same rule as the loader: above 1, delete by variant; otherwise delete by the exact
			// description on rows without a variant.
			if (Variantenid > 1)
			{
				query += " AND VariantenID=" + Variantenid;
			}
			else
			{
				query += " AND VariantenID IS NULL AND aArtikelBez='" + DbTools.Escape(Bez) + "'";
			}
			User.Current.Datenbankverbindung.nonquery(query);
		}

		/// <summary>
		/// Returns "" for 0. "From quantity" types need fpAbMenge ≤ Menge + 0.0001, and "up to"
		/// types need fpAbMenge ≥ Menge − 0.0001. For Menge &lt; 1, "from quantity" tiers must also
		/// start below 1. Example: for 0.5, a tier from 0.5 or 0.25 matches but one from 1 does
		/// not. AND binds tighter than OR, so the two type groups form the alternatives.
		/// </summary>
		private static string MengenBedingung(decimal Menge)
		{
			if (Menge == 0)
			{
				return "";
			}
			if (Menge < 1)
			{
				return " AND ((eRabattTyp=" + RabattTyp.NachlassFestAbMenge.ID +
				" OR eRabattTyp=" + RabattTyp.FestpreisAbMenge.ID +
				" OR eRabattTyp=" + RabattTyp.RabattAbMenge.ID + ") AND r.fpAbMenge<=" + DbTools.ValueToDBValue(Menge + 0.0001M) + " AND r.fpAbMenge<1" +
				" OR (eRabattTyp=" + RabattTyp.AufschlagFestBisMenge.ID +
				" OR eRabattTyp=" + RabattTyp.FestpreisBisMenge.ID +
				" OR eRabattTyp=" + RabattTyp.AufschlagProzentBisMenge.ID + ") AND r.fpAbMenge>=" + DbTools.ValueToDBValue(Menge - 0.0001M) + ")";
			}
			else
			{
				return " AND ((eRabattTyp=" + RabattTyp.NachlassFestAbMenge.ID +
				" OR eRabattTyp=" + RabattTyp.FestpreisAbMenge.ID +
				" OR eRabattTyp=" + RabattTyp.RabattAbMenge.ID + ") AND r.fpAbMenge<=" + DbTools.ValueToDBValue(Menge + 0.0001M) +
				" OR (eRabattTyp=" + RabattTyp.AufschlagFestBisMenge.ID +
				" OR eRabattTyp=" + RabattTyp.FestpreisBisMenge.ID +
				" OR eRabattTyp=" + RabattTyp.AufschlagProzentBisMenge.ID + ") AND r.fpAbMenge>=" + DbTools.ValueToDBValue(Menge - 0.0001M) + ")";
			}
		}

		/// <summary>
		/// Gibt Bedingung für sonstige Felder für die Selektion von Einzelrabatten Artikelkategorie sind bei zurzeit nicht der Preis eines Einzelrabatts
		/// sondern werden für den Fall der Fälle auf einen Kundenlevel gemultipliziert so das im Falle eines NULLs ein Artikelrabatt leer ist und deshalb nicht übernommen wird. 
		/// </summary>
		private static string SonstigeFelderLeerBedingung()
		{
			// A category ID is accepted when it is empty or equals the stated category type value.
			// Project and manufacturer must be empty, so only plain single prices qualify.
			return " AND (r.ArtikelKategorieID IS NULL OR r.ArtikelKategorieID=" + (int)KategorienTyp.ArtikelKategorien
				+ ") AND (r.KundenKategorieID IS NULL OR r.KundenKategorieID=" + (int)KategorienTyp.KundenKategorien
				+ ") AND r.ProjektID IS NULL "
				+ " AND r.HerstellerID IS NULL ";
		}
		/// <summary>
		/// Copies every row of one techpos to another, including technology-specific ones. Variant,
		/// material and document columns are left unset on the copies.
		/// </summary>
		public static void TechnologiePositionsRabatteKopieren(int OriginalTechposID, int NewTechposID)
		{
			User.Current.Datenbankverbindung.nonquery("insert into rabatte (techposID,ArtikelKategorieID,KundenID,KundenKategorieID,LieferantenartikelID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert, bKalkulationsSperre,bTechnologiespezifisch, aAngebotNummer)" +
													  " SELECT " + NewTechposID + ",ArtikelKategorieID,KundenID,KundenKategorieID,LieferantenartikelID,LieferantID,HerstellerID,ProjektID,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpAbMenge,aBemerkung,dateVon,dateBis,eRabattTyp,eWaWiBereich,waehrungid,lieferzeit,lieferzeitWE,fpMinBestellwert, bKalkulationsSperre,bTechnologiespezifisch, aAngebotNummer FROM rabatte WHERE techposID=" + OriginalTechposID);
		}
		public static void TechnologiePositionsRabatteLöschen(int TechposID)
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE TechposID=" + TechposID);
		}
		public static RabattCollection TechnologiePositionStaffelpreise(int TechnologiePositionID, bool Technologiespezifisch)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.TechnologiePositionsID = TechnologiePositionID;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Einkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.techPosID = TechnologiePositionID;
			ret.query += " WHERE 1=1 ";
			ret.query += " AND (katart.barchiv=0 OR katart.barchiv IS NULL) ";
			if (Technologiespezifisch)
			{
				ret.query += "AND btechnologiespezifisch = 1 ";
			}
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch, false);
			return ret;
		}

		public static RabattCollection VerkaufArtikelKundenpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge, long Belegnummer = -1)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Artikel = Artikel;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			// Only rows bound to a customer or a customer category count as customer prices.
			ret.query += " WHERE r.VariantenID=" + Artikel.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID +
				" AND NOT (r.KundenID IS NULL AND r.KundenKategorieID IS NULL)";
			ret.query += Belegnummer != -1 ? " AND r.BelegNr=" + Belegnummer : "";
			ret.LoadRabatte(Menge, MengenBezug.Automatisch);
			return ret;
		}
		public static RabattCollection VerkaufArtikelKundenpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel, Kunden Kunde)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Artikel = Artikel;
			ret.defaultWerte.Kunde = Kunde;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.query += " WHERE r.VariantenID=" + Artikel.ID + " AND r.KundenID=" + Kunde.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}
		public static RabattCollection VerkaufArtikelStaffelpreise(WaWi.Artikel.Artikelstamm.Artikel Artikel)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Artikel = Artikel;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			// Only general prices without a customer or customer category are loaded.
			ret.query += " WHERE r.VariantenID=" + Artikel.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID + " AND r.KundenID IS NULL AND KundenKategorieID IS NULL";
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}
		public static RabattCollection VerkaufKundenArtikelpreise(Kunden Kunde, bool Sortieren)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Kunde = Kunde;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.query += " WHERE r.KundenID=" + Kunde.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch, Sortieren);
			return ret;
		}
		public static RabattCollection VerkaufProjektArtikelpreise(Projekt Projekt)
		{
			RabattCollection ret = new RabattCollection();
			ret.defaultWerte.Projekt = Projekt;
			ret.defaultWerte.WaWiBereich = WaWiBereich.Verkauf;
			ret.defaultWerte.RabattTyp = RabattTyp.FestpreisAbMenge;
			ret.query += " WHERE r.projektID=" + Projekt.ID + " AND eWaWiBereich=" + WaWiBereich.Verkauf.ID;
			ret.LoadRabatte(decimal.Zero, MengenBezug.Automatisch);
			return ret;
		}

		#endregion
    }
}
