namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Belege.Base;
    using WaWi.Belege.Interfaces;
    using WaWi.Geschäftspartner;
    using WindowsControlLibrary.Base.Attributes;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    
    /// <summary>
    /// Für eine Bestands-/Bedarfs- bzw. Produktionsliste gebrauchte Typen
    /// </summary>
    public class ArtikelBestandsbedingung
    {
        /// <summary>
        /// Loaded lazily by the Geschäftspartner property from gpID.
        /// </summary>
        private Geschäftspartner gp;
        /// <summary>
        /// Gibt die GeschäftspartnerID zurück
        /// </summary>
        [ListView_VisibleAttribute(true), List_AutoError(List_AutoAttribute.AutoErrorType.NotNull, null, 5, true)]
        public int GeschäftspartnerNummer = -1;

        /// <summary>
        /// Gibt den zugehörigen GeschäftspartnerToString zurück
        /// </summary>
        [List_Auto(typeof(Geschäftspartner), "GeschäftspartnerToString", "GeschäftspartnerID", "GeschäftspartnerNummer", AsComboBoxCriterion.Nummer, 0, false, null, "Name1", false), ListView_Visible(true)]
        public string GeschäftspartnerToString;

        private Artikel artikel;
        private decimal menge;
        private WertEinheit mengeProd;
        private WertEinheit restmenge;
        private IBeleg beleg;
        private ZephirDate belegdatum;
        private ZephirDate lieferfrist; // evtl. Generalschulden
        private ZephirDate lieferfrist2; // evtl. lieferdatum
        private bool istfix;
        private int belegID;
        public long BelegNummer;
        public BelegTyp BelegTyp;
        private int gpID;
        private int artikelID;
        private int bestellungArtikelPositionenID;
        private string bezeichnung;
        private int chance;

        /// <summary>
        /// Gibt an, ob diese Bedingung ein Abrufauftrag ist
        /// </summary>
        public bool Abrufauftrag = false;

        /// <summary>
        /// Drives DatenLaden. Without a valid value no lookup runs, and the fields keep their
        /// constructor values.
        /// </summary>
        public int LagerplanungID;

        /// <summary>
        /// Gibt die Bezeichnung (Lieferantenartikelbezeichnung) zurück
        /// </summary>
        [List_Auto(typeof(ArtikelBestandsbedingung), "Bezeichnung", "LagerplanungID", AsComboBoxCriterion.ID, 0, true, null, null, false), ListView_Visible(true), List_AutoError(List_AutoAttribute.AutoErrorType.NotNull, null, 5, true)]
        public string Bezeichnung
        {
            // bezeichnung is set only by DatenLaden, so it stays null when the lookup is skipped.
            get
            {
                DatenLaden();
                return this.bezeichnung;
            }
        }

        /// <summary>
        /// Chance um abgerufen zu werden für diese Bedingung in Prozent
        /// </summary>
        [List_Auto(false, null, null, false, 0, true, null, null, false), ListView_Visible(true)]
        public int Chance
        {
            get
            {
                return this.chance;
            }
            set
            {
                this.chance = value;
            }
        }

        /// <summary>
        /// Die Daten für dieses Objekt laden
        /// </summary>
        public void DatenLaden()
        {
            // Skipped when a partner is already known, so a construction with a valid gpID never
            // queries. After the several-rows or no-row branches gpID stays unset, and each later
            // access repeats the query.
            if (!DatensatzToolkit.IsValidID(LagerplanungID) || DatensatzToolkit.IsValidID(gpID))
            {
                return;
            }

            // erst Einkaufsvorschlag probieren
            using (IDataReaderEx zdt = User.Current.Datenbankverbindung.getResultReaderEx("(select BelegID, b.GeschaeftspartnerID, aLieferantenBez\r\n" +
                    "\t\t\t\tfrom einkaufbeleg b,bestellungartikelpositionen bap\r\n" +
                    "\t\t\t\twhere bap.BestellungID=b.BelegID and bap.lagerplanungID=" + this.LagerplanungID + ")" +
                    "union(\r\n" +
                    "\r\n" +
                    "\t\t\t\tselect BelegID, b.GeschaeftspartnerID, aLieferantenBez\r\n" +
                    "\t\t\t\tfrom einkaufbeleg b,bestellungartikelpositionen bap,stklst_positionen spos\r\n" +
                    "\t\t\t\twhere spos.StuecklistenID=bap.StuecklisteID and bap.BestellungID=b.BelegID \r\n" +
                    "\t\t\t\tand spos.art=" + ((int)BelegtextPositionsart.Artikel).ToString() + " and spos.lagerplanungID=" + this.LagerplanungID + ")" +
                    "union(\r\n" +
                    "\r\n" +
                    "\t\t\t\tselect BelegID, b.GeschaeftspartnerID, aLieferantenBez\r\n" +
                    "\t\t\t\tfrom (einkaufbeleg b, bestellungartikelpositionen bap)\t\r\n" +
                    "\t\t\t\tjoin stklst_positionen sp1 on sp1.StuecklistenID=bap.StuecklisteID and sp1.art=" + ((int)BelegtextPositionsart.Stückliste).ToString() +
                    " join stklst_positionen sp2 on sp2.StuecklistenID=sp1.artikelID and sp2.art=" + ((int)BelegtextPositionsart.Artikel).ToString() +
                    " where bap.BestellungID=b.BelegID and sp2.lagerplanungID=" + this.LagerplanungID + ")" +
                    "union(\r\n\r\n" +
                    "\t\t\t\tselect BelegID, b.GeschaeftspartnerID, aLieferantenBez from \r\n\t\t\t\teinkaufbeleg b\r\n\t\t\t\tleft join FeAuftragBelegZuordnung fabz on b.belegID=fabz.wawiBelegID" +
                    "\r\n\t\t\t\tjoin fertigungsauftrag feau on feau.auftragID=fabz.feAuftragID" +
                    "\r\n\t\t\t\tjoin fertigungsauftragsposition fap on fap.barchiv=0 AND fap.AuftragID=feau.AuftragID and fap.fapgeloeschtid IS NULL" +
                    "\r\n\t\t\t\tjoin Entnahmevorschlag ev on ev.fapID=fap.PositionID and reservID = " + this.LagerplanungID + ")"))
            {
                // The union finds purchase documents linked to LagerplanungID in four ways:
                // directly on an order position, through stklst_positionen article lines of the
                // position's Stückliste, through article lines of a Stückliste nested in it, and
                // through an Entnahmevorschlag reservation of a production order. UNION drops
                // identical rows, so a document reached by several paths counts once. More than
                // one remaining row means several documents, and then no partner or document is
                // taken.
                if (zdt.Rows > 1)
                {
                    this.bezeichnung = WaWi.Belege.Bedarfsliste.ArtikelBestandsbedingung.MehrereKunden;
                }
                else if (zdt.Read())
                {
                    // Only a single match fills partner, document and text.
                    this.gpID = zdt.GetInt32("GeschaeftspartnerID");
                    this.belegID = zdt.GetInt32("BelegID");
                    this.bezeichnung = zdt.GetString("aLieferantenBez");
                }
                else
                {
                    // With no match, neither gpID nor belegID changes.
                    this.bezeichnung = Sprachtools.Translate("Lagerauftrag");
                }
            }
        }

        /// <summary>
        /// Initialisiere ArtikelBestandsbedingung mit den notwendigen Werten
        /// </summary>
        /// <param name="gpID">Die GeschäftspartnerID</param>
        /// <param name="gpNummer">Die GeschäftspartnerNummer</param>
        /// <param name="gpBez">die GeschäftspartnerBezeichnung</param>
        /// <param name="artikelID">Die ArtikelID</param>
        /// <param name="menge">Die Artikelmenge</param>
        public ArtikelBestandsbedingung(int gpID, int gpNummer, string gpBez, int artikelID, WertEinheit menge, ZephirDate BelegDatum,
            ZephirDate lieferfrist, ZephirDate lieferfrist2, bool isFix, int belegID, long belegNummer, BelegTyp belegTyp, int bestellungArtikelPositionenID)
        {
            // A valid gpID here makes DatenLaden a no-op for this object.
            this.gpID = gpID;
            this.GeschäftspartnerNummer = gpNummer;
            this.GeschäftspartnerToString = gpBez;
            this.artikelID = artikelID;
            this.menge = menge.Wert;
            this.mengeProd = menge;
            this.belegdatum = BelegDatum;
            this.lieferfrist = lieferfrist;
            this.lieferfrist2 = lieferfrist2;
            this.istfix = isFix;
            this.belegID = belegID;
            this.BelegNummer = belegNummer;
            this.BelegTyp = belegTyp;
            // restmenge starts as the same value as mengeProd.
            this.restmenge = menge;
            this.bestellungArtikelPositionenID = bestellungArtikelPositionenID;
        }

        /// <summary>
        /// Die ID der Beleg(position) bei der der Artikel bestellt wird
        /// </summary>
        public int BestellungArtikelPositionenID
        {
            get
            {
                return this.bestellungArtikelPositionenID;
            }
        }

        /// <summary>
        /// Die BelegID des Belegs (Einkaufsvorschlag oder Fertigungsauftrag)
        /// </summary>
        public int BelegID
        {
            get
            {
                // May replace the constructor's belegID with the one found by DatenLaden.
                DatenLaden();
                return this.belegID;
            }
        }

        /// <summary>
        /// Das Objekt des Geschäftspartners
        /// </summary>
        public Geschäftspartner Geschäftspartner
        {
            get
            {
                // Runs first so a partner found by the lookup is available. The partner is then
                // loaded once and cached.
                DatenLaden();
                if (DatensatzToolkit.IsValidID(this.gpID) && this.gp == null)
                {
                    this.gp = Geschäftspartner.GeschäftspartnerLaden(this.gpID);
                }
                return this.gp;
            }
        }

        /// <summary>
        /// Die GeschäftspartnerID
        /// </summary>
        public int GeschäftspartnerID
        {
            get
            {
                return this.gpID;
            }
        }

        /// <summary>
        /// Das zugehörige Artikelobjekt
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                // Loaded once on first access. It stays null for an invalid artikelID.
                if (this.artikel == null)
                {
                    if (DatensatzToolkit.IsValidID(this.artikelID))
                    {
                        this.artikel = Artikel.Load(this.artikelID);
                    }
                }
                return this.artikel;
            }
        }

        /// <summary>
        /// Die ArtikelID
        /// </summary>
        public int ArtikelID
        {
            get
            {
                return this.artikelID;
            }
        }

        public decimal Menge
        {
            get
            {
                return this.menge;
            }
        }

        /// <summary>
        /// Die zu bestellende (bzw. zu liefernde) Menge
        /// </summary>
        public WertEinheit ProduktionMenge
        {
            get
            {
                return this.mengeProd;
            }
            set
            {
                this.mengeProd = value;
            }
        }

        /// <summary>
        /// Die für den Artikel noch übrige, zu verplanede Menge bei aFA
        /// </summary>
        public WertEinheit Restmenge
        {
            get
            {
                return this.restmenge;
            }
            set
            {
                this.restmenge = value;
            }
        }

        /// <summary>
        /// Das Belegobjekt des Belegs (Einkaufsvorschlag oder Fertigungsauftrag)
        /// </summary>
        public IBeleg Beleg
        {
            get
            {
                // DatenLaden may set belegID before it is checked.
                DatenLaden();
                // An object assigned through the setter wins over belegID and is not reloaded. A
                // loaded document is cached. Assigning null makes the next read load again from a
                // nonzero belegID.
                if (this.beleg != null)
                {
                    return this.beleg;
                }
                else if (this.belegID != 0)
                {
                    return this.beleg = BelegController.BelegLaden(this.belegID);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this.beleg = value;
            }
        }

        /// <summary>
        /// Das Datum bis zu dem der Artikel spätestens fertig/vorliegen soll.
        /// Bei Einkaufsvorschlag das "Lieferdatum" bei FA das "lieferdatum"
        /// </summary>
        public ZephirDate Lieferfrist
        {
            get
            {
                return this.lieferfrist;
            }
        }

        /// <summary>
        /// Das Datum ab dem spätestens mit der Bearbeitung begonnen werden soll.
        /// Bei Einkaufsvorschlag die "Generalschulden" beim FA gibt es soetwas nicht = null
        /// </summary>
        public ZephirDate Lieferfrist2
        {
            get
            {
                return this.lieferfrist2;
            }
        }

        /// <summary>
        /// Gibt an ob Datum (Lieferfrist) Fix ist,
        /// </summary>
        public bool IstFix
        {
            get
            {
                return this.istfix;
            }
        }

        /// <summary>
        /// Das Erstelldatum des Belegs, bzw. das Anlagedatum des Fertigungsauftrags
        /// </summary>
        public ZephirDate Belegdatum
        {
            get
            {
                return this.belegdatum;
            }
        }
    }
}
