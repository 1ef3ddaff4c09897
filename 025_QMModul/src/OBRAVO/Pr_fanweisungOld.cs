/*
 * Represents one inspection instruction of a Prüfplan as a row in the pruefanweisung table, with
 * its image kept in pruefanw_bild and its samples loaded on demand. An instance is either new,
 * built from a plan and given the next free position number, or loaded by ID through Load; the
 * image needs a separate LoadBild call. Property setters only change fields. Save then inserts or
 * updates the row, saves the loaded samples, deletes the samples removed through RemoveStichprobe
 * and writes the image. The sample list and the statistics are both created lazily, and the
 * statistics stay cached until RefreshStatistik rebuilds them.
 */
using System;
using PersonalModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using QMModul.QDE;
using System.Collections.Generic;
using System.IO;
using PersonalModul.Arbeitsplatz;

namespace QMModul.OBRAVO
{

    /// <summary>
    /// Prüfanweisung enthält alle Informationen über den Prüfauftrag.
    /// </summary>
    public class Prüfanweisung : IDatensatz, IDatabaseRow
    {
        #region attribute
        /// <summary>
        /// Database key of the row; it stays 0 for a new instance until Save inserts the row and
        /// stores the returned key.
        /// </summary>
        private int id;

        private Prüfplan prüfplan;

        /// <summary>
        /// Position number inside the plan; GetNextNummer sets it for new instances.
        /// </summary>
        private int posnummer = 0;
        private string prüfMerkmal;
        private decimal sollwert;      
        private string sollwertAttr;
        private decimal toleranzMin;
        private decimal toleranzMax;
        private string einheit;
        private decimal ugw, ogw;
        private decimal spUmfang;
        private bool bAttributiv;

        private PrüfDokuArt dokuArt;

        private Prüfmittel prüfmittel;
        private string  frequenz;

        private byte[] bild;
        /// <summary>
        /// Holds the array last read by LoadBild; SaveBild compares it with bild by reference, so
        /// only assigning a new array through Bild counts as a change, while editing bytes in place
        /// does not.
        /// </summary>
        private byte[] oldBild;

        /// <summary>
        /// Prüfmenge is neither read by Load nor written by Save, so it lives only in memory.
        /// </summary>
        private decimal prüfmenge;
    
        private Arbeitsplatz prüfort;

        /// <summary>
        /// Null means the samples have not been read yet; the Stichproben getter loads them on
        /// first access.
        /// </summary>
        private List<Stichprobe> stichproben;
        /// <summary>
        /// Samples taken out through RemoveStichprobe; they are deleted from the database on the
        /// next Save.
        /// </summary>
        private List<Stichprobe> trashStichproben;

        /// <summary>
        /// Cached result; null until the Statistik getter or RefreshStatistik fills it.
        /// </summary>
        private Statistik statistik;
        #endregion
        #region variablen
        
        private string kurzText = null;
        /// <summary>
        /// Chooses between insert and update in Save; false by default for instances built from an
        /// ID.
        /// </summary>
        private Boolean isNew;
        private Boolean modified;
        private DB_Connection dbConn;
        #endregion
        #region konstruktor

        /// <summary>
        /// Creates an unsaved instruction for the given plan; the plan must not be null because
        /// GetNextNummer reads its Anweisungen right away.
        /// </summary>
        public Prüfanweisung(Prüfplan prüfplan)
        {
            this.isNew = true;
            dbConn = User.Current.Datenbankverbindung;
            this.prüfplan = prüfplan;
            this.stichproben = null;
            this.trashStichproben = new List<Stichprobe>();

            posnummer = GetNextNummer();
        }

        /// <summary>
        /// Wraps an existing row; Load runs at once, while samples and image are read only when
        /// requested.
        /// </summary>
        public Prüfanweisung(int id, Prüfplan prüfplan)
        {
            this.id = id;           
            dbConn = User.Current.Datenbankverbindung;
            this.prüfplan = prüfplan;
            this.stichproben = null;
            this.trashStichproben = new List<Stichprobe>();

            Load();
        }

