/*
 * Turns search settings into one SQL select string for business partners in table Kunden, aliased
 * k. The setters check their input, rejecting nulls and negative IDs. GetQueryString first builds
 * the where clause from the responsible ID, search field and text, partner type, status and
 * archive flag. It then builds the select list from the constructor's result columns and adds the
 * joins each option needs. When a category other than the root is set, it combines two selects,
 * one matching contact categories and one matching partner categories, with union.
 */
namespace GeschäftspartnerModul.Suche
{
    using System;
    using System.Data.OleDb;
    using DatabaseLibrary.Base;
    using DatabaseLibrary.Dal;
    using WindowsControlLibrary.Globalization;

    using WindowsControlLibrary;
using FiBuModul.Base;
    using WindowsControlLibrary.AnschriftControls;
    using WindowsControlLibrary.KategorienControls;

    public class GeschäftspartnerSuche
    {
        /// <summary>
        /// Defaults to *, the value GetQueryString treats as no text search when deciding whether
        /// to add the contact joins.
        /// </summary>
        private string suchtext = "*";
        /// <summary>
        /// Beides adds no supplier filter in GetQueryString; only Hersteller and Lieferant narrow
        /// the result.
        /// </summary>
        private LieferantenTyp lieferantenTyp = LieferantenTyp.Beides;
        private GeschäftspartnerTyp geschäftspartnerTyp = GeschäftspartnerTyp.Kein;
        private GeschäftspartnerSuchfelder geschäftspartnerSuchfelder;
        private Kategorie kategorie;
        /// <summary>
        /// Columns for the select list, set once by the constructor and used in the order given.
        /// </summary>
        private TableColumn[] resultColumns;
        private bool interessenten;
        private bool kunden;
        private bool lieferanten;
        /// <summary>
        /// Zero by default. The setter rejects negative values, and the value enters the where
        /// clause only when DatensatzToolkit.IsValidID accepts it.
        /// </summary>
        private int betreuerID;
        private bool archivEinbeziehen;

        public bool ArchivEinbeziehen
        {
            get { return this.archivEinbeziehen; }
            set { this.archivEinbeziehen = value; }
        }

        public int BetreuerID
        {
            get { return this.betreuerID; }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(Sprachtools.Translate("value"));
                }

