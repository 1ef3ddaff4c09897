/*
 * Builds one multi-row insert into offene_posten from parsed transfer records that belong to the
 * current client. ImportVorbereiten starts the ID counter at the table's largest OPID and writes
 * the column list. Datenbanktransaktion then appends one value group for each record whose number
 * can be mapped, and FieldContentsAppend adds the remaining fields.
 */
using System.Windows;
using System.Windows.Forms;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace Import 
{
	/// <summary>
	/// Summary description for OffenePosten.
	/// </summary>
	public class OffenePosten : BasisImport
	{
		StringBuilder Datenbankquery;
		int OfPosid;
		int lquery;

		public OffenePosten( User user, 
			string trans, string zuord, string struk, string Mandant, string[] tn)
			:
			base( user, trans, zuord, struk, Mandant, tn)
		{
		}

		protected override void ImportVorbereiten()
		{
			OfPosid = GetMaxID("offene_posten", "OPID");
			Datenbankquery = new System.Text.StringBuilder(1000);
			Datenbankquery.Append("insert into offene_posten (opid,kundenid,sachkontoid,buchungid,eZahlungsart,fpUmsatzSoll,fpUmsatzHaben,fpRestbetragHaben,fpRestbetragSoll,Kontoart");
			// Length of the fixed statement prefix.
			lquery = Datenbankquery.Length;
		}

		protected override void Datenbanktransaktion()
		{
			try
			{
				bool erster = true;
				for (int j=0;j<anzdatensaetze;j++)
				{
				
					if (MDNr == list[j,3])
					{	
						Info Zuord;
						// 70000 is mapped with "KU" and 69999 with "L". A non-numeric value throws
						// FormatException and ends in the rollback below.
						if(int.Parse(list[j,1]) > 69999)
						{
							Zuord = Zuordnung("KU",list[j,1]);

						}
						else
						{
							Zuord = Zuordnung("L",list[j,1]);
						}
						if (Zuord.neuID != "NULL")
						{
							OfPosid++;
							// The first group gets no separator; each later group is preceded by
							// ",(".
							if(erster == false)
							{
								Datenbankquery.Append(",");
								Datenbankquery.Append("(");
							}
							erster = false;
							Datenbankquery.Append( OfPosid );
							Datenbankquery.Append( ",");		
							Datenbankquery.Append( Zuord.neuID );
							Datenbankquery.Append( ",");
							// The "S" mapping of column 41 fills both of the next two positions.
							Zuord = Zuordnung("S",list[j,41]);
							Datenbankquery.Append( Zuord.neuID );
							Datenbankquery.Append( ",");
							Datenbankquery.Append( Zuord.neuID );
							Datenbankquery.Append( ",");
							Datenbankquery = this.FieldContentsAppend( Datenbankquery, 0, j);
						}
							
					}
				}

				stat.Schritt(anzdatensaetze,0);

			}
			catch 
			{
				// Rolls back on any failure, then rethrows the same exception.
				dbConn.Rollback();
				throw;
			}
		}
	}
}
