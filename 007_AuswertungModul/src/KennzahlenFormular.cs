/*
 * Shows financial key figures: the search panel lists key figures and, for the one picked, a
 * detailed list; choosing an entry there loads its Kennzahlen object, puts its rich text into the
 * description box and has the formula panel compute values for the period range set in the search
 * panel. Both period pickers start at the current booking period, and any change to them reruns
 * the computation, provided both periods lie in the same fiscal year. The Grafik button hands the
 * formula panel's data set, together with header parameters, to a preview form opened as an MDI
 * child.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using FiBuModul.Buchungsperiode;
using FiBuModul.Sachkonto;
using FiBuModul.FiBuEinrichtung;
using DatabaseLibrary.Base;
using FormularModul;
using ReWeModul;
using CallaTia;
using WaWi.Artikel;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Fenvito.Mailing;

namespace AuswertungModul
{
    /// <summary>
    /// Zusammenfassende Beschreibung für KennzahlenFormular.
    /// </summary>
    public class KennzahlenFormular : ZephirBaseForm
    {
        public  BuchungPeriode         aktBuchungsperiode;
        /// <summary>
        /// Key figure picked in the detailed list, or null when none is selected; it decides the
        /// description text, whether Grafik is enabled and whether a period change recomputes
        /// values.
        /// </summary>
        private Kennzahlen     kennzahlen;

        /// <summary>
        /// Id of the last selected key figure, read from the selected list item's Tag.
        /// </summary>
        private int                    KZID;

        /// <summary>
        /// Mail data handed to the preview; Drucken sets its subject and attachment name to
        /// "Kennzahl_" plus the key figure's name before each preview.
        /// </summary>
        private MailMessage emh;
        private System.ComponentModel.IContainer components;

        private ZephirTabControl tcFormular;
        private ToolBarButton buGrafik;
        private ImageList imageList1;
        private System.Windows.Forms.TabPage tabÜberblick;
        private KennzahlenSuchPanel ucSuchPanel;
        private FormelSuchPanel ucFormelSuchPanel;
        private ZephirSplitter splKennzahlWert;
        private System.Windows.Forms.GroupBox gbBeschreibung;
        private ZephirRichTextBox ucRTF;

        #region Konstruktoren

        public KennzahlenFormular(User user) : this(user, false)
        {
        }

        /// <summary>
        /// The designer controls must exist before InitZephirBaseClass receives the search panel
        /// and tab control, and the search is started last, once handlers, periods and buttons are
        /// in place.
        /// </summary>
        public KennzahlenFormular(User user, bool suche) : base(user, LizenzTyp.Kennzahlen, "26")
        {
            InitializeComponent();

            InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            // There are two selection levels: the main list only loads the detailed list, and only
            // the detailed list loads a key figure.
            ucSuchPanel.KennzahlenListView.SelectedIndexChanged += KennzahlenListView_SelectedIndexChanged;
            ucSuchPanel.KennzahlenDetailliertListView.SelectedIndexChanged += KennzahlenDetailliertListView_SelectedIndexChanged;

            //Benutzer für das Formel-Suchpanel setzen
            ucFormelSuchPanel.User = user;

            emh = new MailMessage();
            this.WindowState = FormWindowState.Maximized;
            foreach (TabPage tabCtl in tcFormular.TabPages)
            {
                ChangedHandlerInstallieren(tabCtl);
            }

            // Starts read-only with an empty mask, since no key figure is selected yet.
            Editiermodus(false);
            LeereMaskeLaden(tcFormular);

            ucSuchPanel.PeriodeVon.AuswahlGeändert += Zeitraum_AuswahlGeändert;
            ucSuchPanel.PeriodeBis.AuswahlGeändert += Zeitraum_AuswahlGeändert;
            // If the current booking period can't be determined, the ApplicationException is only
            // shown and both pickers stay unset; Zeitraum_AuswahlGeändert and Drucken then stop at
            // their null checks.
            try
            {
                BuchungPeriode periode = BuchungPeriode.GetAktBuchungsPeriode();
                ucSuchPanel.PeriodeVon.BuchPeriode = periode;
                ucSuchPanel.PeriodeBis.BuchPeriode = periode;
            }
            catch (ApplicationException ae)
            {
                MessageBox.Show(ae.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Replaces the designer's toolbar buttons with the reduced set, then sets Grafik from
            // the still null key figure, so it starts disabled.
            LoadDefaultButtons();
            UpdateButtons();

            ucSuchPanel.SucheBeginnen();
        }
        #endregion

        /// <summary>
        /// No editable record backs this form, so the base class gets null.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// With a key figure, its Text is loaded as RTF; with none, the description is cleared and
        /// edit mode is switched off.
        /// </summary>
        protected override void MaskenLaden()
        {
            if (kennzahlen != null)
            {
                ucRTF.Rtf = kennzahlen.Text;
            }
            else
            {
                ucRTF.Text = String.Empty;
                Editiermodus(false);
            }
        }

        protected override void UpdateButtons()
        {
            buGrafik.Enabled = kennzahlen != null;
        }

        /// <summary>
        /// Clearing first keeps repeated calls from adding buttons twice; Grafik, help and exit are
        /// the only buttons left.
        /// </summary>
        private void LoadDefaultButtons()
        {
            toolBar.Buttons.Clear();
            toolBar.Buttons.AddRange(new ToolBarButton[] { buGrafik, buHilfe, buBeenden });
        }

        protected override void Neu()
        {}

        protected override void Bearbeiten()
        {}

        protected override bool Speichern()
        {
            return true;
        }

        protected override void Verwerfen()
        {}

        protected override void Löschen()
        {}

        /// <summary>
        /// Does nothing without a key figure; an invalid period choice raises an
        /// ApplicationException, which the catch turns into a notification instead of opening the
        /// preview.
        /// </summary>
        protected override void Drucken()
        {
            if (kennzahlen == null)
            {
                return;
            }
            try
            {
                if (ucSuchPanel.PeriodeVon.BuchPeriode == null || ucSuchPanel.PeriodeBis.BuchPeriode == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen gültigen Zeitraum aus!"));
                }

                // Example: a From period in one fiscal year and a To period in the next have
                // different JahrID values and stop here.
                if (ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich"));
                }

                // While either period picker holds focus, the formula results are recomputed from
                // the periods it currently shows before the data set goes to the preview.
                if (ucSuchPanel.PeriodeVon.Focused || ucSuchPanel.PeriodeBis.Focused)
                {
                    Zeitraum_AuswahlGeändert(null, null);
                }

                var einrichtung = AuswertungEinrichtung.GetEinrichtung(user);

                // Fiscal year of the From period; its start and end dates fill the Jahr parameter.
                var gj = new GeschaeftsJahr(user, ucSuchPanel.PeriodeVon.BuchPeriode.JahrID);

                var druckParameter = new ArrayList();

                //Emailbetreff + Attachementname
                emh.Betreff  = "Kennzahl_" + kennzahlen.KZBezeichnung;
                emh.Anhang = "Kennzahl_" + kennzahlen.KZBezeichnung;

                druckParameter.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
                druckParameter.Add(new FormParam("Zeitraum", ucSuchPanel.PeriodeVon.BuchPeriode.Monat + " / " + ucSuchPanel.PeriodeVon.BuchPeriode.Jahr + 
                                                           " - " + ucSuchPanel.PeriodeBis.BuchPeriode.Monat + " / " + ucSuchPanel.PeriodeBis.BuchPeriode.Jahr));
                druckParameter.Add(new FormParam("Jahr", gj.DateBeginn.ToShortDateString() + " - " + gj.DateEnde.ToShortDateString()));
                druckParameter.Add(new FormParam("Druckdatum", einrichtung.Druckdatum));
                druckParameter.Add(new FormParam("Druckzeit", einrichtung.Druckzeit));
                druckParameter.Add(new FormParam("Name", kennzahlen.KZBezeichnung));
                druckParameter.Add(new FormParam("NameX", "Buchungsperioden"));
                druckParameter.Add(new FormParam("NameY", kennzahlen.KZBezeichnung));
                

                // The report data is the formula panel's current DataSet, filled by the last run
                // of Zeitraum_AuswahlGeändert; no subreports are passed.
                PreviewForm preview = new PreviewForm(user, 10, 18, 2, 0, druckParameter, ucFormelSuchPanel.DataSet, emh, null, new SubreportDataSource[0]);
                preview.Caption = "Kennzahl: " + kennzahlen.KZBezeichnung;
                MdiHelper.AddChild(preview, this);
            }
            catch (ApplicationException ae)
            {
                ZephirEvents.Notification(ae);
            }
        }

        protected override void Schnelldrucken()
        {}

        protected override void Kopieren()
        {}


        public void KennzahlenListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only a non-empty selection is handled, so deselecting here leaves the loaded key
            // figure and the detailed list as they are.
            if (ucSuchPanel.KennzahlenListView.SelectedItems.Count > 0)
            {
                // The item's Tag must hold a boxed int, or the cast throws an
                // InvalidCastException.
                this.KZID = (int)ucSuchPanel.KennzahlenListView.SelectedItems[0].Tag;

                KennzahlAusgewählt(KZID);
            }
        }

        private void KennzahlenDetailliertListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the main list, an empty selection here clears the key figure and the mask.
            if (ucSuchPanel.KennzahlenDetailliertListView.SelectedItems.Count > 0)
            {
                KZID = (int)ucSuchPanel.KennzahlenDetailliertListView.SelectedItems[0].Tag;
                kennzahlen = new Kennzahlen(user, KZID);

                MaskenLaden();

                // Computes the values at once for the new key figure with the periods already
                // chosen.
                Zeitraum_AuswahlGeändert(null, null);
            }
            else
            {
                kennzahlen = null;
                LeereMaskeLaden(tcFormular);
            }
            // Runs in both branches so the Grafik button follows whether a key figure is loaded.
            UpdateButtons();
        }

        /// <summary>
        /// The parameter shadows the KZID field; the warning from the account consistency check is
        /// shown but does not stop the detailed list from loading.
        /// </summary>
        public void KennzahlAusgewählt(int KZID)
        {

            string meldung = SachKonto.KennzahlenKonsistenzprüfung();
            // A non-empty string means the check found something to report.
            if (meldung != "")
            {
                MessageBox.Show(this, meldung, Sprachtools.Translate("Kontenzuordnung"));
            }

            ucSuchPanel.DetaillierteListeLaden(KZID);
        }

        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // Base handling runs first for the shared buttons; Grafik is handled here by opening
            // the print preview.
            base.OnToolbarButtonClick(e);

            if (e.Button == buGrafik)
            {
                Drucken();
            }
        }

        #region Stichtagwahl
        /// <summary>
        /// Also called directly with null arguments; it reads only the pickers and the key figure,
        /// never sender or e.
        /// </summary>
        private void Zeitraum_AuswahlGeändert(object sender, EventArgs e)
        {
            // Returns silently until both periods are set.
            if (ucSuchPanel.PeriodeVon.BuchPeriode == null || ucSuchPanel.PeriodeBis.BuchPeriode == null)
            {
                return;
            }

            // A range across fiscal years shows a message and leaves the previous results in
            // place.
            if (ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
            {
                MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich"));
                return;
            }

            if (kennzahlen != null)
            {

                try
                {
                    // Any exception from loading the fiscal year or from the formula search is
                    // reported as a notification, and the form stays open.
                    var gj = new GeschaeftsJahr(user, ucSuchPanel.PeriodeVon.BuchPeriode.JahrID);
                    ucFormelSuchPanel.SucheBeginnen(kennzahlen,
                                                                   ucSuchPanel.PeriodeVon.PeriodeID,
                                                                   ucSuchPanel.PeriodeBis.PeriodeID,
                                                                   gj);
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
            else
            {
                // Without a key figure, a valid period change only empties the mask.
                LeereMaskeLaden(tcFormular);
            }
        }
        #endregion

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on explicit disposal, not during finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KennzahlenFormular));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tcFormular = new ZephirTabControl();
            this.tabÜberblick = new System.Windows.Forms.TabPage();
            this.gbBeschreibung = new System.Windows.Forms.GroupBox();
            this.ucFormelSuchPanel = new AuswertungModul.FormelSuchPanel();
            this.splKennzahlWert = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.ucRTF = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.buGrafik = new System.Windows.Forms.ToolBarButton();
            this.ucSuchPanel = new AuswertungModul.KennzahlenSuchPanel();

            this.tcFormular.SuspendLayout();
            this.tabÜberblick.SuspendLayout();
            this.gbBeschreibung.SuspendLayout();
            this.SuspendLayout();
            //
            // buAbbrechen
            //
            this.buAbbrechen.Location = new System.Drawing.Point(224, 632);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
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
            // toolBar
            // 
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buGrafik});
            this.toolBar.Size = new System.Drawing.Size(920, 50);
            //
            // buDrucken
            //
            this.buDrucken.ToolTipText = "Die Grafik ausdrucken - F9";
            //
            // buErweitern
            //
            this.buErweitern.Location = new System.Drawing.Point(328, 632);
            this.buErweitern.Size = new System.Drawing.Size(38, 24);
            //
            // buOk
            //
            this.buOK.Location = new System.Drawing.Point(120, 632);
            this.buOK.Size = new System.Drawing.Size(96, 24);

            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcFormular.ControlGuid = new System.Guid("9377023e-0d8a-46ac-87e7-0df893585a6a");
            this.tcFormular.Controls.Add(this.tabÜberblick);
            this.tcFormular.Location = new System.Drawing.Point(448, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(472, 552);
            this.tcFormular.TabIndex = 47;
            // 
            // tabÜberblick
            // 
            this.tabÜberblick.Controls.Add(this.gbBeschreibung);
            this.tabÜberblick.Location = new System.Drawing.Point(4, 24);
            this.tabÜberblick.Name = "tabÜberblick";
            this.tabÜberblick.Size = new System.Drawing.Size(464, 524);
            this.tabÜberblick.TabIndex = 1;
            this.tabÜberblick.Text = "Kennzahl";
            // 
            // gbBeschreibung
            // 
            this.gbBeschreibung.Controls.Add(this.ucFormelSuchPanel);
            this.gbBeschreibung.Controls.Add(this.splKennzahlWert);
            this.gbBeschreibung.Controls.Add(this.ucRTF);
            this.gbBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBeschreibung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbBeschreibung.Location = new System.Drawing.Point(0, 0);
            this.gbBeschreibung.Name = "gbBeschreibung";
            this.gbBeschreibung.Size = new System.Drawing.Size(464, 524);
            this.gbBeschreibung.TabIndex = 1;
            this.gbBeschreibung.TabStop = false;
            this.gbBeschreibung.Text = "Beschreibung";
            // 
            // ucFormelSuchPanel
            // 
            this.ucFormelSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFormelSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
            this.ucFormelSuchPanel.Location = new System.Drawing.Point(3, 231);
            this.ucFormelSuchPanel.Name = "ucFormelSuchPanel";
            this.ucFormelSuchPanel.Size = new System.Drawing.Size(458, 290);
            this.ucFormelSuchPanel.TabIndex = 5;
            // 
            // splKennzahlWert
            // 
            this.splKennzahlWert.Dock = System.Windows.Forms.DockStyle.Top;
            this.splKennzahlWert.Location = new System.Drawing.Point(3, 208);
            this.splKennzahlWert.MinExtra = 50;
            this.splKennzahlWert.MinSize = 50;
            this.splKennzahlWert.Name = "splKennzahlWert";
            this.splKennzahlWert.Size = new System.Drawing.Size(458, 23);
            this.splKennzahlWert.TabIndex = 1;
            this.splKennzahlWert.TabStop = false;
            // 
            // ucRTF
            // 
            this.ucRTF.AcceptsTab = true;
            this.ucRTF.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucRTF.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.ucRTF.HideSelection = false;
            this.ucRTF.Location = new System.Drawing.Point(3, 17);
            this.ucRTF.Name = "ucRTF";
            this.ucRTF.Protected = false;
            this.ucRTF.Size = new System.Drawing.Size(458, 191);
            this.ucRTF.TabIndex = 0;
            this.ucRTF.TabStop = false;
            this.ucRTF.Text = "";
            // 
            // buGrafik
            // 
            this.buGrafik.ImageIndex = 16;
            this.buGrafik.Name = "buGrafik";
            this.buGrafik.Text = "Grafik";
            this.buGrafik.ToolTipText = "F9 - Die Grafik ausdrucken";
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(440, 552);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 48;

            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(920, 653);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "KennzahlenFormular";
            this.Text = "Kennzahlen";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabÜberblick.ResumeLayout(false);
            this.gbBeschreibung.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
