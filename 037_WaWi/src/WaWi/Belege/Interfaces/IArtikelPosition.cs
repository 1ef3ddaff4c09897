/*
 * Declares the contract for a single article line of a document. It links the line to the document
 * it belongs to, to predecessor, linked and order lines, and to article, stock, serial,
 * accounting, tax and partner data. It also carries the line's quantities, unit factors, prices
 * and totals. Writing back is exposed through several Save… methods and two QuickSave overloads.
 * The interface fixes only signatures, so the order of calls and their effects depend on the
 * implementing class.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using ProjektModul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Kundenkatalog;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Serials;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WaWi.Stückliste;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.Interfaces
{
    /// <summary>
    /// Combines IPosition, IDatabaseRow, ILagerplanung and IDisposable, so every implementing type
    /// must also meet those three contracts and be disposable. Callers holding an IArtikelPosition
    /// can dispose it without casting.
    /// </summary>
    public interface IArtikelPosition : IPosition, IDatabaseRow, ILagerplanung, IDisposable
    {
        WaWi.Geschäftspartner.Geschäftspartner ZugeordneterGeschäftspartner { get; set; }

        /// <summary>
        /// Typed as List&lt;ArtikelObjekt&gt; rather than a read-only collection, so the type
        /// itself does not stop callers from adding or removing entries. The bool PositionsCache
        /// further down is a separate member with a similar name.
        /// </summary>
        List<ArtikelObjekt> listPositionsCache { get; }

        AlternativPosition AlternativPosition { get; set; }

        /// <summary>
        /// Exposed both as an object here and as the integer ids VorgängerBelegID and
        /// VorgängerPositionID. All three are get-only, so this link cannot be reassigned through
        /// the interface.
        /// </summary>
        IArtikelPosition VorgängerPosition { get; }

        int VorgängerBelegID { get; }

        int VorgängerPositionID { get; }

        /// <summary>
        /// Paired with VerknuepftePositionID and, like the predecessor link, get-only.
        /// IBeleg.GetVerknüpftePosition offers a document-level lookup that takes a starting
        /// position.
        /// </summary>
        IArtikelPosition VerknuepftePosition { get; }

        int VerknuepftePositionID { get; }

        IDatensatz LagerführungsDatensatz { get; }

        SerialBehandlung SerialBehandlung { get; }

        ChargenBehandlung ChargenBehandlung { get; }

        ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung { get; }

        SerienNrVerw SerienNrVerw { get; }

        /// <summary>
        /// Settable counterpart of the get-only SerienNrVerw. ChargenNrVerwOhneArtikelLaden pairs
        /// with ChargenNrVerw the same way, while ZeichnungsNrVerw has no such settable twin.
        /// </summary>
        SerienNrVerw SerienNrVerwOhneArtikelLaden { get; set; }

        ChargenNrVerw ChargenNrVerw { get; }

        ChargenNrVerw ChargenNrVerwOhneArtikelLaden { get; set; }

        ZeichnungsNrVerw ZeichnungsNrVerw { get; }

        /// <summary>
        /// Takes the owning document as IBeleg, and IBeleg.RegisterArtikelPosition takes an
        /// IArtikelPosition. A document and its article lines can therefore reach each other
        /// through these two interfaces.
        /// </summary>
        void BelegAbhängigeWerteLaden(IBeleg Beleg);

        string Bezeichnung1 { get; set; }

        string Bezeichnung2 { get; set; }

        string KurzText { get; set; }

        string Notizen { get; set; }

        string LangText { get; set; }

        string FLNotiz { get; set; }

        string KundenPositionsNummer { get; set; }

        string Bestellnummer { get; set; }

        string Kundenartikelnummer { get; set; }

        string ArtikelNummer { get; set; }

        string ArtikelNummer2 { get; set; }

        string Artikelbezeichnung2Sprachvariante { get; set; }

        string ArtikelbezeichnungSprachvariante { get; set; }

        BasisArtikelPosition BestellungsPosition { get; }

        int BestellungsPositionID { get; }

        ZephirReadOnlyCollection EinzelObjekte { get; }

        VDAverwendungsschlüssel VDAverwSchl { get; set; }

        WaWiEinheit WaWiEinheit { get; set; }

        Projekt Projekt { get; set; }

        Kostenstelle Kostenstelle { get; set; }

        Kostenstelle Kostenträger { get; set; }

        Steuerschlüssel Steuerschlüssel { get; set; }

        Steuerschlüssel QStSchlüsselGewinn { get; set; }

        Steuerschlüssel QStSchlüsselGwSt { get; set; }

        Steuerschlüssel QStSchlüsselMwSt { get; set; }

        IKontoInterface FiBuKonto { get; set; }

        IKontoInterface Sammelkonto { get; set; }

        IKontoInterface SammelkontoEK { get; set; }

        IKontoInterface SammelkontoVK { get; set; }

        LagerPlatz ZielLager { get; set; }

        ZephirDate bestFälligkeitsDatum { get; set; }

        ZephirDate FälligkeitsDatum { get; set; }

        ZephirDate FälligkeitsDatum2 { get; set; }

        ZephirDate MappedLieferfrist { get; set; }

        /// <summary>
        /// Takes three flags, where IBeleg.Delete has only the stock and PPS-constraint flags. The
        /// middle DeletingBeleg flag is the one a document passes through when it deletes its own
        /// lines.
        /// </summary>
        void Delete(bool Bestandzurücksetzen, bool DeletingBeleg, bool IgnorePPScontraints);

        Lieferanschrift Lieferanschrift { get; set; }

        WaWi.Artikel.Artikelstamm.Artikel Artikel { get; set; }

        BasisArtikel BasisArtikel { get; }

        WaWi.Stückliste.Stückliste Stückliste { get; set; }

        Lieferantenkatalog Lieferantenartikel { get; set; }

        Kundenkatalog Kundenartikel { get; set; }

        void RefreshLagerplanungen();

        void Reload();

        void SaveArtikelbezeichnung2Sprachvariante();

        void SaveArtikelbezeichnungSprachvariante();

        void SaveDatumsWerte();

        void SaveFLNotiz();

        void SaveKurzText();

        void SaveLangText();

        /// <summary>
        /// Combines the individual text saves above into one call with two flags. Which of the
        /// separate Save… methods it runs is left to the implementation.
        /// </summary>
        void SaveTexte(bool NurSprachVarianten, bool BelegVersionErhöhen);

        void Sync_mit_BelegController(IDataReaderEx RD);

        bool Bestandsführung { get; }

        bool Vorgangabgeschlossen();

        string[] VorgängerBelegPosInfo();

        /// <summary>
        /// Returns a rectangular string[,] and takes a position id and a BelegTyp.
        /// VorgängerBelegPosInfo takes no arguments and returns a flat string[].
        /// </summary>
        string[,] FolgeBelegPosInfo(int EinkaufsArtikelPositionsID, BelegTyp BTyp);

        /// <summary>
        /// The array overload lets one call name several QuickSaveEnumPos values; the overload
        /// below takes a single value. Both require a Token, unlike IBeleg.QuickSave.
        /// </summary>
        void QuickSave(QuickSaveEnumPos[] Param, WindowsControlLibrary.Base.Helper.Token Token);

        void QuickSave(QuickSaveEnumPos Param, WindowsControlLibrary.Base.Helper.Token Token);

        string QuellBelegIdOhneQuellbeleg { get; set; }

        bool Lagerbebucht { get; }

        int StücklistenImportObjekte { get; set; }

        ExportType StücklistenImportType { get; set; }

        Vertreter Vertreter1 { get; set; }

        Vertreter Vertreter2 { get; set; }

        int VertreterAnteil2 { get; set; }

        LagerPlatz Ausgangslager { get; set; }

        void Lagerplanung_buchen(bool Planung);

        void LagerplanungAktualisieren(DateTime FälligkeitsDatum);

        WertEinheit Gewicht { get; set; }

        /// <summary>
        /// Receives the parts list and quantity as arguments instead of reading the position's own
        /// Stückliste and Menge. This lets a caller compute a weight for values other than the
        /// current ones.
        /// </summary>
        WertEinheit BerechneStücklistenGewicht(WaWi.Stückliste.Stückliste SL, decimal Menge);

        decimal EinzelPreis { get; set; }

        decimal EKP { get; set; }

        int LieferantenartikelID { get; }

        decimal Lieferantenrabatt { get; set; }

        decimal MengeProPreis { get; set; }

        decimal Rabatt { get; set; }

        decimal InRechnung { get; set; }

        decimal Menge { get; set; }

        decimal AbschlagsMenge { get; set; }

        decimal AbgerufeneMenge { get; set; }

        decimal RetoureMenge { get; set; }

        decimal MaxMenge { get; set; }

        decimal Marge { get; }

        int KundenArtikelstammID { get; set; }

        decimal EinzelNettoEKP { get; }

        decimal VKpreis { get; set; }

        decimal EinzelPreisBrutto { get; }

        decimal EinzelPreisInEinkaufsEinheit { get; }

        decimal EinzelPreisInEinkaufsEinheitBrutto { get; }

        decimal EinzelPreisInEinkaufsEinheitNetto { get; }

        decimal EinzelPreisNetto { get; }

        decimal EinzelPreisNettoNachRabatt { get; }

        decimal GesamtPreis { get; }

        decimal GesamtPreisBrutto { get; }

        decimal GesamtPreisNetto { get; }

        decimal QStGesamtBetrag { get; }

        decimal QStGewinnBetrag { get; set; }

        decimal QStGwStBetrag { get; set; }

        decimal QStMwStBetrag { get; set; }

        decimal RabattAbsolutEinzelPreis { get; }

        decimal RabattAbsolutGesamtPreis { get; }

        decimal Rohertrag { get; }

        decimal Steuerbetrag { get; }

        decimal ZuÜberführendeSeriennummern { get; }

        int ArtikelID { get; }

        int BelegID { get; }

        bool BelegGeladen { get; }

        string BelegPositionsNummer { get; set; }

        string BelegPositionsNummerAlternativ { get; set; }

        int DirektlieferungsAuftragsPositionID { get; set; }

        int FremdleistungFlag { get; set; }

        int FolgeverarbeitungsParentID { get; }

        string EinheitBezeichnung { get; }

        /// <summary>
        /// Set-only, so nothing can read back the raw factor. Readers use the separate get-only
        /// EinheitUmrechnungsFaktorZurAnzeige and EinheitUmrechnungsFaktorZurBerechnung.
        /// </summary>
        decimal EinheitUmrechnungsFaktor { set; }

        decimal EinheitUmrechnungsFaktorZurAnzeige { get; }

        decimal EinheitUmrechnungsFaktorZurBerechnung { get; }

        bool bEkVkEinheitenUnterschiedlich { get; }

        bool bFaktorLagerZuEk { get; set; }

        bool Direktlieferung { get; set; }

        bool EinkaufKonsignation { get; set; }

        /// <summary>
        /// Same split between a display value and a calculation value as the unit factor above.
        /// bFaktorLagerZuEk is the settable flag next to these getters.
        /// </summary>
        decimal FaktorEkZuLagerZurAnzeige { get; }

        decimal FaktorEkZuLagerZurBerechnung { get; }

        bool HatFolgeposition { get; }

        bool IstRetourePos { get; set; }

        bool KonditionsArtikel { get; set; }

        decimal PosMengeImHB { get; set; }

        bool PositionReservieren { get; set; }

        bool PositionsCache { get; set; }

        bool bLieferantenartikelMitBasisartikelVerkauf { get; }

        bool bVerkaufseinheitAusgewählt { get; }

        bool RohstoffpreisAbfragen { get; set; }

        decimal RundungsMengeEkZuLagerRückgerechnet { get; }

        byte TeilsummenZugehörigkeit { get; set; }

        bool TeilabrufZulässig { get; }

        /// <summary>
        /// Only a method is offered here. Whether a partial call-off is allowed is readable through
        /// the get-only TeilabrufZulässig.
        /// </summary>
        void DemandTeilabrufMenge(decimal Abrufmenge);

        bool VerkaufKonsignation { get; set; }

        string Version { get; set; }

        string ZeichenKunde { get; set; }

        string Zeichnungsnummer { get; set; }

        int OrtID { get; set; }

        string OrtName { get; set; }

        /// <summary>
        /// Four overloads. This one takes only the LieferbarkeitsTyp; the others add a required
        /// quantity Benötigt, the two display flags, or both.
        /// </summary>
        decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ);

        decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, decimal Benötigt);

        decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen);

        decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen, decimal Benötigt);

        int[] ConstraintFeAuftragBelegZuordnungIDs();

        decimal GetMaximaleObjektMengeUmrechnung();

        /// <summary>
        /// Both ids are out parameters, so C# requires every implementation to assign both before a
        /// normal return, even when no predecessor exists.
        /// </summary>
        void GetVorgängerPositionID(out int HauptBelegPositionID, out int FolgeBelegPositionID);

        bool EinlagerungErzeugen { get; }

        bool Einkaufbedarfsliste { get; set; }

        bool IstFix { get; set; }

        string LagerKunde { get; set; }

        bool LebenslaufErzeugen { get; set; }

        bool Markiert { get; set; }

        bool RüstscheinErzeugen { get; }

        bool Provisionierbar { get; set; }

        bool Skontierbar { get; set; }

        /// <summary>
        /// The carrier line is passed as another IArtikelPosition together with the
        /// Gebindedefinition used for this line.
        /// </summary>
        void SetzeParameterFürGebindePosition(IArtikelPosition GebindeträgerPosition, Gebindedefinition gebdef);
    }
}
