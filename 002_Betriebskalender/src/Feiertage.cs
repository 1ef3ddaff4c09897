/*
 * Tells whether a date is a holiday in a federal state. It first checks the movable holidays
 * returned for that state and date, then fixed holidays matched by month and day in the Feiertage
 * table. The one-argument overload uses the state from the current user's client address.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Betriebskalender
{
	public class Feiertage
	{
		private Feiertage()
		{
		}

		public static bool IsFeiertag(DateTime datum, int bundeslandID)
		{
			ArrayList beweglicheFeiertage = BeweglicherFeiertag.GetBeweglicheFeiertage(bundeslandID,datum);
			foreach(BeweglicherFeiertag bf in beweglicheFeiertage)
			{
				if(bf.Feiertagsdatum == datum)
				{
					return true;
				}
			}
			IList IDs = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw("select FeiertagID from Feiertage where BlandID="  + bundeslandID + " and MONTH(datefeiertag) =" + datum.Month + " and DAY(datefeiertag) =" + datum.Day);
			if(IDs.Count != 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsFeiertag(DateTime datum)
		{
			return IsFeiertag(datum, User.Current.Mandant.Anschrift.BundID);
		}
	}
}
