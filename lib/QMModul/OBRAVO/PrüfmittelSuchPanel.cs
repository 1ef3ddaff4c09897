using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Suchpanel der Prüfmittel (Tabelle pruefmittel), gebaut wie das PrüfplanSuchPanel: jedes Wort
	/// des Suchbegriffs muss in einem der gewählten Felder vorkommen; der Tag jeder Zeile ist die
	/// pruefmittelID.
	/// </summary>
	public class PrüfmittelSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region Variablen
		private string AlleFelder;
		private string Nummer;
		private string Bezeichnung;
		private string Zeichnungsnummer;
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPrüfmittel;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblDatensätze;
		private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;

		public PrüfmittelSuchPanel()
		{
			AlleFelder = Sprachtools.Translate("Alle Felder");
			Nummer = Sprachtools.Translate("Nummer");
			Bezeichnung = Sprachtools.Translate("Bezeichnung");
			Zeichnungsnummer = Sprachtools.Translate("Zeichnungsnr.");

			InitializeComponent();

			cobSuchArt.Items.AddRange(new string[] { AlleFelder, Nummer, Bezeichnung, Zeichnungsnummer });
			cobSuchArt.SelectedItem = AlleFelder;

			AutomatischeSuche = true;

			tbSuche.TextChanged += new EventHandler(OnBenutzereingabe);
		}

		#region Methoden

		/// <summary>
		/// Setzt den Suchbegriff (null: leer).
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			tbSuche.Text = nummer ?? "";
		}

		public override void SucheBeginnen()
		{
			lvPrüfmittel.Items.Clear();

			if (user != null)
			{
				AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
			}
		}

		private void AbfrageBeginnen(string search, string art)
		{
			string[] felder;
			if (art == Nummer)
				felder = new string[] { "aNummer" };
			else if (art == Bezeichnung)
				felder = new string[] { "aBez" };
			else if (art == Zeichnungsnummer)
				felder = new string[] { "aZeichnNummer" };
			else
				felder = new string[] { "aNummer", "aBez", "aZeichnNummer" };

			// Jedes Wort (ohne die Joker * und ?) muss in einem der Felder stehen.
			string sql = "SELECT pruefmittelID, aNummer, aBez, aZeichnNummer, typID FROM pruefmittel WHERE 1=1";
			List<Parameter> parameter = new List<Parameter>();
			foreach (string wort in (search ?? "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string w = wort.Replace("*", "").Replace("?", "");
				if (w.Length == 0)
					continue;
				List<string> oder = new List<string>();
				foreach (string feld in felder)
				{
					oder.Add(feld + " LIKE ?");
					parameter.Add(new Parameter(feld, "%" + w + "%"));
				}
				sql += " AND (" + string.Join(" OR ", oder) + ")";
			}
			sql += " ORDER BY aNummer";

			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql, parameter.ToArray()))
			{
				while (reader.Read())
				{
					ListViewItem item = new ListViewItem(new string[lvPrüfmittel.Columns.Count]);
					item.SubItems[chNummer.Index].Text = reader.GetString("aNummer");
					item.SubItems[chBezeichnung.Index].Text = reader.GetString("aBez");
					item.SubItems[chTyp.Index].Text = Sprachtools.Translate(((PrüfmittelTyp)reader.GetInt32("typID")).ToString());
					item.SubItems[chZeichnungsnummer.Index].Text = reader.GetString("aZeichnNummer");
					item.Tag = reader.GetInt32("pruefmittelID");
					lvPrüfmittel.Items.Add(item);
				}
			}
			lblDatensätze.Text = Sprachtools.Translate("Datensätze: ") + lvPrüfmittel.Items.Count.ToString();
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		public override ZephirListView ActiveListView
		{
			get { return lvPrüfmittel; }
		}
		#endregion

		#region Component Designer generated code
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			OnErweitern(buErweitern);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lblDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvPrüfmittel = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.lblDatensätze);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(768, 82);
			this.gbSuche.TabIndex = 1;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 48);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.UseVisualStyleBackColor = true;
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// lblDatensätze
			// 
			this.lblDatensätze.Location = new System.Drawing.Point(8, 48);
			this.lblDatensätze.Name = "lblDatensätze";
			this.lblDatensätze.Size = new System.Drawing.Size(82, 21);
			this.lblDatensätze.TabIndex = 2;
			this.lblDatensätze.Text = "Datensätze: 0";
			this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 20);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 20);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 0;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 20);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvPrüfmittel);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 82);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(768, 534);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Prüfmittel";
			// 
			// lvPrüfmittel
			// 
			this.lvPrüfmittel.AllowColumnReorder = true;
			this.lvPrüfmittel.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrüfmittel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNummer,
			this.chBezeichnung,
			this.chTyp,
			this.chZeichnungsnummer});
			this.lvPrüfmittel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPrüfmittel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrüfmittel.FullRowSelect = true;
			this.lvPrüfmittel.GridLines = true;
			this.lvPrüfmittel.HideSelection = false;
			this.lvPrüfmittel.Location = new System.Drawing.Point(3, 17);
			this.lvPrüfmittel.Name = "lvPrüfmittel";
			this.lvPrüfmittel.Protected = false;
			this.lvPrüfmittel.Size = new System.Drawing.Size(762, 514);
			this.lvPrüfmittel.TabIndex = 1;
			this.lvPrüfmittel.UseCompatibleStateImageBehavior = false;
			this.lvPrüfmittel.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 80;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 220;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 88;
			// 
			// chZeichnungsnummer
			// 
			this.chZeichnungsnummer.Text = "Zeichnungsnr.";
			this.chZeichnungsnummer.Width = 120;
			// 
			// PrüfmittelSuchPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "PrüfmittelSuchPanel";
			this.Size = new System.Drawing.Size(768, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
