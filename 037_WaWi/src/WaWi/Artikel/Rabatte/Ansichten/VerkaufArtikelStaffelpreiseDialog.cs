/*
 * Shows a dialog for editing one Rabatt (a tiered price, discount or surcharge) and writes the
 * edited values back into that object. The constructor decides which RabattTyp values can be
 * chosen, then Maskenladen builds a table with one row per price list and copies the Rabatt's
 * fields into the controls. While the dialog is open, the handlers keep the grid headers, the list
 * price column and the unit labels in step with the selected type and article. Closing with OK
 * validates the input, copies grid rows and control values into the Rabatt by position, checks the
 * amounts and saves, and any failure cancels the close. The Erweitert property shows or hides the
 * lower gbDaten section by changing the form height.
 */
using ProjektModul;
using System;
using System.Data;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.ZephirEinrichtung;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.Base;
using System.Drawing;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;

namespace WaWi.Artikel.Rabatte.Ansichten
{
	public class VerkaufArtikelStaffelpreiseDialog : RabattDialogBase
	{
		private Rabatt rabatt;
		private DataTable preiseDataTable;
		/// <summary>
		/// Starts true because the designer layout shows gbDaten; the constructor then collapses
		/// it.
		/// </summary>
		private bool aufgeklappt = true;
		/// <summary>
		/// Zero means the height of gbDaten has not been measured yet.
		/// </summary>
		private int extHeight = 0;
		private System.ComponentModel.IContainer components = null;
		protected internal ZephirLabel laMenge;
		protected internal WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
		protected GroupBox gbDaten;
		protected internal WindowsControlLibrary.SpecialControls.EditableComboBox cobBezeichnung;
		protected internal ZephirLabel label34;
		protected internal ZephirLabel label16;
		protected internal ZephirDatePicker dateVon;
		protected internal ZephirLabel label15;
		protected internal LieferantenPicker ucHersteller;
		protected internal ZephirDatePicker dateBis;
		protected internal ZephirLabel label8;
		protected internal ProjektePicker ucProjekt;
		protected internal ZephirLabel label17;
		protected internal ArtikelPicker ucArtikel;
		private KategorienPicker ucArtikelKat;
		protected internal System.Windows.Forms.Button buErweitert;
		protected internal ZephirComboBox cobRabattTyp;
		private ZephirComboBox cobArtikelOderArtikelgruppe;
		protected internal ZephirLabel laEinheit;
		protected internal Panel gbArtikel;
		private ZephirDataGrid2 dgRabatte;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcPreisliste;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcListenpreis;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcRabatt;
		private ZephirLabel laPreisePro;
		private Panel gbLieferant;
		protected internal LieferantenPicker ucLieferant;
		protected internal ZephirLabel label14;
		protected GroupBox gbRabatt;

		public VerkaufArtikelStaffelpreiseDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_ = User.Current;
		}

		public VerkaufArtikelStaffelpreiseDialog(Rabatt R, AnzeigeFilter AnzeigeFilter)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Without a current user the constructor stops here, so no pickers are bound, no types
			// are listed and rabatt is not assigned.
			if(User.Current == null)
				return;

			ucLieferant.User = User.Current;
			ucHersteller.User = User.Current;
			ucProjekt.User = User.Current;
			ucHersteller.Typ = LieferantenTyp.Hersteller;
			ucLieferant.Typ = LieferantenTyp.Lieferant;

			// Reloads the settings before Maskenladen reads LagerEinrichtung.Preislisten, so the
			// grid rows use the current price list names.
			LagerEinrichtung.GetEinrichtung().Reload();
			ZephirEinrichtung e = ZephirEinrichtung.GetEinrichtung();
			dgtbcListenpreis.Format = e.EinzelpreiseFormat;
			dgtbcRabatt.Format = e.EinzelpreiseFormat;
			
			rabatt = R;

