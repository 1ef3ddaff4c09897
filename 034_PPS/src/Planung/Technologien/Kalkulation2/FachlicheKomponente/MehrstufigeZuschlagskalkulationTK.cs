using WindowsControlLibrary.Globalization;
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Adds fixed-cost fields to the multi-stage calculation; Kalkulieren is inherited unchanged,
	/// so these fields are only stored and not computed here.
	/// </summary>
	public class MehrstufigeZuschlagskalkulationTK : MehrstufigeZuschlagskalkulationVK
	{
		private decimal selbstkostenVariabel;
		/// <summary>
		/// Percentage applied to the variable cost price, as the property comment states.
		/// </summary>
		private decimal fixkostenzuschlagssatz;
		private decimal fixkosten;

		/// <summary>
		/// Mehrstufige TK
		/// Berücksichtigt Einzelkosten, Gemeinkosten, Fixkosten (zuschlagskalkulation)
		/// </summary>
		public MehrstufigeZuschlagskalkulationTK()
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
