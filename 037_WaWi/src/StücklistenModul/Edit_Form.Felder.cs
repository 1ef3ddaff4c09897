/*
 * Holds Edit_Form's shared static flags, a private holder for price and labor-minute sums, and a
 * struct of related IDs.
 */
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.SpezialBerichte;

namespace StücklistenModul
{
	public partial class Edit_Form : WindowsControlLibrary.ZephirBaseForm, WindowsControlLibrary.ICloseNotification
	{
		/// <summary>
		/// Static, so shared by every Edit_Form instance; both start at -1.
		/// </summary>
		internal static int bOldEdArtExt = -1;
		internal static int bEditArtikelErweitert = -1;

		private class strukturBLN
		{
			public decimal sum_ArtikelEK; //Summe Artikel EK
			public decimal sum_ArtikelEP; //Summe EK Preis in Preisliste
			public decimal sum_ArtikelGP; //Summe Gewinn
			public decimal sum_ArtikelLM; //Summe Lohnminuten
		}

		/// <summary>
		/// A value type, so assigning it copies all four IDs.
		/// </summary>
		public struct Daten
		{
			public int PreislisteID;
			public int KostenträgerID;
			public int KostenstelleID;
			public int SteuerschlüsselID;
		}
	}
}