        /// <summary>
        /// Produces an unsaved duplicate of orig that is already marked modified; ID, image and
        /// Prüfmenge are not taken over, and stichproben refers to the same list object as orig, so
        /// changes to that list show up in both.
        /// </summary>
        private Prüfanweisung(Prüfanweisung orig)
        {
            this.isNew = true;
            this.modified = true;

            dbConn = User.Current.Datenbankverbindung;

            this.prüfplan = orig.Prüfplan;
            this.ugw = orig.UGW;
            this.ogw = orig.OGW;
            this.prüfMerkmal = orig.Merkmal;
            this.prüfmittel = orig.Prüfmittel;
            this.einheit = orig.Einheit;
            this.sollwert = orig.Sollwert;
            this.sollwertAttr = orig.SollwertAttr;
            this.toleranzMin = orig.ToleranzMin;
            this.ToleranzMax = orig.ToleranzMax;
            this.spUmfang = orig.SpUmfang;
            this.posnummer = orig.Nummer;
            this.stichproben = orig.stichproben;
            this.trashStichproben = new List<Stichprobe>();
            this.bAttributiv = orig.Attributiv;
            this.frequenz = orig.Frequenz;
            this.dokuArt = orig.DokuArt;
            this.prüfort = orig.Prüfort;
            this.kurzText = orig.kurzText;  
        }
        #endregion

        #region methoden

        /// <summary>
        /// Returns one more than the highest position number in the plan, or 1 if the plan has
        /// none; for numbers 3, 7 and 5 the result is 8, and gaps are not reused.
        /// </summary>
        public int GetNextNummer()
        {
            if (prüfplan.Anweisungen.Count < 1)
                return 1;

            int[] nummern = new int[prüfplan.Anweisungen.Count];
            int i = 0;
            foreach (Prüfanweisung pa in prüfplan.Anweisungen)
            {
                nummern[i] = pa.Nummer;
                i++;
            }

            // Starting from the first entry finds the maximum without assuming the numbers are
            // positive.
            int nextNr = nummern[0];
            for (int j = 1; j < nummern.Length; j++)
            {
                if (nummern[j] > nextNr)
                    nextNr = nummern[j];
            }

            return ++nextNr;
        }

        /// <summary>
        /// Moves the sample to the trash list instead of deleting it immediately; the field is used
        /// directly, so the sample list has to be loaded through Stichproben first.
        /// </summary>
        public void RemoveStichprobe(Stichprobe sp)
        {
            this.stichproben.Remove(sp);
            this.trashStichproben.Add(sp);
        }

        /// <summary>
        /// lädt die Prüfanweisung
        /// </summary>
        public void Load()
        {
            // The ID is concatenated into the query; with no matching row the loop does not run
            // and every field keeps its previous value.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM pruefanweisung WHERE pruefAnwID=" + id, new Parameter[0]))
            {
                while (dr.Read())
                {
                    posnummer = dr.GetInt32("posnummer");
                    prüfMerkmal = dr.GetString("aPruefMerkmal");
                    sollwert = dr.GetDecimal("fpSollwert");                                   
                    toleranzMin = dr.GetDecimal("fpToleranzMin");
                    toleranzMax = dr.GetDecimal("fpToleranzMax");
                    einheit = dr.GetString("einheit");
                    ugw = dr.GetDecimal("fpUGW");
                    ogw = dr.GetDecimal("fpOGW");
                    spUmfang = dr.GetDecimal("fpPruefUmfang");
                    dokuArt = (PrüfDokuArt)dr.GetInt32("dokuArtID");
                    frequenz = dr.GetString("frequenz");
                    bAttributiv = dr.GetBoolean("bAttributiv");
                    sollwertAttr = dr.GetString("aSollwertAttr");
                    kurzText = dr.GetString("aKurztext");                  

                    // A null column leaves prüfort as it was, while a missing prüfmittel is reset
                    // to null explicitly.
                    if (!dr.IsDBNull("pruefortID"))
                        prüfort = new Arbeitsplatz(dr.GetInt32("pruefortID"));
                    
                    if (!dr.IsDBNull("pruefmittelID"))                    
                        prüfmittel = new Prüfmittel(dr.GetInt32("pruefmittelID"));                    
                    else   
                        prüfmittel = null;                    
                }
            }            
        }

