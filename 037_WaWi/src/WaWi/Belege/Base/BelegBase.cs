/*
 * Abstract base for a business document (Beleg) whose header is kept as a row of the einkaufbeleg
 * table and whose positions are held in a PositionsCollection. Positions, the article positions
 * and the statistics built from them are loaded lazily on first access. Linked main documents are
 * read with SQL joins over bestellungartikelpositionen, following predecessor links up to three
 * levels. Every constructor chains through the private controller constructor, which assigns a
 * unique instance number. The creation constructor fills defaults from the WaWi setup, draws a
 * running document number, saves and registers with the controller, all inside one database
 * transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Zahlungsbedingungen;
using FormularModul;
using PersonalModul;
using ProjektModul;
using Stammdaten.Rohstoffpreise;
using Textmodul;
using WaWi.Artikel.Serials;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel;
using WaWi.Belege.Allgemein;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Stammdaten;

namespace WaWi.Belege.Base
{
	public abstract partial class BelegBase : BelegExt, IBeleg, IDatensatzExt, IDatensatz, IDatabaseRow, ILockableDatensatz2, ILockableDatensatz, ILagerbewegung, IDisposable
	{
		/// <summary>
		/// Created empty in the private constructor that every other constructor chains through, so
		/// it is never null after construction.
		/// </summary>
		readonly ZSortedList<int> gesperrteHauptBelege;
		internal BelegStatistik[] stats;
		/// <summary>
		/// enthaltenen Artikel-IDs
		/// </summary>
		public ZList<int> BsArtIDs = new ZList<int>();
		public ZList<int> LfKatIDs = new ZList<int>();

		readonly DB_Connection dbConn;
		readonly IList konsistenzfehler = new ArrayList();
		readonly User user;
		BelegController belegController;
		BruttoNetto bruttoNetto = BruttoNetto.Netto;
		BelegHistory history;
		PositionsCollection positionen;
		ArtikelPositionsCollection artikelPositionen;
		ArtikelDruckAnsicht defaultArtikelDruckAnsicht = ArtikelDruckAnsicht.Preis;
		ArtikelDruckAnsicht defaultArtikelDruckAnsichtVorbeleg = ArtikelDruckAnsicht.Preis;
		/// <summary>
		/// Hauptbelege anzusehen, die dem Beleg verbunden sind.
		/// </summary>
		HauptbelegeHelper hauptBelege;
		int defaultLieferanschriftID;
		BelegTyp belegTyp;
		TypSchlüssel typSchlüssel;
		WaWi.Artikel.Serials.ChargenVorgabe chargenVorgabe = WaWi.Artikel.Serials.ChargenVorgabe.Keine;
		WaWi.Artikel.Serials.SerialVorgabe serialVorgabe = WaWi.Artikel.Serials.SerialVorgabe.Keine;
		int angebotsstatusID = -1;
		WaWi.Geschäftspartner.Geschäftspartner firma;
		DataRowLocker2 rowLocker;
		Anschrift anschrift;
		Zahlungsbedingung zahlungsbedingung;
		User bearbeiter;
		LagerPlatz defaultLagerplatz;
		Kostenstelle defaultKostenstelle;
		Kostenstelle defaultKostenstelle2;
		Kostenstelle defaultKostenstelle3;
		Kostenstelle defaultKostenträger;
		Kostenstelle defaultKostenträger2;
		Kostenstelle defaultKostenträger3;
		Vertreter defaultVertreter1;
		Vertreter defaultVertreter2;
		ZahlungsArt zahlungsart = ZahlungsArt.Kein;
		WertEinheit gesamtGewicht = WertEinheit.GetWertEinheit(0, 19);
		public ZephirDataTable zdtGEAB;
		ZephirDate aUBestätigtAm;
		ZephirDate belegDatum;
		ZephirDate erstellt;
		ZephirDate fälligkeitsDatum;
		ZephirDate fälligkeitsDatumBestätigt;
		ZephirDate fälligkeitsDatum2;
		ZephirDate geändert;
		ZephirDate kursDatum;
		ZephirDate letzteZahlung;
		#region fields
		#region bool
		bool abgeschlossen;
		bool archiv;
		bool ausgedruckt;
		bool barzahlung;
		bool bestätigt;
		bool bezahlt;
		public bool CacheDataFromDB;
		bool datevAusgelagert;
		bool deleted;
		bool direktLieferung;
		bool disposed;
		bool geschützt;
		bool initialisiereBeleg;
		bool isFremdwährung;
		public bool IstKassenbeleg;
		bool isnew;
		bool istFix;
		bool komplettLieferung;
		bool konsignation;
		bool modified;
		bool needStatsUpdate;
		bool repariert;
		bool rechnungErhalten;
		bool rechnungexportiert;
		bool umgerechnet;
		bool verbucht;
		bool vertreterAbgerechnet;
		bool vorgangAbgeschlossen;
		bool wareErhalten;
		bool wasChanged;
		bool anschriftÄnderungsDialogAktiv = true;

		public bool ZumLöschenMarkiert;
		#endregion

		#region decimal
		decimal belegRabatt;
		decimal bereitsBezahlt;
		decimal bruttoGesamtWert;
		decimal energiekostenZuschlag;
		decimal marge;
		decimal nettoGesamtWert;
		decimal proformarechnungBetrag;
		/// <summary>
		/// Output
		/// </summary>
		decimal qStGewinnBetrag;
		/// <summary>
		/// Output
		/// </summary>
		decimal qStGwStBetrag;
		/// <summary>
		/// Output
		/// </summary>
		decimal qStMwStBetrag;
		decimal rohGesamtWertBrutto;
		decimal rohGesamtWertNetto;
		decimal rohgewinn;
		decimal wechselgeld;
		decimal skontiert1;
		decimal skontiert2;
		decimal skontoBetrag1;
		decimal skontoBetrag2;
		decimal steuerBetrag;
		#endregion

		#region double
		#endregion

		#region float
		#endregion

		#region int
		int anspID;
		int artikelpositionsAnzahl;
		int bearbeiterID;
		int betreuerID;
		int chance;
		/// <summary>
		/// Shared by all instances and only incremented under the static locker, so each new
		/// instance gets a distinct UID.
		/// </summary>
		static int counter ;
		/// <summary>
		/// Backing list for HauptbelegeIDs; an ID is added only when it is not already present, so
		/// repeated reads add no duplicates.
		/// </summary>
		private readonly List<int> list = new List<int>();

		/// <summary>
		/// Set once from the incremented counter; because the static constructor starts counter at
		/// 0 and the increment is a pre-increment, the first instance gets UID 1.
		/// </summary>
		public readonly int UID;
		int version;
		int vertragid;
		int defaultVertreterAnteil2;
		int defaultVertreterID1;
		int defaultVertreterID2;
		int chargenAddon = 1;
		int serialAddon = 1;
		int nks_Währung = 2;
		int rechnunggeschäftspartnerID = -1;
		int rechnungansprID = -1;
		#endregion

		#region long
		long belegnummer;
		long orignummer;
		#endregion

		#region object
		static object locker = new object();
		#endregion

		#region string
		public static readonly string abr_tsr;
		string belegnummer2 = "";
		string fakturahinweis = "";
		string lieferantenAnsp = "";
		string lieferantenBez = "";
		string lieferantenBez2 = "";
		string lieferantenBez3 = "";
		string notizen = "";
		string objektBezeichnung = "";
		string ortName;
		string warningMessage = "";
		string rechnungAnspBez = "";
		string gaebFormat;
		#endregion

		#region Referenzen
		WaWi.Geschäftspartner.Geschäftspartner rechnunggeschäftspartner;
		Geschäftspartner.Ansprechpartner.Ansprechpartner rechnungansp;
		#endregion
		#endregion

		/// <summary>
		/// Jagged array filled in the static constructor; each inner array lists document types in
		/// a fixed order, and the same type can appear in several sequences.
		/// </summary>
		static BelegTyp[][] überführungsArten;

		public abstract string GeschäftspartnerBez { get; }

		protected abstract WaWi.Geschäftspartner.Geschäftspartner GeschäftspartnerLaden(int ID);

		/// <summary>
		/// Runs Dispose, then detaches from the controller if one is still referenced.
		/// </summary>
		~BelegBase()
		{
			Trace.WriteLine("FINALIZE " + TRACE_Kennung(), "><<°>");
			Dispose();

			if (belegController != null)
			{
				_RemoveBelegController_();
			}
		}

		private WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung wawieinrichtung;

		int fixeLieferanschriftID;

		int geschäftspartnerID = -1;

		int kostenstelleID = -1;
		int kostenstelleID2 = -1;
		int kostenstelleID3 = -1;
		int kostenträgerID = -1;
		int kostenträgerID2 = -1;
		int kostenträgerID3 = -1;

		KonsistenzFehlerTyp fehlerTypen;
		List<Stammdaten.Rohstoffpreise.Rohstoffpreis> tempRohstoffpreiseList = new List<Stammdaten.Rohstoffpreise.Rohstoffpreis>();

		int lieferantennummer;

		LieferanschriftCollection lieferAnschriften;
		int ortID;


		decimal[] stSchlGesamtWert = new decimal[3];
		decimal[] stSchlSteuerBeträge = new decimal[3];

		WaWi.Belege.Interfaces.Steuerschlüsselwrapper stSchl = new WaWi.Belege.Interfaces.Steuerschlüsselwrapper();
		int positionsnummernSchrittweite;
		int preisliste;
		static decimal konsistenzprüfungstoleranz;

		int projektID;
        ProjektModul.Projekt projekt;
		Ansprechpartner ansp;
		Personal betreuer;


		private WaWi.Belege.BaseGUI.BelegeFormularBase belegeForm;
		public bool neuladen = true;
		/// <summary>
		/// Lazily builds the collection, which hands back the matching article-position collection
		/// through its out parameter so both stay paired. Only a document that is not new loads its
		/// positions from the database and refreshes statistics. A failure is recorded as a warning
		/// of type Anderes and then rethrown.
		/// </summary>
		public PositionsCollection Positionen
		{
			get
			{
				if (positionen == null)
				{
					try
					{
						 positionen = new PositionsCollection(this , out artikelPositionen);
						if (!isnew)
						{
							LadePositionen();
							UpdateStats(true);
						}
					}
					catch (Exception ex)
					{
						AddWarning(ex.ToString(), KonsistenzFehlerTyp.Anderes);
						throw;
					}
				}

				return positionen;
			}
		}

		/// <summary>
		/// Has two paths. If no collection exists yet, it is built exactly as in Positionen. If
		/// positions already exist without an article view, that view is derived from them through
		/// GetArtikelPositionCollection.
		/// </summary>
		public ArtikelPositionsCollection ArtikelPositionen
		{
			get
			{
				if (artikelPositionen == null)
				{
					if (positionen == null)
					{
						try
						{
							positionen = new PositionsCollection(this, out artikelPositionen);

							if (!IsNew)
							{
								LadePositionen();
								UpdateStats(true);
							}
						}
						catch (Exception ex)
						{
							AddWarning(ex.ToString(), KonsistenzFehlerTyp.Anderes);
							throw;
						}
					}
					else
					{
						artikelPositionen = positionen.GetArtikelPositionCollection();
					}
				}

				return artikelPositionen;
			}
		}

		BelegStatistik[] belegStat;

		public BelegStatistik BelegStat_BW
		{
			get
			{
				if (belegStat == null)
				{
					// The statistics are computed once from the article positions and cached;
					// index 0 holds the document-currency values and index 1 the main-currency
					// values. These getters read the article positions through the property, so
					// positions are loaded on first access.
					belegStat = GesamtWerteAktualisieren(ArtikelPositionen.Items);
				}

				return belegStat[0];
			}
		}

		/// <summary>
		/// Shares the cached array with BelegStat_BW, so whichever getter runs first computes both
		/// entries.
		/// </summary>
		public BelegStatistik BelegStat_MW
		{
			get
			{
				if (belegStat == null)
				{
					belegStat = GesamtWerteAktualisieren(ArtikelPositionen.Items);
				}

				return belegStat[1];
			}
		}
		/// <summary>
		/// Filled only while neuladen is true, and otherwise returned as it stands. A document that
		/// counts as a main document contributes its own ID. For a return document this means
		/// IstRetoureHauptbeleg() returns 1; for other types BelegTypen.IsHauptbeleg decides. Any
		/// other document collects the order IDs reached through its own article positions.
		/// </summary>
		public List<int> HauptbelegeIDs
		{
			get
			{
				if (neuladen)
				{
					if (BelegTypen.IsRetourebeleg(belegTyp) ? IstRetoureHauptbeleg() == 1 : BelegTypen.IsHauptbeleg(belegTyp))
					{
						if (!list.Contains(ID))
						{
							list.Add(ID);
						}
					}
					else
					{
						// Order positions whose eFolgeverarbeitungsTyp is 3 are excluded. IFNULL
						// maps a missing value to 0, so those rows are kept.
						string query = @"SELECT DISTINCT bap.BestellungID
 FROM einkaufbeleg eb
 JOIN einkaufartikelpositionen eap ON eb.BelegID=eap.BelegID
 JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID AND IFNULL(bap.eFolgeverarbeitungsTyp,0)<>3
 WHERE eb.BelegID=" + belegID;
						using (var dr = dbConn.getResultReaderEx(query))
						{
							while (dr.Read())
							{
								int id = dr.GetInt32(0);
								if (!list.Contains(id))
								{
									list.Add(id);
								}
							}
						}
					}
				}

				return list;
			}
		}

		/// <summary>
		/// Uses the client's currency unless printing in document currency is set, in which case
		/// the document's own currency is returned.
		/// </summary>
		public Währung AnzeigeWährung =>
			!DruckInBelegwährung
				? Währung.GetByID(User.Current.Mandant.WährungID)
				: Währung;

		/// <summary>
		/// Re-queried on every read, with no caching. The LEFT JOIN chain follows
		/// VorgaengerArtikelPositionenID from bap1 up to bap4, so each row holds up to four order
		/// IDs from newest to oldest. A main document joins its own positions directly, so column 0
		/// is the document's own ID.
		/// </summary>
		public List<int> HauptbelegeIDs_Komplett
		{
			get
			{
				string query = @"SELECT DISTINCT bap1.BestellungID,bap2.BestellungID,bap3.BestellungID,bap4.BestellungID
 FROM einkaufbeleg eb
";

				bool istHauptbeleg_ = BelegTypen.IsRetourebeleg(belegTyp) ? IstRetoureHauptbeleg() == 1 : BelegTypen.IsHauptbeleg(belegTyp);

				if (istHauptbeleg_)
				{
					query += @" JOIN bestellungartikelpositionen bap1 ON eb.BelegID=bap1.BestellungID AND IFNULL(bap1.eFolgeverarbeitungsTyp,0)<>3
";
				}
				else
				{
					query += @" JOIN einkaufartikelpositionen eap ON eb.BelegID=eap.BelegID
 JOIN bestellungartikelpositionen bap1 ON eap.BestellungArtikelPositionenID=bap1.BestellungArtikelPositionenID AND IFNULL(bap1.eFolgeverarbeitungsTyp,0)<>3
";
				}
				
				query += @" LEFT JOIN bestellungartikelpositionen bap2 ON bap1.VorgaengerArtikelPositionenID=bap2.BestellungArtikelPositionenID AND IFNULL(bap2.eFolgeverarbeitungsTyp,0)<>3
 LEFT JOIN bestellungartikelpositionen bap3 ON bap2.VorgaengerArtikelPositionenID=bap3.BestellungArtikelPositionenID AND IFNULL(bap3.eFolgeverarbeitungsTyp,0)<>3
 LEFT JOIN bestellungartikelpositionen bap4 ON bap3.VorgaengerArtikelPositionenID=bap4.BestellungArtikelPositionenID AND IFNULL(bap4.eFolgeverarbeitungsTyp,0)<>3
 WHERE eb.BelegID=" + belegID;

				List<int> result = new List<int>();
				using (var dr = dbConn.getResultReaderEx(query))
				{
					while (dr.Read())
					{
						int id = 0;
						// Main documents start at column 1 to skip their own ID. Reading stops at
						// the first NULL, because every later join in the chain is then NULL too.
						// Example: for a non-main document, a row (5, 3, NULL, NULL) adds 5 and 3.
						// For a main document, a row (10, 7, NULL, NULL) adds only 7.
						for (int i = (istHauptbeleg_) ? 1 : 0; i < 4; i++)
						{
							if (dr.IsDBNull(i)) break;

							id = dr.GetInt32(i);
							if (!result.Contains(id))
							{
								result.Add(id);
							}
						}
					}
				}

				return result;
			}
		}


		/// <summary>
		/// Creates a weak controller on first use if none is set.
		/// </summary>
		public BelegController Belegcontroller => belegController ?? (belegController = BelegController.CreateBelegControllerWeak());

		public BelegeFormularBase BelegeForm
		{
			get
			{
				return belegeForm;
			}

			set
			{
				belegeForm = value;
			}
		}

		public IEnumerable Konsistenzfehler => konsistenzfehler;

		public KonsistenzFehlerTyp KonsistenzFehlerTypen => fehlerTypen;

		public ArtikelDruckAnsicht DefaultArtikelDruckAnsicht
		{
			get { return defaultArtikelDruckAnsicht; }
			// A history entry is written only when the wrapped enum IDs differ. The value is
			// assigned in either case.
			set
			{
				if (((EnumWrapper)defaultArtikelDruckAnsicht).ID != ((EnumWrapper)value).ID)
				{
					History.LogUpdate(Sprachtools.Translate("Druckeinstellung"));
				}

				defaultArtikelDruckAnsicht = value;
			}
		}

		public ArtikelDruckAnsicht DefaultArtikelDruckAnsichtVorbeleg
		{
			get { return defaultArtikelDruckAnsichtVorbeleg; }
			set
			{
				if (((EnumWrapper)defaultArtikelDruckAnsichtVorbeleg).ID != ((EnumWrapper)value).ID)
				{
					History.LogUpdate(Sprachtools.Translate("Druckeinstellung"));
				}

				defaultArtikelDruckAnsichtVorbeleg = value;
			}
		}

		public List<Stammdaten.Rohstoffpreise.Rohstoffpreis> TempRohstoffpreiseList => tempRohstoffpreiseList;

		/// <summary>
		/// typbezogene Einzeleinrichtung
		/// </summary>
		public WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung Wawieinrichtung
		{
			get
			{
				if (wawieinrichtung == null)
				{
					wawieinrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
				}

				return wawieinrichtung;
			}
		}

		public BelegDruckeinstellungen BelegDruckeinstellungen
		{
			get
			{
				    return belegDruckeinstellungen; 
				}
			set
			{
				// Same pattern as the print-view setters: history is logged only on a real change,
				// and the value is always stored.
				if (((EnumWrapper)belegDruckeinstellungen).ID != ((EnumWrapper)value).ID)
				{
					History.LogUpdate(Sprachtools.Translate("Druckeinstellung"));
				}

				belegDruckeinstellungen = value;
			}
		}

        private bool SuperPosModus { get;
	        set; }
		/// <summary>
		/// The history object is created on first access and bound to this document.
		/// </summary>
		public History History => history ?? (history = new BelegHistory(this));
		public Preisbasis PreisbasisÜberführung
		{
			get { return preisbasisÜberführung; }
			set { preisbasisÜberführung = value; }
		}

		public override BruttoNetto BruttoNetto
		{
			get
			{
				return bruttoNetto;
			}

			set
			{
				// Logged before assignment so the old and the new value are both still available.
				History.OnUpdateValue(Sprachtools.Translate("Bezug"), bruttoNetto, value);
				bruttoNetto = value;
			}
		}


		public override BelegTyp BelegTyp => belegTyp;

		public TypSchlüssel TypSchlüssel
		{
			get
			{
				return typSchlüssel;
			}

			set
			{
				typSchlüssel = value;
			}
		}


		public HauptbelegeHelper HauptBelege
		{
			get
			{
				// Reading ArtikelPositionen forces positions to load before the helper is built;
				// the value itself is discarded.
				var dummy = ArtikelPositionen.ROCK_ME_AMADEUS;

				// The helper is built once and seeded from HauptbelegeIDs, so later changes to
				// that list do not reach it.
				if (hauptBelege == null)
				{
					hauptBelege = new HauptbelegeHelper(this);
					hauptBelege.AddRange(HauptbelegeIDs);
				}

				return hauptBelege;
			}
		}


		readonly EinkaufbelegTable table = Tables.Einkaufbeleg;

		static BelegBase()
		{
			#region überführungsarten
			überführungsArten = new[]
			{
				new[]
				{
					BelegTyp.Bestellung,
					BelegTyp.Wareneingang,
					BelegTyp.Wareneingangsschein,
					BelegTyp.Eingangsrechnung
				},
				new[]
				{
					BelegTyp.Rückgabeauftrag,
					BelegTyp.Rücksendeprüfung,
					BelegTyp.Rücksendeschein,
					BelegTyp.Lieferantengutschrift
				},
				new[]
				{
					BelegTyp.Bestellung,
					BelegTyp.Wareneingang,
					BelegTyp.Wareneingangsschein,
					BelegTyp.Rücksendeprüfung,
					BelegTyp.Rücksendeschein,
					BelegTyp.Lieferantengutschrift
				},
				new[]
				{
					BelegTyp.Bestellung,
					(BelegTyp)1073741837,
					(BelegTyp)1073741824
				},
				new[]
				{
					BelegTyp.Bestellung,
					BelegTyp.Stornobestellung
				},
				new[]
				{
					BelegTyp.Rahmenbestellung,
					BelegTyp.Stornobestellung
				},
				new[]
				{
					BelegTyp.Rückgabeauftrag,
					BelegTyp.Stornobestellung
				},
				new[]
				{
					BelegTyp.Auftrag,
					BelegTyp.Rüstschein,
					BelegTyp.Lieferschein,
					BelegTyp.Barrechnung
				},
				new[]
				{
					BelegTyp.Auftrag,
					BelegTyp.Kundenbeistellung,
					BelegTyp.Fertigungsauftrag,
					BelegTyp.Rüstschein,
					BelegTyp.Lieferschein,
					BelegTyp.Barrechnung
				},
				new[]
				{
					BelegTyp.Ruecklieferschein,
					BelegTyp.Rüstschein,
					BelegTyp.Lieferschein
				},
				new[]
				{
					BelegTyp.Lieferschein,
					BelegTyp.Retoure,
					BelegTyp.Ruecklieferschein,
					BelegTyp.Retourenprüfung,
					BelegTyp.Gutschrift
				},
				new[]
				{
					BelegTyp.Ruecklieferschein,
					BelegTyp.Retourenprüfung,
					BelegTyp.Rüstschein,
					BelegTyp.Lieferschein
				},
				new[]
				{
					BelegTyp.Auftrag,
					BelegTyp.Stornoauftrag
				},
				new[]
				{
					BelegTyp.Rahmenauftrag,
					BelegTyp.Stornoauftrag
				},
				new[]
				{
					BelegTyp.Retoure,
					BelegTyp.Stornoauftrag
				},
				new[]
				{
					BelegTyp.Barrechnung,
					BelegTyp.Barrechnung
				}
			};
			#endregion

			// The first UID handed out is 1, since the private constructor pre-increments counter.
			counter = 0;
			// Yields the text "(3,1)".
			abr_tsr = string.Format("({0},{1})", 3, 1);
		}

		/// <summary>
		/// Passes no controller and no token, so the private constructor falls back to a weak
		/// controller.
		/// </summary>
		protected BelegBase(BelegTyp BelegTyp)
			: this(BelegTyp, null, null, 0)
		{
		}

		protected BelegBase(int BelegID)
			: this(BelegID, null)
		{
		}

		/// <summary>
		///     Ladekonstruktor
		/// </summary>
		/// <param name="BelegID"></param>
		/// <param name="Belegcontoller"></param>
		protected BelegBase(int BelegID, BelegController Belegcontoller)
			: this(Belegcontoller)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			belegID = BelegID;

			// The locker is created after belegID is assigned, and the document is registered with
			// the controller before its header is loaded.
			rowLocker = CreateDataRowLocker();

			belegController.Add_or_Replace_Beleg(this, false);
			// Marks statistics for refresh before LadeBelegkopf reads the header.
			needStatsUpdate = true;
			LadeBelegkopf(true);
		}

		/// <summary>
		///     Basiskonstruktor zum Anlegen neuer Belege
		/// </summary>
		/// <param name="BelegTyp"></param>
		/// <param name="Belegcontoller"></param>
		protected BelegBase(BelegTyp BelegTyp, BelegController Belegcontoller)
			: this(BelegTyp, Belegcontoller, null, 0)
		{

		}

		/// <summary>
		/// The lock around the increment keeps UIDs distinct when instances are built on several
		/// threads. A null controller argument is replaced by a new weak controller.
		/// </summary>
		private BelegBase(BelegController Belegcontroller)
		{
		    lock (locker)
		    {
		        UID = ++counter;
		    }

			Gesamtgewicht = WertEinheit.GetWertEinheit(0, 19);
			AnschriftÄnderungsDialogAktiv=true;
			belegController = Belegcontroller ?? BelegController.CreateBelegControllerWeak();
			gesperrteHauptBelege = new ZSortedList<int>();
		}

		/// <summary>
		///     Konstruktor zum Anlegen neuer Belege
		/// </summary>
		/// <param name="belegTyp"></param>
		protected BelegBase(BelegTyp belegTyp, BelegController Belegcontoller, Token Token,
			[Optional] TypSchlüssel Typschlüssel)
			: this(Belegcontoller)
		{
			isnew = true;
			// History stays disabled while the property setters below assign defaults, several of
			// which log history entries. It is re-enabled only just before LogCreation, so a new
			// document starts with a single creation entry.
			History.Enabled = false;
			user = User.Current;
			this.belegTyp = belegTyp;
			dbConn = user.Datenbankverbindung;
			// A new document starts with empty collections and loads nothing.
			positionen = new PositionsCollection(this, out artikelPositionen);
			IDbTransaction transaction = null;

			try
			{
				// Every step through the default delivery address runs in this transaction, and
				// any exception rolls all of it back.
				transaction = dbConn.BeginTransaction();
				var ein = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();

				// Purchase documents take the EK payment and cost-centre defaults from the setup;
				// all other types take the VK defaults.
				if (BelegTypen.IsEinkaufbeleg(this.belegTyp))
				{
					Zahlungsart = ein.EKZahlungsart;
					Zahlungsbedingung = ein.EKZahlungsbedingung;
					DefaultKostenstelle = ein.DefaultKSTEK;
					DefaultKostenträger = ein.DefaultKTREK;
				}
				else
				{
					Zahlungsart = ein.VKZahlungsart;
					Zahlungsbedingung = ein.VKZahlungsbedingung;
					DefaultKostenstelle = ein.DefaultKSTVK;
					DefaultKostenträger = ein.DefaultKTRVK;
				}

				// Dates come from the database server clock, not the local one, so that all
				// creation dates share one time source.
				var now = new ZephirDate(dbConn.GetDateTime());
				BelegDatum = now;
				FälligkeitsDatum = now;
				// Called after FälligkeitsDatum is seeded with the document date, so the
				// calculation starts from a set value.
				FälligkeitsDatumBerechnen();
				erstellt = now;
				geändert = now;
				Bearbeiter = User.Current;
				anschrift = new Anschrift();

				//belegnummer
				int nummernID = ein.Nummernvergabeart.ID;
				// The second copy is passed by reference. If GetLaufendeNummer changes the
				// numbering type, the setup is updated and saved with the returned type. Example:
				// setup ID 1 and returned ID 2 switch the setup to 2.
				int nummernID2 = ein.Nummernvergabeart.ID;
				// The running number comes back as text and is parsed to long. A non-numeric
				// result throws, which rolls back the transaction.
				belegnummer =
					long.Parse(Laufnummer.GetLaufendeNummer(GetNummernBez(), Tables.Einkaufbeleg, Tables.Einkaufbeleg.BelegNummer, Tables.Einkaufbeleg.BelegTyp, (int)(BelegTyp), now,
										  ref nummernID2));

				if (nummernID != nummernID2)
				{
					ein.QueryEditmode();
					ein.Nummernvergabeart = Nummervergabe.GetByID(nummernID2);
					ein.Save();
					ein.LeaveEditmode();
				}

				// Keeps the first assigned number alongside belegnummer.
				orignummer = belegnummer;

                // The null-conditional check means a missing controller argument simply keeps the
                // document's own type.
                BelegtypDruckparameter druckParams = ein.GetBelegtypDruckparameter(((this.belegTyp == BelegTyp.Barrechnung) && (Belegcontoller?.Name == "KassenBelegEditFormular")) 
                    ? BelegTyp.Kassenbon 
                    : this.belegTyp); //Kassenbon-Ausdruck mit Rechnungseinstellungen

				DefaultArtikelDruckAnsicht = druckParams.ArtikelDruckAnsicht;
				DefaultArtikelDruckAnsichtVorbeleg = druckParams.ArtikelDruckAnsichtVorbeleg;
				BelegDruckeinstellungen = druckParams.BelegDruckeinstellungen;

				typSchlüssel = Typschlüssel;

				// For a down-payment invoice this overrides the passed key. The flag is ORed in,
				// so other print flags are kept. The field is written directly, which bypasses the
				// setter's history logging.
				if (IsAbschlagsrechnung(this))
				{
					typSchlüssel = TypSchlüssel.Vorzeichenumkehr;
					belegDruckeinstellungen |= BelegDruckeinstellungen.ManuellePositionsnummern;
				}


			
				var lei = LagerEinrichtung.GetEinrichtung();
				// The setup is reloaded so the standard warehouse reflects current data.
				lei.Reload();

				if (this.BelegTyp == BelegTyp.Retoure || this.BelegTyp == BelegTyp.Servicebeleg)
				{
					// Return and service documents prefer the repair warehouse and fall back to
					// the standard warehouse when none is set.
					DefaultLagerplatz = ein.ReparaturLager ?? lei.Standardlager;
				}
				else
				{
					DefaultLagerplatz = lei.Standardlager;
				}

				PositionsnummernSchrittweite = ein.PositionsnummernSchrittweite;
				Währung = User.Current.Mandant.Währung;
				Kurs = Währung.FremdwährungsKurs;
				IsFremdwährung = false;
				// The document is saved inside the transaction before it is registered with the
				// controller.
				Save(Token);
				Trace.WriteLine("CREATE BELEG " + TRACE_Kennung() + " : " + belegController.TRACE_Kennung(), "><<°>");

				// Only a return value of 2 triggers a controller SYNC; other results need no
				// further step.
				switch (belegController.Add_or_Replace_Beleg(this, false))
				{
					case 2:
						belegController.SYNC();
						break;
				}


				// Only purchase main documents that are not return orders get a default delivery
				// address, built from the client's address and company name.
				if (BelegTypen.IsHauptbeleg(this.belegTyp) && BelegTypen.IsEinkaufbeleg(this.belegTyp) && !BelegTypen.IstRückgabeauftrag(this.belegTyp))
				{
					var lieferanschrift = new Lieferanschrift(this, user.Mandant.Anschrift)
					{
						Bezeichnung = user.Mandant.Firma1,
						IsDefault = true,
					};

					lieferanschrift.Save();
				}
				History.Enabled = true;
				History.LogCreation();
				transaction.Commit();
				// Set after commit, from the decimal places of the chosen currency.
				NksBelegwährung = Währung.Nachkommastellen;
			}
			catch (Exception ex)
			{
				// The transaction is null if BeginTransaction itself failed, hence the
				// null-conditional rollback before the exception is rethrown.
				transaction?.Rollback();

				throw ex;
			}
			
		}
    }
}
