using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using Logistik.Transportdienste;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using CallaTia;
using static WindowsControlLibrary.Globalization.Sprachtools;

namespace Logistik
{
    public partial class LogistikEinrichtungFormular : ZephirBaseForm2
    {
        private LogistikEinrichtung logistikEinrichtung;

        /// <summary>
        /// Initialisiert ein neues Logistikeinrichtungsformular.
        /// </summary>
        public LogistikEinrichtungFormular() : base(LizenzTyp.LogistikEinrichtungFormular, "03")
		{
			InitializeComponent();

			// Without a current user the form stays uninitialized: no base setup, no toolbar
			// changes, no data loaded.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) { return; }
			InitZephirBaseClass(null, null, false);

			//Löschen, Neu, Kopieren entfernen
			this.toolStripBase.Items.Remove(tsNeu);
			this.toolStripBase.Items.Remove(tsLöschen);
			this.toolStripBase.Items.Remove(tsKopieren);

			// Init ChangedHandler
			ChangedHandlerInstallieren(this);

            #region Icon Belegung
            buSucheLieferabrufAechivPfad.Image = WindowsControlLibrary.Properties.Resources.open_folder;
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) { return; }
            buSucheLieferabrufAechivPfad.Image = WindowsControlLibrary.Properties.Resources.open_folder;
            #endregion

            // The picker must be bound to the transport type combo before Laden, so MaskenLaden
            // can set both service and type through it.
            this.tdPicker.ComboBox = this.cbTransportArt;
			Laden();
			Editiermodus(false);
			UpdateButtons();
		}

		protected override IDatensatz Datensatz => logistikEinrichtung;


