/*
 * Holds one filter condition of a user report: the filtered field, a comparison type, a from value
 * and a to value with display labels, an active flag and two negation flags. It saves and loads
 * the field, comparison, values and labels as one database row. The field is stored as a join ID
 * plus a field ID and is resolved lazily against the report's table joins. Date values flagged as
 * relative are kept absolute in memory: Prepare converts stored relative dates to absolute ones
 * against today, and GetSaveFields converts them back before saving. GetFilterConditions reads all
 * rows of a report through the reader constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Dal;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using Fenvito.Berichtsgenerator;

namespace WaWi.Berichtsgenerator
{
	public class FilterCondition : ZephirDatenklasse
	{
		private readonly BenutzerReport report;

		/// <summary>
		/// Cached result of the field lookup. filterColumnID and filterJoinTableID are what gets
		/// persisted, and the BenutzerlistenFeld setter keeps them in step with this field.
		/// </summary>
		BoundBenutzerlistenFeld filterColumn = null;
		bool nichtVerknüpfung = false, oderNichtVerknüpfung = false;
		/// <summary>
		/// Mark the From and To dates as relative; Prepare sets them from the loaded values and
		/// GetSaveFields reads them.
		/// </summary>
		bool optBool1 = false, optBool2 = false;
		int filterColumnID = 0, filterJoinTableID = 0;
		private readonly FilterconditionTable table = Tables.Filtercondition;

		public FilterCondition(BenutzerReport Report)
			: base(Report)
		{
			report = Report;
			// Runs after the base constructor, so it sees whatever values and IDs the base has set
			// by then; with no field resolved it does nothing.
			Prepare();
		}

		public FilterCondition(BenutzerReport Report, IDataReaderEx RD, int ID)
			: base(Report, RD, ID)
		{
			report = Report;
			Prepare();
		}

		public BenutzerReport BenutzerReport
		{
			get { return report; }
		}
		private ConditionType conditionType = ConditionType.Gleich;
		public ConditionType ConditionType
		{
			get { return conditionType; }
			set { conditionType = value; }
		}

		public BoundBenutzerlistenFeld BenutzerlistenFeld
		{
			get
			{
				// Looks up the join with the stored ID, then that join's bound field with the
				// stored field ID, and caches the hit. If either is missing it returns null and
				// searches again on the next read.
				if (filterColumn == null && filterJoinTableID != 0)
				{
					TableJoin tj = null;
					foreach (TableJoin t in report.TableJoins)
					{
						if (t != null && t.ID == filterJoinTableID)
						{
							tj = t;
							break;
						}
					}
					if (tj != null)
						foreach (BoundBenutzerlistenFeld f in WaWi.Berichtsgenerator.BenutzerlistenFeld.ListBoundFields(tj))
						{
							if (f != null && f.ID == filterColumnID)
							{
								filterColumn = f;
								break;
							}
						}
				}
				return filterColumn;
			}
			set
			{
				filterColumn = value;
				if (value == null)
				{
					filterColumnID = 0;
					filterJoinTableID = 0;
				}
				else
				{
					filterColumnID = value.ID;
					// Requires the field to carry its join, since both IDs are stored.
					filterJoinTableID = value.TableJoin.ID;
				}
			}
		}

		bool aktiv = true;
		public bool Aktiv
		{
			get { return aktiv; }
			set { aktiv = value; }
		}

		public bool NichtVerknüpfung
		{
			get { return nichtVerknüpfung; }
			set { nichtVerknüpfung = value; }
		}

		public bool OderNichtVerknüpfung
		{
			get { return oderNichtVerknüpfung; }
			set { oderNichtVerknüpfung = value; }
		}

		public bool OptionBool1
		{
			get { return optBool1; }
			set { optBool1 = value; }
		}

		public bool OptionBool2
		{
			get { return optBool2; }
			set { optBool2 = value; }
		}

		private string bezeichnung1 = "";
		public string Bezeichnung1
		{
			get { return bezeichnung1; }
			set { bezeichnung1 = value; }
		}

		private string bezeichnung2 = "";
		public string Bezeichnung2
		{
			get { return bezeichnung2; }
			set { bezeichnung2 = value; }
		}

		private string wert2 = "";
		public string Bis
		{
			get { return wert2; }
			set { wert2 = value; }
		}

		private string wert1 = "";
		public string Von
		{
			get { return wert1; }
			set { wert1 = value; }
		}

		protected override void CreateEntityParameter(EntityParams Parms)
		{
			Parms.Tabelle = Tables.Filtercondition;
			Parms.EntityBezeichnung = "FilterCondition";
			Parms.EntityGeschlecht = Geschlecht.Maskulin;
		}

		/// <summary>
		/// Encodes the condition as signed id plus flag: "or not" sets bit 64 and negation then
		/// flips the sign of the result.
		/// </summary>
		protected override Parameter[] GetSaveFields()
		{
			// Example: ID 3 with or-not and negation becomes 3 | 64 = 67 and then -67. LoadFields
			// reverses this, and the round trip holds only for IDs below 64.
			int CT2Save = ConditionType.ID;

			if (oderNichtVerknüpfung)
				CT2Save = CT2Save | 64;

			if (nichtVerknüpfung)
				CT2Save = -CT2Save;

			// Saving needs the field to be resolved, because its type, ID and join are read here.
			if (this.BenutzerlistenFeld.Typ == FeldTyp.Datum ||
				this.BenutzerlistenFeld.Typ == FeldTyp.DatumEx)
			{
				// These locals shadow the fields, so converting to the stored relative form leaves
				// the absolute in-memory values unchanged; DateTime.Parse reads them in the
				// current culture.
				string wert1 = this.wert1;
				string wert2 = this.wert2;

				if (this.wert1 != "" && optBool1)
				{
					DateTime heute = DateTime.Now;
					heute = Querygenerator.Abs2RelDate(heute.Date, DateTime.Parse(this.wert1));
					wert1 = heute.ToShortDateString();
				}
				if (this.wert2 != "" && optBool2)
				{
					DateTime heute = DateTime.Now;
					heute = Querygenerator.Abs2RelDate(heute.Date, DateTime.Parse(this.wert2));
					wert2 = heute.ToShortDateString();
				}

				return new Parameter[]
				{
					new Parameter(table.aAnzeigeWert1, Bezeichnung1),
					new Parameter(table.aAnzeigeWert2, Bezeichnung2),
					new Parameter(table.aWert1, wert1),
					new Parameter(table.aWert2, wert2),
					new Parameter(table.BenutzerReportID, BenutzerReport),
					new Parameter(table.eConditionType, CT2Save),
					new Parameter(table.FieldID, BenutzerlistenFeld),
					new Parameter(table.TableID, BenutzerlistenFeld.TableJoin),
				};
			}
			else
			{
				return new Parameter[]
				{
					new Parameter(table.aAnzeigeWert1, Bezeichnung1),
					new Parameter(table.aAnzeigeWert2, Bezeichnung2),
					new Parameter(table.aWert1, Von),
					new Parameter(table.aWert2, Bis),
					new Parameter(table.BenutzerReportID, BenutzerReport),
					new Parameter(table.eConditionType, CT2Save),
					new Parameter(table.FieldID, BenutzerlistenFeld),
					new Parameter(table.TableID, BenutzerlistenFeld.TableJoin),
				};
			}
		}

		protected override void LoadFields(IDataReaderEx RD)
		{
			filterColumnID = RD.GetNullsafeInt(table.FieldID.ColumnName);
			filterJoinTableID = RD.GetNullsafeInt(table.TableID.ColumnName);

			Von = RD.GetString(table.aWert1.ColumnName);
			Bis = RD.GetString(table.aWert2.ColumnName);
			Bezeichnung1 = RD.GetString(table.aAnzeigeWert1.ColumnName);
			Bezeichnung2 = RD.GetString(table.aAnzeigeWert2.ColumnName);

			// Example: a stored -67 sets negation and becomes 67; bit 64 is set, so or-not is set,
			// and 67 & 191 leaves condition ID 3.
			int ct = RD.GetInt32(table.eConditionType.ColumnName);

			if (ct < 0)
			{
				NichtVerknüpfung = true;
				ct *= -1;
			}
			else
				NichtVerknüpfung = false;

			if ((ct & 64) == 0)
				oderNichtVerknüpfung = false;
			else
			{
				oderNichtVerknüpfung = true;
				ct = ct & 191;
			}

			ConditionType = ConditionType.GetByID(ct);
		}

		private void Prepare()
		{
			if (this.BenutzerlistenFeld != null)
				if (this.BenutzerlistenFeld.Typ == FeldTyp.Datum ||
					this.BenutzerlistenFeld.Typ == FeldTyp.DatumEx)
				{
					if (wert1 != "")
					{
						DateTime d = DB_Connection.DBStringToDate(wert1);
						// The assignment both records whether the date is relative and tests it.
						// Dates with a year before 1900 count as relative and are converted by
						// Rel2AbsDate against today's date.
						if (optBool1 = (d.Year < 1900))
						{
							DateTime heute = DateTime.Now;
							heute = Querygenerator.Rel2AbsDate(heute.Date, d.Date);
							this.wert1 = heute.ToShortDateString();
						}
						// The display label is replaced by the absolute value, converted or not.
						bezeichnung1 = wert1;
					}
					if (wert2 != "")
					{
						DateTime d = DB_Connection.DBStringToDate(wert2);
						if (optBool2 = (d.Year < 1900))
						{
							DateTime heute = DateTime.Now;
							heute = Querygenerator.Rel2AbsDate(heute.Date, d.Date);
							this.wert2 = heute.ToShortDateString();
						}
						bezeichnung2 = wert2;
					}
				}
		}

		protected override void ValidateBeforeSave()
		{ }

		/// <summary>
		/// Reads every condition of the report ordered by join, field and encoded condition type.
		/// Because negated conditions are stored as negative values, they come before plain ones of
		/// the same field. Each row is passed to the reader constructor with its FilterConditionID.
		/// </summary>
		public static FilterCondition[] GetFilterConditions(BenutzerReport Report)
		{
			List<FilterCondition> l = new List<FilterCondition>();

			FilterconditionTable aQK = Tables.Filtercondition;
			SelectQuery ja = new SelectQuery();
			ja.Select(aQK.All).
				From(aQK).
				Where(aQK.BenutzerReportID == Report.ID).
				OrderBy(aQK.TableID, DatabaseLibrary.Dal.SortOrder.Ascending).
				OrderBy(aQK.FieldID, DatabaseLibrary.Dal.SortOrder.Ascending).
				OrderBy(aQK.eConditionType, DatabaseLibrary.Dal.SortOrder.Ascending);

			using (IDataReaderEx RD = User.Current.Datenbankverbindung.getResultReaderEx(ja.QueryString))
			{
				while (RD.Read())
				{
					FilterCondition j = new FilterCondition(Report, RD, RD.GetInt32(aQK.FilterConditionID.ColumnName));
					l.Add(j);
				}
			}
			return l.ToArray();
		}
	}
}
