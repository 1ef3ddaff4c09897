using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using BelegeModul;

namespace LagerModul
{
	/// <summary>
	/// Summary description for StücklistenObjekt.
	/// </summary>
	public class StücklistenObjekt : SuchergebnisObjekt
	{
		/// <summary>
		/// ID of the parts list the hit belongs to.
		/// </summary>
		private int stücklistenID;
		/// <summary>
		/// Gibt die StücklistenID zurück
		/// </summary>
		public int StücklistenID
		{
			get
			{
				return stücklistenID;
			}
		    set
		    {
		        stücklistenID = value;
		    }
		}
		
		/// <summary>
		/// ID of the single entry within that parts list.
		/// </summary>
		private int stücklistenObjektID;
		/// <summary>
		/// Gibt die StücklistenObjektID zurück
		/// </summary>
		public int StücklistenObjektID
		{
			get
			{
				return stücklistenObjektID;
			}
		    set
		    {
		        stücklistenObjektID = value;
		    }
		}
            
		public StücklistenObjekt () : base()
		{ }
	}
}
