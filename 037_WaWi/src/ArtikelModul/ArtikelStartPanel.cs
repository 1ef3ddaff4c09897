/*
 * Shows an article's basic data in one docked group box holding text boxes, a category list and a
 * manufacturer picker. The only way data gets in is MaskenLaden, which fills every input control
 * from the article's BasisArtikel and its DefaultVariante. Nothing in the panel reads the edited
 * values back out. Each load replaces the sample texts the designer put into the matchcode,
 * manufacturer number and version boxes.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Benutzerverwaltung;
using LieferantenModul;
using WindowsControlLibrary.Globalization;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	public class ArtikelStartPanel : ZephirUserControl
	{
		private System.ComponentModel.IContainer components;
		private FocusableGroupBox artikelGroupBox;
		private KategorienListenAnzeige ucArtikelKategorien;
		private ZephirLabel label7;
		private ZephirTextBox tbBez;
		private ZephirLabel label2;
		private ZephirTextBox tbArtikelNummer2;
		private ZephirTextBox tbArtikelNummer;
		private ZephirLabel label3;
		private ZephirLabel label5;
		private ZephirTextBox tbMatchcode;
		private ZephirLabel label50;
		private ZephirLabel label62;
		private ZephirTextBox tbBez2;
		private ZephirTextBox tbHerstellernummer;
		private ZephirLabel label10;
		private ZephirLabel label12;
		private ZephirTextBox tbVersion;
		private ZephirLabel label4;
		private LieferantenPicker ucDefaultHersteller;

		public ArtikelStartPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The article, its BasisArtikel and its DefaultVariante are all dereferenced without
		/// checks, so none of them may be null. Article numbers, manufacturer number and both
		/// descriptions come from the default variant. Categories, manufacturer, matchcode and
		/// version come from the base article itself.
		/// </summary>
		public void MaskenLaden(Artikel artikel)
		{
			BasisArtikel basisArtikel = artikel.BasisArtikel;
			ucArtikelKategorien.KategorienListe =  basisArtikel.KategorienListe;
			ucDefaultHersteller.Lieferant = basisArtikel.Hersteller;
			// The article number is converted with ToString, while the other fields are assigned
			// as they are.
			tbArtikelNummer.Text = basisArtikel.DefaultVariante.Artikelnummer.ToString();
			tbArtikelNummer2.Text = basisArtikel.DefaultVariante.Artikelnummer2;
			tbHerstellernummer.Text = basisArtikel.DefaultVariante.Herstellernummer;
			tbBez.Text = basisArtikel.DefaultVariante.Bezeichnung;
			tbBez2.Text =  basisArtikel.DefaultVariante.Beschreibung;
			tbMatchcode.Text = basisArtikel.Matchcode;
			tbVersion.Text = basisArtikel.Version;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.artikelGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.ucDefaultHersteller = new LieferantenModul.LieferantenPicker();
			this.ucArtikelKategorien = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbArtikelNummer2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbArtikelNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMatchcode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label50 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label62 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBez2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbHerstellernummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.artikelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// artikelGroupBox
			// 
			this.artikelGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.ucDefaultHersteller,
																						  this.ucArtikelKategorien,
																						  this.label7,
																						  this.tbBez,
																						  this.label2,
																						  this.tbArtikelNummer2,
																						  this.tbArtikelNummer,
																						  this.label3,
																						  this.label5,
																						  this.tbMatchcode,
																						  this.label50,
																						  this.label62,
																						  this.tbBez2,
																						  this.tbHerstellernummer,
																						  this.label10,
																						  this.label12,
																						  this.tbVersion,
																						  this.label4});
			this.artikelGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.artikelGroupBox.ForeColor = System.Drawing.Color.Black;
			this.artikelGroupBox.Location = new System.Drawing.Point(0, 0);
			this.artikelGroupBox.Name = "artikelGroupBox";
			this.artikelGroupBox.Size = new System.Drawing.Size(456, 552);
			this.artikelGroupBox.TabIndex = 32;
			this.artikelGroupBox.TabStop = false;
			// 
			// ucDefaultHersteller
			// 
			this.ucDefaultHersteller.InStaffelpreiseRabatte = false;
			this.ucDefaultHersteller.Location = new System.Drawing.Point(80, 288);
			this.ucDefaultHersteller.Name = "ucDefaultHersteller";
			this.ucDefaultHersteller.Size = new System.Drawing.Size(368, 20);
			this.ucDefaultHersteller.TabIndex = 31;
			// 
			// ucArtikelKategorien
			// 
			this.ucArtikelKategorien.KategorienListe = null;
			this.ucArtikelKategorien.Location = new System.Drawing.Point(77, 120);
			this.ucArtikelKategorien.Name = "ucArtikelKategorien";
			this.ucArtikelKategorien.Protected = false;
			this.ucArtikelKategorien.Size = new System.Drawing.Size(371, 152);
			this.ucArtikelKategorien.TabIndex = 30;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(10, 120);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(70, 17);
			this.label7.TabIndex = 6;
			this.label7.Text = "Gruppe";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBez
			// 
			this.tbBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBez.Location = new System.Drawing.Point(77, 56);
			this.tbBez.Name = "tbBez";
			this.tbBez.Size = new System.Drawing.Size(371, 21);
			this.tbBez.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 26);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 17);
			this.label2.TabIndex = 2;
			this.label2.Text = "Art.-Nr. 1";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbArtikelNummer2
			// 
			this.tbArtikelNummer2.BackColor = System.Drawing.SystemColors.Window;
			this.tbArtikelNummer2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtikelNummer2.Location = new System.Drawing.Point(288, 26);
			this.tbArtikelNummer2.Name = "tbArtikelNummer2";
			this.tbArtikelNummer2.Size = new System.Drawing.Size(160, 21);
			this.tbArtikelNummer2.TabIndex = 1;
			// 
			// tbArtikelNummer
			// 
			this.tbArtikelNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbArtikelNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtikelNummer.Location = new System.Drawing.Point(77, 26);
			this.tbArtikelNummer.MaxLength = 30;
			this.tbArtikelNummer.Name = "tbArtikelNummer";
			this.tbArtikelNummer.Size = new System.Drawing.Size(139, 21);
			this.tbArtikelNummer.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(224, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 17);
			this.label3.TabIndex = 1;
			this.label3.Text = "Art.-Nr. 2";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(10, 60);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(57, 18);
			this.label5.TabIndex = 7;
			this.label5.Text = "Bez. 1";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMatchcode
			// 
			this.tbMatchcode.BackColor = System.Drawing.SystemColors.Window;
			this.tbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchcode.Location = new System.Drawing.Point(80, 352);
			this.tbMatchcode.Name = "tbMatchcode";
			this.tbMatchcode.Size = new System.Drawing.Size(80, 21);
			this.tbMatchcode.TabIndex = 3;
			this.tbMatchcode.Text = "12345678";
			// 
			// label50
			// 
			this.label50.Location = new System.Drawing.Point(8, 352);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(72, 17);
			this.label50.TabIndex = 19;
			this.label50.Text = "Matchcode";
			this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label62
			// 
			this.label62.Location = new System.Drawing.Point(10, 88);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(57, 17);
			this.label62.TabIndex = 7;
			this.label62.Text = "Bez. 2";
			this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBez2
			// 
			this.tbBez2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBez2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBez2.Location = new System.Drawing.Point(77, 88);
			this.tbBez2.Name = "tbBez2";
			this.tbBez2.Size = new System.Drawing.Size(371, 21);
			this.tbBez2.TabIndex = 4;
			// 
			// tbHerstellernummer
			// 
			this.tbHerstellernummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbHerstellernummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHerstellernummer.Location = new System.Drawing.Point(80, 319);
			this.tbHerstellernummer.Name = "tbHerstellernummer";
			this.tbHerstellernummer.Size = new System.Drawing.Size(152, 21);
			this.tbHerstellernummer.TabIndex = 6;
			this.tbHerstellernummer.Text = "123456";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(10, 319);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(67, 17);
			this.label10.TabIndex = 5;
			this.label10.Text = "Herst.-Nr.";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(248, 320);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(48, 17);
			this.label12.TabIndex = 1;
			this.label12.Text = "Version";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVersion
			// 
			this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
			this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVersion.Location = new System.Drawing.Point(304, 320);
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(144, 21);
			this.tbVersion.TabIndex = 15;
			this.tbVersion.Text = "01.22.0001";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(10, 284);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 18);
			this.label4.TabIndex = 5;
			this.label4.Text = "Hersteller";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ArtikelStartPanel
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.artikelGroupBox});
			this.Name = "ArtikelStartPanel";
			this.Size = new System.Drawing.Size(456, 552);
			this.artikelGroupBox.ResumeLayout(false);
			this.artikelGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
