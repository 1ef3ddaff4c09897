/*
 * Holds one sub-position's type, description, number and position number as a plain data object.
 */
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;

using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge
{
	public class Unterpositionen
	{
		private PosTyp typ;
		private string bezeichnung;
		private string nummer;
		private string posnr;

		/// <summary>
		/// The three strings start empty rather than null, while Typ stays null until it is set. No
		/// setter checks its value, so null can still be assigned later.
		/// </summary>
		public Unterpositionen()
		{
			nummer = "";
			bezeichnung = "";
			posnr = "";
		}


		public PosTyp Typ
		{
			get
			{
				return typ;
			}
			set
			{
				typ = value;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		public string Nummer
		{
			get
			{
				return nummer;
			}
			set
			{
				nummer = value;
			}
		}

		public string PosNr
		{
			get
			{
				return posnr;
			}
			set
			{
				posnr = value;
			}
		}
	}
}
