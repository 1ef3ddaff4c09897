/*
 * Declares a closed set of KennzifferOPOS instances, each a static readonly field pairing an
 * integer ID with a label passed through Globalize.Translate once, when the field initializers
 * run. The IDs rise from 1 to 255 with gaps, and the fields are listed in ascending ID order.
 * Callers either reference a field directly or turn a stored integer back into an instance with
 * GetByID. GetValues returns the set. Both lookups go to the EnumWrapper base, keyed by this type,
 * and only cast its results.
 */
using WindowsControlLibrary.Base;
using Globalize = WindowsControlLibrary.Globalization.Sprachtools;

namespace Datev;

public class KennzifferOPOS : EnumWrapper
{
    public static readonly KennzifferOPOS Kontonummer = new KennzifferOPOS(1, Globalize.Translate("Konto"));

    public static readonly KennzifferOPOS Name = new KennzifferOPOS(2, Globalize.Translate("Name (Adressattyp Unternehmen)"));

    public static readonly KennzifferOPOS Kurzbezeichnung = new KennzifferOPOS(8, Globalize.Translate("Kurzbezeichnung"));

    /// <summary>
    /// Land carries the label "EU-Land" and sits beside UStIDNr (10), while the plain label "Land"
    /// belongs to NationalitätsKZ (ID 20). A field therefore has to be picked by its name or ID,
    /// never by its label text.
    /// </summary>
    public static readonly KennzifferOPOS Land = new KennzifferOPOS(9, Globalize.Translate("EU-Land"));

    public static readonly KennzifferOPOS UStIDNr = new KennzifferOPOS(10, Globalize.Translate("EU-UStID"));

    public static readonly KennzifferOPOS Anrede = new KennzifferOPOS(11, Globalize.Translate("Anrede"));

    /// <summary>
    /// The address fields take IDs 16 to 19 with no gaps between them.
    /// </summary>
    public static readonly KennzifferOPOS Straße = new KennzifferOPOS(16, Globalize.Translate("Straße"));

    public static readonly KennzifferOPOS Postfach = new KennzifferOPOS(17, Globalize.Translate("Postfach"));

    public static readonly KennzifferOPOS Postleitzahl = new KennzifferOPOS(18, Globalize.Translate("Postleitzahl"));

    public static readonly KennzifferOPOS Ort = new KennzifferOPOS(19, Globalize.Translate("Ort"));

    public static readonly KennzifferOPOS NationalitätsKZ = new KennzifferOPOS(20, Globalize.Translate("Land"));

    public static readonly KennzifferOPOS Telefon = new KennzifferOPOS(29, Globalize.Translate("Telefon"));

    public static readonly KennzifferOPOS EMail = new KennzifferOPOS(33, Globalize.Translate("E-Mail"));

    public static readonly KennzifferOPOS URL = new KennzifferOPOS(35, Globalize.Translate("Internet"));

    public static readonly KennzifferOPOS Telefax = new KennzifferOPOS(37, Globalize.Translate("Fax"));

    /// <summary>
    /// Bank data comes in five blocks with the same layout. In block n the bank code has ID 41 +
    /// 11·(n−1), followed by name +1, account +2, country code +3, IBAN +4 and SWIFT +6. Block 3,
    /// for example, starts at 63 and its SWIFT field is 69.
    /// </summary>
    public static readonly KennzifferOPOS Bankleitzahl1 = new KennzifferOPOS(41, Globalize.Translate("Bankleitzahl 1"));

    public static readonly KennzifferOPOS Bankbezeichnung1 = new KennzifferOPOS(42, Globalize.Translate("Bankbezeichnung 1"));

    public static readonly KennzifferOPOS BankKontonummer1 = new KennzifferOPOS(43, Globalize.Translate("Bank-Kontonummer 1"));

    public static readonly KennzifferOPOS LänderKZ1 = new KennzifferOPOS(44, Globalize.Translate("Länderkennzeichen 1"));

    public static readonly KennzifferOPOS IBAN1 = new KennzifferOPOS(45, Globalize.Translate("IBAN-Nr. 1"));

    /// <summary>
    /// SWIFT sits two above IBAN in every block (45 to 47, 56 to 58 and so on), so the offset +5
    /// carries no field in any block.
    /// </summary>
    public static readonly KennzifferOPOS SWIFT1 = new KennzifferOPOS(47, Globalize.Translate("SWIFT-Code 1"));

    public static readonly KennzifferOPOS Bankleitzahl2 = new KennzifferOPOS(52, Globalize.Translate("Bankleitzahl 2"));

    public static readonly KennzifferOPOS Bankbezeichnung2 = new KennzifferOPOS(53, Globalize.Translate("Bankbezeichnung 2"));

