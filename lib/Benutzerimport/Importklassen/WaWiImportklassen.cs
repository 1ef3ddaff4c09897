using System;
using System.Collections;
using System.Data;
using Benutzerimport.Base;
using Import.DataSetKlassen.WaWi;
using Import.ImportFactorys.WaWi;

namespace Benutzerimport.Importklassen
{
	/// <summary>
	/// Gemeinsamer Teil der WaWi-Importe des ASCII-Imports: sammelt die Datensätze der Transferdatei in einer Tabelle des
	/// WaWiDataSet (Spalte = ZielIndex der Zuordnung, wie ZephirSpalten sie nennt) und übergibt sie beim Speichern
	/// dem WaWi-Import (Import.ImportFactorys.WaWi.WaWiImport). Die Zahlenfelder werden wie in den übrigen Importklassen
	/// (OrtImport) umgesetzt: leer oder unlesbar wird 0, Dezimalzahlen in ganzzahligen Feldern werden gerundet.
	/// </summary>
	public abstract class WaWiTabellenImport : Basis
	{
		protected readonly WaWiDataSet wawiDS = new WaWiDataSet();

		protected WaWiTabellenImport(Profil profil)
			: base(profil, true)
		{
		}

		/// <summary>
		/// Die Tabelle des WaWiDataSet, in die dieser Import sammelt.
		/// </summary>
		protected abstract DataTable Tabelle { get; }

		public override void DatensatzAnDataTableÜbergeben(ArrayList datensatz)
		{
			DataRow zeile = Tabelle.NewRow();
			foreach (FeldinhaltUndIndex f in datensatz)
				if (Tabelle.Columns.Count >= f.ZielIndex + 1)
				{
					string inhalt;
					string typ = Tabelle.Columns[f.ZielIndex].DataType.Name;
					if (typ == "Decimal")
					{
						inhalt = f.FeldInhalt.Trim().Replace('.', ',');
						try { decimal.Parse(inhalt); }
						catch { inhalt = "0"; }
					}
					else if (typ == "Int32" || typ == "Int64")
					{
						inhalt = f.FeldInhalt.Trim().Replace('.', ',');
						try { long.Parse(inhalt); }
						catch
						{
							try
							{
								decimal d = decimal.Parse(inhalt);
								d = d < 0 ? d - 0.5M : d + 0.5M;
								inhalt = String.Empty + decimal.ToInt32(d);
							}
							catch { inhalt = "0"; }
						}
					}
					else
						inhalt = f.FeldInhalt;
					// ein leeres Datum oder ein leerer Wahrheitswert bleibt leer (DBNull)
					if (inhalt.Trim().Length == 0 && (typ == "DateTime" || typ == "Boolean"))
						continue;
					zeile[f.ZielIndex] = inhalt;
				}
			Tabelle.Rows.Add(zeile);
		}

		public override bool Delete()
		{
			Tabelle.Clear();
			return true;
		}
	}

