/*
 * Lists technology-position-material assignments whose joined technology has copy number 0 and, on
 * request, points each one at a fresh copy of that technology. Query supplies the same result set
 * to ListViewZeichnen, which fills the four columns, and to buOK_Click, which walks it row by row.
 * Each row is copied and updated inside its own transaction, so a failure rolls back only that row
 * and its message is collected. After the loop, any messages are shown together in one dialog and
 * the list is rebuilt from a new query.
 */
using DatabaseLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using DatabaseLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für BaugruppenReferenzKorrekturForm.
	/// </summary>
	public class BaugruppenReferenzKorrekturForm : ZephirBaseForm
	{
		private ZephirListView lvPositionen;
		private System.Windows.Forms.ColumnHeader chTpmzID;
		private System.Windows.Forms.ColumnHeader chTechID;
		private System.Windows.Forms.ColumnHeader chTechNr;
		private System.Windows.Forms.ColumnHeader chTechBez;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Always returns null; the rows shown here come from Query, not from a single record.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Erstellt ein BaugruppenReferenzKorrekturForm-Objekt
		/// </summary>
		public BaugruppenReferenzKorrekturForm()
			: base(LizenzTyp.Planung, "50")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Query needs the current user's database connection, so without a user construction
			// stops after the designer setup.
			if(User.Current == null)
				return;

			InitZephirBaseClass(null, null, false);

			// Every toolbar button is disabled; the only actions left are the OK and cancel
			// buttons made visible below.
			foreach(ToolBarButton but in toolBar.Buttons)
				but.Enabled = false;

			ListViewZeichnen();

			// Spezial-Moduswechsel
			buOK.Visible = true;
			buAbbrechen.Visible = true;
		}

		#region Methoden

		/// <summary>
		/// Zeichnet die Positionen-Liste neu
		/// </summary>
		private void ListViewZeichnen() {
			lvPositionen.Items.Clear();
			using(IDataReaderEx readEx = (IDataReaderEx)Query()) {
				while(readEx.Read() != false) {
					// The array sized to the column count creates one subitem per column, so each
					// cell can be addressed by its header's Index even if the user reorders the
					// columns.
					ListViewItem lvi = new ListViewItem(new string[lvPositionen.Columns.Count]);
					lvi.SubItems[chTpmzID.Index].Text = "" + readEx.GetInt32("techposmatzuordnungid");
					lvi.SubItems[chTechID.Index].Text = "" + readEx.GetInt32("technologieid");
					lvi.SubItems[chTechNr.Index].Text = readEx.GetString("atechnologienummer");
					lvi.SubItems[chTechBez.Index].Text = readEx.GetString("abezeichnung");
					lvPositionen.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Each call runs the query anew, so the list and the correction loop both read the current
		/// data; callers cast the result to IDataReaderEx.
		/// </summary>
		private System.Data.IDataReader Query() {
			return User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT tpmz.techposmatzuordnungid, t.technologieid, t.atechnologienummer, t.abezeichnung " +
				"FROM techposmatzuordnung tpmz " +
				"JOIN technologie t ON t.technologieid = tpmz.technologieid " +
				"WHERE t.kopienummer = 0"
				);
		}

		#endregion
		#region Eventhandler

		private void buOK_Click(object sender, System.EventArgs e) {
			ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Kopiere Technologien..."));
			try {
				using(IDataReaderEx readEx = (IDataReaderEx)Query()) {
					ArrayList msgs = new ArrayList();
					while(readEx.Read() != false) {
						try {
							// The transaction is opened per row, so the copy and its reference
							// update are committed or rolled back together.
							User.Current.Datenbankverbindung.BeginTransaction();
							int techID = readEx.GetInt32("technologieid");
							Technologie tech = new Technologie(techID);
							int newTechID = tech.CopyForTechnologie(false).ID;
							// A copy ID of 0 is treated as failure and jumps to the catch, which
							// rolls back this row and records the message.
							if(newTechID == 0) throw new Exception("Technologie " + techID + " konnte nicht kopiert werden.");
							User.Current.Datenbankverbindung.nonquery(
								"UPDATE techposmatzuordnung SET technologieid = " + newTechID + " " + 
								"WHERE techposmatzuordnungid = " + readEx.GetInt32("techposmatzuordnungid")
								);
							User.Current.Datenbankverbindung.Commit(); 
						} 
						catch(Exception ex) {
							User.Current.Datenbankverbindung.Rollback();
							msgs.Add(ex.Message);
						}
					}
					if(msgs.Count > 0) {
						string meldungen = "";
						// Null or empty messages are skipped; for example, messages "A" and ""
						// give "A\r\n".
						foreach(String str in msgs) {
							if(str != null && str != "") meldungen += str + "\r\n";
						}
						EventLogWindow notify = new EventLogWindow(meldungen);
						notify.ShowDialog(this);
					}
				}
				// Runs after the reader is disposed and queries again, so the list shows the
				// assignments as they are after the updates.
				ListViewZeichnen();
			}
			finally {
				// The progress bar is closed even if an exception escapes, for example from Query
				// itself.
				ProgressDialogAsync.DisposeProgressbar();
			}
		}
		#endregion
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.lvPositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chTpmzID = new System.Windows.Forms.ColumnHeader();
            this.chTechID = new System.Windows.Forms.ColumnHeader();
            this.chTechNr = new System.Windows.Forms.ColumnHeader();
            this.chTechBez = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(520, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(264, 352);
            this.buAbbrechen.Size = new System.Drawing.Size(248, 23);
            this.buAbbrechen.Text = "Beenden";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buOK.Location = new System.Drawing.Point(8, 352);
            this.buOK.Size = new System.Drawing.Size(248, 23);
            this.buOK.Text = "Korrigieren";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(448, 352);
            this.buErweitern.Visible = false;
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPositionen.ColorBackground = System.Drawing.Color.Empty;
            this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTpmzID,
            this.chTechID,
            this.chTechNr,
            this.chTechBez});
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.Location = new System.Drawing.Point(8, 112);
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = false;
            this.lvPositionen.Size = new System.Drawing.Size(504, 232);
            this.lvPositionen.TabIndex = 47;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            // 
            // chTpmzID
            // 
            this.chTpmzID.Text = "TPMZ-ID";
            // 
            // chTechID
            // 
            this.chTechID.Text = "Tech-ID (UBG)";
            this.chTechID.Width = 132;
            // 
            // chTechNr
            // 
            this.chTechNr.Text = "UBG-Nr.";
            this.chTechNr.Width = 115;
            // 
            // chTechBez
            // 
            this.chTechBez.Text = "UBG-Bez.";
            this.chTechBez.Width = 184;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(504, 48);
            this.label1.TabIndex = 48;
            this.label1.Text = "Folgende Technologieposition-Material-Zuordnungen (TPMZ) verweisen auf Stammtechn" +
                "ologien anstelle von Kopien. Klicken Sie auf Korrigieren, um Kopien anzulegen un" +
                "d die Verweise zu berichtigen.";
            // 
            // BaugruppenReferenzKorrekturForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 389);
            this.Controls.Add(this.lvPositionen);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(526, 411);
            this.MinimumSize = new System.Drawing.Size(526, 411);
            this.Name = "BaugruppenReferenzKorrekturForm";
            this.Text = "Baugruppenreferenzierungskorrektur";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lvPositionen, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// Closes the dialog without changing anything.
			this.Close();
		}
	}
}
