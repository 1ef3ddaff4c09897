/*
 * Shows the stock plannings of one article variant in a list view and opens the related document
 * when a row is activated. LagerplanungLaden remembers the variant, reads the grouped planning
 * rows from the database, builds one row per result and stores the document and production order
 * IDs in each row's tag. The activation handler reads that tag to open a purchase or sales
 * document, or a production order from the PPS assembly. It then calls LagerplanungLaden again
 * with the stored variant, so LagerplanungLaden has to run before any row can be activated.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Stückliste;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Verkauf;

namespace WaWi.Artikel.Lagerverwaltung.Lagerplanung
{
    /// <summary>
    /// Stellt Lagerplanungen für einen Artikel dar.
    /// </summary>
    public class LagerplanungControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set by LagerplanungLaden and reused by the activation handler to reload the same
        /// variant.
        /// </summary>
        WaWi.Artikel.Artikelstamm.Artikel variante;

        private System.ComponentModel.IContainer components;
        private ZephirListView lvLagerplanung;
        private ColumnHeader chArt;
        private ColumnHeader chMenge;
        private ColumnHeader chLagerNummer;
        private ColumnHeader chLagerBezeichnung;
        private ColumnHeader chDatum;
        private ColumnHeader chBeleg;
        private ColumnHeader chGeschäftspartner;
        private ColumnHeader chErstellt;
        private ColumnHeader chBestätigtZum;

        public LagerplanungControl()
        {
            InitializeComponent();
            // With no logged-in user, for example when the control is built in the designer, the
            // column types are not set.
            if (User.Current == null)
            {
                return;
            }

            // The type array is indexed by each header's Index, so the mapping stays right if the
            // column order in InitializeComponent changes.
            var myColumns = new ZephirColumnTypes[ lvLagerplanung.Columns.Count ];
            myColumns[ chArt.Index ] = ZephirColumnTypes.String;
            myColumns[ chBeleg.Index ] = ZephirColumnTypes.String;
            myColumns[ chBestätigtZum.Index ] = ZephirColumnTypes.Datum;
            myColumns[ chDatum.Index ] = ZephirColumnTypes.Datum;
            myColumns[ chErstellt.Index ] = ZephirColumnTypes.Datum;
            myColumns[ chGeschäftspartner.Index ] = ZephirColumnTypes.String;
            myColumns[ chLagerNummer.Index ] = ZephirColumnTypes.String;
            myColumns[ chLagerBezeichnung.Index ] = ZephirColumnTypes.String;
            myColumns[ chMenge.Index ] = ZephirColumnTypes.SingleRightAligned;
            lvLagerplanung.SetColumnTypes( myColumns );
        }

        public void LagerplanungLaden(WaWi.Artikel.Artikelstamm.Artikel Variante)
        {
            variante = Variante;
            // Quantities are summed per storage place, planning type, business partner, document,
            // production order, due date and creation date, so several planning records with the
            // same values appear as one row. The variant ID is written straight into the SQL text.
            ZephirDataTable dt = new ZephirDataTable(User.Current.Datenbankverbindung, @"SELECT SUM(lp.fpMenge) AS fpMenge,lp.LagerPlatzID,lp.VariantenID,lp.ePlanungstyp,lp.aGeschaeftspartner,lp.WaWiBelegID,lp.FertigungsAuftragID,fa.aAuftragNummer,fa.dateWunschFertig,lp.dateTermin,lp.dateErstellt,lp.aBelegnummer,lp.aGeschaeftspartner,bap.dateFaellig2 FROM lagerplanung lp LEFT JOIN bestellungartikelpositionen bap ON lp.WaWiBelegPosID=bap.BestellungArtikelPositionenID LEFT JOIN fertigungsauftrag fa ON fa.AuftragID = lp.FertigungsAuftragID WHERE lp.VariantenID=" + variante.ID.ToString() + " GROUP BY lp.LagerPlatzID,lp.VariantenID,lp.ePlanungstyp,lp.aGeschaeftspartner,lp.WaWiBelegID,lp.FertigungsAuftragID,lp.dateTermin,lp.dateErstellt");
            dt.First();
            while (!dt.EOF)
            {
                // The item is created with one empty text per column, so each SubItems[index]
                // below already exists and can be assigned in any order.
                ListViewItem lvi = new ListViewItem(new string[ lvLagerplanung.Columns.Count ]);
                DateTime dErstellt = dt.GetDateTime("dateErstellt");
                lvi.SubItems[ chMenge.Index ].Text = Format.NKSMinAnzeige(dt.GetNullsafeDecimal("fpMenge"));
                // For production plannings the date comes from the joined production order's
                // desired finish date, shown as "-" when it is NULL; every other type uses the
                // planning's own due date.
                if (LagerplanungsTyp.GetByID(dt.GetInt32("ePlanungstyp")).ID == LagerplanungsTyp.Produziert.ID)
                {
                    lvi.SubItems[ chDatum.Index ].Text = !dt.IsDBNull("dateWunschFertig") ? dt.GetDateTime("dateWunschFertig").ToShortDateString() : "-";
                }
                else
                {
                    lvi.SubItems[ chDatum.Index ].Text = dt.GetDateTime("dateTermin").ToShortDateString();
                }
                lvi.SubItems[ chBeleg.Index ].Text = dt.GetString("aBelegnummer");
                lvi.SubItems[ chArt.Index ].Text = LagerplanungsTyp.GetByID(dt.GetInt32("ePlanungstyp")).Bezeichnung;
                // A creation date equal to DateTime's default value is shown as "-" instead of
                // that date.
                lvi.SubItems[ chErstellt.Index ].Text = dErstellt == default(DateTime) ? "-" : dErstellt.ToShortDateString();
                lvi.SubItems[ chBestätigtZum.Index ].Text = !dt.IsDBNull("dateFaellig2") ? dt.GetDateTime("dateFaellig2").ToShortDateString() : "-";
                lvi.SubItems[ chGeschäftspartner.Index ].Text = dt.GetString("aGeschaeftspartner");
                // A NULL storage place gives empty number and name cells; otherwise the place is
                // looked up once for each of the two columns.
                lvi.SubItems[ chLagerNummer.Index ].Text = dt.IsDBNull("LagerPlatzID") ? "" : LagerManager.GetLagerPlatz(dt.GetInt32("LagerPlatzID")).FullNumber;
                lvi.SubItems[ chLagerBezeichnung.Index ].Text = dt.IsDBNull("LagerPlatzID") ? "" : LagerManager.GetLagerPlatz(dt.GetInt32("LagerPlatzID")).FullName;

                // The tag keeps the document ID and the production order ID for the activation
                // handler; a NULL column is read with the null-safe getters.
                LagerplanungTag myLPTag = new LagerplanungTag();
                myLPTag.WaWiBelegID = dt.GetNullsafeInt("WaWiBelegID");
                myLPTag.FertigungsauftragID = dt.GetNullsafeInt("FertigungsAuftragID");
                lvi.Tag = myLPTag;
                lvLagerplanung.Items.AddOptimiert(lvi);

                dt.Next();
            }
            // The old rows are removed, then the rows gathered by AddOptimiert in the loop are
            // shown and the user's stored sort column is applied.
            this.lvLagerplanung.Items.Clear();
            this.lvLagerplanung.Items.ShowAddedListViewItems();
            this.lvLagerplanung.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);
            lvLagerplanung.EndUpdate();
        }

        /// <summary>
        /// Works only on the first selected row. A valid document ID takes precedence over a
        /// production order ID, and the production order is opened only when the user has edit
        /// rights for the PPS licence.
        /// </summary>
        private void lvLagerplanung_ItemActivate(object sender, EventArgs e)
        {
            if (lvLagerplanung.SelectedItems == null || lvLagerplanung.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem lvi = lvLagerplanung.SelectedItems[ 0 ];
            if (lvi.Tag != null)
            {
                if (lvi.Tag is LagerplanungTag)
                {
                    LagerplanungTag lpTag = (LagerplanungTag)lvi.Tag;
                    if (lpTag.WaWiBelegID.IsValidID())
                    {
                        BelegBase myBeleg = Belege.Base.BelegController.BelegLaden(lpTag.WaWiBelegID);

                        // Purchase documents open in the purchase edit form and every other
                        // document type in the sales edit form; both run modally and are disposed
                        // after closing.
                        if (BelegTypen.IsEinkaufbeleg(myBeleg.BelegTyp))
                        {
                            using (EinkaufsBelegEditFormular myForm = new EinkaufsBelegEditFormular(myBeleg))
                            {
                                myForm.ShowDialog(this.FindForm());
                            }
                        }
                        else
                        {
                            using (VerkaufsBelegEditFormular myForm = new VerkaufsBelegEditFormular(myBeleg))
                            {
                                myForm.ShowDialog(this.FindForm());
                            }
                        }
                    }
                    else if (lpTag.FertigungsauftragID.IsValidID() && new DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false).Edit)
                    {
                        // The PPS method is called by its type and method name at run time, so a
                        // rename there fails only when this row is activated. A false result is
                        // reported to the user as an order that could not be opened.
                        if ((bool)ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Fertigungsaufträge.FertigungsauftragEditForm", "ShowFertigungsauftragEditFormFromWaWi", new object[] { lpTag.FertigungsauftragID, true, null }) == false)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Der Fertigungsauftrag konnte nicht geöffent werden.\nMöglicherweise ist dieser schon in Bearbeitung."), Sprachtools.S_Hinweis, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            // Runs after every activation, even when nothing was opened, so changes made in the
            // dialogs appear in the list.
            LagerplanungLaden(variante);
        }

        #region Vom Control mitgebrachter Code
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources held in components are released, and only when called through
            // Dispose rather than from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generiert
        /// <summary>
        /// The order of the headers in AddRange sets each column's Index, which the constructor and
        /// LagerplanungLaden use to address the cells.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvLagerplanung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
            this.chBeleg = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chLagerNummer = new System.Windows.Forms.ColumnHeader();
            this.chLagerBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chErstellt = new System.Windows.Forms.ColumnHeader();
            this.chBestätigtZum = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvLagerplanung
            // 
            this.lvLagerplanung.AllowColumnReorder = true;
            this.lvLagerplanung.BackColor = System.Drawing.SystemColors.Window;
            this.lvLagerplanung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArt,
            this.chGeschäftspartner,
            this.chBeleg,
            this.chMenge,
            this.chLagerNummer,
            this.chLagerBezeichnung,
            this.chDatum,
            this.chErstellt,
            this.chBestätigtZum});
            this.lvLagerplanung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLagerplanung.EnableColorListView = true;
            this.lvLagerplanung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLagerplanung.FullRowSelect = true;
            this.lvLagerplanung.GridLines = true;
            this.lvLagerplanung.HideSelection = false;
            this.lvLagerplanung.Location = new System.Drawing.Point(0, 0);
            this.lvLagerplanung.Name = "lvLagerplanung";
            this.lvLagerplanung.Protected = false;
            this.lvLagerplanung.Size = new System.Drawing.Size(552, 232);
            this.lvLagerplanung.TabIndex = 0;
            this.lvLagerplanung.UseCompatibleStateImageBehavior = false;
            this.lvLagerplanung.View = System.Windows.Forms.View.Details;
            this.lvLagerplanung.ItemActivate += new System.EventHandler(this.lvLagerplanung_ItemActivate);
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            this.chArt.Width = 52;
            // 
            // chGeschäftspartner
            // 
            this.chGeschäftspartner.Text = "Geschäftspartner";
            this.chGeschäftspartner.Width = 178;
            // 
            // chBeleg
            // 
            this.chBeleg.Text = "Beleg";
            this.chBeleg.Width = 73;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 69;
            // 
            // chLagerNummer
            // 
            this.chLagerNummer.Text = "Lager-Nr.";
            this.chLagerNummer.Width = 60;
            // 
            // chLagerBezeichnung
            // 
            this.chLagerBezeichnung.Text = "Lager";
            this.chLagerBezeichnung.Width = 86;
            // 
            // chDatum
            // 
            this.chDatum.Text = "benötigt zum";
            this.chDatum.Width = 88;
            // 
            // chErstellt
            // 
            this.chErstellt.Text = "Erstellt";
            this.chErstellt.Width = 88;
            // 
            // chBestätigtZum
            // 
            this.chBestätigtZum.Text = "bestätigt zum";
            this.chBestätigtZum.Width = 88;
            // 
            // LagerplanungControl
            // 
            this.Controls.Add(this.lvLagerplanung);
            this.Name = "LagerplanungControl";
            this.Size = new System.Drawing.Size(552, 232);
            this.ResumeLayout(true);

        }
        #endregion
        #endregion
    }
}
