using System;
using System.Collections;
using System.Text;
using System.IO;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;

namespace Import
{
  /// <summary>      
  /// Schreiben von LOG_Daten
  /// Dies ist eine Hilfsklasse für die Anzeige im Fenster UebersichtTransfer
  /// für Datum, Infotext, Anzahl       
  /// </summary>
  /// <remarks>Verwendung von Hardcopy gleich hardcode.</remarks>
  public class LogFile
  {
    /// <summary>
    /// Every run appends to this one fixed file, shared by all clients.
    /// </summary>
    private const string pfad ="C:\\LogFileTransfer.txt";
    private string logtext;
    private int transferiert;
    private StreamReader lesen;
    private StreamWriter schreiben;
    public System.Collections.ArrayList log;
    private string Mdnr;

    #region Konstruktoren
    /// <summary>
    /// Konstruktor für Hardcopy
    /// </summary>
    public LogFile()
    { 
      this.log=new ArrayList();	
    }
    #endregion
    #region Methoden

    /// <summary>
    /// Schreibt einen Text in die Hardcopydatei LogFileTransfer.txt
    /// </summary>
    /// <param name="text">Inhalt des Eintrags</param>
    /// <param name="anz">Anzahl der transferierten Datensätze</param>
    /// <param name="mdnr">Mandantennummer</param>
    public void LogSchreiben(string text, int anz,string mdnr)
    {
      this.logtext=text;
      this.transferiert=anz;
      this.Mdnr=mdnr;

      // The file is opened in append mode with Windows-1252; the writer stays open until
      // SchreibenSchließen is called.
      this.schreiben=new StreamWriter(pfad,true,System.Text.Encoding.GetEncoding(1252));//es hängt an
      System.Text.StringBuilder log = new System.Text.StringBuilder();

      // One line holds: timestamp; "Mandant: "; client number; text; count. For example,
      // "…;Mandant: ;12;Sachkonten;40".
      log.Append(System.DateTime.Now);
      log.Append(";");
      log.Append("Mandant: ");
      log.Append(";");
      log.Append(this.Mdnr);
      log.Append(";");
      log.Append(this.logtext);
      log.Append(";");
      log.Append(transferiert);

      schreiben.WriteLine(log.ToString());
      log.Length=0;
      
    }

    /// <summary>
    /// Lesen der Hardcopy-Datei
    /// </summary>
    public int LogLesen()
    {     
      // Any failure to open or read, including a missing file, shows an information box and
      // returns -1; success returns 1.
      try
      {                     
        this.lesen=new StreamReader(pfad,System.Text.Encoding.GetEncoding(1252));       
        string str="";
        // Lines are appended to log, which is never cleared, so reading twice on the same instance
        // adds every line again.
        while (str!=null)
        {
          str=lesen.ReadLine();
          if (str!=null)
            log.Add(str);
        }
        return 1;
      }
      catch
      {
        MessageBox.Show(Sprachtools.Translate("Es ist noch kein LogFile vorhanden"),Sprachtools.Translate("Achtung!"),
          MessageBoxButtons.OK,MessageBoxIcon.Information);
        return -1;        
      }
    }

    /// <summary>
    /// Schließen des Schreiben-StreamWriters
    /// </summary>
    public void SchreibenSchließen()
    { 
      this.schreiben.Close();
    }

    /// <summary>
    /// Schließen des Lesen-StreamReader
    /// </summary>
    public void LesenSchließen()
    {
      lesen.Close();
    }

    #endregion
  }
}
