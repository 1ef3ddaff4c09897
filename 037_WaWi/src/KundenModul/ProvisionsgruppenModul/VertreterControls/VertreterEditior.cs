/*
 * Lets a user change which active sales reps are assigned to one customer or one sales area,
 * identified by fremdID, by moving reps from a left list of all active reps into a right list of
 * current assignments. Adding a rep opens VertreterKonditionenFormular on a new condition, and
 * each confirmed condition is kept in KondAdd so that Cancel can delete it. Removing a rep only
 * records its ID in IDsSub. Those IDs are acted on when OK is pressed: for a customer, the rep's
 * condition range is shrunk, split or deleted so that it no longer covers the customer, and for a
 * sales area, the matching condition is deleted.
 */
#region Using Directives

using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

using WindowsControlLibrary;
using ProvisionsgruppenModul;

#endregion

namespace KundenModul.ProvisionsgruppenModul.VertreterControls
{
	public class VertreterEditior : ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;

		#region " Felder  "
		private System.Windows.Forms.Button buAdd;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVertreter;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVertreter2;
		private System.Windows.Forms.Button buRemove;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chName1;
		private System.Windows.Forms.ColumnHeader chProvisionsgruppe;
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Chooses customer or sales-area handling in buAdd_Click and Konditionen_neu_erstellen.
		/// Any other value makes both do nothing type-specific.
		/// </summary>
		private AnzeigeTyp anzeigetyp;
		/// <summary>
		/// Table of current assignments passed to the constructor. lvVertreter1Füllen reads its
		/// Nummer and aBezeichnung columns from this field.
		/// </summary>
		private ZephirDataTable zdt;
		private global::ProvisionsgruppenModul.VertreterKonditionen vertreterkondition;
		private global::ProvisionsgruppenModul.Vertreter vertreter;
		/// <summary>
		/// KundenID of the customer or ID of the sales area, depending on anzeigetyp.
		/// </summary>
		private int fremdID;
		#endregion
		#region " Dispose  "
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion		
		#region "WindowsDesigner erstellter Code"
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(VertreterEditior));
			this.lvVertreter = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.buAdd = new System.Windows.Forms.Button();
			this.buRemove = new System.Windows.Forms.Button();
			this.lvVertreter2 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chName1 = new System.Windows.Forms.ColumnHeader();
			this.chProvisionsgruppe = new System.Windows.Forms.ColumnHeader();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvVertreter
			// 
			this.lvVertreter.AllowColumnReorder = true;
			this.lvVertreter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lvVertreter.BackColor = System.Drawing.SystemColors.Window;
			this.lvVertreter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chName});
			this.lvVertreter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVertreter.FullRowSelect = true;
			this.lvVertreter.GridLines = true;
			this.lvVertreter.HideSelection = false;
			this.lvVertreter.Location = new System.Drawing.Point(8, 8);
			this.lvVertreter.Name = "lvVertreter";
			this.lvVertreter.Protected = false;
			this.lvVertreter.Size = new System.Drawing.Size(200, 294);
			this.lvVertreter.TabIndex = 0;
			this.lvVertreter.UseCompatibleStateImageBehavior = false;
			this.lvVertreter.View = System.Windows.Forms.View.Details;
			this.lvVertreter.ItemActivate += new System.EventHandler(this.lvVertreter_ItemActivate);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 196;
			// 
			// buAdd
			// 
			this.buAdd.Image = ((System.Drawing.Image)(resources.GetObject("buAdd.Image")));
			this.buAdd.Location = new System.Drawing.Point(208, 32);
			this.buAdd.Name = "buAdd";
			this.buAdd.Size = new System.Drawing.Size(16, 128);
			this.buAdd.TabIndex = 1;
			this.buAdd.Click += new System.EventHandler(this.buAdd_Click);
			// 
			// buRemove
			// 
			this.buRemove.Image = ((System.Drawing.Image)(resources.GetObject("buRemove.Image")));
			this.buRemove.Location = new System.Drawing.Point(208, 168);
			this.buRemove.Name = "buRemove";
			this.buRemove.Size = new System.Drawing.Size(16, 136);
			this.buRemove.TabIndex = 3;
			this.buRemove.Click += new System.EventHandler(this.buRemove_Click);
			// 
			// lvVertreter2
			// 
			this.lvVertreter2.AllowColumnReorder = true;
			this.lvVertreter2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvVertreter2.BackColor = System.Drawing.SystemColors.Window;
			this.lvVertreter2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chName1,
																							this.chProvisionsgruppe});
			this.lvVertreter2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVertreter2.FullRowSelect = true;
			this.lvVertreter2.GridLines = true;
			this.lvVertreter2.HideSelection = false;
			this.lvVertreter2.Location = new System.Drawing.Point(224, 8);
			this.lvVertreter2.Name = "lvVertreter2";
			this.lvVertreter2.Protected = false;
			this.lvVertreter2.Size = new System.Drawing.Size(342, 294);
			this.lvVertreter2.TabIndex = 2;
			this.lvVertreter2.UseCompatibleStateImageBehavior = false;
			this.lvVertreter2.View = System.Windows.Forms.View.Details;
			this.lvVertreter2.ItemActivate += new System.EventHandler(this.lvVertreter2_ItemActivate);
			// 
			// chName1
			// 
			this.chName1.Text = "Name";
			this.chName1.Width = 167;
			// 
			// chProvisionsgruppe
			// 
			this.chProvisionsgruppe.Text = "Provisionsgruppe";
			this.chProvisionsgruppe.Width = 164;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(398, 318);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(72, 22);
			this.buOK.TabIndex = 4;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(486, 318);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(72, 22);
			this.buAbbrechen.TabIndex = 5;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// VertreterEditior
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(568, 349);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.lvVertreter2);
			this.Controls.Add(this.lvVertreter);
			this.Controls.Add(this.buRemove);
			this.Controls.Add(this.buAdd);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(568, 376);
			this.Name = "VertreterEditior";
			this.Text = "Vertreter";
			this.ResumeLayout(false);
		}
		#endregion		
		#region " Variablen und Eigenschaften"
		/// <summary>
		/// Conditions confirmed in the add form during this session. buAbbrechen_Click deletes them
		/// again.
		/// </summary>
		private IList KondAdd = new ArrayList();
		/// <summary>
		/// Rep IDs removed from the right list and waiting for OK. Re-adding a rep takes its ID
		/// back out.
		/// </summary>
		private IList IDsSub = new ArrayList();
		#endregion
		#region " Konstruktor"
		public VertreterEditior(Benutzerverwaltung.User user, ZephirDataTable zdtvertreter, int fremdID,AnzeigeTyp typ)
		{
			// Must run before the fill calls, because the User setter also sets dbConn, which
			// lvVertreterFüllen queries.
			User = user;
			this.zdt = zdtvertreter;
			this.fremdID = fremdID;
			this.anzeigetyp = typ;
			InitializeComponent();

			lvVertreterFüllen();
			lvVertreter1Füllen(zdt);
		}
		#region " Eigenschaften"
		public User User
		{							
			set
			{
				// Keeps dbConn in step with the user, so assigning a different user also switches
				// the connection used for all queries.
				user = value;
				dbConn = user.Datenbankverbindung;			
			}
			get
			{
				return user;
			}
		}
		#endregion
		#endregion		
		#region " Methoden    "
		private void lvVertreterFüllen()
		{
			string sql = "SELECT vertreterID, aName FROM vertreter where bAktiv = 1";
			ZephirDataTable zdt = new ZephirDataTable(dbConn, sql);
			lvVertreter.BeginUpdate();
			while (!zdt.EOF)
			{
				// Creates one empty string per column so that SubItems can be indexed by column
				// position.
				ListViewItem item = new ListViewItem(new string[lvVertreter.Columns.Count]);

				// The Tag holds the rep ID as a boxed int, which the button handlers cast back.
				item.Tag = zdt.GetInt32("vertreterID");
				
				item.SubItems[chName.Index].Text = zdt.GetString("aName");
				lvVertreter.Items.Add(item);

				zdt.Next();
			}
			lvVertreter.EndUpdate();
		}
		private void lvVertreter1Füllen(ZephirDataTable zdtvertreter)
		{
			// Rewinds the table, so the fill works even if the cursor was already moved.
			zdtvertreter.First();
			lvVertreter2.BeginUpdate();
			while (!zdtvertreter.EOF)
			{
				ListViewItem item2 = new ListViewItem(new string[lvVertreter2.Columns.Count]);
				item2.Tag = zdtvertreter.GetInt32("vertreterID");				
				item2.SubItems[chName1.Index].Text = zdtvertreter.GetString("aName");
				item2.SubItems[chProvisionsgruppe.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate( "{0} {1}", zdt.GetString("Nummer"), zdt.GetString("aBezeichnung"));
				lvVertreter2.Items.Add(item2);

				zdtvertreter.Next();
			}
			lvVertreter2.EndUpdate();
		}
		private static string SqlText(string value)
		{
			// Doubles single quotes so a customer number can sit inside a quoted SQL literal; null
			// becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}
		/// <summary>
		/// Runs one removal per rep ID, each in its own transaction inside the called method, so a
		/// failure for one rep does not undo the others.
		/// </summary>
		private void Konditionen_neu_erstellen(IList IDs)
		{
			try
			{
				foreach (int ID in IDs)
				{
					switch (anzeigetyp)
					{
						case AnzeigeTyp.Kunde:
						{
							Kundenkondition_neu_erstellen(ID);
							break;
						}
						case AnzeigeTyp.Verkaufsgebiet: 
						{
							Verkaufsgebietkondition_neu_erstellen(ID);
							break;
						}
					}
				}
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
		private void Kundenkondition_neu_erstellen(int ID)
		{
			string nummer = "";
			try
			{
				// The later rollback and commit also use User.Current's connection, while the
				// queries use dbConn.
				User.Current.Datenbankverbindung.BeginTransaction();
				nummer = dbConn.gettext("SELECT nummer FROM kunden WHERE KundenID = "+fremdID, null);
				// Finds the rep's customer condition whose range covers this customer's number.
				// The bounds are compared as quoted strings.
				string sql = "SELECT vertreterkonditionID FROM vertreterkonditionen WHERE eArt = "+(int)(EnumWrapper)global::ProvisionsgruppenModul.KonditionenTyp.Kunde+
							" AND vertreterID = "+ID+
							" AND aObjektvon <= '"+SqlText(nummer)+"' AND aObjektbis >= '"+SqlText(nummer)+"'";
				string vkundenID = dbConn.gettext(sql, null);
				global::ProvisionsgruppenModul.VertreterKonditionen vk = new global::ProvisionsgruppenModul.VertreterKonditionen(user, Convert.ToInt32(vkundenID));
				// The range is exactly this customer, so the whole condition goes.
				if (vk.ObjektVon == nummer &&
					vk.ObjektBis == nummer)
				{
					vk.Delete();
				}
				else if (vk.ObjektVon == nummer)
				{
					// The customer is the lower bound, so the range now starts at the next higher
					// customer number that exists.
					sql = "SELECT MIN(nummer) FROM kunden WHERE nummer > '"+SqlText(nummer)+"'";			
					string newMindestnummer = dbConn.gettext(sql, null);
					vk.ObjektVon = newMindestnummer;
					vk.Save();
				}
				else if (vk.ObjektBis == nummer)
				{
					// The customer is the upper bound, so the range now ends at the next lower
					// existing number.
					sql = "SELECT MAX(nummer) FROM kunden WHERE nummer < '"+SqlText(nummer)+"'";			
					string newHöchstnummer = dbConn.gettext(sql, null);
					vk.ObjektBis = newHöchstnummer;
					vk.Save();
				}
				else
				{
					// The customer lies inside the range, so it is split. For example, with range
					// 1000..1050 and customer 1020, and with 1019 and 1021 present, vk2 becomes
					// 1021..1050 and vk shrinks to 1000..1019.
					sql = "SELECT MIN(nummer) FROM kunden WHERE nummer > '"+SqlText(nummer)+"'";			
					string Mindestnummer = dbConn.gettext(sql, null);
					sql = "SELECT MAX(nummer) FROM kunden WHERE nummer < '"+SqlText(nummer)+"'";			
					string Höchstnummer = dbConn.gettext(sql, null);
					// The new condition is created through the rep, copying type, link type and
					// commission group from the old one.
					global::ProvisionsgruppenModul.Vertreter v = new global::ProvisionsgruppenModul.Vertreter(user, vk.VertreterID);
					global::ProvisionsgruppenModul.VertreterKonditionen vk2 = new global::ProvisionsgruppenModul.VertreterKonditionen(v);
					vk2.KonditionenTyp = vk.KonditionenTyp;
					vk2.ObjektVon = Mindestnummer;
					vk2.ObjektBis = vk.ObjektBis;
					vk2.VerknüpfungsTyp = vk.VerknüpfungsTyp;
					vk2.ProvisionsgruppenID = vk.ProvisionsgruppenID;
					vk2.Save();
					vk.ObjektBis = Höchstnummer;
					vk.Save();
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch (System.Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				ZephirEvents.Notification(ex);
			}
		}
		private void Verkaufsgebietkondition_neu_erstellen(int ID)
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				// For a sales area, the condition is found by type, rep and ObjektvonID, and is
				// then deleted outright without any range handling.
				string sql = "SELECT vertreterkonditionID FROM vertreterkonditionen WHERE eArt = "+global::ProvisionsgruppenModul.KonditionenTyp.Verkaufsgebiet.ID+
							" AND vertreterID = "+ID+
							" AND ObjektvonID = "+fremdID;
				string vkundenID = dbConn.gettext(sql, null);
				global::ProvisionsgruppenModul.VertreterKonditionen vk = new global::ProvisionsgruppenModul.VertreterKonditionen(user, Convert.ToInt32(vkundenID));
				vk.Delete();
				User.Current.Datenbankverbindung.Commit();
			}
			catch (System.Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				ZephirEvents.Notification(ex);
			}
		}
		#endregion	
		#region " Eventhandler    "
		private void buAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Does nothing without a selection; only the first selected rep is used.
				if (lvVertreter.SelectedItems.Count < 1)
				{
					return;
				}
				string nummer = "";
				int vertreterID = (int)lvVertreter.SelectedItems[0].Tag;
				ListViewItem item = lvVertreter.FindByTag(vertreterID);
				ListViewItem item2 = new ListViewItem(new string[lvVertreter2.Columns.Count]);
				item2.Tag = item.Tag;
				// A rep already in the right list is silently ignored, compared by the string form
				// of the Tag.
				foreach (ListViewItem temp in lvVertreter2.Items)
				{
					if (item2.Tag.ToString() == temp.Tag.ToString())
					{
						return;
					}
				}
				item2.SubItems[chName1.Index].Text = item.SubItems[chName.Index].Text;

				// The new condition is attached to a freshly loaded rep before the form opens. It
				// starts as a single-customer range or as a sales-area reference.
				vertreter = new global::ProvisionsgruppenModul.Vertreter(user,vertreterID);
				vertreterkondition = new global::ProvisionsgruppenModul.VertreterKonditionen(vertreter);
				switch (anzeigetyp)
				{
					case AnzeigeTyp.Kunde:
					{
						vertreterkondition.KonditionenTyp = global::ProvisionsgruppenModul.KonditionenTyp.Kunde;
						nummer = dbConn.gettext("SELECT nummer FROM kunden WHERE KundenID = "+fremdID, null);
						vertreterkondition.ObjektVon = nummer;
						vertreterkondition.ObjektBis = nummer;
						break;
					}
					case AnzeigeTyp.Verkaufsgebiet:
					{
						vertreterkondition.KonditionenTyp = global::ProvisionsgruppenModul.KonditionenTyp.Verkaufsgebiet;
						vertreterkondition.ObjektVonID = Convert.ToInt32(fremdID);
						break;
					}
				}
				vertreter.Vertreterkonditionen.Add(vertreterkondition);

				global::ProvisionsgruppenModul.VertreterKonditionenFormular vf = new global::ProvisionsgruppenModul.VertreterKonditionenFormular(user, ref vertreterkondition, ref vertreter, true);
				if (vf.ShowDialog() == DialogResult.OK)
				{
					item2.SubItems[chProvisionsgruppe.Index].Text = vf.Provisionsgruppen != null? vf.Provisionsgruppen.Nummer+" "+vf.Provisionsgruppen.Bezeichnung: "";
					lvVertreter2.Items.Add(item2);
					// If this rep was removed earlier in the session, re-adding it cancels the
					// pending removal.
					IDsSub.Remove(vertreterID);
					KondAdd.Add(vertreterkondition);
				}
				else
				{
					// When the form is cancelled, the new condition is rejected and detached from
					// the rep, and the list is left unchanged.
					vertreterkondition.Reject();
					vertreter.Vertreterkonditionen.Remove(vertreterkondition);
				}
			}
			catch (System.Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				ZephirEvents.Notification(ex);
			}
		}

		private void buRemove_Click(object sender, System.EventArgs e)
		{
			if (lvVertreter2.SelectedItems.Count < 1)
			{
				return;
			}
			// Only changes the list and records the ID; no database work happens until OK.
			int ID = (int)lvVertreter2.SelectedItems[0].Tag;
			ListViewItem item = lvVertreter2.FindByTag(ID);
			lvVertreter2.Items.Remove(item);
			IDsSub.Add(ID);
		}
		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Runs before the dialog closes with DialogResult.OK set on the button.
			Konditionen_neu_erstellen(IDsSub);
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// buAbbrechen is also the form's CancelButton, so pressing Escape runs this as well
			// and deletes every condition added in this session.
			foreach (global::ProvisionsgruppenModul.VertreterKonditionen temp in KondAdd)
			{
				temp.Delete();
			}
		}

		private void lvVertreter_ItemActivate(object sender, System.EventArgs e)
		{
			// Double-clicking or activating a rep on the left behaves like the add button.
			buAdd_Click(sender,e);
		}

		private void lvVertreter2_ItemActivate(object sender, System.EventArgs e)
		{
			// Activating an entry on the right behaves like the remove button.
			buRemove_Click(sender,e);
		}
		#endregion
	}
}
