using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class TechnologieDataSet : DataSet
	{
		private readonly TechnologieDataTable tTechnologie = new TechnologieDataTable();
		private readonly TechnologiePositionDataTable tTechnologiePosition = new TechnologiePositionDataTable();

		public TechnologieDataSet()
			: base("TechnologieDataSet")
		{
			Tables.Add(tTechnologie);
			Tables.Add(tTechnologiePosition);
		}

		public TechnologieDataTable Technologie
		{
			get { return tTechnologie; }
		}

		public TechnologiePositionDataTable TechnologiePosition
		{
			get { return tTechnologiePosition; }
		}

		public class TechnologieDataTable : ImportTabelle<TechnologieRow>
		{
			public TechnologieDataTable()
				: base("Technologie", b => new TechnologieRow(b))
			{
			}

			public TechnologieRow NewTechnologieRow()
			{
				return NeueZeile();
			}
		}

		public class TechnologieRow : ImportZeile
		{
			internal TechnologieRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class TechnologiePositionDataTable : ImportTabelle<TechnologiePositionRow>
		{
			public TechnologiePositionDataTable()
				: base("TechnologiePosition", b => new TechnologiePositionRow(b))
			{
			}

			public TechnologiePositionRow NewTechnologiePositionRow()
			{
				return NeueZeile();
			}
		}

		public class TechnologiePositionRow : ImportZeile
		{
			internal TechnologiePositionRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
