/*
 * Carries the values of one Postbuch entry as plain settable properties with no checks. The
 * constructor is internal, so only code in the same assembly can create instances, and it copies
 * each argument unchanged, with Kontaktid going into KONTAKTID.
 */
using System;
using WindowsControlLibrary.Interfaces;

namespace WaWi.Postbuch
{

	public class PostbucheintragInfo
	{
		
		internal PostbucheintragInfo(int ID, string Betreff, DateTime Datum, PostAdresstyp Adresstyp, string FirmaName, string AnsprechpartnerName, int Kontaktid)
		{
			this.ID = ID;
			this.Betreff = Betreff;
			this.Datum = Datum;
			this.Adresstyp = Adresstyp;
			this.FirmaName = FirmaName;
			this.AnsprechpartnerName = AnsprechpartnerName;
			this.KONTAKTID = Kontaktid;
		}

		public DateTime Datum			{get ; set;}

		public PostAdresstyp Adresstyp	{get ; set;}

		public int ID					{get ; set;}

		public string AnsprechpartnerName	{get ; set;}

		public string Betreff			{get ; set;}

		public string FirmaName			{get ; set;}

		public int KONTAKTID			{get ; set;}
	}
}
