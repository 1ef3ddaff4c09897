/*
 * Plain value holder for one quantity movement of an article. It carries article number and name,
 * the remaining and moved amounts with their unit, a type text, serial, batch and drawing numbers,
 * and optional links to a position single object and a stock single object. It has no logic beyond
 * field access, and instances are passed around as a bundle of values, for example inside
 * GebindePositionsEventArgs.
 */
using System;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Serials;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Gebindeverwaltung
{
	class BewegungsMengeObjekt
	{
		#region Attribute `und solche Sachen`

		string artikelNummer;
		string bezeichnung;
		/// <summary>
		/// RestMenge and MengeBewegung are set independently; nothing in this class keeps any
		/// relation between them, so callers must maintain it themselves.
		/// </summary>
		decimal restMenge;
		decimal mengeBewegung;
		WaWiEinheit einheit;
		string typ;
		string serienNummer;
		string chargenNummer;
		string zeichnungsNummer;
		int positionID;
		IPositionsEinzelObjekt positionEinzelObjekt;
		LagerEinzelobjekt lagerEinzelObjekt;

		#endregion

		#region Konstruktor

		/// <summary>
		/// Every string starts as string.Empty and the unit as WaWiEinheit.StandardEinheit, so
		/// these getters return non-null values unless a setter is later given null. PositionID
		/// starts at 0, and both object links start as null.
		/// </summary>
		public BewegungsMengeObjekt()
		{
			this.positionID = 0;
			this.positionEinzelObjekt = null;
			this.lagerEinzelObjekt = null;

			this.artikelNummer = string.Empty;
			this.bezeichnung = string.Empty;
			this.restMenge = 0;
			this.mengeBewegung = 0;
			this.einheit = WaWiEinheit.StandardEinheit;
			this.typ = string.Empty;
			this.serienNummer = string.Empty;
			this.chargenNummer = string.Empty;
			this.zeichnungsNummer = string.Empty;
		}

		#endregion

		#region Properties `der publik kram`

		public string ArtikelNummer
		{
			get { return artikelNummer; }
			set { artikelNummer = value; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		public decimal RestMenge
		{
			get { return restMenge; }
			set { restMenge = value; }
		}

		public decimal MengeBewegung
		{
			get { return mengeBewegung; }
			set { mengeBewegung = value; }
		}

		public WaWiEinheit Einheit
		{
			get { return einheit; }
			set { einheit = value; }
		}

		public string Typ
		{
			get { return typ; }
			set { typ = value; }
		}

		public string SerienNummer
		{
			get { return serienNummer; }
			set { serienNummer = value; }
		}

		public string ChargenNummer
		{
			get { return chargenNummer; }
			set { chargenNummer = value; }
		}

		public string ZeichnungsNummer
		{
			get { return zeichnungsNummer; }
			set { zeichnungsNummer = value; }
		}

		public int PositionID
		{
			get { return positionID; }
			set { positionID = value; }
		}

		public IPositionsEinzelObjekt PositionEinzelObjekt
		{
			get { return positionEinzelObjekt; }
			set { positionEinzelObjekt = value; }
		}

		public LagerEinzelobjekt LagerEinzelObjekt
		{
			get { return lagerEinzelObjekt; }
			set { lagerEinzelObjekt = value; }
		}
		#endregion
	}
}
