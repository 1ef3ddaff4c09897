using System;

namespace LagerModul
{
	/// <summary>
	/// Eine Zusammenfassung für BestellungenInfo.
	/// </summary>
	public class BestellungenInfo
	{
		/// <summary>
		/// Die BelegID.
		/// </summary>
		public int BelegID;
		/// <summary>
        /// Die BestellPositionssID
		/// </summary>
        public int BestellungPositionID;
		/// <summary>
		/// Der Artikelbestand in VKE.
		/// </summary>
		public decimal WarenrestVKE;
		/// <summary>
        /// Die Belegnummer.
		/// </summary>
		public int Belegnummer;
		/// <summary>
		/// Das Bestätigtdatum.
		/// </summary>
		public DateTime DateBestätigt;
		/// <summary>
		/// Das Lieferdatum.
		/// </summary>
		public DateTime DateLieferdatum;
	}
}
