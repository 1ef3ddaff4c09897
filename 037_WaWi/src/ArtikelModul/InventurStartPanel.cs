/*
 * Shows the header data of one stored stock count (number, description, info, start and close
 * time, kind and responsible person) in a two-part panel. The constructor builds the controls and
 * fills the kind combo box. InventurLaden then loads the record by ID and copies its fields into
 * the boxes. SetBearbeiterPicker decides which of two picker controls shows the responsible
 * person. The lower grid and the total boxes are set up here but not filled by this code.
 */
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using InventurModul;
using PersonalModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
namespace ArtikelModul
{
	public class InventurStartPanel : WindowsControlLibrary.Base.ZephirUserControl
	{
		private System.ComponentModel.IContainer components;

		private FocusableGroupBox AllgemeinGroupBox;
		private IntegerTextBox tbNummer;
		private PersonalPicker ucBearbeiter;
		private ZephirTextBox tbAbschluss;
		private ZephirTextBox tbStart;
		private ZephirComboBox cobArt;
		private ZephirLabel label6;
		private ZephirTextBox tbBezeichnung;
		private ZephirLabel label7;
		private ZephirLabel label5;
		private ZephirLabel label1;
		private ZephirTextBox tbInfo;
		private ZephirLabel label3;
		private ZephirLabel label2;
		private ZephirLabel label4;
		private FocusableGroupBox InventurGroupBox;
		private DecimalTextBox tbDifferenz;
		private DecimalTextBox tbIstwert;
		private DecimalTextBox tbSollwert;
		private IntegerTextBox tbPosition;
		public WindowsControlLibrary.SpecialControls.ZephirHyperGrid lvInventur;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private System.Windows.Forms.ColumnHeader chPos;
		private System.Windows.Forms.ColumnHeader chLager;
		private System.Windows.Forms.ColumnHeader chLagerbereich;
		private System.Windows.Forms.ColumnHeader chLagerplatz;
		private System.Windows.Forms.ColumnHeader chArtikelnummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chSollmenge;
		private System.Windows.Forms.ColumnHeader chIstMenge;
		private System.Windows.Forms.ColumnHeader chSollWert;
		private System.Windows.Forms.ColumnHeader chIstWert;
		private System.Windows.Forms.ColumnHeader chSollgesamt;
		private System.Windows.Forms.ColumnHeader chIstgesamt;
		private System.Windows.Forms.ColumnHeader chSeriennummer;
		private System.Windows.Forms.ColumnHeader chChargennummer;
		private System.Windows.Forms.ColumnHeader chKommentar;
		private UserPicker upBearbeiter;

		public InventurStartPanel()
		{
			// This must run before the combo box is filled, because cobArt is only created here.
			InitializeComponent();

			((System.Windows.Forms.ComboBox)cobArt).Items.AddRange(InventurFormular.cobArtString);
		}

		public void InventurLaden(int inventurID)
		{
            // The record is loaded for the current user, and its fields are then copied into the
            // controls one by one.
            Inventur inventur = new Inventur(User.Current, inventurID);

			tbNummer.Text = inventur.InventurNr;
			SetBearbeiterPicker(inventur);
			tbBezeichnung.Text = inventur.Bezeichnung;
			tbInfo.Text = inventur.Info;

			// Only the date part is compared, so any time on this fixed date counts as "not
			// started" and no date or time is shown.
			if(inventur.start.Date == new DateTime(2001, 1, 1))
			{
				tbStart.Text = Sprachtools.Translate("");
			}
			else
			{
				// Otherwise date and time are joined by one space, each in the current culture's
				// short format.
				tbStart.Text = Sprachtools.Translate("{0} {1}", inventur.start.ToShortDateString(), inventur.start.ToShortTimeString());
			}

			if(inventur.abschluss.Date == new DateTime(2001, 1, 1))
			{
				tbAbschluss.Text = Sprachtools.Translate("");
			}
			else
			{
				tbAbschluss.Text = Sprachtools.Translate("{0} {1}", inventur.abschluss.ToShortDateString(), inventur.abschluss.ToShortTimeString());
			}

			// The kind value is used directly as the list index, so the order of
			// InventurFormular.cobArtString must match the values of Art.
			cobArt.SelectedIndex = (int)inventur.Art;
		}

