/*
 * Builds the SQL text for a user report from its table joins, search conditions and result
 * columns. The constructor does everything in one pass. It optionally creates temporary tables,
 * then appends the select list, the FROM/JOIN part ending in WHERE, the condition blocks, GROUP BY
 * and ORDER BY, and stores the result for QueryString. BedingungenZusammenfassen first groups the
 * conditions by qualified column. WhereBuilder turns each group into one bracketed block through
 * GetBedingung, which gets its literals from ValueToDBValue. The static date helpers convert
 * between absolute dates and dates stored relative to a year-1000 origin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using SortOrder = System.Windows.Forms.SortOrder;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using Fenvito.Berichtsgenerator;
using DbTools = DatabaseLibrary.DbTools;

namespace WaWi.Berichtsgenerator
{
   public class Querygenerator
   {
      /// <summary>
      /// Origin for relative dates: a relative date is stored as its tick offset from the start of
      /// year 1000.
      /// </summary>
      private static readonly long ticksYear1000 = new DateTime(1000, 1, 1).Ticks;
      private readonly BenutzerReport benutzerreport;
      private readonly List<BoundBenutzerlistenFeld> resultColumns;
      private readonly string query;
      /// <summary>
      /// Holds the temporary tables created when flag bit 1 is set. The field is public, so the
      /// tables stay reachable after construction.
      /// </summary>
      public List<TmpTable> UsedTmpTables = new List<TmpTable>();

      /// <summary>
      /// Flags bit 1 creates temporary tables. Bit 2 leaves out the primary key column unless no
      /// result columns are given.
      /// </summary>
      public Querygenerator(BenutzerReport Benutzerreport, List<BoundBenutzerlistenFeld> ResultColumns, List<string> GroupByFields, int SortColumn, SortOrder SortOrder, int Flags)
      {
         this.resultColumns = ResultColumns;
         this.benutzerreport = Benutzerreport;
         FilterConditionCollection filterConditions = benutzerreport.Suchbedingungen;

         // Bit 1 creates temporary tables, also when bit 2 is set (value 3).
         if ((Flags & 1) == 1)
         {
            // Temporäre Tabellen verwenden
            for (int i = 0; i < benutzerreport.TableJoins.Count; i++)
               if (benutzerreport.TableJoins[i].Tabelle.IsTemporär)
               {
                  // Each temporary table is created with the report's search conditions and
                  // switched to Query mode before the select list is built.
                  TmpTable tmp = benutzerreport.TableJoins[i].Tabelle.Table as TmpTable;
                  tmp.Create(filterConditions);
                  tmp.opmode = OpMode.Query;
                  UsedTmpTables.Add(tmp);
               }
            for (int i = 0; i < UsedTmpTables.Count; i++)
               if (UsedTmpTables[i].opmode != OpMode.Query)
                  UsedTmpTables[i].opmode = OpMode.Query;
         }

         // Groups the active conditions by qualified column. Each group later becomes one
         // bracketed block in WhereBuilder.
         Dictionary<string, List<FilterCondition>> fieldConditions = BedingungenZusammenfassen(benutzerreport.Suchbedingungen);
         StringBuilder sb;

         // Artikel reports and reports flagged for unique records use DISTINCT.
         if (Benutzerreport.Modul == WindowsControlLibrary.Berichtsgenerator.Modul.Artikel || Benutzerreport.EindeutigeDatensätze)
            sb = new StringBuilder("SELECT DISTINCT ");
         else
            sb = new StringBuilder("SELECT ");

         try
         {
            // Bit 2 asks AppendSelectionFields to leave out the primary key. The key is still
            // added when no result columns are given.
            AppendSelectionFields(sb, ResultColumns, (Flags & 2) == 2);
            // FromAndWhere ends with " WHERE", so WhereBuilder must come right after it. These
            // appends follow SQL clause order.
            sb.Append(' ').Append(FromAndWhere()).Append(' ');

            WhereBuilder(fieldConditions, ref sb);
            if (GroupByFields != null)
               AppendGroupByClause(sb, GroupByFields);
            AppendOrderByClause(sb, SortColumn, SortOrder);
            query = sb.ToString();
         }
         finally
         {
            // Every temporary table of the report goes back to Design mode. This happens even when
            // building the query threw, and even when bit 1 was not set.
            for (int i = 0; i < Benutzerreport.TableJoins.Count; i++)
               if (Benutzerreport.TableJoins[i].Tabelle.IsTemporär)
                  (Benutzerreport.TableJoins[i].Tabelle.Table as TmpTable).opmode = OpMode.Design;
         }


      }
      /// <summary>
      /// With flags 0, no temporary tables are created and the primary key column is included.
      /// </summary>
      public Querygenerator(BenutzerReport Benutzerreport, List<BoundBenutzerlistenFeld> ResultColumns, List<string> GroupByFields, int SortColumn, SortOrder SortOrder) : this(Benutzerreport, ResultColumns, GroupByFields, SortColumn, SortOrder, 0)
      {
      }

      private List<BoundBenutzerlistenFeld> ResultColumns
      {
         get
         {
            return this.resultColumns;
         }
      }

      /// <summary>
      /// Complete SQL text, set once in the constructor.
      /// </summary>
      public string QueryString
      {
         get
         {
            return this.query;
         }
      }

      private void AppendGroupByClause(StringBuilder SB, List<string> GroupByFields)
      {
         if (GroupByFields.Count == 0)
            return;
         SB.Append(" GROUP BY ");
         // Each underscore in a field name becomes a dot, then the trailing comma is removed.
         // Example: ["t1_Name","t2_Ort"] gives " GROUP BY t1.Name,t2.Ort".
         foreach (string str in GroupByFields)
            SB.Append(str.Replace('_', '.')).Append(",");
         SB.Remove(SB.Length - 1, 1);
      }


      /// <summary>
      /// Erstellt eine Sortierung mit in das SQL Query
      /// </summary>
      private void AppendOrderByClause(StringBuilder SB, int SortColumn, SortOrder SortOrder)
      {
         // SortColumn is rendered as an ordinal position in the select list, and 0 or
         // SortOrder.None means no ORDER BY. Example: 2 with Descending gives " ORDER BY 2 DESC".
         if (SortOrder == SortOrder.None || SortColumn == 0)
            return;
         SB.Append(string.Format(" ORDER BY {0} {1}", SortColumn, SortOrder == SortOrder.Ascending ? "ASC" : "DESC"));
      }


      /// <summary>
      /// Erstellt die Liste der abzufragenden Felder
      /// </summary>
      private void AppendSelectionFields(StringBuilder SB, List<BoundBenutzerlistenFeld> ResultColumns, bool ExclPrimaryKey)
      {
         // The key alias is the qualified name with the dot turned into an underscore, e.g. a.ID
         // becomes a_ID, which is the form compared with each column alias below.
         string strPrimaryKeyAlias = GetPrimaryKey().Replace('.', '_');
         // flag means the primary key column will be appended. Bit 2 clears it only when there are
         // result columns.
         bool flag = !ExclPrimaryKey || ResultColumns == null || ResultColumns.Count == 0;
         foreach (BoundBenutzerlistenFeld benutzerlistenFeld in ResultColumns)
         {
            // Enum-typed fields are emitted as a CASE expression built from the matching enum
            // type. All other fields are emitted by their qualified column name.
            if (benutzerlistenFeld.Typ.ID >= FeldTyp.MinEnumType && benutzerlistenFeld.Typ.ID <= FeldTyp.MaxEnumType)
            {
               Type enumType = FeldTypConverter.GetEnumByFeldTyp(benutzerlistenFeld.Typ);
               SB.Append(FeldTypConverter.CreateEnumCase(benutzerlistenFeld, enumType));
            }
            else
               SB.Append(benutzerlistenFeld.Qualified);
            SB.Append(" AS ").Append(benutzerlistenFeld.Alias).Append(",");
            // A result column that already is the primary key prevents a second copy from being
            // appended.
            if (benutzerlistenFeld.Alias == strPrimaryKeyAlias)
               flag = false;
         }
         // When appended, the primary key follows the trailing comma of the last field. Otherwise
         // that trailing comma is removed, and an empty list leaves the text unchanged.
         if (flag)
            SB.Append(GetPrimaryKey()).Append(" AS ").Append(GetPrimaryKey().Replace('.', '_'));
         else
         {
            if (SB[SB.Length - 1] != ',')
               return;
            --SB.Length;
         }
      }

      /// <summary>
      /// Erstellt das Hauptquery aus den Haupttabellen und den Joins
      /// </summary>
      private string FromAndWhere()
      {

         //Prüfen, ob eine disjoint Tabelle angegeben wurde
         int iDisjoint = 0;
         // At least one Disjoint entry, a table not joined to another, must exist as the FROM
         // base. The loop stops at the first one found.
         foreach(TableJoin tj in benutzerreport.TableJoins)
         {
            if (tj.JoinType == JoinType.Disjoint)
            {
               iDisjoint++;
               break;
            }
         }
         if (iDisjoint == 0)
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Es ist keine Haupttabelle (nicht verknüpfte Tabelle) vorhanden."));

         //Setup checken
         foreach (TableJoin tableJoin in benutzerreport.TableJoins)
         {
            // Every non-Disjoint entry needs both a target table and a join column. The table name
            // in the message falls back to "?" if it cannot be built.
            if (tableJoin.JoinType != JoinType.Disjoint)
            {
               if (tableJoin.JoinTabelle == null)
               {
                  string strTabelleName;
                  try { strTabelleName = tableJoin.Tabelle.ToString() + " ("+ tableJoin.Tabelle.Table.Alias + ")"; }
                  catch { strTabelleName = "?"; }
                  throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Tabelle '{0}' wurde ein Verknüpfungstyp, aber kein Verweis auf die Zieltabelle zugewiesen.\rGeben Sie diese Information auf der Registerkarte 'Tabellen' an.",strTabelleName));
               }
               if (tableJoin.JoinColumn == null)
               {
                  string strTabelleName;
                  try { strTabelleName = tableJoin.Tabelle + " (" + tableJoin.Tabelle.Table.Alias + ")"; }
                  catch { strTabelleName = "?"; }
                  throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Tabelle '{0}' wurde ein Verknüpfungstyp, aber kein Verweis auf die Zielspalte zugewiesen.\rGeben Sie diese Information auf der Registerkarte 'Tabellen' an.", strTabelleName));
               }
            }
         }

         // Orders the entries so each join comes after the entry it refers to. Entries without a
         // join column are placed first, and each pass adds joins whose target is already placed.
         // Example: [C→B, B→A, A] gives A in pass 1, B in pass 2 and C in pass 3. Entries whose
         // target is never placed are left out.
         List<TableJoin> temp = new List<TableJoin>();
         for (int y = 0; y < benutzerreport.TableJoins.Count; y++)
         {
            foreach (TableJoin tableJoin in benutzerreport.TableJoins)
            {
               if (tableJoin.JoinColumn == null)
               {
                  if (!temp.Contains(tableJoin))
                  {
                     temp.Add(tableJoin);
                  }
               }
               else
               {
                  //Prüfen ob Datasource im Dictionary ist und Datasource+1 noch nicht
                  foreach (TableJoin tjTemp in temp)
                     if ((!temp.Contains(tableJoin)) && (tjTemp == tableJoin.JoinTabelle))
                     {
                        temp.Add(tableJoin);
                        break;
                     }
               }
            }
         }

         // Base tables are listed comma-separated inside parentheses, e.g. "FROM (T1 a,T2 b) ".
         // The last comma is cut off at the next step.
         StringBuilder SB1 = new StringBuilder("FROM (");
         StringBuilder SB2 = new StringBuilder();

         //Haupttabelle in FROM klausel setzen
         foreach (TableJoin f in temp)
            if (f.JoinColumn == null)
               SB1.Append(f.Tabelle.Table.TableName + " " + f.Tabelle.Table.Alias + ",");

         SB1.Length -= 1;
         SB1.Append(") ");

         //Joins erstellen
         foreach (TableJoin temporaer in temp)
         {
            // If the join column belongs to this entry's own table, it is matched to the target's
            // primary key. Otherwise the column lies in the target and is matched to this table's
            // primary key.
            if (temporaer.JoinColumn != null)
            {
               //Verweis- oder Zieltabelle ermitteln
               string strID = (temporaer.Tabelle.ID == temporaer.JoinColumn.Tabelle.ID ? temporaer.JoinTabelle.Tabelle.Table.PrimaryKey.QualifiedName : temporaer.Tabelle.Table.PrimaryKey.QualifiedName);
               // LeftJoin gives LEFT JOIN and every other type a plain JOIN, e.g. "LEFT JOIN T2 b
               // ON b.T1ID=a.ID ".
               SB2.AppendFormat("{0} {1} {2} ON {3}={4} ", temporaer.JoinType == JoinType.LeftJoin ? "LEFT JOIN" : "JOIN", temporaer.Tabelle.Table.TableName, temporaer.Tabelle.Table.Alias, temporaer.JoinColumn.TableColumn.QualifiedName, strID);
            }
         }

         //Where - Anhaengen
         SB2.Append(" WHERE");

         // The result ends in " WHERE", which WhereBuilder completes with condition blocks or "
         // TRUE".
         StringBuilder SB40 = new StringBuilder();
         SB40.Append(SB1.ToString());
         SB40.Append(SB2.ToString());
         return SB40.ToString();
      }



      /// <summary>
      /// Ermittelt den Primary Key aus der Hauptquelle
      /// </summary>
      public string GetPrimaryKey()
      {
        // Takes the first entry without a target table, or else the first entry's key. The
        // constructor uses it for the select list's primary key column.
        foreach (TableJoin tableJoin in this.benutzerreport.TableJoins)
        {
          if (tableJoin.JoinTabelle == null)
            return tableJoin.Tabelle.Table.PrimaryKey.QualifiedName;
        }
        return this.benutzerreport.TableJoins[0].Tabelle.Table.PrimaryKey.QualifiedName;
      }


      ///<summary>
      ///     Wandelt einen Absolutenzeitpunkt in einen relativen Zeitpunkt um.
      ///</summary>
      ///<param name="DateBasis">System.DateTime (Basisdatum)</param>
      ///<param name="DateBezug">System.DateTime(Zeit die umgewandelt wird)</param>
      ///<returns>System.DateTime</returns>
      public static DateTime Abs2RelDate(DateTime DateBasis, DateTime DateBezug)
      {
        // Dates before 1900 are treated as already relative and returned unchanged. Otherwise the
        // offset from DateBasis is moved onto the year-1000 origin: a date five days after
        // DateBasis becomes five days after the origin.
        if (DateBezug.Year < 1900)
          return DateBezug;
        return DateBezug.AddTicks(Querygenerator.ticksYear1000 - DateBasis.Ticks);
      }

      /// <summary>
      /// Fasst die verschiedenen Formulierungen zu einem Benutzerlistenfeld in einem string zusammen
      /// </summary>
      private static Dictionary<string, List<FilterCondition>> Bedingungen_Zusammenfassen(IEnumerable FilterConditionListe)
      {
         Dictionary<string, List<FilterCondition>> dictionary = new Dictionary<string, List<FilterCondition>>();
         foreach (FilterCondition filterCondition in FilterConditionListe)
         {
            // Null, inactive and fieldless conditions are skipped, and the rest are grouped by
            // qualified column. Example: two conditions on a.Name and one on b.Preis give two
            // keys, with lists of two and one.
            if (filterCondition != null && filterCondition.Aktiv && filterCondition.BenutzerlistenFeld != null)
            {
               string qualified = filterCondition.BenutzerlistenFeld.Qualified;
               List<FilterCondition> filterConditionList;
               if (!dictionary.TryGetValue(qualified, out filterConditionList))
               {
                  filterConditionList = new List<FilterCondition>();
                  dictionary.Add(qualified, filterConditionList);
               }
               filterConditionList.Add(filterCondition);
            }
         }
         return dictionary;
      }

      /// <summary>
      /// Typed overloads, so both a FilterConditionCollection and a plain list can be grouped by
      /// the same routine.
      /// </summary>
      public static Dictionary<string, List<FilterCondition>> BedingungenZusammenfassen(FilterConditionCollection FCC)
      {
         return Querygenerator.Bedingungen_Zusammenfassen(FCC);
      }

      public static Dictionary<string, List<FilterCondition>> BedingungenZusammenfassen(List<FilterCondition> FCC)
      {
         return Querygenerator.Bedingungen_Zusammenfassen(FCC);
      }

      /// <summary>
      /// Fügt die vom Benutzer formulierten Suchbedingungen in den SQL-Ausdruck ein
      /// </summary>
      public static string GetBedingung(FilterCondition FCond)
      {
         StringBuilder SB = new StringBuilder();
         FeldTyp typ = FCond.BenutzerlistenFeld.Typ;
         string strQualified = FCond.BenutzerlistenFeld.Qualified;

         // A negated condition is wrapped in NOT( ... ), and the bracket is closed at the end of
         // the method.
         if (FCond.NichtVerknüpfung)
            SB.Append("NOT(");
         if (typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Boolean || typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.BooleanEx)
         {
            // Booleans test for any nonzero value. The false case is covered by negation.
            SB.Append(strQualified + "<>0");
         }
         else if (typ == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Kategorie)
         {
            // Von holds the category ID and is parsed as an int.
            Kategorie kategorie = new Kategorie(User.Current, int.Parse(FCond.Von));
            // On the category table itself, the nested-set bounds select the category plus every
            // row whose lft and rgt lie inside its range within the same root. On other tables the
            // ID is compared directly.
            if (FCond.BenutzerlistenFeld.TableJoin.Tabelle.Table.TableName == Fenvito.Dal.Schema.Tables.Kategorien.TableName)
               SB.AppendFormat("{0}.lft>={1} AND {0}.rgt<={2} AND {0}.root={3}", FCond.BenutzerlistenFeld.TableJoin.Tabelle.Table.Alias, kategorie.Left, kategorie.Right, kategorie.Root);
            else
               SB.Append(string.Format("{0}={1}", strQualified, kategorie.ID));
         }
         else if (typ.ID >= FeldTyp.MinEnumType && typ.ID <= FeldTyp.MaxEnumType || (typ.ID >= FeldTyp.MinObjectType && typ.ID <= FeldTyp.MaxObjectType || (typ.ID >= FeldTyp.MinObjectListType && typ.ID <= FeldTyp.MaxObjectListType)))
         {
            // For enum, object and object-list fields, an empty Von or the text NULL gives IS
            // NULL. Otherwise only an integer Von adds a comparison.
            if (FCond.Von == "" || FCond.Von.ToUpper() == "NULL")
               SB.Append(strQualified + " IS NULL");
            else
            {
               int result;
               if (int.TryParse(FCond.Von, out result))
               {
                  // Non-enum IDs pass through NullsafeInt before conversion. A converted text of
                  // NULL turns the condition into IS NULL.
                  string str = (typ.ID < FeldTyp.MinEnumType || typ.ID > FeldTyp.MaxEnumType ? DbTools.ValueToDBValue(DatabaseLibrary.DB_Connection.NullsafeInt(result)) : DbTools.ValueToDBValue(result));

                  if(str.ToUpper()=="NULL")
                      SB.Append(strQualified + " IS NULL");
                  else if(FCond.BenutzerlistenFeld.FriendlyName == "Belegtyp")
                  {
                     // For the Belegtyp field, two specific values are matched together with a
                     // second code in an IN list, and 0 becomes IS NULL.
                     if(str=="-1073741815")
                        SB.Append(string.Format("{0} IN({1},{2})",strQualified,1073741833, str));
                     else if (str == "-2147483639")
                        SB.Append(string.Format("{0} IN({1},{2})", strQualified, 9, str));
                     else if (str == "0")
                        SB.Append(strQualified + " IS NULL");
                     else
                        SB.Append(strQualified+ "="+ str);
                  }
                  else
                     SB.Append(strQualified + "=" + str);
               }
            }
         }
         else
         {
            string From;
            string To;
            // Other types get their literals, already quoted or set to NULL, from ValueToDBValue.
            ValueToDBValue(FCond, out From, out To);
            bool useLike = false;
            // For dateAusgang with only a start value, a % is inserted before the closing quote
            // and LIKE is used, so values beginning with it match. With both values, the range is
            // widened to span the whole start and end day.
            if(FCond.BenutzerlistenFeld.Qualified.Contains("dateAusgang"))
            {
               if(To=="NULL" && From != "NULL")
               {
                  useLike = true;
                  From = From.Insert(From.Length-1, "%");
               }
               else if(From != "NULL" && To !="NULL")
               {
                  From = From.Insert(From.Length - 1, " 00:00:00");
                  To = To.Insert(To.Length - 1, " 23:59:59");
               }
            }

            // For wildcard search, literal _ and % are escaped first, except a % just added for
            // dateAusgang. Then ? becomes _ and * becomes %. Example: 'A*_1?' becomes 'A%\_1_'. An
            // unlisted condition type throws.
            if (FCond.ConditionType == ConditionType.WildcardEx)
            {
               From = From.Replace("_", "\\_");
               if(!useLike)From = From.Replace("%", "\\%");
               From = From.Replace('?', '_');
               From = From.Replace('*', '%');
               SB.Append(string.Format("{0} {1} {2}", strQualified, User.Current.Datenbankverbindung.Functions.Like_CI, From));
            }
            else if (FCond.ConditionType == ConditionType.SoundEx)
               SB.Append(strQualified + " SOUNDS LIKE " + From);
            else if (FCond.ConditionType == ConditionType.RegEx)
               SB.Append(strQualified + " REGEXP " + From);
            else if (FCond.ConditionType == ConditionType.Gleich)
            {
               // A NULL literal is written as IS NULL, since = NULL matches no row in SQL.
               if (From.ToUpper() == "NULL")
                  SB.Append(strQualified + " IS NULL");
               else
                  SB.Append(strQualified + (useLike ? " LIKE " : "=") + From);
            }
            else if (FCond.ConditionType == ConditionType.GrößerAls)
               SB.Append(strQualified + ">" + From);
            else if (FCond.ConditionType == ConditionType.KleinerAls)
               SB.Append(strQualified + "<" + From);
            else if (FCond.ConditionType == ConditionType.ImBereich)
               SB.Append(strQualified + " BETWEEN " + From + " AND " + To);
            else
               throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Bedingung '{0}' nicht unterstützt.", FCond.ConditionType.ToString()));
         }
         if (FCond.NichtVerknüpfung)
            SB.Append(')');
         return SB.ToString();
      }

      /// <summary>
      ///     Wandelt einen relativen Zeitpunkt in einen absoluten um.
      /// </summary>
      /// <param name="DateBasis">System.DateTime(Basisdatum)</param>
      /// <param name="DateBezug">System.DateTime(Zeit die umgewandelt wird)</param>
      /// <returns>System.DateTime</returns>
      public static DateTime Rel2AbsDate(DateTime DateBasis, DateTime DateBezug)
      {
        // Dates from 1900 on are already absolute. Otherwise the offset from the year-1000 origin
        // is added to DateBasis, which reverses Abs2RelDate.
        if (DateBezug.Year >= 1900)
          return DateBezug;
        return DateBasis.AddTicks(DateBezug.Ticks - Querygenerator.ticksYear1000);
      }

      /// <summary>
      /// Formt den Von/Bis Wert zu zur SQL Wert auf Grundlage der SQL Engine um
      /// </summary>
      /// <param name="From">Ausgabe: von-Wert</param>
      /// <param name="To">Ausgabe: bis-Wert</param>
      public static void ValueToDBValue(FilterCondition Bed, out string From, out string To)
      {
         // Both outputs start empty and are filled per field type. Any other type throws
         // InvalidOperationException.
         FeldTyp FT = Bed.BenutzerlistenFeld.Typ;
         From = "";
         To = "";
         if (FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Datum || FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.DatumEx)
         {
            // For dates, empty or null input becomes NULL. Otherwise the parsed date is rendered
            // by DbTools.
            From = Bed.Von == "" || Bed.Von == null ? "NULL" : DbTools.DateToDBValue(DatabaseLibrary.DB_Connection.DBStringToDate(Bed.Von));
            To = Bed.Bis == "" || Bed.Bis == null ? "NULL" : DbTools.DateToDBValue(DatabaseLibrary.DB_Connection.DBStringToDate(Bed.Bis));
         }
         else if (FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.String || FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.StringEx)
         {
            // For strings, the text \NULL stands for SQL NULL and anything else is escaped and
            // quoted. An empty value therefore becomes '' rather than NULL.
            From = Bed.Von == "\\NULL" ? "NULL" : "'" + DatabaseLibrary.DbTools.Escape(Bed.Von) + "'";
            To = Bed.Bis == "\\NULL" ? "NULL" : "'" + DatabaseLibrary.DbTools.Escape(Bed.Bis) + "'";
         }
         else if (FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Decimal || FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.DecimalEx)
         {
            // For numbers, empty input becomes NULL. Other text is parsed and throws
            // FormatException if it is not a number.
            From = Bed.Von == "" ? "NULL" : DbTools.ValueToDBValue(decimal.Parse(Bed.Von));
            To = Bed.Bis == "" ? "NULL" : DbTools.ValueToDBValue(decimal.Parse(Bed.Bis));
         }
         else if (FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.Integer || FT == WindowsControlLibrary.Berichtsgenerator.FeldTyp.IntegerEx)
         {
            From = (Bed.Von == "" ? "NULL" : DbTools.ValueToDBValue(int.Parse(Bed.Von)));
            To = (Bed.Bis == "" ? "NULL" : DbTools.ValueToDBValue(int.Parse(Bed.Bis)));
        }
         else
            throw new System.InvalidOperationException();
      }

      public static void WhereBuilder(Dictionary<string, List<FilterCondition>> BedingungenZusammenfassung,
         ref StringBuilder SB)
      {
         string andOperator = "AND ";
         string orOperator = " OR ";
         int bracketLevel = 0;
         int blockCount = BedingungenZusammenfassung.Values.Count;
         // With no conditions, " TRUE" completes the trailing WHERE.
         if (blockCount == 0)
         {
            SB.Append(" TRUE");
            return;
         }

         // Each column group becomes one bracketed block, and blocks are joined with AND.
         foreach (List<FilterCondition> filterConditions in BedingungenZusammenfassung.Values)
         {
            SB.Append("(");
            bracketLevel++;
            // Conditions are split into OR-NOT, AND-NOT and plain lists. A NOT flag with an empty
            // Von counts as plain.
            List<FilterCondition> andNotList = new List<FilterCondition>();
            List<FilterCondition> orNotList = new List<FilterCondition>();
            List<FilterCondition> normalList = new List<FilterCondition>();
            foreach (FilterCondition filterCondition in filterConditions)
               if (filterCondition.Aktiv)
               {
                  if (filterCondition.OderNichtVerknüpfung && !string.IsNullOrEmpty(filterCondition.Von))
                     orNotList.Add(filterCondition);
                  else if (filterCondition.NichtVerknüpfung && !string.IsNullOrEmpty(filterCondition.Von))
                     andNotList.Add(filterCondition);
                  else
                     normalList.Add(filterCondition);
               }

            // OR-NOT conditions are joined with OR inside one NOT( ... ), followed by OR if other
            // conditions come after.
            int count = orNotList.Count;
            if (count > 0)
            {
               SB.Append("NOT(");
               bracketLevel++;
               foreach (FilterCondition filterCondition in orNotList)
               {
                  if (filterCondition.Aktiv)
                  {
                     SB.Append(Querygenerator.GetBedingung(filterCondition));
                     if ((count = count - 1) > 0)
                        SB.Append(orOperator);
                  }
               }
               SB.Append(')');
               bracketLevel--;
               if (normalList.Count > 0 || andNotList.Count > 0)
                  SB.Append(orOperator);
            }
            // AND-NOT conditions are joined with AND, and GetBedingung wraps each in its own NOT.
            // If plain conditions follow, AND and a new bracket are opened for them.
            count = andNotList.Count;
            if (count > 0)
            {
               foreach (FilterCondition filterCondition in andNotList)
               {
                  if (filterCondition.Aktiv)
                  {
                     SB.Append(Querygenerator.GetBedingung(filterCondition));
                     if ((count = count - 1) > 0)
                        SB.Append(andOperator);
                  }
               }
               if (normalList.Count > 0)
               {
                  SB.Append(andOperator).Append('(');
                  bracketLevel++;
               }
            }

            // Plain conditions are joined with OR. Example: OR-NOT x, AND-NOT y and plain z, w
            // give "(NOT(x) OR NOT(y)AND (z OR w))".
            count = normalList.Count;
            foreach (FilterCondition filterCondition in normalList)
            {
               if (filterCondition.Aktiv)
               {
                  SB.Append(Querygenerator.GetBedingung(filterCondition));
                  if ((count = count - 1) > 0)
                     SB.Append(orOperator);
               }
            }
            // Closes every bracket opened for this block, so bracketLevel is back at 0 before the
            // next block.
            while (bracketLevel > 0)
            {
               SB.Append(')');
               bracketLevel--;
            }
            if ((blockCount = blockCount - 1) > 0)
               SB.Append(andOperator);
         }
      }
   }
}
