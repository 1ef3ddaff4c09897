/*
 * Wraps one result row of the revenue query as read-only typed properties, reading each column by
 * name on every access. Artikel looks up the BasisartikelID column and returns null when it is 0.
 */
using DatabaseLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace ArtikelModul.Auswertung
{
	public class AnalysePosition
	{
		private ZephirDataRow zdr;

		public AnalysePosition(ZephirDataRow zdr)
		{
			this.zdr=zdr;
		}
		
		public decimal Summe
		{
			get{return zdr.GetDecimal("Summe");}
		}

		public string Bezeichnung
		{
			get{return zdr.GetString("bezeichnung");}
		}

		public string Nummer
		{
			get{return zdr.GetString("artikelnummer");}
		}

		public int ArtikelID
		{
			get{return zdr.GetNullsafeInt("BasisartikelID");}
		}

		public BasisArtikel Artikel
		{
			get{
				if(zdr.GetNullsafeInt("BasisartikelID")!=0)
					return new BasisArtikel(Benutzerverwaltung.User.Current,zdr.GetNullsafeInt("BasisartikelID"));
				return null;
			}
		}
	}
}
