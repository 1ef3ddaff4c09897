/*
 * A search panel for tax positions: the user picks a location, then a year or "Alle", and the list
 * shows each matching position as a bold header row followed by its detail rows. Choosing a
 * location calls init. init refills the year combo with the distinct years stored for that
 * location and the SKR ID from fibuparameter, then selects the last entry. That selection change
 * starts SucheBeginnen, which runs one grouped query for the headers and one query per header for
 * its details, then adds every row at once. Searches use dbConn, set through DataBase or User,
 * while init reads the current user's connection.
 */
namespace FiBuModul.AuswertungsAufbau.Quellensteuer
{
    #region Using Directives
    using WindowsControlLibrary;
    using System;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using DatabaseLibrary.JSON;

    using FiBuModul.FiBuEinrichtung;

    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;

    using Stammdaten.Orte;
    #endregion Using Directives

    /// <summary>
    /// Zusammenfassung für QStSuchPanelDlg.
    /// </summary>
    public class QStSuchPanelDlg : SuchPanel
    {
        #region Private Fields

        /// <summary>
        /// Loaded only when a user is logged in; init and the search both read its SKR ID.
        /// </summary>
        private FiBuParameter fibuparameter;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components;
        private Timer suchVerzögerungsTimer;
        private ZephirListView lvQSTDetailliertListView;
        private ColumnHeader chQSTID;
        private ColumnHeader chBereich;
        private ColumnHeader chQSTZeile;
        private ColumnHeader chQSTSpalte;
        private ColumnHeader chKZ;
        private ZephirComboBox zcbYear;
        private ZephirLabel zlYear;
        private ZephirLabel lOrt;
        private OrtePicker ucOrt;
        private ColumnHeader chOrt;

        private int displayMax = 5000;
        private Font headerFont;
        #endregion Private Fields

        #region Public Constructors

        public QStSuchPanelDlg ()
        {
            InitializeComponent ();

            // With no current user, fibuparameter stays null and the year combo gets no "Alle"
            // entry.
            if ( Benutzerverwaltung.User.Current == null ) return;
            fibuparameter = FiBuParameter.GetFibuParameter ();

            // Index 0 is the all-years entry; the search tests SelectedIndex == 0, not the text.
            zcbYear.Items.AddRange ( new object[] { "Alle" } );
        }

        #endregion Public Constructors

        #region Public Properties

        public DB_Connection DataBase
        {
            set
            {
                dbConn = value;
            }
        }

        public ZephirListView QStDetailliertListView
        {
            get
            {
                return lvQSTDetailliertListView;
            }
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                return ( lvQSTDetailliertListView );
            }
        }

        public override User User
        {
            set
            {
                user = value;
                // A null user leaves the earlier connection in dbConn.
                if ( user != null ) dbConn = user.Datenbankverbindung;
            }
        }

        public int DisplayMax { get => displayMax; set => displayMax = value; }

        #endregion Public Properties

        #region Public Methods

        public void init()
        {
            zcbYear.Items.Clear();
            zcbYear.Items.AddRange ( new object[] { "Alle" } );
            // Without a valid location, the combo holds only "Alle" and nothing is selected, so
            // this method starts no search.
            if ( ucOrt.OrtID.IsValidID () )
            {
                String sqlSatz = "SELECT DISTINCT qstpositionen.Jahr FROM qstpositionen "
                    + "WHERE qstpositionen.Jahr>0 AND qstpositionen.eSKR =" + fibuparameter.SKR.ID.ToString ()
                    + $" AND qstpositionen.OrtID {QStPosition.OrtIDListeAusgeben ( ucOrt.OrtID )}"
                    + " ORDER BY qstpositionen.Jahr ASC";

                // Years are appended in ascending order. Rows 2021 and 2022 give
                // "Alle","2021","2022" and index 2 is selected; with no rows, index 0 ("Alle") is
                // selected.
                using ( DataReaderEx resultReader = User.Current.Datenbankverbindung.getResultReaderEx ( sqlSatz ) )
                    while ( resultReader.Read () ) zcbYear.Items.Add ( resultReader.GetString ( 0 ) );

                // zuletzt angefügten, das ist das jüngste Jahr auswählen
                zcbYear.SelectedIndex = zcbYear.Items.Count - 1;
            }
        }

        public override void Listenwechsel()
        {
            lvQSTDetailliertListView.Focus ();
            lvQSTDetailliertListView.Select ();
            // An empty list only receives focus; otherwise its first row is also selected.
            if ( lvQSTDetailliertListView.Items.Count > 0 ) lvQSTDetailliertListView.Items [ 0 ].Selected = true;
        }

        public override void SucheBeginnen()
        {
            SucheBeginnen_QStGwSt ();
        }

