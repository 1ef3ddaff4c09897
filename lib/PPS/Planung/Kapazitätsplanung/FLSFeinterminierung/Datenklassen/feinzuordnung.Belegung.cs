namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
	public partial class feinzuordnung
	{
		/// <summary>
		/// A new, not yet stored section of a fine-scheduling occupancy (FLSFein makes one per resource of the work step's
		/// own performance): it takes the occupancy's processing kind and net minutes; times and resource are set by the
		/// planning before it is saved.
		/// </summary>
		public feinzuordnung(flsRessourcenbelegung rb)
		{
			ressourcenbelegung = rb;
			ressBelegungID = rb.ID;
			bearbTyp = rb.BearbTyp;
			nettoMinuten = rb.NettoMinuten;
			status = ZuordnungStatus.KEINE;
		}
	}
}
