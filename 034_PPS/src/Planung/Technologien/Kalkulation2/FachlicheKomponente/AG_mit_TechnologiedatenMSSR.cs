/*
 * Extends the differentiated work-step data with references to machine, machine-pool and tool
 * collections. It inherits all quantities, prices and the other collections unchanged.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	public class AG_mit_TechnologiedatenMSSR : AG_mit_TechnologiedatenDifferenziert
	{
		
		/// <summary>
		/// All three references are null until assigned. Machine and tool lists offer Add, Remove,
		/// Count, an indexer and foreach; the pool collection declares no members.
		/// </summary>
		private Collections.MaschinenCollectionProAG maschinenCollectionProAG;
		private Collections.MaschinenPoolCollectionProAG maschinenPoolCollectionProAG;
		private Collections.WerkzeugCollectionProAG werkzeugCollectionProAG;

		public AG_mit_TechnologiedatenMSSR()
		{
			
		}

		public Collections.MaschinenCollectionProAG MaschinenCollectionProAG
		{
			get	{return maschinenCollectionProAG;}
			set	{maschinenCollectionProAG = value;}
		}

		public Collections.MaschinenPoolCollectionProAG MaschinenPoolCollectionProAG
		{
			get	{return maschinenPoolCollectionProAG;}
			set	{maschinenPoolCollectionProAG = value;}
		}

		public Collections.WerkzeugCollectionProAG WerkzeugCollectionProAG
		{
			get	{return werkzeugCollectionProAG;}
			set	{werkzeugCollectionProAG = value;}
		}
	}
}
