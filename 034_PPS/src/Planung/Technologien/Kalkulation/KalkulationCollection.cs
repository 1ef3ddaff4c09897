/*
 * Loads quantity-tier rows (kalkmengenstaffel) through SQL built by each constructor, always
 * sorted ascending by MengeAb, and holds them in a ZephirDataTable keyed on KalkMengenStaffelID.
 * Each constructor sets either aktCalc or aktCalcEinstellung. That one field then decides which
 * owner every KalkMengenStaffel wrapper receives, whether it comes from the indexers or from the
 * two enumerators. The indexers reach rows by moving the table's cursor. ReLoad swaps in a freshly
 * queried table, and RemoveStaffel deletes through the wrapper and then through the table.
 */
namespace PPS.Planung.Technologien.Kalkulation
{
	using System;
	using System.Collections;
	using DatabaseLibrary;
	using WaWi;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Interfaces;

	using WindowsControlLibrary.Globalization;

	public class KalkulationCollection : WindowsControlLibrary.Interfaces.IKalkulationCollection
	{
		/// <summary>
		/// Replaced as a whole by ReLoad, so a reference obtained earlier through Table keeps
		/// pointing at the previous table.
		/// </summary>
		private ZephirDataTable table;
		/// <summary>
		/// Only one of these two owner fields is set by any constructor. Enumerator and indexers
		/// test aktCalc first, so it wins whenever both are non-null.
		/// </summary>
		private Kalkulation aktCalc;
		private KalkulationsEinstellungen aktCalcEinstellung;

		public int Count { get { return table.RowCount; } }

		public ZephirDataTable Table { get { return table; } }

		public KalkulationCollection(Technologie tech, Kalkulation calc)
		{
			ColumnDescriptor object_column = new ColumnDescriptor("object");
			// Rows are chosen by the technology and by k.baktuell = 1. The calc argument is not
			// part of the filter and only becomes the owner of the returned rows.
			string strSQL = "SELECT ks.* FROM kalkulation k JOIN kalkmengenstaffel ks " +
							"ON k.kalkulationsID = ks.kalkulationsID " +
							"WHERE k.technologieID = " + tech.ID.ToString() +
							" AND k.baktuell = 1 " + "ORDER BY ks.MengeAb ASC";
			this.table = new ZephirDataTable(User.Current.Datenbankverbindung, "KalkMengenStaffel", strSQL, new ColumnDescriptor[] { object_column }, new string[] { "KalkMengenStaffelID" }); ;
			this.aktCalc = calc;
			this.table.AutoInc = true;
		}

		public KalkulationCollection(Technologie tech, Kalkulation calc, bool filterByKalkEinstellungen)
		{
			ColumnDescriptor object_column = new ColumnDescriptor("object");
			string strSQL = "SELECT ks.* FROM kalkulation k JOIN kalkmengenstaffel ks " +
							"ON k.kalkulationsID = ks.kalkulationsID " +
							"WHERE k.technologieID = " + tech.ID.ToString() +
							" AND k.baktuell = 1 " + "ORDER BY ks.MengeAb ASC";
			this.table = new ZephirDataTable(User.Current.Datenbankverbindung, "KalkMengenStaffel", strSQL, new ColumnDescriptor[] { object_column }, new string[] { "KalkMengenStaffelID" }); ;
			this.aktCalc = calc;
			this.table.AutoInc = true;
		}

		/// <summary>
		/// Filters by the calculation's own ID without any baktuell condition, so rows of that
		/// calculation load whatever its flag is.
		/// </summary>
		public KalkulationCollection(Kalkulation calc)
		{
			ColumnDescriptor object_column = new ColumnDescriptor("object");
			string strSQL = "SELECT ks.* FROM Kalkulation k JOIN kalkmengenstaffel ks on k.kalkulationsID = ks.kalkulationsID " +
							"WHERE k.KalkulationsID = " + calc.ID.ToString() + " " + "ORDER BY ks.MengeAb ASC";
			this.table = new ZephirDataTable(User.Current.Datenbankverbindung, "KalkMengenStaffel", strSQL, new ColumnDescriptor[] { object_column }, new string[] { "KalkMengenStaffelID" }); ;
			this.aktCalc = calc;
			this.table.AutoInc = true;
		}

		public KalkulationCollection(KalkulationsEinstellungen kalkeinstellung)
		{
			ColumnDescriptor object_column = new ColumnDescriptor("object");
			// Selects the rows of every TechnologieKalkEinstellung belonging to the setting's
			// technology, not only those of this setting. aktCalc stays null here.
			string strSQL = "SELECT ks.* FROM TechnologieKalkEinstellung tke JOIN kalkmengenstaffel ks " +
							"on tke.TechnologieKalkEinstellungID = ks.TechnologieKalkEinstellungID " +
							"WHERE tke.TechnologieID = " + kalkeinstellung.TechnologieID.ToString() +
							" " + "ORDER BY ks.MengeAb ASC";
			this.table = new ZephirDataTable(User.Current.Datenbankverbindung, "KalkMengenStaffel", strSQL, new ColumnDescriptor[] { object_column }, new string[] { "KalkMengenStaffelID" });
			this.aktCalcEinstellung = kalkeinstellung;
			this.table.AutoInc = true;
		}

		#region IEnumerable Members

