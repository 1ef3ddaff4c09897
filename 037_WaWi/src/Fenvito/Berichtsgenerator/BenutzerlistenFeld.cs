using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Dal;

namespace Fenvito.Berichtsgenerator
{
    public class BenutzerlistenFeld : IDatabaseRow
    {
        private int id;
        /// <summary>
        /// Besitzende Tabelle. (Wird zum Erstellen, Aktualisieren und Löschen benötigt.)
        /// </summary>
        protected TableColumn column;
        /// <summary>
        /// Deutschsprachige, in der Benutzeroberfläche verwendete Bezeichnung.
        /// </summary>
        protected string friendlyName;
        /// <summary>
        /// Benutzerlistenfeldtyp
        /// </summary>
        private FeldTyp feldTyp = FeldTyp.Unbekannt;

        public BenutzerlistenFeld() : base() { }

        /// <summary>
        /// Equal when the IDs are the same and one column name ends with the other, so that a
        /// qualified name and a plain name can match.
        /// </summary>
        public override bool Equals(object obj)
        {
            BenutzerlistenFeld bfObj = obj as BenutzerlistenFeld;
            if ((object)bfObj == null) return false;
            return ID == bfObj.ID && (column.ColumnName.EndsWith(bfObj.column.ColumnName) || bfObj.column.ColumnName.EndsWith(column.ColumnName));
        }

        /// <summary>
        /// Equality is value-based; the hash comes from the ID only, so equal instances
        /// hash alike in dictionaries and sets.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Daten-/Zeichenkettentyp
        /// </summary>
        public FeldTyp Typ
        {
            get
            {
                return feldTyp;
            }
        }

        /// <summary>
        /// Kennzeichner des Feldes in der Datenbank
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Besitzende Tabellenspalte
        /// </summary>
        public TableColumn TableColumn
        {
            get { return column; }
        }

        /// <summary>
        /// Besitzende Tabelle
        /// </summary>
        public BenutzerlistenTabelle Tabelle
        {
            get
            {
                return BenutzerlistenTabelle.GetBenutzerlistenTabelle(column.Table);
            }
        }

