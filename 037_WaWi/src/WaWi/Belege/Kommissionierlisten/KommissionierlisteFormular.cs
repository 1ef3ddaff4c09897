/*
 * Shows order positions that match a customer, article and date filter as a picking list, and lets
 * the user check positions, verify the list and transfer the checked positions into new delivery
 * notes. A read starts from the refresh button or its key: the form builds a new
 * Kommissionierliste from the filter values and the shared token, runs its Auslesen on the thread
 * pool behind a modal progress dialog, and then fills the list view. A transfer runs in a
 * background-worker progress dialog that delegates to the list view, passes its error text back
 * through the fehler field and rereads the list on success. The current list's record locks are
 * released before each reread and on dispose.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.JALRONO;
using CallaTia;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

#endregion

namespace WaWi.Belege.Kommissionierlisten
{
	public class KommissionierlisteFormular : ZephirBaseForm4, IKommissionierlisteFormular
	{
		/// <summary>
		/// Chooses between reading on the thread pool behind a progress dialog and reading
		/// synchronously on the UI thread. Because it is always true, the synchronous branch in
		/// KommissionierlisteAuslesen never runs and abort handling is always active.
		/// </summary>
		private static readonly bool AUSLESEN_IN_EIGENEM_THREAD = true;

		#region Felder

		/// <summary>
		/// Null until the first read. Each read replaces it with a new instance, and UpdateButtons
		/// derives the enabled state of transfer and check from its checked positions.
		/// </summary>
		private Kommissionierliste aktKommissionierliste;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FocusableGroupBox gbKommissionierliste;
		private KommissionierListView lvKommissionierliste;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDatumBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDatumVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker pdDatumBis;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker pdDatumVon;
		private WindowsControlLibrary.FocusableGroupBox gbArtikelNr;
		private WindowsControlLibrary.FocusableGroupBox gbKundenNr;
		private WindowsControlLibrary.FocusableGroupBox gbDatum;
		private KundenPicker pickKunde;
		private ArtikelPicker pickArtikel;
		private System.Windows.Forms.ToolStripSplitButton tsÜberführen;
		private System.Windows.Forms.ToolStripMenuItem miÜberführungNeuerLS;
		private System.Windows.Forms.ToolStripMenuItem miÜberführungVorhandenerLS;
		private System.Windows.Forms.ToolStripMenuItem miÜberführungNeuerRS;
		private System.Windows.Forms.ToolStripMenuItem miÜberführungVorhandenerRS;
		private System.Windows.Forms.ToolStripButton tsPrüfen;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private System.Windows.Forms.GroupBox gbMeldungen;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMeldungen;


		#endregion

		#region Konstruktoren

		/// <summary>
		/// Uses a test licence and no role.
		/// </summary>
		public KommissionierlisteFormular() : this(LizenzTyp.Testversion, null)
		{
			// empty
		}

		#endregion

		#region Felder

		/// <summary>
		/// The same token instance is passed to every Kommissionierliste this form creates, so all
		/// reads share it.
		/// </summary>
		private Token token = new Token();

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="KommissionierlisteFormular"/> class.
		/// </summary>
		/// <param name="Lizenztyp">The Lizenztyp.</param>
		/// <param name="Rolle">The Rolle.</param>
		public KommissionierlisteFormular(LizenzTyp Lizenztyp, string Rolle) : base(Lizenztyp, Rolle)
		{
			InitializeComponent();
			// Without a current user only the designer layout is built, and Init, the toolbar
			// setup and the permission tooltips are skipped.
			if (User.Current == null)
			{
				return;
			}
			Init();
		}

		/// <summary>
		/// The form edits no record, so the base class receives none.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Customer, article and dates are filters of this form without a record (it has no edit mode): they stay open
		/// after the base has protected the fields on load.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetEditable(this, true);
		}

		#region Private Methoden


		private string GetToolTip()
		{
			return string.Empty;
		}
		/// <summary>
		/// Initializes the form.
		/// </summary>
		private void Init()
		{
			// Base setup comes first because the later steps change toolbar items that the base
			// class provides.
			InitZephirBaseClass(null, null, false);
			tsNeu.Visible = false;
			tsBearbeiten.Visible = false;
			tsVerwerfen.Visible = false;
			tsLöschen.Visible = false;
			tsSpeichern.Visible = false;
			tsNeu.Enabled = false;
			tsBearbeiten.Enabled = false;
			tsVerwerfen.Enabled = false;
			tsLöschen.Enabled = false;
			tsSpeichern.Enabled = false;
			tsRefresh.Visible = true;
			tsRefresh.Text = Sprachtools.Translate("Anzeigen");
			tsÜberführen.Image = WindowsControlLibrary.Properties.Resources.Überführen_neu;

			toolTip.Popup += toolTip_Popup;
			toolTip.SetToolTip(this.lvKommissionierliste, GetToolTip());


			#region Permissions

			if (PermSet.Read == true)
			{
				tsRefresh.ToolTipText = Sprachtools.Translate("Auftragspositionen gemäß eingestellter Kriterien anzeigen - {0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.Refresh));
			}
			else
			{
				tsRefresh.ToolTipText = Sprachtools.Translate("Sie besitzen für das Lesen von Belegpositionen keine Benutzerrechte.");
			}

			// The two form-specific buttons are inserted at positions 1 and 2 of the base toolbar,
			// directly after its first item.
			toolStripBase.Items.Insert(1, this.tsÜberführen);
			toolStripBase.Items.Insert(2, this.tsPrüfen);

			if (PermSet.New == true && PermSet.Edit == true)
			{
				tsÜberführen.ToolTipText = Sprachtools.Translate("Überführt die ausgewählten Auftragspositionen in einen Lieferschein - {0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.InNeuenLieferschein));
				tsPrüfen.ToolTipText = Sprachtools.Translate("Prüft die Richtigkeit der aktuellen Kommissionierliste");
			}
			else
			{
				tsÜberführen.ToolTipText = Sprachtools.Translate("Sie besitzen für die Überführung oder Änderung von Belegpositionen keine Benutzerrechte");
				tsPrüfen.ToolTipText = Sprachtools.Translate("Sie besitzen für diese Funktion keine ausreichenden Benutzerrechte");
			}

			ToolStripSeparator sep = new System.Windows.Forms.ToolStripSeparator();
			this.tsÜberführen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
																	{
																		this.miÜberführungNeuerLS,
																		this.miÜberführungVorhandenerLS,
																		sep,
																		this.miÜberführungNeuerRS,
																		this.miÜberführungVorhandenerRS
																	});

			// Of the five drop-down entries only the new-delivery-note item stays visible and
			// enabled. The other three items and the separator are added but hidden.
			this.miÜberführungVorhandenerLS.Visible = false;
			this.miÜberführungVorhandenerLS.Enabled = false;
			this.miÜberführungVorhandenerRS.Visible = false;
			this.miÜberführungVorhandenerRS.Enabled = false;
			this.miÜberführungNeuerRS.Visible = false;
			this.miÜberführungNeuerRS.Enabled = false;
			sep.Visible = false;

			#endregion Permissions

			lvKommissionierliste.ItemChecked += lvKommissionierliste_ItemChecked;

			// Called once with null event args so that the list view height cap is applied before
			// the first resize.
			KommissionierlisteFormular_Resize(this, null);
			UpdateButtons();
		}

		/// <summary>
		/// Kommissionierlistes the auslesen.
		/// </summary>
		private void KommissionierlisteAuslesen()
		{
			// The whole read is marshalled to the UI thread. This lets
			// PositionenInNeuenLSÜberführen call it from its worker.
			JALRONO.Multithreading.InvokeIfRequired(this, () =>
			{
				// Records whether EndCacheEvents is still owed, so the finally block closes the
				// event cache only when an exception skipped the normal close.
				bool blnCacheAktiv = false;
				try
				{
					if (ValidateAllControls(this) == true)
					{
						this.tbMeldungen.Text = string.Empty;
						// A new list is built before reading, so even an aborted read leaves
						// aktKommissionierliste pointing at the new, unfilled instance.
						this.aktKommissionierliste = new Kommissionierliste(pickKunde.Kunde, pickArtikel.Artikel, pdDatumVon.ZephirValue, pdDatumBis.ZephirValue, token);

						ZephirEvents.BeginCacheEvents();
						blnCacheAktiv = true;
						using (TimeProgressDialog dlg = new TimeProgressDialog(true, true, true))
						{
							if (AUSLESEN_IN_EIGENEM_THREAD)
							{
								JALRONO.Multithreading.InvokeIfRequired(dlg, () =>
								{
									// The worker receives the dialog as its state object.
									// ShowDialog then blocks the UI thread until the dialog
									// closes.
									System.Threading.ThreadPool.QueueUserWorkItem(this.aktKommissionierliste.Auslesen, dlg);
									dlg.ShowDialog(this);
								});
							}
							else
							{
								this.aktKommissionierliste.Auslesen(null);
							}
							if (AUSLESEN_IN_EIGENEM_THREAD && dlg.IsAborting)
							{
								// On abort the cached events are discarded and the list view is
								// not refilled. Because this returns from the lambda,
								// UpdateButtons at the end is also skipped.
								ZephirEvents.ClearCache();
								ZephirEvents.EndCacheEvents(null);
								blnCacheAktiv = false;
								return;
							}
							else
							{
								ListViewKommissionierlisteFüllen();
								ZephirEvents.EndCacheEvents(null);
								blnCacheAktiv = false;
							}
						}
					}
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message);
				}
				finally
				{
					if (blnCacheAktiv)
					{
						ZephirEvents.EndCacheEvents(null);
					}
				}

				UpdateButtons();
			});
		}

		/// <summary>
		/// Returns false and shows the list view's transfer messages in the message box when the
		/// check fails. With Meldungausgeben true, a successful check also shows a confirmation
		/// dialog. The toolbar calls it with true.
		/// </summary>
		public bool KommissionierlistePrüfen(bool Meldungausgeben)
		{
			bool blnErfolgreich = true;

			this.tbMeldungen.Text = string.Empty;

			if (lvKommissionierliste.KommissionierlisteÜberprüfen(false) == false)
			{
				this.tbMeldungen.Text = lvKommissionierliste.ÜberführungsMeldungen;
				blnErfolgreich = false;
				return blnErfolgreich;
			}
			if (Meldungausgeben == true)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Kommissionierliste scheint ordnungsgemäß zu sein"), Sprachtools.Translate("Keine Fehler gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return blnErfolgreich;
		}

		/// <summary>
		/// ListViews the kommissionierlisten berechnen.
		/// </summary>
		private void ListViewKommissionierlisteFüllen()
		{
			if (aktKommissionierliste == null)
			{
				return;
			}

			try
			{
				lvKommissionierliste.KommissionierlisteFüllen(aktKommissionierliste);

				int iGefundenePositionen = lvKommissionierliste.Items.Count;
				string strGruppenText = "";
				// Builds the group caption from the item count. For example, 3 items give
				// "Kommissionierliste (3 Auftragspositionen gefunden)", while 0 and 1 use their
				// own texts.
				if (iGefundenePositionen == 0)
				{
					strGruppenText = Sprachtools.Translate("Keine Auftragspositionen gefunden");
				}
				else if (iGefundenePositionen == 1)
				{
					strGruppenText = Sprachtools.Translate("Eine Auftragsposition gefunden");
				}
				else
				{
					strGruppenText = iGefundenePositionen.ToString() + Sprachtools.Translate(" Auftragspositionen gefunden");
				}

				gbKommissionierliste.Text = Sprachtools.Translate("Kommissionierliste") + " (" + strGruppenText + ")";

				UpdateButtons();
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Called when [refresh].
		/// </summary>
		private void OnRefresh()
		{
			// Locks held by the previous list are released before a new list replaces it.
			if (aktKommissionierliste != null)
			{
				aktKommissionierliste.DatensatzsperrenAufheben();
			}
			KommissionierlisteAuslesen();
		}

		/// <summary>
		/// Überführungs the menu anzeigen.
		/// </summary>
		private void ÜberführungsMenuAnzeigen()
		{
			// The shortcut key also reaches this method, so the guard keeps the drop-down closed
			// when the button is disabled or hidden.
			if (!tsÜberführen.Enabled || !tsÜberführen.Visible)
			{
				return;
			}
			tsÜberführen.ShowDropDown();
		}


		protected override void UpdateButtons()
		{
			// The base sets up its buttons first. The refresh button can then only be narrowed
			// further by the read permission, never enabled against the base.
			base.PrepareButtons(false);

			this.tsRefresh.Enabled = this.tsRefresh.Enabled && PermSet.Read == true;
			// Transfer and check both need a read list with at least one checked position, plus
			// New and Edit rights.
			this.tsÜberführen.Enabled = this.aktKommissionierliste != null && this.aktKommissionierliste.CheckedPositions.Count > 0 && PermSet.New == true && PermSet.Edit == true;
			this.tsPrüfen.Enabled = this.aktKommissionierliste != null && this.aktKommissionierliste.CheckedPositions.Count > 0 && PermSet.New == true && PermSet.Edit == true;
		}

		private void cmÜberführungsMenu_Popup(object sender, System.EventArgs e)
		{

		}

		private void KommissionierlisteFormular_Resize(object sender, EventArgs e)
		{
			// Caps the list view at 0.8333 of the group box height, rounded by Convert.ToInt32. A
			// 510 pixel box gives 425, so the designer height of 400 stays. The handler only
			// lowers the height and never enlarges the list again.
			int minheight = Convert.ToInt32(gbKommissionierliste.Height * 0.8333333333333333);

			if (lvKommissionierliste.Height > minheight)
			{
				lvKommissionierliste.Height = minheight;
			}
		}

		/// <summary>
		/// Checking or unchecking a position changes the checked count that UpdateButtons tests.
		/// </summary>
		private void lvKommissionierliste_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			UpdateButtons();
		}

		private void lvKommissionierliste_MeldungAnzeigen(object sender, EventArgs e)
		{
			if (this.lvKommissionierliste.SelectedItems.Count > 0)
			{
				// Each list item's Tag is expected to hold its KommissionierlistenPosition. Only
				// the first selected item's messages are shown.
				KommissionierlistenPosition pos = (KommissionierlistenPosition)this.lvKommissionierliste.SelectedItems[0].Tag;

				if (pos != null)
				{
					this.tbMeldungen.Text = pos.ÜberführungsMeldungen.ToString();
				}
			}
		}

		private void lvKommissionierliste_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lvKommissionierliste.SelectedItems.Count > 0)
			{
				KommissionierlistenPosition pos = (KommissionierlistenPosition)this.lvKommissionierliste.SelectedItems[0].Tag;

				if (pos != null)
				{
					this.tbMeldungen.Text = pos.ÜberführungsMeldungen.ToString();
				}
			}
		}

		/// <summary>
		/// Set by the transfer worker and read on the UI thread after the progress dialog closes.
		/// It is empty when the last transfer reported no error.
		/// </summary>
		private string fehler = "";

		private void miÜberführungNeuerLS_Click(object sender, EventArgs e)
		{
			ProgressDialogBGW pd = new ProgressDialogBGW();
			pd.Workerthread = this.PositionenInNeuenLSÜberführen;
			// ShowDialog blocks until the worker finishes, so fehler already holds the result of
			// this run when it is checked below.
			JALRONO.Multithreading.InvokeIfRequired(pd, () =>
			{
				pd.ShowDialog(this);
			});

			if (string.IsNullOrEmpty(this.fehler) == false)
			{
				MessageBox.Show(this, this.fehler, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		protected override void OnToolstripItemClick(System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			// Clicking the main part of the split button opens its drop-down. Items that are not
			// handled here go to the base class.
			if (object.ReferenceEquals(e.ClickedItem, this.tsRefresh))
			{
				this.OnRefresh();
			}
			else if (object.ReferenceEquals(e.ClickedItem, this.tsÜberführen))
			{
				this.ÜberführungsMenuAnzeigen();
			}
			else if (object.ReferenceEquals(e.ClickedItem, this.tsPrüfen))
			{
				this.KommissionierlistePrüfen(true);
			}
			else
			{
				base.OnToolstripItemClick(e);
			}
		}

        private void PositionenInNeuenLSÜberführen(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
			// The list view's error text is copied and then cleared, so the next run starts
			// without old errors.
			lvKommissionierliste.PositionenInNeuenLSÜberführen(worker, e);
			this.fehler = lvKommissionierliste.Fehler;
			lvKommissionierliste.Fehler = string.Empty;
			if (lvKommissionierliste.ÜberführungErfolgreich)
			{
				// After a successful transfer the list is read again. KommissionierlisteAuslesen
				// marshals itself to the UI thread.
				KommissionierlisteAuslesen();
			}
			else
			{
				// Writes to the message box through InvokeIfRequired, because this method runs as
				// the progress dialog's worker.
				WaWi.JALRONO.Multithreading.InvokeIfRequired(this, () => { this.tbMeldungen.Text = lvKommissionierliste.ÜberführungsMeldungen; });
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The transfer key is consumed here. The refresh key triggers OnRefresh and is then
			// still passed on to the base class.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.InNeuenLieferschein))
			{
				ÜberführungsMenuAnzeigen();
				return true;
			}
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Refresh))
			{
				OnRefresh();
			}
			return base.ProcessCmdKey(ref msg, keyData);

		}

		public void toolTip_Popup(object sender, System.Windows.Forms.PopupEventArgs e)
		{
			int index = this.lvKommissionierliste.SelectedItems.Count;
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Record locks are released on every Dispose call, whatever the value of disposing,
			// before the components are disposed.
			if (aktKommissionierliste != null)
			{
				aktKommissionierliste.DatensatzsperrenAufheben();
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KommissionierlisteFormular));
			this.gbKommissionierliste = new WindowsControlLibrary.FocusableGroupBox();
			this.gbMeldungen = new System.Windows.Forms.GroupBox();
			this.tbMeldungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.lvKommissionierliste = new KommissionierListView();
			this.gbArtikelNr = new WindowsControlLibrary.FocusableGroupBox();
			this.pickArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.gbKundenNr = new WindowsControlLibrary.FocusableGroupBox();
			this.pickKunde = new WaWi.Geschäftspartner.KundenPicker();
			this.gbDatum = new WindowsControlLibrary.FocusableGroupBox();
			this.laDatumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.pdDatumBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.laDatumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.pdDatumVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.miÜberführungNeuerLS = new System.Windows.Forms.ToolStripMenuItem();
			this.miÜberführungVorhandenerLS = new System.Windows.Forms.ToolStripMenuItem();
			this.miÜberführungNeuerRS = new System.Windows.Forms.ToolStripMenuItem();
			this.miÜberführungVorhandenerRS = new System.Windows.Forms.ToolStripMenuItem();
			this.tsPrüfen = new System.Windows.Forms.ToolStripButton();
			this.tsÜberführen = new System.Windows.Forms.ToolStripSplitButton();
			this.buttonpanel.SuspendLayout();
			this.gbKommissionierliste.SuspendLayout();
			this.gbMeldungen.SuspendLayout();
			this.gbArtikelNr.SuspendLayout();
			this.gbKundenNr.SuspendLayout();
			this.gbDatum.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(741, 12);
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
			this.buErweitern.Location = new System.Drawing.Point(896, 12);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(599, 12);
			// 
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 626);
			this.buttonpanel.Size = new System.Drawing.Size(984, 36);
			// 
			// gbKommissionierliste
			// 
			this.gbKommissionierliste.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbKommissionierliste.Controls.Add(this.gbMeldungen);
			this.gbKommissionierliste.Controls.Add(this.zephirSplitter1);
			this.gbKommissionierliste.Controls.Add(this.lvKommissionierliste);
			this.gbKommissionierliste.Location = new System.Drawing.Point(13, 110);
			this.gbKommissionierliste.Name = "gbKommissionierliste";
			this.gbKommissionierliste.Size = new System.Drawing.Size(959, 510);
			this.gbKommissionierliste.TabIndex = 3;
			this.gbKommissionierliste.TabStop = false;
			this.gbKommissionierliste.Text = "Kommissionierliste";
			// 
			// gbMeldungen
			// 
			this.gbMeldungen.Controls.Add(this.tbMeldungen);
			this.gbMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbMeldungen.Location = new System.Drawing.Point(3, 432);
			this.gbMeldungen.Name = "gbMeldungen";
			this.gbMeldungen.Size = new System.Drawing.Size(953, 75);
			this.gbMeldungen.TabIndex = 48;
			this.gbMeldungen.TabStop = false;
			this.gbMeldungen.Text = "Meldungen";
			// 
			// tbMeldungen
			// 
			this.tbMeldungen.AcceptsReturn = true;
			this.tbMeldungen.AcceptsTab = true;
			this.tbMeldungen.BackColor = System.Drawing.Color.Beige;
			this.tbMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMeldungen.Location = new System.Drawing.Point(3, 17);
			this.tbMeldungen.MaxLength = 255;
			this.tbMeldungen.Multiline = true;
			this.tbMeldungen.Name = "tbMeldungen";
			this.tbMeldungen.Protected = true;
			this.tbMeldungen.ProtectedSperre = true;
			this.tbMeldungen.ReadOnly = true;
			this.tbMeldungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbMeldungen.Size = new System.Drawing.Size(947, 55);
			this.tbMeldungen.TabForwardHandling = false;
			this.tbMeldungen.TabIndex = 0;
			this.tbMeldungen.TabStop = false;
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.zephirSplitter1.Location = new System.Drawing.Point(3, 417);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(953, 15);
			this.zephirSplitter1.TabIndex = 48;
			this.zephirSplitter1.TabStop = false;
			// 
			// lvKommissionierliste
			// 
			this.lvKommissionierliste.AllowColumnReorder = true;
			this.lvKommissionierliste.BackColor = System.Drawing.SystemColors.Window;
			this.lvKommissionierliste.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvKommissionierliste.EnableTextBox = true;
			this.lvKommissionierliste.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKommissionierliste.FullRowSelect = true;
			this.lvKommissionierliste.GridLines = true;
			this.lvKommissionierliste.HideSelection = false;
			this.lvKommissionierliste.Location = new System.Drawing.Point(3, 17);
			this.lvKommissionierliste.MultiSelect = true;
			this.lvKommissionierliste.Name = "lvKommissionierliste";
			this.lvKommissionierliste.Protected = false;
			this.lvKommissionierliste.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvKommissionierliste.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
			this.lvKommissionierliste.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvKommissionierliste.RecoverText = "";
			this.lvKommissionierliste.ShowItemToolTips = true;
			this.lvKommissionierliste.Size = new System.Drawing.Size(953, 400);
			this.lvKommissionierliste.SpalteAnpassen = true;
			this.lvKommissionierliste.SpaltenGeschützt = new int[0];
			this.lvKommissionierliste.TabIndex = 0;
			this.lvKommissionierliste.UseCompatibleStateImageBehavior = false;
			this.lvKommissionierliste.View = System.Windows.Forms.View.Details;
			this.lvKommissionierliste.MeldungAnzeigen += new System.EventHandler(this.lvKommissionierliste_MeldungAnzeigen);
			this.lvKommissionierliste.SelectedIndexChanged += new System.EventHandler(this.lvKommissionierliste_SelectedIndexChanged);
			// 
			// gbArtikelNr
			// 
			this.gbArtikelNr.Controls.Add(this.pickArtikel);
			this.gbArtikelNr.Location = new System.Drawing.Point(361, 56);
			this.gbArtikelNr.Name = "gbArtikelNr";
			this.gbArtikelNr.Size = new System.Drawing.Size(327, 48);
			this.gbArtikelNr.TabIndex = 1;
			this.gbArtikelNr.TabStop = false;
			this.gbArtikelNr.Text = "Artikel";
			// 
			// pickArtikel
			// 
			this.pickArtikel.Artikel = null;
			this.pickArtikel.ArtikelNummer = "";
			this.pickArtikel.ArtikelValidieren = true;
			this.pickArtikel.Location = new System.Drawing.Point(6, 20);
			this.pickArtikel.Name = "pickArtikel";
			this.pickArtikel.Size = new System.Drawing.Size(315, 21);
			this.pickArtikel.TabIndex = 0;
			// 
			// gbKundenNr
			// 
			this.gbKundenNr.Controls.Add(this.pickKunde);
			this.gbKundenNr.Location = new System.Drawing.Point(12, 56);
			this.gbKundenNr.Name = "gbKundenNr";
			this.gbKundenNr.Size = new System.Drawing.Size(345, 48);
			this.gbKundenNr.TabIndex = 0;
			this.gbKundenNr.TabStop = false;
			this.gbKundenNr.Text = "Kunde";
			// 
			// pickKunde
			// 
			this.pickKunde.AnsprechpartnerPflicht = false;
			this.pickKunde.KundenNummer = "";
			this.pickKunde.KundeValidieren = true;
			this.pickKunde.Location = new System.Drawing.Point(6, 20);
			this.pickKunde.Name = "pickKunde";
			this.pickKunde.Size = new System.Drawing.Size(335, 21);
			this.pickKunde.TabIndex = 0;
			// 
			// gbDatum
			// 
			this.gbDatum.Controls.Add(this.laDatumVon);
			this.gbDatum.Controls.Add(this.pdDatumBis);
			this.gbDatum.Controls.Add(this.laDatumBis);
			this.gbDatum.Controls.Add(this.pdDatumVon);
			this.gbDatum.Location = new System.Drawing.Point(694, 56);
			this.gbDatum.Name = "gbDatum";
			this.gbDatum.Size = new System.Drawing.Size(278, 48);
			this.gbDatum.TabIndex = 2;
			this.gbDatum.TabStop = false;
			this.gbDatum.Text = "Datum";
			// 
			// laDatumVon
			// 
			this.laDatumVon.Location = new System.Drawing.Point(6, 20);
			this.laDatumVon.Name = "laDatumVon";
			this.laDatumVon.Size = new System.Drawing.Size(41, 21);
			this.laDatumVon.TabIndex = 4;
			this.laDatumVon.Text = "von";
			this.laDatumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pdDatumBis
			// 
			this.pdDatumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.pdDatumBis.Location = new System.Drawing.Point(186, 20);
			this.pdDatumBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pdDatumBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pdDatumBis.Name = "pdDatumBis";
			this.pdDatumBis.Size = new System.Drawing.Size(88, 21);
			this.pdDatumBis.TabIndex = 3;
			this.pdDatumBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.pdDatumBis.Uhrzeitmöglich = false;
			// 
			// laDatumBis
			// 
			this.laDatumBis.Location = new System.Drawing.Point(145, 20);
			this.laDatumBis.Name = "laDatumBis";
			this.laDatumBis.Size = new System.Drawing.Size(35, 21);
			this.laDatumBis.TabIndex = 5;
			this.laDatumBis.Text = "bis";
			this.laDatumBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pdDatumVon
			// 
			this.pdDatumVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.pdDatumVon.Location = new System.Drawing.Point(53, 20);
			this.pdDatumVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pdDatumVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pdDatumVon.Name = "pdDatumVon";
			this.pdDatumVon.Size = new System.Drawing.Size(88, 21);
			this.pdDatumVon.TabIndex = 2;
			this.pdDatumVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.pdDatumVon.Uhrzeitmöglich = false;
			// 
			// miÜberführungNeuerLS
			// 
			this.miÜberführungNeuerLS.Name = "miÜberführungNeuerLS";
			this.miÜberführungNeuerLS.Size = new System.Drawing.Size(100, 22);
			this.miÜberführungNeuerLS.Text = "In Lieferschein(e) überführen";
			this.miÜberführungNeuerLS.Click += new System.EventHandler(this.miÜberführungNeuerLS_Click);
			// 
			// miÜberführungVorhandenerLS
			// 
			this.miÜberführungVorhandenerLS.Name = "miÜberführungVorhandenerLS";
			this.miÜberführungVorhandenerLS.Size = new System.Drawing.Size(100, 22);
			this.miÜberführungVorhandenerLS.Text = "In vorhandenen Lieferschein übernehmen";
			// 
			// miÜberführungNeuerRS
			// 
			this.miÜberführungNeuerRS.Name = "miÜberführungNeuerRS";
			this.miÜberführungNeuerRS.Size = new System.Drawing.Size(100, 22);
			this.miÜberführungNeuerRS.Text = "In Rüstschein(e) überführen";
			// 
			// miÜberführungVorhandenerRS
			// 
			this.miÜberführungVorhandenerRS.Name = "miÜberführungVorhandenerRS";
			this.miÜberführungVorhandenerRS.Size = new System.Drawing.Size(100, 22);
			this.miÜberführungVorhandenerRS.Text = "In vorhandenen Rüstschein übernehmen";
			// 
			// tsPrüfen
			// 
			this.tsPrüfen.AutoSize = false;
			this.tsPrüfen.Image = ((System.Drawing.Image)(resources.GetObject("tsPrüfen.Image")));
			this.tsPrüfen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsPrüfen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsPrüfen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsPrüfen.Name = "tsPrüfen";
			this.tsPrüfen.Size = new System.Drawing.Size(70, 36);
			this.tsPrüfen.Text = "Prüfen";
			this.tsPrüfen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsPrüfen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// tsÜberführen
			// 
			this.tsÜberführen.AutoSize = false;
			this.tsÜberführen.Image = ((System.Drawing.Image)(resources.GetObject("tsÜberführen.Image")));
			this.tsÜberführen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsÜberführen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsÜberführen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsÜberführen.Name = "tsÜberführen";
			this.tsÜberführen.Size = new System.Drawing.Size(81, 36);
			this.tsÜberführen.Text = "Übergabe";
			this.tsÜberführen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsÜberführen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// KommissionierlisteFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 662);
			this.Controls.Add(this.gbDatum);
			this.Controls.Add(this.gbKommissionierliste);
			this.Controls.Add(this.gbArtikelNr);
			this.Controls.Add(this.gbKundenNr);
			this.MinimumSize = new System.Drawing.Size(1000, 700);
			this.Name = "KommissionierlisteFormular";
			this.Text = "Kommissionierliste";
			this.Resize += new System.EventHandler(this.KommissionierlisteFormular_Resize);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.gbKundenNr, 0);
			this.Controls.SetChildIndex(this.gbArtikelNr, 0);
			this.Controls.SetChildIndex(this.gbKommissionierliste, 0);
			this.Controls.SetChildIndex(this.gbDatum, 0);
			this.buttonpanel.ResumeLayout(false);
			this.gbKommissionierliste.ResumeLayout(false);
			this.gbMeldungen.ResumeLayout(false);
			this.gbMeldungen.PerformLayout();
			this.gbArtikelNr.ResumeLayout(false);
			this.gbKundenNr.ResumeLayout(false);
			this.gbDatum.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        #endregion
        #region IKommissionierlisteFormular Members

        /// <summary>
        /// The explicit interface members forward to the form's own GetType and Show.
        /// </summary>
        Type IKommissionierlisteFormular.GetType()
        {
            return this.GetType();
        }

        void IKommissionierlisteFormular.Show()
        {
            this.Show();
        }

        #endregion
    }
}
