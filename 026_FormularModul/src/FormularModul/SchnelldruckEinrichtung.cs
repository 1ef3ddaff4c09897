/*
 * Windows form for maintaining quick-print printer settings, stored as rows of the DruckerParam
 * table: the panel on the left lists the rows, and the group box on the right shows one row's
 * form, form type, user, printer, paper, duplex, copies and margins. Selecting a list item loads
 * its row into zdt and the controls through MaskenLaden. Bearbeiten or Neu switch to edit mode,
 * InitMask fills the lists that depend on the printer, and Speichern checks the input, writes the
 * controls back into zdt and updates the list item. The editiermodus flag is set only by
 * SwitchButtons, and control events call SetModified only while it is true. A new row that is not
 * yet saved carries tag -1 in the list and DruckerParamID 0 in zdt.
 */
namespace FormularModul
{
    using CRXI_R2;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.SpecialControls;
    using CallaTia;
    using ListViewControl = WindowsControlLibrary.BaseControls.ListViewControl;

    public class SchnelldruckEinrichtung : ZephirBaseForm2
    {
        internal ZephirCheckBox cbCustomFormat;
        private ZephirComboBox cbFormTyp;
        private ZephirComboBox cbPrinters;
        internal ZephirCheckBox ckbSortieren;
        private ZephirComboBox comboPaperSize;
        private ZephirComboBox comboPaperSource;
        private IContainer components;
        internal DecimalTextBox dtbLinks;
        internal DecimalTextBox dtbOben;
        internal DecimalTextBox dtbRechts;
        internal DecimalTextBox dtbUnten;
        private ErrorProvider errorProvider1;
        /// <summary>
        /// True when the current user has role "45"; it lets that user pick any user and edit or
        /// delete rows that have no user assigned.
        /// </summary>
        private bool bAdmin;
        private FormularPicker formularPicker;
        private GroupBox gbAusrichtung;
        private GroupBox gbCustomFormat;
        private GroupBox gbMain;
        private GroupBox gbPaper;
        private GroupBox gbRänder;
        private GroupBox groupBox4;
        private ZephirLabel label1;
        private ZephirLabel label10;
        private ZephirLabel label15;
        private ZephirLabel label16;
        private ZephirLabel label17;
        private ZephirLabel label18;
        private ZephirLabel label19;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirLabel label7;
        private ZephirLabel label8;
        private ZephirLabel label9;
        private ZephirLabel lbCustomFormat;
        private IntegerTextBox itbKopien;
        /// <summary>
        /// Settings of the printer currently shown; Speichern refuses to save unless IsValid is
        /// true.
        /// </summary>
        private PrinterSettings currPS;
        /// <summary>
        /// Tracks whether the shown record is new or modified; Neu replaces it with a fresh
        /// instance.
        /// </summary>
        private Datensatz datensatz;
        /// <summary>
        /// Holds the DruckerParam row being shown or edited; Neu and MaskenLaden re-query it, and
        /// Delete and Speichern write it back with Update.
        /// </summary>
        private ZephirDataTable zdt;
        private RadioButton rbHochfmt;
        private RadioButton rbQuerfmt;
        private SchnelldruckSuchPanel ucSchnellDruck;
        private ZephirComboBox zcbDuplex;
        private SortedList sl_printers;
        private UserPicker userPicker;

        /// <summary>
        /// All setup runs only when a current user exists; otherwise only the designer controls are
        /// built. The event handlers are attached after the search panel is initialised, and each
        /// installed printer name goes both into the combo and, as a key with a null value, into
        /// sl_printers. The mask is cleared and the buttons are put into the no-selection state
        /// before change handlers are installed on gbMain. The initial query uses WHERE FALSE, so
        /// zdt starts with the table's columns and no rows, keyed on DruckerParamID.
        /// </summary>
        public SchnelldruckEinrichtung(User Usr) : base(Usr, LizenzTyp.Advanced, null)
        {
            this.InitializeComponent();
            if (User.Current != null)
            {
                this.ActiveControl = this.ucSchnellDruck;
                base.SecurityLevel = 2;
                base.InitZephirBaseClass(this.ucSchnellDruck, null, false);
                this.ucSchnellDruck.Init(this.user);
                this.datensatz = new Datensatz();
                this.ucSchnellDruck.zephirListView1.ItemActivate += new EventHandler(this.ucSchnellDruck_ItemActivate);
                this.ucSchnellDruck.zephirListView1.SelectedIndexChanged += new EventHandler(this.ucSchnellDruck_SelectedIndexChanged);
                this.currPS = new PrinterSettings();
                this.cbPrinters.BeginUpdate();
                this.sl_printers = new SortedList(PrinterSettings.InstalledPrinters.Count);
                foreach (string druckerName in PrinterSettings.InstalledPrinters)
                {
                    this.cbPrinters.Items.Add(druckerName);
                    this.sl_printers.Add(druckerName, null);
                }
                this.cbPrinters.SelectedIndex = -1;
                this.cbPrinters.EndUpdate();
                this.zcbDuplex.BeginUpdate();
                this.zcbDuplex.Items.Add(Duplex.Simplex);
                this.zcbDuplex.Items.Add(Duplex.Vertical);
                this.zcbDuplex.Items.Add(Duplex.Horizontal);
                this.zcbDuplex.EndUpdate();
                this.LeereMaskeLaden(true);
                this.SwitchButtons(0);
                base.ChangedHandlerInstallieren(this.gbMain);
                this.bAdmin = User.Current.IsInRole("45");
                this.zdt = new ZephirDataTable(this.dbConn, "DruckerParam", "SELECT * FROM DruckerParam WHERE FALSE", null, false, new string[] { "DruckerParamID" });
            }
        }

