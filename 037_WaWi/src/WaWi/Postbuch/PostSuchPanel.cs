/*
 * Shows the entries of one chosen mail log (Postbuch) as a searchable list. The search text, the
 * chosen field and the filter controls (in/out radio buttons, archive box, document type and
 * address type) are turned into a SQL query. That query goes to a virtual list view, which loads
 * the rows and fills each one through lvPostbuch_QueryItem. Nothing is searched until a Postbuch
 * is picked: the picker's change event unlocks the list and runs the search, and a cleared pick
 * empties and locks the list again. Radio buttons and the two type combos re-run the search
 * directly, while search text, field selector and archive box go through the base class's
 * OnBenutzereingabe. UpdateListViewItem refreshes one row from an in-memory entry without querying
 * again.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.JSON;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;

namespace WaWi.Postbuch
{
    public class PostSuchPanel : WindowsControlLibrary.SuchPanel
    {
        #region properties
        /// <summary>
        /// These translated labels are computed once per instance. They serve as column headers and
        /// as the cobSuchFelder items, and SucheBeginnen matches the selected field by comparing
        /// against these same strings, so each label must stay identical in both places.
        /// </summary>
        private string Adresstyp = Sprachtools.Translate("Adresstyp");
        private string AlleFelder = Sprachtools.Translate("Alle Felder");
        private string Ansprechpartner = Sprachtools.Translate("Ansprechpartner");
        private string Betreff = Sprachtools.Translate("Betreff");
        private string Datum = Sprachtools.Translate("Datum");
        private string Dokumenttyp = Sprachtools.Translate("Dokumenttyp");
        private string Firma = Sprachtools.Translate("Firma");
        private string IhrZeichen = Sprachtools.Translate("Ihr Zeichen");
        private string PostbuchWählen = Sprachtools.Translate("Wählen Sie bitte ein Postbuch aus.");
        private string UnserZeichen = Sprachtools.Translate("Unser Zeichen");
        private string Typ = Sprachtools.Translate("Posttyp");

        /// <summary>
        /// Row limit handed to lvPostbuch.Init on every search.
        /// </summary>
        private int nDisplayMax;

        /// <summary>
        /// Both properties return the same list view, one typed for the base class contract and one
        /// for callers that need the virtual list view.
        /// </summary>
        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView { get { return lvPostbuch; } }
        public WindowsControlLibrary.SpecialControls.FenvitoVirtualListView PostbuchListView { get { return lvPostbuch; } }
        public int DisplayMax { get { return nDisplayMax; } set { nDisplayMax = value; } }

        #region controls:
        private System.ComponentModel.IContainer components;

        protected internal WindowsControlLibrary.FenvitoTextBox tbSuchText;
        protected internal PostbuchPicker ucPostbuchPicker;

        private System.Windows.Forms.GroupBox gbSuche;
        private System.Windows.Forms.GroupBox gbPostbuch;
        private WindowsControlLibrary.SpecialControls.FenvitoVirtualListView lvPostbuch;
        public ColumnHeader chBetreff;
        public ColumnHeader chPosttyp;
        public ColumnHeader chDatum;
        public ColumnHeader chDokumenttyp;
        public ColumnHeader chAdresstyp;
        public ColumnHeader chAnsprechpartner;
        public ColumnHeader chIhrZeichen;
        public ColumnHeader chUnserZeichen;
        public ColumnHeader chFirma;
        public ColumnHeader chEmail;
        private System.Windows.Forms.ImageList imageList;

        private WindowsControlLibrary.FenvitoLabel laSuche;
        private WindowsControlLibrary.FenvitoComboBox cobSuchFelder;
        private WindowsControlLibrary.FenvitoLabel laText;
        private WindowsControlLibrary.FenvitoButton buErweitern;
        private WindowsControlLibrary.FenvitoLabel laPostbuch;
        private WindowsControlLibrary.FenvitoRadioButton raPosteingang;
        private WindowsControlLibrary.FenvitoRadioButton raPostausgang;
        private WindowsControlLibrary.FenvitoRadioButton raBeides;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobTyp;
        private WindowsControlLibrary.FenvitoLabel laTyp;
        private WindowsControlLibrary.FenvitoLabel laAdresstyp;
        private WindowsControlLibrary.FenvitoComboBox cobAdresstyp;
        private WindowsControlLibrary.FenvitoCheckBox cbArchiv;
        #endregion
        #endregion
        #region ctors
        public PostSuchPanel()
        {
            // Default limit of 500 rows; callers can change it through DisplayMax before the next
            // search.
            nDisplayMax = 500;
            InitializeComponent();
            // Without a current user the panel keeps its designer state. Headers stay
            // untranslated, the field list holds only the empty item, and the picker, radio and
            // type-combo handlers are never attached, so choosing a Postbuch starts no search.
            if (User.Current == null) return;
            ucPostbuchPicker.User = User.Current;

            //infos:
            chDatum.Text = Datum;
            chDokumenttyp.Text = Dokumenttyp;
            chAdresstyp.Text = Adresstyp;
            // Header reads as the translated Firma label followed by the translated "/Name".
            chFirma.Text = Firma + Sprachtools.Translate("/Name");
            chAnsprechpartner.Text = Ansprechpartner;
            chIhrZeichen.Text = IhrZeichen;
            chUnserZeichen.Text = UnserZeichen;
            chBetreff.Text = Betreff;
            chPosttyp.Text = Typ;

            //felder:
            cobSuchFelder.Items.Clear();
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Ansprechpartner);
            cobSuchFelder.Items.Add(Betreff);
            cobSuchFelder.Items.Add(Firma);
            cobSuchFelder.Items.Add(IhrZeichen);
            cobSuchFelder.Items.Add(UnserZeichen);
            cobSuchFelder.Text = AlleFelder;

            // Loads the document types from the postdokumenttyp table over the current user's
            // connection; cobTyp has ZJsonSupport set in the designer.
            cobTyp.SetContent("Postdokumenttyp", User.Current.Datenbankverbindung,
               "postdokumenttyp", "PostdokumenttypID", "aBezeichnung");
            cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            //Postausgang-Adresstypen:
            cobAdresstyp.Items.AddRange(PostAdresstyp.GetValues());
            cobAdresstyp.DropDownStyle = ComboBoxStyle.DropDownList;
            laText.Text = PostbuchWählen;
            // Locked until a Postbuch is chosen; ucPostbuchPicker_AuswahlGeändert unlocks it.
            lvPostbuch.Protected = true;
            // Registers the Posttyp and PostAdresstyp value sets for those two columns by column
            // index.
            lvPostbuch.MappingerstellenEnumwrapper(chPosttyp.Index, Posttyp.GetValues());
            lvPostbuch.MappingerstellenEnumwrapper(chAdresstyp.Index, PostAdresstyp.GetValues());

            //events:
            ucPostbuchPicker.AuswahlGeändert += new System.EventHandler(this.ucPostbuchPicker_AuswahlGeändert);
            raPostausgang.CheckedChanged += new System.EventHandler(this.raPosttyp_CheckedChanged);
            raPosteingang.CheckedChanged += new System.EventHandler(this.raPosttyp_CheckedChanged);
            raBeides.CheckedChanged += new System.EventHandler(this.raPosttyp_CheckedChanged);
            cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
            cobAdresstyp.SelectedIndexChanged += new System.EventHandler(this.cobAdresstyp_SelectedIndexChanged);
        }
        #endregion
        #region methods

        /// <summary>
        /// Does nothing until a Postbuch is selected, because the query needs its ID.
        /// </summary>
        public override void SucheBeginnen()
        {
            if (ucPostbuchPicker.Postbuch == null) return;
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
        }
        /// <summary>
        /// Builds the select list and the FROM/WHERE part separately and joins them only when
        /// handing the query to the list view. The document type filter matches d.aBezeichnung
        /// against a ZJson sub-search string built from the user's language code and the chosen
        /// type.
        /// </summary>
        private void SucheBeginnen(string Suchstring, string Spalte)
        {
            // With no connection the method returns early and the list keeps whatever it showed
            // before.
            if (dbConn == null)
                return;

            // The Firma column picks a name source from the literal eAdresstyp codes: 5 takes s4,
            // 4 takes raw p.aFirma, 3 takes s2, 2 takes s1, and 1 or 0 take s3; any other code
            // gives ''. These literals must agree with the PostAdresstyp IDs used in the join
            // conditions below.
            string sqlSpalten = "SELECT p.dateDatum, " +
               "IF(p.eAdresstyp=5,CONCAT(s4.aFirmBez1,' ',s4.aFirmBez2), IF( p.eAdresstyp=4,p.aFirma, IF(p.eAdresstyp=3,CONCAT(s2.aVName,' ',s2.aName), IF(p.eAdresstyp=2,CONCAT(s1.aVName,' ',s1.aName), IF((p.eAdresstyp=1 OR p.eAdresstyp=0),CONCAT(s3.afirm1,' ',s3.aFirm2), '')))))" +
               "AS Firma,";
            sqlSpalten += "p.aAnsprechpartner, p.aUnserZeichen, p.aIhrZeichen, p.aBetreff, d.aBezeichnung, " +
            "p.eAdresstyp, p.ePosttyp, p.aEmail AS Email,p.bBestaetigt, p.posteintragID, " +
            " p.postbuchID ";
            // Removes surrounding whitespace and any trailing comma so the select list can be
            // joined to the FROM clause, which starts with its own space.
            sqlSpalten = sqlSpalten.Trim().TrimEnd(',');
            // Each LEFT JOIN also tests the address type, so p.aFirma is read as the key into
            // whichever table matches that type. The WHERE clause ends in "AND ", so a search
            // condition must always be appended after it.
            string sqlTabellen = " FROM posteintraege p " +
            "JOIN postdokumenttyp d ON d.PostdokumenttypID = p.PostdokumenttypID " +
            "JOIN postbuecher u ON u.PostbuchID = p.PostbuchID " +
            "LEFT JOIN ansprechpartner s4 ON p.eAdresstyp=" + PostAdresstyp.Ansprechpartner.ID.ToString() + " AND s4.anspID=p.aFirma " +
            "LEFT JOIN personal s1 ON p.eAdresstyp=" + PostAdresstyp.Personal.ID.ToString() + " AND s1.persID=p.aFirma " +
            "LEFT JOIN leiharbeiter s2 ON p.eAdresstyp=" + PostAdresstyp.Leiharbeiter.ID.ToString() + " AND s2.leihArbID=p.aFirma " +
            "LEFT JOIN kunden s3 ON (p.eAdresstyp=" + PostAdresstyp.LieferantHersteller.ID.ToString() +
            " OR p.eAdresstyp=" + PostAdresstyp.KundeInteressent.ID.ToString() + ") AND s3.kundenID=p.aFirma " +
            "WHERE p.postbuchID=u.postbuchID AND d.postdokumenttypID=p.PostdokumenttypID " +
            "AND u.postbuchID=" + ucPostbuchPicker.Postbuch.ID.ToString() + " AND ";

            // An empty text becomes "*" and an empty field becomes Alle Felder. Every branch below
            // calls GetSuchString, so the trailing AND is always completed.
            if (Suchstring == string.Empty) Suchstring = "*";
            if (Spalte == string.Empty) Spalte = AlleFelder;
            // Fields are matched by their translated label. Any unmatched value, including Alle
            // Felder, falls to the last branch, which searches every column. Firma searches all
            // four joined name expressions plus raw p.aFirma because the name may come from any of
            // them.
            if (Spalte == Ansprechpartner)
                sqlTabellen += SucheToolkit.GetSuchString(new string[] { "p.aAnsprechpartner" }, Suchstring);
            else if (Spalte == Firma)
                sqlTabellen += SucheToolkit.GetSuchString(new string[] {
                        "CONCAT(s1.aVName,' ',s1.aName)",
                        "CONCAT(s2.aVName,' ',s2.aName)",
                        "CONCAT(s3.afirm1,' ',s3.aFirm2)",
                        "CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)",
                        "p.aFirma" }, Suchstring);
            else if (Spalte == UnserZeichen)
                sqlTabellen += SucheToolkit.GetSuchString(new string[] { "p.aUnserZeichen" }, Suchstring);
            else if (Spalte == IhrZeichen)
                sqlTabellen += SucheToolkit.GetSuchString(new string[] { "p.aIhrZeichen" }, Suchstring);
            else if (Spalte == Betreff)
                sqlTabellen += SucheToolkit.GetSuchString(new string[] { "p.aBetreff" }, Suchstring);
            else
                sqlTabellen += SucheToolkit.GetSuchString(new string[] { "p.dateDatum", "p.aFirma",
                                                                        "p.aAnsprechpartner",
                        "p.aUnserZeichen", "p.aIhrZeichen", "p.aBetreff",
                                                                        "CONCAT(s1.aVName,' ',s1.aName)",
                                                                        "CONCAT(s2.aVName,' ',s2.aName)",
                                                                        "CONCAT(s3.afirm1,' ',s3.aFirm2)",
                                                                        "CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)" }, Suchstring);
            //Posteingang/-ausgang eingrenzen:
            if (raPosteingang.Checked)
                sqlTabellen = sqlTabellen + " AND p.ePosttyp = " + Posttyp.Posteingang.ID.ToString();
            // No Posttyp condition is added when raBeides is checked or no radio is checked, so
            // both incoming and outgoing entries are returned.
            if (raPostausgang.Checked)
                sqlTabellen = sqlTabellen + " AND p.ePosttyp = " + Posttyp.Postausgang.ID.ToString();
            //ggf. Archiveintrage ausgrenzen:
            if (!cbArchiv.Checked) sqlTabellen += " AND p.bArchiv = 0";
            //Dokumenttyp filtern:
            if (cobTyp.Text != "")
                sqlTabellen = sqlTabellen + " AND d.aBezeichnung LIKE '{" + ZJson.SubSearchString(User.Current.ISO639_2B, cobTyp.Text) + "}'";

            //Adresstyp eingrenzen:
            if (cobAdresstyp.Text != "")
                sqlTabellen = sqlTabellen + " AND p.eAdresstyp=" + ((PostAdresstyp)cobAdresstyp.SelectedItem).ID.ToString();
            // Appended after every filter, so only entries with bSichtbar=1 are listed.
            sqlTabellen = sqlTabellen + " AND p.bSichtbar=1";

            // Passes the full query, the key column PosteintragID and the row limit. Rows then
            // arrive through the QueryItem event handled by lvPostbuch_QueryItem.
            lvPostbuch.Init(dbConn, sqlSpalten + sqlTabellen, "PosteintragID", nDisplayMax);
            // Overwrites the "select a Postbuch" hint in laText with the result status for the
            // loaded row count.
            DisplayResultStatus(laText, lvPostbuch.ItemCount);
        }
        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }
        #endregion
        #region event handlers
        /// <summary>
        /// Refreshes the row whose Tag matches the entry ID after the entry was edited, without
        /// re-running the query. Does nothing for a null entry or when FindByTag finds no such row.
        /// </summary>
        public void UpdateListViewItem(Postbucheintrag AktEintrag)
        {
            if (AktEintrag == null) return;
            ListViewItem lItem = PostbuchListView.FindByTag(AktEintrag.ID);
            if (lItem != null)
            {
                // Removes the row image, which lvPostbuch_QueryItem sets only for entries whose
                // bBestaetigt is false.
                lItem.ImageIndex = -1;
                PostAdresstyp adrtype = AktEintrag.Adresstyp;
                Posttyp posttyp = AktEintrag.Posttyp;

                #region update li
                lItem.SubItems[chBetreff.Index].Text = AktEintrag.Betreff;
                // A null posttyp or adrtype gives an empty cell instead of throwing.
                lItem.SubItems[chPosttyp.Index].Text = posttyp == null ? string.Empty : posttyp.Abkürzung;
                lItem.SubItems[chDatum.Index].Text = AktEintrag.Datum.Date.ToShortDateString();
                lItem.SubItems[chDokumenttyp.Index].Text = AktEintrag.GetDokumenttypByID(AktEintrag.Dokumenttyp);
                lItem.SubItems[chEmail.Index].Text = AktEintrag.Email;
                lItem.SubItems[chAdresstyp.Index].Text = adrtype == null ? string.Empty : adrtype.Bezeichnung;
                lItem.SubItems[chAnsprechpartner.Index].Text = AktEintrag.Ansprechpartner;
                lItem.SubItems[chUnserZeichen.Index].Text = AktEintrag.UnserZeichen;
                lItem.SubItems[chIhrZeichen.Index].Text = AktEintrag.IhrZeichen;
                string adrFirma;
                // Unlike the query, which builds the name in SQL, this loads the related record
                // from the numeric ID held in Firma. int.Parse throws if Firma is not a number for
                // these address types.
                if (adrtype == PostAdresstyp.Personal)
                    adrFirma = new PersonalModul.Personal(int.Parse(AktEintrag.Firma)).VollName;
                else if (adrtype == PostAdresstyp.Leiharbeiter)
                    adrFirma = new PersonalModul.Leiharbeiter.Leiharbeiter(int.Parse(AktEintrag.Firma)).VollName;
                else if (adrtype == PostAdresstyp.KundeInteressent)
                    adrFirma = new Kunden(int.Parse(AktEintrag.Firma)).Firmenname;
                else if (adrtype == PostAdresstyp.LieferantHersteller)
                    adrFirma = new Lieferant(int.Parse(AktEintrag.Firma)).Firmenname;
                else if (adrtype == PostAdresstyp.Ansprechpartner)
                {
                    WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner apartner = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(user, int.Parse(AktEintrag.Firma));
                    adrFirma = apartner.Firmenname;
                }
                else adrFirma = AktEintrag.Firma;
                lItem.SubItems[chFirma.Index].Text = adrFirma;
                #endregion
            }
        }
        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            // Hands the button to the base class's OnErweitern.
            OnErweitern(buErweitern);
        }

        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }
        /// <summary>
        /// Runs on every pick change and switches the panel between its searchable and its locked
        /// state.
        /// </summary>
        private void ucPostbuchPicker_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (ucPostbuchPicker.Postbuch != null)
            {
                // Black ends the red hint shown while no Postbuch is chosen.
                laText.ForeColor = Color.Black;
                lvPostbuch.Protected = false;
                SucheBeginnen();
            }
            else
            {
                laText.ForeColor = Color.Red;
                laText.Text = PostbuchWählen;
                // Clears the old results so rows from the previously chosen Postbuch do not remain
                // visible.
                lvPostbuch.Items.Clear();
                lvPostbuch.Protected = true;
            }
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }
        /// <summary>
        /// Filter controls search immediately, while text input goes through OnBenutzereingabe.
        /// </summary>
        private void raPosttyp_CheckedChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
        private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
        private void cobAdresstyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
        private void cbArchiv_CheckedChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }
        /// <summary>
        /// Called once for each row the list view loads. Each chX.Index is the column's position in
        /// the Columns collection, which the user's column reordering does not change, so cells
        /// land in the right columns.
        /// </summary>
        private void lvPostbuch_QueryItem(ListViewItem lvi, DatabaseLibrary.DataRecordEx rd)
        {
            PostAdresstyp adrtype = PostAdresstyp.GetByID(rd.GetInt32("eAdresstyp"));
            Posttyp posttyp = Posttyp.GetByID(rd.GetInt32("ePosttyp"));
            lvi.SubItems[chPosttyp.Index].Text = posttyp.Abkürzung;
            lvi.SubItems[chBetreff.Index].Text = rd.GetString("aBetreff");
            // The date cell stays empty when dateDatum yields no date.
            lvi.SubItems[chDatum.Index].Text = rd.GetFenvitoDate("dateDatum") != null ? rd.GetFenvitoDate("dateDatum").Date.ToShortDateString() : string.Empty;
            // aBezeichnung is stored as ZJson; the text is taken for the current user's language
            // code.
            lvi.SubItems[chDokumenttyp.Index].Text = new ZJson(User.Current.ISO639_2B, rd.GetString("aBezeichnung")).GetString();
            lvi.SubItems[chAdresstyp.Index].Text = adrtype.Bezeichnung;
            lvi.SubItems[chAnsprechpartner.Index].Text = rd.GetString("aAnsprechpartner");
            lvi.SubItems[chUnserZeichen.Index].Text = rd.GetString("aUnserZeichen");
            lvi.SubItems[chIhrZeichen.Index].Text = rd.GetString("aIhrZeichen");
            lvi.SubItems[chEmail.Index].Text = rd.GetString("Email");
            lvi.SubItems[chFirma.Index].Text = rd.GetString("Firma");
            // Image 0 marks unconfirmed entries; confirmed entries get no image.
            if (rd.GetBoolean("bBestaetigt")) lvi.ImageIndex = -1;
            else lvi.ImageIndex = 0;
            // The entry ID stored as Tag is what UpdateListViewItem looks rows up by.
            lvi.Tag = rd.GetInt32("posteintragID");
        }
        #endregion
        #region Dispose

        /// <summary>
        /// The components container owns imageList, so disposing it releases the row images.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbArchiv = new WindowsControlLibrary.FenvitoCheckBox();
            this.cobAdresstyp = new WindowsControlLibrary.FenvitoComboBox();
            this.laAdresstyp = new WindowsControlLibrary.FenvitoLabel();
            this.laTyp = new WindowsControlLibrary.FenvitoLabel();
            this.cobTyp = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.raBeides = new WindowsControlLibrary.FenvitoRadioButton();
            this.raPostausgang = new WindowsControlLibrary.FenvitoRadioButton();
            this.raPosteingang = new WindowsControlLibrary.FenvitoRadioButton();
            this.buErweitern = new WindowsControlLibrary.FenvitoButton();
            this.laText = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.laPostbuch = new WindowsControlLibrary.FenvitoLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.laSuche = new WindowsControlLibrary.FenvitoLabel();
            this.gbPostbuch = new System.Windows.Forms.GroupBox();
            this.lvPostbuch = new WindowsControlLibrary.SpecialControls.FenvitoVirtualListView();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chFirma = new System.Windows.Forms.ColumnHeader();
            this.chAnsprechpartner = new System.Windows.Forms.ColumnHeader();
            this.chUnserZeichen = new System.Windows.Forms.ColumnHeader();
            this.chIhrZeichen = new System.Windows.Forms.ColumnHeader();
            this.chBetreff = new System.Windows.Forms.ColumnHeader();
            this.chDokumenttyp = new System.Windows.Forms.ColumnHeader();
            this.chAdresstyp = new System.Windows.Forms.ColumnHeader();
            this.chPosttyp = new System.Windows.Forms.ColumnHeader();
            this.chEmail = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.ucPostbuchPicker = new WaWi.Postbuch.PostbuchPicker();
            this.gbSuche.SuspendLayout();
            this.gbPostbuch.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.cbArchiv);
            this.gbSuche.Controls.Add(this.cobAdresstyp);
            this.gbSuche.Controls.Add(this.laAdresstyp);
            this.gbSuche.Controls.Add(this.laTyp);
            this.gbSuche.Controls.Add(this.cobTyp);
            this.gbSuche.Controls.Add(this.raBeides);
            this.gbSuche.Controls.Add(this.raPostausgang);
            this.gbSuche.Controls.Add(this.raPosteingang);
            this.gbSuche.Controls.Add(this.ucPostbuchPicker);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.laText);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Controls.Add(this.laPostbuch);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(681, 104);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // cbArchiv
            // 
            this.cbArchiv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbArchiv.Location = new System.Drawing.Point(376, 80);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(185, 24);
            this.cbArchiv.TabIndex = 17;
            this.cbArchiv.Text = "Archiv einbeziehen";
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
            // 
            // cobAdresstyp
            // 
            this.cobAdresstyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAdresstyp.Items.AddRange(new object[] {
            ""});
            this.cobAdresstyp.Location = new System.Drawing.Point(540, 48);
            this.cobAdresstyp.Name = "cobAdresstyp";
            this.cobAdresstyp.SelectedID = 0;
            this.cobAdresstyp.Size = new System.Drawing.Size(136, 23);
            this.cobAdresstyp.Sorted = true;
            this.cobAdresstyp.TabIndex = 15;
            // 
            // laAdresstyp
            // 
            this.laAdresstyp.Location = new System.Drawing.Point(442, 49);
            this.laAdresstyp.Name = "laAdresstyp";
            this.laAdresstyp.Size = new System.Drawing.Size(95, 21);
            this.laAdresstyp.TabIndex = 14;
            this.laAdresstyp.Text = "Adresstyp";
            this.laAdresstyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laTyp
            // 
            this.laTyp.Location = new System.Drawing.Point(445, 17);
            this.laTyp.Name = "laTyp";
            this.laTyp.Size = new System.Drawing.Size(92, 21);
            this.laTyp.TabIndex = 13;
            this.laTyp.Text = "Typ";
            this.laTyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobTyp
            // 
            this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTyp.Items.AddRange(new object[] {
            ""});
            this.cobTyp.Location = new System.Drawing.Point(540, 16);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.SelectedID = ((long)(0));
            this.cobTyp.Size = new System.Drawing.Size(136, 23);
            this.cobTyp.Sorted = true;
            this.cobTyp.TabIndex = 12;
            this.cobTyp.ZJsonSupport = true;
            // 
            // raBeides
            // 
            this.raBeides.Location = new System.Drawing.Point(376, 58);
            this.raBeides.Name = "raBeides";
            this.raBeides.Size = new System.Drawing.Size(64, 21);
            this.raBeides.TabIndex = 11;
            this.raBeides.Text = "beides";
            // 
            // raPostausgang
            // 
            this.raPostausgang.Location = new System.Drawing.Point(376, 36);
            this.raPostausgang.Name = "raPostausgang";
            this.raPostausgang.Size = new System.Drawing.Size(64, 21);
            this.raPostausgang.TabIndex = 10;
            this.raPostausgang.Text = "PA";
            // 
            // raPosteingang
            // 
            this.raPosteingang.Location = new System.Drawing.Point(376, 13);
            this.raPosteingang.Name = "raPosteingang";
            this.raPosteingang.Size = new System.Drawing.Size(64, 21);
            this.raPosteingang.TabIndex = 9;
            this.raPosteingang.Text = "PE";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(289, 48);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(72, 23);
            this.buErweitern.TabIndex = 7;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // laText
            // 
            this.laText.Location = new System.Drawing.Point(72, 80);
            this.laText.Name = "laText";
            this.laText.Size = new System.Drawing.Size(288, 16);
            this.laText.TabIndex = 6;
            this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(264, 16);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
            this.cobSuchFelder.TabIndex = 4;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // laPostbuch
            // 
            this.laPostbuch.Location = new System.Drawing.Point(8, 39);
            this.laPostbuch.Name = "laPostbuch";
            this.laPostbuch.Size = new System.Drawing.Size(65, 40);
            this.laPostbuch.TabIndex = 3;
            this.laPostbuch.Text = "Postbuch";
            this.laPostbuch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(79, 17);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(184, 21);
            this.tbSuchText.TabIndex = 2;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 18);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(45, 21);
            this.laSuche.TabIndex = 1;
            this.laSuche.Text = "Suche";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbPostbuch
            // 
            this.gbPostbuch.Controls.Add(this.lvPostbuch);
            this.gbPostbuch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPostbuch.Location = new System.Drawing.Point(0, 104);
            this.gbPostbuch.Name = "gbPostbuch";
            this.gbPostbuch.Size = new System.Drawing.Size(681, 272);
            this.gbPostbuch.TabIndex = 1;
            this.gbPostbuch.TabStop = false;
            this.gbPostbuch.Text = "Postbuch";
            // 
            // lvPostbuch
            // 
            this.lvPostbuch.AllowColumnReorder = true;
            this.lvPostbuch.BackColor = System.Drawing.SystemColors.Window;
            this.lvPostbuch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDatum,
            this.chFirma,
            this.chAnsprechpartner,
            this.chUnserZeichen,
            this.chIhrZeichen,
            this.chBetreff,
            this.chDokumenttyp,
            this.chAdresstyp,
            this.chPosttyp,
            this.chEmail});
            this.lvPostbuch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPostbuch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPostbuch.FullRowSelect = true;
            this.lvPostbuch.GridLines = true;
            this.lvPostbuch.HideSelection = false;
            this.lvPostbuch.Location = new System.Drawing.Point(3, 17);
            this.lvPostbuch.Name = "lvPostbuch";
            this.lvPostbuch.Protected = false;
            this.lvPostbuch.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvPostbuch.RecoverConditions = new bool[5];
            this.lvPostbuch.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvPostbuch.RecoverText = "";
            this.lvPostbuch.SekundärSortierung = null;
            this.lvPostbuch.Size = new System.Drawing.Size(675, 252);
            this.lvPostbuch.SmallImageList = this.imageList;
            this.lvPostbuch.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPostbuch.SpalteAnpassen = true;
            this.lvPostbuch.SpaltenGeschützt = new int[10];
            this.lvPostbuch.TabIndex = 1;
            this.lvPostbuch.UseCompatibleStateImageBehavior = false;
            this.lvPostbuch.View = System.Windows.Forms.View.Details;
            this.lvPostbuch.ZweiteSortierungZulassen = true;
            this.lvPostbuch.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvPostbuch_QueryItem);
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 84;
            // 
            // chFirma
            // 
            this.chFirma.Text = "Firma/Name";
            this.chFirma.Width = 140;
            // 
            // chAnsprechpartner
            // 
            this.chAnsprechpartner.Text = "Ansprechpartner";
            this.chAnsprechpartner.Width = 104;
            // 
            // chUnserZeichen
            // 
            this.chUnserZeichen.Text = "Unser Zeichen";
            this.chUnserZeichen.Width = 94;
            // 
            // chIhrZeichen
            // 
            this.chIhrZeichen.Text = "Ihr Zeichen";
            this.chIhrZeichen.Width = 75;
            // 
            // chBetreff
            // 
            this.chBetreff.Text = "Betreff";
            this.chBetreff.Width = 100;
            // 
            // chDokumenttyp
            // 
            this.chDokumenttyp.Text = "Dokumenttyp";
            this.chDokumenttyp.Width = 85;
            // 
            // chAdresstyp
            // 
            this.chAdresstyp.Text = "Adresstyp";
            this.chAdresstyp.Width = 67;
            // 
            // chPosttyp
            // 
            this.chPosttyp.Text = "Posttyp";
            this.chPosttyp.Width = 52;
            // 
            // chEmail
            // 
            this.chEmail.Text = "E-mail";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // ucPostbuchPicker
            // 
            this.ucPostbuchPicker.Location = new System.Drawing.Point(79, 49);
            this.ucPostbuchPicker.Name = "ucPostbuchPicker";
            this.ucPostbuchPicker.Postbuch = null;
            this.ucPostbuchPicker.Size = new System.Drawing.Size(210, 21);
            this.ucPostbuchPicker.TabIndex = 8;
            // 
            // PostSuchPanel
            // 
            this.Controls.Add(this.gbPostbuch);
            this.Controls.Add(this.gbSuche);
            this.Name = "PostSuchPanel";
            this.Size = new System.Drawing.Size(681, 376);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbPostbuch.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
