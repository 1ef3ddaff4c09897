using System;
using System.Data;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
	/// <summary>
	/// Die Daten eines Umplanungsschritts (Datei PlanungN.xml): je umgeplante Ressourcenbelegung eine Zeile in
	/// umplanung (ressourcenbelegungID), darunter über die Beziehung umplanung_source der Zeitraum vorher und über
	/// umplanung_destination der Zeitraum nachher (von, bis).
	/// </summary>
	public class UmplanungDataSet : DataSet
	{
		public UmplanungDataSet()
		{
			DataSetName = "UmplanungDataSet";
			DataTable umplanung = Tables.Add("umplanung");
			DataColumn schlüssel = umplanung.Columns.Add("umplanung_Id", typeof(int));
			schlüssel.AutoIncrement = true;
			schlüssel.ColumnMapping = MappingType.Hidden;
			umplanung.PrimaryKey = new DataColumn[] { schlüssel };
			umplanung.Columns.Add("ressourcenbelegungID", typeof(int));
			foreach (string name in new string[] { "source", "destination" })
			{
				DataTable zeitraum = Tables.Add(name);
				zeitraum.Columns.Add("von", typeof(DateTime));
				zeitraum.Columns.Add("bis", typeof(DateTime));
				DataColumn verweis = zeitraum.Columns.Add("umplanung_Id", typeof(int));
				verweis.ColumnMapping = MappingType.Hidden;
				Relations.Add("umplanung_" + name, schlüssel, verweis).Nested = true;
			}
		}

		public DataTable umplanung
		{
			get { return Tables["umplanung"]; }
		}
	}
}
