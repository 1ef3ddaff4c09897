/*
 * Shows a dialog in which the user picks a supplier, or a specific supplier price, for an article,
 * such as a raw material, across the catalog entries passed in. The constructor reads
 * decimal-place settings and the currency, converts the requested PPS quantity into the article's
 * PPS unit and derives the EK quantity, then builds the controls and restores two per-user
 * checkbox settings. InitLieferantenListBox fills two overlapping list views: one row per
 * supplier, or a detailed list of standard and graduated prices. The "Staffelpreise auflisten"
 * checkbox decides which list is visible and which one the LieferantenZuordnung property reads the
 * marked row from.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using ArtikelModul;
using ArtikelModul.Rabatte;
using LieferantenkatalogModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WaWi.Artikel.Lieferantenkatalog;
namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	/// <summary>
	/// Derives from ZephirDialog, whose OkButton is triggered by the save shortcut in
	/// ProcessCmdKey.
	/// </summary>
	public class LieferantenAuswahlDialog : ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		#region Designervariablen

		private LieferantenAuswahlDialog.ArtikelMaterialPicker artikelLieferantenPicker1;
		private System.Windows.Forms.ColumnHeader chLieferant;
		private System.Windows.Forms.ColumnHeader chrBemerkungen;
		private System.Windows.Forms.ColumnHeader chrBis;
		private System.Windows.Forms.ColumnHeader chrKatalogartikel;
		private System.Windows.Forms.ColumnHeader chrLieferant;
		private System.Windows.Forms.ColumnHeader chrLieferzeit;
		private System.Windows.Forms.ColumnHeader chrMengeEK;
		private System.Windows.Forms.ColumnHeader chrMengePPS;
		private System.Windows.Forms.ColumnHeader chrPreis;
		private System.Windows.Forms.ColumnHeader chrPreisProPPS;
		private System.Windows.Forms.ColumnHeader chrPro;
		private System.Windows.Forms.ColumnHeader chrVon;
		private ZephirRadioListView rlvLieferanten;
		private ZephirRadioListView rlvRabatte;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbFesterLieferant;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPreiseEinzeln;
		private WindowsControlLibrary.BaseControls.ZephirLabel lMaterialbezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		#endregion

		/// <summary>
		/// Set in the constructor before the lists are filled, because InitLieferantenListBox and
		/// the picker's change handler both read it.
		/// </summary>
		private Artikel artikel;
		/// <summary>
		/// The requested quantity in the article's EK unit, computed once in the constructor from
		/// the PPS quantity.
		/// </summary>
		private decimal ekmengeWert;
		/// <summary>
		/// Preselected supplier; only the first supplier row with this ID is marked.
		/// </summary>
		private int lieferantID;

		//Nachkommastellen...
		private string curnks;
		/// <summary>
		/// Numeric format strings built as "n" plus a configured digit count: curnks for prices,
		/// nks for quantities and delivery times, nkspps for PPS quantities. For example, 2 gives
		/// "n2", which shows 1234.5 as 1,234.50 under an English culture.
		/// </summary>
		private string nks;
		private string nkspps;
		/// <summary>
		/// Replaced by the current tenant's currency code in the constructor; it keeps this default
		/// only when no user is logged in.
		/// </summary>
		private string WKZ = "€";

		#region initialisierung des Fensters

		/// <summary>
		/// The requested quantity expressed in the article's PPS unit; its AktEinheit labels every
		/// "Menge (PPS)" cell.
		/// </summary>
		private WertEinheit ppsMengeWE;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        
		/// <summary>
		/// Both list views share the same location and size. The constructor hides one of them, so
		/// only one is ever visible at a time. Each SetChildIndex call moves a control to the
		/// front, so rlvRabatte, set last, ends up frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.rlvLieferanten = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.rlvRabatte = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
			this.chrLieferant = new System.Windows.Forms.ColumnHeader();
			this.chrMengeEK = new System.Windows.Forms.ColumnHeader();
			this.chrMengePPS = new System.Windows.Forms.ColumnHeader();
			this.chrPro = new System.Windows.Forms.ColumnHeader();
			this.chrPreis = new System.Windows.Forms.ColumnHeader();
			this.chrPreisProPPS = new System.Windows.Forms.ColumnHeader();
			this.chrLieferzeit = new System.Windows.Forms.ColumnHeader();
			this.chrVon = new System.Windows.Forms.ColumnHeader();
			this.chrBis = new System.Windows.Forms.ColumnHeader();
			this.chrBemerkungen = new System.Windows.Forms.ColumnHeader();
			this.chrKatalogartikel = new System.Windows.Forms.ColumnHeader();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lMaterialbezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.artikelLieferantenPicker1 = new LieferantenAuswahlDialog.ArtikelMaterialPicker();
			this.cbFesterLieferant = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbPreiseEinzeln = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.SuspendLayout();
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																				| System.Windows.Forms.AnchorStyles.Right));
			this.zephirLabel1.BackColor = System.Drawing.Color.White;
			this.zephirLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.zephirLabel1.Location = new System.Drawing.Point(0, 0);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(415, 58);
			this.zephirLabel1.TabIndex = 1006;
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rlvLieferanten
			// 
			this.rlvLieferanten.AllowColumnReorder = true;
			this.rlvLieferanten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
																					| System.Windows.Forms.AnchorStyles.Left) 
																					| System.Windows.Forms.AnchorStyles.Right)));
			this.rlvLieferanten.BackColor = System.Drawing.SystemColors.Window;
			this.rlvLieferanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chLieferant});
			this.rlvLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rlvLieferanten.FullRowSelect = true;
			this.rlvLieferanten.GridLines = true;
			this.rlvLieferanten.HideSelection = false;
			this.rlvLieferanten.Location = new System.Drawing.Point(0, 84);
			this.rlvLieferanten.Name = "rlvLieferanten";
			this.rlvLieferanten.Protected = false;
			this.rlvLieferanten.Size = new System.Drawing.Size(415, 116);
			this.rlvLieferanten.TabIndex = 5;
			this.rlvLieferanten.UseCompatibleStateImageBehavior = false;
			this.rlvLieferanten.View = System.Windows.Forms.View.Details;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			this.chLieferant.Width = 406;
			// 
			// rlvRabatte
			// 
			this.rlvRabatte.AllowColumnReorder = true;
			this.rlvRabatte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
																				| System.Windows.Forms.AnchorStyles.Left) 
																				| System.Windows.Forms.AnchorStyles.Right)));
			this.rlvRabatte.BackColor = System.Drawing.SystemColors.Window;
			this.rlvRabatte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chrLieferant,
																						  this.chrMengeEK,
																						  this.chrMengePPS,
																						  this.chrPro,
																						  this.chrPreis,
																						  this.chrPreisProPPS,
																						  this.chrLieferzeit,
																						  this.chrVon,
																						  this.chrBis,
																						  this.chrBemerkungen,
																						  this.chrKatalogartikel});
			this.rlvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rlvRabatte.FullRowSelect = true;
			this.rlvRabatte.GridLines = true;
			this.rlvRabatte.HideSelection = false;
			this.rlvRabatte.Location = new System.Drawing.Point(0, 84);
			this.rlvRabatte.Name = "rlvRabatte";
			this.rlvRabatte.Protected = false;
			this.rlvRabatte.Size = new System.Drawing.Size(415, 116);
			this.rlvRabatte.TabIndex = 1013;
			this.rlvRabatte.UseCompatibleStateImageBehavior = false;
			this.rlvRabatte.View = System.Windows.Forms.View.Details;
			// 
			// chrLieferant
			// 
			this.chrLieferant.Text = "Lieferant";
			this.chrLieferant.Width = 96;
			// 
			// chrMengeEK
			// 
			this.chrMengeEK.Text = "Menge (EK)";
			this.chrMengeEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrMengeEK.Width = 75;
			// 
			// chrMengePPS
			// 
			this.chrMengePPS.Text = "Menge (PPS)";
			this.chrMengePPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrMengePPS.Width = 102;
			// 
			// chrPro
			// 
			this.chrPro.Text = "Preis pro";
			// 
			// chrPreis
			// 
			this.chrPreis.Text = "Preis bzw. Rabatt";
			this.chrPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrPreis.Width = 116;
			// 
			// chrPreisProPPS
			// 
			this.chrPreisProPPS.Text = "Preis PPS-Eh.";
			this.chrPreisProPPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrPreisProPPS.Width = 116;
			// 
			// chrLieferzeit
			// 
			this.chrLieferzeit.Text = "Lieferzeit";
			this.chrLieferzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrLieferzeit.Width = 126;
			// 
			// chrVon
			// 
			this.chrVon.Text = "gilt ab";
			this.chrVon.Width = 78;
			// 
			// chrBis
			// 
			this.chrBis.Text = "gilt bis";
			this.chrBis.Width = 90;
			// 
			// chrBemerkungen
			// 
			this.chrBemerkungen.Text = "Bemerkungen";
			this.chrBemerkungen.Width = 197;
			// 
			// chrKatalogartikel
			// 
			this.chrKatalogartikel.Text = "Katalogartikel";
			this.chrKatalogartikel.Width = 200;
            
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.AutoSize = true;
			this.zephirLabel2.BackColor = System.Drawing.Color.White;
			this.zephirLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.zephirLabel2.Location = new System.Drawing.Point(12, 9);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(212, 15);
			this.zephirLabel2.TabIndex = 1008;
			this.zephirLabel2.Text = "Lieferantenauswahl für das Material";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lMaterialbezeichnung
			// 
			this.lMaterialbezeichnung.BackColor = System.Drawing.Color.White;
			this.lMaterialbezeichnung.Location = new System.Drawing.Point(12, 33);
			this.lMaterialbezeichnung.Name = "lMaterialbezeichnung";
			this.lMaterialbezeichnung.Size = new System.Drawing.Size(391, 13);
			this.lMaterialbezeichnung.TabIndex = 1009;
			this.lMaterialbezeichnung.Text = "zephirLabel3";
			this.lMaterialbezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// artikelLieferantenPicker1
			// 
			this.artikelLieferantenPicker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																							| System.Windows.Forms.AnchorStyles.Right));
			this.artikelLieferantenPicker1.Artikel = null;
			this.artikelLieferantenPicker1.ArtikelNummer = "";
			this.artikelLieferantenPicker1.ArtikelValidieren = true;
			this.artikelLieferantenPicker1.Location = new System.Drawing.Point(0, 61);
			this.artikelLieferantenPicker1.Name = "artikelLieferantenPicker1";
			this.artikelLieferantenPicker1.Size = new System.Drawing.Size(415, 21);
			this.artikelLieferantenPicker1.TabIndex = 1011;
			this.artikelLieferantenPicker1.ContentChanged += new System.EventHandler(this.artikelLieferantenPicker1_ContentChanged);
			// 
			// cbFesterLieferant
			// 
			this.cbFesterLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbFesterLieferant.Checked = true;
			this.cbFesterLieferant.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbFesterLieferant.Location = new System.Drawing.Point(3, 227);
			this.cbFesterLieferant.Name = "cbFesterLieferant";
			this.cbFesterLieferant.Size = new System.Drawing.Size(405, 19);
			this.cbFesterLieferant.TabIndex = 1010;
			this.cbFesterLieferant.Text = "Diesen Lieferanten für das selbe Material in allen Staffeln verwenden";
			this.cbFesterLieferant.UseVisualStyleBackColor = true;
            // 
			// cbPreiseEinzeln
			// 
			this.cbPreiseEinzeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbPreiseEinzeln.Location = new System.Drawing.Point(3, 205);
			this.cbPreiseEinzeln.Name = "cbPreiseEinzeln";
			this.cbPreiseEinzeln.Size = new System.Drawing.Size(162, 19);
			this.cbPreiseEinzeln.TabIndex = 1012;
			this.cbPreiseEinzeln.Text = "Staffelpreise auflisten";
			this.cbPreiseEinzeln.UseVisualStyleBackColor = true;
			// 
			// LieferantenAuswahlDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(415, 288);
			this.Controls.Add(this.rlvRabatte);
			this.Controls.Add(this.cbPreiseEinzeln);
			this.Controls.Add(this.cbFesterLieferant);
			this.Controls.Add(this.artikelLieferantenPicker1);
			this.Controls.Add(this.lMaterialbezeichnung);
			this.Controls.Add(this.zephirLabel2);
			this.Controls.Add(this.zephirLabel1);
			this.Controls.Add(this.rlvLieferanten);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "LieferantenAuswahlDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lieferantenauswahl";
			this.Controls.SetChildIndex(this.rlvLieferanten, 0);
			this.Controls.SetChildIndex(this.zephirLabel1, 0);
			this.Controls.SetChildIndex(this.zephirLabel2, 0);
			this.Controls.SetChildIndex(this.lMaterialbezeichnung, 0);
			this.Controls.SetChildIndex(this.artikelLieferantenPicker1, 0);
			this.Controls.SetChildIndex(this.cbFesterLieferant, 0);
			this.Controls.SetChildIndex(this.cbPreiseEinzeln, 0);
			this.Controls.SetChildIndex(this.rlvRabatte, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Der Konstruktor.
		/// </summary>
		/// <param name="lieferantenKatalog">Verfügbare Lieferanten zu dem übergebenen Artikel</param>
		/// <param name="artikel">Artikel für den die Lieferanten bestimmt werden sollen (z.B. Rohmaterial)</param>
		/// <param name="text">Der anzuzeigene Text...</param>
		/// <param name="defaultLieferantID">Vorbelegung Lieferant</param>
		public LieferantenAuswahlDialog(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog[] lieferantenKatalog, Artikel artikel, string text, int defaultLieferantID, bool baugruppe, WertEinheit ppsMenge)
		{
			// With no current user, the method only builds the controls and returns. The format
			// strings and the article stay unset, and both lists stay empty.
			if (Benutzerverwaltung.User.Current == null)
			{
				InitializeComponent();
				return;
			}

			curnks = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
			nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
			nkspps = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			this.WKZ = Benutzerverwaltung.User.Current.Mandant.Währung.WKZ;

			this.lieferantID = defaultLieferantID;

			// The conversion to the PPS unit must happen before ekmengeWert is derived, because
			// PpsEinheitZuEkEinheit takes the value in that unit.
			this.ppsMengeWE = new WertEinheit(ppsMenge);
			this.ppsMengeWE.ConvertTo(artikel.BasisArtikel.PPSEinheit);

			this.ekmengeWert = artikel.BasisArtikel.PpsEinheitZuEkEinheit(this.ppsMengeWE.Wert);

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Each entry is indexed by its column's Index, so reordering the columns in the
			// designer keeps the types aligned. The Index values exist only after
			// InitializeComponent has added the columns.
			ZephirColumnTypes[] spaltenTypen = new ZephirColumnTypes[rlvRabatte.Columns.Count];
			spaltenTypen[chrLieferant.Index] = ZephirColumnTypes.String;
			spaltenTypen[chrMengeEK.Index] = ZephirColumnTypes.Decimal;
			spaltenTypen[chrMengePPS.Index] = ZephirColumnTypes.Int;
			spaltenTypen[chrPro.Index] = ZephirColumnTypes.Decimal;
			spaltenTypen[chrPreis.Index] = ZephirColumnTypes.Decimal;
			spaltenTypen[chrPreisProPPS.Index] = ZephirColumnTypes.Decimal;
			spaltenTypen[chrLieferzeit.Index] = ZephirColumnTypes.Int;
			spaltenTypen[chrBis.Index] = ZephirColumnTypes.Date;
			spaltenTypen[chrVon.Index] = ZephirColumnTypes.Date;
			spaltenTypen[chrBemerkungen.Index] = ZephirColumnTypes.String;
			spaltenTypen[chrKatalogartikel.Index] = ZephirColumnTypes.String;
			rlvRabatte.SetColumnTypes(spaltenTypen);

			// The stored mode is restored before the CheckedChanged handler is attached. For that
			// reason visibility and the label text are set by hand here instead of by the handler.
			cbPreiseEinzeln.Checked = PreiseEinzelnChecked;
			cbFesterLieferant.Text = cbPreiseEinzeln.Checked ?
				WindowsControlLibrary.Globalization.Sprachtools.Translate("Diesen Preis für das selbe Material in allen Staffeln verwenden") :
				WindowsControlLibrary.Globalization.Sprachtools.Translate("Diesen Lieferanten für das selbe Material in allen Staffeln verwenden");
			if (cbPreiseEinzeln.Checked)
				rlvLieferanten.Visible = false;
			else
				rlvRabatte.Visible = false;

			// Defaults to checked when the user has no stored value.
			cbFesterLieferant.Checked = User.Current.GetBoolValue(this.GetType(), "FesterLieferant", true);

			// Attached only after both checkboxes are restored, so restoring them does not write
			// the values straight back to the user settings.
			cbPreiseEinzeln.CheckedChanged += new EventHandler(cbPreiseEinzeln_CheckedChanged);
			cbFesterLieferant.CheckedChanged += new EventHandler(cbFesterLieferant_CheckedChanged);

			if (baugruppe)
				zephirLabel2.Text = "Lieferantenauswahl für die Baugruppe";

			this.artikel = artikel;

			// The flag makes artikelLieferantenPicker1_ContentChanged ignore the change caused by
			// this assignment.
			artikelLieferantenPicker1_ContentChanged_active = false;
			this.artikelLieferantenPicker1.Artikel = artikel;
			artikelLieferantenPicker1_ContentChanged_active = true;

			// Must run after this.artikel is assigned, because the method reads the article's
			// factors and rebates.
			InitLieferantenListBox(lieferantenKatalog);
			this.Materialbezeichnung = text;
		}
        
		//-------------------------------------------------------------------
		private void InitLieferantenListBox(Lieferantenkatalog[] lieferantenKatalog)
		{
			bool gefunden = false;
			bool selected = false;
			ListViewItem automatischItem = null;
			ListViewItem item = null;
			// Number of PPS units per EK unit. For example, EK-to-VK 10 and VK-to-PPS 2 give 20,
			// so a manual EKP of 40 shows as 2 per PPS unit.
			decimal FaktorEkZuPPS = artikel.BasisArtikel.FaktorEkZuVKZurBerechnung * artikel.BasisArtikel.FaktorVkZuPPS;

			// The manual-EKP row gets a null Tag; the LieferantenZuordnung getter returns an empty
			// assignment for it.
			if (artikel.EKPmanuell > 0)
			{
				ListViewItem li;
				li = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
				li.SubItems[chrLieferant.Index].Text = "EKP manuell";
				li.SubItems[chrBemerkungen.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("manueller EKP aus Artikelstamm");
				li.SubItems[chrMengeEK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Standardpreis");

				li.SubItems[chrPreis.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", this.artikel.EKPmanuell.ToString(curnks), WKZ);
				li.SubItems[chrPreisProPPS.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", (this.artikel.EKPmanuell / FaktorEkZuPPS).ToString(curnks), WKZ);

				li.SubItems[chrMengePPS.Index].Text = (this.ekmengeWert * FaktorEkZuPPS).ToString(nkspps) + " " + this.ppsMengeWE.AktEinheit.ToString();

				li.Tag = null;
				li.ImageIndex = 0;
				this.rlvRabatte.Items.Add(li);
			}

			foreach (Lieferantenkatalog katalogEintrag in lieferantenKatalog)
			{
				decimal wkKurs = katalogEintrag.Währung.Kurs;
				// kann 0 sein, wenn keine Wechselkurse hinterlegt sind
				if (wkKurs == 0)
					wkKurs = 1;

				string wkzLieferant = katalogEintrag.Währung.WKZ;
				gefunden = false;
				if (katalogEintrag.Lieferant != null && !katalogEintrag.Lieferant.Auftragssperre)
				{
					//Prüfen ob der Eintrag schon vorhanden ist
					foreach (ListViewItem li in this.rlvLieferanten.Items)
					{
						// Rows in rlvLieferanten carry the Lieferant object as Tag, so suppliers
						// are matched by ID. A supplier that has several catalog entries gets only
						// one supplier row and one automatic row.
						if (((LieferantenModul.Lieferant)li.Tag).ID == katalogEintrag.Lieferant.ID)
						{
							gefunden = true;
							break;
						}
					}
					if (!gefunden)
					{
						//Lieferanten
						automatischItem = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
						automatischItem.SubItems[chrLieferant.Index].Text = katalogEintrag.Lieferant.FirmBez1;
						automatischItem.SubItems[chrBemerkungen.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Staffel automatisch wählen");
						automatischItem.SubItems[chrMengeEK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("automatisch");
						// Catalog and rebate IDs of 0 mark this row as tied to the supplier only,
						// not to a particular price.
						automatischItem.Tag = new LieferantenZuordnung(katalogEintrag.Lieferant.ID, 0, 0);//<-wird zur ermitteln von menge,Lieferzeit und preis benutzt (FertigungsTyp)
						automatischItem.ImageIndex = 0;
						automatischItem.BackColor = ZephirColors.ProtectedBackColor;
						this.rlvRabatte.Items.Add(automatischItem);
					}

					// Converts the requested quantity into this catalog entry's own EK unit. For
					// example, ekmengeWert 10 with an article factor of 1 and a catalog factor of
					// 5 gives 2.
					decimal ekmengeEK = this.ekmengeWert * this.artikel.BasisArtikel.FaktorEkZuVKZurBerechnung / katalogEintrag.FaktorEkZuVKZurBerechnung;

					// Factor from this catalog entry's EK unit to the article's PPS unit; it is
					// used for both the PPS quantity and the per-PPS price.
					decimal dblKatFaktorPPSEK =
						katalogEintrag.FaktorEkZuVKZurBerechnung *
						artikel.BasisArtikel.FaktorVkZuPPS;

					// A PreisPro of zero or less is treated as 1, so the per-PPS price is always
					// divided by a positive price unit.
					decimal preisPro =
						katalogEintrag.PreisPro <= 0 ? 1 : katalogEintrag.PreisPro;

					if (katalogEintrag.Einkaufspreis > 0)
					{
						item = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
						item.SubItems[chrLieferant.Index].Text = katalogEintrag.Lieferant.FirmBez1;
						item.SubItems[chrPreis.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", katalogEintrag.Einkaufspreis.ToString(curnks), wkzLieferant);
						// Price per PPS unit is the purchase price divided by the factor and the
						// price unit. For example, 12 per 100 with factor 1 gives 0.12.
						item.SubItems[chrPreisProPPS.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", (katalogEintrag.Einkaufspreis / (dblKatFaktorPPSEK * preisPro)).ToString(curnks), wkzLieferant);
						item.SubItems[chrPro.Index].Text = katalogEintrag.PreisPro.ToString(nks);
						item.SubItems[chrMengeEK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Standardpreis");
						item.SubItems[chrBemerkungen.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Standardpreis des Lieferanten");
						item.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(katalogEintrag.Lieferzeit).ToString(nks);
						item.SubItems[chrMengePPS.Index].Text = (ekmengeEK * dblKatFaktorPPSEK).ToString(nkspps) + " " + this.ppsMengeWE.AktEinheit.ToString();
						// With a blank description, only the order number is shown.
						item.SubItems[chrKatalogartikel.Index].Text = katalogEintrag.Bezeichnung1.Trim() != "" ? katalogEintrag.Bestellnummer + " - " + katalogEintrag.Bezeichnung1 : katalogEintrag.Bestellnummer;

						// Year 1 is DateTime.MinValue, which is treated as "no date".
						if (katalogEintrag.PreisVom != null && katalogEintrag.PreisVom.Date.Year > 1)
							item.SubItems[chrVon.Index].Text = katalogEintrag.PreisVom.Date.ToShortDateString();
						if (katalogEintrag.PreisGültigBis != null && katalogEintrag.PreisGültigBis.Date.Year > 1)
							item.SubItems[chrBis.Index].Text = katalogEintrag.PreisGültigBis.Date.ToShortDateString();

						item.Tag = new LieferantenZuordnung(katalogEintrag.Lieferant.ID, katalogEintrag.ID, 0);
						item.ImageIndex = 0;
						this.rlvRabatte.Items.Add(item);
					}

					//Staffelpreise mit aufnehmen
					RabattCollection rabatteEK = RabattCollection.EinkaufArtikelStaffelpreiseByKatalogartikel(artikel, 0, false, katalogEintrag.ID);

					foreach (Rabatt rabatt in rabatteEK.Rabatte)
					{
						item = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
						item.SubItems[chrLieferant.Index].Text = katalogEintrag.Lieferant.FirmBez1;
						// Only the first entry of the rebate's price list is displayed and
						// converted.
						item.SubItems[chrPreis.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", rabatt.Preisliste[0].ToString(curnks), wkzLieferant);
						item.SubItems[chrPreisProPPS.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", (rabatt.Preisliste[0] / (dblKatFaktorPPSEK * preisPro)).ToString(curnks), wkzLieferant);
						item.SubItems[chrPro.Index].Text = rabatt.PreisPro.ToString(nks);
						item.SubItems[chrMengeEK.Index].Text = (Rabatt.MengeFormat(rabatt.Menge, rabatt.RabattTyp)) + " " + rabatt.Einheit;
						item.SubItems[chrBemerkungen.Index].Text = rabatt.Bemerkung;
						item.SubItems[chrLieferzeit.Index].Text = WertEinheit.MinimierteZeitEinheit(rabatt.Lieferzeit).ToString(nks);
						item.SubItems[chrKatalogartikel.Index].Text = katalogEintrag.Bestellnummer + " - " + katalogEintrag.Bezeichnung1;

						//hier sollten wir nun pruefen, ob die gewählte Menge sinnvoll ist...
						var menge = dblKatFaktorPPSEK * rabatt.Menge;

						item.SubItems[chrMengePPS.Index].Text = (rabatt.RabattTypMengeAb == true ? ">=" : "<=") + " " + menge.ToString(nkspps) + " " + this.ppsMengeWE.AktEinheit.ToString();

						// Highlights rows whose threshold the requested quantity misses. A "from"
						// rebate needs at least Menge and an "up to" rebate allows at most Menge;
						// && binds tighter than ||, so each pair is tested as a unit. For example,
						// "from 100" with ekmengeEK 40 turns yellow and gets a Tag without
						// threshold data.
						if ((rabatt.RabattTypMengeAb == true) && (ekmengeEK < rabatt.Menge) ||
							(rabatt.RabattTypMengeAb == false) && (ekmengeEK > rabatt.Menge))
						{
							item.BackColor = System.Drawing.Color.Yellow;

							item.Tag = new LieferantenZuordnung(katalogEintrag.Lieferant.ID, katalogEintrag.ID, rabatt.ID);
						}
						else
						{
							item.Tag = new LieferantenZuordnung(katalogEintrag.Lieferant.ID, katalogEintrag.ID, rabatt.ID, rabatt.RabattTypMengeAb, menge);
						}

						if (rabatt.DateVon != null && rabatt.DateVon.Date.Year > 1)
						{
							item.SubItems[chrVon.Index].Text = rabatt.DateVon.Date.ToShortDateString();
							// Red overrides yellow when the price is not yet valid or has expired
							// today.
							if (rabatt.DateVon.Date > DateTime.Now.Date) item.BackColor = Color.Red;
						}
						if (rabatt.DateBis != null && rabatt.DateBis.Date.Year > 1)
						{
							item.SubItems[chrBis.Index].Text = rabatt.DateBis.Date.ToShortDateString();
							if (rabatt.DateBis.Date < DateTime.Now.Date) item.BackColor = Color.Red;
						}
						item.ImageIndex = 0;
						this.rlvRabatte.Items.Add(item);
					}


					// The supplier row is added once, after that supplier's first rows in the
					// detailed list.
					if (!gefunden)
					{
						//Lieferanten										
						item = new ListViewItem(new string[this.rlvLieferanten.Columns.Count]);
						item.SubItems[chLieferant.Index].Text = katalogEintrag.Lieferant.FirmBez1;

						item.Tag = katalogEintrag.Lieferant;
						item.ImageIndex = 0;

						//Den entsprechenden Eintrag markieren
						if (katalogEintrag.Lieferant.ID == this.lieferantID && selected == false)
						{
							item.ImageIndex = 1;
							if (null != automatischItem)
								automatischItem.ImageIndex = 1;

							selected = true;
						}
						else
						{
							item.ImageIndex = 0;
							if (null != automatischItem)
								automatischItem.ImageIndex = 0;
						}
						this.rlvLieferanten.Items.Add(item);

					}
				}
			}

			// Without a matching default supplier, the first row of each list is marked. In the
			// detailed list, that can be the manual-EKP row.
			if (this.rlvLieferanten.Items.Count != 0 && selected == false)
			{
				this.rlvLieferanten.Items[0].ImageIndex = 1;
			}
			if (this.rlvRabatte.Items.Count != 0 && selected == false)
			{
				this.rlvRabatte.Items[0].ImageIndex = 1;
			}

			//------- set to next selected Item! -----------------
			this.rlvLieferanten.SelectNextItem();
			// Advances the selection once before the loop and once for each unmarked row ahead of
			// the first marked one, so it moves toward the marked row.
			foreach (ListViewItem li in this.rlvLieferanten.Items)
			{
				if (li.ImageIndex != 0)
					break;
				this.rlvLieferanten.SelectNextItem();
			}


			this.rlvRabatte.SelectNextItem();
			foreach (ListViewItem li in this.rlvRabatte.Items)
			{
				if (li.ImageIndex != 0)
					break;
				this.rlvRabatte.SelectNextItem();
			}
		}

		/// <summary>
		/// Stored per user under the dialog type. The constructor reads it, and
		/// cbPreiseEinzeln_CheckedChanged writes the same key.
		/// </summary>
		public static bool PreiseEinzelnChecked
		{
			get
			{
				return User.Current.GetBoolValue(typeof(LieferantenAuswahlDialog), "PreiseEinzeln", false);
			}
			set
			{
				User.Current.SetBoolValue(typeof(LieferantenAuswahlDialog), "PreiseEinzeln", value);
			}
		}

		//-------------------------------------------------------------------
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			// The configured save shortcut confirms the dialog as if OK had been clicked.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Speichern))
			{
				this.OkButton.Focus();
				this.OkButton.PerformClick();
				return true;
			}
			// In the supplier list, Space or Down moves the selection and makes the selected row
			// the only marked one. At the last row, SelectPrevItem is called Count times to jump
			// back to the top. Returning true consumes the key.
			if (keyData == Keys.Space || keyData == Keys.Down)
			{
				if (rlvLieferanten.Focused)
				{
					//nur einen ListViewItem markieren
					if (rlvLieferanten.SelectNextItem() == false)
						for (int i = 0; i <= this.rlvLieferanten.Items.Count - 1; i++)
							rlvLieferanten.SelectPrevItem();

					foreach (ListViewItem li in rlvLieferanten.Items)
						li.ImageIndex = 0;
					rlvLieferanten.SelectedItems[0].ImageIndex = 1;
					return true;
				}
			}
			// Up works the same way but does not wrap around.
			if (keyData == Keys.Up)
			{
				if (rlvLieferanten.Focused)
				{
					//nur einen ListViewItem markieren
					rlvLieferanten.SelectPrevItem();
					foreach (ListViewItem li in rlvLieferanten.Items)
						li.ImageIndex = 0;
					rlvLieferanten.SelectedItems[0].ImageIndex = 1;

					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
		#region Properties

		/// <summary>
		/// Das vom Benutzer gewählte Lieferantenkatalog-Element
		/// </summary>
		public LieferantenZuordnung LieferantenZuordnung
		{
			get
			{
				// In price mode, the marked row's Tag is returned as it is, or an empty assignment
				// for the manual-EKP row. In supplier mode, only LieferantID is filled in, from
				// the marked supplier.
				LieferantenZuordnung lieferantZuordnung = new LieferantenZuordnung();

				//Lieferanten
				if (this.cbPreiseEinzeln.Checked)
				{
					if (this.rlvRabatte.GetMarkedItem().Tag == null)
						return lieferantZuordnung;
					else
						return (LieferantenZuordnung)this.rlvRabatte.GetMarkedItem().Tag;
				}
				else
					lieferantZuordnung.LieferantID = ((LieferantenModul.Lieferant)this.rlvLieferanten.GetMarkedItem().Tag).ID;

				return lieferantZuordnung;
			}
		}
        
		/// <summary>
		/// Der Wert für den "Festen Lieferant".
		/// </summary>
		public bool FixerLieferant
		{
			get
			{
				return this.cbFesterLieferant.Checked;
			}
		}

		public bool PreiseEinzeln
		{
			get
			{
				return this.cbPreiseEinzeln.Checked;
			}
		}

		/// <summary>
		/// Die Bezeichnung, welche im Label angezeigt werden soll.
		/// </summary>
		public string Materialbezeichnung
		{
			set
			{
				this.lMaterialbezeichnung.Text = value;
			}
			get
			{
				return lMaterialbezeichnung.Text;
			}
		}

		/// <summary>
		/// Persists the mode and swaps the visible list. Each list keeps its own mark, so switching
		/// back and forth does not lose either choice.
		/// </summary>
		private void cbPreiseEinzeln_CheckedChanged(object sender, EventArgs e)
		{
			cbFesterLieferant.Text = cbPreiseEinzeln.Checked ?
				WindowsControlLibrary.Globalization.Sprachtools.Translate("Diesen Preis für das selbe Material in allen Staffeln verwenden") :
				WindowsControlLibrary.Globalization.Sprachtools.Translate("Diesen Lieferanten für das selbe Material in allen Staffeln verwenden");

			User.Current.SetBoolValue(this.GetType(), "PreiseEinzeln", cbPreiseEinzeln.Checked);
			rlvLieferanten.Visible = !cbPreiseEinzeln.Checked;
			rlvRabatte.Visible = cbPreiseEinzeln.Checked;
		}
		#endregion
		/// <summary>
		/// The number and description boxes are protected, so the picker only displays the article.
		/// </summary>
		private class ArtikelMaterialPicker : ArtikelModul.ArtikelPicker
		{
			public ArtikelMaterialPicker() : base() 
			{
				this.tbNummer.Protected = true;
				this.tbBezeichnung.Protected = true;
			}
		}

		private void cbFesterLieferant_CheckedChanged(object sender, EventArgs e)
		{
			// Persisted on every toggle; the constructor restores it with a default of checked.
			User.Current.SetBoolValue(this.GetType(), "FesterLieferant", cbFesterLieferant.Checked);
		}
		/// <summary>
		/// Guards the handler below against handling the changes that it causes, or that the
		/// constructor causes, itself.
		/// </summary>
		private bool artikelLieferantenPicker1_ContentChanged_active = true;
		private void artikelLieferantenPicker1_ContentChanged(object sender, EventArgs e)
		{
			if (!this.artikelLieferantenPicker1_ContentChanged_active)
				return;

			this.artikelLieferantenPicker1_ContentChanged_active = false;
			// Puts the dialog's article back whenever the picker's content changes, so the picker
			// always shows it. The flag stops this assignment from re-entering the handler.
			this.artikelLieferantenPicker1.Artikel = artikel;//<- dieser Raucht da das Control zirkuliert...
			this.artikelLieferantenPicker1_ContentChanged_active = true;
		}
	}
}
