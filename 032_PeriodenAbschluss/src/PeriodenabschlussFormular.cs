/*
 * Hosts a form for closing accounting periods: a search panel lists the periods, and selecting one
 * builds a BuchungPeriode from the item's Tag ID and copies it into the read-only mask on
 * tcFormular. The selected period is shared by every action through the ausgewähltePeriode field,
 * and UpdateButtons derives each toolbar button's enabled state from it. Closing first checks the
 * fiscal year end, open cash sheets and open sessions, then asks for confirmation, closes the
 * period and offers to archive documents and reminders. Unlocking depends on the period's
 * BuchungsArt and on FiBuParameter.BuchenEgalWannMöglich, and only the period number and
 * description can be edited and saved.
 */
using System;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using System.Windows.Forms;
using System.Drawing;

using WindowsControlLibrary.Misc;
using ReWeModul.Kassenbuch;
using ReWeModul.Sitzung;
using WindowsControlLibrary.Globalization;
using Microsoft.Win32;
using WaWi.Belege.WaWiEinrichtung;
using Stammdaten;

namespace PeriodenAbschluss
{
	public class PeriodenabschlussFormular : ZephirBaseForm2
  {

    
    /// <summary>
    /// Read once in the constructor and later used by PeriodeAbschliessen for the fiscal year end;
    /// it stays null if GetFibuParameter returns null.
    /// </summary>
    FiBuParameter fibuParameter;
    #region Variablen

    
    /// <summary>
    /// The single current record; null means no list item is selected and all action buttons are
    /// disabled.
    /// </summary>
    private BuchungPeriode ausgewähltePeriode = null;

    #endregion

    #region Steuerelemente
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.Windows.Forms.ContextMenu contextMenu1;
    private System.Windows.Forms.MenuItem neueBuchung;
    private System.Windows.Forms.MenuItem neuePeriode;
    private ImageList imageList1;
    private MenuItem menuItem1;
    private MenuItem menuItem2;
    private ZephirTabControl tcFormular;
    private TabPage tabPeriode;
    private GroupBox gbPeriode;
    private ZephirLabel label2;
    private ZephirLabel label6;
    private ZephirLabel label4;
    private IntegerTextBox tbPeriode;
    private ZephirLabel label5;
    private ZephirLabel label34;
    private ZephirLabel label30;
    private ZephirTextBox tbPeriodeBez;
    private ZephirLabel label8;
    private ZephirLabel label1;
    private ZephirTextBox tbBearbeiterE;
    private ZephirLabel label3;
    private IntegerTextBox tbSitzUsr;
    private IntegerTextBox tbSitzAll;
    private IntegerTextBox tbBelegeUsr;
    private IntegerTextBox tbBelegeAll;
    private ToolStripButton tsPeriodeEnde;
    private ToolStripButton tsEntsperren;
    private ToolStripButton tsAktuell;
    private ToolStripButton tsBerichtigt;
    private ToolStripButton tsVorperiode;
    private BuchPeriodePicker ucBuchPeriode;
    private ZephirLabel label7;
    private IntegerTextBox tbKasseAll;
    private ZephirLabel label9;
    private IntegerTextBox tbKasseUsr;
    private ZephirDatePicker dateAbschluss;
    private PeriodenabschlussSuchPanel ucSuchPanel;
    #endregion

    #region Konstruktoren