        /// <summary>
        /// Gives the base form the record tracker of the row currently shown.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return this.datensatz;
            }
        }

        /// <summary>
        /// Runs only with a selected list item and the edit button enabled. SwitchButtons(3) sets
        /// editiermodus before InitMask refills the lists, so change events raised during the
        /// refill call SetModified. Reject comes after that refill, and UpdateButtons then sets
        /// save and discard from datensatz.Modified.
        /// </summary>
        protected override void Bearbeiten()
        {
            if ((this.ucSchnellDruck.zephirListView1.SelectedItems != null) && (this.ucSchnellDruck.zephirListView1.SelectedItems.Count > 0) && this.tsBearbeiten.Enabled)
            {
                this.SwitchButtons(3);
                this.ProtectControls(false);
                this.InitMask(true);
                this.datensatz.Reject();
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Outside edit mode the orientation buttons are always disabled. In edit mode the checkbox
        /// also opens or locks the custom-format group and counts as a change.
        /// </summary>
        private void cbCustomFormat_CheckedChanged(object sender, EventArgs e)
        {
            bool ausrichtungAktiv;
            if (this.editiermodus)
            {
                ausrichtungAktiv = this.cbCustomFormat.Checked;
                this.SetEditable(this.gbCustomFormat, ausrichtungAktiv);
                this.SetModified();
            }
            else
            {
                ausrichtungAktiv = false;
            }
            this.rbHochfmt.Enabled = ausrichtungAktiv;
            this.rbQuerfmt.Enabled = ausrichtungAktiv;
        }

        private void cbFormTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.editiermodus)
            {
                this.SetModified();
            }
        }

        /// <summary>
        /// Index -1 only locks and clears the detail controls, not the form, user or printer.
        /// Outside edit mode a selection change does nothing else.
        /// </summary>
        private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbPrinters.SelectedIndex == -1)
            {
                this.LeereMaskeLaden(false);
            }
            else if (this.editiermodus)
            {
                string strPrinter = this.cbPrinters.Text;
                PrinterSettings settings = null;
                settings = Printers.GetPrinterSettings(strPrinter);
                // Valid printer: its paper sizes and sources fill the paper combos, and duplex is
                // locked when the printer cannot print both sides.
                if (settings.IsValid)
                {
                    this.currPS = settings;
                    if (this.cbCustomFormat.Protected)
                    {
                        this.ProtectControls(false);
                    }
                    Printers.Fill_PaperSize(this.currPS, this.comboPaperSize);
                    Printers.Fill_PaperSource(this.currPS, this.comboPaperSource);
                    this.zcbDuplex.DropDownStyle = ComboBoxStyle.DropDownList;
                    this.zcbDuplex.Protected = !this.currPS.CanDuplex;
                    Trace.WriteLine(strPrinter, "Prt is valid");
                }
                else
                {
                    // Unknown printer: the paper combos switch to plain text showing "not
                    // available", and the printer combo stays unlocked so another printer can be
                    // chosen. The method returns before SetModified, so this choice alone does not
                    // enable saving.
                    this.LeereMaskeLaden(false);
                    this.cbPrinters.Protected = false;
                    this.comboPaperSize.DropDownStyle = ComboBoxStyle.Simple;
                    this.comboPaperSize.Text = Sprachtools.Translate("Nicht verfügbar");
                    this.comboPaperSource.DropDownStyle = ComboBoxStyle.Simple;
                    this.comboPaperSource.Text = Sprachtools.Translate("Nicht verfügbar");
                    this.currPS.PrinterName = strPrinter;
                    Trace.WriteLine(strPrinter, "Prt NOT VALID");
                    return;
                }
                this.SetModified();
            }
        }

        /// <summary>
        /// DruckerParamID of a new, unsaved record is taken as -1, which is the tag Neu gave its
        /// list item. The current zdt row is deleted and written back before the list is touched.
        /// </summary>
        private void Delete()
        {
            int druckerParamID;
            if (this.datensatz.IsNew)
            {
                druckerParamID = -1;
            }
            else
            {
                druckerParamID = this.zdt.GetInt32("DruckerParamID");
            }
            Trace.WriteLine(druckerParamID + " / " + this.zdt.Cursor + " / " + this.zdt.RowCount, "DEL");
            this.zdt.DeleteRow();
            this.zdt.Update();
            this.datensatz.Delete();
            ListViewControl.ZephirListView listView = this.ucSchnellDruck.zephirListView1;
            ListViewItem eintrag = listView.FindByTag(druckerParamID);
            if (eintrag != null)
            {
                // The neighbour at the removed index takes the selection. Example: with items 0 to
                // 2 and item 2 removed, the count becomes 2, which equals the index, so item 1 is
                // selected. When the list is empty the whole mask is cleared.
                int index = eintrag.Index;
                listView.Items.Remove(eintrag);
                if (listView.Items.Count > 0)
                {
                    if (listView.Items.Count == index)
                    {
                        index--;
                    }
                    listView.Items[index].Focused = true;
                    listView.Items[index].Selected = true;
                }
                else
                {
                    this.LeereMaskeLaden(true);
                }
            }
        }

        private void Drucken(int FormID)
        {
        }

        /// <summary>
        /// Picking another form reloads the form-type list; null makes LoadFormularParam select the
        /// first entry.
        /// </summary>
        private void formularPicker_ContentChanged(object sender, EventArgs e)
        {
            if (this.editiermodus)
            {
                this.SetModified();
                this.LoadFormularParam(null);
            }
        }

        /// <summary>
        /// Called when editing starts, with BWarning true from Bearbeiten and false from Neu. The
        /// stored printer name is mapped to its name in the current terminal session, and that
        /// mapped name is the one whose settings are loaded.
        /// </summary>
        private void InitMask(bool BWarning)
        {
            this.LoadFormularParam(this.zdt.GetString("aParamName"));
            this.cbPrinters.DropDownStyle = ComboBoxStyle.DropDownList;
            string druckerName = this.zdt.GetString("aDruckerName");
            string terminalDruckerName = KernelBase.PrinterNameTerminal(KernelBase.GetSessionID(), druckerName);
            // The combo text changes only when the session name differs and is not empty;
            // otherwise it keeps the stored name.
            if ((terminalDruckerName != druckerName) && !string.IsNullOrEmpty(terminalDruckerName))
            {
                this.cbPrinters.Text = terminalDruckerName;
            }
            this.currPS = Printers.GetPrinterSettings(terminalDruckerName);
            if (this.currPS.IsValid)
            {
                Printers.Fill_PaperSize(this.currPS, this.comboPaperSize);
                Printers.Fill_PaperSource(this.currPS, this.comboPaperSource);
                this.zcbDuplex.DropDownStyle = ComboBoxStyle.DropDownList;
                this.zcbDuplex.Protected = !this.currPS.CanDuplex;
            }
            else
            {
                this.comboPaperSize.DropDownStyle = ComboBoxStyle.Simple;
                this.comboPaperSize.Text = Sprachtools.Translate("Nicht verfügbar");
                this.comboPaperSource.DropDownStyle = ComboBoxStyle.Simple;
                this.comboPaperSource.Text = Sprachtools.Translate("Nicht verfügbar");
                if (BWarning)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Der ausgewählte Drucker '{0}' ist auf ihrem System nicht (mehr) verfügbar.", new object[] { this.zdt.GetString("aDruckerName") }), Sprachtools.Translate("Schnelldruck Einrichtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// BAlles true also resets form, form type, user and printer and locks all of gbMain. False
        /// only locks the printer-dependent controls. Both paths clear the error marks and the
        /// paper, orientation, duplex, copies and margin values.
        /// </summary>
        private void LeereMaskeLaden(bool BAlles)
        {
            if (BAlles)
            {
                this.formularPicker.FormularID = 0;
                this.cbFormTyp.Items.Clear();
                this.cbFormTyp.Text = "";
                this.userPicker.UserID = 0;
                this.cbPrinters.SelectedIndex = -1;
                this.SetEditable(this.gbMain, false);
            }
            else
            {
                this.ProtectControls(true);
            }
            this.errorProvider1.SetError(this.userPicker, "");
            this.errorProvider1.SetError(this.formularPicker, "");
            this.errorProvider1.SetError(this.cbPrinters, "");
            this.comboPaperSize.SelectedIndex = -1;
            this.comboPaperSource.SelectedIndex = -1;
            this.cbCustomFormat.Checked = false;
            this.rbHochfmt.Checked = false;
            this.rbQuerfmt.Checked = false;
            this.zcbDuplex.SelectedIndex = -1;
            this.itbKopien.Text = "";
            this.ckbSortieren.Checked = false;
            this.dtbOben.Text = "";
            this.dtbUnten.Text = "";
            this.dtbLinks.Text = "";
            this.dtbRechts.Text = "";
        }

        /// <summary>
        /// Only an explicit No cancels; any other answer goes on to Delete.
        /// </summary>
        protected override void Löschen()
        {
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie diesen Datensatz wirklich löschen?"), Sprachtools.Translate(" Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
            {
                this.Delete();
            }
        }

        /// <summary>
        /// Fills the form-type combo with the parameter names of the selected form, each passed
        /// through TranslateVar, and then selects S.
        /// </summary>
        private void LoadFormularParam(string S)
        {
            this.cbFormTyp.BeginUpdate();
            if (this.cbFormTyp.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                this.cbFormTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            this.cbFormTyp.Items.Clear();
            // The mask clears the sign bit and the low 10 bits of FormularID, so several IDs share
            // one set of parameter names. Example: 5123 & 0x7ffffc00 = 5120, the same as for 5120
            // to 6143.
            DataReaderEx reader = this.dbConn.getResultReaderEx("SELECT aParamName FROM formularparam WHERE FormMainID=" + (this.formularPicker.FormularID & 0x7ffffc00).ToString(), new Parameter[0]);
            try
            {
                while (reader.Read())
                {
                    this.cbFormTyp.Items.Add(Sprachtools.TranslateVar(reader.GetString(0)));
                }
            }
            finally
            {
                if (reader != null)
                {
                    ((IDisposable) reader).Dispose();
                }
            }
            // No parameter names: the combo is locked and shown as plain text. Otherwise S is
            // selected when it matches an entry, and the first entry when it does not, which also
            // covers S being null.
            this.cbFormTyp.Protected = this.cbFormTyp.Items.Count == 0;
            if (this.cbFormTyp.Protected)
            {
                this.cbFormTyp.DropDownStyle = ComboBoxStyle.Simple;
            }
            else
            {
                this.cbFormTyp.SelectedItem = (S);
                if (this.cbFormTyp.SelectedIndex == -1)
                {
                    this.cbFormTyp.SelectedIndex = 0;
                }
            }
            this.cbFormTyp.EndUpdate();
        }

        /// <summary>
        /// Loads the selected list item's row into the controls. Tag -1 marks the unsaved new row
        /// and skips the reload, so zdt keeps the row Neu created.
        /// </summary>
        protected override void MaskenLaden()
        {
            object duplex;
            this.errorProvider1.SetError(this.userPicker, "");
            this.errorProvider1.SetError(this.formularPicker, "");
            this.errorProvider1.SetError(this.cbPrinters, "");
            int druckerParamID = (int) this.ucSchnellDruck.zephirListView1.SelectedItems[0].Tag;
            if (druckerParamID != -1)
            {
                this.zdt.Resync("SELECT * FROM druckerparam WHERE DruckerParamID=" + druckerParamID);
            }
            this.formularPicker.FormularID = this.zdt.GetInt32("FormularID");
            // The combos switch to plain text here because their lists are filled only by InitMask
            // once editing starts.
            this.cbFormTyp.DropDownStyle = ComboBoxStyle.Simple;
            this.cbFormTyp.Text = Sprachtools.TranslateVar(this.zdt.GetString("aParamName"));
            this.userPicker.UserID = this.zdt.GetNullsafeInt("UserID");
            this.cbPrinters.DropDownStyle = ComboBoxStyle.Simple;
            this.cbPrinters.Text = this.zdt.GetString("aDruckerName");
            this.comboPaperSize.DropDownStyle = ComboBoxStyle.Simple;
            this.comboPaperSize.Text = this.zdt.GetString("aPapierName");
            this.comboPaperSource.DropDownStyle = ComboBoxStyle.Simple;
            this.comboPaperSource.Text = this.zdt.GetString("aPapierQuelle");
            this.cbCustomFormat.Checked = this.zdt.GetBoolean("bCustomFormat");
            this.rbQuerfmt.Checked = this.zdt.GetBoolean("bQuerformat");
            this.rbHochfmt.Checked = !this.rbQuerfmt.Checked;
            // eDuplex holds the Duplex enum value. Zero or negative falls back to 1, which is
            // Duplex.Simplex, so a row saved with no duplex choice shows Simplex.
            int duplexID = this.zdt.GetInt32("eDuplex");
            if (duplexID > 0)
            {
                duplex = duplexID;
            }
            else
            {
                duplex = 1;
            }
            this.zcbDuplex.SelectedItem = ((Duplex) duplex);
            this.itbKopien.Value = this.zdt.GetInt32("Kopien");
            this.ckbSortieren.Checked = this.zdt.GetBoolean("bSortierung");
            // Margins are stored as integers in tenths of a millimetre and shown in millimetres.
            // Example: 100 becomes 10.0.
            this.dtbOben.Value = this.zdt.GetInt32("RandOben") / new decimal(10);
            this.dtbUnten.Value = this.zdt.GetInt32("RandUnten") / new decimal(10);
            this.dtbLinks.Value = this.zdt.GetInt32("RandLinks") / new decimal(10);
            this.dtbRechts.Value = this.zdt.GetInt32("RandRechts") / new decimal(10);
        }

        /// <summary>
        /// Starts a new record: an empty zdt row gets the default values, and a list item with
        /// empty sub-items and tag -1 stands for it until Speichern.
        /// </summary>
        protected override void Neu()
        {
            this.datensatz = new Datensatz();
            this.datensatz.New();
            this.zdt.Resync("SELECT * FROM druckerparam WHERE FALSE");
            this.zdt.AddRow();
            this.zdt["DruckerParamID"] = 0;
            this.zdt["FormularID"] = 0;
            this.zdt["UserID"] = DBNull.Value;
            this.zdt["aParamName"] = DBNull.Value;
            this.zdt["aDruckerName"] = "";
            // The default margin of 100 tenths equals 10 mm on each side.
            this.zdt["aPapierName"] = "A4";
            this.zdt["aPapierQuelle"] = "";
            this.zdt["bCustomFormat"] = false;
            this.zdt["bQuerformat"] = false;
            this.zdt["eDuplex"] = 1;
            this.zdt["Kopien"] = 1;
            this.zdt["bSortierung"] = true;
            this.zdt["RandOben"] = 100;
            this.zdt["RandUnten"] = 100;
            this.zdt["RandLinks"] = 100;
            this.zdt["RandRechts"] = 100;
            // The item gets one empty sub-item per column, so Speichern can later write
            // SubItems[0] to [3].
            ListViewItem item = new ListViewItem(new string[this.ucSchnellDruck.ActiveListView.Columns.Count]);
            item.Tag = -1;
            this.ucSchnellDruck.zephirListView1.Items.Add(item);
            // Selecting the item can raise the list's SelectedIndexChanged handler, which calls
            // MaskenLaden; tag -1 keeps it from reloading zdt. SwitchButtons(3) and InitMask then
            // put the mask into edit mode.
            item.Focused = true;
            item.Selected = true;
            this.ucSchnellDruck.zephirListView1.EnsureVisible(item.Index);
            this.SwitchButtons(3);
            this.ProtectControls(false);
            this.InitMask(false);
            this.ckbSortieren.Checked = true;
            // A user without the admin role is fixed as the owner of the new row.
            if (!this.bAdmin)
            {
                this.userPicker.UserID = this.user.UserID;
                this.userPicker.Protected = true;
            }
            this.itbKopien.Value = 1;
            this.SetModified();
        }

        /// <summary>
        /// BOn true locks the printer and paper controls. When unlocking, the margin boxes and
        /// orientation buttons stay locked unless the custom-format box is checked.
        /// </summary>
        private void ProtectControls(bool BOn)
        {
            this.cbPrinters.Protected = BOn;
            this.zcbDuplex.Protected = BOn;
            this.itbKopien.Protected = BOn;
            this.ckbSortieren.Protected = BOn;
            this.comboPaperSize.Protected = BOn;
            this.comboPaperSource.Protected = BOn;
            this.cbCustomFormat.Protected = BOn;
            if (!BOn && !this.cbCustomFormat.Checked)
            {
                BOn = true;
            }
            this.rbHochfmt.Enabled = !BOn;
            this.rbQuerfmt.Enabled = !BOn;
            this.dtbOben.Protected = BOn;
            this.dtbUnten.Protected = BOn;
            this.dtbLinks.Protected = BOn;
            this.dtbRechts.Protected = BOn;
        }

        private void rbHochfmt_CheckedChanged(object sender, EventArgs e)
        {
            if (this.editiermodus)
            {
                this.SetModified();
            }
        }

        /// <summary>
        /// Marks the record as changed and enables save and discard straight away, whatever
        /// SwitchButtons set before.
        /// </summary>
        private void SetModified()
        {
            this.datensatz.SetModified();
            this.tsSpeichern.Enabled = true;
            this.tsVerwerfen.Enabled = true;
        }

        /// <summary>
        /// Returns false, with an error mark, when no form is chosen or the printer is empty or not
        /// valid. Then it looks for another quick-print row with the same masked form ID, user and
        /// form type.
        /// </summary>
        protected override bool Speichern()
        {
            if (this.formularPicker.FormularID == 0)
            {
                this.errorProvider1.SetError(this.formularPicker, Sprachtools.Translate("Kein Formular ausgewählt."));
                return false;
            }
            this.errorProvider1.SetError(this.formularPicker, "");
            if ((this.cbPrinters.Text == "") || !this.currPS.IsValid)
            {
                this.errorProvider1.SetError(this.cbPrinters, Sprachtools.Translate("Kein (verfügbarer) Drucker ausgewählt."));
                return false;
            }
            this.errorProvider1.SetError(this.cbPrinters, "");
            string cmdText = "SELECT DruckerParamID,FormularID FROM druckerparam WHERE (FormularID & " + 0x7ffffc00.ToString() + ")=" + (this.formularPicker.FormularID & 0x7ffffc00).ToString() + " AND bQuick=1 AND UserID";
            // UserID -1 and 0 both mean no user, which is matched and stored as NULL.
            int userID = this.userPicker.UserID;
            if ((userID != -1) && (userID != 0))
            {
                cmdText = cmdText + "=" + userID;
            }
            else
            {
                cmdText = cmdText + " IS NULL";
            }
            if (this.cbFormTyp.Text != "")
            {
                // Backslashes and single quotes are doubled so the name fits inside the SQL string
                // literal.
                cmdText = cmdText + " AND aParamName='" + this.cbFormTyp.Text.Replace("\\", "\\\\").Replace("'", "''") + "'";
            }
            string vorhandeneID = null;
            string vorhandeneFormularID = "0";
            DataReaderEx reader = this.dbConn.getResultReaderEx(cmdText, new Parameter[0]);
            try
            {
                // When several rows match, the ID and form ID of the last one read are kept.
                // vorhandeneFormularID stays "0" when nothing matches.
                while (reader.Read())
                {
                    vorhandeneID = reader.GetString(0);
                    if (vorhandeneID != null)
                    {
                        vorhandeneFormularID = reader.GetString(1);
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    ((IDisposable) reader).Dispose();
                }
            }
            // A match that is the row being edited is no conflict. Otherwise Yes deletes the other
            // row from the table and the list, and No keeps it and cancels the save.
            if ((vorhandeneID != null) && (vorhandeneID != "") && (vorhandeneID != this.zdt.GetString("DruckerParamID")))
            {
                string formularName = this.dbConn.gettext("SELECT aName FROM formulare WHERE FormularID=" + vorhandeneFormularID, new Parameter[0]);
                string meldung = "Das Formular '" + formularName + "' ist bereits für den Schnelldruck registriert.\nMöchten sie nun dieses Formular für den Schnelldruck verwenden?";
                if (MessageBox.Show(this, meldung, Sprachtools.Translate(" Speichern"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.dbConn.DeleteMultipleRows("DruckerParam", "DruckerParamID=" + vorhandeneID);
                    this.ucSchnellDruck.zephirListView1.DeleteItem(Convert.ToInt32(vorhandeneID));
                }
                else
                {
                    this.errorProvider1.SetError(this.userPicker, Sprachtools.Translate("Diese Formular/Benutzer-Kombination existiert schon."));
                    return false;
                }
            }
            else
            {
                this.errorProvider1.SetError(this.userPicker, "");
            }
            this.datensatz.Save();
            this.zdt["FormularID"] = this.formularPicker.FormularID;
            if ((userID != -1) && (userID != 0))
            {
                this.zdt["UserID"] = userID;
            }
            else
            {
                this.zdt["UserID"] = DBNull.Value;
            }
            if (this.cbFormTyp.Protected)
            {
                this.zdt["aParamName"] = DBNull.Value;
            }
            else
            {
                this.zdt["aParamName"] = this.cbFormTyp.Text;
            }
            this.zdt["aDruckerName"] = this.cbPrinters.Text;
            this.zdt["aPapierName"] = this.comboPaperSize.Text;
            this.zdt["aPapierQuelle"] = this.comboPaperSource.Text;
            this.zdt["bCustomFormat"] = this.cbCustomFormat.Checked;
            this.zdt["bQuerformat"] = this.rbQuerfmt.Checked;
            // Stores the Duplex enum value. The combo items are Simplex, Vertical and Horizontal,
            // values 1 to 3, so index + 1 matches. No selection (-1) is stored as 0, which
            // MaskenLaden and InitPrinter read as Simplex.
            this.zdt["eDuplex"] = this.zcbDuplex.SelectedIndex + 1;
            // Copies below 1 or an empty box become 1.
            if ((this.itbKopien.Value < 1) || (this.itbKopien.Text == ""))
            {
                this.itbKopien.Value = 1;
            }
            this.zdt["Kopien"] = this.itbKopien.Value;
            this.zdt["bSortierung"] = this.ckbSortieren.Checked;
            this.zdt["bQuick"] = 1;
            // Millimetres are converted back to tenths. Example: 12.5 is stored as 125.
            this.zdt["RandOben"] = Convert.ToInt32(this.dtbOben.Value * new decimal(10));
            this.zdt["RandUnten"] = Convert.ToInt32(this.dtbUnten.Value * new decimal(10));
            this.zdt["RandLinks"] = Convert.ToInt32(this.dtbLinks.Value * new decimal(10));
            this.zdt["RandRechts"] = Convert.ToInt32(this.dtbRechts.Value * new decimal(10));
            // The ID is read before Update. 0 marks the new row from Neu, whose list item carries
            // tag -1, so that item is found and its tag is set to the ID read after Update.
            int druckerParamID = this.zdt.GetInt32("DruckerParamID");
            this.zdt.Update();
            if (druckerParamID == 0)
            {
                druckerParamID = -1;
            }
            ListViewItem item = this.ucSchnellDruck.zephirListView1.FindByTag(druckerParamID);
            if (item != null)
            {
                item.SubItems[0].Text = this.formularPicker.Bezeichnung;
                item.SubItems[1].Text = this.cbFormTyp.Text;
                item.SubItems[2].Text = this.cbPrinters.Text;
                item.SubItems[3].Text = (this.userPicker.UserID == -1) ? ("") : (this.userPicker.Mitarbeiter.Username);
                if (druckerParamID == -1)
                {
                    item.Tag = this.zdt.GetInt32("DruckerParamID");
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the toolbar for one state: 0 no selection, 1 a row viewed, 2 editing with save and
        /// discard on, 3 editing with save and discard off until SetModified. In state 1, edit and
        /// delete need a row with a user or the admin role.
        /// </summary>
        private void SwitchButtons(int I)
        {
            bool flag;
            switch (I)
            {
                case 0:
                    this.tsNeu.Enabled = true;
                    this.tsBearbeiten.Enabled = false;
                    this.tsKopieren.Enabled = false;
                    this.tsSpeichern.Enabled = false;
                    this.tsVerwerfen.Enabled = false;
                    this.tsLöschen.Enabled = false;
                    this.tsDrucken.Enabled = false;
                    this.editiermodus = false;
                    break;

                case 1:
                    flag = (this.userPicker.UserID != -1) || this.bAdmin;
                    this.tsNeu.Enabled = true;
                    this.tsBearbeiten.Enabled = flag;
                    this.tsKopieren.Enabled = true;
                    this.tsSpeichern.Enabled = false;
                    this.tsVerwerfen.Enabled = false;
                    this.tsLöschen.Enabled = flag;
                    this.tsDrucken.Enabled = true;
                    this.editiermodus = false;
                    break;

                case 2:
                    this.tsNeu.Enabled = false;
                    this.tsBearbeiten.Enabled = false;
                    this.tsKopieren.Enabled = false;
                    this.tsSpeichern.Enabled = true;
                    this.tsVerwerfen.Enabled = true;
                    this.tsLöschen.Enabled = false;
                    this.tsDrucken.Enabled = false;
                    this.editiermodus = true;
                    break;

                case 3:
                    this.tsNeu.Enabled = true;
                    this.tsBearbeiten.Enabled = false;
                    this.tsKopieren.Enabled = false;
                    this.tsSpeichern.Enabled = false;
                    this.tsVerwerfen.Enabled = false;
                    this.tsLöschen.Enabled = true;
                    this.tsDrucken.Enabled = true;
                    this.editiermodus = true;
                    break;
            }
            // Outside edit mode the form and user pickers are locked. The user picker is always
            // locked for users without the admin role, and the form-type combo is also locked
            // while it has no entries.
            flag = this.editiermodus;
            this.rbHochfmt.Enabled = flag;
            this.rbQuerfmt.Enabled = flag;
            flag = !flag;
            this.formularPicker.Protected = flag;
            this.userPicker.Protected = (flag | !this.bAdmin);
            this.cbFormTyp.Protected = flag | (this.cbFormTyp.Items.Count == 0);
        }

        /// <summary>
        /// In edit mode save and discard follow datensatz.Modified; otherwise the state is chosen
        /// from the list selection.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (this.editiermodus)
            {
                this.tsSpeichern.Enabled = this.datensatz.Modified;
                this.tsVerwerfen.Enabled = this.datensatz.Modified;
                this.formularPicker.Protected = false;
                this.userPicker.Protected = !this.bAdmin;
                this.cbFormTyp.Protected = this.cbFormTyp.Items.Count == 0;
            }
            else if ((this.ucSchnellDruck.zephirListView1.SelectedItems != null) && (this.ucSchnellDruck.zephirListView1.SelectedItems.Count > 0))
            {
                this.SwitchButtons(1);
            }
            else
            {
                this.SwitchButtons(0);
            }
        }

        /// <summary>
        /// A new record is removed through Delete, which also drops its list item with tag -1. An
        /// existing record is rejected, and the controls stay locked until the next load.
        /// </summary>
        protected override void Verwerfen()
        {
            ListViewControl.ZephirListView view = this.ucSchnellDruck.zephirListView1;
            this.SwitchButtons(1);
            this.ProtectControls(true);
            if (this.datensatz.IsNew)
            {
                this.Delete();
                this.datensatz.Delete();
            }
            else
            {
                this.datensatz.Reject();
            }
        }

        /// <summary>
        /// The default button is No, so pressing Enter keeps the changes.
        /// </summary>
        protected override void Verwerfenabfrage()
        {
            if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie Ihre Änderungen wirklich verwerfen?"), Sprachtools.Translate(" Verwerfen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.Verwerfen();
            }
        }

        private void ucSchnellDruck_ItemActivate(object sender, EventArgs e)
        {
            this.Bearbeiten();
        }

        /// <summary>
        /// In edit mode, a missing focused item or a false result from Speicherabfrage leaves the
        /// mask and the edit state unchanged. Otherwise the controls are locked, and the new
        /// selection is loaded or the mask is cleared.
        /// </summary>
        private void ucSchnellDruck_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewControl.ZephirListView zephirListView1 = this.ucSchnellDruck.zephirListView1;
            if (this.editiermodus)
            {
                if ((zephirListView1.FocusedItem == null) || ((this.datensatz != null) && !this.Speicherabfrage()))
                {
                    return;
                }
                this.ProtectControls(true);
            }

            if ((zephirListView1.SelectedItems != null) && (zephirListView1.SelectedItems.Count > 0))
            {
                this.MaskenLaden();
                this.SwitchButtons(1);
            }
            else
            {
                this.LeereMaskeLaden(true);
                this.SwitchButtons(0);
            }
        }

        private void userPicker_ContentChanged(object sender, EventArgs e)
        {
            if (this.editiermodus)
            {
                this.SetModified();
            }
        }

        /// <summary>
        /// Builds PrinterSettings from at most one DruckerParam row for the form ID that is either
        /// the current user's or has no user, ordered by UserID descending. Returns null when no
        /// row matches. When the stored printer is not valid, only the printer name is set.
        /// </summary>
        [Obsolete]
        public static PrinterSettings InitPrinter(int FormID, Kernel Kernel)
        {
            PrinterSettings settings = null;
            DB_Connection dB_Connection = User.Current.Datenbankverbindung;
            using (DataReaderEx reader = dB_Connection.getResultReaderEx("SELECT * FROM druckerparam WHERE FormularID=" + FormID.ToString() + " AND (UserID=" + User.Current.UserID.ToString() + " OR UserID IS NULL) ORDER BY UserID DESC LIMIT 1", null))
            {
                if (reader.Read())
                {
                    settings = new PrinterSettings();
                    settings.PrinterName = reader.GetString("aDruckerName");
                    if (settings.IsValid)
                    {
                        Trace.WriteLine("Printer (" + settings.PrinterName + ") is valid!");
                        string str = reader.GetString("aPapierName");
                        // Paper size and source are matched by exact name, and without a match the
                        // printer's default stays.
                        foreach (PaperSize size in settings.PaperSizes)
                        {
                            if (size.PaperName == str)
                            {
                                settings.DefaultPageSettings.PaperSize = size;
                                break;
                            }
                        }
                        str = reader.GetString("aPapierQuelle");
                        foreach (PaperSource source in settings.PaperSources)
                        {
                            if (source.SourceName == str)
                            {
                                settings.DefaultPageSettings.PaperSource = source;
                                break;
                            }
                        }
                        // The stored values in tenths of a millimetre are converted to hundredths
                        // of an inch, which Margins takes.
                        settings.DefaultPageSettings.Margins = new Margins(PrinterUnitConvert.Convert(reader.GetInt32("RandLinks"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display), PrinterUnitConvert.Convert(reader.GetInt32("RandRechts"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display), PrinterUnitConvert.Convert(reader.GetInt32("RandOben"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display), PrinterUnitConvert.Convert(reader.GetInt32("RandUnten"), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display));
                        settings.DefaultPageSettings.Landscape = reader.GetBoolean("bQuerformat");
                        // Copies is read as an integer, so values up to the box limit come through.
                        settings.Copies = (short) reader.GetInt32("Kopien");
                        settings.Collate = reader.GetBoolean("bSortierung");
                        settings.PrintToFile = false;
                        // Zero or negative means Simplex, the same fallback MaskenLaden uses.
                        int duplexID = reader.GetInt32("eDuplex");
                        settings.Duplex = (Duplex) ((duplexID > 0) ? duplexID : 1);
                    }
                }
            }
            return settings;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The copies box accepts 1 to 999 with at most three digits. Each
        /// margin box uses format F1 with a range from -999.9 to 999.9. All editing controls start
        /// protected, and the two orientation radio buttons share one CheckedChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchnelldruckEinrichtung));
            this.gbMain = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.itbKopien = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.ckbSortieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zcbDuplex = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbPrinters = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cbCustomFormat = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lbCustomFormat = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbCustomFormat = new System.Windows.Forms.GroupBox();
            this.gbAusrichtung = new System.Windows.Forms.GroupBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rbQuerfmt = new System.Windows.Forms.RadioButton();
            this.rbHochfmt = new System.Windows.Forms.RadioButton();
            this.gbRänder = new System.Windows.Forms.GroupBox();
            this.dtbUnten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbRechts = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbOben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbLinks = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbPaper = new System.Windows.Forms.GroupBox();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.comboPaperSize = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.comboPaperSource = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cbFormTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.userPicker = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
            this.formularPicker = new FormularModul.FormularPicker();
            this.errorProvider1 =
                new System.Windows.Forms.ErrorProvider(this.components);
            this.ucSchnellDruck = new FormularModul.SchnelldruckSuchPanel();
            this.gbMain.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gbCustomFormat.SuspendLayout();
            this.gbAusrichtung.SuspendLayout();
            this.gbRänder.SuspendLayout();
            this.gbPaper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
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
            // gbMain
            // 
            this.gbMain.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.gbMain.Controls.Add(this.groupBox4);
            this.gbMain.Controls.Add(this.cbCustomFormat);
            this.gbMain.Controls.Add(this.lbCustomFormat);
            this.gbMain.Controls.Add(this.gbCustomFormat);
            this.gbMain.Controls.Add(this.gbPaper);
            this.gbMain.Controls.Add(this.cbFormTyp);
            this.gbMain.Controls.Add(this.label8);
            this.gbMain.Controls.Add(this.label2);
            this.gbMain.Controls.Add(this.label1);
            this.gbMain.Controls.Add(this.userPicker);
            this.gbMain.Controls.Add(this.formularPicker);
            this.gbMain.Location = new System.Drawing.Point(400, 48);
            this.gbMain.Name = "gbMain";
            this.gbMain.Size = new System.Drawing.Size(608, 513);
            this.gbMain.TabIndex = 47;
            this.gbMain.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.itbKopien);
            this.groupBox4.Controls.Add(this.ckbSortieren);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.zcbDuplex);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.cbPrinters);
            this.groupBox4.Location = new System.Drawing.Point(16, 104);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(428, 120);
            this.groupBox4.TabIndex = 54;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " Drucker";
            // 
            // itbKopien
            // 
            this.itbKopien.BackColor = System.Drawing.Color.Beige;
            this.itbKopien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbKopien.Location = new System.Drawing.Point(88, 88);
            this.itbKopien.MaxLength = 3;
            this.itbKopien.MaxValue = 0x3e7;
            this.itbKopien.MinValue = 1;
            this.itbKopien.Name = "itbKopien";
            this.itbKopien.Protected = true;
            this.itbKopien.ReadOnly = true;
            this.itbKopien.Size = new System.Drawing.Size(40, 21);
            this.itbKopien.TabIndex = 0x11;
            this.itbKopien.TabStop = false;
            // 
            // ckbSortieren
            // 
            this.ckbSortieren.Location = new System.Drawing.Point(184, 89);
            this.ckbSortieren.Name = "ckbSortieren";
            this.ckbSortieren.Protected = true;
            this.ckbSortieren.Size = new System.Drawing.Size(232, 20);
            this.ckbSortieren.TabIndex = 0x10;
            this.ckbSortieren.TabStop = false;
            this.ckbSortieren.Text = "Sortieren";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 20);
            this.label9.TabIndex = 14;
            this.label9.Text = "Kopien";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zcbDuplex
            // 
            this.zcbDuplex.BackColor = System.Drawing.Color.Beige;
            this.zcbDuplex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zcbDuplex.ForeColor = System.Drawing.SystemColors.ControlText;
            this.zcbDuplex.Location = new System.Drawing.Point(88, 56);
            this.zcbDuplex.Name = "zcbDuplex";
            this.zcbDuplex.Protected = true;
            this.zcbDuplex.SelectedID = 0;
            this.zcbDuplex.Size = new System.Drawing.Size(109, 23);
            this.zcbDuplex.TabIndex = 13;
            this.zcbDuplex.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 21);
            this.label3.TabIndex = 12;
            this.label3.Text = "Duplex";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 21);
            this.label7.TabIndex = 5;
            this.label7.Text = "Name";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPrinters
            // 
            this.cbPrinters.BackColor = System.Drawing.Color.Beige;
            this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrinters.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbPrinters.Location = new System.Drawing.Point(88, 24);
            this.cbPrinters.Name = "cbPrinters";
            this.cbPrinters.Protected = true;
            this.cbPrinters.SelectedID = 0;
            this.cbPrinters.Size = new System.Drawing.Size(329, 23);
            this.cbPrinters.Sorted = true;
            this.cbPrinters.TabIndex = 4;
            this.cbPrinters.TabStop = false;
            this.cbPrinters.SelectedIndexChanged += new System.EventHandler(this.cbPrinters_SelectedIndexChanged);
            // 
            // cbCustomFormat
            // 
            this.cbCustomFormat.Location = new System.Drawing.Point(34, 364);
            this.cbCustomFormat.Name = "cbCustomFormat";
            this.cbCustomFormat.Protected = true;
            this.cbCustomFormat.Size = new System.Drawing.Size(398, 24);
            this.cbCustomFormat.TabIndex = 0x33;
            this.cbCustomFormat.TabStop = false;
            this.cbCustomFormat.Text = "Benutzerformat";
            this.cbCustomFormat.CheckedChanged += new System.EventHandler(this.cbCustomFormat_CheckedChanged);
            // 
            // lbCustomFormat
            // 
            this.lbCustomFormat.AutoSize = true;
            this.lbCustomFormat.Location = new System.Drawing.Point(32, 336);
            this.lbCustomFormat.Name = "lbCustomFormat";
            this.lbCustomFormat.Size = new System.Drawing.Size(90, 15);
            this.lbCustomFormat.TabIndex = 0x35;
            this.lbCustomFormat.Text = "Benutzerformat";
            this.lbCustomFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbCustomFormat
            // 
            this.gbCustomFormat.Controls.Add(this.gbAusrichtung);
            this.gbCustomFormat.Controls.Add(this.gbRänder);
            this.gbCustomFormat.Location = new System.Drawing.Point(16, 336);
            this.gbCustomFormat.Name = "gbCustomFormat";
            this.gbCustomFormat.Size = new System.Drawing.Size(428, 166);
            this.gbCustomFormat.TabIndex = 0x34;
            this.gbCustomFormat.TabStop = false;
            // 
            // gbAusrichtung
            // 
            this.gbAusrichtung.Controls.Add(this.label5);
            this.gbAusrichtung.Controls.Add(this.label4);
            this.gbAusrichtung.Controls.Add(this.rbQuerfmt);
            this.gbAusrichtung.Controls.Add(this.rbHochfmt);
            this.gbAusrichtung.Location = new System.Drawing.Point(8, 57);
            this.gbAusrichtung.Name = "gbAusrichtung";
            this.gbAusrichtung.Size = new System.Drawing.Size(121, 88);
            this.gbAusrichtung.TabIndex = 5;
            this.gbAusrichtung.TabStop = false;
            this.gbAusrichtung.Text = " Ausrichtung";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(30, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 20);
            this.label5.TabIndex = 3;
            this.label5.Text = "Querformat";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(30, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 20);
            this.label4.TabIndex = 2;
            this.label4.Text = "Hochformat";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbQuerfmt
            // 
            this.rbQuerfmt.Enabled = false;
            this.rbQuerfmt.Location = new System.Drawing.Point(12, 56);
            this.rbQuerfmt.Name = "rbQuerfmt";
            this.rbQuerfmt.Size = new System.Drawing.Size(16, 22);
            this.rbQuerfmt.TabIndex = 1;
            this.rbQuerfmt.CheckedChanged += new System.EventHandler(this.rbHochfmt_CheckedChanged);
            // 
            // rbHochfmt
            // 
            this.rbHochfmt.Checked = true;
            this.rbHochfmt.Enabled = false;
            this.rbHochfmt.Location = new System.Drawing.Point(12, 24);
            this.rbHochfmt.Name = "rbHochfmt";
            this.rbHochfmt.Size = new System.Drawing.Size(16, 22);
            this.rbHochfmt.TabIndex = 0;
            this.rbHochfmt.TabStop = true;
            this.rbHochfmt.CheckedChanged += new System.EventHandler(this.rbHochfmt_CheckedChanged);
            // 
            // gbRänder
            // 
            this.gbRänder.AutoSize = true;
            this.gbRänder.Controls.Add(this.dtbUnten);
            this.gbRänder.Controls.Add(this.dtbRechts);
            this.gbRänder.Controls.Add(this.dtbOben);
            this.gbRänder.Controls.Add(this.dtbLinks);
            this.gbRänder.Controls.Add(this.label16);
            this.gbRänder.Controls.Add(this.label17);
            this.gbRänder.Controls.Add(this.label18);
            this.gbRänder.Controls.Add(this.label19);
            this.gbRänder.Location = new System.Drawing.Point(135, 57);
            this.gbRänder.Name = "gbRänder";
            this.gbRänder.Size = new System.Drawing.Size(287, 97);
            this.gbRänder.TabIndex = 6;
            this.gbRänder.TabStop = false;
            this.gbRänder.Text = " Ränder (mm)";
            // 
            // dtbUnten
            // 
            this.dtbUnten.BackColor = System.Drawing.Color.Beige;
            this.dtbUnten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbUnten.Format = "F1";
            this.dtbUnten.Location = new System.Drawing.Point(217, 56);
            this.dtbUnten.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbUnten.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbUnten.Name = "dtbUnten";
            this.dtbUnten.Protected = true;
            this.dtbUnten.ReadOnly = true;
            this.dtbUnten.Size = new System.Drawing.Size(64, 21);
            this.dtbUnten.TabIndex = 3;
            this.dtbUnten.TabStop = false;
            this.dtbUnten.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbRechts
            // 
            this.dtbRechts.BackColor = System.Drawing.Color.Beige;
            this.dtbRechts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbRechts.Format = "F1";
            this.dtbRechts.Location = new System.Drawing.Point(217, 24);
            this.dtbRechts.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbRechts.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbRechts.Name = "dtbRechts";
            this.dtbRechts.Protected = true;
            this.dtbRechts.ReadOnly = true;
            this.dtbRechts.Size = new System.Drawing.Size(64, 21);
            this.dtbRechts.TabIndex = 1;
            this.dtbRechts.TabStop = false;
            this.dtbRechts.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbOben
            // 
            this.dtbOben.BackColor = System.Drawing.Color.Beige;
            this.dtbOben.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbOben.Format = "F1";
            this.dtbOben.Location = new System.Drawing.Point(68, 56);
            this.dtbOben.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbOben.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbOben.Name = "dtbOben";
            this.dtbOben.Protected = true;
            this.dtbOben.ReadOnly = true;
            this.dtbOben.Size = new System.Drawing.Size(64, 21);
            this.dtbOben.TabIndex = 2;
            this.dtbOben.TabStop = false;
            this.dtbOben.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // dtbLinks
            // 
            this.dtbLinks.BackColor = System.Drawing.Color.Beige;
            this.dtbLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbLinks.Format = "F1";
            this.dtbLinks.Location = new System.Drawing.Point(68, 24);
            this.dtbLinks.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.dtbLinks.MinValue = new decimal(new int[] {
            9999,
            0,
            0,
            -2147418112});
            this.dtbLinks.Name = "dtbLinks";
            this.dtbLinks.Protected = true;
            this.dtbLinks.ReadOnly = true;
            this.dtbLinks.Size = new System.Drawing.Size(64, 21);
            this.dtbLinks.TabIndex = 0;
            this.dtbLinks.TabStop = false;
            this.dtbLinks.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(152, 56);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(62, 20);
            this.label16.TabIndex = 6;
            this.label16.Text = "Unten";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(152, 24);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(62, 20);
            this.label17.TabIndex = 4;
            this.label17.Text = "Rechts";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(9, 56);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 20);
            this.label18.TabIndex = 2;
            this.label18.Text = "Oben";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(6, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(56, 20);
            this.label19.TabIndex = 0;
            this.label19.Text = "Links";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbPaper
            // 
            this.gbPaper.Controls.Add(this.label10);
            this.gbPaper.Controls.Add(this.label15);
            this.gbPaper.Controls.Add(this.comboPaperSize);
            this.gbPaper.Controls.Add(this.comboPaperSource);
            this.gbPaper.Location = new System.Drawing.Point(16, 232);
            this.gbPaper.Name = "gbPaper";
            this.gbPaper.Size = new System.Drawing.Size(428, 96);
            this.gbPaper.TabIndex = 50;
            this.gbPaper.TabStop = false;
            this.gbPaper.Text = " Papier";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 56);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(74, 21);
            this.label10.TabIndex = 4;
            this.label10.Text = "Quelle";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(74, 21);
            this.label15.TabIndex = 3;
            this.label15.Text = "Größe";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboPaperSize
            // 
            this.comboPaperSize.BackColor = System.Drawing.Color.Beige;
            this.comboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPaperSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboPaperSize.Location = new System.Drawing.Point(88, 24);
            this.comboPaperSize.Name = "comboPaperSize";
            this.comboPaperSize.Protected = true;
            this.comboPaperSize.SelectedID = 0;
            this.comboPaperSize.Size = new System.Drawing.Size(329, 23);
            this.comboPaperSize.Sorted = true;
            this.comboPaperSize.TabIndex = 0;
            this.comboPaperSize.TabStop = false;
            // 
            // comboPaperSource
            // 
            this.comboPaperSource.BackColor = System.Drawing.Color.Beige;
            this.comboPaperSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPaperSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboPaperSource.Location = new System.Drawing.Point(88, 56);
            this.comboPaperSource.Name = "comboPaperSource";
            this.comboPaperSource.Protected = true;
            this.comboPaperSource.SelectedID = 0;
            this.comboPaperSource.Size = new System.Drawing.Size(329, 23);
            this.comboPaperSource.Sorted = true;
            this.comboPaperSource.TabIndex = 1;
            this.comboPaperSource.TabStop = false;
            // 
            // cbFormTyp
            // 
            this.cbFormTyp.BackColor = System.Drawing.Color.Beige;
            this.cbFormTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormTyp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbFormTyp.Location = new System.Drawing.Point(104, 41);
            this.cbFormTyp.Name = "cbFormTyp";
            this.cbFormTyp.Protected = true;
            this.cbFormTyp.SelectedID = 0;
            this.cbFormTyp.Size = new System.Drawing.Size(329, 23);
            this.cbFormTyp.TabIndex = 0x31;
            this.cbFormTyp.TabStop = false;
            this.cbFormTyp.SelectedIndexChanged += new System.EventHandler(this.cbFormTyp_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(24, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(74, 21);
            this.label8.TabIndex = 0x30;
            this.label8.Text = "Typ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 21);
            this.label2.TabIndex = 0x16;
            this.label2.Text = "Benutzer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 0x15;
            this.label1.Text = "Formular";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userPicker
            // 
            this.userPicker.Location = new System.Drawing.Point(104, 67);
            this.userPicker.Name = "userPicker";
            this.userPicker.Protected = true;
            this.userPicker.Size = new System.Drawing.Size(329, 21);
            this.userPicker.TabIndex = 0x14;
            this.userPicker.TabStop = false;
            this.userPicker.ContentChanged += new System.EventHandler(this.userPicker_ContentChanged);
            // 
            // formularPicker
            // 
            this.formularPicker.FormularFilter = 0;
            this.formularPicker.FormularID = 0;
            this.formularPicker.Location = new System.Drawing.Point(104, 17);
            this.formularPicker.Name = "formularPicker";
            this.formularPicker.Protected = true;
            this.formularPicker.Size = new System.Drawing.Size(329, 21);
            this.formularPicker.TabIndex = 0x13;
            this.formularPicker.TabStop = false;
            this.formularPicker.ContentChanged += new System.EventHandler(this.formularPicker_ContentChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ucSchnellDruck
            // 
            this.ucSchnellDruck.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left);
            this.ucSchnellDruck.AutomatischeSuche = true;
            this.ucSchnellDruck.Location = new System.Drawing.Point(0, 48);
            this.ucSchnellDruck.Name = "ucSchnellDruck";
            this.ucSchnellDruck.ProtectedSperre = true;
            this.ucSchnellDruck.Size = new System.Drawing.Size(394, 513);
            this.ucSchnellDruck.SucheBeimStart = true;
            this.ucSchnellDruck.TabIndex = 0x30;
            // 
            // SchnelldruckEinrichtung
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 562);
            this.Controls.Add(this.ucSchnellDruck);
            this.Controls.Add(this.gbMain);
            this.MinimumSize = new System.Drawing.Size(816, 0x222);
            this.Name = "SchnelldruckEinrichtung";
            this.Text = "Schnelldruck Einrichtung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.gbMain, 0);
            this.Controls.SetChildIndex(this.ucSchnellDruck, 0);

            this.gbMain.ResumeLayout(false);
            this.gbMain.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbCustomFormat.ResumeLayout(false);
            this.gbCustomFormat.PerformLayout();
            this.gbAusrichtung.ResumeLayout(false);
            this.gbRänder.ResumeLayout(false);
            this.gbRänder.PerformLayout();
            this.gbPaper.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
