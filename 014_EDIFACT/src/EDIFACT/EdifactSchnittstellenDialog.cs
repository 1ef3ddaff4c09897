/*
 * Shows two list views filled from the database when the dialog is built: interface definitions on
 * the left and EDIFACT message type and version rows on the right, both allowing multiple
 * selection. When the dialog closes with DialogResult.OK, the Closed handler writes one
 * Edifactschnittstelle row for every pairing of a selected interface with a selected message.
 * Reads and inserts go through the connection taken from the current user.
 */
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;


namespace EDIFACT
{
	public class EdifactSchnittstellenDialog : ZephirDialog
	{
		


		// Benutzer
		DB_Connection dbConn = User.Current.Datenbankverbindung;
		private System.ComponentModel.IContainer components;

		#region Form lv, Listenansichten
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvSchnittstelle;
		private System.Windows.Forms.ColumnHeader colBezeichner;
		private System.Windows.Forms.ColumnHeader colInterneBezeichnung;
		private System.Windows.Forms.ColumnHeader colSchnittstellenBeschreibung;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvNachrichtenTypen;
		private System.Windows.Forms.ColumnHeader colNachrichtenTyp;
		private System.Windows.Forms.ColumnHeader colID;
		private System.Windows.Forms.ColumnHeader colNachrichtID;
		private System.Windows.Forms.ColumnHeader colNachrichtenVersion;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		#endregion


		public EdifactSchnittstellenDialog()
		{
			InitializeComponent();
			// Both lists are filled after InitializeComponent because the loaders look up
			// sub-items by the column headers' Index.
			this.initSchnittstelle();
			this.initNachrichtenTypen();
		}


		private void initSchnittstelle()
		{
			DataReaderEx customCatReader = dbConn.getResultReaderEx("SELECT * FROM " + Fenvito.Dal.Schema.Tables.Schnittstellendefinition.TableName);

			try
			{
			while(customCatReader.Read())
			{
				// The item starts with one empty sub-item per column, so each cell can be set by
				// its column's Index; colID comes first in the column list, so the ID lands in the
				// first cell.
				ListViewItem item = new ListViewItem(new String[lvSchnittstelle.Columns.Count]);
				item.SubItems[colBezeichner.Index].Text = customCatReader.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBezeichner.ColumnName);
				item.SubItems[colInterneBezeichnung.Index].Text = customCatReader.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aInternebezeichnung.ColumnName);
				item.SubItems[colSchnittstellenBeschreibung.Index].Text = customCatReader.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.aBeschreibung.ColumnName);
				item.SubItems[colID.Index].Text = customCatReader.GetString(Fenvito.Dal.Schema.Tables.Schnittstellendefinition.SchnittstellendefinitionID.ColumnName);
				
