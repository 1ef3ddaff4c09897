/*
 * Shows the given follow-on positions in a checkbox list and returns the ones the user ticked. The
 * constructor sets column types and fills one row per distinct position ID, keeping each position
 * object in the row's Tag. When the dialog closes with OK and is not cancelled, OnClosing copies
 * the checked rows' positions into Positionen, so callers should read that property only after the
 * dialog has closed.
 */
namespace WaWi.Belege.BaseGUI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using WindowsControlLibrary.Base;

	public class BeistellungenAusbuchenDialog : ZephirDialog
	{
		#region Felder

		private System.ComponentModel.IContainer components;
		private GroupBox groupBox;
		private Label label1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lv;
		private ColumnHeader chBeistelllieferschein;
		private ColumnHeader chBestellung;
		private ColumnHeader chArtikelnummer;
		private ColumnHeader chArtikelnummer2;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chBezeichnung2;
		private ColumnHeader chMenge;
		private ColumnHeader chWarenrest;
		private ColumnHeader chEinheit;
		private ColumnHeader chLieferdatum;
		/// <summary>
		/// Stays empty unless the dialog closes with OK; each checked row is added once, in list
		/// order.
		/// </summary>
		private List<WaWi.Belege.Base.FolgeArtikelPosition> positionen = new List<WaWi.Belege.Base.FolgeArtikelPosition>();

		#endregion Felder

		#region Konstruktoren

		public BeistellungenAusbuchenDialog(List<WaWi.Belege.Base.FolgeArtikelPosition> Positionen)
		{
			this.InitializeComponent();
			// Without a current user, no column types are set and no rows are added, so the list
			// stays empty and an OK close returns nothing.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;

			// Entries are placed by each header's Index rather than by position, so the column
			// order set in InitializeComponent (where Art.-Nr. 2 and Bez. 2 come last) does not
			// matter here.
			WindowsControlLibrary.ZephirColumnTypes[] lvct = new WindowsControlLibrary.ZephirColumnTypes[lv.Columns.Count];
			lvct[chBeistelllieferschein.Index] = WindowsControlLibrary.ZephirColumnTypes.Undefiniert;
			lvct[chBestellung.Index] = WindowsControlLibrary.ZephirColumnTypes.Undefiniert;
			lvct[chArtikelnummer.Index] = WindowsControlLibrary.ZephirColumnTypes.Undefiniert;
			lvct[chArtikelnummer2.Index] = WindowsControlLibrary.ZephirColumnTypes.Undefiniert;
			lvct[chBezeichnung.Index] = WindowsControlLibrary.ZephirColumnTypes.Undefiniert;
			lvct[chBezeichnung2.Index] = WindowsControlLibrary.ZephirColumnTypes.Undefiniert;
			lvct[chMenge.Index] = WindowsControlLibrary.ZephirColumnTypes.Decimal;
			lvct[chWarenrest.Index] = WindowsControlLibrary.ZephirColumnTypes.Decimal;
			lvct[chEinheit.Index] = WindowsControlLibrary.ZephirColumnTypes.Undefiniert;
			lvct[chLieferdatum.Index] = WindowsControlLibrary.ZephirColumnTypes.DateTime;
			lv.SetColumnTypes(lvct);

			// Used only as a set of IDs already shown: for a repeated ID, the first position wins
			// and later ones are skipped.
			Dictionary<int, int> ids = new Dictionary<int, int>();
			foreach (WaWi.Belege.Base.FolgeArtikelPosition pos in Positionen)
			{
				if (!ids.ContainsKey(pos.ID))
				{
					ids.Add(pos.ID, pos.ID);
					// One empty string per column, so every SubItems index used below already
					// exists.
					ListViewItem item = new ListViewItem(new string[lv.Columns.Count]);
					item.Tag = pos;
					item.SubItems[chBeistelllieferschein.Index].Text = pos.Beleg.VolleNummer + " / " + pos.BelegPositionsNummerAngezeigt;
					item.SubItems[chBestellung.Index].Text = pos.BestellungsPosition.Beleg.VolleNummer + " / " + pos.BestellungsPosition.BelegPositionsNummerAngezeigt;
					item.SubItems[chArtikelnummer.Index].Text = pos.ArtikelNummer;
					item.SubItems[chArtikelnummer2.Index].Text = pos.ArtikelNummer2;
					item.SubItems[chBezeichnung.Index].Text = pos.Bezeichnung1;
					item.SubItems[chBezeichnung2.Index].Text = pos.Bezeichnung2;
					// The format is "n" plus the configured number of decimal places; for example,
					// a setting of 2 gives "n2", showing 1234.5 with two decimals and group
					// separators.
					item.SubItems[chMenge.Index].Text = pos.Menge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString());
					// The remaining quantity is Menge minus AbgerufeneMenge; for example, 10
					// delivered with 4 called off shows 6.
					item.SubItems[chWarenrest.Index].Text = (pos.Menge - pos.AbgerufeneMenge).ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString());
					item.SubItems[chEinheit.Index].Text = pos.WaWiEinheit.Bezeichnung;
					if (pos.FälligkeitsDatum != null)
						item.SubItems[chLieferdatum.Index].Text = pos.FälligkeitsDatum.Date.ToShortDateString();
					this.lv.Items.AddOptimiert(item);
				}
			}
			this.lv.Items.ShowAddedListViewItems();
		}

		#endregion Konstruktoren

		#region Eigenschaften

		public List<WaWi.Belege.Base.FolgeArtikelPosition> Positionen { get { return positionen; } }

		#endregion Eigenschaften

		#region Klassenmethoden

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// base.OnClosing runs first so any handler can set Cancel; positions are collected
			// only for a close that actually proceeds with OK.
			if (!e.Cancel)
				if (this.DialogResult == DialogResult.OK)
				{
					foreach (ListViewItem item in this.lv.Items)
					{
						if (item.Checked)
						{
							// The cast holds because the constructor stores a FolgeArtikelPosition
							// in every row's Tag.
							positionen.Add((WaWi.Belege.Base.FolgeArtikelPosition)item.Tag);
						}
					}
				}
		}

		/// <summary>
		/// Nach Gebrauch des Fensters die verwendeten Ressourcen freigeben.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chBeistelllieferschein = new System.Windows.Forms.ColumnHeader();
			this.chBestellung = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chWarenrest = new System.Windows.Forms.ColumnHeader();
			this.chEinheit = new System.Windows.Forms.ColumnHeader();
			this.chLieferdatum = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer2 = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.label1);
			this.groupBox.Controls.Add(this.lv);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(574, 271);
			this.groupBox.TabIndex = 1003;
			this.groupBox.TabStop = false;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(4, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(564, 40);
			this.label1.TabIndex = 103;
			this.label1.Text = "Es wurden Beistelllieferscheine zu diesem Beleg gefunden, die noch Restmengen entha" +
				"lten. Wählen Sie die Positionen aus, die jetzt in Verbrauchsmeldungen überführt " +
				"werden sollen.";
			// 
			// lv
			// 
			this.lv.AllowColumnReorder = true;
			this.lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lv.BackColor = System.Drawing.SystemColors.Window;
			this.lv.CheckBoxes = true;
			this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeistelllieferschein,
            this.chBestellung,
            this.chArtikelnummer,
            this.chBezeichnung,
            this.chMenge,
            this.chWarenrest,
            this.chEinheit,
            this.chLieferdatum,
            this.chArtikelnummer2,
            this.chBezeichnung2});
			this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(4, 52);
			this.lv.Name = "lv";
			this.lv.Protected = false;
			this.lv.Size = new System.Drawing.Size(565, 214);
			this.lv.TabIndex = 102;
			this.lv.UseCompatibleStateImageBehavior = false;
			this.lv.View = System.Windows.Forms.View.Details;
			// 
			// chBeistelllieferschein
			// 
			this.chBeistelllieferschein.Text = "Pos. BL";
			this.chBeistelllieferschein.Width = 90;
			// 
			// chBestellung
			// 
			this.chBestellung.Text = "Pos. BE";
			this.chBestellung.Width = 90;
			// 
			// chArtikelnummer
			// 
			this.chArtikelnummer.Text = "Art.-Nr.";
			this.chArtikelnummer.Width = 90;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bez. 1";
			this.chBezeichnung.Width = 100;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge BL";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 100;
			// 
			// chWarenrest
			// 
			this.chWarenrest.Text = "Warenrest BL";
			this.chWarenrest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chWarenrest.Width = 100;
			// 
			// chEinheit
			// 
			this.chEinheit.Text = "Einheit";
			this.chEinheit.Width = 80;
			// 
			// chLieferdatum
			// 
			this.chLieferdatum.Text = "Lieferdatum";
			this.chLieferdatum.Width = 120;
			// 
			// chArtikelnummer2
			// 
			this.chArtikelnummer2.Text = "Art.-Nr. 2";
			this.chArtikelnummer2.Width = 70;
			// 
			// chBezeichnung2
			// 
			this.chBezeichnung2.Text = "Bez. 2";
			this.chBezeichnung2.Width = 100;
			// 
			// BeistellungenAusbuchenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(578, 313);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(586, 340);
			this.Name = "BeistellungenAusbuchenDialog";
			this.Text = "Beistellungen ausbuchen";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion Vom Windows Form-Designer generierter Code

		#endregion Klassenmethoden
	}
}
