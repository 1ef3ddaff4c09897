/*
 * Builds and stores the article selection for a stock-taking (Inventur). Selektion turns one
 * criterion into SQL over variants, base articles and stock variants, and collects the matching
 * rows either into include lists or, for exclusion passes, into the matching 'not' lists.
 * SelektionVereinen then subtracts the exclusions. Save walks the remaining stock variants in one
 * transaction: it checks LEO against stock-variant quantities, creates InventurVariante records
 * and finally sets bInventur on the affected stock variants, which later selections filter out.
 * Query fragments, join strings and table flags persist on the instance between Selektion calls,
 * so several Selektion calls followed by SelektionVereinen and Save form one selection.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using LagerModul.Konsistenzcheck;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using Inventur = WaWi.Artikel.Inventur.Inventur;
using SelektionsVorgabe = WaWi.Artikel.Inventur.SelektionsVorgabe;
namespace InventurModul
{
        public partial class InventurAuswahl
        {
                public int InventurauswahlID;
                public int zuordnungID;
                /// <summary>
                /// Rows from exclusion passes (Selektion with und false), each the (VariantenID,
                /// LagerVarianteID) row of the selection query; SelektionVereinen removes their
                /// LagerVarianteIDs from ArtikelIDList.
                /// </summary>
                public IList ArtikelIDlistnot = new ArrayList();
        #region Properties und Membervariables deklariert

        /// <summary>
        /// Connection used by every query here. It is set from the inventory's user in the
        /// constructor and taken again from user in ErmittleLager, ErmittleStandardLagerplatz and
        /// ErmittleLagerplatz, and from the passed user in Auflisten.
        /// </summary>
        protected DB_Connection dbConn;
        
        protected User user;
        public Inventur AktInventur;
        /// <summary>
        /// Compared with the entries of lagerIDList in ErmittleLagerplatz. Together with
        /// standardinventurlagerid, it is also compared with the LagerplatzIDs of free LEOs in
        /// AbfrageNachStandardlager.
        /// </summary>
        public const int standardwareneingangid = 2;
        public const int standardinventurlagerid = 3;
        /// <summary>
        /// Criterion and bounds read by Selektion. AuswahlArt picks the switch case. The Int bounds
        /// feed the quantity, value, supplier, category and date cases and decide the open end for
        /// article numbers. The String bounds feed the article number and description cases and the
        /// 'unendlich' checks.
        /// </summary>
        public VorgArt AuswahlArt;
        public int AuswahlVonInt;
        public int AuswahlBisInt;
        public string AuswahlVonString;
        public string AuswahlBisString;

        /// <summary>
        /// Read-only access to the InventurVariante objects loaded by Auflisten; the getter returns
        /// the field itself, so callers see later additions.
        /// </summary>
        public IList InventurVarianteList
		{
                get
                {
                        return inventurVarianteList;
                }
        }
        /// <summary>
        /// Location names, or 'alle', used by ErmittleLager to look up LagerOrtIDs. Selektion
        /// filters on LagerVonID and LagerBisID directly, so both pairs have to describe the same
        /// range.
        /// </summary>
        public string LagerVon;
        public string LagerBis;
        public int LagerVonID;
        public int LagerBisID;
        public string NameVorgabe;
        public Artikel artikel;
        public LagerVariante lagerVariante;
        public SelektionsVorgabe aktSelektionsVorgaben;

        /// <summary>
        /// Once set true, by a Warengruppe pass or by a pass without zero-stock items, these flags
        /// stay true for later Selektion calls on this instance, so their tables stay in the FROM
        /// list.
        /// </summary>
        public bool kategorieBool = false;
        public bool lagereinzelobjektBool = false;
        /// <summary>
        /// Per-variant values that SaveNichtbestandArtikel reads and then tests for the same
        /// variant.
        /// </summary>
        private bool bestandsfuehrung;
        private bool lagerplatzfuehrung;
        private decimal gesamtmenge;
        public IList InventurAuswhalIDList = new ArrayList();
        public IList SelektionsvorgabenIDList = new ArrayList();
        private ArrayList ArtikelPositionList = new ArrayList();
        /// <summary>
        /// Filled by Auflisten and exposed through InventurVarianteList.
        /// </summary>
        protected IList inventurVarianteList = new ArrayList();
        /// <summary>
        /// LagerOrtIDs in the range named by LagerVon and LagerBis, added by ErmittleLager. When
        /// empty, the place, stock-variant and LEO lookups are not limited to any location.
        /// </summary>
        protected IList lagerIDList = new ArrayList();
        /// <summary>
        /// LagerplatzIDs found for one variant by ErmittleLagerplatz and AbfrageNachStandardlager;
        /// cleared at the start of each ErmittleLagerplatz call.
        /// </summary>
        private IList lagerplatzIDList = new ArrayList();        
        /// <summary>
        /// LEOs of the stock variant currently handled in SaveNormalinventur, rebuilt by
        /// ErmittleLEOList for each entry.
        /// </summary>
        protected LEOList LEOList = new LEOList();
        /// <summary>
        /// Rows whose first element is a VariantenID, walked by SaveNichtbestandArtikel.
        /// </summary>
        private IList ArtikelIDNullbestandList = new ArrayList();
        /// <summary>
        /// LagerVarianteIDs of one variant, rebuilt by ErmittleLagerbereich and walked by
        /// SaveNichtbestandArtikel.
        /// </summary>
        private IList LagerVarianteIDList = new ArrayList();
        /// <summary>
        /// Include set keyed by LagerVarianteID as int, with the whole (VariantenID,
        /// LagerVarianteID) row as value. The key keeps one entry per stock variant when several
        /// passes match it.
        /// </summary>
        public Hashtable ArtikelIDList = new Hashtable();
        // Umlagerungen je VariantenID, darin je ArtikelID die Mengen je Ziel-LagerplatzID (LagerbuchungAuswahl füllt und bucht sie).
        protected Dictionary<int, Dictionary<int, Dictionary<int, decimal>>> dictVariantenIDDict = new Dictionary<int, Dictionary<int, Dictionary<int, decimal>>>();
        /// <summary>
        /// VariantenIDs with no LagerVariante row, found only when zero-stock items take part; Save
        /// creates one InventurVariante for each, with stock variant 0.
        /// </summary>
        public IList ArtikelOhneLagerplatz = new ArrayList();
        /// <summary>
        /// Exclusion counterpart of ArtikelOhneLagerplatz, subtracted by SelektionVereinen.
        /// </summary>
        private IList ArtikelOhneLagerplatznot = new ArrayList();
        /// <summary>
        /// Set by SetModified and reset after a successful Delete.
        /// </summary>
        public bool modified = false;

		#endregion
		#region Konstruktor
		/// <summary>
		/// Leaves dbConn, user and AktInventur unset. Auflisten sets user and dbConn itself, while
		/// Selektion, Save and the other methods that use AktInventur need the other constructor.
		/// </summary>
		public InventurAuswahl()
		{
		}

		/// <summary>
		/// Takes connection and user from the inventory, so all later queries run on that user's
		/// connection.
		/// </summary>
		public InventurAuswahl(Inventur aktInventur)
		{
			this.dbConn = aktInventur.user.Datenbankverbindung;
			this.user = aktInventur.user;
			this.AktInventur = aktInventur;
		}
		#endregion

			#region Methoden

        /// <summary>
        /// Runs one selection pass. The switch puts the criterion into query, which becomes
        /// whereString ' and(&lt;query&gt;) and ba.bbestandfuehrung = 1 '. Together with the
        /// location range, the optional LEO, category and date tables and the kept join strings,
        /// this selects distinct (VariantenID, LagerVarianteID) rows of stock variants whose
        /// bInventur is '0'. With und true the rows go to ArtikelIDList and ArtikelOhneLagerplatz;
        /// with und false they go to the two exclusion lists. Call SelektionVereinen after the last
        /// pass.
        /// </summary>
        public void Selektion(bool und)
		{
			// barry is always true, so the else-if below runs for every call with und true.
			bool barry = true;
            // whereString is reset on every call, so each pass filters by its own criterion only,
            // while the join strings and table flags keep what earlier passes set.
            whereString = null;
			#region SelektionsAbfragen Start

			// When no case matches, query keeps the value from the previous call.
			switch(AuswahlArt)
			{
				case VorgArt.Artikelnummer: //Artikelnummerngruppe
                    // A positive start number with Bis 0 means an open end, and
                    // SelectFromTillAsString gets null as upper bound. Example: Von 500, Bis 0
                    // takes this branch; Von 500, Bis 900 or Von 0, Bis 0 take the range branch.
                    if (AuswahlBisInt == 0 && AuswahlVonInt > 0)
                    {//1.Artikelnummer
                        query = " v.VariantenID IN (" + AlphaNum.SelectFromTillAsString("Varianten", "aArtikelnummer", "VariantenID", "VariantenID > 1", AuswahlVonString, null) + ")";
                    }
                    else
                    {//Artikelnummer1 bis Artikelnummer2
                        query = " v.VariantenID IN (" + AlphaNum.SelectFromTillAsString("Varianten", "aArtikelnummer", "VariantenID", "VariantenID > 1", AuswahlVonString, AuswahlBisString) + ") AND v.BasisartikelID = ba.BasisartikelID";
                    }
						break;
					
				case VorgArt.Bezeichnung: //Bezeichnungsgruppe
                    // An upper bound equal to Inventur.unendlich, or an empty Bis with a non-empty
                    // Von, selects from Von with no upper bound. Every other case, including both
                    // bounds empty, goes to the range branch.
                    if (AuswahlBisString == Inventur.unendlich || (AuswahlBisString == "" && AuswahlVonString != ""))
                    {//Bezeichnung1 bis Unendlich
                        query = " v.VariantenID IN (" + AlphaNum.SelectFromTillAsString("Varianten", "aBez", "VariantenID", null, AuswahlVonString, null) + ")";
                    }
                    else
					{//Bezeichnung1 bis Bezeichnung2
                        query = " v.VariantenID IN (" + AlphaNum.SelectFromTillAsString("Varianten", "aBez", "VariantenID", null, AuswahlVonString, AuswahlBisString) + ") AND v.BasisartikelID = ba.BasisartikelID";
					}
						break;
					
				case VorgArt.Warengruppe: //Warengruppe
					// Matches one category only, AuswahlVonInt, and ignores AuswahlBisInt. It
					// needs the kategorien table and the akz join, which kategorieBool and
					// joinStringWarengruppe add below.
					query = " akz.KategorienID = k.KategorienID and k.KategorienID='" + this.AuswahlVonInt + "'";
                        this.kategorieBool = true;
						break;

				case VorgArt.Lieferant: //Lieferant
					// Both supplier bounds are inclusive; the la alias comes from
					// joinStringLieferant, added below.
					query = " la.LieferantID between '" + this.AuswahlVonInt + "' and '" + this.AuswahlBisInt + "'";	
						break;

				case VorgArt.Mindestmenge: //Mindestmenge
                    // Here the open end is the literal 'unendlich' rather than Inventur.unendlich;
                    // otherwise both bounds apply inclusively.
                    if (this.AuswahlBisString == "unendlich")
                    {
                        query = " lv.fpBestand >= '" + this.AuswahlVonInt + "'";
                    }
						else
						{
                        query = " lv.fpBestand >= '" + this.AuswahlVonInt + "' and lv.fpBestand <= '" + this.AuswahlBisInt + "'";
						}
						break;
                // Same open-end rule as Mindestmenge, applied to v.fpInventurwert.
                case VorgArt.Mindestwert:
                    if (this.AuswahlBisString == "unendlich")
                    {
                        query = " v.fpInventurwert >= '" + this.AuswahlVonInt + "'";
                    }
                    else
                    {
                        query = " v.fpInventurwert >= '" + this.AuswahlVonInt + "' and v.fpInventurwert <= '" + this.AuswahlBisInt + "'";
                    }
                    break;
                case VorgArt.Einlagerungszeitpunkt:
                    // The integer selection values are read as OLE Automation dates (whole days). The
                    // end day is inclusive: the bound is the last second of that day.
                    DateTime dvon = DateTime.FromOADate(Convert.ToDouble(AuswahlVonInt));
                    DateTime dbis = DateTime.FromOADate(Convert.ToDouble(AuswahlBisInt)).AddDays(1).AddSeconds(-1);
                    // The parts are joined without zero padding, so hour 9, minute 5, second 0
                    // gives '9:5:0'. dbis always ends at 23:59:59 of the Bis day.
                    string dv = dvon.Year + "-" + dvon.Month + "-" + dvon.Day + " " + dvon.Hour + ":" + dvon.Minute + ":" + dvon.Second;
                    string db = dbis.Year + "-" + dbis.Month + "-" + dbis.Day + " " + dbis.Hour + ":" + dbis.Minute + ":" + dbis.Second;
                        // LEinlagerung is the derived table from preleoString, holding the latest
                        // movement date per VariantenID.
                        query = " v.VariantenID = LEinlagerung.VariantenID AND LEinlagerung.LetzteEinlagerung >= '" + dv + "' AND LEinlagerung.LetzteEinlagerung <= '" + db + "'";
                        break;
			}// end of switch
			#endregion

			// The join strings are set only while still null and are never reset here, so once a
			// supplier or category pass ran, later passes on this instance carry the same left
			// join.
			if(AuswahlArt == VorgArt.Lieferant && joinStringLieferant == null)
			{
                    joinStringLieferant = " left join LieferantenArtikelstamm la on v.VariantenID = la.VariantenID";
			}

			if(AuswahlArt == VorgArt.Warengruppe && joinStringWarengruppe == null)
			{
                    joinStringWarengruppe = " left join ArtikelKategorienzuordnung akz on v.BasisArtikelID = akz.BasisArtikelID";
			}
#region query zusammenbauen
			if (this.whereString == null)
			{
                    whereString = query;
			}
			else
			{
                whereString = whereString + " or" + query;
			}

            // When query is null, whereString stays null here, and the += below still yields ' and
            // ba.bbestandfuehrung = 1 ', because C# string concatenation treats null as empty.
            if (whereString != null)
            {
                whereString = " and("+whereString+")";
            }

            // Only base articles with stock keeping enter any selection, whatever the criterion.
            whereString += " and ba.bbestandfuehrung = 1 "; //nur Normalinventuren 
            string nullbestandabfrage = "";

            // Without zero-stock items, the variant must match a LEO row. The flag then adds the
            // LagerEinzelObjekte table and requires leo.fapid to be null.
            if (AktInventur.InventurBeiNullbestand == false)
            {//Artikel ohne LEO werden nicht beachtet!
                nullbestandabfrage = " and v.VariantenID = leo.VariantenID";
                this.lagereinzelobjektBool = true;
            }

			string kategoriestring;
			if(kategorieBool == true)
			{
				kategoriestring =",kategorien k";
			}
			else
			{
				kategoriestring = "";
			}
			string leoString;
			if(lagereinzelobjektBool == true)
			{
				leoString=",LagerEinzelObjekte leo";
                        nullbestandabfrage += " and leo.fapid is null ";
			}
			else
			{
				leoString = "";
			}

                // Lagerplatz is always in the FROM list but is tied to lv only when a location
                // range applies. With both bounds 'alle', DISTINCT collapses the repeated rows.
                string lagerplatzString = ", Lagerplatz lp";
            string warengruppString;
            // Only both bounds 'alle' lift the restriction; if just one is 'alle', the BETWEEN on
            // LagerVonID and LagerBisID still applies.
            if (LagerVon == "alle" && LagerBis == "alle")
            {
                warengruppString = "";
            }
            else
            {
                warengruppString = " AND lv.LagerplatzID=lp.LagerplatzID AND lp.LagerOrtID BETWEEN " + LagerVonID + " AND " + LagerBisID;
            }
            string preleoString = "";
            if (AuswahlArt == VorgArt.Einlagerungszeitpunkt)
            {
                // Derived table of the latest LagerBewegung date per VariantenID among rows with
                // bBewegungTyp 1, used by the Einlagerungszeitpunkt criterion.
                preleoString = ",(SELECT MAX(dateBewegDatum) AS LetzteEinlagerung, VariantenID FROM LagerBewegung WHERE LagerBewegung.bBewegungTyp = 1 GROUP BY VariantenID)LEinlagerung ";
            }

			IList templist2 =new ArrayList();
                // Each row is (VariantenID, LagerVarianteID). Variants of BasisArtikelID 1 and
                // stock variants already flagged bInventur are left out, so stock variants of an
                // earlier saved inventory are not selected again until their flag is cleared.
                templist2 = dbConn.getmore("select distinct v.VariantenID, lv.LagervarianteID from " +
                                                            "(Varianten v, BasisArtikel ba, LagerVariante lv"+kategoriestring+leoString+lagerplatzString+preleoString+")"+
                                                            this.joinStringWarengruppe+" "+
                                                            this.joinStringLieferant+
                                                            " where v.BasisArtikelID = ba.BasisArtikelID"+                                                            
                                                            " and v.BasisArtikelID!="+1+
                                                            " and v.VariantenID = lv.VariantenID and lv.bInventur='0' "+
                                                            nullbestandabfrage.ToString()+
                                                            this.whereString.ToString()+
                                                            warengruppString, new Parameter[] { });

                IList templist3 = new ArrayList();
                // Finds variants without any LagerVariante row, where lv.VariantenID IS NULL after
                // the left join. Conditions on lv columns in whereString, such as Mindestmenge,
                // evaluate to NULL for these rows and drop them. The location range is not applied
                // here.
                if (AktInventur.InventurBeiNullbestand == true)
                {
                    templist3 = dbConn.getSingleColumn("SELECT DISTINCT v.VariantenID FROM (varianten v JOIN Basisartikel ba ON ba.BasisartikelID=v.BasisartikelID LEFT JOIN lagervariante lv ON v.VariantenID=lv.VariantenID" + kategoriestring +
                                                           leoString + preleoString + ")" + joinStringWarengruppe + " " + joinStringLieferant + " WHERE lv.VariantenID IS NULL AND v.VariantenID<>" + 
                                                           1 + whereString);
                }
#endregion
                //angehakte Sachen müssen aus der Selektion herausfallen
                
                if(und == false)
                {
                    // In an exclusion pass, rows are only collected; SelektionVereinen subtracts
                    // them later. The foreach reads templist3 entries as strings and parses them
                    // to int.
                    foreach (IList listOfArtikelID in templist2)
                    {
                        if (!ArtikelIDlistnot.Contains(listOfArtikelID))
                        {
                            ArtikelIDlistnot.Add(listOfArtikelID);
                        }
                    }
                    foreach (string var in templist3)
                    {
                        if (!ArtikelOhneLagerplatznot.Contains(int.Parse(var)))
                        {
                            ArtikelOhneLagerplatznot.Add(int.Parse(var));
                        }
                    }
                }
                else if (und == barry)
                {//und Selektionen
                //ArtikelIDList bearbeiten
                foreach (IList ar in templist2)
                {
                    // The first row for a LagerVarianteID is kept and later matches are skipped,
                    // so several include passes combine as a union.
                    if (!this.ArtikelIDList.ContainsKey(int.Parse(ar[1].ToString())))
                    {
                        this.ArtikelIDList.Add(int.Parse(ar[1].ToString()), ar);
                    }
                }
                foreach (string ar in templist3)
                {
                    if (!ArtikelOhneLagerplatz.Contains(int.Parse(ar)))
                    {
                        this.ArtikelOhneLagerplatz.Add(int.Parse(ar));
                    }
                }
                }
}

        /// <summary>
        /// Subtracts the exclusion lists from the include lists. Example: an include pass adds
        /// LagerVarianteIDs 10 and 11 and an exclusion pass adds 11, so afterwards ArtikelIDList
        /// holds only 10. Run it after the last Selektion and before Save; the exclusion lists
        /// themselves are kept.
        /// </summary>
        public void SelektionVereinen()
        {
            foreach (IList ar in ArtikelIDlistnot)
            {
                if (ArtikelIDList.ContainsKey(int.Parse(ar[1].ToString())))
                {
                    ArtikelIDList.Remove(int.Parse(ar[1].ToString()));
                }
            }
            foreach (int ar in ArtikelOhneLagerplatznot)
            {
                if (ArtikelOhneLagerplatz.Contains(ar))
                {
                    ArtikelOhneLagerplatz.Remove(ar);
                }
            }
        }
        #region Save
        /// <summary>
        /// Writes the current selection as stock-taking records. Returns false when the user aborts
        /// or a stock check stops the run, and true after the commit.
        /// </summary>
        public bool Save(IProgressDialogEx ipd)
        {
            return this.SaveNormalinventur(ipd);
        }

        // Speichert alle selektierten Artikel, die sich im jeweiligen Lager befinden
        private bool SaveNormalinventur(IProgressDialogEx ipd)
        {
            // The dialog carries messages, progress and abort checks for the whole run.
            if (ipd == null)
            {
                throw new ArgumentNullException("Es wurde kein ProgressDialog übergeben.");
            }

            // Fills lagerIDList from LagerVon and LagerBis before the transaction starts, so a
            // lookup error leaves no open transaction behind.
            ErmittleLager();

            this.dbConn.BeginTransaction();
            try
            {
            
            string artikelname;
            int VariantenID;
            int LagerVarianteID;
            int ArtikelCount = 0;

            // Progress maximum is one step per stock variant in ArtikelIDList plus one per variant
            // without a stock variant; e.g. 40 + 5 gives 45.
            int max = this.ArtikelIDList.Count + this.ArtikelOhneLagerplatz.Count;
            ipd.SetMaximum(max);

            Hashtable listCheckedArticles = new Hashtable();
            // durchlaufendeArtikel makes the quantity check run once per VariantenID, because
            // ArtikelIDList can hold several stock variants of one variant. listCheckedArticles
            // records variants whose per-place check found differences.
            Hashtable durchlaufendeArtikel = new Hashtable();
            // Jedes Item durchlaufen
            foreach(IList inventurVariante in this.ArtikelIDList.Values)
            {
                VariantenID = int.Parse(inventurVariante[0].ToString());
                LagerVarianteID = int.Parse(inventurVariante[1].ToString());

                #region LEO+LV Check
                bool lagerkonsistenzcheck = true;
                if (lagerkonsistenzcheck)
                {
                    if (!durchlaufendeArtikel.ContainsKey(VariantenID))
                    {//Wenn sich der Artikel noch nicht in der Liste befindet, wird er hier ausgelesen
                        durchlaufendeArtikel.Add(VariantenID, null);

                        // A result above 0.0001 between LEO and stock-variant quantity ends the
                        // whole save with a rollback.
                        decimal differenz = Lagerkonsistenz.LEO_LV_MengenChecker(VariantenID);
                        if (differenz > new decimal(0.0001))
                        {//Fehler: LEO-Menge unterscheidet sich von LV-Menge
                            ipd.ShowMessageBox("Die Menge der Lagerobjekte und der Lagerbestand sind unterschiedlich!\r\n"
                                + "Bitte starten sie zur Fehlerkorrektur die\r\nLageranalyse (Menü: Datei/Dienste).\r\n\r\n"
                                        + "Artikel: " + ArtikelName(VariantenID) + "\r\n"
                                        + "VariantenID: " + VariantenID + "\r\n"
                                        + "Differenz: " + differenz.ToString("N4"), "Fehler",
                                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                            ipd.Cancel = true;
                            dbConn.Rollback();
                            return false;
                        }
                    }

                    // Runs for every stock variant. The map holds a place ID as key and its
                    // difference as value, as the message shows. Any entry starts the cleaner, and
                    // either outcome ends the save with false.
                    Dictionary<int, decimal> dic = Lagerkonsistenz.LEO_LV_Checker(VariantenID, new decimal(0.0001));
                    if (dic.Count > 0 && !listCheckedArticles.ContainsKey(VariantenID))
                    {
                        listCheckedArticles.Add(VariantenID, dic);
                        artikelname = "";
                        foreach (KeyValuePair<int, decimal> item in dic)
                        {
                            artikelname += "\r\nLP: " + item.Key + " / Diff: " + item.Value.ToString("N4");
                        }

                        int ret = Lagerkonsistenz.LEO_LV_Cleaner(VariantenID);

                        if (ret == 0)
                        {
                            ipd.ShowMessageBox("Die automatische Lagerkorrektur (LEO/LV) hat die Lagerkonsistenz erfolgreich wieder hergestellt.\r\n"
                                + "Bitte überprüfen sie nun, ob die gewünschten Umbuchungsmengen noch zur Verfügung stehen,\r\n"
                                + "da sich ggf. die Lagerbestände verschoben haben\r\n\r\n"
                                    + "Artikel: " + ArtikelName(VariantenID) + artikelname, "Lagerkonsistenz",
                                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                            ipd.Cancel = true;
                            // The loop commits until the connection reports no open transaction,
                            // then returns false without reaching the flag update below; the user
                            // has to start the save again.
                            while (dbConn.InTransaction)
                            {
                                dbConn.Commit();//Commit, aber Inventurzuordnungen werden nicht geschrieben
                            }
                            return false;
                        }
                        else
                        {
                            ipd.ShowMessageBox("Die automatische Lagerkorrektur (LEO/LV) konnte die Lagerkonsistenz nicht wieder herstellen.\r\n"
                                + "Bitte starten sie zur Korrektur den Dienst 'Lageranalyse'.\r\n\r\n"
                                    + "Artikel: " + ArtikelName(VariantenID) + artikelname, "Lagerkonsistenz",
                                    System.Windows.Forms.MessageBoxIcon.Exclamation);
                            ipd.Cancel = true;
                            dbConn.Rollback();
                            return false;
                        }
                    }
                }
                #endregion
                
                // Refills LEOList for this stock variant, largest quantity first.
                this.ErmittleLEOList(LagerVarianteID);

                if (this.LEOList.Count > 0)
                {
                    foreach (LagerEinzelobjekt leo in LEOList)
                    {
                        // Without zero-stock items, LEOs with quantity 0 are skipped; every other
                        // LEO becomes its own InventurVariante.
                        if (AktInventur.InventurBeiNullbestand == true || leo.Menge != new decimal(0))
                        {
                        InventurVariante ivar = new InventurVariante(this.AktInventur, leo);
                        }
                    }
                }
                else if (this.AktInventur.InventurBeiNullbestand == true)
                {
                    // A stock variant without a free LEO gets a single InventurVariante only when
                    // zero-stock items take part.
                    new InventurVariante(this.AktInventur, VariantenID, LagerVarianteID);
                }
                
                // The place comes from the LagerVariante, so leftover rows of this variant at that
                // place are marked with the inventory ID.
                ErmittleUndSperreReststücke(VariantenID, int.Parse(dbConn.gettext("SELECT lp.LagerPlatzID FROM LagerVariante lv JOIN LagerPlatz lp ON lv.LagerPlatzID=lp.LagerPlatzID WHERE lv.LagerVarianteID=" + LagerVarianteID )));

                // Abort is checked after each item, and a cancel rolls back everything written so
                // far.
                if (ipd.Aborted)
                {
                    dbConn.Rollback();
                    return false;
                }
                ArtikelCount++;
                ipd.Increment(1);
                ipd.SetText(ArtikelCount + " von " + max + " Artikel geladen");
            }

            //ArtikelOhneLagerplatz
            foreach (int VarID2 in this.ArtikelOhneLagerplatz)
            {
                // Variants without any stock variant are recorded with LagerVarianteID 0.
                new InventurVariante(this.AktInventur, VarID2, 0);
                if (ipd.Aborted)
                {
                    dbConn.Rollback();
                    return false;
                }
                ArtikelCount++;
                ipd.Increment(1);
                ipd.SetText(ArtikelCount + " von " + max + " Artikel geladen");
            }

            // Sets bInventur on every stock variant whose variant and place match an
            // InventurVariante of this inventory. From now on Selektion skips these, and
            // LöschenFlags or LöscheEinzelFlag clear them again.
            this.dbConn.nonquery("UPDATE lagervariante lv,lagerplatz lp,inventurvariante iv SET lv.bInventur=1 WHERE "
                    + "lv.LagerplatzID=lp.LagerplatzID AND lp.LagerplatzID=iv.LagerplatzID AND lv.VariantenID=iv.VariantenID "
                    + "AND iv.InventurID=" + this.AktInventur.InventurID);

			this.dbConn.Commit();
            // Result is set only on this successful path.
            ipd.Result = true;
            return true;
            }
            catch
            {
                // Any exception rolls back an open transaction and is rethrown unchanged.
                if (dbConn.InTransaction)
                {
                    dbConn.Rollback();
                }
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Returns 'Artikelnummer / Bez' for the messages in SaveNormalinventur.
        /// </summary>
        private string ArtikelName(int VariantenID)
        {
            return dbConn.gettext("SELECT CONCAT(aArtikelnummer, ' / ', aBez) FROM varianten WHERE VariantenID=" + VariantenID);
        }

		#region Methoden für die allgemeine Generierung

		// Ermittelt die Anzahl der Artikel in der neuen Inventur
        protected int ErmittleAnzahlArtikel()
		{
			// The COUNT query always returns one row, so each stock variant in ArtikelIDList adds
			// exactly 1 and the counted value is never read. Example: 3 stock variants and 2
			// variants without a stock variant give 5.
			int anzahl = 0;

			foreach(IList inventurVariante in this.ArtikelIDList.Values)
			{
				int LagerVarianteID = int.Parse(inventurVariante[1].ToString());

				try
				{
					using (IDataReaderEx dr = this.dbConn.getResultReaderEx("SELECT COUNT(leo.LagerObjektID) AS anzahl FROM Lagereinzelobjekte leo, LagerPlatz lp, LagerVariante lv WHERE lv.LagerVarianteID = " + LagerVarianteID + " AND lv.LagerplatzID = lp.LagerplatzID AND lp.LagerplatzID = leo.LagerplatzID AND lv.VariantenID = leo.VariantenID AND leo.fapid IS NULL"))
					{
						while (dr.Read())
						{
							anzahl++;
						}
					}
				}
				catch(Exception)
				{
					// Any read error is replaced by this translated message, and the original
					// exception is not passed on.
					throw new ApplicationException(Sprachtools.Translate("Es wurde kein Lagereinzelobjekt zu den angegebenen Parametern gefunden."));
				}
			}
            if (ArtikelOhneLagerplatz != null)
            {
                anzahl += ArtikelOhneLagerplatz.Count;
            }
			return anzahl;
		}

		// Ermittelt die einzulagernden Artikel(LagerVarianten), die sich im eingegebenen Lager befinden
		protected void ErmittleLager()
		{
			// Takes the connection again from user before querying.
			this.dbConn = this.user.Datenbankverbindung;

			// lagerIDList is filled only when both bounds name a location; with either one 'alle'
			// it stays unchanged. Entries are appended, not replaced, so every call adds the range
			// again.
			if(this.LagerVon != "alle" && this.LagerBis != "alle")
			{
				#region Umwandeln der Namen in LagerortIDs

				int von;
				int bis;

				// LagerVon in eigene LagerortID umwandeln
				try
				{
					// The location name is passed as parameter aBez. A name with no match throws,
					// and the catch below replaces that with the same message.
					using (IDataReaderEx dr = this.dbConn.getResultReaderEx("select LagerOrtID from LagerOrt where aBez=@aBez", new Parameter("aBez", this.LagerVon)))
					{
						if(!(dr.Read()))
						{
							throw new ApplicationException(Sprachtools.Translate("Kein Lager zur angegebenen ID vorhanden"));
						}
						von = dr.GetInt32("LagerOrtID");
					}
				}
				catch(Exception)
				{
					throw new ApplicationException(Sprachtools.Translate("Kein Lager zur angegebenen ID vorhanden"));
				}

				// LagerBis in eigene LagerortID umwandeln
				try
				{
					using (IDataReaderEx dr = this.dbConn.getResultReaderEx("select LagerOrtID from LagerOrt where aBez=@aBez", new Parameter("aBez", this.LagerBis)))
					{
						if(!(dr.Read()))
						{
							throw new ApplicationException(Sprachtools.Translate("Kein Lager zur angegebenen ID vorhanden"));
						}
						bis = dr.GetInt32("LagerOrtID");
					}
				}
				catch(Exception)
				{
					throw new ApplicationException(Sprachtools.Translate("Kein Lager zur angegebenen ID vorhanden"));
				}

				//Lagerorte zwischen LagerVon und LagerBis ermitteln
				try
				{
					// Collects all LagerOrtIDs in the inclusive range between the two looked-up
					// IDs; if von is greater than bis, nothing is added. The range follows ID
					// order, not name order.
					IDataReaderEx dr = this.dbConn.getResultReaderEx("select LagerOrtID from LagerOrt where LagerortID>=" + von + " AND LagerortID<=" + bis );
					try
                    {
                        int lagerID;
                        while (dr.Read())
                        {
                            lagerID = dr.GetInt32("LagerOrtID");
                            this.lagerIDList.Add(lagerID);
                        }
                    }
                    finally
                    {
                        dr.Dispose();
                    }
				}
				catch(Exception)
				{
					throw new ApplicationException(Sprachtools.Translate("Kein Lager zur angegebenen ID vorhanden"));
				}
				#endregion
			}
		}

        /// <summary>
        /// Locks only rows with no InventurID and no FapID yet, so leftovers already tied elsewhere
        /// keep their values.
        /// </summary>
        private void ErmittleUndSperreReststücke(int variantenID, int lagerplatzID)
        {
            dbConn.nonquery("UPDATE reststuecke SET InventurID =" + AktInventur.InventurID
                + " WHERE variantenID =" + variantenID + " AND lagerplatzID =" + lagerplatzID + " AND InventurID is null AND FapID is null");
        }

		// Ermittelt die LagerplatzIDs der einzulagernden Artikel(LagerVarianten),
		// die sich im eingegebenen Lager und mit entsprechender VariantenID befinden
		private int ErmittleStandardLagerplatz(int lagervarianteID)
		{
			// Returns the LagerplatzID of the given stock variant, or 0 when no such stock variant
			// exists.
			this.dbConn = this.user.Datenbankverbindung;

			try
			{
				using (IDataReaderEx dr = this.dbConn.getResultReaderEx("select distinct lp.LagerplatzID from Lagerplatz lp, LagerVariante lv where lv.LagerVarianteID=" + lagervarianteID + " and lv.LagerplatzID=lp.LagerplatzID"))
				{
					if(dr.Read())
					{
						return dr.GetInt32("LagerplatzID");
					}
				}
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Es wurde kein Lagereinzelobjekt zu den angegebenen Parametern gefunden."));
			}
			return 0;
		}

		private void ErmittleLagerplatz(int variantenID)
		{
            // The standard-place lookup runs when no location restriction exists or when the range
            // contains standardwareneingangid.
            lagerplatzIDList.Clear(); //pro Artikel wird neuer lp zugeordnet
            if (lagerIDList.Count == 0)
            {
                AbfrageNachStandardlager(variantenID);
            }

            foreach(int aktlagerid in lagerIDList)
            {
                if (aktlagerid == InventurAuswahl.standardwareneingangid)
                {
                    AbfrageNachStandardlager(variantenID);
                }
            }

			this.dbConn = this.user.Datenbankverbindung;
            int lagerplatzID;
            if (lagerIDList.Count != 0)
            {
                // With zero-stock items, every place assigned to the variant (lp.VariantenID) in
                // the location counts; otherwise only places that hold a free LEO of it.
                if (AktInventur.InventurBeiNullbestand)
                {
                    //Artikel LagerplätzeInListe einfügen
                foreach(int lagerid in lagerIDList)
                {
                try
                {
                    IDataReaderEx dr = this.dbConn.getResultReaderEx("select distinct lp.LagerplatzID from Lagerplatz lp, Lagerbereich lb where lb.LagerOrtID="
                        + lagerid + " and lp.VariantenID=" + variantenID
                        + " and lp.LagerbereichID=lb.LagerBereichID");
                    try
                    {
                        while (dr.Read())
                        {
                            lagerplatzID = dr.GetInt32("LagerplatzID");
                            if (!lagerplatzIDList.Contains(lagerplatzID))
                            {
                                lagerplatzIDList.Add(lagerplatzID);
                            }
                        }
                    }
                    finally
                    {
                        dr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln des Lagerplates aufgetreten."));
				}
				}
                }
                else
                {
                    //Lagerplätze zu Artikel mit Lagereinzelobjekten suchen
                    foreach (int lagerid in lagerIDList)
                    {
                        try
                        {
                            IDataReaderEx dr = this.dbConn.getResultReaderEx("select distinct leo.LagerplatzID from LagerEinzelObjekte leo, Lagerplatz lp, Lagerbereich lb where lb.LagerOrtID=" + lagerid +
                                                       " and lp.VariantenId=" + variantenID + " and lp.LagerbereichID=lb.LagerBereichID and leo.LagerplatzID=lp.LagerplatzID AND leo.fapid IS NULL");
                            try
                            {
                                while (dr.Read())
                                {
                                    lagerplatzID = dr.GetInt32("LagerplatzID");
                                    if (!lagerplatzIDList.Contains(lagerplatzID))
                                    {
                                        lagerplatzIDList.Add(lagerplatzID);
                                    }
                                }
                            }
                            finally
                            {
                                dr.Dispose();
                            }
                        }
                        catch (Exception)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln des Lagerplatzes aufgetreten."));
                        }
                    }
                }
            }
            // Without a location range, the same two rules apply to all places instead of one
            // location at a time.
            if (lagerIDList.Count == 0)
			{
                if (AktInventur.InventurBeiNullbestand)
                {
                    //Artikel LagerplätzeInListe einfügen
                try
                {
                    IDataReaderEx dr = this.dbConn.getResultReaderEx("select distinct LagerplatzID from Lagerplatz where VariantenID=" + variantenID);
                    try
                    {
                        while (dr.Read())
                        {
                            lagerplatzID = dr.GetInt32("LagerplatzID");
                            if (!lagerplatzIDList.Contains(lagerplatzID))
                            {
                                lagerplatzIDList.Add(lagerplatzID);
                            }
                        }
                    }
                    finally
                    {
                        dr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln des Lagerplates aufgetreten."));
                }
                }
                else
                {
                    //Lagerplätze zu Artikel mit Lagereinzelobjekten suchen
                    try
                    {
                        IDataReaderEx dr = this.dbConn.getResultReaderEx(@"select distinct leo.LagerplatzID from LagerEinzelObjekte leo, LagerPlatz lp where lp.VariantenID =" + variantenID + @" and lp.LagerPlatzID = leo.LagerPlatzID AND leo.fapid IS NULL");
                        try
                        {
                            while (dr.Read())
                            {
                                lagerplatzID = dr.GetInt32("LagerplatzID");
                                lagerplatzIDList.Add(lagerplatzID);
                            }
                        }
                        finally
                        {
                            dr.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln des Lagerplates aufgetreten."));
                    }
                }

            }
		}

		// Ermittelt die LagerbereichIDs der einzulagernden Artikel(LagerVarianten),
		// die sich im eingegebenen Lager befinden
		private void ErmittleLagerbereich(int variantenID)
		{
            // Rebuilt per variant. Without a location range it takes every stock variant of the
            // variant; otherwise it takes those whose place lies in one of the locations, without
            // duplicates.
            LagerVarianteIDList.Clear(); //pro Artikel wird neuer lp zugeordnet
            
            if (lagerIDList.Count == 0)
            {
                try
                {
                    using (IDataReaderEx dr = this.dbConn.getResultReaderEx("SELECT LagerVarianteID FROM LagerVariante WHERE VariantenID=" + variantenID))
                    {
                        while (dr.Read())
                        {
                            int lagervarianteid = dr.GetInt32(0);
                            LagerVarianteIDList.Add(lagervarianteid);
                        }
                    }
                }
                catch (Exception)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln des Lagerbereiches aufgetreten."));
                }
				}

                //LagerVarianteID von Artikeln in Lagerortbereich suchen
			if(lagerIDList.Count != 0)
			{
                foreach (int aktlagerID in lagerIDList)
                {
                    try
                    {
                        IDataReaderEx dr = dbConn.getResultReaderEx("SELECT DISTINCT lv.LagerVarianteID FROM LagerVariante lv, Lagerplatz lp WHERE lv.VariantenID=" + variantenID
                            + " AND lv.LagerplatzID=lp.LagerplatzID and lp.LagerOrtID=" + aktlagerID);
						try
						{
							while(dr.Read())
							{
                                int lagerVarianteID = dr.GetInt32("LagerVarianteID");
                                if (!LagerVarianteIDList.Contains(lagerVarianteID))
                                {
                                    LagerVarianteIDList.Add(lagerVarianteID);
                                }
                            }
						}
						finally
						{
							dr.Dispose();
						}
					}
					catch(Exception)
					{
						throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln des Lagerbereiches aufgetreten."));
                    }
				}
			}
		}

		/// <summary>
		/// Returns the distinct stock variants of a variant, filtered by lagerIDList when that
		/// holds any location. Example: stock variants in locations 4 and 7 with lagerIDList {4}
		/// return only the first.
		/// </summary>
		protected IList ErmittleLagervariantenList(int variantenID)
		{
			IList lagervariantenList = new ArrayList();

			try
			{
				using (IDataReaderEx dr = this.dbConn.getResultReaderEx("SELECT lv.LagerVarianteID,lp.LagerOrtID FROM LagerVariante lv,Lagerplatz lp WHERE lv.VariantenID=" + variantenID + " AND lv.LagerplatzID=lp.LagerplatzID"))
                {
                    while (dr.Read())
                    {
                        int lagervarianteID = dr.GetInt32("LagerVarianteID");
                        if (lagerIDList.Count > 0)
                        {
                            int lagerortID = dr.GetInt32("LagerOrtID");
                            if (lagerIDList.Contains(lagerortID))
                            {
                                if (!lagervariantenList.Contains(lagervarianteID))
                                {
                                    lagervariantenList.Add(lagervarianteID);
                                }
                            }
                        }
                        else
                        {
                            if (!lagervariantenList.Contains(lagervarianteID))
                            {
                                lagervariantenList.Add(lagervarianteID);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Kein Lagervariante zur angegebenen VariantenID vorhanden"));
            }
			return lagervariantenList;
		}

		// Lagereinzelobjekte zum gewünschten LagerObjektID's erzeugen
		protected void ErmittleLEOList(int lagervarianteID)
		{            
            // Only LEOs without fapid at the stock variant's variant and place are taken, ordered
            // by fpMenge descending. The IDs are read first and the reader is disposed before the
            // LagerEinzelobjekt objects are built.
            int leoID;
            IList lagerObjektIDs = new ArrayList();
            this.LEOList.Clear();
            try
            {
                IDataReaderEx dr = this.dbConn.getResultReaderEx("SELECT DISTINCT leo.LagerObjektID " 
                    + "FROM lagervariante lv JOIN lagereinzelobjekte leo ON "
                    + "leo.VariantenID=lv.VariantenID AND "
                    + "leo.LagerplatzID=lv.LagerplatzID AND leo.fapid IS NULL "
                    + "WHERE lv.LagerVarianteID=" + lagervarianteID
                    + " ORDER BY leo.fpMenge DESC");
                try
				{
                    while (dr.Read())
					{
                            leoID = dr.GetInt32(0);
                            lagerObjektIDs.Add(leoID);
					}
				}
				finally
				{
					dr.Dispose();
				}
            }
			catch(Exception)
			{
        			throw new ApplicationException(Sprachtools.Translate("Es wurde kein Lagereinzelobjekt zu den angegebenen Parametern gefunden."));
			}

			LagerEinzelobjekt leo;
            foreach (int lagerobjektID in lagerObjektIDs)
			{
				leo = new LagerEinzelobjekt(lagerobjektID);
				LEOList.Add(leo);
			}
		}

		// Ermittelt den Gesamtbestand (Summierung der fpMenge im Lagereinzelobjekt)
		protected decimal GesamtBestand(int variantenID, int lagerplatzID)
		{
            //Als Wert kommt der Wert aus den Lagereinzelobjekten!
            IList list = dbConn.getSingleColumn_Raw("SELECT SUM(fpMenge) FROM Lagereinzelobjekte WHERE VariantenID=" + variantenID + " AND fapid IS NULL AND LagerplatzID=" + lagerplatzID);
            // A null or empty result yields 0; otherwise the first value goes through
            // DbTools.ToDecimal.
            if (list != null && list.Count > 0)
            {
                return DbTools.ToDecimal(list[0]);
            }
            else
            {
                return 0;
            }
		}
        
		// Setzt die Inventursperre in der Lagervariante
		protected void  Inventursperre(int lagervarianteID)
        {
            // Sets bInventur to 1 for one stock variant, the same flag Save sets in bulk and
            // Selektion filters on.
            try
            {
                // Update in LagerVariante: Inventursperre!
                dbConn.UpdateValues("LagerVariante lv", "lv.LagerVarianteID =" + lagervarianteID,
                    new Parameter("bInventur", 1));
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Setzen des Inventurflags aufgetreten."));
			}
        }
        
        //Lösch-InventurflagTrigger

        public void LöschenFlags(int invid)
        {
            // Clears bInventur, in its own transaction, for every stock variant matched by variant
            // and place to an InventurVariante of the given inventory. It depends on those rows,
            // so it has to run before Delete removes them.
            try
            {
                this.dbConn.BeginTransaction();

                dbConn.nonquery("UPDATE lagervariante lv, inventurvariante iv SET lv.bInventur=0 WHERE lv.VariantenID=iv.VariantenID AND lv.LagerplatzID=iv.LagerplatzID AND iv.InventurID=" + invid);

                this.dbConn.Commit();
            }
            catch (Exception)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der LagerVariantenID's zur Inventur#{0} aufgetreten.", AktInventur.InventurID));
            }
        }
        #endregion delete

        #region Löschen

        // Löscht eine Inventur
        public void Delete()
        {         
            // Removes only the InventurVariante rows of AktInventur; bInventur flags and
            // reststuecke InventurIDs are left as they are.
            try
            {
                this.dbConn.BeginTransaction();

                this.dbConn.nonquery("DELETE FROM InventurVariante WHERE InventurID=" + this.AktInventur.InventurID);

                this.dbConn.Commit();
                this.modified = false;
            }
            catch(Exception e)
            {
                this.dbConn.Rollback();
                throw e;
            }
        }

        // Setzt das bearbeitete Flag
		public void SetModified()
		{
			this.modified = true;
		}

		// Fragt das bearbeitete Flag ab
		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		#endregion

		// Lade InventurVariante
        public void Auflisten(User user, int InventurID)
        {
            // Switches this instance to the given user and connection before loading.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            // Rows with aKommentar 'druck' are skipped. Under SQL comparison a NULL aKommentar
            // does not satisfy <> either, so those rows are skipped too. Remaining IDs are
            // appended without clearing the list, so repeated calls add them again.
            IList ivID = dbConn.getmore("select InventurVarianteID from InventurVariante where InventurID=" + InventurID + " and aKommentar <> 'druck'"); //Überschreibphase //ohne Kommentar ist Überschreibphase

            InventurVariante iv;
            foreach (IList tlist in ivID)
            {
                iv = new InventurVariante(this.user, int.Parse(tlist[0].ToString()));
                this.inventurVarianteList.Add(iv);
            }
        }
        // nimmt die alle Artikel in Inventurzugriff auf, bei denen ist und soll gleich 0 ist,
        // soll = [Lagerbestand + Unterlagerbestand] oder Fehlerbestand

        public void SaveNichtbestandArtikel()
        {
            // Reads the base article flags and total quantity for each variant into fields, then
            // gives every stock variant found by ErmittleLagerbereich an InventurVariante. This
            // happens only when stock keeping is on, place management is off and fpGesamtmenge is
            // 0; e.g. those values with two stock variants yield two records. No transaction is
            // opened here.
            foreach (IList ar in ArtikelIDNullbestandList)
            {
                int VariantenID = int.Parse(ar[0].ToString());


                try
                {
                    using (IDataReaderEx dr = this.dbConn.getResultReaderEx("select b.bBestandfuehrung as bestand, " +
                                                                "b.bLagerplatzfuehrung as platz, " +
                                                                "v.fpGesamtmenge as menge " +
                                                                "from Basisartikel b, Varianten v " +
                                                                "where v.BasisartikelID = b.BasisartikelID " +
                                                                "and v.VariantenID =" + VariantenID))
                    {
                        // A missing variant throws here, and the catch below rethrows it with the
                        // same message.
                        if (!(dr.Read()))
                        {
                            throw new ApplicationException(Sprachtools.Translate("Fehler bei Lesen aus dem Basisartikel zu Variante#{0} aufgetreten.", VariantenID));
                        }

                        lagerplatzfuehrung = dr.GetBoolean("platz");
                        bestandsfuehrung = dr.GetBoolean("bestand");
                        gesamtmenge = dr.GetDecimal("menge");
                    }
                }
                catch (Exception)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler bei Lesen aus dem Basisartikel zu Variante#{0} aufgetreten.", VariantenID));
                }

                this.ErmittleLagerbereich(VariantenID);

                foreach (int lagervarianteid in LagerVarianteIDList)
                {
                    if (this.bestandsfuehrung == true && this.lagerplatzfuehrung == false && gesamtmenge == 0)
                    {
                        new InventurVariante(this.AktInventur, VariantenID, lagervarianteid);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the places of all free LEOs of the variant and keeps only those equal to
        /// standardwareneingangid or standardinventurlagerid, adding each once to lagerplatzIDList.
        /// </summary>
        private void AbfrageNachStandardlager(int variantenID)
        {
            //suche nach artikel ohne einzelobjekt
            try
            {
                IDataReaderEx dr = this.dbConn.getResultReaderEx("select LagerplatzID from Lagereinzelobjekte where fapid IS NULL and VariantenID=" + variantenID);
                try
                {
                    while (dr.Read())
                    {
                        int standardlagerid = dr.GetInt32("LagerplatzID");
                        if ((standardlagerid == InventurAuswahl.standardwareneingangid) || (standardlagerid == InventurAuswahl.standardinventurlagerid))
                        {
                            if (!lagerplatzIDList.Contains(standardlagerid))
                            {
                                lagerplatzIDList.Add(standardlagerid);
                            }
                        }
                    }
                }
                finally
                {
                    dr.Dispose();
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln des Lagerplatzes aufgetreten."));
            }
        }

        /// <summary>
        /// Löscht den InventurFlag der angegebenen InventurVariante ID von lagerVariante
        /// </summary>
        /// <param name="user">aktiver user</param>
        /// <param name="ivid">Inventurvariante ID</param>
        public static void LöscheEinzelFlag(User user, int ivid)
        {
            // Only the first stock variant that shares variant and place with the InventurVariante
            // is used. If none exists, lvid stays 0 and nothing changes. Unlike LöschenFlags, this
            // runs without its own transaction.
            int lvid = 0;
            DB_Connection myConn = user.Datenbankverbindung;
            using (IDataReaderEx dr = myConn.getResultReaderEx("SELECT lv.LagerVarianteID FROM InventurVariante iv,LagerVariante lv WHERE lv.VariantenID=iv.VariantenID AND lv.LagerplatzID=iv.LagerplatzID AND iv.InventurVarianteID=" + ivid))
            {
                if (dr.Read())
                {
                    lvid = dr.GetInt32("LagerVarianteID");
                }
            }
            if (lvid > 0)
            {
                try
                {
                    myConn.UpdateValues("LagerVariante", "LagerVarianteID=" + lvid, 
                    new Parameter("bInventur", false));
                }
                catch (Exception)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des InventurFlags aufgetreten."));
                }
            }
        }

        #endregion
                /// <summary>
                /// Criterion fragment from the last Selektion call; it keeps its value when
                /// AuswahlArt matches no case.
                /// </summary>
                public string query;
                /// <summary>
                /// Left joins added once by a Warengruppe or Lieferant pass and kept for all later
                /// passes on this instance.
                /// </summary>
                public string joinStringWarengruppe;
                public string joinStringLieferant;
                /// <summary>
                /// Rebuilt by each Selektion call and also used in the query for variants without a
                /// stock variant.
                /// </summary>
                public string whereString;
                public string notString;
		public string Artikelnummer;
		public string Bezeichnung;
        public decimal ISTWert;
        public decimal Differenz;
        public decimal SollWert;
        public decimal SollMenge;
        public decimal IstMenge;
    }
}
