/*
 * Holds one link between an order item position and a document, with its quantities, customer
 * data, delivery date and the production order it belongs to. Most values come in through the
 * constructor and are read-only afterwards. The document, the production order and the delivery
 * address are loaded on first access and cached in their fields. The TrySet overloads let a caller
 * hand over objects it has already loaded, so the lazy getters do not load them again; this works
 * only if nothing is cached yet and the IDs match.
 */
using System.Linq;
using DatabaseLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using BelegeModul;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Belege.Interfaces;

namespace PPS.Fertigungsaufträge
{
    public class BelegZuordnung
    {
        private int bestellungArtikelPositionenID;
        public int BestellungArtikelPositionenID
        {
            get
            {
                return bestellungArtikelPositionenID;
            }
        }

        private WertEinheit menge;
        public WertEinheit Menge
        {
            get
            {
                return menge;
            }
            set
            {
                menge = value;
            }
        }

        private WertEinheit zusatzmenge;
        public WertEinheit ZusatzMenge
        {
            get
            {
                return zusatzmenge;
            }
            set
            {
                zusatzmenge = value;
            }
        }

        private int belegID;

        private long belegNummer;
        private IBeleg beleg;
        public IBeleg Beleg
        {
            get
            {
                // Loads the document only on first access and only when an ID exists; the
                // assignment expression caches it. With belegID 0 this returns null on every call.
                if (this.beleg == null && belegID != 0)
                {
                    return this.beleg = WaWi.Belege.Base.BelegController.BelegLaden(belegID);
                }
                return this.beleg;
            }
        }

        public BelegTyp BelegTyp
        {
            get
            {
                // Without a cached document, only the type column is read from einkaufbeleg
                // instead of loading the whole document. The result is not cached, so every access
                // runs the query again.
                if (beleg == null)
                {
                    if (belegID != 0)
                    {
                        using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT belegtyp FROM einkaufbeleg WHERE belegid = " + BelegID))
                        {
                            if (dr.Read())
                                return (BelegTyp)dr.GetInt32("belegtyp");
                        }
                    }
                    // Fallback value, returned when belegID is 0 or no row matches.
                    return unchecked((BelegTyp)(-1073741822));
                }
                else
                    return beleg.BelegTyp;
            }
        }
        public long BelegNummer
        {
            get
            {
                return belegNummer;
            }
        }
        public int BelegID
        {
            get
            {
                return belegID;
            }
        }
        private ZephirDate angebotLieferFrist;
        public ZephirDate AngebotLieferFrist
        {
            get { return angebotLieferFrist; }
        }

        private int variantenID;
        public int VarianteID
        {
            get
            {
                return variantenID;
            }
        }

        private int kundenID;
        public int KundenID
        {
            get
            {
                return kundenID;
            }
        }
        private int kundenNummer;
        public int KundenNummer
        {
            get
            {
                return kundenNummer;
            }
        }
        private string kundenBezeichnung;
        public string KundenBez
        {
            get
            {
                return kundenBezeichnung;
            }
        }

        private string kundenLieferAdresse;
        /// <summary>
        /// Lieferanschrift der Belegposition (Bezeichnung, Straße, PLZ Ort); leer, wenn die Position keine Lieferanschrift hat.
        /// </summary>
        public string KundenLieferAdresse
        {
            get
            {
                // Null means "not loaded yet". Setting it to an empty string before the query
                // means a position without an address, or with no matching row, is not queried
                // again.
                if (kundenLieferAdresse == null)
                {
                    kundenLieferAdresse = "";
                    using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                        "SELECT bla.aBez, a.aStrasse, a.aPLZ, a.aOrt FROM bestellungArtikelPositionen bap " +
                        "JOIN bestellunglieferanschriften bla ON bla.BestellungLieferanschriftenID = bap.LieferanschriftID " +
                        "LEFT JOIN Anschrift a ON a.AnschriftID = bla.AnschriftID WHERE bap.BestellungArtikelPositionenID = @id",
                        new Parameter("id", bestellungArtikelPositionenID)))
                    {
                        // Empty parts are dropped before joining. For example, aBez "Muster", an
                        // empty street, PLZ "12345" and an empty Ort give "12345" after Trim and
                        // the result "Muster, 12345". If PLZ and Ort are both empty, the single
                        // space trims to "" and that part is dropped too.
                        if (dr.Read())
                            kundenLieferAdresse = string.Join(", ", new[] { dr.GetNullsafeString("aBez"), dr.GetNullsafeString("aStrasse"),
                                (dr.GetNullsafeString("aPLZ") + " " + dr.GetNullsafeString("aOrt")).Trim() }.Where(s => !string.IsNullOrEmpty(s)));
                    }
                }
                return kundenLieferAdresse;
            }
        }

        private Fertigungsauftrag feau;
        private int feauID;
        public Fertigungsauftrag FertAuftrag
        {
            get
            {
                // Builds the production order from its ID on first access and caches it. Changing
                // FertAuftragID later does not clear an order that is already cached.
                if (feau == null && feauID != 0)
                    return feau = new Fertigungsauftrag(feauID);
                return feau;
            }
        }
        public int FertAuftragID
        {
            get
            {
                return feauID;
            }
            set
            {
                feauID = value;
            }
        }

        /// <summary>
        /// ID of the row in FeAuftragBelegzuordnung (set on insert and when loaded).
        /// </summary>
        public int ZuordnungID { get; set; }

        private bool isDummy;
        public bool IsDummy
        {
            get
            {
                return isDummy;
            }
        }

        /// <summary>
        /// Every instance starts as new; only the setter changes this flag.
        /// </summary>
        private bool isnew = true;
        public bool IsNew
        {
            get
            {
                return isnew;
            }
            set
            {
                isnew = value;
            }
        }

        public BelegZuordnung(int bestellungArtikelPositionenID, WertEinheit menge, WertEinheit zusatzmenge,
            long belegnummer, int belegID,
            int variantenID, int kundenID, int kundenNummer, string kundenBez,
            int auftragID, ZephirDate angebotLieferFrist)
        {
            this.bestellungArtikelPositionenID = bestellungArtikelPositionenID;
            this.menge = menge;
            this.zusatzmenge = zusatzmenge;
            this.belegNummer = belegnummer;
            this.belegID = belegID;

            this.variantenID = variantenID;

            this.kundenID = kundenID;
            this.kundenNummer = kundenNummer;
            this.kundenBezeichnung = kundenBez;

            this.feauID = auftragID;
            this.angebotLieferFrist = angebotLieferFrist;
            // A link without a document counts as a dummy. This is fixed at construction because
            // belegID has no setter.
            this.isDummy = belegID == 0;
        }

        /// <summary>
        /// setzt den Auftrag, falls seine ID dem bisherigen Wert der Puffervariablen entspricht. Redundante sets werden auf jedem Fall zurückgewiesen.
        /// </summary>
        public bool TrySet(Fertigungsauftrag auftrag)
        {
            // Returns false if an order is already cached (even the same one), if auftrag is null,
            // or if the IDs differ. For example, feauID 0 with auftrag.ID 5 is rejected.
            if (feau == null && auftrag != null && feauID == auftrag.ID)
            {
                feau = auftrag;
                return true;
            }
            return false;
        }

        public bool TrySet(IBeleg beleg)
        {
            // Same rule as for the production order. Once the Beleg getter has loaded and cached
            // the document, this overload always returns false.
            if (this.beleg == null && beleg != null && belegID == beleg.ID)
            {
                this.beleg = beleg;
                return true;
            }
            return false;
        }
    }
}
