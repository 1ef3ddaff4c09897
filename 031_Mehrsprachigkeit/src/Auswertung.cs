/*
 * Builds a side-by-side list of translation keys with their German text and their text in a chosen
 * client language, read from the database. Callers set the filter properties first, then call
 * FillDataSet, then read the result through Daten. FillDataSet composes one query from those
 * properties, reads it row by row, and fills a numbered DataTable "Liste" inside a new DataSet
 * "Sprachen". Version, LeereFelder and Nichgeändert are pasted into the WHERE clause unchanged, so
 * each must be empty, null or a fragment beginning with a connector such as " and ".
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Text;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;


namespace Mehrsprachigkeit
{
	public class Auswertung
	{
		StringkeyTable strktab = Tables.Stringkey;
		SprachstringTable sprstrtab = Tables.Sprachstring;
		MandantenspracheTable mandtab = Tables.Mandantensprache;
		DataSet ds;
		DataTable dtk;
		DB_Connection dbConn;
		int deutschid;
		int mandantenspracheID;
		int stringkeyID;
		string aktivesprache;
		string auswahl;
		string leerefelder;
		string nichtgeändert;
		string suchbegriff;
		string version;
		/// <summary>
		/// Auswahl is compared with these translated captions, so it must carry one of these texts
		/// in the current UI language to select a search field.
		/// </summary>
		string alleFelder = Sprachtools.Translate("Alle Felder");
		string ausgewählteSprache = Sprachtools.Translate("Ausgewählte Sprache");
		string deutsch = Sprachtools.Translate("Deutsch");
		string schlüssel = Sprachtools.Translate("Schlüssel");

		public Auswertung()
		{
			dbConn = User.Current.Datenbankverbindung;
		}

		public DataSet Daten { get { return ds; } }
		public int DeutschID { get { return deutschid; } set { deutschid = value; } }
		public int MandantenSpracheID { get { return mandantenspracheID; } set { mandantenspracheID = value; } }
		public int StringKeyID { get { return stringkeyID; } set { stringkeyID = value; } }
		public string Aktivesprache { get { return aktivesprache; } set { aktivesprache = value; } }
		public string Auswahl { get { return auswahl; } set { auswahl = value; } }
		public string LeereFelder { get { return leerefelder; } set { leerefelder = value; } }
		public string Nichgeändert { get { return nichtgeändert; } set { nichtgeändert = value; } }
		public string Suchbegriff { get { return suchbegriff; } set { suchbegriff = value; } }
		public string Version { get { return version; } set { version = value; } }

		public  void FillDataSet()
		{			
			ds = new DataSet("Sprachen");
			dtk = new DataTable("Liste");
			dtk.Columns.Add("ID", typeof(int));
			dtk.Columns.Add("Schlüssel", typeof(string));
			dtk.Columns.Add("Deutsch", typeof(string));
			dtk.Columns.Add("Ausgewählte Sprache", typeof(string));
			
			// An empty search term becomes "*" before it reaches SucheToolkit; a null term is
			// passed on as null.
			if (suchbegriff == "")
			{
				suchbegriff = "*";
			}

			#region query

			string qs = 
				"SELECT k.aKey, k.Version, s.aText, s.SprachStringID, k.StringKeyID, v.aText, v.SprachStringID ";

			// SprachString is joined twice: s is held to the German language and v to the selected
			// one. Because the WHERE clause filters on both, keys lacking either text drop out.
			string qf =
				"FROM StringKey k " +
					"left join SprachString s" +
					" on k.StringKeyID=s.StringKeyID " +
							"left join SprachString v" +
							" on k.StringKeyID=v.StringKeyID " +
				"WHERE s.MandantenSpracheID = " + deutschid.ToString() + 
					" and v.MandantenSpracheID = " + mandantenspracheID.ToString() +
					version + leerefelder + nichtgeändert + " and ";
				if(auswahl == schlüssel)
				{
					qf += SucheToolkit.GetSuchString(new string[] { "k.aKey" }, suchbegriff);
				}
				else if (auswahl == deutsch)
				{
					qf += SucheToolkit.GetSuchString(new string[] { "s.aText" }, suchbegriff);
				}
				else if (auswahl == ausgewählteSprache)
				{
					qf += SucheToolkit.GetSuchString(new string[] { "v.aText" }, suchbegriff);
				}
				else if (auswahl == alleFelder)
				{
					qf += SucheToolkit.GetSuchString(new string[] { "s.aText", "k.aKey", "v.aText" }, suchbegriff);	
				}
				else
				{
					// When no caption matches, this always-true term keeps the trailing " and "
					// valid.
					qf += " 1=1 ";				
				}
			#endregion

			// The ID column is a running row number starting at 1, not a database key.
			int i = 1;

			DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(qs + qf);
			try
			{
			while (rd.Read())
			{
				string aKey = rd.GetString("aKey");

				string deutsch = rd.GetString("aText");
				int stringid = rd.GetInt32("StringKeyID");
				// The selected-language text is looked up again for each row by key and language
				// ID, one extra query per row.
				string aus = User.Current.Datenbankverbindung.gettext("SELECT aText FROM sprachstring WHERE StringKeyID=" + stringid.ToString() + " AND MandantenspracheID=" + mandantenspracheID.ToString());

				dtk.Rows.Add(new object[] { i, aKey, deutsch, aus });

				i++;
			}
			}
			finally
			{
				// Closing in finally releases the reader even when reading a row throws.
				rd.Close();
			}
			// Daten returns null until the first call; each call replaces the previous DataSet.
			ds.Tables.Add(dtk);	
		}
	}
}
