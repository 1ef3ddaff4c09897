/*
 * Shows a document position's price tiers, surcharges and discounts, and works out the resulting
 * end price. The constructor fills three list views from the RabattCollection: price rows,
 * surcharges and discounts. For purchase documents it first adds rows built from supplier catalog
 * entries. Picking a price row auto-checks the best matching surcharge and discount, and each
 * check change recomputes the price. PreisBerechnen(int) writes the footer boxes and the fields
 * that the public properties return after the dialog closes. The price list combo maps its index
 * to a price list number and refills all lists when that index changes.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// The three list views share one column layout, so every chX.Index is valid for lvPreise,
	/// lvRabatte and lvZuschläge alike. Each ListViewItem's Tag holds its Rabatt, and
	/// SubItems[0].Tag holds a bool that is true when the row is grayed out because its quantity
	/// condition is not met.
	/// </summary>
	public class PreisfindungsDialog : ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox gbFooter;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRabatt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAufschlag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAufschlag;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinzelpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEndPreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPreis;
		/// <summary>
		/// Source of every condition row; FillListViews enumerates its Rabatte each time the lists
		/// are refilled.
		/// </summary>
		private RabattCollection rc;
		private System.Windows.Forms.Panel panel1;
		private BelegeModul.IArtikelPosition pos;
		/// <summary>
		/// Document price list remembered when the combo is set up; combo index 0 ("Standardpreis")
		/// maps back to it.
		/// </summary>
		private int AktPreisliste;
		private WindowsControlLibrary.FocusableGroupBox gbRabatte;
		private WindowsControlLibrary.SpecialControls.EditableListView lvRabatte;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter3;
		private WindowsControlLibrary.FocusableGroupBox gbAufschläge;
		private WindowsControlLibrary.SpecialControls.EditableListView lvZuschläge;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private WindowsControlLibrary.FocusableGroupBox gbPreise;
		private WindowsControlLibrary.SpecialControls.EditableListView lvPreise;
		private System.Windows.Forms.ColumnHeader chPreisRabatt;
		private System.Windows.Forms.ColumnHeader chPreisPro;
		private System.Windows.Forms.ColumnHeader chEinheit;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chArtikelWarengruppe;
		private System.Windows.Forms.ColumnHeader chKundeKundengruppe;
		private System.Windows.Forms.ColumnHeader chHersteller;
		private System.Windows.Forms.ColumnHeader chLieferant;
		private System.Windows.Forms.ColumnHeader chProjekt;
		private System.Windows.Forms.ColumnHeader chBemerkung;
		private System.Windows.Forms.ColumnHeader chBetragRabatt;
		private System.Windows.Forms.ColumnHeader chBetragAufschlag;
		private System.Windows.Forms.ColumnHeader chKalkschema;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEndpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKeinRabattZulässig;

		/// <summary>
		/// Shared by all instances and created lazily from the first marked item's font. It marks
		/// rows whose supplier article differs from the position's.
		/// </summary>
		private static System.Drawing.Font italic;

		/// <summary>
		/// Results of the last PreisBerechnen run: the base price rounded to 6 places, the
		/// multiplicative surcharge/discount factor, and the negated absolute adjustment rounded to
		/// 6 places.
		/// </summary>
		private decimal ep_, abzuschlagsfaktor_, rAbs_;
		/// <summary>
		/// Catalog entry behind the selected price row; cleared only when nothing is selected and
		/// no surcharge or discount changes the price.
		/// </summary>
		private LieferantenkatalogModul.Lieferantenkatalog gewählteStaffel;

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base class
		/// release the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Builds the control tree: a top-docked price group, a splitter, a surcharge group, a
		/// splitter, and a fill-docked discount group, with the footer of price boxes and the price
		/// list combo below. The footer boxes are read-only; only code sets their values.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreisfindungsDialog));
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbRabatte = new WindowsControlLibrary.FocusableGroupBox();
			this.lvRabatte = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.laKeinRabattZulässig = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirSplitter3 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.gbAufschläge = new WindowsControlLibrary.FocusableGroupBox();
			this.lvZuschläge = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.gbPreise = new WindowsControlLibrary.FocusableGroupBox();
			this.lvPreise = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chArtikelWarengruppe = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chPreisPro = new System.Windows.Forms.ColumnHeader();
			this.chEinheit = new System.Windows.Forms.ColumnHeader();
			this.chPreisRabatt = new System.Windows.Forms.ColumnHeader();
			this.chBestellnummer = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.chKundeKundengruppe = new System.Windows.Forms.ColumnHeader();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.chHersteller = new System.Windows.Forms.ColumnHeader();
			this.chProjekt = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chKalkschema = new System.Windows.Forms.ColumnHeader();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gbFooter = new System.Windows.Forms.GroupBox();
			this.laPreisliste = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobPreisliste = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAufschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laAufschlag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbEndpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laEndPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.chBetragRabatt = new System.Windows.Forms.ColumnHeader();
			this.chBetragAufschlag = new System.Windows.Forms.ColumnHeader();
			this.lbEndpreisPro = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.gbRabatte.SuspendLayout();
			this.gbAufschläge.SuspendLayout();
			this.gbPreise.SuspendLayout();
			this.panel2.SuspendLayout();
			this.gbFooter.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.Controls.Add(this.panel1);
			this.panel3.Controls.Add(this.panel2);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(656, 500);
			this.panel3.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbRabatte);
			this.panel1.Controls.Add(this.zephirSplitter3);
			this.panel1.Controls.Add(this.gbAufschläge);
			this.panel1.Controls.Add(this.zephirSplitter1);
			this.panel1.Controls.Add(this.gbPreise);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(656, 432);
			this.panel1.TabIndex = 0;
			// 
			// gbRabatte
			// 
			this.gbRabatte.Controls.Add(this.lvRabatte);
			this.gbRabatte.Controls.Add(this.laKeinRabattZulässig);
			this.gbRabatte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbRabatte.ForeColor = System.Drawing.Color.Black;
			this.gbRabatte.Location = new System.Drawing.Point(0, 276);
			this.gbRabatte.Name = "gbRabatte";
			this.gbRabatte.Size = new System.Drawing.Size(656, 156);
			this.gbRabatte.TabIndex = 2;
			this.gbRabatte.TabStop = false;
			this.gbRabatte.Text = "Rabatte";
			// 
			// lvRabatte
			// 
			this.lvRabatte.AllowColumnReorder = true;
			this.lvRabatte.BackColor = System.Drawing.SystemColors.Window;
			this.lvRabatte.CheckBoxes = true;
			this.lvRabatte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRabatte.FullRowSelect = true;
			this.lvRabatte.GridLines = true;
			this.lvRabatte.HideSelection = false;
			this.lvRabatte.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.EditIfProtected;
			this.lvRabatte.Location = new System.Drawing.Point(3, 17);
			this.lvRabatte.MultiSelect = true;
			this.lvRabatte.Name = "lvRabatte";
			this.lvRabatte.Protected = false;
			this.lvRabatte.Size = new System.Drawing.Size(650, 136);
			this.lvRabatte.TabIndex = 0;
			this.lvRabatte.UseCompatibleStateImageBehavior = false;
			this.lvRabatte.View = System.Windows.Forms.View.Details;
			this.lvRabatte.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRabatte_ItemLöschen);
			this.lvRabatte.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvRabatte_ItemChecked);
			// 
			// laKeinRabattZulässig
			// 
			this.laKeinRabattZulässig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.laKeinRabattZulässig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.laKeinRabattZulässig.Location = new System.Drawing.Point(3, 17);
			this.laKeinRabattZulässig.Name = "laKeinRabattZulässig";
			this.laKeinRabattZulässig.Size = new System.Drawing.Size(650, 136);
			this.laKeinRabattZulässig.TabIndex = 19;
			this.laKeinRabattZulässig.Text = resources.GetString("laKeinRabattZulässig.Text");
			this.laKeinRabattZulässig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirSplitter3
			// 
			this.zephirSplitter3.Dock = System.Windows.Forms.DockStyle.Top;
			this.zephirSplitter3.Location = new System.Drawing.Point(0, 266);
			this.zephirSplitter3.MinExtra = 50;
			this.zephirSplitter3.MinSize = 50;
			this.zephirSplitter3.Name = "zephirSplitter3";
			this.zephirSplitter3.Size = new System.Drawing.Size(656, 10);
			this.zephirSplitter3.TabIndex = 4;
			this.zephirSplitter3.TabStop = false;
			// 
			// gbAufschläge
			// 
			this.gbAufschläge.Controls.Add(this.lvZuschläge);
			this.gbAufschläge.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAufschläge.ForeColor = System.Drawing.Color.Black;
			this.gbAufschläge.Location = new System.Drawing.Point(0, 154);
			this.gbAufschläge.Name = "gbAufschläge";
			this.gbAufschläge.Size = new System.Drawing.Size(656, 112);
			this.gbAufschläge.TabIndex = 1;
			this.gbAufschläge.TabStop = false;
			this.gbAufschläge.Text = "Aufschläge";
			// 
			// lvZuschläge
			// 
			this.lvZuschläge.AllowColumnReorder = true;
			this.lvZuschläge.BackColor = System.Drawing.SystemColors.Window;
			this.lvZuschläge.CheckBoxes = true;
			this.lvZuschläge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvZuschläge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvZuschläge.FullRowSelect = true;
			this.lvZuschläge.GridLines = true;
			this.lvZuschläge.HideSelection = false;
			this.lvZuschläge.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.EditIfProtected;
			this.lvZuschläge.Location = new System.Drawing.Point(3, 17);
			this.lvZuschläge.MultiSelect = true;
			this.lvZuschläge.Name = "lvZuschläge";
			this.lvZuschläge.Protected = false;
			this.lvZuschläge.Size = new System.Drawing.Size(650, 92);
			this.lvZuschläge.TabIndex = 0;
			this.lvZuschläge.UseCompatibleStateImageBehavior = false;
			this.lvZuschläge.View = System.Windows.Forms.View.Details;
			this.lvZuschläge.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvZuschläge_ItemLöschen);
			this.lvZuschläge.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvZuschläge_ItemChecked);
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.zephirSplitter1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zephirSplitter1.Location = new System.Drawing.Point(0, 144);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(656, 10);
			this.zephirSplitter1.TabIndex = 3;
			this.zephirSplitter1.TabStop = false;
			// 
			// gbPreise
			// 
			this.gbPreise.Controls.Add(this.lvPreise);
			this.gbPreise.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbPreise.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.gbPreise.ForeColor = System.Drawing.Color.Black;
			this.gbPreise.Location = new System.Drawing.Point(0, 0);
			this.gbPreise.Name = "gbPreise";
			this.gbPreise.Size = new System.Drawing.Size(656, 144);
			this.gbPreise.TabIndex = 0;
			this.gbPreise.TabStop = false;
			this.gbPreise.Text = "Preise";
			// 
			// lvPreise
			// 
			this.lvPreise.AllowColumnReorder = true;
			this.lvPreise.BackColor = System.Drawing.SystemColors.Window;
			this.lvPreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelWarengruppe,
            this.chBezeichnung,
            this.chBezeichnung2,
            this.chMenge,
            this.chPreisPro,
            this.chEinheit,
            this.chPreisRabatt,
            this.chBestellnummer,
            this.chBemerkung,
            this.chKundeKundengruppe,
            this.chLieferant,
            this.chHersteller,
            this.chProjekt,
            this.chVon,
            this.chBis,
            this.chKalkschema});
			this.lvPreise.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPreise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPreise.FullRowSelect = true;
			this.lvPreise.GridLines = true;
			this.lvPreise.HideSelection = false;
			this.lvPreise.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.EditIfProtected;
			this.lvPreise.Location = new System.Drawing.Point(3, 17);
			this.lvPreise.MultiSelect = true;
			this.lvPreise.Name = "lvPreise";
			this.lvPreise.Protected = false;
			this.lvPreise.Size = new System.Drawing.Size(650, 124);
			this.lvPreise.TabIndex = 0;
			this.lvPreise.UseCompatibleStateImageBehavior = false;
			this.lvPreise.View = System.Windows.Forms.View.Details;
			this.lvPreise.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvPreise_ItemLöschen);
			this.lvPreise.SelectedIndexChanged += new System.EventHandler(this.lvPreise_SelectedIndexChanged);
			// 
			// chArtikelWarengruppe
			// 
			this.chArtikelWarengruppe.Text = "Artikel / -gruppe";
			this.chArtikelWarengruppe.Width = 116;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Katalogartikel";
			this.chBezeichnung.Width = 115;
			// 
			// chBezeichnung2
			// 
			this.chBezeichnung2.Text = "Bez. 2";
			this.chBezeichnung2.Width = 80;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 69;
			// 
			// chPreisPro
			// 
			this.chPreisPro.Text = "Preis pro";
			this.chPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPreisPro.Width = 70;
			// 
			// chEinheit
			// 
			this.chEinheit.Text = "Einheit";
			this.chEinheit.Width = 100;
			// 
			// chPreisRabatt
			// 
			this.chPreisRabatt.Text = "Preis";
			this.chPreisRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPreisRabatt.Width = 65;
			// 
			// chBestellnummer
			// 
			this.chBestellnummer.Text = "Bestellnr.";
			// 
			// chBemerkung
			// 
			this.chBemerkung.Text = "Bemerkung";
			this.chBemerkung.Width = 86;
			// 
			// chKundeKundengruppe
			// 
			this.chKundeKundengruppe.Text = "Kunde / -gruppe";
			this.chKundeKundengruppe.Width = 117;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			// 
			// chHersteller
			// 
			this.chHersteller.Text = "Hersteller";
			this.chHersteller.Width = 70;
			// 
			// chProjekt
			// 
			this.chProjekt.Text = "Projekt";
			// 
			// chVon
			// 
			this.chVon.Text = "Von";
			// 
			// chBis
			// 
			this.chBis.Text = "Bis";
			// 
			// chKalkschema
			// 
			this.chKalkschema.Text = "Kalkulationsschema";
			this.chKalkschema.Width = 120;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gbFooter);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 432);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 68);
			this.panel2.TabIndex = 0;
			// 
			// gbFooter
			// 
			this.gbFooter.Controls.Add(this.laPreisliste);
			this.gbFooter.Controls.Add(this.cobPreisliste);
			this.gbFooter.Controls.Add(this.label4);
			this.gbFooter.Controls.Add(this.label3);
			this.gbFooter.Controls.Add(this.label2);
			this.gbFooter.Controls.Add(this.label1);
			this.gbFooter.Controls.Add(this.tbRabatt);
			this.gbFooter.Controls.Add(this.tbAufschlag);
			this.gbFooter.Controls.Add(this.laAufschlag);
			this.gbFooter.Controls.Add(this.tbEinzelpreis);
			this.gbFooter.Controls.Add(this.tbEndpreis);
			this.gbFooter.Controls.Add(this.laEndPreis);
			this.gbFooter.Controls.Add(this.label5);
			this.gbFooter.Controls.Add(this.laPreis);
			this.gbFooter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbFooter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.gbFooter.Location = new System.Drawing.Point(0, 0);
			this.gbFooter.Name = "gbFooter";
			this.gbFooter.Size = new System.Drawing.Size(656, 68);
			this.gbFooter.TabIndex = 0;
			this.gbFooter.TabStop = false;
			// 
			// laPreisliste
			// 
			this.laPreisliste.AutoSize = true;
			this.laPreisliste.Location = new System.Drawing.Point(525, 16);
			this.laPreisliste.Name = "laPreisliste";
			this.laPreisliste.Size = new System.Drawing.Size(59, 15);
			this.laPreisliste.TabIndex = 20;
			this.laPreisliste.Text = "Preisliste";
			this.laPreisliste.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobPreisliste
			// 
			this.cobPreisliste.BackColor = System.Drawing.SystemColors.Window;
			this.cobPreisliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobPreisliste.DropDownWidth = 140;
			this.cobPreisliste.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobPreisliste.Location = new System.Drawing.Point(528, 34);
			this.cobPreisliste.Name = "cobPreisliste";
			this.cobPreisliste.Size = new System.Drawing.Size(120, 23);
			this.cobPreisliste.TabIndex = 19;
			this.cobPreisliste.LostFocus += new System.EventHandler(this.cobPreisliste_LostFocus);
			this.cobPreisliste.SelectedIndexChanged += new System.EventHandler(this.cobPreisliste_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(408, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(57, 15);
			this.label4.TabIndex = 3;
			this.label4.Text = "Endpreis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(271, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(127, 15);
			this.label3.TabIndex = 2;
			this.label3.Text = "Aufschlag/Rabatt in %";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(136, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(127, 15);
			this.label2.TabIndex = 1;
			this.label2.Text = "Aufschlag/Rabatt abs.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Preis";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRabatt
			// 
			this.tbRabatt.BackColor = System.Drawing.Color.Beige;
			this.tbRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRabatt.Location = new System.Drawing.Point(272, 36);
			this.tbRabatt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbRabatt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbRabatt.Name = "tbRabatt";
			this.tbRabatt.Protected = true;
			this.tbRabatt.ReadOnly = true;
			this.tbRabatt.Size = new System.Drawing.Size(88, 21);
			this.tbRabatt.TabIndex = 9;
			this.tbRabatt.TabStop = false;
			this.tbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbAufschlag
			// 
			this.tbAufschlag.BackColor = System.Drawing.Color.Beige;
			this.tbAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbAufschlag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAufschlag.Location = new System.Drawing.Point(136, 36);
			this.tbAufschlag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbAufschlag.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbAufschlag.Name = "tbAufschlag";
			this.tbAufschlag.Protected = true;
			this.tbAufschlag.ReadOnly = true;
			this.tbAufschlag.Size = new System.Drawing.Size(96, 21);
			this.tbAufschlag.TabIndex = 7;
			this.tbAufschlag.TabStop = false;
			this.tbAufschlag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// laAufschlag
			// 
			this.laAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.laAufschlag.Location = new System.Drawing.Point(236, 36);
			this.laAufschlag.Name = "laAufschlag";
			this.laAufschlag.Size = new System.Drawing.Size(32, 21);
			this.laAufschlag.TabIndex = 8;
			this.laAufschlag.Text = "€";
			this.laAufschlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEinzelpreis
			// 
			this.tbEinzelpreis.BackColor = System.Drawing.Color.Beige;
			this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinzelpreis.Location = new System.Drawing.Point(8, 36);
			this.tbEinzelpreis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbEinzelpreis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbEinzelpreis.Name = "tbEinzelpreis";
			this.tbEinzelpreis.Protected = true;
			this.tbEinzelpreis.ReadOnly = true;
			this.tbEinzelpreis.Size = new System.Drawing.Size(88, 21);
			this.tbEinzelpreis.TabIndex = 4;
			this.tbEinzelpreis.TabStop = false;
			this.tbEinzelpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbEndpreis
			// 
			this.tbEndpreis.BackColor = System.Drawing.Color.Beige;
			this.tbEndpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbEndpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEndpreis.Location = new System.Drawing.Point(408, 36);
			this.tbEndpreis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbEndpreis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbEndpreis.Name = "tbEndpreis";
			this.tbEndpreis.Protected = true;
			this.tbEndpreis.ReadOnly = true;
			this.tbEndpreis.Size = new System.Drawing.Size(88, 21);
			this.tbEndpreis.TabIndex = 12;
			this.tbEndpreis.TabStop = false;
			this.tbEndpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// laEndPreis
			// 
			this.laEndPreis.Location = new System.Drawing.Point(500, 36);
			this.laEndPreis.Name = "laEndPreis";
			this.laEndPreis.Size = new System.Drawing.Size(36, 21);
			this.laEndPreis.TabIndex = 13;
			this.laEndPreis.Text = "€";
			this.laEndPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(360, 36);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 21);
			this.label5.TabIndex = 10;
			this.label5.Text = "%";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laPreis
			// 
			this.laPreis.Location = new System.Drawing.Point(100, 36);
			this.laPreis.Name = "laPreis";
			this.laPreis.Size = new System.Drawing.Size(32, 21);
			this.laPreis.TabIndex = 5;
			this.laPreis.Text = "€";
			this.laPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chBetragRabatt
			// 
			this.chBetragRabatt.Text = "Betrag";
			this.chBetragRabatt.Width = 70;
			// 
			// chBetragAufschlag
			// 
			this.chBetragAufschlag.Text = "Betrag";
			this.chBetragAufschlag.Width = 70;
			// 
			// lbEndpreisPro
			// 
			this.lbEndpreisPro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lbEndpreisPro.AutoSize = true;
			this.lbEndpreisPro.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbEndpreisPro.Location = new System.Drawing.Point(10, 514);
			this.lbEndpreisPro.Name = "lbEndpreisPro";
			this.lbEndpreisPro.Size = new System.Drawing.Size(78, 15);
			this.lbEndpreisPro.TabIndex = 21;
			this.lbEndpreisPro.Text = "Endpreis pro";
			this.lbEndpreisPro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbEndpreisPro.Visible = false;
			// 
			// PreisfindungsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(658, 543);
			this.Controls.Add(this.lbEndpreisPro);
			this.Controls.Add(this.panel3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(666, 570);
			this.Name = "PreisfindungsDialog";
			this.Text = "Verfügbare Staffelpreise, Rabatte und Aufschläge";
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.lbEndpreisPro, 0);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.gbRabatte.ResumeLayout(false);
			this.gbAufschläge.ResumeLayout(false);
			this.gbPreise.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.gbFooter.ResumeLayout(false);
			this.gbFooter.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Guards that let FillListViews change check states in bulk without each change calling
		/// PreisBerechnen; they are restored to their saved values afterwards.
		/// </summary>
		private bool lvRabatte_ItemChecked_Enabled = true;
		private bool lvZuschläge_ItemChecked_Enabled = true;

		/// <summary>
		/// Order matters: the formats and conversion factor are set up before the lists are filled.
		/// IsLoading stays true until the combo is set up, so check events raised meanwhile do not
		/// recompute. Only the final PreisBerechnen call produces the first result.
		/// </summary>
		public PreisfindungsDialog( RabattCollection rc, BelegeModul.IArtikelPosition pos, decimal menge, bool IstVerkaufsbelegeAufrufer )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Without a current user the dialog keeps only its designer state, and no lists are
			// filled.
			if( Benutzerverwaltung.User.Current == null ) return;

			if( rc == null ) throw new ArgumentNullException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "pos" ), WindowsControlLibrary.Globalization.Sprachtools.Translate( "Belegposition darf nicht null sein." ) );

			// Catalog-derived rows carry this translated text as their Bemerkung. FillListViews
			// compares against it to keep such rows active regardless of quantity.
			lkmbm = WindowsControlLibrary.Globalization.Sprachtools.Translate( "Lieferantenkatalog - Mindestbestellmenge" );
			// Builds a numeric format string from the configured number of decimal places for unit
			// prices, for example "n" plus 4 gives "n4".
			wnks = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS;
			if( lkmbm == "" )
				lkmbm = "default value";
			tbAufschlag.Format = wnks;
			tbEinzelpreis.Format = wnks;
			tbEndpreis.Format = wnks;

			// Converts the dialog quantity into the unit that the conditions' MengeInVKE uses. It
			// takes the supplier article's factor first, then the article's factor on purchase
			// documents, otherwise 1.
			faktorPosZuVK = 1.0M;
			if( pos.Lieferantenartikel != null )
			{
				faktorPosZuVK = pos.Lieferantenartikel.FaktorEkZuVKZurBerechnung;
			}
			else if( pos.Artikel != null && BelegeModul.BelegTypen.IsEinkaufbeleg( pos.Beleg.BelegTyp ) )
			{
				faktorPosZuVK = pos.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung;
			}

			// The array is sized to the column count, so every column gets a type slot;
			// Bestellnummer is left Unknown.
			ZephirColumnTypes[] ct = new ZephirColumnTypes[ lvPreise.Columns.Count ];
			// Spaltentypenzuordnung Rabattübersicht
			ct[ chPreisRabatt.Index ] = ZephirColumnTypes.Currency; 
			ct[ chPreisPro.Index ] = ZephirColumnTypes.Currency; 
			ct[ chMenge.Index ] = ZephirColumnTypes.Currency;
			ct[ chEinheit.Index ] = ZephirColumnTypes.String;
			ct[ chArtikelWarengruppe.Index ] = ZephirColumnTypes.String;
			ct[ chKundeKundengruppe.Index ] = ZephirColumnTypes.String;
			ct[ chBemerkung.Index ] = ZephirColumnTypes.String;
			ct[ chLieferant.Index ] = ZephirColumnTypes.String;
			ct[ chHersteller.Index ] = ZephirColumnTypes.String;
			ct[ chProjekt.Index ] = ZephirColumnTypes.String;
			ct[ chVon.Index ] = ZephirColumnTypes.Date;
			ct[ chBis.Index ] = ZephirColumnTypes.Date;
			ct[ chKalkschema.Index ] = ZephirColumnTypes.String;
			ct[ chBezeichnung.Index ] = ZephirColumnTypes.String;
			ct[ chBezeichnung2.Index ] = ZephirColumnTypes.String;
			ct[ chBestellnummer.Index ] = ZephirColumnTypes.Unknown;
			lvPreise.SetColumnTypes( ct );
			lvPreise.MultiSelect = false;

			WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung z = ZephirEinrichtung.GetEinrichtung();
			tbEinzelpreis.Format = z.EinzelpreiseFormat;
			tbAufschlag.Format = z.EinzelpreiseFormat;
			tbRabatt.Format = z.EinzelpreiseFormat;
			tbEndpreis.Format = z.EinzelpreiseFormat;

			// Check boxes on the discount list only when the article allows position discounts;
			// otherwise the list is hidden further down.
			this.lvRabatte.CheckBoxes = pos.Artikel.BasisArtikel.PositionsRabatt;

			this.pos = pos;
			this.rc = rc;

			this.menge = menge;
			kscol = new ArtikelModul.Kalkulation.KalkulationsschemenCollection();

			// On purchase documents, catalog entries marked Preisvorschlagen become extra
			// conditions. A nonzero purchase price becomes a fixed price from the minimum order
			// quantity, and a nonzero discount group becomes a percentage discount from that
			// quantity. Both are mapped to their entry in katalogartikelZuordnung, which
			// ItemLöschen uses to refuse deleting them.
			if( BelegeModul.BelegTypen.IsEinkaufbeleg( this.pos.Beleg.BelegTyp ) )
			{
				foreach( LieferantenkatalogModul.Lieferantenkatalog lfkat in LieferantenkatalogModul.Lieferantenkatalog.KatalogartikelLaden( this.pos.Beleg.Geschäftspartner as LieferantenModul.Lieferant, this.pos.Artikel ) )
				{
					// Preisrabatte Lieferantenkatalog
					if( lfkat.Preisvorschlagen )
					{
						if( lfkat.Einkaufspreis != 0 )
						{
							Rabatt r = new Rabatt( this.rc );
							r.Währung = lfkat.Währung.ID;
							r.Lieferant = lfkat.Lieferant;
							r.Artikel = lfkat.Artikel;
							r.Menge = lfkat.MinBestellmenge;
							r.RabattTyp = RabattTyp.FestpreisAbMenge;
							r.Wert = lfkat.Einkaufspreis;
							r.Bemerkung = lkmbm;
							r.Katalogartikel = lfkat;
							this.katalogartikelZuordnung[ r ] = lfkat;
						}
						if( lfkat.Rabattgruppe != 0 )
						{
							Rabatt r = new Rabatt( this.rc );
							r.Lieferant = lfkat.Lieferant;
							r.Artikel = lfkat.Artikel;
							r.Menge = lfkat.MinBestellmenge;
							r.RabattTyp = RabattTyp.RabattAbMenge;
							r.Wert = lfkat.Rabattgruppe;
							r.Bemerkung = lkmbm;
							r.Katalogartikel = lfkat;
							this.katalogartikelZuordnung[ r ] = lfkat;
						}
					}
				}
			}

			// Shows the position's current unit price until PreisBerechnen overwrites it.
			tbEinzelpreis.Value = this.pos.EinzelPreis;
			lvRabatte.Columns.Clear();
			lvZuschläge.Columns.Clear();
			// The other two lists get clones of the price columns, so their sub item indexes line
			// up with lvPreise; only the price column header is renamed.
			foreach( ColumnHeader col in lvPreise.Columns )
			{
				ColumnHeader h = (ColumnHeader)col.Clone();
				ColumnHeader k = (ColumnHeader)col.Clone();
				lvRabatte.Columns.Add( h );
				lvZuschläge.Columns.Add( k );
			}

			lvZuschläge.Columns[ chPreisRabatt.Index ].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate( "Zuschlag" );
			lvRabatte.Columns[ chPreisRabatt.Index ].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate( "Rabatt" );

			lvPreise.AutoSaveUserSettings = true;
			lvRabatte.AutoSaveUserSettings = true;
			lvZuschläge.AutoSaveUserSettings = true;
			lvPreise.SetListViewColumns();
			lvRabatte.SetListViewColumns();
			lvZuschläge.SetListViewColumns();

			// -1 means the document's own price list, and it also makes FillListViews preselect
			// the cheapest active price row.
			FillListViews( -1 );

			lvPreise.SortBy( chMenge, false );

			// Without position discounts, the discount list is hidden and the explanatory label is
			// brought to the front in its place.
			if( pos.Artikel.BasisArtikel.PositionsRabatt )
				lvRabatte.EnsureSelected();
			else
			{
				lvRabatte.Visible = false;
				laKeinRabattZulässig.BringToFront();
			}
			lvZuschläge.EnsureSelected();

			this.AcceptButton = this.OkButton;
			this.ActiveControl = lvPreise;

			#region Preisliste
			// Only sales-side callers get the price list combo. Setting SelectedIndex raises
			// SelectedIndexChanged whenever the index changes, and that handler clears and refills
			// all three lists.
			if( IstVerkaufsbelegeAufrufer )
			{
			//	Preislisten holen
				laPreisliste.Visible = true;
				cobPreisliste.Visible = true;
				cobPreisliste.Enabled = true;
				// Index 0 is the standard entry, and configured price list i sits at index i + 1.
				cobPreisliste.Items.Add("Standardpreis");
				cobPreisliste.SelectedIndex = 0;
				LagerModul.LagerEinrichtung.GetEinrichtung().Reload();
				LagerModul.LagerEinrichtung lei = LagerModul.LagerEinrichtung.GetEinrichtung();
				for (int i = 0; i < lei.Preislisten.Length; i++)
				{
					cobPreisliste.Items.Add(lei.Preislisten[i]);
				}

				// For example, document price list 2 selects combo index 3.
				AktPreisliste = pos.Beleg.PreisListe;
				cobPreisliste.SelectedIndex = AktPreisliste + 1;
			}
			else
			{
				laPreisliste.Visible = false;
				cobPreisliste.Visible = false;
				cobPreisliste.Enabled = false;
			}
			#endregion

			// From here on, check changes in the surcharge and discount lists recompute the price.
			this.IsLoading = false;

			this.PreisBerechnen();
		}

		/// <summary>
		/// Escape cancels and closes from any focused control, before child controls can handle the
		/// key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if ( keyData == Keys.Escape )
			{
				DialogResult = DialogResult.Cancel;
				Close();

				return true;
			}
			else
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		/// <summary>
		/// Column widths and order of all three lists are saved after the base closing logic runs.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			lvPreise.SaveListViewColumns();
			lvRabatte.SaveListViewColumns();
			lvZuschläge.SaveListViewColumns();
		}

		/// <summary>
		/// Fills one row's columns using the document's price list. On supplier documents with a
		/// catalog article, it shows the catalog names and order number; otherwise the second name
		/// column shows the article description.
		/// </summary>
		private void UpdateRabattLVI( ListViewItem lvi )
		{
			Rabatt r = lvi.Tag as Rabatt;
			lvi.SubItems[chArtikelWarengruppe.Index].Text = r.Artikelbezeichnung;
			if( pos.Beleg.Geschäftspartner is LieferantenModul.Lieferant && r.Katalogartikel != null )
			{
				lvi.SubItems[chBezeichnung.Index].Text = r.Katalogartikel.Bezeichnung1;
				lvi.SubItems[chBezeichnung2.Index].Text = r.Katalogartikel.Bezeichnung2;
				lvi.SubItems[chBestellnummer.Index].Text = r.Katalogartikel.Bestellnummer;
			}
			else if( pos.Artikel != null )
			{
				lvi.SubItems[chBezeichnung2.Index].Text = pos.Artikel.Beschreibung;
			}
			if( r.Hersteller != null )
				lvi.SubItems[chHersteller.Index].Text = r.Hersteller.FirmBez1;
			lvi.SubItems[chKundeKundengruppe.Index].Text = r.Kundenbezeichnung;
			lvi.SubItems[chLieferant.Index].Text = r.Lieferantenbezeichnung;
			if( r.Projekt != null )
				lvi.SubItems[chProjekt.Index].Text = r.Projekt.Bezeichnung;
			lvi.SubItems[chMenge.Index].Text = Rabatt.MengeFormat( r.Menge, r.RabattTyp );

			ArtikelModul.Kalkulation.Kalkulationsschema kschema = kscol.GetByID( r.KalkulationsschemaID );
			// The Kalkulationsschema column is written only when the item has enough sub items;
			// the two-argument overload writes it unconditionally.
			if( lvi.SubItems.Count > chKalkschema.Index )
				lvi.SubItems[ chKalkschema.Index ].Text = kschema == null ? "" : kschema.Bezeichnung;

			// The per-unit column falls back in a fixed order: the condition's own catalog entry,
			// then the mapped catalog entry, then the position's price quantity and unit.
			if( r.Katalogartikel != null )
			{
				lvi.SubItems[chPreisPro.Index].Text = " x " + Fenvito.Format.NKSMinAnzeige(r.Katalogartikel.PreisPro);
				lvi.SubItems[chEinheit.Index].Text = r.Katalogartikel.Einheit;
			}
			else
			{
				LieferantenkatalogModul.Lieferantenkatalog pLa = (LieferantenkatalogModul.Lieferantenkatalog)this.katalogartikelZuordnung[ r ];
				if( pLa != null )
				{
					lvi.SubItems[chPreisPro.Index].Text = " x " + Fenvito.Format.NKSMinAnzeige(pLa.PreisPro);
					lvi.SubItems[chEinheit.Index].Text = pLa.Einheit;
				}
				else
				{
					lvi.SubItems[chPreisPro.Index].Text = " x " + Fenvito.Format.NKSMinAnzeige(pos.PreisProMenge);
					lvi.SubItems[chEinheit.Index].Text = pos.Einheit;
				}
			}

			if( r.DateVon != null )
				lvi.SubItems[ chVon.Index ].Text = r.DateVon.Date.ToShortDateString();
			if( r.DateBis != null )
				lvi.SubItems[ chBis.Index ].Text = r.DateBis.Date.ToShortDateString();
			lvi.SubItems[ chPreisRabatt.Index ].Text = Rabatt.WertFormat( r.Preisliste[ pos.Beleg.PreisListe ], r.RabattTyp, r.Währung );
			lvi.SubItems[ chBemerkung.Index ].Text = r.Bemerkung;

		}

		/// <summary>
		/// Recomputes when the combo loses focus, using the index that PreisBerechnen() maps.
		/// </summary>
		private void cobPreisliste_LostFocus( object sender, EventArgs e )
		{
			PreisBerechnen();
		}

		private void lvRabatte_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			ItemLöschen(lvRabatte);
		}

		private void lvZuschläge_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			ItemLöschen(lvZuschläge);
		}

		private void lvPreise_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			ItemLöschen(lvPreise);
		}

		/// <summary>
		/// Works on the first selected row only. Catalog-derived rows are refused with a notice;
		/// other rows are deleted from the data and from the list after an OK confirmation.
		/// </summary>
		private void ItemLöschen(ZephirListView lv)
		{
			if( lv.SelectedItems.Count == 0 ) 
				return;

			// A Hashtable lookup returns null for a missing key, so a non-null value means the row
			// came from a supplier catalog entry.
			if( this.katalogartikelZuordnung[ lv.SelectedItems[0].Tag ] != null )
			{
				ZephirEvents.Notification( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Achtung! Es handelt sich hierbei um einen Katalogartikel, er kann von hier aus nicht gelöscht werden." ) );
				return;
			}

			if( MessageBox.Show( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Soll diese Kondition wirklich gelöscht werden?" ), WindowsControlLibrary.Globalization.Sprachtools.Translate( "Löschen" ), MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.OK )
			{
				Rabatt r = lv.SelectedItems[0].Tag as Rabatt;

				if( r != null )
				{
					r.Delete();
					lv.DeleteItem( r );
				}
			}
		}

		/// <summary>
		/// Recomputes with the current checks, then replaces them. Every surcharge and discount row
		/// is unchecked. Non-gray rows that share the selected row's supplier article are the
		/// candidates, and the rest are grayed. The lowest surcharge and the highest discount get
		/// checked, which raises ItemChecked and recomputes again.
		/// </summary>
		private void lvPreise_SelectedIndexChanged(object sender, EventArgs e)
		{
			PreisBerechnen();
			if( lvPreise.SelectedItems.Count != 0 )
			{
				Rabatt rab = (Rabatt)lvPreise.SelectedItems[0].Tag;
				WährungsModul.Währung wr = WährungsModul.Währung.GetByID( rab.Währung );
				laAufschlag.Text = wr.WKZ;
				laPreis.Text = wr.WKZ;
				laEndPreis.Text = wr.WKZ;

				// min tracks the cheapest surcharge; percent surcharges are valued against the
				// selected price, for example 5% of 40 gives 2.
				decimal min = decimal.MaxValue;
				ListViewItem lviMin = null;

				// Despite its name, min2 tracks the largest discount, because the comparison keeps
				// the higher value.
				decimal min2 = decimal.MinValue;
				ListViewItem lviMin2 = null;

				foreach( ListViewItem lvi in new ArrayList( lvZuschläge.Items ) )
				{
					lvi.Checked = false;
					lvi.Selected = false;
					// Rows grayed by FillListViews for their quantity are skipped but stay
					// unchecked.
					if( (bool)lvi.SubItems[ 0 ].Tag )
					{
						continue;
					}

					Rabatt r = lvi.Tag as Rabatt;
					// Recoloring here does not update SubItems[0].Tag, so a row grayed for a
					// different supplier article becomes a candidate again after another price row
					// is selected.
					lvi.ForeColor = r.lieferantenartikelID == rab.lieferantenartikelID ? SystemColors.ControlText : SystemColors.GrayText;
					if( lvi.ForeColor == SystemColors.ControlText )
					{
						if( r.RabattTyp == RabattTyp.AufschlagFestBisMenge && min > r.Preisliste[ pos.Beleg.PreisListe ] )
						{
							min = r.Preisliste[ pos.Beleg.PreisListe ];
							lviMin = lvi;
						}
						else if( r.RabattTyp == RabattTyp.AufschlagProzentBisMenge && min > r.Preisliste[ pos.Beleg.PreisListe ]/100 * rab.Preisliste[ pos.Beleg.PreisListe ] )
						{
							min = r.Preisliste[ pos.Beleg.PreisListe ]/100 * rab.Preisliste[ pos.Beleg.PreisListe ];
							lviMin = lvi;
						}
					}
				}

				foreach( ListViewItem lvi in new ArrayList( lvRabatte.Items ) )
				{
					lvi.Checked = false;
					lvi.Selected = false;
					if( (bool)lvi.SubItems[ 0 ].Tag )
					{
						continue;
					}

					Rabatt r = lvi.Tag as Rabatt;
					lvi.ForeColor = r.lieferantenartikelID == rab.lieferantenartikelID ? SystemColors.ControlText : SystemColors.GrayText;
					if( lvi.ForeColor == SystemColors.ControlText )
					{
						if( r.RabattTyp == RabattTyp.NachlassFestAbMenge && min2 < r.Preisliste[ pos.Beleg.PreisListe ] )
						{
							min2 = r.Preisliste[ pos.Beleg.PreisListe ];
							lviMin2 = lvi;
						}
						else if( r.RabattTyp == RabattTyp.RabattAbMenge && min2 < r.Preisliste[ pos.Beleg.PreisListe ]/100 * rab.Preisliste[ pos.Beleg.PreisListe ] )
						{
							min2 = r.Preisliste[ pos.Beleg.PreisListe ]/100 * rab.Preisliste[ pos.Beleg.PreisListe ];
							lviMin2 = lvi;
						}
					}
				}

				// The discount is checked before the surcharge; each check can trigger its own
				// PreisBerechnen call.
				if( lviMin2 != null )
				{
					lviMin2.Checked = true;
					lviMin2.Selected = true;
					lviMin2.EnsureVisible();
				}

				if( lviMin != null )
				{
					lviMin.Checked = true;
					lviMin.Selected = true;
					lviMin.EnsureVisible();
				}
			}
		}

		/// <summary>
		/// Ignores check changes while loading, while the list is hidden (no position discounts),
		/// or during bulk updates in FillListViews.
		/// </summary>
		private void lvRabatte_ItemChecked( object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			if( IsLoading || !lvRabatte.Visible || !this.lvRabatte_ItemChecked_Enabled ) return;

			PreisBerechnen();
		}

		private void lvZuschläge_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			if( IsLoading || !lvZuschläge.Visible || !this.lvZuschläge_ItemChecked_Enabled ) return;

			PreisBerechnen();
		}

		#region Properties

		WährungsModul.Währung währung;
		public WährungsModul.Währung Währung
		{
			get{ return währung; }
		}

		/// <summary>
		/// The product of all checked percentage factors; for example, +10% and -20% give 1.1 × 0.8
		/// = 0.88.
		/// </summary>
		public decimal ZuUndAbschlagsfaktor
		{
			get { return abzuschlagsfaktor_; }
		}

		/// <summary>
		/// Negated sum of checked fixed surcharges and fixed discounts, rounded to 6 places, so a
		/// net fixed discount is positive.
		/// </summary>
		public decimal RabattAbsolut
		{
			get { return rAbs_; }
		}

		/// <summary>
		/// Base price from the selected row or the article before any surcharge or discount,
		/// rounded to 6 places.
		/// </summary>
		public decimal EinzelpreisOhneRabatte
		{
			get { return ep_; }
		}

		public System.Windows.Forms.ListView PreisListview
		{
			get{ return lvPreise; }
		}

		public LieferantenkatalogModul.Lieferantenkatalog GewählteStaffel
		{
			get{ return gewählteStaffel; }
		}

		/// <summary>
		/// Catalog entry mapped to the selected price row, or null when nothing is selected or the
		/// row is not catalog-derived.
		/// </summary>
		public LieferantenkatalogModul.Lieferantenkatalog KatalogArtikel
		{
			get { return lvPreise.SelectedItems.Count != 0 ? this.katalogartikelZuordnung[ lvPreise.SelectedItems[ 0 ].Tag ] as LieferantenkatalogModul.Lieferantenkatalog : null; }
		}
		#endregion

		/// <summary>
		/// Chooses the price list number for the calculation. With the combo enabled, index k above
		/// 0 gives list k - 1 and index 0 gives AktPreisliste; with it disabled, the document's
		/// list is used.
		/// </summary>
		private void PreisBerechnen()
		{
			if( cobPreisliste.Enabled && cobPreisliste.SelectedIndex > 0 )
			{
				PreisBerechnen( cobPreisliste.SelectedIndex - 1 );
			}
			else if( cobPreisliste.Enabled )
			{
				PreisBerechnen(AktPreisliste);
			}
			else
			{
				PreisBerechnen(pos.Beleg.PreisListe);
			}
		}

		/// <summary>
		/// Clears and refills all lists for the chosen price list. Because that number is not -1,
		/// the cheapest row is not preselected, so WählePreis picks a row by quantity before the
		/// price is recomputed.
		/// </summary>
		private void cobPreisliste_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.lvPreise.Items.Clear();
			this.lvRabatte.Items.Clear();
			this.lvZuschläge.Items.Clear();
			FillListViews( cobPreisliste.SelectedIndex != 0 ? cobPreisliste.SelectedIndex - 1 : this.AktPreisliste );
			// Selection changes here raise lvPreise_SelectedIndexChanged, which sets the surcharge
			// and discount checks before the final recompute below.
			WählePreis();
			PreisBerechnen( cobPreisliste.SelectedIndex != 0 ? cobPreisliste.SelectedIndex - 1 : this.AktPreisliste );
		}


		#region Private Functions

		/// <summary>
		/// Same as UpdateRabattLVI(ListViewItem), but the price column comes from the given price
		/// list. The catalog and description columns are not filled, and the Kalkulationsschema
		/// column is written without a size check.
		/// </summary>
		private void UpdateRabattLVI( ListViewItem lvi, int preisliste )
		{
			Rabatt r = lvi.Tag as Rabatt;
			lvi.SubItems[chArtikelWarengruppe.Index].Text = r.Artikelbezeichnung;
			if( r.Hersteller != null )
				lvi.SubItems[chHersteller.Index].Text = r.Hersteller.FirmBez1;
			lvi.SubItems[chKundeKundengruppe.Index].Text = r.Kundenbezeichnung;
			lvi.SubItems[chLieferant.Index].Text = r.Lieferantenbezeichnung;
			if( r.Projekt != null )
				lvi.SubItems[chProjekt.Index].Text = r.Projekt.Bezeichnung;
			LieferantenkatalogModul.Lieferantenkatalog pla = (LieferantenkatalogModul.Lieferantenkatalog)this.katalogartikelZuordnung[ r ];
			lvi.SubItems[chMenge.Index].Text = Rabatt.MengeFormat( r.Menge, r.RabattTyp );

			ArtikelModul.Kalkulation.Kalkulationsschema kschema = kscol.GetByID( r.KalkulationsschemaID );
			lvi.SubItems[ chKalkschema.Index ].Text = kschema == null ? "" : kschema.Bezeichnung;

			if( r.Katalogartikel != null )
			{
				lvi.SubItems[chPreisPro.Index].Text = " x " + Fenvito.Format.NKSMinAnzeige(r.Katalogartikel.PreisPro);
				lvi.SubItems[chEinheit.Index].Text = r.Katalogartikel.Einheit;
			}
			else if( pla != null )
			{
				lvi.SubItems[chPreisPro.Index].Text = " x " + Fenvito.Format.NKSMinAnzeige(pla.PreisPro);
				lvi.SubItems[chEinheit.Index].Text = pla.Einheit;
			}
			else
			{
				lvi.SubItems[chPreisPro.Index].Text = " x " + Fenvito.Format.NKSMinAnzeige(pos.PreisProMenge);
				lvi.SubItems[chEinheit.Index].Text = pos.Einheit;
			}
			if( r.DateVon != null )
				lvi.SubItems[ chVon.Index ].Text = r.DateVon.Date.ToShortDateString();
			if( r.DateBis != null )
				lvi.SubItems[ chBis.Index ].Text = r.DateBis.Date.ToShortDateString();
			lvi.SubItems[ chPreisRabatt.Index ].Text = Rabatt.WertFormat( r.Preisliste[ preisliste ], r.RabattTyp, r.Währung );
			lvi.SubItems[ chBemerkung.Index ].Text = r.Bemerkung;
		}

		private string wnks = "n2";

		private string 
			lkmbm = "";

		private bool IsLoading = true;

		/// <summary>
		/// Rebuilds the rows from rc. Each condition lands in exactly one list by type, and types
		/// outside the six handled ones are not shown. With -1, rows are formatted for the document
		/// price list and the cheapest active price row is selected at the end.
		/// </summary>
		private void FillListViews( int preisliste )
		{
			// Saves the event guards so that nested calls restore the caller's state instead of
			// forcing them back on.
			bool i1 = this.lvRabatte_ItemChecked_Enabled;
			this.lvRabatte_ItemChecked_Enabled = false;
			bool i2 = this.lvZuschläge_ItemChecked_Enabled;
			this.lvZuschläge_ItemChecked_Enabled = false;

			decimal 
				minPreis = decimal.MaxValue;
			ListViewItem
				firstListViewItemAtPreise = null;

			foreach( Rabatt r in rc.Rabatte )
			{
				ListViewItem lvi = new ListViewItem( new string[ lvPreise.Columns.Count ] );
				lvi.Tag = r;
				// Italic marks a row tied to a supplier article other than the position's, but
				// only when both IDs are set.
				if( r.lieferantenartikelID > 0 && pos.LieferantenartikelID > 0 && r.lieferantenartikelID != pos.LieferantenartikelID )
				{
					if( italic == null )
						italic = new System.Drawing.Font( lvi.Font, System.Drawing.FontStyle.Italic );
					lvi.Font = italic;
				}

				decimal rmenge = r.MengeInVKE;
				// "From quantity" conditions are active once the converted quantity reaches them,
				// and "up to" conditions while it stays below them. For example, with menge 10 and
				// factor 1, a discount from 20 is gray and a surcharge up to 20 is active.
				// Catalog-derived rows are always active.
				if( r.RabattTyp == RabattTyp.FestpreisAbMenge || r.RabattTyp == RabattTyp.NachlassFestAbMenge || r.RabattTyp == RabattTyp.RabattAbMenge )
					lvi.ForeColor = r.Bemerkung == this.lkmbm || rmenge <= this.faktorPosZuVK * menge ? SystemColors.ControlText : SystemColors.GrayText;
				else
					lvi.ForeColor = r.Bemerkung == this.lkmbm || rmenge >= this.faktorPosZuVK * menge ? SystemColors.ControlText : SystemColors.GrayText;

				// Stores the gray flag where lvPreise_SelectedIndexChanged can read it without
				// comparing colors.
				lvi.SubItems[0].Tag = lvi.ForeColor == SystemColors.GrayText;

				if( preisliste == -1 )
				{
					UpdateRabattLVI( lvi );
				}

				// Highlights conditions in a currency that is neither the document's nor the
				// client's, ignoring currency 0.
				if( r.Währung != pos.Beleg.Währung.ID && r.Währung != Benutzerverwaltung.User.Current.Mandant.WährungID && r.Währung != 0 )
					lvi.BackColor = ZephirColors.SelectionColor_A;

				if( preisliste > -1 )
				{
					UpdateRabattLVI( lvi, preisliste );
				}

				// Preisbasierende Artikelpreisstaffel-Zeilen
				if( r.RabattTyp == RabattTyp.FestpreisAbMenge || r.RabattTyp == RabattTyp.FestpreisBisMenge )
				{
					if( preisliste == -1 )
					{
						if( lvi.ForeColor == SystemColors.ControlText )
						{
							// Normalizes to a unit price for the cheapest search: the price
							// divided by PreisPro, times the conversion factor, divided by the
							// exchange rate. For example, 12 per 10 units gives 1.2, and at rate
							// 1.2 gives 1.0.
							decimal p = r.Preisliste[ pos.Beleg.PreisListe ]/r.PreisPro;
							if( r.Katalogartikel != null )
							{
								p *= r.Katalogartikel.FaktorEkZuVKZurBerechnung;
							}
							else if( r.WaWiBereich == FiBuModul.Base.WaWiBereich.Verkauf )
							{
								if( r.Artikel != null && r.Artikel.ID > 1 )
									p *= r.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung;
							}
							if( r.Währung != 0 && r.Währung != Benutzerverwaltung.User.Current.Mandant.WährungID )
							{
								WährungsModul.Währung w = WährungsModul.Währung.GetByIDnullSafe( r.Währung );
								if( w != null )
									p/=w.Kurs;
							}
							if( p < minPreis )
							{
								minPreis = p;
								firstListViewItemAtPreise = lvi;
							}
						}
					}
					// Rows are queued with AddOptimiert and appear only after
					// ShowAddedListViewItems below.
					lvPreise.Items.AddOptimiert( lvi );
				}
				else if( r.RabattTyp == RabattTyp.AufschlagProzentBisMenge || r.RabattTyp == RabattTyp.AufschlagFestBisMenge )
				{
					this.lvZuschläge.Items.AddOptimiert( lvi );
				}
				else if( r.RabattTyp == RabattTyp.NachlassFestAbMenge || r.RabattTyp == RabattTyp.RabattAbMenge )
				{
					this.lvRabatte.Items.AddOptimiert( lvi );
				}
			}
			lvPreise.Items.ShowAddedListViewItems();
			lvZuschläge.Items.ShowAddedListViewItems();
			lvRabatte.Items.ShowAddedListViewItems();

			// Leaves every surcharge and discount unchecked while the guards are still off, so no
			// recomputation runs here.
			foreach( ListViewItem lvi in new ArrayList( lvZuschläge.Items ) )
			{
				lvi.Checked = false;
			}
			foreach( ListViewItem lvi in new ArrayList( lvRabatte.Items ) )
			{
				lvi.Checked = false;
			}


			this.lvRabatte_ItemChecked_Enabled = i1;
			this.lvZuschläge_ItemChecked_Enabled = i2;

			// Selecting the cheapest row raises lvPreise_SelectedIndexChanged, which checks the
			// best surcharge and discount.
			if( firstListViewItemAtPreise != null )
			{
				firstListViewItemAtPreise.Selected = true;
				firstListViewItemAtPreise.EnsureVisible();
			}
			return;
		}

		// der Name sagt's
		private void WählePreis()
		{
			// Sorts by quantity, then walks from the first row while its quantity condition fails
			// for the current menge.
			this.lvPreise.SortBy( chMenge, false );

			if( lvPreise.Items.Count > 0 )
			{
				lvPreise.Items[ 0 ].Selected = true;
				foreach( ListViewItem item in lvPreise.Items )
				{
					Rabatt r = item.Tag as Rabatt;
					// The bound is Menge × PreisProMenge. For example, a fixed price from 100 with
					// PreisProMenge 1 does not apply to menge 10, so the selection moves on. The
					// loop stops at the first row whose bound holds.
					if( r.RabattTyp == RabattTyp.FestpreisBisMenge && r.Menge * pos.PreisProMenge < menge )
					{
						this.lvPreise.SelectNextItem();
					}
					else if( r.RabattTyp == RabattTyp.FestpreisAbMenge && r.Menge * pos.PreisProMenge > menge )
					{
						this.lvPreise.SelectNextItem();
					}
					else break;
				}
			}

			if( pos.Artikel.BasisArtikel.PositionsRabatt )
				lvRabatte.EnsureSelected();
			else
			{
				lvRabatte.Visible = false;
				laKeinRabattZulässig.BringToFront();
			}
			lvZuschläge.EnsureSelected();
		}

		/// <summary>
		/// Computes the price in three parts: the base price (endpreis), a sum of fixed amounts d
		/// converted into the dialog's currency and unit, and a product r1 of percentage factors.
		/// The end price is (endpreis + d) × r1. For example, 50 + 5 - 2 = 53, then × 0.88 = 46.64.
		/// </summary>
		private void PreisBerechnen(int preisliste)
		{
			decimal endpreis;
			decimal faktor = 1.0M;
			decimal add = 0;

			// Defaults to the document currency, or the client's when the document has none; a
			// selected price row replaces it with its own currency.
			this.währung = this.pos.Beleg.Währung == null ? Benutzerverwaltung.User.Current.Mandant.Währung : this.pos.Beleg.Währung;

			// On purchase documents, fixed amounts are scaled by the article's conversion factor
			// unless a price row supplies one.
			if( this.pos.Artikel != null && BelegeModul.BelegTypen.IsEinkaufbeleg( this.pos.Beleg.BelegTyp ) )
			{
				faktor = this.pos.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung;
			}

			if( lvPreise.SelectedItems.Count != 0 )
			{
				Rabatt r = (Rabatt)lvPreise.SelectedItems[0].Tag;
				endpreis = r.Preisliste[ preisliste ];

				this.gewählteStaffel = r.Katalogartikel == null ? this.katalogartikelZuordnung[ lvPreise.SelectedItems[ 0 ].Tag ] as LieferantenkatalogModul.Lieferantenkatalog : r.Katalogartikel;
				this.währung = WährungsModul.Währung.GetByIDnullSafe( r.Währung );

				// When the selected row belongs to a different supplier article, add converts the
				// result into the position's own unit for the extra label. It stays 0 otherwise,
				// which hides that label.
				if( r.lieferantenartikelID != this.pos.LieferantenartikelID )
				{
					add = faktor * LieferantenkatalogModul.Lieferantenkatalog.GetFaktorEKzuVK( pos.LieferantenartikelID ) / (LieferantenkatalogModul.Lieferantenkatalog.GetFaktorEKzuVK( r.lieferantenartikelID ) * r.PreisPro);
				}
				faktor = LieferantenkatalogModul.Lieferantenkatalog.GetFaktorEKzuVK( r.lieferantenartikelID );
			}
			else if( BelegeModul.BelegTypen.IsEinkaufbeleg( pos.Beleg.BelegTyp ) )
			{
				// Without a selected price row, purchase documents fall back to the article's
				// purchase price, and sales documents to its price in the given list.
				endpreis = pos.Artikel.EKP;
			}
			else
			{
				endpreis = pos.Artikel.PreisListe[ preisliste ];
			}
			decimal d = 0;
			decimal r1 = 1;

			foreach( ListViewItem lvi in lvZuschläge.CheckedItems )
			{
				Rabatt r = (Rabatt)lvi.Tag;
				if( r.RabattTyp == RabattTyp.AufschlagFestBisMenge )
				{
					WährungsModul.Währung wr = WährungsModul.Währung.GetByIDnullSafe( r.Währung );
					decimal faktorTmp;
					if( r.lieferantenartikelID > 0 )
					{
						faktorTmp = LieferantenkatalogModul.Lieferantenkatalog.GetFaktorEKzuVK( r.lieferantenartikelID );
					}
					else if( pos.Artikel != null && BelegeModul.BelegTypen.IsEinkaufbeleg( pos.Beleg.BelegTyp ) )
					{
						faktorTmp = pos.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung;
					}
					else
					{
						faktorTmp = 1;
					}
					// Fixed amounts in another currency are converted through both exchange rates,
					// then divided by their own conversion factor. A missing currency on either
					// side skips conversion.
					if( (object)wr == null || (object)this.währung == null || this.währung.ID == wr.ID )
						d+= r.Preisliste[ preisliste ]*faktor / faktorTmp;
					else
						d+= r.Preisliste[ preisliste ]*faktor*this.währung.Kurs / (wr.Kurs*faktorTmp);
				}
				else if( r.RabattTyp == RabattTyp.AufschlagProzentBisMenge )
				{
					// Percent surcharges multiply, so +10% twice gives 1.21, not 1.2.
					r1*= 1 + r.Preisliste[ preisliste ]/100;
				}
			}
			// Discounts count only when the article allows position discounts, even if rows are
			// checked.
			if( pos.Artikel.BasisArtikel.PositionsRabatt )
			{
				foreach( ListViewItem lvi in lvRabatte.CheckedItems )
				{
					Rabatt r = (Rabatt)lvi.Tag;
					if( r.RabattTyp == RabattTyp.NachlassFestAbMenge )
					{
						WährungsModul.Währung wr = WährungsModul.Währung.GetByIDnullSafe( r.Währung );
						decimal faktorTmp;
						if( r.lieferantenartikelID > 0 )
						{
							faktorTmp = LieferantenkatalogModul.Lieferantenkatalog.GetFaktorEKzuVK( r.lieferantenartikelID );
						}
						else if( pos.Artikel != null && BelegeModul.BelegTypen.IsEinkaufbeleg( pos.Beleg.BelegTyp ) )
						{
							faktorTmp = pos.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung;
						}
						else
						{
							faktorTmp = 1;
						}
						if( (object)wr == null || (object)this.währung == null || this.währung.ID == wr.ID )
							d-= r.Preisliste[ preisliste ]*faktor / faktorTmp;
						else
							d-= r.Preisliste[ preisliste ]*faktor*this.währung.Kurs / (wr.Kurs*faktorTmp);
					}
					else if( r.RabattTyp == RabattTyp.RabattAbMenge )
					{
						r1*= 1 - r.Preisliste[ preisliste ]/100;
					}
				}
			}
			if( lvPreise.SelectedItems.Count == 0 && d == 0 && r1 == 1 )
			{
				this.gewählteStaffel = null;
			}
			this.tbEinzelpreis.Value = endpreis;
			this.tbAufschlag.Value = d;
			// Shows the combined percentage, for example r1 0.88 gives 12; a net surcharge shows
			// as a negative value.
			this.tbRabatt.Value = 100M-100M*r1;
			this.tbEndpreis.Value = (endpreis+d) * r1;
			// Any exception while building the per-unit label is caught and ignored, so the label
			// keeps its previous text and visibility.
			try
			{
				if( add != 0 )
				{
					string 
						einheit,
						quelle,
						artikelnummer;
					if( pos.Lieferantenartikel == null )
					{
						if( BelegeModul.BelegTypen.IsEinkaufbeleg( pos.Beleg.BelegTyp ) )
						{
							einheit = this.pos.Artikel.BasisArtikel.EKEinheit;
							if( pos.Artikel.BasisArtikel.EKEinheit == pos.Artikel.BasisArtikel.VKEinheit )
								einheit += " " + WindowsControlLibrary.Globalization.Sprachtools.Translate( "(EK)" );
						}
						else
						{
							einheit = this.pos.Artikel.BasisArtikel.VKEinheit;
							if( pos.Artikel.BasisArtikel.EKEinheit == pos.Artikel.BasisArtikel.VKEinheit )
								einheit += " " + WindowsControlLibrary.Globalization.Sprachtools.Translate( "(VK)" );
						}
						quelle = WindowsControlLibrary.Globalization.Sprachtools.Translate( "Stammartikel" );
						artikelnummer = pos.Artikel.Artikelnummer;
					}
					else
					{
						einheit = this.pos.Lieferantenartikel.Einheit;
						quelle = WindowsControlLibrary.Globalization.Sprachtools.Translate( "Lieferantenartikel" );
						artikelnummer = this.pos.Lieferantenartikel.Bestellnummer;
					}
					// Falls back to the client currency code when no currency was resolved.
					string wkz = (object)this.währung == null ? Benutzerverwaltung.User.Current.Mandant.Währung.WKZ : this.währung.WKZ;
					string disp = ((decimal)(add * (endpreis + d) * r1)).ToString( wnks );
					this.lbEndpreisPro.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate( "Endpreis pro {0} {1} {2}: {3} {4}", einheit, quelle, artikelnummer, disp, wkz );
					this.lbEndpreisPro.Visible = true;
				}
				else
					this.lbEndpreisPro.Visible = false;
			}
			catch( Exception )
			{
			}
			// Rounding happens only on the stored results; the text boxes received the unrounded
			// values.
			this.ep_ = decimal.Round( endpreis, 6 );
			this.abzuschlagsfaktor_ = r1;
			this.rAbs_ = decimal.Round( -d, 6 );
		}

		#endregion

		/// <summary>
		/// Used only to look up each condition's Kalkulationsschema name by ID.
		/// </summary>
		private ArtikelModul.Kalkulation.KalkulationsschemenCollection kscol;
		private decimal menge;
		/// <summary>
		/// Maps each catalog-derived Rabatt to its supplier catalog entry. It is filled only in the
		/// constructor and read for display, deletion checks and the selected tier.
		/// </summary>
		private System.Collections.Hashtable katalogartikelZuordnung = new Hashtable();
		/// <summary>
		/// Set once in the constructor; FillListViews multiplies menge by it before comparing
		/// against each condition's quantity.
		/// </summary>
		private decimal faktorPosZuVK = 1;

		private System.Windows.Forms.ColumnHeader chVon;
		private System.Windows.Forms.ColumnHeader chBis;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobPreisliste;
		private WindowsControlLibrary.BaseControls.ZephirLabel laPreisliste;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chBezeichnung2;
		private System.Windows.Forms.ColumnHeader chBestellnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbEndpreisPro;
	}
}
