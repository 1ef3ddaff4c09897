using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class ArbeitsgangDataSet : DataSet
	{
		private readonly ArbeitsgangDataTable tArbeitsgang = new ArbeitsgangDataTable();

		public ArbeitsgangDataSet()
			: base("ArbeitsgangDataSet")
		{
			Tables.Add(tArbeitsgang);
		}

		public ArbeitsgangDataTable Arbeitsgang
		{
			get { return tArbeitsgang; }
		}

		public class ArbeitsgangDataTable : ImportTabelle<ArbeitsgangRow>
		{
			public ArbeitsgangDataTable()
				: base("Arbeitsgang", b => new ArbeitsgangRow(b))
			{
			}

			public ArbeitsgangRow NewArbeitsgangRow()
			{
				return NeueZeile();
			}
		}

		public class ArbeitsgangRow : ImportZeile
		{
			internal ArbeitsgangRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
