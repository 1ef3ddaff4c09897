/*
 * Resolves the lazily loaded references of an article position in a business document: the
 * article, the supplier and customer catalog entries, the bill of materials copy, stock planning,
 * tax keys, accounts, representatives, project and the owning document. Most references are kept
 * as a pair of an ID field and a cached object. Getters load the object from its ID on first
 * access. Setters store the object and derive the ID with GetNullSafeID, so the two stay in step.
 * Several members depend on positionsTyp, and tax key and account setters log changes through the
 * history of the beleg field, which must already be set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.Base;
using FormularModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Kundenkatalog;
using WaWi.Belege;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using ProjektModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.Base
{
	public partial class BasisArtikelPosition : IArtikelPosition, ILagerplanung
	{
		#region Propertys

		public WertEinheit Gewicht
		{
			get { return gewicht; }
			set { gewicht = value; }
		}

		/// <summary>
		/// Passender Artikel <see cref="WaWi.Artikel.Artikelstamm.Artikel"/> oder Stückliste <see cref="WaWi.Stückliste.Stückliste"/>
		/// </summary>
		public IDatensatz LagerführungsDatensatz
		{
			get
			{
				// The choice follows positionsTyp only: a Stückliste position returns its bill of
				// materials copy, and every other type falls through to Artikel, which is null
				// when no article ID is stored.
				if (PositionsTyp == PositionsTyp.Stückliste)
					return Stückliste;

				return Artikel;
			}
		}

		/// <summary>Positionstyp.</summary>
		public PositionsTyp PositionsTyp
		{
			get { return positionsTyp; }
			set 
			{ 
				// Choosing Akonto also forces folgeverarbeitungsTyp to Gebindeträger; switching
				// the type away from Akonto later leaves that value as it is, since nothing here
				// resets it.
				if (value == PositionsTyp.Akonto)
				{
					this.folgeverarbeitungsTyp = FolgeverarbeitungsTyp.Gebindeträger;
				}

				positionsTyp = value; 
			}
		}

		#region IArtikelPosition.Positionstyp
		/// <summary>Positionstyp.</summary>
		public PositionsTyp Positionstyp
		{
			// Reads the same backing field as PositionsTyp but has no setter, so the Akonto side
			// effect only runs through PositionsTyp.
			get { return positionsTyp; }
		}

		#endregion IArtikelPosition.Positionstyp

		/// <summary> Chargennummernverwendung </summary>
		public ChargenNrVerw ChargenNrVerw
		{
			get
			{
				// The shared field acts as a cache: once it holds a value, neither the article nor
				// direktlieferung is consulted again, so their later changes only show after the
				// field is reset through ChargenNrVerwOhneArtikelLaden.
				if (this.chargenNrVerwOhneArtikelLaden != null) return this.chargenNrVerwOhneArtikelLaden;

				ChargenNrVerw val = ChargenNrVerw.Keine;
				if (this.Artikel != null)
					val = this.BasisArtikel.ChargenNrVerw;

				// Only Verkauf is widened for a direct delivery; for example an article with
				// Verkauf on a direktlieferung position yields LagerPlusVerkauf, while every other
				// usage passes unchanged.
				if (this.direktlieferung && val == ChargenNrVerw.Verkauf)
					val = ChargenNrVerw.LagerPlusVerkauf;

				this.chargenNrVerwOhneArtikelLaden = val;

				return val;
			}
		}

		/// <summary>Chargennummernverwendung ohne Artikellader (performanter)</summary>
		public ChargenNrVerw ChargenNrVerwOhneArtikelLaden
		{
			get
			{
				// With nothing cached, the full ChargenNrVerw getter runs, which loads the article
				// and already fills this field as a side effect; the assignment stores the same
				// value again.
				if (this.chargenNrVerwOhneArtikelLaden == null)
				{
					this.chargenNrVerwOhneArtikelLaden = this.ChargenNrVerw;
				}

				return this.chargenNrVerwOhneArtikelLaden;
			}
			// Presetting a value lets later reads skip loading the article entirely; assigning
			// null makes the next read derive the usage from the article again.
			set
			{
				this.chargenNrVerwOhneArtikelLaden = value;
			}
		}

		/// <summary> Serialnummernverwendung </summary>
		public SerienNrVerw SerienNrVerw
		{
			get
			{
                // Same caching scheme as ChargenNrVerw, with serienNrVerwOhneArtikelLaden as the
                // cache that blocks later reloads from the article.
                if (this.serienNrVerwOhneArtikelLaden != null) return this.serienNrVerwOhneArtikelLaden;

                SerienNrVerw val = SerienNrVerw.Keine;
                if (this.Artikel != null)
					val = this.BasisArtikel.SerienNrVerw;

				// As with batches, only Verkauf becomes LagerPlusVerkauf on a direct delivery.
				if (this.direktlieferung && val == SerienNrVerw.Verkauf)
					val = SerienNrVerw.LagerPlusVerkauf;

				this.serienNrVerwOhneArtikelLaden = val;

				return val;
			}
		}

		/// <summary>Serialnummernverwendung ohne Artikellader (performanter)</summary>
		public SerienNrVerw SerienNrVerwOhneArtikelLaden
		{
			get
			{
				// Filling goes through SerienNrVerw, which writes this field itself.
				if (this.serienNrVerwOhneArtikelLaden == null)
				{
					this.serienNrVerwOhneArtikelLaden = this.SerienNrVerw;
				}

				return this.serienNrVerwOhneArtikelLaden;
			}
			set
			{
				// A preset value spares the article load; null forces a fresh derivation.
				this.serienNrVerwOhneArtikelLaden = value;
			}
		}

		/// <summary> Zeichnungsnummernverwendung </summary>
		public ZeichnungsNrVerw ZeichnungsNrVerw
		{
			get
			{
				// Unlike the batch and serial usages this value is not cached, so each read goes
				// through the Artikel property again.
				ZeichnungsNrVerw val = ZeichnungsNrVerw.Keine;
				if (this.Artikel != null)
					val = this.BasisArtikel.ZeichnungsNrVerw;

				if (this.direktlieferung && val == ZeichnungsNrVerw.Verkauf)
					val = ZeichnungsNrVerw.LagerPlusVerkauf;

				return val;
			}
		}

		/// <summary> Serialnummernbehandlung </summary>
		public SerialBehandlung SerialBehandlung
		{
			get
			{
				// The handling is derived from the document type, the serial usage and the flags
				// einlagerungErzeugen and rüstscheinErzeugen; it reads the beleg field directly,
				// so the lazy loading of the Beleg property is not triggered.
				return Belege.GetSerialBehandlung(this.beleg.BelegTyp, this.SerienNrVerw, einlagerungErzeugen, rüstscheinErzeugen);
			}
		}

		/// <summary> Chargennummernbehandlung </summary>
		public ChargenBehandlung ChargenBehandlung
		{
			get
			{
				// Same derivation as SerialBehandlung, fed with the batch usage.
				return Belege.GetChargenBehandlung(this.beleg.BelegTyp, this.ChargenNrVerw, einlagerungErzeugen, rüstscheinErzeugen);
			}
		}

		/// <summary> Zeichnungsnummernbehandlung </summary>
		public ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung
		{
			get
			{
				// Same derivation, fed with the drawing number usage.
				return Belege.GetZeichnungsnummerBehandlung(this.beleg.BelegTyp, this.ZeichnungsNrVerw, einlagerungErzeugen, rüstscheinErzeugen);
			}
		}

		/// <summary>Zugeordnete Seriennummern bzw. Chargen</summary>
		public ZephirReadOnlyCollection EinzelObjekte
		{
			get
			{
				// The collection is created once with this position as owner and reused for every
				// later read.
				if (objekte == null)
				{
					objekte = new BasisPositionsObjektCollection(this);
				}

				return objekte;
			}
		}

		/// <summary>Bestellungsposition</summary>
		public BasisArtikelPosition BestellungsPosition { get { return this; } }

		/// <summary> Beleg </summary>
		public IBeleg Beleg
		{
			get
			{
				// The document is only loaded when the position exists without one; the trace line
				// marks that path.
				if(this.beleg == null)
				{
                    Trace.WriteLine("BasisArtikelPosition.Beleg == null !!!", "><<°>");
					// The loaded document holds its own position objects, so the loop looks for
					// the entry with this position's ID and lets SyncPosition reconcile it with
					// this instance; only the first match is synced, and without a match the
					// document is returned unsynced.
					this.beleg = BelegController.BelegLaden(this.belegID);

					// die richtige Postion in der Collection einmischen
					ArtikelPositionsCollection artikelPositionen = this.beleg.ArtikelPositionen; 
					for(int i = 0; i < artikelPositionen.Count; ++i)
					{
						IArtikelPosition artikelPosition = artikelPositionen[i];
						// Wenn BasisArtikelPosition mit dem Typ BasisArtikelPosition erkannt wird
						if(artikelPosition is BasisArtikelPosition && artikelPosition.ID == this.id)
						{
							// dann diese Position in der Collection und die geladene syncen
							((BelegBase)this.beleg).SyncPosition(this);
							break;
						}
					}
				}
				return this.beleg;
			}
		}

		/// <summary>Artikelverarbeitungstyp.</summary>
		public FolgeverarbeitungsTyp FolgeverarbeitungsTyp
		{
			get { return folgeverarbeitungsTyp; }
		}

		/// <summary>Projektverantwortlicher im Vertrieb</summary>
		public Vertreter Vertreter1
		{
			get
			{
				// An ID of 0 means no representative, so the getter returns null without loading
				// anything.
				if (this.vertreter1 == null && this.vertreterID1 != 0)
				{
					this.vertreter1 = new Vertreter(user, this.vertreterID1);
				}

				return this.vertreter1;
			}

			set
			{
				// Assigning null sets vertreterID1 to 0 through GetNullSafeID, so the next read
				// returns null instead of reloading.
				this.vertreter1 = value;
				this.vertreterID1 = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(this.vertreter1);
			}
		}

		/// <summary>Projektverantwortlicher im Einkauf</summary>
		public Vertreter Vertreter2
		{
			get
			{
				// Same lazy scheme as Vertreter1, driven by vertreterID2.
				if (this.vertreter2 == null && this.vertreterID2 != 0)
				{
					this.vertreter2 = new Vertreter(user, this.vertreterID2);
				}

				return this.vertreter2;
			}

			set
			{
				this.vertreter2 = value;
				this.vertreterID2 = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(this.vertreter2);
			}
		}

		/// <summary> Vorgängerposition </summary>
		public IArtikelPosition VorgängerPosition
		{
			get 
			{
				// Without a valid predecessor ID the result is null; both lookups use the
				// controller of the beleg field, which must already be set.
				if (DatensatzToolkit.IsValidID(this.vorgängerPositionID))
				{
					// Bei Rohstoffaufpreis liegt die PosID im selben Beleg
					if (this.folgeverarbeitungsTyp == FolgeverarbeitungsTyp.Rohstoffaufpreis)
					{
						IArtikelPosition pos = null;
						// For a raw material surcharge the position is first searched by document
						// and position ID; if that finds nothing, the lookup by position ID alone
						// serves as fallback.
						pos = this.beleg.Belegcontroller.Lade_HauptbelegArtikelPosition(this.vorgängerBelegID, vorgängerPositionID);
						if(pos == null)
							pos = this.beleg.Belegcontroller.Lade_HauptbelegArtikelPosition(this.vorgängerPositionID);

						return pos;
					}
					else
						return this.beleg.Belegcontroller.Lade_HauptbelegArtikelPosition(this.vorgängerBelegID, vorgängerPositionID);
				}
				
				return null; 
			}
		}

				/// <summary>Alternativposition</summary>
		public AlternativPosition AlternativPosition
		{
			get { return alternativPosition; }
			set { alternativPosition = value; }
		}

		/// <summary>
		/// Zugeordneter Geschäftspartner
		/// </summary>
		public WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner
		{
			get
			{
				// An ID of 0 means no assigned partner; otherwise the partner is loaded once and
				// cached.
				if (this.zugeordneterGeschäftspartner == null && this.zugeordneterGeschäftspartnerID != 0)
				{
					this.zugeordneterGeschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(this.zugeordneterGeschäftspartnerID);
				}

				return this.zugeordneterGeschäftspartner;
			}
			set
			{
				this.zugeordneterGeschäftspartner = value;
				this.zugeordneterGeschäftspartnerID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(this.zugeordneterGeschäftspartner);
			}
		}

		/// <summary>
		/// Position mit der diese Position verknüpft ist.
		/// </summary>
		public BasisArtikelPosition VerknuepfteBasisArtikelPosition
		{
			get
			{
				// The linked position is built with the Beleg property rather than the field, so
				// this read may load the owning document first; the new instance is then cached.
				if (this.verknuepfteBasisArtikelPosition == null &&  this.verknuepfteBasisArtikelPositionID != 0)
				{
					this.verknuepfteBasisArtikelPosition = new BasisArtikelPosition(this.Beleg, this.verknuepfteBasisArtikelPositionID);
				}

				return this.verknuepfteBasisArtikelPosition;
			}
			set
			{
				this.verknuepfteBasisArtikelPosition = value;
				this.verknuepfteBasisArtikelPositionID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(this.verknuepfteBasisArtikelPosition);
			}
		}

		/// <summary>
		/// Position mit der diese Position verknüpft ist.
		/// </summary>
		public IArtikelPosition VerknuepftePosition
		{
			get
			{
				// Exposes the same lazily created object under the interface type.
				return VerknuepfteBasisArtikelPosition;
			}
		}

		public WaWi.Stückliste.Stückliste Stückliste
		{
			get
			{
				// For any other position type the getter returns null even when stücklisteID is
				// set.
				if(positionsTyp != PositionsTyp.Stückliste)
					return null;

				if(stückliste == null && DatensatzToolkit.IsValidID(stücklisteID))
				{
					// The copy is loaded through the database connection of user and kept for
					// later reads.
					stückliste = new WaWi.Stückliste.Stückliste(user.Datenbankverbindung, stücklisteID);
				}
				
				return stückliste;
			}
			// The type check runs before anything changes, so a rejected assignment leaves the
			// stored bill of materials untouched.
			set
			{
				// prüfen ob der PostoinsTyp überhaupt eine Stücklistenposition aufnehmen kann
				// bzw. darf.
				if(value != null && positionsTyp != PositionsTyp.Stückliste)
					throw new System.InvalidOperationException(Sprachtools.Translate("In dieser Position dürfen keine Stücklistenpositionen gespeichert werden, da der Positionstyp nicht übereinstimmt."));

				// Bei Neu-Verknüpfung soll die alte Stückliste gelöscht werden können
				if (value == null && this.Stückliste != null || ( value != null && stücklisteID != value.ID) )
				{
					// Because && binds tighter than ||, this block runs when a present list is
					// cleared or a list with another ID is assigned. The stored copy is deleted
					// only if Vergleich reports it differs from the new value, and its stock
					// planning is removed first by LagerplanungLöschen2.
					if (stückliste != null && 
                        !DatensatzToolkit.Vergleich(stückliste, value))
					{
						// An ApplicationException here is only traced, so the assignment goes on
						// and the old copy may stay in the database.
						try
						{
                            this.LagerplanungLöschen2();

                            WaWi.Stückliste.Stückliste.Delete(user.Datenbankverbindung, null, stücklisteID, 0);
						}
						catch (ApplicationException ex)
						{
							Trace.WriteLine("Stücklistenkopie der Position kann nicht gelöscht werden weil: " + ex);
						}
					}

					// The position keeps a copy made by StücklisteKopieren, not the assigned
					// object; assigning list 5 to a position whose copy has ID 17 deletes copy 17
					// and stores a fresh copy.
					if(value != null)
						stückliste = this.StücklisteKopieren(value);
					else
						stückliste = null;
				}

				// Runs in every case, so a null assignment leaves stücklisteID at 0 and otherwise
				// the ID is taken from the stückliste field.
				stücklisteID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(stückliste);
			}
		}

		/// <summary>
		/// Zugeordnete Lagerplanung.
		/// </summary>
		public System.Collections.ObjectModel.ReadOnlyCollection<Lagerplanung> Lagerplanungen
		{
			get
			{
				// Only the wrapper is read-only; it wraps the cached list that LagerplanungsListe
				// fills.
				return this.LagerplanungsListe.AsReadOnly();
			}
		}

		private List<Lagerplanung> LagerplanungsListe
		{
			get
			{
				// An empty list counts as not loaded, so a position without planning entries
				// repeats the lookup on every read.
				if (lagerPlanungen == null || this.lagerPlanungen.Count == 0)
				{
					// Reading Stückliste here also fills the stückliste field that the loop below
					// iterates.
					if(this.Stückliste == null)
					{
						// Without a bill of materials the planning entries are fetched by this
						// position's id.
						this.lagerPlanungen = Lagerplanung.GetLagerplanungen2(id, false);
					}
					else
					{
						if (lagerPlanungen == null)
							lagerPlanungen = new List<Lagerplanung>();

						// With a bill of materials the entries of all its positions are appended
						// into one flat list.
						foreach (StücklistenPosition x in this.stückliste)
						{
							this.lagerPlanungen.AddRange(x.Lagerplanungen);
						}
					}
				}
				
				return lagerPlanungen;
			}
		}

		/// <summary> Quellensteuerschlüssel für den Gewinnanteil. </summary>
		public FiBuModul.Steuerschlüssel.Steuerschlüssel QStSchlüsselGewinn
		{
			get
			{
				// No caching: while the ID is valid each read loads the key again and replaces the
				// held object, so an object assigned through the setter is swapped for the stored
				// one on the next read.
				if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(qStSchlüsselGewinnID))
				{
					qStSchlüsselGewinn = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselGewinnID);
				}
				
				return qStSchlüsselGewinn;
			}

			set
			{
				// ID 0 stands for no key; a history entry is only written when a non-null key
				// differs by != from the held one.
				this.qStSchlüsselGewinnID = (value == null) ? 0 : value.ID;
				if (value != null && value != qStSchlüsselGewinn)
					beleg.History.LogItemGeändert(Sprachtools.Translate("Artikelpositionsquellensteuerschlüssel Umsatz"), value.ToString());
				this.qStSchlüsselGewinn = value;
			}
		}

		/// <summary> Quellensteuerschlüssel für die Gewerbesteuer. </summary>
		public FiBuModul.Steuerschlüssel.Steuerschlüssel QStSchlüsselGwSt
		{
			get
			{
				if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(qStSchlüsselGwStID))
				{
					// Each load also copies the key's location ID and name into ortID and ortName,
					// so the location always follows the key.
					qStSchlüsselGwSt = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselGwStID);
					this.ortID = qStSchlüsselGwSt.OrtID;
					this.ortName = qStSchlüsselGwSt.Ortsbezeichnung;
				}
				
				return qStSchlüsselGwSt;
			}

			set
			{
				// Clearing the key clears the location too, to 0 and an empty name.
				this.qStSchlüsselGwStID = (value == null) ? 0 : value.ID;
				if (value != null && value != qStSchlüsselGwSt)
					beleg.History.LogItemGeändert(Sprachtools.Translate("Artikelpositionsquellensteuerschlüssel GwSt"), value.ToString());
				this.qStSchlüsselGwSt = value;
				this.ortID = (value == null) ? 0 : value.OrtID;
				this.ortName = (value == null) ? "" : value.Ortsbezeichnung;
			}
		}

		/// <summary> Quellensteuerschlüssel für die Mehrwertsteeuer. </summary>
		public FiBuModul.Steuerschlüssel.Steuerschlüssel QStSchlüsselMwSt
		{
			get
			{
				if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(qStSchlüsselMwStID))
				{
					// Reloaded on every read while the ID is valid, like QStSchlüsselGewinn.
					qStSchlüsselMwSt = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(qStSchlüsselMwStID);
				}
				
				return qStSchlüsselMwSt;
			}

			set
			{
				// ID 0 means no key; the history entry needs the beleg field.
				this.qStSchlüsselMwStID = (value == null) ? 0 : value.ID;
				if (value != null && value != qStSchlüsselMwSt)
					beleg.History.LogItemGeändert(Sprachtools.Translate("Artikelpositionsquellensteuerschlüssel MwSt"), value.ToString());
				this.qStSchlüsselMwSt = value;
			}
		}

		/// <summary>Steuerschlüssel</summary>
		public FiBuModul.Steuerschlüssel.Steuerschlüssel Steuerschlüssel
		{
			get
			{
				// Cached after the first resolution; a stored stSchlID is resolved through
				// SteuerschlüsselTest of the document.
				if (this.steuerschlüssel == null)
				{
					if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.stSchlID))
					{
						this.steuerschlüssel = this.beleg.SteuerschlüsselTest(this.stSchlID);
					}
					else
					{
						// Without a stored ID the default depends on the document type: purchase
						// documents take the article's EK key, all others its VK key, and without
						// an article the document's first key.
						if (BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp)) // Einkauf
						{
							// This tests the artikel field, not the Artikel property, so an
							// article with an ID that was not loaded yet is treated as no article.
							if (this.artikel == null)
								steuerschlüssel = this.beleg.Steuerschlüssel[0];
							else
								steuerschlüssel = artikel.BasisArtikel.SteuerschlüsselEK;

							// Summierungsnullschlüssel oder kein Schlüssel gefunden?
                            if (steuerschlüssel == null || steuerschlüssel.ID == 0 || steuerschlüssel.ID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID)
								steuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
						}
						else  // Verkauf
						{
							// In both branches a missing key, ID 0, or the key loaded by
							// NullSchlüsselNummer is replaced by the standard EK or VK key; the
							// null key is loaded anew for each comparison.
							if (this.artikel == null)
								this.steuerschlüssel = this.beleg.Steuerschlüssel[0];
							else
								this.steuerschlüssel = artikel.BasisArtikel.SteuerschlüsselVK;

							// Summierungsnullschlüssel oder kein Schlüssel gefunden?
                            if (steuerschlüssel == null || steuerschlüssel.ID == 0 || steuerschlüssel.ID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID)
								steuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselVK(User.Current);
						}

						// Storing the ID fixes the resolved key for later reads; if even the
						// standard key is null, nothing is cached and the next read resolves
						// again.
						if (steuerschlüssel != null)
							this.stSchlID = steuerschlüssel.ID;
					}
				}

				return this.steuerschlüssel;
			}
			set 
			{ 
				this.stSchlID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				// The history entry needs the beleg field and is skipped when the same key is
				// assigned again.
				if (value != null && value != steuerschlüssel)
					beleg.History.LogItemGeändert(Sprachtools.Translate("Artikelpositionssteuerschlüssel"), value.ToString());

				this.steuerschlüssel = value;
			}
		}

		/// <summary>
		/// Artikel
		/// </summary>
		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get 
			{
				// When the record no longer exists the ID is reset to 0, so later reads return
				// null without another query.
				if(this.artikel == null && DatensatzToolkit.IsValidID(this.artikelID))
				{
					try{ this.artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.artikelID); }
					catch(ZephirRecordNotFoundException)
					{
						this.artikel = null;
						this.artikelID = 0;
					}
				}
				return this.artikel; 
			}
			set
			{
				// prüfen ob der PostoinsTyp überhaupt einen entsprechenden Artikel aufnehmen kann
				// bzw. darf.
				if(value != null && positionsTyp == PositionsTyp.Stückliste)
					throw new System.InvalidOperationException(Sprachtools.Translate("In dieser Position dürfen keine Stammartikelpositionen gespeichert werden, da der Positionstyp nicht übereinstimmt."));

				this.artikel = value;

				// Einkaufsfaktor des Lieferanten/Basisartikels merken oder für diese Position auf Standardwert setzen
				if (this.folgeverarbeitungsTyp != FolgeverarbeitungsTyp.Rohstoffaufpreis)
				{
					// A supplier catalog entry always supplies the EK factor; otherwise the
					// assigned article's base factor is used, or the standard factor when the
					// article is cleared. Lieferantenartikel may query by artikelID, which still
					// holds the previous article here because it is updated only at the end.
					// Rohstoffaufpreis positions keep factor and unit.
					this.ekf = value == null ?
						(this.Lieferantenartikel == null ? EinkaufsFaktor.StandardEinkaufsFaktor : EinkaufsFaktor.GetEinkaufsFaktor(this.Lieferantenartikel.EKFaktorID)) :
						(this.Lieferantenartikel == null ? EinkaufsFaktor.GetEinkaufsFaktor(value.BasisArtikel.EKFaktorID) : EinkaufsFaktor.GetEinkaufsFaktor(this.Lieferantenartikel.EKFaktorID));

					// The unit falls back to the standard unit only when both the article and the
					// catalog entry are absent.
					if (value == null && this.Lieferantenartikel == null)
						this.einheit = WaWiEinheit.StandardEinheit;
				}
				
				this.artikelID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
			}
		}

		/// <summary>
		/// BasisArtikel
		/// </summary>
		public BasisArtikel BasisArtikel
		{
			get
			{
				WaWi.Artikel.Artikelstamm.Artikel a = this.Artikel;

				// Null when no article is stored or its record was not found.
				if(a != null)
					return a.BasisArtikel;

				return null;
			}
		}

		public WaWi.Artikel.Kundenkatalog.Kundenkatalog Kundenartikel
		{
			get
			{
				// The loaded entry goes through the property setter, which rewrites
				// kundenArtikelstammID from it; a missing record resets the ID to 0.
				if (this.kundenartikel == null && DatensatzToolkit.IsValidID(this.kundenArtikelstammID))
				{
					try
					{
						this.Kundenartikel = new WaWi.Artikel.Kundenkatalog.Kundenkatalog(this.kundenArtikelstammID);
					}
					catch (ZephirRecordNotFoundException)
					{
						this.kundenartikel = null;
						this.kundenArtikelstammID = 0;
					}
				}

				return this.kundenartikel;
			}
			set
			{
				this.kundenartikel = value;
				this.kundenArtikelstammID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
			}
		}

		/// <summary>
		/// Lieferantenartikel.
		/// </summary>
		public Lieferantenkatalog Lieferantenartikel
		{
			get
			{
				// Other position types never expose a catalog entry, whatever katalogartikelID
				// holds.
				if (this.positionsTyp != PositionsTyp.Lieferantenartikel)
				{
					return null;
				}

				if (this.lieferantenartikel == null)
				{
					if (DatensatzToolkit.IsValidID(this.katalogartikelID))
					{
						try
						{
							// Loaded with the ID of the current EK factor; a missing record resets
							// the ID to 0.
							this.lieferantenartikel = new Lieferantenkatalog(this.katalogartikelID, this.ekf.ID);
						}
						catch (ZephirRecordNotFoundException)
						{
							this.lieferantenartikel = null;
							this.katalogartikelID = 0;
						}
					}
					else if (this.katalogartikelID == 0)
					{
						// Wenn noch keine LieferantenartikelID vorhanden ist, dann wird aus ArtikelID, LieferantenID und/oder Herstellerbestellnr. der LiefAkt. ermittelt.
						// Bei einer Posaktualisierung kann dieser LiefArt. z.B. noch nicht vorhanden sein, da erst die (Multi-)Anfrage gespeichert wird, die
						// Lieferanten ihre Angebote abgeben und Basispos.aktualisiert wird und erst dann die Bestellung, der LiefArt. erstellt wird.
						try
						{
							// With no stored ID the entry is searched by article ID, the
							// document's business partner as supplier and, if present, the order
							// number.
							List<int> katalogIDs = this.dbConn.getSingleColumn_Int32(
								"SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE VariantenID = " + this.artikelID + " AND LieferantID = " + this.beleg.GeschäftspartnerID +
									(!string.IsNullOrEmpty(this.Bestellnummer) ? " AND aBestellnummer = " + DbTools.ValueToDBValue(this.Bestellnummer) : ""));

							// Only a unique hit is adopted and its ID stored; zero or several hits
							// leave the entry null and the ID at 0, so the search repeats on the
							// next read.
							if (katalogIDs != null && katalogIDs.Count == 1)
							{
								this.lieferantenartikel = new Lieferantenkatalog(katalogIDs[0], this.ekf.ID);
								this.katalogartikelID = katalogIDs[0];

								return this.lieferantenartikel;
							}
						}
						catch (ZephirRecordNotFoundException)
						{
							this.lieferantenartikel = null;
							this.katalogartikelID = 0;
						}
					}
				}

				return this.lieferantenartikel;
			}
			set
			{
				// prüfen ob der PostoinsTyp überhaupt einen entsprechenden Artikel aufnehmen kann
				// bzw. darf.
				if(value != null && this.positionsTyp != PositionsTyp.Lieferantenartikel)
					throw new System.InvalidOperationException(Sprachtools.Translate("In dieser Position dürfen keine Lieferantenartikelpositionen gespeichert werden, da der Positionstyp nicht übereinstimmt."));

				this.lieferantenartikel = value;
				// The ID is synced before the type-dependent defaults below are applied.
				this.katalogartikelID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);

				// Anzahl/Preis-Verhältnis auf 1:1 setzten. Sonst müsste man in der Oberfläche extra für die LiefArt.
				// Direkbestellung eine extra Prüfung/Eingabe einfügen bzw. das Verhältnis zusätzlich angeben.
				if (this.positionsTyp == PositionsTyp.Lieferantenartikel)
					this.MengeProPreis = decimal.One;

				// MengeProPreis was just set to one; a non-null entry overwrites it below with its
				// own value, so one only remains when the entry is cleared.
				if (value != null)
				{
					// With a valid VariantenID the article's data is copied in by
					// ArtikeldatenInPosÜbernehmen before the catalog fields below are set, so
					// those catalog values are the ones left in place.
					this.ArtikelID = value.VariantenID;

					if (DatensatzToolkit.IsValidID(value.VariantenID))
					{
						WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(value.VariantenID);
						Belege.ArtikeldatenInPosÜbernehmen(this, artikel, false, null, false);
					}

					this.MengeProPreis = value.MengeProPreis;

					// The base article's sales unit wins when
					// bLieferantenartikelMitBasisartikelVerkauf is set; otherwise the catalog unit
					// is taken unless a sales unit was chosen, which keeps the current unit.
					if (this.bLieferantenartikelMitBasisartikelVerkauf)
					{
						this.einheit = value.Artikel.BasisArtikel.VkEinheit;
					}
					else if (!this.bVerkaufseinheitAusgewählt)
					{
						this.einheit = value.WaWiEinheit;
					}

					this.EinheitUmrechnungsFaktorZurAnzeige = value.FaktorEkZuLagerZurAnzeige;
					this.bFaktorLagerZuEk = value.bFaktorLagerZuEk;

					// The order number is written both as bestellnummer and as artikelNummer.
					this.bestellnummer = value.Bestellnummer;
					this.artikelNummer = value.Bestellnummer;
					this.zeichnungsnummer = value.Zeichnungsnummer;
					this.version = value.Version;
				}
			}
		}

		/// <summary>
		/// Projekt
		/// </summary>
		public Projekt Projekt
		{
			get 
			{
				// An ID of 0 means no project; otherwise it is loaded once and cached.
				if(this.projekt == null && this.projektID != 0)
				{
					this.projekt = new Projekt(this.projektID);
				}
				return this.projekt; 
			}
			set 
			{ 
				this.projekt = value;
				this.projektID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(this.projekt);
			}
		}

		public VDAverwendungsschlüssel VDAverwSchl
		{
			get { return vdaVerwSchl; }
			set { vdaVerwSchl = value; }
		}

		public ZephirDate bestFälligkeitsDatum
		{
			get { return this.bestLieferfrist; }
			set { this.bestLieferfrist = value; }
		}

		public ZephirDate FälligkeitsDatum
		{
			get { return this.lieferfrist; }
			set { this.lieferfrist = value; }
		}
		
		public ZephirDate FälligkeitsDatum2
		{
			get { return fälligkeitsDatum2; }
			set { fälligkeitsDatum2 = value; }
		}

		/// <summary>
		/// Verarbeitet die Fälligkeitsdaten. Schaltet bei Aufträgen und Ausgangslieferscheinen
		/// bei Ein-/Verkaufsbelegen um.
		/// </summary>
		public ZephirDate MappedLieferfrist
		{
			// Auftrag and Ausgangslieferschein map to fälligkeitsDatum2, every other type to
			// lieferfrist; getter and setter use the same split, so a written value reads back
			// unchanged.
			get { return (beleg.BelegTyp != BelegTypen.Auftrag &&  beleg.BelegTyp != BelegTypen.Ausgangslieferschein) ? lieferfrist : fälligkeitsDatum2; }
			set
			{
				if (beleg.BelegTyp == BelegTypen.Auftrag || beleg.BelegTyp == BelegTypen.Ausgangslieferschein)
					FälligkeitsDatum2 = value;
				else
					FälligkeitsDatum = value;
			}
		}

		public FiBuModul.Kostenstelle.Kostenstelle Kostenstelle
		{
			get
			{
				// Loaded through GetKostenstelle for user and cached.
				if (this.kostenstelle == null && DatensatzToolkit.IsValidID(this.kostenstelleID))
				{
					kostenstelle = FiBuModul.Kostenstelle.Kostenstelle.GetKostenstelle(user, this.kostenstelleID);
				}
				return kostenstelle;
			}
			set
			{
				kostenstelle = value;
				kostenstelleID = DatensatzToolkit.GetNullSafeID(kostenstelle);
			}
		}

		public FiBuModul.Kostenstelle.Kostenstelle Kostenträger
		{
			get
			{
				if (this.kostenträger == null && DatensatzToolkit.IsValidID(this.kostenträgerID))
				{
					// Loads through the same GetKostenstelle call as Kostenstelle; only the ID
					// field differs.
					kostenträger = FiBuModul.Kostenstelle.Kostenstelle.GetKostenstelle(user, this.kostenträgerID);
				}
				return kostenträger;
			}
			set
			{
				kostenträger = value;
				kostenträgerID = DatensatzToolkit.GetNullSafeID(kostenträger);
			}
		}

		public IKontoInterface FiBuKonto
		{
			get
			{
				// The account is built as a SachKonto from kostenkontoID.
				if (this.fibukonto == null && DatensatzToolkit.IsValidID(this.kostenkontoID))
				{
					this.fibukonto = new FiBuModul.Sachkonto.SachKonto(this.kostenkontoID);
				}

				return this.fibukonto;
			}
			set
			{
				// A history entry is only written when a different non-null account is set.
				if (value != null && value != fibukonto)
					beleg.History.LogItemGeändert(Sprachtools.Translate("Artikelpositionskonto"), value.ToString());

				this.fibukonto = value;
				this.kostenkontoID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
			}
		}        
        
        /// <summary> Gegenkonto der Position </summary>
		public IKontoInterface Sammelkonto
		{
			get
			{
				// Purchase documents use the EK account, all others the VK account.
				if (BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp))
					return SammelkontoEK;

				return SammelkontoVK;
			}
			set
			{
				// A non-null account clears the account of the other side; null clears both.
				if (value != null)
				{
					if (BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp))
					{
						SammelkontoEK = value;
						SammelkontoVK = null;
					}
					else
					{
						SammelkontoVK = value;
						SammelkontoEK = null;
					}
				}
				else
				{
					SammelkontoEK = null;
					SammelkontoVK = null;
				}
			}
		}

		/// <summary>Erlöskonto lesen oder Default Wareneingangskonto einstellen</summary>
		public IKontoInterface SammelkontoEK
		{
			get
			{
				// Without object or ID, the Verbindlichkeitenkonto from fibuParameter becomes the
				// default and its ID is stored, so an EK account cleared through Sammelkonto comes
				// back as this default on the next read; an object with ID 0 gets its ID filled
				// in.
				if (sammelkontoEK == null)
				{
					if (sammelkontoEKID != 0)
					{
						this.sammelkontoEK = KontoFactory.CreateKonto(user, sammelkontoEKID, KontoArt.Sachkonto);
					}
					else
					{
						this.sammelkontoEK = this.fibuParameter.Verbindlichkeitenkonto;		// Default WareneingangsKonto
						this.sammelkontoEKID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(this.sammelkontoEK);
					}
				}
				else if (sammelkontoEKID == 0)
					sammelkontoEKID = sammelkontoEK.ID;
				
				return this.sammelkontoEK;
			}
			set
			{
				this.sammelkontoEK = value;
				// Unlike the other setters, every non-null assignment writes a history entry, even
				// when the account is unchanged.
				if (value != null)
				{
					this.sammelkontoEKID = this.sammelkontoEK.ID;
					beleg.History.LogItemGeändert(Sprachtools.Translate("ArtikelpositionssammelEKkonto"), value.ToString());
				}
				else
				{
					this.sammelkontoEKID = 0;
				}
			}
		}

		#endregion
	}
}
