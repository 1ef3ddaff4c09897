/*
 * Represents one object of a follow-up purchasing position, backed by a row of
 * einkaufartikelobjekt or einkaufgebindeobjekt. Only the quantity, the storage place and the
 * order, purchase and predecessor IDs live in that row. Identification, partner, date and price
 * data are read from and written to the linked object objekt, which is the matching order-position
 * object or the source object passed in. One constructor wraps a loaded row; the other creates a
 * new row in the position's FolgePositionsObjektCollection and derives quantity, storage place and
 * predecessor link. Each object stores itself in its row's Objekt column, which is how the
 * collection's indexer finds it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;

namespace WaWi.Belege.Serials;

public class FolgePositionsObjekt : IPositionsEinzelObjekt_Ex, IPositionsEinzelObjekt, WaWi.Artikel.Serials.ILagerObjektEx, WaWi.Artikel.Serials.ILagerObjekt {
    /// <summary>
    /// Row in the position's object table; it holds fpMenge, LagerplatzID and the Bestellung,
    /// Einkauf and Vorgaenger ID columns.
    /// </summary>
    private DatabaseLibrary.ZephirDataRow zdr;
    private WaWi.Belege.Base.FolgeArtikelPosition pos;

    /// <summary>
    /// Linked object that most identification, partner, date and price properties delegate to. It
    /// stays null if the first constructor finds no matching order object, and the delegating
    /// members then fail.
    /// </summary>
    private IPositionsEinzelObjekt objekt;
    private WaWi.Belege.Konsignation.VerbrauchsobjektListe verbrauchsliste;
    private WaWi.Geschäftspartner.Kunden verkaufskonsignationskunde;

    /// <summary>
    /// towerausgelagert and verkaufskonsignationskundeID are held only in memory. Nothing here
    /// writes them to the row, so Save does not persist them.
    /// </summary>
    private bool towerausgelagert;
    private int verkaufskonsignationskundeID;

    public WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner {
        get {
            return this.objekt.Geschäftspartner;
        }
    }

    public WaWi.Geschäftspartner.Lieferant Hersteller {
        get {
            return this.objekt.Hersteller;
        }
        set {
            this.objekt.Hersteller = value;
        }
    }

    public WaWi.Geschäftspartner.Lieferant Lieferant {
        get {
            return this.objekt.Lieferant;
        }
        set {
            this.objekt.Lieferant = value;
        }
    }

    public WaWi.Geschäftspartner.Kunden Verkaufskonsignationskunde {
        get {
            return this.verkaufskonsignationskunde;
        }
        set {
            this.verkaufskonsignationskunde = value;
        }
    }

    public WaWi.Belege.Konsignation.VerbrauchsobjektListe Verbrauchsliste {
        get {
            return this.verbrauchsliste;
        }
        set {
            this.verbrauchsliste = value;
        }
    }

    /// <summary>
    /// Both DBNull and 0 mean no storage place; any other ID is resolved to a place through
    /// LagerManager.
    /// </summary>
    public WaWi.Artikel.Lagerverwaltung.LagerPlatz Lagerplatz {
        get {
            if (this.zdr.IsDBNull("LagerplatzID")) {
                return null;
            }
            int num = this.zdr.GetInt32("LagerplatzID");
            if (num != 0) {
                return WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(num);
            }
            return null;
        }
        set {
            // Writes DB null for a null place or a place with ID 0, which the getter reads back as
            // null.
            this.zdr["LagerplatzID"] = (((value != null) && (value.ID != 0)) ? value.ID : null);
        }
    }

    public WaWi.Artikel.Lagerverwaltung.LagerPlatz LagerplatzVgPos {
        get {
            // Null when no predecessor object is found.
            return this.VorgängerObjekt?.Lagerplatz;
        }
    }

    /// <summary>
    /// Quantity not yet carried into later purchasing documents: this object's fpMenge minus the
    /// summed fpMenge of successor objects whose Vorgaenger column points at this object's Einkauf
    /// ID, counting only documents whose BelegTyp is outside the listed codes. For example, Menge
    /// 10 with successors totalling 4 gives 6, and when the query returns null the full Menge is
    /// returned.
    /// </summary>
    public decimal RestMenge {
        get {
            object scalar;
            // Gebinde positions query einkaufgebindeobjekt by EinkaufGebindeObjektID; all other
            // positions query einkaufartikelobjekt by EinkaufArtikelObjektID.
            if ((this.pos != null) && (this.pos.PositionsTyp == PositionsTyp.Gebindeposition)) {
                scalar = User.Current.Datenbankverbindung.getScalar(string.Format(CultureInfo.InvariantCulture, "SELECT SUM(ego.fpMenge) FROM einkaufgebindeobjekt ego JOIN einkaufartikelpositionen eap ON ego.EinkaufGebindePositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID WHERE ego.VorgaengerGebindeObjektID={0} AND eb.BelegTyp NOT IN ({0},{1},{2},{3},{4})", this.EinkaufGebindeObjektID, 1610612741, 1610612744, 536870917, 536870920), Array.Empty<Parameter>());
            }
            else {
                scalar = User.Current.Datenbankverbindung.getScalar(string.Format(CultureInfo.InvariantCulture, "SELECT SUM(eao.fpMenge) FROM einkaufartikelobjekt eao JOIN einkaufartikelpositionen eap ON eao.EinkaufArtikelPositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID WHERE eao.VorgaengerArtikelObjektID={0} AND eb.BelegTyp NOT IN ({0},{1},{2},{3},{4})", this.EinkaufArtikelObjektID, 1610612741, 1610612744, 536870917, 536870920), Array.Empty<Parameter>());
            }
            if (scalar != null) {
                return this.Menge - Convert.ToDecimal(scalar);
            }
            return this.Menge;
        }
    }

    /// <summary>
    /// Same calculation as RestMenge, but it counts only successors in documents whose BelegTyp is
    /// in the listed set, so the two properties split successors by document type.
    /// </summary>
    public decimal RechnungsrestMenge {
        get {
            object scalar;
            if ((this.pos != null) && (this.pos.PositionsTyp == PositionsTyp.Gebindeposition)) {
                scalar = User.Current.Datenbankverbindung.getScalar(string.Format(CultureInfo.InvariantCulture, "SELECT SUM(ego.fpMenge) FROM einkaufgebindeobjekt ego JOIN einkaufartikelpositionen eap ON ego.EinkaufGebindePositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID WHERE ego.VorgaengerGebindeObjektID={0} AND eb.BelegTyp IN ({0},{1},{2},{3},{4})", this.EinkaufGebindeObjektID, 1610612741, 1610612744, 536870917, 536870920), Array.Empty<Parameter>());
            }
            else {
                scalar = User.Current.Datenbankverbindung.getScalar(string.Format(CultureInfo.InvariantCulture, "SELECT SUM(eao.fpMenge) FROM einkaufartikelobjekt eao JOIN einkaufartikelpositionen eap ON eao.EinkaufArtikelPositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID WHERE eao.VorgaengerArtikelObjektID={0} AND eb.BelegTyp IN ({0},{1},{2},{3},{4})", this.EinkaufArtikelObjektID, 1610612741, 1610612744, 536870917, 536870920), Array.Empty<Parameter>());
            }
            if (scalar != null) {
                return this.Menge - Convert.ToDecimal(scalar);
            }
            return this.Menge;
        }
    }

    public WaWi.Belege.Interfaces.IArtikelPosition Position {
        [System.Diagnostics.DebuggerStepThrough]
        get {
            return this.pos;
        }
    }

    public decimal ÜberführungsMenge {
        get {
            return this.objekt.ÜberführungsMenge;
        }
        set {
            this.objekt.ÜberführungsMenge = value;
        }
    }

    /// <summary>
    /// When the predecessor position is itself a follow-up position, its objects are searched for
    /// the one whose Einkauf ID equals this object's Vorgaenger ID, using the Gebinde or Artikel ID
    /// according to that object's position type; null is returned if none matches.
    /// </summary>
    public IPositionsEinzelObjekt VorgängerObjekt {
        get {
            if (this.pos.VorgängerPosition is WaWi.Belege.Base.FolgeArtikelPosition) {
                // The foreach casts every item to FolgePositionsObjekt, so the predecessor
                // position must contain only such objects.
                foreach (FolgePositionsObjekt current in 
                    this.pos.VorgängerPosition.EinzelObjekte.Cast<IPositionsEinzelObjekt_Ex>()
                ) {
                    if (current.Position.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Gebindeposition) {
                        if (current.EinkaufGebindeObjektID == this.VorgängerID) {
                            return current;
                        }
                    }
                    else if (current.EinkaufArtikelObjektID == this.VorgängerID) {
                        return current;
                    }
                }
                return null;
            }
            // For any other predecessor position, the linked order-level object is treated as the
            // predecessor.
            return this.objekt;
        }
    }

    public WaWi.Artikel.Artikelstamm.Artikel Artikel {
        get {
            return this.objekt.Artikel;
        }
    }

    public DatabaseLibrary.ZephirDate EinkaufsDatum {
        get {
            return this.objekt.EinkaufsDatum;
        }
        set {
            this.objekt.EinkaufsDatum = value;
        }
    }

    public DatabaseLibrary.ZephirDate HerstellungsDatum {
        get {
            return this.objekt.HerstellungsDatum;
        }
        set {
            this.objekt.HerstellungsDatum = value;
        }
    }

    public DatabaseLibrary.ZephirDate VerfallsDatum {
        get {
            return this.objekt.VerfallsDatum;
        }
        set {
            this.objekt.VerfallsDatum = value;
        }
    }

    /// <summary>
    /// fpMenge lives in this object's own row, unlike the properties that delegate to objekt.
    /// </summary>
    public decimal Menge {
        get {
            return this.zdr.GetDecimal("fpMenge");
        }
        set {
            this.zdr["fpMenge"] = value;
        }
    }

    public bool Towerausgelagert {
        get {
            return this.towerausgelagert;
        }
        set {
            this.towerausgelagert = value;
        }
    }

    public decimal EKP {
        get {
            return this.objekt.EKP;
        }
        set {
            this.objekt.EKP = value;
        }
    }

    /// <summary>
    /// Read directly from the row; which of the Bestellung and Einkauf ID pairs is filled depends
    /// on the position type.
    /// </summary>
    public int BestellungArtikelObjektID {
        get {
            return this.zdr.GetInt32("BestellungArtikelObjektID");
        }
    }

    public int BestellungGebindeObjektID {
        get {
            return this.zdr.GetInt32("BestellungGebindeObjektID");
        }
    }

    public int EinkaufArtikelObjektID {
        get {
            return this.zdr.GetInt32("EinkaufArtikelObjektID");
        }
    }

    public int EinkaufGebindeObjektID {
        get {
            return this.zdr.GetInt32("EinkaufGebindeObjektID");
        }
    }

    public int EtikettenProCharge {
        get {
            return this.objekt.EtikettenProCharge;
        }
        set {
            this.objekt.EtikettenProCharge = value;
        }
    }

    public int HerstellerID {
        get {
            return this.objekt.HerstellerID;
        }
        set {
            this.objekt.HerstellerID = value;
        }
    }

    /// <summary>
    /// 0 stands for no storage place and is stored as DB null, just as in the Lagerplatz setter.
    /// </summary>
    public int LagerplatzID {
        get {
            return this.zdr.GetNullsafeInt("LagerplatzID");
        }
        set {
            if (value == 0) {
                this.zdr["LagerplatzID"] = null;
                return;
            }
            this.zdr["LagerplatzID"] = value;
        }
    }

    public int LieferantID {
        get {
            return this.objekt.LieferantID;
        }
        set {
            this.objekt.LieferantID = value;
        }
    }

    public int VerkaufskonsignationskundeID {
        get {
            return this.verkaufskonsignationskundeID;
        }
        set {
            this.verkaufskonsignationskundeID = value;
        }
    }

    /// <summary>
    /// Reads or writes whichever predecessor column matches the position type; within this class
    /// only the second constructor sets it.
    /// </summary>
    private int VorgängerID {
        get {
            if ((this.pos != null) && (this.pos.PositionsTyp == PositionsTyp.Gebindeposition)) {
                return this.zdr.GetNullsafeInt("VorgaengerGebindeObjektID");
            }
            return this.zdr.GetNullsafeInt("VorgaengerArtikelObjektID");
        }
        set {
            if ((this.pos != null) && (this.pos.PositionsTyp == PositionsTyp.Gebindeposition)) {
                this.zdr["VorgaengerGebindeObjektID"] = value;
                return;
            }
            this.zdr["VorgaengerArtikelObjektID"] = value;
        }
    }

    public string Bemerkungen {
        get {
            return this.objekt.Bemerkungen;
        }
        set {
            this.objekt.Bemerkungen = value;
        }
    }

    public string Bezeichnung {
        get {
            return this.objekt.Bezeichnung;
        }
        set {
            this.objekt.Bezeichnung = value;
        }
    }

    public string Charge {
        get {
            return this.objekt.Charge;
        }
        set {
            this.objekt.Charge = value;
        }
    }

    public string Serial {
        get {
            return this.objekt.Serial;
        }
        set {
            this.objekt.Serial = value;
        }
    }

    public string Version {
        get {
            return this.objekt.Version;
        }
        set {
            this.objekt.Version = value;
        }
    }

    public string Zeichnungsnummer {
        get {
            return this.objekt.Zeichnungsnummer;
        }
        set {
            this.objekt.Zeichnungsnummer = value;
        }
    }

    /// <summary>
    /// Wraps an already loaded row. It stores this object in the row's Objekt column and links
    /// objekt to the order-position object with the same Bestellung Gebinde or Artikel object ID,
    /// chosen by this position's type.
    /// </summary>
    public FolgePositionsObjekt(
        WaWi.Belege.Base.FolgeArtikelPosition Pos,
        DatabaseLibrary.ZephirDataRow ZDR
    ) {
        this.pos = Pos;
        this.zdr = ZDR;
        // This has to be done before the row is read through the collection, because the indexer
        // takes the item from this column.
        this.zdr[this.zdr.ObjektIndex] = this;
        // Each item is cast to PositionsEinzelObjekt, and the first match ends the search; if
        // nothing matches, objekt remains null.
        foreach (PositionsEinzelObjekt current in this.pos.BestellungsPosition.EinzelObjekte) {
            if (((WaWi.Belege.Interfaces.IPosition)this.pos).PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Gebindeposition) {
                if (current.BestellungGebindeObjektID == this.BestellungGebindeObjektID) {
                    this.objekt = current;
                    return;
                }
            }
            else if (current.BestellungArtikelObjektID == this.BestellungArtikelObjektID) {
                this.objekt = current;
                return;
            }
        }
    }

    /// <summary>
    /// Creates a new follow-up object from a source object, which is either an order object or an
    /// earlier follow-up object. It adds a row to the position's collection table, copies the
    /// linking IDs and takes the transfer quantity as Menge. It then fills invoice data, the
    /// storage place and the predecessor link, in that order.
    /// </summary>
    public FolgePositionsObjekt(
        WaWi.Belege.Base.FolgeArtikelPosition Pos,
        IPositionsEinzelObjekt Objekt
    ) {                                                                                               

        this.pos = Pos;

        this.objekt = Objekt;
        // A consumption list is taken over only when the source is itself a follow-up object.
        if (this.objekt is WaWi.Belege.Base.FolgeArtikelPosition || this.objekt is FolgePositionsObjekt) {
            this.verbrauchsliste = ((FolgePositionsObjekt)this.objekt).verbrauchsliste;
        }

        // The position's EinzelObjekte must be a FolgePositionsObjektCollection; otherwise the
        // as-cast yields null and this line throws.
        this.zdr = (this.pos.EinzelObjekte as FolgePositionsObjektCollection)
            .SerialsTable.AddDataRow();

        // Gebinde positions link through the Gebinde ID columns and all others through the Artikel
        // columns; every ID-based member here follows the same split.
        if ((this.pos != null) && (this.pos.PositionsTyp == PositionsTyp.Gebindeposition)) {
            this.zdr["BestellungGebindeObjektID"] = this.objekt.BestellungGebindeObjektID;
            this.zdr["EinkaufGebindePositionenID"] = this.pos.ID;
        }
        else {
            this.zdr["BestellungArtikelObjektID"] = this.objekt.BestellungArtikelObjektID;
            this.zdr["EinkaufArtikelPositionenID"] = this.pos.ID;
        }
        this.zdr[this.zdr.ObjektIndex] = this;

        // The quantity carried over is the source's ÜberführungsMenge, not its full Menge.
        this.Menge = this.objekt.ÜberführungsMenge;

        // On a supplier invoice, the source gets its purchase price from the position when the
        // predecessor document is an order. It also gets a purchase date from the database clock
        // unless the position is a comment or text field. Both changes are written at once through
        // the source's own Save.
        if (this.pos.Beleg.BelegTyp == BelegTyp.LieferantenRechnung) {

            if (this.pos.VorgängerPosition.Beleg.BelegTyp == BelegTyp.Bestellung) {
                this.objekt.EKP = this.pos.EinzelNettoEKP;
            }

            if (this.pos.PositionsTyp != PositionsTyp.Kommentarfeld && this.pos.PositionsTyp != PositionsTyp.Textfeld) {
                this.objekt.EinkaufsDatum =
                    (DatabaseLibrary.ZephirDate)User.Current.Datenbankverbindung.GetDate();
            }
            this.objekt.Save();
        }

        // ...Ausnahme Zwischenlager, Reparaturlager, virtuelle Lager und 
        // ...Kundenkonsignationslager:
        WaWi.Artikel.Lagerverwaltung.LagerPlatz zielLager = this.pos.ZielLager;
        // For these target places the position's target is always used, and the predecessor search
        // below is skipped.
        if (zielLager != null && (zielLager.IsZwischenlager || 
            zielLager.IsReparaturlager || zielLager.IstVirtuell ||
            zielLager.IsKundenkonsignationsnlager)) {
            this.Lagerplatz = zielLager;
        } else {

            // ... und eine (wie auch immer geartete) chaotische Einlagerung:
            IPositionsEinzelObjekt objektVorgängerObjekt = this.objekt.VorgängerObjekt;
            // Walks back from the source's predecessor until it reaches an order-level
            // PositionsEinzelObjekt, runs out of predecessors, or hits an object on a return
            // order, whichever comes first.
            while (objektVorgängerObjekt is not PositionsEinzelObjekt && 
                objektVorgängerObjekt != null && 
                !BelegTypen.IstRücknahmeauftrag(objektVorgängerObjekt.Position.Beleg.BelegTyp)) {
                objektVorgängerObjekt = objektVorgängerObjekt.VorgängerObjekt;
            }

            if (objektVorgängerObjekt != null) {

                // Compared with == against the default place of chaotic storage; only in that case
                // does the document type decide which place is used.
                if (objektVorgängerObjekt.Lagerplatz ==
                    WaWi.Artikel.Lagerverwaltung.LagerManager.GetChaotischesLagerDefaultPlatz()) {

                    // ... gilt für drei verschiedene Fälle:
                    if (Pos.Beleg.BelegTyp == BelegTyp.LieferantenMangelbeleg) {
                        // ... Mangelbeleg
                        this.Lagerplatz = Pos.ZielLager;
                    } else if (Pos.Beleg.BelegTyp == BelegTyp.Umlagerung) {
                        // ... Umlagerung
                        this.Lagerplatz = this.objekt.Lagerplatz;
                    } else {
                        this.Lagerplatz = objektVorgängerObjekt.Lagerplatz;
                    }
                } else {
                    this.Lagerplatz = objektVorgängerObjekt.Lagerplatz;
                }
            } else {
                // Normale Weiterkopier-Fälle:
                this.Lagerplatz = this.objekt.Lagerplatz;
            }
        }

        // Only a follow-up source has an Einkauf ID to point back at; for an order-level source
        // the Vorgaenger column is left unset.
        if (this.objekt is FolgePositionsObjekt obj) {
            if (obj.Position.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Gebindeposition) {
                this.VorgängerID = obj.EinkaufGebindeObjektID;
            } else {
                this.VorgängerID = obj.EinkaufArtikelObjektID;
            }
        }
    }

    public void Delete() {
        this.zdr.Delete();
    }

    /// <summary>
    /// Returns the objects of artikelposition that GebindeEinkaufArtikelObjektZuordnung assigns to
    /// this Gebinde object. For a position that is not a Gebindeposition, the list is empty.
    /// </summary>
    public List<IPositionsEinzelObjekt> LadeArtikelObjekteAusGebindeObjekt(WaWi.Belege.Interfaces.IArtikelPosition artikelposition) {
        List<IPositionsEinzelObjekt> list = new List<IPositionsEinzelObjekt>();
        if (this.Position.PositionsTyp != PositionsTyp.Gebindeposition) {
            return list;
        }
        FolgePositionsObjekt obj = this;
        string CommandText = "SELECT EinkaufArtikelObjektID AS ID FROM GebindeEinkaufArtikelObjektZuordnung ";
        CommandText = CommandText + "WHERE EinkaufGebindeObjektID = " + obj.EinkaufGebindeObjektID.ToString();
        List<int> ids = new List<int>();
        // Collects the distinct assigned EinkaufArtikelObjektIDs; the reader is disposed once the
        // loop ends.
        using (IDataReaderEx resultReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(CommandText, Array.Empty<Parameter>())) {
            while (resultReaderEx.Read()) {
                int id = resultReaderEx.GetInt32("ID");
                if (!ids.Contains(id)) {
                    ids.Add(id);
                }
            }
        }
        foreach (IPositionsEinzelObjekt item in artikelposition.EinzelObjekte) {
            // Only FolgePositionsObjekt items can match, and items of any other type are skipped.
            if (item is FolgePositionsObjekt folgePositionsObjekt && ids.Contains(folgePositionsObjekt.EinkaufArtikelObjektID)) {
                list.Add(item);
            }
        }
        return list;
    }

    public void Save() {
        // Calls Update on the table that owns the row, which is the same table the collection
        // saves, rather than on this row alone.
        this.zdr.Table.Update();
    }

    /// <summary>
    /// Two objects match only when all identification data agree. Strings, dates, prices and the
    /// storage place are compared with ==, while article, partners, position and predecessor must
    /// be the same instances. Menge is not compared, so objects that differ only in quantity still
    /// match.
    /// </summary>
    public bool EntsprichtIdentifikationsdaten(IPositionsEinzelObjekt vergleichsobjekt) {
        return this.Charge == vergleichsobjekt.Charge &&
            object.ReferenceEquals(this.Artikel, vergleichsobjekt.Artikel) &&
            this.EinkaufsDatum == vergleichsobjekt.EinkaufsDatum &&
            this.EKP == vergleichsobjekt.EKP && object.ReferenceEquals(
               this.Geschäftspartner, vergleichsobjekt.Geschäftspartner) &&
            object.ReferenceEquals(this.Hersteller, vergleichsobjekt.Hersteller) &&
            this.HerstellungsDatum == vergleichsobjekt.HerstellungsDatum &&
            this.Lagerplatz == vergleichsobjekt.Lagerplatz &&
            object.ReferenceEquals(this.Lieferant, vergleichsobjekt.Lieferant) &&
            object.ReferenceEquals(this.Position, vergleichsobjekt.Position) &&
            this.Serial == vergleichsobjekt.Serial &&
            this.VerfallsDatum == vergleichsobjekt.VerfallsDatum &&
            this.Version == vergleichsobjekt.Version && this.Zeichnungsnummer ==
               vergleichsobjekt.Zeichnungsnummer && this.BestellungArtikelObjektID == vergleichsobjekt.BestellungArtikelObjektID &&
            object.ReferenceEquals(this.VorgängerObjekt, vergleichsobjekt.VorgängerObjekt);
    }
}
