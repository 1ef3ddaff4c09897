using System;
using DatabaseLibrary;

namespace PersonalModul.Unternehmensstruktur
{
	/// <summary>
	/// Was das Werkbereich-Formular der Produktion von einem Bereich braucht.
	/// </summary>
	public partial class Bereich
	{
		/// <summary>Standardbereich (bereiche.bDefault): sein Name bleibt fest.</summary>
		public bool BDefault
		{
			get
			{
				if (this.BereichID == 0)
					return false;
				return Convert.ToInt32(this.dbConn.getScalar("SELECT bDefault FROM bereiche WHERE BereicheID=@id", new Parameter("id", this.BereichID)) ?? 0) != 0;
			}
		}
	}
}
