/*
 * Parses a range command of the form "[start..end]" and then steps a counter from start toward
 * end, one unit per call to Zählen. The static check LässtSichDerBefehlBearbeiten runs first, and
 * the constructor fills the fields only when it passes; otherwise they keep their defaults.
 */
using System;
using WindowsControlLibrary.Globalization;
namespace Benutzerimport.Base{
  public class Funktionsindex{
    private string startIndex;
    private string endIndex;
    private int    index;
    public string StartIndex{get{return startIndex;}}
    public string EndIndex{get{return endIndex;}}
    public int Index{get{return index;}}
    #region ...Cunstructoren...
    public Funktionsindex(string Befehl){
      if (LässtSichDerBefehlBearbeiten(Befehl)){
        // Substring(1, ...) skips the opening bracket, so "[3..7]" yields start "3" and end "7".
        this.startIndex = Befehl.Substring(1,Befehl.IndexOf("..")-1);
        this.endIndex   = Befehl.Substring(Befehl.IndexOf("..")+2,Befehl.IndexOf("]")-Befehl.IndexOf("..")-2);
        // An end of "X" or "x" means open-ended and is stored as the text of int.MaxValue, so that
        // Zählen can parse it like any other bound.
        if (endIndex.ToUpper()=="X")endIndex = int.MaxValue.ToString();
        this.index = int.Parse(startIndex);
      }
    }
    public static bool LässtSichDerBefehlBearbeiten(string Befehl){
      if (Befehl != null && Befehl != ""){
        try{
          string s_start = Befehl.Substring(1,Befehl.IndexOf("..")-1);
          string s_end   = Befehl.Substring(Befehl.IndexOf("..")+2,Befehl.IndexOf("]")-Befehl.IndexOf("..")-2);
          int.Parse(s_start);
          // An "X" end counts as valid without being parsed; any parse or substring failure makes
          // the command invalid.
          if (s_end.ToUpper()!="X") int.Parse(s_end); else return true;
        }catch(Exception){ return false; }
      return true;
      }else return false;
    }
    #endregion
    #region ...Methoden...
    public void Zählen(){//eventuell mit Range Limitierung lösen zu späterem zeitpunkt überlegen 
      // When start is greater than end, the counter counts down, otherwise up, and it stops at
      // end; "[5..2]" gives 5, 4, 3, 2, 2.
      if (int.Parse(startIndex) > int.Parse(endIndex)){ //wenn ++ dann <
        if (index > int.Parse(endIndex))--index; //--
      }else if (index < int.Parse(endIndex))++index; //wenn -- dann >
    }
    #endregion
  }
}
