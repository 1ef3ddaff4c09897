/*
 * Shows a progress window for a long import that runs on the UI thread. The caller names the
 * current phase through Aktion and calls EinzelInkrementieren once per processed record, passing
 * that phase's record count each time. The lower bar counts records; when it fills, it resets and
 * the upper bar advances one step, so the upper bar counts finished phases. A one-second timer
 * shows elapsed time, and DoEvents calls keep the window painting while the caller's loop holds
 * the thread.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;

namespace Import.FenvitoProjektTechnologieImport
{
    public class Ladebalken : Form
    {
        #region Designer Zeug

        /// <summary>
        /// Number of finished phases; it drives the upper bar and has no bound check of its own.
        /// </summary>
        int aktgesamtschritt;
        /// <summary>
        /// Records handled in the current phase; reset to 0 whenever a phase completes.
        /// </summary>
        int akteinzelschritt;

        private System.ComponentModel.IContainer components;
        private FenvitoLabel lblZeitBeschriftung;
        private FenvitoLabel lblZeit;
        private System.Windows.Forms.ProgressBar pbLadebalkenGesamt;
        private System.Windows.Forms.ProgressBar pbLadebalkenEinzel;
        private FenvitoLabel lblCounter;
        private FenvitoLabel lblLaden;
        private System.Windows.Forms.Timer timer;

        #endregion

        public string Aktion
        {
            get { return lblLaden.Text; }
            // The getter returns the formatted text, so reading Aktion back does not give the
            // value that was set. Refresh repaints at once because the caller's loop leaves the
            // form no idle time.
            set { lblLaden.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}...", value); Refresh(); }
        }

        /// <summary>
        /// Elapsed-time clock starting at midnight; only its time of day is shown, so the display
        /// wraps after 24 hours.
        /// </summary>
        DateTime Zeit = new DateTime(2006, 1, 1, 0, 0, 0);


        public Ladebalken(int GesamtSchritte, string LadeBalken)
        {
            InitializeComponent();


            // Without a current user the form keeps its designer defaults: the clock is not
            // started and the upper bar keeps its default maximum.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            if (LadeBalken == "FürImport")
            {
                pbLadebalkenEinzel.Enabled = true;
                pbLadebalkenGesamt.Enabled = true;
            }
            else
            {
                pbLadebalkenEinzel.Enabled = false;
                pbLadebalkenGesamt.Enabled = true;

            }

            // Leaves one step of headroom, because ProgressBar throws when Value exceeds Maximum:
            // 5 phases give Maximum 6, so a sixth advance still fits. A count of zero or less
            // falls back to 1.
            pbLadebalkenGesamt.Maximum = GesamtSchritte + 1;
            if (GesamtSchritte <= 0)
                pbLadebalkenGesamt.Maximum = 1;

            timer.Enabled = true;
        }

        public void EinzelInkrementieren(int einzelschritte)
        {
            // Maximum is reset on every call, so different phases may use different record counts.
            pbLadebalkenEinzel.Maximum = einzelschritte;

            if (einzelschritte > 0)
                try
                {
                    if (akteinzelschritt < einzelschritte)
                    {
                        akteinzelschritt++;
                        pbLadebalkenEinzel.Value = akteinzelschritt;
                        lblCounter.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} von {1}", akteinzelschritt, pbLadebalkenEinzel.Maximum.ToString());
                    }
                    // Reaching the count completes the phase. With 3 records the calls show "1 von
                    // 3" and "2 von 3", and the third call resets the lower bar and advances the
                    // upper one.
                    if (akteinzelschritt >= einzelschritte)
                    {
                        pbLadebalkenEinzel.Value = 0;
                        lblCounter.Text = "";
                        akteinzelschritt = 0;
                        Inkrementieren();
                    }

                }
                catch (Exception)
                {
                    // Any failure while updating counts as a completed phase, so the counters
                    // restart instead of drifting out of step.
                    pbLadebalkenEinzel.Value = 0;
                    lblCounter.Text = "";
                    akteinzelschritt = 0;
                    Inkrementieren();
                }

            // Pumps pending messages so the timer can tick and the bars repaint during the
            // caller's loop.
            Application.DoEvents();
        }

        private void Inkrementieren()
        {
            Application.DoEvents();
            aktgesamtschritt++;
            pbLadebalkenGesamt.Value = aktgesamtschritt;
            Refresh();
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            Zeit = Zeit.AddSeconds(1);
            lblZeit.Text = Zeit.ToLongTimeString();
            this.Refresh();
        }

        private void Ladebalken_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops the clock so no tick updates the labels while the form closes.
            timer.Enabled = false;
        }

        public void MouseLoad(bool laden)
        {
            if (laden == true)
                Cursor.Current = Cursors.WaitCursor;
            else
                Cursor.Current = Cursors.Default;
        }

        #region Vom Designer generierter Quellcode
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbLadebalkenEinzel = new System.Windows.Forms.ProgressBar();
            this.lblLaden = new WindowsControlLibrary.FenvitoLabel();
            this.lblZeitBeschriftung = new WindowsControlLibrary.FenvitoLabel();
            this.lblZeit = new WindowsControlLibrary.FenvitoLabel();
            this.pbLadebalkenGesamt = new System.Windows.Forms.ProgressBar();
            this.lblCounter = new WindowsControlLibrary.FenvitoLabel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // pbLadebalkenEinzel
            // 
            this.pbLadebalkenEinzel.Location = new System.Drawing.Point(32, 80);
            this.pbLadebalkenEinzel.Name = "pbLadebalkenEinzel";
            this.pbLadebalkenEinzel.Size = new System.Drawing.Size(392, 12);
            this.pbLadebalkenEinzel.TabIndex = 0;
            // 
            // lblLaden
            // 
            this.lblLaden.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLaden.Location = new System.Drawing.Point(40, 19);
            this.lblLaden.Name = "lblLaden";
            this.lblLaden.Size = new System.Drawing.Size(384, 23);
            this.lblLaden.TabIndex = 0;
            this.lblLaden.Text = "Lade Ressourcen...";
            this.lblLaden.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblZeitBeschriftung
            // 
            this.lblZeitBeschriftung.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblZeitBeschriftung.Location = new System.Drawing.Point(144, 48);
            this.lblZeitBeschriftung.Name = "lblZeitBeschriftung";
            this.lblZeitBeschriftung.Size = new System.Drawing.Size(112, 16);
            this.lblZeitBeschriftung.TabIndex = 1;
            this.lblZeitBeschriftung.Text = "Verstrichene Zeit:";
            this.lblZeitBeschriftung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblZeit
            // 
            this.lblZeit.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblZeit.Location = new System.Drawing.Point(256, 48);
            this.lblZeit.Name = "lblZeit";
            this.lblZeit.Size = new System.Drawing.Size(56, 16);
            this.lblZeit.TabIndex = 2;
            this.lblZeit.Text = "00:00:00";
            this.lblZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbLadebalkenGesamt
            // 
            this.pbLadebalkenGesamt.Location = new System.Drawing.Point(32, 104);
            this.pbLadebalkenGesamt.Name = "pbLadebalkenGesamt";
            this.pbLadebalkenGesamt.Size = new System.Drawing.Size(392, 12);
            this.pbLadebalkenGesamt.TabIndex = 3;
            // 
            // lblCounter
            // 
            this.lblCounter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCounter.Location = new System.Drawing.Point(136, 64);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(184, 16);
            this.lblCounter.TabIndex = 4;
            this.lblCounter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // Ladebalken
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(456, 131);
            this.Controls.Add(this.lblCounter);
            this.Controls.Add(this.pbLadebalkenGesamt);
            this.Controls.Add(this.lblZeit);
            this.Controls.Add(this.lblZeitBeschriftung);
            this.Controls.Add(this.lblLaden);
            this.Controls.Add(this.pbLadebalkenEinzel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "Ladebalken";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bitte warten ...";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Ladebalken_Closing);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
