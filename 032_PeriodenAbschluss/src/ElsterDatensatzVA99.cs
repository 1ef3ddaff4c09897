/*
 * Builds one fixed-width ELSTER V record as a single string from the current user's Mandant data,
 * a database timestamp and the executing assembly's version. Each constructor sets the fields and
 * fits the free-text ones to their widths through the shared StringBuilder and Spacer. It then
 * joins all fields in record order, ending in CR LF. The one-argument constructor also writes the
 * record to V_Satz_UVV.dat under ElsterFormular.ElsterPath, while the others only keep it for the
 * ElsterDatensatz property.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PeriodenAbschluss
{
	public class ElsterDatensatzVA99
	{
		#region Variendeklarationen
		private const string FILE_NAME = "V_Satz_UVV.dat";
		private readonly User user;
		private string satz;
		/// <summary>
		/// Shared scratch buffer for Spacer; each field clears it with Length = 0 first, otherwise
		/// the previous field's text would leak into the next one.
		/// </summary>
		private System.Text.StringBuilder sb = new System.Text.StringBuilder();
		private string SatzArt = new string(' ',1);
		private string VersionsNr = new string(' ',4);
		private string LaNr = new string(' ',4);
		private string Fallzahl = new string(' ',4);
		private string ArtDerDaten = new string(' ',2);
		private string Satzkennung = new string(' ',8);
		private string Satzendekennzeichen = new string(' ',2);
		private string Erstelldatum = new string(' ',8);
		private string Erstellzeit = new string(' ',6);
		private string IdNr = new string(' ',5);
		private string AbsName = new string(' ',45);
		private string AbsStr = new string(' ',30);
		private string AbsPlz = new string(' ',5);
		private string AbsOrt = new string(' ',29);
		private string Copyright = new string(' ',50);
		private string VersionExtern = new string(' ',10);
		private string Testmerker = new string(' ',9);
		private string AdrRueckuebermittlung = new string(' ',80);
		private string Adresse = new string(' ',290);
		private string AbsenderID = new string(' ',3);
		private string Schlüssel = new string(' ',2100);
		private string Finanzamt = new string(' ',4);
		private string NummerArt = new string(' ',1);
		private string Nummer = new string(' ',13);
		private string Fallart = new string(' ',2);
		private string Zeitraum = new string(' ',4);
		private string Vorgang = new string(' ',2);
		#endregion       
		/// <summary>
		/// Builds the "UV" variant and writes it to disk; with these widths the record has 2665
		/// characters of fields and padding plus the CR LF, 2667 in all.
		/// </summary>
		public ElsterDatensatzVA99(bool test)
		{
			user = User.Current;
			WindowsControlLibrary.Mandanten.Mandant mandant = user.Mandant;

			SatzArt = "V";
			VersionsNr = "0004";
			// Only the first two characters of the BUFA number are kept and padded to four; a
			// shorter number makes Substring throw ArgumentOutOfRangeException.
			LaNr = mandant.BUFA_Nr.ToString().Substring(0,2) + "  ";
			string LFDNr = new string(' ',36);
			ArtDerDaten = "UV";
			Satzkennung = "EDS-V   ";
			Fallzahl = "1   ";
			AbsenderID = "   ";
			string s = new string(' ',6);
			// Creation date and time come from the database connection, not the local clock.
			DateTime time = user.Datenbankverbindung.GetDateTime();
			Erstelldatum = time.ToString("yyyyMMdd");
			Erstellzeit = time.ToString("HHmmss");

			if(test)
			{
				IdNr = "74931";
			}
			else
			{
				IdNr = "00000";
			}

			//Absender
			WindowsControlLibrary.AnschriftControls.Anschrift a = mandant.Anschrift;
			sb.Length = 0;
			// Firma1 and Firma2 joined by one space, then fitted to 45 characters.
			sb.Append(mandant.Firma1);sb.Append(' ');sb.Append(mandant.Firma2);
			AbsName = Spacer(45);
			sb.Length = 0;
			sb.Append(a.Straße);
			AbsStr = Spacer(30);
			sb.Length = 0;
			sb.Append(a.Plz.Trim());
			AbsPlz = Spacer(5);
			sb.Length = 0;
			sb.Append(a.Ort);
			AbsOrt = Spacer(29);
			sb.Length = 0;
			sb.Append("VALNEFEN Datensysteme AG, Jena");
			Copyright = Spacer(50);
			System.Reflection.AssemblyName aName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
			System.Version v = aName.Version;
			sb.Length = 0;
			// Major, Minor and Build of this assembly formatted by VersionFormatString, then
			// fitted to 10 characters.
			sb.AppendFormat(WindowsControlLibrary.Mandanten.Mandant.VersionFormatString,v.Major,v.Minor,v.Build);
			VersionExtern = Spacer(10);
			if( test )
			{
				Testmerker = "700000004";
			}
			else
			{
				Testmerker = "000000000";
			}

			string Puffer = new string(' ',2400);
			Satzendekennzeichen = "\r\n";
			satz = SatzArt + VersionsNr + LaNr + LFDNr + ArtDerDaten + Satzkennung + Fallzahl + AbsenderID
				+ s + Erstelldatum + Erstellzeit + IdNr + AbsName + AbsStr + AbsPlz + AbsOrt + Copyright
				+ VersionExtern + Testmerker + Puffer + Satzendekennzeichen;

			// Append is false, so an existing file is overwritten; Close in finally releases the
			// file even if Write throws.
			System.IO.StreamWriter sw = new System.IO.StreamWriter(ElsterFormular.ElsterPath + FILE_NAME,false,System.Text.Encoding.Default);
			try
			{
				sw.Write(satz);
			}
			finally
			{
				sw.Close();
			}
		}

		/// <summary>
		/// Passes bescheid false, so the null key and e-mail are never read.
		/// </summary>
		public ElsterDatensatzVA99(bool test, string SteuerNummer_Elster, int jahr):this(test, SteuerNummer_Elster, jahr, false, null, null)
		{}

		/// <summary>
		/// Builds the "SU" variant without writing a file; SteuerNummer_Elster needs at least 13
		/// characters or Substring throws, and Finanzamt and Zeitraum are taken unpadded, so later
		/// field positions depend on their lengths.
		/// </summary>
		public ElsterDatensatzVA99(bool test, string SteuerNummer_Elster, int jahr, bool bescheid,string schlüssel, string email)
		{
			user = User.Current;
			SatzArt = "V";
			VersionsNr = "0004";
			Finanzamt = user.Mandant.BUFA_Nr.ToString();
			NummerArt = "S";
			Nummer = SteuerNummer_Elster.Substring(0,13);
			Fallart = "50";
			Zeitraum = jahr.ToString();
			Vorgang = "01";

			string L1 = new string(' ',8);
			string s = new string(' ',6);
			ArtDerDaten = "SU";
			Satzkennung = "EDS-V   ";
			string s1 = new string(' ',13);
			DateTime time = user.Datenbankverbindung.GetDateTime();
			Erstelldatum = time.ToString("yyyyMMdd");
			Erstellzeit = time.ToString("HHmmss");

			if(test)
			{
				IdNr = "74931";
			}
			else
			{
				IdNr = "00000";
			}

			//Absender
			WindowsControlLibrary.Mandanten.Mandant m = user.Mandant;
			WindowsControlLibrary.AnschriftControls.Anschrift a = m.Anschrift;
			sb.Length = 0;
			sb.Append(m.Firma1);sb.Append(' ');sb.Append(m.Firma2);
			AbsName = Spacer(45);
			sb.Length = 0;
			sb.Append(a.Straße);
			AbsStr = Spacer(30);
			sb.Length = 0;
			sb.Append(a.Plz.Trim());
			AbsPlz = Spacer(5);
			sb.Length = 0;
			sb.Append(a.Ort);
			AbsOrt = Spacer(29);
			sb.Length = 0;
			sb.Append("VALNEFEN Datensysteme AG, Jena");
			Copyright = Spacer(50);
			System.Reflection.AssemblyName aName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
			System.Version v = aName.Version;
			sb.Length = 0;
			sb.AppendFormat(WindowsControlLibrary.Mandanten.Mandant.VersionFormatString,v.Major,v.Minor,v.Build);
			VersionExtern = Spacer(10);
			if( test )
			{
				Testmerker = "700000004";
			}
			else
			{
				Testmerker = "000000000";
			}

			// With bescheid the e-mail fills 290 characters and the key 2100; a null value appends
			// nothing and leaves that field all spaces.
			if(bescheid)
			{
				AdrRueckuebermittlung = "INTERNET  ";
				sb.Length = 0;
				sb.Append(email);
				Adresse = Spacer(290);

				sb.Length = 0;
				sb.Append(schlüssel); 
				Schlüssel = Spacer(2100);
			}
			else
			{
				AdrRueckuebermittlung = new string(' ',10);
				Adresse = new string(' ',290);

				Schlüssel = new string(' ',2100);
			}
			
			Satzendekennzeichen = "\r\n";
			satz = SatzArt + VersionsNr + Finanzamt + NummerArt + Nummer + Fallart + Zeitraum + Vorgang + L1 + s + ArtDerDaten + Satzkennung
				+ s1 + Erstelldatum + Erstellzeit + IdNr + AbsName + AbsStr + AbsPlz + AbsOrt + Copyright
				+ VersionExtern + Testmerker + AdrRueckuebermittlung + Adresse + Schlüssel + Satzendekennzeichen;
		}

		/// <summary>
		/// Fits the buffer to exactly Len characters: "Main St 5" (9 chars) with Len 30 gains 21
		/// spaces, a 50-character name with Len 45 loses its last 5.
		/// </summary>
		private string Spacer(int Len)
		{
			if (Len > sb.Length)
				sb.Append(' ', Len - sb.Length);
			else
				sb.Length = Len;
			return sb.ToString();
		}

		#region Properties
		/// <summary>
		/// Returns the record built by the constructor, trailing CR LF included.
		/// </summary>
		public string ElsterDatensatz
		{
			get{return satz;}
		}
		#endregion
	}
}
