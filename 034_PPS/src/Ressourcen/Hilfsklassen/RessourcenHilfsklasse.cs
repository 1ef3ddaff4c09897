/*
 * Decides whether a structure type counts as a human resource: worker, worker group and worker
 * pool types give true, and machine, machine pool and tool types give false.
 */
using System;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Hilfsklassen
{
	public class RessourcenHilfsklasse
	{
		public static bool IsHumanRessource(WindowsControlLibrary.Strukturen.StrukturTyp typ)
		{
			if(typ == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft ||
				typ == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftgruppe ||
				typ == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftpool)
				return true;

			if(typ == WindowsControlLibrary.Strukturen.StrukturTyp.Maschine ||
				typ == WindowsControlLibrary.Strukturen.StrukturTyp.Maschinenpool || 
				typ == WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge)
				return false;

			// Any other StrukturTyp value throws instead of being treated as either kind, so
			// callers must be ready for an ApplicationException.
			throw new ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
		}
	}
}
