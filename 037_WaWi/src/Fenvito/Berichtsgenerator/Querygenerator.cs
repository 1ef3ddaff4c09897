/*
 * Builds one SQL SELECT statement from a user report and exposes it through QueryString. The
 * constructor does the work in a fixed order: it optionally fills the report's temporary tables,
 * then appends the select list, the FROM and join part ending in " WHERE", the grouped filter
 * conditions, an optional GROUP BY and an optional ORDER BY. Filter conditions are first grouped
 * per qualified column by BedingungenZusammenfassen, then turned into SQL text by WhereBuilder and
 * GetBedingung, which uses ValueToDBValue for literals. Rel2AbsDate and Abs2RelDate are standalone
 * helpers that convert between relative and absolute dates.
 */
using System;
using System.Data.OleDb;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Fenvito.Dal.Schema;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using SortOrder = System.Windows.Forms.SortOrder;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Berichtsgenerator;
using WaWi.Berichtsgenerator;

namespace Fenvito.Berichtsgenerator
{
	public class Querygenerator
	{
		/// <summary>
		/// The report whose tables, joins and conditions drive every part of the query;
		/// GetPrimaryKey and FromAndWhere read it after the constructor has stored it.
		/// </summary>
		BenutzerReport benutzerreport;
		private List<BoundBenutzerlistenFeld> resultColumns;
		/// <summary>
		/// Collects each temporary table that the constructor filled when flags bit 1 is set; it
		/// stays empty otherwise.
		/// </summary>
		public List<Fenvito.Dal.Schema.TmpTable> UsedTmpTables = new List<Fenvito.Dal.Schema.TmpTable>();

		private List<BoundBenutzerlistenFeld> ResultColumns { get { return resultColumns; } }

		private string query;
		public string QueryString { get { return query; } }

		/// <summary>
		/// Fasst Suchbedingungen komfortabler zusammen, zur leichteren Erstellung der WHERE-Clause
		/// </summary>
		/// <param name="FCC"></param>
		/// <returns></returns>
		public static System.Collections.Hashtable BedingungenZusammenfassen(FilterConditionCollection FCC)
		{
			return Bedingungen_Zusammenfassen(FCC);
		}
		public static System.Collections.Hashtable BedingungenZusammenfassen(List<FilterCondition> FCC)
		{
			return Bedingungen_Zusammenfassen(FCC);
		}
		private static System.Collections.Hashtable Bedingungen_Zusammenfassen(System.Collections.IEnumerable FilterConditionListe)
		{
			System.Collections.Hashtable Ht = new System.Collections.Hashtable();
			foreach (FilterCondition FC in FilterConditionListe)
				if (FC != null && FC.Aktiv && FC.BenutzerlistenFeld != null)
				{
					// The key is the qualified column name, so all conditions on the same column
					// end up in one list, in their original order.
					string Column = FC.BenutzerlistenFeld.Qualified;
					List<FilterCondition> FilterConditions = (List<FilterCondition>)Ht[Column];
					if (FilterConditions == null)
					{
						FilterConditions = new List<FilterCondition>();
						Ht.Add(Column, FilterConditions);
					}
					FilterConditions.Add(FC);
				}
			return Ht;
		}
		/// <summary>
		/// Für statische Abfragen: WHERE-Clause ist mit HT_Bedingungen gefüllt
		/// </summary>
		public static void WhereBuilder(System.Collections.Hashtable BedingungenZusammenfassung, ref StringBuilder sb)
		{
			// No spaces around AND, so groups are joined as ")AND(", which is still valid SQL.
			string sepAnd = "AND";
			string sepOr = " OR ";
			int repAnd = BedingungenZusammenfassung.Values.Count;
			// With no active conditions the clause becomes " WHERE TRUE", so the statement is
			// still complete.
			if (repAnd == 0)
			{
				sb.Append(" TRUE");
				return;
			}

			foreach (List<FilterCondition> FilterConditions in BedingungenZusammenfassung.Values)
			{
				sb.Append("(");

				List<FilterCondition> NotConds = new List<FilterCondition>();
				List<FilterCondition> StdConds = new List<FilterCondition>();
				// Only "or-not" conditions with a non-empty Von are collected into the NOT group.
				// For example, column X with a standard condition c1 and an or-not condition c2
				// gives "(NOT(c2) OR c1)".
				foreach (FilterCondition filterCondition in FilterConditions)
				{
					if (filterCondition.OderNichtVerknüpfung && !string.IsNullOrEmpty(filterCondition.Von))
						NotConds.Add(filterCondition);
					else StdConds.Add(filterCondition);
				}

				int repOr = NotConds.Count;
				if (repOr > 0)
				{
					sb.Append("NOT(");
					foreach (FilterCondition NotCondition in NotConds)
						if (NotCondition.Aktiv)
						{
							sb.Append(GetBedingung(NotCondition));
							if (--repOr > 0)
								sb.Append(sepOr);
						}
					sb.Append(')');
					// The separator goes between the NOT group and the standard conditions only
					// when standard conditions follow.
					if (StdConds.Count > 0) sb.Append(sepOr);
				}

				repOr = StdConds.Count;
				foreach (FilterCondition StdCondition in StdConds)
					if (StdCondition.Aktiv)
					{
						sb.Append(GetBedingung(StdCondition));
						if (--repOr > 0)
							sb.Append(sepOr);
					}
				sb.Append(')');
				if (--repAnd > 0)
					sb.Append(sepAnd);
			}
		}