	/// <summary>
	/// ASCII-Import der Kunden (Tabelle Kunden des WaWiDataSet).
	/// </summary>
	public class KundenImport : WaWiTabellenImport
	{
		public KundenImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Kunden; }
		}

		public override string Save()
		{
			return WaWiImport.ImportKunden(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Lieferanten (Tabelle Lieferanten des WaWiDataSet).
	/// </summary>
	public class LieferantenImport : WaWiTabellenImport
	{
		public LieferantenImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Lieferanten; }
		}

		public override string Save()
		{
			return WaWiImport.ImportLieferanten(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Ansprechpartner der Geschäftspartner (Tabelle Ansprechpartner des WaWiDataSet).
	/// </summary>
	public class AnsprechpartnerImport : WaWiTabellenImport
	{
		public AnsprechpartnerImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Ansprechpartner; }
		}

		public override string Save()
		{
			return WaWiImport.ImportAnsprechpartner(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Projekte (Tabelle Projekte des WaWiDataSet).
	/// </summary>
	public class ProjektImport : WaWiTabellenImport
	{
		public ProjektImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Projekte; }
		}

		public override string Save()
		{
			return WaWiImport.ImportProjekte(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Artikel (Tabelle Artikel des WaWiDataSet).
	/// </summary>
	public class ArtikelImport : WaWiTabellenImport
	{
		public ArtikelImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Artikel; }
		}

		public override string Save()
		{
			return WaWiImport.ImportArtikel(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Artikelpreise (Tabelle Artikelpreise des WaWiDataSet).
	/// </summary>
	public class ArtikelpreiseImport : WaWiTabellenImport
	{
		public ArtikelpreiseImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Artikelpreise; }
		}

		public override string Save()
		{
			return WaWiImport.ImportArtikelpreise(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Lagerbestände (Tabelle Lager des WaWiDataSet).
	/// </summary>
	public class LagerImport : WaWiTabellenImport
	{
		public LagerImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Lager; }
		}

		public override string Save()
		{
			return WaWiImport.ImportLager(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Artikeltexte (Tabelle Artikeltext des WaWiDataSet).
	/// </summary>
	public class ArtikeltextImport : WaWiTabellenImport
	{
		public ArtikeltextImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Artikeltext; }
		}

		public override string Save()
		{
			return WaWiImport.ImportArtikeltext(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Bankverbindungen der Geschäftspartner (Tabelle Bankverbindungen des WaWiDataSet).
	/// </summary>
	public class BankverbindungenGPImport : WaWiTabellenImport
	{
		public BankverbindungenGPImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Bankverbindungen; }
		}

		public override string Save()
		{
			return WaWiImport.ImportBankverbindungenGP(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Belegköpfe (Tabelle Belege des WaWiDataSet).
	/// </summary>
	public class BelegImport : WaWiTabellenImport
	{
		public BelegImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Belege; }
		}

		public override string Save()
		{
			return WaWiImport.ImportBelege(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Belegpositionen (Tabelle Belegpositionen des WaWiDataSet).
	/// </summary>
	public class BelegpositionsImport : WaWiTabellenImport
	{
		public BelegpositionsImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Belegpositionen; }
		}

		public override string Save()
		{
			return WaWiImport.ImportBelegpositionen(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Folgeartikel (Tabelle Folgeartikel des WaWiDataSet).
	/// </summary>
	public class FolgeartikelImport : WaWiTabellenImport
	{
		public FolgeartikelImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Folgeartikel; }
		}

		public override string Save()
		{
			return WaWiImport.ImportFolgeartikel(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Stücklisten (Tabelle Stücklisten des WaWiDataSet).
	/// </summary>
	public class StücklistenImport : WaWiTabellenImport
	{
		public StücklistenImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Stücklisten; }
		}

		public override string Save()
		{
			return WaWiImport.ImportStücklisten(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Positionen der Stückliste, in die importiert wird (Tabelle StücklistenPositionen des WaWiDataSet).
	/// </summary>
	public class StücklistenPositionImport : WaWiTabellenImport
	{
		public StücklistenPositionImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.StücklistenPositionen; }
		}

		public override string Save()
		{
			return WaWiImport.ImportStücklistenPositionen(wawiDS, Stückliste);
		}
	}

	/// <summary>
	/// ASCII-Import der Katalogartikel-Positionen der Stückliste, in die importiert wird (Tabelle KatalogartikelStücklistenPositionen des WaWiDataSet).
	/// </summary>
	public class KatalogartikelStücklistenPositionImport : WaWiTabellenImport
	{
		public KatalogartikelStücklistenPositionImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.KatalogartikelStücklistenPositionen; }
		}

		public override string Save()
		{
			return WaWiImport.ImportKatalogartikelStücklistenPositionen(wawiDS, Stückliste);
		}
	}

	/// <summary>
	/// ASCII-Import der Katalogartikelpreise (Tabelle Katalogartikelpreise des WaWiDataSet).
	/// </summary>
	public class KatalogartikelpreiseImport : WaWiTabellenImport
	{
		public KatalogartikelpreiseImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Katalogartikelpreise; }
		}

		public override string Save()
		{
			return WaWiImport.ImportKatalogartikelpreise(wawiDS);
		}
	}

	/// <summary>
	/// ASCII-Import der Katalogartikel (Tabelle Katalogartikel des WaWiDataSet).
	/// </summary>
	public class KatalogartikelImport : WaWiTabellenImport
	{
		public KatalogartikelImport(Profil profil)
			: base(profil)
		{
		}

		protected override DataTable Tabelle
		{
			get { return wawiDS.Katalogartikel; }
		}

		public override string Save()
		{
			return WaWiImport.ImportKatalogartikel(wawiDS);
		}
	}
}
