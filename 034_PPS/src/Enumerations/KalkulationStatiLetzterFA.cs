/*
 * Keeps a single lazily created instance, reached through Singleton, that holds a status list, a
 * parent technology id and a flag for reusing the last settings.
 */
namespace PPS.Enumerations
{
public class KalkulationStatiLetzterFA
	{
		internal System.Collections.ArrayList Stati;
		private static KalkulationStatiLetzterFA singleton;
		/// <summary>
		/// The private constructor leaves the Singleton getter as the only way to obtain an
		/// instance.
		/// </summary>
		private KalkulationStatiLetzterFA(){}
		internal int ParentTechID;
		public bool UseLastSettingsIfPossible;
		public static KalkulationStatiLetzterFA Singleton
		{
			get
			{
				// First access sets ParentTechID to 0, turns the flag off and creates an empty
				// Stati list, so callers never see a null list.
				if(singleton==null)
				{
					singleton=new KalkulationStatiLetzterFA();
					singleton.ParentTechID=0;
					singleton.UseLastSettingsIfPossible=false;
					singleton.Stati=new System.Collections.ArrayList();
				}

				return singleton;
			}
		}
	}
}
