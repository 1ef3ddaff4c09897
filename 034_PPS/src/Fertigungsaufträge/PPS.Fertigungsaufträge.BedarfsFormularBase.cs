/*
 * Provides a base window for production requirement lists. It shows a multi-select list view with
 * twenty typed columns and a toolbar whose copy, discard and save buttons are replaced by price
 * request, order and price comparison. The constructor builds the designer controls first. Only
 * when a user is logged in does it then adjust the toolbar, set button states and assign column
 * types while isLoading is true. Toolbar clicks pass through OnToolbarButtonClick to virtual
 * actions that derived windows must override, and UpdateButtons enables those actions from the
 * current selection.
 */
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using CrystalDecisions.Shared;

using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using CallaTia;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Controls;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Basisformular für Bedarfslisten.
	/// </summary>
	public class BedarfsFormularBase : ZephirBaseForm
	{
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung wawiEinrichtung;
		protected WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBedarf;
		protected System.Windows.Forms.ColumnHeader chArtikelnummer;
		protected System.Windows.Forms.ColumnHeader chBezeichnung;
		protected System.Windows.Forms.ColumnHeader chLager;
		protected System.Windows.Forms.ColumnHeader chVerfügt;
		protected System.Windows.Forms.ColumnHeader chSoll;
		protected System.Windows.Forms.ColumnHeader chBestellmenge;
		protected System.Windows.Forms.ColumnHeader chLetzterEK;
		protected System.Windows.Forms.ColumnHeader chLieferant;
		protected System.Windows.Forms.ColumnHeader chLieferart;
		/// <summary>
		/// These three buttons are created at field initialization, so they exist even when the
		/// constructor returns early without a user. In that case they are never labelled or added
		/// to the toolbar.
		/// </summary>
		private System.Windows.Forms.ToolBarButton buPreisanfrage = new ToolBarButton();
		private System.Windows.Forms.ToolBarButton buBestellen = new ToolBarButton();
		private System.Windows.Forms.ToolBarButton buPreisvergleich = new ToolBarButton();
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ColumnHeader chGesamtpreis;
		protected System.Windows.Forms.ColumnHeader chBestand;
		protected System.Windows.Forms.ColumnHeader chBestellt;
		protected System.Windows.Forms.ColumnHeader chFix;
		protected System.Windows.Forms.ColumnHeader chMin;
		protected System.Windows.Forms.ColumnHeader chMax;
		protected WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
		protected System.Windows.Forms.ColumnHeader chEKP;
		protected System.Windows.Forms.ColumnHeader chLieferfrist;
		protected System.Windows.Forms.ImageList imageList;
		protected System.Windows.Forms.ColumnHeader chZeichnungsnummer;
		protected System.Windows.Forms.ColumnHeader chKunden;
		protected System.Windows.Forms.ColumnHeader chBelege;

		public BedarfsFormularBase() : base(LizenzTyp.Fertigung, "50")
		{
			InitializeComponent();

			// Without a current user, only the designer-built controls exist. Toolbar changes,
			// button states and column types are all skipped.
			if (User.Current == null) return;

			buRefresh.Visible = true;

			wawiEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

			// Stays true for the whole setup below and is only reset once the column types have
			// been assigned.
			isLoading = true;

			InitZephirBaseClass(null, null, false);

			this.user = User.Current;

			// Configuration für lvBedarf
			lvBedarf.MultiSelect = true;

			// Runs after MultiSelect has been switched on here, overriding the designer's false,
			// so the button states already reflect multi-selection.
			SetupMenu();
			UpdateButtons();

			// The slots match the order in which InitializeComponent adds the headers to Columns,
			// not their displayed order.
			RegisterListView(lvBedarf);
			// Sized by the column count and filled through each header's Index. A header missing
			// from Columns has Index -1 and would throw here. Reordering columns in the designer
			// or at runtime does not change these slots.
			ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvBedarf.Columns.Count];
			// Index follows the AddRange order in InitializeComponent: Artikelnummer is 0, Bestand
			// 3, Lieferfrist 13 and Belege 19. The twenty assignments below therefore fill all
			// twenty slots. A column added without a matching line here keeps
			// default(ZephirColumnTypes) in its slot.
			columnTypes[chArtikelnummer.Index] = ZephirColumnTypes.String;
			columnTypes[chBestand.Index] = ZephirColumnTypes.Double;
			columnTypes[chBestellmenge.Index] = ZephirColumnTypes.Double;
			columnTypes[chBestellt.Index] = ZephirColumnTypes.Double;
			columnTypes[chBezeichnung.Index] = ZephirColumnTypes.String;
			columnTypes[chEKP.Index] = ZephirColumnTypes.Double;
			columnTypes[chFix.Index] = ZephirColumnTypes.String;
			columnTypes[chGesamtpreis.Index] = ZephirColumnTypes.Double;
			columnTypes[chLager.Index] = ZephirColumnTypes.String;
			columnTypes[chLetzterEK.Index] = ZephirColumnTypes.Double;
			columnTypes[chLieferant.Index] = ZephirColumnTypes.String;
			columnTypes[chLieferart.Index] = ZephirColumnTypes.String;
			// This is the only Date column, and its header text reads Liefertermin.
			columnTypes[chLieferfrist.Index] = ZephirColumnTypes.Date;
			columnTypes[chMax.Index] = ZephirColumnTypes.Double;
			columnTypes[chMin.Index] = ZephirColumnTypes.Double;
			columnTypes[chSoll.Index] = ZephirColumnTypes.Double;
			columnTypes[chVerfügt.Index] = ZephirColumnTypes.Double;
			columnTypes[chZeichnungsnummer.Index] = ZephirColumnTypes.String;
			columnTypes[chKunden.Index] = ZephirColumnTypes.String;
			columnTypes[chBelege.Index] = ZephirColumnTypes.String;
			lvBedarf.SetColumnTypes(columnTypes);

			isLoading = false;
		}

        private void UpdatePositionenLabel()
        {
        }
	
		/// <summary>
		/// This list has no single editable record, so copy, discard and save are taken off the
		/// toolbar.
		/// </summary>
		private void SetupMenu()
		{
			toolBar.Buttons.Remove(buKopieren);
			toolBar.Buttons.Remove(buVerwerfen);
			toolBar.Buttons.Remove(buSpeichern);

			buPreisanfrage.Text = Sprachtools.Translate("Preisanfrage");
			buBestellen.Text = Sprachtools.Translate("Bestellen");
			buPreisvergleich.Text = Sprachtools.Translate("Preisvergleich");
			// The buttons are added after the base toolbar buttons, so they appear at its end in
			// this order.
			toolBar.Buttons.Add(buPreisanfrage);
			toolBar.Buttons.Add(buBestellen);
			toolBar.Buttons.Add(buPreisvergleich);
		}

		/// <summary>
		/// Derived windows must override this and the following actions. The base versions only
		/// throw.
		/// </summary>
		protected virtual void Anzeigen()
		{
			throw new NotImplementedException(Sprachtools.Translate("Muss überschrieben werden!"));
		}

		/// <summary>
		/// OnToolbarButtonClick reaches this, as it does Bestellen and Preisvergleich. A derived
		/// window that does not override it throws NotImplementedException when the button is
		/// clicked.
		/// </summary>
		protected virtual void Preisanfrage()
		{
			throw new NotImplementedException(Sprachtools.Translate("Muss überschrieben werden!"));
		}
		
		protected virtual void Bestellen()
		{
			throw new NotImplementedException(Sprachtools.Translate("Muss überschrieben werden!"));
		}
		
		protected virtual void Preisvergleich()
		{
			throw new NotImplementedException(Sprachtools.Translate("Muss überschrieben werden!"));
		}

		protected virtual void VerfügteArtikelFinden()
		{
			throw new NotImplementedException(Sprachtools.Translate("Nicht implementiert!"));
		}

		protected virtual void VerfügteStammartikel()
		{
			throw new NotImplementedException(Sprachtools.Translate("Nicht implementiert!"));
		}

		protected override void UpdateButtons()
		{
			// Only the first selected item is inspected. Its Tag must be a ProduktionsvorschlagPPS
			// or the cast throws; a null Tag disables the buttons.
			ProduktionsvorschlagPPS proVo = lvBedarf.SelectedItems.Count == 0
												? null
												: (ProduktionsvorschlagPPS)lvBedarf.SelectedItems[0].Tag;
			
			// Deleting and editing depend only on the first selected row's Tag, however many rows
			// are selected.
			buLöschen.Enabled = proVo != null;
			buBearbeiten.Enabled = proVo != null;
			// Price comparison needs exactly one row, while the other actions accept any non-empty
			// selection.
			buPreisvergleich.Enabled = lvBedarf.SelectedIndices.Count == 1;
			// For example, with three rows selected and a proposal as the first Tag, Preisanfrage
			// and Bestellen are enabled but Preisvergleich is not. With one row whose Tag is null,
			// only Preisvergleich is enabled, because its check ignores proVo.
			buPreisanfrage.Enabled = proVo != null;
			buBestellen.Enabled = proVo != null;
		}

		protected override IDatensatz Datensatz
		{
			get
			{
				// No single record backs this form.
				return null;
			}
		}

		protected override bool Speicherabfrage()
		{
			// Nothing here is edited or saved, so this always answers true.
			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container owns the image list, which was created with it, so disposing the
			// container releases the image list too.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-generated. The AddRange order below fixes each header's Index, which the
		/// constructor's column-type array depends on. MultiSelect is set to false here and is
		/// switched on only after this method returns.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BedarfsFormularBase));
			this.lvBedarf = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chBestand = new System.Windows.Forms.ColumnHeader();
			this.chBestellt = new System.Windows.Forms.ColumnHeader();
			this.chVerfügt = new System.Windows.Forms.ColumnHeader();
			this.chSoll = new System.Windows.Forms.ColumnHeader();
			this.chMin = new System.Windows.Forms.ColumnHeader();
			this.chMax = new System.Windows.Forms.ColumnHeader();
			this.chBestellmenge = new System.Windows.Forms.ColumnHeader();
			this.chLetzterEK = new System.Windows.Forms.ColumnHeader();
			this.chEKP = new System.Windows.Forms.ColumnHeader();
			this.chGesamtpreis = new System.Windows.Forms.ColumnHeader();
			this.chLieferfrist = new System.Windows.Forms.ColumnHeader();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.chLieferart = new System.Windows.Forms.ColumnHeader();
			this.chFix = new System.Windows.Forms.ColumnHeader();
			this.chKunden = new System.Windows.Forms.ColumnHeader();
			this.chBelege = new System.Windows.Forms.ColumnHeader();
			this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
			this.focusableGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(1040, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(221, 360);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(125, 360);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(86, 25);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(317, 360);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// lvBedarf
			// 
			this.lvBedarf.AllowColumnReorder = true;
			this.lvBedarf.AllowSorting = true;
			this.lvBedarf.BackColor = System.Drawing.SystemColors.Window;
			this.lvBedarf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chArtikelnummer,
				this.chBezeichnung,
				this.chLager,
				this.chBestand,
				this.chBestellt,
				this.chVerfügt,
				this.chSoll,
				this.chMin,
				this.chMax,
				this.chBestellmenge,
				this.chLetzterEK,
				this.chEKP,
				this.chGesamtpreis,
				this.chLieferfrist,
				this.chLieferant,
				this.chLieferart,
				this.chFix,
				this.chZeichnungsnummer,
				this.chKunden,
				this.chBelege});
			this.lvBedarf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBedarf.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBedarf.FullRowSelect = true;
			this.lvBedarf.GridLines = true;
			this.lvBedarf.HideSelection = false;
			this.lvBedarf.Location = new System.Drawing.Point(3, 17);
			this.lvBedarf.MultiSelect = false;
			this.lvBedarf.Name = "lvBedarf";
			this.lvBedarf.Protected = false;
			this.lvBedarf.Size = new System.Drawing.Size(1034, 612);
			this.lvBedarf.TabIndex = 46;
			this.lvBedarf.View = System.Windows.Forms.View.Details;
			this.lvBedarf.ItemActivate += new System.EventHandler(this.lvBedarf_ItemActivate);
			// 
			// chArtikelnummer
			// 
			this.chArtikelnummer.Text = "Artikel-Nr.";
			this.chArtikelnummer.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			// 
			// chBestand
			// 
			this.chBestand.Text = "Bestand";
			// 
			// chBestellt
			// 
			this.chBestellt.Text = "Bestellt";
			this.chBestellt.Width = 112;
			// 
			// chVerfügt
			// 
			this.chVerfügt.Text = "Verfügt";
			// 
			// chSoll
			// 
			this.chSoll.Text = "Soll";
			// 
			// chMin
			// 
			this.chMin.Text = "Min";
			// 
			// chMax
			// 
			this.chMax.Text = "Max";
			// 
			// chBestellmenge
			// 
			this.chBestellmenge.Text = "Bestellmenge";
			this.chBestellmenge.Width = 100;
			// 
			// chLetzterEK
			// 
			this.chLetzterEK.Text = "Letzter EK";
			this.chLetzterEK.Width = 70;
			// 
			// chEKP
			// 
			this.chEKP.Text = "EKP";
			// 
			// chGesamtpreis
			// 
			this.chGesamtpreis.Text = "Preis";
			// 
			// chLieferfrist
			// 
			this.chLieferfrist.Text = "Liefertermin";
			this.chLieferfrist.Width = 70;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			this.chLieferant.Width = 100;
			// 
			// chLieferart
			// 
			this.chLieferart.Text = "Lieferart";
			// 
			// chFix
			// 
			this.chFix.Text = "Fix";
			this.chFix.Width = 30;
			// 
			// chZeichnungsnummer
			// 
			this.chZeichnungsnummer.Text = "Zeichn. Nr.";
			// 
			// chKunden
			// 
			this.chKunden.Text = "Kunden";
			// 
			// chBelege
			// 
			this.chBelege.Text = "Belege";
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// focusableGroupBox1
			// 
			this.focusableGroupBox1.Activated = false;
			this.focusableGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.focusableGroupBox1.Controls.Add(this.lvBedarf);
			this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
			this.focusableGroupBox1.Location = new System.Drawing.Point(0, 48);
			this.focusableGroupBox1.Name = "focusableGroupBox1";
			this.focusableGroupBox1.Size = new System.Drawing.Size(1040, 632);
			this.focusableGroupBox1.TabIndex = 52;
			this.focusableGroupBox1.TabStop = false;
			// 
			// BedarfsFormularBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1040, 683);
			this.Controls.Add(this.focusableGroupBox1);
			this.MinimumSize = new System.Drawing.Size(1020, 710);
			this.Name = "BedarfsFormularBase";
			this.Text = "Bedarfsliste";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.focusableGroupBox1, 0);
			this.focusableGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Activating a row, by double-click or Enter, calls Bearbeiten directly. The enabled state
		/// that UpdateButtons gives buBearbeiten is not checked here.
		/// </summary>
		private void lvBedarf_ItemActivate(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}

		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// The base handles its own buttons first. Each return below keeps a click from
			// reaching more than one action.
			base.OnToolbarButtonClick(e);

			if (e.Button == buPreisanfrage)
			{
				Preisanfrage();
				return;
			}
			if (e.Button == buBestellen)
			{
				Bestellen();
				return;
			}
			if (e.Button == buPreisvergleich)
			{
				Preisvergleich();
			}
		}

		public override ZephirListView ActiveListView
		{
			get
			{
				// Base features that work on the active list use the requirements list.
				return lvBedarf;
			}
		}
	}
}
