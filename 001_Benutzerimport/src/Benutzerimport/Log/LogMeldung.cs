/*
 * Plain data holder for one log message: status, location, message text, record number, the value
 * passed, the target field and the function. The strings start empty and the number starts at
 * zero; LogFile writes and reads back only Status, Wo and Fehlermeldung.
 */
namespace Benutzerimport.Log{
  public class LogMeldung{
    public LogMeldung(){}
    #region ...Variablen...
    private string status  = "";
    private string wo      = "";
    private string fehlermeldung = "";
    private int datensatznummer;
    private string zug_wert  = "", zug_feld = "", funktion = "";
    #endregion
		
    #region ...Properties...
    public string Status{
      get{return status;}
      set{status = value;} }
    public string Wo{
      get{return wo;}
      set{wo = value;} }
    public string Fehlermeldung{
      get{return fehlermeldung;}
      set{fehlermeldung = value;} }
    public int Datensatznummer{
      get{return datensatznummer;}
      set{datensatznummer = value;} }
    public string Wert_der_übergeben_wurde{
      get{return zug_wert;}
      set{zug_wert = value;} }
    public string Feld_dem_übergeben_wurde{
      get{return zug_feld;}
      set{zug_feld = value;} }
    public string Funktion{
      get{return funktion;}
      set{funktion = value;} }
    #endregion
  }
}
