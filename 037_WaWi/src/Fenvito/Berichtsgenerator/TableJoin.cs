/*
 * Represents one table of a report definition: a table under an alias, optionally joined to
 * another entry of the same report through a join type and a join column, and stored as a row of
 * the tablejoin table. GetJoinsFürBericht reads all rows of a report. LoadFields resolves the
 * table by name but keeps the join partner and the join column only as IDs. The JoinTabelle and
 * JoinColumn getters turn those IDs into objects on first access, and ValidateBeforeSave and
 * GetSaveFields read through these getters.
 */
using WindowsControlLibrary.Base.Helper;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;

using Fenvito.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Berichtsgenerator
{
	public class TableJoin : FenvitoDatenklasse
	{
		#region Felder
		private TablejoinTable			table = Tables.Tablejoin;
		private BenutzerReport			suchvoreinstellungen;
		private JoinType				joinType = JoinType.Disjoint;
		private BoundBenutzerlistenFeld	joinColumn;
		private BenutzerlistenTabelle	tabelle;
		private TableJoin				joinTable;
		/// <summary>
		/// IDs loaded from the row or kept in step by the setters; a value of 0 makes the getters
		/// return the cached object without searching.
		/// </summary>
		private int						joinTableID;
		private int						joinColumnID;
		public int						Level = -1;
		public string					Tag = "";
		#endregion

		#region Eigenschaften
		public JoinType JoinType
		{
			get { return joinType; }
			set
			{
				if(value == null)
					throw new ArgumentNullException(Sprachtools.Translate("Bitte eine Verknüpfungsart festlegen"));
				joinType = value;
			}
		}
		public BenutzerlistenTabelle Tabelle
		{
			get { return tabelle; }
			set
			{
				if (value == null)
					throw new ArgumentNullException(Sprachtools.Translate("Bitte eine Tabelle festlegen"));
				tabelle = value;
			}
		}
		public TableJoin JoinTabelle
		{
			get
			{
				// The partner is resolved on first access rather than in LoadFields, because
				// GetJoinsFürBericht builds the joins one by one and a referenced join may not
				// exist yet. If no join has the ID, null is returned and the search repeats on the
				// next call.
				if (this.joinTable == null && joinTableID != 0)
				{
					foreach (TableJoin join in suchvoreinstellungen.TableJoins)
						if (join.ID == joinTableID)
						{
							joinTable = join;
							break;
						}
				}
				return joinTable;
			}
			set
			{
				// Only the same instance is rejected, so another TableJoin over the same table
				// with a different alias is allowed.
				if(value == this)
					throw new ArgumentException(Sprachtools.Translate("Tabelle darf nicht mit sich selbst mit gleichem Alias verjoint werden"));
				this.joinTable = value;
				joinTableID = DatensatzToolkit.GetNullSafeID(value);
			}
		}
		public BoundBenutzerlistenFeld JoinColumn
		{
			get
			{
				// The column may belong to this table or to the join partner, so both field lists
				// are searched; if both contain the ID, the partner's field wins because its loop
				// runs second.
				if (this.joinColumn == null && this.joinColumnID != 0)
				{
					foreach (BoundBenutzerlistenFeld @field in BenutzerlistenFeld.ListBoundFields(this))
						if (@field.ID == joinColumnID)
						{
							joinColumn = @field;
							break;
						}
					if(this.JoinTabelle != null)
					{
						foreach (BoundBenutzerlistenFeld @field in BenutzerlistenFeld.ListBoundFields(JoinTabelle))
							if (@field.ID == joinColumnID)
							{
								joinColumn = @field;
								break;
							}
					}
				}
				return joinColumn;
			}
			set
			{
				this.joinColumn = value;
				joinColumnID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		#endregion

		#region Konstruktoren
		public TableJoin(BenutzerReport suchvoreinstellungen) : base(suchvoreinstellungen)
		{
			this.suchvoreinstellungen = suchvoreinstellungen;
		}
		/// <summary>
		/// Lädt die Felder eines Datensatzes aus DataReader
		/// </summary>
		public TableJoin(BenutzerReport suchvoreinstellungen, IDataReaderEx rd, int id) : base(suchvoreinstellungen, rd, id)
		{
			this.suchvoreinstellungen = suchvoreinstellungen;
		}

		/// <summary>
		/// Liefert alle Joins einer Suchvoreinstellung
		/// </summary>
		public static TableJoin[] GetJoinsFürBericht(BenutzerReport bericht)
		{
			ArrayList result = new ArrayList();
			TablejoinTable tbl = Tables.Tablejoin;
			SelectQuery query = new SelectQuery();
			query.Select(tbl.All);
			query.From(tbl);
			// Only rows of this report are read, and the array keeps reader order.
			query.Where(tbl.BenutzerReportID == bericht.ID);
			using(IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query.QueryString))
			{
				while(rd.Read())
				{
					TableJoin join = new TableJoin(bericht, rd, rd.GetInt32(Tables.Tablejoin.TableJoinID.ColumnName));
					result.Add(join);
				}
			}
			return (TableJoin[])result.ToArray(typeof(TableJoin));
		}

		#endregion

		#region Methoden

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Tablejoin;
			parms.EntityBezeichnung = "Tablejoin";
			parms.EntityGeschlecht = Geschlecht.Maennlich;
		}
		/// <summary>
		/// Liefert die zu speichernden Felder
		/// </summary>
		protected override Parameter[] GetSaveFields()
		{
			// These values are read through the JoinType, JoinColumn and JoinTabelle properties so
			// that lazily stored IDs are resolved first; tabelle must be set, or reading its alias
			// throws.
			return new Parameter[]{
				new Parameter(table.aAlias, tabelle.Table.Alias),
				new Parameter(table.TabelleID, tabelle.ID),
				new Parameter(table.eJoinType, this.JoinType),
				new Parameter(table.JoinColumnID, this.JoinColumn),
				new Parameter(table.JoinTableID, this.JoinTabelle),
				new Parameter(table.BenutzerReportID, suchvoreinstellungen)
			};
		}

		protected override void ValidateBeforeSave()
		{
			// Both lines require column and partner to be set exactly when the type is not
			// Disjoint. Example: Disjoint with no column gives true == false, which passes; a
			// non-Disjoint type with a column but no partner gives true == true on the second line
			// and throws.
			if((JoinColumn == null) == (JoinType != Berichtsgenerator.JoinType.Disjoint) ||
				(JoinTabelle == null) == (JoinType != Berichtsgenerator.JoinType.Disjoint))
			{
				throw new FenvitoIllegalOperationException(Sprachtools.Translate("Wenn eine Verknüpfung angeben wurde, müssen Sie Tabelle und Feld für die Verknüpfung auswählen."));
			}
		}

		/// <summary>
		/// Überschreibbare Methode, mit deren Hilfe in abgeleiteten Klassen zusätzliche Felder
		/// aus dem DataReader gelesedn werden können.
		/// </summary>
		protected override void LoadFields(IDataReaderEx rd)
		{
			// The row stores the table only by ID, so its name is looked up and mapped to the
			// static field of that name with underscores removed, matched ignoring case. Example:
			// tmp_a_b looks for field tmpab on TmpTables, and a_b looks for ab on Tables.
			int tblID = rd.GetInt32(table.TabelleID.ColumnName);
			string alias = rd.GetString(table.aAlias.ColumnName);
			TabelleTable tbl = Tables.Tabelle;
			SelectQuery query = new SelectQuery();
			query.Select(tbl.aTabellenName);
			query.SQL_Cache();
			query.From(tbl);
			query.Where(tbl.TabelleID == tblID);
			string tableName = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(query.QueryString);
			System.Reflection.FieldInfo tableInfo;
			if(tableName.StartsWith("tmp_"))
				tableInfo = typeof(TmpTables).GetField(tableName.Replace("_", ""), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
			else
				tableInfo = typeof(Tables).GetField(tableName.Replace("_", ""), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
			// If no field matched, tableInfo is null and loading throws here.
			tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(tableInfo.GetValue(null) as Table).CreateAlias(alias);
			
			this.joinType = Berichtsgenerator.JoinType.GetByID(rd.GetInt32(table.eJoinType.ColumnName));
			joinColumnID = rd.GetNullsafeInt(table.JoinColumnID.ColumnName);
			joinTableID = rd.GetNullsafeInt(table.JoinTableID.ColumnName);
		}		
		#endregion

		#region Properties

		#endregion

		#region Objekt - Methoden
		public override string ToString()
		{
			return Tabelle.FriendlyName + " (" + Tabelle.Table.Alias + ")";
		}
		/// <summary>
		/// Columns are matched by name, ignoring case, among the fields bound to this join; when
		/// none matches, a new field for this join and column is returned instead of null.
		/// </summary>
		public BoundBenutzerlistenFeld GetBoundBenutzerlistenFeld(TableColumn col)
		{
			foreach (BoundBenutzerlistenFeld @field in BenutzerlistenFeld.ListBoundFields(this))
				if(string.Compare(field.TableColumn.ColumnName, col.ColumnName, true) == 0)
					return field;
			return new BoundBenutzerlistenFeld(this, col);
		}
		#endregion
	}
}