			// Each filter limits which RabattTyp values can be picked; Alle offers every value of
			// the enumeration.
			switch(AnzeigeFilter)
			{
				case AnzeigeFilter.Alle:
					cobRabattTyp.Items.AddRange(RabattTyp.GetValues());
					break;
				case AnzeigeFilter.Festpreise:
					cobRabattTyp.Items.Add(RabattTyp.FestpreisAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.FestpreisBisMenge);
					break;
				case AnzeigeFilter.Aufschläge:
					cobRabattTyp.Items.Add(RabattTyp.NachlassFestAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagFestBisMenge);
					break;
				case AnzeigeFilter.Rabatte:
					cobRabattTyp.Items.Add(RabattTyp.RabattAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagProzentBisMenge);
					break;
				case AnzeigeFilter.RabatteUndAufschläge:
					cobRabattTyp.Items.Add(RabattTyp.NachlassFestAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagFestBisMenge);
					cobRabattTyp.Items.Add(RabattTyp.RabattAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagProzentBisMenge);
					break;
			}

			cobBezeichnung.SetContent("Preis/Rabatt Bezeichnung", User.Current.Datenbankverbindung,
				"rabatttexte", "RabattTextID", "aRabattText");
			cobArtikelOderArtikelgruppe.Items.AddRange(new object[]{Sprachtools.Translate("Artikel"), Sprachtools.Translate("Artikelkategorie")});

			// Must run after cobRabattTyp is filled, because Maskenladen selects rabatt.RabattTyp
			// in that combo.
			Maskenladen();

			// aufgeklappt is still true here, so this shrinks the form by the measured gbDaten
			// height and hides that section.
			Erweitert = false;
			tbMenge.TabForwardHandling = false;

