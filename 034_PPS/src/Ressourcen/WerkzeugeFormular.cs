/*
 * Edits tool records in a form that pairs a search list on the left with a five-tab detail mask on
 * the right. Selecting a list row loads a Werkzeug by the int ID in the row's Tag. MaskenLaden
 * then copies fields only into the visible tab, unless the bearbeiten flag makes it fill every
 * tab. The toolbar overrides Neu, Bearbeiten, Speichern, Verwerfen and Löschen drive the record.
 * Speichern reads values back through DatenAusDialog, saves, and rewrites the list row with
 * UpdateListView. The inserting flag mutes the list selection handler while the form changes the
 * list itself, and UpdateButtons recomputes toolbar state after each action.
 */
using PPS.Organisationseinheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using DatabaseLibrary;
using PPS.Stammdaten;
using WindowsControlLibrary.Logging;
using PPS.Planung.Technologien;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using PPS.Planung.Technologien.Logging;
using PPS.Enumerations;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Built on ZephirBaseForm with licence type PPS and key "51". The fields editiermodus,
	/// pageflag and user, the toolbar buttons and the change-tracking helpers used below all come
	/// from that base class.
	/// </summary>
	public class WerkzeugeFormular : ZephirBaseForm
	{
		/// <summary>
		/// Set while the form inserts or rewrites list rows itself. While true,
		/// WerkzeugeListView_SelectedIndexChanged does nothing and Neu returns at once, so those
		/// list changes neither prompt Speicherabfrage nor reload a record.
		/// </summary>
		private bool inserting			= false;
		/// <summary>
		/// Set by Neu and Bearbeiten, cleared by Verwerfen and KeinWerkzeugAusgewählt. While true,
		/// MaskenLaden fills every tab instead of only the selected one, so DatenAusDialog reads
		/// current values from all of them.
		/// </summary>
		private bool bearbeiten			= false;

		/// <summary>
		/// Search-mode flag; it is passed to InitZephirBaseClass and to PrepareButtons.
		/// </summary>
		private bool suche				= false;
		/// <summary>
		/// Record shown in the mask. It is null when no list row is selected and an unsaved new
		/// Werkzeug after Neu.
		/// </summary>
		private Werkzeug aktWerkzeug	= null;
		private string währung;
		/// <summary>
		/// Reads the currency short name of the current user's Mandant on first access and returns
		/// the cached string afterwards.
		/// </summary>
		private string WährungBez
		{
			get
			{
				if(this.währung == null)
				{
					this.währung = User.Current.Mandant.Währung.Kurzbez;
				}
				return this.währung;
			}
		}
		private ZephirEinrichtung einrichtung;
		/// <summary>
		/// Calls ZephirEinrichtung.GetEinrichtung on first access and reuses that object
		/// afterwards; einrichtenPPS reads its decimal settings through it.
		/// </summary>
		private ZephirEinrichtung AktEinrichtung
		{
			get 
			{
				if(this.einrichtung != null)
				{
					return einrichtung;
				}
				else
				{
					return einrichtung = ZephirEinrichtung.GetEinrichtung();
				}
			}
		}


		/// <summary>
		/// Created in Initialize rather than in InitializeComponent; OnToolbarButtonClick
		/// recognises it by this reference.
		/// </summary>
		private System.Windows.Forms.ToolBarButton		buMeldung;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPageStammdaten;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel labBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel labSeriennummer;
		private System.Windows.Forms.TabPage tabPageFaktura;
		private System.Windows.Forms.GroupBox groupBox6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.TabPage tabPageInfo;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSerienNummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl2;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAngelegtAm;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateLetzteAenderung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMatchCode;
		private PPS.Ressourcen.WerkzeugeSuchPanel werkzeugeSuchPanel1;
		private WindowsControlLibrary.Strukturen.StrukturenPicker ucTyp;
		private WindowsControlLibrary.Strukturen.StrukturenPicker ucUntertyp;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBeschrbeibung;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenFix;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobStatus;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGültigBis;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGültigVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBeschrbeibungHistory;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVersion;
		private FiBuModul.Kostenstelle.KostenstellePicker ucKSTPicker;
		private WindowsControlLibrary.BaseControls.ZephirLabel label65;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTS;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenTA;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private PPS.Ressourcen.OrganisationseinheitPicker ucWerkbereich;
		private PPS.Ressourcen.MeldungControl ucMeldung;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TabPage tabDokumente;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
		private WindowsControlLibrary.SpecialControls.PictureHolder ucWerkzeugbild;
		private System.Windows.Forms.TabPage tabAufträge;
		private PPS.Ressourcen.Auftragsverfolgung ucAuftragsverfolgung;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVorlaufBestellung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label40;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVorlaufBereitstellung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateStillgelegt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label39;

		/// <summary>
		/// With suche true the form runs in search mode, and nummer is passed to the search panel
		/// as the preselection for the first search.
		/// </summary>
		public WerkzeugeFormular(bool suche, string nummer) : base(LizenzTyp.PPS, "51")
		{
			this.user = User.Current;
			Initialize(suche, nummer);
		}
	
		/// <summary>
		/// Normal mode with no preselection.
		/// </summary>
		public WerkzeugeFormular() : base(LizenzTyp.PPS, "51")
		{
			this.user = User.Current;
			Initialize(false, null);
		}
		
		/// <summary>
		/// InitializeComponent must run before InitZephirBaseClass, which registers the search
		/// panel and the tab control with the base form. With no logged-on user, setup stops right
		/// after that, and the search, the Meldungen button, the picker settings and the list event
		/// handlers are never set up.
		/// </summary>
		private void Initialize(bool suche,string nummer)
		{
			this.suche = suche;
			InitializeComponent();

			// Tabellensteuerung registrieren
			this.InitZephirBaseClass(this.werkzeugeSuchPanel1, this.tabControl2, suche);

			if(Benutzerverwaltung.User.Current == null)
			{
				return;
			}
			// The panel gets the user before VorauswahlSetzen and SucheBeginnen, so the first
			// search runs for that user with nummer preselected.
			this.werkzeugeSuchPanel1.User = Benutzerverwaltung.User.Current;
			this.werkzeugeSuchPanel1.VorauswahlSetzen(nummer);
			this.werkzeugeSuchPanel1.SucheBeginnen();
			this.werkzeugeSuchPanel1.SuchfeldFokussieren();
			this.user = this.user;

			// The new button takes the first image of imageList1, which is added to the base image
			// list, and is inserted at toolbar position 6.
			buMeldung		    = new ToolBarButton("Meldungen");
			this.buMeldung.ImageIndex = base.AddImageToImageList(this.imageList1.Images[0]);
			this.toolBar.Buttons.Insert(6, this.buMeldung);


			DocPfad pfad = new DocPfad(this.user);
			this.docControl.Initialize("PPSRessourcenDokumente");
			this.docControl.TreeViewVisible = true;

			// Clears the mask, then sets the buttons and the read-only state while no record is
			// loaded yet.
			LeereMaskeLaden(this.tabControl2);
			UpdateButtons();
			this.Editiermodus(false);

			this.ucTyp.IsRoot = true;
			this.ucKSTPicker.user = Benutzerverwaltung.User.Current;
			this.ucTyp.User = Benutzerverwaltung.User.Current;
			this.ucUntertyp.User = Benutzerverwaltung.User.Current;
			this.ucKSTPicker.TextBoxVisible = true;
			this.ucKSTPicker.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;

			// Both lead-time controls offer only time units.
			this.ucVorlaufBereitstellung.EinheitKategorie = EinheitKategorie.Zeit;
			this.ucVorlaufBestellung.EinheitKategorie = EinheitKategorie.Zeit;

			// DropDownList allows only a choice among the RessourcenStatus values and no free
			// text.
			this.cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobStatus.Items.Clear();
			this.cobStatus.Items.AddRange(RessourcenStatus.GetValues());
			this.ucTyp.IsRoot = true;
			this.ucTyp.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.RWerkzeuge;
			this.ucUntertyp.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.RWerkzeuge;
			this.ucWerkbereich.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.Werkbereich;
			this.ucUntertyp.BuSuchenVisible = true;

			// Installs change tracking on the controls under tabControl2; ucAuftragsverfolgung is
			// taken out of it again at the end of this method.
			base.ChangedHandlerInstallieren(this.tabControl2);
			this.werkzeugeSuchPanel1.ActiveListView.SelectedIndexChanged += new EventHandler(WerkzeugeListView_SelectedIndexChanged);
			this.werkzeugeSuchPanel1.ActiveListView.ItemActivate += new EventHandler(WerkzeugeListView_ItemActivate);
			// Runs after InitializeComponent, so the decimal formats replace the empty Format
			// strings set by the designer.
			this.einrichtenPPS();
			this.ucMeldung.SetEditable(this.editiermodus);
			this.ChangedHandlerDeinstallieren(this.ucAuftragsverfolgung);

			// buÄnderungen is shown here; the list selection later enables or disables its first
			// drop-down entry.
			this.buÄnderungen.Visible = true;

		}

		#region ListViewEvents

		/// <summary>
		/// Activating a row switches into edit mode for the record that the selection change has
		/// already loaded.
		/// </summary>
		private void WerkzeugeListView_ItemActivate(object sender, System.EventArgs e)
		{
			this.Bearbeiten();
		}

		/// <summary>
		/// Skipped while inserting is set. If Speicherabfrage returns false, the handler stops and
		/// the current record stays. Otherwise the first selected row is loaded; with no selection
		/// the mask is cleared and the first buÄnderungen entry is disabled.
		/// </summary>
		private void WerkzeugeListView_SelectedIndexChanged(object sender, EventArgs e)
		{	
			if(this.inserting == false)
			{
				if(Speicherabfrage() == false)
				{
					return;
				}

				if(this.werkzeugeSuchPanel1.ActiveListView.SelectedItems.Count > 0)
				{
					// Tag must hold a boxed int; any other content throws InvalidCastException at
					// this cast.
					this.WerkzeugeLaden((int)this.werkzeugeSuchPanel1.ActiveListView.Items[this.werkzeugeSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
					this.buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
				}
				else
				{
					KeinWerkzeugAusgewählt();
					this.buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
				}
				this.UpdateButtons();
			}	
		}

		/// <summary>
		/// Leaves the current edit, reads the Werkzeug with this id from the database, hands it to
		/// the order tracking control and refills the mask. If the inherited pageflag is set,
		/// QueryEditmode is called on the new record right away. An ApplicationException turns edit
		/// mode off and is shown to the user. pageflag goes back to false both after success and
		/// after that exception.
		/// </summary>
		private void WerkzeugeLaden(int id)
		{
			try
			{
				BearbeitenVerlassen(false);

				// neues Werkzeug aus DB holen:
				this.aktWerkzeug = new Werkzeug(id);

				// Darstellung auf ResourceAuftragsverfolgung-Control anpassen.
				this.ucAuftragsverfolgung.Ressource = this.aktWerkzeug;

				this.MaskenLaden();

				if(pageflag == true)
				{
					this.aktWerkzeug.QueryEditmode();
				}
			}
			catch(ApplicationException ex)
			{
				this.Editiermodus(false);
				ZephirEvents.Notification(ex);
			}
			this.pageflag = false;
		}

		#endregion

		#region Menüaktionen

		/// <summary>
		/// The base class handles the standard buttons first. The Meldungen button calls Bearbeiten
		/// and opens message entry only if ucMeldung is initialised. MaskenLaden initialises it
		/// through Init when the Information tab is shown or bearbeiten is set.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick (e);

			if(e.Button == buMeldung)
			{
				this.Bearbeiten();
				if(this.ucMeldung.IsInited)
				{
					this.ucMeldung.MeldungEingeben();
				}
			}
		}

		/// <summary>
		/// Returns aktWerkzeug, which is null when no row is selected.
		/// </summary>
		public Werkzeug GewaehltesWerkzeug
		{
			get
			{
				return aktWerkzeug;
			}
		}

		/// <summary>
		/// Leaves edit mode and clears the whole form unless pageflag is set. It then drops the
		/// record from the mask and from the order tracking control.
		/// </summary>
		private void KeinWerkzeugAusgewählt()
		{
			BearbeitenVerlassen(true);
			if(this.pageflag == false)
				LeereMaskeLaden(this);
			bearbeiten = false;
			aktWerkzeug = null;
			this.ucAuftragsverfolgung.Ressource	= null;
			UpdateButtons();
		}
		#endregion

		/// <summary>
		/// Gives the base class access to the current record; Löschen also reads the record through
		/// this property.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return aktWerkzeug;
			}
		}

		#region Maskensteuerung

		/// <summary>
		/// Cost fields use the numeric "n" format with the configured decimals for PPS unit prices.
		/// For example, EinzelpreiseNKS_PPS = 2 gives "n2", so 1234.5 shows as 1,234.50 under an
		/// en-US culture. Lead-time controls are limited to ZeitangabenNKS decimals.
		/// </summary>
		private void einrichtenPPS()
		{
			this.tbKostenFix.Format			= "n"+this.AktEinrichtung.EinzelpreiseNKS_PPS;
			this.tbKostenTA.Format			= "n"+this.AktEinrichtung.EinzelpreiseNKS_PPS;
			this.tbKostenTS.Format			= "n"+this.AktEinrichtung.EinzelpreiseNKS_PPS;
			this.ucVorlaufBereitstellung.MaxNachkommaStellen = this.AktEinrichtung.ZeitangabenNKS;
			this.ucVorlaufBestellung.MaxNachkommaStellen = this.AktEinrichtung.ZeitangabenNKS;
		}

		/// <summary>
		/// Applies only to the tool list. It removes the base separator and, when a record is
		/// loaded, appends a separator and a Verwendung entry.
		/// </summary>
		protected override void OnContextMenuAnpassen(ZephirListView lv)
		{
			if(this.werkzeugeSuchPanel1.ActiveListView == lv)
			{
				this.itemMenu.MenuItems.Remove(this.miSeparator3);
				if(aktWerkzeug != null)
				{
					this.itemMenu.MenuItems.Add("-");
					this.itemMenu.MenuItems.Add("Verwendung", new EventHandler(this.miVerwendung_Click));
				}
			}
		}


		/// <summary>
		/// Opens a modal usage dialog for the record's RessourcenHeaderID. The menu entry exists
		/// only while aktWerkzeug is non-null.
		/// </summary>
		private void miVerwendung_Click(object sender, EventArgs e)
		{
			
			RessourcenVerwendungsDlg frm = new RessourcenVerwendungsDlg(this.aktWerkzeug.RessourcenHeaderID);
			frm.ShowDialog();
		}

		/// <summary>
		/// Points the document control at the record's RessourcenHeaderID and its number, using the
		/// PPS_Ressourcen path of the user's DocPfad. It is called from MaskenLaden only while
		/// aktWerkzeug is non-null.
		/// </summary>
		private void InitDokumente()
		{
			DocPfad pfad = new DocPfad(user);
			this.docControl.Activate(aktWerkzeug.RessourcenHeaderID, aktWerkzeug.Nummer.ToString(), pfad.PPS_Ressourcen, 1);			
		}

		/// <summary>
		/// Outside edit mode, tabs are filled on demand, so switching tabs loads the newly visible
		/// page. In edit mode all tabs are already filled, and reloading would overwrite input that
		/// is not yet saved.
		/// </summary>
		private void tabControl2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(editiermodus == false)
				MaskenLaden();
		}
		

		/// <summary>
		/// Save and discard are enabled only when a record exists and is modified or new.
		/// </summary>
		protected override void UpdateButtons()
		{
			bool aktiv = (aktWerkzeug != null) && (this.aktWerkzeug.Modified || this.aktWerkzeug.IsNew);

			this.buVerwerfen.Enabled	= aktiv;
			this.buSpeichern.Enabled	= aktiv;
			this.buBearbeiten.Enabled	= (aktWerkzeug != null) && this.editiermodus==false;
			// Meldung starts Bearbeiten, so it needs the edit right (and the licence) as Bearbeiten does.
			this.buMeldung.Enabled		= aktWerkzeug != null && HatRecht(RoleAccess.Edit);


			// With a list row selected, buBearbeiten is reassigned to depend on edit mode alone,
			// replacing the value set above. buNeu then requires a loaded record. Without a
			// selection, only Neu stays enabled.
			if(this.werkzeugeSuchPanel1.ActiveListView.SelectedItems.Count > 0)
			{
				this.buLöschen.Enabled		= (aktWerkzeug != null) && !this.aktWerkzeug.IsNew;
				this.buBearbeiten.Enabled	= this.editiermodus==false;
				this.buNeu.Enabled			= (aktWerkzeug != null);
				this.buKopieren.Enabled		= (aktWerkzeug != null) && this.editiermodus==false;
			}
			else
			{
				this.buBearbeiten.Enabled	= false;
				this.buLöschen.Enabled		= false;
				this.buNeu.Enabled			= true;
				this.buKopieren.Enabled		= false;
			}
			// PrepareButtons runs after all states here are set and receives the search-mode flag.
			base.PrepareButtons(this.suche);
		}


		/// <summary>
		/// editiermodus is held false while the controls are written and is restored from egal at
		/// the end. The Information tab uses that saved value for ucMeldung.
		/// </summary>
		protected override void MaskenLaden()
		{
			bool egal = editiermodus;
			editiermodus = false;

			// Maskensteuerung
			if(aktWerkzeug != null)
			{
				// Each block runs for its own selected tab, or for all tabs when bearbeiten is
				// set. For example, with Faktura selected outside editing, only the cost centre,
				// lead times and costs are written.
				if(this.tabControl2.SelectedTab == this.tabPageStammdaten || bearbeiten == true)
				{
					// Kopfdaten - Anzeigesteuerung
					this.tbBezeichnung.Text				= aktWerkzeug.Bezeichnung;
					this.tbNummer.Text					= aktWerkzeug.Nummer;
					this.tbMatchCode.Text				= aktWerkzeug.MatchCode;
					this.dateAngelegtAm.Value			= aktWerkzeug.AngelegtAm;
					this.dateLetzteAenderung.ZephirValue	= aktWerkzeug.LetzteÄnderung;
					this.rtbBeschrbeibung.Rtf			= aktWerkzeug.BeschreibungRTF;

					this.tbSerienNummer.Text			= aktWerkzeug.SerienNummer;
					this.rtbBeschrbeibungHistory.Rtf	= aktWerkzeug.BeschreibungHistoryRTF;
					this.cobStatus.SelectedItem			= aktWerkzeug.StatusRessource;
					this.dateGültigBis.ZephirValue		= aktWerkzeug.GültigBis;
					this.dateGültigVon.ZephirValue		= aktWerkzeug.GültigVon;
					this.tbVersion.Value				= aktWerkzeug.Version;

					// DateTime.MinValue means no shutdown date and shows as an empty picker;
					// DatenAusDialog maps an empty picker back to MinValue.
					this.dateStillgelegt.ZephirValue		= (aktWerkzeug.Stillgelegt == DateTime.MinValue) ? null : new ZephirDate(aktWerkzeug.Stillgelegt);

					// Typ shows its Root structure while UnterTyp shows its own StrukturID. A null
					// Typ or UnterTyp leaves that picker's earlier value as it is.
					if(aktWerkzeug.Typ != null)
					{
						this.ucTyp.StrukturenID = aktWerkzeug.Typ.Root;
					}
					if(aktWerkzeug.UnterTyp != null)
					{
						this.ucUntertyp.StrukturenID = aktWerkzeug.UnterTyp.StrukturID;
					}
					this.ucWerkbereich.Organisationseinheit = aktWerkzeug.Werkbereich;

					this.ucWerkzeugbild.ImageData = this.aktWerkzeug.ImageData;
				}

				if(this.tabControl2.SelectedTab == this.tabPageFaktura || bearbeiten == true)
				{
					this.ucKSTPicker.Kostenstelle = aktWerkzeug.KST;
					this.ucVorlaufBereitstellung.WertEinheit = aktWerkzeug.VorlaufBereitstellung;
					this.ucVorlaufBestellung.WertEinheit = aktWerkzeug.VorlaufBestellung;

					this.tbKostenFix.Value	= aktWerkzeug.Kostenobjekt.KostenFix;
					this.tbKostenTA.Value	= aktWerkzeug.Kostenobjekt.KostenTA;
					this.tbKostenTS.Value	= aktWerkzeug.Kostenobjekt.KostenTSMasch;			
				}

				if(this.tabControl2.SelectedTab == this.tabAufträge || bearbeiten == true)
				{
					ucAuftragsverfolgung.Fill();
				}

				// ucMeldung receives the saved edit state before Init, because editiermodus is
				// false at this point.
				if(this.tabControl2.SelectedTab == this.tabPageInfo || bearbeiten == true)
				{
					this.ucMeldung.SetEditable(egal);
					this.ucMeldung.Init(aktWerkzeug);
				}
				if(this.tabControl2.SelectedTab == this.tabDokumente || bearbeiten == true)
				{
					InitDokumente();
				}
			}
			editiermodus = egal;
		}

		/// <summary>
		/// neuer Datenbankzeiger erfordert Ändern des Eintrages in der ListView
		/// </summary>
		private void UpdateListView()
		{
			// inserting keeps the selection handler from reloading the record while the row is
			// rewritten and re-sorted. Sub-items are padded with empty strings up to the column
			// count; for example, a row with one sub-item in a five-column list gets four empty
			// ones, so indices 0 to 4 exist.
			this.inserting = true;		// kein Neuladen
			ListViewItem li = this.werkzeugeSuchPanel1.ActiveListView.FindByTag(this.aktWerkzeug.ID);
			if(li != null)
			{
				while(li.SubItems.Count < this.werkzeugeSuchPanel1.ActiveListView.Columns.Count)
				{
					li.SubItems.Add("");
				}
				li.SubItems[0].Text = this.aktWerkzeug.Nummer.ToString();
				li.SubItems[1].Text = this.aktWerkzeug.Bezeichnung.ToString();
				li.SubItems[2].Text = this.aktWerkzeug.MatchCode.ToString();
				li.SubItems[3].Text = this.aktWerkzeug.StatusRessource.Bezeichnung.ToString();
				li.SubItems[4].Text = (this.aktWerkzeug.UnterTyp != null) ? this.aktWerkzeug.UnterTyp.Bezeichnung.ToString() : "";

				// Re-sorts the list on column 0, which holds the number.
				this.werkzeugeSuchPanel1.ActiveListView.SortBy(0,true);
			}
			this.inserting = false;
		}

		/// <summary>
		/// Copies the mask back into aktWerkzeug. Speichern calls it only after validation and
		/// after the Werkbereich check.
		/// </summary>
		private void DatenAusDialog()
		{
			this.aktWerkzeug.Nummer				= this.tbNummer.Text;
			this.aktWerkzeug.Bezeichnung		= this.tbBezeichnung.Text;
			this.aktWerkzeug.MatchCode			= this.tbMatchCode.Text;
			this.aktWerkzeug.SerienNummer		= this.tbSerienNummer.Text;
			this.aktWerkzeug.StatusRessource	= (RessourcenStatus)this.cobStatus.SelectedItem;
			this.aktWerkzeug.Version			= this.tbVersion.Value;

			this.aktWerkzeug.GültigBis			= this.dateGültigBis.ZephirValue;
			this.aktWerkzeug.GültigVon			= this.dateGültigVon.ZephirValue;
			this.aktWerkzeug.BeschreibungRTF	= this.rtbBeschrbeibung.Rtf;
			this.aktWerkzeug.BeschreibungHistoryRTF			= this.rtbBeschrbeibungHistory.Rtf;

			this.aktWerkzeug.Typ = this.ucTyp.Struktur;
			this.aktWerkzeug.UnterTyp = this.ucUntertyp.Struktur;

			// An empty shutdown date is stored as DateTime.MinValue, the marker that MaskenLaden,
			// Speichern and Löschen test.
			if(this.dateStillgelegt.ZephirValue != null)
			{
				this.aktWerkzeug.Stillgelegt	= this.dateStillgelegt.ZephirValue.Date;
			}
			else
			{
				this.aktWerkzeug.Stillgelegt	= DateTime.MinValue;
			}


			// Each HistoryCheckEntry gets the old property value, the new control value and a
			// caption before the property is overwritten, so logging must come before assignment.
			// For example, TS costs changed from 0.50 to 0.75 log 0.50 and 0.75 under "Kosten
			// Bearbeiten".
			this.aktWerkzeug.History.AddEntry(new HistoryCheckEntry(this.aktWerkzeug.VorlaufBereitstellung, this.ucVorlaufBereitstellung.WertEinheit, "Vorlauf Bereitstellung"));
			this.aktWerkzeug.History.AddEntry(new HistoryCheckEntry(this.aktWerkzeug.VorlaufBestellung, this.ucVorlaufBestellung.WertEinheit, "Vorlauf Bestellung"));
			this.aktWerkzeug.VorlaufBereitstellung = this.ucVorlaufBereitstellung.WertEinheit;
			this.aktWerkzeug.VorlaufBestellung = this.ucVorlaufBestellung.WertEinheit;

			this.aktWerkzeug.History.AddEntry(new HistoryCheckEntry(this.aktWerkzeug.Kostenobjekt.KostenTSMasch, this.tbKostenTS.Value, "Kosten Bearbeiten"));
			this.aktWerkzeug.History.AddEntry(new HistoryCheckEntry(this.aktWerkzeug.Kostenobjekt.KostenFix, this.tbKostenFix.Value, "Fixe Kosten"));
			this.aktWerkzeug.History.AddEntry(new HistoryCheckEntry(this.aktWerkzeug.Kostenobjekt.KostenTA, this.tbKostenTA.Value, "Kosten Rüsten"));
			this.aktWerkzeug.Kostenobjekt.KostenTSMasch		= this.tbKostenTS.Value;
			this.aktWerkzeug.Kostenobjekt.KostenFix			= this.tbKostenFix.Value;
			this.aktWerkzeug.Kostenobjekt.KostenTA			= this.tbKostenTA.Value;

			// The picker is validated before its Kostenstelle is read.
			this.ucKSTPicker.Validate();
			this.aktWerkzeug.KST = this.ucKSTPicker.Kostenstelle;

			// The picker's StrukturTyp is set to Werkbereich in Initialize. An
			// Organisationseinheit of any other type would throw InvalidCastException at this
			// cast.
			this.aktWerkzeug.Werkbereich = (Werkbereich)this.ucWerkbereich.Organisationseinheit;
			this.aktWerkzeug.ImageData = this.ucWerkzeugbild.ImageData;

			// Maintenance values are logged and written back only when the record has
			// Wartungsdaten.
			if(this.aktWerkzeug.Wartungsdaten != null)
			{
				this.ucMeldung.LogHistory(this.aktWerkzeug.Wartungsdaten, this.aktWerkzeug.History);
				this.ucMeldung.SaveWartungValues(this.aktWerkzeug.Wartungsdaten);
			}
		}
		#endregion

		#region ToolBar

		/// <summary>
		/// Returns at once while inserting is set. After Speicherabfrage and an enabled Neu button,
		/// it clears the mask, enters edit mode and creates an unsaved Werkzeug. It then inserts a
		/// list row keyed by that record's ID with inserting set, so the resulting selection change
		/// does not reload anything.
		/// </summary>
		protected override void Neu()
		{
			if(this.inserting)
			{
				return;
			}
			if(Speicherabfrage() && this.buNeu.Enabled)
			{
				BearbeitenVerlassen(true);

				LeereMaskeLaden(this.tabControl2);
				this.Editiermodus(true);
				this.bearbeiten = true;
				this.tbNummer.Focus();
				aktWerkzeug = new Werkzeug();

				this.inserting = true;
				ListViewItem li = this.werkzeugeSuchPanel1.ActiveListView.InsertNewItem(aktWerkzeug.ID);
				li.SubItems[0].Text = aktWerkzeug.Nummer;
				this.tabControl2.SelectedTab = this.tabPageStammdaten;
				this.inserting = false;

				// Version, creation date, last-change date and Typ are read-only for the user, in
				// new mode as in edit mode.
				this.tbVersion.Protected		= true;
				this.dateAngelegtAm.Protected	= true;
				this.dateLetzteAenderung.Protected	= true;
				this.ucTyp.Protected				= true;

				MaskenLaden();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Does nothing without a record or when the record is already in edit mode. A true result
		/// from QueryEditmode reloads the mask once. After bearbeiten and edit mode are set,
		/// MaskenLaden runs again so that every tab is filled. An ApplicationException is shown,
		/// and the buttons are still updated afterwards.
		/// </summary>
		protected override void Bearbeiten()
		{
			if(aktWerkzeug == null || aktWerkzeug.Editiermodus == true)
				return;
			try
			{
				if(aktWerkzeug.QueryEditmode())
					MaskenLaden();
				bearbeiten = true;
				Editiermodus(true);
				this.MaskenLaden();
				this.ucMeldung.SetEditable(this.editiermodus);
				this.tbNummer.Focus();

				this.ucTyp.Protected				= true;
				this.dateAngelegtAm.Protected		= true;
				this.tbVersion.Protected			= true;
				this.dateLetzteAenderung.Protected	= true;
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
			UpdateButtons();
		}

		/// <summary>
		/// Saves only if every control under tabControl2 validates and the Speichern button is
		/// enabled. A missing Werkbereich stops the save before any value is copied. Returns true
		/// only after Save succeeds.
		/// </summary>
		protected override bool Speichern()
		{
			if(ValidateAllControls(this.tabControl2) == true && this.buSpeichern.Enabled == true)
			{
				try
				{
					if(this.ucWerkbereich.Organisationseinheit == null)
					{
						ZephirEvents.Notification(Sprachtools.Translate("Einem Werkzeug muss ein Werkbereich zugeordnet werden"));
						return false;
					}
					// The shutdown dates before and after copying decide the prompt. MinValue to a
					// date asks whether to shut down on that date; a date to MinValue asks whether
					// to undo it. Any other pair, such as one date changed to another, saves
					// without asking.
					DateTime stillgelegtAlt = this.aktWerkzeug.Stillgelegt;
					this.DatenAusDialog();
					DateTime stillgelegtNeu = this.aktWerkzeug.Stillgelegt;

					string msg = "";
					if(stillgelegtAlt == DateTime.MinValue && stillgelegtNeu != DateTime.MinValue)
					{
						msg = Sprachtools.Translate("Möchten Sie das Werkzeug wirklich zum {0} stilllegen?",stillgelegtNeu.ToShortDateString());
					}
					else if(stillgelegtAlt != DateTime.MinValue && stillgelegtNeu == DateTime.MinValue)
					{
						msg = Sprachtools.Translate("Möchten Sie die Stilllegung des Werkzeugs wirklich rückgängig machen?");
					}

					// Answering No restores the old shutdown date in the record and the picker,
					// but the other changes are still saved.
					if(msg != "" && MessageBox.Show(msg, Sprachtools.Translate("Werkzeug archivieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						this.aktWerkzeug.Stillgelegt	= stillgelegtAlt;
						if(stillgelegtAlt == DateTime.MinValue)
						{
							this.dateStillgelegt.ZephirValue = null;
						}
						else
						{
							this.dateStillgelegt.ZephirValue = new ZephirDate(stillgelegtAlt);
						}
					}
					aktWerkzeug.Save();
					UpdateButtons();
					UpdateListView();
					return true;
				}
				catch(ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
					return false;
				}
			}
			else
			{
				UpdateButtons();
			}
			return false;
		}

		/// <summary>
		/// Rejects changes only in edit mode with an enabled discard button and a modified record.
		/// If the record reports Deleted after Reject, its list row is removed. Every path leaves
		/// edit mode, clears bearbeiten and reloads the mask.
		/// </summary>
		protected override void Verwerfen()
		{
			if(editiermodus && this.buVerwerfen.Enabled && aktWerkzeug.Modified == true)
			{
				aktWerkzeug.Reject();
				if(aktWerkzeug.Deleted == true)
				{
					this.werkzeugeSuchPanel1.ActiveListView.DeleteItem(this.aktWerkzeug.ID);
				}
				Editiermodus(false);
			}
			else
			{
				Editiermodus(false);
			}
			bearbeiten = false;
			UpdateButtons();
			MaskenLaden();
		}

		/// <summary>
		/// Runs only outside edit mode with a selected row, and the dialog defaults to No. If the
		/// stored shutdown date is MinValue, an ApplicationException from Delete leads to a
		/// shutdown: the record gets the date from the database connection and is saved. If the
		/// record was already shut down, the error is shown instead. The search runs again after
		/// either outcome, but answering No returns without updating the buttons.
		/// </summary>
		protected override void Löschen()
		{
			if(editiermodus == false && this.buLöschen.Enabled && this.werkzeugeSuchPanel1.ActiveListView.SelectedItems.Count > 0)
			{
				bool stillgelegt = ((Werkzeug)this.Datensatz).GetStillgelegtDB() != DateTime.MinValue;

				DialogResult result = MessageBox.Show(this,
					Sprachtools.Translate((stillgelegt ? "Dieses Werkzeug wirklich löschen?" : "Dieses Werkzeug wirklich löschen, bzw. stilllegen?")),
					Sprachtools.Translate("Achtung"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					try
					{
						this.aktWerkzeug.Delete();
						this.werkzeugeSuchPanel1.ActiveListView.DeleteItem(this.werkzeugeSuchPanel1.ActiveListView.SelectedItems[0].Tag);
					}
					catch(ApplicationException ex)
					{
						if(stillgelegt)
						{
							ZephirEvents.Notification(ex);
						}
						else
						{
							aktWerkzeug.Stillgelegt = User.Current.Datenbankverbindung.GetDate(); 
							aktWerkzeug.Save();
							dateStillgelegt.ZephirValue	= new ZephirDate(aktWerkzeug.Stillgelegt);
						}
					}
					this.SuchPanel.SucheBeginnen();
				}
				else
				{
					return;
				}
			}
			UpdateButtons();
		}

		/// <summary>
		/// Shows the change history of this record in the Werkzeug history table; does nothing
		/// without a record.
		/// </summary>
		protected override void ÄnderungsHistorie()
		{
			if(this.aktWerkzeug != null)
			{
				using(PPSHistoryAnzeigeDialog dlg = new PPSHistoryAnzeigeDialog(HistoryTables.Werkzeug, aktWerkzeug.ID, aktWerkzeug.Nummer))
				{
					dlg.ShowDialog(ZephirBaseForm.MainWindow);
				}
			}
		}

		/// <summary>
		/// Shows the change overview for the whole Werkzeug history table, whatever row is
		/// selected.
		/// </summary>
		protected override void ÄnderungsÜbersicht()
		{
			using(PPSÄnderungsübersichtFormular dlg = new PPSÄnderungsübersichtFormular(HistoryTables.Werkzeug))
			{
				dlg.ShowDialog(ZephirBaseForm.MainWindow);
			}
		}
		#endregion

		/// <summary>
		/// Disposes the designer container, which owns imageList1, and then lets the base class
		/// dispose the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the controls and their layout. Initialize relies on these fields, and the first
		/// image of imageList1 becomes the Meldungen button icon.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkzeugeFormular));
			this.tabControl2 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageStammdaten = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateStillgelegt = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVersion = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateLetzteAenderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.rtbBeschrbeibungHistory = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucWerkzeugbild = new WindowsControlLibrary.SpecialControls.PictureHolder();
			this.ucWerkbereich = new PPS.Ressourcen.OrganisationseinheitPicker();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateGültigBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateGültigVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucUntertyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.ucTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMatchCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbSerienNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.rtbBeschrbeibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label65 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabPageFaktura = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ucVorlaufBestellung = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucVorlaufBereitstellung = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.ucKSTPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostenTA = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbKostenTS = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbKostenFix = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tabDokumente = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.docControl = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
			this.tabPageInfo = new System.Windows.Forms.TabPage();
			this.ucMeldung = new PPS.Ressourcen.MeldungControl();
			this.tabAufträge = new System.Windows.Forms.TabPage();
			this.ucAuftragsverfolgung = new PPS.Ressourcen.Auftragsverfolgung();
			this.werkzeugeSuchPanel1 = new PPS.Ressourcen.WerkzeugeSuchPanel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl2.SuspendLayout();
			this.tabPageStammdaten.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPageFaktura.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabDokumente.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPageInfo.SuspendLayout();
			this.tabAufträge.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(264, 600);
			// 
			// imageList
			// 
			this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream"));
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "BINOCULR.ICO");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(992, 50);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 600);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(184, 600);
			// 
			// tabControl2
			// 
			this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl2.ControlGuid = new System.Guid("24bbdc88-9322-4e7c-b71e-65469aee2694");
			this.tabControl2.Controls.Add(this.tabPageStammdaten);
			this.tabControl2.Controls.Add(this.tabPageFaktura);
			this.tabControl2.Controls.Add(this.tabDokumente);
			this.tabControl2.Controls.Add(this.tabPageInfo);
			this.tabControl2.Controls.Add(this.tabAufträge);
			this.tabControl2.Location = new System.Drawing.Point(392, 56);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(600, 568);
			this.tabControl2.TabIndex = 48;
			this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
			// 
			// tabPageStammdaten
			// 
			this.tabPageStammdaten.Controls.Add(this.groupBox3);
			this.tabPageStammdaten.Controls.Add(this.groupBox1);
			this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
			this.tabPageStammdaten.Name = "tabPageStammdaten";
			this.tabPageStammdaten.Size = new System.Drawing.Size(592, 540);
			this.tabPageStammdaten.TabIndex = 0;
			this.tabPageStammdaten.Text = "Stammdaten";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.zephirLabel1);
			this.groupBox3.Controls.Add(this.dateStillgelegt);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.tbVersion);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.dateLetzteAenderung);
			this.groupBox3.Controls.Add(this.dateAngelegtAm);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.rtbBeschrbeibungHistory);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 360);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(592, 180);
			this.groupBox3.TabIndex = 16;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Historie";
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(8, 60);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(83, 15);
			this.zephirLabel1.TabIndex = 46;
			this.zephirLabel1.Text = "stillgelegt seit";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateStillgelegt
			// 
			this.dateStillgelegt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateStillgelegt.Location = new System.Drawing.Point(96, 56);
			this.dateStillgelegt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateStillgelegt.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateStillgelegt.Name = "dateStillgelegt";
			this.dateStillgelegt.Size = new System.Drawing.Size(88, 20);
			this.dateStillgelegt.TabIndex = 45;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(8, 92);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(71, 15);
			this.label11.TabIndex = 43;
			this.label11.Text = "Bemerkung";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVersion
			// 
			this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
			this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVersion.Location = new System.Drawing.Point(96, 24);
			this.tbVersion.MaxLength = 11;
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(88, 21);
			this.tbVersion.TabIndex = 22;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 28);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 15);
			this.label4.TabIndex = 21;
			this.label4.Text = "Version";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(376, 28);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(115, 15);
			this.label10.TabIndex = 20;
			this.label10.Text = "letzte Änderung am:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateLetzteAenderung
			// 
			this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateLetzteAenderung.Location = new System.Drawing.Point(496, 24);
			this.dateLetzteAenderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.Name = "dateLetzteAenderung";
			this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 20);
			this.dateLetzteAenderung.TabIndex = 19;
			// 
			// dateAngelegtAm
			// 
			this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateAngelegtAm.Location = new System.Drawing.Point(280, 24);
			this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.Name = "dateAngelegtAm";
			this.dateAngelegtAm.Size = new System.Drawing.Size(88, 20);
			this.dateAngelegtAm.TabIndex = 18;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(192, 28);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(79, 15);
			this.label9.TabIndex = 17;
			this.label9.Text = "angelegt am:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbBeschrbeibungHistory
			// 
			this.rtbBeschrbeibungHistory.AcceptsTab = true;
			this.rtbBeschrbeibungHistory.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBeschrbeibungHistory.HideSelection = false;
			this.rtbBeschrbeibungHistory.Location = new System.Drawing.Point(96, 88);
			this.rtbBeschrbeibungHistory.Name = "rtbBeschrbeibungHistory";
			this.rtbBeschrbeibungHistory.Protected = false;
			this.rtbBeschrbeibungHistory.Size = new System.Drawing.Size(488, 86);
			this.rtbBeschrbeibungHistory.TabIndex = 42;
			this.rtbBeschrbeibungHistory.TabStop = false;
			this.rtbBeschrbeibungHistory.Text = "zephirRichTextBox2";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucWerkzeugbild);
			this.groupBox1.Controls.Add(this.ucWerkbereich);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateGültigBis);
			this.groupBox1.Controls.Add(this.dateGültigVon);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.cobStatus);
			this.groupBox1.Controls.Add(this.ucUntertyp);
			this.groupBox1.Controls.Add(this.ucTyp);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.labBezeichnung);
			this.groupBox1.Controls.Add(this.tbMatchCode);
			this.groupBox1.Controls.Add(this.tbSerienNummer);
			this.groupBox1.Controls.Add(this.tbNummer);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.labSeriennummer);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.rtbBeschrbeibung);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label65);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(592, 360);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			// 
			// ucWerkzeugbild
			// 
			this.ucWerkzeugbild.BackColor = System.Drawing.SystemColors.Window;
			this.ucWerkzeugbild.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ucWerkzeugbild.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ucWerkzeugbild.ImageData = null;
			this.ucWerkzeugbild.Location = new System.Drawing.Point(432, 16);
			this.ucWerkzeugbild.Name = "ucWerkzeugbild";
			this.ucWerkzeugbild.Protected = false;
			this.ucWerkzeugbild.Size = new System.Drawing.Size(152, 184);
			this.ucWerkzeugbild.TabIndex = 44;
			this.ucWerkzeugbild.Title = "Bild";
			this.toolTip.SetToolTip(this.ucWerkzeugbild, "Werkzeugbild");
			// 
			// ucWerkbereich
			// 
			this.ucWerkbereich.Location = new System.Drawing.Point(96, 176);
			this.ucWerkbereich.Name = "ucWerkbereich";
			this.ucWerkbereich.Size = new System.Drawing.Size(328, 22);
			this.ucWerkbereich.TabIndex = 43;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(8, 180);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(76, 15);
			this.label15.TabIndex = 42;
			this.label15.Text = "Werkbereich";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(432, 212);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 15);
			this.label1.TabIndex = 41;
			this.label1.Text = "gültig bis";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateGültigBis
			// 
			this.dateGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateGültigBis.Location = new System.Drawing.Point(496, 208);
			this.dateGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateGültigBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateGültigBis.Name = "dateGültigBis";
			this.dateGültigBis.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.dateGültigBis.Size = new System.Drawing.Size(88, 21);
			this.dateGültigBis.TabIndex = 40;
			// 
			// dateGültigVon
			// 
			this.dateGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateGültigVon.Location = new System.Drawing.Point(336, 208);
			this.dateGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateGültigVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateGültigVon.Name = "dateGültigVon";
			this.dateGültigVon.Size = new System.Drawing.Size(88, 21);
			this.dateGültigVon.TabIndex = 39;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(264, 212);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(59, 15);
			this.label3.TabIndex = 38;
			this.label3.Text = "gültig von";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 212);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(42, 15);
			this.label8.TabIndex = 37;
			this.label8.Text = "Status";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobStatus
			// 
			this.cobStatus.Location = new System.Drawing.Point(96, 208);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(152, 23);
			this.cobStatus.TabIndex = 6;
			this.cobStatus.Text = "zephirComboBox2";
			// 
			// ucUntertyp
			// 
			this.ucUntertyp.Location = new System.Drawing.Point(96, 112);
			this.ucUntertyp.Name = "ucUntertyp";
			this.ucUntertyp.Protected = false;
			this.ucUntertyp.Size = new System.Drawing.Size(328, 24);
			this.ucUntertyp.TabIndex = 4;
			// 
			// ucTyp
			// 
			this.ucTyp.Location = new System.Drawing.Point(96, 80);
			this.ucTyp.Name = "ucTyp";
			this.ucTyp.Protected = false;
			this.ucTyp.Size = new System.Drawing.Size(328, 24);
			this.ucTyp.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 116);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(52, 15);
			this.label7.TabIndex = 15;
			this.label7.Text = "Untertyp";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 84);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(25, 15);
			this.label6.TabIndex = 14;
			this.label6.Text = "Typ";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labBezeichnung
			// 
			this.labBezeichnung.AutoSize = true;
			this.labBezeichnung.Location = new System.Drawing.Point(8, 52);
			this.labBezeichnung.Name = "labBezeichnung";
			this.labBezeichnung.Size = new System.Drawing.Size(78, 15);
			this.labBezeichnung.TabIndex = 11;
			this.labBezeichnung.Text = "Bezeichnung";
			this.labBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMatchCode
			// 
			this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
			this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchCode.Location = new System.Drawing.Point(328, 16);
			this.tbMatchCode.Name = "tbMatchCode";
			this.tbMatchCode.Size = new System.Drawing.Size(96, 21);
			this.tbMatchCode.TabIndex = 2;
			this.tbMatchCode.Text = "zephirTextBox4";
			// 
			// tbSerienNummer
			// 
			this.tbSerienNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSerienNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSerienNummer.Location = new System.Drawing.Point(96, 144);
			this.tbSerienNummer.Name = "tbSerienNummer";
			this.tbSerienNummer.Size = new System.Drawing.Size(328, 21);
			this.tbSerienNummer.TabIndex = 5;
			this.tbSerienNummer.Text = "zephirTextBox3";
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(96, 16);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(144, 21);
			this.tbNummer.TabIndex = 0;
			this.tbNummer.Text = "zephirTextBox1";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 15);
			this.label2.TabIndex = 7;
			this.label2.Text = "Nummer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labSeriennummer
			// 
			this.labSeriennummer.AutoSize = true;
			this.labSeriennummer.Location = new System.Drawing.Point(8, 148);
			this.labSeriennummer.Name = "labSeriennummer";
			this.labSeriennummer.Size = new System.Drawing.Size(62, 15);
			this.labSeriennummer.TabIndex = 8;
			this.labSeriennummer.Text = "Serien-Nr.";
			this.labSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(96, 48);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(328, 21);
			this.tbBezeichnung.TabIndex = 1;
			this.tbBezeichnung.Text = "zephirTextBox2";
			// 
			// rtbBeschrbeibung
			// 
			this.rtbBeschrbeibung.AcceptsTab = true;
			this.rtbBeschrbeibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBeschrbeibung.HideSelection = false;
			this.rtbBeschrbeibung.Location = new System.Drawing.Point(96, 240);
			this.rtbBeschrbeibung.Name = "rtbBeschrbeibung";
			this.rtbBeschrbeibung.Protected = false;
			this.rtbBeschrbeibung.Size = new System.Drawing.Size(488, 112);
			this.rtbBeschrbeibung.TabIndex = 7;
			this.rtbBeschrbeibung.TabStop = false;
			this.rtbBeschrbeibung.Text = "zephirRichTextBox2";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(8, 244);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(49, 15);
			this.label12.TabIndex = 22;
			this.label12.Text = "Kurztext";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label65
			// 
			this.label65.AutoSize = true;
			this.label65.Location = new System.Drawing.Point(248, 20);
			this.label65.Name = "label65";
			this.label65.Size = new System.Drawing.Size(66, 15);
			this.label65.TabIndex = 13;
			this.label65.Text = "Matchcode";
			this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPageFaktura
			// 
			this.tabPageFaktura.Controls.Add(this.groupBox4);
			this.tabPageFaktura.Controls.Add(this.groupBox6);
			this.tabPageFaktura.Controls.Add(this.groupBox5);
			this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
			this.tabPageFaktura.Name = "tabPageFaktura";
			this.tabPageFaktura.Size = new System.Drawing.Size(592, 540);
			this.tabPageFaktura.TabIndex = 1;
			this.tabPageFaktura.Text = "Faktura";
			this.tabPageFaktura.Visible = false;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.ucVorlaufBestellung);
			this.groupBox4.Controls.Add(this.label40);
			this.groupBox4.Controls.Add(this.ucVorlaufBereitstellung);
			this.groupBox4.Controls.Add(this.label39);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox4.Location = new System.Drawing.Point(0, 192);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(592, 88);
			this.groupBox4.TabIndex = 4;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Vorlaufzeiten";
			// 
			// ucVorlaufBestellung
			// 
			this.ucVorlaufBestellung.ComboboxProtected = false;
			this.ucVorlaufBestellung.EinheitenListe = null;
			this.ucVorlaufBestellung.Location = new System.Drawing.Point(152, 56);
			this.ucVorlaufBestellung.Name = "ucVorlaufBestellung";
			this.ucVorlaufBestellung.Protected = false;
			this.ucVorlaufBestellung.Size = new System.Drawing.Size(152, 24);
			this.ucVorlaufBestellung.TabIndex = 1;
			this.ucVorlaufBestellung.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucVorlaufBestellung.TextboxProtected = false;
			this.ucVorlaufBestellung.TextboxProtectedSperre = false;
			// 
			// label40
			// 
			this.label40.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label40.Location = new System.Drawing.Point(8, 56);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(120, 24);
			this.label40.TabIndex = 27;
			this.label40.Text = "Vorlauf Bestellung";
			this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucVorlaufBereitstellung
			// 
			this.ucVorlaufBereitstellung.ComboboxProtected = false;
			this.ucVorlaufBereitstellung.EinheitenListe = null;
			this.ucVorlaufBereitstellung.Location = new System.Drawing.Point(152, 24);
			this.ucVorlaufBereitstellung.Name = "ucVorlaufBereitstellung";
			this.ucVorlaufBereitstellung.Protected = false;
			this.ucVorlaufBereitstellung.Size = new System.Drawing.Size(152, 24);
			this.ucVorlaufBereitstellung.TabIndex = 0;
			this.ucVorlaufBereitstellung.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucVorlaufBereitstellung.TextboxProtected = false;
			this.ucVorlaufBereitstellung.TextboxProtectedSperre = false;
			// 
			// label39
			// 
			this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label39.Location = new System.Drawing.Point(8, 24);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(128, 24);
			this.label39.TabIndex = 25;
			this.label39.Text = "Vorlauf Bereitstellung";
			this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.ucKSTPicker);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox6.Location = new System.Drawing.Point(0, 128);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(592, 64);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Kosten-Leistungsrechnung";
			// 
			// ucKSTPicker
			// 
			this.ucKSTPicker.KSTNummer = "";
			this.ucKSTPicker.KSTValidieren = true;
			this.ucKSTPicker.Location = new System.Drawing.Point(152, 24);
			this.ucKSTPicker.Name = "ucKSTPicker";
			this.ucKSTPicker.Size = new System.Drawing.Size(432, 21);
			this.ucKSTPicker.TabIndex = 0;
			this.ucKSTPicker.TextBoxVisible = true;
			this.ucKSTPicker.Typ = null;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(72, 23);
			this.label14.TabIndex = 19;
			this.label14.Text = "Kostenstelle";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label16);
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.label18);
			this.groupBox5.Controls.Add(this.label5);
			this.groupBox5.Controls.Add(this.label20);
			this.groupBox5.Controls.Add(this.label19);
			this.groupBox5.Controls.Add(this.tbKostenTA);
			this.groupBox5.Controls.Add(this.tbKostenTS);
			this.groupBox5.Controls.Add(this.tbKostenFix);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Location = new System.Drawing.Point(0, 0);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(592, 128);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Minutenkostensätze";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(248, 88);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(88, 24);
			this.label16.TabIndex = 38;
			this.label16.Text = "€ pro Einsatz";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 88);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(144, 24);
			this.label13.TabIndex = 37;
			this.label13.Text = "fixe Kosten";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 56);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(120, 24);
			this.label18.TabIndex = 36;
			this.label18.Text = "Kosten Rüsten (TA)";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(248, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 24);
			this.label5.TabIndex = 35;
			this.label5.Text = "€ pro Minute";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(248, 24);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(80, 24);
			this.label20.TabIndex = 34;
			this.label20.Text = "€ pro Minute";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 24);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(136, 24);
			this.label19.TabIndex = 33;
			this.label19.Text = "Kosten Bearbeiten (TS)";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenTA
			// 
			this.tbKostenTA.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTA.Format = "";
			this.tbKostenTA.Location = new System.Drawing.Point(152, 56);
			this.tbKostenTA.MaxValue = new System.Decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		65536});
			this.tbKostenTA.MinValue = new System.Decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		-2147418112});
			this.tbKostenTA.Name = "tbKostenTA";
			this.tbKostenTA.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTA.TabIndex = 4;
			this.tbKostenTA.Value = new System.Decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 0});
			// 
			// tbKostenTS
			// 
			this.tbKostenTS.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenTS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenTS.Format = "";
			this.tbKostenTS.Location = new System.Drawing.Point(152, 24);
			this.tbKostenTS.MaxValue = new System.Decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		65536});
			this.tbKostenTS.MinValue = new System.Decimal(new int[] {
																		1316134902,
																		2328,
																		0,
																		-2147418112});
			this.tbKostenTS.Name = "tbKostenTS";
			this.tbKostenTS.Size = new System.Drawing.Size(88, 21);
			this.tbKostenTS.TabIndex = 3;
			this.tbKostenTS.Value = new System.Decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 0});
			// 
			// tbKostenFix
			// 
			this.tbKostenFix.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenFix.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenFix.Format = "";
			this.tbKostenFix.Location = new System.Drawing.Point(152, 88);
			this.tbKostenFix.MaxValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 65536});
			this.tbKostenFix.MinValue = new System.Decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 -2147418112});
			this.tbKostenFix.Name = "tbKostenFix";
			this.tbKostenFix.Size = new System.Drawing.Size(88, 21);
			this.tbKostenFix.TabIndex = 1;
			this.tbKostenFix.Value = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			// 
			// tabDokumente
			// 
			this.tabDokumente.Controls.Add(this.groupBox2);
			this.tabDokumente.Location = new System.Drawing.Point(4, 24);
			this.tabDokumente.Name = "tabDokumente";
			this.tabDokumente.Size = new System.Drawing.Size(592, 540);
			this.tabDokumente.TabIndex = 3;
			this.tabDokumente.Text = "Dokumente";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.docControl);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(592, 540);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// docControl
			// 
			this.docControl.DocDataTable = null;
			this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.docControl.HalfProtected = false;
			this.docControl.Location = new System.Drawing.Point(3, 17);
			this.docControl.Name = "docControl";
			this.docControl.Protected = false;
			this.docControl.Size = new System.Drawing.Size(586, 520);
			this.docControl.TabIndex = 0;
			// 
			// tabPageInfo
			// 
			this.tabPageInfo.Controls.Add(this.ucMeldung);
			this.tabPageInfo.Location = new System.Drawing.Point(4, 24);
			this.tabPageInfo.Name = "tabPageInfo";
			this.tabPageInfo.Size = new System.Drawing.Size(592, 540);
			this.tabPageInfo.TabIndex = 2;
			this.tabPageInfo.Text = "Information";
			this.tabPageInfo.Visible = false;
			// 
			// ucMeldung
			// 
			this.ucMeldung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucMeldung.Location = new System.Drawing.Point(0, 0);
			this.ucMeldung.Name = "ucMeldung";
			this.ucMeldung.Size = new System.Drawing.Size(592, 540);
			this.ucMeldung.TabIndex = 0;
			// 
			// tabAufträge
			// 
			this.tabAufträge.Controls.Add(this.ucAuftragsverfolgung);
			this.tabAufträge.Location = new System.Drawing.Point(4, 24);
			this.tabAufträge.Name = "tabAufträge";
			this.tabAufträge.Size = new System.Drawing.Size(592, 540);
			this.tabAufträge.TabIndex = 4;
			this.tabAufträge.Text = "Aufträge";
			// 
			// ucAuftragsverfolgung
			// 
			this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
			this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
			this.ucAuftragsverfolgung.Protected = false;
			this.ucAuftragsverfolgung.Ressource = null;
			this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 540);
			this.ucAuftragsverfolgung.TabIndex = 2;
			// 
			// werkzeugeSuchPanel1
			// 
			this.werkzeugeSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.werkzeugeSuchPanel1.AutomatischeSuche = true;
			this.werkzeugeSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.werkzeugeSuchPanel1.Name = "werkzeugeSuchPanel1";
			this.werkzeugeSuchPanel1.ProtectedSperre = true;
			this.werkzeugeSuchPanel1.Size = new System.Drawing.Size(384, 544);
			this.werkzeugeSuchPanel1.SucheBeimStart = true;
			this.werkzeugeSuchPanel1.TabIndex = 49;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "bild.gif");
			// 
			// WerkzeugeFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 629);
			this.Controls.Add(this.werkzeugeSuchPanel1);
			this.Controls.Add(this.tabControl2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WerkzeugeFormular";
			this.Text = "Werkzeug";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tabControl2, 0);
			this.Controls.SetChildIndex(this.werkzeugeSuchPanel1, 0);
			this.tabControl2.ResumeLayout(false);
			this.tabPageStammdaten.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPageFaktura.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.tabDokumente.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabPageInfo.ResumeLayout(false);
			this.tabAufträge.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