        private void LoadStichproben()
        {
            int stichprobenID;
            // getSingleColumn delivers the IDs as strings; entries that are not numbers or not
            // above 0 are skipped, and each new Stichprobe gets this instruction as its owner.
            foreach (string stichprobenVonAnweisung in dbConn.getSingleColumn("SELECT stichprobenID FROM stichprobe WHERE anweisungID=" + id, new Parameter[0]))
            {
                if (int.TryParse(stichprobenVonAnweisung, out stichprobenID) && stichprobenID > 0)
                {
                    this.stichproben.Add(new Stichprobe(stichprobenID, this));
                }
            }
        }

        /// <summary>
        /// Leaves bild and oldBild unchanged when no image row exists for the ID.
        /// </summary>
        public void LoadBild()
        {      
            byte[] temp;

            // wenn bild vorhanden
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT blobBild FROM pruefanw_bild WHERE pruefAnwID=" + id, new Parameter[0]))
            {            
                if (!dr.Read())
                    return;

                // Copies the whole stream into a new array of the stream's length.
                MemoryStream ms = dr.GetStream("blobBild");
                temp = new byte[ms.Length];
                ms.Read(temp, 0, (int)(ms.Length));
            }
            if (temp == null)
            {
                bild = null;
                return;
            }
            this.bild = temp;            
            // Both fields refer to the same array afterwards, so a following Save writes nothing
            // for the image until Bild receives a different array.
            this.oldBild = this.bild;          
        }

        /// <summary>
        /// speichert den Datensatz (neu oder geändert)
        /// </summary>
        public void Save()
        {
            // Without a test device a null pruefmittelID is written.
            object prfMittelID__ = null;

            if (prüfmittel != null)
                prfMittelID__ = prüfmittel.ID;
            
            Parameter prfOrtID__;
            if (prüfort == null)
                prfOrtID__ = new Parameter("pruefOrtID", null);
            else
                prfOrtID__ = new Parameter("pruefOrtID", prüfort.ID);

            // A null frequency is stored as "einmalig"; the parameter names are the column names
            // of the table.
            Parameter[] paramterArr = 
                {                    
                    new Parameter("pruefplanID", prüfplan.ID),
                    new Parameter("posnummer", posnummer),
                    new Parameter("aPruefmerkmal", prüfMerkmal),
                    new Parameter("fpPruefUmfang", spUmfang),
                    new Parameter("fpSollwert", sollwert),
                    new Parameter("fpToleranzMin", toleranzMin),
                    new Parameter("fpToleranzMax", toleranzMax),
                    new Parameter("einheit", einheit),
                    new Parameter("fpUGW", ugw),
                    new Parameter("fpOGW", ogw),
                    new Parameter("dokuArtID", (int)dokuArt),
                    new Parameter("frequenz", frequenz == null ? "einmalig" : frequenz),
                    new Parameter("pruefmittelID", prfMittelID__),
                    new Parameter("bAttributiv", bAttributiv),
                    new Parameter("aSollwertAttr", sollwertAttr),
                    new Parameter("aKurztext", kurzText),
                    prfOrtID__
                };

            // The insert has to come first, because SaveBild builds its conditions from id, which
            // is only known once InsertValues_ID returns it.
            if (isNew)
            {
                id = dbConn.InsertValues_ID("Pruefanweisung", paramterArr);
                isNew = false;
            }
            else
                dbConn.UpdateValues("Pruefanweisung", "pruefAnwID=" + id, paramterArr);

            // Samples are saved before the trash is deleted; isNew is reset right after the
            // insert, so a retry after a failed step updates the row instead of inserting it again.
            SaveStichproben();
            // The trash list is emptied after deleting, so a later Save does not delete the same
            // samples again.
            DeleteTrash();
            trashStichproben.Clear();
            SaveBild();
            // Both flags are reset only after all steps have run, so an exception in any step
            // leaves modified set.
            isNew = false;
            modified = false;
        }