			// Sets the header of the price column for the current type even if loading raised no
			// selection change.
			cobRabattTyp_SelectedIndexChanged(this, EventArgs.Empty);
			ucArtikelKat.KategorienTyp = KategorienTyp.ArtikelKategorien;
			ActiveControl = tbMenge;
			tbMenge.Focus();
		}

		public override bool Erweitert
		{
			get
			{
				return aufgeklappt;
			}
			set
			{
				// The height is captured only once, on the first set, while gbDaten still has its
				// full designer size; every later toggle adds or removes that same amount.
				if(extHeight == 0)
					extHeight = gbDaten.Height;

				if(value != aufgeklappt)
				{
					if(value)
					{
						Height += extHeight;
						buErweitert.Text = Sprachtools.Translate("Verkleinert...");
					}
					else
					{
						Height -= extHeight;
						buErweitert.Text = Sprachtools.Translate("Erweitert...");
					}

					aufgeklappt = value;
					gbDaten.Visible = value;
				}
			}
		}

		/// <summary>
		/// The purchasing side shows the EK quantity and unit, other areas show the VK ones, and
		/// with no article it falls back to one piece. For example, VKMenge 1 and VKEinheit "kg"
		/// give "Preise gelten pro 1 kg". laEinheit always shows the VK unit.
		/// </summary>
		private void EinheitenAnzeigen()
		{
			laPreisePro.Text = Sprachtools.Translate("Preise gelten pro ");
			if (ucArtikel.Artikel == null)
				laPreisePro.Text += Sprachtools.Translate("1 Stück");
			else if (rabatt.WaWiBereich == WaWiBereich.Einkauf) 
				laPreisePro.Text += string.Format("{0} {1}", ucArtikel.Artikel.BasisArtikel.EKMenge, ucArtikel.Artikel.BasisArtikel.EKEinheit);
			else
				laPreisePro.Text += string.Format("{0} {1}", ucArtikel.Artikel.BasisArtikel.VKMenge, ucArtikel.Artikel.BasisArtikel.VKEinheit);
			
			if (ucArtikel.Artikel != null)
				laEinheit.Text = ucArtikel.Artikel.BasisArtikel.VKEinheit;
			else
				laEinheit.Text = Sprachtools.Translate("Stück");


		}
		/// <summary>
		/// Row i belongs to rabatt.Preisliste[i] and to price list i of LagerEinrichtung. OnClosing
		/// relies on this order when it writes the rows back, so rabatt.Preisliste needs at least
		/// as many entries as there are price lists.
		/// </summary>
		private void Maskenladen()
		{
			preiseDataTable = new DataTable("Preise");
			preiseDataTable.Columns.Add("Preisliste", typeof (string));
			preiseDataTable.Columns.Add("Listenpreis", typeof (decimal));
			preiseDataTable.Columns.Add("Rabatt", typeof (decimal));

			LagerEinrichtung e = LagerEinrichtung.GetEinrichtung();
			for(int i = 0; i < e.Preislisten.Length; i++)
			{
				DataRow dataRow = preiseDataTable.NewRow();
				dataRow["Preisliste"] = e.Preislisten[i];
				dataRow["Listenpreis"] = rabatt.Preisliste[i];
				dataRow["Rabatt"] = rabatt.Preisliste[i];
				preiseDataTable.Rows.Add(dataRow);
			}

			dgRabatte.SetDataBinding(preiseDataTable, null);
			// The grid's list is a DataView over the table. Blocking new and deleted rows keeps
			// the row count fixed, so row positions keep matching the Preisliste indexes.
			CurrencyManager m = (CurrencyManager)this.BindingContext[dgRabatte.DataSource, dgRabatte.DataMember];
			((DataView)m.List).AllowNew = false;
			((DataView)m.List).AllowDelete = false;

			// A category takes precedence over an article. Selecting index 1 fires the handler
			// that shows the category picker and hides the list price column.
			if(rabatt.Artikelgruppe != null)
			{
				ucArtikelKat.KategorienID = rabatt.Artikelgruppe.KategorienID;
				cobArtikelOderArtikelgruppe.SelectedIndex = 1;
			}
			else
			{
				ucArtikel.Artikel = rabatt.Artikel;
				cobArtikelOderArtikelgruppe.SelectedIndex = 0;
			}
				
			tbMenge.Value           = rabatt.Menge;
			ucProjekt.Projekt       = rabatt.Projekt;
			ucLieferant.Lieferant   = rabatt.Lieferant;
			ucHersteller.Lieferant  = rabatt.Hersteller;

			dateVon.ZephirValue     = rabatt.DateVon;
			dateBis.ZephirValue     = GültigBis;
	
			cobBezeichnung.Text     = rabatt.Bemerkung;

			cobRabattTyp.SelectedItem = rabatt.RabattTyp;
			
			EinheitenAnzeigen();
		}

		public void SetGültigBis(ZephirDate datum)
		{
			dateBis.ZephirValue = datum;
		}
		public void SetGültigVon(ZephirDate datum)
		{
			dateVon.ZephirValue = datum;
		}

		private void buErweitert_Click(object sender, EventArgs e)
		{
			Erweitert = !Erweitert;
		}

		/// <summary>
		/// Index 0 means the Rabatt applies to one article and index 1 means it applies to an
		/// article category. A category has no single list price, so its column is collapsed to
		/// width 0.
		/// </summary>
		private void cobArtikelOderArtikelgruppe_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cobArtikelOderArtikelgruppe.SelectedIndex == 0) 
			{
				ucArtikel.Visible		= true;
				ucArtikelKat.Visible	= false;
				cobRabattTyp_SelectedIndexChanged(this, EventArgs.Empty);
				dgtbcListenpreis.Width	= 75;
				dgtbcListenpreis.HeaderText		= Sprachtools.Translate("Listenpreis");
				dgRabatte.Refresh();
			}
			else 
			{
				ucArtikel.Visible		= false;
				ucArtikelKat.Visible	= true;
				dgtbcListenpreis.Width	= 0;
				dgtbcListenpreis.HeaderText		= "";
			}
		}

		/// <summary>
		/// Types not named below keep whatever header the column had before.
		/// </summary>
		private void cobRabattTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			RabattTyp rt = (RabattTyp)cobRabattTyp.SelectedItem;

			if(rt == RabattTyp.AufschlagFestBisMenge || rt == RabattTyp.AufschlagProzentBisMenge)
				dgtbcRabatt.HeaderText = Sprachtools.Translate("Aufschlag") + ".";
			else if(rt == RabattTyp.FestpreisAbMenge || rt == RabattTyp.FestpreisBisMenge)
				dgtbcRabatt.HeaderText = Sprachtools.Translate("Festpreis") + ".";
			else if(rt == RabattTyp.NachlassFestAbMenge)
				dgtbcRabatt.HeaderText = Sprachtools.Translate("Nachlass") + ".";
			else if(rt == RabattTyp.RabattAbMenge)
				dgtbcRabatt.HeaderText = Sprachtools.Translate("Rabatt") + ".";

			dgRabatte.Refresh();

		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Only closing with OK validates and saves; any other result closes without touching
			// rabatt.
			if (DialogResult == DialogResult.OK)
			{
				if(!ZephirDialogHelper.ValidateAllControls(this))
				{
					e.Cancel = true;
					return;
				}
				
				// The order of the dates is checked only when both dates are set; an open start or
				// end is allowed.
				if(dateVon.ZephirValue != null && dateBis.ZephirValue != null && dateBis.ZephirValue < dateVon.ZephirValue)
				{
					MessageBox.Show
						(this, Sprachtools.Translate("Ende-Datum liegt vor Start-Datum."), Sprachtools.S_Hinweis,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
					return;
				}

				// The values are copied into rabatt before the amount checks below run, so a
				// cancelled close leaves them in the object.
				int counter = 0;
				// A cleared cell (DBNull) is stored as 0.
				foreach(DataRow r in preiseDataTable.Rows)
					rabatt.Preisliste[counter++] = r["Rabatt"] == DBNull.Value ? 0m : (decimal)r["Rabatt"];

				if (cobArtikelOderArtikelgruppe.SelectedIndex == 0) 
				{
					rabatt.Artikel          = ucArtikel.Artikel;
					rabatt.Artikelgruppe	= null;
				}
				else
				{
					rabatt.Artikelgruppe	= ucArtikelKat.Kategorie;
					rabatt.Artikel			= null;
				}
				
				rabatt.Menge			= tbMenge.Value;
				rabatt.Projekt			= ucProjekt.Projekt;
				rabatt.Lieferant		= ucLieferant.Lieferant;
				rabatt.Hersteller		= ucHersteller.Lieferant;
				rabatt.DateVon			= dateVon.ZephirValue;
				rabatt.DateBis			= dateBis.ZephirValue;
				rabatt.RabattTyp		= (RabattTyp)cobRabattTyp.SelectedItem;
				rabatt.Bemerkung		= cobBezeichnung.Text;

				try
				{
					// Every amount must be zero or more and at least one must be above zero. For
					// example, {0, 0, 5} passes, while {0, 0, 0} or {3, -1} is refused.
					bool notZero = false;
					foreach(decimal d in rabatt.Preisliste)
					{
						if(d < 0)
							throw new ZephirIllegalOperationException(
								Sprachtools.Translate("Rabatte/Preise dürfen nicht negativ sein."));
						if(d > 0)
							notZero = true;
					}
					
					if(!notZero)
						throw new ZephirIllegalOperationException(
							Sprachtools.Translate("Sie müssen einen Preis/Rabatt eingeben."));
					
					rabatt.Save();
				}
				catch(ApplicationException ex)
				{
					// An ApplicationException from this block, including one from Save, keeps the
					// dialog open and reports the error; other exception types are not caught
					// here.
					e.Cancel = true;
					ZephirEvents.Notification(ex);
				}
			}
			// The early returns above skip this call; a close cancelled in the catch block still
			// reaches it.
			base.OnClosing (e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Both configured mode keys toggle the extended view by way of the button's click
			// handler.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BearbeitungModus) ||
				keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.AuswahlModus))
			{
				buErweitert.PerformClick();
				return true;
			}
			// Return is turned into tab presses so it moves on through the inputs, and returning
			// true keeps the base key handling from seeing it.
			if(keyData == Keys.Return)
			{
				if(dgRabatte.ContainsFocus)
				{
					// The row with index 5 gets a single tab; every other row gets three.
					if(dgRabatte.CurrentCell.RowNumber != 5)
						SendKeys.Send("{tab}{tab}{tab}");
					else
						SendKeys.Send("{tab}");
					return true;
				}
				else if(tbMenge.Focused)
				{
					SendKeys.Send("{tab}{tab}{tab}");
					return true;
				}
					
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Copies the new article's price list i into grid row i and rebinds so the grid redraws.
		/// This assumes the article has no more prices than the grid has rows, and a cleared
		/// article leaves the old list prices in place.
		/// </summary>
		private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
		{
			EinheitenAnzeigen();
			
			if(ucArtikel.Artikel != null)
			{
				for(int i = 0; i < ucArtikel.Artikel.PreisListe.Length; i++)
					preiseDataTable.Rows[i]["Listenpreis"] = ucArtikel.Artikel.PreisListe[i];
			
				dgRabatte.SetDataBinding(preiseDataTable, null);
			}
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer components only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Windows-Formular-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbRabatt = new System.Windows.Forms.GroupBox();
			this.dgRabatte = new WindowsControlLibrary.BaseControls.ZephirDataGrid2();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dgtbcPreisliste = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcListenpreis = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgtbcRabatt = new System.Windows.Forms.DataGridTextBoxColumn();
			this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buErweitert = new System.Windows.Forms.Button();
			this.cobRabattTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbDaten = new System.Windows.Forms.GroupBox();
			this.gbLieferant = new System.Windows.Forms.Panel();
			this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbArtikel = new System.Windows.Forms.Panel();
			this.cobArtikelOderArtikelgruppe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.ucArtikelKat = new WindowsControlLibrary.KategorienControls.KategorienPicker();
			this.cobBezeichnung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucProjekt = new ProjektModul.ProjektePicker();
			this.laPreisePro = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.gbRabatt.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgRabatte)).BeginInit();
			this.gbDaten.SuspendLayout();
			this.gbLieferant.SuspendLayout();
			this.gbArtikel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(380, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(292, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 449);
			this.buttonPanel.Size = new System.Drawing.Size(466, 40);
			// 
			// gbRabatt
			// 
			this.gbRabatt.Controls.Add(this.dgRabatte);
			this.gbRabatt.Controls.Add(this.tbMenge);
			this.gbRabatt.Controls.Add(this.laEinheit);
			this.gbRabatt.Controls.Add(this.buErweitert);
			this.gbRabatt.Controls.Add(this.cobRabattTyp);
			this.gbRabatt.Controls.Add(this.laMenge);
			this.gbRabatt.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbRabatt.Location = new System.Drawing.Point(0, 0);
			this.gbRabatt.Name = "gbRabatt";
			this.gbRabatt.Size = new System.Drawing.Size(466, 240);
			this.gbRabatt.TabIndex = 0;
			this.gbRabatt.TabStop = false;
			// 
			// dgRabatte
			// 
			this.dgRabatte.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgRabatte.CaptionBackColor = System.Drawing.SystemColors.Window;
			this.dgRabatte.CaptionVisible = false;
			this.dgRabatte.DataMember = "";
			this.dgRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgRabatte.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgRabatte.Location = new System.Drawing.Point(8, 56);
			this.dgRabatte.Name = "dgRabatte";
			this.dgRabatte.Protected = false;
			this.dgRabatte.RowHeadersVisible = false;
			this.dgRabatte.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.dgRabatte.Size = new System.Drawing.Size(452, 136);
			this.dgRabatte.TabIndex = 14;
			this.dgRabatte.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dgRabatte;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dgtbcPreisliste,
            this.dgtbcListenpreis,
            this.dgtbcRabatt});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "Preise";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			// 
			// dgtbcPreisliste
			// 
			this.dgtbcPreisliste.Format = "";
			this.dgtbcPreisliste.FormatInfo = null;
			this.dgtbcPreisliste.HeaderText = "Preisliste";
			this.dgtbcPreisliste.MappingName = "Preisliste";
			this.dgtbcPreisliste.ReadOnly = true;
			this.dgtbcPreisliste.Width = 90;
			// 
			// dgtbcListenpreis
			// 
			this.dgtbcListenpreis.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dgtbcListenpreis.Format = "n2";
			this.dgtbcListenpreis.FormatInfo = null;
			this.dgtbcListenpreis.HeaderText = "Listenpreis";
			this.dgtbcListenpreis.MappingName = "Listenpreis";
			this.dgtbcListenpreis.ReadOnly = true;
			this.dgtbcListenpreis.Width = 75;
			// 
			// dgtbcRabatt
			// 
			this.dgtbcRabatt.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dgtbcRabatt.Format = "n2";
			this.dgtbcRabatt.FormatInfo = null;
			this.dgtbcRabatt.HeaderText = "Preis/Rabatt.";
			this.dgtbcRabatt.MappingName = "Rabatt";
			this.dgtbcRabatt.Width = 283;
			// 
			// tbMenge
			// 
			this.tbMenge.Location = new System.Drawing.Point(228, 24);
			this.tbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbMenge.Name = "tbMenge";
			this.tbMenge.Size = new System.Drawing.Size(88, 21);
			this.tbMenge.TabIndex = 4;
			this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// laEinheit
			// 
			this.laEinheit.Location = new System.Drawing.Point(324, 24);
			this.laEinheit.Name = "laEinheit";
			this.laEinheit.Size = new System.Drawing.Size(104, 21);
			this.laEinheit.TabIndex = 5;
			this.laEinheit.Text = "Stück";
			this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buErweitert
			// 
			this.buErweitert.Location = new System.Drawing.Point(372, 200);
			this.buErweitert.Name = "buErweitert";
			this.buErweitert.Size = new System.Drawing.Size(88, 23);
			this.buErweitert.TabIndex = 13;
			this.buErweitert.TabStop = false;
			this.buErweitert.Text = "Erweitert...";
			this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
			this.buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
			// 
			// cobRabattTyp
			// 
			this.cobRabattTyp.BackColor = System.Drawing.SystemColors.Control;
			this.cobRabattTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobRabattTyp.Location = new System.Drawing.Point(8, 24);
			this.cobRabattTyp.Name = "cobRabattTyp";
			this.cobRabattTyp.SelectedID = 0;
			this.cobRabattTyp.Size = new System.Drawing.Size(212, 23);
			this.cobRabattTyp.TabIndex = 2;
			this.cobRabattTyp.TabStop = false;
			this.cobRabattTyp.SelectedIndexChanged += new System.EventHandler(this.cobRabattTyp_SelectedIndexChanged);
			// 
			// laMenge
			// 
			this.laMenge.Location = new System.Drawing.Point(244, 24);
			this.laMenge.Name = "laMenge";
			this.laMenge.Size = new System.Drawing.Size(64, 23);
			this.laMenge.TabIndex = 3;
			this.laMenge.Text = "<Menge>";
			this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laMenge.Visible = false;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(47, 21);
			this.label16.TabIndex = 0;
			this.label16.Text = "Gilt ab";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(128, 16);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 21);
			this.dateVon.TabIndex = 1;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(272, 16);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 21);
			this.dateBis.TabIndex = 3;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(232, 16);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(27, 21);
			this.label17.TabIndex = 2;
			this.label17.Text = "bis";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbDaten
			// 
			this.gbDaten.Controls.Add(this.gbLieferant);
			this.gbDaten.Controls.Add(this.gbArtikel);
			this.gbDaten.Controls.Add(this.cobBezeichnung);
			this.gbDaten.Controls.Add(this.label34);
			this.gbDaten.Controls.Add(this.label15);
			this.gbDaten.Controls.Add(this.ucHersteller);
			this.gbDaten.Controls.Add(this.label8);
			this.gbDaten.Controls.Add(this.ucProjekt);
			this.gbDaten.Controls.Add(this.label16);
			this.gbDaten.Controls.Add(this.dateVon);
			this.gbDaten.Controls.Add(this.dateBis);
			this.gbDaten.Controls.Add(this.label17);
			this.gbDaten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbDaten.Location = new System.Drawing.Point(0, 240);
			this.gbDaten.Name = "gbDaten";
			this.gbDaten.Size = new System.Drawing.Size(466, 209);
			this.gbDaten.TabIndex = 1;
			this.gbDaten.TabStop = false;
			// 
			// gbLieferant
			// 
			this.gbLieferant.Controls.Add(this.ucLieferant);
			this.gbLieferant.Controls.Add(this.label14);
			this.gbLieferant.Location = new System.Drawing.Point(8, 72);
			this.gbLieferant.Name = "gbLieferant";
			this.gbLieferant.Size = new System.Drawing.Size(452, 40);
			this.gbLieferant.TabIndex = 12;
			// 
			// ucLieferant
			// 
			this.ucLieferant.InStaffelpreiseRabatte = false;
			this.ucLieferant.Location = new System.Drawing.Point(120, 8);
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new System.Drawing.Size(332, 21);
			this.ucLieferant.TabIndex = 1;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(0, 8);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(64, 23);
			this.label14.TabIndex = 0;
			this.label14.Text = "Lieferant";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbArtikel
			// 
			this.gbArtikel.Controls.Add(this.cobArtikelOderArtikelgruppe);
			this.gbArtikel.Controls.Add(this.ucArtikel);
			this.gbArtikel.Controls.Add(this.ucArtikelKat);
			this.gbArtikel.Location = new System.Drawing.Point(8, 168);
			this.gbArtikel.Name = "gbArtikel";
			this.gbArtikel.Size = new System.Drawing.Size(452, 32);
			this.gbArtikel.TabIndex = 11;
			this.gbArtikel.TabStop = true;
			// 
			// cobArtikelOderArtikelgruppe
			// 
			this.cobArtikelOderArtikelgruppe.BackColor = System.Drawing.SystemColors.Control;
			this.cobArtikelOderArtikelgruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobArtikelOderArtikelgruppe.ItemHeight = 15;
			this.cobArtikelOderArtikelgruppe.Location = new System.Drawing.Point(0, 8);
			this.cobArtikelOderArtikelgruppe.Name = "cobArtikelOderArtikelgruppe";
			this.cobArtikelOderArtikelgruppe.SelectedID = 0;
			this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
			this.cobArtikelOderArtikelgruppe.TabIndex = 0;
			this.cobArtikelOderArtikelgruppe.TabStop = false;
			this.cobArtikelOderArtikelgruppe.SelectedIndexChanged += new System.EventHandler(this.cobArtikelOderArtikelgruppe_SelectedIndexChanged);
			// 
			// ucArtikel
			// 
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.Location = new System.Drawing.Point(120, 8);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(332, 21);
			this.ucArtikel.Suchmodus = false;
			this.ucArtikel.TabIndex = 1;
			this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
			// 
			// ucArtikelKat
			// 
			this.ucArtikelKat.Location = new System.Drawing.Point(120, 8);
			this.ucArtikelKat.Name = "ucArtikelKat";
			this.ucArtikelKat.Size = new System.Drawing.Size(320, 24);
			this.ucArtikelKat.TabIndex = 6;
			// 
			// cobBezeichnung
			// 
			this.cobBezeichnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBezeichnung.HinzufügenOhneFrage = true;
			this.cobBezeichnung.Location = new System.Drawing.Point(128, 48);
			this.cobBezeichnung.Name = "cobBezeichnung";
			this.cobBezeichnung.SelectedID = 0;
			this.cobBezeichnung.Size = new System.Drawing.Size(332, 23);
			this.cobBezeichnung.Sorted = true;
			this.cobBezeichnung.TabIndex = 5;
			this.cobBezeichnung.ZJsonSupport = true;
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(8, 48);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(104, 23);
			this.label34.TabIndex = 4;
			this.label34.Text = "Bemerkungen";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 112);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(64, 23);
			this.label15.TabIndex = 6;
			this.label15.Text = "Hersteller";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucHersteller
			// 
			this.ucHersteller.InStaffelpreiseRabatte = false;
			this.ucHersteller.Location = new System.Drawing.Point(128, 112);
			this.ucHersteller.Name = "ucHersteller";
			this.ucHersteller.Size = new System.Drawing.Size(332, 21);
			this.ucHersteller.TabIndex = 7;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 144);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 23);
			this.label8.TabIndex = 8;
			this.label8.Text = "Projekt";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucProjekt
			// 
			this.ucProjekt.Location = new System.Drawing.Point(128, 144);
			this.ucProjekt.Name = "ucProjekt";
			this.ucProjekt.Size = new System.Drawing.Size(332, 21);
			this.ucProjekt.TabIndex = 9;
			// 
			// laPreisePro
			// 
			this.laPreisePro.Location = new System.Drawing.Point(8, 200);
			this.laPreisePro.Name = "laPreisePro";
			this.laPreisePro.Size = new System.Drawing.Size(352, 23);
			this.laPreisePro.TabIndex = 1001;
			this.laPreisePro.Text = "<PreisePro>";
			this.laPreisePro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// VerkaufArtikelStaffelpreiseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 489);
			this.Controls.Add(this.laPreisePro);
			this.Controls.Add(this.gbDaten);
			this.Controls.Add(this.gbRabatt);
			this.MinimumSize = new System.Drawing.Size(472, 310);
			this.Name = "VerkaufArtikelStaffelpreiseDialog";
			this.Text = "Staffelpreise und Rabatte";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbRabatt, 0);
			this.Controls.SetChildIndex(this.gbDaten, 0);
			this.Controls.SetChildIndex(this.laPreisePro, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbRabatt.ResumeLayout(false);
			this.gbRabatt.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgRabatte)).EndInit();
			this.gbDaten.ResumeLayout(false);
			this.gbLieferant.ResumeLayout(false);
			this.gbArtikel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
