using System.Collections;

namespace PPS.Fertigungsaufträge{
	/// <summary>
	/// Zusammenfassung für FertigungsauftragHistoryComparer.
	/// </summary>
	public class FertigungsauftragHistoryComparerMitAG : IComparer
	{
		public FertigungsauftragHistoryComparerMitAG()
		{
		}

		public int Compare(object X,object Y)
		{
			// führt einen Sortierung durch
			FertigungsauftragHistory fahX=X as FertigungsauftragHistory;
			FertigungsauftragHistory fahY=Y as FertigungsauftragHistory;
			// If either argument is not a FertigungsauftragHistory, the pair counts as equal, so
			// mixed lists keep no defined order.
			if(fahX==null || fahY==null)
				return 0;
			//erst einmal nach dem Fertigungsauftrag sortieren
			if(fahX.FapID < fahY.FapID)
				return -1;
			if(fahX.FapID> fahY.FapID)
				return 1;

			//nu nach dem Datum
			if(fahX.EingetragenAm.Date<fahY.EingetragenAm.Date)
				return -1;
			if(fahX.EingetragenAm.Date>fahY.EingetragenAm.Date)
				return 1;
			//nu nach dem Status
			if(fahX.Status.ID!=fahY.Status.ID)
			{
				if(fahX.StatusSortiernummer<fahY.StatusSortiernummer)
					return -1;
				if(fahX.StatusSortiernummer>fahY.StatusSortiernummer)
					return 1;
			}

			//Sortierung nach IstPersonaleintrag
			if(fahX.IstPersonaleintrag && !fahY.IstPersonaleintrag)
				return -1;
			if(!fahX.IstPersonaleintrag && fahY.IstPersonaleintrag)
				return 1;
		
			//Sortierung nach IstMaschineneintrag
			if(fahX.IstMaschineneintrag && !fahY.IstMaschineneintrag)
				return -1;
			if(!fahX.IstMaschineneintrag && fahY.IstMaschineneintrag)
				return 1;
		
			//nu noch nach der IstMenge
			if(fahX.Istmenge<fahY.Istmenge)
				return -1;
			if(fahX.Istmenge>fahY.Istmenge)
				return 1;
			return 0;
		}
	}
}
