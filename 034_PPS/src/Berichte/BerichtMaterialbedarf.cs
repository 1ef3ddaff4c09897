/*
 * Builds a material demand report for production orders that are not closed. It collects the
 * article variants used as material positions, and optionally as assemblies, then attaches to each
 * variant the orders and order positions that consume it. BerichtMaterialbedarf drives the loading
 * through ErstelleArtikelPositionen, which runs three stages in a fixed order; each stage shows a
 * progress dialog and stops the run when the user aborts. ArtikelpositionBerichtMaterialBedarf
 * holds one variant with its stock and summed demand. FertigungsauftragBerichtMaterialbedarf holds
 * one order's positions for that variant and computes their demand lazily, passing the report's
 * three flags into the target/actual calculation.
 */
namespace PPS.Berichte
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using PPS.Fertigungsaufträge;
    using PPS.Planung.Technologien;
    using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
    using WaWi.Artikel.Artikelstamm;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.SpecialControls.ProgressDialoge;

    /// <summary>
    /// Owns the report rows, keyed by variant ID, and the three calculation flags that each order
    /// entry reads back through SollIst, BDE and Entnommene when it computes its demand.
    /// </summary>
    public class BerichtMaterialbedarf
    {
        /// <summary>
        /// Filled only by the load stages, which skip IDs already present, so a variant found both
        /// as material and as assembly appears as a single row.
        /// </summary>
        private Dictionary<int, ArtikelpositionBerichtMaterialBedarf> artikelpositionen;
        /// <summary>
        /// Taken from the current user at construction, so User.Current must be set before the
        /// report is created; every query of the report runs on this connection.
        /// </summary>
        private DB_Connection datenbankverbindung;
        /// <summary>
        /// Set by any stage when the user aborts its progress dialog and never reset, so a second
        /// call to ErstelleArtikelPositionen on the same instance returns after its first stage.
        /// </summary>
        private bool cancel;
        
        private bool sollist = true;
        private bool bde = true;
        private bool entnommene = true;

        /// <summary>
        /// When false, assemblies are neither collected as rows nor searched for among order
        /// positions of technology type.
        /// </summary>
        private bool baugruppenbedarf = true;

        public BerichtMaterialbedarf(bool baugruppenbedarf, bool sollist, bool bde, bool entnommene)
        {
            this.datenbankverbindung = User.Current.Datenbankverbindung;

            this.baugruppenbedarf = baugruppenbedarf;
            this.sollist = sollist;
            this.bde = bde;
            this.entnommene = entnommene;
        }

        #region Getter
        public Dictionary<int, ArtikelpositionBerichtMaterialBedarf> Artikelpositionen
        {
            get
            {
                if (this.artikelpositionen == null)
                {
                    this.artikelpositionen = new Dictionary<int, ArtikelpositionBerichtMaterialBedarf>();
                }

                return this.artikelpositionen;
            }
        }
        #endregion

        #region Logische Elemente
        /// <summary>
        /// The stages must run in this order: the first two fill Artikelpositionen and the last
        /// iterates it to attach orders. An abort in the last stage only sets the flag, so callers
        /// should check Cancelled afterwards.
        /// </summary>
        public void ErstelleArtikelPositionen()
        {
            this.LadeFertigungsauftragMaterialPositionen();
            if (this.cancel)
            {
                return;
            }
            
            if (this.baugruppenbedarf)
            {
                this.LadeBaugruppenPositionen();
                if (this.cancel)
                {
                    return;
                }
            }
            
            this.LadeMaterialFertigungsaufträge();
        }

        private void LadeFertigungsauftragMaterialPositionen()
        {
            // Reader and dialog are both disposed by their using blocks, also on the early return
            // after an abort.
            using (var result = this.datenbankverbindung.getResultReaderEx(this.Query_BetroffeneFertigungsauftragMaterialien_IDs(), new Parameter[0]))
            {
                using (TimeProgress progress = new TimeProgress(true, true, false))
                {
                    progress.SetDescription("Bericht wird erstellt");
                    progress.SetDetailDescription("Lade Materialpositionen aus Fertigungsaufträgen");
                    progress.SetRange(0, result.Rows);
                    progress.Show();
                    while (result.Read())
                    {
                        //for every material id
                        int materialVariantenID = result.GetInt32("VariantenID");
                        // The query groups by variant ID, so each row is a distinct variant; the
                        // article is loaded before the duplicate check, so it is loaded even for
                        // IDs already in the dictionary.
                        Artikel artikel = Artikel.Load(materialVariantenID);
                        if (!this.Artikelpositionen.ContainsKey(materialVariantenID))
                        {
                            this.Artikelpositionen.Add(materialVariantenID, new ArtikelpositionBerichtMaterialBedarf(materialVariantenID, artikel));
                        }

                        // Failures of the progress display are swallowed so that they cannot
                        // interrupt loading.
                        try
                        {
                            progress.Increment(1);
                        }
                        catch
                        {
                        }

                        // Closing the dialog and setting cancel before returning lets
                        // ErstelleArtikelPositionen skip the later stages.
                        if (progress.IsAborting)
                        {
                            progress.Close();
                            this.cancel = true;
                            return;
                        }
                    }

                    progress.Close();
                }
            }
        }

        /// <summary>
        /// Works in two passes: first it gathers the distinct trimmed technology numbers of
        /// assembly positions in open orders, then it adds the variants linked to those
        /// technologies as rows.
        /// </summary>
        private void LadeBaugruppenPositionen()
        {
            List<string> baugruppennummern = new List<string>();
            using (var result = this.datenbankverbindung.getResultReaderEx(this.Query_BetroffeneBaugruppen_Nummern(), new Parameter[] { }))
            {
                using (TimeProgress progress = new TimeProgress(true, true, false))
                {
                    progress.SetDescription("Bericht wird erstellt");
                    progress.SetDetailDescription("Lade Baugruppennummern");
                    progress.SetRange(0, result.Rows);
                    progress.Show();
                    while (result.Read())
                    {
                        string technologienummer = result.GetString("aTechnologieNummer");
                        // Trimming before the duplicate check makes numbers that differ only in
                        // surrounding blanks count as one. The list lookup is linear, so this pass
                        // grows quadratically with the number of distinct numbers.
                        technologienummer = technologienummer.Trim();
                        if (!baugruppennummern.Contains(technologienummer))
                        {
                            baugruppennummern.Add(technologienummer);
                        }
                    
                        try
                        {
                            progress.Increment(1);
                        }
                        catch
                        {
                        }

                        if (progress.IsAborting)
                        {
                            progress.Close();
                            this.cancel = true;
                            return;
                        }
                    }
                    progress.Close();
                }
            }

            // When no numbers were found, Query_BetroffeneBaugruppenIDs throws inside this try.
            // The user then gets a notification and the method returns without setting cancel, so
            // the final stage still runs for the material rows.
            try
            {
                using (var result = this.datenbankverbindung.getResultReaderEx(this.Query_BetroffeneBaugruppenIDs(baugruppennummern), new Parameter[] { }))
                {
                    using (TimeProgress progress = new TimeProgress(true, true, false))
                    {
                        progress.SetDescription("Bericht wird erstellt");
                        progress.SetDetailDescription("Lade Baugruppen");
                        progress.SetRange(0, result.Rows);
                        progress.Show();
                        while (result.Read())
                        {
                            int variantenID = result.GetInt32("VariantenID");
                            Artikel artikel = Artikel.Load(variantenID);
                            if (!this.Artikelpositionen.ContainsKey(variantenID))
                            {
                                this.Artikelpositionen.Add(variantenID, new ArtikelpositionBerichtMaterialBedarf(variantenID, artikel));
                            }

                            try
                            {
                                progress.Increment(1);
                            }
                            catch
                            {
                            }

                            if (progress.IsAborting)
                            {
                                progress.Close();
                                this.cancel = true;
                                return;
                            }
                        }
                        progress.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        private void LadeMaterialFertigungsaufträge()
        {
            // Shared across all rows, so each production order is constructed once per run even
            // when it consumes several variants; the cache is dropped when this stage ends.
            Dictionary<int, Fertigungsauftrag> fas = new Dictionary<int, Fertigungsauftrag>();

            using (TimeProgress progress = new TimeProgress(true, true, false))
            {
                progress.SetDescription("Bericht wird erstellt");
                progress.SetDetailDescription("Lade Auftragsdaten");
                progress.SetRange(0, this.Artikelpositionen.Values.Count);
                progress.Show();
                
                foreach (ArtikelpositionBerichtMaterialBedarf artpos in this.Artikelpositionen.Values)
                {
                    // Each row is queried once for material positions that reference its variant
                    // ID. When assemblies are wanted, it is queried again for technology positions
                    // whose technology number equals the row's article number. Both queries feed
                    // the same per-order entries.
                    this.LadeMaterialFertigungsaufträge(this.Query_BetroffeneMaterialFertigungsaufträge(artpos.ID), artpos, fas);

                    if (this.baugruppenbedarf)
                    {
                        this.LadeMaterialFertigungsaufträge(this.Query_BetroffeneBaugruppenFertigungsaufträge(artpos.Artikelnummer), artpos, fas);
                    }

                    try
                    {
                        progress.Increment(1);
                    }
                    catch
                    {
                    }

                    if (progress.IsAborting)
                    {
                        progress.Close();
                        this.cancel = true;
                        return;
                    }
                }

                progress.Close();
            }
        }

        /// <summary>
        /// Appends the orders and positions returned by the query to the given row. Each result row
        /// must supply AuftragID and PositionID. A null cache makes the call do nothing.
        /// </summary>
        private void LadeMaterialFertigungsaufträge(string query, ArtikelpositionBerichtMaterialBedarf artikelposition, Dictionary<int, Fertigungsauftrag> FAs)
        {
            if (FAs == null)
            {
                return;
            }

            using (var result = this.datenbankverbindung.getResultReaderEx(query, new Parameter[] { }))
            {
                FertigungsauftragBerichtMaterialbedarf material = null;
                while (result.Read())
                {
                    int auftragID = result.GetInt32("AuftragID");
                    Fertigungsauftrag auftrag = null;
                    // The order is built from its ID only the first time it is seen and is then
                    // reused from the cache.
                    if (!FAs.TryGetValue(auftragID, out auftrag))
                    {
                        auftrag = new Fertigungsauftrag(auftragID);
                        FAs.Add(auftragID, auftrag);
                    }

                    // There is one entry per order per row. If an earlier query for this row
                    // already created it, further positions go into it; for example, order 7 found
                    // through a material position and through an assembly position ends up as one
                    // entry holding both positions.
                    if (!artikelposition.Fertigungsaufträge.TryGetValue(auftragID, out material))
                    {
                        material = new FertigungsauftragBerichtMaterialbedarf(this, artikelposition, auftragID);
                        material.Art = auftrag.Art;
                        material.Nummer = auftrag.AuftragNummer;
                        material.VolleNummer = auftrag.VolleNummer;
                        // Header data is copied from the order only when the entry is created;
                        // later positions of the same order do not refresh it.
                        material.Bezeichnung = auftrag.Technologie.Bezeichnung;
                        artikelposition.Fertigungsaufträge.Add(auftragID, material);
                        material.Liefertermin = auftrag.LieferFrist;
                    }

                    int auftragspositionID = result.GetInt32("PositionID");
                    FertigungsauftragPosition fap = auftrag.GetPosition(auftragspositionID);
                    // Positions that are missing from the order or lack a technology position are
                    // left out, because Materialbedarf reads fap.TechPosition without a null
                    // check.
                    if ((fap != null) && (fap.TechPosition != null))
                    {
                        // Dictionary.Add throws if the same PositionID arrives twice for one order
                        // entry.
                        material.Auftragspositionen.Add(auftragspositionID, fap);
                    }
                }
            }
        }
        #endregion

        #region Datenbankabfragen
        private string Query_BetroffeneBelegProduktionsartikel_IDs()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT v.VariantenID ");
            sb.Append("FROM Varianten v ");
            sb.Append("JOIN Basisartikel ba ON v.BasisartikelID = ba.BasisartikelID ");
            sb.Append("JOIN Bestellungartikelpositionen bap ON v.VariantenID = bap.ArtikelID ");
            sb.Append("JOIN Einkaufbeleg eb ON bap.BestellungID = eb.BelegID ");
            sb.Append(string.Format("WHERE b.bGebucht = false AND (b.BelegTyp = {0} OR b.Belegtyp = {1}) AND ba.eArtikeltyp = {2} AND bap.fpAbgerufeneMenge < bap.fpMenge AND bap.fpinRechnung < bap.fpMenge ",
                -2147483646,
                -2147483637,
                (int)(EnumWrapper)ArtikelTyp.Produktionsartikel));
            sb.Append("GROUP BY v.VariantenID ");

            return sb.ToString();
        }

        /// <summary>
        /// Distinct variants used as material positions of production orders that are not closed.
        /// OberpositionID IS NOT NULL keeps only positions that sit below another position.
        /// </summary>
        private string Query_BetroffeneFertigungsauftragMaterialien_IDs()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT v.VariantenID ");
            sb.Append("FROM Varianten v ");
            sb.Append("JOIN Fertigungsauftragsposition fap ON v.VariantenID = fap.KomponentenID ");
            sb.Append("JOIN Fertigungsauftrag fa ON fap.AuftragID = fa.AuftragID ");
            sb.Append(string.Format("WHERE NOT fa.eStatus = {0} AND fap.eTyp = {1} AND v.VariantenID <> 1 AND fap.OberpositionID IS NOT NULL ",
                (int)(EnumWrapper)FertigungsauftragStatus.Abgeschlossen, (int)(EnumWrapper)FAPositionsTyp.Material));
            sb.Append("GROUP BY v.VariantenID ");

            return sb.ToString();
        }

        /// <summary>
        /// Same filter as the material query but for technology positions, returning the technology
        /// numbers instead of variant IDs.
        /// </summary>
        private string Query_BetroffeneBaugruppen_Nummern()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT t.aTechnologienummer ");
            sb.Append("FROM Technologie t ");
            sb.Append("JOIN Fertigungsauftragsposition fap ON t.TechnologieID = fap.KomponentenID ");
            sb.Append("JOIN Fertigungsauftrag fa ON fap.AuftragID = fa.AuftragID ");
            sb.Append(string.Format("WHERE NOT fa.eStatus = {0} AND fap.eTyp = {1} AND fap.OberpositionID IS NOT NULL ",
                (int)(EnumWrapper)FertigungsauftragStatus.Abgeschlossen, (int)(EnumWrapper)FAPositionsTyp.Technologie));
            sb.Append("GROUP BY t.aTechnologieNummer ");

            return sb.ToString();
        }

        /// <summary>
        /// Builds an IN list of quoted numbers with single quotes doubled and null turned into an
        /// empty string; for ["A", "B'C"] the clause ends IN ('A', 'B''C'). An empty list would
        /// leave an invalid clause, so the method throws instead, and its caller turns that into a
        /// notification.
        /// </summary>
        private string Query_BetroffeneBaugruppenIDs(List<string> nummern)
        {
            if (nummern.Count <= 0)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Auslesen der Baugruppen-Identifikationen:\r\nEs wurden keine Technologienummern übergeben."));
            }

            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT v.VariantenID FROM Varianten v ");
            sb.Append("JOIN Technologie t ON v.TechnologieID = t.TechnologieID ");
            sb.Append("WHERE t.aTechnologieNummer IN (");
            for (int i = 0; i < nummern.Count; i++)
            {
                sb.Append(string.Format("'{0}'", (nummern[i] ?? string.Empty).Replace("'", "''")));

                // The separator goes between elements and the closing parenthesis after the last
                // one, so the list needs at least one element, which the check above guarantees.
                if ((i+1) < nummern.Count)
                {
                    sb.Append(", ");
                }
                else
                {
                    sb.Append(")");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns every open material sub-position that uses the variant; the integer ID is
        /// formatted into the text without quotes.
        /// </summary>
        private string Query_BetroffeneMaterialFertigungsaufträge(int materialid)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT fap.AuftragID, fap.PositionID ");
            sb.Append("FROM Fertigungsauftragsposition fap ");
            sb.Append("JOIN Fertigungsauftrag fa ON fap.AuftragID = fa.AuftragID ");
            sb.Append(string.Format("WHERE NOT fa.eStatus = {0} AND fap.eTyp = {1} AND fap.OberpositionID IS NOT NULL AND fap.KomponentenID = {2} ",
                (int)(EnumWrapper)FertigungsauftragStatus.Abgeschlossen, (int)(EnumWrapper)FAPositionsTyp.Material, materialid));

            return sb.ToString();
        }

        /// <summary>
        /// Matches assembly positions by technology number text, escaped the same way as in
        /// Query_BetroffeneBaugruppenIDs.
        /// </summary>
        private string Query_BetroffeneBaugruppenFertigungsaufträge(string baugruppennummer)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT fap.AuftragID, fap.PositionID ");
            sb.Append("FROM Fertigungsauftragsposition fap ");
            sb.Append("JOIN Fertigungsauftrag fa ON fap.AuftragID = fa.AuftragID ");
            sb.Append("JOIN Technologie t ON t.TechnologieID = fap.KomponentenID ");
            sb.Append(string.Format("WHERE NOT fa.eStatus = {0} AND fap.eTyp = {1} AND fap.OberpositionID IS NOT NULL AND t.aTechnologieNummer = '{2}' ",
                (int)(EnumWrapper)FertigungsauftragStatus.Abgeschlossen, (int)(EnumWrapper)FAPositionsTyp.Technologie, (baugruppennummer ?? string.Empty).Replace("'", "''")));

            return sb.ToString();
        }
        #endregion

        #region Parameter
        /// <summary>
        /// Read by every order entry when it computes its demand, so these flags must not change
        /// between loading and display.
        /// </summary>
        public bool SollIst
        {
            get
            {
                return this.sollist;
            }
        }

        public bool BDE
        {
            get
            {
                return this.bde;
            }
        }

        public bool Entnommene
        {
            get
            {
                return this.entnommene;
            }
        }

        /// <summary>
        /// True once any stage was aborted; Artikelpositionen may then be only partly filled.
        /// </summary>
        public bool Cancelled
        {
            get
            {
                return this.cancel;
            }
        }
        #endregion
    }

    /// <summary>
    /// One report row for a variant. Article data is delegated to the loaded Artikel, and demand
    /// comes from the order entries that the report attaches.
    /// </summary>
    public class ArtikelpositionBerichtMaterialBedarf
    {
        private int id;
        private Artikel artikel;
        private Dictionary<int, FertigungsauftragBerichtMaterialbedarf> fertigungsaufträge;

        public ArtikelpositionBerichtMaterialBedarf(int id, Artikel artikel)
        {
            this.id = id;
            this.artikel = artikel;

        }

        #region Getter
        public int ID
        {
            get
            {
                return this.id;
            }
        }
        /// <summary>
        /// An article linked to a valid technology is treated as an assembly.
        /// </summary>
        public bool IstBaugruppe
        {
            get
            {
                return this.artikel.TechnologieID.IsValidID();
            }
        }
        public string Artikelnummer
        {
            get
            {
                return this.artikel.Artikelnummer;
            }
        }
        public string Artikelnummer2
        {
            get
            {
                return this.artikel.Artikelnummer2;
            }
        }
        public string Bezeichnung
        {
            get
            {
                return this.artikel.Bezeichnung;
            }
        }
        /// <summary>
        /// Returns the article's description, not a second name field.
        /// </summary>
        public string Bezeichnung2
        {
            get
            {
                return this.artikel.Beschreibung;
            }
        }
        /// <summary>
        /// Queried anew from stock on every read and converted from the sales unit into the
        /// production unit. Each read costs a lookup, and Materialbedarf of every order entry reads
        /// it just to get the unit.
        /// </summary>
        public WertEinheit Lagerbestand
        {
            get
            {
                decimal bestand = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.Bestand(this.artikel, null);
                return new WertEinheit(this.artikel.BasisArtikel.VkEinheitZuPpsEinheit(bestand), this.artikel.BasisArtikel.PPSEinheit);
            }
        }
        /// <summary>
        /// Adds up the demand of every order entry, starting from zero in the production unit, and
        /// converts the sum into that unit; with no entries the result is zero.
        /// </summary>
        public WertEinheit Gesamtbedarf
        {
            get
            {
                WertEinheit gesamtbedarf = new WertEinheit(0.0M, this.artikel.BasisArtikel.PPSEinheit);
                foreach (FertigungsauftragBerichtMaterialbedarf auftrag in this.Fertigungsaufträge.Values)
                {
                    gesamtbedarf = gesamtbedarf + auftrag.Materialbedarf;
                }
                return gesamtbedarf.Convert(this.artikel.BasisArtikel.PPSEinheit);
            }
        }
        public Dictionary<int, FertigungsauftragBerichtMaterialbedarf> Fertigungsaufträge
        {
            get
            {
                if (this.fertigungsaufträge == null)
                {
                    this.fertigungsaufträge = new Dictionary<int, FertigungsauftragBerichtMaterialbedarf>();
                }
                return this.fertigungsaufträge;
            }
        }
        #endregion
    }

    /// <summary>
    /// Demand of one production order for one row's variant. The loader fills the public fields and
    /// Auftragspositionen before Materialbedarf is first read.
    /// </summary>
    public class FertigungsauftragBerichtMaterialbedarf
    {
        private BerichtMaterialbedarf bericht;
        public int id;
        public FertigungsauftragArt Art;
        public int Nummer;
        public string VolleNummer;
        public string Bezeichnung;
        public ZephirDate Liefertermin;
        private WertEinheit materialbedarf;
        private ArtikelpositionBerichtMaterialBedarf artikelposition;
        private Dictionary<int, FertigungsauftragPosition> auftragspositionen;

        public FertigungsauftragBerichtMaterialbedarf(BerichtMaterialbedarf bericht, ArtikelpositionBerichtMaterialBedarf artikelposition, int id)
        {
            this.bericht = bericht;
            this.id = id;
            // Placeholder values that stay in place until the loader copies the order's header
            // data.
            this.Art = FertigungsauftragArt.Lagerauftrag;
            this.Nummer = 0;
            this.VolleNummer = string.Empty;
            this.Bezeichnung = string.Empty;
            this.materialbedarf = null;
            this.artikelposition = artikelposition;
            this.Liefertermin = null;
        }

        #region Getter
        public int ID
        {
            get
            {
                return this.id;
            }
        }
        /// <summary>
        /// Computed on the first read and then cached, so positions added afterwards are not
        /// counted; the running total starts at zero in the unit of the row's stock value.
        /// </summary>
        public WertEinheit Materialbedarf
        {
            get
            {
                if (this.materialbedarf == null)
                {
                    this.materialbedarf = new WertEinheit(0.0M, this.artikelposition.Lagerbestand.AktEinheit);
                    foreach (FertigungsauftragPosition fap in this.Auftragspositionen.Values)
                    {
                        //Materialposition laden
                        MatZuordnungBase materialposition = null;
                        // For a material position, the matching technology line is the material
                        // line whose assignment ID equals the position's. For an assembly
                        // position, it is the assembly line with the same variant as the
                        // position's article. Only the first match is used, and if none matches,
                        // null is passed on.
                        if ((fap.Typ == FAPositionsTyp.Material) && (fap.TechPosition.MaterialCollection.Count > 0))
                        {
                            foreach (MaterialPosition mp in fap.TechPosition.MaterialCollection)
                            {
                                if (mp.MatZuOrdnungID == fap.TechPosMatZuordnungID)
                                {
                                    materialposition = mp;
                                    break;
                                }
                            }
                        }
                        else if ((fap.Typ == FAPositionsTyp.Technologie) && (fap.TechPosition.BaugruppenCollection.Count > 0))
                        {
                            foreach (BaugruppenPosition bp in fap.TechPosition.BaugruppenCollection)
                            {
                                if (bp.VariantenID == fap.WaWiArtikel.VariantenID)
                                {
                                    materialposition = bp;
                                    break;
                                }
                            }
                        }//if-else

                        // Any exception from the target/actual calculation is reported as a
                        // notification, so one bad position does not stop the total. The user is
                        // told that the demand shown may be incomplete.
                        try
                        {
                            // The report's three flags decide which parts of the target/actual
                            // calculation make up the quantity added for this position.
                            this.materialbedarf = this.materialbedarf + fap.SollIstAbgleichMaterialMenge(materialposition, null, this.bericht.SollIst, this.bericht.BDE, this.bericht.Entnommene);
                        }
                        catch (Exception ex)
                        {
                            ZephirEvents.Notification(ex);
                        }
                    }//foreach
                }
                return this.materialbedarf;
            }
        }
        public ArtikelpositionBerichtMaterialBedarf Artikelposition
        {
            get
            {
                return this.artikelposition;
            }
        }
        public Dictionary<int, FertigungsauftragPosition> Auftragspositionen
        {
            get
            {
                if (this.auftragspositionen == null)
                {
                    this.auftragspositionen = new Dictionary<int, FertigungsauftragPosition>();
                }
                return this.auftragspositionen;
            }
        }
        #endregion
    }//class
}//namespace
