/*
 * Lists the customers assigned to one sales territory and lets the user add or remove them.
 * Setting User supplies the database connection, and setting a nonzero ID reloads the list, so
 * User must be set before ID. Both edit handlers change the customer's territory field, save the
 * customer, then re-run the same query. The list therefore always mirrors the database rather than
 * being patched locally.
 */
using DatabaseLibrary;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using WaWi.Geschäftspartner;

namespace KundenModul.VerkaufsgebieteModul {
	/// <summary>
	/// Summary description for KundenListenAnzeige.
	/// </summary>
	public class KundenListenAnzeige : System.Windows.Forms.UserControl, IProtectableControl {
		private int verkaufsgebietsID;
		private DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		private bool isProtected;

		public ZephirDataTable zdt;
		private WindowsControlLibrary.SpecialControls.EditableListView lvKunden;
		private System.Windows.Forms.ColumnHeader chName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public KundenListenAnzeige() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// A nonzero value queries at once, using whatever connection User last supplied.
		/// </summary>
		public int ID {
			get { return verkaufsgebietsID; }
			set {
				verkaufsgebietsID = value;
				// Setting ID to zero empties the list, so no rows of the previous territory remain.
				if (verkaufsgebietsID != 0) KundenAuflisten(); else lvKunden.Empty();
			}
		}

		public bool Protected {
			get { return isProtected; }
			set {
				isProtected = value;
				lvKunden.Protected = value;
			}
		}

		public Benutzerverwaltung.User User {
			get { return user; }
			set {
				user = value;
				// A null user leaves the previous connection in place.
				if (user != null) dbConn = user.Datenbankverbindung;
			}
		}

		/// <summary>
		/// Hohlt die Kunden aus der Datenbank
		/// </summary>
		private void KundenAuflisten() {
			lvKunden.BeginUpdate();
			lvKunden.Empty();
			// The int territory ID is concatenated directly, for example ID 7 gives "... WHERE
			// verkaufsgebietID = 7".
			string s_SQLString = "SELECT KundenID, aFirm1, aFirm2 FROM kunden WHERE verkaufsgebietID = " + verkaufsgebietsID.ToString();
			// The public zdt field is replaced on every reload and keeps the last result set.
			zdt = new ZephirDataTable(dbConn, s_SQLString);
			while (!zdt.EOF) {
				ListViewItem lvItem = new ListViewItem(new string[1]);
				// The single column joins both company name fields through the format "{0} {1}".
				lvItem.SubItems[chName.Index].Text = Sprachtools.Translate("{0} {1}", zdt.GetString("aFirm1"), zdt.GetString("aFirm2"));
				// The customer ID kept in Tag is what the remove handler casts back to int.
				lvItem.Tag = zdt.GetInt32("KundenID");
				lvKunden.Items.Add(lvItem);
				zdt.Next();
			}
			lvKunden.EndUpdate();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lvKunden = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvKunden
			// 
			this.lvKunden.AllowColumnReorder = true;
			this.lvKunden.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lvKunden.BackColor = System.Drawing.SystemColors.Window;
			this.lvKunden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																	 this.chName});
			this.lvKunden.FullRowSelect = true;
			this.lvKunden.GridLines = true;
			this.lvKunden.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvKunden.HideSelection = false;
			this.lvKunden.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.kopieren;
			this.lvKunden.Location = new System.Drawing.Point(0, 0);
			this.lvKunden.Name = "lvKunden";
			this.lvKunden.Protected = false;
			this.lvKunden.Size = new System.Drawing.Size(272, 144);
			this.lvKunden.TabIndex = 0;
			this.lvKunden.View = System.Windows.Forms.View.Details;
			this.lvKunden.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKunden_ItemLöschen);
			this.lvKunden.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKunden_ItemHinzufügen);
			// 
			// chName
			// 
			this.chName.Text = "";
			this.chName.Width = 500;
			// 
			// KundenListenAnzeige
			// 
			this.Controls.Add(this.lvKunden);
			this.Name = "KundenListenAnzeige";
			this.Size = new System.Drawing.Size(272, 144);
			this.ResumeLayout(false);

		}
		#endregion

		private void lvKunden_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e) {
			KundenFormular f_Kunde = new KundenFormular(true, "");
			if (f_Kunde.ShowDialog() == DialogResult.OK) {
				Kunden k_Kunde = f_Kunde.AusgewählterKunde;
				if (k_Kunde != null) {
					k_Kunde.QueryEditmode();
					// The picked customer gets the current territory ID inside an edit session.
					// The reload afterwards makes the new row appear.
					k_Kunde.VerkaufsGebietID = verkaufsgebietsID;
					k_Kunde.Save();
					k_Kunde.LeaveEditmode();
					KundenAuflisten();
				}
			}
		}

		private void lvKunden_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e) {
			if (lvKunden.SelectedItems.Count != 0) {
				// Only the first selected row is removed.
				Kunden k_Kunde = new Kunden((int)lvKunden.SelectedItems[0].Tag);
				if (k_Kunde != null) {
					// The default button is No, so pressing Enter keeps the customer.
					if (MessageBox.Show(Sprachtools.Translate("Wollen Sie diesen Kunden wirklich aus diesem Verkaufsgebiet entfernen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
						k_Kunde.QueryEditmode();
						// Removal only clears the territory assignment to 0. The customer record
						// itself is saved, not deleted.
						k_Kunde.VerkaufsGebietID = 0;
						k_Kunde.Save();
						k_Kunde.LeaveEditmode();
						KundenAuflisten();
					}
				}
			}
		}
	}
}
