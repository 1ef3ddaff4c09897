/*
 * Exposes a warehouse article variant as read-only production material: number, description,
 * validity dates, default supplier and last purchase price come from WaWiArtikel, falling back to
 * empty string, null or zero when it is null. An instance is built from a variant ID, from an
 * article number looked up in Varianten, or from an existing article object. The IDatensatz
 * members other than ID all throw, and the only database write removes machine assignments inside
 * its own transaction.
 */
using System;
using System.Data;
using WaWi;
using WaWi.Geschäftspartner;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien;

namespace PPS.Betriebsmittel
{
    public class Material : AbstractDetaildatensatz, IMaterialInterface, IDatensatz, IDatabaseRow, ITechnologiePositionInterface
    {
        /// <summary>
        /// Both are taken from User.Current at construction; dbConn serves the article-number
        /// lookup and ZuordnungAufheben.
        /// </summary>
        private User user;
        private DB_Connection dbConn;

        // ========== Interface ==========
        public override string Nummer
        {
            get
            {
                if (this.WaWiArtikel != null)
                {
                    return this.WaWiArtikel.Artikelnummer;
                }

                return "";
            }
        }

        /// <summary>
        /// The setter stores into the base class, but the getter reads only the article, so a value
        /// set here does not come back from this getter.
        /// </summary>
        public override string Bezeichnung
        {
            get
            {

                if (this.WaWiArtikel != null)
                {
                    return WaWiArtikel.Bezeichnung;
                }

                return "";
            }
            set
            {
                base.Bezeichnung = value;
            }
        }

        public override ZephirDate GültigVon
        {
            get
            {
                if (WaWiArtikel != null)
                {
                    return WaWiArtikel.GültigAb;
                }
                return null;
            }
        }

        public override ZephirDate GültigBis
        {
            get
            {
                if (WaWiArtikel != null)
                {
                    return WaWiArtikel.GültigBis;
                }
                return null;
            }
        }

        public override Struktur Typ
        {
            get
            {
                // Built lazily on the first read for the current user and cached in typ, so later
                // reads return that same instance; the empty setter ignores assignments.
                if (this.typ == null)
                {
                    return this.typ = new Struktur(User.Current, (int)StrukturTyp.Material);
                }
                else
                {
                    return this.typ;
                }
            }
            set
            { }
        }

        public Material(int variantenID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            this.variantenID = variantenID;
            Load();
        }

        public Material(string materialNummer)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            // Null becomes empty and each single quote is doubled to stay inside the SQL literal,
            // e.g. A'1 becomes A''1.
            string nummer = (materialNummer ?? "").Replace("'", "''");
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT v.aArtikelNummer,v.VariantenID FROM Varianten v WHERE v.aArtikelNummer = '" + nummer + "'"))
            {
                // Only the first matching row is used; with no match a translated
                // ZephirRecordNotFoundException is thrown and Load never runs.
                if (!reader.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das Betriebsmittel wurde nicht gefunden!"));
                }
                this.variantenID = reader.GetInt32("VariantenID");
            }

            Load();
        }

        /// <summary>
        /// Uses the given article without a query or Load call; artikel must not be null, since its
        /// VorlaufBestellung is read at once.
        /// </summary>
        public Material(WaWi.Artikel.Artikelstamm.Artikel artikel)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            WaWiArtikel = artikel;
            this.vorlaufBestellung = artikel.VorlaufBestellung;
        }

        /// <summary>
        /// Only forwards to the inherited WaWiArtikeldatenLaden; the getters return their fallbacks
        /// whenever WaWiArtikel stays null.
        /// </summary>
        private void Load()
        {
            WaWiArtikeldatenLaden();
        }

        // ========== IDatensatz ==========
        public int ID
        {
            get { return this.VariantenID; }
        }

        //-------------------------------------------------------------------
        public void Delete()
        {
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        //-------------------------------------------------------------------
        public void Save()
        {
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        //-------------------------------------------------------------------
        public void SetModified()
        {
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        //-------------------------------------------------------------------
        public bool Modified
        {
            get { throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!")); }
        }

        //-------------------------------------------------------------------
        public void Reject()
        {
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        //-------------------------------------------------------------------
        public bool IsNew
        {
            get { throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!")); }
        }
        // ========== Interface ==========

        public Lieferant StandardLieferant
        {
            get
            {
                if (this.WaWiArtikel != null)
                {
                    return this.WaWiArtikel.BasisArtikel.Lieferant;
                }

                return null;
            }
        }

        public ZephirDate EKPDatum
        {
            get
            {
                if (this.WaWiArtikel != null)
                {
                    return this.WaWiArtikel.DateLetzterEKP;
                }

                return null;
            }
        }

        public decimal EKP
        {
            get
            {
                if (this.WaWiArtikel != null)
                {
                    // With no article the price reads as zero, never null.
                    return (decimal)this.WaWiArtikel.EKP;
                }

                return decimal.Zero;
            }
        }

        //--------------------------------------
        public void ZuordnungAufheben(int id)
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.DeleteRow("BetriebsmittelZuordnung", "VariantenID =" + this.ID.ToString() + " and MaschinenID =" + id.ToString());
                dbConn.Commit();
            }
            catch(Exception ex)
            {
                // Any failure is rethrown as ApplicationException carrying only the message, so
                // the original exception type and stack are not passed on.
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }

        }
    }
}
