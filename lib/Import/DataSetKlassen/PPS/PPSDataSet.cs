using System;
using System.Data;

namespace Import.DataSetKlassen.PPS
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class PPSDataSet : DataSet
	{
		private readonly WerkzeugDataTable tWerkzeug = new WerkzeugDataTable();
		private readonly MaschineDataTable tMaschine = new MaschineDataTable();
		private readonly ArbeitsgangDataTable tArbeitsgang = new ArbeitsgangDataTable();
		private readonly TechnologieDataTable tTechnologie = new TechnologieDataTable();
		private readonly TechnologiePositionDataTable tTechnologiePosition = new TechnologiePositionDataTable();

		public PPSDataSet()
			: base("PPSDataSet")
		{
			Tables.Add(tWerkzeug);
			Tables.Add(tMaschine);
			Tables.Add(tArbeitsgang);
			Tables.Add(tTechnologie);
			Tables.Add(tTechnologiePosition);
		}

		public WerkzeugDataTable Werkzeug
		{
			get { return tWerkzeug; }
		}

		public MaschineDataTable Maschine
		{
			get { return tMaschine; }
		}

		public ArbeitsgangDataTable Arbeitsgang
		{
			get { return tArbeitsgang; }
		}

		public TechnologieDataTable Technologie
		{
			get { return tTechnologie; }
		}

		public TechnologiePositionDataTable TechnologiePosition
		{
			get { return tTechnologiePosition; }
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
