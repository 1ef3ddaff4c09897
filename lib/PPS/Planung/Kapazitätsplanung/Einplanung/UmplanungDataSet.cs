using System;
using System.Data;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Daten einer Umplanung (ein Undo-/Redo-Schritt der Einplanung, als PlanungN.xml gespeichert): je umgeplante
	/// Ressourcenbelegung eine Zeile in "umplanung", mit der alten Zeit als Kindzeile in "umplanung_source" und der
	/// neuen in "umplanung_destination" (je "von" und "bis"); Undo liest die Quelle, Redo das Ziel.
	/// </summary>
	public class UmplanungDataSet : DataSet
	{
		public UmplanungDataSet()
		{
			DataSetName = "UmplanungDataSet";
			DataTable rb = Tables.Add("umplanung");
			rb.Columns.Add("ressourcenbelegungID", typeof(int));
			rb.PrimaryKey = new DataColumn[] { rb.Columns["ressourcenbelegungID"] };
			foreach (string name in new string[] { "umplanung_source", "umplanung_destination" })
			{
				DataTable zeit = Tables.Add(name);
				zeit.Columns.Add("ressourcenbelegungID", typeof(int));
				zeit.Columns.Add("von", typeof(DateTime));
				zeit.Columns.Add("bis", typeof(DateTime));
				Relations.Add(name, rb.Columns["ressourcenbelegungID"], zeit.Columns["ressourcenbelegungID"]);
			}
		}

		/// <summary>Die umgeplanten Ressourcenbelegungen.</summary>
		public DataTable umplanung => Tables["umplanung"];
	}
}
