using System;
using System.Data;

namespace Import.DataSetKlassen.FiBu
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class FiBuDataSet : DataSet
	{
		private readonly KostenstelleDataTable tKostenstelle = new KostenstelleDataTable();
		private readonly SachkontoDataTable tSachkonto = new SachkontoDataTable();
		private readonly SteuerschlüsselDataTable tSteuerschlüssel = new SteuerschlüsselDataTable();
		private readonly ZahlungsbedingungDataTable tZahlungsbedingung = new ZahlungsbedingungDataTable();
		private readonly BuchungDataTable tBuchung = new BuchungDataTable();

		public FiBuDataSet()
			: base("FiBuDataSet")
		{
			Tables.Add(tKostenstelle);
			Tables.Add(tSachkonto);
			Tables.Add(tSteuerschlüssel);
			Tables.Add(tZahlungsbedingung);
			Tables.Add(tBuchung);
		}

		public KostenstelleDataTable Kostenstelle
		{
			get { return tKostenstelle; }
		}

		public SachkontoDataTable Sachkonto
		{
			get { return tSachkonto; }
		}

		public SteuerschlüsselDataTable Steuerschlüssel
		{
			get { return tSteuerschlüssel; }
		}

		public ZahlungsbedingungDataTable Zahlungsbedingung
		{
			get { return tZahlungsbedingung; }
		}

		public BuchungDataTable Buchung
		{
			get { return tBuchung; }
		}

		public class KostenstelleDataTable : ImportTabelle<KostenstelleRow>
		{
			public KostenstelleDataTable()
				: base("Kostenstelle", b => new KostenstelleRow(b))
			{
			}

			public KostenstelleRow NewKostenstelleRow()
			{
				return NeueZeile();
			}
		}

		public class KostenstelleRow : ImportZeile
		{
			internal KostenstelleRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class SachkontoDataTable : ImportTabelle<SachkontoRow>
		{
			public SachkontoDataTable()
				: base("Sachkonto", b => new SachkontoRow(b))
			{
			}

			public SachkontoRow NewSachkontoRow()
			{
				return NeueZeile();
			}
		}

		public class SachkontoRow : ImportZeile
		{
			internal SachkontoRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class SteuerschlüsselDataTable : ImportTabelle<SteuerschlüsselRow>
		{
			public SteuerschlüsselDataTable()
				: base("Steuerschlüssel", b => new SteuerschlüsselRow(b))
			{
			}

			public SteuerschlüsselRow NewSteuerschlüsselRow()
			{
				return NeueZeile();
			}
		}

		public class SteuerschlüsselRow : ImportZeile
		{
			internal SteuerschlüsselRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class ZahlungsbedingungDataTable : ImportTabelle<ZahlungsbedingungRow>
		{
			public ZahlungsbedingungDataTable()
				: base("Zahlungsbedingung", b => new ZahlungsbedingungRow(b))
			{
			}

			public ZahlungsbedingungRow NewZahlungsbedingungRow()
			{
				return NeueZeile();
			}
		}

		public class ZahlungsbedingungRow : ImportZeile
		{
			internal ZahlungsbedingungRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class BuchungDataTable : ImportTabelle<BuchungRow>
		{
			public BuchungDataTable()
				: base("Buchung", b => new BuchungRow(b))
			{
			}

			public BuchungRow NewBuchungRow()
			{
				return NeueZeile();
			}
		}

		public class BuchungRow : ImportZeile
		{
			internal BuchungRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
