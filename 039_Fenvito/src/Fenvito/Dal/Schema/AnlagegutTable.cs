/*
 * Describes the table "anlagegut": the constructor passes that fixed name and the caller's alias
 * to Table, creates a TableColumn for each of the 41 readonly fields, sets AnlagegutID as
 * primaryKey and sets autoInc to true. Callers use the fields to refer to columns. The class has
 * no other members, so it holds no row data and does no calculation with the price, date or value
 * columns it names.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed, so its column set cannot be extended by subclassing; adding a column means adding
    /// both a field here and its construction line in the constructor.
    /// </summary>
    public sealed class AnlagegutTable : Table
    {
        /// <summary>
        /// Key column; the constructor also stores it in the inherited primaryKey field.
        /// </summary>
        public readonly TableColumn AnlagegutID;
        public readonly TableColumn KategorieID;
        public readonly TableColumn aInventarNr;
        public readonly TableColumn aSeriennummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn NutzerID;
        public readonly TableColumn NutzerTypID;
        public readonly TableColumn aNutzer;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn fpEinkaufspreis;
        public readonly TableColumn fpANK;
        public readonly TableColumn fpPreisnachlass;
        public readonly TableColumn fpAnschaffungskosten;
        public readonly TableColumn fpVerkaufspreis;
        public readonly TableColumn dateKaufdatum;
        public readonly TableColumn dateVerkaufsdatum;
        public readonly TableColumn Nutzungsdauer;
        public readonly TableColumn dateBaubeginn;
        public readonly TableColumn dateBauende;
        public readonly TableColumn bErinnerungswert;
        public readonly TableColumn BelegNr;
        public readonly TableColumn AbschreibungsmethodeID;
        public readonly TableColumn fpRestwert;
        public readonly TableColumn fpGesamtleistung;
        public readonly TableColumn fpLeistungImJahr;
        public readonly TableColumn aRaum;
        public readonly TableColumn ArbeitsplatzID;
        public readonly TableColumn StandortID;
        public readonly TableColumn NutzungsdauerKalkulatorisch;
        public readonly TableColumn fpWiederbeschaffungswert;
        public readonly TableColumn fpSchrottwert;
        public readonly TableColumn LieferantID;
        public readonly TableColumn aNotizen;
        /// <summary>
        /// Declared like any other column; nothing in this class computes or checks its value.
        /// </summary>
        public readonly TableColumn VersionHash;
        public readonly TableColumn dateEndeAbschreibung;
        public readonly TableColumn WechseljahrDegNachLin;
        public readonly TableColumn fpAfaSatz;
        public readonly TableColumn dateAbschreibung;
        public readonly TableColumn bDirekteAbschr;
        public readonly TableColumn bGewechselt;
        public readonly TableColumn bKalkulatorisch;

        /// <summary>
        /// Table's constructor has already run with "anlagegut" and the alias before any
        /// TableColumn receives this, so each column is bound to a base that is already
        /// initialised.
        /// </summary>
        public AnlagegutTable(string alias) : base("anlagegut", alias)
        {
            AnlagegutID = new TableColumn(this, "AnlagegutID");
            // Must follow the creation of AnlagegutID: placed earlier, primaryKey would receive
            // the field's default value instead of the column.
            primaryKey = AnlagegutID;
            // Set to true unconditionally, whatever alias the caller passes.
            autoInc = true;
            // Every readonly field can only be assigned in this constructor; a field declared
            // above but left out here would keep its default for the life of the instance.
            KategorieID = new TableColumn(this, "KategorieID");
            aInventarNr = new TableColumn(this, "aInventarNr");
            aSeriennummer = new TableColumn(this, "aSeriennummer");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            NutzerID = new TableColumn(this, "NutzerID");
            NutzerTypID = new TableColumn(this, "NutzerTypID");
            aNutzer = new TableColumn(this, "aNutzer");
            aBemerkung = new TableColumn(this, "aBemerkung");
            // Each string literal is the name handed to TableColumn and here spells the field name
            // exactly; renaming a field does not change the string, and editing a string does not
            // rename the field.
            fpEinkaufspreis = new TableColumn(this, "fpEinkaufspreis");
            fpANK = new TableColumn(this, "fpANK");
            fpPreisnachlass = new TableColumn(this, "fpPreisnachlass");
            fpAnschaffungskosten = new TableColumn(this, "fpAnschaffungskosten");
            fpVerkaufspreis = new TableColumn(this, "fpVerkaufspreis");
            dateKaufdatum = new TableColumn(this, "dateKaufdatum");
            dateVerkaufsdatum = new TableColumn(this, "dateVerkaufsdatum");
            Nutzungsdauer = new TableColumn(this, "Nutzungsdauer");
            dateBaubeginn = new TableColumn(this, "dateBaubeginn");
            dateBauende = new TableColumn(this, "dateBauende");
            bErinnerungswert = new TableColumn(this, "bErinnerungswert");
            BelegNr = new TableColumn(this, "BelegNr");
            AbschreibungsmethodeID = new TableColumn(this, "AbschreibungsmethodeID");
            fpRestwert = new TableColumn(this, "fpRestwert");
            fpGesamtleistung = new TableColumn(this, "fpGesamtleistung");
            fpLeistungImJahr = new TableColumn(this, "fpLeistungImJahr");
            aRaum = new TableColumn(this, "aRaum");
            ArbeitsplatzID = new TableColumn(this, "ArbeitsplatzID");
            StandortID = new TableColumn(this, "StandortID");
            NutzungsdauerKalkulatorisch = new TableColumn(this, "NutzungsdauerKalkulatorisch");
            fpWiederbeschaffungswert = new TableColumn(this, "fpWiederbeschaffungswert");
            fpSchrottwert = new TableColumn(this, "fpSchrottwert");
            LieferantID = new TableColumn(this, "LieferantID");
            aNotizen = new TableColumn(this, "aNotizen");
            VersionHash = new TableColumn(this, "VersionHash");
            dateEndeAbschreibung = new TableColumn(this, "dateEndeAbschreibung");
            WechseljahrDegNachLin = new TableColumn(this, "WechseljahrDegNachLin");
            fpAfaSatz = new TableColumn(this, "fpAfaSatz");
            dateAbschreibung = new TableColumn(this, "dateAbschreibung");
            bDirekteAbschr = new TableColumn(this, "bDirekteAbschr");
            bGewechselt = new TableColumn(this, "bGewechselt");
            // Last of the 41 columns; construction order matches declaration order.
            bKalkulatorisch = new TableColumn(this, "bKalkulatorisch");
        }
    }
}
