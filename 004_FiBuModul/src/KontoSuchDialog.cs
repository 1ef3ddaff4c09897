/*
 * Modal account-search dialog that wraps a KontoSuchPanel with OK and Abbrechen buttons and
 * reports which account the user picked. The constructor restores the panel's account kind and
 * hands the panel the user's database connection. It then subscribes to selection and activation
 * on the Sachkonto, OP and Kundenkonto lists, preselects the search text and shows the matching
 * list. Every selection handler writes the shared kontoNr and KontoArt, so the last list touched
 * decides the result, and a double-click also closes the dialog with OK. After the dialog returns,
 * the caller reads Konto, which loads the account from the database on each read.
 */
using WindowsControlLibrary.Base.Helper;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace FiBuModul
{
    public class KontoSuchDialog : FiBuModul.KontoSuchDialogBase
    {
        
        private DatabaseLibrary.DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        /// <summary>
        /// Holds only the value last returned by Konto; the getter overwrites it on every read, so
        /// it is not a cache.
        /// </summary>
        private IKontoInterface konto;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        /// <summary>
        /// -1 means nothing is selected; otherwise it is the int Tag of the item last selected in
        /// any of the three lists.
        /// </summary>
        private int kontoNr = -1;
        private KontoSuchPanel ucSuchPanel;

        public KontoSuchDialog(Benutzerverwaltung.User user, KontoArt KontoArt, string Suchtext, bool nurPersonKonto, bool nurSachKonto)
            :base(KontoArt, Suchtext, nurPersonKonto, nurSachKonto)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // InitializeComponent sets the panel's KontoArt to null after constructing it, so the
            // value given to the base constructor has to be copied back here.
            this.ucSuchPanel.KontoArt = this.KontoArt;

            // Without a user, no connection is set and no list handlers are attached, so kontoNr
            // stays -1 and Konto returns null.
            if (user == null)
                return;

            this.user = user;
            dbConn = user.Datenbankverbindung;

            this.HandBuchTyp = HandBuchTyp.FinanzbuchhaltungKontenuebersicht;

            // The panel runs its own queries over this connection.
            this.ucSuchPanel.DataBase = dbConn;

            // Event-Handler für Listenanzeigen anmelden
            this.ucSuchPanel.SachKontoListView.SelectedIndexChanged += new EventHandler(SachKontoListView_SelectedIndexChanged);
            this.ucSuchPanel.OPListView.SelectedIndexChanged += new EventHandler(OPListView_SelectedIndexChanged);
            this.ucSuchPanel.KundenKontoListView.SelectedIndexChanged += new EventHandler(KundenkontoListView_SelectedIndexChanged); 
            
            // ItemActivate (double-click or Enter on an item) closes the dialog with OK at once,
            // while SelectedIndexChanged only updates kontoNr and the OK button.
            this.ucSuchPanel.SachKontoListView.ItemActivate += new EventHandler(this.SachKontoListView_ItemActivate);
            this.ucSuchPanel.OPListView.ItemActivate += new EventHandler(this.OPListView_ItemActivate);
            this.ucSuchPanel.KundenKontoListView.ItemActivate += new EventHandler(this.KundenkontoListView_ItemActivate);

            this.ucSuchPanel.VorauswahlSetzen(Suchtext);
            // Only the Sachkonto and Kundenkonto lists are toggled here; the OP list's visibility
            // is left to the panel.
            this.ListviewAuswählen(this.KontoArt);

            // OK stays off until a selection yields a kontoNr above zero (see UpdateButtons).
            buOK.Enabled = false;

            ucSuchPanel.SuchfeldFokussieren();


        }

        #region Propertys

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public KontoFunktion Funktion 
        {
            // Write-only; the value is passed straight to the panel and not kept in the dialog.
            set
            {
                this.ucSuchPanel.Funktion = value;
            }
        }

        /// <summary>
        /// Ermittelt das Konto, das im dialog im Tab Sachkonten, OPs oder Kundenkonten ausgewählt wurde.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IKontoInterface Konto 
        {
            get
            {
                // Loads from kontoNr and KontoArt on every read: -1 gives null, Sachkonto uses
                // SachKontoLaden, and any other kind, including Kein set by the OP list, goes to
                // PersonKontoLaden with that kind.
                if (kontoNr == -1)
                    konto = null;
                else if (KontoArt == KontoArt.Sachkonto)
                    konto = SachKonto.SachKontoLaden(user, kontoNr);
                else
                    konto = PersonKonto.PersonKontoLaden(user, kontoNr, KontoArt);
                return konto;
            }
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Zeigt die zur Kontoart passende Listview an und blendet die andere aus.
        /// </summary>
        /// <param name="KontoArt">Kontoart, deren Listview angezeigt wird</param>
        private void ListviewAuswählen(KontoArt KontoArt)
        {
            if (KontoArt == KontoArt.Sachkonto)
            {
                this.ucSuchPanel.SachKontoListView.Visible = true;
                this.ucSuchPanel.KundenKontoListView.Visible = false;
            }
            else
            {
                this.ucSuchPanel.KundenKontoListView.Visible = true;
                this.ucSuchPanel.SachKontoListView.Visible = false;
            }

        }

        private void UpdateButtons()
        {
            // A Tag of 0 and the -1 sentinel both keep OK disabled; buOK is the AcceptButton with
            // DialogResult OK, so enabling it is all that confirming needs.
            buOK.Enabled = kontoNr > 0;
        }

        #endregion

        #region Events

        /// <summary>
        /// Sachkonto in der Listview markiert
        /// </summary>
        private void SachKontoListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.SachKontoListView.SelectedItems.Count > 0)
            {
                // The Tag must hold a boxed int, or the cast throws; selecting here also switches
                // KontoArt, which decides the loader Konto uses.
                kontoNr = (int)this.ucSuchPanel.SachKontoListView.SelectedItems[0].Tag;
                this.KontoArt = KontoArt.Sachkonto;
            }
            else
                kontoNr = -1;

            this.UpdateButtons();
        }

        /// <summary>
        /// OP in der Listview markiert
        /// </summary>
        private void OPListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.OPListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)this.ucSuchPanel.OPListView.SelectedItems[0].Tag;
                // An OP selection sets KontoArt to Kein, so Konto later loads it through
                // PersonKontoLaden with that kind.
                this.KontoArt = KontoArt.Kein;
            }
            else
                kontoNr = -1;

            this.UpdateButtons();
        }

        /// <summary>
        /// Kundenkonto in der Listview markiert
        /// </summary>
        private void KundenkontoListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.KundenKontoListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)this.ucSuchPanel.KundenKontoListView.SelectedItems[0].Tag;
                // Takes whatever kind the panel currently holds instead of a fixed value.
                this.KontoArt = this.ucSuchPanel.KontoArt;
            }
            else
                kontoNr = -1;

            this.UpdateButtons();
        }

        /// <summary>
        /// Sachkonto in der Listview doppelt angeklickt
        /// </summary>
        private void SachKontoListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.SachKontoListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)this.ucSuchPanel.SachKontoListView.SelectedItems[0].Tag;
                this.KontoArt = KontoArt.Sachkonto;

                // Setting DialogResult before Close makes ShowDialog return OK without buOK being
                // clicked; Konto can then be read.
                DialogResult = DialogResult.OK;
                this.Close();
            }

        }

        /// <summary>
        /// OP in der Listview doppelt angeklickt
        /// </summary>
        private void OPListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.OPListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)this.ucSuchPanel.OPListView.SelectedItems[0].Tag;
                this.KontoArt = KontoArt.Kein;

                DialogResult = DialogResult.OK;
                this.Close();
            }

        }

        /// <summary>
        /// Kundenkonto in der Listview doppelt angeklickt
        /// </summary>
        private void KundenkontoListView_ItemActivate(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.KundenKontoListView.SelectedItems.Count > 0)
            {
                kontoNr = (int)this.ucSuchPanel.KundenKontoListView.SelectedItems[0].Tag;
                this.KontoArt = this.ucSuchPanel.KontoArt;

                DialogResult = DialogResult.OK;
                this.Close();
            }
        }


        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // buAbbrechen has DialogResult Cancel, so ShowDialog returns Cancel; kontoNr is not
            // reset here, so Konto can still return the last selection.
            this.Close();
        }

        #endregion

        #region Disposal

        /// <summary>
        /// Clean up any resources being used.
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

        #region Form Designer

        /// <summary>
        /// buOK is the AcceptButton and buAbbrechen the CancelButton; the panel is built from the
        /// base-class KontoArt, Suchtext and filter flags before its KontoArt is set to null.
        /// </summary>
        private void InitializeComponent()
        {
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ucSuchPanel = new FiBuModul.KontoSuchPanel(this.KontoArt, this.Suchtext, this.NurPersonKonto, this.NurSachKonto);
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(509, 465);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(105, 26);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(634, 465);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(105, 26);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.AutoScroll = true;
            this.ucSuchPanel.KontoArt = null;
            this.ucSuchPanel.Location = new System.Drawing.Point(8, 8);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(816, 448);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 3;
            // 
            // KontoSuchDialog
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(835, 505);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Name = "KontoSuchDialog";
            this.Text = "Kontenübersicht";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
