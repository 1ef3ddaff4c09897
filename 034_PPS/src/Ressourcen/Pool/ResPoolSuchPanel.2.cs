/*
 * A WinForms search panel for resource pools. Each search rebuilds a filter from the search text,
 * the chosen search mode and, in extended mode, a number range. It then reads rows from
 * PoolRessourcen joined with RessourcenHeader for the current PoolTyp into the pool list.
 * AbfrageBeginnen resets the shared query field before ErweiterungAbfragen appends to it, so the
 * range must be added after the mode condition. Focus events keep lvActiv pointing at whichever
 * list was entered last.
 */
using PPS.Ressourcen.Maschinen;
using System;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Enumerations;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using PPS.Ressourcen;

namespace PPS.Ressourcen.Pool
{
    public partial class ResPoolSuchPanel : SuchPanel
    {
        /// <summary>
        /// These texts fill the search-mode combo, and AbfrageBeginnen switches on the selected
        /// combo text, so the displayed string is also the key that picks the filter.
        /// </summary>
        const string          AlleFelder = "Alle Felder";
        const string          Bezeichnung = "Bezeichnung";
        const string          MatchCode = "Matchcode";
        const string          Nummer = "Nummer";
        /// <summary>
        /// Pixel heights used by lvDetails_MouseMove to turn a cursor Y into a row index; they must
        /// match the real row and header heights of lvDetails.
        /// </summary>
        const int             ITEMHEIGHT = 17;
        const int             HEADERHEIGHT = 21;
        
        #region Felder

        /// <summary>
        /// Holds only the WHERE tail of the current search; it is rewritten on every
        /// AbfrageBeginnen call.
        /// </summary>
        public string         query;
        /// <summary>
        /// The list that last received focus, returned by ActiveListView; it starts as lvPoolstamm.
        /// </summary>
        ZephirListView        lvActiv;
        PoolTyp               pt;

        #endregion

        #region Eigenschaften

        public PoolTyp PoolTyp
        {
            get { return pt; }
            // Also relabels the detail group: LohnPool shows "Mitarbeiter", any other type shows
            // "Maschinen". Setting it does not start a new search.
            set 
            {
                pt = value;
                gbDetails.Text = pt == PoolTyp.LohnPool ? "Mitarbeiter" : "Maschinen";
            }
        }

        /// <summary>
        /// Returns the Tag of the first selected detail row, or null when nothing is selected.
        /// </summary>
        public IRessourcenInterface GewählteRessource
        {
            get
            {
                if (lvDetails.SelectedItems.Count > 0)
                {
                    return (IRessourcenInterface)lvDetails.SelectedItems[0].Tag;
                }
                return null;
            }
        }

        public ZephirListView PoolStammListView
        {
            get{ return lvPoolstamm;}
        }

        public ZephirListView DetailListview
        {
            get { return lvDetails; }
        }

        public FocusableGroupBox DetailGroupbox
        {
            get { return gbDetails; }
        }

        public FocusableGroupBox PoolGroupbox
        {
            get { return gbArbeitskraftGruppe; }
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                return lvActiv;
            }
        }
        #endregion

        #region Ereignisbehandlung

        public ResPoolSuchPanel()
        {
            InitializeComponent();
            this.lvActiv = lvPoolstamm;
            lvDetails.ShowItemToolTips = true;

            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add (Nummer);
            // Setting the index can raise SelectedIndexChanged, whose handler searches only when
            // user is set; user is assigned only at the end of the constructor.
            cobSuchArt.SelectedIndex = 0;

            //Datentypen setzen für korrektes Sortieren(Zahl/nicht Zahl)
            this.lvPoolstamm.SetColumnTypes
                (
                    ZephirColumnTypes.NUMBER,   //Nr.
                    ZephirColumnTypes.STRING,  //MatchCode
                    ZephirColumnTypes.STRING,   //Bezeichnung
                    ZephirColumnTypes.STRING,   //Status
                    ZephirColumnTypes.NUMBER
                );

            user = User.Current;
        }

