/*
 * Writes and reads import log files in code page 1252. Each LogEintrag is written as a header line
 * "Startzeit;Mandant;Importtyp;Transferdatei;Erfolgreich;Fehler", then one
 * "Status;Wo;Fehlermeldung" line per LogMeldung, and then a line "#". For writing, NeuesLogFile
 * creates the file in Import_Log under the application start folder, LogSchreiben writes every
 * collected entry and Schließen closes it. The path constructor reads an existing file back into
 * the entry list.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization; //für Übersetzungen

namespace Benutzerimport.Log{
  public class LogFile{
    public LogFile(string pfad){
      if(File.Exists(pfad)) LogLesen(pfad);
    }
    public LogFile(){}
    #region ...Variablen...
    private string pfad       = "";
    /// <summary>
    /// The folder is fixed when the object is created.
    /// </summary>
    private string ordnerpfad = Application.StartupPath + "\\Import_Log";
    private string logfilename = "";
    private ArrayList logeintraege = new ArrayList();
    private StreamWriter write;
    private StreamReader reader;
    #endregion

    #region ...Properties...
    public ArrayList LogEinträge{
      get{return logeintraege;}
      // Assigning to this property appends the value to the list instead of replacing it.
      set{logeintraege.Add(value);} }
    public string LogFileName{
      get{return logfilename;} }
    #endregion

    #region ...Methoden...
    public string NeuesLogFile(string profilname){
      CheckExistsLogDirectory();
      Random r = new Random();
      //pfaderstellung
      try{
        // Spaces become underscores, and the regex then removes any remaining non-word characters,
        // so the profile "Lohn-Import 2" gives "..._LohnImport_2".
        string filename = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + profilname.Replace(' ','_');
        pfad = pfad + ordnerpfad + "\\" + System.Text.RegularExpressions.Regex.Replace(filename,"\\W+","") + ".txt";
        write = new StreamWriter(pfad,false,System.Text.Encoding.GetEncoding(1252));

      }
      catch(ArgumentException){
        // A profile name that makes an invalid path surfaces as a translated ApplicationException.
        throw new ApplicationException(Sprachtools.Translate("Logdatei konnte nicht erstellt werden. Prüfen Sie den Profilnamen auf illegale Zeichen")); }
      
      return pfad;
    }
    public void LogSchreiben(){
      // Does nothing until NeuesLogFile has opened a writer.
      if(write != null){
        LogEintrag le;
        LogMeldung lm;
        int zwisch;
        for(int loge=0; loge<logeintraege.Count;loge++){
          le = (LogEintrag) logeintraege[loge];
          write.WriteLine(le.Startzeit+";"+le.Mandant+";"+le.Importtyp+";"+le.Transferdatei+";"+le.Erfolgreich+";"+le.Fehler);
          for(zwisch = 0; zwisch < le.LogMeldung.Count;zwisch++){
            lm = (LogMeldung)le.LogMeldung[zwisch];
            // Line breaks in the message become spaces so that each message stays on one line.
            write.WriteLine(lm.Status+";"+lm.Wo+";"+lm.Fehlermeldung.Replace('\n', ' '));
          }
          // The "#" closes an entry; LogLesen adds an entry to the list only when it reaches this
          // line.
          write.WriteLine("#");
        }
      }
    }
    private void LogLesen(string logpfad){
      reader = new StreamReader(logpfad,System.Text.Encoding.GetEncoding(1252));
      LogEintrag le = null;
      string zeile="";
      bool itsnewlog = true;
      int z=0;
      string[] info;
      while(zeile != null)
      {
        zeile = reader.ReadLine();
        if(zeile == null)break;
        if(zeile.Equals("#")){
          itsnewlog = true;
          logeintraege.Add(le);
          z=0;                                //zurückstelen
        }else{
          if(itsnewlog){
            le = new LogEintrag();
            itsnewlog = false;
          }     
          info = zeile.Split(';');
          // The first line of an entry is taken as the header only if it has at least six fields;
          // the two counts must parse as integers or int.Parse throws. Later lines with at least
          // three fields become messages.
          if(z == 0 && info.Length >= 6){                       //erste zeile nur auslesen wenn info 6 einträge beschreibt
            le.Startzeit     = info[0];
            le.Mandant       = info[1];
            le.Importtyp     = info[2];
            le.Transferdatei = info[3];
            le.Erfolgreich   = int.Parse(info[4]);
            le.Fehler        = int.Parse(info[5]);
            z++;                                //kleiner hack so wird immer die erste zeile der datei ausgelesen
          }         
          else if(info.Length >= 3){
            LogMeldung lm = new LogMeldung();
            lm.Status            = info[0];
            lm.Wo                = info[1];
            lm.Fehlermeldung     = info[2];
            le.LogMeldung.Add(lm);
          }
          zeile = "";
        }
      }
      reader.Close();
    }
    public void Schließen(){
      if(write != null)write.Close();
    }
    #endregion

    #region ...private Methoden...
    #region ...CheckExistsLogDirectory...
    private void CheckExistsLogDirectory(){
      if(!Directory.Exists(ordnerpfad)){
        Directory.CreateDirectory(ordnerpfad);
      }
    }
    #endregion
    #endregion
  }
}
