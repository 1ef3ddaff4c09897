/*
 * Extends FertigungsDaten with a cost centre ID, its display name and an overhead surcharge rate
 * for differentiated costing. All three are plain get/set values with no checks.
 */
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>
	/// Production data with cost centre and overhead surcharge rate.
	/// </summary>
	public class FertigungsDatenDifferenziert : FertigungsDaten
	{
		#region member
		private int kostenstellenID;
		/// <summary>
		/// Starts as an empty string, so the name is not null unless a caller sets null.
		/// </summary>
		private string kostenstellenbezeichnung = "";
		private decimal gemeinkostenzuschlagssatz;
		#endregion

		#region construction
		public FertigungsDatenDifferenziert()
			: base ()
		{}
		#endregion

		#region Properties
		public int KostenstellenID
		{
			get{return kostenstellenID;}
			set{kostenstellenID = value;}
		}
		public string Kostenstellenbezeichnung
		{
			get{return kostenstellenbezeichnung;}
			set{kostenstellenbezeichnung = value;}
		}
		public decimal Gemeinkostenzuschlagssatz
		{
			get{return gemeinkostenzuschlagssatz;}
			set{gemeinkostenzuschlagssatz = value;}
		}
		#endregion
	}
}