		/// <summary>
		/// Bearbeiten der Logistikeinrichtung.
		/// </summary>
		protected override void Bearbeiten()
		{
			// Already editing; querying edit mode again is skipped.
			if (logistikEinrichtung.Editiermodus) { return; }

			try
			{
				// Fields are reloaded only when edit mode is granted, so the user edits current
				// data.
				if (logistikEinrichtung.QueryEditmode())
				{
					MaskenLaden();
				}

				Editiermodus(true);
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Initialisiert die Tabseiten; löscht die VDA-TAbseite, wenn der Benutzer keine
		/// entsprechende Lizenz hat, die VDA-Abrufe zuläßt.
		/// </summary>
		private void InitTabPages()
		{
			// With zero or fewer VDA licenses the VDA tab is removed; Speichern then skips the
			// archive path check.
			if (Lizenzen.GetLicenseCount(LizenzTyp.VDA_Lieferabrufe) <= 0)
			{
				this.tcLogistikeinrichtung.TabPages.Remove(this.tpVDA);
			}
		}

		/// <summary>
		/// Lädt die Datenbankeinträge in die Eingabefelder.
		/// </summary>
		private void Laden()
		{
			// A fresh record replaces the old one, so discarding reloads stored values instead of
			// keeping edits.
			logistikEinrichtung = new LogistikEinrichtung();
			InitTabPages();
			MaskenLaden();
		}

		/// <summary>
		/// Überprüft den Lieferabruf-Archivpfad.
		/// </summary>
		/// <returns></returns>
		private bool LieferabrufArchivPfadÜberprüfen()
		{
			// An empty path is accepted and nothing is created.
			if (string.IsNullOrEmpty(tbLieferabrufArchivPfad.Text)) { return true; }
			bool hatFehler = false;

			string ex = null;

			var lap = tbLieferabrufArchivPfad.Text.Trim();

			// Ensures a trailing backslash, so "C:\Archiv" is stored as "C:\Archiv\", matching the
			// form SetDirectory returns from the dialog.
			if (lap.LastIndexOf(@"\") != lap.Length - 1) { lap += @"\"; }

			try
			{
				// The folder is created on save rather than just checked; a creation failure
				// switches to the VDA tab so the user sees the offending field.
				if (!System.IO.Directory.Exists(lap))
				{
					System.IO.Directory.CreateDirectory(lap);
				}
			}
			catch (Exception exc)
			{
				tcLogistikeinrichtung.SelectedTab = tpVDA;
				hatFehler = true;
				ex = exc.Message;	
			}

			// The normalized path is written back even on failure, so the field shows what was
			// tried.
			tbLieferabrufArchivPfad.Text = lap;

			if (hatFehler)
			{
				MessageBox.Show(this, Translate("Beim Speichern des Archivpfades für VDA-Lieferabrufe trat folgender Fehler auf:" + "\r\n{0}", ex));
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Lädt die Logistikeinrichtung in die Eingabemasken.
		/// </summary>
		protected override void MaskenLaden()
		{
			//mit Daten füllen
			if (logistikEinrichtung.TransportArt != null && logistikEinrichtung.TransportDienst != null)
			{
				this.tdPicker.Transportdienst = logistikEinrichtung.TransportDienst;
				this.tdPicker.Transportart = logistikEinrichtung.TransportArt;
			}
			cbRückgabe.Text = logistikEinrichtung.RückgabeArt == null ? "" : logistikEinrichtung.RückgabeArt.Bezeichnung;
			packerPicker.Mitarbeiter = logistikEinrichtung.Packer;
			this.tbDatenbankPfad.Text = logistikEinrichtung.DatenbankPfad;
			// without a stored setup Direktversand stays on, as GetDirektversand counts it
			this.cbDirektversand.Checked = logistikEinrichtung.Eingerichtet ? logistikEinrichtung.Direktversand : true;

			this.tbLieferabrufArchivPfad.Text = logistikEinrichtung.LieferabrufArchivPfad;
		}

		/// <summary>
		/// Aktualisiert das Pfad-Textfeld um den gewählten Pfad aus dem FolderBrowserDialog.
		/// </summary>
		/// <param name="TB"></param>
		/// <param name="DBtext"></param>
		/// <returns></returns>
		private string SetDirectory(string TB, string DBtext)
		{
			try
			{
				if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA)
				{
					System.Threading.Thread.CurrentThread.SetApartmentState(System.Threading.ApartmentState.Unknown);
				}
			}
			catch { }

			//wenn der eingetragene Pfad bestehend, dann Pfad auswählen
			if (System.IO.Directory.Exists(TB))
			{
				fbDialog.SelectedPath = TB;
			}
			//wenn der Pfad nicht bekannt aber das Datenbankverzeichnis, dann dieses vorschlagen
			else if (System.IO.Directory.Exists(DBtext))
			{
				fbDialog.SelectedPath = DBtext;
			}

			if (fbDialog.ShowDialog(this) == DialogResult.OK)
			{
				// A chosen folder gets a trailing backslash; cancelling returns the current text
				// unchanged.
				return fbDialog.SelectedPath + "\\";
			}
			else
			{
				return TB;
			}
		}

		/// <summary>
		/// Speichert die Logistikeinrichtungdaten.
		/// </summary>
		/// <returns></returns>
		protected override bool Speichern()
		{
			// bei Eingabe eines Archivpfades für VDA-Lieferabrufe Gültigkeit prüfen
			if (tcLogistikeinrichtung.TabPages.Contains(tpVDA) && !LieferabrufArchivPfadÜberprüfen() || !tsSpeichern.Enabled) { return false; }

			// Both a transport service and a transport type are required before anything is copied
			// into the record.
			if (tdPicker.Transportart == null || tdPicker.Transportdienst == null)
			{
				MessageBox.Show(this,
					Translate("Bitte geben Sie einen Transportdienst oder eine Transportart an."),
					Translate("Fehler beim Speichern"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return false;
			}

			logistikEinrichtung.TransportArt = tdPicker.Transportart;
			logistikEinrichtung.TransportDienst = tdPicker.Transportdienst;

			logistikEinrichtung.Packer = packerPicker.Mitarbeiter;

			logistikEinrichtung.DatenbankPfad = tbDatenbankPfad.Text;
			// Only a Transportart item counts as return type; anything else clears it to null.
			if (cbRückgabe.SelectedItem != null && cbRückgabe.SelectedItem is Transportart)
			{
				logistikEinrichtung.RückgabeArt = (Transportart)cbRückgabe.SelectedItem;
			}
			else
			{
				logistikEinrichtung.RückgabeArt = null;
			}

			logistikEinrichtung.Direktversand = this.cbDirektversand.Checked;

			logistikEinrichtung.LieferabrufArchivPfad = tbLieferabrufArchivPfad.Text;

			logistikEinrichtung.Save();

			// Save leaves the record marked modified when it did not persist, so a still-modified
			// record is treated as a failed save.
			if (Datensatz.Modified)
			{
				MessageBox.Show(this,
					Translate("Bitte überprüfen sie die Eingabefelder."),
					Translate("Fehler beim Speichern"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return false;
			}

			UpdateButtons();
			return true;
		}

		/// <summary>
		/// Aktualisiert die Buttons.
		/// </summary>
		protected override void UpdateButtons()
		{
			// Save and discard are enabled only while the record holds changes.
			tsSpeichern.Enabled = logistikEinrichtung.Modified;
			tsVerwerfen.Enabled = logistikEinrichtung.Modified;
			tsBearbeiten.Enabled = !logistikEinrichtung.Editiermodus;
		}

		/// <summary>
		/// Verwirft die Eingaben.
		/// </summary>
		protected override void Verwerfen()
		{
			// Edit mode is left and changes rejected before reloading, so Laden reads the stored
			// state.
			logistikEinrichtung.LeaveEditmode();
			logistikEinrichtung.Reject();
			Laden();
			BearbeitenVerlassen(true);
			UpdateButtons();
		}

		/// <summary>
		/// Suche Datenbankpfad.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buSucheDatenbankPfad_Click(object sender, EventArgs e)
		{
			using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.tbDatenbankPfad.Text = dlg.SelectedPath;
					logistikEinrichtung.DatenbankPfad = dlg.SelectedPath;
				}
			}
		}

		private void buSucheLieferabrufArchivPfad_Click(object sender, EventArgs e)
		{
			// The stored archive path is the fallback start folder when the typed one does not
			// exist.
			tbLieferabrufArchivPfad.Text = SetDirectory(tbLieferabrufArchivPfad.Text, logistikEinrichtung.LieferabrufArchivPfad);
		}

		/// <summary>
		/// Transportarten der Rückgabeart zuordnen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbTransportArt_ContentChanged(object sender, EventArgs e)
		{
			// The return type list mirrors the transport type list each time its content changes; the chosen return
			// type stays chosen when the new list holds it, otherwise none is shown, as none is saved.
			string rückgabe = cbRückgabe.Text;
			cbRückgabe.Items.Clear();
			foreach (var item in cbTransportArt.Items)
			{
				cbRückgabe.Items.Add(item);
			}
			cbRückgabe.Text = cbRückgabe.FindStringExact(rückgabe) >= 0 ? rückgabe : "";
		}

		/// <summary>
		/// Event: Packer-Picker geändert.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void packerPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			logistikEinrichtung.Packer = packerPicker.Mitarbeiter;
		}

		/// <summary>
		/// Eventhandler: TransportdienstPicker selektion geändert.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tdPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			logistikEinrichtung.TransportDienst = tdPicker.Transportdienst;
			logistikEinrichtung.TransportArt = tdPicker.Transportart;
			//hier explizit die Art setzen, weil sie u.U. aus den DB-Daten nicht geholt werden kann
			cbTransportArt.SelectedItem = tdPicker.Transportart;
			// the return types are filled also when the mask or the service picker sets the transport type
			cbTransportArt_ContentChanged(sender, e);
		}
	}
}
