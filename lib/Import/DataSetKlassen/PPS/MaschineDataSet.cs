using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class MaschineDataSet : DataSet
	{
		private readonly MaschineDataTable tMaschine = new MaschineDataTable();

		public MaschineDataSet()
			: base("MaschineDataSet")
		{
			Tables.Add(tMaschine);
		}

		public MaschineDataTable Maschine
		{
			get { return tMaschine; }
		}

		public class MaschineDataTable : ImportTabelle<MaschineRow>
		{
			public MaschineDataTable()
				: base("Maschine", b => new MaschineRow(b))
			{
			}

			public MaschineRow NewMaschineRow()
			{
				return NeueZeile();
			}
		}

		public class MaschineRow : ImportZeile
		{
			internal MaschineRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