		/// <summary>
		/// Each enumerator wraps the table rows into KalkMengenStaffel objects bound to the owner.
		/// With both owner fields null it throws instead of returning an empty enumerator.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			if (this.aktCalc != null) return new CalcEnumerator(this.table, this.aktCalc);
			if (this.aktCalcEinstellung != null) return new CalcEinstellungEnumerator(this.table, this.aktCalcEinstellung);
			throw new System.ArgumentNullException("Es wurde keine gültige Kalkulation und keine gültige Kalkulationseinstellung übergeben.");
		}
		#endregion

        /// <summary>
        /// Parses the text into a position. For example, "2" with Count 3 yields the third row by
        /// MengeAb, while "3" or "x" throws. If neither owner is set, this returns null, unlike the
        /// int indexer, which throws.
        /// </summary>
        public IKalkMengenStaffel this[string indexstring]
        {
            get
            {
                int index;
                if (!int.TryParse(indexstring, out index))
                {
                    throw new System.ArgumentException(Sprachtools.Translate("Der übergebene Index konnte nicht in eine Zahl umgewandelt werden."));
                }
                else
                {
                    if (index < 0 || index > (this.Count - 1))
                        throw new System.IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

                    // Moves the table's current row, which CurrentDataRow then reads. The cursor
                    // stays at this index after the call returns.
                    table.MoveTo(index);
                    ZephirDataRow drow = table.CurrentDataRow;
                    KalkMengenStaffel calc = null;
                    if (this.aktCalc != null) calc = new KalkMengenStaffel(drow, aktCalc);
                    else if (aktCalcEinstellung != null) calc = new KalkMengenStaffel(drow, aktCalcEinstellung);

                    return calc;
                }

            }
        }

        public KalkMengenStaffel this[int index]
        {
            get
            {
                // Valid positions run from 0 to Count - 1. With an empty table, every index
                // throws.
                if (index < 0 || index > (this.Count - 1))
                    throw new System.IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

                table.MoveTo(index);
                ZephirDataRow drow = table.CurrentDataRow;
                if (this.aktCalc != null) return new KalkMengenStaffel(drow, aktCalc);
                if (aktCalcEinstellung != null) return new KalkMengenStaffel(drow, aktCalcEinstellung);
                throw new System.ArgumentNullException("Es wurde keine gültige Kalkulation und keine gültige Kalkulationseinstellung übergeben.");
            }
        }


		/// <summary>
		/// With a Kalkulation owner, the new query filters by both technology and calculation ID
		/// and drops the baktuell condition. Otherwise it takes all setting rows of the technology.
		/// The owner fields remain unchanged.
		/// </summary>
		public void ReLoad(Technologie tech)
		{
			ColumnDescriptor object_column = new ColumnDescriptor("object");

			string strSQL;
			if (this.aktCalc != null)
				strSQL = "SELECT ks.* FROM kalkulation k JOIN kalkmengenstaffel ks " +
							"ON k.kalkulationsID = ks.kalkulationsID " +
							"WHERE k.technologieID = " + tech.ID.ToString() +
							" AND k.KalkulationsID =" + aktCalc.ID.ToString() + " " +
			                "ORDER BY ks.MengeAb ASC";
			else
				strSQL = "SELECT ks.* FROM TechnologieKalkEinstellung tke JOIN kalkmengenstaffel ks " +
							"on tke.TechnologieKalkEinstellungID = ks.TechnologieKalkEinstellungID " +
							"WHERE tke.TechnologieID = " + tech.ID.ToString() +
							" " + "ORDER BY ks.MengeAb ASC";

			this.table = new ZephirDataTable(User.Current.Datenbankverbindung, "KalkMengenStaffel", strSQL, new ColumnDescriptor[] { object_column }, new string[] { "KalkMengenStaffelID" }); ;
			this.table.AutoInc = true;
		}
		public void RemoveStaffel (KalkMengenStaffel ks)
		{
			try
			{
				// The wrapper deletes itself first. If that throws, the row is not removed from
				// the table. Row.Cursor then locates the row to drop from the loaded table.
				ks.Delete();
				this.Table.DeleteRow(ks.Row.Cursor);
			}
			catch (System.ApplicationException appex)
			{
				throw appex;
			}
		}

    }


	/// <summary>
	/// Current creates a new KalkMengenStaffel on every read, so two reads at the same position
	/// return distinct objects sharing one row.
	/// </summary>
	public class CalcEnumerator : ZDT_Enumerator
	{
		private Kalkulation aktKalk;

		public CalcEnumerator(ZephirDataTable zdt, Kalkulation aktKalk) : base (zdt)
		{
			this.aktKalk = aktKalk;
		}

		public override object Current
		{
			get
			{
				return new KalkMengenStaffel((ZephirDataRow) base.Current, this.aktKalk);
			}
		}

	}

	/// <summary>
	/// Mirrors CalcEnumerator, but it binds each row to a calculation setting instead of a
	/// Kalkulation.
	/// </summary>
	public class CalcEinstellungEnumerator : ZDT_Enumerator
	{
		private KalkulationsEinstellungen aktKalkEinstellung;

		public CalcEinstellungEnumerator(ZephirDataTable zdt, KalkulationsEinstellungen aktKalkEinstellung) : base (zdt)
		{
			this.aktKalkEinstellung = aktKalkEinstellung;
		}

		public override object Current
		{
			get
			{
				return new KalkMengenStaffel((ZephirDataRow) base.Current, this.aktKalkEinstellung);
			}
		}

	}
}
