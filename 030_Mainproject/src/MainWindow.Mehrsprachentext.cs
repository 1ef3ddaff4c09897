using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;


using DatabaseLibrary;
using FiBuModul.Zahlungsbedingungen;
using Logistik.Lieferbedingungen;
using Mehrsprachigkeit;
using JallaNix;
using PersonalModul;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Maschinen;
using QMModul;
using Terminal;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Inventur;
using XMLExport;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Mandanten;
using CallaTia;

namespace Fenvito
{
   public partial class MainWindow : Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter, IMandantenwechsel, IMainWindow
   {
#if false // user: declared in MainWindow.cs
        public User user;
#endif

        private void Fix_Mehrsprachentext()
        {
            DB_Connection conn = User.Current.Datenbankverbindung;
            try
            {
                // create a fix table for mehrsprachen text duplikate
                conn.nonquery(@"CREATE TEMPORARY TABLE IF NOT EXISTS textid_fix (
  `PIdx` int(11) NOT NULL AUTO_INCREMENT,
  `RecID` int(11) NOT NULL DEFAULT 0,
  `TextID` int(11) NOT NULL DEFAULT 0,
  `Tag` varchar(5) NOT NULL DEFAULT '',
  `Flag` tinyint(4) NOT NULL DEFAULT 0,
  PRIMARY KEY  (`PIdx`),
  KEY `I_RecID` (`RecID`),
  KEY `I_TextID` (`TextID`)
) ENGINE=MyISAM");
                // The temporary table lives as long as the connection, so a table left over from
                // an earlier run on the same connection would still be there after CREATE ... IF
                // NOT EXISTS; emptying it keeps old rows out of this run.
                conn.nonquery("TRUNCATE textid_fix");

				// Rows with a null or 0 text ID are left out, so every TextID in the table is
				// non-zero. The loop below relies on this when it treats lastvalue 0 as "no group
				// seen yet". Each tag is at most 5 characters to fit the Tag column.
				conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT basisartikelid AS RecID, kurzbeschrid AS TextID, 'BA_KT' AS Tag FROM basisartikel WHERE kurzbeschrid IS NOT NULL AND kurzbeschrid<>0");// 11 = BasisArtikel
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT basisartikelid AS RecID, langbeschrid AS TextID, 'BA_LT' AS Tag FROM basisartikel WHERE langbeschrid IS NOT NULL AND langbeschrid<>0");// 12 = BasisArtikel
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT stuecklistenid AS RecID, texteid AS TextID, 'STULI' AS Tag FROM stuecklisten WHERE texteid IS NOT NULL AND texteid != 0");// 23 = Stücklisten
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT technologieid AS RecID, langtextid AS TextID, 'TECHN' AS Tag FROM technologie WHERE langtextid IS NOT NULL AND langtextid != 0");// 26 = Technologie
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT lieferbedingungid AS RecID, texteid AS TextID, 'LIEFR' AS Tag FROM lieferbedingung WHERE texteid IS NOT NULL AND texteid<>0");// 39 = Lieferbedingungen
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT zbedid AS RecID, TextID AS TextID, 'ZLBED' AS Tag FROM zahlungsbedingungen WHERE TextID IS NOT NULL AND TextID<>0");// 40 = Zahlungsbedingungen
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT Nummer AS RecID, MahntextID AS TextID, 'MHNST' AS Tag FROM mahnstufe WHERE MahntextID IS NOT NULL AND MahntextID<>0");// 41 = Mahnstufen
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT ArbeitsgangID AS RecID, LangtextID AS TextID, 'ARBGN' AS Tag FROM arbeitsgang WHERE LangtextID IS NOT NULL AND LangtextID<>0");// 64 = Arbeitsgaenge
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT MaschinenID AS RecID, LangtextID AS TextID, 'MASCH' AS Tag FROM maschine WHERE LangtextID IS NOT NULL AND LangtextID<>0");// 76 = Maschinen
                conn.nonquery(@"INSERT INTO textid_fix (recid,TextID,tag) SELECT glTextmodulID AS RecID, TexteID AS TextID, 'TXTMD' AS Tag FROM textmodul WHERE TexteID IS NOT NULL AND TexteID<>0");//87 = Textmodul

                conn.nonquery("DROP TEMPORARY TABLE IF EXISTS textid_fix2");
                // MySQL cannot refer to one temporary table twice in the same query, so a copy is
                // needed to join the reference list with itself.
                conn.nonquery("CREATE TEMPORARY TABLE textid_fix2 SELECT * FROM textid_fix");
                conn.nonquery("DROP TEMPORARY TABLE IF EXISTS temp1");
                conn.nonquery("CREATE TEMPORARY TABLE temp1 (pidx int)");

                // Collects every row whose TextID also appears on at least one other row, whatever
                // its tag. A shared text is found even when the records come from different
                // tables, for example an article short text and a machine long text.
                conn.nonquery("INSERT INTO temp1 SELECT DISTINCT t1.pidx FROM textid_fix t1 JOIN textid_fix2 t2 ON t1.TextID=t2.TextID WHERE t1.pidx<>t2.pidx");
                conn.nonquery("UPDATE textid_fix t1, temp1 t2 SET t1.flag=1 WHERE t1.pidx=t2.pidx");
                // After this only shared references remain. Each group of rows with the same
                // TextID is kept whole, including the row that will keep the original text.
                conn.nonquery("DELETE FROM textid_fix WHERE flag=0");
                // The count is of rows, not of shared texts. Example: TextID 500 used by three
                // records gives 3.
                object o = conn.getScalar("SELECT COUNT(*) FROM textid_fix");
                // A null scalar result is treated as no shared references.
                Int32 iCount = o == null ? 0 : Convert.ToInt32(o);
                 
                if(iCount == 0)
                {
                    MessageBox.Show(this, 
                        Sprachtools.Translate("Es wurden keine mehrfachen Textzuordnungen gefunden,\r\nes ist somit keine Korrektur notwendig."), 
                        Sprachtools.S_Hinweis, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Asterisk);
                    return;
                }
                // Answering No leaves all data unchanged. The temporary tables are still dropped
                // in the finally block.
                if(MessageBox.Show(this,
                    iCount == 1 ? Sprachtools.Translate("Es wurde 1 mehrfache Textzuordnung gefunden.\r\nMöchten Sie diese korrigieren?") :
                    Sprachtools.Translate("Es wurden {0} mehrfache Textzuordnungen gefunden.\r\nMöchten Sie diese korrigieren?", iCount),
                    Sprachtools.S_Achtung,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // Failed records, subtracted from the total for the final report.
                Int32 iFails=0;
                // Groups of shared TextIDs; the first row of each keeps its text and is not repaired.
                Int32 iGroups=0;
                Int32 textid = 0;

                if (iCount > 0)
                {
                    // der Abschnitt fixt die Problemtabellen und ersetzt doppelte MSTexte durch individuelle Kopien
                    ZephirDataTable dt = new ZephirDataTable(conn, "SELECT PIdx,RecID,TextID,Tag FROM textid_fix ORDER BY TextID");
                    dt.First();
                    Int32 lastvalue, x;
                    lastvalue = 0;
                    while (dt.EOF == false)
                    {
                        // The very first row only starts the first group. Its record keeps the
                        // original text and is not changed.
                        if (lastvalue == 0)
                        {
                            // 1. Satz
                            lastvalue = dt.GetInt32(2);// TextID
                            iGroups++;
                            dt.Next();
                        }
                        else
                        {
                            x = dt.GetInt32(2);// TextID
                            // A row with the same TextID as the previous row is a second or later
                            // holder of that text. It gets its own copy, while the first holder of
                            // each group keeps the original. Example: records A, B, C all on
                            // TextID 500; A stays on 500, B and C each get a new duplicated text.
                            if (x == lastvalue)
                            {
                                // textid holds the RecID of the record, not a text ID. It is the
                                // key used in the UPDATE below.
                                textid = dt.GetInt32(1);// RecID
                                switch (dt.GetString(3))// Tag
                                {
                                    // die Datensätze sind als Referenz eingetragen, deshalb können wir hier auf jeden Fall einsteigen
                                    case "BA_KT":
                                        {
                                            // Member der Klasse BasisArtikel
                                            try
                                            {
                                                WaWi.Artikel.Artikelstamm.BasisArtikel ba = new WaWi.Artikel.Artikelstamm.BasisArtikel(user,textid);
                                                ba.QueryEditmode();
                                                try
                                                {
                                                    Trace.WriteLine("$$ BA_KT " + textid + " " + x);
                                                    // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                    Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                    // Die Zuordnung ersetzen
                                                    conn.UpdateValues("BasisArtikel", "BasisArtikelID="+textid, new Parameter("KurzBeschrid", new_textid));
                                                }
                                                finally
                                                {
                                                    // Edit mode is left once it was entered, also on an exception.
                                                    ba.LeaveEditmode();
                                                }
                                            }
                                            catch (Exception m)
                                            {
                                                // A failure on one record does not stop the run. The
                                                // remaining records are still processed, and the
                                                // number of failures reduces the repaired count in
                                                // the final message.
                                                iFails++;
                                                Trace.WriteLine("$$ # BA_KT " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "BA_LT":
                                        {
                                            // Member der Klasse BasisArtikel
                                            try
                                            {
                                                WaWi.Artikel.Artikelstamm.BasisArtikel ba = new WaWi.Artikel.Artikelstamm.BasisArtikel(user, textid);
                                                ba.QueryEditmode();
                                                Trace.WriteLine("$$ BA_LT " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("BasisArtikel", "BasisArtikelID="+textid, new Parameter("LangBeschrid", new_textid));
                                                ba.LeaveEditmode();
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # BA_LT " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "STULI":
                                        {
                                            // Member der Klasse Stückliste
                                            try
                                            {
                                                WaWi.Stückliste.Stückliste ba = new WaWi.Stückliste.Stückliste(conn, textid);
                                                ba.QueryEditmode();
                                                Trace.WriteLine("$$ STULI " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("stuecklisten", "stuecklistenid="+textid, new Parameter("texteid", new_textid));
                                                ba.LeaveEditmode();
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # STULI " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "TECHN":
                                        {
                                            // Member der Klasse Technologie
                                            try
                                            {
                                                WindowsControlLibrary.DataRowLocker locker = new WindowsControlLibrary.DataRowLocker(user, "Technologie", "TechnologieID", textid);
                                                locker.QueryEditmode();
                                                Trace.WriteLine("$$ TECHN " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("Technologie", "TechnologieID="+textid, new Parameter[] { new Parameter("LangtextID", new_textid) });
                                                locker.LeaveEditmode();
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # TECHN " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "LIEFR":
                                        {
                                            // Member der Klasse Lieferbedingung
                                            try
                                            {
                                                // This record type is only loaded, not put into edit
                                                // mode, before its text reference is replaced.
                                                Lieferbedingung li = new Lieferbedingung(user, textid);
                                                Trace.WriteLine("$$ LIEFR " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("Lieferbedingung", "LieferbedingungID="+textid, new Parameter("TexteID", new_textid));
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # LIEFR " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "ZLBED":
                                        {
                                            // Member der Klasse Zahlungsbedingung
                                            try
                                            {
                                                FiBuModul.Zahlungsbedingungen.Zahlungsbedingung zb = new FiBuModul.Zahlungsbedingungen.Zahlungsbedingung(user, textid);
                                                zb.QueryEditmode();
                                                Trace.WriteLine("$$ ZLBED " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("Zahlungsbedingungen", "ZbedID="+textid, new Parameter("TextID", new_textid));
                                                zb.LeaveEditmode();
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # ZLBED " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "MHNST":
                                        {
                                            // Member der Klasse MahnStufe
                                            try
                                            {
                                                // Mahnstufe is keyed by Nummer, which is what the
                                                // reference list stored as RecID for this tag.
                                                FiBuModul.FiBuEinrichtung.MahnStufe ms = new FiBuModul.FiBuEinrichtung.MahnStufe(user, textid);
                                                Trace.WriteLine("$$ MHNST " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("Mahnstufe", "Nummer="+textid, new Parameter("MahnTextID", new_textid));
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # MHNST " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "ARBGN":
                                        {
                                            // Member der Klasse Arbeitsgang
                                            try
                                            {
                                                PPS.Planung.Arbeitsgänge.Arbeitsgang a = new PPS.Planung.Arbeitsgänge.Arbeitsgang(textid);
                                                a.QueryEditmode();
                                                Trace.WriteLine("$$ ARBGN " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("Arbeitsgang", "ArbeitsgangID="+textid, new Parameter("LangtextID", new_textid));
                                                a.LeaveEditmode();
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # ARBGN " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "MASCH":
                                        {
                                            // Member der Klasse Maschine
                                            try
                                            {
                                                PPS.Ressourcen.Maschinen.Maschine ma = new PPS.Ressourcen.Maschinen.Maschine(textid);
                                                ma.QueryEditmode();
                                                Trace.WriteLine("$$ MASCH " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                    conn.UpdateValues("Maschine", "MaschinenID="+textid, new Parameter("LangtextID", new_textid));
                                                    ma.LeaveEditmode();
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # MASCH " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    case "TXTMD":
                                        {
                                            // Member der Klasse Textmodul
                                            try
                                            {
                                                Textmodul.TextBaustein tb = new Textmodul.TextBaustein(user, textid);
                                                Trace.WriteLine("$$ TXTMD " + textid + " " + x);
                                                // Die Fehldatensätze bekommen neue Einträge die gleichen Texten
                                                Int32 new_textid = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(conn, x);
                                                // Die Zuordnung ersetzen
                                                conn.UpdateValues("Textmodul", "glTextmodulID="+textid, new Parameter("TexteID", new_textid));
                                            }
                                            catch (Exception m)
                                            {
                                                iFails++;
                                                Trace.WriteLine("$$ # TXTMD " + textid + " " + x + " Ex=" + m.Message);
                                            }
                                        }
                                        break;
                                    // An unexpected tag is only reported. It is neither repaired
                                    // nor counted as a failure.
                                    default:
                                        MessageBox.Show(this, Sprachtools.Translate("Unbekannter Tag: {0}", dt.GetString(3)));
                                        break;
                                }
                            }
                            else
                            {
                                // A new TextID starts a new group. Its first record keeps the
                                // original text, so nothing is duplicated for it.
                                lastvalue = x;
                                iGroups++;
                            }
                            dt.Next();
                        }
                    }
                }
                Trace.WriteLine("$$ === FERTIG ===");

                string s;
                if(iCount == 0)
                {
                    s = Sprachtools.Translate("Es wurden keine inkonsistenten Einträge gefunden.");
                }
                else
                {
                    s = iCount == 1 ? Sprachtools.Translate("Es wurde 1 inkonsistenter Eintrag gefunden und ") :
                                            Sprachtools.Translate("Es wurden {0} inkonsistente Einträge gefunden und ", iCount);
                    // The first part of the message has already used the full count. From here on,
                    // iCount holds the count less the kept first row of each group and the failures.
                    // Example: 3 rows on one TextID and 1 failure gives "3 found and 1 repaired".
                    iCount-=iFails+iGroups;
                    s += iCount == 1 ? Sprachtools.Translate("1 Eintrag repariert.") :
                                            Sprachtools.Translate("{0} Einträge repariert.", iCount);
                }
                
                MessageBox.Show(this,
                    s,
                    Sprachtools.Translate("Mehrsprachenprüfung"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            catch(Exception exc)
            {
                // Any error outside the per-record handlers, for example in building the reference
                // list, ends the run with only this message.
                MessageBox.Show(this, Sprachtools.Translate("Exc = {0}", exc.Message));
            }
            finally
            {
                // Dropping the tables has its own handler so that a cleanup error cannot replace
                // the original exception or the result already shown.
                try
                {
                    // clean up all temporary tables
                    conn.nonquery("DROP TEMPORARY TABLE IF EXISTS temp1");
                    conn.nonquery("DROP TEMPORARY TABLE IF EXISTS textid_fix");
                    conn.nonquery("DROP TEMPORARY TABLE IF EXISTS textid_fix2");
                }
                catch (Exception fnetti)
                {
                    Trace.WriteLine(fnetti.Message);
                }
            }
        }

       // IInventurStarter
       public void InventurFormularStarten()
        {
            // The interface entry point and InventurStarter share one code path.
            InventurStarter();
        }
        /// <summary>
        /// zeigt die Inventurliste
        /// </summary>
        public void InventurStarter()
        {
            try
            {

                // When BeginAddChild declines, no form is created and EndAddChild is not called.
                if (!MdiHelper.BeginAddChild(typeof(InventurModul.InventurFormular)))
                    return;

                // The form is created with LbwKorrigieren set to true on every start through this
                // path.
                MdiHelper.EndAddChild( new InventurModul.InventurFormular(User.Current) { LbwKorrigieren = true });
            }
            catch (Exception e)
            {
                // EndAddChild is called with null so that a BeginAddChild that succeeded is always
                // closed, even when creating the form fails.
                MdiHelper.EndAddChild(null);

                // A LicenseException is swallowed here. All other exceptions are rethrown after
                // the MDI state has been closed.
                if ((e is LicenseException)==false)
                    throw;

            }
        }

        public void LagerDetails(List<Object> AL)
        {
            // Passes the list on unchanged.
            DetailLagerkonsistenz(AL);
        }



   }
}
