namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Adds fixed-cost fields to the machine-hour-rate calculation; they are only stored, and no
	/// code here fills them.
	/// </summary>
	public class MaschinenstundensatzrechnungTK : MaschinenstundensatzrechnungVK
	{
		private decimal selbstkostenVariabel;
		/// <summary>
		/// Percentage applied to the variable cost price; nothing in this class reads it.
		/// </summary>
		private decimal fixkostenzuschlagssatz;
		private decimal fixkosten; 
		public MaschinenstundensatzrechnungTK()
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
