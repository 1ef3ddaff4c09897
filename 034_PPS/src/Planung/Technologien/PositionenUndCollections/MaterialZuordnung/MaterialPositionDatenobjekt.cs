using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Enumerations;

namespace PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung
{
	/// <summary>
	/// Datensammelobjekt für eine MaterialPosition
	/// </summary>
	public class MaterialPositionDatenobjekt
	{
		#region public Felder
		/// <summary>
		/// Artikel, wird wegen Systemkompatibilität geladen
		/// </summary>
		public int VariantenID;
		/// <summary>
		/// fixe Menge der Position
		/// </summary>
		public WertEinheit MengeFix;
		/// <summary>
		/// variable Menge der Position
		/// </summary>
		public WertEinheit MengeVar;
		/// <summary>
		/// entnommene Menge
		/// </summary>
		public WertEinheit EntnommeneMenge;
		/// <summary>
		/// Faktor für system- &amp; kundenfremde Teile (default 1)
		/// </summary>
		public decimal MaterialFaktor;
		/// <summary>
		/// Flag: Die Position ist optional &amp; gewählt
		/// </summary>
		public OptionalSelected OptionalSelected;
		/// <summary>
		/// Beziehung Material zu Baugruppe (ist die Materialmenge auf die AG-Ausbringmenge bezogen?)
		/// </summary>
		public MatBgBezug MaterialBaugruppenBezug;
		/// <summary>
		/// Bezeichnung eines DirektArtikels
		/// </summary>
		public string DirektArtikelBezeichnung;
		/// <summary>
		/// Bemerkungen
		/// </summary>
		public string Bemerkung;
		/// <summary>
		/// DirektArtikel?
		/// </summary>
		public bool IsDirektArtikel;
		/// <summary>
		/// Lieferanten-ID (nicht ident. mit Standardlieferant!)
		/// </summary>
		public int LieferantID;
		/// <summary>
		/// Lieferzeit (nicht ident. mit Standardlieferzeit!)
		/// </summary>
		public WertEinheit Lieferzeit;
		/// <summary>
		/// EK-Preis (nicht ident. mit Standard-EK-Preis!)
		/// </summary>
		public decimal EKP;
		/// <summary>
		/// Kundenbeistellung?
		/// </summary>
		public bool IsKundenbeistellung;
		/// <summary>
		/// LagerplatzID
		/// </summary>
		public int LagerplatzID;

		#endregion

		/// <summary>
		/// Private so instances only come from GetMatPosDatenobjekt.
		/// </summary>
		private MaterialPositionDatenobjekt()
		{ }
		/// <summary>
		/// Initialisiert ein Datenobjekt
		/// </summary>
		/// <param name="tpmz"></param>
		/// <returns></returns>
		internal static MaterialPositionDatenobjekt GetMatPosDatenobjekt(MaterialPosition tpmz)
		{
			return new MaterialPositionDatenobjekt
			{
				VariantenID = tpmz.VariantenID,
				MengeFix = tpmz.MengeFix,
				MengeVar = tpmz.MengeVar,
				EntnommeneMenge = tpmz.EntnommeneMenge,
				MaterialFaktor = tpmz.MaterialFaktor,
				OptionalSelected = tpmz.OptionalSelected,
				MaterialBaugruppenBezug = tpmz.MaterialBaugruppenBezug,
				DirektArtikelBezeichnung = (tpmz.DirektArtikelBezeichnung !=string.Empty) ? tpmz.DirektArtikelBezeichnung : ".",
				//Directartikelbezeichnung darf nicht "" sein!!!
				Bemerkung = tpmz.Bemerkung,
				IsDirektArtikel = tpmz.IsDirektArtikel,
				LieferantID = tpmz.LieferantID,
				Lieferzeit = tpmz.Lieferzeit,
				EKP = tpmz.EKP,
				IsKundenbeistellung = tpmz.IsKundenbeistellung,
				LagerplatzID = tpmz.LagerplatzID
			};
		}

		/// <summary>
		/// Setzt ein MaterialPosition-Objekt anhand dieses Datenobjekts
		/// </summary>
		internal void SetValuesTo(MaterialPosition tpmz)
		{
			// VariantenID is set first, which also clears the cached article of the target.
			tpmz.VariantenID = this.VariantenID;
			tpmz.MengeFix = this.MengeFix;
			tpmz.MengeVar = this.MengeVar;
			tpmz.EntnommeneMenge = this.EntnommeneMenge;
			// The MaterialFaktor setter throws on negative values, so a negative factor here
			// aborts the remaining assignments.
			tpmz.MaterialFaktor = this.MaterialFaktor;
			tpmz.OptionalSelected = this.OptionalSelected;
			tpmz.MaterialBaugruppenBezug = this.MaterialBaugruppenBezug;
			// Same "." substitution as on export, since the setter rejects an empty name.
			tpmz.DirektArtikelBezeichnung = (this.DirektArtikelBezeichnung != string.Empty) ? this.DirektArtikelBezeichnung : ".";
			tpmz.Bemerkung = this.Bemerkung;
			tpmz.IsDirektArtikel = this.IsDirektArtikel;
			tpmz.LieferantID = this.LieferantID;
			// Null delivery time is stored as 0 with unit 0 by the Lieferzeit setter.
			tpmz.Lieferzeit = this.Lieferzeit;
			tpmz.IsKundenbeistellung = this.IsKundenbeistellung;
			tpmz.LagerplatzID = this.LagerplatzID;
			tpmz.EKP = this.EKP;
		}

	}
}