                this.betreuerID = value;
            }
        }

        public GeschäftspartnerTyp GeschäftspartnerTyp
        {
            get { return this.geschäftspartnerTyp; }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(Sprachtools.Translate("value"));
                }

                this.geschäftspartnerTyp = value;
            }
        }

        public LieferantenTyp LieferantenTyp
        {
            get { return this.lieferantenTyp; }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(Sprachtools.Translate("value"));
                }

                this.lieferantenTyp = value;
            }
        }

        public bool Interessenten
        {
            get { return this.interessenten; }
            set { this.interessenten = value; }
        }

        public bool Kunden
        {
            get { return this.kunden; }
            set { this.kunden = value; }
        }

        public bool Lieferanten
        {
            get { return this.lieferanten; }
            set { this.lieferanten = value; }
        }

        public string Suchtext
        {
            get { return this.suchtext; }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(Sprachtools.Translate("suchText"));
                }

                this.suchtext = value;
            }
        }

        public GeschäftspartnerSuchfelder GeschäftspartnerSuchfelder
        {
            get { return this.geschäftspartnerSuchfelder; }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(Sprachtools.Translate("value"));
                }

                this.geschäftspartnerSuchfelder = value;
            }
        }

        public Kategorie Kategorie
        {
            get { return this.kategorie; }
            set { this.kategorie = value; }
        }

        /// <summary>
        /// params lets callers list ResultColumns fields directly; an explicit null array throws,
        /// while an empty array is accepted.
        /// </summary>
        public GeschäftspartnerSuche(params TableColumn[] resultColumns)
        {
            if (resultColumns == null)
            {
                throw new ArgumentNullException(
                    Sprachtools.Translate("resultColumns"));
            }

            this.resultColumns = resultColumns;
        }

        /// <summary>
        /// Builds and returns the query. It also writes * into Suchtext when Suchtext is empty, and
        /// that change stays on the object. Throws ZephirIllegalOperationException when the search
        /// field matches none of the options handled below.
        /// </summary>
        public string GetQueryString()
        {
            // Every later filter is appended with a leading and, so the responsible-ID filter ends
            // with its own trailing and instead; the search-field condition must come right after
            // it.
            string where = "where ";
            if (DatensatzToolkit.IsValidID(this.BetreuerID))
            {
                where += "betreuerID=" + this.BetreuerID + " and ";
            }

            // An empty text becomes *, which also keeps the contact joins further down from being
            // added for an empty search.
            if (this.Suchtext == string.Empty)
            {
                this.Suchtext = "*";
            }

            // Each branch passes the columns for the chosen field, together with the search text,
            // to SucheToolkit.GetSuchString. Columns prefixed ap and aa need the contact and
            // contact-address joins that are added further down.
            if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.AlleFelder)
            {
                where +=
                    SucheToolkit.GetSuchString(
                        new string[]
							{
								"k.aFirm1", 
								"k.aFirm2", 
								"k.Nummer", 
								"k.aMatchCode", 
								"a.aOrt", 
								"a.aPLZ", 
								"a.aStrasse", 
								"a.aBundesland", 
								"l.aLandname", 
								"k.aMobil", 
								"k.aMobilVorw", 
								"concat(k.aMobilVorw,k.aMobil)", 
								"k.aTelefonVorw", 
								"k.aTelefon", 
								"concat(k.aTelefonVorw,k.aTelefon)", 
								"k.aFaxVorw", 
								"k.aFax", 
								"concat(k.aFaxVorw,k.aFax)", 
								"ap.aVorw", 
								"ap.aTelefon", 
								"concat(ap.aVorw,ap.aTelefon)", 
								"ap.aFaxVorw", 
								"ap.aFax", 
								"concat(ap.aFaxVorw,ap.aFax)", 
								"ap.aHandyVorw", 
								"ap.aHandy", 
								"concat(ap.aHandyVorw,ap.aHandy)", 
								"ap.aFirmbez1", 
								"ap.aFirmbez2", 
								"ap.aname", 
								"ap.avname", 
								"aa.aOrt", 
								"aa.aPLZ", 
								"aa.aStrasse", 
								"aa.aBundesland"
							}, 
						this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Nummer)
            {
                where += SucheToolkit.GetSuchString(
                    new string[] {"k.Nummer"}, 
                    this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Firma)
            {
                where += SucheToolkit.GetSuchString(
                    new string[] {"k.aFirm1", "k.aFirm2", "ap.aFirmbez1", "ap.aFirmbez2"},
                    this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Ort)
            {
                where += SucheToolkit.GetSuchString(new String[] { "a.aOrt", "aa.aOrt" }, Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.PLZ)
            {
                where += SucheToolkit.GetSuchString(
                    new string[] {"a.aPLZ", "aa.aPLZ"},
                    this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Straße)
            {
                where += SucheToolkit.GetSuchString(
                    new string[] {"a.aStrasse", "aa.aStrasse"}, 
                    this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Bundesland)
            {
                where +=
                    SucheToolkit.GetSuchString(
                        new string[] { "a.aBundesland", "aa.aBundesland" }, 
                        this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Land)
            {
                where +=
                    SucheToolkit.GetSuchString(
                        new string[] {"l.aLandName"}, 
                        this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Ansprechpartner)
            {
                where +=
                    SucheToolkit.GetSuchString(
                        new string[] { "ap.aname", "ap.avname" }, 
                        this.Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Telefonnummer)
            {
                where +=
                    SucheToolkit.GetSuchString(
                        new string[]
							{
								"k.aMobil",
								"k.aMobilVorw",
								"concat(k.aMobilVorw,k.aMobil)",
								"k.aTelefonVorw",
								"k.aTelefon",
								"concat(k.aTelefonVorw,k.aTelefon)",
								"k.aFaxVorw",
								"k.aFax",
								"concat(k.aFaxVorw,k.aFax)",
								"ap.aVorw",
								"ap.aTelefon",
								"concat(ap.aVorw,ap.aTelefon)",
								"ap.aFaxVorw",
								"ap.aFax",
								"concat(ap.aFaxVorw,ap.aFax)",
								"ap.aHandyVorw",
								"ap.aHandy",
								"concat(ap.aHandyVorw,ap.aHandy)",
							},
						Suchtext);
            }
            else if (this.GeschäftspartnerSuchfelder == GeschäftspartnerSuchfelder.Volltext)
            {
                where +=
                    SucheToolkit.GetSuchString(
                        new string[]
	                            {
           							"ap.aname",
									"ap.avname",
									"ConCat(k.aFirm1,' ',k.aFirm2)", 
									"k.Nummer",
									"aMatchCode",
									"a.aOrt",
									"a.aPLZ",
									"a.aStrasse",
									"a.aBundesland",
									"l.aLandname",
									"k.aNotizen",
									"ap.aNotizen",
									"k.aMobil",
									"k.aMobilVorw",
									"concat(k.aMobilVorw,k.aMobil)",
									"k.aTelefonVorw",
									"k.aTelefon",
									"concat(k.aTelefonVorw,k.aTelefon)",
									"k.aFaxVorw",
									"k.aFax",
									"concat(k.aFaxVorw,k.aFax)",
									"ap.aVorw",
									"ap.aTelefon",
									"concat(ap.aVorw,ap.aTelefon)",
									"ap.aFaxVorw",
									"ap.aFax",
									"concat(ap.aFaxVorw,ap.aFax)",
									"ap.aHandyVorw",
									"ap.aHandy",
									"concat(ap.aHandyVorw,ap.aHandy)",
									"ap.aFirmbez1",
									"ap.aFirmbez2",
									"aa.aOrt",
									"aa.aPLZ",
									"aa.aStrasse",
									"aa.aBundesland",
	                           }, 
                        this.Suchtext);
            }
            else
            {
                // Reached for any search field not handled above.
                throw new ZephirIllegalOperationException(
					Sprachtools.Translate("Wählen Sie ein Suchfeld aus.")); 
            }

            // Supplier-only search: filters on eTyp and ignores the Kunden, Lieferanten and
            // Interessenten flags.
            if (this.GeschäftspartnerTyp == GeschäftspartnerTyp.Lieferant)
            {
                where += " and eTyp=" + GeschäftspartnerTyp.Lieferant.ID;

                // Partners marked Beides count as both kinds, so a Hersteller or Lieferant filter
                // also admits them; the result reads, for example,
                // and(k.eLieferantenTyp=<Hersteller ID> or k.eLieferantenTyp=<Beides ID>).
                if (this.LieferantenTyp == LieferantenTyp.Hersteller)
                {
                    where += 
						" and(k.eLieferantenTyp=" 
						+ LieferantenTyp.Hersteller.ID
						+ " or k.eLieferantenTyp=" 
						+ LieferantenTyp.Beides.ID 
						+ ")"; 
                }
                else if (this.LieferantenTyp == LieferantenTyp.Lieferant)
                {
                    where +=
						" and(k.eLieferantenTyp=" 
						+ LieferantenTyp.Lieferant.ID 
						+ " or k.eLieferantenTyp=" 
						+ LieferantenTyp.Beides.ID 
						+ ")";
                }
            }
            else
            {
                // With both flags set this adds and(eTyp=<Kunde ID> or eTyp=<Lieferant ID>); with
                // one flag, only that test; with neither, no type filter.
                if (this.Kunden || this.Lieferanten)
                {
                    where += " and(";
                    if (Kunden)
                    {
                        where += "eTyp=" + GeschäftspartnerTyp.Kunde.ID;
                    }

                    if (Lieferanten)
                    {
                        if (Kunden)
                        {
                            where += " or ";
                        }

                        where += "eTyp="
                            + GeschäftspartnerTyp.Lieferant.ID;
                    }

                    where += ")";
                }

                // Interessenten alone restricts the result to that status. With Kunden or
                // Lieferanten set, an unchecked Interessenten excludes that status and a checked
                // one lets it through; with all three off, no status filter is added.
                if (!this.Kunden && !this.Lieferanten 
                    && this.Interessenten)
                {
                    where += " and eStatus=" 
						+ GeschäftspartnerStatus.Interessent.ID;
                }
                else
                {
                    if (this.Kunden || this.Lieferanten)
                    {
                        if (!this.Interessenten)
                        {
                            where += " and eStatus!=" 
								+ GeschäftspartnerStatus.Interessent.ID;
                        }
                    }
                }
            }

            // Archived partners are excluded unless ArchivEinbeziehen is set.
            if (!this.ArchivEinbeziehen)
            {
                where += " and k.bArchiv=0 ";
            }
            
            // Each result column becomes QualifiedName as Alias followed by a comma; the last
            // comma is removed just below.
            string select = "select ";
            foreach (TableColumn tc in resultColumns)
            {
                select += tc.QualifiedName + " as " + tc.Alias + ",";
            }

            if (select.EndsWith(","))
            {
                select = select.Substring(0, select.Length - 1);
            }
            select += " from Kunden k ";

            // The bonitaet join is added once, as soon as any result column is named
            // fpKreditLimit; break stops a second copy when several columns match.
            foreach (TableColumn tc in resultColumns)
            {
				// Zusatzspalte kreditlimit wird über bonitaetid gejoint
                if (tc.ColumnName == "fpKreditLimit")
                {
                    select += " left join bonitaet bo on bo.BoniID=k.BoniID ";
                    break;
                }
            }
            
			// && binds tighter than ||, so the contact joins are added when the text is not *, or
			// when a category other than the root is set; the contact category query needs alias
			// ap and relies on this. Without archive search, the archive test is appended to the
			// ap join condition, so archived contacts drop out of the left join while their
			// partner rows stay. The group by is added after every other where filter, so it stays
			// last.
			if (this.Suchtext != "*" 
				|| this.Kategorie != null 
				&& this.Kategorie.ID != Kategorie.Root)
            {
				// Zusammenbau der Anspechpartner Teil des Querystrings
                select += 
					" left join Ansprechpartner ap on ap.kundenID=k.kundenID ";

				// ohne Archivsuche
				// darf der Ansprechpartner nicht archiviert sein
				if (!ArchivEinbeziehen)
					select += " AND ap.barchiviert = 0 ";

                // Einbeziehung der Ansprechpartneranschrift
                select += " left join Anschrift aa on ap.anschriftID=aa.anschriftID ";

                where += " group by k.KundenID ";
            }

            // Partner address and country joins, always placed after any bonitaet, contact or
            // category joins and directly before the where clause.
            String queryJoins =
                @"
				left join Anschrift a on k.AnschriftID=a.AnschriftID 
				left join land l on l.landID=a.landID ";

            // Placeholders 0 to 2 take Left, Right and Root. lft>= and rgt<= select the category
            // and every category nested inside it, matched here through contact assignments.
            String categoryQueryAp =
                @"
				join kategorien kat on  kat.lft>={0} and kat.rgt<={1} and kat.root={2} 				
				join Ansprechpartnerkategorienzuordnung apkz on apkz.AnspID=ap.AnspID and apkz.KategorienID=kat.KategorienID ";
            // The same category range, matched through the partner's own category assignments.
            String categoryQueryK =
                @"
				join kategorien kat on  kat.lft>={0} and kat.rgt<={1} and kat.root={2}				
				join KundenKategorienzuordnung agz on agz.KategorienID=kat.KategorienID and k.KundenID=agz.KundenID ";

            string query;
            // Both selects share the same where clause, group by included. Union drops duplicate
            // rows, so a partner matched both through a contact and directly appears once.
            if (this.Kategorie != null && this.Kategorie.ID != Kategorie.Root)
            {
                query = "(" + select
					+ String.Format(
						categoryQueryAp, 
						this.Kategorie.Left,
						this.Kategorie.Right,
						this.Kategorie.Root)
					+ queryJoins
                    + where
					+ ")"
                    + "union("
                    + select 
					+ String.Format(
						categoryQueryK,
						this.Kategorie.Left,
						this.Kategorie.Right,
						this.Kategorie.Root)
					+ queryJoins
                    + where
                    + ")";
            }
            else
            {
                // With no category, or with the root category, the query is one select with the
                // address joins and the where clause.
                query = 
					select + queryJoins + where;
            }

            return query;
        }
    }
}
