/*
 * Models a temporary table whose real name gets a unique suffix for each instance, while its name
 * and alias depend on opmode. Create gathers the filter conditions on this table and switches
 * their tables to Create mode while the WHERE text is built. It passes one or two WHERE strings to
 * the virtual Create, then sets the tables back to Design mode. Drop removes the suffixed name,
 * and the created flag stops a second build until Drop clears it.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;

using Fenvito.Berichtsgenerator;
using WaWi.Berichtsgenerator;

using DatabaseLibrary;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// Temporary Table
	/// </summary>
	public class TmpTable: Table
	{
		#region constants
		public const string tempKeyword = "TEMPORARY";
		#endregion

		#region private fields
		private bool created = false;
		private OpMode opMode;
		#endregion
		#region protected fields
		protected string internalName="";
		protected string internalAlias="";
		#endregion

		#region constructors and destructors
		public TmpTable(string tableName, string alias)
			: base(tableName, alias)
		{
			// The counter is static and incremented atomically, and it is formatted with at least
			// three hex digits. If tmp_x is the 26th instance, its name is tmp_x_X01A.
			internalName = tableName + "_X" + System.Threading.Interlocked.Increment(ref safeCounter).ToString("X3");
		}
		#endregion
		public override string TableName
		{
			get
			{
				return (opmode == OpMode.Query) ? internalName : tableName;
			}
		}
		#region public properties
		public override string Alias
		{
			get
			{
				return opmode==OpMode.Create? internalAlias: this.alias;
			}
		}
		#endregion

		#region opmode mgmt attribute
		public OpMode opmode
		{
			get { return opMode; }
			set { opMode = value; }
		}
		#endregion
		#region Administration
		/// <summary>
		/// Only Create reads these lists, and only when this table is tmp_belege_an_au.
		/// </summary>
		static int safeCounter = 0;
		internal static List<string> l1 = new List<string>();
		internal static List<string> l2 = new List<string>();
		internal static List<string> lExclude = new List<string>();
		internal static List<string> fields = new List<string>();
		#endregion

		#region methods
		public bool Create(FilterConditionCollection FCC)
		{
			Trace.WriteLine(TableName+ " created="+created.ToString(),"TEMP-TABLE");
			if (created) return true;
			BoundBenutzerlistenFeld query;
			List<FilterCondition> FCL = new List<FilterCondition>();
			try
			{
				// are there filter conditions?
				bool spec = true;
				// The single-WHERE path is used unless a condition on tmp_belege_an_au uses a
				// column listed in fields.
				for (int i = 0; i < FCC.Count; ++i)
				{
					query = FCC[i].BenutzerlistenFeld;
					if (query != null && query.Tabelle.Table.TableName == TableName)
					{
						if (query.Tabelle.Table.TableName == "tmp_belege_an_au" && fields.Contains(query.TableColumn.ColumnName))
						{
							spec = false;
							break;
						}
					}
				}
				StringBuilder sb = new StringBuilder();
				StringBuilder sb2 = new StringBuilder();
				if (spec)
				{
					for (int i = 0; i < FCC.Count; ++i)
					{
						query = FCC[i].BenutzerlistenFeld;
						if (query != null && query.Tabelle.Table.TableName == TableName)
						{
							FCL.Add(FCC[i]);
							TmpTable tTbl = query.TableJoin.Tabelle.Table as TmpTable;
							tTbl.opmode = OpMode.Create;
							tTbl = query.TableColumn.Table as TmpTable;
							if (tTbl.opmode != OpMode.Create)
								tTbl.opmode = OpMode.Create;
						}
					}
					if (FCL.Count > 0)
					{
						var tables = Querygenerator.BedingungenZusammenfassen(FCL);
						Querygenerator.WhereBuilder(tables, ref sb);
						foreach (FilterCondition fc in FCL)
						{
							fc.Aktiv = false;
						}
					}
				}
				else
				{
					//2 queries nacheinander
					for (int i = 0; i < 2; ++i)
					{
						// Each round collects its own slice of conditions, starting at the count
						// before the round. For tmp_belege_an_au, it skips columns in lExclude and
						// the l1 and l2 entries at the round's index, so a condition can be
						// collected twice. Round 0 writes sb and round 1 writes sb2. If l1 or l2
						// holds fewer than two entries, the exception is caught and Create returns
						// false.
						int start = FCL.Count;
						for (int j = 0; j < FCC.Count; ++j)
						{
							query = FCC[j].BenutzerlistenFeld;
							if (query != null && query.Tabelle.Table.TableName == TableName)
							{
								if (query.Tabelle.Table.TableName != "tmp_belege_an_au" || (!lExclude.Contains(query.TableColumn.ColumnName) && query.TableColumn.ColumnName != l1[i] && query.TableColumn.ColumnName != l2[i]))
								{
									FCL.Add(FCC[j]);
									TmpTable tTbl = query.TableJoin.Tabelle.Table as TmpTable;
									tTbl.opmode = OpMode.Create;
									tTbl = query.TableColumn.Table as TmpTable;
									if (tTbl.opmode != OpMode.Create)
										tTbl.opmode = OpMode.Create;
								}
							}
						}
						if (FCL.Count > start)
						{
							var tables = Querygenerator.BedingungenZusammenfassen(FCL.GetRange(start, FCL.Count - start));
							if (i == 0)
								Querygenerator.WhereBuilder(tables, ref sb);
							else
								Querygenerator.WhereBuilder(tables, ref sb2);
						}
					}
					// Every condition on this table is deactivated afterwards, except those on
					// lExclude columns.
					for (int j = 0; j < FCC.Count; ++j)
					{
						query = FCC[j].BenutzerlistenFeld;
						if (query != null && query.Tabelle.Table.TableName == TableName)
						{
							if (!(lExclude.Contains(query.TableColumn.ColumnName)))
							{
								FCC[j].Aktiv = false;
							}
						}
					}
				}
				this.created = Create(Benutzerverwaltung.User.Current.Datenbankverbindung, sb.ToString(), sb2.ToString());
			}
			catch (Exception _ex)
			{
				// Any exception is only traced, so created stays false and is returned.
				Trace.WriteLine(_ex.Message, "TempTable::Create");
			}
			finally
			{
				// Each reset has its own try block. A table that is not a TmpTable yields null
				// from the cast, and this does not stop the other resets.
				if (FCL != null)
				{
					for (int i = 0; i < FCL.Count; ++i)
					{
						query = FCL[i].BenutzerlistenFeld;
						try
						{
							TmpTable tT = query.TableJoin.Tabelle.Table as TmpTable;
							tT.opmode = OpMode.Design;
						}
						catch
						{
						}
						try
						{
							TmpTable tT = query.TableColumn.Table as TmpTable;
							if (tT.opmode != OpMode.Design)
								tT.opmode = OpMode.Design;
						}
						catch { }
					}
				}
			}
			return this.created;
		}
		/// <summary>
		/// This version creates nothing, so Create can only succeed through an override.
		/// </summary>
		protected virtual bool Create(DB_Connection dbConn, string Where, string Where2)
		{
			return false;
		}

		/// <summary>
		/// The DROP runs only on an open connection, but created is cleared either way unless
		/// something throws. Errors are swallowed, and the method always returns true.
		/// </summary>
		public bool Drop()
		{
			if (this.created)
			{
				try
				{
					DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
					dbConn.EnableExceptions();
					if (dbConn.State == ConnectionState.Open)
					{
						dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + this.internalName);
					}
					this.created = false;
				}
				catch
				{
				}
			}
			return true;
		}
		#endregion

	}
}