		/// <summary>
		/// Konstruiert einen SQL-Select von einem Benutzerreport
		/// </summary>
		/// <param name="benutzerreport"></param>
		/// <param name="resultColumns"></param>
		public Querygenerator(BenutzerReport benutzerreport, List<BoundBenutzerlistenFeld> resultColumns, List<string> groupByFields, int sortColumn, SortOrder sortOrder)
			:this(benutzerreport, resultColumns, groupByFields, sortColumn, sortOrder, 0)
		{
		}

		/// <summary>
		/// Konstruiert eine partielle sql-Query aus einem BenutzerReport
		/// </summary>
		/// <param name="benutzerreport"></param>
		/// <param name="resultColumns"></param>
		/// <param name="flags">bitmuster mit 1=Create Tempotable und 2=Von Datenblatt aus</param>
		public Querygenerator(BenutzerReport benutzerreport, List<BoundBenutzerlistenFeld> resultColumns, List<string> groupByFields, int sortColumn, SortOrder sortOrder, int flags)
		{
			this.benutzerreport = benutzerreport;
			this.resultColumns = resultColumns;
			FilterConditionCollection fcc = benutzerreport.Suchbedingungen;

			// Temporary tables are filled from the report's conditions when flags contains bit
			// 1. They are switched to Query mode while the SQL is built.
			if ((flags & 1) == 1)
			{
				TableJoinCollection tjc = benutzerreport.TableJoins;
				for (int i = 0; i < tjc.Count; i++)
					if (tjc[i].Tabelle.IsTemporär)
					{
						Fenvito.Dal.Schema.TmpTable TT = tjc[i].Tabelle.Table as Fenvito.Dal.Schema.TmpTable;
						TT.Create(fcc);
						TT.opmode = Fenvito.Dal.Schema.OpMode.Query;
						UsedTmpTables.Add(TT);
					}

				for (int i = 0; i < UsedTmpTables.Count; i++)
					if (UsedTmpTables[i].opmode != OpMode.Query)
						UsedTmpTables[i].opmode = OpMode.Query;
			}

			// Conditions are grouped before any SQL is appended, because WhereBuilder needs whole
			// groups per column.
			Hashtable HT_Bedingungen = BedingungenZusammenfassen(benutzerreport.Suchbedingungen);
			StringBuilder sb = null;
			// Article reports and reports that ask for unique records get DISTINCT, so duplicate
			// rows from the joins are removed.
			if (benutzerreport.Modul == Modul.Artikel || benutzerreport.EindeutigeDatensätze)
				sb = new StringBuilder("SELECT DISTINCT ");
			else sb = new StringBuilder("SELECT ");

			try
			{
				AppendSelectionFields(sb, resultColumns, (flags & 2) == 2);
				// FromAndWhere ends with " WHERE", so the condition text from WhereBuilder follows
				// it directly after the space.
				sb.Append(' ').Append(FromAndWhere());
				sb.Append(' ');
				WhereBuilder(HT_Bedingungen, ref sb);

				if (groupByFields != null)
					AppendGroupByClause(sb, groupByFields);

				AppendOrderByClause(sb, sortColumn, sortOrder);

				query = sb.ToString();
			}
			finally
			{
				// Runs even if building fails and sets every temporary table in the report back to
				// Design mode, whether or not flags bit 1 was set.
				TableJoinCollection tjc2 = benutzerreport.TableJoins;
				for (int i = 0; i < tjc2.Count; i++)
					if (tjc2[i].Tabelle.IsTemporär)
						(tjc2[i].Tabelle.Table as Fenvito.Dal.Schema.TmpTable).opmode = OpMode.Design;
			}
		}

