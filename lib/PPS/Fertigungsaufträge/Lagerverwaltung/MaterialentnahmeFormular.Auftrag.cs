namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public partial class MaterialentnahmeFormular
	{
		/// <summary>Die Materialscheine eines Auftrags (aus den Fertigungsaufträgen geöffnet)</summary>
		public MaterialentnahmeFormular(Fertigungsauftrag Auftrag) : this(false)
		{
			Filtern(Auftrag.ID);
		}
	}
}
