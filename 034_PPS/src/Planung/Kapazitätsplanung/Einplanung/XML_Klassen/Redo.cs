/*
 * Reapplies a stored rescheduling from the XML files. FileWorking.LoadRedoDataSet advances the
 * registry and returns the data set. Each row's resource allocation then takes von and bis from
 * its first umplanung_destination child row and is saved individually.
 */
using System;
using System.Data;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
  [Obsolete("Das Konzept Änderungen in XML-Dateien zu schreiben wurde verworfen, bitte stattdessen UndoRedoLog verwenden.")]
  public class Redo
	{
		public static void MakeRedo()
		{
			UmplanungDataSet vorherigeRBMap;
			vorherigeRBMap = FileWorking.LoadRedoDataSet();
			
			foreach (DataRow rbRow in vorherigeRBMap.Tables["umplanung"].Rows)
			{
				Ressourcenbelegung rb = new Ressourcenbelegung((int)rbRow["ressourcenbelegungID"]);
				rb.DateVon = (DateTime) rbRow.GetChildRows("umplanung_destination")[0]["von"];
				rb.DateBis = (DateTime) rbRow.GetChildRows("umplanung_destination")[0]["bis"];
				rb.Save();
			}
		}	
	}
}
