/*
 * Drives the import dialog: it fills the import-type choice to match the panel's mode, loads the
 * current profile and script into the form, and sets which buttons are enabled. It also runs the
 * import over the profile's scripts and handles editing, copying and saving. Setting Stückliste
 * switches the search panel's mode, and that mode then decides the entries in cbFüllen, which
 * scripts Start runs and whether Bearbeiten reloads assignments. A shared Basis object is created
 * once and re-pointed at the current profile and Stückliste before each file read. Start loops
 * over the scripts, colours each list item by its share of log messages and writes the log once at
 * the end.
 */
using WindowsControlLibrary.Interfaces;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using Benutzerimport.Base;
using Benutzerimport.Log;

namespace Benutzerimport.Dialoge
{
	public partial class Importdialog : ZephirBaseForm, IImportDialog
	{
		#region Methoden

		#region cbArtFüllen/Konstruktor und ShowDialog

		/// <summary>
		/// Index 0 is always an empty entry and starts selected. The bill-of-materials mode then
		/// offers only two position types and returns, and the price mode offers only catalogue
		/// prices. Any other mode gets the full list, grouped under plain string separators.
		/// </summary>
		private void cbArtFüllen()
		{
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Null, ""));
			cbArt.SelectedIndex = 0;
			if (ucImportSuchPanel.Modus == ImportModus.Katalogartikelstücklisten)
			{
				cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Katalogartikelstücklistenpositionen));
				cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Stücklistenpositionen));
				return;
			}
			if (ucImportSuchPanel.Modus == ImportModus.Preiseimport)
			{
				cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Katalogartikelpreise));
				return;
			}
			// Separators are plain strings, not ImportTypWrapper, so the type search in
			// MaskenLaden skips them and they can never match a script's type.
			cbArt.Items.Add("--FiBu Typen--");
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Kostenstellen));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Sachkonten));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Steuerschlüssel));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Zahlungsbedingungen));
			cbArt.Items.Add("--Personal Typen--");
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Personal));
			cbArt.Items.Add("--PPS Typen--");
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Arbeitsgänge));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Maschinen));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Werkzeuge));
			cbArt.Items.Add("--Stammdaten Typen--");
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Kontaktadressen));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Orte));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Rohstoffpreise));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Termine));
			cbArt.Items.Add("--WaWi Typen--");
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Ansprechpartner));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Artikel));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Artikelpreise));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Artikeltext));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.BankverbindungenGP, "Bankverbindungen Geschäftspartner"));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Belege));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Belegpositionen));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Folgeartikel));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Kunden));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Lager, "Lagerbestand"));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Lieferanten));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Katalogartikel));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Katalogartikelpreise));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Katalogartikelstücklistenpositionen));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Projekte));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Stücklisten));
			cbArt.Items.Add(new ImportTypWrapper(ImportTyp.Stücklistenpositionen));
		}

		
      /// <summary>
      /// Typed as object. Null resets the panel to Normal mode with a baseline of 0. A WaWi
      /// Stückliste switches to bill-of-materials mode and records its row count. Any other
      /// non-null value leaves the field, the mode and the baseline unchanged.
      /// </summary>
      public object Stückliste 
      {
         get { return stückliste; }
         set 
         {
            if (value == null)
            {
               stückliste = null;
               ucImportSuchPanel.Modus = ImportModus.Normal;
	            anzahlStücklistenPositionenVorImport = 0;
            }
            else
            {
               if (value is global::WaWi.Stückliste.Stückliste)
               {
                  stückliste = value as global::WaWi.Stückliste.Stückliste;
                  ucImportSuchPanel.Modus = ImportModus.Katalogartikelstücklisten;
						// Baseline for Start, which subtracts it from the current row count. For
						// example, 12 rows when set and 17 rows at import time means 5 positions
						// were already imported in this session.
						anzahlStücklistenPositionenVorImport = stückliste.DataTable.RowCount;
               }
            }
         }
      }

      /// <summary>
      /// Hides rather than overrides the base method, so resetting WindowState to Normal only
      /// happens when the call goes through an Importdialog reference.
      /// </summary>
      public new DialogResult ShowDialog()
      {
	      WindowState = FormWindowState.Normal;
	      return base.ShowDialog();
      }

	   public new DialogResult ShowDialog(IWin32Window owner)
      {
	      WindowState = FormWindowState.Normal;
	      return base.ShowDialog( owner );
      }
      #endregion

		/// <summary>
		/// Masken laden: Maske mit den Daten des aktuellen Profils und Skripts füllen.
		/// </summary>
		protected override void MaskenLaden()
		{
			// With no profile nothing is filled. With a profile but no current script, only the
			// name field is set.
			if (aktProfil == null)
            return;

			tbName.Text = aktProfil.Name;
			if (aktProfil.AktuellesSkript == null)
				return;

      	// Runs before Ladevorgang is set to true, because ProfilAktualisierenUndDateiAuslesen does
      	// nothing while Ladevorgang is true.
      	ProfilAktualisierenUndDateiAuslesen();
         // Stays true while the controls are filled below and is reset at the end of this method.
         Ladevorgang = true;
		   tbTransferpfad.Text = aktProfil.AktuellesSkript.TransferdateiPfad;
		   tbLangtextVerzeichnis.Text = aktProfil.AktuellesSkript.LangTextVerzeichnis;
		   rtKommentar.Text = aktProfil.AktuellesSkript.Kommentar;
		   ImportTyp typ = aktProfil.AktuellesSkript.Importtyp;
		   // Linear search for the wrapper whose ImportTyp equals the script's type. The first
		   // match is selected; if none matches, the current selection is kept.
		   for (int i = 0; i < cbArt.Items.Count; i++)
		   {
			   if (cbArt.Items[i] is ImportTypWrapper && typ == ((ImportTypWrapper) cbArt.Items[i]).ImportTyp)
            {
         		cbArt.SelectedItem = cbArt.Items[i];
               break;
            }
            
		   }

         lbDateiTypBeschreiben();
         CodierungSelektieren();
         // The delimiter selection is left untouched when cbTrennzeichenInRuheLassen is set.
         if (!cbTrennzeichenInRuheLassen) TrennZeichenSelektieren();
         ZusatzZeichenSelektieren();
		   cbSpaltenNamenSetzten();
	
		   DatenSatzVorAnsicht1Beschreiben();
		   dpDatensatz.Text = "1".Translate();
		   
		   // Field names for the script's import type are set up before the file view, the target
		   // view and the assignments are filled from them.
		   Init_FeldnamenFürZephirAnsicht(aktProfil.AktuellesSkript.Importtyp);
		   lvDateiAnsichtBeschreiben();
		   lvZephirAnsichtBeschreiben();
         ZuordnungenLaden();
         GegebenfallsCbBelegeSichtbarMachen();
         DatenSatzVorAnsicht2Beschreiben();
         InitFunktionen();
         Ladevorgang = false;
      }

		/// <summary>
		/// An einen anderen Datensatz gelangen oder neu anlegen
		/// </summary>
		protected override void UpdateButtons()
		{
			// With a profile, Save and Discard are first switched off and are re-enabled further
			// down only when the profile reports Modified, so the order of these steps matters.
			if (aktProfil != null) //Profil vorhanden
			{
				buSpeichern.Enabled = false;
				buVerwerfen.Enabled = false;
				buKopieren.Enabled = true;
				buLöschen.Enabled = true;

				//Buttons aktivieren/deaktivieren
				if (aktProfil.AnzahlImportSkripte > 0)
					buImport.Enabled = true;
				else
					buImport.Enabled = false;

				// In edit mode the function buttons are enabled only when a script is being
				// edited; otherwise their state is left as it was.
				if (editiermodus)
				{
					buBearbeiten.Enabled = false;
					buPfadSuche.Enabled = true;
					buÜbernehmen.Enabled = true;
					buEntfernen.Enabled = true;
					if (editiermodus_skript)
					{
						buFunktionEntfernen.Enabled = true;
						buHinzufügen.Enabled = true;
					}
				}
				else
				{
					// Edit can be switched off again below when the current profile or its current
					// script is new.
					buBearbeiten.Enabled = true;
					buPfadSuche.Enabled = false;
					buÜbernehmen.Enabled = false;
					buEntfernen.Enabled = false;
					buFunktionEntfernen.Enabled = false;
					buHinzufügen.Enabled = false;
				}

				//ist neuen Datensatz (Profil) vorhanden, dann dieser aber nicht im Editiermodus
				if (aktProfil.IsNew)
					buBearbeiten.Enabled = false;

				//ist in einem Profil ein neuen Datensatz (Skript) vorhanden, aber nicht im Editiermodus
				if (aktProfil.AktuellesSkript != null)
					if (aktProfil.AktuellesSkript.IsNew)
						buBearbeiten.Enabled = false;

				//Datenstamm wurde verändert
				if (aktProfil.Modified)
				{
					buSpeichern.Enabled = true;
					buVerwerfen.Enabled = true;
				}

				//Nur wenn Datensätze vorhanden sind dpDatensatz aktivieren
				if (lvDatenSatzVorAnsicht.Items.Count > 0)
					dpDatensatz.Enabled = true;
				else
					dpDatensatz.Enabled = false;
					
				InitFunktionen();
            
			}
			else //Kein Profil vorhanden
			{
				// Without a profile only New is enabled here; the profile branch never touches
				// buNeu.
				buNeu.Enabled = true;

				//Deaktivieren
				buImport.Enabled = false;
				buSpeichern.Enabled = false;
				buLöschen.Enabled = false;
				buKopieren.Enabled = false;
				buLog.Enabled = false;
				buBearbeiten.Enabled = false;
				buVerwerfen.Enabled = false;

				dpDatensatz.Text = "1".Translate();
				dpDatensatz.Enabled = false;     
			}
			// This flag only disables the menu item; nothing in this method re-enables it.
			if (ProfildateiErstellenAusschalten)
			{
				mIProfildateiErstellen.Enabled = false;				
			}
		}

		/// <summary>
		/// Skipped while Ladevorgang is true. Otherwise it shows the wait cursor, re-points Basis
		/// at the current profile, enables the loading bar and row limit for the reader, and runs
		/// Scanner. Any non-empty result makes lbNotFound visible.
		/// </summary>
		private void ProfilAktualisierenUndDateiAuslesen()
		{
         if(!Ladevorgang)
         {
                MouseLoad(true);
                ProfilAktualisieren();
                basis.ReaderLadebalkenAusschalten = false;
                basis.ReaderZeilenBegrenzung = true;
                lbNotFound.Visible = basis.Scanner(false) == "" ? false : true;
                this.Refresh();
                MouseLoad(false); 
         }
		}
		/// <summary>
		/// Basis is created lazily with the first profile and then reused. Later calls only
		/// re-point its Stückliste and Profil, so it follows the current profile.
		/// </summary>
		private void ProfilAktualisieren()
		{
			if(basis == null)
         {
				basis = new Basis(aktProfil, false);
			}	
         basis.Stückliste = stückliste;
         basis.Profil = aktProfil;
		}

		#region Gemeinsame Aktionen: Neu/Kopieren/Löschen/Bearbeiten/Verwerfen/Speichern/Suchen

		/// <summary>
		/// Neuen Datensatz anlegen für Hintergrunddatenbank (bzw. der Tabelle)
		/// </summary>
		protected override void Neu()
		{
         // New creates a script when the script list has focus, and a profile otherwise.
         if (ucImportSuchPanel.SkriptFocused)
			    NeuesSkript();
			else
				NeuesProfil();
		}

		/// <summary>
		/// Import-Skript starten
		/// </summary>
      private void Start()
      {
          // Captured before the loop, because EinzelSkriptLaden_ changes AktuellesSkript on each
          // pass. The special modes compare each loaded script with this one, and the end of the
          // method restores it.
          ImportSkript skript = aktProfil.AktuellesSkript;
			 bool info = false;

			 // Both special modes require a selected script; Normal mode runs all scripts of the
			 // profile.
			 if (ucImportSuchPanel.Modus == ImportModus.Katalogartikelstücklisten)
			 {
				 if (skript == null)
				 {
					 MessageBox.Show($"{"Wählen Sie zunächst ein Skript für den Import aus.\n".Translate()}", $"{"Achtung".Translate()}", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					 return;
				 }

				 // Example: the baseline was 12 rows and there are 17 now, so the user is told 5
				 // positions were imported and is asked whether to import again.
				 int ersteGedachtePosition = stückliste.DataTable.RowCount - anzahlStücklistenPositionenVorImport;
				 if (ersteGedachtePosition > 0)
				 {
					 if (MessageBox.Show($"{"Es wurden bereits {0} Positionen importiert.\nMöchten Sie einen weiteren Import in die Stückliste '{1}' durchführen?".Translate(ersteGedachtePosition, stückliste.SL_Nummer)}",
						 $"{"Import aus '{0}'".Translate(skript.TransferdateiPfad)}", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					 {
						 return;
					 }
					 // Set after the user has already confirmed, so the second confirmation in the
					 // bill-of-materials branch below is skipped.
					 info = true;
				 }
			 }
			 else if (ucImportSuchPanel.Modus == ImportModus.Preiseimport)
			 {
				 if (skript == null)
				 {
					 MessageBox.Show($"{"Wählen Sie zunächst ein Skript für den Import aus.\n".Translate()}", $"{"Achtung".Translate()}", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					 return;
				 }
			 }

          bool hatFehler = false;
          int anzahlZeilenInDatei = 0;
          decimal prozent = 0.0m;

          // A false result from the unsaved-changes prompt cancels the import.
          if (!Speicherabfrage())
             return;

			 // Preiseabfrage
			 if (ucImportSuchPanel.Modus == ImportModus.Preiseimport)
			 {
				 if (MessageBox.Show($"{"Möchten Sie die Katalogartikelpreise aus Datei\r\n'{0}' wirklich' importieren?".Translate(skript.TransferdateiPfad)}", $"{"Preise importieren".Translate()}", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				 {
					 return;
				 }

				 // The progress bar is sized for one script in the special modes and for every
				 // script of the profile in Normal mode.
				 LadebalkenFürProfile(1);
			 }
			 else if (ucImportSuchPanel.Modus == ImportModus.Katalogartikelstücklisten)
			 {
				 if (!info)
				 {
					 if (MessageBox.Show($"{"Möchten Sie die Datei '{0}'\r\nin die Stückliste '{1}' importieren?".Translate(skript.TransferdateiPfad, stückliste.SL_Nummer)}", $"{"Stückliste importieren".Translate()}", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						 return;
				 }

				 LadebalkenFürProfile(1);
			 }
			 else
			 {
				 if (MessageBox.Show(
					 $"{"Bevor Sie den Import starten, sollten Sie eine komplette Datenbanksicherung durchführen.\nMöchten Sie den Import wirklich durchführen?".Translate()}",
					 $"{"Warnung".Translate()}", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				 {
					 return;
				 }

				 LadebalkenFürProfile(aktProfil.AnzahlImportSkripte);
			 }

			 MouseLoad(true);
			 tbStatus.Text = "Import starten".Translate();
			 tcImport.SelectedTab = tpFortschritt;
          // The loop colours SkriptListView.Items[i] by script index i, so the list is rebuilt
          // from the profile first.
          if (ucImportSuchPanel.SkriptListView.Items.Count > 0)
             ucImportSuchPanel.SkripteAuflisten(aktProfil);

          try
          {
             // Each pass resets progress, loads script i and opens a log entry. In Normal mode
             // only scripts flagged SkriptImportieren run; in either special mode only the
             // captured script runs.
             for (int i = 0; i < aktProfil.AnzahlImportSkripte; i++)
             {
                aktProfil.FortschrittReset();
                pBSkripte.Value = 0;

                aktProfil.EinzelSkriptLaden_(i);
                aktProfil.LogEintragAnlegen();
                if ((ucImportSuchPanel.Modus != ImportModus.Normal) || (aktProfil.AktuellesSkript.SkriptImportieren))
                {
						 if ((ucImportSuchPanel.Modus != ImportModus.Katalogartikelstücklisten) || (aktProfil.AktuellesSkript == skript))
                   {
                   if ((ucImportSuchPanel.Modus != ImportModus.Preiseimport) || (aktProfil.AktuellesSkript == skript))
                   {

                      tbStartzeit.Text = aktProfil.AktuellerLogEintrag.Startzeit;
                      tbDateiname.Text = aktProfil.Name;
                      tbErfolgreich.Text = aktProfil.AnzahlErfolgreich.ToString();
                      tbFehlgeschlagen.Text = aktProfil.AnzahlFehler.ToString();
                      tbSkript.Text = aktProfil.AktuellesSkript.Importtyp.ToString();
                      Schritt_Profil(1);

                      tcImport.TabPages[4].Show();
                      tcImport.Update();

                      // Returns the number of rows in the file, which is used below as the divisor
                      // for the error share.
                      anzahlZeilenInDatei = Importieren();

                      this.Refresh();

                      // Logs
                      if (aktProfil.AktuellerLogEintrag.LogMeldung.Count > 0)
                      {
								 // Integer arithmetic: 3 messages for 12 rows gives 300 / 12 = 25,
								 // which falls in the >= 20 band. Math.Max caps the value at 100
								 // when there are more messages than rows, and the divisor is at
								 // least 1 because Count is positive here.
								 prozent = (aktProfil.AktuellerLogEintrag.LogMeldung.Count * 100) / Math.Max(anzahlZeilenInDatei, aktProfil.AktuellerLogEintrag.LogMeldung.Count);

								 // The higher the share of messages, the darker the red; a script
								 // with no messages turns chartreuse instead.
								 if (prozent >= 80)
									 ucImportSuchPanel.SkriptListView.Items[i].BackColor = Color.FromArgb(255, 30, 30);
								 else if (prozent >= 60)
									 ucImportSuchPanel.SkriptListView.Items[i].BackColor = Color.FromArgb(255, 70, 70);
								 else if (prozent >= 40)
									 ucImportSuchPanel.SkriptListView.Items[i].BackColor = Color.FromArgb(255, 120, 120);
								 else if (prozent >= 20)
									 ucImportSuchPanel.SkriptListView.Items[i].BackColor = Color.FromArgb(255, 160, 160);
								 else
									 ucImportSuchPanel.SkriptListView.Items[i].BackColor = Color.FromArgb(255, 190, 190);

								 // Opens the log dialog after the loop once any script produced
								 // messages.
								 hatFehler = true;
                      }
                      else ucImportSuchPanel.SkriptListView.Items[i].BackColor = Color.Chartreuse;

                      aktProfil.LogEintragHinzu();
                      buLog.Enabled = true;
                   }
                }
					 }
             }

				 // Taken from the last log entry only, not summed over all scripts.
				 aktProfil.AnzahlFehler = aktProfil.AktuellerLogEintrag.LogMeldung.Count;
             // The log is written and closed once, after every script has run.
             aktProfil.LogSchreiben();
             aktProfil.LogSchließen();

             MouseLoad(false);
				 if (hatFehler == true)
             {
                 LogDialog logdialog = new LogDialog(aktProfil.LogPfad);
                 logdialog.ShowDialog(this);
             }

				 tbStatus.Text = "Import beendet".Translate();
			 }
          catch (Exception ex)
          {
             // On any exception the user is notified and the log is still written. A separate try
             // keeps a failure while writing the log from escaping this method.
             MouseLoad(false);
             ZephirEvents.Notification(ex);
				 tbStatus.Text = "Import abgebrochen".Translate();
				 try
				 {
					 aktProfil.LogSchreiben();
					 aktProfil.LogSchließen();
				 }
				 catch (Exception logEx)
				 {
					 ZephirEvents.Notification(logEx);
				 }
			 }

			 // Listview-Item wieder selektieren, das Import ausgelöst hat
			 if (ucImportSuchPanel.Modus != ImportModus.Normal && skript != null)
			 {
				 // Kept in step with the foreach so that the matched item can be selected by its
				 // position.
				 int index = 0;
				 foreach (ListViewItem localitem in ucImportSuchPanel.SkriptListView.Items)
				 {
					 if ((localitem.Tag != null) && (localitem.Tag is int) && ((int)(localitem.Tag) == skript.ID))
					 {
						 lvSkripte_SelectedIndexChanged_Active = false;
						 aktProfil.AktuellesSkript = skript;
						 ucImportSuchPanel.SkriptListView.Items[index].Selected = true;
						 lvSkripte_SelectedIndexChanged_Active = true;
						 break;
					 }

					 index++;
				 }
			 }
      }

		/// <summary>
		/// Datensatz zum Editieren frei geben
		/// </summary>
		protected override void Bearbeiten()
		{
			// The profile branch runs when the profile list has focus or skriptOderProfil is
			// false. The form is reloaded only when entering edit mode succeeds; the form is
			// unlocked for profile fields either way.
			if (ucImportSuchPanel.ProfilFocused || (skriptOderProfil == false))
			{
            if (ucImportSuchPanel.ProfilListView.SelectedItems.Count != 0)
				{
			      if (aktProfil.QueryEditmode())
				      MaskenLaden();

					SetProtected(true, false);
					tbName.Focus();
					tcImport.SelectedTab = tpAllgemein;
					editiermodus = true;
					UpdateButtons();
				}
			  else
			   {
            // Distinguishes an empty list from a list with nothing selected.
            if(ucImportSuchPanel.ProfilListView.Items.Count == 0)
					MessageBox.Show("Legen Sie zunächst ein neues Profil an, um es zu bearbeiten.","Hinweis");
				 else
					MessageBox.Show("Wählen Sie ein Profil aus, um es zu bearbeiten.","Hinweis");
				}
			}
			else
			{
				if (ucImportSuchPanel.SkriptFocused || (skriptOderProfil == true))
				{
               if (ucImportSuchPanel.SkriptListView.SelectedItems.Count != 0)
                  {
						// Errors while entering the script's edit mode are reported, and the
						// buttons are still updated afterwards.
						try
						{
							if (aktProfil.AktuellesSkript.QueryEditmode())
								MaskenLaden();
							
							SetProtected(false, true);
							editiermodus = true;
						}
						catch (Exception ex)
						{
							ZephirEvents.Notification(ex);
						}

                  // In the special modes the field assignments are reloaded after switching to
                  // editing.
                  if (ucImportSuchPanel.Modus != ImportModus.Normal)
							ZuordnungenLaden();
						
						UpdateButtons();
					}
					else
					{
                  if(ucImportSuchPanel.SkriptListView.Items.Count == 0)
                     MessageBox.Show("Legen Sie zunächst ein neues Skript an, um es zu bearbeiten.", "Hinweis");
                  else
							MessageBox.Show("Wählen Sie ein Skript aus, um es zu bearbeiten.", "Hinweis");
					}
				}
				else
					MessageBox.Show("Wählen Sie ein Profil oder ein Skript aus, um es zu bearbeiten.", "Hinweis");
			}
		}

		/// <summary>
		/// Datensatz soll kopiert werden
		/// </summary>
		protected override void Kopieren()
		{
         	Speicherabfrage();
         	// SelectedItems.Count is never negative, so the branch taken depends only on which
         	// list view has focus. With neither focused, only the buttons are updated.
         	if (ucImportSuchPanel.ProfilListView.SelectedItems.Count != -1 && ucImportSuchPanel.ProfilListView.Focused)
         	{
				// The copy is built from the current profile and added to the panel as a new item.
				Profil neuesProfil = new Profil(aktProfil);
				ucImportSuchPanel.ProfilHinzufügen(neuesProfil);
				ucImportSuchPanel.UpdateProfiltItem(neuesProfil, false);
         	}
         	else if (ucImportSuchPanel.SkriptListView.SelectedItems.Count != -1 && ucImportSuchPanel.SkriptListView.Focused)
         	{
				// The copied script is tied to the current profile's ID and appended to its
				// scripts. The list is then rebuilt between BeginUpdate and EndUpdate.
				ImportSkript neuesSkript = new ImportSkript(aktProfil.AktuellesSkript, aktProfil.ID);
				aktProfil.Skripte.Add(neuesSkript);
				ucImportSuchPanel.SkriptListView.BeginUpdate();						//Einträge ausschalten
				ucImportSuchPanel.SkripteAuflisten(aktProfil);
				ucImportSuchPanel.SkriptListView.EndUpdate();							//Einträge einschalten
         	}

         	UpdateButtons();
		}

		/// <summary>
		/// Gibt an, ob ein Datensatz bei Selektion eines anderen Datensatzes verloren geht
		/// </summary>
		protected override bool Speichern()
		{
			// Returns false only when saving the script is declined, cancelled or throws.
			// Otherwise it returns true, including when there is no profile.
			if (aktProfil != null)
			{
				// Profile fields are taken from the form only when the profile is modified and
				// profile editing is active.
				if (aktProfil.Modified && editiermodus_profil)
				{
					bool neuesProfilWurdeAngelegt = false;
					if (aktProfil.IsNew)
						neuesProfilWurdeAngelegt = true;

					aktProfil.Name = tbName.Text;
					aktProfil.Erstellungsdatum = (DatabaseLibrary.ZephirDate)System.DateTime.Parse(tbDatum.Text);
					aktProfil.Beschreibung = rtBeschreibung.Text;

					// Enters edit mode first if the profile is not already in it, so that
					// Speichern runs inside an edit session.
					if (aktProfil.Editiermodus == false)
						aktProfil.QueryEditmode();
					aktProfil.Speichern();

					ucImportSuchPanel.UpdateProfiltItem(aktProfil, neuesProfilWurdeAngelegt);

					UpdateButtons();
				}

				if (aktProfil.AktuellesSkript != null)
				{
					try
					{
						if (editiermodus_skript)
						{
							bool neuesSkriptWurdeAngelegt = false;
							if (aktProfil.AktuellesSkript.IsNew)
								neuesSkriptWurdeAngelegt = true;

							// Pulls the current tab's content and the field assignments into the
							// script before Check validates it.
							TabPageInhaltholen(tcImport.SelectedIndex);
							Zuordnung_Uebernehmen();
							aktProfil.AktuellesSkript.Check();
							// Yes continues saving. No discards the changes through Verwerfen.
							// Both No and Cancel return false, so the caller keeps the current
							// record.
							DialogResult res = FehlerAusgabe(MessageBoxButtons.YesNoCancel);
							if (res != DialogResult.Yes)
							{
								if (res == DialogResult.No)
									Verwerfen();
								return false;
							}
							// The script is saved in its own edit session, then its field
							// assignments are saved, and then the profile is saved in a separate
							// edit session.
							aktProfil.AktuellesSkript.QueryEditmode();
							aktProfil.AktuellesSkript.Save();
							aktProfil.AktuellesSkript.LeaveEditmode();

							aktProfil.AktuellesSkript.FeldZuordnungSpeichern();

							aktProfil.QueryEditmode();
							aktProfil.Speichern();
							aktProfil.LeaveEditmode();

							ucImportSuchPanel.UpdateSkriptItem(aktProfil.AktuellesSkript, neuesSkriptWurdeAngelegt);
							ucImportSuchPanel.SkripteAuflisten(aktProfil);

							// Edit mode is left only when an item in the rebuilt list shows the
							// saved script's SkriptID in its first column.
							foreach (ListViewItem sitem in ucImportSuchPanel.SkriptListView.Items)
							{
								if (sitem.SubItems[0].Text == aktProfil.AktuellesSkript.SkriptID.ToString())
								{
									BearbeitenVerlassen(true);
									break;
								}
							}
						}
					}
					catch (Exception ex)
					{
						// After a failure, both the script and the profile leave edit mode before
						// false is returned.
						ZephirEvents.Notification(ex);

						if ((aktProfil != null) && (aktProfil.AktuellesSkript != null))
							aktProfil.AktuellesSkript.LeaveEditmode();
						if (aktProfil != null)
							aktProfil.LeaveEditmode();

						return false;
					}
				}
			}

			return true;
		}

		#endregion
		#endregion

	}
}
