using System;
using System.Data;

namespace Import.DataSetKlassen.Stammdaten
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class StammdatenDataSet : DataSet
	{
		private readonly OrtDataTable tOrt = new OrtDataTable();
		private readonly KontaktadressenDataTable tKontaktadressen = new KontaktadressenDataTable();
		private readonly RohstoffpreisDataTable tRohstoffpreis = new RohstoffpreisDataTable();
		private readonly TermineDataTable tTermine = new TermineDataTable();

		public StammdatenDataSet()
			: base("StammdatenDataSet")
		{
			Tables.Add(tOrt);
			Tables.Add(tKontaktadressen);
			Tables.Add(tRohstoffpreis);
			Tables.Add(tTermine);
		}

		public OrtDataTable Ort
		{
			get { return tOrt; }
		}

		public KontaktadressenDataTable Kontaktadressen
		{
			get { return tKontaktadressen; }
		}

		public RohstoffpreisDataTable Rohstoffpreis
		{
			get { return tRohstoffpreis; }
		}

		public TermineDataTable Termine
		{
			get { return tTermine; }
		}

		public class OrtDataTable : ImportTabelle<OrtRow>
		{
			public OrtDataTable()
				: base("Ort", b => new OrtRow(b))
			{
			}

			public OrtRow NewOrtRow()
			{
				return NeueZeile();
			}
		}

		public class OrtRow : ImportZeile
		{
			internal OrtRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class KontaktadressenDataTable : ImportTabelle<KontaktadressenRow>
		{
			public KontaktadressenDataTable()
				: base("Kontaktadressen", b => new KontaktadressenRow(b))
			{
			}

			public KontaktadressenRow NewKontaktadressenRow()
			{
				return NeueZeile();
			}
		}

		public class KontaktadressenRow : ImportZeile
		{
			internal KontaktadressenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class RohstoffpreisDataTable : ImportTabelle<RohstoffpreisRow>
		{
			public RohstoffpreisDataTable()
				: base("Rohstoffpreis", b => new RohstoffpreisRow(b))
			{
			}

			public RohstoffpreisRow NewRohstoffpreisRow()
			{
				return NeueZeile();
			}
		}

		public class RohstoffpreisRow : ImportZeile
		{
			internal RohstoffpreisRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class TermineDataTable : ImportTabelle<TermineRow>
		{
			public TermineDataTable()
				: base("Termine", b => new TermineRow(b))
			{
			}

			public TermineRow NewTermineRow()
			{
				return NeueZeile();
			}
		}

		public class TermineRow : ImportZeile
		{
			internal TermineRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
