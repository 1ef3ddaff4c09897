/*
 * Wraps rows of the Tabelle table, each naming a schema table, and maps them to the Table objects
 * that the static Tables and TmpTables classes expose as public static fields. ListTables reads
 * the rows and can limit them through AllowedTables to what the current user's role read rights
 * permit. It resolves each name through GetTable by reflection and drops rows with no matching
 * field. GetBenutzerlistenTabelle(Table) answers from a static name-keyed cache that is filled
 * from an unfiltered ListTables call, while the id overload queries the database on every call.
 * Column wrappers are built lazily per instance through BenutzerlistenFeld.ListFields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary.Dal;
using System.Collections;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Reflection;
using Fenvito.Dal.Schema;

namespace Fenvito.Berichtsgenerator
{
    /// <summary>
    /// Equality and hashing go by the wrapped table's TableName, so instances read on different
    /// ListTables calls count as equal when they point to the same schema table.
    /// </summary>
    public class BenutzerlistenTabelle : IDatabaseRow
    {
        /// <summary>
        /// Schema table resolved by GetTable from the row's table name; ListTables skips rows where
        /// it is null, so instances it builds always have one.
        /// </summary>
        private Table tabelle;
        /// <summary>
        /// Value of the aAlias column, exposed as DefaultAlias.
        /// </summary>
        private string alias;
        /// <summary>
        /// Value of the aBezeichnung column; ToString returns it.
        /// </summary>
        private string friendlyName;
        /// <summary>
        /// Primary key from the TabelleID column; GetBenutzerlistenTabelle(int) searches on it and
        /// CreateAlias copies it.
        /// </summary>
        private int id;

        /// <summary>
        /// Lazy cache behind Fields; it stays null until first read and is null on instances made
        /// by CreateAlias, so each alias builds its own list through ListFields(this).
        /// </summary>
        private BenutzerlistenFeld[] fields;

        /// <summary>
        /// Null or any other type gives false; otherwise only the table names are compared, not id,
        /// alias or friendly name.
        /// </summary>
        public override bool Equals(object obj)
        {
            BenutzerlistenTabelle other = obj as BenutzerlistenTabelle;
            if (other == null)
                return false;
            else
                return tabelle.TableName == other.Table.TableName;
        }

        /// <summary>
        /// The hash code comes from the table name, so two instances that are Equals hash the
        /// same.
        /// </summary>
        public override int GetHashCode()
        {
            return tabelle.TableName.GetHashCode();
        }
        

        /// <summary>
        /// Returns a new wrapper that shares id and friendly name, but whose table is
        /// tabelle.CreateAlias(alias); the original instance is left unchanged.
        /// </summary>
        public BenutzerlistenTabelle CreateAlias(string alias)
        {
            BenutzerlistenTabelle btab = new BenutzerlistenTabelle();
            btab.id = this.id;
            btab.friendlyName = friendlyName;
            btab.tabelle = tabelle.CreateAlias(alias);
            return btab;
        }

        public int ID
        {
            get { return id; }
        }

        public Table Table 
        { 
            get { return tabelle; } 
        }

        public string DefaultAlias
        {
            get { return alias; }
        }

        public string FriendlyName
        {
            get { return friendlyName; }
        }

        /// <summary>
        /// Private, so instances come only from ListTables and CreateAlias, which fill the fields
        /// directly.
        /// </summary>
        private BenutzerlistenTabelle()
        { }

        public override string ToString()
        {
            return friendlyName;
        }

        /// <summary>
        /// The list is computed on first access and then kept for the instance's lifetime, so later
        /// changes to field definitions are not seen by this instance.
        /// </summary>
        public BenutzerlistenFeld[] Fields
        {
            get
            {
                if (fields == null)
                    fields = BenutzerlistenFeld.ListFields(this);
                return fields;
            }
        }



        /// <summary>
        /// Cache keyed by TableName and shared by all callers; it is built from ListTables(false),
        /// without role filtering, so lookups through it ignore the current user's rights.
        /// </summary>
        private static Hashtable tabellen;

        public static BenutzerlistenTabelle GetBenutzerlistenTabelle(Table table)
        {
            if (table == null) return null;

            // A TmpTable that is not in Design mode is switched to Design for the lookup and
            // switched back afterwards; setOpmodeDesign records whether a restore is due, so a
            // table already in Design is never touched.
            bool setOpmodeDesign = false;
            OpMode restoreOpmode = OpMode.Design;
            TmpTable isTmpTable = table as TmpTable;
            if (isTmpTable != null)
            {
                if (isTmpTable.opmode != OpMode.Design)
                {
                    setOpmodeDesign = true;
                    restoreOpmode = isTmpTable.opmode;
                    isTmpTable.opmode = OpMode.Design;
                }
            }

            // The cache is built when it is missing or empty, so an empty ListTables result means
            // a new query on each call; Hashtable.Add throws if two rows resolve to the same
            // TableName.
            if (tabellen == null || tabellen.Count == 0)
            {
                tabellen = new Hashtable();
                foreach (BenutzerlistenTabelle btab in ListTables(false))
                {
                    tabellen.Add(btab.Table.TableName, btab);
                }
            }

            // The Hashtable indexer yields null for an unknown key, so a table with no row in
            // Tabelle returns null rather than throwing.
            BenutzerlistenTabelle erg = (BenutzerlistenTabelle)tabellen[table.TableName];

            if (isTmpTable != null)
            {
                if (setOpmodeDesign)
                {
                    isTmpTable.opmode = restoreOpmode;
                }
            }

            return erg;
        }

        /// <summary>
        /// Unlike the Table overload this bypasses the cache, runs the full query each time and
        /// scans the result linearly; it throws FenvitoRecordNotFoundException when no row has the
        /// id.
        /// </summary>
        public static BenutzerlistenTabelle GetBenutzerlistenTabelle(int id)
        {
            foreach (BenutzerlistenTabelle btab in ListTables(false))
            {
                if (btab.id == id)
                {
                    return btab;
                }
            }
            throw new DatabaseLibrary.Base.FenvitoRecordNotFoundException();
        }

        /// <summary>
        /// Matches on ColumnName only, within this instance's Fields, and throws
        /// FenvitoRecordNotFoundException when no field matches.
        /// </summary>
        public BenutzerlistenFeld GetBenutzerlistenFeld(TableColumn col)
        {
            foreach (BenutzerlistenFeld bcol in Fields)
            {
                if (bcol.TableColumn.ColumnName == col.ColumnName)
                {
                    return bcol;
                }
            }
            throw new DatabaseLibrary.Base.FenvitoRecordNotFoundException();
        }

        /// <summary>
        /// Underscores are stripped and case is ignored, so "tmp_summen_an_au" becomes
        /// "tmpsummenanau" and matches TmpTables.TMPSummenAnAu. The "tmp_" prefix check is
        /// case-sensitive, so all other names, including ones starting with "TMP_", are looked up
        /// on Tables.
        /// </summary>
        internal static Table GetTable(string tablename)
        {
            FieldInfo fi;
            if (tablename.StartsWith("tmp_"))
                fi = typeof(Fenvito.Dal.Schema.TmpTables).GetField(tablename.Replace("_", ""), BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Public);
            else
                fi = typeof(Fenvito.Dal.Schema.Tables).GetField(tablename.Replace("_", ""), BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Public);
            // A missing field, a failing GetValue or a value that is not a Table all end in null
            // instead of an exception.
            try
            {
                if (fi != null)
                    return (Table)fi.GetValue(null);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// With prüfeRollenRechte false, or when AllowedTables returns null, every row is read;
        /// otherwise only rows whose table name is in the allowed list.
        /// </summary>
        public static BenutzerlistenTabelle[] ListTables(bool prüfeRollenRechte)
        {
            DatabaseLibrary.DB_Connection db = User.Current.Datenbankverbindung;
            ArrayList al = new ArrayList();

            string[] allowedTables = null;
            if (prüfeRollenRechte)
            {
                allowedTables = AllowedTables();
            }

            // The cache expression from the connection's SQL function set is placed directly after
            // SELECT.
            string sql = "SELECT " + db.Functions.SQL_Cache.ExpressionString + " * FROM " + Fenvito.Dal.Schema.Tables.Tabelle.TableName; ;
            int i;
            if (allowedTables != null)
            {
                if (allowedTables.Length > 0)
                {
                    // Builds a quoted IN list: {"Anrede", "Land"} gives WHERE aTabellenName
                    // IN('Anrede','Land'). The first name is written before the loop, so
                    // separators fall only between names.
                    sql += " WHERE " + Fenvito.Dal.Schema.Tables.Tabelle.aTabellenName.ColumnName + " IN('" + allowedTables[0];
                    for (i = 1; i < allowedTables.Length; i++)
                    {
                        sql += "','" + allowedTables[i];
                    }
                    sql += "')";
                }
                else
                {
                    // An empty allowed list gives an always-false condition, so no rows come back
                    // instead of all of them.
                    sql += " WHERE 1 = 2";
                }
            }

            // The using block disposes the reader even if mapping a row throws.
            using (IDataReaderEx reader = db.getResultReaderEx(sql))
            {
                BenutzerlistenTabelle btab;
                while (reader.Read())
                {
                    btab = new BenutzerlistenTabelle();
                    btab.tabelle = GetTable(reader.GetString(Fenvito.Dal.Schema.Tables.Tabelle.aTabellenName.ColumnName));
                    // Rows naming a table that GetTable cannot resolve are skipped, so the result
                    // can hold fewer entries than the query returns.
                    if (btab.tabelle != null)
                    {
                        btab.id = reader.GetInt32(Fenvito.Dal.Schema.Tables.Tabelle.TabelleID.ColumnName);
                        btab.alias = reader.GetString(Fenvito.Dal.Schema.Tables.Tabelle.aAlias.ColumnName);
                        btab.friendlyName = reader.GetString(Fenvito.Dal.Schema.Tables.Tabelle.aBezeichnung.ColumnName);
                        al.Add(btab);
                    }
                }
            }
            // Ordering is left to BenutzerlistenTabelleComparer.
            al.Sort(new BenutzerlistenTabelleComparer());
            return (BenutzerlistenTabelle[])al.ToArray(typeof(BenutzerlistenTabelle));
        }

        /// <summary>
        /// Returns null when the current user has read permission for all eight checked role codes,
        /// which ListTables treats as no restriction; otherwise it returns table names chosen by
        /// per-table permission rules.
        /// </summary>
        public static string[] AllowedTables()
        {
            List<string> tables = new List<string>();

            bool rolleAngebote = User.Current.RolePermission("2D", RoleAccess.Read);
            bool rolleAufträge = User.Current.RolePermission("2E", RoleAccess.Read);
            bool rolleBestellungen = User.Current.RolePermission("2F", RoleAccess.Read);
            bool rolleEinkauf = User.Current.RolePermission("AE", RoleAccess.Read);
            bool rolleFtureRef = User.Current.RolePermission("2C", RoleAccess.Read);
            bool rolleReport = User.Current.RolePermission("37", RoleAccess.Read);
            bool rolleMitarbeiter = User.Current.RolePermission("62", RoleAccess.Read);
            bool rolleLieferanten = User.Current.RolePermission("55", RoleAccess.Read);

            if (rolleAngebote && rolleAufträge && rolleBestellungen && rolleEinkauf && rolleFtureRef && rolleReport && rolleMitarbeiter && rolleLieferanten)
            {
                return null;
            }

            if (rolleAngebote || rolleAufträge || rolleEinkauf || rolleBestellungen || rolleLieferanten || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Angebotablehnungsgrund.TableName);
            }
            // Tables added without a condition are allowed for every user, so a list returned here
            // is never empty.
            tables.Add(Fenvito.Dal.Schema.Tables.Anrede.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Anschrift.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Ansprechpartner.TableName);
            if (rolleAngebote || rolleAufträge || rolleBestellungen || rolleEinkauf || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Ansprechpartnerkategorienzuordnung.TableName);
            }
            tables.Add(Fenvito.Dal.Schema.Tables.Artikelkategorienzuordnung.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Basisartikel.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.BasisartikelBilder.TableName);
            if (rolleAngebote || rolleAufträge || rolleBestellungen || rolleEinkauf || rolleLieferanten || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.TableName);
            }
            if (rolleAngebote || rolleAufträge || rolleBestellungen || rolleEinkauf || rolleLieferanten || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Bestellunglieferanschriften.TableName);
            }
            if (rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Buchung.TableName);
            }
            if (rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Buchungsperiode.TableName);
            }
            if (rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Buchungsvorgang.TableName);
            }
            if (rolleAngebote || rolleAufträge || rolleBestellungen || rolleLieferanten || rolleEinkauf || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Einkaufartikelpositionen.TableName);
            }
            if (rolleAngebote || rolleAufträge || rolleBestellungen || rolleLieferanten || rolleEinkauf || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Einkaufbeleg.TableName);
            }
            tables.Add(Fenvito.Dal.Schema.Tables.Einkauffaktor.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Kategorien.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Kostenstelle.TableName);
            if (rolleAngebote || rolleAufträge || rolleEinkauf || rolleBestellungen || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Kunden.TableName);
            }
            if (rolleAngebote || rolleAufträge || rolleEinkauf || rolleBestellungen || rolleFtureRef)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Kundenkategorienzuordnung.TableName);
            }
            tables.Add(Fenvito.Dal.Schema.Tables.Lagerbereich.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lagereinrichtung.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lagereinzelobjekte.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lagerort.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lagerplanung.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lagerplatz.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lagervariante.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Land.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lieferantenartikelkategorienzuordnung.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm.TableName);
            if (rolleEinkauf || rolleBestellungen || rolleFtureRef || rolleMitarbeiter)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Personal.TableName);
            }
            tables.Add(Fenvito.Dal.Schema.Tables.Ppseinheit.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Projekte.TableName);
            if (rolleAngebote || rolleAufträge || rolleReport || rolleFtureRef || rolleMitarbeiter)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Steuerschluessel.TableName);
            }
            tables.Add(Fenvito.Dal.Schema.Tables.Rabatte.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Sprachtext.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Technologie.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Techposition.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Techposmatzuordnung.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Textzuordnung.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Titel.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.User.TableName);
            tables.Add(Fenvito.Dal.Schema.Tables.Varianten.TableName);
            if (rolleAngebote || rolleAufträge || rolleReport || rolleFtureRef || rolleMitarbeiter)
            {
                tables.Add(Fenvito.Dal.Schema.Tables.Vertreter.TableName);
            }
            tables.Add(Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.TableName);
            // The temporary tables are offered only when the "2D" or "2E" read permission is held.
            if (rolleAngebote || rolleAufträge)
            {
                tables.Add(Fenvito.Dal.Schema.TmpTables.TMPSummenAnAu.TableName);
                tables.Add(Fenvito.Dal.Schema.TmpTables.TMPBelegeAnAu.TableName);
                tables.Add(Fenvito.Dal.Schema.TmpTables.TMPVertrKunden.TableName);
                tables.Add(Fenvito.Dal.Schema.TmpTables.TMPKundenErstkontakt.TableName);
                tables.Add(Fenvito.Dal.Schema.TmpTables.TMPKundenLetzterBeleg.TableName);
                tables.Add(Fenvito.Dal.Schema.TmpTables.TMPKundenLetzterKontakt.TableName);
            }
            return tables.ToArray();
        }

        /// <summary>
        /// True only when the wrapped table is a TmpTable, the same type test
        /// GetBenutzerlistenTabelle(Table) makes before switching opmode.
        /// </summary>
        public bool IsTemporär
        {
            get
            {
                return tabelle is TmpTable;
            }
        }


    }
}
