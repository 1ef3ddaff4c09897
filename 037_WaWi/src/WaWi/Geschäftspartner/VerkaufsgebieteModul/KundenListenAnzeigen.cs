/*
 * Shows the customers assigned to one sales territory in a one-column list and lets the user add
 * or remove those assignments. The User setter supplies the database connection that loading reads
 * from, so it is set before a nonzero ID. Adding writes the territory ID onto a customer picked in
 * a dialog, and removing sets the selected customer's territory ID to zero. After either change
 * the whole list is reloaded, and each row's Tag carries the customer ID that removal reads back.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Geschäftspartner.VerkaufsgebieteModul;

public class KundenListenAnzeigen : UserControl, IProtectableControl
{
	private int verkaufsgebietsID;

	private DB_Connection dbConn;

	private User user;

	private bool isProtected;

	public FenvitoDataTable zdt;

	private IContainer components;

	private EditableListView lvKunden;

	private ColumnHeader chName;

	public int ID
	{
		get
		{
			return verkaufsgebietsID;
		}
		set
		{
			verkaufsgebietsID = value;
			// Zero means no territory is assigned, so the list is not loaded and is emptied
			// instead.
			if (verkaufsgebietsID != 0)
			{
				KundenAuflisten();
			}
			else
			{
				((FenvitoListView)lvKunden).Empty();
			}
		}
	}

	public bool Protected
	{
		get
		{
			return isProtected;
		}
		set
		{
			isProtected = value;
			// The list view keeps its own copy of the flag, so both are set together.
			lvKunden.Protected = value;
		}
	}

	public User User
	{
		get
		{
			return user;
		}
		set
		{
			user = value;
			// A null user leaves the previously taken connection in place.
			if (user != null)
			{
				dbConn = user.Datenbankverbindung;
			}
		}
	}

	public KundenListenAnzeigen()
	{
		InitializeComponent();
	}

	private void KundenAuflisten()
	{
		// BeginUpdate and EndUpdate bracket the refill so the list redraws once rather than once
		// per added row.
		lvKunden.BeginUpdate();
		((WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView)lvKunden).Empty();
		string sql = "SELECT KundenID, aFirm1, aFirm2 FROM kunden WHERE verkaufsgebietID = " + verkaufsgebietsID;
		// The table is read row by row until EOF; Next at the end of the loop body advances it,
		// and without it the loop would never end.
		zdt = new FenvitoDataTable(dbConn, sql);
		while (!zdt.EOF)
		{
			// The one-element array gives the item exactly one subitem, matching the single
			// column, so chName.Index is 0 here.
			ListViewItem listViewItem = new ListViewItem(new string[1]);
			// Joins both company name fields with a space, for example "Müller" and "GmbH" give
			// "Müller GmbH".
			listViewItem.SubItems[chName.Index].Text = Sprachtools.Translate("{0} {1}", zdt.GetString("aFirm1"), zdt.GetString("aFirm2"));
			// The customer ID stored here is what the remove handler casts back to int.
			listViewItem.Tag = zdt.GetInt32("KundenID");
			((WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView)lvKunden).Items.Add(listViewItem);
			((DataRecordEx)zdt).Next();
		}
		lvKunden.EndUpdate();
	}

	private void lvKunden_ItemHinzufügen(object sender, ListViewEditEventArgs e)
	{
		using KundenFormular kundenFormular = new KundenFormular(neue: true, "");
		// Only an OK result with a chosen customer changes anything; cancelling or choosing none
		// leaves the list as it is.
		if (((FenvitoBaseForm4)kundenFormular).ShowDialog(this) == DialogResult.OK)
		{
			Kunden kunden = kundenFormular.AusgewählterKunde;
			if (kunden != null)
			{
				// The customer is put into edit mode before the change and left only after Save.
				kunden.QueryEditmode();
				kunden.VerkaufsGebietID = verkaufsgebietsID;
				kunden.Save();
				kunden.LeaveEditmode();
				KundenAuflisten();
			}
		}
	}

	private void lvKunden_ItemLöschen(object sender, ListViewEditEventArgs e)
	{
		// With nothing selected the remove action does nothing.
		if (((WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView)lvKunden).SelectedItems.Count == 0)
		{
			return;
		}
		// Only the first selected row is used, even when several are selected.
		Kunden kunden = new Kunden((int)((WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView)lvKunden).SelectedItems[0].Tag);
		// Button2 makes "No" the default, so pressing Enter does not remove the customer.
		if (kunden != null && MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diesen Kunden wirklich aus diesem Verkaufsgebiet entfernen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
		{
			kunden.QueryEditmode();
			// Zero marks the customer as having no territory, the same value the ID setter treats
			// as "none".
			kunden.VerkaufsGebietID = 0;
			kunden.Save();
			kunden.LeaveEditmode();
			KundenAuflisten();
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
		this.lvKunden = new WindowsControlLibrary.SpecialControls.EditableListView();
		this.chName = new System.Windows.Forms.ColumnHeader();
		this.SuspendLayout();
		this.lvKunden.AllowColumnReorder = true;
		this.lvKunden.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right);
		this.lvKunden.BackColor = System.Drawing.SystemColors.Window;
		this.lvKunden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chName});
		this.lvKunden.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lvKunden.FullRowSelect = true;
		this.lvKunden.GridLines = true;
		this.lvKunden.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this.lvKunden.HideSelection = false;
		this.lvKunden.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Nichts;
		this.lvKunden.Location = new System.Drawing.Point(0, 0);
		this.lvKunden.Name = "lvKunden";
		this.lvKunden.Protected = false;
		this.lvKunden.Size = new System.Drawing.Size(272, 144);
		this.lvKunden.TabIndex = 0;
		this.lvKunden.UseCompatibleStateImageBehavior = false;
		this.lvKunden.View = System.Windows.Forms.View.Details;
		this.lvKunden.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKunden_ItemLöschen);
		this.lvKunden.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKunden_ItemHinzufügen);
		this.chName.Text = "";
		this.chName.Width = 500;
		this.Controls.Add(this.lvKunden);
		this.Name = "KundenListenAnzeigen";
		this.Size = new System.Drawing.Size(272, 144);
		this.ResumeLayout(false);
	}
}
