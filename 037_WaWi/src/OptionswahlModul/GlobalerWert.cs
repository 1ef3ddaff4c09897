/*
 * Holds one value of a global option: label, description, short code, running number, six prices,
 * percent flag, an optional follow-up option and an icon image. The public constructors either
 * insert a minimal new row and draw a running number, or load an existing row by ID. Both register
 * the value in the option's OptionsWerte list. Property setters set the modified flag. Save writes
 * all columns plus the icon, and Delete removes the row and icon and unregisters the value. Icon
 * bytes are read lazily from OptionsWertIcon, keyed by the value's ID. Equality and hash code
 * depend only on that ID.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;

using DatabaseLibrary;
using DatabaseLibrary.Base;



namespace WaWi.Artikel.GlobaleOptionen
{
    /// <summary>
    /// Diese Klasse enthält einen globalen Wert in den globalen Optionen.
    /// </summary>
    public class GlobalerWert : IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Set by every public constructor. Derived classes that use the protected constructor must
        /// set them themselves.
        /// </summary>
        protected Benutzerverwaltung.User user;
        protected DB_Connection dbConn;

        /// <summary>
        /// isnew is set only by the creating constructor and decides whether Reject deletes the
        /// row.
        /// </summary>
        protected bool isnew;
        protected bool modified;

        protected int globalerWertID;
        protected string nummer;
        /// <summary>
        /// Running number for the aNummer column of GlobaleWerte, scoped to rows with the same
        /// OptionenID. The nummer field keeps its current string.
        /// </summary>
        protected WindowsControlLibrary.LaufendeNummern.LaufendeNummer lNummer;
        protected string bezeichnung;
        protected string beschreibung;
        protected string addOn;
        /// <summary>
        /// Always six entries. Index 0 to 5 maps to columns fpPL1 to fpPL6.
        /// </summary>
        protected Decimal[] PL;
        protected bool isProzent;

        protected int globaleOptionID;
        protected GlobaleOption globaleOption;

        /// <summary>
        /// 0 means there is no follow-up option. folgeOption caches the object built from this ID.
        /// </summary>
        protected int folgeOptionID;
        /// <summary>
        /// Decoded image cached by the Image getter. It is cleared whenever ImageData is assigned.
        /// </summary>
        private Image image;
        private byte[] bild;
        /// <summary>
        /// Set once the icon bytes have been read or assigned. SaveBild uses it to skip the icon
        /// table when the icon was never touched.
        /// </summary>
        private bool bildGeladen;
        protected GlobaleOption folgeOption;


        /// <summary>
        /// Lets derived classes fill the fields themselves without inserting or loading a
        /// GlobaleWerte row.
        /// </summary>
        protected GlobalerWert() { }

        public GlobalerWert(Benutzerverwaltung.User user, GlobaleOption globaleOption)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.globaleOptionID = globaleOption.ID;
            this.globaleOption = globaleOption;
            this.nummer = string.Empty;
            this.bezeichnung = "(neuer Wert)";
            this.beschreibung = string.Empty;
            this.addOn = string.Empty;
            this.PL = new Decimal[6];

            // Draws the next running number among the values of the same option. The resulting
            // string replaces the empty nummer set above.
            this.lNummer = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(this.dbConn, true, "GlobaleWerte", "aNummer", "OptionenID=" + globaleOptionID);
            this.nummer = lNummer.Nummer;

            // Inserts only the option key and empty placeholders; WerteID is passed as null.
            // Label, number, description and prices exist only in memory until Save writes them.
            this.globalerWertID = this.dbConn.InsertValues_ID("GlobaleWerte",
                new Parameter("WerteID", null),
                new Parameter("OptionenID", globaleOptionID),
                new Parameter("OptionsWertIconID", null),
                new Parameter("aWert", ""),
                new Parameter("folgeoptionenid", null),
                new Parameter("aKuerzel", ""));
            this.PL = new decimal[6];

            // Registers the new value with its option and flags it as new, so Reject deletes the
            // inserted row.
            this.globaleOption.OptionsWerte.Add(this);
            this.isnew = true;
        }

        /// <summary>
        /// Loads an existing value. The object is added to the option's list only after Load has
        /// succeeded, including the check that the row belongs to this option.
        /// </summary>
        public GlobalerWert(Benutzerverwaltung.User user, GlobaleOption globaleOption, int globalerWertID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.globaleOptionID = globaleOption.ID;
            this.globaleOption = globaleOption;
            this.globalerWertID = globalerWertID;

            Load();
            this.globaleOption.optionsWerte.Add(this);
        }

        private void Load()
        {
            try
            {
                string from = "SELECT {0} FROM {1} WHERE {2}";
                string select = "gw.*";
                string tables = "GlobaleWerte gw";
                string where = "WerteID=" + this.globalerWertID;

                using (IDataReaderEx reader = dbConn.getResultReaderEx(string.Format(from, select, tables, where)))
                {
                    if (reader.Read())
                    {
                        globaleOptionID = reader.GetInt32("OptionenID");

                        // A row whose OptionenID differs from the given option is rejected.
                        // Example: loading value 12 of option 3 while passing option 5 throws
                        // here.
                        if (globaleOption != null && globaleOption.ID != globaleOptionID)
                        {
                            throw new System.InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Wert gehört nicht zu der angegebenen Option."));
                        }
                        nummer = reader.GetString("aNummer");
                        bezeichnung = reader.GetString("aWert");
                        beschreibung = reader.GetString("aBeschreibung");
                        addOn = reader.GetString("aKuerzel");
                        folgeOptionID = reader.GetNullsafeInt("FolgeOptionenID");

                        PL = new Decimal[6];
                        for (int i = 0; i < 6; i++)
                            PL[i] = reader.GetDecimal("fpPL" + (i + 1).ToString());

                        isProzent = reader.GetBoolean("AufschlagInProzent");
                    }
                    else
                    {
                        throw new ZephirRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Datensatz exestiert nicht. GlobaleWerte: ID={0}", this.globalerWertID));
                    }
                }

                // The running number is built from the loaded number, still scoped to the option
                // read from the row.
                this.lNummer = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(this.dbConn, true, "GlobaleWerte", "aNummer", "OptionenID=" + globaleOptionID, nummer);
                this.nummer = lNummer.Nummer;
            }
            catch (InvalidOperationException ioe)
            {
                // Every InvalidOperationException from the block ends up here, including the
                // option mismatch. It is rethrown as a general Exception with the original as the
                // inner exception.
                this.globaleOption.OptionsWerte.Remove(this);
                throw new Exception( WindowsControlLibrary.Globalization.Sprachtools.Translate("Der zu ladende Optionswert gehört nicht zur angegebenen Option"), ioe);
            }
        }

        #region Eigenschaften

        /// <summary>Bezeichnung des Wertes</summary>
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set
            {
                // Modified is set only when the value actually changes. Assigning the current
                // label again leaves Modified false.
                if (bezeichnung != value)
                {
                    bezeichnung = value;
                    SetModified();
                }
            }
        }
        /// <summary>Beschreibung des Wertes</summary>
        public string Beschreibung
        {
            get { return beschreibung; }
            set
            {
                if (beschreibung != value)
                {
                    beschreibung = value;
                    SetModified();
                }
            }
        }
        /// <summary>Eigene Informationen</summary>
        public string AddOn
        {
            get { return addOn; }
            set
            {
                if (addOn != value)
                {
                    addOn = value;
                    SetModified();
                }
            }
        }
        /// <summary>
        /// Ist der Aufschlag in OptionsWerten Prozentual zum GesamtVK?
        /// </summary>
        public bool IsProzent
        {
            get
            {
                return isProzent;
            }
            set
            {
                if (isProzent != value)
                {
                    isProzent = value;
                    SetModified();
                }
            }
        }
        /// <summary>
        /// Preisliste der OptionsWerte
        /// </summary>
        public decimal[] Preisliste
        {
            // Returns the internal array itself. Writing an element changes the price without
            // calling SetModified.
            get { return PL; }
        }

        /// <summary>
        /// falls um angegeben, wird diese Option für die einzelnen Artikeloptionen der Startoptionen angeboten.
        /// (Es wird einkaskadiert)
        /// </summary>
        public GlobaleOption FolgeOption
        {
            // Returns the cached option, or null for ID 0. Otherwise it builds the option from its
            // ID once and keeps it.
            get
            {
                if (this.folgeOption != null)
                    return this.folgeOption;
                if (this.folgeOptionID == 0)
                    return null;
                this.folgeOption = new GlobaleOption(this.user, this.folgeOptionID);
                return this.folgeOption;
            }
            set
            {
                this.folgeOption = value;
                // Setting null stores ID 0; the setter calls SetModified.
                this.folgeOptionID = this.folgeOption == null ? 0 : this.folgeOption.ID;
                SetModified();
            }
        }
        /// <summary>
        /// Die Nummer des Wertes.
        /// </summary>
        public WindowsControlLibrary.LaufendeNummern.LaufendeNummer Nummer { get { return this.lNummer; } }
        /// <summary>
        /// Das Bild, welches den Wert repräsentiert.
        /// Das Bild befindet sich in der Datenbank...guter Test für den Server.
        /// </summary>
        public Image Image
        {
            get
            {
                // Without icon data, each call draws a new 48x48 white placeholder with green
                // text. It is not cached.
                if (this.ImageData == null)
                {
                    Bitmap bmp = new Bitmap(48, 48);
                    Graphics g = Graphics.FromImage(bmp);
                    g.Clear(System.Drawing.Color.White);
                    using (Font font = new Font("Arial", 6.8f))
                    using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Green))
                        g.DrawString("kein\nBild\nvorhanden", font, brush, new RectangleF(0, 7.5f, 48, 40.5f));
                    g.Flush();
                    g.Dispose();
                    return bmp;
                }
                if (this.image == null)
                {
                    // The decoded image is cached; assigning new ImageData clears this cache.
                    this.image = Image.FromStream(new MemoryStream(this.bild));
                }
                return this.image;
            }
        }
        public Color TransparentColor
        {
            get
            {
                // White is returned while the white-backed placeholder is shown, Transparent once
                // real icon data exists.
                if (this.ImageData == null)
                    return Color.White;

                return Color.Transparent;
            }
        }
        /// <summary>
        /// Das Bild, welches den Wert repräsentiert.
        /// Das Bild befindet sich in der Datenbank...guter Test für den Server.
        /// </summary>
        public byte[] ImageData
        {
            get
            {
                // Reads the icon only while bild is null. If the database returns null, every
                // later access queries again.
                if (this.bild == null)
                {
                    this.bild = LoadBild();
                    this.bildGeladen = true;
                }

                return this.bild;
            }
            set
            {
                // Assigning null marks the icon for deletion on the next Save. Assigning bytes
                // marks it for writing. Either way the cached image is dropped.
                this.bild = value;
                this.bildGeladen = true;
                this.image = null;
                SetModified();
            }
        }

        /// <summary>
        /// Die globale Option, in der der Wert sich befindet.
        /// </summary>
        public GlobaleOption Option
        {
            get
            {
                // Loads the owning option on first access when none was passed in.
                if (globaleOption == null)
                {
                    globaleOption = new GlobaleOption(user, globaleOptionID);
                }
                return globaleOption;
            }
        }

        #endregion

        public override string ToString()
        {
            return bezeichnung;
        }

        public override bool Equals(object obj)
        {
            // Two values are equal when their IDs match, whatever their type or field contents.
            // GetHashCode returns the same ID, so both stay consistent.
            GlobalerWert gw = obj as GlobalerWert;
            if (gw == null)
                return false;

            return this.ID == gw.ID;
        }

        public override int GetHashCode()
        {
            return this.ID;
        }

        #region Speicherung des Bildes

        private void SaveBild(byte[] data)
        {
            // If the icon was never read or assigned, its row stays untouched. Save therefore does
            // not cost a blob write for unchanged icons.
            if (!this.bildGeladen)
                return;
            // Null bytes after a load or assignment mean the icon was cleared, so its row is
            // deleted.
            if (this.bild == null)
            {
                this.dbConn.DeleteRow("OptionsWertIcon", "OptionswertIconID=" + this.globalerWertID);
                return;
            }

            // The icon row shares its key with the value, so OptionsWertIconID equals WerteID.
            this.dbConn.WriteBlob("OptionsWertIcon", "blobIcon", "OptionsWertIconID", this.globalerWertID, data);
        }

        private byte[] LoadBild()
        {
            byte[] result = this.dbConn.ReadBlob("OptionsWertIcon", "blobIcon", "OptionsWertIconID", this.globalerWertID);
            return result;
        }

        #endregion
        #region Implementierung von Interfaces
        /// <summary>
        /// Bestimmt, ob der Datensatz neu ist, noch nicht in der Datenbank vorhanden ist.
        /// </summary>
        public bool IsNew
        {
            get { return isnew; }
        }
        /// <summary>
        /// Der Datensatz muss noch gespeichert werden
        /// </summary>
        public bool Modified { get { return modified; } }
        /// <summary>
        /// Markiert den Datensatz als geändert.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }
        /// <summary>
        /// Speichert den Datensatz in die Datenbank, auch wenn <see cref="Modified" /> == false;
        /// </summary>
        public void Save()
        {
            // Writes every column whether or not Modified is set. The option key is taken from the
            // globaleOption field, and aNummer comes from the running number object.
            this.dbConn.UpdateValues("GlobaleWerte", "WerteID=" + this.globalerWertID,
                new Parameter("optionenid", this.globaleOption.ID),
                new Parameter("aWert", this.bezeichnung),
                new Parameter("aBeschreibung", this.beschreibung),
                new Parameter("FolgeOptionenID", this.FolgeOption),
                new Parameter("aKuerzel", this.addOn),
                new Parameter("aNummer", this.lNummer.Nummer),
                new Parameter("fpPL1", PL[0]),
                new Parameter("fpPL2", PL[1]),
                new Parameter("fpPL3", PL[2]),
                new Parameter("fpPL4", PL[3]),
                new Parameter("fpPL5", PL[4]),
                new Parameter("fpPL6", PL[5]),
                new Parameter("AufschlagInProzent", this.IsProzent)
                );
            // The icon is handled after the main row. Save clears modified but leaves isnew as it
            // is.
            SaveBild(this.bild);
            this.modified = false;
        }
        /// <summary>
        /// Löscht einen Datensatz
        /// </summary>
        public void Delete()
        {
            // Deletes the value row and the icon row stored under the same ID, then removes the
            // value from its option's list.
            this.dbConn.DeleteRow("GlobaleWerte", "WerteID=" + this.globalerWertID);
            this.dbConn.DeleteRow("OptionsWertIcon", "OptionsWertIconID=" + this.globalerWertID);

            this.globaleOption.OptionsWerte.Remove(this);
        }
        /// <summary>
        /// Setzt einen neuen Datensatz auf die Datenbankwerte zurück, löscht ihn also wieder.
        /// </summary>
        public void Reject()
        {
            // Only a value created in this session is deleted. A loaded value keeps its changed
            // fields in memory, and only the modified flag is cleared.
            if (this.isnew)
            {
                this.Delete();
            }
            this.modified = false;
        }
        /// <summary>
        /// Der aPrimaryKey des Datensatzes
        /// </summary>
        public int ID
        {
            get { return this.globalerWertID; }
        }
        #endregion
    }
}
