/*
 * Handles deleting and discarding profiles and scripts, running an import, and filling the script
 * editing controls of the import dialog. Löschen and Verwerfen act on the current profile
 * aktProfil and its AktuellesSkript, keep the search panel's profile and script lists in step, and
 * set the shared deleting flag while they run. Importieren picks an import class from the script's
 * Importtyp and hands it to StarteImport, which runs it and returns its row count. The shared
 * Ladevorgang flag marks control changes made by code: while it is set, the change handlers here
 * leave the script untouched, so Panelleeren and SetProtected can reset controls without writing
 * back. Choosing a transfer file stores the path, detects the format from the extension and
 * reloads the file, and DatenSatzVorAnsicht1Beschreiben previews up to five rows of the content
 * held in basis.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Benutzerimport.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;
using DatabaseLibrary;
using StücklistenModul;

namespace Benutzerimport.Dialoge
{
    public partial class Importdialog : WindowsControlLibrary.ZephirBaseForm, IImportDialog
    {
        /// <summary>
        /// Löscht die Datensätze je nach focus ein Skript oder ein Profil
        /// </summary>
        protected override void Löschen()
        {
            // The deleting flag stays true for the whole operation and is reset on every exit
            // path, including both early returns in the blocked modes below.
            deleting = true;
            // Which list has focus decides what gets deleted; when neither the profile list nor
            // the script list has focus, nothing is deleted and only the flag is toggled.
            if(ucImportSuchPanel.ProfilFocused)
            {
                // Profiles cannot be deleted in the Stücklisten and Katalogartikelpreise modes;
                // the user gets a notice and the method returns before any confirmation is asked.
                if(ucImportSuchPanel.Modus == ImportModus.Stücklisten)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Im Stücklistenimport-Modus können keine Profile gelöscht werden."), Sprachtools.Translate("Profil löschen"), 
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    deleting = false;
                    return;
                }
                if(ucImportSuchPanel.Modus == ImportModus.Katalogartikelpreise)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Im Katalogartikelpreis-Modus können keine Profile gelöscht werden."), Sprachtools.Translate("Profil löschen"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    deleting = false;
                    return;
                }
               // Button2 makes No the default, so pressing Enter does not delete the profile.
               DialogResult dres = MessageBox.Show(this, Sprachtools.Translate("Dieses Profil wirklich löschen?"), Sprachtools.Translate("Profil löschen"),
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
               if(dres == DialogResult.Yes)
                {
                    // The profile is removed through its own Löschen first, then its row is
                    // removed from the profile list by ProfilID.
                    aktProfil.Löschen();
                    ucImportSuchPanel.ProfilListView.DeleteItem(aktProfil.ProfilID);
                }
            }
            else if(ucImportSuchPanel.SkriptFocused)
            {
                // Same No-default confirmation as for profiles; after a Yes, nothing happens when
                // the profile or its current script is missing.
                DialogResult dres = MessageBox.Show(this, Sprachtools.Translate("Dieses Skript wirklich löschen?"), Sprachtools.Translate("Sktipt löschen"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if(dres == DialogResult.Yes)
                {
                    if (aktProfil != null && aktProfil.AktuellesSkript != null)
                    {
                        // The ID is read before deletion because AktuellesSkript is cleared
                        // afterwards and the list row is looked up by this value.
                        int skriptId = aktProfil.AktuellesSkript.ID;
                        // Unsaved changes are rolled back through Verwerfen first; Verwerfen
                        // clears the deleting flag on its way out, so the flag is already false
                        // for the remaining steps here.
                        if (aktProfil.AktuellesSkript.Modified)
                        {
                            Verwerfen();
                        }
                        aktProfil.SkriptLöschen(aktProfil.AktuellesSkript);
                        ucImportSuchPanel.SkriptListView.DeleteItem(skriptId);
                        // Clearing AktuellesSkript leaves the profile with no selected script
                        // after the deletion.
                        aktProfil.AktuellesSkript = null; 
                    }
                }
            }
            deleting = false;
        }
        
        /// <summary>
        /// Macht alles rückgängig oder löscht neu angelegte datensätze je nachdem welches panel den Focus hat (Profil oder Skript)
        /// </summary>
        protected override void Verwerfen()
        {            
            // Nothing to discard when no profile is loaded or the profile is already marked
            // deleted.
            if (aktProfil == null) return;
            if(aktProfil.Deleted == true) return;
            deleting = true;
            // A profile that was never saved is removed with Delete; a saved one has its changes
            // rolled back with Reject.
            if(aktProfil.IsNew==true)
            {
                aktProfil.Delete();
            }   
            else
            {
                aktProfil.Reject();
            }
            // With a current script, its edits and field mapping are discarded and edit mode ends
            // before deciding whether the script survives.
            if(aktProfil.AktuellesSkript!=null)
            {
                aktProfil.AktuellesSkript.Reject();
                aktProfil.AktuellesSkript.FeldZurodnungVerwerfen();
                aktProfil.AktuellesSkript.LeaveEditmode();
                // A script marked deleted at this point is dropped from the profile, from the
                // script list and from the form, whose controls Panelleeren resets; otherwise the
                // script is reloaded from the database by its SkriptID so the form shows the
                // stored state.
                if (aktProfil.AktuellesSkript.Deleted)
                {
                    int skriptId = aktProfil.AktuellesSkript.ID;
                    aktProfil.SkriptLöschen(aktProfil.AktuellesSkript);
                    ucImportSuchPanel.SkriptListView.DeleteItem(skriptId);
                    Panelleeren(tcImport);
                    aktProfil.AktuellesSkript = null;
                }
                else
                {
                    aktProfil.AktuellesSkriptNeuLadenDB(aktProfil.AktuellesSkript.SkriptID);
                }
                // Focus returns to the script list once the script has been handled.
                ucImportSuchPanel.SkriptListView.Focus();
            }
            else if(aktProfil.Deleted == true)
            {
                // Reached only without a current script and when the profile is now marked
                // deleted; its row is removed and focus moves to the row that takes its place, or
                // to the new last row.
                aktProfil.LeaveEditmode();
                ListViewItem item = ucImportSuchPanel.ProfilListView.FindByTag(aktProfil.ProfilID);
                if(item!=null)
                {
                    int index =  item.Index;
                    ucImportSuchPanel.ProfilListView.Items.Remove(item);
                    // Example: with three rows and index 2 removed, two rows remain, 2 < 2 fails
                    // and focus goes to index 1; with index 0 removed, focus goes to the new row
                    // at index 0. When the only row is removed, no row gets focus.
                    if(index < ucImportSuchPanel.ProfilListView.Items.Count)
                    {
                        ucImportSuchPanel.ProfilListView.Items[index] .Focused = true;
                    }
                    else if(ucImportSuchPanel.ProfilListView.Items.Count>0)
                    {
                        ucImportSuchPanel.ProfilListView.Items[index-1].Focused = true;
                    }
                }
            }
            // Whatever branch ran, the masks are reloaded, edit mode is left and the buttons are
            // updated before the flag is cleared.
            MaskenLaden();
            Editiermodus(false);
            UpdateButtons();
            deleting = false;
        }

        /// <summary>
        /// startet den importvorgang in abhängigkeit vom gewählten Importtyp
        /// </summary>
        /// <returns></returns>
        private int Importieren()
        {
            // Each import type maps to one import class built around aktProfil; AktuellesSkript
            // must not be null here. Returns the row count reported by StarteImport.
            switch(aktProfil.AktuellesSkript.Importtyp)
            {
                case ImportTyp.Werkzeuge:
                    Benutzerimport.Importklassen.WerkzeugImport werkzeugImport = new Benutzerimport.Importklassen.WerkzeugImport(aktProfil);
                    return StarteImport(werkzeugImport);

                case ImportTyp.Maschinen:
                    Benutzerimport.Importklassen.MaschinenImport maschinenImport = new Benutzerimport.Importklassen.MaschinenImport(aktProfil);
                    return StarteImport(maschinenImport);

                case ImportTyp.Arbeitsgänge:
                    Benutzerimport.Importklassen.StammArbeitsgängeImportieren arbeitsgängeImport = new Benutzerimport.Importklassen.StammArbeitsgängeImportieren(aktProfil);
                    return StarteImport(arbeitsgängeImport);

                case ImportTyp.Kostenstellen:
                    Benutzerimport.Importklassen.KostenstellenImport kostenstellenImport = new Benutzerimport.Importklassen.KostenstellenImport(aktProfil);
                    return StarteImport(kostenstellenImport);

                case ImportTyp.Sachkonten:
                    Benutzerimport.Importklassen.SachkontoImport sachkontenImport = new Benutzerimport.Importklassen.SachkontoImport(aktProfil);
                    return StarteImport(sachkontenImport);

                case ImportTyp.Steuerschlüssel:
                    Benutzerimport.Importklassen.SteuerschlüsselImport steuerschlüsselImport = new Benutzerimport.Importklassen.SteuerschlüsselImport(aktProfil);
                    return StarteImport(steuerschlüsselImport);

                case ImportTyp.Zahlungsbedingungen:
                    Benutzerimport.Importklassen.ZahlungsbedingungImport zahlungsbedingungImport = new Benutzerimport.Importklassen.ZahlungsbedingungImport(aktProfil);
                    return StarteImport(zahlungsbedingungImport);

                case ImportTyp.Orte:
                    Benutzerimport.Importklassen.OrtImport ortsImport = new Benutzerimport.Importklassen.OrtImport(aktProfil);
                    return StarteImport(ortsImport);

                case ImportTyp.Kontaktadressen:
                    Benutzerimport.Importklassen.KontaktadressenImport kontaktadressenImport = new Benutzerimport.Importklassen.KontaktadressenImport(aktProfil);
                    return StarteImport(kontaktadressenImport);
                   
                case ImportTyp.Rohstoffpreise:
                    Benutzerimport.Importklassen.RohstoffpreisImport rohstoffpreisImport = new Benutzerimport.Importklassen.RohstoffpreisImport(aktProfil);
                    return StarteImport(rohstoffpreisImport);

                case ImportTyp.Termine:
                    Benutzerimport.Importklassen.TerminImport terminImport = new Benutzerimport.Importklassen.TerminImport(aktProfil);
                    return StarteImport(terminImport);

                case ImportTyp.Kunden:
                    Benutzerimport.Importklassen.KundenImport kundenImport = new Benutzerimport.Importklassen.KundenImport(aktProfil);
                    return StarteImport(kundenImport);

                case ImportTyp.Lieferanten:
                    Benutzerimport.Importklassen.LieferantenImport lieferantenImport = new Benutzerimport.Importklassen.LieferantenImport(aktProfil);
                    return StarteImport(lieferantenImport);

                case ImportTyp.Ansprechpartner:
                    Benutzerimport.Importklassen.AnsprechpartnerImport ansprechpartnerImport = new Benutzerimport.Importklassen.AnsprechpartnerImport(aktProfil);
                    return StarteImport(ansprechpartnerImport);

                case ImportTyp.Projekte:
                    Benutzerimport.Importklassen.ProjektImport projektImport = new Benutzerimport.Importklassen.ProjektImport(aktProfil);
                    return StarteImport(projektImport);

                case ImportTyp.Artikel:
                    Benutzerimport.Importklassen.ArtikelImport artikelImport = new Benutzerimport.Importklassen.ArtikelImport(aktProfil);
                    return StarteImport(artikelImport);

                case ImportTyp.Artikelpreise:
                    Benutzerimport.Importklassen.ArtikelpreiseImport artikelpreisImport = new Benutzerimport.Importklassen.ArtikelpreiseImport(aktProfil);
                    // Together with the Stücklisten, Stücklistenpositionen and
                    // Katalogartikelstücklistenpositionen cases, this is one of the four cases
                    // that pass the dialog's stückliste to the import.
                    artikelpreisImport.Stückliste = this.stückliste;
                    return StarteImport(artikelpreisImport);

                case ImportTyp.Lager:
                    Benutzerimport.Importklassen.LagerImport lagerImport = new Benutzerimport.Importklassen.LagerImport(aktProfil);
                    return StarteImport(lagerImport);

                case ImportTyp.Artikeltext:
                    Benutzerimport.Importklassen.ArtikeltextImport artikeltextImport = new Benutzerimport.Importklassen.ArtikeltextImport(aktProfil);
                    return StarteImport(artikeltextImport);

                case ImportTyp.BankverbindungenGP:
                    Benutzerimport.Importklassen.BankverbindungenGPImport bankverbindungImport = new Benutzerimport.Importklassen.BankverbindungenGPImport(aktProfil);
                    return StarteImport(bankverbindungImport);

                case ImportTyp.Belege:
                    Benutzerimport.Importklassen.BelegImport belegImport = new Benutzerimport.Importklassen.BelegImport(aktProfil);
                    return StarteImport(belegImport);

                case ImportTyp.Belegpositionen:
                    Benutzerimport.Importklassen.BelegpositionsImport belegpositionImport = new Benutzerimport.Importklassen.BelegpositionsImport(aktProfil);
                    return StarteImport(belegpositionImport);

                case ImportTyp.Folgeartikel:
                    Benutzerimport.Importklassen.FolgeartikelImport folgeArtikelImport = new Benutzerimport.Importklassen.FolgeartikelImport(aktProfil);
                    return StarteImport(folgeArtikelImport);
                   
                case ImportTyp.Stücklisten:
                    Benutzerimport.Importklassen.StücklistenImport stückListenImport = new Benutzerimport.Importklassen.StücklistenImport(aktProfil);
                    stückListenImport.Stückliste = this.stückliste;
                    return StarteImport(stückListenImport);

                case ImportTyp.Stücklistenpositionen:
                    Benutzerimport.Importklassen.StücklistenPositionImport stückListenPositionImport = new Benutzerimport.Importklassen.StücklistenPositionImport(aktProfil);
                    stückListenPositionImport.Stückliste = this.stückliste;
                    return StarteImport(stückListenPositionImport);

                case ImportTyp.Katalogartikelstücklistenpositionen:
                    Benutzerimport.Importklassen.KatalogartikelStücklistenPositionImport kataStLPosImport = new Benutzerimport.Importklassen.KatalogartikelStücklistenPositionImport(aktProfil);
                    kataStLPosImport.Stückliste = this.stückliste;
                    return StarteImport(kataStLPosImport);

                // Unlike the Katalogartikelstücklistenpositionen case above, this import gets no
                // stückliste.
                case ImportTyp.Katalogartikelpreise:
                    Benutzerimport.Importklassen.KatalogartikelpreiseImport kataArtkelPreisImport = new Benutzerimport.Importklassen.KatalogartikelpreiseImport(aktProfil);
                    return StarteImport(kataArtkelPreisImport);

                case ImportTyp.Katalogartikel:
                    Benutzerimport.Importklassen.KatalogartikelImport katalogartikelImport = new Benutzerimport.Importklassen.KatalogartikelImport(aktProfil);
                    return StarteImport(katalogartikelImport);
                case ImportTyp.Personal:
                    Benutzerimport.Importklassen.PersonalImport personalImport = new Benutzerimport.Importklassen.PersonalImport(aktProfil);
                    return StarteImport(personalImport);
                // Types without a case start no import and report 0 rows.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// startet den eigendlichen Import in abhängigkeit von dem Import optionen
        /// </summary>
        /// <param name="import"></param>
        /// <returns></returns>
        private int StarteImport(Basis import)
        {
            import.FunktionenAktivieren = cbFunktionenAktivieren.Checked;
            import.fortgeschritten += new Basis.feh(obj_fortgeschritten);
            import.LogMeldungEintragen(import.Scanner());
            import.StarteImport();
            // By this point the import has taken the cbFunktionenAktivieren setting, has had
            // obj_fortgeschritten attached to its fortgeschritten event before the run so progress
            // reaches the form, has written the result of Scanner to its log, and has run; the
            // return is its AnzahlZeilen after the run. Each call attaches the handler to a new
            // import object, so handlers do not pile up across runs.
            return import.AnzahlZeilen;
        }

        /// <summary>
        /// ändert den mouse cursor
        /// </summary>
        /// <param name="laden"></param>
        void MouseLoad(bool laden)
        {
            // Sets Cursor.Current: the wait cursor while true, the default cursor otherwise.
            if (laden)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Stellt alle Textboxen, Comboboxen usw. auf default Werte
        /// </summary>
        /// <param name="cont"></param>
        void Panelleeren(Control cont)
        {
            // Walks the container's children and resets each known control type; tab pages and
            // group boxes are entered recursively so nested controls are reset too.
            foreach(Control c in cont.Controls)
            {
                // Ladevorgang is set before each child is reset so that change handlers such as
                // cbArt_SelectedIndexChanged and tbLangtextVerzeichnis_TextChanged return early
                // instead of writing the reset values into the script. A nested call clears the
                // flag when it returns, which is why it is set again for every child.
                MouseLoad(Ladevorgang = true);
                //falls das Control selbst wieder einen Container Hat       
                if(c is TabPage)
                {
                    Panelleeren(c);
                }
                else  if(c is FocusableGroupBox || c is GroupBox)
                {
                    //fallss ein FocusableGroupBox einen Container hat
                    if(c is FocusableGroupBox)
                    {
                        // The group box named gbProfil is skipped entirely, so the profile name
                        // and description survive when only the script area is cleared.
                        if(((FocusableGroupBox)c).Name == "gbProfil")
                            continue;
                        Panelleeren(c);
                    }
                    //falls eine GroupBox einen Container hat
                    else
                    {
                      Panelleeren(c);
                    }
                }
                //Jedes typisierte Control einzlen checken
                if (c is ZephirComboBox)
                {
                   ((ZephirComboBox)c).SelectedIndex = 0;
                }
                else if (c is ComboBox) 
                {
                    ((ComboBox)c).SelectedIndex = 0;
                }
                else if(c is TextBox || c is ZephirTextBox)
                {
                    c.Text = Sprachtools.Translate("");
                }    
                else if(c is CheckBox)
                {
                    ((CheckBox)c).Checked = false;
                }
                else if(c is RadioButton)
                {
                    ((RadioButton)c).Checked = false;
                }
                else if(c is ListView || c is ZephirListView)
                {
                    // ZephirListView is checked first so its own Items collection is cleared;
                    // other list views use ListView.Items.
                    if(c is ZephirListView)
                    {
                        ((ZephirListView)c).Items.Clear();
                    }
                    else
                    {
                        ((ListView)c).Items.Clear();
                    }
                }
                else if(c is ProgressBar)
                {
                    ((ProgressBar)c).Value = 0;
                }
                else if(c is RichTextBox)
                {
                    c.Text = Sprachtools.Translate("");
                }
                else if(c is TrackBar)
                {
                    ((TrackBar)c).Value = 0;
                }            
            }
            // The flag is cleared once the loop is done, also when the container has no children.
            MouseLoad(Ladevorgang = false);
        }

        /// <summary>
        /// Script edit mode ends before the base class leaves editing; aktProfil must be set, since
        /// its AktuellesSkript is read unconditionally.
        /// </summary>
        protected override void BearbeitenVerlassen(bool setprotected)
        {
            if(aktProfil.AktuellesSkript != null)
            {
                aktProfil.AktuellesSkript.LeaveEditmode();
            }
            base.BearbeitenVerlassen(setprotected);
        }

        /// <summary>
        /// profil chooses between profile editing and script editing; protect drives the name and
        /// description fields in the first case and the form's edit mode in the second.
        /// </summary>
        private void SetProtected(bool profil, bool protect)
        {
            if (profil)
            {
                // For profile editing, edit mode is switched off and only name and description
                // follow protect; the two flags record which part is being edited.
                this.Editiermodus(false);
                tbName.Protected = protect;
                rtBeschreibung.Protected = protect;
                editiermodus_profil = true;
                editiermodus_skript = false;
            }
            else
            {
                // For script editing, protect is passed to Editiermodus while name and description
                // are always protected.
                this.Editiermodus(protect);
                tbName.Protected = true;
                rtBeschreibung.Protected = true;
                editiermodus_profil = false;
                editiermodus_skript = true;
                switch(ucImportSuchPanel.Modus)
                {
                    case ImportModus.Standard:
                    case ImportModus.Stücklisten:
                        break;
                    case ImportModus.Katalogartikelpreise:
                        // In Katalogartikelpreise mode the import type is fixed: index 0 is set
                        // under Ladevorgang so the change handler stays silent, the box is
                        // protected, and the search from the last entry backwards selects the
                        // Katalogartikelpreise wrapper nearest the end.
                        Ladevorgang = true;
                        cbArt.SelectedIndex = 0;
                        Ladevorgang = false;
                        cbArt.Protected = true;
                        for(int i = cbArt.Items.Count-1; i>=0; i--)
                        {
                            if(cbArt.Items[i] is ImportTypWrapper)
                            {
                                if(((ImportTypWrapper)cbArt.Items[i]).ImportTyp == ImportTyp.Katalogartikelpreise)
                                {
                                    // This assignment runs with Ladevorgang cleared, so
                                    // cbArt_SelectedIndexChanged fires and sets up the field names
                                    // for that type.
                                    cbArt.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            // tbDatum is protected in both modes.
            tbDatum.Protected = true;
        }

        /// <summary>
        /// Alle Hintergrundfarben für die Skripte auf Weiß setzen (standardmäßig keine farbliche hinterlegung)
        /// </summary>
        private void HintergrundfarbeBeiSkriptenAufWeißSetzen()
        {
            // Resets every row of the script list to a white background.
            foreach(ListViewItem lvItem in ucImportSuchPanel.SkriptListView.Items)
            {
                lvItem.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Beschreibt das Label mit dem aktuellen Dateityp für das akuelle Skript
        /// </summary>
        private void lbDateiTypBeschreiben()
        {
            // DBase and Excel files use none of the text-file settings, so separator, additional
            // separator and encoding are protected; for text and unknown files their protection is
            // left as it was.
            if(aktProfil.AktuellesSkript.Dateiformat == Dateityp.DBase)
            {
                lbDateityp.Text = Sprachtools.Translate("Dateityp: DBase");
                cbTrennzeichen.Protected = true;
                cbCodierung.Protected = true;
                cbZusatztrennzeichen.Protected = true;
            }
            else if(aktProfil.AktuellesSkript.Dateiformat == Dateityp.Excel)
            {
                lbDateityp.Text = Sprachtools.Translate("Dateityp: Excel");
                cbTrennzeichen.Protected = true;
                cbZusatztrennzeichen.Protected = true;
                cbCodierung.Protected = true;
            }
            else if(aktProfil.AktuellesSkript.Dateiformat == Dateityp.Textdatei)
            {
                lbDateityp.Text = Sprachtools.Translate("Dateityp: Textdatei");
            }
            else
            {
                lbDateityp.Text = Sprachtools.Translate("Dateityp: Unbekannt");
            }
        }

        /// <summary>
        /// Stellt das Dateiformat basierend auf der Dateiendung fest ( *.txt, *.asc, *.dbf, *.xls, *.*)
        /// </summary>
        /// <param name="datei"></param>
        private void DateiFormatFeststellen(string datei)
        {
            // Splitting on '.' makes the last element the extension, e.g. C:\daten\artikel.csv
            // gives csv, which ToUpper turns into CSV and thus Textdatei. A name without a dot
            // yields the whole path as last element and lands in Unbekannt, as does an extension
            // such as xlsx.
            string[] pfad = datei.Split('.');

            // Dateitypenanalyse (Dateiendung)
            cbTrennzeichen.Protected = false;
            // The text-file settings are unprotected first, so moving from a dbf file to a text
            // file enables them again; only the DBF case protects them again.
            cbZusatztrennzeichen.Protected = false;
            cbCodierung.Protected = false;
            switch(pfad[pfad.Length-1].ToUpper())
            {
                case "DBF":
                    aktProfil.AktuellesSkript.Dateiformat = Dateityp.DBase;
                    lbDateityp.Text = Sprachtools.Translate("Dateityp: DBase");
                    cbTrennzeichen.Protected = true;
                    cbZusatztrennzeichen.Protected = true;
                    cbCodierung.Protected = true;
                    break;
                case "TXT":
                    aktProfil.AktuellesSkript.Dateiformat = Dateityp.Textdatei;
                    lbDateityp.Text = Sprachtools.Translate("Dateityp: Textdatei");
                    break;
                // TXT, ASC and CSV all count as Textdatei.
                case "ASC":
                    aktProfil.AktuellesSkript.Dateiformat = Dateityp.Textdatei;
                    lbDateityp.Text = Sprachtools.Translate("Dateityp: Textdatei");
                    break;
                case "CSV":
                    aktProfil.AktuellesSkript.Dateiformat = Dateityp.Textdatei;
                    lbDateityp.Text = Sprachtools.Translate("Dateityp: Textdatei");
                    break;
                case "XLS":
                    aktProfil.AktuellesSkript.Dateiformat = Dateityp.Excel;
                    lbDateityp.Text = Sprachtools.Translate("Dateityp: Excel");
                    break;
                default:
                    aktProfil.AktuellesSkript.Dateiformat = Dateityp.Unbekannt;
                    lbDateityp.Text = Sprachtools.Translate("Dateityp: Unbekannt");
                    break;
            }
        }

        /// <summary>
        /// holt einen Dateinamen
        /// </summary>
        private void buPfadSuche_Click(object sender, System.EventArgs e)
        {
            // The dialog is built before the checks but shown only when a profile and its current
            // script exist.
            OpenFileDialog openfiledialog = new OpenFileDialog();
            openfiledialog.Title = "Suche nach der Transferdatei";
            openfiledialog.Filter = "Text- und CSV-Datei (*.txt;*.csv)|*.txt;*.csv|" +
                                    "ASCII-Datei (*.asc)|*.asc|" +
                                    "dBase-Datei (*.dbf)|*.dbf|" +
                                    "Excel-Datei (*.xls)|*.xls|" +
                                    "Alle Dateien (*.*)|*.*";
            if(aktProfil == null)
            {
                MessageBox.Show(Sprachtools.Translate("Es ist kein aktives Profil selektiert."), Sprachtools.Translate("Fehlendes Profil!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);  
                return;
            }
            if(aktProfil.AktuellesSkript == null)
            {
                MessageBox.Show(Sprachtools.Translate("Es ist kein aktives Skript selektiert."), Sprachtools.Translate("Fehlendes Skript!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);  
                return;
            }

            // Cancel or an empty file name leaves path and script unchanged.
            if(openfiledialog.ShowDialog() == DialogResult.OK)
            {
                if(openfiledialog.FileName != "")
                {
                    // transferPfadWirdGeradeGeändert is set while the text box is filled so
                    // tbTransferpfad_Leave does not handle the same change again.
                    transferPfadWirdGeradeGeändert = true;
                    tbTransferpfad.Text = openfiledialog.FileName;
                    transferPfadWirdGeradeGeändert = false;
                    // The path is stored and DateiFormatFeststellen sets Dateiformat before
                    // ProfilAktualisierenUndDateiAuslesen runs; the profile is then marked
                    // modified and the buttons refreshed.
                    aktProfil.AktuellesSkript.TransferdateiPfad = tbTransferpfad.Text;
                    DateiFormatFeststellen(aktProfil.AktuellesSkript.TransferdateiPfad);
                    ProfilAktualisierenUndDateiAuslesen();
                    aktProfil.SetModified();
                    UpdateButtons();
                }
            }
        }

        private void tbTransferpfad_Leave(object sender, System.EventArgs e)
        {
            // Handles a path typed by hand: skipped while loading, while the browse button is
            // filling the box, without profile or script, and when the text equals the stored
            // path, so leaving the box unchanged does not re-read the file.
            if(Ladevorgang == false && transferPfadWirdGeradeGeändert == false && aktProfil!=null && aktProfil.AktuellesSkript != null)
            {
                if(aktProfil.AktuellesSkript.TransferdateiPfad != tbTransferpfad.Text)
                {
                    // Same sequence as after browsing: store path, detect format, reload, mark
                    // modified, update buttons.
                    aktProfil.AktuellesSkript.TransferdateiPfad = tbTransferpfad.Text;
                    DateiFormatFeststellen(tbTransferpfad.Text);
                    ProfilAktualisierenUndDateiAuslesen();
                    aktProfil.SetModified();
                    UpdateButtons();
                }               
            }
        }

        /// <summary>
        /// öffnet einen Dialog zum Auswählen eines Verzeichnisses für den Langtextinport (Textbausteine)
        /// </summary>
        private void buLangtextVerzeichnis_Click(object sender, System.EventArgs e)
        {
            // The dialog result is not checked; only a non-empty SelectedPath is taken.
            System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog = new FolderBrowserDialog();
            FolderBrowserDialog.ShowDialog();
            if(FolderBrowserDialog.SelectedPath != "")
            {
                // Setting the text raises tbLangtextVerzeichnis_TextChanged, which already stores
                // the path when not loading; the next line stores the same value.
                tbLangtextVerzeichnis.Text = FolderBrowserDialog.SelectedPath;

                if(!Ladevorgang)
                    aktProfil.AktuellesSkript.LangTextVerzeichnis = FolderBrowserDialog.SelectedPath;
            }
        }

        private void tbLangtextVerzeichnis_TextChanged(object sender, System.EventArgs e)
        {
            // Ladevorgang keeps filling by code from writing back into the script; otherwise
            // aktProfil and its AktuellesSkript must exist.
            if(!Ladevorgang)
                aktProfil.AktuellesSkript.LangTextVerzeichnis = tbLangtextVerzeichnis.Text;
        }
        //Das SkriptDatenModell füllen
        private void cbArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Selections made by code under Ladevorgang are ignored.
            if(Ladevorgang) return;
            // In Stücklisten mode index 0 is not accepted when an alternative exists: with a
            // profile, a script and at least two entries the selection moves to 1. That assignment
            // raises this handler again for index 1, and the outer call then continues with index
            // 1 too.
            if(cbArt.SelectedIndex == 0 && ucImportSuchPanel.Modus == ImportModus.Stücklisten && aktProfil != null && aktProfil.AktuellesSkript != null && cbArt.Items.Count>1)
            {
                cbArt.SelectedIndex = 1;
            }
            // For an entry that is not an ImportTypWrapper the selection steps forward one entry,
            // which raises this handler again, so it advances until it reaches a wrapper or the
            // last entry; e.g. from a non-wrapper at 2 to a wrapper at 3, where the nested call
            // does the setup.
            if(cbArt.SelectedIndex > -1)
           {             
                //initialisieren der Datensätze nach welscher Importart gewählt wurde (Datenschema)
                if(cbArt.SelectedItem is Benutzerimport.Base.ImportTypWrapper)
                {
                    // A wrapper entry sets up the field names for its ImportTyp and refreshes
                    // lvZephirAnsicht.
                    Init_FeldnamenFürZephirAnsicht(((Benutzerimport.Base.ImportTypWrapper)cbArt.SelectedItem).ImportTyp);
                    lvZephirAnsichtBeschreiben();
                }
                else if(cbArt.SelectedIndex < cbArt.Items.Count-1)
                   cbArt.SelectedIndex++;
            }
        }

        /// <summary>
        /// setzt das checkbox cbSpaltenNamen je nachdem ob aktProfil.AktuellesSkript.Startindex == 1 ist
        /// </summary>
        private void cbSpaltenNamenSetzten()
        {
            // A Startindex of 1 checks cbSpaltenNamen, any other value clears it; cbTrimmen
            // mirrors the script's Trimmen setting.
            if(aktProfil.AktuellesSkript.Startindex==1)
                cbSpaltenNamen.Checked = true;
            else
                cbSpaltenNamen.Checked = false;

            cbTrimmen.Checked = aktProfil.AktuellesSkript.Trimmen;
        }

        private void DatenSatzVorAnsicht1Beschreiben()
        {
            // Without basis nothing changes; otherwise the preview is cleared, and ListView.Clear
            // removes both columns and rows, even when DateiInhalt then turns out to be null.
            if (basis == null) return;
            lvDatenSatzVorAnsicht.Clear();
            if (basis.DateiInhalt != null)
            {
                //Limit der Zeilenausgabe auf 5
                int zeilenTibet = 5;
                // At most five file rows are read: with 3 rows zeilenTibet becomes 3, with 20 it
                // stays 5.
                if (basis.AnzahlZeilen < zeilenTibet) zeilenTibet = basis.AnzahlZeilen;
                // tbFeldanzahl shows the column count of basis.
                tbFeldanzahl.Text = basis.AnzahlSpalten.ToString();
                bool erste;
                try
                {
                    if (basis.TextDateiErfolgreichAusgelesen())
                    {
                        erste = true;

                        // Columns are created only on the first pass (erste). With cbSpaltenNamen
                        // checked, row 0 supplies the column headers and is not added as a row, so
                        // five rows read show as a header and four data rows; unchecked, the
                        // headers are numbered Spalte 0, Spalte 1 and so on and all rows are
                        // added.
                        for (int zeile = 0; zeile < zeilenTibet; zeile++)
                        {
                            ListViewItem item = new ListViewItem();
                            // The item is added before its cells are filled; the cells written
                            // below still appear because the list holds this same item.
                            if (!cbSpaltenNamen.Checked || zeile > 0) lvDatenSatzVorAnsicht.Items.Add(item);
                            for (int spalte = 0; spalte < basis.AnzahlSpalten; spalte++)
                            {
                                if (erste)
                                {
                                    if (cbSpaltenNamen.Checked)
                                    {
                                        // Header text and cell text are trimmed when the script's
                                        // Trimmen is set.
                                        if (aktProfil.AktuellesSkript.Trimmen == true)
                                        {
                                            lvDatenSatzVorAnsicht.Columns.Add(basis.DateiInhalt[zeile, spalte].Trim(), 70, HorizontalAlignment.Right);
                                        }
                                        else
                                        {
                                            lvDatenSatzVorAnsicht.Columns.Add(basis.DateiInhalt[zeile, spalte], 70, HorizontalAlignment.Right);
                                        }
                                    }
                                    else
                                    {
                                        lvDatenSatzVorAnsicht.Columns.Add("Spalte " + spalte.ToString(), 70, HorizontalAlignment.Right);
                                    }
                                }
                                if (!cbSpaltenNamen.Checked || zeile > 0)
                                {
                                    if (aktProfil.AktuellesSkript.Trimmen == true)
                                    {
                                        // A new ListViewItem already has one subitem, so the first
                                        // column overwrites it and every further column is
                                        // appended.
                                        if (spalte == 0)
                                        {
                                            item.SubItems[0].Text = basis.DateiInhalt[zeile, spalte].Trim();
                                        }
                                        else
                                        {
                                            item.SubItems.Add(basis.DateiInhalt[zeile, spalte].Trim());
                                        }
                                    }
                                    else
                                    {
                                        if (spalte == 0)
                                        {
                                            item.SubItems[0].Text = basis.DateiInhalt[zeile, spalte];
                                        }
                                        else
                                        {
                                            item.SubItems.Add(basis.DateiInhalt[zeile, spalte]);
                                        }
                                    }
                                }
                            }
                            erste = false;
                        }
                        // Grid lines are turned on only after rows were shown.
                        lvDatenSatzVorAnsicht.GridLines = true;
                    }
                    else
                    {
                        // When the file was not read successfully, a single wide column carries a
                        // notice instead of data.
                        lvDatenSatzVorAnsicht.Columns.Add("", 800, HorizontalAlignment.Right);
                        lvDatenSatzVorAnsicht.Items.Add("Die angegebene Datei enthält keine Datensätze");
                    }
                }
                catch(Exception)
                {
                    // Any exception while filling ends the preview with a notice row added after
                    // whatever was already written.
                    lvDatenSatzVorAnsicht.Items.Add("Datensätze konnten nicht angezeigt werden");
                }
            }
        }

        /// <summary>
        /// selecktiert in der comboboc cbTrennzeichen das aktuelle Trennzeichen für das akutelle Skript
        /// </summary>
        private void TrennZeichenSelektieren()
        {

            //setzten des Trennzeichens
            if(aktProfil.AktuellesSkript.Trennzeichen >= 0)
            {
                // Trennzeichen holds a character code; negative values select index 0. A value of
                // 9 selects index 33 here and matches none of the branches below, so it stays 33.
                if(aktProfil.AktuellesSkript.Trennzeichen == 9) //TAB Zeichen Sonderstellung
                    cbTrennzeichen.SelectedIndex = 33;
                // Other codes are shifted by an offset that depends on their range: 44 is below 48
                // and gives 44 - 33 = 11, 59 lies in 48 to 64 and gives 59 - 43 = 16, and 124 is
                // above 96 and gives 124 - 95 = 29.
                if(aktProfil.AktuellesSkript.Trennzeichen > 47)
                {
                    if(aktProfil.AktuellesSkript.Trennzeichen > 64)
                    {
                        if(aktProfil.AktuellesSkript.Trennzeichen > 96)
                        {
                            cbTrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Trennzeichen - 95;				 
                        }
                        else
                        {
                            cbTrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Trennzeichen - 69;
                        }
                    }
                    else
                    {
                        cbTrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Trennzeichen - 43;
                    }
                }
                else if(aktProfil.AktuellesSkript.Trennzeichen != 9) //TAB Zeichen Sonderstellung
                {
                    cbTrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Trennzeichen - 33;						
                }
            }
            else
            {
                cbTrennzeichen.SelectedIndex = 0;
            }
            // The box text is then taken from Zeichensatz at the selected index, so the shown
            // character follows the selected position.
            cbTrennzeichen.Text =  Zeichensatz[cbTrennzeichen.SelectedIndex].ToString();
        }
    }
}
