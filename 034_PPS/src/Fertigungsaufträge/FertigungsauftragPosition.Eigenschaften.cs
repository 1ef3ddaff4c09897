using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using System.Windows.Forms;
using PPS.Fertigungsaufträge.Fremdleistung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Arbeitsgänge;
using WaWi.Artikel.Lagerverwaltung;
using PPS.Betriebsmittel;


namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Summary description for FertigungsauftragPosition.
	/// </summary>
	public partial class FertigungsauftragPosition : DatabaseLibrary.Base.ILockableDatensatz, DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow, IFertigungsauftragPosition, IFertigungsauftragPositionLight, WindowsControlLibrary.Interfaces.IFertigungsauftragPositionWCL
	{
        #region properties

		public PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase TechPosMatzuordnung
		{
			get
			{
				// Only material and sub-assembly positions under a parent and with a stored
				// assignment ID can resolve an assignment. Everything else yields null.
				if (techposmatID == 0
					|| OberPositionID == 0
					|| (Typ != WindowsControlLibrary.Interfaces.FAPositionsTyp.Material
					&& Typ != WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie))
				{
					return null;
				}
				// The cached routing step is preferred, so the TechPosition getter and its
				// collection scan run only when nothing is cached.
				var techPos = techPosition == null ? TechPosition : techPosition;
				if (techPos != null)
				{
					if (Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material)
					{
						foreach (MaterialPosition matpos in techPos.MaterialCollection)
						{
							// The fallback clause compares against techposmatID == 0. The guard
							// above has already returned for that value, so in practice only the
							// ID match decides.
							if (matpos.MatZuOrdnungID == techposmatID
								|| (techposmatID == 0 && TechPosID == matpos.TechPosID
								&& this.WaWiArtikel.ID == matpos.VariantenID))
							{
								return matpos;
							}
						}
					}
					// Material positions search MaterialCollection and sub-assembly (Technologie)
					// positions search BaugruppenCollection. No match in either yields null.
					if (Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
					{
						foreach (BaugruppenPosition bgpos in techPos.BaugruppenCollection)
						{
							if (bgpos.MatZuOrdnungID == techposmatID
								|| (techposmatID == 0 && TechPosID == bgpos.TechPosID
								&& this.WaWiArtikel.ID == bgpos.VariantenID))
							{
								return bgpos;
							}
						}
					}
				}
				return null;
			}
		}

		public bool IsKundenbeistellung
		{
			get
			{
				if (this.TechPosMatzuordnung == null)
				{
					return false;
				}
				return this.TechPosMatzuordnung.IsKundenbeistellung;
			}
		}

		/// <summary>
		/// Holt oder setzt die Bezeichnung
		/// Wenn der Datensatz als versteckt (IsHidden = true) gilt, dann die gelöschten Daten (GELÖSCHT:...).
		/// Wenn die Bezeichnung null ist, und die Position eine Hauptposition, also eine Technologie Position ist,
		/// dann ist die Bezeichnung der Technologie Bezeichnung.
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				// For a hidden position the text from the deleted-record data overwrites the field
				// on every read.
				if (this.IsHidden)
				{
					this.bezeichnung = this.gelöschteFAPDaten.Bezeichnung1;
				}
				// The fallback is cached in the field, so later changes to the routing's name are
				// not picked up until the field is reset.
				if (this.bezeichnung == null && IstHauptPosition)
				{
					this.bezeichnung = this.FEAuftrag.Technologie.Bezeichnung;
				}
				return this.bezeichnung;
			}
			set
			{
				if (this.IsHidden)
				{
					this.bezeichnung = this.gelöschteFAPDaten.Bezeichnung1;
				}
				else
				{
					this.bezeichnung = value;
				}
			}
		}


		/// <summary>
		/// Holt oder setzt die Bezeichnung 2.
		/// Wenn der Datensatz als versteckt (IsHidden = true) gilt, dann die gelöschten Daten (GELÖSCHT:...).
		/// Wenn die Bezeichnung 2 null ist, und die Position eine Hauptposition, also eine Technologie Position ist,
		/// dann ist die Bezeichnung 2 die Beschreibung der Standardvariante des Basisartikels der Technologie.
		/// </summary>
		public string Bezeichnung2
		{
			get
			{
                // Any exception in the lookup chain (order, routing, base article, default
                // variant, article) is swallowed, and the value falls back to an empty string
                // below.
                try
                {
                    if (this.IsHidden)
                    {
                        this.bezeichnung2 = this.gelöschteFAPDaten.Bezeichnung2;
                    }
                    if (this.bezeichnung2 == null && IstHauptPosition)
                    {
                        this.bezeichnung2 = this.FEAuftrag.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
                    }
                    else if (this.bezeichnung2 == null)
                    {
                        if (typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie
                            || typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material)
                        {
                            bezeichnung2 = this.WaWiArtikel.Beschreibung;
                        }
                    }
                }
                catch
                {
                }

                // Callers never receive null from this getter. A missing text reads as "".
                if (this.bezeichnung2 == null)
                {
                    return "";
                }
				return this.bezeichnung2;
			}
			set
			{
				// A hidden position ignores the assigned value and takes Bezeichnung2 of the
				// deleted data.
				if (this.IsHidden)
				{
					this.bezeichnung2 = this.gelöschteFAPDaten.Bezeichnung2;
				}
				else
				{
					this.bezeichnung2 = value;
				}
			}
		}

		/// <summary>
		/// Holt oder setzt AG Soll Menge.
		/// Die AG Soll Menge wird zum Berrechnen der Zusammengesetzten Sollmenge einer Position verwendet
		/// {@link #MengeGesamt()}.
		/// </summary>
		public decimal MengeAGSoll
		{
			get
			{
				return this.mengeAGSoll;
			}
			set
			{
				this.mengeAGSoll = value;
			}
		}


		/// <summary>
		/// Holt oder setzt AG Soll Menge Nur Variabel.
		/// </summary>
		public decimal MengeAGSollNurVariabel
		{
			get
			{
				return this.mengeAGSollNurVariabel;
			}
			set
			{
				this.mengeAGSollNurVariabel = value;
			}
		}

		/// <summary>
		/// Holt die Gesamtmenge der Position.
		/// Berechnet sich aus Soll Menge + Zusatzmenge.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeGesamt
		{
			get
			{
				// The WertEinheit operator is applied to the two quantities. For a main position
				// Zusatzmenge equals SollMenge, so the result is twice SollMenge. For example,
				// SollMenge 10 gives 20.
				return SollMenge + Zusatzmenge;
			}
		}

		/// <summary>
		/// Holt oder setzt die Erzeugte Menge der Position.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeEF
		{
			get
			{
				return fpMengeEF;
			}
			set
			{
				this.fpMengeEF = value;
			}
		}


		/// <summary>
		/// Holt oder setzt die Ist Menge der Position.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeFF
		{
			get
			{
				return fpMengeFF;
			}
			set
			{
				this.fpMengeFF = value;
			}
		}

		/// <summary>
		/// Holt oder setzt die Lager Menge der Position.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeLager
		{
			get
			{
				return fpMengeLager;
			}
			set
			{
				this.fpMengeLager = value;
			}
		}

		/// <summary>
		/// Prüft, ob das Objekt im Speicher liegt, aber noch nicht in der Datenbank.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return this.isNew;
			}
		}

		/// <summary>
		/// Prüft, ob der Fertigungsauftrag seit dem letzten laden aus der Datenbank geändert wurde.
		/// </summary>
		public bool Modified
		{
			get
			{
				return this.isModified;
			}
		}

		/// <summary>
		/// Prüft, ob der Fertigungsauftrag seit dem laden aus der Datenbak gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return this.isDeleted;
			}
		}

		/// <summary>
		/// Holt oder setzt die Bemerkung der Position
		/// </summary>
		public string Bemerkungen
		{
			get
			{
				return this.bemerkungenRtf;
			}
			set
			{
				this.bemerkungenRtf = value;
			}
		}

		/// <summary>
		/// Holt oder setzt die Fixen Kosten. Dieser Wert ist in der Datenbank nicht unbedingt wahr.
		/// Um immer die korrekten Kosten zu ermitteln verwende {@link #KostenFixEKPreis()} bzw.
		/// {@link #KostenGesamtEKPreis()}.
		/// </summary>
		public decimal FixeKosten
		{
			get
			{
				return this.fixeKosten;
			}
			set
			{
				this.fixeKosten = value;
			}
		}

		/// <summary>
		/// Gets or sets the text that will be stored in the cache by the {@link #KurzText()} method.
		/// The cache is used when you work offline and by the Druckengine.
		/// </summary>
		internal string KurzTextCache
		{
			set
			{
				this.kurzTextCache = value;
			}
			get
			{
				return this.kurzTextCache;
			}
		}

		/// <summary>
		/// Gets or sets an cache for the quote data from the database quotation.
		/// </summary>
		internal decimal KostenCacheEKP
		{
			get
			{
				return kostenCacheEKP;
			}
			set
			{
				this.kostenCacheEKP = value;
			}
		}

		/// <summary>
		/// Gets or sets an cache for the quote data from the database quotation.
		/// <p>
		/// If the cache is null the getter returns an empty list.
		/// </summary>
		internal ArrayList FlRabattCache
		{
			get
			{
				// A missing cache yields a fresh empty list on each read. Items added to that list
				// are not kept.
				if (this.flRabattCache == null)
				{
					return new ArrayList();
				}
				else
				{
					return this.flRabattCache;
				}
			}
			set
			{
				this.flRabattCache = value;
			}
		}

		/// <summary>
		/// Gets or sets cache for Zusatzdaten from the database quotation.
		/// The data are set on the INSERT and the UPDATE.
		/// </summary>
		internal MatZuordnungBaseDaten TechPosMatZuoCache
		{
			get
			{
				// The assignment data is loaded on first access, and only for sub-assembly and
				// material positions with a positive assignment ID.
				if (this.techPosMatZuoCache == null && TechPosMatZuordnungID > 0)
				{
					if (this.typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie
						|| this.typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material)
					{
						this.techPosMatZuoCache = MatZuordnungBaseDaten.Load(TechPosMatZuordnungID);
					}
				}
				return this.techPosMatZuoCache;
			}
			set
			{
				this.techPosMatZuoCache = value;
			}
		}


		/// <summary>
		/// Gets or sets the StammtechnologieID of the position.
		/// <p>
		/// It is used to search for instances of the technology.
		/// </summary>
		internal int StammtechnologieID
		{
			get
			{
				return this.stammtechnologieID;
			}
			set
			{
				this.stammtechnologieID = value;
			}
		}

		/// <summary>
		/// Determine Stammtechnologie-ID of the position.
		/// <p>
		/// Note: It is possible to create more positions of the same technology which
		/// would cause endless loops. Due to this the root position only is called.
		/// The root of an technology can not be used more than once in an order.
		/// {@link FEAuftrag#PositionHinzufügen(PPS.Planning.Technologies.Technology, bool)}
		/// </summary>
		internal void StammtechnnologieIDauslesen()
		{
			// Only sub-assembly positions whose ID is not yet known are looked up. The recursion
			// then visits all sub-positions, so calling it on a root fills the whole tree.
			if (typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie && this.komponentenID > 0
				&& this.stammtechnologieID == 0)
			{
				this.stammtechnologieID = PPS.Planung.Technologien.Technologie.StammtechnologieID_DBCached(this.komponentenID);
			}
			foreach (FertigungsauftragPosition fap in this.unterPositionen)
			{
				fap.StammtechnnologieIDauslesen();
			}
		}

		/// <summary>
		/// Gets or sets the Positions's Techpos which will be used in Synchronize Method from FEAuftrag.
		/// <p>
		/// This value is not stored in the database. After load, it is 0 and remains
		/// so until some action starts the synchronisation.
		/// </summary>
		internal int SynchronisierenMitTechPos
		{
			get
			{
				return synchronisierenMitTechPos;
			}
			set
			{
				this.synchronisierenMitTechPos = value;
			}
		}

		/// <summary>
		/// Holt die ID der Einordnung der Position.
		/// <p>
		/// Über dieses Feld kann auf der Datenbank die Einordnung der Position abgefragt werden.
		/// </summary>
		public int OberPositionID
		{
			get
			{
				return this.oberPositionID;
			}
		}

		/// <summary>
		/// Holt oder Setzt die Ordnende Position der Position.
		/// Diese verweist auf die Übergeordnete Position (Bsp: Bei einem Arbeitsgang ist das die Technologie Position von der der Arbeitsgang von ist).
		/// <p>
		/// Beim setzen muss dran gedacht werden, dass Die UnterPositionen der Oberposition
		/// und die UberPosition der Position noch aktualisiert werden muss ober dieser Wert
		/// verändert wird.
		/// </summary>
		public FertigungsauftragPosition OberPosition
		{
			get
			{
				return this.oberPosition;
			}
			set
			{
				this.oberPosition = value;
			}
		}

		/// <summary>
		/// Holt oder Setzt eine Liste aller Unterordnungen dieser Position (folgend nur UPs genannt).
		/// <p>
		/// Diese enthält auch UPs in { @link #getVerdeckteUnterPositionen()}.
		/// <p>
		/// Beim setzen muss dran gedacht werden, dass bei den einzelenen UPs noch ihre
		/// OberPosition verändert werden muss.
		/// </summary>
		public ArrayList UnterPositionen
		{
			get
			{
				return unterPositionen;
			}
			set
			{
				this.unterPositionen = value;
			}
		}

		/// <summary>
		/// Holt oder Setzt eine Liste der verdeckten UnterPositionen (verdeckt bedeutet, dass diese durch die Ansicht
		/// des Tables der Positionen nicht angezeigt werden).
		/// <p>
		/// Diese sind dann keine Unterpositionen mehr ({@link #UnterPositionen})
		/// </summary>
		public ArrayList VerdeckteUnterPositionen
		{
			get
			{
				return this.verdeckteUnterPositionen;
			}
			set
			{
				this.verdeckteUnterPositionen = value;
			}
		}

		/// <summary>
		/// Holt oder Setzt eine Liste von { @link PPS.Database.History.Change }Objekten, die alle Aktionen auf
		/// einer Position aufzeigt.
		/// </summary>
		public ArrayList History
		{
			get
			{
				return this.history;
			}
			set
			{
				this.history = value;
			}
		}

		/// <summary>
		/// Holt die Nummern Liste der Position. Dieser Liste enhält die eingelagerten Material Nummern.
		/// </summary>
		public IList Nummern
		{
			get
			{
				return this.nummern;
			}
		}

		public List<EntnahmeEinlagerungZuoArchiviert> NummernArchiv
		{
			get
			{
				return nummernArchiv;
			}
		}

		/// <summary>
		/// Returns the WaWiArtikel used for this technology position. The Artikel is loaded from KomponentenNummer.
		/// If the Artikel can not be found null is returned.
		/// If the position is a Material type the Artikel ID is used to determine the Artikel.
		/// </summary>
		public WaWi.Artikel.Artikelstamm.Artikel WaWiArtikel
		{
			get
			{
				// The article is resolved lazily once per position and cached. ResetWaWiArtikel
				// forces a new lookup.
				if (wawiArtikel == null)
				{
					if (Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Material)
					{
						Material mat = new Material(KomponentenID);
						wawiArtikel = mat.WaWiArtikel;
					}
					else if (Typ == WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie)
					{
						// Sub-assembly positions first try the production variant of the routing
						// built from the component number and the order routing's Kürzel. Any
						// failure falls back to a plain article load by number. If that also
						// fails, the result is null.
						try
						{
							wawiArtikel = PPS.Produktionsartikel.Produktionsartikel.LoadVarianteByTech(
								new PPS.Planung.Technologien.Technologie(KomponentenNummer,FEAuftrag.Technologie.Kürzel));
						}
						catch (Exception)
						{
								try
								{
									wawiArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(KomponentenNummer);
								}
								catch (Exception)
								{
									wawiArtikel = null;
								}
						}	
					}
				}
				return wawiArtikel;
			}
			internal set {this.wawiArtikel = value; }
		}

		/// <summary>
		/// Clears the cached article so that the next WaWiArtikel read resolves it again from the
		/// component data.
		/// </summary>
		public void ResetWaWiArtikel()
		{
			this.wawiArtikel = null;
		}

		/// <summary>
		/// Gets oder sets the purchase date of the position.
		/// </summary>
		public DatabaseLibrary.ZephirDate Bestelldatum
		{
			get { return this.dateBestellung; }
			set { this.dateBestellung = value; }
		}

		/// <summary>
		/// Gets or sets the storage place of the position. This can be only set by the storage place logistic
		/// and will be set by the store object. The getter will read the object from the database when needed.
		/// </summary>
		public WaWi.Artikel.Lagerverwaltung.LagerPlatz Lagerplatz
		{
			get
			{
				// The storage place is loaded lazily, and only when an ID is set. ID 0 means there
				// is no place.
				if (lagerPlatz == null && lagerPlatzID != 0)
				{
					lagerPlatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lagerPlatzID);
				}
				return lagerPlatz;
			}
			set
			{
				// The setter keeps lagerPlatzID and the cached object in step. Null clears the ID
				// to 0.
				if (value == null)
				{
					this.lagerPlatzID = 0;
				}
				else
				{
					this.lagerPlatzID = value.ID;
				}
				lagerPlatz = value;
			}
		}

		/// <summary>
		/// Returns the name of the storage place. This is a concatenation of namareach, floor, case and level.
		/// </summary>
		public String Lagernummer
		{
			get
			{
				if (this.Lagerplatz != null)
				{
					return this.Lagerplatz.FullNumber;
				}
				return "";
			}
		}

		/// <summary>
		/// Return the full number without manager type.
		/// </summary>
		public String Lagerbezeichnung
		{
			get
			{
				if (this.Lagerplatz != null)
				{
					return this.Lagerplatz.FullName;
				}
				return "";
			}
		}

		/// <summary>
		///  Prüft, ob die Erzeugtemenge größer ist, als die Sollmenge.
		/// </summary>
		public bool Zusatzproduktion
		{
			get
			{
				return MengeEF > SollMenge;
			}
		}

		/// <summary>
		/// Gets die Zusatzmenge.
		///             Ist die Erzeugtemenge kleiner als die Sollmenge, dann ist die Zusatzmenge 0
		///             Ist die Erzeugtemenge größer als die Sollmenge, dann ist die Zusatzmenge die Erzeugtemenge - Sollmenge.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Zusatzmenge
		{
			get
			{
				// For main positions the extra quantity is the full target quantity, not the
				// overproduction. For example, SollMenge 10 gives Zusatzmenge 10.
				if (IstHauptPosition)
				{
					return this.SollMenge;
				}
                // Example: produced 12 against target 10 gives 2. Produced 8 gives 0 in the
                // target's unit.
                if (MengeEF > SollMenge)
                {
                    return MengeEF - SollMenge;
                }
                else
                {
                    return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(decimal.Zero, SollMenge.AktEinheit);
                }
            }
		}

		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit EinlagerVorschlag
		{
			get
			{
				// A negative suggestion is clamped to 0 in place, which modifies the stored object
				// as well as the returned value.
				if (einlagerVorschlag.Wert < decimal.Zero)
				{
                    einlagerVorschlag.Wert = 0.0m;
				}
				return einlagerVorschlag;
			}
			set { this.einlagerVorschlag = value; }
		}

		/// <summary>
		/// Gets the warehouse balance of the position.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Lagerbestand
		{
			get
			{
				// With no article the stock is reported as 0 in the target quantity's unit.
				decimal bestand = 0.0m;
				if (WaWiArtikel != null)
				{
					// When the static cache is enabled, each article's stock is read from the
					// database once and then served from the cache for every position.
					if (htLagerBestand != null)
					{
						if (htLagerBestand.ContainsKey(WaWiArtikel.ID))
						{
							bestand = (decimal)htLagerBestand[WaWiArtikel.ID];
						}
						else
						{
							bestand = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.Bestand(WaWiArtikel, null);
							if (!htLagerBestand.ContainsKey(WaWiArtikel.ID))
							{
								htLagerBestand.Add(WaWiArtikel.ID, bestand);
							}
						}
					}
					else
					{
						bestand = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.Bestand(WaWiArtikel, null);
					}
				}

				if (WaWiArtikel == null)
				{
					return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(decimal.Zero, SollMenge.AktEinheit);
				}

				// Stock is converted from the article's sales unit into its PPS unit. For example,
				// a stock of 5 in sales units is reported as the converted amount in PPSEinheit.
				return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(
					WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestand),
					WaWiArtikel.BasisArtikel.PPSEinheit);
			}
		}

		/// <summary>
		/// Switching the cache on keeps an existing table. Switching it off discards all cached
		/// stock values. The cache is static, so it is shared by all positions.
		/// </summary>
		public static bool CacheLagerBestandFromDB
		{
			set
			{
				if (value)
				{
					if (htLagerBestand == null)
					{
						htLagerBestand = new Hashtable();
					}
				}
				else
				{
					htLagerBestand = null;
				}
			}
			get
			{
				return htLagerBestand != null;
			}
		}

		/// <summary>
		/// Gets the warehouse balance of the position place.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit LagerbestandPlatz
		{ 
			get
			{
				// Returns null, not zero, when there is no storage place or no article.
				if (Lagerplatz == null || WaWiArtikel == null)
				{
					return null;
				}
				
				return GetLagerbestandPlatz(Lagerplatz);
			}
		}

		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Eingelagert
		{
			get
			{
				return fpEingelagert;
			}
			set
			{
				this.fpEingelagert = value;
			}
		}

		/// <summary>
		/// Holt oder setzt die Entnahme Menge der Position.Dies wird auch für new Material und Ressourcen benötigt, für die es keinen Lagerplatz gibt.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Entnahme
		{
			get
			{
				return fpEntnahme;
			}
			set
			{
				this.fpEntnahme = value;
			}
		}

		/// <summary>
		/// Gets if this position is serialnumber required
		/// </summary>
		public bool IstSeriennummerpflichtig
		{
			get
			{
				if (WaWiArtikel != null)
				{
					return (WaWiArtikel.BasisArtikel.SerienNrVerw == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf);
				}
				return false;
			}
		}

		/// <summary>
		/// Gets if this position is batchnumber required
		/// </summary>
		public bool IstChargennummerpflichtig
		{
			get
			{
				if (WaWiArtikel != null)
				{
					return (WaWiArtikel.BasisArtikel.ChargenNrVerw == WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf);
				}
				return false;
			}
		}

		/// <summary>
		/// Gets if this position is drawing number required
		/// </summary>
		public bool IstZeichnungsnummerpflichtig
		{
			get
			{
				if (WaWiArtikel != null)
				{
					return (WaWiArtikel.BasisArtikel.ZeichnungsNrVerw == WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf);
				}
				return false;
			}
		}


		/// <summary>
		/// Gets or sets the multipe quantity of the batches
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit SeriennrMenge
		{
			get
			{
                return fpSeriennrMenge;
			}
			set
			{
				this.fpSeriennrMenge = value;
			}
		}

		/// <summary>
		/// Resettet die TechPosition Property auf null. Danach wird versucht diese neu zu laden.
		/// </summary>
		internal void ResetTechPosition()
		{
			// Only the cache is cleared. The next TechPosition read searches the routing's
			// positions again.
			techPosition = null;
		}

		/// <summary>
		/// Gets an option the TechPosition of the position.
		/// If the object is not in cache it will be loaded.
		/// </summary>
		public PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition TechPosition
		{
			get
			{
				// While the order is loading or caching tech positions, a cached value or the
				// parent's tech position is reused before scanning the routing. Outside those
				// phases the routing's position collection is searched on every access.
				if (feAuftrag.IsLoading || feAuftrag.TechPositionCaching)
				{
					if (techPosition != null)
						return this.techPosition;
					// Resource positions carry their parent's TechPosID, so they can share the
					// parent's routing step without a search.
					if (this.oberPosition != null && this.oberPosition.TechPosID == techPosID)
					{
						return this.techPosition = oberPosition.TechPosition;
					}
				}
				// If no routing position matches, the previously cached techPosition is returned
				// unchanged.
				if (TechPosID != 0)
				{
					foreach (TechnologiePosition tp in feAuftrag.Technologie.Positioncollection)
					{
						if (tp.PosID == TechPosID)
						{
							this.techPosition = tp;
							break;
						}
					}
				}
				return techPosition;
			}
			// A hidden position never holds a routing step. Setting one while IsHidden is true
			// stores null.
			set { this.techPosition = IsHidden ? null : value; }
		}

		#endregion

        private string AGcode = "nichts";
        private string AGSprachvariantenBez = "nichts";
        private string kurzTextCache = "";
        private bool techPosCanFremdleistung = true;
        private List<PPS.Fertigungsaufträge.Fremdleistung.Fremdleistung> fremdleistungen = new List<PPS.Fertigungsaufträge.Fremdleistung.Fremdleistung>();

        // db values
        public FertigungsauftragPosition(Fertigungsauftrag feAuftrag)
        {
            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            if (this.user != null)
            {
                this.dbConn = user.Datenbankverbindung;
            }
            this.isNew = true;
            this.isModified = true;
            this.feAuftrag = feAuftrag;
            this.auftragID = feAuftrag.ID;
            this.unterPositionen = new ArrayList();
            this.verdeckteUnterPositionen = new ArrayList();
            this.history = new ArrayList();
            this.nummern = new List<EntnahmeEinlagerungZuo>();
            this.nummernArchiv = new List<EntnahmeEinlagerungZuoArchiviert>();
            FillWithEmptyData(feAuftrag.Sollmenge.AktEinheit);
        }

        // positions
        public FertigungsauftragPosition(
            Fertigungsauftrag auftrag,
            TechnologiePosition tp,
            FertigungsauftragPosition fapParent)
        {
            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            if (this.user != null)
            {
                this.dbConn = user.Datenbankverbindung;
            }
            this.isNew = true;
            this.isModified = true;
            this.feAuftrag = auftrag;
            this.auftragID = auftrag.ID;
            // The new position is added to the parent's list before its own fields are set, so the
            // parent sees it immediately. The parent's ID is copied now and is 0 if the parent is
            // unsaved.
            fapParent.UnterPositionen.Add(this);
            this.oberPosition = fapParent;
            this.oberPositionID = fapParent.ID;
            TechnologiePositionZuweisen(tp);
            // The type is set after TechnologiePositionZuweisen, so every position created from a
            // routing step is a work step (Arbeitsgang).
            this.typ = WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang;
            this.unterPositionen = new ArrayList();
            this.verdeckteUnterPositionen = new ArrayList();
            this.history = new ArrayList();
            this.nummern = new List<EntnahmeEinlagerungZuo>();
            this.nummernArchiv = new List<EntnahmeEinlagerungZuoArchiviert>();
            FillWithEmptyData(tp.Arbeitsgang.Bearbeitungsmenge.AktEinheit);
            fixeKosten = tp.Arbeitsgang.FixeKosten;
        }

        internal void TechnologiePositionZuweisen(TechnologiePosition tp)
        {
            PositionsNummer = tp.PositionsNummer.ToString();
            this.techPosID = tp.PosID;
            bezeichnung = tp.Arbeitsgang.Bezeichnung;
            komponentenNummer = tp.Arbeitsgang.Nummer;
            this.bemerkungenRtf = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(tp.BeschreibungRTF);
            this.techPosition = tp;
            this.komponentenID = tp.KomponentID;
            // When the routing step switches from allowing to not allowing external work, the
            // external-work quantity is subtracted from the actual quantity. The null checks cover
            // assignment before the quantities have been filled.
            if (this.SollMenge != null && this.fpIstMenge != null && this.fpMehrarbeit != null && tp.CanFremdleistung && !this.techPosCanFremdleistung)
            {
                var fremdleistungsMenge = this.FremdleistungsMenge;
                this.IstMenge = this.IstMenge - fremdleistungsMenge;
            }

            // This flag is recorded after the comparison, so the next assignment compares against
            // this step's setting. It starts as true.
            this.techPosCanFremdleistung = tp.CanFremdleistung;
        }

        public FertigungsauftragPosition(
            Fertigungsauftrag auftrag,
            PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase mbase,
            FertigungsauftragPosition fapParent)
        {
            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            if (this.user != null)
            {
                this.dbConn = user.Datenbankverbindung;
            }
            this.isNew = true;
            this.isModified = true;
            this.feAuftrag = auftrag;
            this.auftragID = auftrag.ID;
            MaterialZuordnungZuweisen(mbase);
            fapParent.UnterPositionen.Add(this);
            this.oberPosition = fapParent;
            this.oberPositionID = fapParent.ID;
            this.unterPositionen = new ArrayList();
            this.verdeckteUnterPositionen = new ArrayList();
            this.history = new ArrayList();
            this.nummern = new List<EntnahmeEinlagerungZuo>();
            this.nummernArchiv = new List<EntnahmeEinlagerungZuoArchiviert>();
            // If there is no fixed quantity, the unit with ID 32 from the unit table is used.
            FillWithEmptyData((mbase.MengeFix != null) ? mbase.MengeFix.AktEinheit : WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32));
        }

        internal void MaterialZuordnungZuweisen(MatZuordnungBase mbase)
        {
            TechPosMatZuordnungID = mbase.MatZuOrdnungID;
            techPosID = mbase.TechPosID;
            // Anything that is not a MaterialPosition is treated as a BaugruppenPosition. Another
            // subclass would make bgp null and throw.
            if (mbase is MaterialPosition)
            {
                MaterialPosition mp = mbase as MaterialPosition;
                typ = WindowsControlLibrary.Interfaces.FAPositionsTyp.Material;
                komponentenID = mp.Artikel.ID;
                techposmatID = mp.MatZuOrdnungID;
                bezeichnung = mp.PrintBezeichnung;
                komponentenNummer = mp.PrintNummer;
                // Supplier data is copied only when the base article has a supplier, and is left
                // unchanged otherwise.
                if (mp.Artikel.BasisArtikel.Lieferant != null)
                {
                    lieferantenID = mp.Artikel.BasisArtikel.Lieferant.ID;
                    lieferant = mp.Artikel.BasisArtikel.Lieferant.Firmenname;
                }
            }
            else
            {
                BaugruppenPosition bgp = mbase as BaugruppenPosition;
                typ = WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie;
                komponentenID = bgp.TechnologieID;
                techposmatID = bgp.MatZuOrdnungID;
                bezeichnung = mbase.Bezeichnung;
                komponentenNummer = mbase.Nummer;
            }
        }
        public FertigungsauftragPosition(
            Fertigungsauftrag auftrag,
            EigenleistungRessourcen elr,
            FertigungsauftragPosition fapParent)
        {
            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            // Unlike the other constructors, this one requires a current user and does not check
            // for null.
            this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
            this.isNew = true;
            this.isModified = true;
            this.feAuftrag = auftrag;
            this.auftragID = auftrag.ID;
            // Throws ApplicationException for structure types that have no position mapping. This
            // happens before the position is attached to the parent.
            this.typ = RessourcenStrukturTyp2PositionsTyp(elr.Ressource.StrukturTyp);
            fapParent.UnterPositionen.Add(this);
            this.oberPosition = fapParent;
            this.oberPositionID = fapParent.ID;
            this.komponentenID = ((DatabaseLibrary.IDatabaseRow)elr.Ressource).ID;
            // Resource positions share the routing step of their parent work step. That step must
            // be resolvable here.
            this.techPosID = fapParent.TechPosition.PosID;
            bezeichnung = elr.Ressource.Bezeichnung;
            komponentenNummer = elr.Ressource.Nummer;
            unterPositionen = new ArrayList();
            verdeckteUnterPositionen = new ArrayList();
            history = new ArrayList();
            nummern = new List<EntnahmeEinlagerungZuo>();
            nummernArchiv = new List<EntnahmeEinlagerungZuoArchiviert>();
            FillWithEmptyData(feAuftrag.Sollmenge.AktEinheit);
        }

        /// <summary>
        /// Returns the ID of the work step position (etyp 1) for the routing step in the given
        /// order, or 0 if there is none. Only the first row read is used.
        /// </summary>
        public static int GetAGFAPID(int techPosID, int faidID)
        {
            DatabaseLibrary.IDataReaderEx drex = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung
                .getResultReaderEx("SELECT positionid FROM fertigungsauftragsposition" +
                    " WHERE auftragid = " + faidID +
                    " AND etyp = 1" +
                    " AND techposid = " + techPosID, new DatabaseLibrary.Parameter[]{ });
            using (drex)
            {
                if (drex.Read())
                {
                    return drex.GetInt32("positionid");
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the position number of that work step position, or "" if there is none.
        /// </summary>
        public static string GetAGFAPNummer(int techPosID, int faidID)
        {
            DatabaseLibrary.IDataReaderEx drex = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung
                .getResultReaderEx("SELECT apositionsnummer FROM fertigungsauftragsposition" +
                    " WHERE auftragid = " + faidID +
                    " AND etyp = 1" +
                    " AND techposid = " + techPosID, new DatabaseLibrary.Parameter[] { });
            using (drex)
            {
                if (drex.Read())
                {
                    return drex.GetString("apositionsnummer");
                }
            }
            return "";
        }
        /// <summary>
        /// Methode která převede typ struktury na typ FApozice
        /// </summary>
        /// <param name="strukturTyp">Struktur Typ</param>
        /// <returns>FA Position Typ</returns>
        public static WindowsControlLibrary.Interfaces.FAPositionsTyp RessourcenStrukturTyp2PositionsTyp(WindowsControlLibrary.Strukturen.StrukturTyp strukturTyp)
        {
            // The mapping must stay the inverse of PositionsTyp2RessourcenStrukturTyp. Both throw
            // on unmapped values.
            if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Maschine)
            {
                return WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine;
            }
            else if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft)
            {
                return WindowsControlLibrary.Interfaces.FAPositionsTyp.Mitarbeiter;
            }
            else if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftpool)
            {
                return WindowsControlLibrary.Interfaces.FAPositionsTyp.LohnPool;
            }
            else if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Maschinenpool)
            {
                return WindowsControlLibrary.Interfaces.FAPositionsTyp.MaschPool;
            }
            else if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge)
            {
                return WindowsControlLibrary.Interfaces.FAPositionsTyp.Werkzeuge;
            }
            else if (strukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftgruppe)
            {
                return WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitskraftgruppe;
            }
            else
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Ressourcentyp."));
            }
        }
        /// <summary>
        /// Methode která převede typ pozice na typ struktury
        /// </summary>
        /// <param name="positionsTyp">FA Position Typ</param>
        /// <returns>Struktur Typ</returns>
        public static WindowsControlLibrary.Strukturen.StrukturTyp PositionsTyp2RessourcenStrukturTyp(WindowsControlLibrary.Interfaces.FAPositionsTyp positionsTyp)
        {
            if (positionsTyp == WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine)
            {
                return WindowsControlLibrary.Strukturen.StrukturTyp.Maschine;
            }
            else if (positionsTyp == WindowsControlLibrary.Interfaces.FAPositionsTyp.Mitarbeiter)
            {
                return WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft;
            }
            else if (positionsTyp == WindowsControlLibrary.Interfaces.FAPositionsTyp.LohnPool)
            {
                return WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftpool;
            }
            else if (positionsTyp == WindowsControlLibrary.Interfaces.FAPositionsTyp.MaschPool)
            {
                return WindowsControlLibrary.Strukturen.StrukturTyp.Maschinenpool;
            }
            else if (positionsTyp == WindowsControlLibrary.Interfaces.FAPositionsTyp.Werkzeuge)
            {
                return WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge;
            }
            else if (positionsTyp == WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitskraftgruppe)
            {
                return WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftgruppe;
            }
            else
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Positionstyp."));
            }
        }

        /// <summary>
        /// Looks up the resource header row for this resource position by structure type and
        /// component ID. Any failure, including a position type that has no structure type, yields
        /// 0 rather than an exception.
        /// </summary>
        internal int GetRessourcenHeaderID()
        {
            try
            {
                int id;
                // A null scalar means no matching header row, which is also reported as 0.
                var o = this.dbConn.getScalar("SELECT RessourcenheaderID FROM ressourcenheader WHERE TypID="
                + (int)PositionsTyp2RessourcenStrukturTyp(this.Typ) +
                " AND RessourcenID=" + komponentenID);
                if (o == null)
                {
                    id = 0;
                }
                else
                {
                    id = Convert.ToInt32(o);
                }
                return id;
            }
            catch
            {
                return 0;
            }
        }
    }
}
