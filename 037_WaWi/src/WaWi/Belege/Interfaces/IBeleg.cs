/*
 * Declares the contract for a whole document. It covers header and partner data, default cost
 * centres, representatives and storage place, currency and tax totals, and the Positionen and
 * ArtikelPositionen collections. It also covers operations for locking, loading, transferring from
 * a source document, recalculating and deleting. Article lines are typed as IArtikelPosition, and
 * a line receives its document through BelegAbhängigeWerteLaden(IBeleg), so the two contracts
 * refer to each other. Edit access runs through the QueryEditmode and LeaveEditmode overload
 * families, which can take a Token, a BelegController and a set of main-document ids. Amounts are
 * converted between the GUI, BW, MW and KAW forms by methods that take a decimal-place count.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using PersonalModul;
using ProjektModul;
using Stammdaten.Rohstoffpreise;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Serials;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;

namespace WaWi.Belege.Interfaces
{
    /// <summary>
    /// Extends IDatensatzExt and ILagerbewegung, so every document implementation must meet those
    /// contracts as well.
    /// </summary>
    public interface IBeleg : IDatensatzExt, ILagerbewegung
    {
        WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung Wawieinrichtung { get; }
        /// <summary>
        /// Get-only. Swapping controllers goes through ChangeBelegController, which receives both
        /// the old and the new controller.
        /// </summary>
        BelegController Belegcontroller { get; }
        WindowsControlLibrary.Änderungsverfolgung.History History { get; }

        WertEinheit Gesamtgewicht { get; set; }
        List<Rohstoffpreis> TempRohstoffpreiseList { get; }
        Währung AnzeigeWährung { get; }
        BelegeFormularBase BelegeForm { get; set; }
        HauptbelegeHelper HauptBelege { get; }
        /// <summary>
        /// Exposed as a ReadOnlyCollection&lt;int&gt;, while HauptbelegeIDs is a plain
        /// List&lt;int&gt;. One QueryEditmode overload accepts a collection of this same type, and
        /// MarkiereHauptbelegAlsGesperrt reports success as a bool.
        /// </summary>
        ReadOnlyCollection<int> GesperrteHauptBelegeIDs_List { get; }
        Ansprechpartner Ansprechpartner { get; set; }
        ChargenVorgabe ChargenVorgabe { get; set; }
        Anschrift Anschrift { get; }
        /// <summary>
        /// Get-only. Replacing the token goes through SetRowLockerToken, which returns a bool.
        /// RowLockerVersion and RowLockerVersionChanged are the related get-only members.
        /// </summary>
        WindowsControlLibrary.Base.Helper.Token RowLockerToken { get; }
        WindowsControlLibrary.Benutzerverwaltung.User Bearbeiter { get; set; }
        Personal Betreuer { get; set; }
        Projekt DefaultProjekt { get; set; }
        LagerPlatz DefaultLagerplatz { get; set; }
        Ansprechpartner RechnungAnsp { get; set; }
        WaWi.Geschäftspartner.Geschäftspartner RechnungGeschäftspartner { get; set; }
        Kostenstelle DefaultKostenstelle { get; set; }
        Kostenstelle DefaultKostenstelle2 { get; set; }
        Kostenstelle DefaultKostenstelle3 { get; set; }
        Kostenstelle DefaultKostenträger { get; set; }
        Kostenstelle DefaultKostenträger2 { get; set; }
        Kostenstelle DefaultKostenträger3 { get; set; }
        Vertreter DefaultVertreter1 { get; set; }
        Vertreter DefaultVertreter2 { get; set; }
        ZephirDate AUbestätigtAm { get; set; }
        ZephirDate BelegDatum { get; set; }
        ZephirDate Erstellt { get; }
        ZephirDate FälligkeitsDatum { get; set; }
        ZephirDate FälligkeitsDatum2 { get; set; }
        ZephirDate FälligkeitsDatumBestätigt { get; set; }
        ZephirDate Geändert { get; }
        ZephirDate KursDatum { get; set; }
        ZephirDate LetzteZahlung { get; set; }
        WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner { get; set; }
        KonsistenzFehlerTyp KonsistenzFehlerTypen { get; }
        /// <summary>
        /// Four decimal arrays. The interface fixes neither their length nor how an index maps to
        /// an entry of Steuerschlüssel, so callers should not assume either from the signature.
        /// </summary>
        decimal[] SteuerschlüsselGesamtWert { get; }
        decimal[] SteuerschlüsselGesamtWertBrutto { get; }
        decimal[] SteuerschlüsselGesamtWertNetto { get; }
        decimal[] SteuerschlüsselSteuerBetrag { get; }
        Steuerschlüsselwrapper Steuerschlüssel { get; }
        decimal BasisBetragSkonto { get; }
        decimal BelegRabatt { get; set; }
        decimal BereitsBezahlt { get; set; }
        decimal BruttoGesamtWert { get; }
        decimal EnergiekostenZuschlag { get; set; }
        decimal Gesamtwert { get; }
        decimal Kurs { get; set; }
        decimal Marge { get; }
        decimal NettoGesamtWert { get; }
        decimal ProformarechnungBetrag { get; set; }
        decimal QStGesamtBetrag { get; }
        decimal QStGewinnBetrag { get; }
        decimal QStGwStBetrag { get; }
        decimal QStMwStBetrag { get; }
        decimal RabattAbsolutRohgesamtwertNetto { get; }
        decimal RohGesamtWert { get; }
        decimal RohGesamtWertBrutto { get; }
        decimal RohGesamtWertNetto { get; }
        decimal Rohgewinn { get; }
        decimal Skontiert1 { get; }
        decimal Skontiert2 { get; }
        decimal Skontobetrag1 { get; }
        decimal Skontobetrag2 { get; }
        decimal SteuerBetrag { get; }
        decimal Wechselgeld { get; set; }
        decimal Zahlbetrag { get; }
        decimal ZuschlagAbsolutRohgesamtwertNetto { get; }
        int AngebotsStatusID { get; set; }
        int Chance { get; set; }
        int ChargenAddon { get; set; }
        int DefaultLieferanschriftID { get; set; }
        int DefaultVertreterAnteil2 { get; set; }
        int FixeLieferanschriftID { get; set; }
        int GeschäftspartnerID { get; }
        int Lieferantennummer { get; }
        /// <summary>
        /// NksPreise is get-only while NksBelegwährung is settable. The conversion and display
        /// methods below take their own anzNKS argument instead of reading either property.
        /// </summary>
        int NksPreise { get; }
        int NksBelegwährung { get; set; }
        int OrtID { get; set; }
        int PositionsnummernSchrittweite { get; set; }
        int PreisListe { get; set; }
        int RowLockerVersion { get; }
        int SerialAddon { get; set; }
        int Version { get; set; }
        int VertragID { get; set; }
        /// <summary>
        /// A long number, next to the string BelegNummer2 and the get-only composed VolleNummer.
        /// </summary>
        long BelegNummer { get; set; }
        string BelegNummer2 { get; set; }
        string FälligkeitsDatumBez { get; }
        string Fakturahinweis { get; set; }
        string GeschäftspartnerBez { get; }
        string LieferantenAnsp { get; set; }
        string LieferantenBez { get; }
        string LieferantenBez2 { get; }
        string LieferantenBez3 { get; }
        string Notizen { get; set; }
        string ObjektBezeichnung { get; set; }
        string OrtName { get; set; }
        string RechnungAnspBezeichnung { get; set; }
        string VolleNummer { get; }
        string WarningMessage { get; }
        string ZahlungsbedingungMatchcode { get; }
        List<int> HauptbelegeIDs { get; }
        BelegStatistik BelegStat_MW { get; }
        BelegStatistik BelegStat_BW { get; }
        Preisbasis PreisbasisÜberführung { get; set; }
        BelegTyp BelegTyp { get; }
        TypSchlüssel TypSchlüssel { get; set; }
        BruttoNetto BruttoNetto { get; set; }
        LieferanschriftCollection Lieferanschriften { get; set; }
        /// <summary>
        /// Positionen holds all positions. ArtikelPositionen is a separate collection, and
        /// RegisterArtikelPosition is the method that takes a single IArtikelPosition.
        /// </summary>
        PositionsCollection Positionen { get; }
        ArtikelPositionsCollection ArtikelPositionen { get; }
        Währung Währung { get; set; }
        ZahlungsArt Zahlungsart { get; set; }
        SerialVorgabe SerialVorgabe { get; set; }
        Ansprechpartner TempAnsprechpartner { get; set; }
        Zahlungsbedingung Zahlungsbedingung { get; set; }


        ArtikelDruckAnsicht DefaultArtikelDruckAnsicht { get; set; }
        ArtikelDruckAnsicht DefaultArtikelDruckAnsichtVorbeleg { get; set; }
        bool Abgeschlossen { get; set; }
        bool AnschriftÄnderungsDialogAktiv { get; set; }
        bool Archiv { get; set; }
        bool Ausgedruckt { get; set; }
        bool Barzahlung { get; set; }
        bool Bestätigt { get; set; }
        bool Bezahlt { get; set; }
        bool DatevAusgelagert { get; set; }
        bool DirektLieferung { get; set; }
        bool DruckAsAUBestätigung { get; set; }
        bool DruckInBelegwährung { get; }
        bool EinlagerungErzeugen { get; }
        bool FakturawerteGeschützt { get; }
        bool Geschützt { get; set; }
        bool IsDeleted { get; }
        bool IsFremdwährung { get; set; }
        bool IstFix { get; set; }
        bool IstGaebBeleg { get; }
        bool KomplettLieferung { get; set; }
        bool Konsignation { get; set; }
        bool LagerpflegeBeleg { get; }
        /// <summary>
        /// RealEditiermodus, Editiermodus and TempEditiermodus are all get-only. Edit state is
        /// therefore changed only through QueryEditmode and LeaveEditmode, not by assignment.
        /// </summary>
        bool RealEditiermodus { get; }
        bool Editiermodus { get; }
        bool RechnungErhalten { get; set; }
        bool Rechnungexportiert { get; set; }
        bool Repariert { get; set; }
        bool RowLockerVersionChanged { get; }
        bool TempEditiermodus { get; }
        bool Umgerechnet { get; set; }
        bool Verbucht { get; set; }
        bool VertreterAbgerechnet { get; set; }
        bool VorgangAbgeschlossen { get; set; }
        bool WareErhalten { get; set; }
        WindowsControlLibrary.Belege.BelegDruckeinstellungen BelegDruckeinstellungen { get; set; }

        /// <summary>
        /// Each warning carries a KonsistenzFehlerTyp. The accumulated state is readable through
        /// the get-only KonsistenzFehlerTypen and WarningMessage.
        /// </summary>
        void AddWarning(string s, KonsistenzFehlerTyp typ);
        WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner AP_für_Belegtyp_ermitteln(BelegTyp Belegtyp, WaWi.Geschäftspartner.Geschäftspartner TempGP);
        /// <summary>
        /// Builds a line in this document from a source position and a call-off quantity.
        /// MaxÜberführungsmenge and MaxRückführungsmenge return limits per position, and
        /// TextPositionsÜberführung covers text positions and returns only IPosition.
        /// </summary>
        IArtikelPosition ArtikelPositionsÜberführung(IArtikelPosition quellPos, decimal abrufmenge);
        void BelegVerifizieren();
        decimal BW_zu_GUI(decimal wert, int anzNKS, Währung währung);
        void ChangeBelegController(BelegController BelegcontrollerOld, BelegController BelegcontrollerNew);
        void Delete(bool bestandzurücksetzen);
        void Delete(bool bestandzurücksetzen, bool ignorePPSconstraints);
        void FälligkeitsDatumBerechnen();
        /// <summary>
        /// Takes any IList&lt;IArtikelPosition&gt;, so a caller can total a subset of lines. It
        /// returns an array of BelegStatistik, alongside the BelegStat_MW and BelegStat_BW
        /// properties.
        /// </summary>
        BelegStatistik[] GesamtWerteAktualisieren(IList<IArtikelPosition> positionen);
        BasisArtikelPosition GetBasisArtikelPositionByID(int artikelPositionID);
        Lieferanschrift GetDefaultLieferanschrift();
        FolgeArtikelPosition GetFolgeArtikelPositionByID(int artikelPositionID);
        IBeleg GetGesperrtenBeleg(int BelegID);
        Lieferanschrift GetLieferanschriftFromID(int lieferanschriftID);
        /// <summary>
        /// The insert index is passed in, and the result is a string rather than a number.
        /// PositionsnummernSchrittweite is the settable step next to it.
        /// </summary>
        string GetNewPosNumber(int einfügenBeiIndex);
        /// <summary>
        /// The default währung = null is compiled into each call site. Changing that default only
        /// takes effect in callers that are recompiled, and the same holds for Wert_BW2MW and
        /// Wert_MW2BW.
        /// </summary>
        decimal GUI_zu_BW(decimal wert, int anzNKS, Währung währung = null);
        decimal GUI_zu_MW(decimal wert, int anzNKS, Währung währung);
        void HauptBelege_KomplettPrüfung();
        /// <summary>
        /// Receives the source document, the address header and the list of main-document ids that
        /// the transfer starts from.
        /// </summary>
        void InitBelegÜberführung(IBeleg QuellBeleg, BelegAdressKopf BelegAdressKopf, List<int> HauptBelegIDListe);
        bool IstFolgeBelegVon(IBeleg beleg);
        bool IstStandardRechnung();
        decimal KAW_zu_GUI(decimal wert, int anzNKS, Währung KatArtWährung);
        void KomplettPrüfung();
        void Kunde_AP_ermitteln(IBeleg quellBeleg, BelegAdressKopf BelegAdressKopf);
        void LadeBelegkopf(bool PositionenZurücksetzen);
        void LadePositionen();
        /// <summary>
        /// Six overloads that differ in whether main documents are unlocked, whether only they are,
        /// and whether a BelegController, Token and master document are supplied.
        /// </summary>
        void LeaveEditmode();
        void LeaveEditmode(bool HauptbelegeEntsperren, IBeleg MasterBeleg);
        void LeaveEditmode(bool HauptbelegeEntsperren, WindowsControlLibrary.Base.Helper.Token Token, IBeleg MasterBeleg);
        void LeaveEditmode(BelegController Belegcontroller, WindowsControlLibrary.Base.Helper.Token Token, IBeleg MasterBeleg);
        void LeaveEditmode(bool HauptbelegeEntsperren, BelegController Belegcontroller, WindowsControlLibrary.Base.Helper.Token Token, IBeleg MasterBeleg);
        void LeaveEditmode(bool HauptbelegeEntsperren, bool NurHauptbelegeEntsperren, WindowsControlLibrary.Base.Helper.Token Token, IBeleg MasterBeleg);
        void LieferanschriftenLöschen();
        bool MarkiereHauptbelegAlsGesperrt(int HauptbelegID);
        decimal MaxRückführungsmenge(IArtikelPosition pos);
        decimal MaxÜberführungsmenge(IArtikelPosition pos);
        decimal MW_zu_GUI(decimal wert, int anzNKS, Währung währung);
        void NeuBerechnen();
        bool NeueLieferfristBerechnen();
        bool NeueLieferfristBerechnen(bool Override);
        /// <summary>
        /// Both results come back through out parameters, so each implementation must assign them
        /// on every normal return. The bool return is separate from those values.
        /// </summary>
        bool ProformarechnungFinden(out bool istBezahlt, out decimal gezahlterBetrag);
        bool ProformarechnungFinden(out bool istBezahlt, out decimal gezahlterBetrag, int posID);
        /// <summary>The lock state of the document (LockStatus: 0 free, 1 locked by this user, -1 locked by another user).</summary>
        sbyte CheckEditmode();
        /// <summary>
        /// The overloads add a flag for locking main documents, a Token, and either a read-only id
        /// collection or a pool. The pool is passed by ref, so the method may replace the caller's
        /// HauptbelegeHelper reference.
        /// </summary>
        bool QueryEditmode();
        bool QueryEditmode(bool HauptbelegeSperren);
        bool QueryEditmode(bool HauptbelegeSperren, WindowsControlLibrary.Base.Helper.Token Token);
        bool QueryEditmode(bool HauptbelegeSperren, WindowsControlLibrary.Base.Helper.Token Token, ReadOnlyCollection<int> GesperrteHauptBelegeIDs_List);
        bool QueryEditmode(bool HauptbelegeSperren, WindowsControlLibrary.Base.Helper.Token Token, ref HauptbelegeHelper gesperrteHauptbelegePool);
        BasisArtikelPosition QueryHauptBelegPos(int bestellungID, int bestellungsPositionID);
        /// <summary>
        /// Takes only a QuickSaveEnumBeleg and no Token, unlike the position-level QuickSave
        /// overloads.
        /// </summary>
        void QuickSave(QuickSaveEnumBeleg Param);
        void RegisterArtikelPosition(IArtikelPosition pos);
        void ResetModified();
        void SetGedruckt(bool gedruckt);
        bool SetRowLockerToken(WindowsControlLibrary.Base.Helper.Token Token);
        Steuerschlüssel SteuerschlüsselTest(int stSchlID);
        void SynchronisiereLieferanschriften(LieferanschriftCollection lanschriften);
        IPosition TextPositionsÜberführung(ITextPosition quellPos);
        Steuerschlüssel TrySteuerschlüsselHinzufügen(int stSchlID, int variantenid);
        void UpdateStats(bool Verify);
        BelegTyp[] VorgängerBelegTypen();
        decimal Wert_BW2MW(decimal wert, int anzNKS, Währung währung = null);
        decimal Wert_MW2BW(decimal wert, int anzNKS, Währung währung = null);
        /// <summary>
        /// The overloads differ in whether a decimal-place count, a currency or both are supplied.
        /// WertAnzeigen2 and WertEingeben offer the decimal-place variants only.
        /// </summary>
        decimal WertAnzeigen(decimal wert);
        decimal WertAnzeigen(decimal wert, int anzNKS);
        decimal WertAnzeigen(decimal wert, Währung währung);
        decimal WertAnzeigen(decimal wert, int anzNKS, Währung währung);
        decimal WertAnzeigen2(decimal wert);
        decimal WertAnzeigen2(decimal wert, int anzNKS);
        decimal WertEingeben(decimal wert);
        decimal WertEingeben(decimal wert, int anzNKS);

        /// <summary>
        /// Takes the starting position and returns another IArtikelPosition, complementing the
        /// get-only link properties on the position itself.
        /// </summary>
        IArtikelPosition GetVerknüpftePosition(IArtikelPosition ausgangsposition);
    }
}
