/*
 * Shows the passed positions in a checkable list and, when the dialog is closed with OK, collects
 * the checked ones. The constructor fills one row per distinct position ID, showing quantity, the
 * remaining quantity and due date. OnClosing then copies the Tag of every checked row into the
 * separate Positionen list. The caller reads that list after the dialog closes.
 */
using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;



namespace BelegeModul
{
	/// <summary>
	/// Summary description for BeistellungenAusbuchenDialog.
	/// </summary>
	public class BeistellungenAusbuchenDialog : FenvitoDialog
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label label1;
		private FenvitoListView lv;
		private System.Windows.Forms.ColumnHeader chBeistelllieferschein;
		private System.Windows.Forms.ColumnHeader chBestellung;
		private System.Windows.Forms.ColumnHeader chArtikelnummer;
		private System.Windows.Forms.ColumnHeader chArtikelnummer2;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chBezeichnung2;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chWarenrest;
		private System.Windows.Forms.ColumnHeader chEinheit;
		private System.Windows.Forms.ColumnHeader chLieferdatum;

		/// <summary>
		/// Starts empty and is filled only in OnClosing. The constructor parameter of the same name
		/// is only read to build rows and is never stored here.
		/// </summary>
		private List<FolgeArtikelPosition> positionen = new List<FolgeArtikelPosition>();
		
		public BeistellungenAusbuchenDialog(List<FolgeArtikelPosition> positionen)
		{
			InitializeComponent();

			// Without a current user the constructor returns before column types and rows are set,
			// so the list stays empty.
			if (User.Current == null)
				return;

			// The array is indexed by each header's Index, which follows the AddRange order in
			// InitializeComponent (Artikelnummer2 and Bezeichnung2 are at 8 and 9, not beside
			// their partners), so the assignments stay correct whatever that order is.
			FenvitoColumnTypes[] c = new FenvitoColumnTypes[lv.Columns.Count];
			c[chBeistelllieferschein.Index] = FenvitoColumnTypes.Text;
			c[chBestellung.Index] = FenvitoColumnTypes.Text;
			c[chArtikelnummer.Index] = FenvitoColumnTypes.Text;
			c[chArtikelnummer2.Index] = FenvitoColumnTypes.Text;
			c[chBezeichnung.Index] = FenvitoColumnTypes.Text;
			c[chBezeichnung2.Index] = FenvitoColumnTypes.Text;
			c[chMenge.Index] = FenvitoColumnTypes.Numeric;
			c[chWarenrest.Index] = FenvitoColumnTypes.Numeric;
			c[chEinheit.Index] = FenvitoColumnTypes.Text;
			c[chLieferdatum.Index] = FenvitoColumnTypes.Date;
			this.lv.SetColumnTypes(c);

			// Keyed by position ID to skip duplicates: if the input holds two entries with the
			// same ID, only the first gets a row.
			Hashtable hash = new Hashtable();
			foreach (FolgeArtikelPosition fap in positionen)
			{
				if (!hash.ContainsKey(fap.ID))
				{
					hash.Add(fap.ID, fap.ID);

					ListViewItem it = new ListViewItem(new string[lv.Columns.Count]);
					it.Tag = fap;
					it.SubItems[chBeistelllieferschein.Index].Text = fap.Beleg.VolleNummer + " / " + fap.BelegPositionsNummerAngezeigt;
					it.SubItems[chBestellung.Index].Text = fap.BestellungsPosition.Beleg.VolleNummer + " / " + fap.BestellungsPosition.BelegPositionsNummerAngezeigt;
					it.SubItems[chArtikelnummer.Index].Text = fap.ArtikelNummer;
					it.SubItems[chArtikelnummer2.Index].Text = fap.ArtikelNummer2;
					it.SubItems[chBezeichnung.Index].Text = fap.Bezeichnung1;
					it.SubItems[chBezeichnung2.Index].Text = fap.Bezeichnung2;
					it.SubItems[chMenge.Index].Text = fap.Menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);
					// The remaining quantity is Menge minus AbgerufeneMenge, formatted like Menge
					// with the configured decimals. For example, 10 minus 3.5 with format "n2"
					// shows 6.50 in the current culture's notation.
					it.SubItems[chWarenrest.Index].Text = (fap.Menge-fap.AbgerufeneMenge).ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS);
					it.SubItems[chEinheit.Index].Text = fap.Einheit;
					if (fap.FälligkeitsDatum != null)
						it.SubItems[chLieferdatum.Index].Text = fap.FälligkeitsDatum.Date.ToShortDateString();

					lv.Items.AddOptimiert(it);
				}
			}

			// Rows are queued with AddOptimiert inside the loop and displayed by this call, so it
			// has to come after the loop.
			lv.Items.ShowAddedListViewItems();
		}

		/// <summary>
		/// Holds the checked positions only after the dialog was closed with OK; otherwise it is
		/// empty.
		/// </summary>
		public List<FolgeArtikelPosition> Positionen
		{
			get { return this.positionen; }
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			// The base call runs first so closing handlers can still cancel. Positions are taken
			// only when closing goes ahead with OK, so Cancel leaves the list empty.
			if (!e.Cancel && this.DialogResult == DialogResult.OK)
			{
				foreach(ListViewItem lvi in lv.Items)
				{
					if (lvi.Checked)
						positionen.Add((FolgeArtikelPosition) lvi.Tag);
				}
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lv = new WindowsControlLibrary.FenvitoListView();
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
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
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
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label1.Location = new System.Drawing.Point(4, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(564, 40);
			this.label1.TabIndex = 103;
			this.label1.Text = "Es wurden Beistelllieferscheine zu diesem Beleg gefunden, die noch Restmengen ent" +
				"halten. Wählen Sie die Positionen aus, die jetzt in Verbrauchsmeldungen überführ" +
				"t werden sollen.";
			// 
			// lv
			// 
			this.lv.AllowColumnReorder = true;
			this.lv.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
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
		#endregion

		
	}
}
