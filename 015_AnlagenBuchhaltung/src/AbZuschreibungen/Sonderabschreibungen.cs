/*
 * Holds the values of one special depreciation, an amount plus kind, date and reason as strings,
 * with no logic or database access.
 */
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using DatabaseLibrary;

namespace AnlagenBuchhaltung.AbZuschreibungen
{
	public class Sonderabschreibungen
	{
		private decimal betrag;
		private string art;
		/// <summary>
		/// The date is kept as text; nothing here parses or checks it.
		/// </summary>
		private string datum;
		private string grund;
		
		public decimal Betrag
		{
			get
			{
				return this.betrag;
			}
			set
			{
				betrag = value;
			}
		}
		public string Art
		{
			get
			{
				return this.art;
			}
			set
			{
				art = value;
			}
		}
		public string Datum
		{
			get
			{
				return this.datum;
			}
			set
			{
				datum = value;
			}
		}
		public string Grund
		{
			get
			{
				return this.grund;
			}
			set
			{
				grund = value;
			}
		}

		public Sonderabschreibungen()
		{
		}
	}
}
