/*
 * Prepares the production order edit form for the current order held in aktAuftrag. Initialisieren
 * builds the print, functions and planning menus and sets quantity limits. It then locks an
 * existing record, protects read-only fields and applies the status rules in Voreinstellungen.
 * Last it wires change handlers, sets up the document tabs and clears the order's modified flag.
 * The ContentChanged handlers share the isLoading flag with Initialisieren: while it is set they
 * ignore changes, and otherwise they mark the order modified and refresh the buttons.
 * SetEingelagerteMengeUndFertigZu shows the stored quantity and a completion percentage without
 * leaving the order marked as changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Organisationseinheiten;
using PPS.Planung.Technologien;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using CallaTia;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragEditForm : ZephirBaseForm2, IFertigungsauftragEditForm
    {
        /// <summary>
        /// Expects aktAuftrag, aktEinrichtung and aktPPSEinrichtung to be set before it runs, since
        /// they are read without null checks from the first lines on. The menu building comes
        /// before the record lock, so an order that cannot be locked still gets its menus but none
        /// of the protections, handlers or document tabs.
        /// </summary>
        protected void Initialisieren()
        {
            lvPositionen.EditForm = this;
            funktionenMenu = new ContextMenu();
            // Every quantity control takes the decimal places from the same setting,
            // MengenAngabenNKS_PPS. Only Sollmenge, Zusatzmenge and Losgroesse get a lower bound
            // of zero; Mehrmenge and Eingelagert get no minimum here.
            ucSollmenge.MinValue = 0;
            ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucZusatzmenge.MinValue = 0;
            ucZusatzmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucMehrmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucEingelagert.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucLosgroesse.MinValue = 0;
            ucLosgroesse.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            // Menüs für Drucken und Funktionen setzen
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsDrucken), tsDruckenDropDown);
            // The order of this array fixes the indices that the conditional insert below relies
            // on.
            tsDruckenDropDown.DropDownItems.AddRange(new ToolStripItem[]
                        {
                            miMaterialliste,
                            miLohnschein,
                            miLohnscheinWB,
                            miProdDLSchein,
                            miProdDLScheinWB,
                            new ToolStripSeparator(),
                            miBDEListe,
                            miSammeldruck,
                            new ToolStripSeparator(),
                            miPackanweisung,
                            new ToolStripSeparator(),
                            miQualitaetDok,
                            new ToolStripSeparator()
                        });

            // Index 8 falls just after miSammeldruck in the list above (0 Materialliste up to 7
            // Sammeldruck), so the label print item lands before the separator ahead of
            // Packanweisung. Without the licensed feature that slot stays empty.
            if (Lizenzen.CheckExtendedFeature(12))
            {
                tsDruckenDropDown.DropDownItems.Insert(8, miEtikettenDruck);
            }

            miSammeldruck.DropDownItems.AddRange(new ToolStripItem[]
                     {
                         miMateriallisteSD, miLohnscheinSD, miProdDLScheinSD, miBDEListeSD
                     });

            miQualitaetDok.DropDownItems.AddRange(new ToolStripItem[]
                {
                    miFehlerSammelKarte, miQualitaetMessung
                });

            miMaterialliste.DropDownItems.AddRange(
                new ToolStripItem[] { miMateriallisteKomplett, miMateriallisteMitUnterbaugruppen });

            // These two items go on contextMenu1 and run the column conversion into the next
            // larger unit, once for all values of the column and once for the column's unit.
            miUmrechnen = new MenuItem(Sprachtools.Translate("Alle Werte dieser Spalte in nächst größere Einheit umrechnen"),
                miUmrechnen_Click);
            miUmrechnenEinzeln = new MenuItem(Sprachtools.Translate("Einheit dieser Spalte in nächst größere Einheit umrechnen"),
                miUmrechnenEinzeln_Click);
            contextMenu1.MenuItems.Add(miUmrechnen);
            contextMenu1.MenuItems.Add(miUmrechnenEinzeln);

            miKalkulation.DropDownItems.AddRange(new ToolStripItem[] { miVorkalkulation, miNachkalkulation } );

            // The fixed positions 7 and 8 count the item inserted before tsDrucken further up.
            // Moving or dropping any of these inserts shifts where tsFunktionen, tsPlanen,
            // tsÜbernehmen and tsÜbergabe end up.
            toolStripBase.Items.Insert(7, tsFunktionen);
            tsFunktionen.DropDownItems.AddRange(new ToolStripItem[]
                          {
                              miKalkulation,
                              miSynchMain,
                              new ToolStripSeparator(),
                              miTerminübersicht,
                              miDispoübersicht,
                              miMaterialKosten,
                              new ToolStripSeparator(),
                              miMatEntAuto,
                              miEinlagerung,
                              miEinlagerungRückgängig,
                              new ToolStripSeparator(),
                              miEinsteuern,
                              miFertigstellen,
                              miAussteuern,
                              new ToolStripSeparator(),
                              miNeuLaden
                          });

            toolStripBase.Items.Insert(8, tsPlanen);
            tsPlanen.DropDownItems.AddRange(new ToolStripItem[]
                          {
                              miTerminierung,
                              miDisposition
                          });
            miTerminierung.DropDownItems.AddRange(new ToolStripItem[]
                    {
                        miTerminieren,
                        miTermLöschen,
                        miPlantafelÖffnen,
                        new ToolStripSeparator(),
                        miGrobterminierung,
                        miGrobterminierungLöschen,
                        new ToolStripSeparator(),
                        miTerminierungKW,
                        miTerminierungKWLöschen
                    });
            miDisposition.DropDownItems.AddRange(new ToolStripItem[]
                    {
                        miAutoDispo,
                        miDisponieren,
                        miDispLöschen
                    });

            // Only the captions change for orders that are already scheduled; the items stay the
            // same and still run their usual click handlers.
            if (aktAuftrag.Terminiert)
                miTerminieren.Text = Sprachtools.Translate("Erneut terminieren");
            if (aktAuftrag.Grobterminiert)
                miGrobterminierung.Text = Sprachtools.Translate("Erneut grobterminieren");

            // Each delete item needs both its setup switch and an existing result. For example,
            // rough scheduling switched on but not yet done enables miGrobterminierung and
            // disables miGrobterminierungLöschen.
            miGrobterminierung.Enabled = aktPPSEinrichtung.GrobTerminierung;
            miGrobterminierungLöschen.Enabled = aktPPSEinrichtung.GrobTerminierung && aktAuftrag.Grobterminiert;
            miTerminierungKW.Enabled = aktPPSEinrichtung.KwTerminierung;
            miTerminierungKWLöschen.Enabled = aktPPSEinrichtung.KwTerminierung && aktAuftrag.KwTerminiert;

            miTermLöschen.Enabled = aktAuftrag.Terminiert;
            // Material costs are offered only once the order has been dispatched.
            miMaterialKosten.Enabled = aktAuftrag.Disponiert;

            // tsÄnderungenButton is placed directly before tsÄnderungen. It goes in before the
            // inserts at 9 and 10, so those indices already count it.
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsÄnderungen), tsÄnderungenButton);
            toolStripBase.Items.Insert(9, tsÜbernehmen);
            toolStripBase.Items.Insert(10, tsÜbergabe);

            miSynchMain.DropDownItems.AddRange(new ToolStripItem[]
                {
                    miSynchOhneUA,
                    miSynchMitUA,
                    miSynchTech,
                    miSynchNeueTech
                });

            // The Lieferfrist date field gets its own context menu holding only miLierferFix.
            // contextmenu_popup runs each time that menu opens.
            miLierferFix.Click += miLierferFix_Click;
            ContextMenu con = new ContextMenu();
            con.MenuItems.Add(miLierferFix);
            con.Popup += contextmenu_popup;
            zdtLieferfrist.ContextMenu = con;
            // Change handlers are installed for the Stammdaten and Lager tabs here. The date
            // fields get their own ContentChanged handlers further down.
            ChangedHandlerInstallieren(tabStammdaten);
            ChangedHandlerInstallieren(tabLager);
            lvPositionen.OnUpdate += lvPositionen_OnUpdate;
            lvPositionen.Click += lvPositionen_Click;
            lvPositionen.SelectedIndexChanged += lvPositionen_SelectedIndexChanged;
            
            ucSollmenge.EinheitKategorie = EinheitKategorie.Menge;
            // Sollmenge, Zusatzmenge, Mehrmenge and Losgroesse get validation handlers.
            // Eingelagert gets none because it is only displayed.
            ucSollmenge.Validating += new CancelEventHandler(ucSollmenge_Validating);
            ucZusatzmenge.EinheitKategorie = EinheitKategorie.Menge;
            ucZusatzmenge.Validating += new CancelEventHandler(ucZusatzmenge_Validating);
            ucMehrmenge.EinheitKategorie = EinheitKategorie.Menge;
            ucMehrmenge.Validating += new CancelEventHandler(ucMehrmenge_Validating);
            ucEingelagert.EinheitKategorie = EinheitKategorie.Menge;
            ucLosgroesse.EinheitKategorie = EinheitKategorie.Menge;
            ucLosgroesse.Validating += new CancelEventHandler(ucLosgroesse_Validating);
            // Maps the translated caption of each function and print item to a short label. The
            // keys run through TranslateVar on the current Text, so they match the captions as set
            // at this point, before miTerminieren or miGrobterminierung could be renamed.
            htMenüKürzel = new ZDictionary<string, string>();
            htMenüKürzel[Sprachtools.TranslateVar(miEinsteuern.Text)] = Sprachtools.Translate("EST");
            htMenüKürzel[Sprachtools.TranslateVar(miFertigstellen.Text)] = Sprachtools.Translate("FER");
            htMenüKürzel[Sprachtools.TranslateVar(miMatEntAuto.Text)] = Sprachtools.Translate("MAT");
            htMenüKürzel[Sprachtools.TranslateVar(miEinlagerung.Text)] = Sprachtools.Translate("EIN");
            htMenüKürzel[Sprachtools.TranslateVar(miEinlagerungRückgängig.Text)] = Sprachtools.Translate("ERG");
            htMenüKürzel[Sprachtools.TranslateVar(miAussteuern.Text)] = Sprachtools.Translate("AST");
            htMenüKürzel[Sprachtools.TranslateVar(miNeuLaden.Text)] = Sprachtools.Translate("AKT");
            htMenüKürzel[Sprachtools.TranslateVar(miVorkalkulation.Text)] = Sprachtools.TranslateDom(Domain.PPS, "VK");
            htMenüKürzel[Sprachtools.TranslateVar(miNachkalkulation.Text)] = Sprachtools.Translate("NK");
            htMenüKürzel[Sprachtools.TranslateVar(miTerminübersicht.Text)] = Sprachtools.Translate("ZÜ");
            htMenüKürzel[Sprachtools.TranslateVar(miDispoübersicht.Text)] = Sprachtools.Translate("DÜ");
            htMenüKürzel[Sprachtools.TranslateVar(miMaterialliste.Text)] = Sprachtools.Translate("Materialliste");
            htMenüKürzel[Sprachtools.TranslateVar(miMateriallisteMitUnterbaugruppen.Text)] = Sprachtools.Translate("Gesamte Materialliste");
            htMenüKürzel[Sprachtools.TranslateVar(miLohnschein.Text)] = Sprachtools.TranslateDom(Domain.PPS, "Lohnschein");
            htMenüKürzel[Sprachtools.TranslateVar(miLohnscheinWB.Text)] = Sprachtools.Translate("Lohnschein nach Werkbereichen");
            htMenüKürzel[Sprachtools.TranslateVar(miProdDLSchein.Text)] = Sprachtools.Translate("Produktionsdurchlaufschein");
            htMenüKürzel[Sprachtools.TranslateVar(miProdDLScheinWB.Text)] = Sprachtools.Translate("Produktionsdurchlaufschein nach Werkbereichen");
            htMenüKürzel[Sprachtools.TranslateVar(miBDEListe.Text)] = Sprachtools.Translate("BDE-Liste");
            htMenüKürzel[Sprachtools.TranslateVar(miPackanweisung.Text)] = Sprachtools.Translate("Packanweisung");
            htMenüKürzel[Sprachtools.TranslateVar(miFehlerSammelKarte.Text)] = Sprachtools.Translate("Fehlersammelkarte");
            htMenüKürzel[Sprachtools.TranslateVar(miQualitaetMessung.Text)] = Sprachtools.Translate("Qualitätskontrollkarte");
            // Before anything has been used, the last print defaults to the full material list and
            // the last function to the schedule overview.
            miLetztesDruck = miMateriallisteKomplett;
            miLetztesFunktionen = miTerminübersicht;
            int SchnellDruck = aktPPSEinrichtung.FaSchnellDruck;
            // FAD_LETZTES leaves miStandardDruck null, which selects no fixed default print. Any
            // value not listed, including an unknown one, falls to the default branch and picks
            // the BDE list.
            switch (SchnellDruck)
            {
                case PPS.Einrichtung.PPSEinrichtung.FAD_LETZTES:
                    miStandardDruck = null;
                    break;
                case PPS.Einrichtung.PPSEinrichtung.FAD_LS:
                    miStandardDruck = miLohnschein;
                    break;
                case PPS.Einrichtung.PPSEinrichtung.FAD_ML:
                    miStandardDruck = miMateriallisteKomplett;
                    break;
                case PPS.Einrichtung.PPSEinrichtung.FAD_PDLS:
                    miStandardDruck = miProdDLSchein;
                    break;
                default:
                    miStandardDruck = miBDEListe;
                    break;
            }

            ucHistoryMaschine.Typ = StrukturTyp.Maschine;
            ucFilterPersonal.Typ = StrukturTyp.Arbeitskraft;

            // Bei einem Datensatz ungleich NEW soll dieser gesperrt werden
            if (!aktAuftrag.IsNew && !DatensatzSperren())
            {
                // When the lock fails, the method stops here. Bearbeiter is not set, the fields
                // are not protected, the date handlers are not attached, the document tabs are not
                // set up and the modified flag is not reset.
                return;
            }

            // The current user becomes the order's editor and is shown in ucBearbeiter, which is
            // protected a few lines further down.
            aktAuftrag.Bearbeiter = user;
            ucBearbeiter.Mitarbeiter = user;

            tbAuftragsnummer.Protected = true;
            tbArt.Protected = true;
            tbStatus.Protected = true;
            // Version and its valid-from date can be edited unless the order has status
            // Abgeschlossen.
            tbVersion.Protected = aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen;
            zdtVersionVon.Protected = aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen;
            dtAngelegt.Protected = true;
            dtFrühester.Protected = true;
            dtSpätester.Protected = true;
            dtEingesteuert.Protected = true;
            dtFertiggestellt.Protected = true;

            cbLohnschein.Protected = true;
            cbMaterial.Protected = true;
            cbDurchlauf.Protected = true;
            cbPackanweisung.Protected = true;
            ucBGLager.Protected = true;
            ucBGSeriennr.Protected = true;
            lvHistory.Protected = true;
            lvNummern.Protected = true;

            // The protections are set again after Editiermodus(true), so these fields end up
            // protected whatever that call sets on them. The second set also protects
            // ucBearbeiter, tbBez2, tbKurztext and tbAddon.
            Editiermodus(true);

            ucBearbeiter.Protected = true;
            tbAuftragsnummer.Protected = true;
            tbArt.Protected = true;
            tbStatus.Protected = true;
            tbVersion.Protected = aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen;
            zdtVersionVon.Protected = aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen;
            dtAngelegt.Protected = true;
            dtFrühester.Protected = true;
            dtSpätester.Protected = true;
            dtEingesteuert.Protected = true;
            dtFertiggestellt.Protected = true;

            cbLohnschein.Protected = true;
            cbMaterial.Protected = true;
            cbDurchlauf.Protected = true;
            cbPackanweisung.Protected = true;
            ucBGLager.Protected = true;
            ucBGSeriennr.Protected = true;
            lvHistory.Protected = true;
            lvNummern.Protected = true;
            tbBez2.Protected = true;
            tbKurztext.Protected = true;
            tbAddon.Protected = true;

            // Runs after the fixed protections so that its status rules have the last word on the
            // quantity and date fields.
            Voreinstellungen();

            // Only a new order selects the technology field, but the focus goes to it in every
            // case, even though Voreinstellungen protects it on existing orders.
            if (aktAuftrag.IsNew)
                ucTechnologie.Select();
            ucTechnologie.Focus();

            if (aktAuftrag != null)
            {
                // The window title shows the full number with a word that depends on the type:
                // offer or order. Any other type keeps the existing title.
                if (aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsangebot)
                    Text = Sprachtools.Translate("Fertigungsangebot {0}", aktAuftrag.VolleNummer);
                else if (aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsauftrag)
                    Text = Sprachtools.Translate("Fertigungsauftrag {0}", aktAuftrag.VolleNummer);
            }

            // The previous isLoading value is saved and restored rather than set to false, so a
            // caller that is already loading stays in loading mode. While the flag is set, setting
            // the Werkbereich does not count as a user change. An order without a Werkbereich
            // shows the standard Werkbereich.
            bool vLoading = isLoading;
            isLoading = true;
            ucWerkbereiche.AllowNullSelect = true;
            ucWerkbereiche.StrukturTyp = StrukturTyp.Werkbereich;
            ucWerkbereiche.Organisationseinheit = aktAuftrag.Werkbereich == null ? Werkbereich.GetStandardwerkbereich() : aktAuftrag.Werkbereich;
            isLoading = vLoading;

            // Attached only after all initial values are set. While isLoading is set the handlers
            // do nothing, and they do not guard against a null order except for the two Wunsch
            // dates.
            dtWunschstart.ContentChanged += new EventHandler(dtWunschstart_ContentChanged);
            dtWunschFertig.ContentChanged += new EventHandler(dtWunschFertig_ContentChanged);
            dtFrühester.ContentChanged += new EventHandler(dtFrühester_ContentChanged);
            dtSpätester.ContentChanged += new EventHandler(dtSpätester_ContentChanged);
            dtEinsteuernBis.ContentChanged += new EventHandler(dtEinsteuernBis_ContentChanged);
            dtFertiggestellt.ContentChanged += new EventHandler(dtFertiggestellt_ContentChanged);
            dtAngelegt.ContentChanged += new EventHandler(dtAngelegt_ContentChanged);
            dtEingesteuert.ContentChanged += new EventHandler(dtEingesteuert_ContentChanged);

            // Dokumentenverwaltung

            docControl.Empty();
            // The DocPfad built from the current user supplies the storage paths, PPS_Fertigung
            // for the order and Artikel for technology and article documents.
            var dp = new DocPfad(User.Current);

            docControl.TreeViewVisible = true;
            docControl.Initialize("FertigungsDokumente");

            // This test reads the produktionsartikelVorhanden value already set on the form.
            // Inside the else branch the flag is recomputed from the order's technology and main
            // article.
            if (aktAuftrag.HauptPosition == null || !produktionsartikelVorhanden)
            {
                docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer, dp.PPS_Fertigung, 1); //übergebe nur AufträgsID, 
            }
            else
            {
                // basisart is null when the main position has no WaWi article, and in that case
                // the flag below is false.
                Technologie tech = aktAuftrag.Technologie;
                Artikel art = aktAuftrag.HauptPosition.WaWiArtikel;
                BasisArtikel basisart = art == null ? null : art.BasisArtikel;
                string techTitle = " (" + Sprachtools.Translate("Technologie") + ")";
                string artTitle = " (" + Sprachtools.Translate("Artikel") + ")";
                produktionsartikelVorhanden = (tech != null && art != null); //überprüfe ob sowohl tech, als auch Basisartikel gefunden wurden

                try
                {
                    if (produktionsartikelVorhanden) //Wenn sowohl Technologie als auch Artikel im Hauptartikel des Auftrags vorhanden
                    {
                        // Each Initialize call comes before the Activate call it belongs to: the
                        // order tab with false as the last argument, then the technology tab keyed
                        // by the master technology ID and the article tab keyed by the base
                        // article ID, both with true.
                        docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer, dp.PPS_Fertigung, 1, false);    //es werden 3 Tabs benötigt

                        docControl.Initialize("TechnologieDokumente");
                        docControl.Activate(tech.GetStammtechnologieID(), tech.Nummer + " " + techTitle, dp.Artikel, 1, true);
                        docControl.Initialize("ArtikelDokumente");
                        docControl.Activate(basisart.ArtikelID, art.Artikelnummer + " " + artTitle, dp.Artikel, 1, true);

                    }
                    else
                    {
                        // With no technology or no article, only the order's documents are shown,
                        // as in the first branch.
                        docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer, dp.PPS_Fertigung, 1); //übergebe nur AufträgsID
                    }
                }
                catch
                {
                }
            }

            // With no RENTEVIA_POS licence, the add-on field and its label are hidden and tbBez2
            // is widened to 391 pixels.
            if (Lizenzen.GetLicenseCount(LizenzTyp.RENTEVIA_POS) == 0)
            {
                tbAddon.Visible = false;
                laAddon.Visible = false;
                tbBez2.Width = 391;
            }

            // Both language tabs for short text and long text are tied to the current user.
            tabSprachenKurztext.User = User.Current;
            tabSprachenLangtext.User = User.Current;

            // Damit an der erstellten Bestellung nicht direkt 'Änderung' steht.
            aktAuftrag.ResetModified();
        }
        /// <summary>
        /// Puts the input focus on the order number field.
        /// </summary>
        public void FokussiereEditForm()
        {
            tbAuftragsnummer.Select();
            tbAuftragsnummer.Focus();
        }
        /// <summary>
        /// This handler and the other pure date handlers below only mark the order modified and
        /// refresh the buttons. Changes made while isLoading is set are ignored.
        /// </summary>
        void dtEingesteuert_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                aktAuftrag.SetModified();
                UpdateButtons();
            }
        }
        void dtAngelegt_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                aktAuftrag.SetModified();
                UpdateButtons();
            }
        }
        void dtFertiggestellt_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                aktAuftrag.SetModified();
                UpdateButtons();
            }
        }
        void dtEinsteuernBis_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                aktAuftrag.SetModified();
                UpdateButtons();
            }
        }
        void dtSpätester_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                aktAuftrag.SetModified();
                UpdateButtons();
            }
        }
        void dtFrühester_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                aktAuftrag.SetModified();
                UpdateButtons();
            }
        }
        /// <summary>
        /// Unlike the other date handlers, the Wunsch dates first copy the form values into the
        /// order through DatenUebernehmen and then mark it modified. That copy step is skipped when
        /// no order is set, but UpdateButtons still runs.
        /// </summary>
        void dtWunschFertig_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                if (aktAuftrag != null)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }
        void dtWunschstart_ContentChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                if (aktAuftrag != null)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        /// <summary>
        /// Sets the edit rules for the current order: first by whether it is new, then by two
        /// status groups. It ends with fixed protections that override anything set before it,
        /// including UpdateFormForIsSimuliert.
        /// </summary>
        protected void Voreinstellungen()
        {
            // An existing order keeps its technology locked and allows editing of the assembly
            // stock list. A new order locks its positions until a technology is chosen.
            if (!aktAuftrag.IsNew)
            {
                ucTechnologie.Protected = true;
                ucTechnologie.TabStop = false;
                lvBGLager.Protected = false;
            }
            else
            {
                lvPositionen.Protected = true;
                ucTechnologie.TabStop = true;
            }

            // Quantities, Wunsch dates, Einsteuern-bis, the basis choice, lot size and description
            // can be edited only with status Erstellt or Ausgesteuert. For example, a Terminiert
            // order gets all of them protected.
            if (aktAuftrag.Status != FertigungsauftragStatus.Erstellt
                && aktAuftrag.Status != FertigungsauftragStatus.Ausgesteuert)
            {
                ucSollmenge.Protected = true;
                ucSollmenge.TabStop = false;
                ucZusatzmenge.Protected = true;
                ucZusatzmenge.TabStop = false;
                dtWunschstart.Protected = true;
                dtWunschstart.TabStop = false;
                dtWunschFertig.Protected = true;
                dtWunschFertig.TabStop = false;
                dtEinsteuernBis.Protected = true;
                dtEinsteuernBis.TabStop = false;
                rbAusBezGutmenge.Protected = true;
                rbAusBezProdmenge.Protected = true;
                ucLosgroesse.Protected = true;
                tbBez.Protected = true;
            }
            else
            {
                ucSollmenge.Protected = false;
                ucSollmenge.TabStop = true;
                ucZusatzmenge.Protected = false;
                ucZusatzmenge.TabStop = true;
                dtEinsteuernBis.Protected = false;
                dtEinsteuernBis.TabStop = true;
                dtWunschFertig.Protected = false;
                dtWunschFertig.TabStop = true;
                dtWunschstart.Protected = false;
                dtWunschstart.TabStop = true;
                rbAusBezGutmenge.Protected = false;
                rbAusBezProdmenge.Protected = false;
                ucLosgroesse.Protected = false;
                tbBez.Protected = false;
            }

            // Earliest and latest dates stay reachable with the Tab key only with status Erstellt,
            // Terminiert or Disponiert. Their else branch changes only TabStop and leaves
            // Protected as set in Initialisieren. Any other status also locks both assembly stock
            // controls.
            if (aktAuftrag.Status != FertigungsauftragStatus.Erstellt
                && aktAuftrag.Status != FertigungsauftragStatus.Terminiert
                && aktAuftrag.Status != FertigungsauftragStatus.Disponiert)
            {
                dtFrühester.Protected = true;
                dtFrühester.TabStop = false;
                dtSpätester.Protected = true;
                dtSpätester.TabStop = false;
                lvBGLager.Protected = true;
                ucBGLager.Protected = true;
            }
            else
            {
                dtFrühester.TabStop = true;
                dtSpätester.TabStop = true;
            }

            // Runs before the closing lines, so those lines override whatever it sets on the same
            // controls.
            this.UpdateFormForIsSimuliert();

            zdtAngebotsfrist.Protected = true;
            zdtLieferfrist.Protected = true;
            ucMehrmenge.Protected = true;
            ucEingelagert.Protected = true;
            // The drawing number is locked only for status Abgeschlossen. Offer deadline, delivery
            // deadline, extra quantity and stored quantity are always locked.
            tbZeichnungsNummer.Protected = (aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen);
            ucMehrmenge.TabStop = false;
        }

        protected override void MaskenLaden()
        {
            // The parameterless override forwards to MaskenLaden with false.
            MaskenLaden(false);
        }

        /// <summary>
        /// Does nothing when there is no order or no main position, or when Sollmenge or Mehrmenge
        /// is null.
        /// </summary>
        public void SetEingelagerteMengeUndFertigZu()
        {
            if (aktAuftrag == null || aktAuftrag.HauptPosition == null || aktAuftrag.Sollmenge == null || aktAuftrag.Mehrmenge == null)
            {
                return;
            }

            // The modified flag is saved so that this display update can be undone if it is the
            // only thing that marked the order as changed.
            bool vorMod = aktAuftrag.Modified;

            int fertigZu = 0;
            // The target is Sollmenge plus Zusatzmenge, converted to the unit of the main
            // position's stored quantity. Example: 80 plus 20 gives 100; actual 45 plus Mehrarbeit
            // 5 gives (45 + 5) * 100 / 100 = 50 percent.
            WertEinheit sollPlus = aktAuftrag.Sollmenge + aktAuftrag.Zusatzmenge;
            sollPlus.ConvertTo(aktAuftrag.HauptPosition.Eingelagert.AktEinheit);
            // A target of zero or less leaves fertigZu at 0, which avoids dividing by zero.
            // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
            // number.
            if (sollPlus.Wert > 0)
            {
                fertigZu = Convert.ToInt32((aktAuftrag.HauptPosition.IstMenge.Wert + aktAuftrag.HauptPosition.Mehrarbeit.Wert) * 100 / sollPlus.Wert);
            }

            ucEingelagert.WertEinheit = aktAuftrag.HauptPosition.Eingelagert;
            // An offer shows "fertig zu: -" in place of a percentage, because offers are not
            // produced.
            laFertigZu.Text = aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsangebot
                                  ? Sprachtools.Translate("fertig zu: -")
                                  : Sprachtools.Translate("fertig zu: {0}%",
                                                  fertigZu.ToString());

            // The flag is reset only when it was clear before and set now, so changes the user
            // made earlier stay marked.
            if (!vorMod && aktAuftrag.Modified)
            {
                aktAuftrag.ResetModified();
                UpdateButtons();
            }
        }
    }
}
