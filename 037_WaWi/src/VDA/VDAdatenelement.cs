/*
 * Defines eight enum-like key sets, each an EnumWrapper subclass whose private constructor leaves
 * its static readonly fields as the only instances, every one pairing an integer ID with a German
 * label. GetByID turns a stored integer back into an instance through the base lookup by type and
 * returns a class-specific default whenever that lookup throws. GetValues hands back the full set
 * from the base as a typed array. ToString passes the label through Sprachtools.Translate, so
 * displayed text is the translated label, never the ID. The classes share no state and are
 * independent of one another.
 */
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using System.Data.SqlClient;

namespace VDA {
    /// <summary>
    /// Country key set; the IDs are not contiguous (1–8, 10, 11, 30, 36, 38, 64, 400, 404, 432,
    /// 999), so no code may use an ID as an array index or assume that ID plus one exists.
    /// </summary>
    public class VDAländerschlüssel : EnumWrapper {
        /// <summary>
        /// Private, so the fields below are the complete set of instances; a new country needs a
        /// new field here with an ID not already taken.
        /// </summary>
        private VDAländerschlüssel(int id, string bez) : base(id, bez) { }

        public static readonly VDAländerschlüssel Frankreich = new VDAländerschlüssel(1, "Frankreich");
        public static readonly VDAländerschlüssel Belgien = new VDAländerschlüssel(2, "Belgien");
        public static readonly VDAländerschlüssel Niederlande = new VDAländerschlüssel(3, "Niederlande");
        public static readonly VDAländerschlüssel Deutschland = new VDAländerschlüssel(4, "Deutschland");
        public static readonly VDAländerschlüssel Italien = new VDAländerschlüssel(5, "Italien");
        public static readonly VDAländerschlüssel England = new VDAländerschlüssel(6, "England");
        public static readonly VDAländerschlüssel Irland = new VDAländerschlüssel(7, "Irland");
        public static readonly VDAländerschlüssel Dänemark = new VDAländerschlüssel(8, "Dänemark");
        public static readonly VDAländerschlüssel Portugal = new VDAländerschlüssel(10, "Portugal");
        public static readonly VDAländerschlüssel Spanien = new VDAländerschlüssel(11, "Spanien");
        public static readonly VDAländerschlüssel Schweden = new VDAländerschlüssel(30, "Schweden");
        public static readonly VDAländerschlüssel Schweiz = new VDAländerschlüssel(36, "Schweiz");
        public static readonly VDAländerschlüssel Österreich = new VDAländerschlüssel(38, "Österreich");
        public static readonly VDAländerschlüssel Ungarn = new VDAländerschlüssel(64, "Ungarn");
        public static readonly VDAländerschlüssel USA = new VDAländerschlüssel(400, "USA");
        public static readonly VDAländerschlüssel Kanada = new VDAländerschlüssel(404, "Kanada");
        public static readonly VDAländerschlüssel Japan = new VDAländerschlüssel(432, "Japan");
        /// <summary>
        /// anderesLand is also the GetByID fallback, so after a lookup an undefined ID and a
        /// genuinely stored 999 look the same.
        /// </summary>
        public static readonly VDAländerschlüssel anderesLand = new VDAländerschlüssel(999, "anderes Land");

        public static VDAländerschlüssel GetByID(int val)
        {
            try
            {
                // The catch below takes every exception, not only one for an unknown ID, so any
                // failure in the base lookup also ends in the fallback instead of an error.
                return (VDAländerschlüssel)GetByID(typeof(VDAländerschlüssel),val);
            }
            catch
            {
                // Worked example: GetByID(9) finds no field with ID 9 (Dänemark is 8, Portugal is
                // 10); if the base lookup throws, the result is anderesLand, whose ID reads back
                // as 999, not 9.
                return anderesLand;
            }
        }

        /// <summary>
        /// The cast succeeds only if the base returns an array whose runtime element type is this
        /// class; unlike GetByID there is no catch, so a mismatch would throw here.
        /// </summary>
        public static VDAländerschlüssel[] GetValues()
        {return (VDAländerschlüssel[])EnumWrapper.GetValues(typeof(VDAländerschlüssel));}

