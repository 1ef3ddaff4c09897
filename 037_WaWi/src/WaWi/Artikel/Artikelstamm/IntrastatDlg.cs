/*
 * Edits an article's Intrastat data: origin country, region and goods number, taken from the
 * passed BasisArtikel. The constructor fills the country list, then the region list, then runs
 * Landgewechselt, which reloads and shows or hides the region list for the chosen country. Every
 * country list change event (text, index, committed selection) runs Landgewechselt again. Closing
 * with OK is blocked until all controls validate.
 */
namespace WaWi.Artikel.Artikelstamm
{
	public class IntrastatDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;

		public WindowsControlLibrary.BaseControls.ZephirComboBox cobIntraLand;

		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DatabaseLibrary.DB_Connection dbConn;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobIntraRegion;

		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;

		private WindowsControlLibrary.BaseControls.ZephirLabel lbIntrastatRegion;

		public Logistik.Intrastat.WarennummerPicker ucIntraWarenNummer;

		private System.Windows.Forms.GroupBox groupBox1;


		public BasisArtikel basisartikel;

		public IntrastatDlg(BasisArtikel Artikel)
		{
			InitializeComponent();

			// Without a current user the constructor stops here, so basisartikel and dbConn stay
			// null and no lists are loaded.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;

			try
			{
				basisartikel = Artikel;
				user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
				dbConn = user.Datenbankverbindung;

				ucIntraWarenNummer.Warennummer = basisartikel.WarenNummer;

				// Countries are loaded without LandID 0, and a blank entry is appended.
				cobIntraLand.Laden("aLandname", "LandID", "land", "LandID<>0", false);
				cobIntraLand.Items.Add("");

				// This runs before the country is selected, so it takes the no-country branch.
				Landgewechselt();
				cobIntraLand.SelectedID = basisartikel.IntraLandID;

				cobIntraRegion.Laden("aBundName", "BundID", "Bundesland", "", false);
				// The country is selected by now, so this call replaces the full region list
				// loaded just above with that country's regions, or hides it. The saved region can
				// only be selected afterwards.
				Landgewechselt();
				cobIntraRegion.SelectedID = basisartikel.IntraRegionID;
			}
			catch (System.Exception exc)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(exc.Message);
			}
		}

		/// <summary>
		/// Reads the country's region naming from bundeslandbezeichnung. A country with no such row
		/// gets its region list cleared, locked and hidden.
		/// </summary>
		private void Landgewechselt()
		{
			if (cobIntraLand.SelectedID > 0)
			{
				int lid = cobIntraLand.SelectedID;
				System.Collections.IList landrow = null;
				if (lid != -1)
					landrow = dbConn.getSingleRow_Raw("SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " b.aBezeichnungEinzahl,b.aBezeichnungMehrzahl FROM land l JOIN bundeslandbezeichnung b ON l.BundeslandBezeichnungID=b.BundeslandBezeichnungID WHERE l.LandID=" + lid.ToString());

				if (lid != -1 && landrow != null && landrow.Count > 0)
				{
					cobIntraRegion.Laden("aBundname", "BundID", "bundesland", "LandID=" + lid.ToString(), false);
					cobIntraRegion.ProtectedSperre = false;
					cobIntraRegion.Protected = cobIntraLand.Protected;
					cobIntraRegion.Visible = true;

					lbIntrastatRegion.Visible = true;
					// Column 0 is aBezeichnungEinzahl, so the label shows the translated singular
					// region name for that country.
					lbIntrastatRegion.Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(landrow[0].ToString());
				}
				else
				{
					cobIntraRegion.SelectedIndex = -1;
					cobIntraRegion.ProtectedSperre = true;
					cobIntraRegion.Protected = true;
					cobIntraRegion.Visible = false;

					lbIntrastatRegion.Visible = false;
				}

				// Clears any leftover text, whichever branch ran.
				cobIntraRegion.Text = "";
				cobIntraRegion.SelectionLength = 0;
			}
			else
			{
				// With no country chosen, only regions whose aIntrastatKuerzel is 99 or 25 are
				// offered, plus a blank entry.
				cobIntraRegion.Laden("aBundname", "BundID", "bundesland", "aIntrastatKuerzel = 99 OR aIntrastatKuerzel = 25", false);
				cobIntraRegion.Items.Add("");
				cobIntraRegion.ProtectedSperre = false;
				cobIntraRegion.Protected = cobIntraLand.Protected;
				cobIntraRegion.Visible = true;

				lbIntrastatRegion.Visible = true;
			}
		}

		private void cobIntraLand_TextChanged(object sender, System.EventArgs e)
		{
			Landgewechselt();
		}

		private void cobIntraLand_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Landgewechselt();
		}

		private void cobIntraLand_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			Landgewechselt();
		}

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Validation runs only for OK. A failed check keeps the dialog open and skips
			// base.OnClosing.
			if (DialogResult == System.Windows.Forms.DialogResult.OK && !ValidateAllControls(this))
			{
				e.Cancel = true;
			}
			else
			{
				base.OnClosing(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucIntraWarenNummer = new Logistik.Intrastat.WarennummerPicker();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobIntraRegion = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobIntraLand = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lbIntrastatRegion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(642, 6);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(554, 6);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 75);
			this.buttonPanel.Size = new System.Drawing.Size(728, 38);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucIntraWarenNummer);
			this.groupBox1.Controls.Add(this.zephirLabel1);
			this.groupBox1.Controls.Add(this.cobIntraRegion);
			this.groupBox1.Controls.Add(this.zephirLabel2);
			this.groupBox1.Controls.Add(this.cobIntraLand);
			this.groupBox1.Controls.Add(this.lbIntrastatRegion);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(728, 113);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// ucIntraWarenNummer
			// 
			this.ucIntraWarenNummer.BezeichnungVisible = false;
			this.ucIntraWarenNummer.Location = new System.Drawing.Point(118, 47);
			this.ucIntraWarenNummer.Name = "ucIntraWarenNummer";
			this.ucIntraWarenNummer.Size = new System.Drawing.Size(123, 21);
			this.ucIntraWarenNummer.TabIndex = 2;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(12, 17);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(94, 21);
			this.zephirLabel1.TabIndex = 2;
			this.zephirLabel1.Text = "Ursprungsland";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobIntraRegion
			// 
			this.cobIntraRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobIntraRegion.Location = new System.Drawing.Point(440, 15);
			this.cobIntraRegion.Name = "cobIntraRegion";
			this.cobIntraRegion.SelectedID = 0;
			this.cobIntraRegion.Size = new System.Drawing.Size(206, 23);
			this.cobIntraRegion.Sorted = true;
			this.cobIntraRegion.TabIndex = 1;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(12, 47);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(88, 21);
			this.zephirLabel2.TabIndex = 2;
			this.zephirLabel2.Text = "Waren-Nr.";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobIntraLand
			// 
			this.cobIntraLand.BackColor = System.Drawing.SystemColors.Window;
			this.cobIntraLand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobIntraLand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobIntraLand.Location = new System.Drawing.Point(118, 15);
			this.cobIntraLand.Name = "cobIntraLand";
			this.cobIntraLand.SelectedID = 0;
			this.cobIntraLand.Size = new System.Drawing.Size(193, 23);
			this.cobIntraLand.Sorted = true;
			this.cobIntraLand.TabIndex = 0;
			this.cobIntraLand.SelectedIndexChanged += new System.EventHandler(this.cobIntraLand_SelectedIndexChanged);
			this.cobIntraLand.SelectionChangeCommitted += new System.EventHandler(this.cobIntraLand_SelectionChangeCommitted);
			this.cobIntraLand.TextChanged += new System.EventHandler(this.cobIntraLand_TextChanged);
			// 
			// lbIntrastatRegion
			// 
			this.lbIntrastatRegion.Location = new System.Drawing.Point(317, 15);
			this.lbIntrastatRegion.Name = "lbIntrastatRegion";
			this.lbIntrastatRegion.Size = new System.Drawing.Size(121, 21);
			this.lbIntrastatRegion.TabIndex = 2;
			this.lbIntrastatRegion.Text = "Region";
			this.lbIntrastatRegion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// IntrastatDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(728, 113);
			this.Controls.Add(this.groupBox1);
			this.Name = "IntrastatDlg";
			this.Text = "Intrastat";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
