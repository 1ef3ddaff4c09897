/*
 * Writes and reads plain-text error logs in the application's startup folder, one file per name
 * and day, encoded as Windows-1252. The constructor that takes a name creates today's file for
 * writing. ErrologSchreiben adds one line per call, and SchreibenSchließen must be called at the
 * end to flush and close the file. ErrorLogLesen builds the same path from a name and a date
 * string and returns the whole file, or null if opening or reading fails.
 */
using System;
using System.Text;
using WindowsControlLibrary.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Import
{
  /// <summary>      
  /// ErrorLog für Datum, Infotext, Anzahl       
  /// </summary>
  public class ErrorLog
  {
    private string pfad;
    private StreamWriter write;
    private StreamReader reader;

    #region Konstruktoren

    /// <summary>
    /// Konstruktor für Hardcopy,die Datei steht im Programmordner
    /// </summary>
    public ErrorLog(string name)
    {
      this.pfad=System.Windows.Forms.Application.StartupPath;
      // Slashes in the short date become dashes so that the date can be part of a file name, for
      // example 3/4/2024 becomes 3-4-2024.
      this.pfad=pfad+"\\ErrorLog_"+name+"_"+(System.DateTime.Now.ToShortDateString().Replace('/','-'));
      // Passing false for append overwrites an existing file, so a second log opened with the same
      // name on the same day replaces the first.
      this.write=new StreamWriter(pfad,false,System.Text.Encoding.GetEncoding(1252));      
    }

    /// <summary>
    /// This constructor leaves the writer null, so only ErrorLogLesen can be used on such an
    /// instance.
    /// </summary>
    public ErrorLog()
    { }

    #endregion

    #region Methoden

    public System.Text.StringBuilder ErrorLogLesen(string name,string d)
    {
      try
      {	
        this.pfad=System.Windows.Forms.Application.StartupPath;
        this.pfad=pfad+"\\ErrorLog_"+name+"_"+d.Replace('/','-');
        this.reader=new StreamReader(pfad,System.Text.Encoding.GetEncoding(1252));
        string s="";
        StringBuilder b=new StringBuilder(1000);
        while (s!=null)
        {
          s=this.reader.ReadLine();
          if (s==null)
            break;
          b.Append(s+"\r\n");
        }
        return b;
      }
      catch
      { return null; }          
      finally
      {
        if (this.reader!=null)
          this.reader.Close();
      }
    }

    public void ErrologSchreiben(string b)
    {
      this.write.WriteLine(b);
    }

    /// <summary>
    /// Schließen des Schreiben-StreamWriters
    /// </summary>
    public void SchreibenSchließen()
    {      
      this.write.Close();
    }
    #endregion
  }
}
