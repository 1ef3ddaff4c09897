namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Adds fixed-cost fields to the single-stage calculation; nothing here computes them.
	/// </summary>
	public class EinstufigeZuschlagskalkulationTK : EinstufigeZuschlagskalkulationVK
	{
		private decimal selbstkostenVariabel;
		/// <summary>
		/// Percentage applied to the variable cost price.
		/// </summary>
		private decimal fixkostenzuschlagssatz;
		private decimal fixkosten;

		/// <summary>
		/// Einstufige TK
		/// Berücksichtigt Einzelkosten, Gemeinkosten, Fixkosten 
		/// </summary>
		public EinstufigeZuschlagskalkulationTK()
		{
		}

		/// <summary>
		/// Liefert bzw. Setzt den Wert der variablen Selbstkosten
		/// </summary>
		public decimal SelbstkostenVariabel
		{
			get {return selbstkostenVariabel;}
			set {selbstkostenVariabel = value;}
		}

		/// <summary>
		/// Liefert bzw. Setzt den Zuschlagssatz für die Fixkosten von den variablen
		/// Selbstkosten.
		/// </summary>
		public decimal Fixkostenzuschlagssatz
		{
			get {return fixkostenzuschlagssatz;}
			set {fixkostenzuschlagssatz = value;}
		}

		/// <summary>
		/// Liefert bzw. Setzt den Wert der Fixkosten
		/// </summary>
		public decimal Fixkosten
		{
			get {return fixkosten;}
			set {fixkosten = value;}
		}
	}
}
