using BelegeModul;
using System;
using WindowsControlLibrary.Belege;
using Fenvito.Berichtsgenerator;

namespace WaWi.Berichtsgenerator
{
    public class BoundBenutzerlistenFeld : BenutzerlistenFeld
    {
        private TableJoin tableJoin;
        public BoundBenutzerlistenFeld(TableJoin tableJoin)
        {
            this.tableJoin = tableJoin;
        }
        /// <summary>
        /// Translates a friendly field name into the user's language, as TableJoin.ToString does for
        /// table names.
        /// </summary>
        public static string Übersetzen(string s)
        {
            return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(s);
        }
        public static string SafeName(string s)
        {
            s = s.Replace("ä", "ae");
            s = s.Replace("ö", "oe");
            s = s.Replace("ü", "ue");
            s = s.Replace("ß", "ss");
            // Any character outside ASCII letters and digits becomes "_", so umlauts and ß are
            // spelled out first to keep them readable, e.g. "Größe ä" -> "Groesse_ae".
            s = System.Text.RegularExpressions.Regex.Replace(s, "[^a-zA-Z0-9]", "_");
            return s;
        }
        public BoundBenutzerlistenFeld(TableJoin tableJoin, DatabaseLibrary.Dal.TableColumn col)
        {
            this.tableJoin = tableJoin;
            this.column = col;
            this.friendlyName = col.ColumnName;
        }
        /// <summary>
        /// Returns the alias, so the field shows up as its alias wherever it is rendered as text.
        /// </summary>
        public override string ToString()
        {
            return Alias;
        }
        public TableJoin TableJoin { get { return tableJoin; } }
        public bool UseOldAlias = false;//wird gesetzt wenn man die feldauswahl ettwas veraendert, nützlich wenn man letzes jahr fertige rep. tabellen hat
        public string Alias
        {
            get
            {
                // The default alias is the joined table's alias plus the sanitized friendly name,
                // e.g. "T1" and "Menge netto" give "T1_Menge_netto"; UseOldAlias switches to the
                // column's own alias instead.
                if (!UseOldAlias)
                    return tableJoin.Tabelle.Table.Alias + "_" + SafeName(FriendlyName);
                return Alias2;
            }
        }
        public string Alias2 { get { return TableColumn.Alias; } }
        public string Qualified { get { return TableColumn.QualifiedName; } }
        /// <summary>
        /// Alias with the field name in the user's language, for display only (queries use Alias).
        /// </summary>
        public string AliasÜbersetzt
        {
            get
            {
                if (!UseOldAlias)
                    return tableJoin.Tabelle.Table.Alias + "_" + SafeName(FriendlyNameÜbersetzt);
                return Alias2;
            }
        }
        /// <summary>
        /// "Kürzel.Feld" with the field name in the user's language, for display only.
        /// </summary>
        public string Qualifiedübersetzt { get { return tableJoin.Tabelle.Table.Alias + "." + FriendlyNameÜbersetzt; } }
    }
}
namespace BelegeModul
{
    public class BelegtypDruckparameter
    {
        /// <summary>
        /// Starts with an empty RTF document rather than null.
        /// </summary>
        public string BelegfussRtf = WindowsControlLibrary.Misc.Converter.EmptyRtf;
        public BelegDruckeinstellungen BelegDruckeinstellungen = BelegDruckeinstellungen.Standard;
        public ArtikelDruckAnsicht ArtikelDruckAnsicht = ArtikelDruckAnsicht.UeberschriftArtikelMenge;
        public ArtikelDruckAnsicht ArtikelDruckAnsichtVorbeleg = ArtikelDruckAnsicht.UeberschriftArtikelMenge;
        public string Belegdruckbezeichnung = "";
    }
}