        /// <summary>
        /// Returns the translated label, not the ID; code needing the stored code should read the
        /// ID from the base rather than parse this text.
        /// </summary>
        public override string ToString()
        {return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung);}
    }

    /// <summary>
    /// Freight-terms key set with IDs 0–5 and then a jump to 99.
    /// </summary>
    public class VDAfrankaturschlüssel : EnumWrapper {
        private VDAfrankaturschlüssel(int id, string bez) : base(id, bez) { }

        public static readonly VDAfrankaturschlüssel Kein = new VDAfrankaturschlüssel(0, "kein");
        public static readonly VDAfrankaturschlüssel Frei = new VDAfrankaturschlüssel(1, "frei");
        public static readonly VDAfrankaturschlüssel FreiBestimmungsort = new VDAfrankaturschlüssel(2, "frei Bestimmungsort");
        public static readonly VDAfrankaturschlüssel FreiHaus = new VDAfrankaturschlüssel(3, "frei Haus");
        public static readonly VDAfrankaturschlüssel FreiDeutscheGrenze = new VDAfrankaturschlüssel(4, "frei deutsche Grenze");
        public static readonly VDAfrankaturschlüssel FreiEmpfangsspediteur = new VDAfrankaturschlüssel(5, "frei Empfangsspediteur");
        public static readonly VDAfrankaturschlüssel Sonderfrankatur = new VDAfrankaturschlüssel(99, "Sonderfrankatur");

        public static VDAfrankaturschlüssel GetByID(int val)
        {
            try
            {
                return (VDAfrankaturschlüssel)GetByID(typeof(VDAfrankaturschlüssel), val);
            }
            catch
            {
                // Fallback is Kein (ID 0); for example GetByID(6), which lies between
                // FreiEmpfangsspediteur (5) and Sonderfrankatur (99), yields ID 0 when the base
                // lookup fails.
                return Kein;
            }
        }

        public static VDAfrankaturschlüssel[] GetValues()
        {
            return (VDAfrankaturschlüssel[])GetValues(typeof(VDAfrankaturschlüssel));
        }

        public override string ToString()
        { return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung); }
    }

    /// <summary>
    /// Key for the kind of transport reference; IDs 3–5 have no field, so valid IDs are 0–2 and
    /// 6–11.
    /// </summary>
    public class VDAtransportmittelschlüssel : EnumWrapper
    {
        private VDAtransportmittelschlüssel(int id, string bez)
            : base(id, bez)
        {
        }

        /// <summary>
        /// Kein is both an entry a user can pick and the GetByID fallback, so "not set" and
        /// "unknown code" end up as the same instance.
        /// </summary>
        public static readonly VDAtransportmittelschlüssel Kein = new VDAtransportmittelschlüssel(0, "nicht gesetzt");
        public static readonly VDAtransportmittelschlüssel KfzKennzeichen = new VDAtransportmittelschlüssel(1, "KFZ-Kennzeichen");
        public static readonly VDAtransportmittelschlüssel BorderoNummer = new VDAtransportmittelschlüssel(2, "Bordero-Nummer");
        public static readonly VDAtransportmittelschlüssel StückgutNummer = new VDAtransportmittelschlüssel(6, "Stückgut-Nummer");
        public static readonly VDAtransportmittelschlüssel ExpressNummer = new VDAtransportmittelschlüssel(7, "Express-Nummer");
        public static readonly VDAtransportmittelschlüssel WaggonNummer = new VDAtransportmittelschlüssel(8, "Waggon-Nummer");
        public static readonly VDAtransportmittelschlüssel PostpaketNummer = new VDAtransportmittelschlüssel(9, "Postpaket-Nr.");
        public static readonly VDAtransportmittelschlüssel Flugnummer = new VDAtransportmittelschlüssel(10, "Flugnummer");
        public static readonly VDAtransportmittelschlüssel Schiffsname = new VDAtransportmittelschlüssel(11, "Schiffsname");

        public static VDAtransportmittelschlüssel GetByID(int val)
        {
            try
            {
                return (VDAtransportmittelschlüssel)GetByID(typeof(VDAtransportmittelschlüssel), val);
            }
            catch
            {
                // Worked example: GetByID(4) matches no field, so a failing lookup returns Kein
                // with ID 0.
                return Kein;
            }
        }

        public static VDAtransportmittelschlüssel[] GetValues()
        { return (VDAtransportmittelschlüssel[])GetValues(typeof(VDAtransportmittelschlüssel)); }

        public override string ToString()
        { return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung); }
    }

    /// <summary>
    /// Shipping-mode key; IDs run 0–11 with Paketdienst set apart at 20, so 12–19 have no entry.
    /// </summary>
    public class VDAversandart : EnumWrapper
    {
        private VDAversandart(int id, string bez) : base(id, bez) { }

        public static readonly VDAversandart Kein = new VDAversandart(0, "nicht gesetzt");
        public static readonly VDAversandart LKWuli = new VDAversandart(1, "LKW Unterlieferant");
        public static readonly VDAversandart LKWkunde = new VDAversandart(2, "LKW Kunde");
        public static readonly VDAversandart LKWsped = new VDAversandart(3, "LKW Spedition");
        public static readonly VDAversandart LKWbahn = new VDAversandart(4, "LKW Bahn");
        public static readonly VDAversandart LKWeigen = new VDAversandart(5, "LKW eigen");
        public static readonly VDAversandart BahnFracht = new VDAversandart(6, "Bahn Fracht");
        public static readonly VDAversandart BahnExpress = new VDAversandart(7, "Bahn Express");
        public static readonly VDAversandart BahnWaggon = new VDAversandart(8, "Bahn Waggon");
        public static readonly VDAversandart Postsendung = new VDAversandart(9, "Postsendung");
        public static readonly VDAversandart Luftfracht = new VDAversandart(10, "Luftfracht");
        public static readonly VDAversandart Seefracht = new VDAversandart(11, "Seefracht");
        public static readonly VDAversandart Paketdienst = new VDAversandart(20, "Paketdienst");

        public static VDAversandart GetByID(int val)
        {
            try
            {
                return (VDAversandart)GetByID(typeof(VDAversandart), val);
            }
            catch
            {
                // Fallback Kein; a stored 15, which has no field, comes back as ID 0 when the
                // lookup fails.
                return Kein;
            }
        }

        public static VDAversandart[] GetValues()
        { return (VDAversandart[])GetValues(typeof(VDAversandart)); }

        public override string ToString()
        { return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung); }
    }

    /// <summary>
    /// Date-qualifier key with contiguous IDs 0–4.
    /// </summary>
    public class VDAdatumSchlüssel : EnumWrapper
    {
        private VDAdatumSchlüssel(int id, string bez) : base(id, bez) { }
        public static readonly VDAdatumSchlüssel Normal = new VDAdatumSchlüssel(0, "Normal");
        public static readonly VDAdatumSchlüssel Zeitraum = new VDAdatumSchlüssel(1, "Zeitraum");
        public static readonly VDAdatumSchlüssel Rückstand = new VDAdatumSchlüssel(2, "Rückstand");
        public static readonly VDAdatumSchlüssel Sofort = new VDAdatumSchlüssel(3, "sofort");
        public static readonly VDAdatumSchlüssel Vorschau = new VDAdatumSchlüssel(4, "Vorschau");

        public static VDAdatumSchlüssel GetByID(int val)
        {
            try
            {
                return (VDAdatumSchlüssel)GetByID(typeof(VDAdatumSchlüssel), val);
            }
            catch
            {
                // Fallback Normal (ID 0), so any ID outside 0–4 whose lookup fails is treated like
                // the plain Normal key.
                return Normal;
            }
        }

        public static VDAdatumSchlüssel[] GetValues()
        { return (VDAdatumSchlüssel[])GetValues(typeof(VDAdatumSchlüssel)); }

        public override string ToString()
        { return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung); }
    }

    /// <summary>
    /// Label key; the labels for groß and klein carry their sizes in the text, and that whole
    /// string, dimensions included, is what Translate receives in ToString.
    /// </summary>
    public class VDAlabelkennung : EnumWrapper
    {
        private VDAlabelkennung(int id, string bez) : base(id, bez) { }

        public static readonly VDAlabelkennung automatisch = new VDAlabelkennung(0, "automatisch");
        public static readonly VDAlabelkennung groß = new VDAlabelkennung(1, "groß (210 x 148)");
        public static readonly VDAlabelkennung klein = new VDAlabelkennung(2, "klein (210 x 74)");
        public static readonly VDAlabelkennung keine = new VDAlabelkennung(3, "kein Label");

        public static VDAlabelkennung GetByID(int val)
        {
            try
            {
                return (VDAlabelkennung)GetByID(typeof(VDAlabelkennung), val);
            }
            catch
            {
                // Fallback is automatisch (ID 0), not keine (ID 3), so an unknown ID selects the
                // automatic entry rather than the one labeled kein Label.
                return automatisch;
            }
        }

        public static VDAlabelkennung[] GetValues()
        { return (VDAlabelkennung[])GetValues(typeof(VDAlabelkennung)); }

        public override string ToString()
        { return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung); }
    }

    /// <summary>
    /// Packaging-ownership key with contiguous IDs 0–4; the short field names are used as they
    /// stand and only the labels spell out the meaning.
    /// </summary>
    public class VDApackkennung : EnumWrapper
    {
        private VDApackkennung(int id, string bez) : base(id, bez) { }

        public static readonly VDApackkennung kein = new VDApackkennung(0, "keine Angabe");
        public static readonly VDApackkennung E = new VDApackkennung(1, "Einweg-Verpackung");
        public static readonly VDApackkennung MK = new VDApackkennung(2, "Mehrweg (Eigentum K)");
        public static readonly VDApackkennung ML = new VDApackkennung(3, "Mehrweg (Eigentum L)");
        public static readonly VDApackkennung MD = new VDApackkennung(4, "Mehrweg (Eigentum D)");

        public static VDApackkennung GetByID(int val)
        {
            try
            {
                return (VDApackkennung)GetByID(typeof(VDApackkennung), val);
            }
            catch
            {
                // Fallback kein (ID 0, keine Angabe), matching the pattern of the other classes
                // whose default sits at ID 0.
                return kein;
            }
        }

        public static VDApackkennung[] GetValues()
        { return (VDApackkennung[])GetValues(typeof(VDApackkennung)); }

        public override string ToString()
        { return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung); }
    }

    /// <summary>
    /// Packaging-means key; unlike the other sets, ID 0 here is a real category, Ladungsträger, and
    /// not an empty default.
    /// </summary>
    public class VDApackmittel : EnumWrapper
    {
        private VDApackmittel(int id, string bez) : base(id, bez) { }

        public static readonly VDApackmittel Ladungsträger = new VDApackmittel(0, "Ladungsträger");
        public static readonly VDApackmittel Packmittelträger = new VDApackmittel(1, "Packmittelträger");
        public static readonly VDApackmittel vereinfachteLadeeinheit = new VDApackmittel(2, "vereinfachte Ladeeinheit");
        public static readonly VDApackmittel Packhilfsmittel = new VDApackmittel(3, "Packhilfsmittel");

        public static VDApackmittel GetByID(int val)
        {
            try
            {
                return (VDApackmittel)GetByID(typeof(VDApackmittel), val);
            }
            catch
            {
                // Fallback is vereinfachteLadeeinheit (ID 2), not the ID-0 entry; for example
                // GetByID(5) with a failing lookup returns ID 2, so a 0 result here never signals
                // an unknown code.
                return vereinfachteLadeeinheit;
            }
        }

        public static VDApackmittel[] GetValues()
        { return (VDApackmittel[])GetValues(typeof(VDApackmittel)); }

        /// <summary>
        /// Same translated-label display as the other sets; the ID stays available through the base
        /// for storage.
        /// </summary>
        public override string ToString()
        { return WindowsControlLibrary.Globalization.Sprachtools.Translate(this.Bezeichnung); }
    }
}
