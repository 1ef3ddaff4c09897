using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class WerkzeugDataSet : DataSet
	{
		private readonly WerkzeugDataTable tWerkzeug = new WerkzeugDataTable();

		public WerkzeugDataSet()
			: base("WerkzeugDataSet")
		{
			Tables.Add(tWerkzeug);
		}

		public WerkzeugDataTable Werkzeug
		{
			get { return tWerkzeug; }
		}

		public class WerkzeugDataTable : ImportTabelle<WerkzeugRow>
		{
			public WerkzeugDataTable()
				: base("Werkzeug", b => new WerkzeugRow(b))
			{
			}

			public WerkzeugRow NewWerkzeugRow()
			{
				return NeueZeile();
			}
		}

		public class WerkzeugRow : ImportZeile
		{
			internal WerkzeugRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
