/*
 * Represents one sample taken under a test instruction. It is a row of the stichprobe table that
 * owns a list of Messwert objects and the measurements removed since the last save. Save is
 * skipped unless the sample is marked modified. It then writes the sample row, passes the new key
 * on to the measurements, writes the examiner, saves every measurement and deletes the removed
 * ones, in that order. Loading reads the row and then builds one Messwert per linked ID, and each
 * of these loads itself. Statistics are computed lazily and cached until RefreshStatistik is
 * called.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using PersonalModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using QMModul.OBRAVO;

namespace QMModul.QDE
{
    public class Stichprobe : DatabaseLibrary.Base.IDatensatz, IDatabaseRow
    {
        private const string TABLE = "stichprobe";
        private const string ID_COL = "stichprobenID";
        private const string NUMMER_COL = "aNummer";
        private const string DATUM_COL = "dateDatum";
        private const string ANW_ID_COL = "anweisungID";
        private const string PRÜFER_ID_COL = "prueferID";

        private int id;
        private int nummer;
        private List<Messwert> messwerte;
        /// <summary>
        /// Removed measurements wait here until Save deletes their rows.
        /// </summary>
        private List<Messwert> trashMesswerte;        
        private DateTime datum;        
        private DB_Connection dbConn;

        private IPrüfling prüfling;
        private Prüfanweisung anweisung;
        private Personal prüfer;
        /// <summary>
        /// Stays null until the Statistik property or RefreshStatistik builds it. Adding or
        /// removing measurements does not rebuild it.
        /// </summary>
        private Statistik statistik;
        private bool isNew;
        private bool modified;        

        #region ConstructorDestructor
        /// <summary>
        /// Numbers the new sample one past the instruction's current sample count. With three
        /// existing samples, it becomes number 4. The date comes from the connection's GetDateTime.
        /// </summary>
        public Stichprobe(IPrüfling prüfling, Prüfanweisung anweisung)
        {
            isNew = true;
            modified = true;
            dbConn = User.Current.Datenbankverbindung;

            this.prüfling = prüfling;
            this.anweisung = anweisung;
            this.nummer = this.anweisung.Stichproben.Count + 1;
            
            messwerte = new List<Messwert>();
            trashMesswerte = new List<Messwert>();
            
            datum = dbConn.GetDateTime();
        }

        /// <summary>
        /// Loads an existing sample. prüfling stays null here, so Menge returns 0 for loaded
        /// samples.
        /// </summary>
        public Stichprobe(int id, Prüfanweisung anweisung)
        {
            this.id = id;
            dbConn = User.Current.Datenbankverbindung;
            messwerte = new List<Messwert>();
            trashMesswerte = new List<Messwert>();
            this.anweisung = anweisung;
            Load();
        }

        /// <summary>
        /// For an unsaved sample, id is still 0 here. Save overwrites StichprobenID on every
        /// measurement after the insert.
        /// </summary>
        public void AddMesswert(Messwert mw)
        {
            mw.StichprobenID = id;
            modified = true;
            messwerte.Add(mw);
        }

        /// <summary>
        /// The measurement is queued for deletion even if the list did not contain it. Its row is
        /// only deleted on the next Save.
        /// </summary>
        public void RemoveMesswert(Messwert mw)
        {
            messwerte.Remove(mw);
            modified = true;
            trashMesswerte.Add(mw);
        }
        #endregion ConstructorDestructor

        #region LoadSave
        /// <summary>
        /// Changing a contained Messwert alone does not set modified. A caller that only edits
        /// measurements must call SetModified, or this method does nothing.
        /// </summary>
        public void Save()
        {
            if (!modified)
                return;            

            Parameter[] col_vals = 
            {
                new Parameter(NUMMER_COL, nummer),
                new Parameter(DATUM_COL, datum),
                new Parameter(ANW_ID_COL, anweisung.ID)
            };

            if (isNew)
            {
                // The key must exist before SaveMesswerte runs, because every measurement row
                // stores it as stichprobenID.
                id = dbConn.InsertValues_ID(TABLE, col_vals);

                foreach (Messwert mw in messwerte)
                {
                    mw.StichprobenID = id;
                }

                isNew = false;
            }
            else
            {
                dbConn.UpdateValues(TABLE, ID_COL + "=" + id, col_vals);
            }

            // The examiner goes in a separate update after the insert or update, so it also works
            // for a sample saved for the first time.
            SavePrüfer();
            SaveMesswerte();
            // Trashed values are cleared after deletion, so a later Save does not delete them again.
            DeleteTrashMesswerte();
            trashMesswerte.Clear();
            modified = false;
        }

        private void SaveMesswerte()
        {
            foreach (Messwert mw in messwerte)
            {
                mw.Save();
            }
        }

        private void SavePrüfer()
        {
            // A null examiner leaves the stored prueferID unchanged.
            if (prüfer == null) return;

            Parameter[] col_vals =
            {
                new Parameter(PRÜFER_ID_COL, prüfer.ID)
            };

            dbConn.UpdateValues(TABLE, ID_COL + "=" + id, col_vals);
        }

        private void DeleteTrashMesswerte()
        {
            foreach (Messwert mw in trashMesswerte)
            {
                mw.Delete();
            }
        }

        private void Load()
        {
            using (var res = dbConn.getResultReaderEx("SELECT * FROM " + TABLE + " WHERE " + ID_COL + "=" + id))
            {
                if (res.Read())
                {
                    nummer = res.GetInt32(NUMMER_COL);
                    datum = res.GetDateTime(DATUM_COL);                    

                    // Only a positive examiner ID loads a Personal. Otherwise prüfer stays null.
                    if (res.GetNullsafeInt(PRÜFER_ID_COL) > 0)
                        prüfer = new Personal(res.GetInt32(PRÜFER_ID_COL));
                }
            }

            // Runs after the sample reader has been disposed, so the measurement queries do not
            // overlap it.
            LoadMesswerte();
        }

        public void Delete()
        {
            dbConn.DeleteRow(TABLE, ID_COL + "=" + id);
        }

        public void Reject()
        {
            modified = false;
        }

        public void SetModified()
        {
            modified = true;
        }
        #endregion LoadSave

        private void LoadMesswerte()
        {
            // This local variable hides the field, which is why the query uses this.id.
            int id;

            // Any key that is not numeric, or is not greater than 0, is skipped. Each remaining
            // key costs one more query when its Messwert loads itself.
            foreach (string key in dbConn.getSingleColumn("SELECT messwertID FROM messwert WHERE stichprobenID=" + this.id))
            {
                if (int.TryParse(key, out id))
                {
                    if (id > 0)
                        messwerte.Add(new Messwert(id));
                }
            }
        }

        /// <summary>
        /// The empty case creates an all-zero Statistik without reading the measurements.
        /// </summary>
        public void RefreshStatistik()
        {
            if (messwerte.Count == 0)
                statistik = new Statistik();
            else
                statistik = new Statistik(this);
        }

        /// <summary>
        /// Keeps the list order. Every measurement contributes its decimal value, attribute
        /// measurements included, and for those that value is usually 0.
        /// </summary>
        public decimal[] GetVariableIstwerte()
        {
            decimal[] ergebnis = new decimal[messwerte.Count];

            for (int i = 0; i < messwerte.Count; i++)
            {
                ergebnis[i] = messwerte[i].IstWertVariabel;
            }

            return ergebnis;
        }

        public int GetFehlerAnzahl()
        {
            int anzahl = 0;

            foreach (Messwert mw in messwerte)
            {
                if (mw.Ergebnis == StichprobenErgebnis.Fehler)
                {
                    anzahl++;
                }
            }

            return anzahl;
        }

        #region Properties
        public int ID
        {
            get { return id; }
        }

        public bool IsNew
        {
            get { return isNew; }
        }

        public bool Modified
        {
            get { return modified; }
        }
        #region GleitendeStichproben
        public int Nummer { get { return nummer; } }
        #endregion GleitendeStichproben
        public List<Messwert> Messwerte
        {
            get { return messwerte; }
            set { messwerte = value; }
        }

        public DateTime Datum
        {
            get { return datum; }
        }

        public IPrüfling Prüfling
        {
            get { return this.prüfling; }
        }

        public Prüfanweisung Anweisung
        {
            get { return anweisung; }
        }

        /// <summary>
        /// Counts one past the current list length, so three measurements give 4.
        /// </summary>
        public int NextMesswertNummer
        {
            get { return messwerte.Count + 1; }
        }

        /// <summary>
        /// Takes the quantity in the test stock of the current QM facility, applies the
        /// instruction's SpUmfang as a percentage and rounds up with Math.Ceiling. It returns 0
        /// when no test item is set.
        /// </summary>
        public int Menge
        {
            get
            {
                if (prüfling != null)
                    return (int)Math.Ceiling(prüfling.GetMengeInLager(QmEinrichtung.GetEinrichtung().PrüflagerID) * this.anweisung.SpUmfang / 100);

                return 0;
            }
        }

        /// <summary>
        /// Built once on first access. Later changes to the measurements need RefreshStatistik to
        /// show up here.
        /// </summary>
        public Statistik Statistik
        {
            get
            {
                if (statistik == null)
                    statistik = new Statistik(this);

                return statistik;
            }
        }

        public Personal Prüfer
        {
            get { return prüfer; }
            // Setting the examiner marks the sample modified, so the next Save writes prueferID.
            set { prüfer = value; modified = true; }
        }
        #endregion Properties
    }
}
