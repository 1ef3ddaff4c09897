/*
 * Lists assignment rows from techposmatzuordnung whose joined technologie has kopienummer 0, and
 * on Korrigieren gives each listed row its own copy of that technology. The constructor hides the
 * toolbar's record actions and fills the list through ListViewZeichnen. buOK_Click runs the same
 * Query again, so it works on the rows in the database at click time, not on the items on screen.
 * Each row is copied and re-pointed inside its own transaction. Failures are rolled back, their
 * messages are shown together, and the list is then read again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using System.ComponentModel;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;


namespace PPS.Planung.Technologien
{
    public class BaugruppenreferenzkorrekturDialog : FenvitoBaseForm2
    {
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.FenvitoListView lvPositionen;
        private System.Windows.Forms.ColumnHeader chTpmzID;
        private System.Windows.Forms.ColumnHeader chTechID;
        private System.Windows.Forms.ColumnHeader chTechNr;
        private System.Windows.Forms.ColumnHeader chTechBez;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Returns no record, because the dialog works on a query result rather than on one bound
        /// record.
        /// </summary>
        protected override IDatensatz Datensatz => null;

        #region Constructor

        public BaugruppenreferenzkorrekturDialog() : base(LizenzTyp.PPS, "50")
        {
            InitializeComponent();
            // With no current user, setup stops here, since Query dereferences User.Current's
            // database connection.
            if (User.Current == null) return;
            
            InitFenvitoBaseClass(null, null, false);

            tsNeu.Visible = false;
            tsLöschen.Visible = false;
            tsKopieren.Visible = false;
            tsBearbeiten.Visible = false;
            tsDrucken.Visible = false;
            tsVerwerfen.Visible = false;
            tsSpeichern.Visible = false;
            
            ListViewZeichnen();

            buOK.Visible = true;
            buAbbrechen.Visible = true;
        }

        #endregion Constructor        

        #region List View

        /// <summary>
        /// Clears the view and adds one item per row that Query returns, so calling it again after
        /// changes shows the current database state.
        /// </summary>
        private void ListViewZeichnen()
        {
            lvPositionen.Items.Clear();

            using(IDataReaderEx reader = (IDataReaderEx)Query())
            {
                while(reader.Read())
                {
                    // The item is sized to the column count, so each SubItems index taken from a
                    // column header exists. Fields are read by name, so the SELECT order does not
                    // matter.
                    var lvItem = new ListViewItem(new string[lvPositionen.Columns.Count]);

                    lvItem.SubItems[chTpmzID.Index].Text = reader.GetInt32("techposmatzuordnungid").ToString();
                    lvItem.SubItems[chTechID.Index].Text = reader.GetInt32("technologieid").ToString();
                    lvItem.SubItems[chTechNr.Index].Text = reader.GetString("atechnologienummer");
                    lvItem.SubItems[chTechBez.Index].Text = reader.GetString("abezeichnung");

                    lvPositionen.Items.Add(lvItem);
                }
            }
        }

        #endregion List View

        protected override void UpdateButtons()
        {
            base.UpdateButtons();
            // OK (Korrigieren) is lit only with the right its click asks.
            buOK.Enabled = PermSet.Edit;
        }

        #region DB interaction

        private IDataReader Query()
        {
            // The label text calls technologies with kopienummer = 0 master technologies, and only
            // assignments pointing at those are selected.
            string selectCommand = "SELECT tpmz.techposmatzuordnungid, t.technologieid, t.atechnologienummer, t.abezeichnung" +
                                    " FROM techposmatzuordnung tpmz JOIN technologie t ON t.technologieid = tpmz.technologieid" +
                                    " WHERE t.kopienummer = 0";

            // The caller owns the returned reader and must dispose it, as both callers do with
            // using.
            return User.Current.Datenbankverbindung.getResultReaderEx(selectCommand);
        }

        #endregion DB interaction

        #region Event Handler

        /// <summary>
        /// OK copies technologies and rewrites their links, so it runs only with the mask's right
        /// to edit.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            // OK copies technologies and rewrites their links: only with the mask's right to edit.
            if (!PermSet.Edit)
                return;
            // The progress bar is started before the try block, and the finally block closes it
            // even if the query or the error window throws.
            ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Kopiere Technologien..."));

            try
            {
                using (IDataReaderEx reader = (IDataReaderEx)Query())
                {
                    ArrayList errors = new ArrayList();

                    while (reader.Read())
                    {
                        try
                        {
                            // Each row gets its own transaction, so one failing row does not undo
                            // rows that were already committed.
                            User.Current.Datenbankverbindung.BeginTransaction();

                            int techIDAlt = reader.GetInt32("technologieid");
                            Technologie tech = new Technologie(techIDAlt);
                            
                            // An ID of 0 counts as a failed copy; throwing sends it to the catch
                            // block, which rolls back before any assignment is changed.
                            int techIDNeue = tech.CopyForTechnologie(false).ID;
                            if (techIDNeue == 0)
                                throw new Exception($"Technologie {techIDAlt} konnte nicht kopiert werden.");

                            // Both IDs are ints, so the text holds only digits. For example, copy
                            // 812 for row 37 gives "UPDATE techposmatzuordnung SET technologieid =
                            // 812 WHERE techposmatzuordnungid = 37".
                            string updateCommand = $"UPDATE techposmatzuordnung SET technologieid = {techIDNeue} " +
                                                   $"WHERE techposmatzuordnungid = {reader.GetInt32("techposmatzuordnungid")}";

                            User.Current.Datenbankverbindung.nonquery(updateCommand);

                            User.Current.Datenbankverbindung.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Rolls back only this row's transaction and records its message, and
                            // the loop goes on with the next row.
                            User.Current.Datenbankverbindung.Rollback();
                            errors.Add(ex.Message);
                        }
                    }

                    // Null or empty messages are skipped, and the rest are joined one per line for
                    // the event log window.
                    if (errors.Count > 0)
                    {
                        string s = "";
                        foreach (string error in errors)
                            if (error != null && error != "")
                                s += error + "\r\n";

                        using (EventLogWindow dialog = new EventLogWindow(s)) dialog.ShowDialog(this);
                    }
                }

                // The list is read again after the corrections, whether or not errors occurred.
                ListViewZeichnen();
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion Event Handler

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Vom Designer generierter Code

        /// <summary>
        /// buOK keeps DialogResult None, so Korrigieren runs the correction without closing the
        /// form; buAbbrechen, labelled Beenden, closes it through its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaugruppenreferenzkorrekturDialog));
            this.lvPositionen = new WindowsControlLibrary.FenvitoListView();
            this.chTpmzID = new System.Windows.Forms.ColumnHeader();
            this.chTechID = new System.Windows.Forms.ColumnHeader();
            this.chTechNr = new System.Windows.Forms.ColumnHeader();
            this.chTechBez = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(264, 352);
            this.buAbbrechen.Size = new System.Drawing.Size(248, 23);
            this.buAbbrechen.Text = "Beenden";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(448, 352);
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buOK.Location = new System.Drawing.Point(8, 352);
            this.buOK.Size = new System.Drawing.Size(248, 23);
            this.buOK.Text = "Korrigieren";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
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
            this.lvPositionen.SpalteAnpassen = true;
            this.lvPositionen.SpaltenGeschützt = new int[4];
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
            this.label1.Text = "Folgende Technologieposition-Material-Zuordnungen (TPMZ) verweisen auf Stammtechnologien anstelle von Kopien. Klicken Sie auf Korrigieren, um Kopien anzulegen und die Verweise zu berichtigen.";
            // 
            // BaugruppenreferenzkorrekturDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 387);
            this.Controls.Add(this.lvPositionen);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(526, 411);
            this.MinimumSize = new System.Drawing.Size(526, 411);
            this.Name = "BaugruppenreferenzkorrekturDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Baugruppenreferenzierungskorrektur";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lvPositionen, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
