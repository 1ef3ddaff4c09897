/*
 * Signals an illegal operation caused by an incomplete article position. It carries that position
 * so that a handler can read it through Position alongside the message.
 */
using WindowsControlLibrary.Base;
using DatabaseLibrary.Base;
using FiBuModul;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Resources;

namespace BelegeModul
{
	/// <summary>
	/// Summary description for PositionIncompleteException.
	/// </summary>
	internal class PositionIncompleteException : ZephirIllegalOperationException
	{
		private IArtikelPosition pos;

		public PositionIncompleteException(string msg, IArtikelPosition pos) : base(msg)
		{
			this.pos=pos;
		}

		public IArtikelPosition Position
		{
			get
			{
				return pos;
			}
		}
	}
}
