using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DatabaseLibrary;


using Microsoft.Win32;



using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

using CallaTia;

namespace Fenvito
  {
  public partial class MainWindow : Form, WindowsControlLibrary.Interfaces.ISerienSuche, WindowsControlLibrary.Interfaces.IDetailLagerkonsistenz, WindowsControlLibrary.Interfaces.IInventurStarter, WindowsControlLibrary.Mandanten.IMandantenwechsel, WindowsControlLibrary.Interfaces.IMainWindow
    {
    public static readonly DateTime DemoEnde;

    public static int overrideMandSpracheID;

    public static readonly string DemoEnde_Str;

    public MainWindow(WindowsControlLibrary.Benutzerverwaltung.User User, bool DEMO)
      {
      // The handlers are attached before anything can fail, so exceptions and exit during the
      // login and trial checks are still seen.
      Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
      Application.ApplicationExit += new EventHandler(Application_ThreadExit);
      Application.Idle += new EventHandler(Application_Idle);

      try
        {
        WindowsControlLibrary.BaseControls.ZephirTextBox temp = new ZephirTextBox();
        }
      catch (Exception ex)
        {
        Trace.WriteLine(ex, "ZEPHIR Avenue (Main)");
        }

      Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;

      User tempUser = null;
      StartSeite start = null;
      int iReport = 0;
      // The default port differs between DEMO and full builds. A bad -P value falls back to the
      // same default.
      uint iSrvPort = (uint)(DEMO ? 8306 : 3306);

      #region DEMOEND
      if (DEMO)
        {
        // span counts days from DemoEnde to today. From 1 upward the program stops, and from -28
        // to 0 a reminder is shown, which covers the last four weeks before expiry.
        TimeSpan span = DateTime.Now.Date.Subtract(DemoEnde);
        if (span.TotalDays >= 1)
          {
          string txt = Sprachtools.Translate("Die Testzeit für ZEPHIR Avenue DEMO ist am {0} abgelaufen.\r\rBitte kontaktieren Sie Ihren Händler.", DemoEnde_Str) + "\r\r\r"
            + Sprachtools.Translate("Das Programm wird nun beendet.");
          MessageBox.Show(this, txt, Sprachtools.Translate(" Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          bExit = true;
          return;
          }
        else if (span.TotalDays >= -28)
          {
          string reminder = DateTime.Now.ToShortDateString();
          string lastrem = null;

          try
            {
            using (RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Valnefen\\ZEPHIR DEMO"))
              {
              if (Key != null)
                {
                // A missing "Reminder" value makes ToString throw. The empty catch then leaves
                // lastrem null, and it is set to yesterday so the reminder shows.
                lastrem = Key.GetValue("Reminder").ToString();
                }
              }
            }
          catch { }

          if (lastrem == null || lastrem == "")
            {
            lastrem = (DateTime.Now.AddDays(-1)).ToShortDateString();
            }

          // The short date stored in the registry limits the reminder to once per day per Windows
          // user.
          if (lastrem != reminder)
            {
            string txt = Sprachtools.Translate("Die Testzeit für ZEPHIR Avenue DEMO wird am {0} ablaufen.\r\rBitte kontaktieren ggf. Sie Ihren Händler.", DemoEnde_Str);
            MessageBox.Show(this, txt, Sprachtools.Translate(" Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

          try
            {
            using (RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Valnefen\\ZEPHIR DEMO"))
              {
              if (Key != null)
                {
                Key.SetValue("Reminder", reminder);
                }
              }
            }
          catch { }
          }
        }
      #endregion

      #region Command Line
      string[] arr = Environment.GetCommandLineArgs();
      if (arr.Length > 1)
        {
        string user = "user";
        string Host = "";
        string Mandant = "mand1";
        string User_pwd = "";

        try
          {
          using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(DEMO ? "SOFTWARE\\Valnefen\\ZEPHIR DEMO" : "SOFTWARE\\Valnefen\\ZEPHIR"))
            {
            Host = Key.GetValue("Server", "").ToString();
            }
          }
        catch
          {
          }

        // cmdMask bits are 1 for user (-u), 2 for host (-h or a registry Server value) and 4 for
        // client (-m). An automatic login happens only when all three are present (7). Otherwise
        // the login dialog opens.
        int cmdMask = 0;
        string cmdPseudo = "MYSQL_DIRECT";

        foreach (string _S in arr)
          {
          if (_S.StartsWith("-u") && _S.Length > 2)
            {
            user = _S.Remove(0, 2);
            cmdMask |= 1;
            }
          else if (_S.StartsWith("-p") && _S.Length > 2)
            {
            User_pwd = _S.Remove(0, 2);
            }
          else if (_S.StartsWith("-C") && _S.Length > 2)
            {
            // -C carries an encrypted password. Its decryption is given the current time and 30,
            // and it overrides any -p, or is overridden by a later -p, depending on argument
            // order.
            User_pwd = PublicCryptoClass.DecryptStringX64(_S.Remove(0, 2), DateTime.Now, 30);
            }
          else if (_S.StartsWith("-h") && _S.Length > 2)
            {
            Host = _S.Remove(0, 2);
            cmdMask |= 2;
            }
          else if (_S.StartsWith("-P") && _S.Length > 2)
            {
            try { iSrvPort = Convert.ToUInt32(_S.Remove(0, 2)); } catch { iSrvPort = (uint)(DEMO ? 8306 : 3306); }
            }
          else if (_S.StartsWith("-i") && _S.Length > 2)
            {
            cmdPseudo = _S.Remove(0, 2);
            }
          else if (_S.StartsWith("-m") && _S.Length > 2)
            {
            Mandant = _S.Remove(0, 2);
            StartSeite.PrefDatabase = Mandant;
            cmdMask |= 4;
            }
          else if (_S.StartsWith("-S") && _S.Length > 2)
            {
            Int32.TryParse(_S.Remove(0, 2), out iReport);
            }
          else if (_S.StartsWith("-O"))
            {
            StartSeite.OverrideModus = 1; // Login: Override
            }
          else if (_S.StartsWith("-L") && _S.Length > 2)
            {
            string[] parts = _S.Remove(0, 2).Split(':');
            // "-L<id>:<term>" sets the language override. A non-numeric id becomes -1, and a
            // missing ":term" falls into the catch, which still sets the id.
            if (!Int32.TryParse(parts[0], out overrideMandSpracheID)) { overrideMandSpracheID = -1; }
            try
              {
              Sprache.overrideMandSprachID = overrideMandSpracheID;
              Sprache.overrideMandSprachTerm = parts[1];
              }
            catch
              {
              Sprache.overrideMandSprachID = overrideMandSpracheID;
              }

            }
          }

        // A host from the registry counts toward cmdMask just like one from -h.
        if (Host == "") { Host = "localhost"; } else { cmdMask |= 2; }

        if (cmdMask == 7)
          {
          start = new StartSeite(true, iReport, DEMO);

          WarteWin MyWarteWin = new WarteWin(Sprachtools.Translate("Die Anmeldung erfolgt ..."), true);
          MyWarteWin.SetStatic();
          MyWarteWin.timer1.Start();
          MyWarteWin.Show();
          Application.DoEvents();
          // tempUser can stay null if the login fails. MainWindow_Init then receives null.
          tempUser = StartSeite.TryLogin(user, User_pwd, Host, iSrvPort, cmdPseudo, Mandant, DEMO);

          MyWarteWin.bDenyClosing = false;
          MyWarteWin.ReleaseStatic();
          MyWarteWin.Close();
          }
        }
      #endregion

      if (start == null)
        {
        start = new StartSeite(false, iReport, DEMO);
        if (start.ShowDialog() != DialogResult.OK)
          {
          bExit = true;
          Application.ExitThread();
          return;
          }
        tempUser = start.User;
        }

      bool ready;
      try
        {
        ready = MainWindow_Init(tempUser, DEMO);
        }
      catch (Exception ex)
        {
        ready = false;
        MessageBox.Show(this, Sprachtools.Translate("Bei der Initialisierung ist ein Fehler aufgetreten:\n\n") + ex.Message + "\n\n" + Sprachtools.Translate("Der Programmstart wird nun abgebrochen."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

      if (!ready)
        {
        bExit = true;
        Application.ExitThread();
        // Environment.Exit ends the process outright, so nothing after a failed init runs,
        // including the return.
        Environment.Exit(0);
        return;
        }

      if (start != null)
        {
        start.Dispose();
        }
      this.fensterliste.ChangeSize(User.Current.Profile.Taskgröße);
      }

#if false // CheckRolePersonal: the fuller copy stands in the other half of MainWindow
    private bool CheckRolePersonal()
      {
      try
        {
        User.Current.RolePermissionEx("30", RoleAccess.Read); //Personal
        }
      catch (System.Security.SecurityException ex)
        {
        Rechte.SecurityMsgBox(ex.Message);
        return false;
        }
      return true;
      }
#endif
    private void Create_TransaktionsLog()
      {
      string innodb = "";

      using (IDataReaderEx res = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SHOW ENGINE INNODB STATUS"))
        {
        if (res.Read())
          {
          innodb = res.FieldCount == 3 ? res[2].ToString() : res[0].ToString();
          }
        }

      // parse log
      StringReader log = new StringReader(innodb);
      string line;
      List<ListViewItem> items = new List<ListViewItem>();

      while ((line = log.ReadLine()) != null)
        {
        // The InnoDB status text is read line by line, and only "---TRANSACTION ..., ACTIVE n sec"
        // headers start an entry. The line after the header is skipped, and the one after that
        // must carry "MySQL thread id".
        if (line.StartsWith("---TRANSACTION") && line.Contains(", ACTIVE "))
          {
          // ---TRANSACTION 4E51175, ACTIVE 282944 sec

          string Aktivität = null;
          string[] line1 = line.Split(' ');
          for (int i = 0; i < line1.Length; ++i)
            {
            if (line1[i] == "ACTIVE")
              {
              // Takes the two tokens after ACTIVE and trims the comma, so "ACTIVE 282944 sec,"
              // becomes "282944 sec". This assumes both tokens exist after ACTIVE.
              Aktivität = (line1[++i] + " " + line1[++i]).TrimEnd(',');
              break;
              }
            }

          // Skips the line between the transaction header and the thread line.
          log.ReadLine();

          // extract thread-id
          line1 = log.ReadLine().Split(' ');
          string tid = null;
          string op = null;
          for (int i = 0; i < line1.Length; ++i)
            {
            // Reads i+1..i+3 with no bounds check, so the thread line must have at least three
            // tokens after "MySQL". The last token is kept in op and holds the login name.
            if (line1[i] == "MySQL" && line1[i + 1] == "thread" && line1[i + 2] == "id")
              {
              tid = line1[i + 3].TrimEnd(',');
              op = line1[line1.Length - 1];
              break;
              }
            }

          if (Aktivität != null && tid != null)
            {
            // get user and hostname from dbverbindungen
            IList row;
            // Sessions whose last token starts with "root" are shown from the status line itself,
            // with user, host and IP taken from the last three tokens. All other sessions are
            // looked up in dbverbindungen by thread id, among rows with no logout yet.
            if (op.StartsWith("root"))
              {
              row = new string[] { null, op, line1[line1.Length - 2], line1[line1.Length - 3] };
              }
            else
              {
              long threadId;
              // Parsing to long first means only a number is ever concatenated into the SQL. A
              // non-numeric id gives no row.
              row = long.TryParse(tid, out threadId)
                ? WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleRow_Raw(
                  "SELECT UserID,aUserName,aIP,aHost FROM dbverbindungen WHERE ThreadID=" + threadId + " AND dateLogout IS NULL")
                : null;
              }

            if (row != null && row.Count > 0)
              {
              ListViewItem item = new ListViewItem(new string[4]);
              item.Text = row[1].ToString();
              item.SubItems[1].Text = row[2].ToString();
              item.SubItems[2].Text = row[3].ToString();
              item.SubItems[3].Text = Aktivität;
              items.Add(item);
              }
            }
          }
        }

      using (Mainproject.Support.TransactionDlg dlg = new Mainproject.Support.TransactionDlg())
        {
        dlg.InnoDB_Log = innodb;
        if (items.Count > 0)
          {
          // The hint label is hidden only when at least one transaction could be mapped to a user.
          // The raw status text is always passed to the dialog.
          dlg.lbHinweis.Visible = false;
          dlg.listView.Items.AddRange(items.ToArray());
          }
        dlg.ShowDialog(this);
        }
      }

#if false // DatensätzeAuslagern: the fuller copy stands in the other half of MainWindow
    internal void DatensätzeAuslagern()
      {
      StreamWriter f = null;
      try
        {
        f = new StreamWriter(@"z:\bank.sql", false, Encoding.Default);
        StringBuilder sql = new StringBuilder();
        ZephirDataTable table = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT BankID,aSwift,aBankname,aBLZ,aWeb FROM bank ORDER BY BankID");
        int i = 0;
        table.First();
        while (!table.EOF)
          {
          // Each INSERT takes up to 100 rows. Every 10th row flushes the text to the file and
          // continues the same VALUES list on a new line starting with a space. At 100 rows the
          // trailing comma becomes ';' and a new INSERT begins.
          if (sql.Length == 0) { sql.Append("INSERT INTO bank (BankID,aSwift,aBankname,aBLZ,aWeb) VALUES "); }
          // BankID is written unquoted, and only aBankname and aWeb go through DbTools.Escape.
          // aSwift and aBLZ are written as they come.
          sql.AppendFormat("({0},", table.GetString(0));                  // BankID
          sql.AppendFormat("'{0}',", table.GetString(1));                 // aSwift
          sql.AppendFormat("'{0}',", DbTools.Escape(table.GetString(2))); // aBankname
          sql.AppendFormat("'{0}',", table.GetString(3));                 // aBLZ
          sql.AppendFormat("'{0}'),", DbTools.Escape(table.GetString(4)));// aWeb
          i++;
          table.Next();

          if (sql.Length > 0)
            {
            // The order of checks matters. With i==100 and EOF reached together, the loop ends
            // without taking the EOF branch, as the statement already ends in ';'.
            if (i == 100)
              {
              sql[sql.Length - 1] = ';';
              f.WriteLine(sql.ToString());
              sql.Length = 0; i = 0;
              }
            else if (i % 10 == 0 && !table.EOF)
              {
              f.WriteLine(sql.ToString());
              sql.Length = 0;
              sql.Append(' ');
              }
            else if (table.EOF)
              {
              sql[sql.Length - 1] = ';';
              f.WriteLine(sql.ToString());
              break;
              }
            }
          }

        f.Flush();
        f.Close();
        }
      catch (Exception ex)
        {
        Trace.WriteLine(ex.Message, "AUSLAGERUNG");
        }
      finally
        {
        if (f != null) { f.Close(); }
        }
      }
#endif

    public void DetailLagerkonsistenz(List<object> AL)
      {
      try
        {
        if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.DetailsLagerkonsistenzForm)))
          {
          return;
          }
        MdiHelper.EndAddChild(new WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.DetailsLagerkonsistenzForm(AL, User.Current));
        }
      catch (Exception Ex)
        {
        // EndAddChild(null) closes the pending BeginAddChild even when form construction fails.
        // License exceptions are swallowed so nothing opens, and every other exception is
        // rethrown.
        MdiHelper.EndAddChild(null);
        if (Ex is CallaTia.LicenseException) { }
        else throw;
        }
      }

    /// <summary>
    /// Returns Max distinct random numbers from 1..7. Max above 7 never ends, and Max of 0 or less
    /// returns an empty list.
    /// </summary>
    private List<int> filler(int Max)
      {
      List<int> list = new List<int>();
      while (list.Count < Max)
        {
        // A new Random per pass is seeded from the clock, so consecutive draws often repeat. The
        // loop only finishes once the time-based seed moves on.
        int n = new Random().Next(1, 8);
        if (!list.Contains(n))
          {
          list.Add(n);
          }
        }
      return list;
      }

    private Dictionary<int, string> dictMainMenu = new Dictionary<int, string>();
    }
  }
