/*
 * Splits a free-text name such as "Herr Dr. Hans Meier" into salutation, title, first name and
 * last name. Known salutations and titles come from two static sorted lists that Init_SL fills
 * once from the Anrede and Titel tables, keyed by text and mapping to their IDs. Anrede_Splitter
 * consumes the tokens in order: an optional salutation, then the longest run of words that forms a
 * known title, then the first names, and finally the last token.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
namespace Benutzerimport.Base{
  public class NVAT{
    public int anrede_id;
    public int titel_id;
    public string anrede="";
    public string titel="";
    public string vname="";
    public string nname="";
    private static SortedList sl1;
    private static SortedList sl2;
    /// <summary>
    /// Both lists are assigned before the queries run, so after a failure they stay non-null and
    /// Anrede_Splitter does not call Init_SL again.
    /// </summary>
    public static void Init_SL(){
      sl1 = new SortedList();
      sl2 = new SortedList();
      try{
        DB_Connection db = User.Current.Datenbankverbindung;
        using (DataReaderEx dr1 = db.getResultReaderEx("SELECT AnredeID,aAnrede FROM Anrede")){
          while (dr1.Read())sl1.Add(dr1.GetString(1),dr1.GetInt32(0)); }
        using (DataReaderEx dr2 = db.getResultReaderEx("SELECT TitelID,aTitel FROM Titel")){
          while (dr2.Read())sl2.Add(dr2.GetString(1),dr2.GetInt32(0)); }
        {
          // Adds short and foreign aliases that map to the IDs of "Herr" and "Frau"; if either key
          // is missing, the cast throws and the catch reports it through the notification.
          int id = (int)sl1["Herr"];
          if (!sl1.ContainsKey("Herrn")) sl1.Add("Herrn",id);
          if (!sl1.ContainsKey("Hr.")) sl1.Add("Hr.",id);
          if (!sl1.ContainsKey("Mr.")) sl1.Add("Mr.",id);
          id = (int)sl1["Frau"];
          if (!sl1.ContainsKey("Fr.")) sl1.Add("Fr.",id);
          if (!sl1.ContainsKey("Mrs.")) sl1.Add("Mrs.",id);
          if (!sl1.ContainsKey("Nrs.")) sl1.Add("Nrs.",id);
        }
      }catch(Exception ex){
        ZephirEvents.Notification(ex, Sprachtools.Translate("Anrede_Splitter"));
      }
    }
    public static NVAT Anrede_Splitter(string raw)
    {
      if (sl1 == null) Init_SL();
      NVAT rs = new NVAT();
      // Collapses short runs of spaces before splitting on single spaces; leading and trailing
      // spaces are removed by Trim.
      string[] ts = raw.Trim().Replace("   "," ").Replace("  "," ").Split(' ');
      int i = 0;
      if (ts.Length <= i) return rs;
      if (sl1.ContainsKey(ts[i]))
      {
        rs.anrede = ts[i];
        rs.anrede_id = (int) sl1[rs.anrede];
        ++i;
      }
      if (ts.Length <= i) return rs;
      if (sl2.ContainsKey(ts[i]))
      {
        string t = "";
        // Grows the title one word at a time while the joined text is still a known title; the
        // condition j+1 < ts.Length keeps the last token out of the title. For example, if "Dr."
        // is known but "Dr. Hans" is not, the title is "Dr." and i points to "Hans".
        for(int j=i; j+1 < ts.Length; j++)
        {
          t = t + ' ' + ts[j];
          t = t.Trim();
          if (!sl2.ContainsKey(t)) {
            i=j;
            break;
          } else {
            rs.titel = t;
            rs.titel_id = (int)sl2[t];
            i=j+1;
          }
        }
      }
      if (ts.Length <= i) return rs;
      // All remaining tokens except the last are joined into the first name, and the last one
      // becomes the last name.
      while(i+1 < ts.Length){
        rs.vname = rs.vname + " " + ts[i];
        ++i;
      }
      rs.vname = rs.vname.TrimStart();
      if (ts.Length <= i) return rs;
      // A comma marks the form "Meier, Hans": the text before it becomes the last name without its
      // trailing comma, and the final token becomes the first name.
      if(rs.vname.IndexOf(',')==-1)rs.nname = ts[i];
      else {
        rs.nname = rs.vname.TrimEnd(',');
        rs.vname = ts[i];
      }
      return rs;
    }

  }
}