        /// <summary>
        /// Both null and an empty string clear the field; the text change reaches OnBenutzereingabe
        /// through tbSuche_TextChanged.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if (nummer != null)
                this.tbSuche.Text = nummer;
            else
                this.tbSuche.Text = "";
        }

        /// <summary>
        /// Typing does not query directly; it hands the event to the base class's
        /// OnBenutzereingabe.
        /// </summary>
        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            OnBenutzereingabe(sender, e);
        }
        
        public override void SucheBeginnen()
        {
            if (user != null)
                AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text, pt);
        }

        private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (user != null)
                AbfrageBeginnen(this.tbSuche.Text, cobSuchArt.Text, pt);
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
            this.tbSuche.Select();
        }

        /// <summary>
        /// Clears both lists, builds the SQL from the base join plus the mode condition and
        /// optional range, then fills lvPoolstamm row by row and shows the row count.
        /// </summary>
        public void AbfrageBeginnen(string search, string Art, PoolTyp pt)
        {
            // The lists are emptied before the connection check, so without a connection the panel
            // shows empty lists while lbDSCount keeps its previous value.
            this.lvDetails.Items.Clear();
            this.lvPoolstamm.Items.Clear();

            if (dbConn == null)
                return;

            // The pool type's integer value restricts the rows. The trailing "AND " expects the
            // condition held in query to follow.
            string BaseQuery = "SELECT res.*,pool.* FROM PoolRessourcen pool join REssourcenHeader res WHERE pool.RessourcenHeaderID = res.RessourcenHeaderID AND pool.eTyp = " + ((int)pt) + " AND ";

            if (search == "")
                search = "*";

            // Reset here because both the switch and ErweiterungAbfragen append with +=; without
            // it, conditions from earlier searches would pile up.
            query = "";
            switch (Art)
            {
                
                case AlleFelder:
                    // All-fields mode passes the number, description and matchcode columns to one
                    // GetSuchString call.
                    this.query += SucheToolkit.GetSuchString ("res.aNummer" , "res.aBezeichnung", "res.aMatchCode" , search);
                    this.lvDetails.SortBy(this.chNr.Index, true);
                    break;
                case Bezeichnung:
                    this.query += SucheToolkit.GetSuchString ( "res.aBezeichnung", search);
                    this.lvDetails.SortBy(this.chNr.Index, true);
                    break;
                case MatchCode:
                    this.query += SucheToolkit.GetSuchString ( "res.aMatchCode", search);
                    this.lvDetails.SortBy(this.chNr.Index, true);
                    break;
                case Nummer:
                    this.query += SucheToolkit.GetSuchString ("res.aNummer", search);
                    this.lvDetails.SortBy(this.chNr.Index, true);
                break;
            }

            if (base.Extended)
            {
                this.ErweiterungAbfragen();
            }

            int DsCount = 0;
            // The full statement is BaseQuery followed by query; the using block disposes the
            // reader after the last row.
            using(IDataReaderEx Row = dbConn.getResultReaderEx(BaseQuery + query))
            {
                while (Row.Read())
                {
                    DsCount++;
                    // One empty string per lvPoolstamm column lets SubItems be indexed by each
                    // header's Index; the Schichtmodell column stays empty.
                    ListViewItem li = new ListViewItem(new string[this.lvPoolstamm.Columns.Count]);

                    li.SubItems[this.chNr.Index].Text = Row.GetString("aNummer");
                    li.SubItems[this.chTMatchCode.Index].Text = Row.GetString("aMatchCode");
                    li.SubItems[this.chTBezeichnung.Index].Text = Row.GetString("aBezeichnung");

                    // The numeric eStatus is mapped to a RessourcenStatus, and its Bezeichnung is
                    // shown.
                    PPS.Enumerations.RessourcenStatus rs = PPS.Enumerations.RessourcenStatus.GetByID(Row.GetInt32("eStatus"));
                    li.SubItems[this.chTStatus.Index].Text = rs.Bezeichnung;

                    // The Tag holds the integer PoolID, which UpdateListView later finds with
                    // FindByTag(pb.ID).
                    li.Tag = Row.GetInt32("PoolID");

                    lvPoolstamm.Items.Add(li);
                }
            }


            this.lbDSCount.Text = DsCount.ToString();
        }

        
        /// <summary>
        /// Appends number bounds only in extended mode. For example, "12" and "40" add " and
        /// res.aNummer &gt;= '12' and res.aNummer &lt;= '40'".
        /// </summary>
        public void ErweiterungAbfragen()
        {
            if (base.Extended)
            {
                if (this.tbNummerVon.Text != "")
                {
                    // Single quotes are doubled so the typed text stays inside the SQL string
                    // literal.
                    this.query += " and res.aNummer >= '" + this.tbNummerVon.Text.Replace("'", "''") + "'";
                }
                if (this.tbNummerBis.Text != "")
                {
                    this.query += " and res.aNummer <= '" + this.tbNummerBis.Text.Replace("'", "''") + "'";
                }
            }
        }

       
        private void buErweitern_Click(object sender, EventArgs e)
        {
            this.Erweitern();
        }

        public override void Erweitern()
        {
            base.OnErweitern(this.buErweitern);
        }

        /// <summary>
        /// Refreshes one pool row in place, found by the ID stored in its Tag. A null pool or a
        /// missing row changes nothing, and the status cell is overwritten only when
        /// StatusRessource is not null.
        /// </summary>
        public void UpdateListView(PoolBase pb)
        {
            if (pb != null)
            {
                ListViewItem li = this.lvPoolstamm.FindByTag(pb.ID);
                if (li != null)
                {
                    li.SubItems[this.chNr.Index].Text = pb.Nummer.ToString();
                    if(pb.StatusRessource != null)
                        li.SubItems[this.chTStatus.Index].Text = pb.StatusRessource.ToString();
                    li.SubItems[this.chTBezeichnung.Index].Text = pb.Bezeichnung.ToString();
                    li.SubItems[this.chTMatchCode.Index].Text = pb.MatchCode.ToString();
                    li.Tag = pb.ID;
                }
            }
        }

        
        #endregion

        #region private

        /// <summary>
        /// Range edits rerun the search directly through SucheBeginnen instead of going through
        /// OnBenutzereingabe.
        /// </summary>
        private void tbNummerVon_TextChanged(object sender, EventArgs e)
        {
            this.SucheBeginnen();
        }

        private void tbNummerBis_TextChanged(object sender, EventArgs e)
        {
            this.SucheBeginnen();
        }

        private void lvDetails_MouseMove(object sender, MouseEventArgs e)
        {
            int offset = lvDetails.ScrollBarOffsetY();
            // Adds the scroll offset to the row under the cursor below the header. Example: with
            // offset 3 and Y 55, the index is 3 + (55 - 21) / 17 = 5.
            int index = offset + ((e.Y - HEADERHEIGHT) / ITEMHEIGHT);
            if (index >= 0 && index < lvDetails.Items.Count)
            {
                ListViewItem li = lvDetails.Items[index];
                // Only rows tagged with a decommissioned Maschine get a tooltip; it shows because
                // ShowItemToolTips is turned on in the constructor.
                if (li.Tag != null && li.Tag is Maschine)
                    if (((Maschine)li.Tag).MaschineStillgelegt)
                        li.ToolTipText = Sprachtools.Translate("Maschine wurde stillgelegt");
            }

        }

        private void lvPoolstamm_Enter(object sender, EventArgs e)
        {
            // Entering a list makes it the ActiveListView target.
            this.lvActiv = this.lvPoolstamm;
        }

        private void lvDetails_Enter(object sender, EventArgs e)
        {
            this.lvActiv = this.lvDetails;
        }
        #endregion
    }
}