    public PeriodenabschlussFormular(User User)
        : this(User, false)
    {
		}
		/// <summary>
		/// Suche chooses the initial filter of the search panel: all periods when true, only open
		/// ones when false.
		/// </summary>
		public PeriodenabschlussFormular(User User,bool Suche)
      : base(User, CallaTia.LizenzTyp.Freerewe_Periodenabschluss, "28")
    {

      InitializeComponent();

      // Without a current user the constructor stops here, so none of the panel wiring, event
      // handlers or initial search below is set up.
      if (User.Current == null)
        return;

			this.ActiveControl = ucSuchPanel;
			InitZephirBaseClass(ucSuchPanel, tcFormular,Suche);

      ucSuchPanel.User = this.user;
      ucBuchPeriode.User = this.user;
			// Each tab page gets the base class change handlers before the mask is filled.
			foreach (TabPage tb in tcFormular.TabPages)
				ChangedHandlerInstallieren(tb);

			Editiermodus(false);

			// Checking one of the filter radio buttons fixes which periods the first search lists.
			if (Suche)
				ucSuchPanel.raallePerioden.Checked = true;
			else
        ucSuchPanel.raOffenPerioden.Checked = true;

      this.ucSuchPanel.PeriodeListView.SelectedIndexChanged +=
        new EventHandler(PeriodeListView_SelectedIndexChanged);
      this.ucSuchPanel.PeriodeListView.ItemActivate +=
        new EventHandler(PeriodeListView_ItemActivated);

			LeereMaskeLaden(tcFormular);

      try
      {

        // A missing or not yet set up FiBu configuration only produces an information message; the
        // form still opens and starts its search.
        fibuParameter = FiBuParameter.GetFibuParameter(user);
        if (fibuParameter == null || !fibuParameter.Eingerichtet)
          throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
      }
      catch (ApplicationException Ex)
      {
        MessageBox.Show(this, Ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      // The toolbar is rebuilt before the search starts, so that UpdateButtons below acts on the
      // final button set.
      LoadDefaultButtons();
      ucSuchPanel.SucheBeginnen();
			UpdateButtons();
    }

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Hands the selected period to the base form so its shared logic works on the same record.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
    {
      get { return ausgewähltePeriode; }
		}

    public BuchungPeriode AusgewähltePeriode
    {
      get { return ausgewähltePeriode; }
    }

    #endregion

    #region Button-Funktionen

    /// <summary>
    /// Only the period number and description become editable; all other fields in the mask stay
    /// protected.
    /// </summary>
    protected override void Bearbeiten()
    {
			if (!tsBearbeiten.Enabled)
				return;

			editiermodus = true;
      this.tbPeriodeBez.Protected = false;
			this.tbPeriode.Protected = false;

			this.tbPeriode.Focus();
			UpdateButtons();
		}

	  protected override void Drucken()
    {
			MessageBox.Show(this, Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
		}

		/// <summary>
		/// In edit mode, edit mode ends only when Speicherabfrage returns true; outside edit mode
		/// the form closes.
		/// </summary>
		public void Escape()
    {
      if (editiermodus == true)
      {
        if (Speicherabfrage() == true)
        {
          Editiermodus(false);
					UpdateButtons();
        }
      }
      else
      {
        this.Close();
      }
    }


    /// <summary>
    /// Clears the mask and the selection so that UpdateButtons afterwards disables every action.
    /// </summary>
    void KeinePeriodeAusgewählt()
    {

      LeereMaskeLaden(tcFormular);
      Editiermodus(false);
      this.ausgewähltePeriode = null;

    }

		protected override void Kopieren()
		{

		}

    /// <summary>
    /// Replaces the base toolbar items with this fixed set and order; the toolbar shows only these
    /// seven buttons.
    /// </summary>
    void LoadDefaultButtons()
    {
      toolStripBase.Items.Clear();

      this.toolStripBase.Items.AddRange(new ToolStripItem[] {
            tsBearbeiten,
            tsSpeichern,
            tsVerwerfen,
            tsPeriodeEnde,
            tsEntsperren,
            tsHilfe,
            tsBeenden});
    }

		/// <summary>
		/// Mask fields are filled only from the period object, which is why Verwerfen can call this
		/// to restore the stored values.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (ausgewähltePeriode == null)
			{
				LeereMaskeLaden(tcFormular);
				return;
			}

			this.ucBuchPeriode.PeriodeID = ausgewähltePeriode.ID;
			this.tbPeriode.Value = ausgewähltePeriode.PeriodeNr;
			this.tbPeriodeBez.Text = ausgewähltePeriode.Bezeichnung;
			this.dateAbschluss.ZephirValue = ausgewähltePeriode.DatumPeriodenAbschluss;
			// A period without EndeUser shows an empty editor name rather than a blank space.
			this.tbBearbeiterE.Text = ausgewähltePeriode.EndeUser != null ? ausgewähltePeriode.EndeUser.Vorname + " " + ausgewähltePeriode.EndeUser.Nachname : "";

			this.tbBelegeAll.Value = ausgewähltePeriode.BelegeAll;
			this.tbBelegeUsr.Value = ausgewähltePeriode.BelegeUsr;
			this.tbSitzAll.Value = ausgewähltePeriode.SitzungenAll;
			this.tbSitzUsr.Value = ausgewähltePeriode.SitzungenUsr;
			this.tbKasseAll.Value = ausgewähltePeriode.Kassenblätter;
			this.tbKasseUsr.Value = ausgewähltePeriode.KassenblätterUser;
		}


    protected override void Neu()
    {

    }

    /// <summary>
    /// The checks run in a fixed order: fiscal year end, open cash sheets, open sessions, then
    /// confirmation; each failed check returns without closing.
    /// </summary>
    void PeriodeAbschliessen()
    {

			if ( !tsPeriodeEnde.Enabled )
				return;

			try
      {


        // A period whose month and year both equal the fiscal year end cannot be closed here; for
        // example, with the year ending in month 12 of year N, period 12/N is refused while 12/N-1
        // passes.
        if (fibuParameter.DateEndeJahr.Month == ausgewähltePeriode.Monat)
        {
          if (fibuParameter.DateEndeJahr.Year == ausgewähltePeriode.Jahr)
          {
            MessageBox.Show(this, Sprachtools.Translate("Es ist kein Monatswechsel mehr möglich.\nBitte führen Sie einen vorläufigen Jahreswechsel durch!"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }
        }

        //Kassenblatt


        if (ausgewähltePeriode.Kassenblätter > 0)
        {
          // Whatever the answer, the method returns after this prompt, so the user has to start
          // the close again once the cash sheets are done.
          if (MessageBox.Show(this, Sprachtools.Translate("Um den Periodenabschluss durchzuführen\nmüssen Sie zuerst alle offenen Kassenblätter abschließen.\nMöchten Sie das nun tun?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
          {
            using (KassenblattFormular KF = new KassenblattFormular(user, false))
              KF.ShowDialog(this);
          }

          return;
        }


        // Checked only after the cash sheets; SitzungenAll counts open sessions of all users, not
        // just the current one.
        if (this.ausgewähltePeriode.SitzungenAll > 0)
        {
          if (MessageBox.Show(this, Sprachtools.Translate("Um den Periodenabschluss durchzuführen\nmüssen Sie zuerst alle offenen Sitzungen beenden.\nMöchten Sie das nun tun?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            using (SitzungFormular S = new SitzungFormular(user, false))
            {
              S.ShowDialog(this);
            }
          return;
        }

        // The message states the close cannot be undone, so nothing changes unless the user
        // answers Yes.
        if ( MessageBox.Show ( this,Sprachtools.Translate("Der Periodenabschluss ist nicht widerrufbar\nMöchten Sie den Periodenabschluss jetzt starten?"),
          Sprachtools.S_Achtung,MessageBoxButtons.YesNo,MessageBoxIcon.Question ) == DialogResult.Yes )
        {
          // The corrected-return warning appears only for periods whose status is not Aktuell, and
          // the close then goes ahead anyway.
          if ( ausgewähltePeriode.PeriodeStatus != BPStatus.Aktuell )
            MessageBox.Show ( this,Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben und danach steuerrelevante Beträge gebucht haben\nmüssen Sie eine 'Berichtigte Anmeldung' nachreichen!"),
                              Sprachtools.S_Achtung,MessageBoxButtons.OK,MessageBoxIcon.Information );
          ausgewähltePeriode.PeriodeAbschliessen ();
          MessageBox.Show ( this,Sprachtools.Translate("Die Buchungsperiode wurde abgeschlossen!"),"",MessageBoxButtons.OK,MessageBoxIcon.Information );

          if (MessageBox.Show(this, Sprachtools.Translate("Sollen abgeschlossene Belege jetzt archiviert werden?"), Sprachtools.Translate("Belege archivieren"), MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            WaWiEinrichtung.GetEinrichtung().AlteBelegeArchivieren();
          }

          if (MessageBox.Show(this, Sprachtools.Translate("Sollen gedruckte Mahnungen jetzt archiviert werden?"), Sprachtools.Translate("Belege archivieren"), MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            MahnwesenEinrichtung mE = MahnwesenEinrichtung.GetMahnwesenEinrichtung();
            // The cutoff lies ArchivierenAb months before dbConn.GetDate(); with ArchivierenAb = 6
            // reminders older than six months before that date are covered.
            ZephirDate Bis = new ZephirDate(dbConn.GetDate().AddMonths(-mE.ArchivierenAb));
            mE.ArchiviereMahnungen(true, null, Bis);

          }
          // The list is searched again so the closed period shows its new state, then the
          // selection handler is run directly to reload the mask and buttons.
          ucSuchPanel.SucheBeginnen();
          PeriodeListView_SelectedIndexChanged(null, null);
        }
      }
      catch (Exception Ex)
      {
        // Any exception from the checks, the close or the archiving is reported here and is not
        // rethrown.
        ZephirEvents.Notification ( Ex );
      }
    }

    void PeriodeEntsperren()
    {
			if (!tsEntsperren.Enabled)
				return;

			// For Jahresanfang and Storno the period is unlocked exactly once either way, here or
			// by the check below; Archiviert and Vorperiode only show a message and are unlocked
			// only when BuchenEgalWannMöglich is set.
			switch ( ausgewähltePeriode.BuchungsArt )
      {
        case BuchungsArt.Jahresanfang:
          ZephirEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
          if (!FiBuParameter.BuchenEgalWannMöglich)
            ausgewähltePeriode.PeriodeEntsperren();
          break;
        case BuchungsArt.Archiviert:
          ZephirEvents.Notification(Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen."));
          break;
        case BuchungsArt.Vorperiode:
          ZephirEvents.Notification(Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden bitte führen Sie einen vorläufigen Jahreswechsel durch!"));
          break;
        case BuchungsArt.Storno:
          ZephirEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
          if (!FiBuParameter.BuchenEgalWannMöglich)
            ausgewähltePeriode.PeriodeEntsperren();
          break;

			}


			// With BuchenEgalWannMöglich every BuchungsArt is unlocked, including Archiviert and
			// Vorperiode.
			if ( FiBuParameter.BuchenEgalWannMöglich  )
				ausgewähltePeriode.PeriodeEntsperren();

			// Only the list row and the buttons are refreshed; the mask keeps showing the values
			// loaded before unlocking.
			UpdateListView();
			UpdateButtons();
		}

  

		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Returns true when there is nothing to save, either no selection or no changes, so
		/// callers can go on.
		/// </summary>
		protected override bool Speichern()
		{
			if (!tsSpeichern.Enabled)
				return false;

			if (ausgewähltePeriode == null)
				return true;

			//Mask tabpages are not considered, so manually check it
			if(!ValidateAllControls(tcFormular.SelectedTab))
				return false;
			
			if (ausgewähltePeriode.Modified == true)
			{
				try
				{
					// The edited values are copied into the object only here, just before saving,
					// so the object keeps its stored values until then.
					ausgewähltePeriode.PeriodeNr = this.tbPeriode.Value;
					ausgewähltePeriode.Bezeichnung = this.tbPeriodeBez.Text;

					ausgewähltePeriode.Save();
					ausgewähltePeriode.Modified = false;

					// The buttons are updated after Modified is reset, so Speichern and Verwerfen
					// become disabled again.
					UpdateButtons();
					UpdateListView();

					return true;
				}
				catch (Exception Ex)
				{
					ZephirEvents.Notification(Ex);
					return false;
				}
			}

      return true;

		}

		protected override void UpdateButtons()
		{
      if (this.ausgewähltePeriode != null)
      {
        this.tsBearbeiten.Enabled = !editiermodus;

        this.tsVerwerfen.Enabled = ausgewähltePeriode.Modified || ausgewähltePeriode.IsNew;
        this.tsSpeichern.Enabled = this.ausgewähltePeriode.Modified || this.ausgewähltePeriode.IsNew;
        // Closing needs an unlocked period whose status is not Folgeperiode.
        this.tsPeriodeEnde.Enabled = !ausgewähltePeriode.Gesperrt && (ausgewähltePeriode.PeriodeStatus == BPStatus.Aktuell || ausgewähltePeriode.PeriodeStatus != BPStatus.Folgeperiode);
        // In effect, unlocking is enabled for any locked period, except an archived one when
        // BuchenEgalWannMöglich is false.
        this.tsEntsperren.Enabled = ausgewähltePeriode.Gesperrt && ((!FiBuParameter.BuchenEgalWannMöglich && ausgewähltePeriode.BuchungsArt != BuchungsArt.Archiviert) || FiBuParameter.BuchenEgalWannMöglich);
      }
			else
			{
				this.tsBearbeiten.Enabled = false;
				this.tsVerwerfen.Enabled = false;
				this.tsSpeichern.Enabled = false;
				this.tsPeriodeEnde.Enabled = false;
				this.tsEntsperren.Enabled = false;

			}
		}

    /// <summary>
    /// Looks up the list row by the period's ID and rewrites its eight columns from the object; if
    /// no row carries that ID, nothing changes.
    /// </summary>
    public void UpdateListView()
    {
      ListViewItem Lvi = ucSuchPanel.PeriodeListView.FindByTag(ausgewähltePeriode.ID);

      if (Lvi != null)
      {
        // Pads the row with empty sub-items up to the column count; for example, a row with one
        // sub-item in an eight-column list gets seven more.
        while(Lvi.SubItems.Count < this.ucSuchPanel.PeriodeListView.Columns.Count)
          Lvi.SubItems.Add("");

        Lvi.SubItems[0].Text = ausgewähltePeriode.PeriodeNr.ToString();
        Lvi.SubItems[1].Text = ausgewähltePeriode.Bezeichnung;
        Lvi.SubItems[2].Text = ausgewähltePeriode.Monat.ToString();
        Lvi.SubItems[3].Text = ausgewähltePeriode.Jahr.ToString();

        Lvi.SubItems[4].Text = ausgewähltePeriode.PeriodeStatus.Bezeichnung;
        Lvi.SubItems[5].Text = ausgewähltePeriode.Gesperrt ? Sprachtools.S_Ja : "-";
        Lvi.SubItems[6].Text = ausgewähltePeriode.Jahresabschluss.Bezeichnung;
        Lvi.SubItems[7].Text = ausgewähltePeriode.DatumPeriodenAbschluss != null ? ausgewähltePeriode.DatumPeriodenAbschluss.Date.ToShortDateString() : "";
      }




    }

    protected override void Verwerfen()
    {
      if (!tsVerwerfen.Enabled)
        return;

        // Discarding reloads the mask from the unchanged object, which throws away the edits still
        // held in the controls.
        if (ausgewähltePeriode != null && ausgewähltePeriode.Modified)
        {
          MaskenLaden();
          ausgewähltePeriode.Modified = false;
          this.ucSuchPanel.PeriodeListView.Focus();
        }
        Editiermodus(false);

      UpdateButtons();
    }

    #endregion

    #region Ereignisse

		/// <summary>
		/// Routes the two period-specific buttons to their handlers and passes every other button
		/// to the base form.
		/// </summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == tsEntsperren)
				PeriodeEntsperren();
      else if (e.ClickedItem == tsPeriodeEnde)
        PeriodeAbschliessen();
      else
				base.OnToolstripItemClick(e);

    }

    /// <summary>
    /// Activating a list item, for example by double-click, switches straight to edit mode.
    /// </summary>
    void PeriodeListView_ItemActivated(object sender, System.EventArgs e)
    {
      Bearbeiten();
    }

    /// <summary>
    /// A false Speicherabfrage cancels the switch, and the previous period object stays selected.
    /// </summary>
    void PeriodeListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {

      if ( Speicherabfrage () == false )
        return;

      if ( ucSuchPanel.PeriodeListView.SelectedItems.Count > 0 )
      {
        // Edit mode is left only when pageflag is false.
        if ( pageflag == false )
          Editiermodus ( false );

        // Only the first selected item counts, and its Tag must hold the period's int ID; a new
        // BuchungPeriode is built from it on every selection change.
        int PeriodenId = (int)ucSuchPanel.PeriodeListView.Items[ucSuchPanel.PeriodeListView.SelectedIndices[0]].Tag;

        ausgewähltePeriode = new BuchungPeriode(user, PeriodenId);

				MaskenLaden();
      }

      else
        KeinePeriodeAusgewählt();

      UpdateButtons();


    }

    #endregion

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer component container before the base form releases its own resources.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Vom Windows Form Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PeriodenabschlussFormular));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.contextMenu1 = new System.Windows.Forms.ContextMenu();
      this.neueBuchung = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.neuePeriode = new System.Windows.Forms.MenuItem();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabPeriode = new System.Windows.Forms.TabPage();
      this.gbPeriode = new System.Windows.Forms.GroupBox();
      this.dateAbschluss = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbKasseUsr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.tbKasseAll = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucBuchPeriode = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbSitzUsr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.tbSitzAll = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBelegeUsr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.tbBelegeAll = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.tbPeriode = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbPeriodeBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBearbeiterE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tsPeriodeEnde = new System.Windows.Forms.ToolStripButton();
      this.tsEntsperren = new System.Windows.Forms.ToolStripButton();
      this.tsAktuell = new System.Windows.Forms.ToolStripButton();
      this.tsBerichtigt = new System.Windows.Forms.ToolStripButton();
      this.tsVorperiode = new System.Windows.Forms.ToolStripButton();
      this.ucSuchPanel = new WindowsControlLibrary.PeriodenabschlussSuchPanel();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.tcFormular.SuspendLayout();
      this.tabPeriode.SuspendLayout();
      this.gbPeriode.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(280, 424);
      this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
      // 
      // imageList
      // 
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
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(368, 424);
      this.buErweitern.Size = new System.Drawing.Size(38, 24);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(192, 424);
      this.buOK.Size = new System.Drawing.Size(80, 24);
      // 
      // imageList1
      // 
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
      // 
      // contextMenu1
      // 
      this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.neueBuchung,
            this.menuItem2,
            this.neuePeriode,
            this.menuItem1});
      // 
      // neueBuchung
      // 
      this.neueBuchung.DefaultItem = true;
      this.neueBuchung.Index = 0;
      this.neueBuchung.Text = "Neue Buchung";
      // 
      // menuItem2
      // 
      this.menuItem2.Index = 1;
      this.menuItem2.Text = "-";
      // 
      // neuePeriode
      // 
      this.neuePeriode.Index = 2;
      this.neuePeriode.Text = "Neue Periode";
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 3;
      this.menuItem1.Text = "Neue Buchung";
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // tcFormular
      // 
      this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.tcFormular.ControlGuid = new System.Guid("a9ce06ae-573d-4e2c-bdb8-1aa6bc83b303");
      this.tcFormular.Controls.Add(this.tabPeriode);
      this.tcFormular.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.tcFormular.Location = new System.Drawing.Point(424, 56);
      this.tcFormular.Name = "tcFormular";
      this.tcFormular.SelectedIndex = 0;
      this.tcFormular.Size = new System.Drawing.Size(472, 396);
      this.tcFormular.TabIndex = 1;

      // 
      // tabPeriode
      // 
      this.tabPeriode.Controls.Add(this.gbPeriode);
      this.tabPeriode.Location = new System.Drawing.Point(4, 24);
      this.tabPeriode.Name = "tabPeriode";
      this.tabPeriode.Size = new System.Drawing.Size(464, 368);
      this.tabPeriode.TabIndex = 1;
      this.tabPeriode.Text = "Buchungsperiode";
      // 
      // gbPeriode
      // 
      this.gbPeriode.Controls.Add(this.dateAbschluss);
      this.gbPeriode.Controls.Add(this.label7);
      this.gbPeriode.Controls.Add(this.tbKasseUsr);
      this.gbPeriode.Controls.Add(this.tbKasseAll);
      this.gbPeriode.Controls.Add(this.label9);
      this.gbPeriode.Controls.Add(this.ucBuchPeriode);
      this.gbPeriode.Controls.Add(this.label2);
      this.gbPeriode.Controls.Add(this.label6);
      this.gbPeriode.Controls.Add(this.tbSitzUsr);
      this.gbPeriode.Controls.Add(this.tbSitzAll);
      this.gbPeriode.Controls.Add(this.label4);
      this.gbPeriode.Controls.Add(this.tbBelegeUsr);
      this.gbPeriode.Controls.Add(this.tbBelegeAll);
      this.gbPeriode.Controls.Add(this.tbPeriode);
      this.gbPeriode.Controls.Add(this.label5);
      this.gbPeriode.Controls.Add(this.label34);
      this.gbPeriode.Controls.Add(this.label30);
      this.gbPeriode.Controls.Add(this.tbPeriodeBez);
      this.gbPeriode.Controls.Add(this.label8);
      this.gbPeriode.Controls.Add(this.label1);
      this.gbPeriode.Controls.Add(this.tbBearbeiterE);
      this.gbPeriode.Controls.Add(this.label3);
      this.gbPeriode.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbPeriode.Location = new System.Drawing.Point(0, 0);
      this.gbPeriode.Name = "gbPeriode";
      this.gbPeriode.Size = new System.Drawing.Size(464, 368);
      this.gbPeriode.TabIndex = 0;
      this.gbPeriode.TabStop = false;
      // 
      // dateAbschluss
      // 
      this.dateAbschluss.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dateAbschluss.Location = new System.Drawing.Point(136, 119);
      this.dateAbschluss.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateAbschluss.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dateAbschluss.Name = "dateAbschluss";
      this.dateAbschluss.Size = new System.Drawing.Size(88, 21);
      this.dateAbschluss.TabIndex = 3;
      this.dateAbschluss.Uhrzeit = System.TimeSpan.Parse("00:00:00");
      this.dateAbschluss.Uhrzeitmöglich = false;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(241, 246);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(136, 24);
      this.label7.TabIndex = 52;
      this.label7.Text = "von anderen Benutzern";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbKasseUsr
      // 
      this.tbKasseUsr.BackColor = System.Drawing.SystemColors.Window;
      this.tbKasseUsr.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKasseUsr.Location = new System.Drawing.Point(380, 247);
      this.tbKasseUsr.MaxLength = 11;
      this.tbKasseUsr.Name = "tbKasseUsr";
      this.tbKasseUsr.Size = new System.Drawing.Size(66, 21);
      this.tbKasseUsr.TabIndex = 10;
      // 
      // tbKasseAll
      // 
      this.tbKasseAll.BackColor = System.Drawing.SystemColors.Window;
      this.tbKasseAll.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKasseAll.Location = new System.Drawing.Point(136, 247);
      this.tbKasseAll.MaxLength = 11;
      this.tbKasseAll.Name = "tbKasseAll";
      this.tbKasseAll.Size = new System.Drawing.Size(66, 21);
      this.tbKasseAll.TabIndex = 9;
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(8, 247);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(130, 21);
      this.label9.TabIndex = 49;
      this.label9.Text = "Offene Kassenblätter";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucBuchPeriode
      // 
      this.ucBuchPeriode.BuchPeriode = null;
      this.ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.ucBuchPeriode.Location = new System.Drawing.Point(136, 23);
      this.ucBuchPeriode.Name = "ucBuchPeriode";
      this.ucBuchPeriode.PeriodeID = 0;
      this.ucBuchPeriode.Protected = false;
      this.ucBuchPeriode.Size = new System.Drawing.Size(310, 24);
      this.ucBuchPeriode.TabIndex = 0;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(241, 214);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(136, 24);
      this.label2.TabIndex = 47;
      this.label2.Text = "von anderen Benutzern";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(241, 182);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(136, 24);
      this.label6.TabIndex = 46;
      this.label6.Text = "von anderen Benutzern";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // tbSitzUsr
      // 
      this.tbSitzUsr.BackColor = System.Drawing.SystemColors.Window;
      this.tbSitzUsr.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSitzUsr.Location = new System.Drawing.Point(380, 215);
      this.tbSitzUsr.MaxLength = 11;
      this.tbSitzUsr.Name = "tbSitzUsr";
      this.tbSitzUsr.Size = new System.Drawing.Size(66, 21);
      this.tbSitzUsr.TabIndex = 8;
      // 
      // tbSitzAll
      // 
      this.tbSitzAll.BackColor = System.Drawing.SystemColors.Window;
      this.tbSitzAll.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSitzAll.Location = new System.Drawing.Point(136, 215);
      this.tbSitzAll.MaxLength = 11;
      this.tbSitzAll.Name = "tbSitzAll";
      this.tbSitzAll.Size = new System.Drawing.Size(66, 21);
      this.tbSitzAll.TabIndex = 7;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(8, 215);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(130, 21);
      this.label4.TabIndex = 42;
      this.label4.Text = "Offene Sitzungen";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBelegeUsr
      // 
      this.tbBelegeUsr.BackColor = System.Drawing.SystemColors.Window;
      this.tbBelegeUsr.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBelegeUsr.Location = new System.Drawing.Point(380, 183);
      this.tbBelegeUsr.MaxLength = 11;
      this.tbBelegeUsr.Name = "tbBelegeUsr";
      this.tbBelegeUsr.Size = new System.Drawing.Size(66, 21);
      this.tbBelegeUsr.TabIndex = 6;
      // 
      // tbBelegeAll
      // 
      this.tbBelegeAll.BackColor = System.Drawing.SystemColors.Window;
      this.tbBelegeAll.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBelegeAll.Location = new System.Drawing.Point(136, 182);
      this.tbBelegeAll.MaxLength = 11;
      this.tbBelegeAll.Name = "tbBelegeAll";
      this.tbBelegeAll.Size = new System.Drawing.Size(66, 21);
      this.tbBelegeAll.TabIndex = 5;
      // 
      // tbPeriode
      // 
      this.tbPeriode.BackColor = System.Drawing.SystemColors.Window;
      this.tbPeriode.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbPeriode.Location = new System.Drawing.Point(136, 55);
      this.tbPeriode.MaxLength = 11;
      this.tbPeriode.Name = "tbPeriode";
      this.tbPeriode.Size = new System.Drawing.Size(64, 21);
      this.tbPeriode.TabIndex = 1;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(8, 183);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(130, 21);
      this.label5.TabIndex = 30;
      this.label5.Text = "Ungebuchte Belege";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label34
      // 
      this.label34.Location = new System.Drawing.Point(8, 154);
      this.label34.Name = "label34";
      this.label34.Size = new System.Drawing.Size(112, 21);
      this.label34.TabIndex = 12;
      this.label34.Text = "Abgeschlossen von";
      this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label30
      // 
      this.label30.Location = new System.Drawing.Point(8, 87);
      this.label30.Name = "label30";
      this.label30.Size = new System.Drawing.Size(96, 21);
      this.label30.TabIndex = 10;
      this.label30.Text = "Bezeichnung";
      this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbPeriodeBez
      // 
      this.tbPeriodeBez.BackColor = System.Drawing.SystemColors.Window;
      this.tbPeriodeBez.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbPeriodeBez.Location = new System.Drawing.Point(136, 87);
      this.tbPeriodeBez.MaxLength = 32767;
      this.tbPeriodeBez.Name = "tbPeriodeBez";
      this.tbPeriodeBez.Size = new System.Drawing.Size(310, 21);
      this.tbPeriodeBez.TabIndex = 2;
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(8, 58);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(102, 21);
      this.label8.TabIndex = 7;
      this.label8.Text = "Periodennummer";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 23);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(130, 21);
      this.label1.TabIndex = 0;
      this.label1.Text = "Monat/Jahr";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBearbeiterE
      // 
      this.tbBearbeiterE.BackColor = System.Drawing.SystemColors.Window;
      this.tbBearbeiterE.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBearbeiterE.Location = new System.Drawing.Point(136, 151);
      this.tbBearbeiterE.MaxLength = 32767;
      this.tbBearbeiterE.Name = "tbBearbeiterE";
      this.tbBearbeiterE.Size = new System.Drawing.Size(310, 21);
      this.tbBearbeiterE.TabIndex = 4;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(8, 119);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(118, 21);
      this.label3.TabIndex = 5;
      this.label3.Text = "Abschlussdatum";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tsPeriodeEnde
      // 
      this.tsPeriodeEnde.AutoSize = false;
      this.tsPeriodeEnde.Image = ((System.Drawing.Image)(resources.GetObject("tsPeriodeEnde.Image")));
      this.tsPeriodeEnde.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsPeriodeEnde.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsPeriodeEnde.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsPeriodeEnde.Name = "tsPeriodeEnde";
      this.tsPeriodeEnde.Size = new System.Drawing.Size(70, 36);
      this.tsPeriodeEnde.Text = "Abschluss";
      this.tsPeriodeEnde.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsPeriodeEnde.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      // 
      // tsEntsperren
      // 
      this.tsEntsperren.AutoSize = false;
      this.tsEntsperren.Image = ((System.Drawing.Image)(resources.GetObject("tsEntsperren.Image")));
      this.tsEntsperren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsEntsperren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsEntsperren.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsEntsperren.Name = "tsEntsperren";
      this.tsEntsperren.Size = new System.Drawing.Size(70, 36);
      this.tsEntsperren.Text = "Entsperren";
      this.tsEntsperren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsEntsperren.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      // 
      // tsAktuell
      // 
      this.tsAktuell.AutoSize = false;
      this.tsAktuell.Image = ((System.Drawing.Image)(resources.GetObject("tsAktuell.Image")));
      this.tsAktuell.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsAktuell.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsAktuell.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsAktuell.Name = "tsAktuell";
      this.tsAktuell.Size = new System.Drawing.Size(70, 36);
      this.tsAktuell.Text = "Aktuell";
      this.tsAktuell.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsAktuell.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      // 
      // tsBerichtigt
      // 
      this.tsBerichtigt.AutoSize = false;
      this.tsBerichtigt.Image = ((System.Drawing.Image)(resources.GetObject("tsBerichtigt.Image")));
      this.tsBerichtigt.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsBerichtigt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsBerichtigt.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsBerichtigt.Name = "tsBerichtigt";
      this.tsBerichtigt.Size = new System.Drawing.Size(70, 36);
      this.tsBerichtigt.Text = "Berichtigt";
      this.tsBerichtigt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsBerichtigt.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      // 
      // tsVorperiode
      // 
      this.tsVorperiode.AutoSize = false;
      this.tsVorperiode.Image = ((System.Drawing.Image)(resources.GetObject("tsVorperiode.Image")));
      this.tsVorperiode.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsVorperiode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsVorperiode.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsVorperiode.Name = "tsVorperiode";
      this.tsVorperiode.Size = new System.Drawing.Size(70, 36);
      this.tsVorperiode.Text = "Vorperiode";
      this.tsVorperiode.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsVorperiode.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      // 
      // ucSuchPanel
      // 
      this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
      this.ucSuchPanel.AutomatischeSuche = true;
      this.ucSuchPanel.DisplayMax = 5000;
      this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
      this.ucSuchPanel.Name = "ucSuchPanel";
      this.ucSuchPanel.ProtectedSperre = true;
      this.ucSuchPanel.Size = new System.Drawing.Size(416, 396);
      this.ucSuchPanel.SucheBeimStart = true;
      this.ucSuchPanel.TabIndex = 47;
      // 
      // PeriodenabschlussFormular
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(896, 453);
      this.Controls.Add(this.ucSuchPanel);
      this.Controls.Add(this.tcFormular);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "PeriodenabschlussFormular";
      this.Text = "Periodenabschluss";
      this.Controls.SetChildIndex(this.tcFormular, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.ucSuchPanel, 0);
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.tcFormular.ResumeLayout(false);
      this.tabPeriode.ResumeLayout(false);
      this.gbPeriode.ResumeLayout(false);
      this.gbPeriode.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
