using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using WindowsControlLibrary;
using ZephirGlobalization = WindowsControlLibrary.Globalization;

namespace Terminal.Steuerelemente
{
    /// <summary>
    /// Benutzersteuerelement, zur Auswahl eines Fertigungsauftrages
    /// </summary>
    public class TerminalFertigungsauftragPicker : ZephirUserControl, IProtectableControl
    {
        /// <summary>Ereignis tritt auf, sobald der Inhalt des Steuerelementes
        /// geändert wird</summary>
        public event EventHandler AuswahlGeändert
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.Eh_AuswahlGeändert += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.Eh_AuswahlGeändert -= value; }
        }
        /// <summary>delegate für FAFehlerEv</summary>
        public delegate void FAFehlerEH(string text);
        /// <summary>Ereignis tritt auf, sobald die vom Fertigungsauftrag
        /// ausgehende Fehlermeldung gemeldet wird</summary>
        public event FAFehlerEH FAFehler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.Eh_FAFehler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.Eh_FAFehler -= value; }
        }
        private void InitializeComponent()
        {
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbNummer.Font = new System.Drawing.Font("Arial", 14.25F);
            this.tbNummer.Location = new System.Drawing.Point(0, 0);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(376, 29);
            this.tbNummer.TabIndex = 0;
            this.tbNummer.Text = "";
            this.tbNummer.TextChanged += new System.EventHandler(this.tbNummer_TextChanged);
            // 
            // TerminalFertigungsauftragPicker
            // 
            this.Controls.Add(this.tbNummer);
            this.Name = "TerminalFertigungsauftragPicker";
            this.Size = new System.Drawing.Size(376, 24);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.TerminalFertigungsauftragPicker_Validating);
            this.ResumeLayout(false);

        }
        public string FAPnummer = "";
        /// <summary>ZephirTextBox</summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
        /// <summary>Fertigungsauftrag</summary>
        private PPS.Fertigungsaufträge.Fertigungsauftrag auftrag;
        /// <summary>Auftragsnummer</summary>
        private int auftragsnummer;
        /// <summary>EventHandler</summary>
        private EventHandler Eh_AuswahlGeändert;
        /// <summary>FAFehlerEH</summary>
        private TerminalFertigungsauftragPicker.FAFehlerEH Eh_FAFehler;
        /// <summary>Arbeitskraft-ID der verknüpften
        /// Fertigungsaufgabe</summary>
        public int ArbeitskraftID = 0;
        /// <summary>Maschine-ID der verknüpften
        /// Fertigungsaufgabe</summary>
        public int MaschineID = 0;
        /// <summary>
        /// Konstruktor
        /// </summary>
        public TerminalFertigungsauftragPicker()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Gibt den aktuellen Fertigungsauftrag zurück oder setzt ihn
        /// </summary>
		public PPS.Fertigungsaufträge.Fertigungsauftrag Fertigungsauftrag
		{
			get { return auftrag; }
			set
			{
                // The field holds the new order before the text raises the selection event.
                this.auftrag = value;
                if (value != null)
                {
                    tbNummer.Text = value.VolleNummer;
                    this.auftragsnummer = value.AuftragNummer;
                }
                else
                {
                    tbNummer.Text = ZephirGlobalization.Sprachtools.Translate("");
                    this.auftragsnummer = 0;
                }
			}
		}
        /// <summary>
        /// Gibt TRUE oder FALSE zurück, je nach dem ob das
        /// Steuerelement den Fokus hat
        /// </summary>
        public bool getFocus
        {
            get{return this.tbNummer.Focused;}
        }
        /// <summary>
        /// Gibt die aktuelle Nummer zurueck oder setzt diese
        /// </summary>
        public string Nummer
        {
            get { return tbNummer.Text; }
            set { tbNummer.Text = value; }
        }
        /// <summary>
        /// Textbox hat sich geändert
        /// </summary>
        private void tbNummer_TextChanged(object sender, EventArgs e)
        {
            // Raised only when a host has subscribed, including for changes made by the property
            // setter.
            if (this.Eh_AuswahlGeändert != null)
                this.Eh_AuswahlGeändert(this, e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning false after the search still lets the key reach the base handling; a
            // protected field never opens the dialog.
            if (!Protected && keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.FA_auswählen))
            {
                Suchen();
                return false;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal void Suchen()
        {
            FASuchDlg FASuche = new FASuchDlg(tbNummer.Text);

            // Cleared before the dialog so a cancelled search leaves no stale value, while machine
            // and worker IDs keep theirs.
            FAPnummer = "";
            if (FASuche.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (FASuche.UseZeiterfassungAuswahl == true)
            {
                this.FAPnummer = FASuche.FAPnummer;
                this.MaschineID = FASuche.MaschineID;
                this.ArbeitskraftID = FASuche.ArbeitskraftID;
            }
            else
            {
                this.FAPnummer = "";
                this.MaschineID = 0;
                this.ArbeitskraftID = 0;
            }
            // Loaded with true here, unlike validation which uses false; no status check is made
            // on this path. Set after the position, machine and worker, which the selection event
            // of the text change applies.
            this.Fertigungsauftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag(FASuche.FAID, true);
        }

        /// <summary>
        /// On empty text only the field is cleared: the number and the error handler are left
        /// untouched and no selection event is raised.
        /// </summary>
        private void TerminalFertigungsauftragPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.tbNummer.Text == "")
            {
                auftrag = null;
                return;
            }

            string sTemp = tbNummer.Text;

            // Only a leading "FA" or "LA" is cut off; Parse then drops every other non-digit, so
            // "FA-12/3" becomes 123.
            if (sTemp.StartsWith("FA") || sTemp.StartsWith("LA"))
                sTemp = sTemp.Remove(0, 2);

            try
            {
                // A failed parse yields 0, which is still passed to the constructor; any exception
                // from loading or the status check lands in the catch below.
                PPS.Fertigungsaufträge.Fertigungsauftrag neu = new PPS.Fertigungsaufträge.Fertigungsauftrag(Parse(sTemp), false);

                if (neu.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert)
                {
                    string message = "Der Fertigungsauftrag hat den Status {0}. Er muss aber Eingesteuert sein.";
                    throw new ArgumentException(
                        ZephirGlobalization.Sprachtools.Translate(message, neu.Status.Bezeichnung)
                            );
                }
                Fertigungsauftrag = neu;

                // Raised only after the status check passes, with null event arguments; the text
                // change above has already raised it once.
                if (this.Eh_AuswahlGeändert != null)
                    this.Eh_AuswahlGeändert(this, null);
            }
            catch (Exception ex)
            {
                // Resetting through the property also clears the text box and sets the number to
                // 0.
                this.Fertigungsauftrag = null;
                // Reported only when a host has subscribed.
                if (this.Eh_FAFehler != null)
                    this.Eh_FAFehler(ex.Message);
            }
        }

        private int Parse(string str)
        {
            int tryGet = 0;
            string newStr = "";

            for (int i = 0; i < str.Length; i++)
            {
                if ((str[i] >= '0') && (str[i] <= '9'))
                    newStr = newStr + str[i];
            }

            // TryParse leaves 0 when there are no digits or the digits exceed Int32, so "abc" and
            // "99999999999" both give 0.
            Int32.TryParse(newStr, out tryGet);

            return tryGet;
        }

        public bool Protected
        {
            get { return this.tbNummer.Protected; }
            set { this.tbNummer.Protected = value; }
        }
    }
}
