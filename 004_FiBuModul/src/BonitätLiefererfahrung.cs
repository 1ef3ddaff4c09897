/*
 * Maps ids of the liefererfahrung table to their abez text and back, hiding the base methods and
 * keeping its own static cache pair that IntStringListe fills lazily.
 */
using System.Collections.Generic;

namespace FiBuModul
{
	public class BonitätLiefererfahrung : IntStringListe
	{
		private static SortedList<int,string> int2string;
		private static SortedList<string,int> string2int;
		
		new public static string GetBezeichnung(int id)
		{
			return getBezeichung("liefererfahrung", "liefererfahrungid", "abez", id, ref int2string, ref string2int);
		}
		
		new public static int GetID(string bezeichnung)
		{
			return getID("liefererfahrung", "liefererfahrungid", "abez", bezeichnung, ref int2string, ref string2int);
		}
	}
}
