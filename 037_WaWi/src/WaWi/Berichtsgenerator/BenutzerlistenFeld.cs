/*
 * Describes report tables and their fields as they are set up in database metadata tables, and
 * maps each stored name to a static Table or TableColumn object through reflection.
 * BenutzerlistenTabelle.ListTables reads the table registry and sorts the result by display name
 * with BenutzerlistenTabelleComparer. It can first filter the registry to the names that
 * AllowedTables builds from the current user's read permissions. GetBenutzerlistenTabelle(Table)
 * answers lookups from a static dictionary filled on first use, and BenutzerlistenFeld.Tabelle
 * relies on it to find the owning table of a column. Each table loads its fields lazily through
 * BenutzerlistenFeld.ListFields, which creates plain fields, or bound fields when a join is given.
 * Display names are captions parsed by ZJson for the user's ISO language code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using DatabaseLibrary.JSON;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace WaWi.Berichtsgenerator {
    /// <summary>
    /// One configured report field: the metadata row ID, the reflected TableColumn it maps to, its
    /// display type and its caption. Instances are filled only by ListFields, because the
    /// parameterless constructor leaves column null.
    /// </summary>
    public class BenutzerlistenFeld : IDatabaseRow {
        private int id;
        protected TableColumn column;
        protected string friendlyName;
        /// <summary>
        /// Stays Unbekannt until ListFields sets it from the row's eTyp value.
        /// </summary>
        private FeldTyp feldTyp = FeldTyp.Unbekannt;

        public BenutzerlistenFeld() {
        }

        public FeldTyp Typ {
            get { return feldTyp; }
        }

        public TableColumn TableColumn {
            get { return column; }
        }

        public BenutzerlistenTabelle Tabelle {
            // Resolves through the static cache in BenutzerlistenTabelle, so it returns null when
            // column.Table is not among the registered tables. It throws if column is null.
            get { return BenutzerlistenTabelle.GetBenutzerlistenTabelle(column.Table); }
        }

        public int ID {
            get { return id; }
            set { id = value; }
        }

        public string FriendlyName {
            get { return friendlyName; }
        }

        public string FriendlyNameÜbersetzt {
            // Delegates the translation of the raw caption to BoundBenutzerlistenFeld.Übersetzen.
            // ToString below uses Sprachtools.TranslateVar instead.
            get { return BoundBenutzerlistenFeld.Übersetzen(friendlyName); }
        }

        public override bool Equals(object Obj) {
            BenutzerlistenFeld f = Obj as BenutzerlistenFeld;
            // Two fields are equal when they have the same ID and either column name ends with the
            // other. For example, a column named "Kunden.Name" would match a column named "Name".
            // This suffix rule lets a field compare equal to one whose column name has a prefix.
            return f != null && ID == f.ID && (column.ColumnName.EndsWith(f.column.ColumnName) || f.column.ColumnName.EndsWith(column.ColumnName));
        }

        /// <summary>
        /// Equals is overridden; the hash comes from the ID only, so equal instances land in the
        /// same hash bucket.
        /// </summary>
        public override int GetHashCode() {
            return ID.GetHashCode();
        }

        public override string ToString() {
            return Sprachtools.TranslateVar(friendlyName);
        }

        internal static TableColumn GetField(Table Table, string Fieldname) {
            // Finds a public instance field declared on the concrete Table type, ignoring case,
            // and casts its value to TableColumn. If no such field exists, Type.GetField returns
            // null and the GetValue call throws a NullReferenceException. ListFields relies on
            // that exception to skip stale field rows.
            return Table.GetType()
                .GetField(
                    Fieldname,
                    System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.Public)
                .GetValue(Table) as TableColumn;
        }

        internal static string GetFriendlyName(BenutzerlistenTabelle Tabelle, TableColumn Spalte) {
            // Object.Equals is used for the null test on Spalte, so no operator overload on
            // TableColumn is involved.
            if (Tabelle == null || Equals(Spalte, null)) return "";
            string Column = Spalte.ColumnName;
            try {
                DB_Connection conn = User.Current.Datenbankverbindung;
                // Reads the first stored caption for this table ID and column name, with the
                // connection's SQL cache expression placed after SELECT.
                object bez = conn.getScalar("SELECT " + conn.Functions.SQL_Cache.ExpressionString + " aBezeichnung FROM datenbankfelder WHERE TabelleID=? AND aFeld=? LIMIT 1",
                    new Parameter("TabelleID", Tabelle.ID), new Parameter("aFeld", Column));
                // With no matching row, the translated column name is used as the caption. Unlike
                // ListFields, the stored caption is translated as a raw string here and is not
                // parsed by ZJson first.
                return (bez == null ? Sprachtools.TranslateVar(Column) : Sprachtools.TranslateVar(bez.ToString()));
            } catch {
                // Any failure, such as a missing user connection or a query error, returns the
                // untranslated column name.
                return Column;
            }
        }

        public static BenutzerlistenFeld[] ListBoundFields(TableJoin TableJoin) {
            // Builds BoundBenutzerlistenFeld instances tied to this join for the join's table.
            return ListFields(TableJoin.Tabelle, TableJoin);
        }

        public static BenutzerlistenFeld[] ListFields(BenutzerlistenTabelle Tabelle) {
            return ListFields(Tabelle, null);
        }

        /// <summary>
        /// Loads every Datenbankfelder row for the table's ID and builds one field per row, bound
        /// to TableJoin when one is given. Rows that fail to map, or that repeat a table and field
        /// pair, are left out. The result follows the reader's row order.
        /// </summary>
        private static BenutzerlistenFeld[] ListFields(BenutzerlistenTabelle Tabelle, TableJoin TableJoin) {
            List<BenutzerlistenFeld> result = new List<BenutzerlistenFeld>();
            DatenbankfelderTable tf = Tables.Datenbankfelder;
            SelectQuery query = new SelectQuery();
            query.SQL_Cache().Select(tf.All).From(tf).Where(tf.TabelleID == Tabelle.ID);
            string AnzeigeTypColumnName = tf.eTyp.ColumnName;
            string FieldColumnName = tf.aFeld.ColumnName,
                   CaptionColumnName = tf.aBezeichnung.ColumnName,
                   PrimkeyColumnName = tf.DatenbankfeldID.ColumnName;
            ISOcode iSOcode = User.Current.ISO639_2B;
            // Serves only as a set of "TabelleID$aFeld" keys seen so far; the values are always
            // null.
            SortedList<string, string> TabSpaDouble = new SortedList<string, string>();
            using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx(query.QueryString)) {
                while (Reader.Read()) {
                    BenutzerlistenFeld f = (TableJoin == null ? new BenutzerlistenFeld() : new BoundBenutzerlistenFeld(TableJoin));
                    try {
                        f.id = Reader.GetInt32(PrimkeyColumnName);
                        // Throws when the stored field name has no matching public field on the
                        // Table class. The outer catch then traces the row and drops it.
                        f.column = GetField(Tabelle.Table, Reader.GetString(FieldColumnName));
                        f.feldTyp = FeldTyp.GetByID(Reader.GetInt32(AnzeigeTypColumnName));
                        // The caption column holds a ZJson value, and ToString returns its text
                        // for the current user's language code.
                        f.friendlyName = (new ZJson(iSOcode, Reader.GetString(CaptionColumnName))).ToString();
                        try {
                            // SortedList.Add throws on a key that is already present. Because the
                            // key is added before result.Add, the first row for a table and field
                            // pair wins and later duplicates are silently dropped.
                            TabSpaDouble.Add((Reader.GetString(tf.TabelleID.ColumnName) + "$" + Reader.GetString(FieldColumnName)), null);
                            result.Add(f);
                        } catch {
                            // DoNothing
                        }
                    } catch {
                        // This catch also covers failures in FeldTyp.GetByID and in the caption
                        // parsing, so all of them are logged as the same "no longer defined"
                        // message.
                        Trace.WriteLine("Feld '" + Reader.GetString(FieldColumnName) + "' für Tabelle '" + Tabelle.Table.TableName +
                                        "' nicht mehr definiert!", "Benutzerlisten");
                    }
                }
            }
            return result.ToArray();
        }
    }


    /// <summary>
    /// One entry from the table registry: the reflected Table object, the registry ID, the default
    /// alias and the caption. New instances come only from ListTables and CreateAlias.
    /// </summary>
    public class BenutzerlistenTabelle : IDatabaseRow {
        private Table tabelle;
        private BenutzerlistenFeld[] fields;
        /// <summary>
        /// Static cache keyed by TableName, shared by all instances.
        /// GetBenutzerlistenTabelle(Table) fills it once from ListTables(false), which ignores role
        /// permissions.
        /// </summary>
        private static Dictionary<string, BenutzerlistenTabelle> tabellen;
        private int id;
        private string alias;
        private string friendlyName;

        private BenutzerlistenTabelle() {
        }

        public Table Table {
            get { return tabelle; }
        }

        /// <summary>
        /// Gibt die für diese Tabelle verfügbaren Felder zurück.
        /// </summary>
        public BenutzerlistenFeld[] Fields {
            get {
                // Loaded from the database on first access and kept for the lifetime of the
                // instance, so later changes to the metadata are not picked up.
                if (fields == null) fields = BenutzerlistenFeld.ListFields(this);
                return fields;
            }
        }

        public int ID {
            get { return id; }
        }

        public string DefaultAlias {
            get { return alias; }
        }

        public string FriendlyName {
            get { return friendlyName; }
        }

        public BenutzerlistenTabelle CreateAlias(string Alias) {
            // The copy keeps id and friendlyName and wraps an aliased Table. alias and fields
            // start unset, so DefaultAlias returns null and Fields reloads the field list for the
            // copy.
            return new BenutzerlistenTabelle {
                id = id,
                friendlyName = friendlyName,
                tabelle = tabelle.CreateAlias(Alias)
            };
        }

        public override bool Equals(object Obj) {
            BenutzerlistenTabelle t = Obj as BenutzerlistenTabelle;
            if (t == null) return false;
            // Equality and GetHashCode both use only the Table's TableName, so they stay
            // consistent with each other.
            return tabelle.TableName == t.Table.TableName;
        }

        /// <summary>
        /// Ruft das Benutzerlistenfeld zu einer nummerischen Spalte ab
        /// </summary>
        /// <param name="Col">Die Spalte für die der Vergleich stattfinden soll</param>
        /// <returns>Das gefundene BenutzerlistenFeld-Objekt</returns>
        public BenutzerlistenFeld GetBenutzerlistenFeld(TableColumn Col) {
            foreach (BenutzerlistenFeld bf in Fields) {
                // Matches by exact column name only, so the search depends on the lazily loaded
                // Fields list.
                if (bf.TableColumn.ColumnName == Col.ColumnName) return bf;
            }
            // Thrown when no loaded field has the column's name.
            throw new ZephirRecordNotFoundException();
        }

        public override int GetHashCode() {
            return tabelle.TableName.GetHashCode();
        }

        public bool IsTemporär {
            get { return (tabelle is TmpTable); }
        }

        public override string ToString() {
            return Sprachtools.TranslateVar(friendlyName);
        }

        /// <summary>
        /// Gibt die für den angemeldeten Benutzer erlaubten Tabellen der Tabellenliste zurück. Kann null sein, wenn die angemeldete Rolle keine
        /// Daten sehen darf! 
        /// </summary>
        /// <returns>String-Array</returns>
        public static string[] AllowedTables() {
            // Returns null when the user holds all eight read permissions, and ListTables treats
            // that as "no filter". Otherwise the list always holds the unconditional tables, so it
            // is never empty. The remaining tables are added only when one of the listed
            // permissions is present.
            List<string> Tableliste = new List<string>();

            bool bErlaubtAn = User.Current.RolePermission("2D", RoleAccess.Read);
            bool bErlaubtAu = User.Current.RolePermission("2E", RoleAccess.Read);
            bool bErlaubtAb = User.Current.RolePermission("2F", RoleAccess.Read);
            bool bErlaubtEk = User.Current.RolePermission("AE", RoleAccess.Read);
            bool bErlaubtFiBu = User.Current.RolePermission("2C", RoleAccess.Read);
            bool bErlaubtProjekt = User.Current.RolePermission("37", RoleAccess.Read);
            bool bErlaubtPersonal = User.Current.RolePermission("62", RoleAccess.Read);
            bool bErlaubtLogistik = User.Current.RolePermission("55", RoleAccess.Read);

            if (bErlaubtAn && bErlaubtAu && bErlaubtAb && bErlaubtEk && bErlaubtFiBu && bErlaubtPersonal && bErlaubtLogistik && bErlaubtProjekt)
                return null; // Alle haben den ungehinderten Zugang...
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtLogistik || bErlaubtFiBu)
                Tableliste.Add(Tables.Angebotablehnungsgrund.TableName);
            Tableliste.Add(Tables.Anrede.TableName);
            Tableliste.Add(Tables.Anschrift.TableName);
            Tableliste.Add(Tables.Ansprechpartner.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtFiBu)
                Tableliste.Add(Tables.Ansprechpartnerkategorienzuordnung.TableName);
            Tableliste.Add(Tables.Artikelkategorienzuordnung.TableName);
            Tableliste.Add(Tables.Basisartikel.TableName);
            Tableliste.Add(Tables.BasisartikelBilder.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtLogistik || bErlaubtFiBu)
                Tableliste.Add(Tables.Bestellungartikelpositionen.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtLogistik || bErlaubtFiBu)
                Tableliste.Add(Tables.Bestellunglieferanschriften.TableName);
            if (bErlaubtFiBu)
                Tableliste.Add(Tables.Buchung.TableName);
            if (bErlaubtFiBu)
                Tableliste.Add(Tables.Buchungsperiode.TableName);
            if (bErlaubtFiBu)
                Tableliste.Add(Tables.Buchungsvorgang.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtLogistik || bErlaubtFiBu)
                Tableliste.Add(Tables.Einkaufartikelpositionen.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtLogistik || bErlaubtFiBu)
                Tableliste.Add(Tables.Einkaufbeleg.TableName);
            Tableliste.Add(Tables.Einkauffaktor.TableName);
            Tableliste.Add(Tables.Kategorien.TableName);
            Tableliste.Add(Tables.Kostenstelle.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtFiBu)
                Tableliste.Add(Tables.Kunden.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtEk || bErlaubtAb || bErlaubtFiBu)
                Tableliste.Add(Tables.Kundenkategorienzuordnung.TableName);
            Tableliste.Add(Tables.Lagerbereich.TableName);
            Tableliste.Add(Tables.Lagereinrichtung.TableName);
            Tableliste.Add(Tables.Lagereinzelobjekte.TableName);
            Tableliste.Add(Tables.Lagerort.TableName);
            Tableliste.Add(Tables.Lagerplanung.TableName);
            Tableliste.Add(Tables.Lagerplatz.TableName);
            Tableliste.Add(Tables.Lagervariante.TableName);
            Tableliste.Add(Tables.Land.TableName);
            Tableliste.Add(Tables.Lieferantenartikelkategorienzuordnung.TableName);
            Tableliste.Add(Tables.Lieferantenartikelstamm.TableName);
            if (bErlaubtEk || bErlaubtAb || bErlaubtFiBu || bErlaubtPersonal)
                Tableliste.Add(Tables.Personal.TableName);
            Tableliste.Add(Tables.Ppseinheit.TableName);
            Tableliste.Add(Tables.Projekte.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtFiBu || bErlaubtFiBu || bErlaubtPersonal || bErlaubtProjekt)
                Tableliste.Add(Tables.Steuerschluessel.TableName);
            Tableliste.Add(Tables.Rabatte.TableName);
            Tableliste.Add(Tables.Sprachtext.TableName);
            Tableliste.Add(Tables.Technologie.TableName);
            Tableliste.Add(Tables.Techposition.TableName);
            Tableliste.Add(Tables.Techposmatzuordnung.TableName);
            Tableliste.Add(Tables.Textzuordnung.TableName);
            Tableliste.Add(Tables.Titel.TableName);
            Tableliste.Add(Tables.User.TableName);
            Tableliste.Add(Tables.Bereiche.TableName);
            Tableliste.Add(Tables.Varianten.TableName);
            if (bErlaubtAn || bErlaubtAu || bErlaubtFiBu || bErlaubtFiBu || bErlaubtPersonal || bErlaubtProjekt)
                Tableliste.Add(Tables.Vertreter.TableName);
            Tableliste.Add(Tables.Zahlungsbedingungen.TableName);

            //Temporäre Tabellen (zuweisen optional, Auswertungen darüber sehr interessant!)
            if (bErlaubtAn || bErlaubtAu) {
                Tableliste.Add(TmpTables.TMPSummenAnAu.TableName);
                Tableliste.Add(TmpTables.TMPBelegeAnAu.TableName);
                Tableliste.Add(TmpTables.TMPVertrKunden.TableName);
                Tableliste.Add(TmpTables.TMPKundenErstkontakt.TableName);
                Tableliste.Add(TmpTables.TMPKundenLetzterBeleg.TableName);
                Tableliste.Add(TmpTables.TMPKundenLetzterKontakt.TableName);
            }
            return Tableliste.ToArray();
        }

        public static BenutzerlistenTabelle GetBenutzerlistenTabelle(Table Table) {
            // Returns null for a null argument, and also for any table missing from the cache.
            if (ReferenceEquals(Table, null)) return null;

            bool IsReadOnly = false;
            OpMode opmode = OpMode.Design;
            TmpTable t = null;

            // A TmpTable whose opmode is not Design is switched to Design during the cache lookup.
            // It is switched back afterwards only if it was changed here.
            if (Table is TmpTable) {
                t = Table as TmpTable;
                if (t.opmode != OpMode.Design) {
                    IsReadOnly = true;
                    opmode = t.opmode;
                    t.opmode = OpMode.Design;
                }
            }

            // The cache is rebuilt whenever it is empty, so an empty registry leads to a database
            // query on every call. Dictionary.Add throws if two registry rows map to the same
            // TableName.
            if (tabellen == null || tabellen.Count == 0) {
                tabellen = new Dictionary<string, BenutzerlistenTabelle>();
                foreach (BenutzerlistenTabelle tab in ListTables(false)) {
                    tabellen.Add(tab.Table.TableName, tab);
                } //foreach
            } //if tabellen

            BenutzerlistenTabelle Result = (tabellen.ContainsKey(Table.TableName) ? tabellen[Table.TableName] : null);
            if (t != null && IsReadOnly) t.opmode = opmode; //Switch back
            return Result;
        }

        public static BenutzerlistenTabelle GetBenutzerlistenTabelle(int ID) {
            // Queries the registry on every call instead of using the static cache. The search
            // ignores role permissions.
            foreach (BenutzerlistenTabelle tab in ListTables(false)) {
                if (tab.id == ID) return tab;
            } //foreach
            // Thrown when no registered table has this ID.
            throw new ZephirRecordNotFoundException();
        }

        internal static Table GetTable(string Tablename) {
            FieldInfo f;
            // Maps a stored name to a public static field on TmpTables or Tables by removing
            // underscores and ignoring case. For example, "tmp_summen_an_au" becomes
            // "tmpsummenanau", which matches a field named TMPSummenAnAu.
            if (Tablename.StartsWith("tmp_"))
                f = typeof(TmpTables).GetField(Tablename.Replace("_", ""),
                    BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
            else
                f = typeof(Tables).GetField(Tablename.Replace("_", ""),
                    BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
            try {
                if (f != null) return f.GetValue(null) as Table;
            } catch {
            }
            // Returns null when no field matches, when reading the value fails, or when the value
            // is not a Table.
            return null;
        }

        public static BenutzerlistenTabelle[] ListTables(bool PrüfeRollenRechte) {
            DB_Connection conn = User.Current.Datenbankverbindung;
            List<BenutzerlistenTabelle> tables = new List<BenutzerlistenTabelle>();
            string[] Allowed = null;

            ISOcode iSOcode = User.Current.ISO639_2B;

            // Allowed stays null without a permission check, and it is also null for a user with
            // every permission. In both cases the registry is read without a filter.
            if (PrüfeRollenRechte) Allowed = AllowedTables();

            TabelleTable tt = Tables.Tabelle;
            string queryString = "SELECT " + conn.Functions.SQL_Cache.ExpressionString + " * FROM " + tt.TableName;
            if (Allowed != null) {
                // For Allowed = {"anrede", "land"}, the query ends with WHERE aTabellenName
                // IN('anrede','land'). An empty array gives WHERE 1 = 2, which returns no rows.
                if (Allowed.Length != 0) {
                    queryString += " WHERE " + tt.aTabellenName.ColumnName + " IN('" + Allowed[0];
                    for (int i = 1; i < Allowed.Length; i++) queryString += "','" + Allowed[i];
                    queryString += "')";
                } else queryString += " WHERE 1 = 2";
            }
            using (IDataReaderEx Reader = conn.getResultReaderEx(queryString)) {
                while (Reader.Read()) {
                    BenutzerlistenTabelle tab = new BenutzerlistenTabelle();
                    tab.tabelle = GetTable(Reader.GetString(tt.aTabellenName.ColumnName));
                    // Registry rows whose name matches no static table field are skipped.
                    if (!ReferenceEquals(tab.tabelle, null)) {
                        tab.id = Reader.GetInt32(tt.TabelleID.ColumnName);
                        tab.alias = Reader.GetString(tt.aAlias.ColumnName);
                        tab.friendlyName = (new ZJson(iSOcode, Reader.GetString(tt.aBezeichnung.ColumnName))).ToString();
                        tables.Add(tab);
                    }
                }
            }
            // Sorted by display name; List.Sort is not stable, so tables with the same name may
            // appear in any order.
            tables.Sort(new BenutzerlistenTabelleComparer());
            return tables.ToArray();
        }
    }

    public class BenutzerlistenTabelleComparer : IComparer<BenutzerlistenTabelle> {
        #region IComparer<BenutzerlistenTabelle> Member

        public int Compare(BenutzerlistenTabelle x, BenutzerlistenTabelle y) {
            // CompareTo gives a negative, zero or positive number, and Math.Min and Math.Max clamp
            // it to -1, 0 or 1. For example, a result of 3 becomes 1.
            return Math.Max(-1, Math.Min(1, x.FriendlyName.CompareTo(y.FriendlyName)));
        }

        #endregion
    }
}
