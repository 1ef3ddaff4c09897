/*
 * Orders positions ascending by BelegPosition for non-generic sorts; both arguments must be
 * IPosition or the casts throw.
 */
using System;
using System.Collections;

namespace BelegeModul
{
	/// <summary>
	/// Summary description for PositionsSorter.
	/// </summary>
	internal class PositionsSorter : IComparer
	{
		public int Compare(object x, object y)
		{
			IPosition xPos=(IPosition)x;
			IPosition yPos=(IPosition)y;

			return Math.Sign(xPos.BelegPosition-yPos.BelegPosition);
		}
	}
}
