using System;
using System.Data;

namespace Import.DataSetKlassen.WaWi
{
	/// <summary>
	/// Typed data set of the import: the records read for the tables below.
	/// </summary>
	public class WaWiDataSet : DataSet
	{
		private readonly AnsprechpartnerDataTable tAnsprechpartner = new AnsprechpartnerDataTable();
		private readonly ArtikelDataTable tArtikel = new ArtikelDataTable();
		private readonly ArtikelpreiseDataTable tArtikelpreise = new ArtikelpreiseDataTable();
		private readonly ArtikeltextDataTable tArtikeltext = new ArtikeltextDataTable();
		private readonly BankverbindungenDataTable tBankverbindungen = new BankverbindungenDataTable();
		private readonly BelegeDataTable tBelege = new BelegeDataTable();
		private readonly BelegpositionenDataTable tBelegpositionen = new BelegpositionenDataTable();
		private readonly FolgeartikelDataTable tFolgeartikel = new FolgeartikelDataTable();
		private readonly KatalogartikelDataTable tKatalogartikel = new KatalogartikelDataTable();
		private readonly KatalogartikelStücklistenPositionenDataTable tKatalogartikelStücklistenPositionen = new KatalogartikelStücklistenPositionenDataTable();
		private readonly KatalogartikelpreiseDataTable tKatalogartikelpreise = new KatalogartikelpreiseDataTable();
		private readonly KundeArtikelDataTable tKundeArtikel = new KundeArtikelDataTable();
		private readonly KundenDataTable tKunden = new KundenDataTable();
		private readonly LagerDataTable tLager = new LagerDataTable();
		private readonly LieferantenDataTable tLieferanten = new LieferantenDataTable();
		private readonly ProjekteDataTable tProjekte = new ProjekteDataTable();
		private readonly StücklistenPositionenDataTable tStücklistenPositionen = new StücklistenPositionenDataTable();
		private readonly StücklistenDataTable tStücklisten = new StücklistenDataTable();

		public WaWiDataSet()
			: base("WaWiDataSet")
		{
			Tables.Add(tAnsprechpartner);
			Tables.Add(tArtikel);
			Tables.Add(tArtikelpreise);
			Tables.Add(tArtikeltext);
			Tables.Add(tBankverbindungen);
			Tables.Add(tBelege);
			Tables.Add(tBelegpositionen);
			Tables.Add(tFolgeartikel);
			Tables.Add(tKatalogartikel);
			Tables.Add(tKatalogartikelStücklistenPositionen);
			Tables.Add(tKatalogartikelpreise);
			Tables.Add(tKundeArtikel);
			Tables.Add(tKunden);
			Tables.Add(tLager);
			Tables.Add(tLieferanten);
			Tables.Add(tProjekte);
			Tables.Add(tStücklistenPositionen);
			Tables.Add(tStücklisten);
		}

		public AnsprechpartnerDataTable Ansprechpartner
		{
			get { return tAnsprechpartner; }
		}

		public ArtikelDataTable Artikel
		{
			get { return tArtikel; }
		}

		public ArtikelpreiseDataTable Artikelpreise
		{
			get { return tArtikelpreise; }
		}

		public ArtikeltextDataTable Artikeltext
		{
			get { return tArtikeltext; }
		}

		public BankverbindungenDataTable Bankverbindungen
		{
			get { return tBankverbindungen; }
		}

		public BelegeDataTable Belege
		{
			get { return tBelege; }
		}

		public BelegpositionenDataTable Belegpositionen
		{
			get { return tBelegpositionen; }
		}

		public FolgeartikelDataTable Folgeartikel
		{
			get { return tFolgeartikel; }
		}

		public KatalogartikelDataTable Katalogartikel
		{
			get { return tKatalogartikel; }
		}

		public KatalogartikelStücklistenPositionenDataTable KatalogartikelStücklistenPositionen
		{
			get { return tKatalogartikelStücklistenPositionen; }
		}

		public KatalogartikelpreiseDataTable Katalogartikelpreise
		{
			get { return tKatalogartikelpreise; }
		}

