/*
 * Manages accounting sessions (Sitzung) with a search panel on the left and one tab on the right.
 * Selecting a row in the panel's session list loads a Sitzung into aktSitzung and the upper group
 * box. Selecting a row in its booking list loads a Standardbuchung into aktBuchung and the
 * read-only booking group. The base form's toolbar actions are overridden here, and extra buttons
 * close or reopen a session or open booking dialogs tied to it. UpdateButtons derives every button
 * state from aktSitzung, aktBuchung, the edit mode and the booking count, so each action calls it
 * after changing state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Buchungsperiode;
using ReWeModul.Buchung.Data;
using ReWeModul.Buchung.GUI;
using KontoPicker = FiBuModul.KontoPicker;
using StandardbuchungFormular = BuchungModul.StandardbuchungFormular;




namespace ReWeModul.Sitzung
{
    /// <summary>
    /// Form whose Datensatz is the current Sitzung. The selection handlers attached in the
    /// constructor keep aktSitzung and aktBuchung in step with the two lists of ucSuchPanel.
    /// </summary>
    public class SitzungFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Null whenever no booking row is selected; UpdateButtons enables Löschen only while this
        /// is null.
        /// </summary>
        private Standardbuchung				aktBuchung				= null; // aktuell ausgewählte Buchung
        /// <summary>
        /// Read once in the constructor; while it is null the booking-text combo stays unfilled.
        /// </summary>
        private FiBuParameter				aktParameter			= null;
        /// <summary>
        /// Bearbeiten, Speichern and Verwerfen return at once while this is null, and UpdateButtons
        /// then disables the record buttons.
        /// </summary>
        private Sitzung						aktSitzung				= null; // aktuell ausgewählte Sitzung
        /// <summary>
        /// True only while Neu calls InsertNewItem, so SitzungListView_SelectedIndexChanged ignores
        /// the selection change caused by adding the new row.
        /// </summary>
        private bool						inserting				= false;


        #region Vom Designer verwaltete Variablen
        private WindowsControlLibrary.BaseControls.ZephirLabel		label22;
        private WindowsControlLibrary.BaseControls.ZephirLabel		label23;
        private WindowsControlLibrary.BaseControls.ZephirLabel label24;
        private WindowsControlLibrary.BaseControls.ZephirLabel label25;
        private WindowsControlLibrary.BaseControls.ZephirLabel label26;
        private WindowsControlLibrary.BaseControls.ZephirLabel label27;
        private WindowsControlLibrary.BaseControls.ZephirLabel label28;
        private WindowsControlLibrary.BaseControls.ZephirLabel label29;
        private ZephirCheckBox cbPeriodischbuchen;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobDatevSchlüssel;
        private ZephirTextBox tbBelegNr2;
        private ZephirTextBox tbBelegNr1;
        private EditableComboBox cobBuchText;
        private DecimalTextBox tbSteuer;
        private DecimalTextBox tbBetrag;
        private WindowsControlLibrary.BaseControls.ZephirLabel		label35;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker	tbBelegdatum;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private IntegerTextBox tbStSchlüssel;
        private System.Windows.Forms.GroupBox gbSitzung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label30;
        private ZephirTextBox tbSitzungBez;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabSitzung;
        private SitzungSuchPanel ucSuchPanel;
        private ZephirLabel label5;
        private ZephirLabel label4;
        private IntegerTextBox tbSitzung;
        private KontoPicker ucKontoSoll;
        private ZephirTextBox tbSitzungZeitA;
        private ZephirTextBox tbDatumSitzungA;
        private ZephirTextBox tbSitzungZeitE;
        private ZephirTextBox tbDatumSitzungE;
        private ZephirTextBox tbBearbeiterA;
        private ZephirTextBox tbBearbeiterE;
        private ZephirComboBox cobStatus;
        private System.Windows.Forms.ToolStripButton tsStandard;
        private System.Windows.Forms.ToolStripButton tsOP;
        private System.Windows.Forms.ToolStripButton tsBeleg;
        private System.Windows.Forms.ToolStripButton tsSitzungEnde;
        private System.Windows.Forms.ToolStripButton tsSitzungAnfang;
        private System.Windows.Forms.ToolStripButton tsVortrag;
        private System.Windows.Forms.GroupBox gbBuchung;
        private BuchPeriodePicker ucBuchPeriode;
        private BuchungsnachweisPanel ucBuchungsnachweis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private KontoPicker ucKontoHaben;
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion


        /// <summary>
        /// Opens the form in normal mode rather than as a search dialog.
        /// </summary>
        public SitzungFormular(User User) : this(User, false)
		{
		}

        /// <summary>
        /// Passes the allowed licence types and the rights code "7D" to the base form; Suche is
        /// forwarded to InitZephirBaseClass.
        /// </summary>
        public SitzungFormular(User User, bool Suche)
            : base(User, new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp.ReWe, CallaTia.LizenzTyp.Navision }, "7D")
        {
			InitializeComponent();

            this.user = User;

			// Without a user the form keeps its designer state: no search panel setup, no toolbar
			// layout and no list handlers.
			if(user == null)
                return;

            this.InitZephirBaseClass(this.ucSuchPanel, tcFormular, Suche);
			this.ucSuchPanel.User = this.user;
            // The search panel starts filtered to open sessions.
            this.ucSuchPanel.raOffenSitzungen.Checked = true;

			// Items are added as active, then closed; MaskeLaden later sets cobStatus.Text to one
			// of the same translated strings.
			cobStatus.Items.AddRange(new object[] {Sprachtools.Translate("Aktiv"), Sprachtools.Translate("Beendet") });

			this.tsVortrag.Text					= Sprachtools.TranslateDom(Domain.Fibu, "Vortrag");

			this.tsSitzungEnde.Image			= WindowsControlLibrary.Properties.Resources.abschliessen;
            this.tsSitzungAnfang.Image			= WindowsControlLibrary.Properties.Resources.berichtigt;
            this.tsStandard.Image				= WindowsControlLibrary.Properties.Resources.Buch;
            this.tsOP.Image						= WindowsControlLibrary.Properties.Resources.berichtigt;
            this.tsVortrag.Image				= WindowsControlLibrary.Properties.Resources.Vortrag;

			this.tsBearbeiten.ToolTipText		= Sprachtools.Translate("Bearbeiten der ausgewählten Sitzung");
            this.tsDrucken.ToolTipText			= Sprachtools.Translate("Ausdrucken der ausgewählten Sitzung");
            this.tsLöschen.ToolTipText			= Sprachtools.Translate("Löschen der ausgewählten Sitzung");
            this.tsNeu.ToolTipText				= Sprachtools.Translate("Erstellen einer neuen Sitzung");
			this.tsSpeichern.ToolTipText		= Sprachtools.Translate("Speichern der ausgewählten Sitzung");

			// The exception for a missing FiBu setup is thrown after aktParameter is assigned, so
			// the message is shown but the form still opens with the parameters loaded.
			try
			{
				this.aktParameter = FiBuParameter.GetFibuParameter(this.user);
				if(this.aktParameter != null)
				{
					if(!this.aktParameter.Eingerichtet)
					{
						throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
					}
				}
			}
			catch(ApplicationException ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			if(this.aktParameter != null)
			{
				// The WHERE clause is built by concatenating the SKR setting from the parameters,
				// so only booking texts matching that setting appear, sorted by text.
				this.cobBuchText.SetContent("Buchungstext", this.dbConn, "Buchungstext", "textID", "aText", "WHERE bSKR98eingestellt = " + this.aktParameter.SKRKolumbienEingestellt + " ORDER BY aText");
				this.cobBuchText.SKRKolumbienEingestellt = this.aktParameter.SKRKolumbienEingestellt;
			}
			// Both account pickers get the user before SetKontoArt is called on them.
			this.ucKontoSoll.user = this.user;
			this.ucKontoHaben.user = this.user;
			this.ucKontoHaben.SetKontoArt();
			this.ucKontoSoll.SetKontoArt();
			this.ucBuchPeriode.User = this.user;
			this.ucBuchungsnachweis.DataBase = this.user.Datenbankverbindung;


            // Installs the base form's change handlers on every tab page so edits in their
            // controls are tracked.
            foreach(TabPage p in tcFormular.TabPages)
                ChangedHandlerInstallieren(p);


			// Starts read-only. Editiermodus already calls UpdateButtons, and ButtonStart then
			// replaces the toolbar items and resets their states again.
			this.Editiermodus(false);
			ButtonStart();

			// Booking and session selection drive the loading of aktBuchung and aktSitzung;
			// activating a session row goes straight to Bearbeiten.
			this.ucSuchPanel.BuchungListView.SelectedIndexChanged += new EventHandler(this.BuchungListView_SelectedIndexChanged);
			this.ucSuchPanel.SitzungListView.SelectedIndexChanged += new EventHandler(this.SitzungListView_SelectedIndexChanged);
			this.ucSuchPanel.SitzungListView.ItemActivate += new System.EventHandler(this.SitzungListView_ItemActivated);

			// The mask starts empty and the search field gets the focus.
			LeereMaskeLaden(this.tcFormular);
			ucSuchPanel.SuchfeldFokussieren();
        }
        



        /// <summary>
        /// Gibt das aktuell gewählte Datensatzobjekt zurück.
        /// </summary>
        protected override IDatensatz Datensatz { get { return this.aktSitzung; } }
        /// <summary>
        /// Zeigt die aktuell gewählte Sitzung
        /// </summary>
        public Sitzung GewählteSitzung { get { return this.aktSitzung; } }






        /// <summary>
        /// Requires the extended view, an enabled edit button and a loaded session. When
        /// QueryEditmode returns true the masks are reloaded first. A closed session then raises an
        /// exception naming the user who closed it, which is shown as a notification, and edit mode
        /// stays off.
        /// </summary>
        protected override void Bearbeiten()
		{
			if(!this.Extended || !tsBearbeiten.Enabled || this.aktSitzung == null) return;

			try
            {
                if(this.aktSitzung.QueryEditmode())
                {
                    this.MaskenLaden();
                }

				if(!this.aktSitzung.Aktiv)
				{
					throw new ApplicationException(Sprachtools.Translate("Diese Sitzung kann nicht bearbeitet werden, da sie bereits von {0} abgeschlossen wurde.", aktSitzung.EndeUser.Username));
				}

                this.Editiermodus(true);
                this.tbSitzung.Focus();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
        }




        /// <summary>
        /// Rebuilds the toolbar in a fixed order with the start states. tsBeleg is enabled but
        /// hidden and is not among the added items.
        /// </summary>
        private void ButtonStart()
        {
            toolStripBase.Items.Clear();

			toolStripBase.Items.AddRange(new ToolStripItem[] {
                                                            this.tsNeu,
                                                            this.tsBearbeiten,
                                                            this.tsSpeichern,
                                                            this.tsVerwerfen,
                                                            this.tsLöschen,
                                                            this.tsSitzungEnde,
                                                            this.tsSitzungAnfang,
															this.tsStandard,
															this.tsOP,
															this.tsVortrag,
															this.tsHilfe,
															this.tsBeenden
                                                        });

            tsNeu.Enabled				= true;
			tsBearbeiten.Enabled		= false;
			tsBeenden.Enabled			= true;
			tsOP.Enabled				= true;
			tsVerwerfen.Enabled			= false;
			tsBeleg.Enabled				= true;
			tsSitzungEnde.Enabled		= false;
			tsSitzungAnfang.Enabled		= false;
			tsSpeichern.Enabled			= false;
			tsStandard.Enabled			= true;
			tsLöschen.Enabled			= false;
			tsBeleg.Visible				= false;
        }








        protected override void Drucken()
        {
        }











		
        /// <summary>
        /// Applies Editable to all tab pages, then forces the booking group, the proof panel and
        /// the session group back to read-only. After that, only the number, the description and
        /// the period picker are opened again, and only when Editable is true.
        /// </summary>
        protected override void Editiermodus(bool Editable)
        {
            this.editiermodus = Editable;

            foreach(TabPage page in tcFormular.TabPages)
                SetEditable(page, Editable);

            SetEditable(gbBuchung, false);
            SetEditable(ucBuchungsnachweis, false);
            SetEditable(gbSitzung, false);

			// The period can change only while editing and while the session has no bookings. With
			// 3 bookings in the list the period stays locked even in edit mode.
			this.ucBuchPeriode.Protected  = !Editable || ucSuchPanel.BuchungListView.Items.Count > 0;
			this.tbSitzung.Protected      = !Editable;
			this.tbSitzungBez.Protected   = !Editable;

            // Button states depend on editiermodus, so they are refreshed after it changes.
            UpdateButtons();
        }








		
		/// <summary>
		/// Clears the booking group, the proof list and aktBuchung while the session stays loaded.
		/// </summary>
		private void KeineBuchungAusgewählt()
		{
			LeereMaskeLaden(this.gbBuchung);
			this.ucBuchungsnachweis.BuchungsnachweisListView.Items.Clear();
			this.aktBuchung  = null;
		}

		/// <summary>
		/// Leaves edit mode through BearbeitenVerlassen(true) and clears the whole mask unless
		/// pageflag is set. It then empties the booking list and drops both current objects.
		/// </summary>
		private void KeineSitzungAusgewählt()
		{
			this.BearbeitenVerlassen(true);
			if(!this.pageflag)
			{
				this.LeereMaskeLaden(this.tcFormular);
			}
			this.ucSuchPanel.BuchungListView.Items.Clear();
			this.aktSitzung = null;
			this.KeineBuchungAusgewählt();
		}






		protected override void Kopieren()
		{
		}


        
        






		/// <summary>
		/// The delete permission is checked before the enabled state. Only active sessions can be
		/// deleted; a closed one only produces a notification.
		/// </summary>
		protected override void Löschen()
		{
			//Userrechte Prüfung
			User.Current.RolePermissionEx("7D",RoleAccess.Delete);

			if(!tsLöschen.Enabled)
				return;

			if(aktSitzung.Aktiv)
			{
				DialogResult result;
				// With more than one booking the prompt names the count, e.g. 4 bookings gives a
				// warning that all 4 will be deleted. Both prompts default to No.
				if(this.ucSuchPanel.BuchungListView.Items.Count > 1)
				{
					result = MessageBox.Show(this, Sprachtools.Translate("Alle Buchungen ({0}) der aktuellen Sitzung werden gelöscht!\nDiese Sitzung wirklich löschen?", this.ucSuchPanel.BuchungListView.Items.Count), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question ,MessageBoxDefaultButton.Button2);
				}
				else
				{
					result = MessageBox.Show(this, Sprachtools.Translate("Diese Sitzung wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question ,MessageBoxDefaultButton.Button2);
				}
				if(result == DialogResult.Yes)
				{
					try
					{
						this.aktSitzung.Delete();
						// Deleted is checked after Delete so the list row and mask are only
						// removed when the record is actually gone.
						if (aktSitzung.Deleted)
						{
							if (this.ucSuchPanel.SitzungListView.SelectedIndices.Count > 0)
								ucSuchPanel.SitzungListView.DeleteItem(ucSuchPanel.SitzungListView.SelectedItems[0].Tag);
							// The mask is cleared only when no booking row is selected.
							if(this.ucSuchPanel.BuchungListView.SelectedIndices.Count == 0)
								LeereMaskeLaden(this.tcFormular);
						}
				}
				catch(ApplicationException ex)
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Sitzung kann nicht gelöscht werden! {0}", ex.Message));
					// After a failed delete the booking list is refilled for the same session ID,
					// so it shows what the database still holds.
					this.ucSuchPanel.SitzungBuchungFüllen(aktSitzung.ID);
				}
				}
				else
				{
					return;
				}
			}
			else ZephirEvents.Notification(Sprachtools.Translate("Die Sitzung ist abgeschlossen. Buchungen sind bereits gebucht\nund können nicht mehr gelöscht werden."));
		}









		/// <summary>
		/// Null clears the whole tab. Otherwise the session fields are filled from aktSitzung, with
		/// isLoading set for the duration.
		/// </summary>
		private void MaskeLaden(Sitzung AktSitzung)
		{
			if(AktSitzung == null)
			{
				LeereMaskeLaden(this.tcFormular);
				return;
			}

			isLoading = true;

			tbSitzung.Text			= aktSitzung.Nummer.Nummer;
			tbSitzungBez.Text		= aktSitzung.Bezeichnung;
			tbDatumSitzungA.Text	= aktSitzung.SitzungsDatumAnfang.ToShortDateString();
			tbSitzungZeitA.Text		= aktSitzung.SitzungsDatumAnfang.ToShortTimeString();
			// DateTime.MinValue counts as no end date and leaves both end fields empty.
			tbDatumSitzungE.Text	= (aktSitzung.SitzungsDatumEnde != null && aktSitzung.SitzungsDatumEnde != System.DateTime.MinValue ? aktSitzung.SitzungsDatumEnde.Date.ToShortDateString() : "");
			tbSitzungZeitE.Text		= (aktSitzung.SitzungsDatumEnde != null && aktSitzung.SitzungsDatumEnde != System.DateTime.MinValue ? aktSitzung.SitzungsDatumEnde.Date.ToShortTimeString() : "");
			// A missing start or end user leaves its Bearbeiter field empty; otherwise first and
			// last name are joined by two spaces.
			tbBearbeiterA.Text		= (aktSitzung.AnfangUser != null ? (aktSitzung.AnfangUser.Vorname + "  " + aktSitzung.AnfangUser.Nachname) : "" );
			tbBearbeiterE.Text		= (aktSitzung.EndeUser != null ?  (aktSitzung.EndeUser.Vorname + "  " + aktSitzung.EndeUser.Nachname) : "" );

            
			this.ucBuchPeriode.BuchPeriode = aktSitzung.AktPeriode;

			cobStatus.Text			= aktSitzung.Aktiv ? Sprachtools.Translate("Aktiv") : Sprachtools.Translate("Beendet");
			// Refilling the booking list here gives Editiermodus and UpdateButtons the current
			// booking count afterwards.
			this.ucSuchPanel.SitzungBuchungFüllen(aktSitzung.ID);

			isLoading = false;
		}

		/// <summary>
		/// Fills the read-only booking group from aktBuchung with isLoading set. Only the first
		/// entry of SteuerBetrag is shown.
		/// </summary>
		private void MaskeLaden(Standardbuchung AktBuchung)
		{
			isLoading = true;

			ucKontoSoll.Konto							= aktBuchung.KontoSoll;
			ucKontoHaben.Konto							= aktBuchung.KontoHaben;
			cobBuchText.Text							= aktBuchung.BuchungText.ToString();
			tbBetrag.Value								= aktBuchung.Betrag;
			tbBelegNr1.Text								= aktBuchung.Belegnummer1.ToString();
			tbBelegNr2.Text								= aktBuchung.Belegnummer2.ToString();
			tbSteuer.Value								= aktBuchung.SteuerBetrag[0];
			tbBelegdatum.ZephirValue					= aktBuchung.Belegdatum;
			tbStSchlüssel.Text							= aktBuchung.AktStSchl.ID.ToString();
			tbBelegdatum.Text							= aktBuchung.Belegdatum.ToShortDateString();
			tbBearbeiterA.Text							= user.Nachname.ToString() + user.Vorname.ToString();
			tbStSchlüssel.Text							= aktBuchung.stSchlNummer.ToString();
			cobDatevSchlüssel.Text						= aktBuchung.datevStSchlNummer;


			isLoading = false;
		}



		/// <summary>
		/// Loads the session first and the booking second, so booking values are written after the
		/// session values.
		/// </summary>
		protected override void MaskenLaden() {
			if(aktSitzung != null) {
				MaskeLaden(aktSitzung);
			}
			if(aktBuchung != null) {
				MaskeLaden(aktBuchung);
			}
        }
        







		/// <summary>
		/// Returns when the button is disabled or Speicherabfrage returns false. Otherwise it
		/// leaves edit mode, creates a new Sitzung and adds its list row with inserting set. It
		/// then fills the mask, writes the mask into that row, enters edit mode and marks the
		/// record as changed.
		/// </summary>
		protected override void Neu()
        {
			if(!tsNeu.Enabled || !Speicherabfrage())
                return;

			try
			{
				this.BearbeitenVerlassen(true);

                this.aktSitzung = new Sitzung(user);

                inserting = true;
                this.ucSuchPanel.SitzungListView.InsertNewItem(this.aktSitzung.SitzungID);
                inserting = false;

                this.MaskeLaden(this.aktSitzung);

				// UpdateListView copies the fresh mask values into the row that InsertNewItem just
				// added.
				this.UpdateListView();
                this.UpdateButtons();
                this.Bearbeiten();

                this.DatensatzWurdeVerändert();
			}
            catch(ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }









        protected override void Schnelldrucken()
        {
        }













		/// <summary>
		/// An already loaded session is fully unloaded first; otherwise only edit mode is left. The
		/// session is then rebuilt from the given ID rather than taken from the list row.
		/// </summary>
		private void SitzungAusgewählt(int SitzungID) {
			if (this.aktSitzung != null) KeineSitzungAusgewählt();
			else BearbeitenVerlassen(false);

            aktSitzung = new Sitzung(user, SitzungID);

			this.MaskeLaden(this.aktSitzung);

			// With pageflag set, QueryEditmode is called on the freshly loaded session.
			if(this.pageflag)
				this.aktSitzung.QueryEditmode();
		}








		/// <summary>
		/// Needs the rights code and an enabled button, then asks for confirmation before
		/// Sitzung.SitzungBeenden. Afterwards the mask is reloaded, the search is run again and the
		/// row is reselected by ID.
		/// </summary>
		private void SitzungBeenden()
		{
			//Userrechte Prüfung
			User.Current.RolePermissionEx("7D",RoleAccess.Delete);

			if(!tsSitzungEnde.Enabled)
				return;

			if(System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Alle Buchungen der aktuellen Sitzung werden gebucht!\nEs können dann keine Änderungen mehr vorgenommen werden!\nStarten?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				try {
					Sitzung.SitzungBeenden(this.user, aktSitzung);

					MaskeLaden(aktSitzung);

					ucSuchPanel.SucheBeginnen();
					ListViewItem item = ucSuchPanel.SitzungListView.FindByTag(aktSitzung.ID);
					// When the search filter no longer includes the session, e.g. because it lists
					// only open ones, aktSitzung is cleared instead.
					if (item != null) item.Selected = true;
					else this.aktSitzung = null;

					this.UpdateButtons();

					System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die Sitzung wurde abgeschlossen!"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch(ApplicationException ex) {
					ZephirEvents.Notification(ex);
				}
			}
		}








		/// <summary>
		/// A locked booking period stops reopening before the permission check. After
		/// Sitzung.SitzungEntsperren the reload, search and reselect steps match SitzungBeenden.
		/// </summary>
		private void SitzungÖffnen()
		{
			if(!tsSitzungAnfang.Enabled)
				return;
			if(aktSitzung.AktPeriode.Gesperrt)
			{
				System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die dazugehörige Buchungsperiode muss erst entsperrt werden."), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			//Userrechte Prüfung
			User.Current.RolePermissionEx("7D",RoleAccess.Delete);


			try
			{
				Sitzung.SitzungEntsperren(user, this.aktSitzung);

				 	MaskeLaden(aktSitzung);

					ucSuchPanel.SucheBeginnen();
					ListViewItem item = ucSuchPanel.SitzungListView.FindByTag(aktSitzung.ID);
					if (item != null) item.Selected = true;
					else this.aktSitzung = null;

					this.UpdateButtons();
					System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die Sitzung wurde geöffnet."), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}










		/// <summary>
		/// Returns false when the button is disabled, no session is loaded or validation of the tab
		/// fails. The checks then run in order: number present, period chosen, duplicate number,
		/// period state. Only after all of them pass are the mask values copied into aktSitzung and
		/// saved.
		/// </summary>
		protected override bool Speichern() {
			if(!tsSpeichern.Enabled || aktSitzung == null || !ValidateAllControls(tcFormular))
				return false;

			try
			{
				if(tbSitzung.Text == "")
					throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte eine gültige Nummer ein!"));
				if(ucBuchPeriode.BuchPeriode == null)
					throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte eine gültige Buchungsperiode ein!"));
				// Duplicates are looked up only when the number differs from the stored one, and
				// the user may still choose to save.
				if(tbSitzung.Text != aktSitzung.Nummer.Nummer && Sitzung.Sitzungen(tbSitzung.Text) > 0)
				{
					if(System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Es existiert bereits eine Sitzung unter dieser Nummer!\nWollen Sie fortfahren und trotzdem speichern?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.No)
					{
						tbSitzung.Focus();
						return false;
					}
				}
				// A period in VorläufigBuchen state aborts the save; OffenInAbschlussphase only
				// shows a warning and continues.
				if(ucBuchPeriode.BuchPeriode.BuchungsArt == BuchungsArt.VorläufigBuchen)
					throw new ApplicationException(Sprachtools.Translate("Periode darf nicht bebucht werden bitte führen Sie ein vorläufiges Jahreswechsel aus!"));
				if(ucBuchPeriode.BuchPeriode.BuchungsArt == BuchungsArt.OffenInAbschlussphase)
					MessageBox.Show(this, Sprachtools.Translate("Bitte beachten Sie dass nachträgliche Buchungen im Vorjahr die einen Saldovortrag auslösen \nnicht gelöscht werden können!\nBitte erstellen Sie gegebenenfalls eine Stornobuchung."), Sprachtools.Translate("Jahresabschluss"), MessageBoxButtons.OK, MessageBoxIcon.Information);

				aktSitzung.Nummer					= new LaufendeNummer(tbSitzung.Text);
				aktSitzung.Bezeichnung				= tbSitzungBez.Text;
				aktSitzung.AktPeriode				= ucBuchPeriode.BuchPeriode;

				aktSitzung.Save();
				UpdateListView();
				UpdateButtons();
			}
			catch(ApplicationException ex)
			{
				// Every failure in the try block, including a failing Save, ends with a
				// notification, the focus on the period picker and a false result.
				ZephirEvents.Notification(ex);
				ucBuchPeriode.Focus();
				return false;
			}

			return true;
		}










		protected override void UpdateButtons()
        {
			if(aktSitzung != null)
			{
				// Editing is offered only outside edit mode and only for an active session.
				tsBearbeiten.Enabled					= !editiermodus && aktSitzung.Aktiv;
				// Discard and save share one rule: the session is modified or still new.
				tsVerwerfen.Enabled						= aktSitzung.Modified || aktSitzung.IsNew;
				tsSpeichern.Enabled						= aktSitzung.Modified || aktSitzung.IsNew;
				// Deleting needs a stored session with no booking selected.
				tsLöschen.Enabled						= !aktSitzung.IsNew && aktBuchung == null;
                // Closing needs at least one booking and an active session, and reopening needs
                // bookings and a closed session. A closed session with 0 bookings therefore
                // enables neither.
                tsSitzungEnde.Enabled					= ucSuchPanel.BuchungListView.Items.Count > 0 && aktSitzung.Aktiv;
                tsSitzungAnfang.Enabled					= ucSuchPanel.BuchungListView.Items.Count > 0 && !aktSitzung.Aktiv;      
				buOK.Enabled							= aktSitzung.Aktiv;
			}
			else
			{
				// With no session only Neu stays available, and OK is disabled.
				tsNeu.Enabled							= true;
				tsBearbeiten.Enabled					= false;
				tsVerwerfen.Enabled						= false;
				tsSpeichern.Enabled						= false;
				tsLöschen.Enabled						= false;
                tsSitzungEnde.Enabled					= false;
                tsSitzungAnfang.Enabled					= false;
				buOK.Enabled							= false;
			}
        }











		/// <summary>
		/// Finds the list row by the session ID and overwrites its first eight cells from the mask.
		/// If no row has that ID, nothing is changed.
		/// </summary>
		public void UpdateListView()
		{
			ListViewItem info = this.ucSuchPanel.SitzungListView.FindByTag(this.aktSitzung.SitzungID);
			if(info != null)
			{
				// Die komplette Reihe neu erstellen
				while(info.SubItems.Count < this.ucSuchPanel.SitzungListView.Columns.Count)
					info.SubItems.Add("");

				info.SubItems[0].Text = tbSitzung.Text;
				info.SubItems[1].Text = tbSitzungBez.Text;
				// The period cell is built as month/year, e.g. 3/2024 for month 3 of 2024.
				info.SubItems[2].Text = Sprachtools.Translate("{0}/{1}", ucBuchPeriode.BuchPeriode.Monat, ucBuchPeriode.BuchPeriode.Jahr);
				info.SubItems[3].Text = this.cobStatus.Text;
				info.SubItems[4].Text = tbDatumSitzungA.Text;
				info.SubItems[5].Text = tbBearbeiterA.Text;
				info.SubItems[6].Text = tbDatumSitzungE.Text;
				info.SubItems[7].Text = tbBearbeiterE.Text;
			}
		}




		
        /// <summary>
        /// Reject undoes pending changes. A session that is still new has its list row removed; a
        /// stored one is reloaded into the mask.
        /// </summary>
        protected override void Verwerfen()
		{
			if(!tsVerwerfen.Enabled || aktSitzung == null) return;

			this.aktSitzung.Reject();

			if(this.aktSitzung.IsNew) this.ucSuchPanel.SitzungListView.DeleteItem(this.aktSitzung.SitzungID);
			else this.MaskeLaden(this.aktSitzung);

			this.Editiermodus(false);
			ucSuchPanel.SitzungListView.Focus();
        }










		/// <summary>
		/// Loads the selected booking from the database by the ID stored in the row's Tag, points
		/// the proof panel at it and shows it read-only. An empty selection clears only the booking
		/// part.
		/// </summary>
		private void BuchungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(ucSuchPanel.BuchungListView.SelectedItems.Count > 0)
			{
				int buchungID = (int)ucSuchPanel.BuchungListView.Items[ucSuchPanel.BuchungListView.SelectedIndices[0]].Tag;

				try
				{
						this.aktBuchung = new Standardbuchung(this.user, buchungID);
	                        
						this.ucBuchungsnachweis.BuchungID    = this.aktBuchung.ID;

						this.MaskeLaden(this.aktBuchung);
						this.Editiermodus(false);
						this.tcFormular.Enabled = true;
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
			else
			{
				KeineBuchungAusgewählt();
			}
			this.UpdateButtons();
		}












		/// <summary>
		/// The base class handles the standard buttons first. The three booking buttons each open a
		/// StandardbuchungFormular for the current session as an MDI child, differing only in the
		/// Herkunft value passed.
		/// </summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			base.OnToolstripItemClick(e);

			if(e.ClickedItem == this.tsSitzungEnde)
			{
				this.SitzungBeenden();
			}
			else if(e.ClickedItem == this.tsSitzungAnfang)
			{
				this.SitzungÖffnen();
			}
			else if(e.ClickedItem == this.tsStandard)
			{
				StandardbuchungFormular frm = new StandardbuchungFormular(this.user, Herkunft.SB, this.aktSitzung);
				MdiHelper.AddChild(frm, this);
				frm.FocusSetzen();
			}
			else if(e.ClickedItem == this.tsOP)
			{
				StandardbuchungFormular frm = new StandardbuchungFormular(this.user, Herkunft.OP, this.aktSitzung);
                MdiHelper.AddChild(frm, this);
				frm.FocusSetzen();
			}
			else if(e.ClickedItem == this.tsVortrag)
			{
				StandardbuchungFormular frm = new StandardbuchungFormular(this.user, Herkunft.SALDENVORTRAG, this.aktSitzung);
                MdiHelper.AddChild(frm, this);
				frm.FocusSetzen();
			}
		}


		
		/// <summary>
		/// Activating a session row starts editing; Bearbeiten itself checks whether that is
		/// allowed.
		/// </summary>
		private void SitzungListView_ItemActivated(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}







		/// <summary>
		/// Ignores changes caused by Neu, and does nothing when Speicherabfrage returns false.
		/// Otherwise it loads the selected session or unloads the current one, then refreshes the
		/// buttons.
		/// </summary>
		private void SitzungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(inserting) return;
			
			if(Speicherabfrage())
			{
				if(ucSuchPanel.SitzungListView.SelectedItems.Count > 0)
				{
					// Edit mode is switched off before the new session loads unless pageflag is
					// set.
					if(!pageflag)
						Editiermodus(false);

					int sitzungID = (int)ucSuchPanel.SitzungListView.Items[ucSuchPanel.SitzungListView.SelectedIndices[0]].Tag;
					
					this.SitzungAusgewählt(sitzungID);
	                    
				}
				else KeineSitzungAusgewählt();
				this.UpdateButtons();
			}
		}

		/// <summary>
		/// Acts only in edit mode. Depending on the chosen period's BuchungsArt it may offer to
		/// unlock a locked period, reject the choice, or only warn. The resulting period, possibly
		/// null, is then written into aktSitzung.
		/// </summary>
		private void ucBuchPeriode_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!editiermodus) return;
			try
			{
				if (ucBuchPeriode.BuchPeriode != null) 
				{
					switch (ucBuchPeriode.BuchPeriode.BuchungsArt)
					{
						case BuchungsArt.NachträglicheBuchungen:
							if(ucBuchPeriode.BuchPeriode.Gesperrt)
							{
								if(MessageBox.Show(this, Sprachtools.Translate("Sie öffnen eine abgeschlossene Periode.\nBitte beachten Sie dass Sie ggf. eine berichtigte USt. Anmeldung nachreichen müssen.\n\nMöchten Sie die Periode entsperren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
								{
									ucBuchPeriode.BuchPeriode.PeriodeEntsperren();
									// Assigning the same period again after unlocking refreshes
									// the picker with the new lock state.
									ucBuchPeriode.BuchPeriode = ucBuchPeriode.BuchPeriode;
								}
							}
							break;
						case BuchungsArt.EndgültigAbgeschlossen:
							ZephirEvents.Notification(Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen!"));
							// A finally closed period is cleared from the picker unless
							// FiBuParameter.BuchenEgalWannMöglich is set.
							if(!FiBuParameter.BuchenEgalWannMöglich)
							{
								ucBuchPeriode.BuchPeriode = null;
								ucBuchPeriode.Focus();
							}
							break;
						case BuchungsArt.VorläufigBuchen:
							// Only a notification here; Speichern rejects this period state later.
							ZephirEvents.Notification(Sprachtools.Translate("Periode darf nicht bebucht werden bitte führen Sie ein vorläufiges Jahreswechsel aus!"));
							break;
						case BuchungsArt.OffenInAbschlussphase:
							if(ucBuchPeriode.BuchPeriode.Gesperrt)
							{
								if(MessageBox.Show(this, Sprachtools.Translate("Sie öffnen eine abgeschlossene Periode.\nBitte beachten Sie dass Sie ggf. eine berichtigte USt. Anmeldung nachreichen müssen.\n\nMöchten Sie die Periode entsperren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
								{
									ucBuchPeriode.BuchPeriode.PeriodeEntsperren();
									ucBuchPeriode.BuchPeriode = ucBuchPeriode.BuchPeriode;
								}
							}
							break;
					}
				}
				// Runs after the switch, so a cleared picker also leaves aktSitzung without a
				// period.
				aktSitzung.AktPeriode = ucBuchPeriode.BuchPeriode;
			}
			catch(ApplicationException ex)
			{
				ucBuchPeriode.Focus();
				ZephirEvents.Notification(ex);
			}
		}







		#region Vom Designer verwaltete Memberfunktionen
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen. 
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer components only for an explicit dispose, then lets the base
			// form release its own resources.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}



		/// <summary>
		/// Designer layout. The search panel sits left of the tab control, and the single tab
		/// stacks the session group, the booking group and the proof panel from top to bottom. The
		/// period picker's AuswahlGeändert event is wired here, not in the constructor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SitzungFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.gbBuchung = new System.Windows.Forms.GroupBox();
			this.ucKontoHaben = new KontoPicker();
			this.ucKontoSoll = new KontoPicker();
			this.tbStSchlüssel = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobBuchText = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbPeriodischbuchen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobDatevSchlüssel = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNr2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBelegNr1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabSitzung = new System.Windows.Forms.TabPage();
			this.ucBuchungsnachweis = new ReWeModul.Sitzung.BuchungsnachweisPanel();
			this.gbSitzung = new System.Windows.Forms.GroupBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBuchPeriode = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSitzung = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbSitzungZeitA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbDatumSitzungA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiterA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSitzungZeitE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbDatumSitzungE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSitzungBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiterE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSuchPanel = new WindowsControlLibrary.SitzungSuchPanel();
			this.tsStandard = new System.Windows.Forms.ToolStripButton();
			this.tsOP = new System.Windows.Forms.ToolStripButton();
			this.tsBeleg = new System.Windows.Forms.ToolStripButton();
			this.tsSitzungEnde = new System.Windows.Forms.ToolStripButton();
			this.tsSitzungAnfang = new System.Windows.Forms.ToolStripButton();
			this.tsVortrag = new System.Windows.Forms.ToolStripButton();
			this.gbBuchung.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabSitzung.SuspendLayout();
			this.gbSitzung.SuspendLayout();
			this.SuspendLayout();
			this.buAbbrechen.Location = new System.Drawing.Point(240, 624);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			this.buErweitern.Location = new System.Drawing.Point(344, 624);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			this.buOK.Location = new System.Drawing.Point(136, 624);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			this.imageList1.Images.SetKeyName(11, "");
			this.gbBuchung.Controls.Add(this.ucKontoHaben);
			this.gbBuchung.Controls.Add(this.ucKontoSoll);
			this.gbBuchung.Controls.Add(this.tbStSchlüssel);
			this.gbBuchung.Controls.Add(this.label11);
			this.gbBuchung.Controls.Add(this.tbBelegdatum);
			this.gbBuchung.Controls.Add(this.label35);
			this.gbBuchung.Controls.Add(this.tbBetrag);
			this.gbBuchung.Controls.Add(this.tbSteuer);
			this.gbBuchung.Controls.Add(this.cobBuchText);
			this.gbBuchung.Controls.Add(this.label29);
			this.gbBuchung.Controls.Add(this.cbPeriodischbuchen);
			this.gbBuchung.Controls.Add(this.label28);
			this.gbBuchung.Controls.Add(this.label27);
			this.gbBuchung.Controls.Add(this.cobDatevSchlüssel);
			this.gbBuchung.Controls.Add(this.label26);
			this.gbBuchung.Controls.Add(this.label25);
			this.gbBuchung.Controls.Add(this.tbBelegNr2);
			this.gbBuchung.Controls.Add(this.tbBelegNr1);
			this.gbBuchung.Controls.Add(this.label24);
			this.gbBuchung.Controls.Add(this.label23);
			this.gbBuchung.Controls.Add(this.label22);
			this.gbBuchung.Location = new System.Drawing.Point(0, 152);
			this.gbBuchung.Name = "gbBuchung";
			this.gbBuchung.Size = new System.Drawing.Size(540, 220);
			this.gbBuchung.TabIndex = 1;
			this.gbBuchung.TabStop = false;
			this.gbBuchung.Text = "Buchung";
			this.ucKontoHaben.BezeichnungVisible = false;
			this.ucKontoHaben.Konto = null;
			this.ucKontoHaben.Location = new System.Drawing.Point(392, 56);
			this.ucKontoHaben.Name = "ucKontoHaben";
			this.ucKontoHaben.ShowComboBox = true;
			this.ucKontoHaben.Sichtbar = true;
			this.ucKontoHaben.Size = new System.Drawing.Size(124, 23);
			this.ucKontoHaben.TabIndex = 2;
			this.ucKontoHaben.TabStop = false;
			this.ucKontoHaben.user = null;
			this.ucKontoSoll.BezeichnungVisible = false;
			this.ucKontoSoll.Konto = null;
			this.ucKontoSoll.Location = new System.Drawing.Point(88, 56);
			this.ucKontoSoll.Name = "ucKontoSoll";
			this.ucKontoSoll.ShowComboBox = true;
			this.ucKontoSoll.Sichtbar = true;
			this.ucKontoSoll.Size = new System.Drawing.Size(122, 23);
			this.ucKontoSoll.TabIndex = 1;
			this.ucKontoSoll.TabStop = false;
			this.ucKontoSoll.user = null;
			this.tbStSchlüssel.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchlüssel.Location = new System.Drawing.Point(266, 152);
			this.tbStSchlüssel.MaxLength = 11;
			this.tbStSchlüssel.Name = "tbStSchlüssel";
			this.tbStSchlüssel.Size = new System.Drawing.Size(41, 21);
			this.tbStSchlüssel.TabIndex = 6;
			this.tbStSchlüssel.TabStop = false;
			this.label11.Location = new System.Drawing.Point(8, 56);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 21);
			this.label11.TabIndex = 20;
			this.label11.Text = "Konto Soll";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbBelegdatum.BackColor = System.Drawing.SystemColors.Control;
			this.tbBelegdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbBelegdatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegdatum.Location = new System.Drawing.Point(88, 24);
			this.tbBelegdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbBelegdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbBelegdatum.Name = "tbBelegdatum";
			this.tbBelegdatum.Size = new System.Drawing.Size(88, 21);
			this.tbBelegdatum.TabIndex = 0;
			this.tbBelegdatum.TabStop = false;
			this.tbBelegdatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.tbBelegdatum.Uhrzeitmöglich = false;
			this.label35.Location = new System.Drawing.Point(8, 24);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(76, 21);
			this.label35.TabIndex = 20;
			this.label35.Text = "Belegdatum";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbBetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetrag.Location = new System.Drawing.Point(392, 152);
			this.tbBetrag.MaxValue = new decimal(new int[] {
															   1316134911,
															   2328,
															   0,
															   0});
			this.tbBetrag.MinValue = new decimal(new int[] {
															   1316134911,
															   2328,
															   0,
															   -2147483648});
			this.tbBetrag.Name = "tbBetrag";
			this.tbBetrag.Size = new System.Drawing.Size(135, 21);
			this.tbBetrag.TabIndex = 8;
			this.tbBetrag.TabStop = false;
			this.tbBetrag.Value = new decimal(new int[] {
															0,
															0,
															0,
															131072});
			this.tbSteuer.BackColor = System.Drawing.Color.Beige;
			this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuer.Location = new System.Drawing.Point(392, 184);
			this.tbSteuer.MaxValue = new decimal(new int[] {
															   1316134911,
															   2328,
															   0,
															   0});
			this.tbSteuer.MinValue = new decimal(new int[] {
															   1316134911,
															   2328,
															   0,
															   -2147483648});
			this.tbSteuer.Name = "tbSteuer";
			this.tbSteuer.Protected = true;
			this.tbSteuer.ReadOnly = true;
			this.tbSteuer.Size = new System.Drawing.Size(135, 21);
			this.tbSteuer.TabIndex = 9;
			this.tbSteuer.TabStop = false;
			this.tbSteuer.Value = new decimal(new int[] {
															0,
															0,
															0,
															131072});
			this.cobBuchText.BackColor = System.Drawing.SystemColors.Window;
			this.cobBuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBuchText.Location = new System.Drawing.Point(88, 120);
			this.cobBuchText.Name = "cobBuchText";
			this.cobBuchText.SelectedID = 0;
			this.cobBuchText.Size = new System.Drawing.Size(283, 23);
			this.cobBuchText.Sorted = true;
			this.cobBuchText.TabIndex = 5;
			this.cobBuchText.TabStop = false;
			this.label29.Location = new System.Drawing.Point(8, 120);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(84, 21);
			this.label29.TabIndex = 17;
			this.label29.Text = "BuchText";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbPeriodischbuchen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbPeriodischbuchen.Location = new System.Drawing.Point(10, 184);
			this.cbPeriodischbuchen.Name = "cbPeriodischbuchen";
			this.cbPeriodischbuchen.Size = new System.Drawing.Size(297, 21);
			this.cbPeriodischbuchen.TabIndex = 10;
			this.cbPeriodischbuchen.TabStop = false;
			this.cbPeriodischbuchen.Text = "Buchungsbetrag periodisch buchen";
			this.label28.Location = new System.Drawing.Point(316, 184);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(73, 21);
			this.label28.TabIndex = 22;
			this.label28.Text = "Steuer";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label27.Location = new System.Drawing.Point(316, 152);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(73, 21);
			this.label27.TabIndex = 21;
			this.label27.Text = "Betrag";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cobDatevSchlüssel.BackColor = System.Drawing.SystemColors.Window;
			this.cobDatevSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobDatevSchlüssel.Location = new System.Drawing.Point(88, 152);
			this.cobDatevSchlüssel.Name = "cobDatevSchlüssel";
			this.cobDatevSchlüssel.SelectedID = 0;
			this.cobDatevSchlüssel.Size = new System.Drawing.Size(48, 23);
			this.cobDatevSchlüssel.TabIndex = 7;
			this.cobDatevSchlüssel.TabStop = false;
			this.label26.Location = new System.Drawing.Point(10, 152);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(48, 21);
			this.label26.TabIndex = 8;
			this.label26.Text = "DATEV";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label25.Location = new System.Drawing.Point(142, 152);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(118, 21);
			this.label25.TabIndex = 18;
			this.label25.Text = "St.Schlüssel";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tbBelegNr2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr2.Location = new System.Drawing.Point(392, 88);
			this.tbBelegNr2.MaxLength = 32767;
			this.tbBelegNr2.Name = "tbBelegNr2";
			this.tbBelegNr2.Size = new System.Drawing.Size(135, 21);
			this.tbBelegNr2.TabIndex = 4;
			this.tbBelegNr2.TabStop = false;
			this.tbBelegNr1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr1.Location = new System.Drawing.Point(88, 88);
			this.tbBelegNr1.MaxLength = 32767;
			this.tbBelegNr1.Name = "tbBelegNr1";
			this.tbBelegNr1.Size = new System.Drawing.Size(192, 21);
			this.tbBelegNr1.TabIndex = 3;
			this.tbBelegNr1.TabStop = false;
			this.label24.Location = new System.Drawing.Point(289, 88);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(100, 20);
			this.label24.TabIndex = 16;
			this.label24.Text = "Bel.-Nr.2";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label23.Location = new System.Drawing.Point(8, 87);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(84, 21);
			this.label23.TabIndex = 22;
			this.label23.Text = "Belegnr. 1";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label22.Location = new System.Drawing.Point(313, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(76, 21);
			this.label22.TabIndex = 24;
			this.label22.Text = "Haben";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("4e3feb29-1d40-4260-8195-6365c01a588d");
			this.tcFormular.Controls.Add(this.tabSitzung);
			this.tcFormular.Location = new System.Drawing.Point(409, 52);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(551, 599);
			this.tcFormular.TabIndex = 1;
			this.tabSitzung.Controls.Add(this.ucBuchungsnachweis);
			this.tabSitzung.Controls.Add(this.gbSitzung);
			this.tabSitzung.Controls.Add(this.gbBuchung);
			this.tabSitzung.Location = new System.Drawing.Point(4, 24);
			this.tabSitzung.Name = "tabSitzung";
			this.tabSitzung.Size = new System.Drawing.Size(543, 571);
			this.tabSitzung.TabIndex = 0;
			this.tabSitzung.Text = "Sitzung";
			this.ucBuchungsnachweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.ucBuchungsnachweis.BuchungID = 0;
			this.ucBuchungsnachweis.DisplayMax = 5000;
			this.ucBuchungsnachweis.Location = new System.Drawing.Point(0, 374);
			this.ucBuchungsnachweis.Name = "ucBuchungsnachweis";
			this.ucBuchungsnachweis.Size = new System.Drawing.Size(540, 198);
			this.ucBuchungsnachweis.TabIndex = 2;
			this.ucBuchungsnachweis.TabStop = false;
			this.gbSitzung.Controls.Add(this.label6);
			this.gbSitzung.Controls.Add(this.ucBuchPeriode);
			this.gbSitzung.Controls.Add(this.label2);
			this.gbSitzung.Controls.Add(this.cobStatus);
			this.gbSitzung.Controls.Add(this.tbSitzung);
			this.gbSitzung.Controls.Add(this.tbSitzungZeitA);
			this.gbSitzung.Controls.Add(this.tbDatumSitzungA);
			this.gbSitzung.Controls.Add(this.label4);
			this.gbSitzung.Controls.Add(this.tbBearbeiterA);
			this.gbSitzung.Controls.Add(this.label5);
			this.gbSitzung.Controls.Add(this.tbSitzungZeitE);
			this.gbSitzung.Controls.Add(this.tbDatumSitzungE);
			this.gbSitzung.Controls.Add(this.label30);
			this.gbSitzung.Controls.Add(this.tbSitzungBez);
			this.gbSitzung.Controls.Add(this.label8);
			this.gbSitzung.Controls.Add(this.label1);
			this.gbSitzung.Controls.Add(this.tbBearbeiterE);
			this.gbSitzung.Controls.Add(this.label3);
			this.gbSitzung.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung.Name = "gbSitzung";
			this.gbSitzung.Size = new System.Drawing.Size(540, 151);
			this.gbSitzung.TabIndex = 0;
			this.gbSitzung.TabStop = false;
			this.gbSitzung.Text = "Sitzung ";
			this.label6.Location = new System.Drawing.Point(216, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 21);
			this.label6.TabIndex = 36;
			this.label6.Text = "Bearbeiter";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ucBuchPeriode.BuchPeriode = null;
			this.ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucBuchPeriode.Location = new System.Drawing.Point(304, 56);
			this.ucBuchPeriode.Name = "ucBuchPeriode";
			this.ucBuchPeriode.PeriodeID = 0;
			this.ucBuchPeriode.Protected = false;
			this.ucBuchPeriode.Size = new System.Drawing.Size(224, 21);
			this.ucBuchPeriode.TabIndex = 2;
			this.ucBuchPeriode.AuswahlGeändert += new System.EventHandler(this.ucBuchPeriode_AuswahlGeändert);
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(10, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 21);
			this.label2.TabIndex = 35;
			this.label2.Text = "Status";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cobStatus.BackColor = System.Drawing.SystemColors.Window;
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.cobStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStatus.ItemHeight = 15;
			this.cobStatus.Location = new System.Drawing.Point(88, 56);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cobStatus.SelectedID = 0;
			this.cobStatus.Size = new System.Drawing.Size(120, 23);
			this.cobStatus.TabIndex = 3;
			this.tbSitzung.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzung.Location = new System.Drawing.Point(88, 24);
			this.tbSitzung.MaxLength = 11;
			this.tbSitzung.Name = "tbSitzung";
			this.tbSitzung.Size = new System.Drawing.Size(120, 21);
			this.tbSitzung.TabIndex = 0;
			this.tbSitzungZeitA.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzungZeitA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzungZeitA.Location = new System.Drawing.Point(160, 88);
			this.tbSitzungZeitA.MaxLength = 32767;
			this.tbSitzungZeitA.Name = "tbSitzungZeitA";
			this.tbSitzungZeitA.Size = new System.Drawing.Size(48, 21);
			this.tbSitzungZeitA.TabIndex = 6;
			this.tbDatumSitzungA.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumSitzungA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumSitzungA.Location = new System.Drawing.Point(88, 88);
			this.tbDatumSitzungA.MaxLength = 32767;
			this.tbDatumSitzungA.Name = "tbDatumSitzungA";
			this.tbDatumSitzungA.Size = new System.Drawing.Size(77, 21);
			this.tbDatumSitzungA.TabIndex = 4;
			this.label4.Location = new System.Drawing.Point(216, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 21);
			this.label4.TabIndex = 32;
			this.label4.Text = "Bearbeiter";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbBearbeiterA.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterA.Location = new System.Drawing.Point(304, 88);
			this.tbBearbeiterA.MaxLength = 32767;
			this.tbBearbeiterA.Name = "tbBearbeiterA";
			this.tbBearbeiterA.Size = new System.Drawing.Size(224, 21);
			this.tbBearbeiterA.TabIndex = 5;
			this.label5.Location = new System.Drawing.Point(10, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 21);
			this.label5.TabIndex = 30;
			this.label5.Text = "Geöffnet am";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbSitzungZeitE.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzungZeitE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzungZeitE.Location = new System.Drawing.Point(160, 120);
			this.tbSitzungZeitE.MaxLength = 32767;
			this.tbSitzungZeitE.Name = "tbSitzungZeitE";
			this.tbSitzungZeitE.Size = new System.Drawing.Size(48, 21);
			this.tbSitzungZeitE.TabIndex = 8;
			this.tbDatumSitzungE.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumSitzungE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumSitzungE.Location = new System.Drawing.Point(88, 120);
			this.tbDatumSitzungE.MaxLength = 32767;
			this.tbDatumSitzungE.Name = "tbDatumSitzungE";
			this.tbDatumSitzungE.Size = new System.Drawing.Size(77, 21);
			this.tbDatumSitzungE.TabIndex = 6;
			this.label30.Location = new System.Drawing.Point(216, 24);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(84, 21);
			this.label30.TabIndex = 10;
			this.label30.Text = "Bezeichnung";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbSitzungBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzungBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzungBez.Location = new System.Drawing.Point(304, 24);
			this.tbSitzungBez.MaxLength = 32767;
			this.tbSitzungBez.Name = "tbSitzungBez";
			this.tbSitzungBez.Size = new System.Drawing.Size(224, 21);
			this.tbSitzungBez.TabIndex = 1;
			this.label8.Location = new System.Drawing.Point(10, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 21);
			this.label8.TabIndex = 7;
			this.label8.Text = "Nummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(216, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Periode";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbBearbeiterE.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterE.Location = new System.Drawing.Point(304, 120);
			this.tbBearbeiterE.MaxLength = 32767;
			this.tbBearbeiterE.Name = "tbBearbeiterE";
			this.tbBearbeiterE.Size = new System.Drawing.Size(224, 21);
			this.tbBearbeiterE.TabIndex = 7;
			this.label3.Location = new System.Drawing.Point(10, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 21);
			this.label3.TabIndex = 5;
			this.label3.Text = "Beendet am";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 52);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(403, 568);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			this.tsStandard.AutoSize = false;
			this.tsStandard.Image = ((System.Drawing.Image)(resources.GetObject("tsStandard.Image")));
			this.tsStandard.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsStandard.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsStandard.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsStandard.Name = "tsStandard";
			this.tsStandard.Size = new System.Drawing.Size(70, 36);
			this.tsStandard.Text = "St.Buch.";
			this.tsStandard.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsStandard.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsStandard.ToolTipText = "Ruft den Standardbuchung-Dialog auf";
			this.tsOP.AutoSize = false;
			this.tsOP.Image = ((System.Drawing.Image)(resources.GetObject("tsOP.Image")));
			this.tsOP.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsOP.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsOP.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsOP.Name = "tsOP";
			this.tsOP.Size = new System.Drawing.Size(70, 36);
			this.tsOP.Text = "OP-Buch.";
			this.tsOP.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsOP.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsOP.ToolTipText = "Ruft den OP-Buchung-Dialog auf";
			this.tsBeleg.AutoSize = false;
			this.tsBeleg.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsBeleg.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsBeleg.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBeleg.Name = "tsBeleg";
			this.tsBeleg.Size = new System.Drawing.Size(70, 36);
			this.tsBeleg.Text = "Bel.Buch";
			this.tsBeleg.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsBeleg.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsBeleg.ToolTipText = "Ruft den Belegbuchung-Dialog auf";
			this.tsSitzungEnde.AutoSize = false;
			this.tsSitzungEnde.Image = ((System.Drawing.Image)(resources.GetObject("tsSitzungEnde.Image")));
			this.tsSitzungEnde.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsSitzungEnde.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsSitzungEnde.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsSitzungEnde.Name = "tsSitzungEnde";
			this.tsSitzungEnde.Size = new System.Drawing.Size(70, 36);
			this.tsSitzungEnde.Text = "Abschluss";
			this.tsSitzungEnde.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsSitzungEnde.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsSitzungEnde.ToolTipText = "Abschließen der ausgewählten Sitzung";
			this.tsSitzungAnfang.AutoSize = false;
			this.tsSitzungAnfang.Image = ((System.Drawing.Image)(resources.GetObject("tsSitzungAnfang.Image")));
			this.tsSitzungAnfang.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsSitzungAnfang.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsSitzungAnfang.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsSitzungAnfang.Name = "tsSitzungAnfang";
			this.tsSitzungAnfang.Size = new System.Drawing.Size(70, 36);
			this.tsSitzungAnfang.Text = "Entsperren";
			this.tsSitzungAnfang.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsSitzungAnfang.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsSitzungAnfang.ToolTipText = "Entsperren der ausgewählten Sitzung";
			this.tsVortrag.AutoSize = false;
			this.tsVortrag.Image = ((System.Drawing.Image)(resources.GetObject("tsVortrag.Image")));
			this.tsVortrag.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsVortrag.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsVortrag.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsVortrag.Name = "tsVortrag";
			this.tsVortrag.Size = new System.Drawing.Size(70, 36);
			this.tsVortrag.Text = "?";
			this.tsVortrag.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsVortrag.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsVortrag.ToolTipText = "Ruft den Vortragsbuchung-Dialog auf";
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(960, 653);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SitzungFormular";
			this.Text = "Sitzung";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.gbBuchung.ResumeLayout(false);
			this.gbBuchung.PerformLayout();
			this.tcFormular.ResumeLayout(false);
			this.tabSitzung.ResumeLayout(false);
			this.gbSitzung.ResumeLayout(false);
			this.gbSitzung.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
