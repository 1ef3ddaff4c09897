/*
 * A date entry control: the user types a date into a text box or picks one from a month calendar
 * that pops up in a borderless window below the control. Typed text is split on any of several
 * separators, rejoined with dots and parsed into the Value property. Writing Value rewrites the
 * text in CustomFormat, and every text change raises ContentChanged. Validation normalizes the
 * text, checks it against MinDate and MaxDate, and reports failures through the error provider.
 * The popup window and its calendar are built on first use and then only shown or hidden.
 */
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Betriebskalender.Kalender
{
    /// <summary>
    /// The popup window and calendar stay null until the first open; every member that hides the
    /// popup checks for null first.
    /// </summary>
    public class _ZephirTimePicker : UserControl, IZephirControl, IProtectableControl, IContentchangeableControl, IValidatableControl
    {
        private ZephirMonthCalendar monthCalendar;
        private Form form;
        private DateTime minDate = new System.DateTime(1900,01,01);
        private DateTime maxDate = new System.DateTime(9999,01,01);
        private DateTimePickerFormat format = DateTimePickerFormat.Short;
        private Boolean isProtected = false;
        private bool allowEmpty = true;
        private System.ComponentModel.IContainer components;
        private ZephirTextBox textBox;
        private ErrorProvider errorProvider;
        private Button buChoose;
        private String customFormat = "dd.MM.yyyy";

        public _ZephirTimePicker() : base()
        {
            InitializeComponent();
            // With no current user the constructor returns early, so the text box keeps its
            // default MaxLength rather than the length of the format.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            textBox.MaxLength = customFormat.Length;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DateTimePickerFormat.Short)]
        public DateTimePickerFormat Format
        {
            get { return this.format; }
            set { this.format = value; }
        }

        public DateTime MaxDate
        {
            get { return this.maxDate; }
            set { this.maxDate = value;  }
        }

        public DateTime MinDate
        {
            get { return this.minDate; }
            set { this.minDate = value; }
        }

        public event System.EventHandler ContentChanged;

        public DateTime Value
        {
            get {
                // Any listed separator counts, so "12,5" and "12/5" both become "12.5" before
                // parsing.
                String[] splittedDate = textBox.Text.Split(new Char[] { '/', '\\', '.', ':', '#', '-', '*', ',', ';' });
                // Text without a separator, including empty text, yields one part and is rejected
                // as a format error.
                if (splittedDate.Length < 2)
                    throw new FormatException();
                
                String date = splittedDate[0] + "." + splittedDate[1];
                if (splittedDate.Length > 2)
                    date = date + "." + splittedDate[2];

                // DateTime.Parse uses the current culture and throws FormatException on text it
                // cannot read.
                return DateTime.Parse(date);
            }
            set{ textBox.Text = value.ToString(customFormat, DateTimeFormatInfo.CurrentInfo); }
        }

        [DefaultValue(null)]
        public ZephirDate ZephirValue
        {
            get
            {
                // Any parse failure is reported as null, the same as an empty field, so callers
                // cannot tell invalid text from no text.
                try
                {
                    if (textBox.Text == "")
                        return null;
                    else
                        return new ZephirDate(Value);
                }
                catch (Exception) { return null; }

            }

            set
            {
                if (value == null)
                    textBox.Text = "";
                else
                    textBox.Text = value.Date.ToString(customFormat, DateTimeFormatInfo.CurrentInfo);
            }
        }

        [DefaultValue(true)]
        public bool AllowEmpty
        {
            get { return allowEmpty; }
            set { allowEmpty = value;  }
        }

        public bool Protected
        {
            get { return this.isProtected; }
            set
            {
                // The child controls never take a tab stop themselves; only the control as a whole
                // does, and only while editable.
                this.isProtected = value;
                buChoose.Enabled = !value;
                textBox.Protected = value;
                buChoose.TabStop = false;
                textBox.TabStop = false;
                TabStop = !isProtected;
            }
        }

        [DefaultValue("dd.MM.yyyy")]
        public String CustomFormat
        {
            get { return this.customFormat; }
            set {
                // MaxLength follows the pattern length, e.g. "dd.MM.yyyy" allows 10 characters,
                // which assumes the pattern's output is no longer than the pattern.
                textBox.MaxLength = value.Length;
                this.customFormat = value; }
        }

        private void ShowCalendar()
        {
            // Text that does not parse leaves the calendar's previous selection; the error is only
            // traced.
            try {
                monthCalendar.SelectionStart = Value;
            }
            catch (Exception ex) { Trace.WriteLine(ex.Message); }

            // The window is shown before it is sized and placed, and placed in screen coordinates
            // directly under this control.
            form.Show();
            
            form.Size = this.monthCalendar.Size;
            form.Location = this.PointToScreen(new Point(0, this.Height));
            form.Focus();
        }

        public bool ValidateAndAcceptChanges()
        {
            // Calls OnValidating directly, which also raises the Validating event, and returns
            // true when no check cancelled.
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        private void buChoose_Click(object sender, EventArgs e)
        {
            // After the first call the button only toggles the existing popup.
            if (form != null && form.Visible)
            {
                form.Hide();
                return;
            }

            if (form != null && !form.Visible)
            {
                ShowCalendar();
                return;
            }

            this.monthCalendar = new WindowsControlLibrary.BaseControls.ZephirMonthCalendar();
            // Bounds the calendar rejects are ignored, so the calendar keeps its own limits; the
            // range check in OnValidating still applies.
            try {
                this.monthCalendar.MinDate = MinDate;
            }
            catch (ArgumentException) { /*Ignore*/ }
            try {
                this.monthCalendar.MaxDate = MaxDate;
            }
            catch (ArgumentException) { /*Ignore*/ }
            
          
            form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.Controls.Add(this.monthCalendar);
            form.ShowInTaskbar = false;

            this.monthCalendar.KeyDown += new KeyEventHandler(FormKeyPressed);

            // Owning the popup keeps it above the host form; this needs the control to sit on a
            // form.
            this.FindForm().AddOwnedForm(form);
                                 
            this.monthCalendar.MaxSelectionCount = 1;
            this.monthCalendar.DateSelected +=new DateRangeEventHandler(monthCalendar_DateSelected);
            
            // Moving the host form hides the popup so it does not stay behind at the old position.
            this.FindForm().Move += new EventHandler(Parent_Moving);
         
            ShowCalendar();
        }

        private void FormKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Return accepts the highlighted date the same way a mouse selection does; the
                // handler ignores its arguments.
                monthCalendar_DateSelected(null, null);
                return;
            }

            if (e.KeyData == Keys.Escape)
            {
                form.Hide();
            }
        }
        private void monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            // Setting Value rewrites the text and so raises ContentChanged through the text box.
            form.Hide();
            Value = this.monthCalendar.SelectionStart;
        }

        protected override void OnGotFocus(EventArgs e)
        {
 	        base.OnGotFocus(e);
            // Focus given to the user control is passed on, so typing always reaches the text box.
            textBox.Focus();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (form != null)
                form.Hide();
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);

            // Protected or allowed-empty fields pass without any check, and the error shown
            // earlier is cleared.
            errorProvider.SetError(this, "");
            if (isProtected)
                return;
           
            if (AllowEmpty && textBox.Text.Length == 0)
                return;
       
            try
            {
                // Reading and writing back the value rewrites accepted text in CustomFormat, e.g.
                // "1-2" is shown in the dd.MM.yyyy pattern.
                Value = Value;

                // The bounds are inclusive; the message is translated and lists both bounds as
                // short dates.
                if (Value < MinDate || Value > MaxDate)
                    throw new ArgumentOutOfRangeException(null, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Datum muss zwischen {0} und {1} liegen.", MinDate.ToShortDateString(), MaxDate.ToShortDateString()));

                errorProvider.SetError(this, "");
            }
            catch (FormatException) { e.Cancel = true; errorProvider.SetError(this, "Das angegebene Datum ist ungültig"); }
            catch (ArgumentOutOfRangeException ex) { e.Cancel = true; errorProvider.SetError(this, ex.Message); }
            catch (ArgumentException) { e.Cancel = true; errorProvider.SetError(this, "Das angegebene Datum ist ungültig"); }

        }
        private void Parent_Moving(object sender, EventArgs e)
        {
            if (form != null)
              form.Hide();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Escape is consumed only when it closes the popup; otherwise it goes on to the
                // default processing.
                if(form != null && form.Visible)
                {
                    form.Hide();
                    return true;
                }
            }
            else if (keyData == Keys.F3 || keyData == Keys.F4 || keyData == Keys.F5)
            {
                // F3, F4 and F5 open or close the calendar even though the button is hidden, and
                // are consumed even when the control is protected.
                if (!isProtected)
                    buChoose_Click(null, null);
                return true;
            }
            else if (keyData == Keys.Return || keyData == Keys.Down)
            { 
                // Return and Down move focus to the next control, Shift+Return and Up to the
                // previous one, instead of reaching the text box.
                WindowsControlLibrary.Misc.Toolkit.Next(this);
                return true;
            }
            else if (keyData == (Keys.Shift | Keys.Return) || keyData == Keys.Up)
            {
                WindowsControlLibrary.Misc.Toolkit.Prev(this);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);

        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Forwards every text change, whether typed or set through Value or ZephirValue.
            if (ContentChanged != null)
                ContentChanged(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds the error provider; the popup window is created
            // outside it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(_ZephirTimePicker));
            this.buChoose = new System.Windows.Forms.Button();
            this.textBox = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buChoose
            // 
            this.buChoose.Image = ((System.Drawing.Image)(resources.GetObject("buChoose.Image")));
            this.buChoose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buChoose.Location = new System.Drawing.Point(69, 0);
            this.buChoose.Name = "buChoose";
            this.buChoose.Size = new System.Drawing.Size(19, 20);
            this.buChoose.TabIndex = 1;
            this.buChoose.TabStop = false;
            this.buChoose.Visible = false;
            this.buChoose.Click += new System.EventHandler(this.buChoose_Click);
            // 
            // textBox
            // 
            this.textBox.BackColor = System.Drawing.SystemColors.Window;
            this.textBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(69, 21);
            this.textBox.TabIndex = 2;
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            // 
            // _ZephirTimePicker
            // 
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buChoose);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "_ZephirTimePicker";
            this.Size = new System.Drawing.Size(88, 20);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
