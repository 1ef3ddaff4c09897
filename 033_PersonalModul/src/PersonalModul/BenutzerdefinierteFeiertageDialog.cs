/*
 * Edits a user-defined holiday for one Bundesland: it is either fixed to a date or set as a number
 * of days after another holiday. The constructor fills the combo box with that state's holidays
 * and the movable holidays passed in. It preselects the holiday the current one is based on, then
 * loads the fields through MaskenLaden. Changing the combo selection or leaving the days box moves
 * the offset back into the base holiday's year, using cobFeiertageDatum as the anchor. When the
 * dialog closes with OK, OnClosing copies the input to the holiday object, validates it and either
 * inserts or saves it; any error cancels the close so the user can correct the input.
 */
using WindowsControlLibrary.SpecialControls;
namespace PersonalModul
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Betriebskalender;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;

    public class BenutzerdefinierteFeiertageDialog : FenvitoBaseDialog
    {
        private PersonalEinrichtung personaleinrichtung;
        private BenutzerdefinierterFeiertag benutzerdefinierteFeiertag;
        /// <summary>
        /// Public field; nothing in this dialog reads or assigns it.
        /// </summary>
        public FenvitoDate dateFeiertag;
        private int BundeslandID;
        /// <summary>
        /// True when the holiday has no Bezeichnung yet. OnClosing then calls InsertNew instead of
        /// Save and runs the duplicate-date checks.
        /// </summary>
        private bool neu;
        private User user;
        /// <summary>
        /// Date of the base holiday chosen in the combo box, used as the anchor for the days
        /// offset. It starts as the database server's current date and is replaced as soon as a
        /// combo item is selected.
        /// </summary>
        private DateTime cobFeiertageDatum;
        /// <summary>
        /// Movable holidays passed in by the caller; they fill the combo box and are checked
        /// against new dates in OnClosing.
        /// </summary>
        private ArrayList beweglicheFeiertage = new ArrayList();
        private IContainer components;
        private GroupBox grpBenutzerdefiniert;
        private FenvitoLabel label1;
        private FenvitoLabel label3;
        private FenvitoTextBox tbTagName;
        private FenvitoComboBox cobFeiertage;
        private FenvitoRadioButton raAndererFeiertag;
        private FenvitoRadioButton raFeiertagNeu;
        private IntegerTextBox tbTage;
        private FenvitoDatePicker ucdateBenutzerdef;
        private Button buOk;
        private Button buAbbrechen;

        public BenutzerdefinierteFeiertageDialog(BenutzerdefinierterFeiertag benutzerdefinierteFeiertag, int BundeslandID, ArrayList bwFeiertage)
        {
            this.InitializeComponent();
            this.cobFeiertageDatum = User.Current.Datenbankverbindung.GetDate();
            this.user = benutzerdefinierteFeiertag.user;
            this.personaleinrichtung = PersonalEinrichtung.GetPersonalEinrichtung();
            this.benutzerdefinierteFeiertag = benutzerdefinierteFeiertag;
            this.beweglicheFeiertage = bwFeiertage;
            this.BundeslandID = BundeslandID;
            // Both holiday types go into one combo box; the handlers below tell them apart with
            // "as" casts.
            foreach (BenutzerdefinierterFeiertag feiertag in this.personaleinrichtung.AlleFeiertageDiesesBundeslandes(this.BundeslandID))
            {
                this.cobFeiertage.Items.Add(feiertag);
            }
            foreach (BeweglicherFeiertag beweglicherFeiertag in bwFeiertage)
            {
                this.cobFeiertage.Items.Add(beweglicherFeiertag);
            }
            this.cobFeiertage.Sorted = true;
            if (this.cobFeiertage.Items.Count > 0)
            {
                // Selecting index 0 raises SelectedIndexChanged, so cobFeiertageDatum gets a real
                // date even when no base holiday matches below.
                this.cobFeiertage.SelectedIndex = 0;
                // A movable base is checked first; the fixed-holiday ID is only searched for when
                // there is no movable ID.
                if (benutzerdefinierteFeiertag.BasiertBeweglFeiertagID > 0)
                {
                    for (int i = 0; i < this.cobFeiertage.Items.Count; i++)
                    {
                        BeweglicherFeiertag beweglicherFeiertag = this.cobFeiertage.Items[i] as BeweglicherFeiertag;
                        if (beweglicherFeiertag != null)
                        {
                            if (beweglicherFeiertag.ID == benutzerdefinierteFeiertag.BasiertBeweglFeiertagID)
                            {
                                this.cobFeiertage.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                else if (benutzerdefinierteFeiertag.BasiertFeiertagID > 0)
                {
                    for (int j = 0; j < this.cobFeiertage.Items.Count; j++)
                    {
                        BenutzerdefinierterFeiertag feiertag = this.cobFeiertage.Items[j] as BenutzerdefinierterFeiertag;
                        if (feiertag != null)
                        {
                            if (feiertag.FeiertagID == benutzerdefinierteFeiertag.BasiertFeiertagID)
                            {
                                this.cobFeiertage.SelectedIndex = j;
                                break;
                            }
                        }
                    }
                }
            }
            // Runs last, after the combo box is filled and a base holiday is selected.
            this.MaskenLaden();
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void buOK_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Takes the date from whichever holiday type is selected, then runs the same year wrap as
        /// leaving the days box, because the current offset may leave the new base holiday's year.
        /// </summary>
        private void cobFeiertage_SelectedIndexChanged(object sender, EventArgs e)
        {
            BeweglicherFeiertag selectedItem = this.cobFeiertage.SelectedItem as BeweglicherFeiertag;
            if (selectedItem == null)
            {
                BenutzerdefinierterFeiertag feiertag = this.cobFeiertage.SelectedItem as BenutzerdefinierterFeiertag;
                if (feiertag != null)
                {
                    this.cobFeiertageDatum = feiertag.Datum;
                }
            }
            else
            {
                this.cobFeiertageDatum = selectedItem.Feiertagsdatum;
            }
            this.tbTage_Leave(null, null);
        }

        /// <summary>
        /// Both radio buttons use this handler. "Protected" locks the controls of the mode that is
        /// not selected: the date picker in relative mode, or the days box and combo box in date
        /// mode.
        /// </summary>
        private void ContentChange_raAndererFeiertag(object sender, EventArgs e)
        {
            if (this.raAndererFeiertag.Checked)
            {
                this.ucdateBenutzerdef.Protected = true;
                this.tbTage.Protected = false;
                this.cobFeiertage.Protected = false;
            }
            else if (this.raFeiertagNeu.Checked)
            {
                this.ucdateBenutzerdef.Protected = false;
                this.tbTage.Protected = true;
                this.cobFeiertage.Protected = true;
            }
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
        /// Layout for the form. Besides the two buttons, four handlers are wired: tbTage
        /// (ContentChanged, Leave), the date picker (ContentChanged), the combo box
        /// (SelectedIndexChanged), and both radio buttons through one shared handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBenutzerdefiniert = new GroupBox();
            this.tbTage = new IntegerTextBox();
            this.ucdateBenutzerdef = new FenvitoDatePicker();
            this.raAndererFeiertag = new FenvitoRadioButton();
            this.raFeiertagNeu = new FenvitoRadioButton();
            this.cobFeiertage = new FenvitoComboBox();
            this.label3 = new FenvitoLabel();
            this.tbTagName = new FenvitoTextBox();
            this.label1 = new FenvitoLabel();
            this.buOk = new Button();
            this.buAbbrechen = new Button();
            this.grpBenutzerdefiniert.SuspendLayout();
            base.SuspendLayout();
            this.grpBenutzerdefiniert.Controls.Add(this.tbTage);
            this.grpBenutzerdefiniert.Controls.Add(this.ucdateBenutzerdef);
            this.grpBenutzerdefiniert.Controls.Add(this.raAndererFeiertag);
            this.grpBenutzerdefiniert.Controls.Add(this.raFeiertagNeu);
            this.grpBenutzerdefiniert.Controls.Add(this.cobFeiertage);
            this.grpBenutzerdefiniert.Controls.Add(this.label3);
            this.grpBenutzerdefiniert.Controls.Add(this.tbTagName);
            this.grpBenutzerdefiniert.Controls.Add(this.label1);
            this.grpBenutzerdefiniert.Location = new Point(0, 0);
            this.grpBenutzerdefiniert.Name = "grpBenutzerdefiniert";
            this.grpBenutzerdefiniert.Size = new Size(0x170, 0xcf);
            this.grpBenutzerdefiniert.TabIndex = 0;
            this.grpBenutzerdefiniert.TabStop = false;
            this.grpBenutzerdefiniert.Text = "Feiertage";
            this.tbTage.BackColor = SystemColors.Window;
            this.tbTage.ForeColor = SystemColors.ControlText;
            this.tbTage.Location = new Point(0x13, 0xac);
            this.tbTage.MaxLength = 4;
            this.tbTage.Name = "tbTage";
            this.tbTage.Size = new Size(0x30, 0x15);
            this.tbTage.TabIndex = 14;
            this.tbTage.ContentChanged += new EventHandler(this.tbTage_ContentChanged);
            this.tbTage.Leave += new EventHandler(this.tbTage_Leave);
            this.ucdateBenutzerdef.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.ucdateBenutzerdef.Location = new Point(0x10d, 0x4e);
            this.ucdateBenutzerdef.MaxDate = new DateTime(0x270f, 1, 1, 0, 0, 0, 0);
            this.ucdateBenutzerdef.MinDate = new DateTime(0x708, 1, 1, 0, 0, 0, 0);
            this.ucdateBenutzerdef.Name = "ucdateBenutzerdef";
            this.ucdateBenutzerdef.Size = new Size(0x5b, 0x19);
            this.ucdateBenutzerdef.TabIndex = 13;
            this.ucdateBenutzerdef.ContentChanged += new EventHandler(this.ucdateBenutzerdef_ContentChanged);
            this.raAndererFeiertag.BackColor = SystemColors.ActiveBorder;
            this.raAndererFeiertag.Location = new Point(0x10, 0x68);
            this.raAndererFeiertag.Name = "raAndererFeiertag";
            this.raAndererFeiertag.Size = new Size(0x12a, 0x1a);
            this.raAndererFeiertag.TabIndex = 11;
            this.raAndererFeiertag.Text = "Feiertag basiert auf einem anderen Feiertag";
            this.raAndererFeiertag.UseVisualStyleBackColor = false;
            this.raAndererFeiertag.ContentChanged += new EventHandler(this.ContentChange_raAndererFeiertag);
            this.raFeiertagNeu.BackColor = SystemColors.ActiveBorder;
            this.raFeiertagNeu.Checked = true;
            this.raFeiertagNeu.Location = new Point(0x10, 0x48);
            this.raFeiertagNeu.Name = "raFeiertagNeu";
            this.raFeiertagNeu.Size = new Size(0xd3, 0x11);
            this.raFeiertagNeu.TabIndex = 9;
            this.raFeiertagNeu.TabStop = true;
            this.raFeiertagNeu.Text = "Feiertag ist an folgendem Tag";
            this.raFeiertagNeu.UseVisualStyleBackColor = false;
            this.raFeiertagNeu.ContentChanged += new EventHandler(this.ContentChange_raAndererFeiertag);
            this.cobFeiertage.BackColor = SystemColors.Window;
            this.cobFeiertage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobFeiertage.ForeColor = SystemColors.ControlText;
            this.cobFeiertage.Location = new Point(0x98, 0xa8);
            this.cobFeiertage.Name = "cobFeiertage";
            this.cobFeiertage.Size = new Size(0xc6, 0x17);
            this.cobFeiertage.Sorted = true;
            this.cobFeiertage.TabIndex = 8;
            this.cobFeiertage.SelectedIndexChanged += new EventHandler(this.cobFeiertage_SelectedIndexChanged);
            this.label3.Location = new Point(0x4d, 0xac);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x4d, 0x12);
            this.label3.TabIndex = 7;
            this.label3.Text = "Tage nach";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            this.tbTagName.BackColor = SystemColors.Window;
            this.tbTagName.ForeColor = SystemColors.ControlText;
            this.tbTagName.Location = new Point(0x40, 0x18);
            this.tbTagName.Name = "tbTagName";
            this.tbTagName.Size = new Size(0x125, 0x15);
            this.tbTagName.TabIndex = 1;
            this.label1.Location = new Point(8, 0x18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x30, 0x11);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.buOk.Location = new Point(0xc8, 0xd8);
            this.buOk.Name = "buOk";
            this.buOk.Size = new Size(0x4b, 0x17);
            this.buOk.TabIndex = 1;
            this.buOk.Text = "OK";
            this.buOk.Click += new EventHandler(this.buOK_Click);
            this.buAbbrechen.Location = new Point(0x120, 0xd8);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new Size(0x4b, 0x17);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new EventHandler(this.buAbbrechen_Click);
            this.AutoScaleBaseSize = new Size(6, 14);
            base.ClientSize = new Size(370, 242);
            base.Controls.Add(this.buAbbrechen);
            base.Controls.Add(this.buOk);
            base.Controls.Add(this.grpBenutzerdefiniert);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "BenutzerdefinierteFeiertageDialog";
            this.Text = "Benutzerdefinierte Feiertage";
            this.grpBenutzerdefiniert.ResumeLayout(false);
            this.grpBenutzerdefiniert.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Starts in date mode with matching protection, then loads the holiday's values.
        /// Basiertauf is applied last, so a holiday based on another holiday ends up in relative
        /// mode.
        /// </summary>
        private void MaskenLaden()
        {
            this.raFeiertagNeu.Checked = true;
            this.ucdateBenutzerdef.Protected = false;
            this.tbTage.Protected = true;
            this.cobFeiertage.Protected = true;
            if (this.benutzerdefinierteFeiertag.Bezeichnung == null)
            {
                this.neu = true;
            }
            this.tbTagName.Text = this.benutzerdefinierteFeiertag.Bezeichnung;
            this.ucdateBenutzerdef.FenvitoValue = new FenvitoDate(this.benutzerdefinierteFeiertag.Datum);
            this.tbTage.Value = this.benutzerdefinierteFeiertag.Tage;
            this.raAndererFeiertag.Checked = this.benutzerdefinierteFeiertag.Basiertauf;
        }

        /// <summary>
        /// Runs only for OK. Each failed check throws an ApplicationException, which the catch
        /// below turns into a notification and a cancelled close. A failed SetzeBezug instead shows
        /// its own message box and returns.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (base.DialogResult == DialogResult.OK)
            {
                try
                {
                    // The entered values are written to the holiday before validation, so
                    // SetzeBezug, InsertNew and Save see the current input.
                    this.benutzerdefinierteFeiertag.Bezeichnung = this.tbTagName.Text;
                    this.benutzerdefinierteFeiertag.Tage = this.tbTage.Value;
                    this.benutzerdefinierteFeiertag.AndererFeiertag = this.cobFeiertage.Text;
                    this.benutzerdefinierteFeiertag.Basiertauf = this.raAndererFeiertag.Checked;
                    // Duplicates are checked only for a new holiday in date mode. Its date must
                    // not match any movable holiday or any holiday already stored for this
                    // Bundesland.
                    if (!this.ucdateBenutzerdef.Protected && ((this.ucdateBenutzerdef.FenvitoValue != null) && this.neu))
                    {
                        foreach (BeweglicherFeiertag beweglicherFeiertag in this.beweglicheFeiertage)
                        {
                            if (this.ucdateBenutzerdef.FenvitoValue == beweglicherFeiertag.Feiertagsdatum)
                            {
                                string str = "An diesen Tage besteht schon ein Feiertag ({0})!\nBitte korrigieren Sie Ihre Eingabe!";
                                object[] args = new object[] { beweglicherFeiertag.Feiertagsname };
                                throw new ApplicationException(Sprachtools.Translate(str, args));
                            }
                        }
                        foreach (BenutzerdefinierterFeiertag feiertag in this.personaleinrichtung.AlleFeiertageDiesesBundeslandes(this.BundeslandID))
                        {
                            if ((this.ucdateBenutzerdef.FenvitoValue != null) && (this.ucdateBenutzerdef.FenvitoValue.Date == feiertag.Datum))
                            {
                                string meldung = "An diesen Tage besteht schon ein Feiertag ({0})!\nBitte korrigieren Sie Ihre Eingabe!";
                                object[] meldungArgs = new object[] { feiertag.Bezeichnung };
                                throw new ApplicationException(Sprachtools.Translate(meldung, meldungArgs));
                            }
                        }
                    }
                    if (!this.ucdateBenutzerdef.Protected && (this.ucdateBenutzerdef.FenvitoValue == null))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum ein!"));
                    }
                    if (this.tbTagName.Text == "")
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie den Feiertagsnamen ein!"));
                    }
                    if (this.raAndererFeiertag.Checked && (this.tbTage.Text.Length == 0))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Tage ein!"));
                    }
                    // SelectedIndex is -1 when nothing is selected, for example when the list is
                    // empty.
                    if (this.raAndererFeiertag.Checked && (this.cobFeiertage.SelectedIndex <= -1))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie den Tag nach aus!"));
                    }
                    if (this.raAndererFeiertag.Checked)
                    {
                        bool flag = false;
                        BeweglicherFeiertag selectedItem = this.cobFeiertage.SelectedItem as BeweglicherFeiertag;
                        if (selectedItem == null)
                        {
                            BenutzerdefinierterFeiertag tag = this.cobFeiertage.SelectedItem as BenutzerdefinierterFeiertag;
                            if (tag != null)
                            {
                                // A false result from SetzeBezug for a user-defined base holiday
                                // means a circular reference. The close is cancelled with a
                                // specific message, and the generic message below is not shown.
                                flag = this.benutzerdefinierteFeiertag.SetzeBezug(tag, this.tbTage.Value);
                                if (!flag)
                                {
                                    e.Cancel = true;
                                    string bezugMeldung = "Der Bezug zu {0} kann nicht hergestellt werden.\r\nBitte wählen Sie einen anderen Feiertag.";
                                    object[] bezugArgs = new object[] { tag.ToString() };
                                    MessageBox.Show(Sprachtools.Translate(bezugMeldung, bezugArgs), Sprachtools.Translate("Ringverweis gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            flag = this.benutzerdefinierteFeiertag.SetzeBezug(selectedItem, this.tbTage.Value);
                        }
                        // Reached when a movable base holiday was rejected, or when the selected
                        // item was neither type, since flag then stays false.
                        if (!flag)
                        {
                            e.Cancel = true;
                            MessageBox.Show(Sprachtools.Translate("Es wurde kein Feiertag ausgewählt."), Sprachtools.Translate("Bezug auf anderen Feiertag"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    // Datum is taken from the picker only in date mode; in relative mode it is
                    // left to SetzeBezug.
                    if (this.raFeiertagNeu.Checked && (this.ucdateBenutzerdef.FenvitoValue != null))
                    {
                        this.benutzerdefinierteFeiertag.Datum = this.ucdateBenutzerdef.FenvitoValue.Date;
                    }
                    this.benutzerdefinierteFeiertag.Benutzerdef = true;
                    if (this.neu)
                    {
                        this.benutzerdefinierteFeiertag.InsertNew();
                    }
                    if (!this.neu)
                    {
                        this.benutzerdefinierteFeiertag.Save();
                    }
                }
                catch (Exception exception)
                {
                    FenvitoEvents.Notification(exception, Sprachtools.Translate("Eingabefehler"));
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Limits the typed offset: values above 366 become 365, values below -366 become -365, and
        /// text that is not a number becomes 0. For example, "400" becomes 365 and "-500" becomes
        /// -365.
        /// </summary>
        private void tbTage_ContentChanged(object sender, EventArgs e)
        {
            int result = 0;
            if (int.TryParse(this.tbTage.Text, out result))
            {
                if (result > 0x16e)
                {
                    this.tbTage.Value = 0x16d;
                }
                if (result < -366)
                {
                    this.tbTage.Value = -365;
                }
            }
            else
            {
                this.tbTage.Value = 0;
            }
        }

        /// <summary>
        /// Keeps the shifted date in the same year as its base holiday. If the offset crosses the
        /// year boundary, the same month and day in the base year is used and the offset is
        /// recomputed from it. Example: base 25 Dec 2023 with 10 days gives 4 Jan 2024; the year
        /// differs, so 4 Jan 2023 is used and the box shows -355.
        /// </summary>
        private void tbTage_Leave(object sender, EventArgs e)
        {
            DateTime time = this.cobFeiertageDatum.AddDays((double) this.tbTage.Value);
            if (time.Year != this.cobFeiertageDatum.Year)
            {
                // A day that does not exist in that year, such as 29 Feb moved into a
                // non-leap year, becomes the last day of that month.
                time = new DateTime(this.cobFeiertageDatum.Year, time.Month, Math.Min(time.Day, DateTime.DaysInMonth(this.cobFeiertageDatum.Year, time.Month)));
                TimeSpan span = time.Subtract(this.cobFeiertageDatum);
                this.tbTage.Value = span.Days;
            }
        }

        /// <summary>
        /// Entering a date switches the dialog to date mode, which then protects the days box and
        /// the combo box.
        /// </summary>
        private void ucdateBenutzerdef_ContentChanged(object sender, EventArgs e)
        {
            if (this.ucdateBenutzerdef.FenvitoValue != null)
            {
                this.raFeiertagNeu.Checked = true;
            }
        }
    }
}
