/*
 * Shows the customer records assigned to a given sender and recipient number and lets the user
 * remove one assignment from a context menu. The constructor fills the list view from the passed
 * records and keeps each record in its item's Tag. Removing an entry updates the assignment
 * through VDAhelper, drops the row and the matching record, and flags Nummeraktualisiern when the
 * dialog's own customer was affected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	public class VDAgpZuordnungenDialog : ZephirDialog
	{
		/// <summary>
		/// Holds the caller's list object itself, so records removed here also disappear from the
		/// caller's list.
		/// </summary>
		public List<VDAGPDatensatz> Datensatzliste;

		private MenuItem miZuordnungEntfernen;

		private Kunden kunde;

		/// <summary>
		/// Becomes true once a removed record's KundenID equals the dialog customer's ID; nothing
		/// here resets it.
		/// </summary>
		public bool Nummeraktualisiern;

		private IContainer components;

		private GroupBox groupBox;

		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lv;

		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel;

		private ColumnHeader chNummer;

		private ColumnHeader chFirma;

		private ColumnHeader chMaster;

		public VDAgpZuordnungenDialog(string SenderNr, string EmpfängerNr, List<VDAGPDatensatz> Datensatzliste, Kunden Kunde)
		{
			InitializeComponent();
			// Without a current user the dialog stays empty: there are no rows, no context menu
			// entry, and kunde stays null.
			if (User.Current == null)
			{
				return;
			}
			this.Datensatzliste = Datensatzliste;
			kunde = Kunde;
			zephirLabel.Text = Sprachtools.Translate("Die Sendernummer '{0}' und die Empfängernummer '{1}' ist folgenden Kunden zugewiesen.", SenderNr, EmpfängerNr);
			foreach (VDAGPDatensatz datensatz in this.Datensatzliste)
			{
				// The array is sized to the column count so each SubItems entry can be addressed
				// by its column's Index.
				ListViewItem listViewItem = new ListViewItem(new string[lv.Columns.Count]);
				string nummer;
				string firma;
				// Example: "123 - Muster GmbH" gives Nummer "123" and Firma "Muster GmbH"; without
				// " - " the whole text goes to Firma and Nummer is empty.
				int trennerIndex = datensatz.Bezeichnung.IndexOf(" - ");
				if (trennerIndex > -1)
				{
					nummer = datensatz.Bezeichnung.Substring(0, trennerIndex);
					firma = datensatz.Bezeichnung.Substring(trennerIndex + 3);
				}
				else
				{
					nummer = "";
					firma = datensatz.Bezeichnung;
				}
				listViewItem.SubItems[chFirma.Index].Text = firma;
				listViewItem.SubItems[chNummer.Index].Text = nummer;
				listViewItem.SubItems[chMaster.Index].Text = (datensatz.Master ? Sprachtools.S_Ja : Sprachtools.S_Nein);
				listViewItem.Tag = datensatz;
				lv.Items.AddOptimiert(listViewItem);
			}
			lv.Items.ShowAddedListViewItems();
			miZuordnungEntfernen = new MenuItem(Sprachtools.Translate("Zuordnung entfernen"), miZuordnungEntfernen_Click);
			// Stays disabled until lv_SelectedIndexChanged sees a selection.
			miZuordnungEntfernen.Enabled = false;
			lv.ContextMenu.MenuItems.Add(miZuordnungEntfernen);
		}

		private void lv_SelectedIndexChanged(object sender, EventArgs e)
		{
			miZuordnungEntfernen.Enabled = lv.SelectedItems.Count > 0;
		}

		private void miZuordnungEntfernen_Click(object sender, EventArgs e)
		{
			if (lv.SelectedItems.Count > 0)
			{
				VDAGPDatensatz vDAGPDatensatz = (VDAGPDatensatz)lv.SelectedItems[0].Tag;
				Kunden kunden = null;
				// A master record is loaded by MasterID and unmastered first; any other record is
				// loaded by KundenID.
				if (vDAGPDatensatz.Master)
				{
					kunden = new Kunden(vDAGPDatensatz.MasterID);
					VDAhelper.Unmaster(kunden);
				}
				else
				{
					kunden = new Kunden(vDAGPDatensatz.KundenID);
				}
				VDAhelper.LöscheGPZuordnung(kunden, vDAGPDatensatz.MasterKundenNr);
				lv.Items.Remove(lv.SelectedItems[0]);
				// Finds the first record with the removed KundenID; if none matches, num equals
				// Count and nothing is removed.
				int num = 0;
				foreach (VDAGPDatensatz datensatz in Datensatzliste)
				{
					if (datensatz.KundenID == vDAGPDatensatz.KundenID)
					{
						break;
					}
					num++;
				}
				if (num < Datensatzliste.Count)
				{
					Datensatzliste.RemoveAt(num);
				}
				if (!Nummeraktualisiern && kunde.ID == vDAGPDatensatz.KundenID)
				{
					Nummeraktualisiern = true;
				}
			}
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			groupBox = new GroupBox();
			lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			chNummer = new ColumnHeader();
			chFirma = new ColumnHeader();
			chMaster = new ColumnHeader();
			zephirLabel = new WindowsControlLibrary.BaseControls.ZephirLabel();
			buttonPanel.SuspendLayout();
			groupBox.SuspendLayout();
			SuspendLayout();
			buAbbrechen.Location = new Point(411, 8);
			buOK.Location = new Point(323, 8);
			buttonPanel.Location = new Point(0, 249);
			buttonPanel.Size = new Size(497, 40);
			groupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			groupBox.Controls.Add(lv);
			groupBox.Controls.Add(zephirLabel);
			groupBox.Location = new Point(2, 0);
			groupBox.Name = "groupBox";
			groupBox.Size = new Size(493, 246);
			groupBox.TabIndex = 1001;
			groupBox.TabStop = false;
			lv.AllowColumnReorder = true;
			lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lv.BackColor = SystemColors.Window;
			lv.Columns.AddRange(new ColumnHeader[3] { chNummer, chFirma, chMaster });
			lv.ForeColor = SystemColors.ControlText;
			lv.FullRowSelect = true;
			lv.GridLines = true;
			lv.HideSelection = false;
			lv.Location = new Point(4, 52);
			lv.Name = "lv";
			lv.Protected = false;
			lv.RecoverBackgroundColor = Color.Empty;
			lv.RecoverConditions = new bool[5];
			lv.RecoverIndexes = new int[2] { -1, -1 };
			lv.RecoverText = "";
			lv.Size = new Size(485, 190);
			lv.SpalteAnpassen = true;
			lv.SpaltenGeschützt = new int[3];
			lv.TabIndex = 0;
			lv.UseCompatibleStateImageBehavior = false;
			lv.View = View.Details;
			lv.SelectedIndexChanged += lv_SelectedIndexChanged;
			chNummer.Text = "Nummer";
			chNummer.Width = 80;
			chFirma.Text = "Firma";
			chFirma.Width = 334;
			chMaster.Text = "Master";
			chMaster.Width = 80;
			zephirLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			zephirLabel.Location = new Point(4, 14);
			zephirLabel.Name = "zephirLabel";
			zephirLabel.Size = new Size(484, 34);
			zephirLabel.TabIndex = 1;
			zephirLabel.Text = "Die Sendernummer '' und die Empfängernummer '' ist folgenden Kunden zugewiesen.";
			zephirLabel.TextAlign = ContentAlignment.MiddleLeft;
			AutoScaleDimensions = new SizeF(7f, 15f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(497, 289);
			Controls.Add(groupBox);
			Name = "VDAgpZuordnungenDialog";
			Text = "Zuordnung VDA-Nummer für Geschäftspartner";
			Controls.SetChildIndex(buttonPanel, 0);
			Controls.SetChildIndex(groupBox, 0);
			buttonPanel.ResumeLayout(false);
			groupBox.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
