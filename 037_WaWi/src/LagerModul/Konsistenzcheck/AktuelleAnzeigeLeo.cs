/*
 * Bundles a grid cell, its DataRow and the LagerEinzelobjekt taken from that row's column at index
 * 15, all replaceable through properties.
 */
using System.Data; 
using WaWi.Artikel.Lagerverwaltung;
using System.Windows.Forms;
namespace LagerModul.Konsistenzcheck
{
	public class AktuelleAnzeigeLeo
	{
		private DataRow dr;
		private	DataGridCell dgc = new DataGridCell();
		private object o = new object();
	
		#region ctor *************************************************************
		public AktuelleAnzeigeLeo(DataGridCell dgCell, DataRow dRow)
		{
			dgc = dgCell;
			dr = dRow;
			// The "as" cast yields null when column 15 holds another type, so LagerObjekt then
			// returns null. The initializer values of the fields are overwritten here.
			o = dRow.ItemArray[15] as LagerEinzelobjekt;
		}
		#endregion

		#region Properties *******************************************************
	
	
		public DataGridCell Zelle
		{
			get{return dgc;}
			set{dgc=value;}
		}
		public DataRow Zeile
		{
			get{return dr;}
			set{dr=value;}
		}
		public LagerEinzelobjekt LagerObjekt
		{
			get{return (LagerEinzelobjekt) o;}
			set{o=value;}
		}
		#endregion
	}
}
