/*
 * Records consumption objects as rows of the verbrauchsobjekte table, linking a stock item's
 * purchase document and position to a sales document, a production position (FapID) and its
 * serial, batch and drawing numbers. Each constructor fills the fields from a different source
 * (another instance, a stock object, a single stock item, or a database read) and some also write
 * to the table as they run. The single-item constructors copy the item's data through leokopieren;
 * the five-argument one then inserts a new row with speichern. The remaining public methods update
 * or delete existing rows, matched either by ObjektID or by document and position IDs narrowed by
 * the identifying numbers.
 */
using System;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Serials;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.Konsignation
{
    public class Verbrauchsobjekte
    {
        private ZephirDate dateEinkauf;
        private ZephirDate dateHerstellung;
        private ZephirDate dateVerfall;
        private ZephirDate datumLagerbewegung;
        /// <summary>
        /// Source objects: leo is the stock item copied by leokopieren, bo is the stock movement
        /// that decides the sales references, and lo supplies only identifying numbers.
        /// </summary>
        private LagerEinzelobjekt leo;
        public Bewegungsobjekt bo;
        private ILagerObjekt lo;
        private bool löschbar;
        /// <summary>
        /// Feeds the stored xNullMengeFlag in inverted form: speichern writes 0 whenever this is
        /// true, and laden sets it to the negation of the stored column.
        /// </summary>
        public bool nullmengenSperrflag;
        private bool verbrauchsmeldungerstellt;
        private decimal ekp;
        private decimal menge;
        private int einkaufpositionID;
        private int einkaufsBelegID;
        private int ekfaktorID;
        private int etikettenProCharge;
        private int fapID;
        private int herstellerID;
        private int id;
        private int lieferantId;
        private int variantenID;
        private int verkaufpositionID;
        private int verkaufsBelegID;
        private string bemerkungen;
        private string bezeichnung;
        private string chargennummer;
        private string seriennummer;
        private string version;
        private string zeichnungsnummer;
        /// <summary>
        /// Captured from the current user when the object is created, so every query in this
        /// instance goes through that user's connection.
        /// </summary>
        private DB_Connection dbConn = User.Current.Datenbankverbindung;
        private User user = User.Current;

        public Verbrauchsobjekte()
        {
        }

        /// <summary>
        /// Copies the data fields but not id, leo, bo, lo, etikettenProCharge or lieferantId, so
        /// the copy keeps ID 0 until it is saved or ID is set.
        /// </summary>
        public Verbrauchsobjekte(Verbrauchsobjekte Kopierobjekt)
        {
            bemerkungen = Kopierobjekt.bemerkungen;
            bezeichnung = Kopierobjekt.bezeichnung;
            chargennummer = Kopierobjekt.chargennummer;
            dateEinkauf = Kopierobjekt.dateEinkauf;
            dateHerstellung = Kopierobjekt.dateHerstellung;
            dateVerfall = Kopierobjekt.dateVerfall;
            datumLagerbewegung = Kopierobjekt.datumLagerbewegung;
            einkaufpositionID = Kopierobjekt.einkaufpositionID;
            einkaufsBelegID = Kopierobjekt.einkaufsBelegID;
            ekfaktorID = Kopierobjekt.ekfaktorID;
            ekp = Kopierobjekt.ekp;
            herstellerID = Kopierobjekt.herstellerID;
            löschbar = Kopierobjekt.löschbar;
            menge = Kopierobjekt.menge;
            nullmengenSperrflag = Kopierobjekt.nullmengenSperrflag;
            seriennummer = Kopierobjekt.seriennummer;
            variantenID = Kopierobjekt.variantenID;
            verbrauchsmeldungerstellt = Kopierobjekt.verbrauchsmeldungerstellt;
            version = Kopierobjekt.version;
            zeichnungsnummer = Kopierobjekt.zeichnungsnummer;
            fapID = Kopierobjekt.fapID;
            verkaufpositionID = Kopierobjekt.verkaufpositionID;
            verkaufsBelegID = Kopierobjekt.verkaufsBelegID;
        }

        /// <summary>
        /// Loads only the serial, batch and drawing numbers from the stock object; with a null
        /// argument the object stays empty and the database is not touched.
        /// </summary>
        public Verbrauchsobjekte(ILagerObjekt Lagerobjekt)
        {
            lo = Lagerobjekt;
            if (lo != null)
            {
                Nummernladen();
            }
        }

        /// <summary>
        /// Builds the object from a single stock item without a movement, so bo is null: no sales
        /// references are derived and fapID comes only from the item.
        /// </summary>
        public Verbrauchsobjekte(LagerEinzelobjekt Leo)
        {
            leo = Leo;
            leokopieren();
            // Runs after the copy because the delete condition is built from the purchase IDs,
            // fapID and identifying numbers that leokopieren has just set.
            löschenPPS();
        }

        /// <summary>
        /// Reads the stored row for one purchase document and position through laden; the
        /// connection is taken from the current user again before the query runs.
        /// </summary>
        public Verbrauchsobjekte(int EinkaufdbelegID, int EinkaufpositionenID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            einkaufsBelegID = EinkaufdbelegID;
            einkaufpositionID = EinkaufpositionenID;
            laden();
        }

        /// <summary>
        /// Copies the item, deriving sales references from the movement, then inserts a new row
        /// immediately, so id holds the new ObjektID once construction finishes.
        /// </summary>
        public Verbrauchsobjekte(
          LagerEinzelobjekt Leo,
          Bewegungsobjekt Bo,
          bool Verbrauchsmeldungerstellt,
          bool Lagerobjektvorhanden)
        {
            leo = Leo;
            bo = Bo;
            verbrauchsmeldungerstellt = Verbrauchsmeldungerstellt;
            // The flag saying whether the stock object is present becomes the löschbar value
            // stored as bLoschbar.
            löschbar = Lagerobjektvorhanden;
            leokopieren();
            speichern();
        }

        public ZephirDate DatumLagerbewegung
        {
            get => datumLagerbewegung;
            set => datumLagerbewegung = value;
        }

        public ZephirDate EinkaufsDatum
        {
            get => dateEinkauf;
            set => dateEinkauf = value;
        }

        public ZephirDate HerstellungsDatum
        {
            get => dateHerstellung;
            set => dateHerstellung = value;
        }

        public ZephirDate VerfallsDatum
        {
            get => dateVerfall;
            set => dateVerfall = value;
        }

        public bool Löschbar
        {
            get => löschbar;
            set => löschbar = value;
        }

        public bool Verbrauchsmeldungerstellt
        {
            get => verbrauchsmeldungerstellt;
            set => verbrauchsmeldungerstellt = value;
        }

        public decimal Ekp
        {
            get => ekp;
            set => ekp = value;
        }

        public decimal Menge
        {
            get => menge;
            set => menge = value;
        }

        public int EinkaufpositionID
        {
            get => einkaufpositionID;
            set => einkaufpositionID = value;
        }

        public int EinkaufsBelegID
        {
            get => einkaufsBelegID;
            set => einkaufsBelegID = value;
        }

        public int EKFaktorID
        {
            get => ekfaktorID;
            set => ekfaktorID = value;
        }

        public int EtikettenProCharge
        {
            get => etikettenProCharge;
            set => etikettenProCharge = value;
        }

        public int FapID
        {
            get => fapID;
            set => fapID = value;
        }

        public int HerstellerID
        {
            get => herstellerID;
            set => herstellerID = value;
        }

        public int ID
        {
            get => id;
            set => id = value;
        }

        public int LieferantId
        {
            get => lieferantId;
            set => lieferantId = value;
        }

        public int VariantenID
        {
            get => variantenID;
            set => variantenID = value;
        }

        public int VerkaufpositionID
        {
            get => verkaufpositionID;
            set => verkaufpositionID = value;
        }

        public int VerkaufsBelegID
        {
            get => verkaufsBelegID;
            set => verkaufsBelegID = value;
        }

        public string Bemerkungen
        {
            get => bemerkungen;
            set => bemerkungen = value;
        }

        public string Bezeichnung
        {
            get => bezeichnung;
            set => bezeichnung = value;
        }

        public string Chargennummer
        {
            get => chargennummer;
            set => chargennummer = value;
        }

        public string Seriennummer
        {
            get => seriennummer;
            set => seriennummer = value;
        }

        public string Version
        {
            get => version;
            set => version = value;
        }

        public string Zeichnungsnummer
        {
            get => zeichnungsnummer;
            set => zeichnungsnummer = value;
        }

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal by doubling each quote, e.g.
        /// "A'B" becomes "A''B". A null value becomes an empty string.
        /// </summary>
        private static string SqlText(string wert) => (wert ?? "").Replace("'", "''");

        /// <summary>
        /// Moves matching rows from the current sales document and position to the new ones. The
        /// row filter uses the old IDs held in the fields and adds a serial, batch or drawing
        /// number condition only when that value is not exactly "". A null value therefore still
        /// adds a condition and matches ''. The fields themselves keep the old IDs.
        /// </summary>
        public void aktualisieren(int VerkaufsbelegIDneu, int VerkaufpositionIDneu)
        {
            dbConn.UpdateValues("verbrauchsobjekte", "VerkaufsBelegID=" + verkaufsBelegID.ToString() + " AND  VerkaufArtikelPositionenID=" + verkaufpositionID.ToString() + (seriennummer == "" ? "" : " AND aSeriennummer = '" + SqlText(seriennummer) + "'") + (chargennummer == "" ? "" : " AND aChargenNummer = '" + SqlText(chargennummer) + "'") + (zeichnungsnummer == "" ? "" : " AND aZeichnungsnummer = '" + SqlText(zeichnungsnummer) + "'"), new Parameter("VerkaufsBelegID", VerkaufsbelegIDneu), new Parameter("VerkaufArtikelPositionenID", VerkaufpositionIDneu));
        }

        /// <summary>
        /// Writes the quantity to the row with this object's ID only; the menge field is left
        /// unchanged.
        /// </summary>
        public void aktualisierenMenge(decimal Menge) => dbConn.UpdateValues("verbrauchsobjekte", "ObjektID=" + id.ToString(), new Parameter("fpMenge", Menge));

        /// <summary>
        /// Updates the field and the row together, so the object and the table stay in step.
        /// </summary>
        public void aktualisierenVerbrauchsmeldung(bool Meldungersterstellt)
        {
            verbrauchsmeldungerstellt = Meldungersterstellt;
            dbConn.UpdateValues("verbrauchsobjekte", "ObjektID=" + id.ToString(), new Parameter("bMeldungerstellt", verbrauchsmeldungerstellt));
        }

        /// <summary>
        /// Fills the properties from the row that matches the purchase document and position. If no
        /// row exists, every field keeps its previous value, which for a new object means 0 and
        /// null strings.
        /// </summary>
        private void laden()
        {
            using (IDataReaderEx resultReaderEx = dbConn.getResultReaderEx("SELECT * FROM verbrauchsobjekte WHERE EinkaufsBelegID =" + einkaufsBelegID.ToString() + " AND EinkaufArtikelPositionenID=" + einkaufpositionID.ToString()))
            {
                // Each row overwrites the previous one, so when several objects share the purchase
                // position, the last row read wins.
                while (resultReaderEx.Read())
                {
                    ID = resultReaderEx.GetInt32("ObjektID");
                    VariantenID = resultReaderEx.GetInt32("VariantenID");
                    VerkaufsBelegID = resultReaderEx.GetNullsafeInt("VerkaufsBelegID");
                    VerkaufpositionID = resultReaderEx.GetNullsafeInt("VerkaufArtikelPositionenID");
                    FapID = resultReaderEx.GetNullsafeInt("FapID");
                    Verbrauchsmeldungerstellt = resultReaderEx.GetBoolean("bMeldungerstellt");
                    Löschbar = resultReaderEx.GetBoolean("bLoschbar");
                    // Stored value 1 means the flag is clear, following the encoding used in
                    // speichern.
                    nullmengenSperrflag = !resultReaderEx.GetBoolean("xNullMengeFlag");
                    Seriennummer = resultReaderEx.GetString("aSeriennummer");
                    Chargennummer = resultReaderEx.GetString("aChargenNummer");
                    Zeichnungsnummer = resultReaderEx.GetString("aZeichnungsnummer");
                    Version = resultReaderEx.GetString("aVersion");
                    Menge = resultReaderEx.GetDecimal("fpMenge");
                    DatumLagerbewegung = resultReaderEx.GetZephirDate("dateLagerbewegung");
                    EinkaufsDatum = resultReaderEx.GetZephirDate("dateEinkauf");
                    HerstellungsDatum = resultReaderEx.GetZephirDate("dateHerstellung");
                    VerfallsDatum = resultReaderEx.GetZephirDate("dateVerfall");
                    Ekp = resultReaderEx.GetDecimal("fpEKP");
                    EKFaktorID = resultReaderEx.GetNullsafeInt("EKFaktorID");
                    Bezeichnung = resultReaderEx.GetString("aBezeichnung");
                    Bemerkungen = resultReaderEx.GetNullsafeString("aBemerkungen");
                    LieferantId = resultReaderEx.GetNullsafeInt("LieferantID");
                    HerstellerID = resultReaderEx.GetNullsafeInt("herstellerID");
                }
            }
        }

        /// <summary>
        /// Takes all data from leo, which must not be null because its VariantenID is read first.
        /// The sales references are set only when a movement is attached, and the movement date is
        /// taken fresh from the database connection rather than from the item.
        /// </summary>
        private void leokopieren()
        {
            variantenID = leo.VariantenID;
            // Production movements skip this step, so their sales document and position stay as
            // they were, which is 0 for a new object.
            if (bo != null && bo.Bewegungsbereich != Bewegungsbereich.Produktion)
                verkaufsdatenbestimmen();
            einkaufsBelegID = leo.EinkaufsBelegID;
            einkaufpositionID = leo.EinkaufpositionID;
            if (leo != null)
                fapID = leo.FertigungsauftragpositionID != 0 ? leo.FertigungsauftragpositionID : bo != null ? bo.LBDatensatz2ID : 0;
            nullmengenSperrflag = leo.nullMengeSperrFlag;
            seriennummer = leo.Serial;
            chargennummer = leo.Charge;
            zeichnungsnummer = leo.Zeichnungsnummer;
            version = leo.Version;
            menge = leo.Menge;
            datumLagerbewegung = new ZephirDate(dbConn.GetDate());
            dateHerstellung = leo.HerstellungsDatum;
            dateEinkauf = leo.EinkaufsDatum;
            dateVerfall = leo.VerfallsDatum;
            ekp = leo.EKP;
            ekfaktorID = leo.EKFaktorID;
            bezeichnung = leo.Bezeichnung;
            bemerkungen = leo.Bemerkungen;
            lieferantId = leo.LieferantID;
            herstellerID = leo.HerstellerID;
        }

        /// <summary>
        /// Deletes by ObjektID only, so it relies on id having been set by laden, speichern or the
        /// ID property.
        /// </summary>
        public void löschen() => dbConn.nonquery("delete from verbrauchsobjekte where ObjektID = " + id.ToString());

        /// <summary>
        /// Deletes every row of the purchase position. FapID narrows the match only when it is
        /// non-zero, and each identifying number narrows it only when it is not "". An item with no
        /// numbers and fapID 0 therefore removes all consumption rows of that purchase position.
        /// </summary>
        public void löschenPPS() => dbConn.nonquery("delete from verbrauchsobjekte where EinkaufArtikelPositionenID = " + einkaufpositionID.ToString() + " AND EinkaufsBelegID = " + einkaufsBelegID.ToString() + (fapID == 0 ? "" : " AND FapID = " + fapID.ToString()) + (seriennummer == "" ? "" : " AND aSeriennummer = '" + SqlText(seriennummer) + "'") + (chargennummer == "" ? "" : " AND aChargenNummer = '" + SqlText(chargennummer) + "'") + (zeichnungsnummer == "" ? "" : " AND aZeichnungsnummer = '" + SqlText(zeichnungsnummer) + "'"));

        /// <summary>
        /// Works like löschenPPS but matches on the sales document and position and never filters
        /// by FapID.
        /// </summary>
        public void löschenVerkauf() => dbConn.nonquery("delete from verbrauchsobjekte where VerkaufArtikelPositionenID = " + verkaufpositionID.ToString() + " AND VerkaufsBelegID = " + verkaufsBelegID.ToString() + (seriennummer == "" ? "" : " AND aSeriennummer = '" + SqlText(seriennummer) + "'") + (chargennummer == "" ? "" : " AND aChargenNummer = '" + SqlText(chargennummer) + "'") + (zeichnungsnummer == "" ? "" : " AND aZeichnungsnummer = '" + SqlText(zeichnungsnummer) + "'"));

        /// <summary>
        /// Only the three identifying numbers are taken; every other field keeps its default.
        /// </summary>
        private void Nummernladen()
        {
            seriennummer = lo.Serial;
            chargennummer = lo.Charge;
            zeichnungsnummer = lo.Zeichnungsnummer;
        }

        /// <summary>
        /// Inserts a new row and stores the returned ID in id. Zero IDs and the comment text go
        /// through the DB_Connection null helpers. xNullMengeFlag is 1 only when the quantity is 0,
        /// NullsafeInt(fapID) yields null and nullmengenSperrflag is false; for example, quantity
        /// 0, no production position and a clear flag store 1, while a quantity of 2 stores 0.
        /// </summary>
        public void speichern() => id = dbConn.InsertValues_ID("verbrauchsobjekte", new Parameter("VariantenID", variantenID), new Parameter("VerkaufsBelegID", DB_Connection.NullsafeInt(verkaufsBelegID)), new Parameter("VerkaufArtikelPositionenID", DB_Connection.NullsafeInt(verkaufpositionID)), new Parameter("EinkaufsBelegID", DB_Connection.NullsafeInt(einkaufsBelegID)), new Parameter("EinkaufArtikelPositionenID", DB_Connection.NullsafeInt(einkaufpositionID)), new Parameter("FapID", DB_Connection.NullsafeInt(fapID)), new Parameter("bLoschbar", löschbar), new Parameter("bMeldungerstellt", verbrauchsmeldungerstellt), new Parameter("xNullMengeFlag", Menge != 0M || DB_Connection.NullsafeInt(fapID) != null || nullmengenSperrflag ? 0 : 1), new Parameter("aSeriennummer", seriennummer), new Parameter("aChargenNummer", chargennummer), new Parameter("aZeichnungsnummer", zeichnungsnummer), new Parameter("aVersion", version), new Parameter("fpMenge", menge), new Parameter("dateLagerbewegung", datumLagerbewegung), new Parameter("dateEinkauf", dateEinkauf), new Parameter("dateHerstellung", dateHerstellung), new Parameter("dateVerfall", dateVerfall), new Parameter("fpEKP", ekp), new Parameter("EKFaktorID", DB_Connection.NullsafeInt(ekfaktorID)), new Parameter("aBezeichnung", bezeichnung), new Parameter("aBemerkungen", DB_Connection.NullsafeString(bemerkungen)), new Parameter("LieferantID", DB_Connection.NullsafeInt(lieferantId)), new Parameter("HerstellerID", DB_Connection.NullsafeInt(herstellerID)));

        /// <summary>
        /// Derives the sales document and position from the movement's target and origin document
        /// types by walking back along the predecessor positions of the movement's article
        /// position. Combinations not covered leave both IDs unchanged.
        /// </summary>
        private void verkaufsdatenbestimmen()
        {
            // Case one: the target is a delivery note or invoice and the origin is a return error,
            // goods issue or purchase. The movement's record ID becomes the sales document and its
            // own article position becomes the sales position.
            if (bo.ZielBelegTypOriginal == BelegTyp.Lieferschein && (bo.UrsprungsbelegTyp == BelegTyp.Rückgabefehler || bo.UrsprungsbelegTyp == BelegTyp.Warenausgang || bo.UrsprungsbelegTyp == BelegTyp.Einkauf) || bo.ZielBelegTypOriginal == BelegTyp.Rechnung && (bo.UrsprungsbelegTyp == BelegTyp.Rückgabefehler || bo.UrsprungsbelegTyp == BelegTyp.Warenausgang || bo.UrsprungsbelegTyp == BelegTyp.Einkauf))
            {
                verkaufsBelegID = bo.LBDatensatzID;
                verkaufpositionID = ((FolgeArtikelPosition)bo.ArtPos).ID;
            }
            else
            {
                // Case two: a goods issue booked into a purchase, where the sales position lies
                // one or more steps back in the chain.
                if (bo.ZielBelegTypOriginal == BelegTyp.Einkauf && bo.UrsprungsbelegTyp == BelegTyp.Warenausgang)
                {
                    // With consignment on both the purchase and the sales side, the walk starts at
                    // the third predecessor and reads the predecessor reference of some ancestor
                    // position. A Bestellung document at the third predecessor adds one step, and
                    // so does having both Einlagerung and Rüstschein enabled. Example: no
                    // Bestellung and both flags enabled means three steps before reading
                    // VorgängerBelegID.
                    if (bo.ArtPos.EinkaufKonsignation && bo.ArtPos.VerkaufKonsignation)
                    {
                        if (bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.Beleg.BelegTyp == BelegTyp.Bestellung)
                        {
                            if (bo.ArtPos.EinlagerungErzeugen && bo.ArtPos.RüstscheinErzeugen)
                            {
                                verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerBelegID;
                                verkaufpositionID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerPositionID;
                            }
                            else
                            {
                                verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerBelegID;
                                verkaufpositionID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerPositionID;
                            }
                        }
                        else if (bo.ArtPos.EinlagerungErzeugen && bo.ArtPos.RüstscheinErzeugen)
                        {
                            verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerBelegID;
                            verkaufpositionID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerPositionID;
                        }
                        else
                        {
                            verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerBelegID;
                            verkaufpositionID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPositionID;
                        }
                    }
                    else
                    {
                        // Without double consignment, the direct predecessor position is taken as
                        // the sales position.
                        verkaufsBelegID = bo.ArtPos.VorgängerPosition.BelegID;
                        verkaufpositionID = ((FolgeArtikelPosition)bo.ArtPos.VorgängerPosition).ID;
                    }
                }
                else
                {
                    // Case three is a goods issue that comes from a return order; any other
                    // combination returns here without changing the sales IDs.
                    if (bo.ZielBelegTypOriginal != BelegTyp.Warenausgang || !BelegTypen.IstRücknahmeauftrag(bo.UrsprungsbelegTyp))
                        return;
                    // With a Rüstschein, the second predecessor is checked for a Bestellung
                    // document, which adds a step. The IDs come from the predecessor reference of
                    // the second or third ancestor position.
                    if (bo.ArtPos.RüstscheinErzeugen)
                    {
                        if (bo.ArtPos.VorgängerPosition.VorgängerPosition.Beleg.BelegTyp == BelegTyp.Bestellung)
                        {
                            verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerBelegID;
                            verkaufpositionID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.VorgängerPositionID;
                        }
                        else
                        {
                            verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerBelegID;
                            verkaufpositionID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPositionID;
                        }
                    }
                    else if (bo.ArtPos.VorgängerPosition.VorgängerPosition.Beleg.BelegTyp == BelegTyp.Bestellung)
                    {
                        verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.BelegID;
                        verkaufpositionID = bo.ArtPos.VorgängerPosition.VorgängerPosition.VorgängerPosition.ID;
                    }
                    else
                    {
                        verkaufsBelegID = bo.ArtPos.VorgängerPosition.VorgängerPosition.BelegID;
                        verkaufpositionID = ((FolgeArtikelPosition)bo.ArtPos.VorgängerPosition.VorgängerPosition).ID;
                    }
                }
            }
        }
    }
}
