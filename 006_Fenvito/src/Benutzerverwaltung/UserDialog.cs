/*
 * Dialog that lists who is logged in to the current client database and how licences are used
 * across all clients. Aktualisieren takes connection ids from Lizenzen.GetUserList, queries the
 * user table joined with DbVerbindungen to fill listView1, then fills lvLizenz from
 * Lizenzen.GetLicenseList. Selecting a licence type fills lvLizenzDetail. The user and dbConn
 * fields are set only by the User constructor, which also decides whether Ctrl+activating a row
 * may end that user's database connection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CallaTia;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Properties;

using DatabaseLibrary;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	public class UserDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		public System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader chUser;
		private System.Windows.Forms.ColumnHeader chID;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btRefresh;
		private System.Windows.Forms.ColumnHeader chDateTime;
		private System.Windows.Forms.ColumnHeader chMaxLizenzen;
		private System.Windows.Forms.ColumnHeader chAktLizenzen;
		private System.Windows.Forms.ColumnHeader chUser2;
		private System.Windows.Forms.ListView lvLizenz;
		private System.Windows.Forms.ListView lvLizenzDetail;
		private System.Windows.Forms.ColumnHeader chLizenzTyp;
		private System.Windows.Forms.ColumnHeader chMandant;
		private System.Windows.Forms.ColumnHeader chTimestamp;
		private System.Windows.Forms.Button btRechte;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ColumnHeader chStation;
		private System.Windows.Forms.ColumnHeader chName;
		
		
		/// <summary>
		/// Supplies the user table name, the client database, the process list and the ID used to
		/// refuse ending one's own connection; null after the parameterless constructor.
		/// </summary>
		private User user;
		private DB_Connection dbConn;

		#region Code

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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDialog));
			this.listView1 = new System.Windows.Forms.ListView();
			this.chUser = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chID = new System.Windows.Forms.ColumnHeader();
			this.chDateTime = new System.Windows.Forms.ColumnHeader();
			this.chStation = new System.Windows.Forms.ColumnHeader();
			this.btOK = new System.Windows.Forms.Button();
			this.btRefresh = new System.Windows.Forms.Button();
			this.lvLizenz = new System.Windows.Forms.ListView();
			this.chLizenzTyp = new System.Windows.Forms.ColumnHeader();
			this.chMaxLizenzen = new System.Windows.Forms.ColumnHeader();
			this.chAktLizenzen = new System.Windows.Forms.ColumnHeader();
			this.lvLizenzDetail = new System.Windows.Forms.ListView();
			this.chUser2 = new System.Windows.Forms.ColumnHeader();
			this.chMandant = new System.Windows.Forms.ColumnHeader();
			this.chTimestamp = new System.Windows.Forms.ColumnHeader();
			this.btRechte = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUser,
            this.chName,
            this.chID,
            this.chDateTime,
            this.chStation});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(6, 18);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(749, 195);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// chUser
			// 
			this.chUser.Text = "Benutzer";
			this.chUser.Width = 135;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 200;
			// 
			// chID
			// 
			this.chID.Text = "Nr.";
			this.chID.Width = 40;
			// 
			// chDateTime
			// 
			this.chDateTime.Text = "Eingeloggt seit";
			this.chDateTime.Width = 125;
			// 
			// chStation
			// 
			this.chStation.Text = "Station";
			this.chStation.Width = 228;
			// 
			// btOK
			// 
			this.btOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btOK.Location = new System.Drawing.Point(336, 424);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(74, 23);
			this.btOK.TabIndex = 2;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btRefresh
			// 
			this.btRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btRefresh.Location = new System.Drawing.Point(240, 424);
			this.btRefresh.Name = "btRefresh";
			this.btRefresh.Size = new System.Drawing.Size(89, 23);
			this.btRefresh.TabIndex = 1;
			this.btRefresh.Text = "Aktualisieren";
			this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
			// 
			// lvLizenz
			// 
			this.lvLizenz.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLizenzTyp,
            this.chMaxLizenzen,
            this.chAktLizenzen});
			this.lvLizenz.Dock = System.Windows.Forms.DockStyle.Left;
			this.lvLizenz.FullRowSelect = true;
			this.lvLizenz.GridLines = true;
			this.lvLizenz.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvLizenz.Location = new System.Drawing.Point(6, 18);
			this.lvLizenz.Name = "lvLizenz";
			this.lvLizenz.Size = new System.Drawing.Size(320, 168);
			this.lvLizenz.TabIndex = 3;
			this.lvLizenz.UseCompatibleStateImageBehavior = false;
			this.lvLizenz.View = System.Windows.Forms.View.Details;
			this.lvLizenz.SelectedIndexChanged += new System.EventHandler(this.lvLizenz_SelectedIndexChanged);
			// 
			// chLizenzTyp
			// 
			this.chLizenzTyp.Text = "Lizenzart";
			this.chLizenzTyp.Width = 129;
			// 
			// chMaxLizenzen
			// 
			this.chMaxLizenzen.Text = "Max. Lizenzen";
			this.chMaxLizenzen.Width = 88;
			// 
			// chAktLizenzen
			// 
			this.chAktLizenzen.Text = "Akt. Lizenzen";
			this.chAktLizenzen.Width = 82;
			// 
			// lvLizenzDetail
			// 
			this.lvLizenzDetail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUser2,
            this.chMandant,
            this.chTimestamp});
			this.lvLizenzDetail.Dock = System.Windows.Forms.DockStyle.Right;
			this.lvLizenzDetail.FullRowSelect = true;
			this.lvLizenzDetail.GridLines = true;
			this.lvLizenzDetail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvLizenzDetail.Location = new System.Drawing.Point(331, 18);
			this.lvLizenzDetail.Name = "lvLizenzDetail";
			this.lvLizenzDetail.Size = new System.Drawing.Size(424, 168);
			this.lvLizenzDetail.TabIndex = 4;
			this.lvLizenzDetail.UseCompatibleStateImageBehavior = false;
			this.lvLizenzDetail.View = System.Windows.Forms.View.Details;
			// 
			// chUser2
			// 
			this.chUser2.Text = "Benutzer";
			this.chUser2.Width = 140;
			// 
			// chMandant
			// 
			this.chMandant.Text = "Mandant";
			this.chMandant.Width = 138;
			// 
			// chTimestamp
			// 
			this.chTimestamp.Text = "Eingeloggt seit";
			this.chTimestamp.Width = 125;
			// 
			// btRechte
			// 
			this.btRechte.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btRechte.Location = new System.Drawing.Point(440, 424);
			this.btRechte.Name = "btRechte";
			this.btRechte.Size = new System.Drawing.Size(180, 23);
			this.btRechte.TabIndex = 6;
			this.btRechte.Text = "Benutzerrechte aktualisieren";
			this.btRechte.Click += new System.EventHandler(this.btRechte_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listView1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 6);
			this.groupBox1.Size = new System.Drawing.Size(761, 219);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Aktueller Mandant";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvLizenz);
			this.groupBox2.Controls.Add(this.lvLizenzDetail);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(4, 223);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(6, 4, 6, 6);
			this.groupBox2.Size = new System.Drawing.Size(761, 192);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Alle Mandanten";
			// 
			// UserDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(769, 453);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btRefresh);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btRechte);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
            this.Name = "UserDialog";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Info über Benutzer und Lizenzen";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserDialog_KeyDown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Leaves user and dbConn null, so Aktualisieren stops after the licence release step.
		/// </summary>
		public UserDialog()
		{
			InitializeComponent();

			chUser.Text = "▲ " + chUser.Text;
			chUser2.Text = "▲ " + chUser2.Text;
		}


		public UserDialog( User user)
		{
			InitializeComponent();

			chUser.Text = "▲ " + chUser.Text;
			chUser2.Text = "▲ " + chUser2.Text;
			this.user = user;
		
			dbConn = user.Datenbankverbindung;

			// Only with supervisory role permission "41" and Access.Users is the ItemActivate
			// handler attached; otherwise activating a row does nothing.
			if (user.RolePermission("41", RoleAccess.Supervisory) && user.Rechte.Permission(Access.Users))
			{
				this.Text += " (Vollzugriff)".Translate();
				this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			}
		}

		/// <summary>
		/// Licences are released through Lizenzen.FreeEx only while the main window has no MDI
		/// children open.
		/// </summary>
		private void FreeUnusedLicenses()
		{
			if (ZephirBaseForm.MainWindow.MdiChildren == null || ZephirBaseForm.MainWindow.MdiChildren.Length == 0)
			{
				Lizenzen.FreeEx();
			}
		}

		public void Aktualisieren()
		{
			if (ZephirBaseForm.MainWindow.MdiChildren == null || ZephirBaseForm.MainWindow.MdiChildren.Length == 0)
			{
				Lizenzen.FreeEx();
			}

			if (dbConn == null)
			{
				return;
			}

			// Each row is an ArrayList whose element 2 is a connection id. Ids 12 and 15 build
			// "12,15,", and the trailing comma is cut before the query.
			IList userLicList = Lizenzen.GetUserList(user.Mandant.Datenbank);
			string ports = "";

			// Without the licence manager there is no list, so no user is shown.
			if (userLicList != null)
			{
				foreach (ArrayList al in userLicList)
				{
					ports += Convert.ToInt32(al[2]).ToString() + ",";
				}
			}

			listView1.Items.Clear();

			{
				// With no ids the user list stays empty and no query runs, since an empty IN list
				// would be invalid SQL.
				if (ports.Length > 0)
				{
					ports = ports.Substring(0, ports.Length - 1);
					ZephirDataTable table = new ZephirDataTable(dbConn, "SELECT u.aUsername,u.aVName,u.aName,u.dateEingeloggt,u.UserID,u.CurrentPort,v.aHost,v.aIP FROM " + user.table + " u,DbVerbindungen v WHERE v.ConnID IN (" + ports + ") AND u.UserID=v.UserID ORDER BY aUsername");
					table.First();

					while (!table.EOF)
					{
						ListViewItem item = new ListViewItem(table.GetString(0));

						item.SubItems.Add((table.GetString(1) + " " + table.GetString(2)).Trim());
						item.SubItems.Add(table.GetString(4));
						item.SubItems.Add(table.GetDateTime(3).ToString());

						// Only the part of the host before ':' is shown, so "ws1:1234" becomes
						// "ws1". A non-empty IP that differs from it is appended in parentheses.
						string host = table.GetNullsafeString(6).Split(':')[0];
						string ip = table.GetNullsafeString(7);
						if (host != ip && ip != "")
							host += " (" + ip + ')';
						item.SubItems.Add(host);

						int nUserID = table.GetInt32(4);
						// Tag holds CurrentPort. listView1_ItemActivate matches it against the
						// process list and passes it to KillConnection.
						item.Tag = table.GetInt32(5);

						// The row of the user running this program is highlighted.
						if (nUserID == User.Current.ID)
							item.BackColor = ZephirColors.SelectionColor_A;

						listView1.Items.Add(item);

						table.Next();
					}
				}

				lvLizenz.Items.Clear();

				// Each licence row holds [0] the licence type kept in Tag, [1] its name, [2] the
				// maximum and [3] the current count. Rows with a current count above zero are
				// highlighted.
				userLicList = Lizenzen.GetLicenseList();
				if (userLicList != null)
				{
					foreach (ArrayList al in userLicList)
					{
						ListViewItem item = new ListViewItem(al[1].ToString());

						item.SubItems.Add(al[2].ToString());
						item.SubItems.Add(al[3].ToString());
						item.Tag = al[0];

						if (Convert.ToInt32(al[3]) > 0)
							item.BackColor = ZephirColors.SelectionColor_A;

						lvLizenz.Items.Add(item);
					}
				}

				// Repopulating lvLizenz drops its selection, so stale detail rows are cleared.
				lvLizenzDetail.Items.Clear();
			}
		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btRefresh_Click(object sender, System.EventArgs e)
		{
			FreeUnusedLicenses();

			Aktualisieren();
		}

		private void UserDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Escape)
				Close();
		}
		/// <summary>
		/// Proceeds only when Control is the sole modifier, a row is selected and its port is
		/// neither null nor "0". Port 0 is the value written back on logout below.
		/// </summary>
		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			if (Control.ModifierKeys != Keys.Control)
				return;

			if (listView1.SelectedItems.Count == 0)
				return;

			ListViewItem item = listView1.SelectedItems[0];

			if (item.Tag == null)
				return;

			if (item.Tag.ToString() == "0")
				return;

			// Compares the "Nr." column with the dialog user's ID so the user cannot end their own
			// connection.
			if (item.SubItems[chID.Index].Text == user.ID.ToString())
			{
				MessageBox.Show("Man sägt nicht an dem Ast, auf dem man sitzt!".Translate(),
						" Hinweis".Translate(),
						MessageBoxButtons.OK, MessageBoxIcon.Information);

				return;
			}

			if (MessageBox.Show(("Möchten sie diese Datenbankverbindung wirklich beenden ?" + "\r\n\r\n" + "Sie sollten das wirklich nur im NOTFALL tun!").Translate(),
				" A C H T U N G".Translate(),
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				MessageBoxIcon msgIcon = MessageBoxIcon.Warning;
				// Stays as the result when no process entry matches the port.
				string msgText = "Sie besitzen vermutlich nicht alle dafür benötigten Rechte.";

				string aPort = item.Tag.ToString();

				IList processList = user.GetProcessList();

				// Each process entry is a string array whose element 1 is compared with the port
				// text.
				foreach(string[] process in processList)
				{
					if (process[1] == aPort)
					{
						try
						{
							// The connection is killed first. EnableExceptions then makes a
							// failing update or delete land in the catch. The loop stops after the
							// first matching process.
							dbConn.KillConnection((int)item.Tag);
							dbConn.EnableExceptions();

							dbConn.nonquery("UPDATE " + user.table + " SET bEingeloggt=0,CurrentPort=0 WHERE UserID=" + Convert.ToInt32(item.SubItems[chID.Index].Text).ToString());
							dbConn.DeleteRow("DbVerbindungen", "ConnID=" + item.Tag.ToString());

							msgIcon = MessageBoxIcon.Information;
							msgText = "Die Verbindung wurde erfolgreich getrennt.";
							break;
						}
						catch (Exception ex)
						{
							msgIcon = MessageBoxIcon.Error;
							msgText = "Fehler: " + ex.Message;
							break;
						}
					}
				}

				MessageBox.Show(msgText, " Status".Translate(), MessageBoxButtons.OK, msgIcon);
				// Reloads the lists so the ended connection disappears.
				Aktualisieren();
			}
		}

		private void lvLizenz_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lvLizenzDetail.Items.Clear();

			if (lvLizenz.SelectedIndices.Count > 0)
			{
				// The Tag stored by Aktualisieren is cast back to LizenzTyp. Each row gives user,
				// client and timestamp, and is highlighted when element 3 is above zero.
				IList userList = Lizenzen.GetUserList((LizenzTyp)lvLizenz.SelectedItems[0].Tag);

				foreach (ArrayList al in userList)
				{
					ListViewItem item = new ListViewItem(al[0].ToString());

					item.SubItems.Add(al[1].ToString());
					item.SubItems.Add(al[2].ToString());

					if (Convert.ToInt32(al[3]) > 0)
						item.BackColor = ZephirColors.SelectionColor_A;

					lvLizenzDetail.Items.Add(item);
				}
			}
		}

		private void btRechte_Click(object sender, System.EventArgs e)
		{
			// Reloads the rights of User.Current, not of the selected row.
			User.Current.Refresh();

			MessageBox.Show(this, "Die Benutzerrechte wurden erfolgreich aktualisiert.",
				"",
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);

			btOK.Focus();
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The rights button is enabled only while a user row is selected.
			btRechte.Enabled = listView1.SelectedItems.Count != 0;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl+Q runs the help jump-mark test for this form. Returning true consumes the key.
			if (keyData == (Keys.Q | Keys.Control))
			{
				HilfeToolkit.SprungMarkenTest(Name, "benutzerinfo");

				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
        
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			base.OnHelpRequested(hevent);

			HilfeToolkit.HilfeForm(this, "benutzerinfo");
		}
	}
}
