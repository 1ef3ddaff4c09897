/*
 * Lets the user choose one customer from a list of customer IDs. The constructor loads each ID as
 * a customer record and adds it as a checkbox row through lviFüllen. The ItemCheck handler keeps
 * at most one row checked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using GeschäftspartnerModul;
using KundenModul;
namespace DublettenModul.Kunden
{
	public class KundenMasterfestlegenDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.Windows.Forms.ColumnHeader chFirma1;
		private System.Windows.Forms.ColumnHeader chOrt;
		private System.Windows.Forms.ColumnHeader chstrasse;
		private System.Windows.Forms.ColumnHeader chnummer;
		public System.Windows.Forms.ListView lvMasters;
		private ArrayList master;

		private void InitializeComponent()
		{
			this.lvMasters = new System.Windows.Forms.ListView();
			this.chnummer = new System.Windows.Forms.ColumnHeader();
			this.chFirma1 = new System.Windows.Forms.ColumnHeader();
			this.chOrt = new System.Windows.Forms.ColumnHeader();
			this.chstrasse = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvMasters
			// 
			this.lvMasters.CheckBoxes = true;
			this.lvMasters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chnummer,
																						this.chFirma1,
																						this.chOrt,
																						this.chstrasse});
			this.lvMasters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMasters.GridLines = true;
			this.lvMasters.Location = new System.Drawing.Point(0, 0);
			this.lvMasters.Name = "lvMasters";
			this.lvMasters.Size = new System.Drawing.Size(362, 207);
			this.lvMasters.TabIndex = 1001;
			this.toolTip.SetToolTip(this.lvMasters, "Bitte einen Datensatz auswählen (Check Box)");
			this.lvMasters.View = System.Windows.Forms.View.Details;
			this.lvMasters.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvMasters_ItemCheck);
			// 
			// chnummer
			// 
			this.chnummer.Text = "Nummer";
			this.chnummer.Width = 61;
			// 
			// chFirma1
			// 
			this.chFirma1.Text = "Firma1";
			this.chFirma1.Width = 104;
			// 
			// chOrt
			// 
			this.chOrt.Text = "Ort";
			this.chOrt.Width = 99;
			// 
			// chstrasse
			// 
			this.chstrasse.Text = "Straße";
			this.chstrasse.Width = 94;
			// 
			// KundenMasterfestlegenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 247);
			this.Controls.Add(this.lvMasters);
			this.Name = "KundenMasterfestlegenDlg";
			this.Text = "Master festlegen";
			this.Controls.SetChildIndex(this.lvMasters, 0);
			this.ResumeLayout(false);

		}

		public KundenMasterfestlegenDlg(ArrayList master)
		{
			InitializeComponent();
			this.master = new ArrayList();
			// Keeps a shallow copy of the passed ID list.
			this.master = (ArrayList)master.Clone();
			// Each element must be a boxed int, or the unboxing cast throws.
			foreach (int ID in master)
			{
				lvMasters.Items.Add(lviFüllen(new WaWi.Geschäftspartner.Kunden(ID)));
			}
		}

		private ListViewItem lviFüllen(WaWi.Geschäftspartner.Kunden k)
		{
			// One empty string per column creates a subitem for each column index, so the Index
			// lookups below stay in range.
			ListViewItem lvi = new ListViewItem(new string[lvMasters.Columns.Count]);
			lvi.SubItems[chnummer.Index].Text = k.Nummer.ToString();
			lvi.SubItems[chFirma1.Index].Text = k.FirmBez1;
			lvi.SubItems[chOrt.Index].Text = k.Anschrift.Ort;
			lvi.SubItems[chstrasse.Index].Text = k.Anschrift.Straße;
            lvi.Tag = k.ID;
			return lvi;
		}

		/// <summary>
		/// ItemCheck fires before the clicked row changes state, so unchecking every other row
		/// leaves at most the clicked one checked.
		/// </summary>
		private void lvMasters_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			for(int i = 0; i < lvMasters.Items.Count; i++)
			{
				if(lvMasters.Items[i].Checked && lvMasters.Items[i].Index != e.Index)
				{
					lvMasters.Items[i].Checked = false;
				}
			}
		}
	}
}
