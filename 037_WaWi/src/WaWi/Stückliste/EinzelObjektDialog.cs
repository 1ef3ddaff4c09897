/*
 * Shows one bill-of-materials single object in a dialog so its serial, batch, drawing number,
 * version, name, prices, dates, supplier, manufacturer and storage place can be edited. The
 * constructor copies a SingleObject into the controls. It then sets the allowed quantity range,
 * the visible fields, the protected fields and the search button position, based on whether an
 * article is present and on that article's serial, batch and drawing number modes. The search
 * button opens a serial search form and writes the chosen result back into the same controls. The
 * input controls are internal, so code in the assembly can read the entered values once the dialog
 * closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fibu = FiBuModul.Base;
using WaWi.Geschäftspartner;

using Benutzer = WindowsControlLibrary.Benutzerverwaltung;
using Basis = WindowsControlLibrary;
using BaseControls = WindowsControlLibrary.BaseControls;
using SondControls = WindowsControlLibrary.SpecialControls;
using Art = WaWi.Artikel.Artikelstamm;
using ArtLager= WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Stückliste
{
	public class EinzelObjektDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		/// <summary>
		/// The object being shown, the article taken from it (may be null), and the quantity passed
		/// in, whose sign sets the quantity range.
		/// </summary>
		private SingleObject sobj = null;
		private Art.Artikel artikel = null;
		private decimal menge = 0;


		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buSuchen;

		internal BaseControls.ZephirTextBox tbSeriennummer;
		internal SondControls.DecimalTextBox dtbMenge;
		private BaseControls.ZephirLabel laSeriennummer;
		private BaseControls.ZephirLabel label8;
		internal SondControls.DecimalTextBox tbVK;
		internal LieferantenPicker ucLieferant;
		internal BaseControls.ZephirTextBox tbBemerkungen;
		private BaseControls.ZephirLabel label7;
		internal SondControls.DecimalTextBox tbEK;
		internal BaseControls.ZephirTextBox tbBezeichnung;
		private BaseControls.ZephirLabel label6;
		private BaseControls.ZephirLabel label5;
		private BaseControls.ZephirLabel label4;
		private BaseControls.ZephirLabel label3;
		private BaseControls.ZephirLabel label2;
		private BaseControls.ZephirLabel label1;
		internal BaseControls.ZephirDatePicker dateHerstellung;
		internal BaseControls.ZephirDatePicker dateVerfall;
		internal BaseControls.ZephirDatePicker dateEinkauf;
		internal LieferantenPicker ucHersteller;
		private BaseControls.ZephirLabel label11;
		private BaseControls.ZephirLabel laChargennummer;
		internal BaseControls.ZephirTextBox tbChargennummer;
		private BaseControls.ZephirLabel laMenge;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		internal ArtLager.LagerPicker ucLagerpicker;
		private BaseControls.ZephirLabel label12;
		internal BaseControls.ZephirTextBox tbZeichnungsnummer;
		private BaseControls.ZephirLabel laZeichnungsnr;
		internal BaseControls.ZephirTextBox tbVersion;
		private BaseControls.ZephirLabel laVersion;

		/// <summary>
		/// Builds the controls only, leaving sobj and artikel null and menge zero.
		/// </summary>
		public EinzelObjektDialog()
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designer
			//
			InitializeComponent();

			if( Benutzer.User.Current == null )
				return;
		}


		public EinzelObjektDialog(SingleObject SObject, decimal EO_Menge)
		{
			InitializeComponent();

			// Without a current user the dialog keeps its designer defaults and sobj stays null.
			if( Benutzer.User.Current == null )
				return;
			
			sobj = SObject;
			artikel = sobj.artikel;
			menge = EO_Menge;

			Art.BasisArtikel baseart = null;
			if (artikel != null) baseart = artikel.BasisArtikel;

			this.tbSeriennummer.Text = sobj.Serial;
			this.tbChargennummer.Text = sobj.Charge;
			this.tbZeichnungsnummer.Text = sobj.Zeichnungsnummer;
			this.tbVersion.Text = sobj.Version;
			this.tbBezeichnung.Text = sobj.Bezeichnung;
			
			this.tbEK.Value = sobj.EKP;
			this.dateEinkauf.ZephirValue = sobj.EinkaufsDatum;
			this.dateVerfall.ZephirValue = sobj.VerfallsDatum;
			this.dateHerstellung .ZephirValue = sobj.HerstellungsDatum;

			this.ucLieferant.Typ = Fibu.LieferantenTyp.Lieferant;
			this.ucLieferant.Lieferant = sobj.Lieferant;

			this.ucHersteller.Typ = Fibu.LieferantenTyp.Hersteller;
			this.ucHersteller.Lieferant = sobj.Hersteller;

			this.ucLagerpicker.Lagerplatz = sobj.Lagerplatz;

			// The display format is "n" plus the configured number of decimal places, e.g. 3 gives
			// "n3".
			this.dtbMenge.Format = "n" + Basis.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();

			// Fallunterscheidung: ohne Artikel ist die geführte Menge immer eine dezimale
			if (artikel == null)
			{
				this.buSuchen.Visible = false;

				// The range always spans zero and menge, whichever sign it has: menge -5 allows -5
				// to 0, menge 5 allows 0 to 5.
				this.dtbMenge.MaxValue = Math.Max(decimal.Zero, menge);
				this.dtbMenge.MinValue = Math.Min(decimal.Zero, menge);
				this.dtbMenge.Value = sobj.Menge;
				this.ShowSerials(false);
				return;
			}

			if (baseart.SerienNrVerw == Art.SerienNrVerw.Keine)
			{
				this.dtbMenge.MaxValue = Math.Max(decimal.Zero, menge);
				this.dtbMenge.MinValue = Math.Min(decimal.Zero, menge);
				this.dtbMenge.Value = sobj.Menge;
			}
			else
			{
				// Serial-tracked articles count per piece, so the quantity is pinned to the sign
				// of menge: 7 gives 1, -3 gives -1, 0 gives 0.
				int s = Math.Sign(menge);
				this.dtbMenge.MinValue = s;
				this.dtbMenge.MaxValue = s;
				this.dtbMenge.Value = s;
			}

			// This runs after the range is set, so the value ShowSerials assigns (sign of menge)
			// lies inside it.
			this.ShowSerials(baseart.SerienNrVerw != Art.SerienNrVerw.Keine);
			
			if(baseart.ChargenNrVerw == Art.ChargenNrVerw.Keine)
			{
				this.tbChargennummer.Protected = true;
			}

			// FragezeichenButton > nur wenn Charge bzw. Lagerversand
			if(baseart.ChargenNrVerw == Art.ChargenNrVerw.LagerPlusVerkauf)
			{
				this.tbChargennummer.Size = new System.Drawing.Size(360, 21);
			}
			else if(baseart.SerienNrVerw == Art.SerienNrVerw.LagerPlusVerkauf)
			{
				// nur wenn serial
				this.buSuchen.Location = new System.Drawing.Point(this.buSuchen.Location.X, this.tbSeriennummer.Location.Y);
				this.tbSeriennummer.Size = new System.Drawing.Size(360, 21);
			}
			else
				this.buSuchen.Visible = false;


			// Without drawing number tracking, both drawing number and version are locked, since
			// the two belong together.
			if(baseart.ZeichnungsNrVerw == Art.ZeichnungsNrVerw.Keine)
			{
				this.tbVersion.Protected = true;
				this.tbZeichnungsnummer.Protected = true;
			}
		}


		/// <summary>
		/// Quantity and serial controls sit at the same position, so exactly one pair is visible.
		/// Showing serials resets the hidden quantity to the sign of menge.
		/// </summary>
		private void ShowSerials(bool Show)
		{
			if (Show)
			{
				this.laMenge.Visible = false;
				this.dtbMenge.Visible = false;
				this.dtbMenge.Value = Math.Sign(this.menge);
				this.laSeriennummer.Visible = true;
				this.tbSeriennummer.Visible = true;
			}
			else
			{
				this.laMenge.Visible = true;
				this.dtbMenge.Visible = true;
				this.laSeriennummer.Visible = false;
				this.tbSeriennummer.Visible = false;
			}
		}


		/// <summary>
		/// Prefills the search with the current texts only when an article is known. After OK with
		/// a result, a SuchergebnisObjekt is used in preference to a LagerEinzelobjekt.
		/// </summary>
		private void buSuchen_Click(object sender, EventArgs e)
		{
			using(WaWi.Artikel.Serials.SerialSuchFormular frm = new WaWi.Artikel.Serials.SerialSuchFormular(Basis.Benutzerverwaltung.User.Current, true, true))
			{
				if (this.artikel != null) frm.LagerSuche(this.artikel, this.tbSeriennummer.Text, this.tbChargennummer.Text, this.tbZeichnungsnummer.Text);

				if (frm.ShowDialog(this) == DialogResult.OK && (frm.SuchergebnisObjekt != null || frm.LagereinzelObjekt != null))
				{
					WaWi.Artikel.Serials.SuchergebnisObjekt Sobj = frm.SuchergebnisObjekt;
					WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt lobj = frm.LagereinzelObjekt;

					// Takes the end of the range on menge's side. With serials this is the pinned
					// sign. Without serials, menge -5 gives -5 and menge 5 gives 5.
					this.dtbMenge.Value = this.menge < 0 ? this.dtbMenge.MinValue : this.dtbMenge.MaxValue;
					if (Sobj != null)
					{
						this.tbSeriennummer.Text = Sobj.Serial;
						this.tbChargennummer.Text = Sobj.Charge;
						this.tbZeichnungsnummer.Text = Sobj.Zeichnungsnummer;
						this.tbVersion.Text = Sobj.Version;
						this.ucLagerpicker.Lagerplatz = Sobj.LagerPlatz;

						// Only a LagerObjekt carries a purchase price. Other search results leave
						// tbEK unchanged.
						if (Sobj is WaWi.Artikel.Serials.LagerObjekt)
						{
							WaWi.Artikel.Serials.LagerObjekt Lobj = Sobj as WaWi.Artikel.Serials.LagerObjekt;
							this.tbEK.Value = Lobj.EKP;
						}
					}
					else
					{
						this.tbSeriennummer.Text = lobj.Serial;
						this.tbChargennummer.Text = lobj.Charge;
						this.tbZeichnungsnummer.Text = lobj.Zeichnungsnummer;
						this.tbVersion.Text=lobj.Version;
						this.ucLagerpicker.Lagerplatz= lobj.Lagerplatz;
						this.tbEK.Value = lobj.EKP;
					}
				}
			}
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on explicit disposal, not from the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinzelObjektDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buSuchen = new System.Windows.Forms.Button();
			this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laVersion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laZeichnungsnr = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLagerpicker = new ArtLager.LagerPicker();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSeriennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.ucLieferant = new LieferantenPicker();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateHerstellung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateVerfall = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucHersteller = new LieferantenPicker();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laChargennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbChargennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buSuchen);
			this.groupBox1.Controls.Add(this.tbVersion);
			this.groupBox1.Controls.Add(this.laVersion);
			this.groupBox1.Controls.Add(this.tbZeichnungsnummer);
			this.groupBox1.Controls.Add(this.laZeichnungsnr);
			this.groupBox1.Controls.Add(this.ucLagerpicker);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.tbSeriennummer);
			this.groupBox1.Controls.Add(this.dtbMenge);
			this.groupBox1.Controls.Add(this.laSeriennummer);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.tbVK);
			this.groupBox1.Controls.Add(this.ucLieferant);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.tbEK);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateHerstellung);
			this.groupBox1.Controls.Add(this.dateVerfall);
			this.groupBox1.Controls.Add(this.dateEinkauf);
			this.groupBox1.Controls.Add(this.ucHersteller);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.laChargennummer);
			this.groupBox1.Controls.Add(this.tbChargennummer);
			this.groupBox1.Controls.Add(this.laMenge);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(504, 416);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// buSuchen
			// 
			this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
			this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buSuchen.Location = new System.Drawing.Point(470, 52);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Size = new System.Drawing.Size(19, 21);
			this.buSuchen.TabIndex = 2;
			this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
			// 
			// tbVersion
			// 
			this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
			this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVersion.Location = new System.Drawing.Point(111, 108);
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(376, 21);
			this.tbVersion.TabIndex = 4;
			// 
			// laVersion
			// 
			this.laVersion.Location = new System.Drawing.Point(16, 108);
			this.laVersion.Name = "laVersion";
			this.laVersion.Size = new System.Drawing.Size(93, 21);
			this.laVersion.TabIndex = 192;
			this.laVersion.Text = "Version";
			this.laVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZeichnungsnummer
			// 
			this.tbZeichnungsnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbZeichnungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZeichnungsnummer.Location = new System.Drawing.Point(111, 80);
			this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
			this.tbZeichnungsnummer.Size = new System.Drawing.Size(376, 21);
			this.tbZeichnungsnummer.TabIndex = 3;
			// 
			// laZeichnungsnr
			// 
			this.laZeichnungsnr.Location = new System.Drawing.Point(16, 80);
			this.laZeichnungsnr.Name = "laZeichnungsnr";
			this.laZeichnungsnr.Size = new System.Drawing.Size(93, 21);
			this.laZeichnungsnr.TabIndex = 190;
			this.laZeichnungsnr.Text = "Zeichnungsnr.";
			this.laZeichnungsnr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLagerpicker
			// 
			this.ucLagerpicker.LagerAuswahlAusInventur = false;
			this.ucLagerpicker.Location = new System.Drawing.Point(111, 136);
			this.ucLagerpicker.Name = "ucLagerpicker";
			this.ucLagerpicker.Size = new System.Drawing.Size(376, 21);
			this.ucLagerpicker.TabIndex = 5;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 135);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(45, 21);
			this.label12.TabIndex = 189;
			this.label12.Text = "Lager";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSeriennummer
			// 
			this.tbSeriennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSeriennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSeriennummer.Location = new System.Drawing.Point(111, 24);
			this.tbSeriennummer.Name = "tbSeriennummer";
			this.tbSeriennummer.Size = new System.Drawing.Size(376, 21);
			this.tbSeriennummer.TabIndex = 0;
			// 
			// dtbMenge
			// 
			this.dtbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMenge.Location = new System.Drawing.Point(112, 24);
			this.dtbMenge.MaxValue = new decimal(new int[] {
															   2147483647,
															   0,
															   0,
															   0});
			this.dtbMenge.MinValue = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this.dtbMenge.Name = "dtbMenge";
			this.dtbMenge.Size = new System.Drawing.Size(144, 21);
			this.dtbMenge.TabIndex = 22;
			this.dtbMenge.Value = new decimal(new int[] {
															0,
															0,
															0,
															131072});
			// 
			// laSeriennummer
			// 
			this.laSeriennummer.Location = new System.Drawing.Point(16, 24);
			this.laSeriennummer.Name = "laSeriennummer";
			this.laSeriennummer.Size = new System.Drawing.Size(93, 21);
			this.laSeriennummer.TabIndex = 0;
			this.laSeriennummer.Text = "Seriennummer";
			this.laSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(15, 248);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 21);
			this.label8.TabIndex = 15;
			this.label8.Text = "Lieferant";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVK
			// 
			this.tbVK.BackColor = System.Drawing.Color.Beige;
			this.tbVK.Enabled = false;
			this.tbVK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVK.Location = new System.Drawing.Point(279, 220);
			this.tbVK.MaxValue = new decimal(new int[] {
														   1316134911,
														   2328,
														   0,
														   0});
			this.tbVK.MinValue = new decimal(new int[] {
														   1316134911,
														   2328,
														   0,
														   -2147483648});
			this.tbVK.Name = "tbVK";
			this.tbVK.Protected = true;
			this.tbVK.ReadOnly = true;
			this.tbVK.Size = new System.Drawing.Size(82, 21);
			this.tbVK.TabIndex = 11;
			this.tbVK.TabStop = false;
			this.tbVK.Value = new decimal(new int[] {
														0,
														0,
														0,
														131072});
			this.tbVK.Visible = false;
			// 
			// ucLieferant
			// 
			this.ucLieferant.InStaffelpreiseRabatte = false;
			this.ucLieferant.Location = new System.Drawing.Point(111, 248);
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new System.Drawing.Size(376, 21);
			this.ucLieferant.TabIndex = 12;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tbBemerkungen.BackColor = System.Drawing.Color.Beige;
			this.tbBemerkungen.Enabled = false;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(111, 304);
			this.tbBemerkungen.MaxLength = 255;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.Protected = true;
			this.tbBemerkungen.ReadOnly = true;
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(376, 106);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 14;
			this.tbBemerkungen.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 192);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 21);
			this.label7.TabIndex = 8;
			this.label7.Text = "Bezeichnung";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEK
			// 
			this.tbEK.BackColor = System.Drawing.SystemColors.Window;
			this.tbEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEK.Location = new System.Drawing.Point(111, 220);
			this.tbEK.MaxValue = new decimal(new int[] {
														   1316134911,
														   2328,
														   0,
														   0});
			this.tbEK.MinValue = new decimal(new int[] {
														   1316134911,
														   2328,
														   0,
														   -2147483648});
			this.tbEK.Name = "tbEK";
			this.tbEK.Size = new System.Drawing.Size(86, 21);
			this.tbEK.TabIndex = 10;
			this.tbEK.Value = new decimal(new int[] {
														0,
														0,
														0,
														131072});
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(111, 192);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(376, 21);
			this.tbBezeichnung.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Enabled = false;
			this.label6.Location = new System.Drawing.Point(211, 220);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 21);
			this.label6.TabIndex = 4;
			this.label6.Text = "VK-Preis";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label6.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(15, 220);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 21);
			this.label5.TabIndex = 10;
			this.label5.Text = "EK-Preis";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 304);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 21);
			this.label4.TabIndex = 19;
			this.label4.Text = "Bemerkungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 164);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "Herstellung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(209, 164);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 20);
			this.label2.TabIndex = 6;
			this.label2.Text = "Verfall";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(346, 164);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 20);
			this.label1.TabIndex = 13;
			this.label1.Text = "Einkauf";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateHerstellung
			// 
			this.dateHerstellung.Location = new System.Drawing.Point(111, 164);
			this.dateHerstellung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateHerstellung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateHerstellung.Name = "dateHerstellung";
			this.dateHerstellung.Size = new System.Drawing.Size(88, 21);
			this.dateHerstellung.TabIndex = 6;
			// 
			// dateVerfall
			// 
			this.dateVerfall.Location = new System.Drawing.Point(256, 164);
			this.dateVerfall.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVerfall.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateVerfall.Name = "dateVerfall";
			this.dateVerfall.Size = new System.Drawing.Size(88, 21);
			this.dateVerfall.TabIndex = 7;
			// 
			// dateEinkauf
			// 
			this.dateEinkauf.Location = new System.Drawing.Point(400, 164);
			this.dateEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateEinkauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateEinkauf.Name = "dateEinkauf";
			this.dateEinkauf.Size = new System.Drawing.Size(88, 21);
			this.dateEinkauf.TabIndex = 8;
			// 
			// ucHersteller
			// 
			this.ucHersteller.InStaffelpreiseRabatte = false;
			this.ucHersteller.Location = new System.Drawing.Point(111, 276);
			this.ucHersteller.Name = "ucHersteller";
			this.ucHersteller.Size = new System.Drawing.Size(376, 21);
			this.ucHersteller.TabIndex = 13;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(15, 276);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 21);
			this.label11.TabIndex = 17;
			this.label11.Text = "Hersteller";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laChargennummer
			// 
			this.laChargennummer.Location = new System.Drawing.Point(16, 52);
			this.laChargennummer.Name = "laChargennummer";
			this.laChargennummer.Size = new System.Drawing.Size(54, 21);
			this.laChargennummer.TabIndex = 2;
			this.laChargennummer.Text = "Charge";
			this.laChargennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbChargennummer
			// 
			this.tbChargennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbChargennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbChargennummer.Location = new System.Drawing.Point(111, 52);
			this.tbChargennummer.Name = "tbChargennummer";
			this.tbChargennummer.Size = new System.Drawing.Size(359, 21);
			this.tbChargennummer.TabIndex = 1;
			// 
			// laMenge
			// 
			this.laMenge.Location = new System.Drawing.Point(16, 24);
			this.laMenge.Name = "laMenge";
			this.laMenge.Size = new System.Drawing.Size(72, 20);
			this.laMenge.TabIndex = 4;
			this.laMenge.Text = "Menge";
			this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(174, 424);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(262, 424);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 0;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// EinzelObjektDialog
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(504, 454);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EinzelObjektDialog";
			this.Text = "Objekt";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
