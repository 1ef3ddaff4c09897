/*
 * Wraps one data row that holds a starting quantity with its unit, cost totals, lead times and
 * factors, and links that row to the object through the row's object cell. Each instance belongs
 * either to a Kalkulation or to a technology's KalkulationsEinstellungen, depending on the
 * constructor used. The surcharge properties multiply the stored totals by the percentages of the
 * linked Kalkulation. Save writes every stored figure plus both owner references in one
 * transaction, inserting on the first call and updating afterwards, and Delete removes the record
 * by ID.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation
{
    /// <summary>
    /// The row's ObjektIndex cell is set to this instance by both Init overloads, so code that
    /// holds only the row can reach the object.
    /// </summary>
    public class KalkMengenStaffel : IDatensatz, IDatabaseRow, IKalkMengenStaffel
    {
        /// <summary>
        /// True only when the instance was created through a constructor that added a fresh row;
        /// Save uses it to choose insert or update and clears it after a successful commit.
        /// </summary>
        private bool                               isnew;
        /// <summary>
        /// Taken from the current user at construction and fetched again in Save or Delete if it is
        /// null.
        /// </summary>
        private DB_Connection                      dbConn;
        private ZephirDataRow                      zdr;
        /// <summary>
        /// Set only by the constructors that take a Kalkulation; while it is null, every surcharge
        /// property returns 0 and Save writes DBNull as KalkulationsID.
        /// </summary>
        private PPS.Planung.Technologien.Kalkulation.Kalkulation                kalkulation;
        /// <summary>
        /// Set only by the constructors that take technology settings; when null, Save writes
        /// DBNull as TechnologieKalkEinstellungID.
        /// </summary>
        private KalkulationsEinstellungen          kalkeinstellungen;
        private KalkEKPCollection                  kalkEKPCollection;

        public bool WurdeÜbernommen = false;

        /// <summary>
        /// Created on first access with this instance as its owner, and the same collection is
        /// returned on later calls.
        /// </summary>
        public KalkEKPCollection KalkEKPCollection
        {
            get
            {
                if (kalkEKPCollection == null)
                {
                    kalkEKPCollection = new KalkEKPCollection(this);
                }

                return kalkEKPCollection;
            }
        }

        /// <summary>
        /// Rounded to six decimal places both when read and when written, so the row never holds
        /// more precision than the getter returns.
        /// </summary>
        public decimal GesamtKostenMaterial
        {
            get
            {
                return FMath.Round(zdr.GetDecimal("fpGesamtKostenMaterial"), 6);
            }
            set
            {
                zdr["fpGesamtKostenMaterial"] = FMath.Round(value, 6);
            }
        }
        /// <summary>
        /// Adds FaktorMaterial as a percentage: a total of 200 with a factor of 15 gives 200 × 115
        /// / 100 = 230. Without a Kalkulation the result is 0, not the bare total.
        /// </summary>
        public decimal GesamtKostenMaterialMitZuschlag
        {
            get
            {
                if (kalkulation == null)
                {
                    return 0;
                }
                else
                {
                    return FMath.Round(GesamtKostenMaterial * ((100 + kalkulation.FaktorMaterial) / 100), 6);
                }
            }
        }
        public decimal GesamtKostenLohn
        {
            get
            {
                return FMath.Round(zdr.GetDecimal("fpGesamtKostenLohn"), 6);
            }
            set
            {
                zdr["fpGesamtKostenLohn"] = FMath.Round(value, 6);
            }
        }
        /// <summary>
        /// Same percentage formula as the material surcharge, using FaktorPersonal; returns 0 when
        /// no Kalkulation is linked.
        /// </summary>
        public decimal GesamtKostenLohnMitZuschlag
        {
            get
            {
                if (kalkulation == null)
                {
                    return 0;
                }
                else
                {
                    return FMath.Round(GesamtKostenLohn * ((100 + kalkulation.FaktorPersonal) / 100), 6);
                }
            }
        }
        public decimal GesamtKostenMaschine
        {
            get
            {
                return FMath.Round(zdr.GetDecimal("fpGesamtKostenMaschine"), 6);
            }
            set
            {
                zdr["fpGesamtKostenMaschine"] = FMath.Round(value, 6);
            }
        }
        /// <summary>
        /// Same percentage formula, using FaktorRessourcen; returns 0 when no Kalkulation is
        /// linked.
        /// </summary>
        public decimal GesamtKostenMaschineMitZuschlag
        {
            get
            {
                if (kalkulation == null)
                {
                    return 0;
                }
                else
                {
                    return FMath.Round(GesamtKostenMaschine * ((100 + kalkulation.FaktorRessourcen) / 100), 6);
                }
            }
        }
        public decimal GesamtKostenFremdleistung
        {
            get
            {
                return FMath.Round(zdr.GetDecimal("fpGesamtKostenFremdleistung"), 6);
            }
            set
            {
                zdr["fpGesamtKostenFremdleistung"] = FMath.Round(value, 6);
            }
        }
        /// <summary>
        /// Same percentage formula, using FaktorFremdleistung; returns 0 when no Kalkulation is
        /// linked.
        /// </summary>
        public decimal GesamtKostenFremdleistungMitZuschlag
        {
            get
            {
                if (kalkulation == null)
                {
                    return 0;
                }
                else
                {
                    return FMath.Round(GesamtKostenFremdleistung * ((100 + kalkulation.FaktorFremdleistung) / 100), 6);
                }
            }
        }

        /// <summary>
        /// Stored in the column fpVK, not in a column named after the property, and rounded to six
        /// places like the cost totals.
        /// </summary>
        public decimal SelbstkostenMitZuschlag
        {
            get
            {
                return FMath.Round(zdr.GetDecimal("fpVK"), 6);
            }
            set
            {
                zdr["fpVK"] = FMath.Round(value, 6);
            }
        }
        public decimal Selbstkosten
        {
            get
            {
                return FMath.Round(zdr.GetDecimal("fpSelbstkosten"), 6);
            }
            set
            {
                zdr["fpSelbstkosten"] = FMath.Round(value, 6);
            }
        }

        /// <summary>
        /// Unlike the cost figures, this value is stored and returned without rounding.
        /// </summary>
        public decimal FaktorVK
        {
            get
            {
                return zdr.GetDecimal("fpKalkVKFaktor");
            }
            set
            {
                zdr["fpKalkVKFaktor"] = value;
            }
        }        

        /// <summary>
        /// The column is read as Int32 and cast to uint, so the value range relies on the stored
        /// number not being negative.
        /// </summary>
        public uint GesamtDurchlaufzeit
        {
            get
            {
                return (uint) zdr.GetInt32("fpGesamtDurchlaufzeit");
            }
            set
            {
                zdr["fpGesamtDurchlaufzeit"] = value;
            }
        }
        public uint GesamtDurchlaufzeitNetto
        {
            get
            {
                return (uint)zdr.GetInt32("DurchlaufzeitNetto");
            }
            set
            {
                zdr["DurchlaufzeitNetto"] = value;
            }
        }
        public uint DurchlaufzeitAnteilFL
        {
            get
            {
                return (uint)zdr.GetInt32("DurchlaufzeitNurFL");
            }
            set
            {
                zdr["DurchlaufzeitNurFL"] = value;
            }
        }

        /// <summary>
        /// The getter builds value and unit from the two columns through WE; the setter splits them
        /// again and needs a value whose AktEinheit is set, since it reads its ID.
        /// </summary>
        public WertEinheit MengeAb
        {
            get
            {
                return WE.GetWertEinheit(zdr, "MengeAb");
            }
            set
            {
                zdr["MengeAb"]   = value.Wert;
                zdr["MengeAbWE"] = value.AktEinheit.ID;
            }
        }

        public decimal Faktor
        {
            get
            {
                return zdr.GetNullsafeDecimal("fpFaktor");
            }
            set
            {
                zdr["fpFaktor"] = value;
            }
        }

        /// <summary>
        /// For new instances this is assigned by Save from the ID the insert returns; until then it
        /// holds whatever the fresh row contains.
        /// </summary>
        public int ID
        {
            get
            {
                return zdr.GetInt32("KalkMengenStaffelID");
            }
            set
            {
                zdr["KalkMengenStaffelID"] = value;
            }
        }        

        public ZephirDataRow Row
        {
            get
            {
                return zdr;
            }
        }

        public Kalkulation GetKalkulation
        {
            get
            {
                if (kalkulation == null)
                {
                    return null;
                }
                else
                {
                    return kalkulation;
                }
            }
        }

        /// <summary>
        /// The null check throws before Init, so no row is added to the collection's table for a
        /// missing Kalkulation. Init must run before MengeAb is assigned, because the setter writes
        /// into the row Init creates. The unit comes from the Kalkulation's Losgröße when it has
        /// one, otherwise from unit 32 of EinheitenTabelle.
        /// </summary>
        public KalkMengenStaffel(KalkulationCollection kalkCollection, Kalkulation kalkulation)
        {
            if (kalkulation == null)
            {
                throw new ArgumentNullException(Sprachtools.Translate("Fehler beim Initialisieren einer der Mengenstaffel. Es wurde keine gültige Kalkulation übergeben."));
            }

            Init(kalkCollection);
            this.kalkulation = kalkulation;

            if (this.kalkulation.Losgröße != null && this.kalkulation.Losgröße.AktEinheit != null)
            {
                this.MengeAb = new WertEinheit(0, kalkulation.Losgröße.AktEinheit);
            }
            else
            {
                this.MengeAb = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(32));
            }
        }

        /// <summary>
        /// Same sequence as the Kalkulation constructor, but only the technology's settings are
        /// kept, so kalkulation stays null and the surcharge properties return 0.
        /// </summary>
        public KalkMengenStaffel(KalkulationCollection kalkCollection, Technologie technologie)
        {
            if (technologie == null)
            {
                throw new ArgumentNullException(Sprachtools.Translate("Fehler beim Initialisieren einer der Mengenstaffel. Es wurde keine gültige Technologie übergeben."));
            }

            Init(kalkCollection);
            this.kalkeinstellungen = technologie.KalkulationsEinstellungen;

            if (technologie.Losgröße != null && technologie.Losgröße.AktEinheit != null)
            {
                this.MengeAb = new WertEinheit(0, technologie.Losgröße.AktEinheit);
            }
            else
            {
                this.MengeAb = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(32));
            }
        }

        /// <summary>
        /// Appends a new row to the collection's table and zeros the stored figures, so Save reads
        /// defined numbers even if the caller sets nothing. MengeAb is left to the calling
        /// constructor.
        /// </summary>
        private void Init(KalkulationCollection kalkCollection)
        {
            dbConn = User.Current.Datenbankverbindung;
            zdr    = kalkCollection.Table.AddDataRow();
            zdr[zdr.ObjektIndex] = this;

            Selbstkosten = 0;
            FaktorVK = 0;
            SelbstkostenMitZuschlag = 0;
            GesamtKostenFremdleistung = 0;
            GesamtKostenLohn = 0;
            GesamtKostenMaschine = 0;
            GesamtKostenMaterial = 0;
            GesamtDurchlaufzeit = 0;
            Faktor = 0;

            isnew  = true;
        }

        /// <summary>
        /// Wraps a row that already exists, so isnew stays false and Save will update instead of
        /// insert.
        /// </summary>
        public KalkMengenStaffel(ZephirDataRow zdr, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
        {
            this.kalkulation = kalkulation;
            Init(zdr);
        }
        public KalkMengenStaffel(ZephirDataRow zdr, KalkulationsEinstellungen kalkeinstellungen)
        {
            this.kalkeinstellungen = kalkeinstellungen;
            Init(zdr);
        }

        /// <summary>
        /// Only links the row and the object; existing cell values are kept unchanged.
        /// </summary>
        private void Init(ZephirDataRow zdr)
        {
            dbConn          = User.Current.Datenbankverbindung;
            this.zdr        = zdr;
            this.zdr[this.zdr.ObjektIndex] = this;
        }

        /// <summary>
        /// Collects the parameters, then inserts and takes over the new ID, or updates the record
        /// with the current ID. Any failure rolls the transaction back and is rethrown as an
        /// ApplicationException carrying only the original message.
        /// </summary>
        public void Save()
        {
            try
            {
                if (dbConn == null)
                {
                    dbConn = User.Current.Datenbankverbindung;
                }

                dbConn.BeginTransaction();

                // The parameters are gathered in a list and copied into an array, because the
                // insert and update calls take a Parameter array.
                ArrayList P = new ArrayList();

                // MengeAb fills two parameters: its value and its unit, each written to its own
                // column.
                P.Add(new WertParameter("MengeAb"    , MengeAb));
                P.Add(new EinheitParameter("MengeAbWE", MengeAb));
                
                P.Add(new Parameter("fpVK", SelbstkostenMitZuschlag));
                P.Add(new Parameter("fpSelbstkosten", Selbstkosten));
                P.Add(new Parameter("fpKalkVKFaktor", FaktorVK));

                P.Add(new Parameter("fpGesamtkostenMaterial", GesamtKostenMaterial));
                P.Add(new Parameter("fpGesamtkostenLohn", GesamtKostenLohn));
                P.Add(new Parameter("fpGesamtkostenMaschine", GesamtKostenMaschine));
                P.Add(new Parameter("fpGesamtkostenFremdleistung", GesamtKostenFremdleistung));
                P.Add(new Parameter("fpGesamtDurchlaufzeit", GesamtDurchlaufzeit));
                P.Add(new Parameter("DurchlaufzeitNetto", GesamtDurchlaufzeitNetto));
                P.Add(new Parameter("DurchlaufzeitNurFL", DurchlaufzeitAnteilFL));
                P.Add(new Parameter("fpFaktor", DbTools.NullSafeDecimal(Faktor)));

                // The owner references are written as DBNull when unset, so a row belongs in the
                // database to at most the owner it was built with.
                if (kalkulation == null)
                {
                    P.Add(new Parameter("KalkulationsID", DBNull.Value));
                }
                else
                {
                    P.Add(new Parameter("KalkulationsID", kalkulation.ID));
                }

                if (kalkeinstellungen == null)
                {
                    P.Add(new Parameter("TechnologieKalkEinstellungID", DBNull.Value));
                }
                else
                {
                    P.Add(new Parameter("TechnologieKalkEinstellungID", kalkeinstellungen.ID));
                }

                Parameter[] para = new Parameter[P.Count];
                P.CopyTo(para);

                // Decides between insert and update from isnew alone, not from the value of ID.
                if (isnew == true)
                {
                    ID = dbConn.InsertValues_ID("kalkMengenStaffel", para);
                }
                else
                {
                    dbConn.UpdateValues("kalkMengenstaffel", "KalkMengenStaffelID = " + ID, para);
                }

                dbConn.Commit();
                // Cleared only after the commit succeeds, so a failed first Save still inserts on
                // the next attempt, while a second successful call updates instead of inserting
                // again.
                isnew = false;
            }
            catch (Exception exc)
            {
                dbConn.Rollback();
                throw new ApplicationException(exc.Message);
            }
        }

        /// <summary>
        /// Deletes the record with the current ID inside its own transaction. The in-memory row and
        /// the isnew flag are left as they are.
        /// </summary>
        public void Delete()
        {
            if (dbConn == null)
            {
                dbConn = User.Current.Datenbankverbindung;
            }

            try
            {
                dbConn.BeginTransaction();
                string sql = "DELETE FROM KalkMengenStaffel WHERE KalkMengenStaffelID = " + ID;
                dbConn.nonquery(sql);
                dbConn.Commit();
            }
            catch (Exception exc)
            {
                dbConn.Rollback();

                // The translated message gets the original error text as its placeholder argument.
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Löschen aufgetreten!\nWeitere Informationen: {0}", exc.Message));
            }
        }

        public void SetModified()
        {
            throw new NotImplementedException("Wurde noch nicht implementiert");
        }
        public void Reject()
        {
            throw new NotImplementedException("Wurde noch nicht implementiert");
        }

        public bool Modified
        {
            get
            {
                throw new NotImplementedException("Wurde noch nicht implementiert");
            }
        }
        /// <summary>
        /// Reports the same flag Save uses to choose between insert and update.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }
    }
}