		private void AppendOrderByClause(StringBuilder sb, int sortColumn, SortOrder sortOrder)
		{
			// sortColumn is used as a column position in ORDER BY; 0 or SortOrder.None leaves the
			// statement unsorted.
			if (sortOrder != SortOrder.None && sortColumn != 0)
				sb.AppendFormat(" ORDER BY {0} {1}", sortColumn, sortOrder == SortOrder.Ascending ? " ASC" : " DESC");
		}
		private void AppendSelectionFields(StringBuilder sb, List<BoundBenutzerlistenFeld> resultColumns, bool ExclPrimaryKey)
		{
			// The primary key alias follows the alias scheme of replacing dots with underscores.
			// For example, "a.ID" becomes "a_ID".
			String PrimKey = GetPrimaryKey();
			string PrimKeyAlias = PrimKey.Replace('.', '_');
			// The key is added unless flags bit 2 is set and columns exist; it is also skipped
			// later if a chosen column already has the key's alias.
			bool AppendPrimaryKey = !ExclPrimaryKey || resultColumns == null || resultColumns.Count == 0;
			foreach (BoundBenutzerlistenFeld boundcol in resultColumns)
			{
                // Enum field types are written as a CASE expression from FeldTypConverter instead
                // of the raw column, so the result shows the enum values.
                if(boundcol.Typ.ID >= FeldTyp.MinEnumType && boundcol.Typ.ID <= FeldTyp.MaxEnumType)
                {
					Type enumType = FeldTypConverter.GetEnumByFeldTyp(boundcol.Typ);
					sb.Append(FeldTypConverter.CreateEnumCase(boundcol, enumType));
                }else sb.Append(boundcol.Qualified);
				sb.Append(" AS ");
				sb.Append(boundcol.Alias);
				sb.Append(",");

				if (boundcol.Alias == PrimKeyAlias) AppendPrimaryKey = false;
			}
			if (AppendPrimaryKey)
			{
				sb.Append(GetPrimaryKey());
				sb.Append(" AS ");
				sb.Append(GetPrimaryKey().Replace('.', '_'));
			}
			else
			{
				// When no key is appended, the comma left after the last column is removed.
				if (sb[sb.Length - 1] == ',')
					sb.Length--;
			}
		}
		private void AppendGroupByClause(StringBuilder sb, List<string> groupByFields)
		{
			if (groupByFields.Count == 0) return;
			sb.Append(" group by ");
			foreach (string gbf in groupByFields)
			{
				// Group fields arrive as aliases, so every underscore is turned back into a dot.
				// For example, "a_Name" becomes "a.Name".
				sb.Append(gbf.Replace('_', '.'));
				sb.Append(",");
			}
			sb.Remove(sb.Length - 1, 1);
		}
		/// <summary>
		/// The origin for relative dates: a relative date stores its offset as the time since the
		/// start of year 1000.
		/// </summary>
		static long ticksYear1000 = new DateTime(1000, 1, 1).Ticks;
		/// <summary>
		/// Wandelt dateRel in ein absolutes Datum um. 
		/// Ist dateBez kein relatives Datum (Jahr ab 1900), so bleibt der Wert unverändert.
		/// </summary>
		/// <param name="dateBasis"></param>
		/// <param name="dateBezug"></param>
		/// <returns></returns>
		public static DateTime Rel2AbsDate(DateTime dateBasis, DateTime dateBezug)
		{
			// A year of 1900 or later marks an absolute date. For example, a relative value ten
			// days past the year-1000 origin yields dateBasis plus ten days.
			if (dateBezug.Year >= 1900) return dateBezug;
			return dateBasis.AddTicks(dateBezug.Ticks - ticksYear1000);
		}
		/// <summary>
		/// Wandelt das absolute Datum dateAbs in ein relatives um, relativ zu dateBasis.
		/// Ist dateBez absoluter Natur, so bleibt der Wert unverändert.
		/// </summary>
		/// <param name="dateBasis"></param>
		/// <param name="dateBezug"></param>
		/// <returns></returns>
		public static DateTime Abs2RelDate(DateTime dateBasis, DateTime dateBezug)
		{
			if (dateBezug.Year < 1900) return dateBezug;
			// The reverse of Rel2AbsDate: the distance from dateBasis is moved onto the year-1000
			// origin. A value ten days after dateBasis gives a date ten days past that origin.
			return dateBezug.AddTicks(ticksYear1000 - dateBasis.Ticks);
		}
		/// <summary>
		/// Turns Von and Bis into SQL literals for date, string, decimal and integer fields. Any
		/// other type throws InvalidOperationException.
		/// </summary>
		public static void ValueToDBValue(FilterCondition bed, out string from, out string to)
		{
			FeldTyp ft = bed.BenutzerlistenFeld.Typ;
			from = "";
			to = "";
			if (ft == FeldTyp.Datum || ft == FeldTyp.DatumEx)
			{
				// For dates and numbers an empty string stands for SQL NULL; otherwise the text is
				// parsed, so text that cannot be parsed throws here.
				from = bed.Von == ""
					? "NULL"
					: DbTools.DateToDBValue(DateTime.Parse(bed.Von));
				to = bed.Bis == ""
					? "NULL"
					: DbTools.DateToDBValue(DateTime.Parse(bed.Bis));
			}
			else if (ft == FeldTyp.String || ft == FeldTyp.StringEx)
			{
				// For strings the marker \NULL means SQL NULL, because an empty string is a valid
				// value. Other values are escaped and wrapped in single quotes.
				from = bed.Von == @"\NULL"
					? "NULL"
					: ("'" + DbTools.Escape(bed.Von) + "'");
				to = bed.Bis == @"\NULL"
					? "NULL"
					: ("'" + DbTools.Escape(bed.Bis) + "'");
			}
			else if (ft == FeldTyp.Decimal || ft == FeldTyp.DecimalEx)
			{
				from = bed.Von == ""
					? "NULL"
					: DbTools.ValueToDBValue(Decimal.Parse(bed.Von));
				to = bed.Bis == ""
					? "NULL"
					: DbTools.ValueToDBValue(decimal.Parse(bed.Bis));
			}
			else if (ft == FeldTyp.Integer || ft == FeldTyp.IntegerEx)
			{
				from = bed.Von == ""
					? "NULL"
					: DbTools.ValueToDBValue(int.Parse(bed.Von));
				to = bed.Bis == ""
					? "NULL"
					: DbTools.ValueToDBValue(int.Parse(bed.Bis));
			}
			else
			{
				throw new InvalidOperationException();
			}
		}
		public static string GetBedingung(FilterCondition bed)
		{
			StringBuilder sb = new StringBuilder();
			FeldTyp ftype = bed.BenutzerlistenFeld.Typ;
			string Field = bed.BenutzerlistenFeld.Qualified;

			// The NOT( opened here is closed at the end of the method, so it wraps whichever
			// branch builds the condition.
			if (bed.NichtVerknüpfung)
				sb.Append("NOT(");

			if (ftype == FeldTyp.Boolean || ftype == FeldTyp.BooleanEx)
			{
				// Boolean fields ignore Von and Bis and test only for a non-zero value.
				sb.AppendFormat("{0}<>0", Field);
			}
			else if (ftype == FeldTyp.Kategorie)
			{
				Kategorie k = new Kategorie(User.Current, int.Parse(bed.Von));
				// On the category table itself the condition covers the whole subtree through the
				// nested-set lft/rgt bounds within the same root; on other tables it compares the
				// stored category ID.
				if (bed.BenutzerlistenFeld.TableJoin.Tabelle.Table.TableName == Fenvito.Dal.Schema.Tables.Kategorien.TableName)
					sb.AppendFormat("{0}.lft>={1} AND {0}.rgt<={2} AND {0}.root={3}",
						bed.BenutzerlistenFeld.TableJoin.Tabelle.Table.Alias, k.Left, k.Right, k.Root);
				else sb.AppendFormat("{0}={1}", Field, k.ID);
			}
			else if ((ftype.ID >= FeldTyp.MinEnumType && ftype.ID <= FeldTyp.MaxEnumType) ||
				(ftype.ID >= FeldTyp.MinObjectType && ftype.ID <= FeldTyp.MaxObjectType) ||
				(ftype.ID >= FeldTyp.MinObjectListType && ftype.ID <= FeldTyp.MaxObjectListType))
			{
				// Enum, object and object-list fields compare an integer ID; an empty Von, or a
				// value that converts to NULL, becomes an IS NULL test.
				string sVal = bed.Von == "" ? null : DbTools.ValueToDBValue(DB_Connection.NullsafeInt(int.Parse(bed.Von)));

				if (sVal == null || sVal.ToUpper() == "NULL")
					sb.AppendFormat("{0} IS NULL", Field);
				else sb.AppendFormat("{0}={1}", Field, sVal);
			}
			else
			{
				string sVal = "";
				string sVal2 = "";
				Querygenerator.ValueToDBValue(bed, out sVal, out sVal2);
				if (bed.ConditionType == ConditionType.WildcardEx)
				{
					// The value is already quoted here. Literal _ and % are escaped first, then
					// the user wildcards ? and * become _ and %. For example, 'A*_' turns into
					// 'A%\_'.
					sVal = sVal.Replace("_", @"\_");
					sVal = sVal.Replace("%", @"\%");
					sVal = sVal.Replace('?', '_');
					sVal = sVal.Replace('*', '%');
					sb.AppendFormat("{0} {1} {2}", Field, User.Current.Datenbankverbindung.Functions.Like_CI.ExpressionString, sVal);
				}
				else if (bed.ConditionType == ConditionType.SoundEx)
				{
					sb.AppendFormat("{0} SOUNDS LIKE {1}", Field, sVal);
				}
				else if (bed.ConditionType == ConditionType.RegEx)
				{
					sb.AppendFormat("{0} REGEXP {1}", Field, sVal);
				}
				else if (bed.ConditionType == ConditionType.Gleich)
				{
					// An equals test against NULL is written as IS NULL, because "= NULL" never
					// matches in SQL.
					if (sVal == "NULL")
						sb.AppendFormat("{0} IS NULL", Field);
					else sb.AppendFormat("{0}={1}", Field, sVal);
				}
				else if (bed.ConditionType == ConditionType.GrößerAls)
				{
					sb.AppendFormat("{0}>{1}", Field, sVal);
				}
				else if (bed.ConditionType == ConditionType.KleinerAls)
				{
					sb.AppendFormat("{0}<{1}", Field, sVal);
				}
				else if (bed.ConditionType == ConditionType.ImBereich)
				{
					// Only the range condition uses the Bis value.
					sb.AppendFormat("{0} BETWEEN {1} AND {2}", Field, sVal, sVal2);
				}
				else throw new FenvitoIllegalOperationException(Sprachtools.Translate("Die Bedingung '{0}' nicht unterstützt.",
						bed.ConditionType.ToString()));
			}
			if (bed.NichtVerknüpfung)
				sb.Append(')');

			return sb.ToString();
		}
		public string GetPrimaryKey()
		{
			// The key comes from the first join entry that has no target table. If there is none,
			// the first entry is used.
			foreach (TableJoin tj in benutzerreport.TableJoins)
				if (tj.JoinTabelle == null)
					return tj.Tabelle.Table.PrimaryKey.QualifiedName;
			return benutzerreport.TableJoins[0].Tabelle.Table.PrimaryKey.QualifiedName;
		}
		private string FromAndWhere()
		{
			int i = 0;
			// At least one entry must have the Disjoint join type; otherwise an exception reports
			// that there is no main table.
			foreach (TableJoin tj in benutzerreport.TableJoins)
			{
				if (tj.JoinType == JoinType.Disjoint)
				{
					++i;
					break;
				}
			}
			if (i == 0)
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Es ist keine Haupttabelle (nicht verknüpfte Tabelle) vorhanden."));

			// Every joined entry needs both a target table and a target column before any SQL is
			// built; a failing ToString only replaces the table name with "?" in the message.
			foreach (TableJoin tj in benutzerreport.TableJoins)
			{
				if (tj.JoinType != JoinType.Disjoint)
				{
					if (tj.JoinTabelle == null)
					{
						string t = null;
						try { t = tj.Tabelle.ToString() + " (" + tj.Tabelle.Table.Alias + ")"; }
						catch { t = "?"; }
						throw new FenvitoIllegalOperationException(
							Sprachtools.Translate("Der Tabelle '" + t + "' wurde ein Verknüpfungstyp, aber kein Verweis auf die Zieltabelle zugewiesen." + '\r' +
							"Geben Sie diese Information auf der Registerkarte 'Tabellen' an."));
					}
					if (tj.JoinColumn == null)
					{
						string t = null;
						try { t = tj.Tabelle.ToString() + " (" + tj.Tabelle.Table.Alias + ")"; }
						catch { t = "?"; }
						throw new FenvitoIllegalOperationException(
							Sprachtools.Translate("Der Tabelle '" + t + "' wurde ein Verknüpfungstyp, aber kein Verweis auf die Zielspalte zugewiesen." + '\r' +
							"Geben Sie diese Information auf der Registerkarte 'Tabellen' an."));
					}
				}
			}

			List<TableJoin> sortedJoins = new List<TableJoin>();
			// Runs one pass per entry. Each pass adds entries without a join column and any entry
			// whose target table is already sorted, so a join is always written after the table it
			// refers to. An entry whose target never gets sorted is left out.
			for (int sortedPos = 0; sortedPos < benutzerreport.TableJoins.Count; sortedPos++)
			{
				foreach (TableJoin Source in benutzerreport.TableJoins)
				{
					if (Source.JoinColumn == null)
					{
						if (!sortedJoins.Contains(Source))
							sortedJoins.Add(Source);
					}
					else
					{
						foreach (TableJoin Target in sortedJoins)
						{
							if (!sortedJoins.Contains(Source) && Target == Source.JoinTabelle)
							{
								sortedJoins.Add(Source);
								break;
							}
						}
					}
				}
			}

			StringBuilder sb = new StringBuilder("FROM (");

			foreach (TableJoin uns in sortedJoins)
			{
				// Only entries without a join column go into the comma-separated FROM list; the
				// final comma is cut off below.
				if (uns.JoinColumn == null)
					sb.AppendFormat("{0} {1},", uns.Tabelle.Table.TableName, uns.Tabelle.Table.Alias);
			}
			sb.Length -= 1;
			sb.Append(") ");
			foreach (TableJoin uns in sortedJoins)
			{
				if (uns.JoinColumn != null)
				{
					string PrimKey;
					// For a reverse link, the join column belongs to the joined table itself, so
					// the ON clause compares it with the target table's primary key instead of its
					// own.
					if (uns.Tabelle.Equals(uns.JoinColumn.Tabelle))
						// bei umgekehrter Verknüpfung: für lft-Verknüpfungen
						PrimKey = uns.JoinTabelle.Tabelle.Table.PrimaryKey.QualifiedName;
					else PrimKey = uns.Tabelle.Table.PrimaryKey.QualifiedName;
					sb.AppendFormat("{0} {1} {2} ON {3}={4} ", 
						uns.JoinType == JoinType.LeftJoin ? "LEFT JOIN" : "JOIN", 
						uns.Tabelle.Table.TableName, uns.Tabelle.Table.Alias, uns.JoinColumn.TableColumn.QualifiedName, PrimKey);
				}
			}
			// The statement is returned ending in " WHERE", and the constructor appends the
			// conditions after it.
			return sb.Append(" WHERE").ToString();
		}
	}
}
