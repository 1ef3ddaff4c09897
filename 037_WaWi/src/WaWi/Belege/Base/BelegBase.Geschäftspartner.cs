/*
 * Holds the header data of a document: related records such as project, cost centres, cost
 * bearers, representatives, business partner, contact person, billing partner, editor and support
 * person are loaded from a stored ID on first read and then cached. Most setters log the old and
 * new value through History.OnUpdateValue and keep the ID field in step with the object. Setting
 * Geschäftspartner cascades into currency, rate, names, address, payment data, cost data, price
 * list and delivery addresses. Setting Ansprechpartner copies names, address and price list, and
 * for offers, orders and returns it may ask in a dialog how positions and delivery addresses
 * should follow. Because getters load only while the cache is null, changing just an ID field does
 * not reload an object that is already cached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Zahlungsbedingungen;
using ProjektModul;
using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Serials;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verträge;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;


namespace WaWi.Belege.Base

{
	public abstract partial class BelegBase : BelegExt, IBeleg, ILockableDatensatz2,ILagerbewegung
	{
		public ChargenVorgabe ChargenVorgabe
		{
			get { return chargenVorgabe; }
			set { chargenVorgabe = value; }
		}	
		
		public SerialVorgabe SerialVorgabe
		{
			get { return serialVorgabe; }
			set { serialVorgabe = value; }
		}

		public Projekt DefaultProjekt
		{
			get
			{
				// The project is loaded lazily once. Its name is replaced by the plain text of the
				// translation whose language matches the contact person, which happens only when
				// Ansprechpartner is set.
				if (projekt == null && projektID != 0)
				{
					projekt = new Projekt(projektID);
					if (projekt.BezeichnungSprachText != null)
					{
						foreach (SprachText st in projekt.BezeichnungSprachText.Texte)
						{
							// The loop does not stop at the first hit, so if several texts share
							// the contact's language, the last one with a non-zero TexteID sets
							// the name.
							if (Ansprechpartner != null && st.SprachID == Ansprechpartner.SprachID)
							{
								if (st.TexteID != 0)
									projekt.Bezeichnung = WindowsControlLibrary.Misc.Converter.ConvertRtfToText(st.Rtf);
							}
						}
					}
				}
				return projekt;
			}
			set
			{
				// The history entry is written before the field changes, so it sees the old
				// project and the new one.
				History.OnUpdateValue(Sprachtools.Translate("Projekt"), projekt, value);
				projekt = value;
				projektID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public LagerPlatz DefaultLagerplatz
		{
			get {return defaultLagerplatz; }
			set 
			{
				History.OnUpdateValue(Sprachtools.Translate("Lager"), defaultLagerplatz, value);
				defaultLagerplatz = value;
			}
		}

		/// <summary>
		/// Cost centre 1 is read from kostenstelleID only when that ID is valid and nothing is
		/// cached; the setter writes the ID first and then logs and stores the object. The other
		/// cost centres and the cost bearers repeat this pattern with their own ID and cache.
		/// </summary>
		public Kostenstelle DefaultKostenstelle
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kostenstelleID) && defaultKostenstelle == null)
					defaultKostenstelle = new Kostenstelle(user, kostenstelleID);

				return defaultKostenstelle;
			}
			set
			{
				kostenstelleID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				History.OnUpdateValue(Sprachtools.Translate("Kostenstelle 1"), defaultKostenstelle, value);
				defaultKostenstelle = value;
			}
		}

		public Kostenstelle DefaultKostenstelle2
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kostenstelleID2) && defaultKostenstelle2 == null)
					defaultKostenstelle2 = new Kostenstelle(user, kostenstelleID2);

				return defaultKostenstelle2;
			}	
			set
			{
				kostenstelleID2 = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				History.OnUpdateValue(Sprachtools.Translate("Kostenstelle 2"), defaultKostenstelle2, value);
				defaultKostenstelle2 = value;
			}
		}

		public Kostenstelle DefaultKostenstelle3
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kostenstelleID3) && defaultKostenstelle3 == null)
					defaultKostenstelle3 = new Kostenstelle(user, kostenstelleID3);

				return defaultKostenstelle3;
			}	
			set
			{
				kostenstelleID3 = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				History.OnUpdateValue(Sprachtools.Translate("Kostenstelle 3"), defaultKostenstelle3, value);
				defaultKostenstelle3 = value;
			}
		}

		/// <summary>
		/// Cost bearers are held as Kostenstelle objects too; only the ID field, cache and history
		/// label differ from the cost centre properties.
		/// </summary>
		public Kostenstelle DefaultKostenträger
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kostenträgerID) && defaultKostenträger == null)
					defaultKostenträger = new Kostenstelle(user, kostenträgerID);

				return defaultKostenträger;
			}
			set
			{
				kostenträgerID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				History.OnUpdateValue(Sprachtools.Translate("Kostenträger 1"), defaultKostenträger, value);
				defaultKostenträger = value;
			}
		}

		public Kostenstelle DefaultKostenträger2
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kostenträgerID2) && defaultKostenträger2 == null)
					defaultKostenträger2 = new Kostenstelle(user, kostenträgerID2);

				return defaultKostenträger2;
			}
			set
			{
				kostenträgerID2 = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				History.OnUpdateValue(Sprachtools.Translate("Kostenträger 2"), defaultKostenträger2, value);
				defaultKostenträger2 = value;
			}
		}

		public Kostenstelle DefaultKostenträger3
		{
			get
			{
				if(DatensatzToolkit.IsValidID(kostenträgerID3)&& defaultKostenträger3 == null)
					defaultKostenträger3 = new Kostenstelle(user, kostenträgerID3);

				return defaultKostenträger3;
			}
			set
			{
				kostenträgerID3 = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
				History.OnUpdateValue(Sprachtools.Translate("Kostenträger 3"), defaultKostenträger3, value);
				defaultKostenträger3 = value;
			}
		}

		/// <summary>
		/// Loads on first read when the ID is non-zero; the setter derives the ID from the stored
		/// object. A change of business partner resets both representatives to null.
		/// </summary>
		public Vertreter DefaultVertreter1
		{
			get
			{
				if (defaultVertreter1 == null && defaultVertreterID1 != 0)
					defaultVertreter1 = new Vertreter(user, defaultVertreterID1);

				return defaultVertreter1;
			}
			set
			{
				History.OnUpdateValue(Sprachtools.Translate("Vertreter 1"), defaultVertreter1, value);
				defaultVertreter1 = value;
				defaultVertreterID1 = DatensatzToolkit.GetNullSafeID(defaultVertreter1);
			}
		}

		public Vertreter DefaultVertreter2
		{
			get
			{
				if (defaultVertreter2 == null && defaultVertreterID2 != 0)
					defaultVertreter2 = new Vertreter(user, defaultVertreterID2);

				return defaultVertreter2;
			}
			set
			{
				History.OnUpdateValue(Sprachtools.Translate("Vertreter 2"), defaultVertreter2, value);
				defaultVertreter2 = value;
				defaultVertreterID2 = DatensatzToolkit.GetNullSafeID(defaultVertreter2);
			}
		}
        #region Properties

        /// <summary>
        /// With no stored date, each read builds a fresh date from the database connection's
        /// current time with the time part dropped. That value is not cached, so an unset document
        /// date follows the server clock.
        /// </summary>
        public override ZephirDate BelegDatum
		{
			get
			{
				if (belegDatum != null)
					return belegDatum;
				else
					return new ZephirDate(User.Current.Datenbankverbindung.GetDateTime().Date);
			}
			set
			{
				History.OnUpdateValue(Sprachtools.Translate("Belegdatum"), belegDatum, value);
				belegDatum = value;
			}
		}

		public ZephirDate Erstellt{get{return erstellt;}}
		public ZephirDate Geändert{get{return geändert;}}

		public ZephirDate LetzteZahlung
		{
			get { return letzteZahlung; }
			set { letzteZahlung = value; }
		}

		/// <summary>
		/// Built once on first read. A delivery document with a fixed delivery address ID loads
		/// only that address; any other document loads every row of bestellunglieferanschriften for
		/// its own ID. The Lieferanschrift objects are created with this document passed in and are
		/// not added to the collection in this getter.
		/// </summary>
		public LieferanschriftCollection Lieferanschriften
		{
			get
			{
				if(lieferAnschriften == null)
				{
					lieferAnschriften = new LieferanschriftCollection();
					if (BelegTyp == BelegTyp.Lieferung && fixeLieferanschriftID != 0)
					{
						new Lieferanschrift(this, fixeLieferanschriftID);
					}
					else
					{
						foreach(object id in dbConn.getSingleColumn_Raw("SELECT BestellungLieferanschriftenID FROM bestellunglieferanschriften WHERE BelegID=" + ID.ToString()))
						{
							new Lieferanschrift(this, Convert.ToInt32(id));
						}
					}
				}
				return lieferAnschriften;
			}
			set{lieferAnschriften = value;}
		}

		public ZahlungsArt Zahlungsart
		{
			get{return zahlungsart;}
			set
			{
				History.OnUpdateValue(Sprachtools.Translate("Zahlungsart"), zahlungsart, value);
				zahlungsart = value;
			}
		}

		public Anschrift Anschrift
		{
			get{return anschrift;}
		}

		/// <summary>
		/// Loaded through GeschäftspartnerLaden only when the ID is valid and no partner is cached.
		/// </summary>
		public Geschäftspartner.Geschäftspartner Geschäftspartner
		{
			get
			{
				if(DatensatzToolkit.IsValidID(geschäftspartnerID) && firma == null)
					firma = GeschäftspartnerLaden(geschäftspartnerID);

				return firma;
			}
			set
			{
				// Sollte die Firma geändert werden, die Anspreschpartner usw auf null setzen!
				bool firmaGeändert = !DatensatzToolkit.Vergleich(firma, value);

				// firmaGeändert is taken before firma is replaced. It drives the later resets of
				// the representatives, the fixed delivery address and the delivery addresses.
				History.OnUpdateValue(Sprachtools.Translate("Geschäftspartner"), firma, value);
				firma = value;
				geschäftspartnerID = DatensatzToolkit.GetNullSafeID(value);

				if (firma != null)
				{
					if (firmaGeändert)
					{
						DefaultVertreter1 = null;
						DefaultVertreter2 = null;
						DefaultVertreterAnteil2 = 0;
					}

					// Purchase documents accept only suppliers and sales documents accept only
					// customers. The check runs after firma and its ID were assigned, so when the
					// exception is thrown those fields already hold the new partner.
					if ((BelegTypen.IsEinkaufbeleg(belegTyp) && firma.Typ != GeschäftspartnerTyp.Lieferant)
						|| (BelegTypen.IsVerkaufbeleg(belegTyp) && firma.Typ != GeschäftspartnerTyp.Kunde))
						throw new ArgumentException(Sprachtools.Translate("Falscher Geschäftspartnertyp."));

					// The flag is only ORed in and is never cleared here, so a partner without the
					// setting leaves an earlier flag in place.
					if (BelegTyp == BelegTyp.Reklamation && value.LeistungsempfängerDrucken)
						BelegDruckeinstellungen |= BelegDruckeinstellungen.LeistungsempfängerDrucken;

                    // Clearing the fixed address ID on a delivery means the delivery address list
                    // is afterwards read by document ID instead of from the single fixed address.
                    if (firmaGeändert && BelegTyp == BelegTyp.Lieferung && fixeLieferanschriftID != 0)
                    {
                        FixeLieferanschriftID = 0;
                    }

                    // Only a partner with a valid currency ID switches the document currency. Kurs
                    // is then taken from the current Währung, whether it was just switched or
                    // kept.
                    if (DatensatzToolkit.IsValidID(firma.WaehrungID))
					{
						Währung = Währung.GetByID(firma.WaehrungID);

						//Weil die Firma eine eigene Belegwährung hat müssen wir das auch drucken
						BelegDruckeinstellungen |= BelegDruckeinstellungen.InBelegwährungDrucken;
					}

					Kurs = Währung.KursmandantenWährung;

					// Check ob der Anspreschpartner noch von der gleichen Firma ist
					if (Ansprechpartner != null && !DatensatzToolkit.Vergleich(Ansprechpartner.Firma, firma))
						Ansprechpartner = null;

					// A contact person of the same company survives the partner change. If one
					// remains, its firm names and address are copied; otherwise the partner's are
					// used.
					if (Ansprechpartner == null)
					{
						lieferantenBez = firma.FirmBez1;
						lieferantenBez2 = firma.FirmBez2;
						lieferantenBez3 = firma.FirmBez3;
						anschrift.Übernehmen(firma.Anschrift);
					}
					else
					{
						lieferantenBez = Ansprechpartner.FirmBez1;
						lieferantenBez2 = Ansprechpartner.FirmBez2;
						lieferantenBez3 = Ansprechpartner.FirmBez3;

						anschrift.Übernehmen(Ansprechpartner.Anschrift);
					}

					// The payment type is copied even when it is null. Payment terms are copied
					// only when the partner has some, so existing terms stay for a partner without
					// them.
					lieferantennummer = firma.Nummer;
					Zahlungsart = firma.ZahlungsArt;
					if(firma.Zahlungsbedingung != null)
						Zahlungsbedingung = firma.Zahlungsbedingung;

					// Cost centre 1 and cost bearer 1 are replaced only when the partner has a
					// valid ID for them; otherwise the earlier values stay.
					if(DatensatzToolkit.IsValidID(firma.KostenStelleID))
						DefaultKostenstelle = new Kostenstelle(User.Current, firma.KostenStelleID);

					if(DatensatzToolkit.IsValidID(firma.KostenTraegerID))
						DefaultKostenträger = new Kostenstelle(User.Current, firma.KostenTraegerID);

					FälligkeitsDatumBerechnen();
					KomplettLieferung	= firma.NurKomplettLieferung;
					DirektLieferung		= firma.DirektLieferung;
					// The gross/net mode is set only on main documents with no article positions,
					// so a document that already has positions keeps its mode. For example,
					// MwStBerechungsart.Inklusive gives Brutto.
					if (BelegTypen.IsHauptbeleg(belegTyp) && ArtikelPositionen.Count == 0)
					{
						BruttoNetto			= (firma.MwStBerechungsart == MwStBerechungsart.Inklusive ? 
												  BruttoNetto.Brutto : BruttoNetto.Netto);
					}
					PreisListe = firma.Preisliste;

					// Sollte die Firma ein Kunde sein sind die Abweichungen bei der |Lieferanschrifte| möglich !
					if (firma is Kunden)
					{
						// Besides PreisListe, the customer's price list is also written to the
						// preisliste field.
						Kunden kunde = (Kunden)firma;
						preisliste = kunde.Preisliste;

						if (firmaGeändert)
						{
							// For a changed customer on a credit note that is not an invoice
							// document, every delivery address is deleted, walking backwards
							// because entries are removed. An address whose deletion throws
							// ZephirConstraintException stays in the list.
							if (!BelegTypen.IsRechnungsbeleg(belegTyp))
							{
								if (BelegTypen.IsGutschriftbeleg(belegTyp))
								{
									// Bei Gutschriften auch die Lieferanschrifte neu anlegen	
									for (int i = Lieferanschriften.Count - 1; i >= 0 ; i--)
									{
										try
										{
											Lieferanschrift lieferAnschrift = lieferAnschriften[i];
											lieferAnschrift.Delete();
											lieferAnschriften.Remove(lieferAnschrift);
										}
										catch (ZephirConstraintException) { }

									}
								}
							}

                            // Beim Kunden automatisch die Lieferanschrifte hinzufügen!
                            if (BelegTypen.IsHauptbeleg(belegTyp) || 
                                BelegTyp == BelegTyp.Zahlungsvorschlag || 
                                BelegTyp == BelegTyp.Fahrauftrag)
							{
								// A new default delivery address is made for the customer's
								// LieferungAn partner or, if none, for this document's partner.
								// Without LieferungAn the address comes from tempAnsprechpartner
								// when the preselected contact is missing or has the same ID, else
								// from the preselected contact, else from the document address.
								Lieferanschrift la = new Lieferanschrift(this);
								Geschäftspartner.Geschäftspartner gpt = kunde.LieferungAn == null ? this.Geschäftspartner : kunde.LieferungAn;

								if (kunde.LieferungAn == null)
								{
                                    var ansp = Belege.AnspVorauswahl(BelegTyp.Lieferung, gpt, true);
									if (tempAnsprechpartner != null && (ansp == null || ansp.ID == tempAnsprechpartner.ID))
										la.Anschrift.Übernehmen(tempAnsprechpartner.Anschrift);
									else if (ansp != null)
										la.Anschrift.Übernehmen(ansp.Anschrift);
									else
                                        la.Anschrift.Übernehmen(Anschrift);
								}
								else
									la.Anschrift.Übernehmen(kunde.LieferungAn.Anschrift);

								la.SetGeschäftspartner(gpt, true);
								la.IsDefault = true;
								la.Save();
							

								// Leere Liefer-Anschriften löschen
								if (positionen != null && positionen.Count == 0 && lieferAnschriften.Count > 1)
									LieferanschriftenLöschen();
							}
						}
					}
					else
					{
						// Ein ungültiger Kunde muss auch abgefangen werden
						if (firmaGeändert && BelegTypen.IsHauptbeleg(belegTyp))
						{
							// For a changed non-customer partner on a main document, each existing
							// delivery address takes over the partner's delivery terms, transport,
							// shipping info and insurance and is saved. When there is none, one
							// default address is created from the document address.
							for (int i = Lieferanschriften.Count - 1; i >= 0; i--)
							{
								Lieferanschrift liefer = lieferAnschriften[i];
								liefer.Lieferbedingung = value.Lieferbedingung;
								liefer.Transportart = value.Transportart;
                                liefer.VersandInfo = value.VersandInfoJson;
                                liefer.Transportversicherung = value.VersicherungJson;
								liefer.Save();
							}
							if (lieferAnschriften.Count == 0)
							{
								Lieferanschrift neuLieferAnschrift = new Lieferanschrift(this);
								neuLieferAnschrift.Anschrift.Übernehmen(Anschrift);
								neuLieferAnschrift.SetGeschäftspartner(firma, true);
								neuLieferAnschrift.IsDefault = true;
								neuLieferAnschrift.Save();
							}
						}
					}

					// Returning here skips the branch for a null partner.
					return;
				}
				else
				{
					// With no partner, only the names, contact name and number are cleared; the
					// address, currency and payment data keep their last values.
					lieferantenBez = "";
					lieferantenBez2 = "";
					lieferantenBez3 = "";
					lieferantenAnsp = "";
					lieferantennummer = 0;
				}
			}
		}

		public Ansprechpartner Ansprechpartner
		{
			get
			{
				// Loading needs Geschäftspartner, so the first read of the contact can also load
				// the business partner.
				if(DatensatzToolkit.IsValidID(anspID) && ansp == null)
					ansp = new Ansprechpartner(Geschäftspartner, anspID);

				return ansp;
			}
			set
			{
				// Both flags are taken before ansp is replaced; they compare the previous contact
				// with the new one.
				bool anspPartnerWarNichtNull = ansp != null;
				bool anspPartnerIstNeu = !DatensatzToolkit.Vergleich(ansp, value);

				History.OnUpdateValue(Sprachtools.Translate("Ansprechpartner"), ansp, value);
				ansp = value;
				anspID = DatensatzToolkit.GetNullSafeID(value);

				if (ansp != null)
				{
                    // Only these document types adjust delivery addresses when the contact
                    // changes.
                    if (BelegTyp == BelegTyp.Einkaufsangebot ||
						BelegTyp == BelegTyp.Verkaufsangebot ||
                        BelegTyp == BelegTyp.Verkaufsauftrag ||
                        BelegTypen.IstRetoureauftrag(BelegTyp)
					)
					{
						bool lieferAnschriftNeuErstellen = false;
						bool anschriftengleich = false;

						Lieferanschrift defaultLa = GetDefaultLieferanschrift();
						Lieferanschrift anspla = defaultLa;
						Lieferanschrift letztelAnschrift;

						// An address already bound to this contact becomes the default candidate
						// and marks that a dialog may be needed. An address of the same company
						// with no contact and no contact name is given this contact and saved. For
						// any other address of that company, anschriftengleich is reassigned, so
						// the last such address decides.
						foreach (Lieferanschrift la in Lieferanschriften)
						{
							if (la.Ansprechpartner != null && la.Ansprechpartner.ID == ansp.ID)
							{
								lieferAnschriftNeuErstellen = true;
								defaultLa = la;
								anspla = la;
							}
							else if (DatensatzToolkit.Vergleich(ansp.Firma, la.Geschäftspartner) && la.Ansprechpartner == null && la.AnsprechpartnerName == "")
							{
								la.Ansprechpartner = ansp;
								la.Anschrift.Übernehmen(ansp.Anschrift);
								la.Save();
							}
							else if (anspPartnerIstNeu && DatensatzToolkit.Vergleich(ansp.Firma, la.Geschäftspartner))
								anschriftengleich = AnschriftÄnderungsDialogAktiv && anspPartnerWarNichtNull;
						}

						string vertragNummer = Verträge.Vertrag.GetVertragNummerFromHauptBeleg(this.ID);
						// The first dialog needs a matching address, more than one delivery
						// address, no initialisation in progress and no contract number for this
						// document.
						if (lieferAnschriftNeuErstellen && lieferAnschriften.Count > 1 && !initialisiereBeleg)
						{
							if (String.IsNullOrEmpty(vertragNummer))
							{
								using (AnspÄnderungsDlg dlg = new AnspÄnderungsDlg(lieferAnschriftNeuErstellen, defaultLa == null ? -1 : defaultLa.GeschäftspartnerID))
								{
									if (dlg.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow) == DialogResult.OK)
									{
										if (dlg.AlsStandard)
										{
											// defaultLa is not null here, because
											// lieferAnschriftNeuErstellen is set only together
											// with defaultLa in the loop.
											defaultLieferanschriftID = defaultLa.ID;
										}

										if (dlg.PositionUmschreiben)
										{
											foreach (IArtikelPosition pos in ArtikelPositionen)
											{
												pos.Lieferanschrift = anspla;
												pos.Save();
											}
										}
									}
								}
							}
						}
						else if (anschriftengleich)
						{
							using (AnspÄnderungsDlg dlg = new AnspÄnderungsDlg(geschäftspartnerID))
							{
								if (dlg.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow) == DialogResult.OK)
								{
									if (dlg.Ersetzen)
									{
										//Wenn der Ansprechpartner ersetzt wird muss auch die default liefer anschrift geändert werden.
										Lieferanschrift defaultLieferanschrift = GetDefaultLieferanschrift();

										// Positions are moved to the default address before the
										// other addresses are deleted, so no position is left on a
										// removed address.
										foreach (IArtikelPosition pos in ArtikelPositionen)
										{
											pos.Lieferanschrift = defaultLieferanschrift;
											pos.Save();
										}

										// Every address except the default one is deleted and
										// removed from the list. The loop runs backwards because
										// entries are removed while iterating.
										for (int i = Lieferanschriften.Count - 1; i >= 0; i--)
										{
											if (lieferAnschriften[i].ID != defaultLieferanschrift.ID)
											{
												Lieferanschrift zuLöschen = lieferAnschriften[i];
												zuLöschen.Delete();
												lieferAnschriften.Remove(zuLöschen);
											}
										}

										// After the loop only the default address is left. For
										// example, with addresses 5, 7 and 9 and default 7, only 7
										// remains at index 0, and it is rewritten with the firm
										// names, partner, contact and contact address.
										letztelAnschrift = lieferAnschriften[0];
										letztelAnschrift.Bezeichnung = lieferantenBez;
										letztelAnschrift.Bezeichnung2 = lieferantenBez2;
										letztelAnschrift.Bezeichnung3 = lieferantenBez3;
										letztelAnschrift.SetGeschäftspartner(Geschäftspartner, true);
										if (Ansprechpartner != null)
											letztelAnschrift.Ansprechpartner = Ansprechpartner;
										letztelAnschrift.AnsprechpartnerName = ansp.VollName;
										letztelAnschrift.Anschrift.Übernehmen(ansp.Anschrift);
										letztelAnschrift.Save();
									}
									else if (dlg.Hinzufügen)
									{
										// Adds a new delivery address for the new contact and
										// keeps the existing ones. The dialog choices then decide
										// whether it becomes the default and whether all positions
										// move to it.
										letztelAnschrift = new Lieferanschrift(this);
										letztelAnschrift.Bezeichnung = lieferantenBez;
										letztelAnschrift.Bezeichnung2 = lieferantenBez2;
										letztelAnschrift.Bezeichnung3 = lieferantenBez3;
										letztelAnschrift.SetGeschäftspartner(Geschäftspartner, true);
										if (Ansprechpartner != null)
											letztelAnschrift.Ansprechpartner = Ansprechpartner;
										letztelAnschrift.AnsprechpartnerName = ansp.VollName;
										letztelAnschrift.Anschrift.Übernehmen(ansp.Anschrift);
										letztelAnschrift.Save();

										if (dlg.AlsStandard)
										{
											defaultLieferanschriftID = letztelAnschrift.ID;
										}

										if (dlg.PositionUmschreiben)
										{
											foreach (IArtikelPosition pos in ArtikelPositionen)
											{
												pos.Lieferanschrift = letztelAnschrift;
												pos.Save();
											}
										}
									}
								}
							}
						}
					}

					// Names and address are always taken from the new contact, and the price list
					// from the contact's company, whatever the dialogs chose.
					lieferantenAnsp = ansp.VollName;
					lieferantenBez = Ansprechpartner.FirmBez1;
					lieferantenBez2 = Ansprechpartner.FirmBez2;
					lieferantenBez3 = Ansprechpartner.FirmBez3;

					Anschrift.Übernehmen(ansp.Anschrift);
					PreisListe = ansp.Firma.Preisliste;
				}
				else
					LieferantenAnsp = "";
			}
		}

		/// <summary>
		/// A missing value is replaced by the user's standard payment terms on read and on write,
		/// so the getter does not return null once a standard exists.
		/// </summary>
		public override Zahlungsbedingung Zahlungsbedingung
		{
			get
			{
				if (zahlungsbedingung == null)
				{
					zahlungsbedingung = Zahlungsbedingung.GetStandardZBedingung(user);
				}
				return zahlungsbedingung;
			}
			set
			{
				History.OnUpdateValue(Sprachtools.Translate("Zahlungsbedingung"), zahlungsbedingung, value);

				Zahlungsbedingung zb = value;
				zb = value;
				if(zb == null)
					zb = Zahlungsbedingung.GetStandardZBedingung(user);

				zahlungsbedingung = zb;
				zahlungsbedingung.WerteÜbernehmen(zb);
			}
		}

		public override Steuerschlüsselwrapper Steuerschlüssel
		{
			get{return stSchl;}
		} 

		/// <summary>
		/// Bearbeiter and Betreuer load on first read from a valid ID, and their setters log the
		/// change and sync the ID.
		/// </summary>
		public User Bearbeiter
		{
			get
			{
				if(bearbeiter == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(bearbeiterID))
					bearbeiter = new User(user, bearbeiterID);

				return bearbeiter;
			}
			set {History.OnUpdateValue(Sprachtools.Translate("Bearbeiter"), bearbeiter, value); bearbeiter=value; bearbeiterID = DatensatzToolkit.GetNullSafeID(value);}
		}

		public Personal Betreuer
		{
			get
			{
				if(betreuer == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(betreuerID))
					return betreuer = new Personal(betreuerID);
				else
					return betreuer;
			}
			set {History.OnUpdateValue(Sprachtools.Translate("Betreuer"), betreuer, value); betreuer=value; betreuerID = DatensatzToolkit.GetNullSafeID(value);}
		}

		public WertEinheit Gesamtgewicht
		{
			get{return gesamtGewicht;}
			set {gesamtGewicht = value;}
		}

		// Werden für die Versendung von Rechnungen etc verwendet
		public Geschäftspartner.Geschäftspartner RechnungGeschäftspartner
		{
			get
			{
				if (DatensatzToolkit.IsValidID(rechnunggeschäftspartnerID) && rechnunggeschäftspartner == null)
					rechnunggeschäftspartner = GeschäftspartnerLaden(rechnunggeschäftspartnerID);

				return rechnunggeschäftspartner;
			}
			set 
			{
				rechnunggeschäftspartner = value;
				rechnunggeschäftspartnerID = (value == null ? -1 : value.ID);
			}
		}

		public Ansprechpartner RechnungAnsp
		{
			get
			{
				// The billing contact is loaded against RechnungGeschäftspartner, which may itself
				// be loaded first.
				if (DatensatzToolkit.IsValidID(rechnungansprID) && rechnungansp == null)
					rechnungansp = new Ansprechpartner(RechnungGeschäftspartner, rechnungansprID);
				
				return rechnungansp;
			}
			set
			{
				rechnungansp = value;
				rechnungansprID = (value == null ? -1 : value.ID);
			}
		}

		public string RechnungAnspBezeichnung
		{
			get { return rechnungAnspBez; }
			set { rechnungAnspBez = value; }
		}

		/// <summary>
		/// Setzt den Typschlüssel auf 8 (NVD) oder 9 (Leistungsverzeichnis)
		/// </summary>
		public string GaebFormat
		{
			get { return gaebFormat; }
			set
			{
				gaebFormat = value;

				// An empty or whitespace format turns a GAEB offer key or a Leistungsverzeichnis
				// key into Lastschriftanzeige. A non-empty format turns Lastschriftanzeige into
				// Leistungsverzeichnis, and other keys are kept. For example, "" with GaebAngebot
				// gives Lastschriftanzeige.
				if (String.IsNullOrWhiteSpace(value))
				{
					if (typSchlüssel == TypSchlüssel.GaebAngebot ||
						typSchlüssel == TypSchlüssel.Leistungsverzeichnis)
					{
						typSchlüssel = TypSchlüssel.Lastschriftanzeige;
					}
				}
				else
				{
					if(typSchlüssel == TypSchlüssel.Lastschriftanzeige)
						typSchlüssel = TypSchlüssel.Leistungsverzeichnis;
				}
			}
		}

		/// <summary>
		/// Exposes the token held by the row locker of this document.
		/// </summary>
		public Token RowLockerToken { get { return rowLocker.Token; } }
        #endregion
	}
}
