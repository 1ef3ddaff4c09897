/*
 * Drives the inventory form's selection and preset area, its toolbar actions and the refresh of
 * lists when the serial, batch or drawing number check boxes change. The summary list
 * lvZusammenfassung holds one criterion per row, with a Zuordnungselektionsvorgabe object in each
 * row's Tag. Row 0 is the list's extra "new" item, so loops over criteria start at index 1.
 * Criteria are built from form fields (indexArt, auswahl1/auswahl2, Auswahl1ID/Auswahl2ID,
 * Lagerauswahl1/Lagerauswahl2, indexVerküpfung) and can be saved under nameVorgabe as a named
 * preset, or loaded back from one. Most handlers act only when editiermodus or PermSet.Edit allows
 * it, and they call aktInventur.SetModified and UpdateButtons after a change.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;

using Inventur = WaWi.Artikel.Inventur.Inventur;
using SelektionsVorgabe = WaWi.Artikel.Inventur.SelektionsVorgabe;
namespace InventurModul
{
    public partial class InventurFormular : ZephirBaseForm
    {

		#region Fuellen der ComboBoxen

        /// <summary>
        /// Adds the static string arrays to the three combo boxes without clearing them first, so a
        /// second call would list every entry twice.
        /// </summary>
        private void ComboBoxenFuellen()
        {
            //Initialisierung der statischen Daten
            cobArt.Items.AddRange(cobArtString);
            cobWertbasis.Items.AddRange(cobWertbasisString);
            cobFehlmengenbasis.Items.AddRange(cobFehlmengenbasisString);
        }
        /// <summary>
        /// Reloads the preset combo box from the database each time, so presets saved or deleted
        /// since the last call show up, and then reselects the current preset by name.
        /// </summary>
        private void ComboBox_Vorgaben_Fuellen()
        {
            cobVorgabe.Items.Clear();
            // Binds the combo box to the Selektionsvorgaben table, with selektionsvorgabeID as the
            // key column and aName as the displayed text.
            cobVorgabe.SetContent("Vorgabe", user.Datenbankverbindung,"Selektionsvorgaben","selektionsvorgabeID","aName");
			cobVorgabe.EnsureInited();
            // With no current preset name the combo text stays as the cleared state left it.
            if (nameVorgabe != null)
            {
                cobVorgabe.Text = nameVorgabe;
            }
        }

        /// <summary>
        /// Resets the counting inputs to zero; AllowEmpty lets the user leave the quantity and
        /// value fields blank, and the comment is capped at 40 characters.
        /// </summary>
        private void InventurwerteFuellen()
        {
            tbInvIstMenge.Value = 0;
            tbInvIstWert.Value = 0;
            tbInvKommentar.MaxLength = 40;
            tbInvIstMenge.AllowEmpty = true;
            tbInvIstWert.AllowEmpty = true;
        }
	
		#endregion 

        #region Funktionalität der Buttons

        /// <summary>
        /// Opens the selection dialog only for an existing inventory in status Bearbeitung; in
        /// every other case it returns without any message.
        /// </summary>
        private void SelektionBilden()
        {
            if (aktInventur == null)
            {
                return;
            }

            if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
            {
                // schaltet in den Editiermodus, falls das nicht schon so ist
                if (!editiermodus)
                {
                    // Edit mode is switched on before the dialog opens, so the dialog works
                    // against a form that is already editable.
                    Editiermodus(true);
                }
                //SelektionsFormular soll sichtbar gemacht werden
                using (Selektion selektionDialog = new Selektion(this))
                {
                    // The using block disposes the modal dialog as soon as it closes.
                    selektionDialog.ShowDialog(this); ;
                }
            }
        }

        /// <summary>
        /// Maps the text in column 0 of a summary row back to a VorgArt value. The comparison is
        /// exact and case-sensitive, so every label written to that column must match one of these
        /// strings; any other text throws a translated exception.
        /// </summary>
        private VorgArt ErmittleIntVorgabeArt(string art)
        {
            if (art == "Artikelnummer")
                return VorgArt.Artikelnummer;

            if (art == "Bezeichnung")
                return VorgArt.Bezeichnung;

            if (art == "Warengruppe")
                return VorgArt.Warengruppe;

            if (art == "Lieferant")
                return VorgArt.Lieferant;

            if (art == "Mindestmenge")
                return VorgArt.Mindestmenge;

            if (art == "Mindestwert")
                return VorgArt.Mindestwert;

            if (art == "AlleArtikel")
                return VorgArt.AlleArtikel;

            if (art == "Einlagerungszeitpunkt")
                return VorgArt.Einlagerungszeitpunkt;

            throw new Exception(Sprachtools.Translate("Hier stimmt was nich. IF:Z:4044"));
        }

        /// <summary>
        /// Turns the link text from column 5 into a code for the selection dialog: "Und" gives 0,
        /// "Nicht" gives 1, and any other text, such as an empty cell, gives -1.
        /// </summary>
        private int ErmittleIntVerknuepfung(string verk)
        {
            if (verk =="Und")
                return 0;

            if (verk == "Nicht")
                return 1;
            
            return -1;
        }

        /// <summary>
        /// Checks whether any criterion row has the type "Mindestmenge", starting at 1 to skip the
        /// new-item row. If one does, "Inventur bei Nullbestand" is unchecked and locked. Otherwise
        /// the box is unlocked, but only in edit mode, so outside edit mode it keeps its last
        /// protection state.
        /// </summary>
        public void SelektionNachMenge()
        {
            bool mindestmengevorhanden = false;
            for (int i = 1; i < lvZusammenfassung.Items.Count; i++)
            {
               if (lvZusammenfassung.Items[i].SubItems[0].Text.ToString() == "Mindestmenge")
               {
                    mindestmengevorhanden=true;
               }
            }
            if (mindestmengevorhanden)
            {
                // Unchecking here also raises cbInvBeiNullbestand_CheckedChanged, which writes
                // false into aktInventur.InventurBeiNullbestand.
                cbInvBeiNullbestand.Checked = false;
                cbInvBeiNullbestand.Protected = true;
                return;
            }
            else
            {
                if (editiermodus)
                {
                    cbInvBeiNullbestand.Protected = false;
                }
            }
        }
		
		/// <summary>
		/// Appends a new criterion row built from the current selection fields. A fresh
		/// Zuordnungselektionsvorgabe goes into the row's Tag, and SpeichernVorgabe and the edit
		/// handler later read it back from there.
		/// </summary>
		public void HinzuLvZusammenfassung()
		{
			ListViewItem zeile = new ListViewItem();

			// A new ListViewItem starts with one subitem; with six columns this adds five empty
			// ones, so every column index used below is valid.
			while(zeile.SubItems.Count<lvZusammenfassung.Columns.Count)
				zeile.SubItems.Add("");

			WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe zuord=new WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe(user);

			// indexArt is cast to int to look up the matching VorgArt instance.
			zuord.vorgArt=WaWi.Artikel.Inventur.VorgArt.GetByID((int)indexArt);
            zuord.VonString=auswahl1;
            zuord.BisString=auswahl2;
			
			// A value of -1 for both warehouse fields means no warehouse limit, which is shown as
			// "alle". If either one is set, both are built as Lager objects and their names and
			// IDs are copied. In the "alle" case the Lager IDs on zuord are left as they were.
			if(Lagerauswahl1!=-1 || Lagerauswahl2!=-1)
			{
				WaWi.Artikel.Lagerverwaltung.Lager lagerVon= new Lager(Lagerauswahl1);
				WaWi.Artikel.Lagerverwaltung.Lager lagerBis= new Lager(Lagerauswahl2);

				zuord.LagerVon=lagerVon.Bezeichnung;
				zuord.LagerBis=lagerBis.Bezeichnung;
				zuord.LagerVonID=lagerVon.ID;
				zuord.LagerBisID=lagerBis.ID;

			}
			else
			{
				zuord.LagerVon="alle";
				zuord.LagerBis="alle";
			}
			// The link index is cast straight to the VorgVerknuepfung enum, so its numeric values
			// must line up with the enum's.
			zuord.vorgVerknuepfung =(WaWi.Artikel.Inventur.VorgVerknuepfung) this.indexVerküpfung;
			zuord.VonInt = Auswahl1ID;
			zuord.BisInt = Auswahl2ID;
			// New rows get ZuordnungsID -1, as rows taken from a preset do in
			// buVorgabeHinzu_Click.
			zuord.ZuordnungsID=-1;

			zeile.SubItems[chZNIArt.Index].Text=zuord.vorgArt.ToString();
			zeile.SubItems[this.chZNIVon.Index].Text=zuord.VonString;
            // An open-ended range shows Inventur.unendlich in the Bis column. For example, Von
            // "1000" with an empty Bis shows unendlich, while an empty Von with an empty Bis shows
            // an empty cell.
            zeile.SubItems[this.chZNIBis.Index].Text=zuord.VonString != "" && zuord.BisString == "" ? Inventur.unendlich : zuord.BisString; 
			zeile.SubItems[this.chZNIVonLager.Index].Text=zuord.LagerVon;
			zeile.SubItems[this.chZNIBisLager.Index].Text=zuord.LagerBis;
			zeile.SubItems[chZNIVerknüpfung.Index].Text=zuord.vorgVerknuepfung.ToString();

		
			zeile.Tag=zuord;

			lvZusammenfassung.Items.Add(zeile);

            // Any change to the criteria enables saving them as a preset.
            buSpeichernVorgabe.Enabled = true;
            UpdateButtons();
		}

		/// <summary>
		/// Rewrites an existing criterion in place: it finds the row whose Tag equals zuord, copies
		/// the current selection fields into zuord the same way HinzuLvZusammenfassung does,
		/// refreshes that row's cells and calls zuord.Update. If no row matches, nothing changes.
		/// </summary>
		public void AktuallisierePosZusammenfassung(WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe zuord)
		{
			foreach (ListViewItem zeile in lvZusammenfassung.Items)
			{
				if((WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe)zeile.Tag==zuord)
				{
					zuord.vorgArt=WaWi.Artikel.Inventur.VorgArt.GetByID((int)indexArt);
                    zuord.VonString=auswahl1;
                    zuord.BisString=auswahl2;
					// The test is inverted compared with adding a row: only when both warehouse
					// fields are -1 is "alle" used.
					if (Lagerauswahl1==-1 && Lagerauswahl2==-1)
					{
						zuord.LagerVon="alle";
						zuord.LagerBis="alle";
					}
					else
					{
						WaWi.Artikel.Lagerverwaltung.Lager lagerVon= new Lager(Lagerauswahl1);
						WaWi.Artikel.Lagerverwaltung.Lager lagerBis= new Lager(Lagerauswahl2);

						zuord.LagerVon=lagerVon.Bezeichnung;
						zuord.LagerBis=lagerBis.Bezeichnung ;
						zuord.LagerVonID=lagerVon.ID;
						zuord.LagerBisID=lagerBis.ID;

					}
					
					zuord.vorgVerknuepfung = (WaWi.Artikel.Inventur.VorgVerknuepfung)this.indexVerküpfung;
					zuord.VonInt= Auswahl1ID;
					zuord.BisInt=Auswahl2ID;

					zeile.SubItems[chZNIArt.Index].Text=zuord.vorgArt.ToString();
					zeile.SubItems[this.chZNIVon.Index].Text=zuord.VonString;
                    zeile.SubItems[this.chZNIBis.Index].Text = zuord.VonString != "" && zuord.BisString == "" ? Inventur.unendlich : zuord.BisString; 
					zeile.SubItems[this.chZNIVonLager.Index].Text=zuord.LagerVon;
					zeile.SubItems[this.chZNIBisLager.Index].Text=zuord.LagerBis;
					zeile.SubItems[chZNIVerknüpfung.Index].Text=zuord.vorgVerknuepfung.ToString();

					zuord.Update();
					
					// Control.Update repaints the list at once so the changed cells show before
					// the method returns.
					lvZusammenfassung.Update();

                    buSpeichernVorgabe.Enabled = true;
                    UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Saves the criteria as a named preset through the Name dialog. A count of 1 means only
		/// the new-item row exists, so there is nothing to save.
		/// </summary>
		public void AufrufSpeichern()
		{
			//Falls kein Wert in der Zusammenfassung, dann klappt es nicht.
            if (lvZusammenfassung.Items.Count == 1)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Stellen Sie zuerst eine Selektion zusammen."),Sprachtools.Translate("Hinweis!"));
                return;
            }
            
			// The combo selection is cleared before the dialog opens, so the dialog starts with no
			// preset selected.
			cobVorgabe.SelectedIndex=-1;

			Name name=new Name(this);

			name.ShowDialog(this);//sichtbar machen des NameFormulars
			// Deleting runs before saving, so a dialog that sets both Loesche and OKFlag replaces
			// the preset named nameVorgabe with the current rows.
			if(name.Loesche)
			{
				SelektionsVorgabe.LöschenVorgabe(user, nameVorgabe);
			}

			if(name.OKFlag)
			{
				SpeichernVorgabe();
				buSpeichern.Enabled=true;
				// The combo box is reloaded so the new preset appears in it.
				ComboBox_Vorgaben_Fuellen();
			}
		}

		/// <summary>
		/// Writes each criterion row as one stored entry under nameVorgabe, reusing a single
		/// SelektionsVorgabe object whose fields are overwritten for each row before SaveVorgabe.
		/// An exception stops the loop and is shown as a notification. Rows already passed to
		/// SaveVorgabe are not undone, and the delete button stays as it was.
		/// </summary>
		private void SpeichernVorgabe()
		{
			try 
			{
				SelektionsVorgabe selektvorgabe=new SelektionsVorgabe(user);
				//i=0 zeigt nur auf Extraitem, darum beginnend bei 1
				for(int i=1;i<lvZusammenfassung.Items.Count;i++)
				{
					WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe zuord=(WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe)lvZusammenfassung.Items[i].Tag;

					selektvorgabe.vorgArt=zuord.vorgArt;
					selektvorgabe.NameVon=zuord.VonString;
					selektvorgabe.NameBis=zuord.BisString;
					selektvorgabe.LagerVon =zuord.LagerVon;
					selektvorgabe.LagerBis = zuord.LagerBis;
					selektvorgabe.LagerVonID=zuord.LagerVonID;
					selektvorgabe.LagerBisID=zuord.LagerBisID;
					selektvorgabe.vorgVerknuepfung = zuord.vorgVerknuepfung;
					selektvorgabe.VonID=zuord.VonInt;
					selektvorgabe.BisID=zuord.BisInt;
					selektvorgabe.Name = nameVorgabe;

					selektvorgabe.SaveVorgabe();
				}

				buLöschenVorgabe.Enabled=true;
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
        }
        // Toolbarbuttins betätigt
        protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The start/close button needs Write permission. It runs Start while the start flag is
            // set, and otherwise Abschluss once gestartet is set.
            if (e.Button == buStartAbschluss)
            {
                if (!user.RolePermission(this.Rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Write))
                    return;                
                if (start)
                    Start();
                else
                    if (gestartet)
                    Abschluss();
            }

            // The discard button needs Lock permission and runs Verwerfen or Abbrechen based on
            // the same two flags. The else passes every button except buVerwerfen to the base
            // handler, including buStartAbschluss after the handling above.
            if (e.Button == buVerwerfen)
            {
                if (!user.RolePermission(this.Rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Lock))
                    return;
                if (start)
                    Verwerfen();
                else
                    if (gestartet)
                    Abbrechen();
            }
            else
            {
                base.OnToolbarButtonClick(e);
            }
        }

        #endregion

        #region Listview Events

        /// <summary>
        /// Double-clicking or otherwise activating an inventory row opens edit mode when the
        /// permission set allows editing.
        /// </summary>
        private void InventurListView_ItemActivate(object sender, System.EventArgs e)
        {
			// wenn der Editiermodus des Formulars sich nicht von selbst öffnet, kann durch Doppelklick auf LV geöffnet werden
            if (PermSet.Edit)
            {
                Editiermodus(true);
            }
        }

		private void ZusammenfassungsListView_ItemActivate(object sender, System.EventArgs e)
		{

		}

        /// <summary>
        /// Updates the buttons and then, unless a new inventory is being entered, loads the
        /// selected inventory after Speicherabfrage has dealt with unsaved changes. If
        /// Speicherabfrage returns false, nothing is loaded and the buttons are not updated.
        /// </summary>
        private void InventurListView_SelectedIndexChanged(object sender, EventArgs e)
        {
			// wurde ein Item verändert(einTrick von mir)
            bool schreiben = user.RolePermission(this.Rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Write);
            // The edit button needs both a selected row and Write permission.
            if (inventurSuchPanel.InventurListView.SelectedItems.Count != 0 && schreiben != false)
            {
                // Buttons auf Menypunkt Inventur werden frei geschaltet
                buBearbeiten.Enabled = true;
                buKopieren.Enabled = true;
            }
            else
            {
                buBearbeiten.Enabled = false;
            }

            buKopieren.Enabled = false;

            // wird eine neue Inventur bzw. Lagerbuchung eingegeben, darf kein neues Laden vorgenommen werden
            if (insertingInventur) return;

            // Abfrage ob gespeichert werden soll.
            if (Speicherabfrage())
            {
                // solange ich nicht die Seite wechseln will, lade ich die SelectedItems
                // wurde irgendwas im ListView ausgewählt? falls ja, neu laden
                buLöschen.Enabled = user.RolePermission(this.Rolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Lock);

                // The inventory ID is taken from the Tag of the first selected row. With no
                // selection, NichtsAusgewählt resets the form, but only while pageflag is not set.
                if (inventurSuchPanel.InventurListView.SelectedItems.Count != 0)
                {
                    if (inventurSuchPanel.InventurListView.Items.Count == 0)
                        return;
                    InventurLaden((int)inventurSuchPanel.InventurListView.SelectedItems[0].Tag);
                }
                else
                    // ... negativ (kein ListViewItem ausgewählt)
                    if (!pageflag)
                    NichtsAusgewählt();
                UpdateButtons();
            }
            // Focus goes back to the inventory list on every path that passes the
            // insertingInventur check.
            inventurSuchPanel.InventurListView.Focus();
        }
        #endregion
        #region Vorgaben / Definition Events

		#region Buttons / Selektion und Definition
        /// <summary>
        /// Copies every stored entry of the selected preset into the summary list as new rows tied
        /// to the current inventory. aktInventur is read without a null check. For a
        /// Normalinventur, nothing happens unless a preset is selected.
        /// </summary>
        private void buVorgabeHinzu_Click(object sender, System.EventArgs e)
        {
            WaWi.Artikel.Inventur.Art invArt = aktInventur.Art;// erfrage, ob aktueller Inventurtyp Inventur oder LagerBuchung

            if (invArt == WaWi.Artikel.Inventur.Art.Normalinventur && cobVorgabe.SelectedIndex == -1)
                return;

            // The handler acts only when the sender is buVorgabeHinzu itself.
            if ((sender as Button).Name == this.buVorgabeHinzu.Name)
            {
                SelektionsVorgabe selektvorgabe = new SelektionsVorgabe(user);
                // ErmittleSelektVorgabe fills SelektVorgabeList with the entry IDs for the preset
                // name. Each ID is then loaded into the same object in turn.
                selektvorgabe.ErmittleSelektVorgabe(cobVorgabe.SelectedItem.ToString());

                foreach (int i in selektvorgabe.SelektVorgabeList)
                {
                    selektvorgabe.Load(user, i);

                    // A string array sized to the column count gives one subitem per column. The
                    // fixed indexes 0 to 5 below match the column order that
                    // lvZusammenfassung_ItemBearbeiten reads back.
                    ListViewItem zeile = new ListViewItem(new string[lvZusammenfassung.Columns.Count]);

                    zeile.SubItems[0].Text = selektvorgabe.vorgArt.ToString();
                    zeile.SubItems[1].Text = selektvorgabe.NameVon;
                    zeile.SubItems[2].Text = selektvorgabe.NameBis;
                    zeile.SubItems[3].Text = selektvorgabe.LagerVon.ToString();
                    zeile.SubItems[4].Text = selektvorgabe.LagerBis.ToString();
                    zeile.SubItems[5].Text = selektvorgabe.vorgVerknuepfung.ToString();


                    WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe zuordnung = new WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe(user, selektvorgabe, aktInventur.InventurID);
                    // ZuordnungsID -1 is set here as it is in HinzuLvZusammenfassung.
                    zuordnung.ZuordnungsID = -1;
                    zeile.Tag = zuordnung;
                    lvZusammenfassung.Items.Add(zeile);

                    // The Mindestmenge check runs again after each added row, so a Mindestmenge
                    // entry locks the zero-stock box immediately.
                    SelektionNachMenge();
                }
            }
        }

        private void buSpeichernVorgabe_Click(object sender, System.EventArgs e)
        {
			
            if ((sender as Button).Name == this.buSpeichernVorgabe.Name)
            {
                AufrufSpeichern();
            }
        }

        /// <summary>
        /// Starts with an empty EditableComboBox, so a sender other than buLöschenVorgabe ends at
        /// the "nothing selected" message. After the user confirms, the preset is deleted by its
        /// displayed text and its entry is removed from the combo box.
        /// </summary>
        private void buLöschenVorgabe_Click(object sender, System.EventArgs e)
        {
            EditableComboBox cob = new EditableComboBox();

            if ((sender as Button).Name == this.buLöschenVorgabe.Name)
            {
                cob = this.cobVorgabe;
            }
            if (cob.SelectedItem == null)
            {
                MessageBox.Show(Sprachtools.Translate("Vorgang wird abgebrochen. Sie haben keine Selektionsvorgabe ausgewählt."), Sprachtools.Translate("Achtung!"));
                return;
            }

            if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie die angezeigte Selektionsvorgabe löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if ((sender as Button).Name == this.buLöschenVorgabe.Name)
                {
                    SelektionsVorgabe.LöschenVorgabe(user, cobVorgabe.Text);
                    cobVorgabe.Items.RemoveAt(cobVorgabe.SelectedIndex);
                    buLöschenVorgabe.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Deselection (index -1) is ignored. Choosing a preset enables the add and delete buttons
        /// only for a Normalinventur.
        /// </summary>
        private void cobVorgabe_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if ((sender as EditableComboBox).SelectedIndex == -1)
            {
                return;
            }
            if ((sender as EditableComboBox).Name == this.cobVorgabe.Name)
            {
                if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Normalinventur)
                {
                    this.buVorgabeHinzu.Enabled = true;
                    this.buLöschenVorgabe.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Combo index 0 selects Normalinventur and index 3 selects Lagerbuchung; each
        /// reinitialises the form for that type. Indexes 1 and 2 are refused. The combo is set back
        /// to the index of the current type, which raises this handler again with 0 or 3, and then
        /// the message is shown.
        /// </summary>
        private void cobArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cobArt.SelectedIndex == 0)
            {
                aktInventur.Art = WaWi.Artikel.Inventur.Art.Normalinventur;
                InitInventurArt();
            }
            if (cobArt.SelectedIndex == 3)
            {
                aktInventur.Art = WaWi.Artikel.Inventur.Art.Lagerbuchung;
                InitInventurArt();
            }
            if (cobArt.SelectedIndex == 1 || cobArt.SelectedIndex == 2)
            {
                if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Normalinventur)
                {
                    cobArt.SelectedIndex = 0;
                }
                if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Lagerbuchung)
                {
                    cobArt.SelectedIndex = 3;
                }
                    MessageBox.Show(Sprachtools.Translate("Zum aktuellen Zeitpunkt ist leider nur \"Normalinventur\" oder \"Lagerbuchung\" möglich."), Sprachtools.Translate("Achtung."));                
            }
        }
    	
		#endregion
		#region Seriennummern/Chargennummern/Zeichnungsnummern
        /// <summary>
        /// Applies the combined numbering mode to the list group of the check box that changed: the
        /// count lists, the transfer list or the transfer documents. The mode always comes from
        /// cbSeriennummern, cbChargennummern and cbZeichnungsnummern only, even when the sender is
        /// one of the Lagerbuchung or Beleg check boxes.
        /// </summary>
        private void cbSeriennummern_CheckedChanged(object sender, EventArgs e)
        {
            AufzählungsArt auf = AufzählungsArtBestimmen();

            if ((sender as CheckBox).Name == this.cbSeriennummern.Name)
            {
                foreach (ListViewItem lviitem in lvZähllisten.Items)
                {
                    // Each count list in the list gets the new mode, but only the selected one is
                    // reloaded for display.
                    Zählliste zaehlliste = (Zählliste)lviitem.Tag;
                    zaehlliste.aufzählart = auf;
                }
                if(lvZähllisten.SelectedItems.Count>0)
                {
                    LvZähllistePositionLaden((Zählliste)this.lvZähllisten.SelectedItems[0].Tag);
                }
            }
            if ((sender as CheckBox).Name == this.cbSerienLagerbuchung.Name)
            {
                // The transfer list is created on demand, here and in the batch and drawing handlers.
                if(umlagerungsliste==null)
                {
                    // The transfer list is created on first use, so the assignment below never
                    // runs against null.
                    UmlagerungsListeBestimmen();
                }
                umlagerungsliste.aufzählart = auf;
                // Positions are recalculated before the list view is reloaded, so the view shows
                // entries for the new mode.
                umlagerungsliste.ErmittleArtikelpositionen();
                LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
                

            }
            if ((sender as CheckBox).Name == this.cbSerienUmlagerungsBeleg.Name)
            {
                foreach (ListViewItem lviitem in lvUmlagerungsBelege.Items)
                {
                    UmlagerungsBeleg beleg= (UmlagerungsBeleg)lviitem.Tag;
                    // This branch sets the combined value from the check boxes, like the batch and
                    // drawing handlers.
                    beleg.aufzählart = auf;
                    // Every transfer document is recalculated, but only the selected document's
                    // positions are shown.
                    beleg.ErmittleArtikelpositionen();
                }
                if (lvUmlagerungsBelege.SelectedItems.Count > 0)
                {
                    LvUmlagerungsBelegArtikelListeLaden(((UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen);
                }
            }

        }
        /// <summary>
        /// Does the same as the serial number handler for the batch number check boxes; the else-if
        /// chain means only the first matching sender is handled.
        /// </summary>
        private void cbChargennummern_CheckedChanged(object sender, EventArgs e)
        {
            AufzählungsArt auf = AufzählungsArtBestimmen();

            if ((sender as CheckBox).Name == this.cbChargennummern.Name)
            {
                foreach (ListViewItem lviitem in lvZähllisten.Items)
                {
                    Zählliste zaehlliste = (Zählliste)lviitem.Tag;
                    zaehlliste.aufzählart = auf;
                }
                if (lvZähllisten.SelectedItems.Count > 0)
                {
                    LvZähllistePositionLaden((Zählliste)this.lvZähllisten.SelectedItems[0].Tag);
                }
            }
            else if ((sender as CheckBox).Name == this.cbChargenLagerbuchung.Name)
            {
                if (umlagerungsliste == null)
                    UmlagerungsListeBestimmen();
                umlagerungsliste.aufzählart = auf;
                umlagerungsliste.ErmittleArtikelpositionen();
                LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
            }
            else if ((sender as CheckBox).Name == this.cbChargenUmlagerungsBeleg.Name)
            {
                foreach (ListViewItem lviitem in lvUmlagerungsBelege.Items)
                {
                    UmlagerungsBeleg beleg= (UmlagerungsBeleg)lviitem.Tag;
                    beleg.aufzählart = auf;
                    beleg.ErmittleArtikelpositionen();
                }
                if (lvUmlagerungsBelege.SelectedItems.Count > 0)
                {
                    LvUmlagerungsBelegArtikelListeLaden(((UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen);
                }
            }
        }
        /// <summary>
        /// Does the same as the serial number handler for the drawing number check boxes.
        /// </summary>
        private void cbZeichnungsnummern_CheckedChanged(object sender, EventArgs e)
        {
            AufzählungsArt auf = AufzählungsArtBestimmen();

            if ((sender as CheckBox).Name == this.cbZeichnungsnummern.Name)
            {
                foreach (ListViewItem lviitem in lvZähllisten.Items)
                {
                    Zählliste zaehlliste = (Zählliste)lviitem.Tag;
                    zaehlliste.aufzählart = auf;
                }
                if (lvZähllisten.SelectedItems.Count > 0)
                { LvZähllistePositionLaden((Zählliste)this.lvZähllisten.SelectedItems[0].Tag); }
            }
            else if ((sender as CheckBox).Name == this.cbZeichnungenLagerbuchung.Name)
            {
                if (umlagerungsliste == null)
                    UmlagerungsListeBestimmen();
                umlagerungsliste.aufzählart = auf;
                umlagerungsliste.ErmittleArtikelpositionen();
                LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);

            }
            else if ((sender as CheckBox).Name == this.cbZeichnungsUmlagerungsBeleg.Name)
            {
                foreach (ListViewItem lviitem in lvUmlagerungsBelege.Items)
                {
                    UmlagerungsBeleg beleg= (UmlagerungsBeleg)lviitem.Tag;
                    beleg.aufzählart = auf;
                    beleg.ErmittleArtikelpositionen();
                }
                if (lvUmlagerungsBelege.SelectedItems.Count > 0)
                {
                    LvUmlagerungsBelegArtikelListeLaden(((UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen);
                }
            }
        }
        /// <summary>
        /// Maps the eight combinations of the three check boxes to one mode. For example, serial
        /// and drawing checked with batch unchecked gives SerieZeichnung, and none checked gives
        /// Keine.
        /// </summary>
        private AufzählungsArt AufzählungsArtBestimmen()
        {
            AufzählungsArt auf;
            if (cbSeriennummern.Checked == true && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == true) 
            {
                auf = AufzählungsArt.SerieChargeZeichnung;
            }
            else if (cbSeriennummern.Checked == true && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == false) 
            {
                auf = AufzählungsArt.SerieCharge;
            }
            else if (cbSeriennummern.Checked == true && cbChargennummern.Checked == false && cbZeichnungsnummern.Checked == true) 
            {
                auf = AufzählungsArt.SerieZeichnung;
            }
            else if (cbSeriennummern.Checked == false && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == true) 
            {
                auf = AufzählungsArt.ChargeZeichnung;
            }
            else if (cbSeriennummern.Checked == true && cbChargennummern.Checked == false && cbZeichnungsnummern.Checked == false) 
            {
                auf = AufzählungsArt.Serien;
            }
            else if (cbSeriennummern.Checked == false && cbChargennummern.Checked == true && cbZeichnungsnummern.Checked == false) 
            {
                auf = AufzählungsArt.Chargen;
            }
            else if (cbSeriennummern.Checked == false && cbChargennummern.Checked == false && cbZeichnungsnummern.Checked == true) 
            {
                auf = AufzählungsArt.Zeichnung;
            }
            else
            {
                auf = AufzählungsArt.Keine;
            }
            return auf;
        }
        /// <summary>
        /// Mirrors the check box into aktInventur.InventurBeiNullbestand. This also runs when
        /// SelektionNachMenge unchecks the box in code.
        /// </summary>
        private void cbInvBeiNullbestand_CheckedChanged(object sender, EventArgs e)
        {
            if (cbInvBeiNullbestand.Checked == true)
            {
                aktInventur.InventurBeiNullbestand = true;
            }
            if (cbInvBeiNullbestand.Checked == false)
            {
                aktInventur.InventurBeiNullbestand = false;
            }
        }
        private void cbSollVorgabe_CheckedChanged(object sender, EventArgs e)
        {
            // free also without an Inventur (the mask's Editiermodus frees it in every state)
            if (aktInventur != null)
                aktInventur.Sollvorgabe = cbSollVorgabe.Checked;
        }
		#endregion
		#region ListView Definition/Lagerbuchung / Item Manipulation
		#region Definition
		
        // Löschen eines Items den NEUItem sind nicht löschbar
        private void lvZusammenfassung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // The handler returns only when the form is neither in edit mode nor editable by
            // permission. The new-item row can never be deleted.
            if (!editiermodus && !PermSet.Edit) return;
            if (e.Item != this.lvZusammenfassung.NeuItem)
            {
                this.lvZusammenfassung.DeleteItem(e.Item);
                // The removed criterion object is kept in LoeschZuordList, so aktInventur still
                // holds it after its row is gone.
                aktInventur.LoeschZuordList.Add(e.Item.Tag);
                // Deleting the last Mindestmenge row frees the zero-stock box again.
                SelektionNachMenge();
                if (aktInventur != null)
                {
                    aktInventur.SetModified();
                }
                UpdateButtons();
                buSpeichernVorgabe.Enabled = true;
            }
        }
        //Hinzufügen eines Items und bearbeiten ohne NEUItem
        private void lvZusammenfassung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // The inventory is marked modified before the selection dialog opens, whether or not a
            // row is added in the end.
            if (!editiermodus && !PermSet.Edit) return;
            if (aktInventur != null)
            {
                aktInventur.SetModified();
            }
            SelektionBilden();
            UpdateButtons();
        }
        /// <summary>
        /// Opens the selection dialog prefilled from the first selected row: type from column 0,
        /// Von/Bis from columns 1 and 2, warehouses from columns 3 and 4, link from column 5. It
        /// uses SelectedItems[0], not e.Item. After the dialog closes, the Mindestmenge check runs
        /// again and the inventory is marked modified, even if nothing was changed.
        /// </summary>
        private void lvZusammenfassung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // falls eine neue Inventur erstellt wird, wird die Bearbeitung zugelassen
            if (aktInventur == null) return;
            if (!editiermodus && !PermSet.Edit) return;

            // falls die Inventur noch in Bearbeitung ist
            if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
            {
                // schaltet in den Editiermodus, falls das nicht schon so ist
                if (!editiermodus) Editiermodus(true);
                // ..sonst wird hier gleich ein neues SelektionsFormular aufgemacht
                using (Selektion selektionDialog = new Selektion(this))
                {
                    selektionDialog.Bearbeitung = true;
                    selektionDialog.zuord = (WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe)lvZusammenfassung.SelectedItems[0].Tag;
                    selektionDialog.UeberarbeiteTextboxen(ErmittleIntVorgabeArt(lvZusammenfassung.SelectedItems[0].SubItems[0].Text), lvZusammenfassung.SelectedItems[0].SubItems[1].Text, lvZusammenfassung.SelectedItems[0].SubItems[2].Text);
                    selektionDialog.UeberarbeiteVerk(ErmittleIntVerknuepfung(lvZusammenfassung.SelectedItems[0].SubItems[5].Text));
                    selektionDialog.UeberarbeiteLager(lvZusammenfassung.SelectedItems[0].SubItems[3].Text, lvZusammenfassung.SelectedItems[0].SubItems[4].Text);
                    selektionDialog.ShowDialog(this);

                    SelektionNachMenge();
                    buSpeichernVorgabe.Enabled = true;

                    aktInventur.SetModified();
                }
            }
        }
		#endregion
		#region Lagerbuchung
        private void lvZusammenfassungLagerbuchung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
           // false means edit an existing row here; the add handler passes true.
           SelektionLagerbuchungBilden(false);
            if (aktInventur != null)
            {
                aktInventur.SetModified();
            }
        }
        private void lvZusammenfassungLagerbuchung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            SelektionLagerbuchungBilden(true);
            if (aktInventur != null)
            {
                aktInventur.SetModified();
            }
            UpdateButtons();
        }
        /// <summary>
        /// Mirrors the delete handler for the definition list: the new-item row is kept, and a
        /// removed row's Tag is added to LoeschZuordList.
        /// </summary>
        private void lvZusammenfassungLagerbuchung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (e.Item != lvZusammenfassungLagerbuchung.NeuItem)
            {
                lvZusammenfassungLagerbuchung.DeleteItem(e.Item);
                aktInventur.LoeschZuordList.Add(e.Item.Tag);
                if (aktInventur != null)
                {
                    aktInventur.SetModified();
                }
                UpdateButtons();
                buSpeichernVorgabe.Enabled = true;
            }
        }
		#endregion
		#region Lagerbuchung , umlagerung 
        /// <summary>
        /// Toggles the booked flag of the selected transfer row and greys it out when booked. With
        /// serial booking checked, booking also sets Umlagerungsmenge to the row's full Menge, and
        /// unbooking sets it to 0. Without serial booking the quantity is left as it is.
        /// </summary>
        private void lvLagerbuchung_ItemActivate(object sender, EventArgs e)
        {
            // Throws if no row is selected, because SelectedItems[0] is read without a count
            // check.
            ListViewItem zeile = lvUmlagerungsListe.SelectedItems[0];
            UmlagerungsListeTag umlagertag = (UmlagerungsListeTag)zeile.Tag;

            if (this.cbSerienLagerbuchung.Checked)
            {
                if (umlagertag.Gebucht == true)
                {
                    umlagertag.Gebucht = false;
                    zeile.BackColor = Color.White;
                    umlagertag.Umlagerungsmenge = 0;
                }
                else
                {
                    umlagertag.Gebucht = true;
                    zeile.BackColor = Color.DarkGray;
                    umlagertag.Umlagerungsmenge = umlagertag.Menge;
                }
            }
            else
            {
                if (umlagertag.Gebucht == true)
                {
                    umlagertag.Gebucht = false;
                    zeile.BackColor = Color.White;
                }
                else
                {
                    umlagertag.Gebucht = true;
                    zeile.BackColor = Color.DarkGray;
                }
            }
            // The list is reloaded from umlagerungsliste.Artikelpositionen after every toggle.
            LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
            
        }
		#endregion
		#endregion 
		#endregion
	}
}
