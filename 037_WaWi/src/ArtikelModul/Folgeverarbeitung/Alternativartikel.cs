/*
 * Models an alternative article linked to a parent article, holding how many units of another
 * article can replace it, in which WaWi area, and under which delivery conditions it is proposed.
 * An instance is either created empty for an article or filled from a FolgeArtikel row by the
 * shared loader in FolgeverarbeitungsObjekt. The replacing article is held as an ID and loaded
 * lazily on first access. Save inserts a new row or updates the existing one depending on IsNew,
 * and Delete removes the row by ID.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
    public class Alternativartikel : FolgeverarbeitungsObjekt
    {
        /// <summary>
        /// Default for new entries: propose the alternative when the article is not deliverable or
        /// only indirectly deliverable.
        /// </summary>
        AlternativartikelAnwendung alternativartikelAnwendung = AlternativartikelAnwendung.WennNichtLieferbar | AlternativartikelAnwendung.WennNurIndirektLieferbar;
        FiBuModul.Base.WaWiBereich gültigkeitsBereich = FiBuModul.Base.WaWiBereich.EinkaufUndVerkauf;
        decimal menge = 1.0m;
        int folgeArtikelID;
        Artikel folgeArtikel;
        public override string Beschreibung
        {
            get
            {
                // Reading the description loads the replacing article if needed; with Menge 2 it
                // yields "2 mal " followed by that article's Bezeichnung.
                return Menge + " mal " + FolgeArtikel.Bezeichnung;
            }
        }

        public AlternativartikelAnwendung AlternativartikelAnwendung
        {
            get
            {
                return this.alternativartikelAnwendung;
            }
            set
            {
                this.alternativartikelAnwendung = value;
            }
        }

        public WaWiBereich GültigkeitsBereich
        {
            get
            {
                return this.gültigkeitsBereich;
            }
            set
            {
                this.gültigkeitsBereich = value;
            }
        }

        public decimal Menge
        {
            get
            {
                return this.menge;
            }
            set
            {
                this.menge = value;
            }
        }

        public Artikel FolgeArtikel
        {
            get
            {
                // Loads only when a valid ID is set and nothing is loaded yet, and then keeps the
                // loaded article.
                if (DatensatzToolkit.IsValidID(this.folgeArtikelID) && this.folgeArtikel == null)
                    this.folgeArtikel = Artikel.Load(folgeArtikelID);
                return this.folgeArtikel;
            }
            set
            {
                this.folgeArtikel = value;
                // Keeps the ID in step with the assigned article, so the lazy loader in the getter
                // does not replace it.
                this.folgeArtikelID = DatensatzToolkit.GetNullSafeID(value);
            }
        }
        public Alternativartikel(Artikel artikel)
            : base(artikel, FolgeverarbeitungsTyp.AlternativArtikel)
        {
        }

        /// <summary>
        /// The row's folgeartikel column becomes the record ID in the base class, which marks the
        /// object as already stored.
        /// </summary>
        public Alternativartikel(Artikel artikel, IDataReaderEx rd)
            : base(artikel, FolgeverarbeitungsTyp.AlternativArtikel, rd.GetInt32("folgeartikel"))
        {
            this.GültigkeitsBereich = WaWiBereich.GetByID(rd.GetInt32("eWaWiBereich"));
            try
            {
                this.AlternativartikelAnwendung = (AlternativartikelAnwendung)rd.GetInt32("eVorschlagen");
            }
            catch
            {
                // If eVorschlagen cannot be read, the fallback is ImmerVorschlagen, not the
                // default that new objects get.
                this.AlternativartikelAnwendung = AlternativartikelAnwendung.ImmerVorschlagen;
            }
            this.Menge = rd.GetDecimal("fpMenge");
            this.folgeArtikelID = rd.GetInt32("FolgeArtikelID");
        }

        public override void Save()
        {
            // A parent article is required because it is written as ArtikelID.
            if (this.ParentArtikel == null)
                throw new ZephirIllegalOperationException();

            // The threshold fpSchwelle is written as 0 for alternative articles.
            Parameter[] pm = new Parameter[]{ new Parameter("eTyp", this.FolgeverarbeitungsTyp)
                                            , new Parameter("eWaWiBereich", this.GültigkeitsBereich)
                                            , new Parameter("eVorschlagen", this.alternativartikelAnwendung)
                                            , new Parameter("fpMenge", this.Menge)
                                            , new Parameter("FolgeArtikelID", this.FolgeArtikel)
                                            , new Parameter("ArtikelID", this.ParentArtikel)
                                            , new Parameter("fpSchwelle", 0m)};

            if (this.IsNew)
                this.id = User.Current.Datenbankverbindung.InsertValues_ID("FolgeArtikel", pm);
            else
                User.Current.Datenbankverbindung.UpdateValues("FolgeArtikel", "FolgeArtikel=" + this.ID, pm);
        }

        public override void Delete()
        {
            User.Current.Datenbankverbindung.DeleteRow("FolgeArtikel", "FolgeArtikel=" + this.ID);
        }
    }
}