    public static readonly KennzifferOPOS BankKontonummer2 = new KennzifferOPOS(54, Globalize.Translate("Bank-Kontonummer 2"));

    public static readonly KennzifferOPOS LänderKZ2 = new KennzifferOPOS(55, Globalize.Translate("Länderkennzeichen 2"));

    public static readonly KennzifferOPOS IBAN2 = new KennzifferOPOS(56, Globalize.Translate("IBAN-Nr. 2"));

    public static readonly KennzifferOPOS SWIFT2 = new KennzifferOPOS(58, Globalize.Translate("SWIFT-Code 2"));

    public static readonly KennzifferOPOS Bankleitzahl3 = new KennzifferOPOS(63, Globalize.Translate("Bankleitzahl 3"));

    public static readonly KennzifferOPOS Bankbezeichnung3 = new KennzifferOPOS(64, Globalize.Translate("Bankbezeichnung 3"));

    public static readonly KennzifferOPOS BankKontonummer3 = new KennzifferOPOS(65, Globalize.Translate("Bank-Kontonummer 3"));

    public static readonly KennzifferOPOS LänderKZ3 = new KennzifferOPOS(66, Globalize.Translate("Länderkennzeichen 3"));

    public static readonly KennzifferOPOS IBAN3 = new KennzifferOPOS(67, Globalize.Translate("IBAN-Nr. 3"));

    public static readonly KennzifferOPOS SWIFT3 = new KennzifferOPOS(69, Globalize.Translate("SWIFT-Code 3"));

    public static readonly KennzifferOPOS Bankleitzahl4 = new KennzifferOPOS(74, Globalize.Translate("Bankleitzahl 4"));

    public static readonly KennzifferOPOS Bankbezeichnung4 = new KennzifferOPOS(75, Globalize.Translate("Bankbezeichnung 4"));

    public static readonly KennzifferOPOS BankKontonummer4 = new KennzifferOPOS(76, Globalize.Translate("Bank-Kontonummer 4"));

    public static readonly KennzifferOPOS LänderKZ4 = new KennzifferOPOS(77, Globalize.Translate("Länderkennzeichen 4"));

    public static readonly KennzifferOPOS IBAN4 = new KennzifferOPOS(78, Globalize.Translate("IBAN-Nr. 4"));

    public static readonly KennzifferOPOS SWIFT4 = new KennzifferOPOS(80, Globalize.Translate("SWIFT-Code 4"));

    public static readonly KennzifferOPOS Bankleitzahl5 = new KennzifferOPOS(85, Globalize.Translate("Bankleitzahl 5"));

    public static readonly KennzifferOPOS Bankbezeichnung5 = new KennzifferOPOS(86, Globalize.Translate("Bankbezeichnung 5"));

    public static readonly KennzifferOPOS BankKontonummer5 = new KennzifferOPOS(87, Globalize.Translate("Bank-Kontonummer 5"));

    public static readonly KennzifferOPOS LänderKZ5 = new KennzifferOPOS(88, Globalize.Translate("Länderkennzeichen 5"));

    public static readonly KennzifferOPOS IBAN5 = new KennzifferOPOS(89, Globalize.Translate("IBAN-Nr. 5"));

    public static readonly KennzifferOPOS SWIFT5 = new KennzifferOPOS(91, Globalize.Translate("SWIFT 5"));

    public static readonly KennzifferOPOS Kundennummer = new KennzifferOPOS(99, Globalize.Translate("Kundennummer"));

    public static readonly KennzifferOPOS Sprache = new KennzifferOPOS(101, Globalize.Translate("Sprache"));

    public static readonly KennzifferOPOS Ansprechpartner = new KennzifferOPOS(102, Globalize.Translate("Ansprechpartner"));

    public static readonly KennzifferOPOS DiverseKonto = new KennzifferOPOS(105, Globalize.Translate("Diverse-Konto"));

    public static readonly KennzifferOPOS Währungssteuerung = new KennzifferOPOS(107, Globalize.Translate("Währungssteuerung"));

    /// <summary>
    /// IDs 108 to 111 carry labels marked as debtor settings. The creditor fields that follow come
    /// in pairs of a days field and a discount field, the days ID one below its discount ID
    /// (112/113, 114/115, 117/118, 119/120).
    /// </summary>
    public static readonly KennzifferOPOS Kreditlimit = new KennzifferOPOS(108, Globalize.Translate("Kreditlimit (Debitor)"));

    public static readonly KennzifferOPOS Zahlungskondition = new KennzifferOPOS(109, Globalize.Translate("Zahlungsbedingung"));

    public static readonly KennzifferOPOS FälligkeitInTagen = new KennzifferOPOS(110, Globalize.Translate("Fälligkeit in Tagen (Debitor)"));

