using System.Collections;

namespace System
{
	/// <summary>
	/// SortUsingPigeonhole: sorts a list of int values (IDs) ascending by pigeonhole sort (one counter per value
	/// between the smallest and the largest) and returns the sorted values as a new list; doubles stay.
	/// </summary>
	public static class ArrayListErweiterung
	{
		public static ArrayList SortUsingPigeonhole(this ArrayList liste)
		{
			ArrayList ergebnis = new ArrayList(liste.Count);
			if (liste.Count == 0)
				return ergebnis;
			int min = (int)liste[0];
			int max = min;
			foreach (int wert in liste)
			{
				if (wert < min) min = wert;
				if (wert > max) max = wert;
			}
			int[] fächer = new int[(long)max - min + 1];
			foreach (int wert in liste)
				fächer[wert - min]++;
			for (int i = 0; i < fächer.Length; i++)
				for (int n = 0; n < fächer[i]; n++)
					ergebnis.Add(i + min);
			return ergebnis;
		}
	}
}