        private void SaveStichproben()
        {
            // A null list means the samples were never loaded, so there is nothing to save.
            if (stichproben == null)
                return;

            foreach (Stichprobe sp in stichproben)
            {
                sp.Save();
            }                

        }

        private void DeleteTrash()
        {
            foreach (Stichprobe sp in trashStichproben)
            {
                sp.Delete();
            }                
        }

        /// <summary>
        /// Handles three cases. If the image was removed, the row is deleted. If it was replaced by
        /// another array, the existing row is updated, or a new one is inserted when the SELECT
        /// finds none. If it is unchanged or was never present, nothing happens, because bild and
        /// oldBild are then the same reference or both null.
        /// </summary>
        private void SaveBild()
        {
            // wenn gar kein bild
            if (this.bild == null && this.oldBild != null)
            {
                dbConn.DeleteRow("pruefanw_bild", "pruefanwid=" + this.id);
                return;
            }

            if (this.bild != this.oldBild)
            {
                // A null result means no image row exists for this instruction yet, which selects
                // the insert.
                if (dbConn.gettext("SELECT bildID FROM pruefanw_bild WHERE pruefanwid=" + this.id, new Parameter[0]) != null)                                  
                    dbConn.UpdateValues("pruefanw_bild", "pruefanwid=" + this.id, new Parameter("blobBild", this.bild), new Parameter("pruefAnwID", this.id));
                else                                    
                    dbConn.InsertValues("pruefanw_bild", new Parameter("blobBild", this.bild), new Parameter("pruefAnwID", this.id));   
            }
        }

        public void Delete()
        {
            dbConn.DeleteRow("pruefanweisung", "pruefAnwID=" + id);
        }

        public void Reject()
        {
        }

        /// <summary>
        /// Passes the flag on to the plan so that it also reports unsaved changes.
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
            this.prüfplan.SetModified();
        }

        /// <summary>
        /// Writes the content fields into target through its properties; the plan, documentation
        /// type, test location, image and samples of target stay as they are.
        /// </summary>
        public void Copy(Prüfanweisung target)
        {
            target.UGW = ugw;
            target.OGW = ogw;
            target.Merkmal = prüfMerkmal;
            target.Prüfmittel = prüfmittel;
            target.Einheit = einheit;
            target.Sollwert = sollwert;
            target.SollwertAttr = sollwertAttr;
            target.ToleranzMin = toleranzMin;
            target.ToleranzMax = toleranzMax;
            target.SpUmfang = spUmfang;
            target.Nummer = posnummer;
            target.Attributiv = bAttributiv;
            target.Frequenz = Frequenz;
            target.kurzText = kurzText;            
        }

        /// <summary>
        /// Reading Stichproben loads the samples if needed; each sample recomputes its own
        /// statistics before the combined one is built, and an empty list gives an empty Statistik.
        /// </summary>
        public void RefreshStatistik()
        {
            if (this.Stichproben.Count == 0)
            {
                this.statistik = new Statistik();
                return;
            }

            foreach (Stichprobe sp in stichproben)
                sp.RefreshStatistik();

            this.statistik = new Statistik(this.stichproben);
        }
        #endregion
        #region properties

        public int ID
        {
            get { return id; }
        }

        public Boolean IsNew
        {
            get { return isNew; }
        }

        public Boolean Modified
        {
            get { return modified; }
        }

        /// <summary>
        /// Posnummer vom Typ <see cref="int"/>
        /// </summary>
        public int Nummer
        {
            get { return posnummer; }
            set
            {
                posnummer = value;
            }
        }

        /// <summary>
        /// Merkmal vom Typ <see cref="string"/>
        /// </summary>
        public string Merkmal
        {
            get { return prüfMerkmal; }
            set
            {
                prüfMerkmal = value;
            }
        }

        /// <summary>
        /// Sollwert vom Typ <see cref="decimal"/>
        /// </summary>
        public decimal Sollwert
        {
            get { return sollwert; }
            set
            {
                sollwert = value;
            }
        }

