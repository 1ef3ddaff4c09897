using System;
using WindowsControlLibrary.BugReporterDialoge;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Security;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Threading;
using DatabaseLibrary;
using ArtikelModul;
using FiBuModul;
using ReWeModul;
using StücklistenModul;
using PersonalModul;
using System.Reflection;
using System.Resources;
using WindowsControlLibrary.Benutzerverwaltung;
using ProjektModul;
using WindowsControlLibrary;
using System.Diagnostics;
using AuswertungModul;
using WindowsControlLibrary.Globalization;



using CallaTia;
using MarketingModul;
using CustomizingModul;
using QMModul;
using PeriodenAbschluss;
using Import;
using mitarbeiter = PersonalModul.Mitarbeiter;
using WindowsControlLibrary.SpecialControls;
namespace Fenvito
{
    public partial class MainWindow : System.Windows.Forms.Form, 
                              WindowsControlLibrary.Interfaces.ISerienSuche,
                              WindowsControlLibrary.Interfaces.IDetailLagerkonsistenz,
                              WindowsControlLibrary.Interfaces.IInventurStarter
    {
        // Benutzer
#if false // user: declared in 030 MainWindow.cs
        public Benutzerverwaltung.User user;
#endif

        #region === WinAPI ===
#if false // SetForegroundWindow: the fuller copy stands in the other half of MainWindow
        [DllImport("USER32.DLL")]
        private static extern bool SetForegroundWindow(IntPtr hWnd ); 
#endif
        #endregion

#if false // Application_ThreadException: the fuller copy stands in the other half of MainWindow
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string strHandleInfo = null;

            try
            {
                WindowsControlLibrary.Misc.Logger.Log("ThreadException: " + e.Exception,true);

                // Win32 error 0xE together with E_FAIL, out-of-memory and external exceptions are
                // typical signs of running out of window or GDI handles, so the handle count is
                // captured and a collection forced before anything else is shown.
                if( e.Exception is Win32Exception &&
                    ( ( (Win32Exception) e.Exception ).NativeErrorCode == 0xE && ( (Win32Exception) e.Exception ).ErrorCode == unchecked( (int) 0x80004005 ) ) ||
                    ( e.Exception is OutOfMemoryException || e.Exception is ExternalException ) )
                {
                    strHandleInfo = HC_Support.GetUserHandleCounter();
                    GC_Support.ForceGC();
                }

                // Each branch handles one exception kind; only exceptions not matched above reach
                // the generic error dialog.
                if( e.Exception is SecurityException )
                {
                    MessageBox.Show( ( "Sie besitzen nicht die nötige Berechtigung um diese Funktion ausführen zu können.\nBitte wenden Sie sich an Ihren Administrator.\n({0})" ).Translate( e.Exception.Message ), "FENVITO Avenue Sicherheit".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
                else if( e.Exception is BadImageFormatException ||
                        ( e.Exception.InnerException != null && e.Exception.InnerException is BadImageFormatException ) )
                {
                    // A fresh exception is shown instead of the caught one, so the message carries
                    // no details of the failing assembly.
                    BadImageFormatException bf = new BadImageFormatException();
                    MessageBox.Show( bf.ToString(), "FENVITO-Avenue.exe".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
                else if( e.Exception is CallaTia.LicenseException )
                {}
                else if( e.Exception is ApplicationException || e.Exception is InvalidOperationException)
                {
                    FenvitoEvents.Notification(e.Exception.Message);

                    // Falls Fenvito Cache offen, dann beenden
                    if( WindowsControlLibrary.FenvitoEvents.IsCacheEventsActive )
                    {
                        WindowsControlLibrary.FenvitoEvents.EndCacheEvents(null);                        
                    }
                }
                else if(!IsVerwerflicheDotNetNullreferenceException(e.Exception))
                {
                    // Bug Reporter

                    InternalErrorDialog dlg = new InternalErrorDialog( e.Exception, strHandleInfo );
                    dlg.ShowDialog();
                }
            }
            catch( Exception bugReporterError )
            {
                // Reached when handling the exception failed itself; both exceptions are written
                // to a file, because showing another dialog may fail again.
                try
                {
                    // Fehlerdatei auf den Desktop schreiben

                    string file = "Fenvito Error " + DateTime.Now.ToString().Replace( ":", "" ).Replace( "/", "" ) + ".log";

                    using( StreamWriter sw = File.CreateText( Path.Combine(Environment.GetFolderPath( Environment.SpecialFolder.DesktopDirectory ), file) ) )
                    {
                        string strExceptionMessage =
                            "Es wurde folgende Ausnahme ausgelöst:\r\n\r\n" +
                            BugReports.BugReporter.GetExceptionInfo( bugReporterError ) +
                            "\r\n\r\nBeim Verarbeiten folgender Ausnahme:\r\n\r\n" +
                            BugReports.BugReporter.GetExceptionInfo( e.Exception ) +
                            "\r\n\r\n" +
                            ( strHandleInfo == null ? "" : strHandleInfo );

                        sw.WriteLine( strExceptionMessage );
                    }

                    FenvitoEvents.Notification( ( "Beim Behandeln einer Ausnahme ist eine weitere Ausnahme aufgetreten.\r\n\r\nAuf Ihrem Desktop wurde eine Fehlerdatei mit dem Namen '{0}' angelegt, bitte senden Sie diese an Ihren FENVITO Avenue Händler.").Translate( file ) );
                }
                catch( Exception )
                {
                }

                // Exitcode setzen, damit der FenvitoStarter die Applikation neu startet!
                Environment.Exit( 1 );
            }
        }
#endif

        private static bool IsVerwerflicheDotNetNullreferenceException(Exception e)
        {
            // Only exceptions whose throwing method is declared in a System.Windows.Forms assembly
            // count; TargetSite must not be null here.
            if (e.TargetSite.DeclaringType.Assembly.FullName.IndexOf("System.Windows.Forms") == -1)
                return false;
            if (!(e is NullReferenceException))
                return false;

            return true;
        }

        #region === Menüeinträge ===
#if false // Fix_Mehrsprachentext: the fuller copy stands in the other half of MainWindow
        private void Fix_Mehrsprachentext()
        {
            try
            {
                DB_Connection db = User.Current.Datenbankverbindung;

                // Temporäre Tabelle anlegen, falls nicht vorhanden
                db.nonquery("CREATE TABLE if not exists `textid_fix` (`PIdx` int(11) NOT NULL auto_increment," +
                            "`RecID` int(11) NOT NULL default '0'," +
                            "`TextID` int(11) NOT NULL default '0'," +
                            "`Tag` varchar(5) NOT NULL default ''," +
                            "`Flag` tinyint(4) NOT NULL default '0'," +
                            "PRIMARY KEY  (`PIdx`)," +
                            "KEY `I_RecID` (`RecID`)," +
                            "KEY `I_TextID` (`TextID`)) " +
                            "ENGINE=MyISAM");

                // alte ggfs. vorhandene Einträge löschen
                db.nonquery("truncate textid_fix");

            // alle in Frage kommenden Tabelleninhalte in die temp. Tabelle laden
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT basisartikelid as RecID, kurzbeschrid as TextID, 'BA_KT' as Tag FROM basisartikel where kurzbeschrid is not null and kurzbeschrid != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT basisartikelid as RecID, langbeschrid as TextID, 'BA_LT' as Tag FROM basisartikel where langbeschrid is not null and langbeschrid != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT stuecklistenid as RecID, texteid as TextID, 'STULI' as Tag FROM stuecklisten where texteid is not null and texteid != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT technologieid as RecID, langtextid as TextID, 'TECHN' as Tag FROM technologie where langtextid is not null and langtextid != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT lieferbedingungid as RecID, texteid as TextID, 'LIEFR' as Tag FROM lieferbedingung where texteid is not null and texteid != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT zbedid as RecID, textid as TextID, 'ZLBED' as Tag FROM zahlungsbedingungen where textid is not null and textid != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT Nummer as RecID, MahntextID as TextID, 'MHNST' as Tag FROM mahnstufe where MahntextID is not null and MahntextID != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT ArbeitsgangID as RecID, LangtextID as TextID, 'ARBGN' as Tag FROM arbeitsgang where LangtextID is not null and LangtextID != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT MaschinenID as RecID, LangtextID as TextID, 'MASCH' as Tag FROM maschine where LangtextID is not null and LangtextID != 0");
                db.nonquery("insert into textid_fix (recid,textid,tag) SELECT glTextmodulID as RecID, TexteID as TextID, 'TXTMD' as Tag FROM textmodul where TexteID is not null and TexteID != 0");

            // Hilfstabelle für doppelte TextIDs anlegen
                db.nonquery("drop temporary table if exists temp1");
                db.nonquery("create temporary table temp1 (pidx int)");

                // doppelte Einträge ermitteln
                db.nonquery("insert into temp1 select distinct t1.pidx from textid_fix t1, textid_fix t2 where t1.textid = t2.textid and t1.pidx != t2.pidx");

                // doppelte Einträge als solche markieren
                db.nonquery("update textid_fix t1, temp1 t2 set t1.flag=1 where t1.pidx=t2.pidx");

                // alle Datensätze mit Flag=0 löschen
                db.nonquery("delete from textid_fix where flag=0");                

                // Verarbeitung der doppelten TextIDs
                int lines = Convert.ToInt32(db.getSingleColumn_Raw("select count(*) from textid_fix")[0]);
                int counter = 0;
                int groups = 0;
                int idx = 0;

                if (lines > 0)
                {
                    // zeilenweise die Einträge verarbeiten

                    FenvitoDataTable dt = new FenvitoDataTable(db, "select PIdx,RecID,TextID,Tag from textid_fix order by textid");
                    dt.First();

                    int lastid = 0;
                    int curid;

                    // Rows arrive sorted by TextID. The first row of each TextID group keeps the
                    // original text and only sets lastid; every following row with the same TextID
                    // gets its own duplicate. Example: three rows with TextID 17 leave the first
                    // on 17 and give the other two new IDs.
                    while (!dt.EOF)
                    {
                        // lastid starts at 0, which never appears as a real TextID because the
                        // load queries excluded 0 and NULL, so 0 safely means "no group seen yet".
                        if (lastid == 0)
                        {
                            lastid = dt.GetInt32(2);
                            groups++;
                            dt.Next();
                            continue;
                        }

                        // doppelte Einträge extrahieren
                        curid = dt.GetInt32(2);
                        if (curid != lastid)
                        {
                            lastid = curid;
                            groups++;
                            dt.Next();
                            continue;
                        }

                        idx = dt.GetInt32(1);
                        string tag = dt.GetString(3);

                        switch (tag)
                        {
                            case "BA_KT":
                                try
                                {
                                    // The object is created and put into edit mode before the text
                                    // is copied, so the record is locked against other users while
                                    // its text reference is replaced; if the lock fails, the
                                    // exception skips the copy.
                                    BasisArtikel ba = new BasisArtikel( user, idx );
                                    ba.QueryEditmode();

                                    try
                                    {
                                    System.Diagnostics.Trace.WriteLine("$$ BA_KT " + idx.ToString() + " " + curid.ToString());

                                    // The shared text is copied to a new ID and only this record
                                    // is pointed at the copy, so the other records keep the
                                    // original text.
                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("BasisArtikel", "BasisArtikelID=" + idx.ToString(), new DatabaseLibrary.Parameter("KurzBeschrid", newMultiTextID));
                                    }
                                    finally
                                    {
                                    // Edit mode is left once it was entered, also on an exception.
                                    ba.LeaveEditmode();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure on one record is counted and traced, and the loop
                                    // continues with the next row, so one locked or broken record
                                    // does not stop the whole run.
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # BA_KT " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "BA_LT":
                                try
                                {
                                    BasisArtikel ba = new BasisArtikel( user, idx );
                                    ba.QueryEditmode();

                                    System.Diagnostics.Trace.WriteLine("$$ BA_LT " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("BasisArtikel", "BasisArtikelID=" + idx.ToString(), new DatabaseLibrary.Parameter("LangBeschrid", newMultiTextID));

                                    ba.LeaveEditmode();
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # BA_LT " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "STULI":
                                try
                                {
                                    StücklistenModul.Stückliste stl = new StücklistenModul.Stückliste( db, idx );
                                    stl.QueryEditmode();

                                    System.Diagnostics.Trace.WriteLine("$$ STULI " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("stuecklisten", "stuecklistenid=" + idx.ToString(), new DatabaseLibrary.Parameter("texteid", newMultiTextID));

                                    stl.LeaveEditmode();
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # STULI " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "TECHN":
                                try
                                {
                                    DataRowLocker locker = new DataRowLocker(user, "Technologie", "TechnologieID", idx);
                                    locker.QueryEditmode();

                                    System.Diagnostics.Trace.WriteLine("$$ TECHN " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("Technologie", "TechnologieID=" + idx.ToString(), new DatabaseLibrary.Parameter("LangtextID", newMultiTextID));

                                    locker.LeaveEditmode();
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # TECHN " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "LIEFR":
                                try
                                {
                                    // Lieferbedingung and Mahnstufe objects are only created,
                                    // without edit mode, before their text is swapped.
                                    LieferbedingungsModul.Lieferbedingung lb = new LieferbedingungsModul.Lieferbedingung( user, idx );

                                    System.Diagnostics.Trace.WriteLine("$$ LIEFR " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("Lieferbedingung", "LieferbedingungID=" + idx.ToString(), new DatabaseLibrary.Parameter("TexteID", newMultiTextID));
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # LIEFR " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "ZLBED":
                                try
                                {
                                    Zahlungsbedingung zb = new Zahlungsbedingung( user, idx );
                                    zb.QueryEditmode();

                                    System.Diagnostics.Trace.WriteLine("$$ ZLBED " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("Zahlungsbedingungen", "ZbedID=" + idx.ToString(), new DatabaseLibrary.Parameter("TextID", newMultiTextID));

                                    zb.LeaveEditmode();
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # ZLBED " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "MHNST":
                                try
                                {
                                    MahnStufe mh = new MahnStufe( user, idx );

                                    System.Diagnostics.Trace.WriteLine("$$ MHNST " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("Mahnstufe", "Nummer=" + idx.ToString(), new DatabaseLibrary.Parameter("MahnTextID", newMultiTextID));
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # MHNST " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "ARBGN":
                                try
                                {
                                    PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang( idx );
                                    ag.QueryEditmode();

                                    System.Diagnostics.Trace.WriteLine("$$ ARBGN " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("Arbeitsgang", "ArbeitsgangID=" + idx.ToString(), new DatabaseLibrary.Parameter("LangtextID", newMultiTextID));

                                    ag.LeaveEditmode();
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # ARBGN " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "MASCH":
                                try
                                {
                                    PPS.Ressourcen.Maschine ma = new PPS.Ressourcen.Maschine(idx);
                                    ma.QueryEditmode();

                                    System.Diagnostics.Trace.WriteLine("$$ MASCH " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("Maschine", "MaschinenID=" + idx.ToString(), new DatabaseLibrary.Parameter("LangtextID", newMultiTextID));

                                    ma.LeaveEditmode();
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # MASCH " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            case "TXTMD":
                                try
                                {
                                    Textmodul.TextBaustein tx = new Textmodul.TextBaustein( user, idx );

                                    System.Diagnostics.Trace.WriteLine("$$ TXTMD " + idx.ToString() + " " + curid.ToString());

                                    int newMultiTextID = MehrsprachenText.Duplicate(db, curid);
                                    db.UpdateValues("Textmodul", "glTextmodulID=" + idx.ToString(), new DatabaseLibrary.Parameter("TexteID", newMultiTextID));
                                }
                                catch (Exception ex)
                                {
                                    counter++;
                                    System.Diagnostics.Trace.WriteLine("$$ # TXTMD " + idx.ToString() + " " + curid.ToString() + " Ex=" + ex.Message);
                                }
                                break;
                            default:
                                // Reached only if a new Tag is added to the load queries without a
                                // matching case here.
                                MessageBox.Show("Unbekannter Tag: {0}".Translate(dt.GetString(3)));
                                break;
                        }

                        dt.Next();
                    }
                }

                // temp. Tabelle wieder löschen
                db.nonquery("drop table if exists `textid_fix`");

                System.Diagnostics.Trace.WriteLine("$$ === FERTIG ===");

                // Bericht
                string result;

                if (lines == 0)
                {
                    result = "Es wurden keine inkonsistenten Einträge gefunden.";
                }
                else
                {
                    if (lines == 1)
                        result = "Es wurde 1 inkonsistenter Eintrag gefunden und ";
                    else
                        result = "Es wurden " + lines.ToString() + " inkonsistente Einträge gefunden und ";

                    // lines counts all flagged rows, including the first row of each group that is
                    // never changed, so those kept rows are subtracted along with the failures.
                    // Example: two records sharing one text give lines = 2, one copy made, and the
                    // report says 1 repaired when counter is 0.
                    lines -= counter + groups;

                    if (lines == 1)
                        result += "1 Eintrag repariert.";
                    else
                        result += lines.ToString() + " Einträge repariert.";
                }

                MessageBox.Show(result, " Mehrsprachenprüfung".Translate(), MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exc = {0}".Translate(ex.Message));
            }
        }
#endif

        #endregion

        #region === KeyEvents ===

#if false // MainWindow_KeyDown: the fuller copy stands in the other half of MainWindow
        [System.Diagnostics.DebuggerStepThrough]
        private void MainWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Alle offenen Fenster mit ESC schließen (anfangend mit dem aktiven Fenster)
            if (e.KeyCode == Keys.Escape)
            {
                // Marked handled so the key is not also processed by the active child.
                e.Handled = true;

                // Ist kein Fenster offen Programm beenden
                if (MdiChildren.Length == 0)
                {
                    Close();
                    return;
                }

                // Ist überhaupt ein Fenster als aktiv ausgewiesen ?
                if (ActiveMdiChild != null) ActivateMdiChild(ActiveMdiChild);
                // falls nicht das erste nehmen
                if (ActiveMdiChild == null) ActivateMdiChild(MdiChildren[0]);
                // jetzt geht er auch beim Schließen nicht mehr in die Knie
                if (ActiveMdiChild != null) ActiveMdiChild.Close();
            }
            else if (e.KeyCode == Keys.F4 && MdiChildren.Length == 0)
            {
                e.Handled = true;

                this.miMandantenwechsel_Click(sender, EventArgs.Empty);
            }
        }
#endif
        #endregion
       
        /// <summary>
        /// Überschreibt die WndProc-Methode, um die Anzeige einer Security-Exception
        /// zu ermöglichen, obwohl die Runtime SecurityExceptions verbirgt.
        /// </summary>
        /// <param name="m"></param>
#if false // WndProc: the fuller copy stands in the other half of MainWindow
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                base.WndProc( ref m );
            }
            catch ( System.Security.SecurityException sex )
            {
                string msg = sex.Message;
                try
                {
                    // The stack text is searched for the PermissionSet.Demand frame; the next
                    // non-empty line names the requested permission and is appended to the
                    // message.
                    string[] aStack = sex.StackTrace.Split( '\r', '\n' );
                    bool demand = false;
                    foreach ( string strStack in aStack )
                    {
                        if ( strStack == null ) continue;

                        if ( demand )
                        {
                            if ( strStack != "" )
                            {
                                string strRequested = strStack.Trim();
                                // Removes the leading "at " of the stack line when it is long
                                // enough.
                                if ( strRequested.Length > 2 )
                                    strRequested = strRequested.Remove( 0, 3 );
                                msg = msg + "\r\n{ " + strRequested + " } ";
                                break;
                            }
                        }
                        else
                        {
                            if ( strStack.IndexOf( "PermissionSet.Demand" ) != -1 )
                                demand = true;
                        }
                    }
                }
                catch {}
                
                // Benutzer kriegt auf jeden Fall die Exception mit
                CallaTia.Rechte.SecurityMsgBox( msg );

                // A wait cursor set before the failing message would otherwise stay visible.
                Cursor = Cursors.Default;
            }
        }
#endif

        private void form_Closed(object sender, System.EventArgs e)
        {
            // Sonderbehandlung falls Mandantswechsel oder Importformular geschlossen wird
            if (sender is WindowsControlLibrary.Mandanten.Mandantenverwaltung ||
                sender is ImportFromular)
            {
                // The timer is switched off while these forms are open and enabled again once they
                // close.
                WindowsControlLibrary.Misc.TimerThreadManager.EnableTimer();
            }
        }

#if false // MainWindow_Load: the fuller copy stands in the other half of MainWindow
        private void MainWindow_Load(object sender, EventArgs e)
        {
            ThreadErinnerung();
        }
#endif

        protected override void OnLoad(EventArgs e)
        {
            // Brings the main window to the front at start, before the base load raises the Load
            // event. Without the Windows API (Mono on Linux) the window stays where it is.
            try { SetForegroundWindow(this.Handle); } catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) { }

            base.OnLoad (e);
            if (Menu == null) return;

            // The menu exists only if one was assigned, so translation is skipped otherwise.
            WindowsControlLibrary.Globalization.Sprachtools.MenuÜbersetzen(Menu);
        }

        #region === Fensterverwaltung ===
        private void miSchließen_Click(object sender, System.EventArgs e)
        {
            foreach (Form form in MdiChildren)
            {
                form.Close();
            }
        }

        private void miKaskade_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

#if false // miVertikalTeilen_Click: the fuller copy stands in the other half of MainWindow
        private void miVertikalTeilen_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }
#endif

        private void miHorizontalTeilen_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void miMinimieren_Click(object sender, System.EventArgs e)
        {
            foreach (Form form in MdiChildren)
            {
                form.WindowState = FormWindowState.Minimized;
            }
        }

        private void miAnordnen_Click(object sender, System.EventArgs e)
        {
            Point pt = new Point(0, 0);
            foreach (Form form in MdiChildren)
            {
                if (form.WindowState == FormWindowState.Normal)
                    form.Location = pt;
            }
        }

        private void miIconsAnordnen_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }


        private void miClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion

        #region === Stammdatenverwaltung ====
        private void miLänder_Click(object sender, System.EventArgs e)
        {
            try
            {
                // BeginAddChild returns false when the form should not be opened again, for
                // example when it is already open.
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(Stammdaten.Länder.LänderFormular)))
                    return;

                Stammdaten.Länder.LänderFormular dlg = new Stammdaten.Länder.LänderFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(dlg);
            }
            catch(Exception exc)
            {
                // EndAddChild(null) closes the pending add started by BeginAddChild, so a failed
                // open does not leave it half done.
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);
                // License errors end quietly here; all other exceptions go on to the thread
                // exception handler.
                if(!(exc is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miWährungen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(WährungsModul.WährungsFormular)))
                    return;

                WährungsModul.WährungsFormular dlg = new WährungsModul.WährungsFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(dlg);
            }
            catch(Exception exc)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);
                if(!(exc is CallaTia.LicenseException))
                    throw;
            }
        }

     
        #endregion

        #region === Buchungen ===

        private void miStandardbuchung_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The second argument true is passed only for this posting form.
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(BuchungModul.StandardbuchungFormular), true))
                    return;

                // The main window is maximized first so the posting form gets the full area.
                WindowState = FormWindowState.Maximized;

                    BuchungModul.StandardbuchungFormular dlg = new BuchungModul.StandardbuchungFormular(user, 0, null);
                    WindowsControlLibrary.Base.MdiHelper.EndAddChild(dlg);
                    dlg.FocusSetzen();

            }
            catch(Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);
                if(!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        #endregion
    }
}
