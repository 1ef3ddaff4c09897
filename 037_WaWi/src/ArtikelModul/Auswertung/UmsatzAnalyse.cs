/*
 * Builds the SQL text for a per-article sum of position prices over purchase or sales documents
 * and stores it for reading through Query. AnalyseStarten only composes the text and never runs
 * it. Callers read Query after calling it. The filters are the document type, an optional date
 * range, an optional article number range and optional bounds on the sum. When the user has no
 * database connection, query keeps its previous value, which is null before the first call.
 */
using System;
using WindowsControlLibrary.Belege;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace ArtikelModul.Auswertung
{
	public class UmsatzAnalyse
	{
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		private string query;

		public UmsatzAnalyse(Benutzerverwaltung.User user)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;
		}

		

		public string Query
		{
			get{return this.query;}
		}

		/// <summary>
		/// Doubles backslashes and single quotes so the value stays inside a quoted SQL literal,
		/// e.g. O'Ne\il becomes O''Ne\\il; null is returned unchanged.
		/// </summary>
		private static string SqlText(string text)
		{
			if(text==null)
				return text;
			return text.Replace("\\","\\\\").Replace("'","''");
		}

		public void AnalyseStarten(bool einkauf, string limit, string limitBis, ZephirDate von, ZephirDate bis, string artikelNrVon, string artikelNrBis)
		{
			if(dbConn!=null)
			{
				// The left joins keep documents without a bill of materials, with the spos columns
				// then null. The subquery limits spos to the row or rows with the lowest Position
				// in each list.
				query="SELECT v.AArtikelNummer as artikelnummer,v.aBez as bezeichnung,(SUM(eap.fpGesamtPreis)) as Summe,v.BasisartikelID,bap.ArtikelID,spos.Position,spos.fpGesamtpreis,spos.fpEinzelpreis "+
					"FROM EinkaufBeleg b " +
					" join EinkaufArtikelPositionen eap on b.BelegID = eap.BelegID" +
					" JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID" +
					" JOIN Varianten v on bap.ArtikelID = v.VariantenID "+
                   " Left JOIN Stuecklisten s on bap.StuecklisteID = s.StuecklistenID " +
                   " left JOIN stklst_positionen spos on s.StuecklistenID = spos.StuecklistenID " +
                   " and spos.Position = (SELECT MIN(sp2.Position) FROM stklst_positionen sp2 WHERE sp2.StuecklistenID = s.StuecklistenID) ";

				
				// Both branches exclude alternative positions and differ only in the document type
				// value.
				if(einkauf)
					query+=" WHERE b.BelegTyp= "+(int)BelegTypen.EINKAUF +" and bap.eAlternativPosition = 0 ";
				else
					query+=" WHERE b.BelegTyp= "+(int)BelegTypen.VERKAUF +" and bap.eAlternativPosition = 0 ";

					
				if(von!=null)
				{
					query+=" and b.dateAusgang >= '"+DB_Connection.DateTimeToDBString(von.Date)+"'";
				}
				if(bis!=null)
				{
					query+=" and b.dateAusgang <= '"+DB_Connection.DateTimeToDBString(bis.Date)+"'";
				}

				// An empty string means no bound. The article number bounds compare as strings and
				// include both ends.
				if(artikelNrVon!="")
				{
					query+=" and v.aArtikelNummer >= '"+SqlText(artikelNrVon)+"'";
				}
				if(artikelNrBis!="")
				{
					query+=" and v.aArtikelNummer <= '"+SqlText(artikelNrBis)+"'";
				}

				query+=" group by ArtikelID";

				// HAVING is added only when at least one bound is given. With limit "100" and
				// limitBis "500" the text ends in having Summe > 100 and Summe < 500, so both
				// bounds are exclusive.
				if(limit!="" || limitBis!="")
				{
					query+=" having ";
				}
				if(limit!="")
				{
					// decimal.Parse throws on text that is not a number, leaving query half built.
					decimal limit1=decimal.Parse(limit);
					query+=" Summe > "+DB_Connection.DecimalToDBDecimal(limit1);
				}
				if(limit!="" && limitBis!="")
				{
					query+=" and ";
				}
				if(limitBis!="")
				{
					decimal limit2=decimal.Parse(limitBis);
					query+=" Summe < "+DB_Connection.DecimalToDBDecimal(limit2);
				}
			}
		}
	}
}
