/*
 * Loads one purchase document row from the einkaufbeleg table by its ID and exposes it through
 * IBeleg and ILagerbewegung, reading most values straight from that row and caching derived
 * objects the first time they are read. For incoming invoices with certain type keys, the
 * constructor subtracts amounts gathered by BelegBase.ABR_Collector from the stored tax and net
 * totals and from the cached per-tax-key slot arrays. Positions and the cash discount figures are
 * built together on the first read of ArtikelPositionen, so the Skontobetrag and Skontiert values
 * depend on that read having happened. Editing goes through a DataRowLocker: QueryEditmode can
 * first lock the related order documents found by HauptBelege, and Save runs the row update, the
 * lock's modification and the history between beginning and committing one transaction.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;
using GeschäftspartnerModul;
using PersonalModul;
using FiBuModul;
using WindowsControlLibrary.Benutzerverwaltung;
using LagerModul;
using ArtikelModul;
using ProjektModul;
using DatabaseLibrary;
using WährungsModul;
using ProvisionsgruppenModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace BelegeModul
{
	/// <summary>
	/// Most members read one column of zdt per call; those with a backing field compute their value
	/// once and then keep returning that cached object or number for the lifetime of the instance.
	/// </summary>
	public class Beleg_aus_DB: BelegExt, IBeleg, ILagerbewegung
    {
        /// <summary>
        /// The value -1 marks the type key as not yet read; TypSchlüssel replaces it with the
        /// eTypSchluessel column on first access, and any other value is taken as already loaded.
        /// </summary>
        private TypSchlüssel abrtyp = (TypSchlüssel)(-1);
        /// <summary>
        /// Decimal places for prices; -1 means NksPreise has not yet looked up the setting.
        /// </summary>
        private int nks = -1;
        /// <summary>
        /// Main documents this instance has asked to lock. LeaveEditmode() without arguments
        /// releases main documents only when this list is not empty.
        /// </summary>
        private List<IBeleg> gesperrteHauptBelege = new List<IBeleg>();
        /// <summary>
        /// Positions built by ArtikelPositionen; they are wrapped into apc, which is created once,
        /// so the list is filled only on that first read.
        /// </summary>
        private List<IArtikelPosition> myArtikel = new List<IArtikelPosition>();
        private int id;
        private User user;
        /// <summary>
        /// The single einkaufbeleg row for id. Nearly every getter reads from it, so it must exist
        /// before any property of this class is used.
        /// </summary>
        private ZephirDataTable zdt;
        private DB_Connection dbConn;
        /// <summary>
        /// Edit lock on the einkaufbeleg row keyed by BelegID; it also carries the Editiermodus
        /// state.
        /// </summary>
        private DataRowLocker rowLocker;
        private BelegTyp belegtyp;
        /// <summary>
        /// True when the document currency differs from the client currency; stored amounts are
        /// then divided by kurs and rounded to two places before they are returned.
        /// </summary>
        private bool belegInFremdwährung;
        private BelegHistory history;
        /// <summary>
        /// Amount arrays per tax key ID returned by ABR_Collector. The constructor removes each
        /// entry it matches to one of the three document slots, so only unmatched keys remain
        /// afterwards.
        /// </summary>
        private SortedDictionary<int, decimal[]> dict;
        /// <summary>
        /// Related order documents keyed by BestellungID, filled once by HauptBelege and returned
        /// unchanged on later reads.
        /// </summary>
        private Dictionary<int, IBeleg> hauptBelege;
        private ZephirDate belegDatum;
        private ArtikelPositionsCollection apc;
        /// <summary>
        /// This and the next two fields are filled only when ArtikelPositionen is first read; until
        /// then they stay 0, and so do Skontobetrag1, Skontobetrag2 and the base used by Skontiert1
        /// and Skontiert2.
        /// </summary>
        private decimal skontoBetrag1;
        private decimal skontoBetrag2;
        private decimal skontoGesamtwert;
        private Geschäftspartner geschäftspartner;
        private Zahlungsbedingung zahlungsbedingung;
        private Steuerschlüsselwrapper stSchl;
        /// <summary>
        /// Cached per-slot totals for the three tax keys, in the currency used for display, reduced
        /// in the constructor by the ABR amounts.
        /// </summary>
        private decimal[] steuerschlüsselGesamtWert;
        private decimal[] steuerschlüsselSteuerBetrag;
        private string warningMessage;
        private ZahlungsArt zahlungsart;

        /// <summary>
        /// Same as the two-argument constructor with the ABR adjustment turned on.
        /// </summary>
        public Beleg_aus_DB(int BelegID)
            : this(BelegID, true)
        {
        }

        /// <summary>
        /// The order of steps matters: the row has to be loaded before kurs, the currency flag or
        /// any property is read, because all of them read zdt. With CheckABR false the stored
        /// totals are kept as they are.
        /// </summary>
        public Beleg_aus_DB(int BelegID, bool CheckABR)
        {
            this.id = BelegID;
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            // Only creates the locker; no lock is requested until QueryEditmode is called.
            this.rowLocker = CreateDataRowLocker();
            // The row is selected by BelegID, which is also given as the key column.
            this.zdt = new ZephirDataTable(dbConn, "einkaufbeleg", "SELECT * FROM einkaufbeleg WHERE BelegID=" + BelegID, (ColumnDescriptor[])null, new string[] { "BelegID" });
            this.kurs = zdt.GetDecimal("fpKurs");
            belegDruckeinstellungen = (BelegDruckeinstellungen)zdt.GetInt32("xBelegDruckeinstellungen");
            // Goes through the Währung property, which reads WaehrungID from zdt and caches the
            // currency.
            this.belegInFremdwährung = !(this.user.Mandant.WährungID == Währung.ID);
            // Only incoming invoices get the adjustment; reading BelegTyp here caches the type
            // from the row.
            if (CheckABR && this.BelegTyp == BelegTyp.Eingangsrechnung)
            {
                if (this.TypSchlüssel == TypSchlüssel.Eingang
                    || this.TypSchlüssel == TypSchlüssel.Promi19
                    )
                {
                    // dict maps tax key IDs to amount arrays; below, index 1 is subtracted from
                    // the tax amount and index 2 from the net total.
                    dict = BelegBase.ABR_Collector(this, this.BelegDatum);
                    // Reading these properties builds the cached key wrapper and both slot arrays
                    // from the stored columns, so they exist before the loop reduces them.
                    Steuerschlüsselwrapper s = this.Steuerschlüssel;
                    decimal[] s1 = this.SteuerschlüsselGesamtWert, s2 = this.SteuerschlüsselSteuerBetrag;
                    int k;
                    decimal[] res;
                    // Both totals start from the stored columns, in the stored currency, before
                    // any reduction.
                    decimal stBetrag = zdt.GetDecimal("fpSteuerBetrag"), gesamtWert = zdt.GetDecimal("fpGesamtWert");
                    // With a null dict nothing is subtracted, but the unchanged totals are still
                    // written back below.
                    if (dict != null)
                    {
                        // Example: fpSteuerBetrag 380, fpGesamtWert 2000 and an entry for the slot
                        // 0 key with res[1] = 19 and res[2] = 100 give stBetrag 361 and gesamtWert
                        // 1900; with kurs 2 in a foreign-currency document, slot 0 loses 50 from
                        // its total and 9.50 from its tax.
                        for (int i = 0; i < 3; i++)
                        {
                            // Empty slots are skipped, so an entry for a key not held in any slot
                            // is never subtracted.
                            if (Steuerschlüssel[i] != null)
                            {
                                k = Steuerschlüssel[i].ID;
                                if (dict.TryGetValue(k, out res))
                                {
                                    stBetrag -= res[1];
                                    gesamtWert -= res[2];
                                    // The per-slot arrays may already be divided by the rate,
                                    // while stBetrag and gesamtWert are still in the stored
                                    // values. The res amounts are converted the same way for the slots.
                                    SteuerschlüsselGesamtWert[i] -= belegInFremdwährung ? FMath.Round(res[2] / kurs, 2) : res[2];
                                    SteuerschlüsselSteuerBetrag[i] -= belegInFremdwährung ? FMath.Round(res[1] / kurs, 2) : res[1];
                                    // Removing the key keeps a second slot holding the same key
                                    // from subtracting the same amounts again.
                                    dict.Remove(k);
                                }
                            }
                        }
                    }
                    // Only the two total columns are written into the row. The fpStSchl columns
                    // keep their stored values; the reduction for the slots lives only in the
                    // cached arrays.
                    zdt["fpSteuerBetrag"] = stBetrag;
                    zdt["fpGesamtWert"] = gesamtWert;
                }
            }
        }

        /// <summary>
        /// One locker per instance, bound to the current user and to this document's BelegID.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(this.user, "einkaufbeleg", "BelegID", id);
        }

        #region spezielle properties

        /// <summary>
        /// The first read picks the sales setting for sales document types and the purchase setting
        /// otherwise, and caches it; later changes to the settings are not seen by this instance.
        /// </summary>
        public int NksPreise
        {
            get
            {
                if (nks == -1)
                {
                    if (BelegTypen.IsVerkaufbeleg(this.BelegTyp))
                    {
                        nks = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK;
                    }
                    else
                    {
                        nks = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS;
                    }
                }
                return nks;
            }
        }

        /// <summary>
        /// Created on first use. The Verbucht and BereitsBezahlt setters record changes into it,
        /// and Save stores it.
        /// </summary>
        public History History
        {
            get
            {
                if (history == null)
                {
                    history = new BelegHistory(this);
                }
                return history;
            }
        }

        #endregion

        public bool FakturawerteGeschützt
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool Barzahlung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int AngebotsStatusID
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public WertEinheit Gesamtgewicht
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool AnschriftÄnderungsDialogAktiv
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public IList TempRohstoffpreiseList
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void NeueLieferfristBerechnen()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Währung AnzeigeWährung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal WertAnzeigen(decimal wert)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal WertAnzeigen(decimal wert, int anzNKS)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public decimal WertAnzeigen(decimal wert, Währung währung)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal WertAnzeigen(decimal wert, int anzNKS, Währung währung)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal WertAnzeigen2(decimal wert)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal WertAnzeigen2(decimal wert, int anzNKS)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal WertEingeben(decimal wert)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal WertEingeben(decimal wert, int anzNKS)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public BelegeFormularBase BelegeForm
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int PositionsnummernSchrittweite
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Delegates to BelegBase.Finde_Proformarechnungen with this document; both out values come
        /// from there.
        /// </summary>
        public bool ProformarechnungFinden(out bool istBezahlt, out decimal gezahlterBetrag)
        {
            return BelegBase.Finde_Proformarechnungen(this, out istBezahlt, out gezahlterBetrag);
        }


        public bool ProformarechnungFinden(out bool istBezahlt, out decimal gezahlterBetrag, int posID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal ProformarechnungBetrag
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public IArtikelPosition GetArtikelPositionByID(int artikelPositionID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Main document types never lock other documents here. For any other type, with
        /// HauptbelegeSperren true, each related order document is locked in turn, and an
        /// ApplicationException from one of them is turned into a message naming this document and
        /// the user who holds that lock, taken from its inner EditmodeFailedException.
        /// </summary>
        public bool QueryEditmode(bool HauptbelegeSperren)
        {
            if (!BelegTypen.IsHauptbeleg(this.BelegTyp))
            {
                if (HauptbelegeSperren)
                {
                    try
                    {
                        foreach (IBeleg beleg in this.HauptBelege.Values)
                        {
                            // Added before the lock attempt, so after a failure the list holds the
                            // documents locked so far and also the one whose lock failed.
                            gesperrteHauptBelege.Add(beleg);
                            beleg.QueryEditmode();
                        }
                    }
                    catch (ApplicationException ex)
                    {
                        EditmodeFailedException efException = (EditmodeFailedException)ex.InnerException;

                        throw new ApplicationException(Sprachtools.Translate(
                            "Der Beleg {0} kann nicht bearbeitet werden, da ein dazugehöriger Hauptbeleg bereits von {1} bearbeitet wird.",
                            new object[] { BelegeToolkit.BelegTypKurzzeichen(this.BelegTyp) + this.BelegNummer, efException.User.VollName }));
                    }
                }
            }

            // The own row lock is requested only after the main documents are handled. A false
            // result from the locker returns false, and an EditmodeFailedException becomes an
            // ApplicationException naming the current holder, with the original kept as inner
            // exception.
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    // Load is called only when the lock was granted.
                    this.Load();
                    return true;
                }
                else return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate(
                    "Der Beleg {0} kann nicht bearbeitet werden, da er bereits von {1} bearbeitet wird.",
                    new object[] { BelegeToolkit.BelegTypKurzzeichen(this.BelegTyp) + this.BelegNummer, ex.User.VollName }), ex);
            }
        }

        /// <summary>
        /// With HauptbelegeEntsperren true, each document from HauptBelege is released and removed
        /// from the locked list. The own row lock is released in both cases, and always last.
        /// </summary>
        public void LeaveEditmode(bool HauptbelegeEntsperren)
        {
            // Reading HauptBelege here runs its query if it has not been loaded yet.
            if (HauptbelegeEntsperren)
                foreach (IBeleg beleg in this.HauptBelege.Values)
                {
                    gesperrteHauptBelege.Remove(beleg);
                    beleg.LeaveEditmode();
                }
            this.rowLocker.LeaveEditmode();
        }

        public bool MarkiereHauptbelegAlsGesperrt(int hauptbelegID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The query follows up to two successor steps: e1 is a purchase position tied to an order
        /// position, e2 a position whose predecessor is e1, and e3 a position whose predecessor is
        /// e2. Any order whose positions lead to this document's positions in zero, one or two
        /// steps is found. The result is cached, so later calls return the same dictionary even if
        /// the data changes.
        /// </summary>
        public IDictionary HauptBelege
        {
            get
            {
                if (hauptBelege != null) return hauptBelege;

                hauptBelege = new Dictionary<int, IBeleg>();
                // The LEFT JOINs keep e1 rows that have no successors, so a document that holds e1
                // itself still matches through e1.BelegID.
                using (DataReaderEx cursor = dbConn.getResultReaderEx(
                    "SELECT DISTINCT b.BestellungID\r\n"
                    + "FROM einkaufartikelpositionen e1\r\n"
                    + "LEFT JOIN einkaufartikelpositionen e2 ON e2.VorgaengerPositionID=e1.EinkaufArtikelPositionenID\r\n"
                    + "LEFT JOIN einkaufartikelpositionen e3 ON e3.VorgaengerPositionID=e2.EinkaufArtikelPositionenID\r\n"
                    + "JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=e1.BestellungArtikelPositionenID\r\n"
                    + "WHERE " + this.id + " IN (e1.BelegID,e2.BelegID,e3.BelegID)\r\n"
                    + "ORDER BY 1"))
                    while (cursor.Read())
                    {
                        // DISTINCT keeps the IDs unique, which Add needs to avoid a duplicate key
                        // exception. Each main document is opened with the ABR check on, so it
                        // goes through the same constructor adjustment if it is an incoming
                        // invoice.
                        hauptBelege.Add(cursor.GetInt32(0), new Beleg_aus_DB(cursor.GetInt32(0)));
                    }
                return hauptBelege;
            }
        }

        public void NeuBerechnen()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public BasisArtikelPosition QueryHauptBelegPos(int bestellungID, int bestellungsPositionID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LoadPositions()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetGedruckt(bool gedruckt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Ansprechpartner Ansprechpartner
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool Repariert
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool Umgerechnet
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Rate read once in the constructor from fpKurs; foreign-currency amounts in this class
        /// are divided by it.
        /// </summary>
        public decimal Kurs
        {
            get
            {
                return kurs;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Read from the row on every call, not cached.
        /// </summary>
        public ZephirDate KursDatum
        {
            get
            {
                return zdt.GetZephirDate("dateKursVom");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Cached after the first lookup of WaehrungID; the constructor already triggers this
        /// lookup.
        /// </summary>
        public override Währung Währung
        {
            get
            {
                if (währung == null)
                    währung = Währung.GetByID(zdt.GetInt32("WaehrungID"));
                return währung;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsFremdwährung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int Chance
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsDeleted
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void Delete(bool bestandzurücksetzen)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Delete(bool bestandzurücksetzen, bool ignorePPSconstraints)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Load()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal MaxÜberführungsmenge(IArtikelPosition pos)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void FälligkeitsDatumBerechnen()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Lieferanschrift GetDefaultLieferanschrift()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ChargenVorgabe ChargenVorgabe
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ZephirDate AUbestätigtAm
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool DruckAsAUBestätigung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int ChargenAddon
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public SerialVorgabe SerialVorgabe
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int SerialAddon
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public PreisbasisEnum PreisbasisÜberführung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal MaxRückführungsmenge(IArtikelPosition pos)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void InitBelegÜberführung(IBeleg quellBeleg, Geschäftspartner auftragKunde)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IArtikelPosition ArtikelPositionsÜberführung(IArtikelPosition quellPos, decimal abrufmenge)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IPosition TextPositionsÜberführung(ITextPosition quellPos)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void BelegVerifizieren()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public BelegTyp[] VorgängerBelegTypen()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Lieferanschrift GetLieferanschriftFromID(int lieferanschriftID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Steuerschlüssel SteuerschlüsselTest(int stSchlID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Steuerschlüssel TrySteuerschlüsselHinzufügen(int stSchlID, int variantenid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void KomplettPrüfung()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IstFolgeBelegVon(IBeleg beleg)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public BelegStatistik[] GesamtWerteAktualisieren(IList positionen)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public BelegStatistik BelegStat_MW
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public BelegStatistik BelegStat_BW
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string GeschäftspartnerBez
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string FälligkeitsDatumBez
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string LieferantenAnsp
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int Lieferantennummer
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string LieferantenBez
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string LieferantenBez2
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string LieferantenBez3
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public long BelegNummer
        {
            get
            {
                return zdt.GetInt64("BelegNummer");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// The prefix from BelegTypKurzzeichen followed by BelegNummer, with no separator;
        /// QueryEditmode builds its error messages the same way.
        /// </summary>
        public string VolleNummer
        {
            get
            {
                return BelegeToolkit.BelegTypKurzzeichen(this.BelegTyp) + zdt.GetInt64("BelegNummer");
            }
        }

        public WindowsControlLibrary.AnschriftControls.Anschrift Anschrift
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ZephirDate FälligkeitsDatum
        {
            get
            {
                return zdt.GetZephirDate("dateFaellig");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ZephirDate FälligkeitsDatum2
        {
            get
            {
                return zdt.GetZephirDate("dateFaellig2");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ZephirDate FälligkeitsDatumBestätigt
        {
            get
            {
                return zdt.GetZephirDate("dateBestFaellig");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// When dateAusgang is null, the date from dbConn.GetDateTime with the time removed is
        /// used. The value is cached, so repeated reads return the same fallback date, and the
        /// constructor passes it to ABR_Collector.
        /// </summary>
        public ZephirDate BelegDatum
        {
            get
            {
                if (belegDatum == null)
                    belegDatum = zdt.GetZephirDate("dateAusgang") ?? new ZephirDate(dbConn.GetDateTime().Date);
                return belegDatum;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string Notizen
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ZephirDate Geändert
        {
            get
            {
                return zdt.GetZephirDate("dateLetzteAenderung");
            }
        }

        public ZephirDate Erstellt
        {
            get
            {
                return zdt.GetZephirDate("dateErstellung");
            }
        }

        /// <summary>
        /// The value 0 counts as not yet read, so a stored type of 0 is read from the row again on
        /// every call.
        /// </summary>
        public BelegTyp BelegTyp
        {
            get
            {
                if (belegtyp == 0)
                    belegtyp = (BelegTyp)zdt.GetInt32("BelegTyp");
                return belegtyp;
            }
        }

        public TypSchlüssel TypSchlüssel
        {
            get
            {
                if (abrtyp == (TypSchlüssel)(-1))
                    abrtyp = (TypSchlüssel)zdt.GetInt32("eTypSchluessel");
                return abrtyp;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Looked up from eBruttoNetto on every read, not cached.
        /// </summary>
        public BruttoNetto BruttoNetto
        {
            get
            {
                return BruttoNetto.GetByID(zdt.GetInt32("eBruttoNetto"));
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool Ausgedruckt
        {
            get
            {
                return zdt.GetBoolean("Druckstatus");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int Version
        {
            get
            {
                return zdt.GetInt32("Version");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool RowLockerVersionChanged
        {
            get { return !rowLocker.VersionChanged; }
        }

        public bool Geschützt
        {
            get
            {
                return zdt.GetBoolean("bGeschuetzt");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// The Abgeschlossen and Bezahlt setters change only the row in memory and record nothing
        /// in the history; the value is written to the table by Save.
        /// </summary>
        public bool Abgeschlossen
        {
            get
            {
                return zdt.GetBoolean("bGebucht");
            }
            set
            {
                zdt["bGebucht"] = value;
            }
        }

        public bool Bezahlt
        {
            get
            {
                return zdt.GetBoolean("bBezahlt");
            }
            set
            {
                zdt["bBezahlt"] = value;
            }
        }

        public bool Archiv
        {
            get
            {
                return zdt.GetBoolean("bArchiv");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public User Bearbeiter
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Personal Betreuer
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public PositionsCollection Positionen
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// On the first read, this getter loads this document's positions together with the order
        /// position flags and accounts, builds the collection and computes the cash discount
        /// figures in one pass. Later reads return the cached collection without any recomputation.
        /// </summary>
        public ArtikelPositionsCollection ArtikelPositionen
        {
            get
            {
                if (apc == null)
                {
                    // Reset before summing so that the figures reflect only this load.
                    skontoBetrag1 = 0;
                    skontoBetrag2 = 0;
                    skontoGesamtwert = 0;
                    // Skontable totals per tax key ID of the order position.
                    Dictionary<int, decimal> skonto = new Dictionary<int, decimal>(3);

                    Artikel_aus_DB ap;
                    int kont,ks,kt,st;
                    decimal fpGp;
                    using (DataReaderEx cursor = dbConn.getResultReaderEx(
                        "SELECT e.fpGesamtpreis,b.bSkonto,b.KostenstelleID,b.KostentraegerID,b.KostenkontoID,b.SteuerschluesselID "
                        + "FROM einkaufartikelpositionen e "
                        + "JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID "
                        + "WHERE e.BelegID=" + id))
                    {
                        while (cursor.Read())
                        {
                            fpGp = cursor.GetDecimal("fpGesamtpreis");
                            // An ID of 0 becomes a null account, cost centre, cost unit or tax key
                            // for the position.
                            kont = cursor.GetNullsafeInt("KostenkontoID");
                            ks = cursor.GetNullsafeInt("KostenstelleID");
                            kt = cursor.GetNullsafeInt("KostentraegerID");
                            st = cursor.GetNullsafeInt("SteuerschluesselID");
                            // Kostenstelle is used both for the cost centre ID and for the cost
                            // unit ID.
                            ap = new Artikel_aus_DB(this, cursor.GetBoolean("bSkonto"), fpGp, kont == 0 ? null : new FiBuModul.SachKonto(kont), ks == 0 ? null : new Kostenstelle(user, ks), kt == 0 ? null : new Kostenstelle(user, kt), st == 0 ? null : new Steuerschlüssel(user, st));
                            // Only positions the Artikel_aus_DB reports as skontable go into the
                            // sums; positions without a tax key are summed under ID 0.
                            if (ap.Skontierbar)
                            {
                                if (skonto.ContainsKey(st))
                                    skonto[st] += fpGp;
                                else
                                    skonto.Add(st, fpGp);
                            }
                            myArtikel.Add(ap);
                        }
                    }
                    apc = new ArtikelPositionsCollection(myArtikel);

                    // Decimal places of the document currency, used to round the base and both
                    // discount amounts before conversion.
                    int nks = Währung.Nachkommastellen;
                    // The document discount, as a percent, lowers each base: fpRabatt 2 gives the
                    // factor 0.98, so a skontable sum of 1000 becomes 980 before the tax handling.
                    decimal skontoFaktor = 1 - BelegRabatt / 100m;
                    for (int i = 0; i < 3; i++)
                    {
                        // Sums for tax key IDs that are not in one of the three document slots,
                        // including ID 0, never enter the base.
                        Steuerschlüssel strk = this.Steuerschlüssel[i];
                        if (strk != null && skonto.ContainsKey(strk.ID))
                        {
                            // The skontable base is taken as gross. Net sums get tax added and
                            // gross sums are used as they are, and each key is rounded to the document
                            // currency.
                            if (this.BruttoNetto == BruttoNetto.Netto)
                                skontoGesamtwert += FMath.Round(FMath.NettoSteuernAufschlagen((skonto[strk.ID] * skontoFaktor), strk.Steuersatz), nks);
                            else
                                skontoGesamtwert += FMath.Round(skonto[strk.ID] * skontoFaktor, nks);
                        }
                    }
                    // Both amounts use the same gross base, with the first and the second rate
                    // from the payment terms.
                    skontoBetrag1 = FMath.Round(FMath.SkontoBerechnen(skontoGesamtwert, this.Zahlungsbedingung.SkontoSatz), nks);
                    skontoBetrag2 = FMath.Round(FMath.SkontoBerechnen(skontoGesamtwert, this.Zahlungsbedingung.SkontoSatz2), nks);
                    // The discount amounts are then converted with the rate into the client
                    // currency. The base stays in document currency.
                    nks = user.Mandant.Währung.Nachkommastellen;
                    // Converted with the client currency's decimal places, e.g. 34.99 with kurs
                    // 1.1 becomes 31.81 when two places apply.
                    skontoBetrag1 = FMath.Round(skontoBetrag1 / kurs, nks);
                    skontoBetrag2 = FMath.Round(skontoBetrag2 / kurs, nks);
                }
                return apc;
            }
        }

        /// <summary>
        /// Prefers the ID of an already loaded partner and otherwise reads the column, so asking
        /// for the ID never loads the partner.
        /// </summary>
        public int GeschäftspartnerID
        {
            get
            {
                if (this.geschäftspartner != null) return this.geschäftspartner.ID;
                return zdt.GetInt32("GeschaeftspartnerID");
            }
        }

        public Geschäftspartner Geschäftspartner
        {
            get
            {
                if (geschäftspartner == null)
                {
                    // Loaded once from GeschäftspartnerID and then cached.
                    geschäftspartner = Geschäftspartner.GetGeschäftspartner(this.GeschäftspartnerID);
                }
                return geschäftspartner;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Stays 0 until ArtikelPositionen has been read, because only that getter computes it.
        /// </summary>
        public decimal Skontobetrag1
        {
            get
            {
                return skontoBetrag1;
            }
        }

        public decimal Skontobetrag2
        {
            get
            {
                return skontoBetrag2;
            }
        }

        /// <summary>
        /// The amount left to pay after the first discount. The base is divided by the rate like
        /// the discount amount, so both terms are in the same currency.
        /// </summary>
        public decimal Skontiert1
        {
            get
            {
                return FMath.Round(skontoGesamtwert / kurs, user.Mandant.Währung.Nachkommastellen) - skontoBetrag1;
            }
        }

        /// <summary>
        /// Same as Skontiert1 with the second discount, e.g. base 1166.20, kurs 1 and Skontobetrag2
        /// 23.32 give 1142.88.
        /// </summary>
        public decimal Skontiert2
        {
            get
            {
                return FMath.Round(skontoGesamtwert / kurs, user.Mandant.Währung.Nachkommastellen) - skontoBetrag2;
            }
        }

        /// <summary>
        /// The stored column as it is; after the constructor's ABR adjustment it holds the reduced
        /// figure.
        /// </summary>
        public decimal SteuerBetrag_BW
        {
            get
            {
                return zdt.GetDecimal("fpSteuerBetrag");
            }
        }

        /// <summary>
        /// Example: 190 with kurs 1.25 gives 152.00. Rounding is always to two places, not to the
        /// currency's decimal places.
        /// </summary>
        public decimal SteuerBetrag
        {
            get
            {
                if (!belegInFremdwährung) return zdt.GetDecimal("fpSteuerBetrag");
                return FMath.Round(zdt.GetDecimal("fpSteuerBetrag") / kurs, 2);
            }
        }

        /// <summary>
        /// Sum of the stored net and tax columns, with no conversion.
        /// </summary>
        public decimal BruttoGesamtWert_BW
        {
            get
            {
                return this.NettoGesamtWert_BW + this.SteuerBetrag_BW;
            }
        }

        /// <summary>
        /// Each part is converted and rounded separately before the sum, so the result can differ
        /// by a cent from converting the stored gross figure directly.
        /// </summary>
        public decimal BruttoGesamtWert
        {
            get
            {
                return this.NettoGesamtWert + this.SteuerBetrag;
            }
        }

        public decimal NettoGesamtWert_BW
        {
            get
            {
                return zdt.GetDecimal("fpGesamtWert");
            }
        }

        public decimal NettoGesamtWert
        {
            get
            {
                // Example: 1900 with kurs 2 gives 950.00, rounded to two places as for the tax
                // amount.
                if (!belegInFremdwährung) return zdt.GetDecimal("fpGesamtWert");
                return FMath.Round(zdt.GetDecimal("fpGesamtWert") / kurs, 2);
            }
        }

        /// <summary>
        /// Every BruttoNetto value other than Brutto returns the net value.
        /// </summary>
        public decimal Gesamtwert
        {
            get
            {
                if (this.BruttoNetto != BruttoNetto.Brutto)
                    return this.NettoGesamtWert;
                return this.BruttoGesamtWert;
            }
        }

        /// <summary>
        /// A percentage; ArtikelPositionen uses it to lower the skontable base.
        /// </summary>
        public decimal BelegRabatt
        {
            get
            {
                return zdt.GetDecimal("fpRabatt");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Zahlungsbedingung Zahlungsbedingung
        {
            get
            {
                // Loaded once from ZahlungsBedID; ArtikelPositionen reads both discount rates from
                // it.
                if (zahlungsbedingung == null)
                    zahlungsbedingung = new Zahlungsbedingung(user, zdt.GetInt32("ZahlungsBedID"));
                return zahlungsbedingung;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string ZahlungsbedingungMatchcode
        {
            get
            {
                // Reading the matchcode loads the payment terms if they are not loaded yet.
                return this.Zahlungsbedingung.Matchcode;
            }
        }

        /// <summary>
        /// The slots come from StSchlID1 to StSchlID3. NULL or -1 leaves a slot null, and any other
        /// value is loaded through LoadSpeicherobjekt. The wrapper is cached, so the keys read in
        /// the constructor stay fixed for this instance.
        /// </summary>
        public Steuerschlüsselwrapper Steuerschlüssel
        {
            get
            {
                if (stSchl == null)
                {
                    stSchl = new Steuerschlüsselwrapper();
                    int value;
                    for (int i = 0; i < 3; i++)
                    {
                        string stSchlNo = "StSchlID" + (i + 1);
                        if (zdt.IsDBNull(stSchlNo)) stSchl[i] = null;
                        else
                        {
                            value = zdt.GetInt32(stSchlNo);
                            stSchl[i] = value == -1 ? null : FiBuModul.Steuerschlüssel.LoadSpeicherobjekt(value);
                        }
                    }
                }
                return stSchl;
            }
        }

        /// <summary>
        /// Built once from fpStSchlWert1 to fpStSchlWert3, divided by kurs and rounded to two
        /// places in a foreign-currency document. The array is returned as the same instance each
        /// time, so the constructor's subtractions show in every later read.
        /// </summary>
        public decimal[] SteuerschlüsselGesamtWert
        {
            get
            {
                if (steuerschlüsselGesamtWert == null)
                {
                    steuerschlüsselGesamtWert = new decimal[3];
                    for (int i = 0; i < 3; i++)
                    {
                        if (belegInFremdwährung)
                        {
                            steuerschlüsselGesamtWert[i] = FMath.Round(zdt.GetDecimal("fpStSchlWert" + (i + 1)) / kurs, 2);
                        }
                        else
                        {
                            steuerschlüsselGesamtWert[i] = zdt.GetDecimal("fpStSchlWert" + (i + 1));
                        }
                    }
                }
                return steuerschlüsselGesamtWert;
            }
        }

        public decimal[] SteuerschlüsselGesamtWertNetto
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal[] SteuerschlüsselGesamtWertBrutto
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Built like SteuerschlüsselGesamtWert from fpStSchlSteuerBetrag1 to
        /// fpStSchlSteuerBetrag3; callers share the same array instance, which the constructor also
        /// reduces.
        /// </summary>
        public decimal[] SteuerschlüsselSteuerBetrag
        {
            get
            {
                if (steuerschlüsselSteuerBetrag == null)
                {
                    steuerschlüsselSteuerBetrag = new decimal[3];
                    for (int i = 0; i < 3; i++)
                    {
                        if (belegInFremdwährung)
                        {
                            steuerschlüsselSteuerBetrag[i] = FMath.Round(zdt.GetDecimal("fpStSchlSteuerBetrag" + (i + 1)) / kurs, 2);
                        }
                        else
                        {
                            steuerschlüsselSteuerBetrag[i] = zdt.GetDecimal("fpStSchlSteuerBetrag" + (i + 1));
                        }
                    }
                }
                return steuerschlüsselSteuerBetrag;
            }
        }

        public bool Bestätigt
        {
            get
            {
                return zdt.GetBoolean("bBestaetigt");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool RechnungErhalten
        {
            get
            {
                return zdt.GetBoolean("bRechnungErhalten");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool WareErhalten
        {
            get
            {
                return zdt.GetBoolean("bWareErhalten");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool VorgangAbgeschlossen
        {
            get
            {
                return zdt.GetBoolean("bVorgangabgeschlossen");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool Verbucht
        {
            get
            {
                return zdt.GetBoolean("bVerbucht");
            }
            set
            {
                // The getter runs before the column is written, so the history receives the old
                // value and the new value in that order.
                History.OnUpdateValue("Verbucht", Verbucht, value);
                zdt["bVerbucht"] = value;
            }
        }

        public Projekt DefaultProjekt
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public LagerPlatz DefaultLagerplatz
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Kostenstelle DefaultKostenstelle
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Kostenstelle DefaultKostenträger
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Kostenstelle DefaultKostenstelle2
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Kostenstelle DefaultKostenträger2
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Kostenstelle DefaultKostenstelle3
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Kostenstelle DefaultKostenträger3
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Vertreter DefaultVertreter1
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Vertreter DefaultVertreter2
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int DefaultVertreterAnteil2
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool KomplettLieferung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool DirektLieferung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string ObjektBezeichnung
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void AddWarning(string s, KonsistenzFehlerTyp typ)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SynchronisiereLieferanschriften(LieferanschriftCollection lanschriften)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string WarningMessage
        {
            get
            {
                return warningMessage;
            }
        }

        public KonsistenzFehlerTyp KonsistenzFehlerTypen
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal RohGesamtWert
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal RohGesamtWertBrutto
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal RohGesamtWertNetto
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public LieferanschriftCollection Lieferanschriften
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ZahlungsArt Zahlungsart
        {
            get
            {
                // Loaded once from eZahlungsart and then cached.
                if (zahlungsart == null)
                    zahlungsart = ZahlungsArt.GetByID(zdt.GetInt32("eZahlungsart"));
                return zahlungsart;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string BelegNummer2
        {
            get
            {
                return zdt.GetString("BelegNummer2");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string Fakturahinweis
        {
            get
            {
                return zdt.GetString("aFakturahinweis");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ArtikelDruckAnsicht DefaultArtikelDruckAnsicht
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public ArtikelDruckAnsicht DefaultArtikelDruckAnsichtVorbeleg
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public BelegDruckeinstellungen BelegDruckeinstellungen
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool VertreterAbgerechnet
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int PreisListe
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal Rohgewinn
        {
            get
            {
                return zdt.GetDecimal("fpRohgewinn");
            }
        }

        public decimal Marge
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public decimal BereitsBezahlt
        {
            get
            {
                return zdt.GetDecimal("fpBezahlt");
            }
            set
            {
                // As with Verbucht, the old value is read for the history before the column is
                // overwritten.
                History.OnUpdateValue("Bereits bezahlt", BereitsBezahlt, value);
                zdt["fpBezahlt"] = value;
            }
        }

        public bool DatevAusgelagert
        {
            get
            {
                return zdt.GetBoolean("bDatevAusgelagert");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int DefaultLieferanschriftID
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string GetNewPosNumber(int einfügenBeiIndex)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ZephirDate LetzteZahlung
        {
            get
            {
                return zdt.GetZephirDate("dateLetzteZahlung");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// The row update, the locker's modification and the history all run after BeginTransaction
        /// and before Commit. Any exception triggers a rollback and is then rethrown unchanged. If
        /// BeginTransaction itself throws, tran is still null and nothing is rolled back.
        /// </summary>
        public void Save()
        {
            IDbTransaction tran = null;
            try
            {
                tran = dbConn.BeginTransaction();
                zdt.Update(TransMode.ExternalTransaction);
                // Runs only after the row update succeeded; a failure here or in History.Save
                // reaches the rollback before Commit.
                this.rowLocker.Modify();
                this.History.Save();
                tran.Commit();
            }
            catch
            {
                if (tran !=null)
                    tran.Rollback();
                throw;
            }
        }

        public void Delete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Reject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetModified()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Modified
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool IsNew
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Set once in the constructor and used as the key in every query of this class.
        /// </summary>
        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// Passes true, so related main documents are locked as well.
        /// </summary>
        public bool QueryEditmode()
        {
            return this.QueryEditmode(true);
        }

        /// <summary>
        /// Releases main documents only when QueryEditmode added some to gesperrteHauptBelege; the
        /// own row lock is released either way.
        /// </summary>
        public void LeaveEditmode()
        {
            this.LeaveEditmode(gesperrteHauptBelege.Count != 0);
        }

        /// <summary>
        /// Reports the locker's state only; no column of the row is read.
        /// </summary>
        public bool Editiermodus
        {
            get { return this.rowLocker.Editiermodus; }
        }


        #region ILagerbewegung Member

        public Bewegungsobjekt GetBewegungsObjekt()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