        private void SucheBeginnen_QStGwSt()
        {
            Font boldFont;
            String sqlJahr;

            // Both guards return before Items.Clear, so earlier results stay visible.
            if ( dbConn == null ) return;
            if ( ucOrt.OrtID.IsValidID () ) { }
            else return;

            lvQSTDetailliertListView.Items.Clear ();

            // Created once, reused by later searches and disposed in Dispose.
            if ( headerFont == null ) headerFont = new Font ( "Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0 );
            boldFont = headerFont;

            // One row per QstPosition, limited to QStSpalte > 0 and Options between -1 and 0; the
            // year condition is added only when a specific year is chosen, using the combo text.
            string sqlString = $"SELECT q.QstPosition,q.aBezeichnung, o.aOrt FROM qstpositionen q JOIN ort o ON o.OrtId = q.OrtID " +
                $" WHERE q.QStSpalte>0 AND q.Options BETWEEN -1 AND 0" +
                ( ( zcbYear.SelectedIndex == 0 ) ? "" :
                  " AND q.Jahr=" + zcbYear.Text )
                + " AND q.eSKR = " + fibuparameter.SKR.ID.ToString ()
                + $" AND q.OrtID {QStPosition.OrtIDListeAusgeben ( ucOrt.OrtID )}"
                + " GROUP BY q.QstPosition";

            IList resultList = dbConn.getmore ( sqlString );

            List<ListViewItem> items = new List<ListViewItem> ();

            foreach ( IList result in resultList )
            {
                // Header rows fill three columns: position, name, location. The location therefore
                // appears under the QSt-Zeile header.
                ListViewItem lvi = new ListViewItem ( result [ 0 ].ToString () );

                lvi.SubItems.Add ( result [ 1 ].ToString () );

                lvi.SubItems.Add ( result [ 2 ].ToString () );

                // The bold font and the missing Tag mark a header row.
                lvi.Font = boldFont;

                items.Add ( lvi );

                // For position 12 with "Alle" selected this yields " WHERE q.QstPosition=12 AND
                // q.Jahr>=0"; with "2023" selected it yields "... AND q.Jahr=2023".
                sqlJahr = string.Format ( " WHERE q.QstPosition={0} AND q.Jahr{1}", result [ 0 ],
                    ( zcbYear.SelectedIndex == 0 ) ? ">=0" : "=" + zcbYear.Text );

                // Details repeat the header filters and are sorted by row, then column.
                sqlString = $"SELECT q.QStID,q.aDetailliert,q.QStZeile,q.QStSpalte,q.Kennzahl, o.aOrt FROM qstpositionen q JOIN ort o ON o.OrtId = q.OrtID {sqlJahr}" +
                    $" AND q.QStSpalte>0 AND q.Options BETWEEN -1 AND 0 AND q.eSKR =" +
                    fibuparameter.SKR.ID.ToString ()+ $" AND q.OrtID {QStPosition.OrtIDListeAusgeben ( ucOrt.OrtID )} ORDER BY q.QStZeile, q.QStSpalte";
                foreach ( IList result2 in dbConn.getmore ( sqlString ) )
                {
                    // The empty first cell and the five leading spaces indent details under their
                    // header. The description is JSON, read for the user's ISO 639-2/B language
                    // code.
                    ListViewItem lvis = new ListViewItem ();
                    lvis.SubItems.Add ( "     " + new ZJson ( User.Current.ISO639_2B, result2 [ 1 ].ToString () ).GetString () );
                    lvis.SubItems.Add ( result2 [ 2 ].ToString () );
                    lvis.SubItems.Add ( result2 [ 3 ].ToString () );
                    lvis.SubItems.Add ( result2 [ 4 ].ToString () );
                    lvis.SubItems.Add ( result2 [ 5 ].ToString () );
                    // Tag holds the QStID as an int; Int32.Parse throws if the value is not
                    // integer text.
                    lvis.Tag = Int32.Parse ( result2 [ 0 ].ToString () );
                    items.Add ( lvis );
                }
            }
            // A single AddRange fills the list after both queries have finished.
            lvQSTDetailliertListView.Items.AddRange ( items.ToArray () );

        }

        public override void SuchfeldFokussieren()
        {
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose ( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose ();
                }
                // The font is disposed only on a managed Dispose, together with the designer
                // components.
                if ( headerFont != null )
                {
                    headerFont.Dispose ();
                }
            }
            base.Dispose ( disposing );
        }

