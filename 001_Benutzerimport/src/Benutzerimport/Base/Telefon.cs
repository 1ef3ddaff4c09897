/*
 * Breaks the phone columns of one import record into mobile prefix and number, landline prefix and
 * number, and leftovers. Mobile prefixes come from the Handy table and are loaded once into a
 * static sorted list, where only the keys are used. Splitter reads every column whose index is
 * given in para, cuts each value into digit groups and then classifies the groups. The found-flags
 * are shared across all the columns.
 */
using System;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
namespace Benutzerimport.Base{
  public class Telefon{
    public string handyvorwahl;
    public string handy;
    public string telefonvorwahl;
    public string telefon;
    public string sonstige;
    private static SortedList vorwahlen;
    private static void Init_Vorwahlen(){
      vorwahlen = new SortedList();
      DB_Connection db = User.Current.Datenbankverbindung;
      using (DataReaderEx dr = db.getResultReaderEx("SELECT aVorwahl FROM Handy")){
        while (dr.Read()) vorwahlen.Add(dr.GetString(0),1); }
    }
    public static Telefon Splitter(string[] para,string[,] list,int Datensatz,bool sonstige){
      if (vorwahlen == null) Init_Vorwahlen();
      Telefon tel = new Telefon();
      // Because these flags are set once for the whole call, after the first column has filled the
      // landline fields, any later non-mobile groups fall through to sonstige.
      bool handyvors = false; // handy-vorwahl in der nummer gefunden?
      bool telvors = false; // telefon-vorwahl in der nummer gefunden?
      bool istelefon = false; // handy nummer gefunden?
      bool istelvors = false; // telefon nummer gefunden?
      
      if (vorwahlen == null) Init_Vorwahlen();
      
      for (int i=0; i<para.Length;i++)
      {
        // para holds column indexes as text, and each value is read from row Datensatz of list.
        string nummer = list[Datensatz,int.Parse(para[i])].Trim();
        ArrayList numlist = new ArrayList();
        string temp = null;

        // Builds digit groups. A non-digit other than '-' ends the current group, while '-' is
        // dropped without splitting. "030-1234 / 5678" gives "0301234" and "5678".
        for (int k=0; k<nummer.Length;k++)
        {
          if (nummer[k] < '0' || nummer[k] > '9')
          {
            if (temp != null && nummer[k] != '-')
            {
              numlist.Add(temp);
              temp = null;
              continue;
            }
          }
          if (nummer[k] >= '0' && nummer[k] <= '9') temp = temp + nummer[k];
        }
        if (temp != null) numlist.Add(temp);

        for (int t=0;t<numlist.Count;t++)
        {   //Vorwahlen durchsuchen
          // A group found in the prefix list becomes handyvorwahl, or is appended to sonstige if
          // one is already set, and the next group, if any, becomes handy and is skipped by t++.
          if (vorwahlen.ContainsKey(numlist[t].ToString()))
          {
            if (tel.handyvorwahl == null) tel.handyvorwahl = numlist[t].ToString();
            else{ tel.sonstige += numlist[t].ToString(); }

            handyvors = true;
            // t+2 <= Count means that a group follows at t+1.
            if (t+2<=numlist.Count)
            {
              tel.handy = numlist[t+1].ToString();
              istelefon = true;
              t++;
            }
          }else if (!istelefon && handyvors != false)
          {  
            tel.handy = numlist[t].ToString();
            istelefon = true;        
          }else if (!telvors)
          {
            tel.telefonvorwahl = numlist[t].ToString();
            telvors = true;
            if (t+2<=numlist.Count)
            {
              tel.telefon = numlist[t+1].ToString();
              istelvors = true;
              t++;
            }
          }else if (!istelvors && telvors != false)
          {
            tel.telefon = numlist[t].ToString();
            istelvors = true;
          }else if (numlist[t].ToString()!="/" || numlist[t].ToString()!="''")
          {
            tel.sonstige = tel.sonstige + numlist[t].ToString() + "\r\n";
          }
        }
      }

      return tel;
    }
  }
}
