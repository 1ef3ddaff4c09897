/*
 * Drives the profile and import-script side of the import dialog. Toolbar, menu, key and list
 * events lead into creating, loading, selecting, deleting and editing profiles and their scripts.
 * The state lives in shared fields: aktProfil holds the current profile and its AktuellesSkript,
 * editiermodus marks edit mode, and the flags inserting, nurAuflisten, Ladevorgang, isLoading and
 * deleting keep handlers quiet while lists and controls are filled by code. A selection change
 * normally passes Speicherabfrage first and only loads the new selection when that returns true.
 * Public methods size and advance the profile and script progress bars.
 */
namespace Benutzerimport.Dialoge
{
	using WindowsControlLibrary.Interfaces;
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Benutzerimport.Base;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary;
	using WindowsControlLibrary.BaseControls;

	public partial class Importdialog : 
		ZephirBaseForm,
		IImportDialog
	{
		private void buHinzufügen_Click(object sender, EventArgs e)
		{
			// Any exception from checking the current function or from creating the new one is
			// shown as a warning instead of leaving the click handler; when the check throws,
			// FunktionErstellen is skipped.
			try
			{
				AktuelleFunktionÜberprüfen();
				FunktionErstellen();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void buFunktionEntfernen_Click(object sender, EventArgs e)
		{
			FunktionEntfernen();
		}

		private void cbFunktionenAktivieren_CheckedChanged(object sender, System.EventArgs e)
		{
			// While Ladevorgang is set the box is being filled from the script, so nothing is
			// written back; AktiviereFunktionen still runs so the function controls follow the box
			// either way.
			if (!Ladevorgang)
				aktProfil.AktuellesSkript.FunktionenAktiviert = cbFunktionenAktivieren.Checked;

			AktiviereFunktionen();
		}

		private void cbAktion_SelectedValueChanged(object sender, EventArgs e)
		{
			// The second user value is editable only for the action "ersetzen durch" and only in
			// edit mode; every other case clears and locks it.
			if (cbAktion.Text == "ersetzen durch" && editiermodus)
				tbBenutzerwert2.Protected = false;
			else
			{
				tbBenutzerwert2.Text = Sprachtools.Translate("");
				tbBenutzerwert2.Protected = true;
			}
		}

		public void LadebalkenFürSkripte (int anzahlDatenSätze)
		{
			// Only the first call sets the maximum; later calls with other counts are ignored
			// while Progressbarsetzen stays true.
			if (!Progressbarsetzen)
			{
				pBSkripte.Maximum = anzahlDatenSätze;
				Progressbarsetzen = true;
			}
		}
		public void LadebalkenFürProfile (int anzahlProfile)
		{
			pBProfile.Maximum = anzahlProfile;
		}

		public void Schritt_Profil (int aktProfilcount)
		{
			// Increment adds aktProfilcount to the current value rather than setting it, so
			// passing 1 per profile advances one step; Update repaints the bar at once.
			pBProfile.Increment(aktProfilcount);
			pBProfile.Update();
		}
		private DialogResult FehlerAusgabe(MessageBoxButtons buttons)
		{
			// Yes is returned when every Pflichtfelder entry is "OK", which includes an empty
			// list; otherwise only the first other message is shown and the user's Yes, No or
			// Cancel answer is returned.
			DialogResult _valueToReturn = DialogResult.Yes;

			foreach (string meldung in aktProfil.AktuellesSkript.Pflichtfelder)
			{
				if (meldung != "OK")
				{
					_valueToReturn = MessageBox.Show(Sprachtools.Translate("{0} \nMöchten Sie trotzdem speichern?\r\n(Nein = Verwerfen)" , meldung ), 
						Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNoCancel, 
						MessageBoxIcon.Warning);
					return _valueToReturn;
				}
			}
			return _valueToReturn;
		}
		
		private void NeuesProfil()
		{
			// Pending changes on the old profile and on its current script each lead to their own
			// save query before the profile is replaced.
			if (aktProfil != null)
			{
				if (aktProfil.Modified)
					Speicherabfrage();

				if (aktProfil.AktuellesSkript != null)
					if (aktProfil.AktuellesSkript.Modified)
						Speicherabfrage();
			}

			aktProfil = new Profil();

			Panelleeren(tcImport);
			ucImportSuchPanel.SkriptListView.Items.Clear();

			SetProtected(true,false);

			// inserting is set around ProfilHinzufügen so the selection events raised by adding
			// the item return early instead of loading or asking to save.
			inserting = true;
			this.ucImportSuchPanel.ProfilHinzufügen(aktProfil);
			inserting = false;

			tcImport.SelectedTab = tpAllgemein;
			tbName.Text = Sprachtools.Translate("");
			rtBeschreibung.Text = Sprachtools.Translate("");
			tbName.Focus();
			tbDatum.Text = System.DateTime.Now.ToShortDateString();

			// erstellt keeps today's date without a time part as the creation date of the new
			// profile.
			erstellt = new ZephirDate(System.DateTime.Now.Date);

			editiermodus_profil = true;
			editiermodus_skript = false;

			// The still empty profile is marked as modified, so leaving it triggers the save
			// query.
			aktProfil.SetModified();
			UpdateButtons();
		}

		private void NeuesSkript()
		{
			if (aktProfil == null)
			{
				MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie ein angelegtes Profil aus!"),
					Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
				return;
			}

			// A new profile is edited outside the edit mode and is saved first, so the script carries its ID.
			if (aktProfil.IsNew ? SpeichernAusführen() : Speicherabfrage())
			{
				tcImport.SelectedTab = tpAllgemein;
				Panelleeren(tcImport);
				SetProtected(false, true);

				aktProfil.NeuesSkript();

				inserting = true;
				this.ucImportSuchPanel.SkriptHinzufügen(aktProfil.AktuellesSkript);
				inserting = false;

				aktProfil.SetModified();
				UpdateButtons();
			}

			// Runs whether or not a script was created, resetting the record field to "1".
			dpDatensatz.Text = Sprachtools.Translate("1");
		}

		private void Laden(int id)
		{
			// aktProfil is replaced even when loading fails; an error code above zero is only
			// reported, and the failed profile stays current.
			aktProfil = new Profil(id, ucImportSuchPanel.Modus);

			if (aktProfil.GetFehlerCode > 0)
			{
				MessageBox.Show(aktProfil.GetFehlerMeldung,
					Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// keyData must equal Keys.V exactly, so no modifier may be held; a mapping is created
			// only when both lvZephirAnsicht and lvDateiAnsicht have a selection, otherwise false
			// lets the key reach the focused control.
			if (Keys.V == keyData)
			{
				if (lvZephirAnsicht.SelectedItems.Count != 0 && lvDateiAnsicht.SelectedItems.Count != 0)
				{
					NeueZuordnungErstellen();
					UpdateButtons();
					return true;
				}
				return false;
			}

			if (Keys.Delete == keyData)
			{
				// Delete is handled only while one of the two search panel lists has focus: with a
				// selected profile or script it deletes, otherwise it removes a mapping, and the
				// key is consumed in both cases.
				if (ucImportSuchPanel.ProfilFocused || ucImportSuchPanel.SkriptFocused)
				{
					if (ucImportSuchPanel.ProfilListView.SelectedItems.Count != 0 || ucImportSuchPanel.SkriptListView.SelectedItems.Count != 0)
					{
						Löschen();
						return true;
					}
					ZuordnungEntfernung();
					return true;
				}
			}
			// Keys this method does not handle itself go to the base, whose result is returned.
			return base.ProcessCmdKey(ref msg,keyData);
		}

		/// <summary>
		/// Hands the base form aktProfil as its record, which is null when no profile is selected.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return aktProfil; }
		}

		protected override void DatensatzWurdeVerändert()
		{
			// Change notifications raised while loading are dropped, so filling the controls does
			// not mark the record as modified.
			if (!Ladevorgang)
				base.DatensatzWurdeVerändert();
		}

		private void lvProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.buLog.Enabled = false;
			this.buNeu.Text = Sprachtools.Translate("Neu: Profil");

			if (ucImportSuchPanel.ProfilListView.SelectedItems.Count > 1)
				return;

			// isLoading or inserting means the list is being changed by code; unless deleting, a
			// refused save query cancels the reaction to the new selection.
			if ((isLoading) || (inserting))	return;
			if (!deleting && !Speicherabfrage())
				return;

			if (ucImportSuchPanel.ProfilListView.SelectedItems.Count > 0)
			{
				if (!pageflag)
					Editiermodus(false);
				Laden(ucImportSuchPanel.ProfilID);

				tbName.Text = aktProfil.Name;
				rtBeschreibung.Text = aktProfil.Beschreibung;
				tbDatum.Text = aktProfil.Erstellungsdatum.Date.ToShortDateString();

				// nurAuflisten is set while scripts are listed so SkriptListView_ItemCheck does
				// not save check changes caused by filling the list.
				nurAuflisten = true;
				this.ucImportSuchPanel.SkripteAuflisten(aktProfil);
				nurAuflisten = false;

				Panelleeren(gbSkript);
				Panelleeren(tpDateiaufbau);
				Panelleeren(tpZuordnung);
				Panelleeren(tpFortschritt);
				UpdateButtons();
			}
			else
			{
				// With no profile selected the masks are emptied, editing is left and aktProfil
				// and basis are cleared.
				SetProtected(true,true);

				Panelleeren(tcImport);
				ucImportSuchPanel.SkriptListView.Items.Clear();

				BearbeitenVerlassen(true);
				aktProfil = null;
				basis = null;
				UpdateButtons();

				tbDatum.Text = Sprachtools.Translate("");
				tbName.Text = Sprachtools.Translate("");
				rtBeschreibung.Text = Sprachtools.Translate("");
			}
		}

		private void lvProfile_ItemActivate(object sender, System.EventArgs e)
		{
			if (ucImportSuchPanel.ProfilListView.SelectedItems.Count != 0)
				Bearbeiten();
			else
				BearbeitenVerlassen(true);
		}

		private void lvSkripte_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The flag lets other code switch this handler off completely.
			if (!lvSkripte_SelectedIndexChanged_Active)
				return;

			HintergrundfarbeBeiSkriptenAufWeißSetzen();
			buNeu.Text = Sprachtools.Translate("Neu: Skript");

			if (ucImportSuchPanel.SkriptListView.SelectedItems.Count > 1)
				return;

			if ((isLoading) || (inserting))
				return;
			if (Speicherabfrage())
			{
				SetProtected(false, false);

				Panelleeren(tcImport);

				if (ucImportSuchPanel.SkriptListView.SelectedItems.Count != 0)
				{
					// Only the script whose ID matches the selected item is loaded on its own and
					// its list item refreshed; MaskenLaden runs even when no ID matched.
					foreach (ImportSkript Skript in aktProfil.Skripte)
					{
						if (Skript.ID == ucImportSuchPanel.SkriptID)
						{
							aktProfil.EinzelSkriptLaden(ucImportSuchPanel.SkriptID);
							ucImportSuchPanel.UpdateSkriptItem(Skript, false);
							break;
						}
					}
					MaskenLaden();
				}
				else
					BearbeitenVerlassen(true);
				UpdateButtons();
			}
		}

		private void lvSkripte_ItemActivate(object sender, EventArgs e)
		{
			if (ucImportSuchPanel.ProfilListView.SelectedItems.Count > 0 && ucImportSuchPanel.SkriptListView.SelectedItems.Count > 0)
			{
				// Activating a script toggles its check box before editing starts, which raises
				// SkriptListView_ItemCheck.
				ucImportSuchPanel.SkriptListView.SelectedItems[0].Checked =
					!ucImportSuchPanel.SkriptListView.SelectedItems[0].Checked;
				Bearbeiten();
			}
			else
				BearbeitenVerlassen(true);
		}

		private void SkriptListView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (inserting) return;

			// Only in Spezialimport mode does the check box drive SkriptImportieren: the script at
			// e.Index is loaded, its item turns black when checked and gray when unchecked.
			if (ucImportSuchPanel.Modus == ImportModus.Spezialimport)
			{
				SetProtected(false, false);
				foreach (ImportSkript Skript in aktProfil.Skripte)
				{
					if (Skript.ID == (int)ucImportSuchPanel.SkriptListView.Items[e.Index].Tag)
					{
						aktProfil.EinzelSkriptLaden(Skript.ID);
						ucImportSuchPanel.UpdateSkriptItem(Skript, false);
						break;
					}
				}

				ucImportSuchPanel.SkriptListView.Items[e.Index].ForeColor = e.NewValue == CheckState.Checked ? Color.Black : Color.Gray;
				aktProfil.AktuellesSkript.SkriptImportieren = (e.NewValue == CheckState.Checked);

				// The flag is stored directly through QueryEditmode, Speichern and LeaveEditmode,
				// but only for a real change made outside listing.
				if (!this.nurAuflisten && e.CurrentValue != e.NewValue)
				{
					aktProfil.AktuellesSkript.SetModified();
					aktProfil.AktuellesSkript.QueryEditmode();
					aktProfil.AktuellesSkript.Speichern();
					aktProfil.AktuellesSkript.LeaveEditmode();
				}
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			NeuesProfil();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			NeuesSkript();
		}

		/// <summary>
		/// Writes one tab's controls back into the current script: index 0 takes type and comment,
		/// index 1 start row and trimming, other indexes change nothing.
		/// </summary>
		private void TabPageInhaltholen(int index)
		{
			if (aktProfil == null || aktProfil.AktuellesSkript == null) return;

			switch(index)
			{
				case 0:
					if (cbArt.SelectedItem != null)
					{
						if(cbArt.SelectedItem is ImportTypWrapper)
						{
							aktProfil.AktuellesSkript.Importtyp = ((ImportTypWrapper)cbArt.SelectedItem).ImportTyp;
							aktProfil.AktuellesSkript.Kommentar = rtKommentar.Text;
						}
					}
					break;
				case 1:
					// With column names in the first row, data starts at index 1, otherwise at 0.
					if (cbSpaltenNamen.Checked)
						aktProfil.AktuellesSkript.Startindex = 1;
					else
						aktProfil.AktuellesSkript.Startindex = 0;

					aktProfil.AktuellesSkript.Trimmen = this.cbTrimmen.Checked;
					break;
				default:
					break;
			}
		}

		private void tcImport_Click(object sender, System.EventArgs e)
		{
			#region Inhalte zurückschreiben
			if (editiermodus)
			{
				// SelectedIndex already names the newly chosen tab: choosing tab 0 writes page 0,
				// choosing tab 2 writes page 1 (index minus one).
				if (tcImport.SelectedIndex == 0)
					TabPageInhaltholen(tcImport.SelectedIndex);
				else
					TabPageInhaltholen(tcImport.SelectedIndex - 1);
			}
			#endregion

			#region Zuordnung initialisieren
			// Opening tab 1 refreshes both record previews and the file column list.
			if (tcImport.SelectedIndex == 1)
			{
				DatenSatzVorAnsicht1Beschreiben();
				DatenSatzVorAnsicht2Beschreiben();
				lvDateiAnsichtBeschreiben();
			}
			#endregion
		}

		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// Each known toolbar button is dispatched here and any other goes to the base; the log
			// dialog opens on aktProfil.LogPfad and is disposed after it closes.
			if (e.Button == base.buNeu)
				Neu();
			else if (e.Button == this.buImport)
				Start();
			else if (e.Button == this.buBearbeiten)
				Bearbeiten();
			else if (e.Button == this.buKopieren)
				Kopieren();
			else if (e.Button == this.buLog)
			{
				using (Benutzerimport.Log.LogDialog ld = new Benutzerimport.Log.LogDialog(aktProfil.LogPfad))
					ld.ShowDialog();
			}
			else if (e.Button == base.buLöschen)
				this.Löschen();
			else if (e.Button == this.buProfil)
				ProfilDateiLaden();
			else base.OnToolbarButtonClick(e);
		}

		private void cbBelege_CheckedChanged(object sender, System.EventArgs e)
		{
			// Written only when a profile and script exist and the change is not caused by
			// loading.
			if((aktProfil != null) && !Ladevorgang && aktProfil.AktuellesSkript!=null)
				aktProfil.AktuellesSkript.FolgeBelegeAnlegen = cbBelege.Checked;
		}

		private void setzeBearbeitenAufSkript(object sender, EventArgs e)
		{
			skriptListView_GotFocus(sender, e);
		}
		private void setzeBearbeitenAufProfil(object sender, EventArgs e)
		{
			profilListView_GotFocus(sender, e);
		}

		private void profilListView_GotFocus(object sender, EventArgs e)
		{
			// skriptOderProfil records which list has focus, false for profiles and true for
			// scripts, and is passed to ColorGB; editing can start only outside edit mode.
			if (skriptOderProfil == true)
				skriptOderProfil = false;
			buBearbeiten.Enabled = !editiermodus;
			((ImportSuchPanel)(object)this.suchPanel).ColorGB(skriptOderProfil);
		}
		
		private void skriptListView_GotFocus(object sender, EventArgs e)
		{
			if (skriptOderProfil == false)
				skriptOderProfil = true;
			buBearbeiten.Enabled = !editiermodus;
			((ImportSuchPanel)(object)this.suchPanel).ColorGB(skriptOderProfil);
		}

		private void listView_LostFocus(object sender, EventArgs e)
		{
			// Losing focus disables editing until one of the lists regains it.
			buBearbeiten.Enabled = false;
		}

		#region IDisposable Member

		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, never from the
			// finalizer path; the base is called in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
