/*
 * Edits a RohstoffAufpreis follow-up object: a combo box of all raw material prices, three decimal
 * fields, and labels that show the selected price and the article's sales unit. Laden takes the
 * object, selects the combo entry with the same ID and copies its three values into the fields.
 * Save requires a selection and writes the entry and the values back to that same object. UpdateUI
 * rewrites the labels; it runs on construction, when the combo selection changes and when the
 * weight field changes, and its selected branch reads the sales unit from the object given to
 * Laden.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stammdaten;
using Stammdaten.Rohstoffpreise;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace ArtikelModul.Folgeverarbeitung
{
	/// <summary>
	/// Zusammenfassung für RohstoffAufpreisControl.
	/// </summary>
	public class RohstoffAufpreisControl : FolgeverarbeitungsControl
	{
		/// <summary>
		/// Source of the decimal place counts EinzelpreiseNKS and MengenangabenNKS that UpdateUI
		/// uses to format prices; fetched once in the constructor.
		/// </summary>
		private ZephirEinrichtung einrichtung;
		/// <summary>
		/// Ausgewählter Rohstoff
		/// </summary>
		private RohstoffAufpreis rohstoff;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbEinzelpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAnteilBasis;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewichtsanteil;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobRohstoff;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAktuellerPreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEuroJeKg;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKgJeEinheit;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGewichtsmerker;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinheit;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;

		public RohstoffAufpreisControl()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Laden later matches its object against these items by ID.
			cobRohstoff.Items.AddRange(Stammdaten.Rohstoffpreise.Rohstoffpreis.GetAll());

			einrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			// No entry is selected yet, so this call sets the fallback label texts.
			UpdateUI();
		}

		public override void Laden(FolgeverarbeitungsObjekt fvobj)
		{
			// selectedIndex counts the items passed before the one whose ID equals the object's
			// Rohstoffpreis ID; with item IDs 3, 7, 9 and ID 7 it stops at 1. If the object has no
			// Rohstoffpreis or no ID matches, the combo keeps its current selection.
			int selectedIndex = 0;
			rohstoff = (RohstoffAufpreis) fvobj;
			//Alle Rohstoffe untersuchen. Wenn einer identisch ist,
			//diesen in der ComboBox anzeigen.
			foreach(Rohstoffpreis rp in cobRohstoff.Items)
			{
				if(rohstoff.Rohstoffpreis != null)
				{
					if(rp.ID == rohstoff.Rohstoffpreis.ID)
					{
						// When this changes the selection, SelectedIndexChanged fires and
						// refreshes the labels.
						cobRohstoff.SelectedItem = cobRohstoff.Items[selectedIndex];
						break;
					}
					selectedIndex++;
				}
			}
			tbAnteilBasis.Value = rohstoff.AnteilBasis;
			tbGewichtsanteil.Value = rohstoff.Gewichtsanteil;
			tbGewichtsmerker.Value = rohstoff.Gewichtsmerker;
		}

		public override void Save()
		{
			// Checked before any value is written, so a failing Save leaves the object unchanged.
			if(cobRohstoff.SelectedItem == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Sie müssen einen Rohstoff auswählen"));
			}
			rohstoff.Rohstoffpreis = (Rohstoffpreis) cobRohstoff.SelectedItem;
			rohstoff.AnteilBasis = tbAnteilBasis.Value;
			rohstoff.Gewichtsanteil = tbGewichtsanteil.Value;
			rohstoff.Gewichtsmerker = tbGewichtsmerker.Value;
		}

		private void cobRohstoff_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}

		private void tbGewichtsmerker_ContentChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}

		private void UpdateUI()
		{
			// This local shadows the field; the unit texts below use this.rohstoff, the object
			// passed to Laden.
			Rohstoffpreis rohstoff = (Rohstoffpreis) cobRohstoff.SelectedItem;

			// Example: Wert 12.5 with EinzelpreiseNKS 2 and ProKilogramm 100 with MengenangabenNKS
			// 0 give the formats "n2" and "n0", so an English culture shows 12.50€/100kg.
			if(rohstoff != null)
			{ 
				//Aktuellen Preis anzeigen
				laAktuellerPreis.Text =
					Sprachtools.Translate("{0}€/{1}kg",
												rohstoff.Wert.ToString("n" + einrichtung.EinzelpreiseNKS),
												rohstoff.ProKilogramm.ToString("n" + einrichtung.MengenangabenNKS));
				//Umrechnung kg/<einheit>
				laKgJeEinheit.Text = Sprachtools.Translate("kg/{0}{1}", tbGewichtsmerker.Text, this.rohstoff.ParentArtikel.BasisArtikel.VKEinheit);
				//Umrechnung €/kg
				laEuroJeKg.Text = Sprachtools.Translate("€/{0}kg", rohstoff.ProKilogramm.ToString("n" + einrichtung.EinzelpreiseNKS));
				//Bezeichnung der Einheit
				laEinheit.Text = this.rohstoff.ParentArtikel.BasisArtikel.VKEinheit;
			}
			else
			{
				// Fixed texts while no entry is selected; they name no article's unit.
				laAktuellerPreis.Text = Sprachtools.Translate("0€/1kg");
				laKgJeEinheit.Text = Sprachtools.Translate("kg/Stück");
				laEuroJeKg.Text = Sprachtools.Translate("€/1kg");
				laEinheit.Text = "Stück";
			}
		}

		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the designer components; the base call runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbAnteilBasis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lbEinzelpreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbGewichtsanteil = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobRohstoff = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKgJeEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laEuroJeKg = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAktuellerPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbGewichtsmerker = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// tbAnteilBasis
			// 
			this.tbAnteilBasis.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnteilBasis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnteilBasis.Location = new System.Drawing.Point(96, 136);
			this.tbAnteilBasis.MaxValue = new System.Decimal(new int[] {
																																	 1316134902,
																																	 2328,
																																	 0,
																																	 65536});
			this.tbAnteilBasis.MinValue = new System.Decimal(new int[] {
																																	 1316134902,
																																	 2328,
																																	 0,
																																	 -2147418112});
			this.tbAnteilBasis.Name = "tbAnteilBasis";
			this.tbAnteilBasis.Size = new System.Drawing.Size(88, 21);
			this.tbAnteilBasis.TabIndex = 11;
			this.tbAnteilBasis.Value = new System.Decimal(new int[] {
																																0,
																																0,
																																0,
																																131072});
			// 
			// lbEinzelpreis
			// 
			this.lbEinzelpreis.Location = new System.Drawing.Point(0, 136);
			this.lbEinzelpreis.Name = "lbEinzelpreis";
			this.lbEinzelpreis.Size = new System.Drawing.Size(96, 23);
			this.lbEinzelpreis.TabIndex = 10;
			this.lbEinzelpreis.Text = "Rohstoffbasis";
			this.lbEinzelpreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 23);
			this.label3.TabIndex = 7;
			this.label3.Text = "Gewichtsanteil";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGewichtsanteil
			// 
			this.tbGewichtsanteil.AllowEmpty = false;
			this.tbGewichtsanteil.AllowZero = false;
			this.tbGewichtsanteil.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewichtsanteil.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewichtsanteil.Location = new System.Drawing.Point(96, 104);
			this.tbGewichtsanteil.MaxValue = new System.Decimal(new int[] {
																																		1316134902,
																																		2328,
																																		0,
																																		65536});
			this.tbGewichtsanteil.MinValue = new System.Decimal(new int[] {
																																		1316134902,
																																		2328,
																																		0,
																																		-2147418112});
			this.tbGewichtsanteil.Name = "tbGewichtsanteil";
			this.tbGewichtsanteil.Size = new System.Drawing.Size(88, 21);
			this.tbGewichtsanteil.TabIndex = 8;
			this.tbGewichtsanteil.Value = new System.Decimal(new int[] {
																																 0,
																																 0,
																																 0,
																																 131072});
			// 
			// cobRohstoff
			// 
			this.cobRohstoff.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.cobRohstoff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobRohstoff.Location = new System.Drawing.Point(96, 8);
			this.cobRohstoff.Name = "cobRohstoff";
			this.cobRohstoff.Size = new System.Drawing.Size(288, 23);
			this.cobRohstoff.TabIndex = 1;
			this.cobRohstoff.SelectedIndexChanged += new System.EventHandler(this.cobRohstoff_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Rohstoff";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKgJeEinheit
			// 
			this.laKgJeEinheit.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.laKgJeEinheit.Location = new System.Drawing.Point(192, 104);
			this.laKgJeEinheit.Name = "laKgJeEinheit";
			this.laKgJeEinheit.Size = new System.Drawing.Size(192, 23);
			this.laKgJeEinheit.TabIndex = 9;
			this.laKgJeEinheit.Text = "kg / <einheit>";
			this.laKgJeEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laEuroJeKg
			// 
			this.laEuroJeKg.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.laEuroJeKg.Location = new System.Drawing.Point(192, 136);
			this.laEuroJeKg.Name = "laEuroJeKg";
			this.laEuroJeKg.Size = new System.Drawing.Size(192, 23);
			this.laEuroJeKg.TabIndex = 12;
			this.laEuroJeKg.Text = "€ / <x kg>";
			this.laEuroJeKg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAktuellerPreis
			// 
			this.laAktuellerPreis.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.laAktuellerPreis.Location = new System.Drawing.Point(96, 40);
			this.laAktuellerPreis.Name = "laAktuellerPreis";
			this.laAktuellerPreis.Size = new System.Drawing.Size(288, 23);
			this.laAktuellerPreis.TabIndex = 3;
			this.laAktuellerPreis.Text = "<0 € je 100 kg>";
			this.laAktuellerPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 23);
			this.label6.TabIndex = 2;
			this.label6.Text = "akt. Preis";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laEinheit
			// 
			this.laEinheit.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.laEinheit.Location = new System.Drawing.Point(192, 72);
			this.laEinheit.Name = "laEinheit";
			this.laEinheit.Size = new System.Drawing.Size(192, 23);
			this.laEinheit.TabIndex = 6;
			this.laEinheit.Text = "<einheit>";
			this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGewichtsmerker
			// 
			this.tbGewichtsmerker.AllowEmpty = false;
			this.tbGewichtsmerker.AllowZero = false;
			this.tbGewichtsmerker.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewichtsmerker.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewichtsmerker.Location = new System.Drawing.Point(96, 72);
			this.tbGewichtsmerker.MaxValue = new System.Decimal(new int[] {
																																		 1316134902,
																																		 2328,
																																		 0,
																																		 65536});
			this.tbGewichtsmerker.MinValue = new System.Decimal(new int[] {
																																		 1316134902,
																																		 2328,
																																		 0,
																																		 -2147418112});
			this.tbGewichtsmerker.Name = "tbGewichtsmerker";
			this.tbGewichtsmerker.Size = new System.Drawing.Size(88, 21);
			this.tbGewichtsmerker.TabIndex = 5;
			this.tbGewichtsmerker.Value = new System.Decimal(new int[] {
																																 0,
																																 0,
																																 0,
																																 131072});
			this.tbGewichtsmerker.ContentChanged += new System.EventHandler(this.tbGewichtsmerker_ContentChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(0, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Gewichtsmerker";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RohstoffAufpreisControl
			// 
			this.Controls.Add(this.label6);
			this.Controls.Add(this.laAktuellerPreis);
			this.Controls.Add(this.laEuroJeKg);
			this.Controls.Add(this.laKgJeEinheit);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cobRohstoff);
			this.Controls.Add(this.tbAnteilBasis);
			this.Controls.Add(this.lbEinzelpreis);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbGewichtsanteil);
			this.Controls.Add(this.laEinheit);
			this.Controls.Add(this.tbGewichtsmerker);
			this.Controls.Add(this.label4);
			this.Name = "RohstoffAufpreisControl";
			this.Size = new System.Drawing.Size(384, 200);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.tbGewichtsmerker, 0);
			this.Controls.SetChildIndex(this.laEinheit, 0);
			this.Controls.SetChildIndex(this.tbGewichtsanteil, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.lbEinzelpreis, 0);
			this.Controls.SetChildIndex(this.tbAnteilBasis, 0);
			this.Controls.SetChildIndex(this.cobRohstoff, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.laKgJeEinheit, 0);
			this.Controls.SetChildIndex(this.laEuroJeKg, 0);
			this.Controls.SetChildIndex(this.laAktuellerPreis, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
