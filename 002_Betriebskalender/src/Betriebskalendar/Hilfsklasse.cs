/*
 * Forwards node-capacity and deviation requests to a Betriebskalendar instance kept in
 * aktBetriebskalendar, which SetModified_false later resets. KnotenKapazitaet always builds a
 * fresh instance. Abweichung first looks up a calendar id in the Betriebskalender table through
 * the current user's database connection, and delegates only when a row is found.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Betriebskalender;
using Stammdaten;

namespace Betriebskalender.Betriebskalendar
{
	public class Hilfsklasse
	{

		Betriebskalendar aktBetriebskalendar;
		DB_Connection dbConn;
		Benutzerverwaltung.User user;
		
		public Hilfsklasse()
		{
		}
		


		public void KnotenKapazitaet(string knotenid, int DayOfWeek, bool alles)
		{
			aktBetriebskalendar = new Betriebskalendar(true);
			aktBetriebskalendar.KnotenKapazitaet(knotenid, DayOfWeek, alles);
			
					

		}
		public void Abweichung(string knotenid, bool alles, string kalenderid, bool knoten, int parentKnotenID)
		{
			user   = User.Current;
			dbConn = user.Datenbankverbindung;
			

			int id = 0;
			string command = "";

			// Without alles, knotenid must parse as an integer UnterTypID or nothing happens. With
			// alles, the first row of the whole table supplies the id.
			if(!alles)
			{
				int unterTypID;
				if(!int.TryParse(knotenid, out unterTypID))
				{
					return;
				}
				command = "Select * from Betriebskalender where UnterTypID = " + unterTypID; 
			}
			else
			{
				command = "Select * from Betriebskalender "; 
			}
			using(IDataReaderEx res = dbConn.getResultReaderEx(command))
			{
				if (res.Read())
				{
					id = res.GetInt32("BetriebskalendarID");
				}
			}
			// An id of 0 means no row was read; aktBetriebskalendar then keeps whatever instance
			// it held before.
			if(id == 0)
			{
				return;
			}
			aktBetriebskalendar = new Betriebskalendar(id);
			aktBetriebskalendar.Abweichung(knotenid, alles, kalenderid, knoten, parentKnotenID);
		}
		
		public void SetModified_false()
		{
			// Nothing happens until one of the two methods above has created an instance.
			if(aktBetriebskalendar != null)
			{
				aktBetriebskalendar.SetModified_false();
			}
		}
		
		
	}
}
