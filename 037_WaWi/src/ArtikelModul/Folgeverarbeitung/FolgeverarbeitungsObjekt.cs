/*
 * Provides the abstract base for follow-up processing entries of an article, holding the parent
 * article, the entry type and the database ID. An ID that DatensatzToolkit does not consider valid
 * marks an object not yet saved; subclasses implement Save, Delete and Beschreibung.
 * GetFolgeverarbeitungsObjekte gathers every entry kind of one article into one array: raw
 * material surcharges first, then follow-up and alternative articles from the folgeartikel table
 * sorted by type, then packing plan assignments.
 */
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
    public abstract class FolgeverarbeitungsObjekt
    {
        /// <summary>
        /// Protected so that subclasses can set the ID returned by an insert.
        /// </summary>
        protected int id;
        protected Artikel artikel;
        FolgeverarbeitungsTyp typ;
        /// <summary>
        /// Erstellt ein FolgeverarbeitungsObjekt, das noch nicht in der Datenbank ist.
        /// </summary>
        public FolgeverarbeitungsObjekt(Artikel artikel, FolgeverarbeitungsTyp typ)
        {
            this.artikel = artikel;
            this.typ = typ;
        }
        /// <summary>
        /// Erstellt ein FolgeverarbeitungsObjekt, das bereis in der Datenbank ist. Die id wird übergeben.
        /// </summary>
        public FolgeverarbeitungsObjekt(Artikel artikel, FolgeverarbeitungsTyp typ, int id)
        {
            this.artikel = artikel;
            this.typ = typ;
            this.id = id;
        }

        public int ID
        {
            get { return this.id; }
        }

        public bool IsNew
        {
            get
            {
                return !DatabaseLibrary.Base.DatensatzToolkit.IsValidID(id);
            }
        }

        public FolgeverarbeitungsTyp FolgeverarbeitungsTyp
        {
            get { return this.typ; }
        }

        public abstract void Save();
        public abstract void Delete();

        public static FolgeverarbeitungsObjekt[] GetFolgeverarbeitungsObjekte(Artikel artikel)
        {
            List<FolgeverarbeitungsObjekt> list = new List<FolgeverarbeitungsObjekt>();
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM rohstoffAufpreis WHERE variantenid=" + artikel.ID))
            {
                while (rd.Read())
                {
                    list.Add(new RohstoffAufpreis(artikel, rd));
                }
            }
            // The WHERE clause keeps only the follow-up and alternative types; other etyp values
            // in the table are skipped.
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM folgeartikel WHERE artikelid=" + artikel.ID + " AND (etyp=" + FolgeverarbeitungsTyp.FolgeArtikel.ID + " OR etyp=" + FolgeverarbeitungsTyp.AlternativArtikel.ID + ") ORDER BY etyp"))
            {
                while (rd.Read())
                {
                    // Rows with the alternative type become Alternativartikel, and every other
                    // remaining row becomes Folgeartikel.
                    if (FolgeverarbeitungsTyp.AlternativArtikel.ID == rd.GetInt16("etyp"))
                        list.Add(new Alternativartikel(artikel, rd));
                    else 
                        list.Add(new Folgeartikel(artikel, rd));
                }
            }

            List<PackplanZuordnung> plzList = PackplanZuordnung.Load(artikel);
            foreach (PackplanZuordnung plz in plzList)
            {
                list.Add(plz);
            }

            return list.ToArray();
        }

        public abstract string Beschreibung
        {
            get;
        }

        public Artikel ParentArtikel
        {
            get
            {
                return this.artikel;
            }
        }
    }
}
