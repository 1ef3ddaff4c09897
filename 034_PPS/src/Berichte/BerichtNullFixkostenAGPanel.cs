/*
 * Builds a report of technologies or manufacturing orders that contain work steps with zero fixed
 * costs and missing cost data, shows the results in a list view and exports them as CSV.
 * BerichtErstellen builds a UNION SQL query from the option checkboxes and drops rows that fail a
 * second per-row query or have a GUID technology number. It can add assembly paths under a
 * progress dialog, then fills lvAusgabe and enables the inherited form's export and new buttons.
 * Speichern and the row-activation handler both read lvAusgabe and the first column's header text,
 * which BerichtErstellen sets, so they depend on a report having been created. Neu clears the
 * results again.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using WindowsControlLibrary.Base;
using System.IO;
using DatabaseLibrary;
using System.Text;
using System.ComponentModel;
using WaWi.Berichtsgenerator.SpezialBerichte;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;

namespace PPS.Berichte
{
    /// <summary>
    /// Report panel hosted by the inherited form, whose toolbar buttons it enables or disables;
    /// result rows are stored only in lvAusgabe, with no separate data list kept after a run.
    /// </summary>
    public class BerichtNullFixkostenAGPanel : BerichtPanel
    {

        #region Designer

        private System.ComponentModel.IContainer components;
        private ToolTip toolTip;
        private System.Windows.Forms.GroupBox gpAnzeigeoptionen;
        private System.Windows.Forms.GroupBox gpDateiausgabe;
        private System.Windows.Forms.GroupBox gbAusgabe;
        /// <summary>
        /// Result list with one row per matching work step; each row's Tag holds either a
        /// technology id or a manufacturing order id, depending on the mode used for the last run.
        /// </summary>
        private ZephirListView lvAusgabe;
        private ZephirCheckBox cbBaugruppenAnzeigen;
        private ZephirCheckBox cbNurEigenleistung;
        private ZephirCheckBox cbNurNummer;
        private ColumnHeader chTechnologienummer;
        private ColumnHeader chTechnologiebez;
        private ColumnHeader chPos;
        private ColumnHeader chArbeitsgangnummer;
        private ColumnHeader chArbeitsgangbez;
        private ColumnHeader chBaugruppenpfad;
        private ZephirCheckBox cbKopfzeile;
        private ZephirCheckBox cbOhnePersonal;
        private RadioButton rbFA;
        private RadioButton rbTech;

        #endregion Designer

        #region Konstruktor

        /// <summary>
        /// Constructor
        /// </summary>
        public BerichtNullFixkostenAGPanel()
        {
            InitializeComponent();

            // Without a current user, the constructor stops after the controls are built, so the
            // column types below are not applied.
            if (User.Current == null)
                return;
            // The six types match the six designer columns in order, so the position column is
            // typed as an integer while all other columns are strings.
            lvAusgabe.SetColumnTypes(
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.Int,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String);
        }

        #endregion Konstruktor

        #region Methoden

        /// <summary>
        /// All four toolbar actions start disabled; BerichtErstellen enables export and new only
        /// once it has produced rows, and the save button is relabelled for export.
        /// </summary>
        public override void InitForm()
        {
            form.TsSpeichern.Enabled = false;
            form.TsSpeichern.Text = Sprachtools.Translate("Exportieren");
            form.TsDrucken.Enabled = false;
            form.TsNeu.Enabled = false;
            form.TsLöschen.Enabled = false;
        }

        public override SpezialBerichtTyp SpezialBerichtTyp
        {
            get { return SpezialBerichtTyp.NullFixkostenAGBericht; }
        }

        /// <summary>
        /// Resets to the state before a run: the rows are removed and export and new are disabled
        /// again until the next BerichtErstellen.
        /// </summary>
        public override void Neu()
        {
            lvAusgabe.Items.Clear();
            form.TsSpeichern.Enabled = false;
            form.TsNeu.Enabled = false;
        }

        /// <summary>
        /// Builds the whole CSV text in memory from the list view rows, with fields separated by
        /// semicolons and each wrapped in double quotes with any embedded quote doubled, so a cell
        /// a"b is written as "a""b". Each line ends with CRLF.
        /// </summary>
        public override void Speichern()
        {
            //In Datei exportieren
            string strFA = "FA (Techn.-Nr.)";
            // The header label for the first column depends on the header text left by the last
            // run, which switches between technology number and order number.
            if (chTechnologienummer.Text == "Tech.-Nr.")
                strFA = "Technologie-Nr.";
            string Ausgabe = "";
            // The short format writes only the number column and the position column.
            if (cbNurNummer.Checked)
            {
                if (cbKopfzeile.Checked)
                    Ausgabe = strFA + ";AG-Position\r\n";
                foreach (ListViewItem lvi in lvAusgabe.Items)
                    Ausgabe += "\"" + lvi.SubItems[chTechnologienummer.Index].Text.Replace("\"", "\"\"") + "\";\""
                              + lvi.SubItems[chPos.Index].Text.Replace("\"", "\"\"") + "\"\r\n";
            }
            else
            {
                if (cbKopfzeile.Checked)
                {
                    // The header line must list exactly the columns written per row, so the
                    // assembly path column is included only together with the wider row format
                    // below.
                    if (cbBaugruppenAnzeigen.Checked)
                        Ausgabe = strFA + ";Technologiebezeichnung;AG-Position;Arbeitsgang-Nr.;Arbeitsgangbezeichnung;Baugruppenpfad\r\n";
                    else
                        Ausgabe = strFA + ";Technologiebezeichnung;AG-Position;Arbeitsgang-Nr.;Arbeitsgangbezeichnung\r\n";
                }
                if (cbBaugruppenAnzeigen.Checked)
                {
                    foreach (ListViewItem lvi in lvAusgabe.Items)
                        Ausgabe += "\"" + lvi.SubItems[chTechnologienummer.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chTechnologiebez.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chPos.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chArbeitsgangnummer.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chArbeitsgangbez.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chBaugruppenpfad.Index].Text.Replace("\"", "\"\"") + "\"\r\n";
                }
                else
                {
                    foreach (ListViewItem lvi in lvAusgabe.Items)
                        Ausgabe += "\"" + lvi.SubItems[chTechnologienummer.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chTechnologiebez.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chPos.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chArbeitsgangnummer.Index].Text.Replace("\"", "\"\"") + "\";\""
                            + lvi.SubItems[chArbeitsgangbez.Index].Text.Replace("\"", "\"\"") + "\"\r\n";
                }
            }
            // Ausgabe can contain just the header line, so the item count check is what stops an
            // export with no data rows; nothing is written in that case.
            if (Ausgabe.Length == 0 || lvAusgabe.Items.Count == 0)
            {
                MessageBox.Show(this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Die Ergebnisliste ist leer."), Sprachtools.Translate("In Datei exportieren"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SaveFileDialog SaveDialog = new SaveFileDialog())
            {
                // The suggested file name carries a timestamp of day, month, year, hour, minute
                // and second without separators, so repeated exports do not suggest the same name.
                SaveDialog.FileName = "Arbeitsgaenge " + DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".csv";
                if (SaveDialog.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
                {
                    // Opens with append set to false, so an existing file is overwritten, and uses
                    // the system default code page rather than UTF-8.
                    StreamWriter sw = new StreamWriter(SaveDialog.FileName, false, Encoding.Default);
                    sw.Write(Ausgabe);
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Stored reports are not supported by this panel, so loading, deleting and printing do
        /// nothing.
        /// </summary>
        public override void Laden(int BerichtID)
        { }

        public override void Löschen()
        { }

        public override void Drucken()
        { }


        /// <summary>
        /// Collects matching work steps through one query, filters each row in code, optionally
        /// adds assembly paths, and then replaces the list view content and updates the toolbar and
        /// first column header.
        /// </summary>
        public override void BerichtErstellen()
        {
            //Technologien in denen AG ohne Kosten enthalten sind
            string cmdTechs = "SELECT DISTINCT t.technologieid,"
                + "t.atechnologienummer,"
                + "t.abezeichnung AS tbezeichnung,tp.posnummer,ag.aarbeitsgangnummer,"
                + "ag.abezeichnung AS agbezeichnung ";
            // In order mode, every branch selects the order id, kind and number, and the join
            // below yields one row per order that uses the technology.
            if (this.rbFA.Checked)
                cmdTechs += ",f.auftragid,f.eart,f.aauftragnummer ";
            cmdTechs += "FROM technologie t JOIN techposition tp ON tp.technologieid=t.technologieid ";
            // Only in technology mode without assemblies are rows limited to technologies with
            // copy number 0; with assemblies shown or in order mode, all copies are included.
            if (!cbBaugruppenAnzeigen.Checked && this.rbTech.Checked)
                cmdTechs += "AND t.kopienummer=0 ";
            if (this.rbFA.Checked)
                cmdTechs += "JOIN Fertigungsauftrag f ON f.technologieid=t.technologieid ";
            // cmdTechs ends with the zero-fixed-cost work step join and is repeated at the start
            // of every UNION branch, which keeps the column lists of the branches identical as
            // UNION requires.
            cmdTechs += "JOIN arbeitsgang ag ON ag.arbeitsgangid=tp.komponentid "
                + "AND ag.fpFixeKosten=0 ";
            List<NullFixkostenAGListViewEntry> NullKostenLVEntrys = new List<NullFixkostenAGListViewEntry>();
            // First branch: in-house work steps assigned to resource headers of the listed type
            // ids, where either the lead time or the wage cost is zero.
            string cmd = cmdTechs
                + "JOIN eigenleistung el ON el.ArbeitsgangID=ag.ArbeitsgangID "
                + "JOIN eigenleistungresszuo elz ON elz.eigenleistungID=el.eigenleistungID "
                + "AND elz.ressourcenheaderid IN (SELECT ressourcenheaderid FROM ressourcenheader WHERE typid IN(4,5,7)) "
                + "WHERE ag.beigenleistbar=1 AND (el.fpDurchlaufzeit=0 OR elz.fpKostenTSLohn=0)";
            //Fremd
            if (!cbNurEigenleistung.Checked)
                cmd += " UNION " + cmdTechs
                    + "WHERE ag.bfremd=1 ";
            //Ohne Summe Kosten Personal
            if (cbOhnePersonal.Checked)
                cmd += " UNION " + cmdTechs
                + "JOIN eigenleistung el ON el.ArbeitsgangID=ag.ArbeitsgangID "
                + "WHERE ag.beigenleistbar=1 AND el.eigenleistungID NOT IN "
                + "(SELECT DISTINCT eigenleistungid FROM eigenleistungresszuo elz "
                + "JOIN ressourcenheader h ON h.ressourcenheaderid=elz.ressourcenheaderid "
                + "AND h.typid IN(4,5,7))";
            // UNION removes rows that several branches return twice, and the final ORDER BY
            // applies to the combined result, sorting by technology and then position.
            cmd += " ORDER BY technologieid, posnummer";
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
            {
                while (reader.Read())
                {
                    //Außen-AG mit Eigenleistung ohne Kosten
                    if (!cbOhnePersonal.Checked)
                        using (IDataReaderEx kostenreader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT t.technologieid "
                            + "FROM technologie t JOIN techposition tp "
                            + "ON tp.technologieid=t.technologieid AND t.kopienummer=0 "
                            + "JOIN arbeitsgang ag ON ag.arbeitsgangid=tp.komponentid "
                            + "AND ag.fpFixeKosten=0 "
                            + "JOIN eigenleistung el ON el.ArbeitsgangID=ag.ArbeitsgangID "
                            + "JOIN eigenleistungresszuo elz ON elz.eigenleistungID=el.eigenleistungID "
                            + "AND elz.ressourcenheaderid IN (SELECT ressourcenheaderid FROM ressourcenheader WHERE typid IN (4,5,7)) "
                            + "WHERE ag.beigenleistbar=1 AND (el.fpDurchlaufzeit<>0 AND elz.fpKostenTSLohn<>0) "
                            + "AND t.technologieid=" + reader.GetInt32("technologieid").ToString()
                            + " ORDER BY technologieid, posnummer"))
                        {
                            if (kostenreader.Read())
                                //Wenigstens AG mit Kosten
                                continue;
                        }
                    // Rows whose technology number parses as a GUID are skipped.
                    if (Technologie.IsGUID(reader.GetString("atechnologienummer")))
                        continue;   //übersprungen, da nicht mehr gültige Baugruppe
                    NullFixkostenAGListViewEntry lvEntry = new NullFixkostenAGListViewEntry();
                    // Technology mode stores the technology id and number. Order mode stores the
                    // order id and builds the label from the kind abbreviation, the order number
                    // and the technology number in parentheses: kind 1 and 2 select the two other
                    // abbreviations, and any other value selects the customer order one.
                    if (rbTech.Checked)
                    {
                        lvEntry.TechnologieID = reader.GetInt32("technologieid");
                        lvEntry.TechnologieNummer = reader.GetString("atechnologienummer");
                    }
                    else
                    {
                        lvEntry.TechnologieID = reader.GetInt32("auftragid");
                        string FAAbkürzung = FertigungsauftragArt.Kundenauftrag.Kürzel;
                        if (reader.GetInt32("eart") == 1)
                            FAAbkürzung = FertigungsauftragArt.Lagerauftrag.Kürzel;
                        else if (reader.GetInt32("eart") == 2)
                            FAAbkürzung = FertigungsauftragArt.Unterauftrag.Kürzel;
                        lvEntry.TechnologieNummer = FAAbkürzung + reader.GetString("aauftragnummer") + " ("
                            + reader.GetString("atechnologienummer") + ")";
                    }
                    // The upper technology id starts out equal to the row's own id.
                    lvEntry.LetzteOberTechnologieID = lvEntry.TechnologieID;
                    lvEntry.TechnologieBezeichnung = reader.GetString("tbezeichnung");
                    lvEntry.Position = reader.GetString("posnummer");
                    lvEntry.ArbeitsgangNummer = reader.GetString("aarbeitsgangnummer");
                    lvEntry.ArbeitsgangBezeichnung = reader.GetString("agbezeichnung");
                    NullKostenLVEntrys.Add(lvEntry);
                }
            }
            //Baugruppenpfad generieren
            if (cbBaugruppenAnzeigen.Checked)
            {
                // Only entries that receive a path are copied into this new list; entries where
                // GetPfad returns true or throws ApplicationException are dropped.
                List<NullFixkostenAGListViewEntry> entrys = new List<NullFixkostenAGListViewEntry>();
                TimeProgress progressDialog = new TimeProgress(true, true, false);
                progressDialog.SetDescription(Sprachtools.Translate("Bitte warten..."));
                progressDialog.SetDetailDescription(Sprachtools.Translate("Suche Baugruppen..."));
                // The range equals the entry count because each pass of the loop increments the
                // progress by exactly one.
                progressDialog.SetRange(0, NullKostenLVEntrys.Count);
                progressDialog.Show();
                foreach (NullFixkostenAGListViewEntry entry in NullKostenLVEntrys)
                {
                    try
                    {
                        string pfad = "";
                        if (Technologie.GetPfad(entry.TechnologieID, ref pfad))
                            continue;   //übersprungen, da nicht mehr gültige Baugruppe
                        entry.Baugruppenpfad = pfad;
                        entrys.Add(entry);
                    }
                    catch (ApplicationException)
                    {
                        //wurde gelöscht
                    }
                    // Errors from updating the progress dialog are swallowed so that path building
                    // carries on.
                    try { progressDialog.Increment(1); }
                    catch
                    {
                        //Löschen und Editieren erzeugt schon mal Fehler
                    }
                    // On abort, the loop stops and the entries not yet processed are discarded
                    // when the list is replaced below.
                    if (progressDialog.IsAborting)
                        break;
                }
                NullKostenLVEntrys = entrys;
                progressDialog.Close();
            }
            ListViewItem lvi;
            // Rows are added with AddOptimiert inside the loop, and ShowAddedListViewItems is
            // called once after it. The Tag is stored as a boxed int, which the activation handler
            // casts back.
            lvAusgabe.Items.Clear();
            foreach (NullFixkostenAGListViewEntry entry in NullKostenLVEntrys)
            {
                lvi = new ListViewItem(entry.ToStringArray());
                lvi.Tag = entry.TechnologieID;
                this.lvAusgabe.Items.AddOptimiert(lvi);
            }
            lvAusgabe.Items.ShowAddedListViewItems();
            // Export and new become available only when the run produced at least one row.
            this.form.TsSpeichern.Enabled = lvAusgabe.Items.Count > 0;
            this.form.TsNeu.Enabled = this.form.TsSpeichern.Enabled;
            // The header is set after the run, so it records the mode of the data actually shown;
            // Speichern and the activation handler rely on it even if the radio buttons are
            // changed later.
            chTechnologienummer.Text = rbTech.Checked
                ? Sprachtools.Translate("Tech.-Nr.")
                : Sprachtools.Translate("FA (Tech.)");
            // An empty result is reported to the user instead of silently leaving an empty list.
            if (lvAusgabe.Items.Count == 0)
                MessageBox.Show(this.FindForm() ?? ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Keine Technologien mit Arbeitsgängen ohne hinterlegte Kosten gefunden."),
                    Sprachtools.Translate("Spezialberichte"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens an editor for the first selected row. The header text decides whether the Tag is
        /// treated as a technology id or an order id, and nothing happens when the user lacks edit
        /// permission for that record type.
        /// </summary>
        private void lvAusgabe_ItemActivate(object sender, System.EventArgs e)
        {
            if (this.lvAusgabe.SelectedItems.Count > 0)
            {
                if (chTechnologienummer.Text == "Tech.-Nr.")
                {
                    if (!new DatensatzPermSet("53", CallaTia.LizenzTyp.Technologie, false).Edit)
                        return;
                    Technologie Tech = new Technologie((int)this.lvAusgabe.SelectedItems[0].Tag);
                    try
                    {
                        // Edit mode is requested before the dialog opens, and the finally block
                        // leaves it again whether the dialog closes normally or throws; exception
                        // messages are shown as a notification.
                        Tech.QueryEditmode();
                        if (Tech != null)
                        {
                            using (TechnologieEditForm TFrm = new TechnologieEditForm(Tech))
                            {
                                TFrm.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Tech.LeaveEditmode();
                        ZephirEvents.Notification(ex.Message);
                    }
                    finally
                    {
                        Tech.LeaveEditmode();
                    }
                }
                else
                {
                    if (!new DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false).Edit)
                        return;
                    // Order branch: it follows the same pattern as the technology branch, using
                    // the Tag as the manufacturing order id and a separate permission set.
                    Fertigungsauftrag FA = new Fertigungsauftrag((int)this.lvAusgabe.SelectedItems[0].Tag);
                    try
                    {
                        FA.QueryEditmode();
                        if (FA != null)
                        {
                            using (FertigungsauftragEditForm FAFrm = new FertigungsauftragEditForm(FA))
                            {
                                FAFrm.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FA.LeaveEditmode();
                        ZephirEvents.Notification(ex.Message);
                    }
                    finally
                    {
                        FA.LeaveEditmode();
                    }
                }
            }
        }
        #endregion Methoden

        /// <summary>
        /// Order mode builds no assembly paths, so the option is disabled and cleared; otherwise
        /// the technology-only path step could still run in order mode.
        /// </summary>
        private void rbFA_CheckedChanged(object sender, EventArgs e)
        {
            this.cbBaugruppenAnzeigen.Enabled = !rbFA.Checked;
            if(rbFA.Checked)
                this.cbBaugruppenAnzeigen.Checked = false;
        }

        private void rbTech_CheckedChanged(object sender, EventArgs e)
        {
            // Switching back to technology mode re-enables the assembly option but leaves it
            // unchecked.
            this.cbBaugruppenAnzeigen.Enabled = rbTech.Checked;
        }

        #region Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Managed components such as the tooltip are disposed only on explicit disposal, not
			// from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gpAnzeigeoptionen = new System.Windows.Forms.GroupBox();
            this.rbFA = new System.Windows.Forms.RadioButton();
            this.rbTech = new System.Windows.Forms.RadioButton();
            this.cbOhnePersonal = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBaugruppenAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbNurEigenleistung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gpDateiausgabe = new System.Windows.Forms.GroupBox();
            this.cbKopfzeile = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbNurNummer = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbAusgabe = new System.Windows.Forms.GroupBox();
            this.lvAusgabe = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chTechnologienummer = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chTechnologiebez = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPos = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chArbeitsgangnummer = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chArbeitsgangbez = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chBaugruppenpfad = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.gpAnzeigeoptionen.SuspendLayout();
            this.gpDateiausgabe.SuspendLayout();
            this.gbAusgabe.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpAnzeigeoptionen
            // 
            this.gpAnzeigeoptionen.Controls.Add(this.rbFA);
            this.gpAnzeigeoptionen.Controls.Add(this.rbTech);
            this.gpAnzeigeoptionen.Controls.Add(this.cbOhnePersonal);
            this.gpAnzeigeoptionen.Controls.Add(this.cbBaugruppenAnzeigen);
            this.gpAnzeigeoptionen.Controls.Add(this.cbNurEigenleistung);
            this.gpAnzeigeoptionen.Location = new System.Drawing.Point(0, 0);
            this.gpAnzeigeoptionen.Name = "gpAnzeigeoptionen";
            this.gpAnzeigeoptionen.Size = new System.Drawing.Size(348, 112);
            this.gpAnzeigeoptionen.TabIndex = 10;
            this.gpAnzeigeoptionen.TabStop = false;
            this.gpAnzeigeoptionen.Text = "Anzeigeoptionen";
            // 
            // rbFA
            // 
            this.rbFA.AutoSize = true;
            this.rbFA.Location = new System.Drawing.Point(204, 84);
            this.rbFA.Name = "rbFA";
            this.rbFA.Size = new System.Drawing.Size(129, 19);
            this.rbFA.TabIndex = 6;
            this.rbFA.Text = "Fertigungsaufträge";
            this.rbFA.UseVisualStyleBackColor = true;
            this.rbFA.CheckedChanged += new System.EventHandler(this.rbFA_CheckedChanged);
            // 
            // rbTech
            // 
            this.rbTech.AutoSize = true;
            this.rbTech.Checked = true;
            this.rbTech.Location = new System.Drawing.Point(17, 84);
            this.rbTech.Name = "rbTech";
            this.rbTech.Size = new System.Drawing.Size(99, 19);
            this.rbTech.TabIndex = 5;
            this.rbTech.TabStop = true;
            this.rbTech.Text = "Technologien";
            this.rbTech.UseVisualStyleBackColor = true;
            this.rbTech.CheckedChanged += new System.EventHandler(this.rbTech_CheckedChanged);
            // 
            // cbOhnePersonal
            // 
            this.cbOhnePersonal.AutoSize = true;
            this.cbOhnePersonal.Location = new System.Drawing.Point(16, 64);
            this.cbOhnePersonal.Name = "cbOhnePersonal";
            this.cbOhnePersonal.Size = new System.Drawing.Size(328, 19);
            this.cbOhnePersonal.TabIndex = 4;
            this.cbOhnePersonal.Text = "auch Arbeitsgänge ohne Personalressourcen anzeigen";
            this.toolTip.SetToolTip(this.cbOhnePersonal, "zeigt auch Arbeitsgänge (Eigenleistung) an, denen keine Personalressourcen zugeor" +
        "dnet sind");
            this.cbOhnePersonal.UseVisualStyleBackColor = true;
            // 
            // cbBaugruppenAnzeigen
            // 
            this.cbBaugruppenAnzeigen.AutoSize = true;
            this.cbBaugruppenAnzeigen.Location = new System.Drawing.Point(16, 44);
            this.cbBaugruppenAnzeigen.Name = "cbBaugruppenAnzeigen";
            this.cbBaugruppenAnzeigen.Size = new System.Drawing.Size(218, 19);
            this.cbBaugruppenAnzeigen.TabIndex = 3;
            this.cbBaugruppenAnzeigen.Text = "Baugruppentechnologien anzeigen";
            this.toolTip.SetToolTip(this.cbBaugruppenAnzeigen, "zeigt auch Arbeitsgänge in Baugruppen an");
            this.cbBaugruppenAnzeigen.UseVisualStyleBackColor = true;
            // 
            // cbNurEigenleistung
            // 
            this.cbNurEigenleistung.AutoSize = true;
            this.cbNurEigenleistung.Checked = true;
            this.cbNurEigenleistung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbNurEigenleistung.Location = new System.Drawing.Point(16, 24);
            this.cbNurEigenleistung.Name = "cbNurEigenleistung";
            this.cbNurEigenleistung.Size = new System.Drawing.Size(211, 19);
            this.cbNurEigenleistung.TabIndex = 2;
            this.cbNurEigenleistung.Text = "nur Arbeitsgänge in Eigenleistung";
            this.toolTip.SetToolTip(this.cbNurEigenleistung, "zeigt nur Arbeitsgänge an, die eigenleistbar sind");
            this.cbNurEigenleistung.UseVisualStyleBackColor = true;
            // 
            // gpDateiausgabe
            // 
            this.gpDateiausgabe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gpDateiausgabe.Controls.Add(this.cbKopfzeile);
            this.gpDateiausgabe.Controls.Add(this.cbNurNummer);
            this.gpDateiausgabe.Location = new System.Drawing.Point(352, 0);
            this.gpDateiausgabe.Name = "gpDateiausgabe";
            this.gpDateiausgabe.Size = new System.Drawing.Size(209, 112);
            this.gpDateiausgabe.TabIndex = 11;
            this.gpDateiausgabe.TabStop = false;
            this.gpDateiausgabe.Text = "Dateiausgabe";
            // 
            // cbKopfzeile
            // 
            this.cbKopfzeile.Checked = true;
            this.cbKopfzeile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKopfzeile.Location = new System.Drawing.Point(16, 48);
            this.cbKopfzeile.Name = "cbKopfzeile";
            this.cbKopfzeile.Size = new System.Drawing.Size(188, 19);
            this.cbKopfzeile.TabIndex = 13;
            this.cbKopfzeile.Text = "Kopfzeile speichern";
            this.toolTip.SetToolTip(this.cbKopfzeile, "gibt an, ob die Kopfzeile der Tabelle mit in die Ausgabedatei geschrieben werden " +
        "soll");
            this.cbKopfzeile.UseVisualStyleBackColor = true;
            // 
            // cbNurNummer
            // 
            this.cbNurNummer.Checked = true;
            this.cbNurNummer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbNurNummer.Location = new System.Drawing.Point(16, 24);
            this.cbNurNummer.Name = "cbNurNummer";
            this.cbNurNummer.Size = new System.Drawing.Size(188, 19);
            this.cbNurNummer.TabIndex = 12;
            this.cbNurNummer.Text = "nur Tech-Nr. und AG-Position";
            this.toolTip.SetToolTip(this.cbNurNummer, "es werden nur Technologienummer und Arbeitsgangposition in die Ausgabedatei gesc" +
        "hrieben");
            this.cbNurNummer.UseVisualStyleBackColor = true;
            // 
            // gbAusgabe
            // 
            this.gbAusgabe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAusgabe.Controls.Add(this.lvAusgabe);
            this.gbAusgabe.Location = new System.Drawing.Point(0, 112);
            this.gbAusgabe.Name = "gbAusgabe";
            this.gbAusgabe.Size = new System.Drawing.Size(561, 265);
            this.gbAusgabe.TabIndex = 20;
            this.gbAusgabe.TabStop = false;
            this.gbAusgabe.Text = "Ausgabe";
            // 
            // lvAusgabe
            // 
            this.lvAusgabe.AllowColumnReorder = true;
            this.lvAusgabe.BackColor = System.Drawing.SystemColors.Window;
            this.lvAusgabe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTechnologienummer,
            this.chTechnologiebez,
            this.chPos,
            this.chArbeitsgangnummer,
            this.chArbeitsgangbez,
            this.chBaugruppenpfad});
            this.lvAusgabe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAusgabe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAusgabe.FullRowSelect = true;
            this.lvAusgabe.GridLines = true;
            this.lvAusgabe.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvAusgabe.HideSelection = false;
            this.lvAusgabe.Location = new System.Drawing.Point(3, 17);
            this.lvAusgabe.Name = "lvAusgabe";
            this.lvAusgabe.Protected = false;
            this.lvAusgabe.Size = new System.Drawing.Size(555, 245);
            this.lvAusgabe.SpalteAnpassen = true;
            this.lvAusgabe.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0};
            this.lvAusgabe.TabIndex = 10;
            this.lvAusgabe.UseCompatibleStateImageBehavior = false;
            this.lvAusgabe.View = System.Windows.Forms.View.Details;
            this.lvAusgabe.ItemActivate += new System.EventHandler(this.lvAusgabe_ItemActivate);
            // 
            // chTechnologienummer
            // 
            this.chTechnologienummer.Text = "Tech.-Nr.";
            this.chTechnologienummer.Width = 123;
            // 
            // chTechnologiebez
            // 
            this.chTechnologiebez.Text = "Tech.-Bezeichnung";
            this.chTechnologiebez.Width = 183;
            // 
            // chPos
            // 
            this.chPos.Text = "Position";
            // 
            // chArbeitsgangnummer
            // 
            this.chArbeitsgangnummer.Text = "AG-Nr.";
            this.chArbeitsgangnummer.Width = 91;
            // 
            // chArbeitsgangbez
            // 
            this.chArbeitsgangbez.Text = "AG-Bezeichnung";
            this.chArbeitsgangbez.Width = 182;
            // 
            // chBaugruppenpfad
            // 
            this.chBaugruppenpfad.Text = "Pfad der Baugruppe";
            this.chBaugruppenpfad.Width = 248;
            // 
            // BerichtNullFixkostenAGPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbAusgabe);
            this.Controls.Add(this.gpDateiausgabe);
            this.Controls.Add(this.gpAnzeigeoptionen);
            this.Name = "BerichtNullFixkostenAGPanel";
            this.Size = new System.Drawing.Size(561, 385);
            this.gpAnzeigeoptionen.ResumeLayout(false);
            this.gpAnzeigeoptionen.PerformLayout();
            this.gpDateiausgabe.ResumeLayout(false);
            this.gbAusgabe.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #endregion Designer
    }
}