        /// <summary>
        /// SollwertAttr vom Typ <see cref="string"/>
        /// </summary>
        public string SollwertAttr
        {
            get { return sollwertAttr; }
            set { sollwertAttr = value; }
        }

        /// <summary>
        /// ToleranzMin vom Typ <see cref="decimal"/>
        /// </summary>
        public decimal ToleranzMin
        {
            get { return toleranzMin; }
            set
            {
                toleranzMin = value;
            }
        }

        /// <summary>
        /// ToleranzMax vom Typ <see cref="decimal"/>
        /// </summary>
        public decimal ToleranzMax
        {
            get { return toleranzMax; }
            set
            {
                toleranzMax = value;
            }
        }

        /// <summary>
        /// UGW vom Typ <see cref="decimal"/>
        /// </summary>
        public decimal UGW
        {
            get { return ugw; }
            set
            {
                ugw = value;
            }
        }

        /// <summary>
        /// OGW vom Typ <see cref="decimal"/>
        /// </summary>
        public decimal OGW
        {
            get { return ogw; }
            set
            {
                ogw = value;
            }
        }

        /// <summary>
        /// Prüfplan vom Typ <see cref="Prüfplan"/>
        /// </summary>
        public Prüfplan Prüfplan
        {
            get { return prüfplan; }
            set
            {
                prüfplan = value;
            }
        }

        /// <summary>
        /// Prüfumfang vom Typ <see cref="decimal"/>
        /// </summary>
        public decimal SpUmfang
        {
            get { return spUmfang; }
            set
            {
                spUmfang = value;
            }
        }

        /// <summary>
        /// Einheit vom Typ <see cref="string"/>
        /// </summary>
        public string Einheit
        {
            get { return einheit; }
            set
            {
                einheit = value;
            }
        }

        /// <summary>
        /// Attributiv vom Typ <see cref="bool"/>
        /// </summary>
        public bool Attributiv
        {
            get { return bAttributiv; }
            set { bAttributiv = value; }
        }

        public PrüfDokuArt DokuArt
        {
            get { return dokuArt; }
            set
            {
                dokuArt = value;
            }
        }

        /// <summary>
        /// Prüfmittel vom Typ <see cref="Prüfmittel"/>
        /// </summary>
        public Prüfmittel Prüfmittel
        {
            get { return prüfmittel; }
            set
            {
                prüfmittel = value;
            }
        }

        /// <summary>
        /// Frequenz vom Typ <see cref="string"/>
        /// </summary>
        public string Frequenz
        {
            get { return frequenz; }
            set
            {
                frequenz = value;
            }
        }

        /// <summary>
        /// Bild vom Typ <see cref="byte"/>
        /// </summary>
        public byte[] Bild
        {
            get { return bild; }
            set 
            {
                this.bild = value; 
            }
        }

        /// <summary>
        /// Prüfmenge vom Typ <see cref="decimal"/>
        /// </summary>
        public decimal Prüfmenge
        {
            get { return prüfmenge; }
            set
            {
                prüfmenge = value;
            }
        }

        public string Kurztext
        {
            get { return kurzText; }
            set { kurzText = value; }
        }

        public Arbeitsplatz Prüfort
        {
            get { return prüfort; }
            set { prüfort = value; }
        }

        public Statistik Statistik
        {
            get
            {
                // Computed once on first read and cached; after samples change, RefreshStatistik
                // has to be called to get new values.
                if (this.statistik == null)
                {
                    if (this.Stichproben.Count > 0)
                        this.statistik = new Statistik(this.stichproben);
                    else
                        this.statistik = new Statistik();
                }
                return statistik;
            }
        }

        public List<Stichprobe> Stichproben
        {
            get
            {
                // Setting the property to null makes the next read load the samples from the
                // database again.
                if (stichproben == null)
                {
                    stichproben = new List<Stichprobe>();
                    LoadStichproben();
                }
                return stichproben;
            }
            set { stichproben = value; }
        }
        #endregion     
    }
}
