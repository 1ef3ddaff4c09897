/*
 * Loads, edits, saves and deletes one technologiekalkeinstellung row, the calculation settings of
 * one technology, and can copy them to another technology. The constructor stores the technology
 * ID and calls Laden, which reads the row into fields and builds the KalkulationCollection over
 * this object. Properties change only those in-memory fields; nothing reaches the database until
 * Speichern, ResetSpeichern or Löschen runs. The calculation schema and five on/off flags all
 * share the single integer field mOptionen, which is saved as the Optionen column. Speichern
 * writes the row and then saves every staffel in the collection inside one transaction.
 */
using DatabaseLibrary;
using FormularModul;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WaWi;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation
{
    /// <summary>
    /// Holds the settings of at most one row per technology, because Laden reads only the first row
    /// that matches TechnologieID.
    /// </summary>
    public class KalkulationsEinstellungen
    {

        #region konstanten

        private const string TABELLEN_NAME = "technologiekalkeinstellung";
        private const string DBCN_TECHNOLOGIE_KALK_EINSTELLUNG_ID = "TechnologieKalkEinstellungID";

        private const string DBCN_TECHNOLOGIE_ID = "TechnologieID";
        private const string DBCN_KALK_MENGENSTAFFEL_ID = "KalkMengenStaffelID";
        private const string DBCN_MATERIAL_ZUSCHLAG = "fpMaterialZuschlag";
        private const string DBCN_MASCHINE_ZUSCHLAG = "fpMaschineZuschlag";
        private const string DBCN_LOHN_ZUSCHLAG = "fpLohnZuschlag";
        private const string DBCN_FREMDLEISTUNG_ZUSCHLAG = "fpFremdleistungZuschlag";

        private const string DBCN_SPEICHERN = "bSpeichern";
        private const string DBCN_TECHNOLOGIE_PREISE = "bMitTechnologiePreiseKalkulieren";

        private const string DBCN_OPTIONEN = "Optionen";

        /// <summary>
        /// Bit 4, the first bit above the schema nibble, so changing the schema never touches this
        /// flag.
        /// </summary>
        private const int MASK_AUSSCHUSS_NACH_PRODUKTIONSMENGE = 16; //00010000
        /// <summary>
        /// Bits 12 to 15 hold the material, machine, wage and third-party flags; each getter and
        /// setter touches only its own bit.
        /// </summary>
        private const int MASK_MATERIAL = 4096;  //00010000 0000 0000
        private const int MASK_MASCHINE = 8192;  //00100000 0000 0000
        private const int MASK_LOHN = 16384;    //01000000 0000 0000
        private const int MASK_FREMDLEISTUNG = 32768;   //10000000 0000 0000

        /// <summary>
        /// The low four bits of mOptionen hold the schema code, so the codes can range from 0 to
        /// 15.
        /// </summary>
        private const int MASK_KALKULATIONS_SCHEMA = 0xf; //00001111

        /// <summary>
        /// Codes stored in the Optionen column; 0 and any code from 9 to 15 read back as Unbekannt.
        /// </summary>
        private const int KALK_SCHEMA_UNBEKANNT = 0;
        private const int KALK_SCHEMA_BILLIGSTER_ANBIETER = 1;
        private const int KALK_SCHEMA_FESTER_ANBIETER = 2;
        private const int KALK_SCHEMA_LAGERDURCHSCHNITT = 3;
        private const int KALK_SCHEMA_HAUPTLIEFERANT = 4;
        private const int KALK_SCHEMA_MINIMALE_LIEFERZEIT = 5;
        private const int KALK_SCHEMA_EKP_DURCHSCHNITT = 6;
        private const int KALK_SCHEMA_EKP_MANUELL = 7;
        private const int KALK_SCHEMA_EKP_EINGESTELLT = 8;

        #endregion


        /// <summary>
        /// Masks out the schema nibble and maps it to the enum. Example: mOptionen = 12307 (4096 +
        /// 8192 + 16 + 3) gives 12307 &amp; 15 = 3, so Lagerdurchschnitt, while the flag bits are
        /// ignored.
        /// </summary>
        private PPS.Einrichtung.PPSEinrichtungKalkSchema GetKalkulationsSchema()
        {
            int kalkSchema = mOptionen & MASK_KALKULATIONS_SCHEMA;
            switch (kalkSchema)
            {
                case KALK_SCHEMA_BILLIGSTER_ANBIETER:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.BilligsterAnbieter;
                case KALK_SCHEMA_FESTER_ANBIETER:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.FesterAnbieter;
                case KALK_SCHEMA_LAGERDURCHSCHNITT:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.Lagerdurchschnitt;
                case KALK_SCHEMA_HAUPTLIEFERANT:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.Hauptlieferant;
                case KALK_SCHEMA_MINIMALE_LIEFERZEIT:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.MinimaleLieferzeit;
                case KALK_SCHEMA_EKP_DURCHSCHNITT:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPDurchschnitt;
                case KALK_SCHEMA_EKP_MANUELL:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPManuell;
                case KALK_SCHEMA_EKP_EINGESTELLT:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.EKP;
                default:
                    return PPS.Einrichtung.PPSEinrichtungKalkSchema.Unbekannt;
            }
        }


        /// <summary>
        /// Clears the schema nibble first, so the new code replaces the old one and is not ORed
        /// onto it. Example: mOptionen = 4114 (0x1012) set to Hauptlieferant becomes 0x1010, then
        /// 0x1014; the flag bits at 0x1010 stay unchanged.
        /// </summary>
        private void SetKalkulationsSchema(PPS.Einrichtung.PPSEinrichtungKalkSchema kalkulationsSchema)
        {
            // Stays 0 for Unbekannt or any enum value without a case, so the nibble is left
            // cleared.
            int kalkSchema = 0;
            mOptionen &= ~0xf;
            switch (kalkulationsSchema)
            {
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.BilligsterAnbieter:
                    kalkSchema = KALK_SCHEMA_BILLIGSTER_ANBIETER;
                    break;
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.FesterAnbieter:
                    kalkSchema = KALK_SCHEMA_FESTER_ANBIETER;
                    break;
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.Lagerdurchschnitt:
                    kalkSchema = KALK_SCHEMA_LAGERDURCHSCHNITT;
                    break;
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.Hauptlieferant:
                    kalkSchema = KALK_SCHEMA_HAUPTLIEFERANT;
                    break;
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.MinimaleLieferzeit:
                    kalkSchema = KALK_SCHEMA_MINIMALE_LIEFERZEIT;
                    break;
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPDurchschnitt:
                    kalkSchema = KALK_SCHEMA_EKP_DURCHSCHNITT;
                    break;
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPManuell:
                    kalkSchema = KALK_SCHEMA_EKP_MANUELL;
                    break;
                case PPS.Einrichtung.PPSEinrichtungKalkSchema.EKP:
                    kalkSchema = KALK_SCHEMA_EKP_EINGESTELLT;
                    break;
            }

            mOptionen |= (kalkSchema & MASK_KALKULATIONS_SCHEMA);
        }


        #region constructor
        /// <summary>
        /// Calls Laden at once, so the object holds database values if a row exists; otherwise
        /// every field stays at its default and mID is 0.
        /// </summary>
        public KalkulationsEinstellungen(int technologieID)
        {
            mTechnologieID = technologieID;

            Laden();
        }
        #endregion

        #region eigenschaften

        #region zuschläge

        /// <summary>
        /// Key of the loaded row, or 0 when none is stored yet; Speichern uses 0 to choose an
        /// insert over an update.
        /// </summary>
        public int ID
        {
            get
            {
                return mID;
            }

        }

        /// <summary>
        /// Only the ID is kept. Each read builds a new Kalkulation from it, so two reads give two
        /// separate objects, and an ID of 0 reads as null.
        /// </summary>
        public Kalkulation KalkMengenStaffel
        {
            get
            {
                if (mKalkMengenStaffelID == 0)
                    return null;

                return new Kalkulation(mKalkMengenStaffelID);
            }
            set
            {
                // A null assignment stores 0, which the getter turns back into null.
                if (value == null)
                {
                    mKalkMengenStaffelID = 0;
                    return;
                }

                mKalkMengenStaffelID = value.ID;
            }
        }

        /// <summary>
        /// The four surcharges are plain decimals with no range check; they are written as they are
        /// by Speichern.
        /// </summary>
        public decimal MaterialZuschlag
        {
            get
            {
                return mMaterialZuschlag;
            }
            set
            {
                mMaterialZuschlag = value;
            }
        }

        public decimal MaschineZuschlag
        {
            get
            {
                return mMaschineZuschlag;
            }
            set
            {
                mMaschineZuschlag = value;
            }
        }

        public decimal LohnZuschlag
        {
            get
            {
                return mLohnZuschlag;
            }
            set
            {
                mLohnZuschlag = value;
            }
        }

        public decimal FremdleistungZuschlag
        {
            get
            {
                return mFremdleistungZuschlag;
            }
            set
            {
                mFremdleistungZuschlag = value;
            }
        }

        #endregion

        #region flags

        /// <summary>
        /// One of five flag properties with the same pattern: the getter tests one bit of
        /// mOptionen, and the setter sets it or clears it with the inverted mask, leaving all other
        /// bits as they were.
        /// </summary>
        public bool AusschussNachProduktionsmenge
        {
            get
            {
                return ((mOptionen & MASK_AUSSCHUSS_NACH_PRODUKTIONSMENGE) == MASK_AUSSCHUSS_NACH_PRODUKTIONSMENGE);
            }
            set
            {
                if (value == true)
                {
                    mOptionen |= MASK_AUSSCHUSS_NACH_PRODUKTIONSMENGE;
                }
                else
                {
                    mOptionen &= ~MASK_AUSSCHUSS_NACH_PRODUKTIONSMENGE;
                }

            }
        }


        public bool MaterialFlag
        {
            get
            {
                return ((mOptionen & MASK_MATERIAL) == MASK_MATERIAL);
            }
            set
            {
                if (value == true)
                {
                    mOptionen |= MASK_MATERIAL;
                }
                else
                {
                    mOptionen &= ~MASK_MATERIAL;
                }

            }
        }

        public bool MaschineFlag
        {
            get
            {
                return ((mOptionen & MASK_MASCHINE) == MASK_MASCHINE);
            }
            set
            {
                if (value == true)
                {
                    mOptionen |= MASK_MASCHINE;
                }
                else
                {
                    mOptionen &= ~MASK_MASCHINE;
                }

            }
        }

        public bool LohnFlag
        {
            get
            {
                return ((mOptionen & MASK_LOHN) == MASK_LOHN);
            }
            set
            {
                if (value == true)
                {
                    mOptionen |= MASK_LOHN;
                }
                else
                {
                    mOptionen &= ~MASK_LOHN;
                }

            }
        }

        public bool FremdleistungFlag
        {
            get
            {
                return ((mOptionen & MASK_FREMDLEISTUNG) == MASK_FREMDLEISTUNG);
            }
            set
            {
                if (value == true)
                {
                    mOptionen |= MASK_FREMDLEISTUNG;
                }
                else
                {
                    mOptionen &= ~MASK_FREMDLEISTUNG;
                }

            }
        }


        #endregion

        #region Kalkulations-Schema

        /// <summary>
        /// Wraps GetKalkulationsSchema and SetKalkulationsSchema, which share mOptionen with the
        /// flag properties.
        /// </summary>
        public PPS.Einrichtung.PPSEinrichtungKalkSchema KalkulationsSchema
        {
            get { return GetKalkulationsSchema(); }
            set
            {
                SetKalkulationsSchema(value);
            }
        }

        #endregion

        /// <summary>
        /// True only when the last Laden found a row. A false value still leaves a usable object
        /// that Speichern will insert.
        /// </summary>
        public bool IsGeladen
        {
            get
            {
                return isGeladen;
            }
        }

        /// <summary>
        /// Built anew by each Laden. Speichern treats its items as KalkMengenStaffel and saves each
        /// one.
        /// </summary>
        public KalkulationCollection KalkulationCollection
        {
            get
            {
                return kc;
            }
            set
            {
                kc = value;
            }
        }

        public int TechnologieID
        {
            get
            {
                return mTechnologieID;
            }
        }

        /// <summary>
        /// Only changes memory; ResetSpeichern writes this value alone to the database.
        /// </summary>
        public bool bSpeichern
        {
            get
            {
                return bspeichern;
            }
            set
            {
                bspeichern = value;
            }
        }


        #endregion  // eigenschaften




        #region eigene methoden

        /// <summary>
        /// Reads the row for mTechnologieID by column name. When no row matches, the fields keep
        /// their current values, which are the defaults on the first call. It always returns true,
        /// so callers must check IsGeladen to learn whether a row was found.
        /// </summary>
        public bool Laden()
        {
            isGeladen = false;

            // The technology ID is an int that is turned into text inside the statement; the
            // reader is disposed at the end of the using block.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT tke.TechnologieKalkEinstellungID, tke.KalkMengenStaffelID, tke.fpMaterialZuschlag, tke.fpMaschineZuschlag, tke.fpLohnZuschlag, tke.fpFremdleistungZuschlag, tke.Optionen, tke.bSpeichern, tke.bMitTechnologiePreiseKalkulieren FROM " + TABELLEN_NAME + " AS tke WHERE tke.TechnologieID=" + mTechnologieID.ToString()))
            {
                if (dr.Read())
                {
                    mID = dr.GetInt32(DBCN_TECHNOLOGIE_KALK_EINSTELLUNG_ID);
                    mKalkMengenStaffelID = dr.GetInt32(DBCN_KALK_MENGENSTAFFEL_ID);
                    mMaterialZuschlag = dr.GetDecimal(DBCN_MATERIAL_ZUSCHLAG);
                    mMaschineZuschlag = dr.GetDecimal(DBCN_MASCHINE_ZUSCHLAG);
                    mLohnZuschlag = dr.GetDecimal(DBCN_LOHN_ZUSCHLAG);
                    mFremdleistungZuschlag = dr.GetDecimal(DBCN_FREMDLEISTUNG_ZUSCHLAG);
                    mOptionen = dr.GetInt32(DBCN_OPTIONEN);
                    bspeichern = dr.GetBoolean(DBCN_SPEICHERN);
                    bmittechnologiepreisenkalkulieren = dr.GetBoolean(DBCN_TECHNOLOGIE_PREISE);
                    isGeladen = true;
                }

            }

            // Replaced even when no row was found, so any staffeln held by the old collection are
            // dropped from this object.
            kc = new KalkulationCollection(this);

            return true;
        }

        /// <summary>
        /// Writes the settings row and saves each staffel in one transaction, so either all of it
        /// is committed or all of it is rolled back.
        /// </summary>
        public void Speichern()
        {
            // Kept so a failed first insert does not leave an ID for a row that was rolled back.
            int vorherigeID = mID;
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                System.Collections.Generic.List<Parameter> v = new System.Collections.Generic.List<Parameter>();
                Parameter[] parameterArray = null;
                // Built before the insert-or-update branch; it is used only in the update branch,
                // where mID is nonzero.
                string whereClause = DBCN_TECHNOLOGIE_KALK_EINSTELLUNG_ID + "=" + mID.ToString();

                // Every field goes into the parameters, including TechnologieID, so an update
                // rewrites the whole row.
                v.Add(new Parameter(DBCN_TECHNOLOGIE_ID, mTechnologieID));
                v.Add(new Parameter(DBCN_KALK_MENGENSTAFFEL_ID, mKalkMengenStaffelID));
                v.Add(new Parameter(DBCN_MATERIAL_ZUSCHLAG, mMaterialZuschlag));
                v.Add(new Parameter(DBCN_MASCHINE_ZUSCHLAG, mMaschineZuschlag));
                v.Add(new Parameter(DBCN_LOHN_ZUSCHLAG, mLohnZuschlag));
                v.Add(new Parameter(DBCN_FREMDLEISTUNG_ZUSCHLAG, mFremdleistungZuschlag));
                v.Add(new Parameter(DBCN_OPTIONEN, mOptionen));
                v.Add(new Parameter(DBCN_SPEICHERN, bspeichern));
                v.Add(new Parameter(DBCN_TECHNOLOGIE_PREISE, bmittechnologiepreisenkalkulieren));
                parameterArray = new Parameter[v.Count];
                v.CopyTo(parameterArray);

                if (mID == 0)
                {
                    // The ID returned by the insert becomes mID, so the next Speichern or Löschen
                    // targets the new row.
                    mID = User.Current.Datenbankverbindung.InsertValues_ID(TABELLEN_NAME, parameterArray);
                }
                else
                {
                    User.Current.Datenbankverbindung.UpdateValues(TABELLEN_NAME, whereClause, parameterArray);
                }

                // Runs after the row exists, so staffeln saved here can use the new mID when one
                // was just assigned.
                foreach (KalkMengenStaffel ks in kc)
                {
                    ks.Save();
                }

                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception e)
            {
                // Restores mID and rethrows as an ApplicationException that carries only the
                // message of the original exception.
                User.Current.Datenbankverbindung.Rollback();
                mID = vorherigeID;
                throw new ApplicationException(e.Message);
            }
        }



        /// <summary>
        /// Deletes only this table's row, and only when one is stored. The staffeln in the
        /// collection are not touched. Setting mID to 0 makes the next Speichern insert a new row.
        /// </summary>
        public void Löschen()
        {
            string whereClause = DBCN_TECHNOLOGIE_KALK_EINSTELLUNG_ID + "=" + mID.ToString();

            if (mID != 0)
            {
                User.Current.Datenbankverbindung.DeleteRow(TABELLEN_NAME, whereClause);
            }
            mID = 0;
        }

        public void RemoveStaffel(KalkMengenStaffel ks)
        {
            KalkulationCollection.RemoveStaffel(ks);
        }

        /// <summary>
        /// Updates only the bSpeichern column of the row with the current mID to the in-memory
        /// value, so the caller sets bSpeichern first.
        /// </summary>
        public void ResetSpeichern()
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                System.Collections.Generic.List<Parameter> v = new System.Collections.Generic.List<Parameter>();
                Parameter[] parameterArray = null;
                string whereClause = DBCN_TECHNOLOGIE_KALK_EINSTELLUNG_ID + "=" + mID.ToString();

                v.Add(new Parameter(DBCN_SPEICHERN, bspeichern));
                parameterArray = new Parameter[v.Count];
                v.CopyTo(parameterArray);

                User.Current.Datenbankverbindung.UpdateValues(TABELLEN_NAME, whereClause, parameterArray);
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception e)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Loads the target technology's settings first, so an existing row there is updated, not
        /// duplicated, and then overwrites every setting with this object's values and saves it.
        /// </summary>
        public void Copy(Technologie destination)
        {
            if (destination == null)
            {
                // A null destination is reported with a NullReferenceException, which is thrown
                // before the try block and so is not wrapped.
                throw new NullReferenceException();
            }

            try
            {
                KalkulationsEinstellungen ke = new KalkulationsEinstellungen(destination.ID);
                // Only the staffel ID moves across, through the Kalkulation built by the getter.
                // The staffeln in this object's collection are not copied.
                ke.KalkMengenStaffel = this.KalkMengenStaffel;
                ke.bSpeichern = this.bSpeichern;
                ke.MaschineZuschlag = MaschineZuschlag;
                ke.MaterialZuschlag = MaterialZuschlag;
                ke.LohnZuschlag = LohnZuschlag;
                ke.FremdleistungZuschlag = FremdleistungZuschlag;
                ke.MaschineFlag = MaschineFlag;
                ke.MaterialFlag = MaterialFlag;
                ke.LohnFlag = LohnFlag;
                ke.FremdleistungFlag = FremdleistungFlag;
                ke.AusschussNachProduktionsmenge = AusschussNachProduktionsmenge;
                // Set after the four flags. Each setter changes only its own bits of mOptionen, so
                // the order does not matter.
                ke.KalkulationsSchema = KalkulationsSchema;
                ke.bMitTechnologiePreisenKalkulieren = bMitTechnologiePreisenKalkulieren;
                // Saves through the target's own collection, which Laden filled for the
                // destination technology.
                ke.Speichern();
            }
            catch (Exception)
            {
                // Any failure, including one from Speichern, is replaced by this fixed message.
                throw new ApplicationException("Kalkulationseinstellungen konnten nicht kopiert werden!");
            }
        }


        #endregion

        #region Member-Variablen
        /// <summary>
        /// Set only by the constructor. It selects the row in Laden and is written into every save.
        /// </summary>
        private int mTechnologieID;

        private int mKalkMengenStaffelID;
        /// <summary>
        /// 0 means no stored row. Speichern, Löschen and ResetSpeichern all build their where
        /// clause from it.
        /// </summary>
        private int mID;


        private decimal mMaterialZuschlag;
        private decimal mMaschineZuschlag;
        private decimal mLohnZuschlag;
        private decimal mFremdleistungZuschlag;

        /// <summary>
        /// Holds the schema code in bits 0 to 3 and flags in bit 4 and bits 12 to 15. Other bits
        /// loaded from the database are kept and saved back unchanged.
        /// </summary>
        private int mOptionen;

        private bool bspeichern;
        private bool bmittechnologiepreisenkalkulieren;


        private bool isGeladen;

        private KalkulationCollection kc;
        /// <summary>
        /// Like bSpeichern, it is loaded and saved with the row but has no other use in the code
        /// shown here.
        /// </summary>
        public bool bMitTechnologiePreisenKalkulieren
        {
            get
            {
                return bmittechnologiepreisenkalkulieren;
            }
            set
            {
                bmittechnologiepreisenkalkulieren = value;
            }
        }
        #endregion



    }

}
