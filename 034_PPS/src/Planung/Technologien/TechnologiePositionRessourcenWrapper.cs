/*
 * Pairs one TechnologiePosition with a list of EigenleistungRessourcen. The list can be passed in
 * as is or started from a single resource.
 */
using System.Collections;
using PPS.Planung.Arbeitsgänge;
using DatabaseLibrary;


namespace PPS.Planung.Technologien
{	
	public class TechnologiePositionRessourcenWrapper
	{		
		public ArrayList             ELRessourcen;
		public TechnologiePosition   TechPosition;

		public TechnologiePositionRessourcenWrapper(ArrayList elressourcen, TechnologiePosition techPosition)
		{			
			ELRessourcen = elressourcen;
			TechPosition = techPosition;			
		}

		public TechnologiePositionRessourcenWrapper(EigenleistungRessourcen elr, TechnologiePosition techPosition)
		{			
			ELRessourcen = new ArrayList();
			ELRessourcen.Add(elr);
			TechPosition = techPosition;			
		}


		/// <summary>
		/// Does not add the resource when an entry with the same Ressource.ID is already there. A
		/// list passed to the first constructor is stored without this check.
		/// </summary>
		public void AddEigenleistungRessource(EigenleistungRessourcen elr)
		{
			foreach(EigenleistungRessourcen rc in ELRessourcen)
			{
				if(rc.Ressource.ID == elr.Ressource.ID)
					return;
			}
			ELRessourcen.Add(elr);			
		}		
		
	}


}