        /// <summary>
        /// Deutschsprachige, in der Benutzeroberfläche verwendete Bezeichnung.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                return friendlyName;
            }
            
        }

        /// <summary>
        /// Ermittelt den Anzeigenamen
        /// </summary>
        /// <returns>Anzeigename</returns>
        public override string ToString()
        {
            return friendlyName;
        }

        /// <summary>
        /// Ermittelt anhand des Feldnamens  eine TableColumn-Instanz im Bereich der Fenvito.Dal.Schema-Tabellenklassen
        /// </summary>
        /// <param name="table">Die Tabelle, in der nach der Tabellenspalte gesucht werden soll</param>
        /// <param name="fieldname">Der gesuchte Feldname</param>
        internal static TableColumn GetField(Table table, string fieldname)
        {
            TableColumn tblcol;
            // The database field name is matched, ignoring case, against a public instance field
            // declared on the schema table class. If there is no such field, fi is null and
            // GetValue throws.
            FieldInfo fi = table.GetType().GetField(fieldname, BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            tblcol = fi.GetValue(table) as TableColumn;
            return tblcol;
        }

        /// <summary>
        /// Ermittelt alle Felder der übergebenen Tabelle, die von FENVITO-Mensch bereitgestellt werden.
        /// </summary>
        /// <param name="tableJoin">Der besitzende Tabellenjoin</param>
        /// <returns>Felder der angegebenen Tabelle</returns>
        public static BenutzerlistenFeld[] ListBoundFields(TableJoin tableJoin)
        {
            return ListFields(tableJoin.Tabelle, tableJoin);
        }

        /// <summary>
        /// Ermittelt alle Felder der übergebenen Tabelle, die von FENVITO-Mensch bereitgestellt werden.
        /// </summary>
        /// <param name="tabelle">Die angegebene FENVITO-Mensch-Tabelle</param>
        /// <returns>Felder der angegebenen Tabelle</returns>
        public static BenutzerlistenFeld[] ListFields(BenutzerlistenTabelle tabelle)
        {
            return ListFields(tabelle, null);
        }

        /// <summary>
        /// Ermittelt die in der Datenbank hinterlegten Felder der angegebenen Tabelle
        /// </summary>
        /// <param name="tabelle">Die Tabelle in der nach Feldern gesucht werden soll</param>
        /// <param name="tableJoin">Tabellenjoin, an den die Felder gebunden werden, oder null</param>
        /// <returns>Felder der angegebenen Tabelle</returns>
        private static BenutzerlistenFeld[] ListFields(BenutzerlistenTabelle tabelle, TableJoin tableJoin)
        {
            List<BenutzerlistenFeld> feldliste = new List<BenutzerlistenFeld>();
            DatenbankfelderTable df = Tables.Datenbankfelder;
            SelectQuery datenbanklistefelder = new SelectQuery();
            // Caching is set on the query object itself; the QueryString of datenbanklistefelder
            // is used below.
            SelectQuery datenbanklistefelder2 = datenbanklistefelder.SQL_Cache().Select(df.All);
            datenbanklistefelder2.From(df).Where(df.TabelleID == tabelle.ID);
            string typeName = df.eTyp.ColumnName;
            string fieldName = df.aFeld.ColumnName;
            string friendlyName = df.aBezeichnung.ColumnName;
            string idName = df.DatenbankfeldID.ColumnName;
            IDataReaderEx feldErsatzLesen = User.Current.Datenbankverbindung.getResultReaderEx(datenbanklistefelder.QueryString);
            try
            {
                while (feldErsatzLesen.Read())
                {
                    // With a join, the fields are created bound to that join; without one, they
                    // are plain fields.
                    BenutzerlistenFeld feld = tableJoin == null ? new BenutzerlistenFeld() : new BoundBenutzerlistenFeld(tableJoin);
                    try
                    {
                        feld.id = feldErsatzLesen.GetInt32(idName);
                        feld.column = GetField(tabelle.Table, feldErsatzLesen.GetString(fieldName));
                        feld.feldTyp = FeldTyp.GetByID(feldErsatzLesen.GetInt32(typeName));
                        feld.friendlyName = feldErsatzLesen.GetString(friendlyName);
                        feldliste.Add(feld);
                    }
                    catch
                    {
                        System.Diagnostics.Trace.WriteLine("Feld '" + feldErsatzLesen.GetString(fieldName) + "' für Tabelle '" + tabelle.Table.TableName + "' nicht mehr definiert!", "Benutzerlisten");
                    }
                }
            }
            finally
            {
                if (feldErsatzLesen != null) feldErsatzLesen.Dispose();
            }
            return feldliste.ToArray();
        }

        /// <summary>
        /// Deutschsprachige, in der Benutzeroberfläche verwendete Bezeichnung.
        /// </summary>
        internal static string GetFriendlyName(BenutzerlistenTabelle Tabelle, TableColumn Spalte)
        {
            // Null input gives an empty string; a missing or failing lookup falls back to the
            // column name.
            if ((Tabelle == null) || (Equals(Spalte, null))) return "";

            string spalte = Spalte.ColumnName;

            try
            {
                DB_Connection Dbc = User.Current.Datenbankverbindung;
                object anzeigeName = Dbc.getScalar("SELECT " +
                    Dbc.Functions.SQL_Cache.ExpressionString +
                    " aBezeichnung FROM datenbankfelder WHERE TabelleID=? AND aFeld=?", new Parameter("TabelleID", Tabelle.ID), new Parameter("aFeld", spalte));

                if (anzeigeName != null)
                {
                    return anzeigeName.ToString();
                }
                else
                {
                    return spalte;
                }
            }
            catch
            {
                return spalte;
            }
        }
    }
}
