using System;
using DatabaseLibrary;
using ArtikelModul;
using WindowsControlLibrary.Globalization;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;

using Inventur = WaWi.Artikel.Inventur.Inventur;
using InventurLagerbuchung = WaWi.Artikel.Inventur.InventurLagerbuchung;
namespace InventurModul
{
	public class UmlagerungsBeleg
	{
		private User                     user;
		private DB_Connection       dbConn;                 //Datenbankverbindung
		private int                 belegID;                  //BelegID
		private DateTime            ausgangsdatum;            //Ausgangsdatum des Beleges
		private int                 ausgangslagerID;     //Ausgangslager
		private int                 ausgangslagerbereichID;
		private int                 ziellagerID;     //Ziellager
		private int                 ziellagerbereichID;
		private IList               artikelbuchungen   = new ArrayList();//Artikelbuchungsliste
		private IList               artikelpositionen  = new ArrayList();//sortierte Positionen für Listenausdruck
		public  AufzählungsArt             aufzählart;     
		private decimal                 count=0;

		public UmlagerungsBeleg(User user, InventurLagerbuchung il)
		{
			this.user         = user;
			this.dbConn       = user.Datenbankverbindung;
			
			this.ausgangslagerID  = il.AusgangsLagerOrtID;
			this.ausgangslagerbereichID = il.AusgangsLOBereichID;
			this.ziellagerID = il.ZielLagerOrtID;
			this.ziellagerbereichID = il.ZielLOBereichID;
			this.ausgangsdatum = il.DateAusgang;

			AddArtikelBuchung(il);
		}

		public void AddArtikelBuchung(InventurLagerbuchung il)
		{
            artikelbuchungen.Add(il);
			count      += il.MengeAusgangslager;
		}

		public decimal BuchungenCount()
		{
			return count;
		}

		public void ErmittleArtikelpositionen()
		{
			//Sortierung der Artikelbelegbuchungen
			artikelpositionen.Clear();
            foreach(InventurLagerbuchung a in artikelbuchungen)
			{
				switch(aufzählart)
				{
					case AufzählungsArt.Serien:
						if (InventurVariante.SerienNrVerw(user, a.VariantenID) == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
						{
							UmlagerungsListeTag pos1 = new UmlagerungsListeTag(a);
							artikelpositionen.Add(pos1);
						}
						else
						{
							bool found = false;
							//Wenn für diesen Artikel schon eine Position da ist, dann neue
							//Buchung bei der Position hinzufügen
							foreach(UmlagerungsListeTag pos in artikelpositionen)
							{
								if(pos.SelbeLagerVariante(a))    //Variantenvergleich
								{
									pos.AddIvLb(a);
									found = true;
								}
							}
							//wenn nicht, dann neue Artikelzeile (währe Lagervariante)
							if (!found)
							{
								UmlagerungsListeTag pos2 = new UmlagerungsListeTag(a);
								artikelpositionen.Add(pos2);
							}
						}
						break;

					case AufzählungsArt.Chargen:
						bool found2 = false;
						//Wenn für diesen Artikel schon eine Position da ist, dann neue
						//Buchung bei der Position hinzufügen
						foreach(UmlagerungsListeTag pos in artikelpositionen)
						{
							if(pos.SelbeCharge(a))    //Chargenvergleich
							{
								pos.AddIvLb(a);
								found2 = true;
							}
						}
						//wenn nicht, dann neue Artikelzeile
						if (!found2)
						{
							UmlagerungsListeTag pos2 = new UmlagerungsListeTag(a);
							artikelpositionen.Add(pos2);
						}
						break;
               
					case AufzählungsArt.Zeichnung:
						bool found3 = false;
						//Wenn für diesen Artikel schon eine Position da ist, dann neue
						//Buchung bei der Position hinzufügen
						foreach(UmlagerungsListeTag pos in artikelpositionen)
						{
							if(pos.SelbeZeichnung(a))    //Zeichnungsvergleich
							{
								pos.AddIvLb(a);
								found3 = true;
							}
						}
						//wenn nicht, dann neue Artikelzeile
						if (!found3)
						{
							UmlagerungsListeTag pos2 = new UmlagerungsListeTag(a);
							artikelpositionen.Add(pos2);
						}
						break;

					case AufzählungsArt.Keine:
					default:
						bool found4 = false;
						//Wenn für diesen Artikel schon eine Position da ist, dann neue
						//Buchung bei der Position hinzufügen
						foreach(UmlagerungsListeTag pos in artikelpositionen)
						{
							if(pos.SelbeLagerVariante(a))    //Variantenvergleich
							{
								pos.AddIvLb(a);
								found4 = true;
							}
						}
						//wenn nicht, dann neue Artikelzeile (währe Lagervariante)
						if (!found4)
						{
							UmlagerungsListeTag pos2 = new UmlagerungsListeTag(a);
							artikelpositionen.Add(pos2);
						}
						break;
				}
			}
		}

		public int BelegID
		{
			get{ return belegID; }
			set{ belegID = value; }
		}

		public DateTime Ausgangsdatum
		{
			get{ return ausgangsdatum; }
		}

		public int AusgangslagerID
		{
			get{ return ausgangslagerID; }
			set{ ausgangslagerID = value; }
		}

		public int AusgangslagerbereichID
		{
			get{ return ausgangslagerbereichID; }
			set{ ausgangslagerbereichID = value; }
		}

		public int ZiellagerID
		{
			get{ return ziellagerID; }
			set{ ziellagerID = value; }
		}

		public int ZiellagerbereichID
		{
			get{ return ziellagerbereichID; }
			set{ ziellagerbereichID = value; }
		}

		public IList Artikel
		{
			get{ return artikelbuchungen; }
		}

		public IList Artikelpositionen
		{
			get{ return artikelpositionen; }
		}

	}
}
