/*
 * Base class for one exported table. Subclasses supply the name, the description, and the
 * semicolon-separated header, format and data row, plus a ListView column selection; URL and
 * Datenträgernummer are plain settable strings.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Fenvito.Berichtsgenerator.GDPdU
{
	public abstract class GDPdUTabelle
	{
		//Fields
		protected string url = "";
		protected string datenträgernummer = "Datenträger1";


		public abstract string Bezeichnung
		{
			get;
		}
		public abstract string Beschreibung
		{
			get;
		}
		public abstract string Header
		{
			get;
		}
		public abstract string Format
		{
			get;
		}
		public abstract string Row
		{
			get;
		}
		public string URL
		{
			get
			{
				return this.url;
			}
			set
			{
				this.url = value;
			}
		}
		public string Datenträgernummer
		{
			get
			{
				return this.datenträgernummer;
			}
			set
			{
				this.datenträgernummer = value;
			}
		}
		public abstract ICollection ListViewItems
		{
			get;
			set;
		}

		
		public abstract void ResetValues();
		
		
		/// <summary>
		/// Drops CR and LF and turns ';' into ',' so that a value stays on one line and in one
		/// column; a null argument throws, because Replace is called on it.
		/// </summary>
		public static string ReplaceInvalidChars(string s)
		{
			s = s.Replace("\n", "");
			s = s.Replace("\r", "");
			s = s.Replace(";", ",");
			return s;
		}
	}
}
