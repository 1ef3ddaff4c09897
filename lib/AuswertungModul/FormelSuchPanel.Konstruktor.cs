using System.Data;

namespace AuswertungModul
{
	public partial class FormelSuchPanel
	{
		/// <summary>
		/// Baut die Liste der Kennzahlwerte auf und legt die Tabelle an, die SucheBeginnen je Periode füllt
		/// (Periode, Soll, Ist) und die der Druck der Kennzahl (DataSet) bekommt.
		/// </summary>
		public FormelSuchPanel()
		{
			InitializeComponent();
			ds = new DataSet("Kennzahlen");
			dt = new DataTable("Kennzahl");
			dt.Columns.Add("Periode", typeof(string));
			dt.Columns.Add("Soll", typeof(decimal));
			dt.Columns.Add("Ist", typeof(decimal));
		}
	}
}