				this.lvSchnittstelle.Items.Add(item);
			}
			}
			finally
			{
				// Closing in finally frees the reader even when a GetString call throws partway
				// through the rows.
				customCatReader.Close();
			}
		}

		private void initNachrichtenTypen()
		{
			string sqlAbfrage = "select distinct " + Fenvito.Dal.Schema.Tables.Edifactmessage.aTyp.ColumnName + ", " + Fenvito.Dal.Schema.Tables.Edifactmessage.EdifactmessagesID.ColumnName + ", " +
							Fenvito.Dal.Schema.Tables.Edifactmessage.aVersion.ColumnName + " " +
							"from " + Fenvito.Dal.Schema.Tables.Edifactmessage.TableName;

			DataReaderEx result = dbConn.getResultReaderEx(sqlAbfrage);
			try
			{
			while(result.Read())
			{
				ListViewItem item = new ListViewItem(new String[lvNachrichtenTypen.Columns.Count]);

				// The message ID is only displayed; the insert takes just type and version from
				// each selected message row.
				item.SubItems[colNachrichtID.Index].Text = result.GetString(Fenvito.Dal.Schema.Tables.Edifactmessage.EdifactmessagesID.ColumnName);
				item.SubItems[colNachrichtenTyp.Index].Text = result.GetString(Fenvito.Dal.Schema.Tables.Edifactmessage.aTyp.ColumnName);
				item.SubItems[colNachrichtenVersion.Index].Text = result.GetString(Fenvito.Dal.Schema.Tables.Edifactmessage.aVersion.ColumnName);

				this.lvNachrichtenTypen.Items.Add(item);
			}
			}
			finally
			{
				result.Close();
			}
		}

		// Nachrichten ID speichern
		private void EdifactSchnittstellenZuordnung()
		{
			// The nested loops form a cross product: two selected interfaces and three selected
			// messages give six inserts, and an empty selection in either list gives none.
			foreach(ListViewItem itemsse in lvSchnittstelle.SelectedItems)
			{
				// The array is reused: slot 0 is set once per interface, and slots 1 and 2 are
				// overwritten for each message before every insert.
				Parameter[] parameter = new Parameter[3];
				parameter[0] = new Parameter(Fenvito.Dal.Schema.Tables.Edifactschnittstelle.SchnittstellenID.ColumnName , itemsse.SubItems[colID.Index].Text);
				
				foreach(ListViewItem itemmsg in lvNachrichtenTypen.SelectedItems)
				{
					parameter[1] = new Parameter(Fenvito.Dal.Schema.Tables.Edifactschnittstelle.aNachrichtentyp.ColumnName, itemmsg.SubItems[colNachrichtenTyp.Index].Text);
					parameter[2] = new Parameter(Fenvito.Dal.Schema.Tables.Edifactschnittstelle.aNachrichtenversion.ColumnName, itemmsg.SubItems[colNachrichtenVersion.Index].Text);

					dbConn.InsertValues(Fenvito.Dal.Schema.Tables.Edifactschnittstelle.TableName, parameter);
				}
			}
		}
				
		#region Dispose
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.lvSchnittstelle = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.colID = new System.Windows.Forms.ColumnHeader();
            this.colBezeichner = new System.Windows.Forms.ColumnHeader();
            this.colInterneBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.colSchnittstellenBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.lvNachrichtenTypen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.colNachrichtID = new System.Windows.Forms.ColumnHeader();
            this.colNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
            this.colNachrichtenVersion = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // lvSchnittstelle
            // 
            this.lvSchnittstelle.AllowColumnReorder = true;
            this.lvSchnittstelle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSchnittstelle.BackColor = System.Drawing.SystemColors.Window;
            this.lvSchnittstelle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colID,
            this.colBezeichner,
            this.colInterneBezeichnung,
            this.colSchnittstellenBeschreibung});
            this.lvSchnittstelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSchnittstelle.FullRowSelect = true;
            this.lvSchnittstelle.GridLines = true;
            this.lvSchnittstelle.HideSelection = false;
            this.lvSchnittstelle.Location = new System.Drawing.Point(0, 32);
            this.lvSchnittstelle.MultiSelect = true;
            this.lvSchnittstelle.Name = "lvSchnittstelle";
            this.lvSchnittstelle.Protected = false;
            this.lvSchnittstelle.Size = new System.Drawing.Size(552, 512);
            this.lvSchnittstelle.TabIndex = 1001;
            this.lvSchnittstelle.UseCompatibleStateImageBehavior = false;
            this.lvSchnittstelle.View = System.Windows.Forms.View.Details;
            // 
            // colID
            // 
            this.colID.Text = "ID";
            this.colID.Width = 29;
            // 
            // colBezeichner
            // 
            this.colBezeichner.Text = "Bezeichner";
            this.colBezeichner.Width = 138;
            // 
            // colInterneBezeichnung
            // 
            this.colInterneBezeichnung.Text = "Interne Bezeichnung";
            this.colInterneBezeichnung.Width = 131;
            // 
            // colSchnittstellenBeschreibung
            // 
            this.colSchnittstellenBeschreibung.Text = "Beschreibung";
            this.colSchnittstellenBeschreibung.Width = 410;
            // 
            // lvNachrichtenTypen
            // 
            this.lvNachrichtenTypen.AllowColumnReorder = true;
            this.lvNachrichtenTypen.BackColor = System.Drawing.SystemColors.Window;
            this.lvNachrichtenTypen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNachrichtID,
            this.colNachrichtenTyp,
            this.colNachrichtenVersion});
            this.lvNachrichtenTypen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvNachrichtenTypen.FullRowSelect = true;
            this.lvNachrichtenTypen.GridLines = true;
            this.lvNachrichtenTypen.HideSelection = false;
            this.lvNachrichtenTypen.Location = new System.Drawing.Point(560, 32);
            this.lvNachrichtenTypen.MultiSelect = true;
            this.lvNachrichtenTypen.Name = "lvNachrichtenTypen";
            this.lvNachrichtenTypen.Protected = false;
            this.lvNachrichtenTypen.Size = new System.Drawing.Size(184, 512);
            this.lvNachrichtenTypen.TabIndex = 1002;
            this.lvNachrichtenTypen.UseCompatibleStateImageBehavior = false;
            this.lvNachrichtenTypen.View = System.Windows.Forms.View.Details;
            // 
            // colNachrichtID
            // 
            this.colNachrichtID.Text = "ID";
            this.colNachrichtID.Width = 36;
            // 
            // colNachrichtenTyp
            // 
            this.colNachrichtenTyp.Text = "Nachricht";
            this.colNachrichtenTyp.Width = 82;
            // 
            // colNachrichtenVersion
            // 
            this.colNachrichtenVersion.Text = "Version";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 23);
            this.label1.TabIndex = 1003;
            this.label1.Text = "Allgemeine Schnittstelle";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(560, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 23);
            this.label2.TabIndex = 1004;
            this.label2.Text = "EDIFACT";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EdifactSchnittstellenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(746, 591);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvSchnittstelle);
            this.Controls.Add(this.lvNachrichtenTypen);
            this.Name = "EdifactSchnittstellenDialog";
            this.Text = "EDIFACT Schnittstellenzuordnung";
            this.Closed += new System.EventHandler(this.EdifactSchnittstellenDialog_Closed);
            this.Controls.SetChildIndex(this.lvNachrichtenTypen, 0);
            this.Controls.SetChildIndex(this.lvSchnittstelle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);

		}
		#endregion

		
		#region Ereignishandler

		private void EdifactSchnittstellenDialog_Closed(object sender, EventArgs e)
		{
			// Only an OK result saves; because this runs on Closed, an insert error surfaces after
			// the window has already closed.
			if (this.DialogResult == DialogResult.OK)
			{
				this.EdifactSchnittstellenZuordnung();
			}

		}

		#endregion
	}
}
