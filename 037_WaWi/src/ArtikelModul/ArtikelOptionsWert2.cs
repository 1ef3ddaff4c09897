/*
 * Represents a value inside an article option that is based on a global value and keeps its own
 * copy of the six prices and the percent flag in the ArtikelOptionsWerte table. Label,
 * description, short code, number and follow-up option are read from the joined GlobaleWerte row
 * and can only be read through this class. The constructors either create a new row from a global
 * value, load an existing row (with or without an owning option), or copy an existing value into a
 * different option. The creating constructor and the owner-aware loading constructor add the
 * object to the option's OptionsWerte list. Delete uses that list to refuse removing an option's
 * last value.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using OptionswahlModul;

using WindowsControlLibrary;

namespace ArtikelModul
{
    /// <summary>
    /// Inherits the base fields (user, dbConn, flags, texts, PL, isProzent). Only the price list
    /// and the percent flag are persisted by this class. The text fields stay owned by the global
    /// value row.
    /// </summary>
    public class ArtikelOptionsWert2 : GlobalerWert, IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Primary key in ArtikelOptionsWerte. The creating and copying constructors get it from
        /// InsertValues_ID; the loading constructors receive it. It is exposed as ID.
        /// </summary>
        private int artikelOptionsWertID;
        private int artikelOptionID;
        /// <summary>
        /// May stay null when the object is loaded without an owner. The Option property then
        /// builds it from artikelOptionID.
        /// </summary>
        private ArtikelOption2 artikelOption;

        #region Konstruktoren
        /// <summary>
        /// Der ArtikelOptionswert hat das Beispiel des globalen Optionswertes als Basis,
        /// kann aber dennoch differenzierte Werte aufnehmen.
        /// </summary>
        /// <param name="user">Der user</param>
        /// <param name="artikelOption">Die Option, in der der Wert sich befinden soll.</param>
        /// <param name="globalerWert">
        /// Der globale Optionswert 
        /// auf den sich die Werteigenschaften beziehen.
        /// </param>
        public ArtikelOptionsWert2(Benutzerverwaltung.User user, ArtikelOption2 artikelOption, GlobalerWert globalerWert)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.globalerWertID = globalerWert.ID;

            this.artikelOptionID = artikelOption.ID;
            this.artikelOption = artikelOption;

            this.globalerWertID = globalerWert.ID;
            this.globaleOptionID = globalerWert.Option.ID;
            this.nummer = globalerWert.Nummer.Nummer;
            this.bezeichnung = globalerWert.Bezeichnung;
            this.beschreibung = globalerWert.Beschreibung;
            this.addOn = globalerWert.AddOn;
            // 0 means there is no follow-up option. The inherited FolgeOption getter turns 0 back
            // into null.
            this.folgeOptionID = globalerWert.FolgeOption == null ? 0 : globalerWert.FolgeOption.ID;

            // The prices are copied element by element, so this value gets its own array. Later
            // edits to it do not touch the global value's Preisliste. The source must have at
            // least six entries.
            this.PL = new decimal[6];
            for (int i = 0; i < 6; i++)
                PL[i] = globalerWert.Preisliste[i];

            this.isProzent = globalerWert.IsProzent;

            // Registers the value with its option. Delete counts these entries.
            this.artikelOption.OptionsWerte.Add(this);
            // Only the link keys, prices and percent flag go into the article row. The text fields
            // are reached through WerteID, which points at the GlobaleWerte row.
            this.artikelOptionsWertID = this.dbConn.InsertValues_ID("ArtikelOptionsWerte",
                new Parameter("WerteID", this.globalerWertID),
                new Parameter("ArtikelOptionID", this.artikelOptionID),
                new Parameter("fpPL1", PL[0]),
                new Parameter("fpPL2", PL[1]),
                new Parameter("fpPL3", PL[2]),
                new Parameter("fpPL4", PL[3]),
                new Parameter("fpPL5", PL[4]),
                new Parameter("fpPL6", PL[5]),
                new Parameter("AufschlagInProzent", this.isProzent)
                );

            // Marks the row as created in this session, so Reject removes it again.
            this.isnew = true;
        }

        /// <summary>
        /// Loads an existing row and registers it with the given option. Load replaces
        /// artikelOptionID with the value stored in the row.
        /// </summary>
        public ArtikelOptionsWert2(Benutzerverwaltung.User user, ArtikelOption2 artikelOption, int artikelOptionsWertID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.artikelOptionsWertID = artikelOptionsWertID;
            this.artikelOption = artikelOption;

            Load();
            this.artikelOption.optionsWerte.Add(this);
        }

        /// <summary>
        /// Loads a row without an owner and adds it to no list. The owning option is created on
        /// demand by Option, from the artikelOptionID that Load read.
        /// </summary>
        public ArtikelOptionsWert2(Benutzerverwaltung.User user, int artikelOptionsWertID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.artikelOptionsWertID = artikelOptionsWertID;
            Load();
        }

        public ArtikelOptionsWert2(ArtikelOption2 newArtikelOption, ArtikelOptionsWert2 copyValue)
        {
            // Options are compared by ID. Copying into the option the source already belongs to
            // throws before anything is written.
            if (copyValue.Option.ID == newArtikelOption.ID) throw new InvalidOperationException( WindowsControlLibrary.Globalization.Sprachtools.Translate("Die neue Artikeloption ist gleich der Artikeloption des zu kopierenden Artikeloptionswertes. Der Artikeloptionswert kann nur für eine neue Artikeloption kopiert werden."));
            this.user = copyValue.user;
            this.dbConn = user.Datenbankverbindung;

            // The copy refers to the same global value row as the source. Only the prices and the
            // percent flag get a new article row.
            this.globalerWertID = copyValue.globalerWertID;

            this.artikelOptionID = newArtikelOption.ID;

            this.PL = new decimal[6];
            // Array.Copy gives the copy its own price array. Changing the prices of one value
            // therefore leaves the other unchanged.
            Array.Copy(copyValue.PL, PL, 6);
            this.isProzent = copyValue.isProzent;

            this.artikelOptionsWertID = this.dbConn.InsertValues_ID("ArtikelOptionsWerte",
                new Parameter("WerteID", this.globalerWertID),
                new Parameter("ArtikelOptionID", this.artikelOptionID),
                new Parameter("fpPL1", PL[0]),
                new Parameter("fpPL2", PL[1]),
                new Parameter("fpPL3", PL[2]),
                new Parameter("fpPL4", PL[3]),
                new Parameter("fpPL5", PL[4]),
                new Parameter("fpPL6", PL[5]),
                new Parameter("AufschlagInProzent", this.isProzent)
                );

            this.artikelOption = newArtikelOption;

            this.globalerWertID = copyValue.globalerWertID;
            this.globaleOptionID = copyValue.globaleOptionID;
            this.folgeOptionID = copyValue.folgeOptionID;
            this.bezeichnung = copyValue.bezeichnung;
            this.beschreibung = copyValue.beschreibung;
            this.addOn = copyValue.addOn;
            this.nummer = copyValue.nummer;

            // The copy shares the source's GlobaleOption object reference instead of loading its
            // own.
            this.globaleOption = copyValue.globaleOption;
        }
        #endregion

        /// <summary>
        /// Reads one article row joined with its global value row. Prices and the percent flag come
        /// from aow; the option ID, texts, follow-up option and number come from gw.
        /// </summary>
        private void Load()
        {
            string from = "SELECT {0} FROM {1} WHERE {2}";
            string select = "aow.WerteID,aow.ArtikelOptionID,aow.fpPL1,aow.fpPL2,aow.fpPL3,aow.fpPL4,aow.fpPL5,aow.fpPL6,aow.AufschlagInProzent,gw.OptionenID,gw.FolgeOptionenID,gw.aWert,gw.aBeschreibung,gw.aKuerzel,gw.aNummer";
            string tables = "ArtikelOptionsWerte aow JOIN GlobaleWerte gw ON aow.WerteID=gw.WerteID";
            string where = "aow.ArtikelOptionsWerteID=" + this.artikelOptionsWertID;

            using (IDataReaderEx reader = this.dbConn.getResultReaderEx(string.Format(from, select, tables, where)))
            {
                // Only the first row is used. If no row matches the ID,
                // ZephirRecordNotFoundException is thrown and the flags stay unchanged.
                if (reader.Read())
                {
                    globalerWertID = reader.GetInt32("WerteID");

                    artikelOptionID = reader.GetInt32("ArtikelOptionID");

                    PL = new decimal[6];
                    for (int i = 0; i != 6; i++)
                    {
                        // Maps index to column name, so i = 0 reads fpPL1 and i = 5 reads fpPL6.
                        PL[i] = reader.GetDecimal("fpPL" + (i + 1).ToString());
                    }

                    isProzent = reader.GetBoolean("AufschlagInProzent");

                    globaleOptionID = reader.GetInt32("OptionenID");
                    bezeichnung = reader.GetString("aWert");
                    beschreibung = reader.GetString("aBeschreibung");
                    addOn = reader.GetString("aKuerzel");
                    folgeOptionID = reader.GetNullsafeInt("FolgeOptionenID");
                    nummer = reader.GetString("aNummer");
                }
                else
                {
                    throw new ZephirRecordNotFoundException( WindowsControlLibrary.Globalization.Sprachtools.Translate("Den Artikeloptionswert mit der ID {0} gibt es nicht. Datensatz konnte nicht geladen werden.", this.artikelOptionsWertID));
                }
            }
            // Flags are reset only after a successful read, which marks the object as matching the
            // database.
            this.isnew = false;
            this.modified = false;
        }

        #region Eigenschaften
        /// <summary>Bezeichnung des Wertes</summary>
        public new string Bezeichnung
        {
            get
            {
                return base.Bezeichnung;
            }
        }
        /// <summary>Beschreibung des Wertes</summary>
        public new string Beschreibung
        {
            get { return base.Beschreibung; }
        }
        /// <summary>Eigene Informationen</summary>
        public new string AddOn
        {
            get { return base.AddOn; }
        }
        /// <summary>
        /// Falls um angegeben, wird diese Option für die einzelnen Artikeloptionen der Startoptionen angeboten.
        /// (Es wird einkaskadiert)
        /// </summary>
        public new GlobaleOption FolgeOption
        {
            get
            {
                return base.FolgeOption;
            }
        }
        /// <summary>
        /// Die Nummer des Wertes.
        /// </summary>
        public string Nummer { get { return nummer; } }
        /// <summary>
        /// Die ArtikelOption, in der der Wert sich befindet.
        /// </summary>
        public ArtikelOption2 Option
        {
            // Loads the owning option on first access when the object was created without one.
            get
            {
                if (artikelOption == null)
                {
                    artikelOption = new ArtikelOption2(user, artikelOptionID);
                }
                return artikelOption;
            }
        }

        /// <summary>
        /// Die ID des globalen Wertes.
        /// </summary>
        public int GlobalerWertID
        {
            get
            {
                return this.globalerWertID;
            }
        }
        #endregion

        public override string ToString()
        {
            return Bezeichnung;
        }

        /// <summary>
        /// If the row was created in this session, Reject deletes it again. When Delete throws
        /// because this is the last value, the flags are not reset.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                this.Delete();
            }
            this.modified = false;
            this.isnew = false;
        }

        public void Delete()
        {
            // Going through Option may load the owning option first. A count of 1 means this is
            // the option's only value, so the delete is refused before any row is removed.
            if (this.Option.optionsWerte.Count == 1)
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Artikeloptionswert kann nicht gelöscht werden da er der letzte gültige Wert für die Option ist. Löschen Sie die Artikeloption wenn Sie den Wert löschen wollen."));
            this.dbConn.DeleteRow("ArtikelOptionsWerte", "ArtikelOptionsWerteID=" + this.artikelOptionsWertID);

            // The list entry is removed only after the database delete, so the in-memory list
            // still matches the table if DeleteRow throws.
            this.Option.OptionsWerte.Remove(this);
        }

        /// <summary>
        /// Writes every stored column whether or not Modified is set. The text fields are not
        /// written because they belong to GlobaleWerte.
        /// </summary>
        public void Save()
        {
            this.dbConn.UpdateValues("ArtikelOptionsWerte", "ArtikelOptionsWerteID=" + this.artikelOptionsWertID,
                new Parameter("WerteID", this.globalerWertID),
                new Parameter("ArtikelOptionID", this.artikelOptionID),
                new Parameter("fpPL1", PL[0]),
                new Parameter("fpPL2", PL[1]),
                new Parameter("fpPL3", PL[2]),
                new Parameter("fpPL4", PL[3]),
                new Parameter("fpPL5", PL[4]),
                new Parameter("fpPL6", PL[5]),
                new Parameter("AufschlagInProzent", this.isProzent)
                );
            this.isnew = false;
            this.modified = false;
        }

        /// <summary>
        /// Die ArtikelOptionsWertID
        /// </summary>
        public int ID { get { return this.artikelOptionsWertID; } }
    }
}