		/// <summary>
		/// Both pickers share one slot; IsUserID decides whether BearbeiterID is read as a user ID
		/// or as a personnel ID.
		/// </summary>
		private void SetBearbeiterPicker(Inventur akt)
		{
			if(akt.IsUserID)
			{
				// The designer places upBearbeiter 6 pixels lower, so it is moved onto the other
				// picker's position before that picker is hidden.
				upBearbeiter.Top = ucBearbeiter.Top;
				upBearbeiter.Left = ucBearbeiter.Left;
				ucBearbeiter.Visible = false;
				upBearbeiter.Visible = true;
				upBearbeiter.DatensatzID = akt.BearbeiterID;
			}
			else
			{
				upBearbeiter.Visible = false;
				ucBearbeiter.Visible = true;
				ucBearbeiter.DatensatzID = akt.BearbeiterID;
			}
		}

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

		#region Vom Komponenten-Designer generierter Code
		private void InitializeComponent()
		{
			this.AllgemeinGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.upBearbeiter = new Benutzerverwaltung.UserPicker();
			this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.ucBearbeiter = new PersonalModul.PersonalPicker();
			this.tbAbschluss = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbStart = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.cobArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbInfo = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.InventurGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.tbDifferenz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbIstwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSollwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbPosition = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.lvInventur = new WindowsControlLibrary.SpecialControls.ZephirHyperGrid();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chLagerbereich = new System.Windows.Forms.ColumnHeader();
			this.chLagerplatz = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chSollmenge = new System.Windows.Forms.ColumnHeader();
			this.chIstMenge = new System.Windows.Forms.ColumnHeader();
			this.chSollWert = new System.Windows.Forms.ColumnHeader();
			this.chIstWert = new System.Windows.Forms.ColumnHeader();
			this.chSollgesamt = new System.Windows.Forms.ColumnHeader();
			this.chIstgesamt = new System.Windows.Forms.ColumnHeader();
			this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
			this.chChargennummer = new System.Windows.Forms.ColumnHeader();
			this.chKommentar = new System.Windows.Forms.ColumnHeader();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.AllgemeinGroupBox.SuspendLayout();
			this.InventurGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// AllgemeinGroupBox
			// 
			this.AllgemeinGroupBox.Controls.Add(this.upBearbeiter);
			this.AllgemeinGroupBox.Controls.Add(this.tbNummer);
			this.AllgemeinGroupBox.Controls.Add(this.ucBearbeiter);
			this.AllgemeinGroupBox.Controls.Add(this.tbAbschluss);
			this.AllgemeinGroupBox.Controls.Add(this.tbStart);
			this.AllgemeinGroupBox.Controls.Add(this.cobArt);
			this.AllgemeinGroupBox.Controls.Add(this.label6);
			this.AllgemeinGroupBox.Controls.Add(this.tbBezeichnung);
			this.AllgemeinGroupBox.Controls.Add(this.label7);
			this.AllgemeinGroupBox.Controls.Add(this.label5);
			this.AllgemeinGroupBox.Controls.Add(this.label1);
			this.AllgemeinGroupBox.Controls.Add(this.tbInfo);
			this.AllgemeinGroupBox.Controls.Add(this.label3);
			this.AllgemeinGroupBox.Controls.Add(this.label2);
			this.AllgemeinGroupBox.Controls.Add(this.label4);
			this.AllgemeinGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.AllgemeinGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AllgemeinGroupBox.Location = new System.Drawing.Point(0, 0);
			this.AllgemeinGroupBox.Name = "AllgemeinGroupBox";
			this.AllgemeinGroupBox.Size = new System.Drawing.Size(488, 152);
			this.AllgemeinGroupBox.TabIndex = 2;
			this.AllgemeinGroupBox.TabStop = false;
			// 
			// upBearbeiter
			// 
			this.upBearbeiter.Location = new System.Drawing.Point(88, 126);
			this.upBearbeiter.Name = "upBearbeiter";
			this.upBearbeiter.Size = new System.Drawing.Size(384, 20);
			this.upBearbeiter.TabIndex = 8;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(88, 24);
			this.tbNummer.MaxLength = 11;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(184, 21);
			this.tbNummer.TabIndex = 1;
			// 
			// ucBearbeiter
			// 
			this.ucBearbeiter.BewerberAusblenden = false;
			this.ucBearbeiter.Location = new System.Drawing.Point(88, 120);
			this.ucBearbeiter.Mitarbeiter = null;
			this.ucBearbeiter.Name = "ucBearbeiter";
			this.ucBearbeiter.Size = new System.Drawing.Size(384, 21);
			this.ucBearbeiter.TabIndex = 7;
			// 
			// tbAbschluss
			// 
			this.tbAbschluss.BackColor = System.Drawing.SystemColors.Window;
			this.tbAbschluss.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAbschluss.Location = new System.Drawing.Point(352, 56);
			this.tbAbschluss.Name = "tbAbschluss";
			this.tbAbschluss.Size = new System.Drawing.Size(120, 21);
			this.tbAbschluss.TabIndex = 4;
			// 
			// tbStart
			// 
			this.tbStart.BackColor = System.Drawing.SystemColors.Window;
			this.tbStart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStart.Location = new System.Drawing.Point(352, 24);
			this.tbStart.Name = "tbStart";
			this.tbStart.Size = new System.Drawing.Size(120, 21);
			this.tbStart.TabIndex = 2;
			// 
			// cobArt
			// 
			this.cobArt.BackColor = System.Drawing.SystemColors.Window;
			this.cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobArt.Location = new System.Drawing.Point(352, 88);
			this.cobArt.Name = "cobArt";
			this.cobArt.Size = new System.Drawing.Size(120, 23);
			this.cobArt.TabIndex = 6;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(288, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 18);
			this.label6.TabIndex = 3;
			this.label6.Text = "Abschluss";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(88, 56);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(184, 21);
			this.tbBezeichnung.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(54, 16);
			this.label7.TabIndex = 7;
			this.label7.Text = "Info";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(288, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(39, 17);
			this.label5.TabIndex = 2;
			this.label5.Text = "Start";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "Inventur-Nr.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbInfo
			// 
			this.tbInfo.BackColor = System.Drawing.SystemColors.Window;
			this.tbInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbInfo.Location = new System.Drawing.Point(88, 88);
			this.tbInfo.MaxLength = 78;
			this.tbInfo.Name = "tbInfo";
			this.tbInfo.Size = new System.Drawing.Size(184, 21);
			this.tbInfo.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 17);
			this.label3.TabIndex = 6;
			this.label3.Text = "Bearbeiter";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(86, 18);
			this.label2.TabIndex = 4;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(288, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 17);
			this.label4.TabIndex = 5;
			this.label4.Text = "Vorgang";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InventurGroupBox
			// 
			this.InventurGroupBox.Controls.Add(this.tbDifferenz);
			this.InventurGroupBox.Controls.Add(this.tbIstwert);
			this.InventurGroupBox.Controls.Add(this.tbSollwert);
			this.InventurGroupBox.Controls.Add(this.tbPosition);
			this.InventurGroupBox.Controls.Add(this.lvInventur);
			this.InventurGroupBox.Controls.Add(this.label9);
			this.InventurGroupBox.Controls.Add(this.label8);
			this.InventurGroupBox.Controls.Add(this.label10);
			this.InventurGroupBox.Controls.Add(this.label11);
			this.InventurGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InventurGroupBox.ForeColor = System.Drawing.Color.Black;
			this.InventurGroupBox.Location = new System.Drawing.Point(0, 152);
			this.InventurGroupBox.Name = "InventurGroupBox";
			this.InventurGroupBox.Size = new System.Drawing.Size(488, 384);
			this.InventurGroupBox.TabIndex = 4;
			this.InventurGroupBox.TabStop = false;
			this.InventurGroupBox.Text = "Inventur";
			// 
			// tbDifferenz
			// 
			this.tbDifferenz.BackColor = System.Drawing.SystemColors.Window;
			this.tbDifferenz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDifferenz.Location = new System.Drawing.Point(288, 16);
			this.tbDifferenz.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.tbDifferenz.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.tbDifferenz.Name = "tbDifferenz";
			this.tbDifferenz.Size = new System.Drawing.Size(120, 21);
			this.tbDifferenz.TabIndex = 0;
			this.tbDifferenz.TabStop = false;
			this.tbDifferenz.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			// 
			// tbIstwert
			// 
			this.tbIstwert.BackColor = System.Drawing.SystemColors.Window;
			this.tbIstwert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbIstwert.Location = new System.Drawing.Point(64, 48);
			this.tbIstwert.MaxValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																65536});
			this.tbIstwert.MinValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																-2147418112});
			this.tbIstwert.Name = "tbIstwert";
			this.tbIstwert.Size = new System.Drawing.Size(120, 21);
			this.tbIstwert.TabIndex = 0;
			this.tbIstwert.TabStop = false;
			this.tbIstwert.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 131072});
			// 
			// tbSollwert
			// 
			this.tbSollwert.BackColor = System.Drawing.SystemColors.Window;
			this.tbSollwert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSollwert.Location = new System.Drawing.Point(64, 16);
			this.tbSollwert.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
			this.tbSollwert.MinValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
			this.tbSollwert.Name = "tbSollwert";
			this.tbSollwert.Size = new System.Drawing.Size(120, 21);
			this.tbSollwert.TabIndex = 0;
			this.tbSollwert.TabStop = false;
			this.tbSollwert.Value = new decimal(new int[] {
															  0,
															  0,
															  0,
															  131072});
			// 
			// tbPosition
			// 
			this.tbPosition.BackColor = System.Drawing.SystemColors.Window;
			this.tbPosition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPosition.Location = new System.Drawing.Point(288, 48);
			this.tbPosition.MaxLength = 11;
			this.tbPosition.Name = "tbPosition";
			this.tbPosition.Size = new System.Drawing.Size(120, 21);
			this.tbPosition.TabIndex = 0;
			this.tbPosition.TabStop = false;
			// 
			// lvInventur
			// 
			this.lvInventur.AllowColumnReorder = true;
			this.lvInventur.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lvInventur.BackColor = System.Drawing.SystemColors.Window;
			this.lvInventur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chPos,
																						 this.chLager,
																						 this.chLagerbereich,
																						 this.chLagerplatz,
																						 this.chArtikelnummer,
																						 this.chBezeichnung,
																						 this.chSollmenge,
																						 this.chIstMenge,
																						 this.chSollWert,
																						 this.chIstWert,
																						 this.chSollgesamt,
																						 this.chIstgesamt,
																						 this.chSeriennummer,
																						 this.chChargennummer,
																						 this.chKommentar});
			this.lvInventur.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lvInventur.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvInventur.FullRowSelect = true;
			this.lvInventur.GridLines = true;
			this.lvInventur.HideSelection = false;
			this.lvInventur.Location = new System.Drawing.Point(0, 80);
			this.lvInventur.Name = "lvInventur";
			this.lvInventur.Protected = false;
			this.lvInventur.ShowNeuItem = false;
			this.lvInventur.Size = new System.Drawing.Size(488, 304);
			this.lvInventur.TabIndex = 11;
			this.lvInventur.UseCompatibleStateImageBehavior = false;
			this.lvInventur.View = System.Windows.Forms.View.Details;
			// 
			// chPos
			// 
			this.chPos.Text = "Position";
			this.chPos.Width = 40;
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 85;
			// 
			// chLagerbereich
			// 
			this.chLagerbereich.Text = "Lagerbereich";
			this.chLagerbereich.Width = 85;
			// 
			// chLagerplatz
			// 
			this.chLagerplatz.Text = "Lagerplatz-Nr.";
			// 
			// chArtikelnummer
			// 
			this.chArtikelnummer.Text = "Art.-Nr.";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 120;
			// 
			// chSollmenge
			// 
			this.chSollmenge.Text = "Sollmenge";
			// 
			// chIstMenge
			// 
			this.chIstMenge.Text = "Istmenge";
			// 
			// chSollWert
			// 
			this.chSollWert.Text = "Sollwert";
			// 
			// chIstWert
			// 
			this.chIstWert.Text = "Istwert";
			// 
			// chSollgesamt
			// 
			this.chSollgesamt.Text = "Sollgesamt";
			// 
			// chIstgesamt
			// 
			this.chIstgesamt.Text = "Istgesamt";
			// 
			// chSeriennummer
			// 
			this.chSeriennummer.Text = "Seriennummer";
			// 
			// chChargennummer
			// 
			this.chChargennummer.Text = "Chargennummer";
			// 
			// chKommentar
			// 
			this.chKommentar.Text = "Kommentar";
			this.chKommentar.Width = 120;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(216, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(67, 17);
			this.label9.TabIndex = 2;
			this.label9.Text = "Differenz";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(58, 17);
			this.label8.TabIndex = 1;
			this.label8.Text = "Sollwert";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 48);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(58, 18);
			this.label10.TabIndex = 3;
			this.label10.Text = "Istwert";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(216, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(67, 18);
			this.label11.TabIndex = 4;
			this.label11.Text = "Positionen";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InventurStartPanel
			// 
			this.Controls.Add(this.InventurGroupBox);
			this.Controls.Add(this.AllgemeinGroupBox);
			this.Name = "InventurStartPanel";
			this.Size = new System.Drawing.Size(488, 536);
			this.AllgemeinGroupBox.ResumeLayout(false);
			this.AllgemeinGroupBox.PerformLayout();
			this.InventurGroupBox.ResumeLayout(false);
			this.InventurGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
