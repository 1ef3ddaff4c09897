using System;
using System.Xml;
using System.Xml.Schema;
using System.Data;
using System.IO;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
  /// <summary>
  /// File store for undo data under StartupPath\PlanungXML. Registry.xml holds one row with undoID
  /// and redoID, where -1 means none. Each step is stored in PlanungN.xml, numbered from 1.
  /// </summary>
  [Obsolete("Das Konzept Änderungen in XML-Dateien zu schreiben wurde verworfen, bitte stattdessen UndoRedoLog verwenden.")]
  public class FileWorking
  {
    #region AutoUndoFunktion

    private static bool RegistrySchemeExists()
    {
      return File.Exists(Application.StartupPath+ "\\PlanungXML\\Registry.xsd");
    }

    private static bool RegistryDataExists()
    {
      return File.Exists(Application.StartupPath + "\\PlanungXML\\Registry.xml");
    }

    private static String RegistrySchemeFilePath()
    {
      return Application.StartupPath + "\\PlanungXML\\Registry.xsd";
    }

    private static String RegistryDataFilePath()
    {
      return Application.StartupPath + "\\PlanungXML\\Registry.xml";
    }

    private static bool PlanungDataExists(int ID)
    {
      return File.Exists(Application.StartupPath + "\\PlanungXML\\Planung" + ID.ToString() + ".xml");
    }

    private static String PlanungDataFilePath(int ID)
    {
      return Application.StartupPath + "\\PlanungXML\\Planung" + ID.ToString() + ".xml";
    }

    /// <summary>
    /// Both the schema and the data file must exist. The schema is read first so that the column
    /// types (such as the int IDs) come from it.
    /// </summary>
    private static DataSet LoadRegistry()
    {
      if (!RegistrySchemeExists())
      {
        throw new FileNotFoundException(Sprachtools.Translate("Das Registryschema konnte nicht gefunden werden!"));
      }
      if (!RegistryDataExists())
      {
        throw new FileNotFoundException(Sprachtools.Translate("Die Registrydaten konnten nicht gefunden werden!"));
      }

      DataSet dstemp = new DataSet();

      dstemp.ReadXmlSchema(RegistrySchemeFilePath());
      dstemp.ReadXml(RegistryDataFilePath());

      return dstemp;
    }

    /// <summary>
    /// The FileStream is always closed in finally. Reading errors are wrapped into a general
    /// Exception.
    /// </summary>
    private static UmplanungDataSet LoadPlanung(int ID)
    {
      if (!PlanungDataExists(ID))
      {
        throw new FileNotFoundException(Sprachtools.Translate("Die benötigte Daten zum Undo konnten nicht gefunden werden!"));
      }

      UmplanungDataSet umplanungstemp = new UmplanungDataSet();

      FileStream xmlFs = new FileStream(PlanungDataFilePath(ID),FileMode.Open);

      XmlTextReader xmlTR = new XmlTextReader(xmlFs);
      xmlTR.XmlResolver = null;

      XmlValidatingReader xmlVR = new XmlValidatingReader(xmlTR);

      //Den Validation EventHandler registrieren
      xmlVR.ValidationEventHandler += new ValidationEventHandler(xmlVR_ValidationEventHandler);

      try
      {
        //Dataset zurückgeben
        umplanungstemp.ReadXml(xmlVR);
        return umplanungstemp;
      }
      catch (XmlException xe)
      {
        throw new Exception(Sprachtools.Translate("Beim Lesen der Daten ist ein Fehler aufgetreten! {0}",xe.Message));
      }
      finally
      {
        xmlFs.Close();
      }
    }


    private static void xmlVR_ValidationEventHandler(object sender, ValidationEventArgs e)
    {
      throw new XmlException(Sprachtools.Translate("Die eingelesenen XML-Daten sind nicht schemakonform!"));
    }




    public static UmplanungDataSet LoadUndoDataSet()
    {
      //Lade Registry
      DataSet registry = LoadRegistry();

      // Only the first row of the registry table is read or written.
      DataRow r = registry.Tables["registry"].Rows[0];

      //Erhalte IDs für Undo und Redo
      int undoID = (int)r["undoID"];
      int redoID = (int)r["redoID"];

      if (undoID == -1)
        throw new ApplicationException(Sprachtools.Translate("Rückgängig machen (Undo) nicht möglich!"));

      //Setze die neue RedoID für das zu ladende Dataset
      int neueRedoID= 0;

      // The first undo after a new entry makes the step just undone the redo target. Later undos
      // move redo back one step each.
      if (redoID == -1)
        neueRedoID = undoID;
      else
        neueRedoID = redoID - 1;

      //Lade die Daten aus der Datei mit der ID undoID
      UmplanungDataSet umplanung = LoadPlanung(undoID);

      //Schreibe die registry wieder zurück. Setze undoID=undoID-1, außer undoID = 0, dann schreibe -1.
      int newUndoID = undoID - 1;
      // The step that reaches ID 1 writes -1, so undo stops there. With undoID 1, file 1 is loaded
      // and the stored undoID becomes 0.
      if (newUndoID == 0)
        newUndoID = -1;

      r["undoID"] = newUndoID;
      r["redoID"] = neueRedoID;

      registry.WriteXml(RegistryDataFilePath());
      
      return umplanung;
	  }

    public static UmplanungDataSet LoadRedoDataSet()
    {
      //Lade Registry
      DataSet registry = LoadRegistry();

      DataRow r = registry.Tables["registry"].Rows[0];

      //Erhalte IDs für Undo und Redo
      int undoID = (int)r["undoID"];
      int redoID = (int)r["redoID"];

      // Redo needs a stored redoID. Its file is loaded before the registry is written.
      if (redoID == -1)
        throw new ApplicationException(Sprachtools.Translate( "Wiederholen (Redo) nicht möglich!"));

      int pivotID = 0;

      //Wenn undoID=-1, dann ist redoID=lastID+1, daher gilt pivotID=1
      if (undoID == -1)
        pivotID = 1;
      else
        pivotID = undoID + 1;


      int newRedoID = redoID + 1;

      // When no further file follows, redo is marked as exhausted with -1.
      if (!PlanungDataExists(newRedoID))
        newRedoID = -1;
      

      UmplanungDataSet umplanung = LoadPlanung(redoID);

      //Schreibe die registry wieder zurück. Setze undoID=undoID+1,redoID=redoID+1 außer redoID = -1, dann schreibe -1.
      r["undoID"] = pivotID;
      r["redoID"] = newRedoID;

      registry.WriteXml(RegistryDataFilePath());

      //Dataset zurückgeben
      return umplanung;
    }

    public static UmplanungDataSet LoadEmptyPlanungDataSet()
    {
      return new UmplanungDataSet();
    }

    /// <summary>
    /// Saving a new step deletes every redo file from redoID upward for as long as consecutive
    /// files exist. The new step then takes redoID as its number, and redo is cleared.
    /// </summary>
    public static void DatenZurückschreiben(UmplanungDataSet dsPlanung)
    {
      //Eine neue Datei (oder alle löschen von redoID dran, falls vorhanden) anlegen
      //Löschen aller restlichen Dateien bis redoID=-1
      DataSet registry = LoadRegistry();

      DataRow r = registry.Tables["registry"].Rows[0];

      int redoID = (int)r["redoID"];
      int undoID = (int)r["undoID"];
      int newUndoID, newRedoID;

      //Es sind keine "Daten" zum Wiederholen vorhanden 
      if (redoID == -1)
      {
        //Setze die neue ID
        if (undoID == -1)
          newUndoID = 1;
        else
          newUndoID = undoID + 1;

        newRedoID = -1;
      }
      else
      {
        //Lösche alle folgenden Dateien die noch gespeichert sind (redoID->neue Datei) wegen Redo;

        int deleteID = redoID;

        while (PlanungDataExists(deleteID))
        {
          File.Delete(PlanungDataFilePath(deleteID));
          deleteID++;
        }

        newUndoID = redoID;
        newRedoID = -1;
      }

      // FileMode.Create overwrites an existing file with the same number. The XmlTextWriter is not
      // flushed before the stream is closed.
      FileStream pStream = new FileStream(PlanungDataFilePath(newUndoID), FileMode.Create);

      try
      {
        dsPlanung.WriteXml(new XmlTextWriter(pStream, System.Text.UnicodeEncoding.UTF8));
      }
      finally
      {
        pStream.Close();
      }

      r["undoID"] = newUndoID;
      r["redoID"] = newRedoID;

      registry.WriteXml(RegistryDataFilePath());
    }

    ///<summary>
    ///Löscht die gepseicherten Planungsdaten
    ///</summary> 
    public static void ResetAll()
    {
      // The registry is reset before files are deleted. Deletion stops at the first gap in the
      // numbering.
      DataSet registry = LoadRegistry();

      DataRow r = registry.Tables["registry"].Rows[0];

      r["undoID"] =-1;
      r["redoID"]= -1;

      registry.WriteXml(RegistryDataFilePath());

      int deleteID = 1;

      while (PlanungDataExists(deleteID))
      {
        File.Delete(PlanungDataFilePath(deleteID));
        deleteID++;
      }
    }
#endregion
  }
}
