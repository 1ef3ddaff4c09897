/*
 * Describes the mehrfachkalkulation table as eight column objects. MehrfachkalkulationID is set as
 * the auto-increment primary key, and the alias goes unchanged to the Table base class.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Mehrfachkalkulation  ***/
    public sealed class MehrfachkalkulationTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn MehrfachkalkulationID;
        public readonly DatabaseLibrary.Dal.TableColumn Bericht;
        public readonly DatabaseLibrary.Dal.TableColumn EkpKalkulationsArt;
        public readonly DatabaseLibrary.Dal.TableColumn EkpKalkulationsWert;
        public readonly DatabaseLibrary.Dal.TableColumn KalkulationsSchema;
        public readonly DatabaseLibrary.Dal.TableColumn KalkulationsAnwendung;
        /// <summary>
        /// The Versionhash field maps to the lower-case string "versionhash". MandantTable spells
        /// the similarly named column "VersionHash", so the two strings must not be copied between
        /// classes.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn Versionhash;
        public readonly DatabaseLibrary.Dal.TableColumn bKatalogArtikel;

        public MehrfachkalkulationTable(String alias) : base("mehrfachkalkulation", alias)
        {
            MehrfachkalkulationID = new DatabaseLibrary.Dal.TableColumn(this, "MehrfachkalkulationID");
            primaryKey = MehrfachkalkulationID;
            // autoInc comes right after primaryKey, which holds MehrfachkalkulationID.
            autoInc = true;
            Bericht = new DatabaseLibrary.Dal.TableColumn(this, "Bericht");
            EkpKalkulationsArt = new DatabaseLibrary.Dal.TableColumn(this, "EkpKalkulationsArt");
            EkpKalkulationsWert = new DatabaseLibrary.Dal.TableColumn(this, "EkpKalkulationsWert");
            KalkulationsSchema = new DatabaseLibrary.Dal.TableColumn(this, "KalkulationsSchema");
            KalkulationsAnwendung = new DatabaseLibrary.Dal.TableColumn(this, "KalkulationsAnwendung");
            Versionhash = new DatabaseLibrary.Dal.TableColumn(this, "versionhash");
            bKatalogArtikel = new DatabaseLibrary.Dal.TableColumn(this, "bKatalogArtikel");
        }
    }
}
