/*
 * Shows a touch-friendly agenda of scheduled operations for released production orders whose dates
 * overlap a from/to window, optionally narrowed by order text, work area and overdue items. Every
 * filter change, the day buttons, the search dialog and an optional timer all end in MaskenLaden,
 * which rebuilds one SQL UNION query from the fields vonDatum, bisDatum, wb, the search text and
 * the overdue checkbox. The query always reads the detailed schedule, and adds the coarse or
 * calendar-week schedule depending on the PPS settings. MaskenLaden then fills lvAgenda, inserting
 * an empty separator row between orders. Date handlers compare the two pickers and roll back
 * invalid input, and isLoading keeps them quiet while Init sets the defaults.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace Terminal.Steuerelemente
{
	/// <summary>
	/// Form without its own record: it only queries and displays, and double-clicking a row opens
	/// the order overview dialog for that row's order ID.
	/// </summary>
	public class AgendaFormTerminal : WindowsControlLibrary.Base.ZephirBaseForm2
	{
        /// <summary>
        /// Start of the date window: rows must end on or after this date, and rows ending before it
        /// are drawn in red.
        /// </summary>
        DatabaseLibrary.ZephirDate vonDatum;
        /// <summary>
        /// End of the date window: rows must start on or before this date. It moves together with
        /// vonDatum under the day buttons, so the window length stays constant.
        /// </summary>
        DatabaseLibrary.ZephirDate bisDatum;

        /// <summary>
        /// Selected work area, or null for all. When set, MaskenLaden switches the work-area joins
        /// from LEFT to INNER and restricts them to the selected area's lft/rgt range.
        /// </summary>
        PPS.Organisationseinheiten.Werkbereich wb;
        /// <summary>
        /// Row cursor for the up/down scroll buttons. It is kept across reloads and clamped to the
        /// current item count on every click.
        /// </summary>
        int vlvIndex;

        private PPS.Einrichtung.PPSEinrichtung ppseinrichtung;
        /// <summary>
        /// Loads the PPS settings on first access and reuses the same object for the rest of the
        /// form's life. Each reload reads GrobTerminierung and KwTerminierung from it to decide
        /// which extra schedule tables join the UNION.
        /// </summary>
        private PPS.Einrichtung.PPSEinrichtung aktPPSEinrichtung
        {
            get
            {
                if (this.ppseinrichtung == null)
                {
                    this.ppseinrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
                }

                return this.ppseinrichtung;
            }
        }

        /// <summary>
        /// Container that owns timer1, so disposing it in Dispose also stops and releases the
        /// timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbListe;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer timer1;
        private WindowsControlLibrary.BaseControls.ZephirButton buHeute;
        private WindowsControlLibrary.BaseControls.ZephirButton buVor;
        private WindowsControlLibrary.BaseControls.ZephirButton buNach;
        private System.Windows.Forms.Panel panelScroll;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.Button upButton;
        /// <summary>
        /// Cells are filled through each header's Index, which is the position in the Columns
        /// collection and not the display order. User column reordering (AllowColumnReorder)
        /// therefore does not mix up the cell contents.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAgenda;
        private System.Windows.Forms.ColumnHeader chFaNr;
        private System.Windows.Forms.ColumnHeader chTechNr;
        private System.Windows.Forms.ColumnHeader chTechBez;
        private System.Windows.Forms.ColumnHeader chTechNr2;
        private System.Windows.Forms.ColumnHeader chNummer2;
        private System.Windows.Forms.ColumnHeader chZeichnungNr;
        private System.Windows.Forms.ColumnHeader chAG;
        private System.Windows.Forms.ColumnHeader chAGNummer;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chDatumEnde;
        private System.Windows.Forms.ColumnHeader chWerkbereich;
        private WindowsControlLibrary.BaseControls.ZephirButton buSuche;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel2;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFA;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbTimer;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbUeberfällig;
        private WindowsControlLibrary.BaseControls.ZephirButton buSuchen;
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtBis;
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtVon;
        private PPS.Organisationseinheiten.OrganisationseinheitPicker ucWerkbereich;
        /// <summary>
        /// On-screen keyboard docked under the list; Init binds it to tbAuftrag, and the focus and
        /// leave handlers show and hide it.
        /// </summary>
        private TastaturPanel tastaturPanel1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAuftrag;
        private WindowsControlLibrary.BaseControls.ZephirButton buBeenden;
        private System.Windows.Forms.ColumnHeader chKunde;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbTastatur;
        private System.Windows.Forms.ColumnHeader chBelegnummer;
        private System.Windows.Forms.ColumnHeader chStückzahl;

        /// <summary>
        /// Passes the two PPS license types and a fixed string to the base form, then does all
        /// setup in Init.
        /// </summary>
        public AgendaFormTerminal() : 
            base(new CallaTia.LizenzTyp[] {
                    CallaTia.LizenzTyp.PPSBasis, 
                    CallaTia.LizenzTyp.PPSMaschinendaten}, 
                "80")
        {
            this.Init();
        }

        /// <summary>
        /// Order matters here: controls are created first. Without a current user the method stops,
        /// leaving an empty form with no database access. Otherwise the base is initialised, which
        /// provides dbConn and isLoading, before any query runs.
        /// </summary>
        private void Init()
        {
            this.InitializeComponent();

            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.PPS;
            InitZephirBaseClass(null, null, false);
            // Set while defaults are written to the date pickers, so dtVon_ContentChanged and
            // dtBis_ContentChanged return early instead of validating and reloading for each
            // value.
            this.isLoading = true;
            // The base toolbar is hidden; this form uses its own buttons in panel1 instead.
            this.toolStripBase.Visible = false;

            // Sprache setzen
            string lang = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
            this.dtBis.CustomFormat = lang;
            this.dtVon.CustomFormat = lang;
            // Pickers and the work-area picker get a larger font and 30-pixel buttons so they can
            // be operated by touch.
            this.dtVon.Size = new System.Drawing.Size(140, 30);
            this.dtVon.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.dtVon.ButtonSuche.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dtBis.Size = new System.Drawing.Size(140, 30);
            this.dtBis.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.dtBis.ButtonSuche.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ucWerkbereich.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular);
            this.ucWerkbereich.SuchenButton.Width = 30;
            this.ucWerkbereich.SuchenButton.Height = 30;
            this.ucWerkbereich.SuchenButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // The window starts at the database server's date, not the local clock, and spans two
            // days. For example, a server date of the 10th gives a window from the 10th to the
            // 11th.
            this.vonDatum = (DatabaseLibrary.ZephirDate)dbConn.GetDate();
            this.bisDatum = vonDatum.AddDays(1);
            this.ucWerkbereich.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.Werkbereich;
            // Switches the picker into its terminal mode; StrukturTyp limits it to work areas,
            // which the selection handler then casts to Werkbereich.
            this.ucWerkbereich.Terminal = true;
            this.buSuchen.Image = WindowsControlLibrary.SpecialControls.ZephirSuchButton.SuchImage;
            this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbUeberfällig.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbTastatur.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buHeute.Focus();
            // The window starts on the current date, so the step-back button starts disabled.
            buVor.Enabled = false;
            // Overrides the designer's 1000 ms interval; the timer only runs while cbTimer is
            // checked.
            timer1.Interval = 300000; // Refresh alle 5 Minuten
            // Defaultwerte setzen
            dtVon.ZephirValue = vonDatum;
            dtVon.ButtonSuche.Width = 30;
            dtVon.ButtonSuche.Height = 30;
            dtBis.ZephirValue = bisDatum;
            dtBis.ButtonSuche.Width = 30;
            dtBis.ButtonSuche.Height = 30;
            // Lets the focus handler open the on-screen keyboard when the order field is entered.
            this.GotFocusHandlerInstallieren(this.tbAuftrag, this.tbAuftrag_GotFocus);
            this.tastaturPanel1.TextBox = this.tbAuftrag;
            // First load with the still-empty order text, done while isLoading is still true so
            // the date handlers stay silent.
            MaskenLaden(tbAuftrag.Text);

            this.isLoading = false;
        }

        /// <summary>
        /// Opens the keyboard panel on focus only when cbTastatur is checked. An already visible
        /// panel is left as is; tbAuftrag_Leave hides it again.
        /// </summary>
        void tbAuftrag_GotFocus(object sender, EventArgs e)
        {
            if (!this.tastaturPanel1.Visible)
            {
                this.tastaturPanel1.Visible = this.cbTastatur.Checked;
            }
        }

        /// <summary>
        /// Rebuilds the whole list from the database: clears lvAgenda, assembles the search
        /// condition and the UNION query, then reads the rows in order of order ID and position
        /// number. Called with the current order text after every filter change, so a new filter
        /// always shows fresh data rather than filtering what is already loaded.
        /// </summary>
        private void MaskenLaden(string auftrag)
        {
            lvAgenda.Items.Clear();

            StringBuilder sbSQL = new StringBuilder();
            string sqlSuche = "";

            // The lower-case copy is only used to detect type letters; the general search below
            // still uses the text exactly as typed.
            string auftragKlein = auftrag.ToLower();
            // Strips the letters f, l, u and a to leave the bare order number. For example, "FA
            // 4711" becomes "fa 4711", then " 4711", and after Trim "4711". An input made only of
            // these letters falls back to "*".
            string auftrag2 = auftragKlein.Replace("f", "").Replace("l", "").Replace("u", "").Replace("a", "").Trim();
            if (auftrag2 == "") auftrag2 = "*";
            int artZaehler = 0;

            // Default tail when no type letter was found: it only closes the two opening
            // parentheses, without a type condition.
            string artenString = "))";

            // Fertigungsaufträge und Arbeitsgang erhalten
            if (auftragKlein.IndexOf("f") > -1)
            {
                artenString = ")AND(fa.eArt=0))";
                artZaehler++;
            }

            // Lageraufträge und Arbeitsgang erhalten
           
            if (auftragKlein.IndexOf("l") > -1)
            {
                artenString = ")AND(fa.eArt=1))";
                artZaehler++;
            }

            // Unteraufträge und Arbeitsgang erhalten
         
            if (auftragKlein.IndexOf("u") > -1)
            {
                artenString = ")AND(fa.eArt=2))";
                artZaehler++;
            }


            // With fewer than two type letters the condition takes the shape ((A)OR(B)tail). Here
            // A is the general search over four columns and B is the order-number search with the
            // stripped number. For "f12" this gives ((A)OR(B)AND(fa.eArt=0)). Because SQL binds
            // AND tighter than OR, a row matches on A alone or on B with order type 0.
            if (artZaehler < 2)
            {
                sqlSuche += "((";
            }

            // The general search uses the raw text over order number, technology number,
            // technology description and drawing number.
            sqlSuche += WindowsControlLibrary.SucheToolkit.GetSuchString(
                    new string[] { "fa.aAuftragnummer", "tech.aTechnologienummer", "tech.aBezeichnung", "fa.aZeichnungsNummer" }, auftrag);

            if (artZaehler < 2)
            {
                sqlSuche += ")OR(" +
                            WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "fa.aAuftragnummer" }, auftrag2) +
                            artenString;
            }

            string joinSql = "";

            // With a work area chosen, the inner joins keep only operations whose area lies inside
            // the chosen node's lft/rgt range, that is the node itself and everything nested under
            // it. Operations without an area drop out.
            if (wb != null)
            {
                joinSql += " JOIN Werkbereich wb ON wb.werkbereichid=ag.werkbereichid " +
                    " JOIN bereiche b ON wb.werkbereichid= b.werkbereichid " +
                    "AND b.lft >= (SELECT lft FROM Bereiche WHERE BereicheID=" + wb.BereichID.ToString() + ") " +
                    "AND b.rgt <= (SELECT rgt FROM Bereiche WHERE BereicheID=" + wb.BereichID.ToString() + ") ";
            }
            else
            {
                // Without a work area, the LEFT joins keep operations that have no area; their
                // Werkbereich column is then null.
                joinSql +=
                    "LEFT JOIN Werkbereich wb ON wb.werkbereichid=ag.werkbereichid " +
                    "LEFT JOIN bereiche b ON wb.werkbereichid= b.werkbereichid";
            }

            // First branch, the detailed schedule (terminierterag). It includes only positions not
            // yet finished, of orders in status Eingesteuert. The order number is prefixed with
            // the type abbreviation for eArt 0, 1 and otherwise. "begonnen" is 1 when an actual
            // quantity exists or any time-recording row does. "Rot" is 1 when the operation ends
            // before the window start. Customer names from several document assignments are joined
            // into one comma-separated field.
            sbSQL.Append(
                @" SELECT fa.auftragid AS ID, " +
                @" CONCAT(IF(fa.eart = 0, """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag.Kürzel + @" "", IF(fa.eart = 1,""" + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.Kürzel + @" "", """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag.Kürzel + @" ""))," +
                @"fa.aauftragnummer) AS Nummer," +
                @"tech.atechnologienummer,tech.abezeichnung AS TechBez, v.abeschr AS TechBez2, " +
                @"v.aartikelnummer2 AS ArtNr2, fap.positionid AS fapid, ek.belegnummer AS Belegnummer, " +
                @"fa.azeichnungsnummer AS ZeichnungNr, fap.aPositionsNummer AS PositionsNummer, " +
                @"ag.abezeichnung, " +
                @"tag.dateStart AS Startdatum, tag.dateende AS Endedatum, " +
                @"b.aBez AS Werkbereich," +
                @"IF(fap.fpIstmenge > 0.000 OR (fzf.positionid IS NOT NULL) , 1, 0) AS begonnen, " +
                @"IF(DATE(tag.dateende) <" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) + @", 1, 0) AS Rot, " +
                @"GROUP_CONCAT(DISTINCT k.afirm1 ORDER BY k.afirm1 ASC SEPARATOR ', ') as kunde, " +
                @"fap.fpSollmenge AS Sollmenge, fap.fpIstmenge AS Istmenge, ek.belegid AS BelegID " +
                @"FROM terminierterag " +
                @" tag " +
                @"INNER JOIN fertigungsauftragsposition fap ON tag.fapid = fap.positionid AND fap.eStatus != " + ((int)PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Fertiggestellt) + " " +
                @"INNER JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid " +
                @"INNER JOIN fertigungsauftrag fa ON fa.auftragid = tag.auftragid AND fa.eStatus = " + ((int)WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert) + " " +
                @"LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid=fa.auftragid " +
                @"LEFT JOIN einkaufbeleg ek ON ek.belegid=fbz.WaWiBelegID " +
                @"LEFT JOIN kunden k ON k.kundenid=fbz.kundenid " +
                @" INNER JOIN technologie tech ON tech.technologieid = fa.technologieid ");

            sbSQL.Append(
                @"INNER JOIN varianten v ON v.technologieid=fa.originaltechnologieid ");
            sbSQL.Append(joinSql);
            // Overlap test between the operation and the window. With a window from the 10th to
            // the 11th, an operation from the 8th to the 10th is included, and one from the 12th
            // to the 14th is not.
            sbSQL.Append(" LEFT JOIN fertigungsauftragpositionzeiterfassung fzf ON " +
                " fzf.positionid = tag.fapid " +
                @"WHERE (DATE(tag.dateende) >=" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) +
                @" AND DATE(tag.dateStart) <= " + DatabaseLibrary.DbTools.DateToDBValue(bisDatum) + ") AND ");
            sbSQL.Append(sqlSuche);
            // Grouping by position collapses the extra rows produced by several document, customer
            // or time-recording joins into one row per operation.
            sbSQL.Append(" GROUP BY fap.positionid");

            // Adds the coarse schedule or, if that is off, the week schedule as a second SELECT;
            // coarse scheduling wins when both settings are on. Every UNION branch must list the
            // same columns in the same order as the first one, because the reader accesses them by
            // the first branch's aliases.
            if (aktPPSEinrichtung.GrobTerminierung)
            {
                sbSQL.Append(
                    @" UNION " +
                    @" SELECT fa.auftragid AS ID, " +
                    @" CONCAT(IF(fa.eart = 0, """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag.Kürzel + @" "", IF(fa.eart = 1,""" + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.Kürzel + @" "", """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag.Kürzel + @" ""))," +
                    @"fa.aauftragnummer) AS Nummer," +
                    @"tech.atechnologienummer,tech.abezeichnung AS TechBez, v.abeschr AS TechBez2, " +
                    @"v.aartikelnummer2 AS ArtNr2, fap.positionid AS fapid, ek.belegnummer AS Belegnummer, " +
                    @"fa.azeichnungsnummer AS ZeichnungNr, fap.aPositionsNummer AS PositionsNummer, " +
                    @"ag.abezeichnung, " +
                    @"gtp.dateStart AS Startdatum, gtp.dateende AS Endedatum, " +
                    @"b.aBez AS Werkbereich," +
                    @"IF(fap.fpIstmenge > 0.000 OR (fzf.positionid IS NOT NULL) , 1, 0) AS begonnen, " +
                    @"IF(DATE(gtp.dateende) <" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) + @", 1, 0) AS Rot, " +
                    @"GROUP_CONCAT(DISTINCT k.afirm1 ORDER BY k.afirm1 ASC SEPARATOR ', ') as kunde, " +
                    @"fap.fpSollmenge AS Sollmenge, fap.fpIstmenge AS Istmenge, ek.belegid AS BelegID " +
                    @"FROM grobterminierungposition " +
                    @" gtp " +
                    @"INNER JOIN fertigungsauftragsposition fap ON gtp.fapid = fap.positionid" +
                    @" AND fap.eStatus != " + ((int)PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Fertiggestellt) + " " +
                    @"INNER JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid " +
                    @"INNER JOIN fertigungsauftrag fa ON fa.auftragid = gtp.auftragid" +
                    @" AND fa.eStatus = " + ((int)WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert) + " " +
                    @"LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid=fa.auftragid " +
                    @"LEFT JOIN einkaufbeleg ek ON ek.belegid=fbz.WaWiBelegID " +
                    @"LEFT JOIN kunden k ON k.kundenid=fbz.kundenid " +
                    @" INNER JOIN technologie tech ON tech.technologieid = fa.technologieid ");

                sbSQL.Append(
                    @"INNER JOIN varianten v ON v.technologieid=fa.originaltechnologieid ");
                sbSQL.Append(joinSql);
                sbSQL.Append(" LEFT JOIN fertigungsauftragpositionzeiterfassung fzf ON " +
                    " fzf.positionid = gtp.fapid" +
                    " WHERE (DATE(gtp.dateende) >=" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) +
                    @" AND DATE(gtp.dateStart) <= " + DatabaseLibrary.DbTools.DateToDBValue(bisDatum) + ") " +
                    @"AND ");
                sbSQL.Append(sqlSuche);
                sbSQL.Append(" GROUP BY fap.positionid");
            }
            else if (aktPPSEinrichtung.KwTerminierung)
            {
                sbSQL.Append(
                    @" UNION " +
                    @" SELECT fa.auftragid AS ID, " +
                    @" CONCAT(IF(fa.eart = 0, """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag.Kürzel + @" "", IF(fa.eart = 1,""" + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.Kürzel + @" "", """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag.Kürzel + @" ""))," +
                    @"fa.aauftragnummer) AS Nummer," +
                    @"tech.atechnologienummer,tech.abezeichnung AS TechBez, v.abeschr AS TechBez2, " +
                    @"v.aartikelnummer2 AS ArtNr2, fap.positionid AS fapid, ek.belegnummer AS Belegnummer, " +
                    @"fa.azeichnungsnummer AS ZeichnungNr, fap.aPositionsNummer AS PositionsNummer, " +
                    @"ag.abezeichnung, " +
                    @"kwpos.dateStart AS Startdatum, kwpos.dateende AS Endedatum, b.aBez AS Werkbereich," +
                    @"IF(fap.fpIstmenge > 0.000 OR (fzf.positionid IS NOT NULL) , 1, 0) AS begonnen, " +
                    @"IF(DATE(kwpos.dateende) <" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) + @", 1, 0) AS Rot, " +
                    @"GROUP_CONCAT(DISTINCT k.afirm1 ORDER BY k.afirm1 ASC SEPARATOR ', ') as kunde, " +
                    @"fap.fpSollmenge AS Sollmenge, fap.fpIstmenge AS Istmenge, ek.belegid AS BelegID " +
                    @"FROM kwterminierungposition " +
                    @" kwpos " +
                    @"INNER JOIN fertigungsauftragsposition fap ON kwpos.fapid = fap.positionid" +
                    @" AND fap.eStatus != " + ((int)PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Fertiggestellt) + " " +
                    @"INNER JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid " +
                    @"INNER JOIN fertigungsauftrag fa ON fa.auftragid = kwpos.auftragid" +
                    @" AND fa.eStatus = " + ((int)WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert) +
                    @" LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid=fa.auftragid " +
                    @"LEFT JOIN einkaufbeleg ek ON ek.belegid=fbz.WaWiBelegID " +
                    @"LEFT JOIN kunden k ON k.kundenid=fbz.kundenid " +
                    @" INNER JOIN technologie tech ON tech.technologieid = fa.technologieid ");

                sbSQL.Append(
                    @"INNER JOIN varianten v ON v.technologieid=fa.originaltechnologieid ");
                sbSQL.Append(joinSql);
                sbSQL.Append(" LEFT JOIN fertigungsauftragpositionzeiterfassung fzf ON " +
                    " fzf.positionid = kwpos.fapid " +
                    @"WHERE (DATE(kwpos.dateende) >=" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) +
                    @" AND DATE(kwpos.dateStart) <= " + DatabaseLibrary.DbTools.DateToDBValue(bisDatum) + ") " +
                    @"AND ");
                sbSQL.Append(sqlSuche);

                sbSQL.Append(" GROUP BY fap.positionid");
            }

            // Overdue mode adds branches with no window condition. Each takes every unfinished
            // operation whose end date lies before the database's current date, so old items
            // appear even when the window is in the future.
            if (cbUeberfällig.Checked)
            {
                // In this block the week schedule is checked before the coarse schedule, the
                // reverse of the order used for the window branches above.
                if (aktPPSEinrichtung.KwTerminierung)
                {
                    sbSQL.Append(
                        @" UNION " +
                        @" SELECT fa.auftragid AS ID, " +
                        @" CONCAT(IF(fa.eart = 0, """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag.Kürzel + @" "", IF(fa.eart = 1,""" + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.Kürzel + @" "", """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag.Kürzel + @" ""))," +
                        @"fa.aauftragnummer) AS Nummer," +
                        @"tech.atechnologienummer,tech.abezeichnung AS TechBez, v.abeschr AS TechBez2, v.aartikelnummer2 AS ArtNr2, fap.positionid AS fapid, ek.belegnummer AS Belegnummer, " +
                        @"fa.azeichnungsnummer AS ZeichnungNr, fap.aPositionsNummer AS PositionsNummer, " +
                        @"ag.abezeichnung, " +
                        @"kwpos.dateStart AS Startdatum, kwpos.dateende AS Endedatum, " +
                        @"b.aBez AS Werkbereich," +
                        @"IF(fap.fpIstmenge > 0.000 OR (fzf.positionid IS NOT NULL) , 1, 0) AS begonnen, " +
                        @"IF(DATE(kwpos.dateende) <" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) + @", 1, 0) AS Rot, " +
                        @"GROUP_CONCAT(DISTINCT k.afirm1 ORDER BY k.afirm1 ASC SEPARATOR ', ') as kunde, " +
                        @"fap.fpSollmenge AS Sollmenge, fap.fpIstmenge AS Istmenge, ek.belegid AS BelegID " +
                        @"FROM kwterminierungposition " +
                        @" kwpos " +
                        @"INNER JOIN fertigungsauftragsposition fap ON kwpos.fapid = fap.positionid" +
                        @" AND fap.eStatus != " + ((int)PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Fertiggestellt) + " " +
                        @"INNER JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid " +
                        @"INNER JOIN fertigungsauftrag fa ON fa.auftragid = kwpos.auftragid" +
                        @" AND fa.eStatus = " + ((int)WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert) +
                        @" LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid=fa.auftragid " +
                        @"LEFT JOIN einkaufbeleg ek ON ek.belegid=fbz.WaWiBelegID " +
                        @"LEFT JOIN kunden k ON k.kundenid=fbz.kundenid " +
                        @" INNER JOIN technologie tech ON tech.technologieid = fa.technologieid " +
                        @"INNER JOIN varianten v ON v.technologieid=fa.originaltechnologieid ");

                    sbSQL.Append(joinSql);

                    sbSQL.Append(" LEFT JOIN fertigungsauftragpositionzeiterfassung fzf ON " +
                        " fzf.positionid = kwpos.fapid " +
                        @"WHERE DATE(kwpos.dateende) < " + DatabaseLibrary.DbTools.DateToDBValue(user.Datenbankverbindung.GetDate()) +
                        @" AND ");
                    sbSQL.Append(sqlSuche);
                    sbSQL.Append(" GROUP BY fap.positionid");
                }
                else if (aktPPSEinrichtung.GrobTerminierung)
                {
                    sbSQL.Append(
                        @" UNION " +
                        @" SELECT fa.auftragid AS ID, " +
                        @" CONCAT(IF(fa.eart = 0, """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag.Kürzel + @" "", IF(fa.eart = 1,""" + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.Kürzel + @" "", """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag.Kürzel + @" ""))," +
                        @"fa.aauftragnummer) AS Nummer," +
                        @"tech.atechnologienummer,tech.abezeichnung AS TechBez, v.abeschr AS TechBez2, " +
                        @"v.aartikelnummer2 AS ArtNr2, fap.positionid AS fapid, ek.belegnummer AS Belegnummer, " +
                        @"fa.azeichnungsnummer AS ZeichnungNr, fap.aPositionsNummer AS PositionsNummer, " +
                        @"ag.abezeichnung, " +
                        @"gtp.dateStart AS Startdatum, gtp.dateende AS Endedatum, " +
                        @"b.aBez AS Werkbereich," +
                        @"IF(fap.fpIstmenge > 0.000 OR (fzf.positionid IS NOT NULL) , 1, 0) AS begonnen, " +
                        @"IF(DATE(gtp.dateende) <" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) + @", 1, 0) AS Rot, " +
                        @"GROUP_CONCAT(DISTINCT k.afirm1 ORDER BY k.afirm1 ASC SEPARATOR ', ') as kunde, " +
                        @"fap.fpSollmenge AS Sollmenge, fap.fpIstmenge AS Istmenge, ek.belegid AS BelegID " +
                        @"FROM grobterminierungposition " +
                        @" gtp " +
                        @"INNER JOIN fertigungsauftragsposition fap ON gtp.fapid = fap.positionid" +
                        @" AND fap.eStatus != " + ((int)PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Fertiggestellt) + " " +
                        @"INNER JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid " +
                        @"INNER JOIN fertigungsauftrag fa ON fa.auftragid = gtp.auftragid" +
                        @" AND fa.eStatus = " + ((int)WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert) + " " +
                        @"LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid=fa.auftragid " +
                        @"LEFT JOIN kunden k ON k.kundenid=fbz.kundenid " +
                        @"LEFT JOIN einkaufbeleg ek ON ek.belegid=fbz.WaWiBelegID " +
                        @" INNER JOIN technologie tech ON tech.technologieid = fa.technologieid " +
                        @"INNER JOIN varianten v ON v.technologieid=fa.originaltechnologieid ");

                    sbSQL.Append(joinSql);
                    sbSQL.Append(" LEFT JOIN fertigungsauftragpositionzeiterfassung fzf ON " +
                        " fzf.positionid = gtp.fapid " +
                        @"WHERE DATE(gtp.dateende) < " + DatabaseLibrary.DbTools.DateToDBValue(user.Datenbankverbindung.GetDate()) +
                        @" AND ");
                    sbSQL.Append(sqlSuche);
                    sbSQL.Append(" GROUP BY fap.positionid");
                }

                // The detailed schedule is always included in overdue mode, whatever the
                // scheduling settings say.
                sbSQL.Append(
                    @" UNION " +
                    @"SELECT fa.auftragid AS ID, " +
                    @" CONCAT(IF(fa.eart = 0, """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag.Kürzel + @" "", IF(fa.eart = 1,""" + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.Kürzel + @" "", """ + WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag.Kürzel + @" ""))," +
                    @"fa.aauftragnummer) AS Nummer," +
                    @"tech.atechnologienummer,tech.abezeichnung AS TechBez, v.abeschr AS TechBez2, " +
                    @"v.aartikelnummer2 AS ArtNr2, fap.positionid AS fapid, ek.belegnummer AS Belegnummer, " +
                    @"fa.azeichnungsnummer AS ZeichnungNr, fap.aPositionsNummer AS PositionsNummer, " +
                    @"ag.abezeichnung, " +
                    @"tag.dateStart AS Startdatum, tag.dateende AS Endedatum, b.aBez AS Werkbereich," +
                    @"IF(fap.fpIstmenge > 0.000 OR (fzf.positionid IS NOT NULL) , 1, 0) AS begonnen, " +
                    @"IF(DATE(tag.dateende) <" + DatabaseLibrary.DbTools.DateToDBValue(vonDatum) + @", 1, 0) AS Rot, " +
                    @"GROUP_CONCAT(DISTINCT k.afirm1 ORDER BY k.afirm1 ASC SEPARATOR ', ') as kunde, " +
                    @"fap.fpSollmenge AS Sollmenge, fap.fpIstmenge AS Istmenge, ek.belegid AS BelegID " +
                    @"FROM terminierterag " +
                    @"tag " +
                    @"INNER JOIN fertigungsauftragsposition fap ON tag.fapid = fap.positionid" +
                    @" AND fap.eStatus != " + ((int)PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Fertiggestellt) + " " +
                    @"INNER JOIN arbeitsgang ag ON ag.arbeitsgangid = fap.komponentenid " +
                    @"INNER JOIN fertigungsauftrag fa ON fa.auftragid = tag.auftragid" +
                    @" AND fa.eStatus = " + ((int)WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert) + " " +
                    @"LEFT JOIN feauftragbelegzuordnung fbz ON fbz.feauftragid=fa.auftragid " +
                    @"LEFT JOIN einkaufbeleg ek ON ek.belegid=fbz.WaWiBelegID " +
                    @"LEFT JOIN kunden k ON k.kundenid=fbz.kundenid " +
                    @" INNER JOIN technologie tech ON tech.technologieid = fa.technologieid " +
                    @"INNER JOIN varianten v ON v.technologieid=fa.originaltechnologieid ");
                sbSQL.Append(joinSql);
                sbSQL.Append(
                    @" LEFT JOIN fertigungsauftragpositionzeiterfassung fzf ON " +
                    " fzf.positionid = tag.fapid" +
                    @" WHERE DATE(tag.dateende) < " + DatabaseLibrary.DbTools.DateToDBValue(user.Datenbankverbindung.GetDate()) +
                    @" AND ");
                sbSQL.Append(sqlSuche);

                sbSQL.Append(" GROUP BY fap.positionid");
            }
            // Sorting by order ID is what the separator logic below relies on. Within an order,
            // positions sort numerically, so position 10 follows 9 rather than 1.
            sbSQL.Append(
                @" ORDER BY ID, CONVERT(PositionsNummer, UNSIGNED)");

            // Any error while querying or reading is reported in a translated message box with the
            // exception text, and the method then returns normally.
            try
            {
                using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx(sbSQL.ToString()))
                {
                    // Zero means no row has been read yet, so no separator goes before the first
                    // order. A new ID triggers an empty row, for example IDs 5, 5, 7 become rows
                    // 5, 5, separator, 7.
                    int aktID = 0;

                    while (reader.Read())
                    {
                        if (aktID != 0 && aktID != reader.GetInt32("ID"))
                        {
                            // The separator has an empty cell for each column and no Tag, which
                            // lvAgenda_ItemActivate uses to ignore it.
                            ListViewItem itemLeer = new ListViewItem(new string[this.lvAgenda.Columns.Count]);
                            this.lvAgenda.Items.AddOptimiert(itemLeer);
                        }
                        ListViewItem item = new ListViewItem(new string[this.lvAgenda.Columns.Count]);
                        // The order ID stored in Tag is what a double-click passes to the overview
                        // dialog.
                        item.Tag = reader.GetInt32("ID");
                        aktID = reader.GetInt32("ID");
                        item.SubItems[chFaNr.Index].Text = reader.GetString("Nummer");
                        // Customer and document number come from LEFT joins and may be absent,
                        // hence the null-safe reads.
                        item.SubItems[chKunde.Index].Text = reader.GetNullsafeString("Kunde");
                        item.SubItems[chBelegnummer.Index].Text = reader.GetNullsafeString("Belegnummer");
                        item.SubItems[chTechNr.Index].Text = reader.GetString("aTechnologienummer");
                        item.SubItems[chTechBez.Index].Text = reader.GetString("TechBez");
                        item.SubItems[chTechNr2.Index].Text = reader.GetString("TechBez2");
                        item.SubItems[chZeichnungNr.Index].Text = reader.GetString("ZeichnungNr");
                        item.SubItems[chNummer2.Index].Text = reader.GetString("ArtNr2");
                        item.SubItems[chAG.Index].Text = reader.GetString("abezeichnung");

                        // In Abhängigkeit der Lizenz muss der AG-Bezeichnung die Stückliste ergänzt werden
                        if (CallaTia.Lizenzen.CheckExtendedFeature(CallaTia.ErweiterterLizenzTyp.LagerKanban))
                        {
                            if (reader.GetString("abezeichnung").Contains("Materialentnahme"))
                            {
                                // Collects the article numbers of the material sub-positions under
                                // this operation's position as one comma-separated string, with
                                // '*' for article number 0.
                                string fpnummer = dbConn.gettext(

                                    "SELECT GROUP_CONCAT( DISTINCT" +
                                    " CONCAT(IF(v.aArtikelnummer=0, '*',v.aArtikelnummer)," +
                                    "IFNULL('',CONCAT('-', k.aFirm1))) SEPARATOR ', ') " +
                                    "FROM fertigungsauftragsposition fap" +
                                    " JOIN varianten v ON v.variantenid=fap.komponentenid" +
                                    " JOIN basisartikel b ON b.basisartikelid=v.basisartikelid" +
                                    " LEFT JOIN Kunden k ON k.KundenID=b.DefaultLieferantID WHERE fap.etyp=" +
                                    ((int)WindowsControlLibrary.Interfaces.FAPositionsTyp.Material).ToString() +
                                    " AND fap.oberpositionid=" + reader.GetInt32("fapid").ToString() + " GROUP BY fap.oberpositionid");

                                string beschaffNummer = "";
                                // Finds purchase documents with a position whose predecessor
                                // position belongs to this order's assigned document. Both
                                // positions must have follow-up type Unbekannt or none. Each
                                // result row holds the document number and the supplier
                                // description.
                                System.Collections.IList beschaffungsbelege = dbConn.getmore(
                                    "SELECT b.BelegNummer, b.aLieferantenBez AS aLieferantenBez " +
                                    "FROM einkaufBeleg b " +
                                    "JOIN bestellungArtikelPositionen e ON e.BestellungID=b.BelegID " +
                                    "AND IFNULL(e.eFolgeverarbeitungsTyp,0)=" + ((int)WaWi.Artikel.Artikelstamm.Folgeverarbeitung.FolgeverarbeitungsTyp.Unbekannt).ToString() + " " +
                                    "JOIN bestellungArtikelPositionen p ON p.BestellungArtikelPositionenID=e.VorgaengerArtikelPositionenID " +
                                    "AND IFNULL(p.eFolgeverarbeitungsTyp,0)=" + ((int)WaWi.Artikel.Artikelstamm.Folgeverarbeitung.FolgeverarbeitungsTyp.Unbekannt).ToString() + " " +
                                    "WHERE p.BestellungID=" + reader.GetNullsafeInt("BelegID").ToString());

                                // Appended only when the material query returned text, as "
                                // (list)" after the operation name.
                                if (fpnummer != ""
                                    && fpnummer != null)

                                {
                                    item.SubItems[chAG.Index].Text = item.SubItems[chAG.Index].Text + " (" + fpnummer + ")";
                                }

                                // Builds "BE<number>: <supplier>;" for each document. For two
                                // documents 11/X and 12/Y this gives "BE11: X;BE12: Y;". The
                                // Substring below drops the final ';', so the text ends with "
                                // (BE11: X;BE12: Y)".
                                foreach (System.Collections.IList bu in beschaffungsbelege)
                                {
                                    beschaffNummer = beschaffNummer + "BE" + bu[0].ToString() + ": " + bu[1].ToString() + ";";
                                }
                                if (beschaffNummer != "")
                                {
                                    item.SubItems[chAG.Index].Text = item.SubItems[chAG.Index].Text + " (" + beschaffNummer.Substring(0, beschaffNummer.Length - 1) + ")";
                                }
                            }
                        }

                        item.SubItems[chAGNummer.Index].Text = reader.GetString("PositionsNummer");
                        // Dates are shown without time in the current culture's short format.
                        item.SubItems[chDatum.Index].Text = reader.GetDateTime("Startdatum").ToShortDateString();
                        item.SubItems[chDatumEnde.Index].Text = reader.GetDateTime("Endedatum").ToShortDateString();

                        string werkbereich;

                        werkbereich = reader.GetString("Werkbereich");
                        // Work-area names may be stored as multilingual JSON; in that case the
                        // text in the current user's language is shown instead of the raw value.
                        if (DatabaseLibrary.JSON.ZJson.IsJSON(werkbereich))
                        {
                            werkbereich = new DatabaseLibrary.JSON.ZJson(
                                WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B,
                                werkbereich).ToString();
                        }

                        item.SubItems[chWerkbereich.Index].Text = werkbereich;
                        // Target quantity, formatted with the number of decimals from the PPS
                        // settings; for example a setting of 2 gives format "n2".
                        item.SubItems[chStückzahl.Index].Text = reader.GetNullsafeDecimal("Sollmenge").ToString(
                            "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                        // Yellow for fully produced positions takes precedence over green for
                        // started ones. Red text for overdue rows is applied independently, so a
                        // row can be red on yellow.
                        if (reader.GetDecimal("Istmenge") >= reader.GetDecimal("Sollmenge"))
                            item.BackColor = System.Drawing.Color.Yellow;
                        else if (reader.GetBoolean("begonnen"))
                            item.BackColor = System.Drawing.Color.LightGreen;
                        if (reader.GetBoolean("Rot"))
                            item.ForeColor = System.Drawing.Color.Red;

                        lvAgenda.Items.AddOptimiert(item);
                    }
                    // Called once after the loop, also when no row was read.
                    lvAgenda.Items.ShowAddedListViewItems();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein Fehler ist aufgetreten:\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// Only forwards to the base; the base toolbar is hidden in Init anyway.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            base.OnToolstripItemClick(e);
        }

        /// <summary>
        /// The base form gets no record, which keeps its record handling inactive for this query
        /// form.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// Work area, order and the options are filters of this form without a record: they stay open after the base has
        /// protected the fields on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEditable(this, true);
        }

        /// <summary>
        /// Periodic reload with the current order text; it only fires while cbTimer is checked.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            MaskenLaden(tbAuftrag.Text);
        }

        /// <summary>
        /// Moves the window start to the local today, leaves bisDatum as it is, and reloads before
        /// the picker shows the new start. The step-back button is disabled because the start is
        /// now today.
        /// </summary>
        private void buHeute_Click(object sender, EventArgs e)
        {
            vonDatum = (DatabaseLibrary.ZephirDate)DateTime.Today;
            MaskenLaden(tbAuftrag.Text);
            buVor.Enabled = false;
            dtVon.ZephirValue = vonDatum;
        }

        /// <summary>
        /// Shifts both ends one day back and reloads. The button disables itself once the start
        /// reaches today: a start of today plus 2 goes to today plus 1 with the button still
        /// enabled, and the next click reaches today and disables it.
        /// </summary>
        private void buVor_Click(object sender, EventArgs e)
        {
            vonDatum = vonDatum.AddDays(-1);
            bisDatum = bisDatum.AddDays(-1);
            buVor.Enabled = vonDatum != DateTime.Today;
            dtVon.ZephirValue = vonDatum;
            dtBis.ZephirValue = bisDatum;
            MaskenLaden(tbAuftrag.Text);
        }

        /// <summary>
        /// Shifts both ends one day forward and reloads; stepping back is always possible
        /// afterwards.
        /// </summary>
        private void buNach_Click(object sender, EventArgs e)
        {
            bisDatum = bisDatum.AddDays(1);
            vonDatum = vonDatum.AddDays(1);
            buVor.Enabled = true;
            dtBis.ZephirValue = bisDatum;
            dtVon.ZephirValue = vonDatum;
            MaskenLaden(tbAuftrag.Text);
        }

        /// <summary>
        /// Checking reloads at once and then starts the periodic refresh; unchecking only stops the
        /// timer, and the list stays as it was.
        /// </summary>
        private void cbTimer_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbTimer.Checked)
            {
                MaskenLaden(tbAuftrag.Text);
            }
            timer1.Enabled = this.cbTimer.Checked;
        }

        /// <summary>
        /// Takes the picker's selection as the work-area filter and reloads. If the picker returns
        /// null, wb becomes null and the next query uses the unrestricted LEFT joins.
        /// </summary>
        private void ucWerkbereich_AuswahlGeändert(object sender, EventArgs e)
        {
            wb = (PPS.Organisationseinheiten.Werkbereich)this.ucWerkbereich.Organisationseinheit;
            MaskenLaden(tbAuftrag.Text);
        }

        private void zdtAnzeigeDatum_ContentChanged(object sender, EventArgs e)
        {
            vonDatum = dtVon.ZephirValue;
            buVor.Enabled 
                = vonDatum != DateTime.Today;
        }

        /// <summary>
        /// Toggling overdue mode adds or removes the overdue UNION branches on the next query, so
        /// the list is reloaded right away.
        /// </summary>
        private void cbÜberffälig_CheckedChanged(object sender, EventArgs e)
        {
            MaskenLaden(tbAuftrag.Text);
        }

        /// <summary>
        /// Scrolls up two rows per click, or one row from index 1. The result is clamped to 0 and
        /// to the last row, which also corrects a cursor left over from a longer list. With 10
        /// rows, index 5 goes to 3, 1 goes to 0, and 0 stays 0.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            if (lvAgenda.Items.Count == 0)
                return;

            if (vlvIndex >= 2)
                vlvIndex -= 2;
            else
                vlvIndex--;
            
            if (vlvIndex < 0)
                vlvIndex = 0;

            if (vlvIndex > lvAgenda.Items.Count - 1)
                vlvIndex = lvAgenda.Items.Count - 1;

            lvAgenda.EnsureVisible(vlvIndex);
        }

        /// <summary>
        /// Scrolls down two rows while that stays inside the list, otherwise one, then clamps to
        /// the last row. With 10 rows, index 8 goes to 10 and is clamped to 9.
        /// </summary>
        private void downButton_Click(object sender, EventArgs e)
        {
            if (lvAgenda.Items.Count == 0)
                return;

            if (vlvIndex <= lvAgenda.Items.Count - 2)
                vlvIndex += 2;
            else
                vlvIndex++;
            
            if (vlvIndex > lvAgenda.Items.Count - 1)
                vlvIndex = lvAgenda.Items.Count - 1;
            
            lvAgenda.EnsureVisible(vlvIndex);
        }

        /// <summary>
        /// Opens the overview dialog for the activated row's order and waits until it is closed;
        /// separator rows have no Tag and do nothing.
        /// </summary>
        private void lvAgenda_ItemActivate(object sender, EventArgs e)
        {
            if (this.lvAgenda.SelectedItems.Count != 0 && this.lvAgenda.SelectedItems[0].Tag != null)
            {
                using (PPS.Planung.Kapazitätsplanung.Grobterminierung.Controls.UebersichtDialog ueb =
                    new PPS.Planung.Kapazitätsplanung.Grobterminierung.Controls.UebersichtDialog(
                        (int)this.lvAgenda.SelectedItems[0].Tag, true))
                {
                    ueb.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Opens the order search with the current text. On OK the order is loaded by its ID and
        /// its number is written into the field. Writing the text raises TextChanged when it
        /// differs, which reloads the list.
        /// </summary>
        private void buSuchen_Click(object sender, EventArgs e)
        {
            using (FASuchDlg fadlg = new FASuchDlg(this.tbAuftrag.Text))
            {
                if (fadlg.ShowDialog(this) != DialogResult.OK)
                    return;

                PPS.Fertigungsaufträge.Fertigungsauftrag fa
                    = new PPS.Fertigungsaufträge.Fertigungsauftrag(fadlg.FAID, true);

                this.tbAuftrag.Text = fa.AuftragNummer.ToString();
            }
        }

        /// <summary>
        /// Hides the on-screen keyboard whenever the order field loses focus.
        /// </summary>
        private void tbAuftrag_Leave(object sender, EventArgs e)
        {
            this.tastaturPanel1.Visible = false;
        }

        /// <summary>
        /// Reloads on every change of the order text, so each keystroke runs the full query.
        /// </summary>
        private void tbAuftrag_TextChanged(object sender, EventArgs e)
        {
            MaskenLaden(tbAuftrag.Text);
        }

        private void buBeenden_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Ignored while Init writes defaults. A start after the end is rejected: the message is
        /// shown and the picker is reset to the last accepted vonDatum. For example, with an end of
        /// the 11th, picking the 12th brings it back to the 10th. Only a valid date is stored and
        /// reloaded.
        /// </summary>
        private void dtVon_ContentChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.dtVon.ZephirValue > this.dtBis.ZephirValue)
            {
                MessageBox.Show(this,
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Von-Datum darf nicht größer als das Bis-Datum sein."),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Datum prüfen"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dtVon.ZephirValue = vonDatum;
                return;
            }

            this.vonDatum = this.dtVon.ZephirValue;
            MaskenLaden(tbAuftrag.Text);
        }

        /// <summary>
        /// Mirror of dtVon_ContentChanged for the end date: an end before the start is rejected and
        /// the picker is reset to the last accepted bisDatum.
        /// </summary>
        private void dtBis_ContentChanged(object sender, EventArgs e)
        {
            if (this.isLoading)
                return;

            if (this.dtVon.ZephirValue > this.dtBis.ZephirValue)
            {
                MessageBox.Show(this,
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Bis-Datum darf nicht kleiner als das Von-Datum sein."),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Datum prüfen"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dtBis.ZephirValue = bisDatum;
                return;
            }
            
            this.bisDatum = this.dtBis.ZephirValue;
            MaskenLaden(tbAuftrag.Text);
        }

        private void cbTastatur_CheckedChanged(object sender, EventArgs e)
        {
            if (this.tbAuftrag.Focused)
            {
                this.tbAuftrag.Visible = this.cbTastatur.Checked;
            }
        }

        #region Vom Designer generierter Code
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is only non-null after InitializeComponent; it owns timer1, so the timer
            // is released here before the base form cleans up.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AgendaFormTerminal));
            this.buSuche = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.gbListe = new System.Windows.Forms.GroupBox();
            this.tastaturPanel1 = new TastaturPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lvAgenda = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chFaNr = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chBelegnummer = new System.Windows.Forms.ColumnHeader();
            this.chTechNr = new System.Windows.Forms.ColumnHeader();
            this.chTechBez = new System.Windows.Forms.ColumnHeader();
            this.chTechNr2 = new System.Windows.Forms.ColumnHeader();
            this.chNummer2 = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungNr = new System.Windows.Forms.ColumnHeader();
            this.chAG = new System.Windows.Forms.ColumnHeader();
            this.chAGNummer = new System.Windows.Forms.ColumnHeader();
            this.chStückzahl = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chDatumEnde = new System.Windows.Forms.ColumnHeader();
            this.chWerkbereich = new System.Windows.Forms.ColumnHeader();
            this.panelScroll = new System.Windows.Forms.Panel();
            this.downButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbTastatur = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbAuftrag = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucWerkbereich = new PPS.Organisationseinheiten.OrganisationseinheitPicker();
            this.dtBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.dtVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.cbTimer = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbUeberfällig = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buSuchen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laFA = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buBeenden = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buVor = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buNach = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buHeute = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gbListe.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelScroll.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(308, 406);
            this.buErweitern.Size = new System.Drawing.Size(37, 27);
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 406);
            this.buOK.Size = new System.Drawing.Size(84, 27);
            this.buOK.Visible = false;
            // 
            // buSuche
            // 
            this.buSuche.Font = new System.Drawing.Font("Arial", 14F);
            this.buSuche.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuche.Location = new System.Drawing.Point(659, 16);
            this.buSuche.Name = "buSuche";
            this.buSuche.Size = new System.Drawing.Size(147, 36);
            this.buSuche.TabIndex = 10;
            this.buSuche.Text = "Suchen";
            this.buSuche.UseVisualStyleBackColor = true;
            this.buSuche.Visible = false;
            // 
            // gbListe
            // 
            this.gbListe.Controls.Add(this.tastaturPanel1);
            this.gbListe.Controls.Add(this.panel3);
            this.gbListe.Controls.Add(this.panel2);
            this.gbListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbListe.Location = new System.Drawing.Point(0, 45);
            this.gbListe.Name = "gbListe";
            this.gbListe.Size = new System.Drawing.Size(1000, 497);
            this.gbListe.TabIndex = 49;
            this.gbListe.TabStop = false;
            // 
            // tastaturPanel1
            // 
            this.tastaturPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tastaturPanel1.Location = new System.Drawing.Point(3, 235);
            this.tastaturPanel1.Name = "tastaturPanel1";
            this.tastaturPanel1.Size = new System.Drawing.Size(994, 259);
            this.tastaturPanel1.TabIndex = 5;
            this.tastaturPanel1.TextBox = null;
            this.tastaturPanel1.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.panelScroll);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 161);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(994, 333);
            this.panel3.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lvAgenda);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(917, 333);
            this.panel4.TabIndex = 2;
            // 
            // lvAgenda
            // 
            this.lvAgenda.AllowColumnReorder = true;
            this.lvAgenda.BackColor = System.Drawing.SystemColors.Window;
            this.lvAgenda.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFaNr,
            this.chKunde,
            this.chBelegnummer,
            this.chTechNr,
            this.chTechBez,
            this.chTechNr2,
            this.chNummer2,
            this.chZeichnungNr,
            this.chAG,
            this.chAGNummer,
            this.chStückzahl,
            this.chDatum,
            this.chDatumEnde,
            this.chWerkbereich});
            this.lvAgenda.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAgenda.Font = new System.Drawing.Font("Arial", 14.25F);
            this.lvAgenda.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAgenda.FullRowSelect = true;
            this.lvAgenda.GridLines = true;
            this.lvAgenda.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvAgenda.HideSelection = false;
            this.lvAgenda.Location = new System.Drawing.Point(0, 0);
            this.lvAgenda.Name = "lvAgenda";
            this.lvAgenda.Protected = false;
            this.lvAgenda.Size = new System.Drawing.Size(917, 333);
            this.lvAgenda.SpalteAnpassen = true;
            this.lvAgenda.SpaltenGeschützt = new int[14];
            this.lvAgenda.TabIndex = 1;
            this.lvAgenda.UseCompatibleStateImageBehavior = false;
            this.lvAgenda.View = System.Windows.Forms.View.Details;
            this.lvAgenda.ItemActivate += new System.EventHandler(this.lvAgenda_ItemActivate);
            // 
            // chFaNr
            // 
            this.chFaNr.Text = "FA-Nummer";
            this.chFaNr.Width = 120;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            // 
            // chBelegnummer
            // 
            this.chBelegnummer.Text = "Belegnummer";
            // 
            // chTechNr
            // 
            this.chTechNr.Text = "Tech. Nummer";
            this.chTechNr.Width = 155;
            // 
            // chTechBez
            // 
            this.chTechBez.Text = "Tech. Bezeichnung";
            this.chTechBez.Width = 183;
            // 
            // chTechNr2
            // 
            this.chTechNr2.Text = "Tech. Nummer 2";
            this.chTechNr2.Width = 162;
            // 
            // chNummer2
            // 
            this.chNummer2.Text = "Artikel-Nr 2";
            this.chNummer2.Width = 116;
            // 
            // chZeichnungNr
            // 
            this.chZeichnungNr.Text = "Zeichnung-Nr";
            this.chZeichnungNr.Width = 129;
            // 
            // chAG
            // 
            this.chAG.Text = "AG-Bezeichung";
            this.chAG.Width = 106;
            // 
            // chAGNummer
            // 
            this.chAGNummer.Text = "AG-Nummer";
            this.chAGNummer.Width = 91;
            // 
            // chStückzahl
            // 
            this.chStückzahl.Text = "Stückzahl";
            this.chStückzahl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chDatum
            // 
            this.chDatum.Text = "AG-Start";
            // 
            // chDatumEnde
            // 
            this.chDatumEnde.Text = "AG-Ende";
            // 
            // chWerkbereich
            // 
            this.chWerkbereich.Text = "Werkbereich";
            // 
            // panelScroll
            // 
            this.panelScroll.Controls.Add(this.downButton);
            this.panelScroll.Controls.Add(this.upButton);
            this.panelScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelScroll.Location = new System.Drawing.Point(917, 0);
            this.panelScroll.Name = "panelScroll";
            this.panelScroll.Size = new System.Drawing.Size(77, 333);
            this.panelScroll.TabIndex = 1;
            // 
            // downButton
            // 
            this.downButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.downButton.Font = new System.Drawing.Font("Arial", 14.25F);
            this.downButton.Location = new System.Drawing.Point(3, 233);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(70, 70);
            this.downButton.TabIndex = 1;
            this.downButton.Text = "\\/";
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // upButton
            // 
            this.upButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upButton.Font = new System.Drawing.Font("Arial", 14.25F);
            this.upButton.Location = new System.Drawing.Point(3, 25);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(70, 70);
            this.upButton.TabIndex = 0;
            this.upButton.Text = "/\\";
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbTastatur);
            this.panel2.Controls.Add(this.tbAuftrag);
            this.panel2.Controls.Add(this.ucWerkbereich);
            this.panel2.Controls.Add(this.dtBis);
            this.panel2.Controls.Add(this.dtVon);
            this.panel2.Controls.Add(this.cbTimer);
            this.panel2.Controls.Add(this.cbUeberfällig);
            this.panel2.Controls.Add(this.buSuchen);
            this.panel2.Controls.Add(this.laBis);
            this.panel2.Controls.Add(this.laVon);
            this.panel2.Controls.Add(this.zephirLabel1);
            this.panel2.Controls.Add(this.laFA);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(994, 144);
            this.panel2.TabIndex = 3;
            // 
            // cbTastatur
            // 
            this.cbTastatur.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTastatur.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTastatur.Font = new System.Drawing.Font("Arial", 14.25F);
            this.cbTastatur.Location = new System.Drawing.Point(876, 13);
            this.cbTastatur.Name = "cbTastatur";
            this.cbTastatur.Size = new System.Drawing.Size(79, 56);
            this.cbTastatur.TabIndex = 13;
            this.cbTastatur.Text = "Tastatur";
            this.toolTip.SetToolTip(this.cbTastatur, "Tastatur automatisch einblenden");
            this.cbTastatur.UseVisualStyleBackColor = true;
            this.cbTastatur.CheckedChanged += new System.EventHandler(this.cbTastatur_CheckedChanged);
            // 
            // tbAuftrag
            // 
            this.tbAuftrag.Font = new System.Drawing.Font("Arial", 14.25F);
            this.tbAuftrag.Location = new System.Drawing.Point(185, 17);
            this.tbAuftrag.Name = "tbAuftrag";
            this.tbAuftrag.Size = new System.Drawing.Size(413, 29);
            this.tbAuftrag.TabIndex = 12;
            this.tbAuftrag.TextChanged += new System.EventHandler(this.tbAuftrag_TextChanged);
            this.tbAuftrag.Leave += new System.EventHandler(this.tbAuftrag_Leave);
            // 
            // ucWerkbereich
            // 
            this.ucWerkbereich.Location = new System.Drawing.Point(185, 57);
            this.ucWerkbereich.Name = "ucWerkbereich";
            this.ucWerkbereich.Size = new System.Drawing.Size(444, 30);
            this.ucWerkbereich.TabIndex = 11;
            this.ucWerkbereich.AuswahlGeändert += new System.EventHandler(this.ucWerkbereich_AuswahlGeändert);
            // 
            // dtBis
            // 
            this.dtBis.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dtBis.CustomFormat = "dd.MM.yyyy";
            this.dtBis.Font = new System.Drawing.Font("Arial", 14.25F);
            this.dtBis.LeftAllign = false;
            this.dtBis.Location = new System.Drawing.Point(491, 97);
            this.dtBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtBis.Name = "dtBis";
            this.dtBis.Protected = false;
            this.dtBis.Size = new System.Drawing.Size(138, 30);
            this.dtBis.TabIndex = 10;
            this.dtBis.TopAllign = false;
            this.dtBis.ContentChanged += new System.EventHandler(this.dtBis_ContentChanged);
            // 
            // dtVon
            // 
            this.dtVon.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dtVon.CustomFormat = "dd.MM.yyyy";
            this.dtVon.Font = new System.Drawing.Font("Arial", 14.25F);
            this.dtVon.LeftAllign = false;
            this.dtVon.Location = new System.Drawing.Point(185, 97);
            this.dtVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtVon.Name = "dtVon";
            this.dtVon.Protected = false;
            this.dtVon.Size = new System.Drawing.Size(138, 30);
            this.dtVon.TabIndex = 9;
            this.dtVon.TopAllign = false;
            this.dtVon.ContentChanged += new System.EventHandler(this.dtVon_ContentChanged);
            // 
            // cbTimer
            // 
            this.cbTimer.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTimer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTimer.Font = new System.Drawing.Font("Arial", 14.25F);
            this.cbTimer.Location = new System.Drawing.Point(654, 78);
            this.cbTimer.Name = "cbTimer";
            this.cbTimer.Size = new System.Drawing.Size(219, 56);
            this.cbTimer.TabIndex = 8;
            this.cbTimer.Text = "Timer aktivieren";
            this.toolTip.SetToolTip(this.cbTimer, "Timer für automatisches Neuladen");
            this.cbTimer.UseVisualStyleBackColor = true;
            this.cbTimer.CheckedChanged += new System.EventHandler(this.cbTimer_CheckedChanged);
            // 
            // cbUeberfällig
            // 
            this.cbUeberfällig.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbUeberfällig.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbUeberfällig.Font = new System.Drawing.Font("Arial", 14.25F);
            this.cbUeberfällig.Location = new System.Drawing.Point(654, 13);
            this.cbUeberfällig.Name = "cbUeberfällig";
            this.cbUeberfällig.Size = new System.Drawing.Size(219, 56);
            this.cbUeberfällig.TabIndex = 7;
            this.cbUeberfällig.Text = "Überfällige Arbeitsgänge";
            this.cbUeberfällig.UseVisualStyleBackColor = true;
            this.cbUeberfällig.CheckedChanged += new System.EventHandler(this.cbÜberffälig_CheckedChanged);
            // 
            // buSuchen
            // 
            this.buSuchen.Font = new System.Drawing.Font("Arial", 14.25F);
            this.buSuchen.Location = new System.Drawing.Point(599, 17);
            this.buSuchen.Name = "buSuchen";
            this.buSuchen.Size = new System.Drawing.Size(30, 30);
            this.buSuchen.TabIndex = 6;
            this.buSuchen.UseVisualStyleBackColor = true;
            this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
            // 
            // laBis
            // 
            this.laBis.Font = new System.Drawing.Font("Arial", 14.25F);
            this.laBis.Location = new System.Drawing.Point(329, 97);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(156, 30);
            this.laBis.TabIndex = 3;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laVon
            // 
            this.laVon.Font = new System.Drawing.Font("Arial", 14.25F);
            this.laVon.Location = new System.Drawing.Point(16, 97);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(163, 30);
            this.laVon.TabIndex = 2;
            this.laVon.Text = "Datum von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Font = new System.Drawing.Font("Arial", 14.25F);
            this.zephirLabel1.Location = new System.Drawing.Point(16, 57);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(163, 30);
            this.zephirLabel1.TabIndex = 1;
            this.zephirLabel1.Text = "Werkbereich";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laFA
            // 
            this.laFA.Font = new System.Drawing.Font("Arial", 14.25F);
            this.laFA.Location = new System.Drawing.Point(16, 17);
            this.laFA.Name = "laFA";
            this.laFA.Size = new System.Drawing.Size(163, 30);
            this.laFA.TabIndex = 0;
            this.laFA.Text = "Fertigungsauftrag";
            this.laFA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buBeenden);
            this.panel1.Controls.Add(this.buVor);
            this.panel1.Controls.Add(this.buNach);
            this.panel1.Controls.Add(this.buHeute);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 542);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 71);
            this.panel1.TabIndex = 50;
            // 
            // buBeenden
            // 
            this.buBeenden.Font = new System.Drawing.Font("Arial", 14F);
            this.buBeenden.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buBeenden.Location = new System.Drawing.Point(12, 9);
            this.buBeenden.Name = "buBeenden";
            this.buBeenden.Size = new System.Drawing.Size(128, 50);
            this.buBeenden.TabIndex = 3;
            this.buBeenden.Text = "Beenden";
            this.buBeenden.UseVisualStyleBackColor = true;
            this.buBeenden.Click += new System.EventHandler(this.buBeenden_Click);
            // 
            // buVor
            // 
            this.buVor.Font = new System.Drawing.Font("Arial", 14F);
            this.buVor.Location = new System.Drawing.Point(270, 9);
            this.buVor.Name = "buVor";
            this.buVor.Size = new System.Drawing.Size(128, 50);
            this.buVor.TabIndex = 2;
            this.buVor.Text = "<";
            this.buVor.UseVisualStyleBackColor = true;
            this.buVor.Click += new System.EventHandler(this.buVor_Click);
            // 
            // buNach
            // 
            this.buNach.Font = new System.Drawing.Font("Arial", 14F);
            this.buNach.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buNach.Location = new System.Drawing.Point(602, 9);
            this.buNach.Name = "buNach";
            this.buNach.Size = new System.Drawing.Size(128, 50);
            this.buNach.TabIndex = 1;
            this.buNach.Text = ">";
            this.buNach.UseVisualStyleBackColor = true;
            this.buNach.Click += new System.EventHandler(this.buNach_Click);
            // 
            // buHeute
            // 
            this.buHeute.Font = new System.Drawing.Font("Arial", 14F);
            this.buHeute.Location = new System.Drawing.Point(436, 9);
            this.buHeute.Name = "buHeute";
            this.buHeute.Size = new System.Drawing.Size(128, 50);
            this.buHeute.TabIndex = 0;
            this.buHeute.Text = "heute";
            this.buHeute.UseVisualStyleBackColor = true;
            this.buHeute.Click += new System.EventHandler(this.buHeute_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // AgendaFormTerminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 613);
            this.Controls.Add(this.gbListe);
            this.Controls.Add(this.panel1);
            this.Name = "AgendaFormTerminal";
            this.Text = "Agenda";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.gbListe, 0);
            this.gbListe.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelScroll.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
