using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Textmodul
{
	/// <summary>
	/// Ein Textbaustein (Tabelle textmodul: Nummer, Code, Bezeichnung und sein MehrsprachenText TexteID), wie
	/// TextModulFormular ihn zeigt. Der Konstruktor liest den Satz; gibt es ihn nicht, wirft er.
	/// </summary>
	public class TextBaustein
	{
		public readonly int ID;
		public readonly string Nummer;
		public readonly string Code;
		public readonly string Bezeichnung;
		public readonly int TexteID;

		public TextBaustein(User User, int ID)
		{
			IList zeilen = User.Datenbankverbindung.getmore("SELECT ATEXTNR,ACODE,ABEZEICHNUNG,TexteID FROM textmodul WHERE GLTEXTMODULID=@id", new Parameter("@id", ID));
			if (zeilen.Count == 0)
				throw new ArgumentException("Textbaustein " + ID + " nicht gefunden");
			IList z = (IList)zeilen[0];
			this.ID = ID;
			Nummer = "" + z[0];
			Code = "" + z[1];
			Bezeichnung = "" + z[2];
			TexteID = z[3] is DBNull ? 0 : Convert.ToInt32(z[3]);
		}
	}
}