		public KundeArtikelDataTable KundeArtikel
		{
			get { return tKundeArtikel; }
		}

		public KundenDataTable Kunden
		{
			get { return tKunden; }
		}

		public LagerDataTable Lager
		{
			get { return tLager; }
		}

		public LieferantenDataTable Lieferanten
		{
			get { return tLieferanten; }
		}

		public ProjekteDataTable Projekte
		{
			get { return tProjekte; }
		}

		public StücklistenPositionenDataTable StücklistenPositionen
		{
			get { return tStücklistenPositionen; }
		}

		public StücklistenDataTable Stücklisten
		{
			get { return tStücklisten; }
		}

		public class AnsprechpartnerDataTable : ImportTabelle<AnsprechpartnerRow>
		{
			public AnsprechpartnerDataTable()
				: base("Ansprechpartner", b => new AnsprechpartnerRow(b))
			{
			}

			public AnsprechpartnerRow NewAnsprechpartnerRow()
			{
				return NeueZeile();
			}
		}

		public class AnsprechpartnerRow : ImportZeile
		{
			internal AnsprechpartnerRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class ArtikelDataTable : ImportTabelle<ArtikelRow>
		{
			public ArtikelDataTable()
				: base("Artikel", b => new ArtikelRow(b))
			{
			}

			public ArtikelRow NewArtikelRow()
			{
				return NeueZeile();
			}
		}

		public class ArtikelRow : ImportZeile
		{
			internal ArtikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class ArtikelpreiseDataTable : ImportTabelle<ArtikelpreiseRow>
		{
			public ArtikelpreiseDataTable()
				: base("Artikelpreise", b => new ArtikelpreiseRow(b))
			{
			}

			public ArtikelpreiseRow NewArtikelpreiseRow()
			{
				return NeueZeile();
			}
		}

		public class ArtikelpreiseRow : ImportZeile
		{
			internal ArtikelpreiseRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class ArtikeltextDataTable : ImportTabelle<ArtikeltextRow>
		{
			public ArtikeltextDataTable()
				: base("Artikeltext", b => new ArtikeltextRow(b))
			{
			}

			public ArtikeltextRow NewArtikeltextRow()
			{
				return NeueZeile();
			}
		}

		public class ArtikeltextRow : ImportZeile
		{
			internal ArtikeltextRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class BankverbindungenDataTable : ImportTabelle<BankverbindungenRow>
		{
			public BankverbindungenDataTable()
				: base("Bankverbindungen", b => new BankverbindungenRow(b))
			{
			}

			public BankverbindungenRow NewBankverbindungenRow()
			{
				return NeueZeile();
			}
		}

		public class BankverbindungenRow : ImportZeile
		{
			internal BankverbindungenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class BelegeDataTable : ImportTabelle<BelegeRow>
		{
			public BelegeDataTable()
				: base("Belege", b => new BelegeRow(b))
			{
			}

			public BelegeRow NewBelegeRow()
			{
				return NeueZeile();
			}
		}

		public class BelegeRow : ImportZeile
		{
			internal BelegeRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class BelegpositionenDataTable : ImportTabelle<BelegpositionenRow>
		{
			public BelegpositionenDataTable()
				: base("Belegpositionen", b => new BelegpositionenRow(b))
			{
			}

			public BelegpositionenRow NewBelegpositionenRow()
			{
				return NeueZeile();
			}
		}

		public class BelegpositionenRow : ImportZeile
		{
			internal BelegpositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class FolgeartikelDataTable : ImportTabelle<FolgeartikelRow>
		{
			public FolgeartikelDataTable()
				: base("Folgeartikel", b => new FolgeartikelRow(b))
			{
			}

			public FolgeartikelRow NewFolgeartikelRow()
			{
				return NeueZeile();
			}
		}

		public class FolgeartikelRow : ImportZeile
		{
			internal FolgeartikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class KatalogartikelDataTable : ImportTabelle<KatalogartikelRow>
		{
			public KatalogartikelDataTable()
				: base("Katalogartikel", b => new KatalogartikelRow(b))
			{
			}

			public KatalogartikelRow NewKatalogartikelRow()
			{
				return NeueZeile();
			}
		}