    public static readonly KennzifferOPOS SkontoInProzent = new KennzifferOPOS(111, Globalize.Translate("Skonto in Prozent (Debitor)"));

    public static readonly KennzifferOPOS KreditorenZiel1 = new KennzifferOPOS(112, Globalize.Translate("Kreditoren-Ziel 1 Tg."));

    public static readonly KennzifferOPOS KreditorenSkonto1 = new KennzifferOPOS(113, Globalize.Translate("Kreditoren-Skonto 1"));

    public static readonly KennzifferOPOS KreditorenZiel2 = new KennzifferOPOS(114, Globalize.Translate("Kreditoren-Ziel 2 Tg."));

    public static readonly KennzifferOPOS KreditorenSkonto2 = new KennzifferOPOS(115, Globalize.Translate("Kreditoren-Skonto 2"));

    public static readonly KennzifferOPOS KreditorenZiel4 = new KennzifferOPOS(117, Globalize.Translate("Kreditoren-Ziel 4 Tg."));

    public static readonly KennzifferOPOS KreditorenSkonto4 = new KennzifferOPOS(118, Globalize.Translate("Kreditoren-Skonto 4"));

    public static readonly KennzifferOPOS KreditorenZiel5 = new KennzifferOPOS(119, Globalize.Translate("Kreditoren-Ziel 5 Tg."));

    public static readonly KennzifferOPOS KreditorenSkonto5 = new KennzifferOPOS(120, Globalize.Translate("Kreditoren-Skonto 5"));

    /// <summary>
    /// Mahnschlüssel is labelled "Mahnung", and Zahlungskondition above is labelled
    /// "Zahlungsbedingung", so a search by label text will not find the field name.
    /// </summary>
    public static readonly KennzifferOPOS Mahnschlüssel = new KennzifferOPOS(121, Globalize.Translate("Mahnung"));

    public static readonly KennzifferOPOS Kontoauszug = new KennzifferOPOS(122, Globalize.Translate("Kontoauszug"));

    public static readonly KennzifferOPOS MahnlimitBetrag = new KennzifferOPOS(127, Globalize.Translate("Mahnlimit Betrag"));

    public static readonly KennzifferOPOS MahnlimitInProzent = new KennzifferOPOS(128, Globalize.Translate("Mahnlimit %"));

    /// <summary>
    /// The three dunning interest rates use consecutive IDs 130 to 132, numbered in the same order
    /// as their labels.
    /// </summary>
    public static readonly KennzifferOPOS ZinssatzMahnung1 = new KennzifferOPOS(130, Globalize.Translate("Mahnzinssatz 1"));

    public static readonly KennzifferOPOS ZinssatzMahnung2 = new KennzifferOPOS(131, Globalize.Translate("Mahnzinssatz 2"));

    public static readonly KennzifferOPOS ZinssatzMahnung3 = new KennzifferOPOS(132, Globalize.Translate("Mahnzinssatz 3"));

    public static readonly KennzifferOPOS Lastschriftverfahren = new KennzifferOPOS(133, Globalize.Translate("Lastschrift"));

    public static readonly KennzifferOPOS Mandantenbank = new KennzifferOPOS(135, Globalize.Translate("Mandantenbank"));

    public static readonly KennzifferOPOS Zahlungsträger = new KennzifferOPOS(136, Globalize.Translate("Zahlungsträger"));

    /// <summary>
    /// Datensatzende has the highest ID in the set, 255, well above the preceding 136.
    /// </summary>
    public static readonly KennzifferOPOS Datensatzende = new KennzifferOPOS(255, Globalize.Translate("Datensatzende"));

    /// <summary>
    /// Being private, the constructor keeps the set closed. Only the field initializers in this
    /// class create instances, each passing its ID and translated label to the EnumWrapper base.
    /// </summary>
    private KennzifferOPOS(int ID, string Bez)
        : base(ID, Bez)
    {
    }

    /// <summary>
    /// The result of the base lookup is cast to KennzifferOPOS. A null from the base passes through
    /// the cast as null, while an object of any other type would throw InvalidCastException. The
    /// base decides what an ID outside the set returns.
    /// </summary>
    public static KennzifferOPOS GetByID(int Val)
    {
        return (KennzifferOPOS)EnumWrapper.GetByID(typeof(KennzifferOPOS), Val);
    }

    /// <summary>
    /// The cast to KennzifferOPOS[] succeeds only if the base returns an array created with this
    /// element type. An object[] holding the same instances would throw InvalidCastException.
    /// </summary>
    public static KennzifferOPOS[] GetValues()
    {
        return (KennzifferOPOS[])EnumWrapper.GetValues(typeof(KennzifferOPOS));
    }
}
