/*
 * Small value types shared by the import classes: a mapping result and a tax key record.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Misc;

namespace PrinoZa
{
	public struct Info
	{
		/// <summary>
		/// Callers treat the string "NULL" as no mapping found.
		/// </summary>
		public string neuID;
		public string Text;
	}
	public struct Steuer
	{
		public int ID;
		public int Nummer;
		public string bez;
		public int Erloeskonto;
		public int Kostenkonto;
		public decimal Steuersatz;
		public int MwStKonto;
		public int VstKonto;
		public int MwStNFKonto;
		public int SkontoKonto;
		public int eKontoRahmen;
		public int eSchlüsselart;
		public int Datev;
		public int bAktiv;
		public WindowsControlLibrary.LaufendeNummern.LaufendeNummer OriginalNummer;
	}
}