		public class KatalogartikelRow : ImportZeile
		{
			internal KatalogartikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class KatalogartikelStücklistenPositionenDataTable : ImportTabelle<KatalogartikelStücklistenPositionenRow>
		{
			public KatalogartikelStücklistenPositionenDataTable()
				: base("KatalogartikelStücklistenPositionen", b => new KatalogartikelStücklistenPositionenRow(b))
			{
			}

			public KatalogartikelStücklistenPositionenRow NewKatalogartikelStücklistenPositionenRow()
			{
				return NeueZeile();
			}
		}

		public class KatalogartikelStücklistenPositionenRow : ImportZeile
		{
			internal KatalogartikelStücklistenPositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class KatalogartikelpreiseDataTable : ImportTabelle<KatalogartikelpreiseRow>
		{
			public KatalogartikelpreiseDataTable()
				: base("Katalogartikelpreise", b => new KatalogartikelpreiseRow(b))
			{
			}

			public KatalogartikelpreiseRow NewKatalogartikelpreiseRow()
			{
				return NeueZeile();
			}
		}

		public class KatalogartikelpreiseRow : ImportZeile
		{
			internal KatalogartikelpreiseRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class KundeArtikelDataTable : ImportTabelle<KundeArtikelRow>
		{
			public KundeArtikelDataTable()
				: base("KundeArtikel", b => new KundeArtikelRow(b))
			{
			}

			public KundeArtikelRow NewKundeArtikelRow()
			{
				return NeueZeile();
			}
		}

		public class KundeArtikelRow : ImportZeile
		{
			internal KundeArtikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class KundenDataTable : ImportTabelle<KundenRow>
		{
			public KundenDataTable()
				: base("Kunden", b => new KundenRow(b))
			{
			}

			public KundenRow NewKundenRow()
			{
				return NeueZeile();
			}
		}

		public class KundenRow : ImportZeile
		{
			internal KundenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class LagerDataTable : ImportTabelle<LagerRow>
		{
			public LagerDataTable()
				: base("Lager", b => new LagerRow(b))
			{
			}

			public LagerRow NewLagerRow()
			{
				return NeueZeile();
			}
		}

		public class LagerRow : ImportZeile
		{
			internal LagerRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class LieferantenDataTable : ImportTabelle<LieferantenRow>
		{
			public LieferantenDataTable()
				: base("Lieferanten", b => new LieferantenRow(b))
			{
			}

			public LieferantenRow NewLieferantenRow()
			{
				return NeueZeile();
			}
		}

		public class LieferantenRow : ImportZeile
		{
			internal LieferantenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class ProjekteDataTable : ImportTabelle<ProjekteRow>
		{
			public ProjekteDataTable()
				: base("Projekte", b => new ProjekteRow(b))
			{
			}

			public ProjekteRow NewProjekteRow()
			{
				return NeueZeile();
			}
		}

		public class ProjekteRow : ImportZeile
		{
			internal ProjekteRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class StücklistenPositionenDataTable : ImportTabelle<StücklistenPositionenRow>
		{
			public StücklistenPositionenDataTable()
				: base("StücklistenPositionen", b => new StücklistenPositionenRow(b))
			{
			}

			public StücklistenPositionenRow NewStücklistenPositionenRow()
			{
				return NeueZeile();
			}
		}

		public class StücklistenPositionenRow : ImportZeile
		{
			internal StücklistenPositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}

		public class StücklistenDataTable : ImportTabelle<StücklistenRow>
		{
			public StücklistenDataTable()
				: base("Stücklisten", b => new StücklistenRow(b))
			{
			}

			public StücklistenRow NewStücklistenRow()
			{
				return NeueZeile();
			}
		}

		public class StücklistenRow : ImportZeile
		{
			internal StücklistenRow(DataRowBuilder builder)
				: base(builder)
			{
			}
		}
	}
}