        private void InitializeComponent()
        {
            components = new Container ();
            zlYear = new ZephirLabel ();
            zcbYear = new ZephirComboBox ();
            lvQSTDetailliertListView = new ZephirListView ();
            chQSTID = new ColumnHeader ();
            chBereich = new ColumnHeader ();
            chQSTZeile = new ColumnHeader ();
            chQSTSpalte = new ColumnHeader ();
            chKZ = new ColumnHeader ();
            chOrt = new ColumnHeader ();
            suchVerzögerungsTimer = new Timer ( this.components );
            lOrt = new ZephirLabel ();
            ucOrt = new OrtePicker ();
            SuspendLayout ();
            // 
            // zlYear
            // 
            zlYear.Location = new Point ( 3, 0 );
            zlYear.Name = "zlYear";
            zlYear.Size = new Size ( 64, 23 );
            zlYear.TabIndex = 5;
            zlYear.Text = "Jahr";
            zlYear.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zcbYear
            // 
            zcbYear.DropDownStyle = ComboBoxStyle.DropDownList;
            zcbYear.Location = new Point ( 75, 0 );
            zcbYear.Name = "zcbYear";
            zcbYear.SelectedID = 0;
            zcbYear.Size = new Size ( 96, 23 );
            zcbYear.TabIndex = 4;
            zcbYear.SelectedIndexChanged += new EventHandler ( zcbYear_SelectedIndexChanged );
            // 
            // lvQSTDetailliertListView
            // 
            lvQSTDetailliertListView.AllowColumnReorder = true;
            lvQSTDetailliertListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvQSTDetailliertListView.BackColor = SystemColors.Window;
            lvQSTDetailliertListView.Columns.AddRange ( new ColumnHeader [] {
            chQSTID,
            chBereich,
            chQSTZeile,
            chQSTSpalte,
            chKZ,
            this.chOrt} );
            lvQSTDetailliertListView.ForeColor = SystemColors.ControlText;
            lvQSTDetailliertListView.FullRowSelect = true;
            lvQSTDetailliertListView.GridLines = true;
            lvQSTDetailliertListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lvQSTDetailliertListView.HideSelection = false;
            lvQSTDetailliertListView.Location = new Point ( 0, 40 );
            lvQSTDetailliertListView.Name = "lvQSTDetailliertListView";
            lvQSTDetailliertListView.Protected = false;
            lvQSTDetailliertListView.RecoverBackgroundColor = Color.Empty;
            lvQSTDetailliertListView.RecoverConditions = new bool [] { false, false, false, false, false };
            lvQSTDetailliertListView.RecoverIndexes = new int [] { -1, -1 };
            lvQSTDetailliertListView.RecoverText = "";
            lvQSTDetailliertListView.Size = new Size ( 784, 176 );
            lvQSTDetailliertListView.SpalteAnpassen = true;
            lvQSTDetailliertListView.SpaltenGeschützt = new int [] { 0, 0, 0, 0, 0, 0 };
            lvQSTDetailliertListView.TabIndex = 3;
            lvQSTDetailliertListView.UseCompatibleStateImageBehavior = false;
            lvQSTDetailliertListView.View = View.Details;
            // 
            // chQSTID
            // 
            chQSTID.Text = "QSt-ID";
            chQSTID.Width = 55;
            // 
            // chBereich
            // 
            chBereich.Text = "QSt-Posten";
            chBereich.Width = 374;
            // 
            // chQSTZeile
            // 
            chQSTZeile.Text = "QSt-Zeile";
            chQSTZeile.Width = 71;
            // 
            // chQSTSpalte
            // 
            chQSTSpalte.Text = "QSt-Spalte";
            chQSTSpalte.Width = 73;
            // 
            // chKZ
            // 
            chKZ.Text = "Kennzahl";
            chKZ.TextAlign = HorizontalAlignment.Right;
            chKZ.Width = 63;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            this.chOrt.Width = 133;
            // 
            // suchVerzögerungsTimer
            // 
            suchVerzögerungsTimer.Tick += new EventHandler ( this.suchVerzögerungsTimer_Tick );
            // 
            // lOrt
            // 
            lOrt.Location = new Point ( 178, 0 );
            lOrt.Name = "lOrt";
            lOrt.Size = new Size ( 64, 23 );
            lOrt.TabIndex = 6;
            lOrt.Text = "Ort";
            lOrt.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ucOrt
            // 
            ucOrt.Berechnungsintervall = -1;
            ucOrt.Location = new Point ( 246, 0);
            ucOrt.Name = "ucOrt";
            ucOrt.Ort = null;
            ucOrt.OrtID = 0;
            ucOrt.Size = new Size ( 172, 21 );
            ucOrt.TabIndex = 7;
            ucOrt.AuswahlGeändert += new EventHandler ( ucOrt_AuswahlGeändert );
            // 
            // QStSuchPanelDlg
            // 
            Controls.Add ( ucOrt );
            Controls.Add ( lOrt );
            Controls.Add ( lvQSTDetailliertListView );
            Controls.Add ( zcbYear );
            Controls.Add ( zlYear );
            Name = "QStSuchPanelDlg";
            Size = new Size ( 784, 216 );
            ResumeLayout ( false );
        }

        private void suchVerzögerungsTimer_Tick ( object sender, EventArgs e )
        {
            // Stopping first makes each timer start produce exactly one search.
            suchVerzögerungsTimer.Stop ();
            SucheBeginnen ();
        }

        private void ucOrt_AuswahlGeändert ( object sender, EventArgs e )
        {
            // Rebuilding the year list changes its selection, and that change starts the search.
            init ();
        }

        private void zcbYear_SelectedIndexChanged ( object sender, EventArgs e )
        {
            // This also fires for the selection that init sets, so each location change ends in a
            // search.
            SucheBeginnen ();
        }

        #endregion Private Methods
    }
}
