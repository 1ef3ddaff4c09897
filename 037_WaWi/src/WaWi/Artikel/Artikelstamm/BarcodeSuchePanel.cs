/*
 * Provides a barcode search panel with a search term box, a field selector and a result list. The
 * constructor fills the column headers and the selector with translated labels and wires the delay
 * timer and the text box. When the timer fires, SucheBeginnen reads the term and the chosen field
 * and calls StarteSuchen. StarteSuchen builds a SQL query joining barcodes with customers (twice)
 * and variants, and hands it to the virtual list view, which calls vlvBarcode_QueryItem for each
 * row. The initializing flag mutes the event handlers while the constructor sets up the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using FormularModul;

namespace WaWi.Artikel.Artikelstamm
{
    public partial class BarcodeSuchePanel : SuchPanel
    {
     
        private bool initializing;
        /// <summary>
        /// These translated labels are both the selector items and the values StarteSuchen compares
        /// the chosen field against, so both sides must come from the same strings.
        /// </summary>
        private string AlleFelder = Sprachtools.Translate("Alle Felder");
        private string ArtikelText = Sprachtools.Translate("Artikel");
        private string Codetype = Sprachtools.Translate("Codetyp");
        private string HerstellerText = Sprachtools.Translate("Hersteller");
        private string Kunde = Sprachtools.Translate("Kunde");
        private string Zeichenfolge = Sprachtools.Translate("Zeichenfolge");
        public BarcodeSuchePanel()
        {
            //
            // Erforderlich für die Designerunterstützung.
            //
            InitializeComponent();
            // Without a current user nothing is wired or filled, and the panel keeps its designer
            // defaults.
            if (User.Current != null)
            {
                initializing = true;

                vlvBarcode.MultiSelect = true;

                // Only four headers are relabelled here; chHersteller and chMandant keep their
                // designer text.
                chCode.Text = Codetype;
                chKunde.Text = Kunde;
                chCodeUniqe.Text = Zeichenfolge;
                chArtikel.Text = ArtikelText;

                cobSucheFelder.Items.Clear();
                cobSucheFelder.Items.Add(AlleFelder);
                cobSucheFelder.Items.Add(Codetype);
                cobSucheFelder.Items.Add(Zeichenfolge);
                cobSucheFelder.Items.Add(ArtikelText);
                cobSucheFelder.Items.Add(Kunde);
                cobSucheFelder.Items.Add(HerstellerText);
                cobSucheFelder.SelectedIndex = 0;

                dbConn = User.Current.Datenbankverbindung;


                suchVerzögerungsTimer.Tick += suchVerzögerungsTimerHandler;
                tbSuche.TextChanged += tbSuchText_TextChanged;
     
                initializing = false;
            }
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                return vlvBarcode;
            }
        }

        public ZephirListView BarcodeListView
        {
            get
            {
                return vlvBarcode;
            }
        }
        
        /// <summary>
        /// Searches with no term and no field; unless a label is empty, no branch matches and the
        /// query ends in the unfiltered 1=1 condition.
        /// </summary>
        private void StarteSuchen()
        {
           StarteSuchen("","");
          
        }

        public void StarteSuchen(string ZuSuchen,string Spalte)
        {
            if (dbConn == null)
                return;

            // The base query ends in WHERE, so every branch below must append exactly one
            // condition. The alias hFirma keeps the manufacturer name apart from the customer's
            // aFirm1, and vlvBarcode_QueryItem reads both names.
            string SuchString = "SELECT k.aFirm1 , v.aArtikelNummer, b.Code_Unique , b.eTyp,c.aFirm1 as hFirma, b.bMandant,  b.BarcodeID " +
                " FROM barcode b LEFT JOIN kunden k On b.KundenID = k.KundenID LEFT JOIN kunden c On b.HerstellerID = c.KundenID LEFT JOIN varianten v On b.BasisartikelID = v.BasisartikelID WHERE";

            // An empty term becomes "*", which makes the Alle Felder branch fall through to 1=1; a
            // null term is not replaced here.
            if (ZuSuchen == string.Empty)
            {
                ZuSuchen = "*";
            }
  
            // Collects the IDs of every barcode type whose label contains the term. This assumes
            // type IDs run contiguously from 0. For IDs 0 and 2 the builder holds "( 0 , 2 , ";
            // two decrements cut the trailing " ," and the closing bracket gives "( 0 , 2 )".
            if (Spalte == Codetype)
            {

                StringBuilder sbtype = new StringBuilder();
                sbtype.Append("( ");
                for (int i = 0; i < BarcodeTyp.GetValues().Length; i++)
                {
                    if (BarcodeTyp.GetByID(i).Bezeichnung.Contains(ZuSuchen))
                    {
                        sbtype.Append(i);
                        sbtype.Append(" , ");
                    }

                }
                sbtype.Length--;
                sbtype.Length--;

                // With no match the builder held only "( ", so the two decrements leave length 0
                // and the else branch is used instead of an empty IN list.
                if (sbtype.Length > 0)
                {
                    sbtype.Append(")");
                    SuchString += " b.eTyp  IN " + sbtype.ToString();
                }
                else
                {
                    SuchString += SucheToolkit.GetSuchString(new string[] { "b.eTyp" }, ZuSuchen); ;
                }

            }
            else if(Spalte == Kunde)
            {
                SuchString += SucheToolkit.GetSuchString(new string[] { "k.aFirm1" }, ZuSuchen); ;
            }
            else if (Spalte == ArtikelText)
            {
                SuchString += SucheToolkit.GetSuchString(new string[] { "v.aArtikelNummer" }, ZuSuchen); ;
            }
            else if (Spalte == Zeichenfolge)
            {
                SuchString += SucheToolkit.GetSuchString(new string[] { "b.Code_Unique" }, ZuSuchen); ;
            }
            else if (Spalte == HerstellerText)
            {
                SuchString += SucheToolkit.GetSuchString(new string[] { "c.aFirm1" }, ZuSuchen); ;
            }
            else if ( (Spalte == AlleFelder) && (ZuSuchen != "*"))
            {
                // Doubles single quotes and wraps the term for a substring LIKE, e.g. O'Neil
                // becomes '%O''Neil%'. The barcode type is not part of this search.
                ZuSuchen = "'%" + (ZuSuchen ?? "").Replace("'", "''") + "%'";
                SuchString += " ( b.Code_Unique LIKE " + ZuSuchen +
                    " OR v.aArtikelNummer LIKE " + ZuSuchen +
                    " OR  c.aFirm1 LIKE " + ZuSuchen +
                    " OR k.aFirm1 LIKE " + ZuSuchen + " )";
                        
            }
            else
            {
                 // Reached for an unknown field or for Alle Felder with "*", and applies no
                 // restriction.
                 SuchString += " 1=1 ";
            }
            
            // Adds the Mandant restriction on top of whichever condition was chosen above.
            if (cbIstMandant.Checked)
            {
                SuchString += " AND ";
                SuchString += SucheToolkit.GetSuchString(new string[] { "bMandant" }, "1");
            }
            
            // Loads the rows for the query; the list view then calls vlvBarcode_QueryItem for each
            // record.
            vlvBarcode.Init(dbConn, SuchString, "eTyp", 100);

            // Preselects a single hit only when the panel sits in a BarcodeForm that is not in
            // edit mode. Errors from the selection are only traced, so the search itself still
            // completes.
            BarcodeForm f = ParentForm as BarcodeForm;
            if (f != null)
            {
                try
                {
                    if (vlvBarcode.ItemCount == 1 && !f.IstImEditiermodus)
                    {
                        vlvBarcode.SetSelection(vlvBarcode.Items2[0].Index, true);
                    }
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message); ;
                }
            }
        }

     
        public override void SucheBeginnen()
        {
            // Keeps the term and the selected field label in fields; the selector text is the
            // translated label matched in StarteSuchen.
            zuSuchen = (tbSuche.Text != null) ? tbSuche.Text : "";
            spalte = (cobSucheFelder.Text != null) ? cobSucheFelder.Text : "";

            StarteSuchen(zuSuchen,spalte);

            // Lets pending window messages run so the refreshed list is painted.
            Application.DoEvents();
        }

        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
            tbSuche.Select();
        }

     

        /// <summary>
        /// Ignored during construction; afterwards re-runs the search through the base class
        /// auto-search and returns focus to the term box.
        /// </summary>
        private void cbIstMandant_CheckedChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                SucheBeginnenBeiAutoSuche();
                SuchfeldFokussieren();
            }
        }

        /// <summary>
        /// Same as the checkbox handler, so changing the field refreshes the result while the typed
        /// term is kept.
        /// </summary>
        private void cobSucheFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                SucheBeginnenBeiAutoSuche();
                SuchfeldFokussieren();
            }
        }

        private void suchVerzögerungsTimerHandler(Object sender, EventArgs e)
        {
            // Stops the timer first so that one tick triggers exactly one search.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

      
        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            // Text changes are forwarded to the base class input handling, except during
            // construction.
            if (!initializing)
            {
                OnBenutzereingabe(sender, e);
            }
        }

       
      
        private string spalte;
        private string zuSuchen;

    

        /// <summary>
        /// Fills one row per record, addressing cells by each header's Index rather than by fixed
        /// positions. The type ID is shown as its BarcodeTyp label, and bMandant 0 shows " -" while
        /// any other value shows a dot.
        /// </summary>
        private void vlvBarcode_QueryItem(ListViewItem lvi, DataRecordEx dr)
        {
           
         
            lvi.SubItems[chKunde.Index].Text = dr.GetNullsafeString("aFirm1");
            lvi.SubItems[chCodeUniqe.Index].Text = dr.GetNullsafeString("Code_Unique");
            lvi.SubItems[chCode.Index].Text = BarcodeTyp.GetByID(dr.GetInt32("eTyp")).Bezeichnung;
            lvi.SubItems[chArtikel.Index].Text = dr.GetNullsafeString("aArtikelNummer");
            lvi.SubItems[chHersteller.Index].Text = dr.GetNullsafeString("hFirma");
            lvi.SubItems[chMandant.Index].Text = dr.GetNullsafeInt("bMandant")==0?" -":"●";

            // The BarcodeID in Tag lets callers identify the selected barcodes.
            lvi.Tag = dr.GetInt32("BarcodeID");

            vlvBarcode.Items.Add(lvi);
        }

        #region Vom Komponenten-Designer generierter Code
        

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbSuche;
        public WindowsControlLibrary.BaseControls.ZephirComboBox cobSucheFelder;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private System.Windows.Forms.GroupBox gbSucheBarcode;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        public WindowsControlLibrary.SpecialControls.ZephirVirtualListView vlvBarcode;
        private System.Windows.Forms.ColumnHeader chKunde;
        private System.Windows.Forms.ColumnHeader chArtikel;
        private System.Windows.Forms.ColumnHeader chCodeUniqe;
        private System.Windows.Forms.ColumnHeader chCode;
        private System.Windows.Forms.ColumnHeader chHersteller;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbIstMandant;
        private System.Windows.Forms.ColumnHeader chMandant;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {

                // The timer was created with this container, so disposing the container also
                // releases it.
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbIstMandant = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cobSucheFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.gbSucheBarcode = new System.Windows.Forms.GroupBox();
            this.vlvBarcode = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chArtikel = new System.Windows.Forms.ColumnHeader();
            this.chCodeUniqe = new System.Windows.Forms.ColumnHeader();
            this.chCode = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chMandant = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbSucheBarcode.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.cbIstMandant);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.cobSucheFelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(424, 106);
            this.gbSuche.TabIndex = 1;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // cbIstMandant
            // 
            this.cbIstMandant.AutoSize = true;
            this.cbIstMandant.Location = new System.Drawing.Point(104, 52);
            this.cbIstMandant.Name = "cbIstMandant";
            this.cbIstMandant.Size = new System.Drawing.Size(96, 19);
            this.cbIstMandant.TabIndex = 5;
            this.cbIstMandant.Text = "Nur Mandant";
            this.cbIstMandant.UseVisualStyleBackColor = true;
            this.cbIstMandant.CheckedChanged += new System.EventHandler(this.cbIstMandant_CheckedChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(6, 23);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(92, 21);
            this.laSuche.TabIndex = 4;
            this.laSuche.Text = "Suchbegriff";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuche
            // 
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(104, 22);
            this.tbSuche.MaxLength = 32767;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(168, 21);
            this.tbSuche.TabIndex = 1;
            // 
            // cobSucheFelder
            // 
            this.cobSucheFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSucheFelder.FormattingEnabled = true;
            this.cobSucheFelder.Location = new System.Drawing.Point(275, 22);
            this.cobSucheFelder.Name = "cobSucheFelder";
            this.cobSucheFelder.SelectedID = 0;
            this.cobSucheFelder.Size = new System.Drawing.Size(87, 23);
            this.cobSucheFelder.TabIndex = 1;
            this.cobSucheFelder.SelectedIndexChanged += new System.EventHandler(this.cobSucheFelder_SelectedIndexChanged);
            // 
            // gbSucheBarcode
            // 
            this.gbSucheBarcode.Controls.Add(this.vlvBarcode);
            this.gbSucheBarcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSucheBarcode.Location = new System.Drawing.Point(0, 106);
            this.gbSucheBarcode.Name = "gbSucheBarcode";
            this.gbSucheBarcode.Size = new System.Drawing.Size(424, 254);
            this.gbSucheBarcode.TabIndex = 2;
            this.gbSucheBarcode.TabStop = false;
            this.gbSucheBarcode.Text = "Barcodes";
            // 
            // vlvBarcode
            // 
            this.vlvBarcode.AllowColumnReorder = true;
            this.vlvBarcode.BackColor = System.Drawing.SystemColors.Window;
            this.vlvBarcode.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKunde,
            this.chArtikel,
            this.chCodeUniqe,
            this.chCode,
            this.chHersteller,
            this.chMandant});
            this.vlvBarcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vlvBarcode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vlvBarcode.FullRowSelect = true;
            this.vlvBarcode.GridLines = true;
            this.vlvBarcode.HideSelection = false;
            this.vlvBarcode.Location = new System.Drawing.Point(3, 17);
            this.vlvBarcode.Name = "vlvBarcode";
            this.vlvBarcode.Protected = false;
            this.vlvBarcode.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.vlvBarcode.RecoverConditions = new bool[5];
            this.vlvBarcode.RecoverIndexes = new int[] {
        -1,
        -1};
            this.vlvBarcode.RecoverText = "";
            this.vlvBarcode.SekundärSortierung = null;
            this.vlvBarcode.Size = new System.Drawing.Size(418, 234);
            this.vlvBarcode.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.vlvBarcode.SpalteAnpassen = true;
            this.vlvBarcode.SpaltenGeschützt = new int[6];
            this.vlvBarcode.TabIndex = 1;
            this.vlvBarcode.UseCompatibleStateImageBehavior = false;
            this.vlvBarcode.View = System.Windows.Forms.View.Details;
            this.vlvBarcode.ZweiteSortierungZulassen = true;
            this.vlvBarcode.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.vlvBarcode_QueryItem);
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 88;
            // 
            // chArtikel
            // 
            this.chArtikel.Text = "Artikel";
            this.chArtikel.Width = 57;
            // 
            // chCodeUniqe
            // 
            this.chCodeUniqe.Text = "Zeichenfolge";
            this.chCodeUniqe.Width = 87;
            // 
            // chCode
            // 
            this.chCode.Text = "Codetyp";
            this.chCode.Width = 71;
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Eigentümer";
            this.chHersteller.Width = 78;
            // 
            // chMandant
            // 
            this.chMandant.Text = "Mandant";
            this.chMandant.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chMandant.Width = 80;
            // 
            // BarcodeSuchePanel
            // 
            this.Controls.Add(this.gbSucheBarcode);
            this.Controls.Add(this.gbSuche);
            this.Name = "BarcodeSuchePanel";
            this.Size = new System.Drawing.Size(424, 360);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbSucheBarcode.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    
    }
}
