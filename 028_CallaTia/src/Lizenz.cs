using System;
using System.Collections;
using System.Diagnostics;
using System.Security.Permissions;
using System.Text;
using DatabaseLibrary;
using System.Reflection;


namespace CallaTia
{
    /// <summary>
    /// Klasse für HASP Lizenzen
    /// </summary>
    public sealed class Lizenz
    {
        const string pubKey = "002400000480000094000000060200000024000052534131000400000100010039f085d4def2cc0a1de0f49313d382ab942556f20737943624891965eeaafc4093b27e3ebbf8bc1c68d00531b1335ee7b7428b4c06879a6e78f7ed1876f3af931582eaffcd25832bbf1d54b7077d8acb214e2ffafe88091438e90750c8a9ae8c23adbbbb76c7c7fe70efc1a56c05b0d8119b34de7969bc370f4db5a0b0a137b4";

        private readonly object hasp = null;            // HASP HL object
        private bool loggedOut = false;                 // Ausgeloggt?
        private static bool Logout0;                    // Ausgeloggt?
        private readonly LizenzTyp lizTyp;

        private int ref_count = 0;                      // Ref Counter falls 2. User gleiche Prog Module benutzen (NICHT GLEICHE VERSION DES MODULS!!)

        private uint progNr = uint.MaxValue;            // Freigeschaltetes Programm
        private CallaTia.Benutzerverwaltung.I_User user = null;
        private DB_Connection dbc = null;

        private string sql_condition1="";               // Bedingung um in die akktive Liste zu schreiben/löschen
        private string sql_condition2 = "";
        private string sql_condition3 = "";

        private Lizenz liz_hp;

        private DateTime dtPing = DateTime.MinValue;

        /// <summary>
        /// Login
        /// </summary>
        [StrongNameIdentityPermissionAttribute(SecurityAction.LinkDemand, PublicKey = pubKey)]
        internal Lizenz(CallaTia.Benutzerverwaltung.I_User User, DB_Connection DbConn, LizenzTyp lzt, string StationKey)
        {
            try
            {
                StackTrace st = new StackTrace();
                bool _T = false;
                StackFrame fr = st.GetFrame(1);
                System.Reflection.MethodBase mt = fr.GetMethod();
                if (mt.Name != "_OpenLicense")
                {
                    Trace.WriteLineIf(_T, "Method1->" + mt.Name);
                    if (mt.Name == "_InvokeMethodFast" && mt.ReflectedType.ToString() == "System.RuntimeMethodHandle") // Gegen Handle.Hooking
                    {
                        int ok = 1;
                        for (int i= 5; i < 21; i++)
                        {
                            fr = st.GetFrame(i);
                            mt = fr.GetMethod();
                            if (mt.Name == "_OpenLicense_")
                            {
                                ok *= i;
                                Trace.WriteLineIf(_T, "Method" + i + "->" + mt.Name);
                                continue;
                            }
                            if (mt.Name == "_OpenLicense")
                            {
                                ok *= i;
                                Trace.WriteLineIf(_T, "Method" + i + "->" + mt.Name);
                                continue;
                            }
                            if (mt.Name == "OpenLicense")
                            {
                                ok *= i;
                                Trace.WriteLineIf(_T, "Method" + i + "->" + mt.Name);
                                break;
                            }

                        }
                        switch (ok)
                        {
                            case 630:
                            case 1122:
                            case 1820:
                                break;

                            default:
                                return;
                        }
                       
                    }
                    else
                        return;
                }
                if (mt.ReflectedType.ToString() != "CallaTia.Lizenzen")
                    return;
            }
            catch
            {
                return;
            }

            user = User;
            dbc = DbConn;
            bool ok_open = false;

            if (user == null && lzt == LizenzTyp.Init)
            {
                lzt = LizenzTyp.Null;
                progNr = 0;
                goto direkt_hasp;
            }
            if (user == null || dbc == null || dbc.State!= System.Data.ConnectionState.Open)
                return;

            if (user.MandantOffline)
            {
                Lizenzen.HASP_LicenseStatus = LizenzStatus.MandantOffline;
                progNr = uint.MaxValue;
                return;
            }

            lizTyp = lzt;
            progNr = ((uint)lzt & (uint)0x007F);             // ProgNr aus Parameter ermitteln
            sql_condition1 = " LizenzCode=" + (int)lzt + " AND UID=" + DatabaseLibrary.DbTools.ValueToDBValue(StationKey)
                                + " AND aMandant=" + DatabaseLibrary.DbTools.ValueToDBValue(user.Database) + " AND UserID=" + user.ID;
            sql_condition3 = " aMandant=" + DatabaseLibrary.DbTools.ValueToDBValue(user.Database) + " AND MandConnID=" + user.VerbindungsID;
            sql_condition2 = " LizenzCode=" + (int)lzt +" AND " + sql_condition3;
            using (DataReaderEx dr = dbc.getResultReaderEx("SELECT Programm,dateAktiviert FROM " +
                        "aktive_lizenzen WHERE" + sql_condition1))
            {
                while(dr.Read())
                {
                    progNr = (uint)dr.GetInt32("Programm");   // Wenn es in den aktiven Lizenzen vorhanden ist, so wird will Anwender es benutzen
                    ok_open = true;
                }
            }
            if (!ok_open)
            {
                using (DataReaderEx dr = dbc.getResultReaderEx("SELECT l.Programm,MAX(l.Lizenzen) - COUNT(a.Programm) as Freie_Lizenzen " +
                    "FROM lizenzen l " +
                    "LEFT JOIN aktive_lizenzen a ON a.Lizenzcode = l.Lizenzcode " +
                    "AND a.Programm = l.Programm " +
                    "AND a.dateAlive > SUBDATE(NOW(),INTERVAL "+ 600 + " SECOND) "+
                    "WHERE l.Lizenzcode = " + (int)lzt + " " +
                    "GROUP BY l.Programm " +
                    "HAVING Freie_Lizenzen > 0 " +
                    "ORDER BY Freie_Lizenzen DESC"))
                {
                    while (dr.Read())
                    {
                        progNr = (uint)dr.GetInt32("Programm");
                        break;
                    }
                }
            }
            direkt_hasp:

            int i_prog = 0;
            IList prog_list = null;
            do
            {
                object ol = Lizenzen.lo[progNr, 0];
                Trace.WriteLine("ProgNr " + progNr);
                if (ol != null && (LizenzTyp)ol == lzt)
                { 
                    hasp = Dongle.__Login(progNr);
                    if (hasp != null)
                    {
                        bool nocheck = true;
                        try
                        {
                            Type u = hasp.GetType();
                            nocheck = string.CompareOrdinal(Convert.ToBase64String(Encoding.Default.GetBytes(u.ToString())), "WmVwaGlyU2VjdXJpdHkuSEFTUF9ITA==") == 0;
                            if (nocheck)
                                nocheck = string.CompareOrdinal(Convert.ToBase64String(u.Assembly.GetName().GetPublicKeyToken()), "xej3iH2Wpj0=") == 0;
                        }
                        catch { nocheck = false; }
                        if(!nocheck)
                        {
                            Trace.WriteLine("CHECKED: " + nocheck, "Lizenzen");
                            try { Dongle.__Logout(hasp); } catch {}
                            progNr = uint.MaxValue;
                            return;
                        }
                    }
                }

                
                if (hasp == null)
                {   // Falls Programmnummer aus Tabelle nicht funzt, so sehen wir in die Lizenztabelle ob andere Progs zur Lizenz gehören.
                    if (prog_list == null && dbc != null)
                    {   // Alle ohne Lizenzen = 0
                        prog_list = dbc.getSingleColumn_Raw("SELECT Programm FROM Lizenzen WHERE Lizenzcode=" + (int)lzt +
                            " AND Programm<>" + progNr + " AND Lizenzen>0");
                    }
                    if (prog_list != null && prog_list.Count > 0)
                    {
                        progNr = Convert.ToUInt32(prog_list[0]);
                        prog_list.RemoveAt(0);
                    }
                    else
                        break;
                }
                i_prog++;
            } while (hasp == null && i_prog < 4);

            if (hasp != null)
            {
                if ((lzt & LizenzTyp.ExtendedLicense) == LizenzTyp.ExtendedLicense)
                    Dongle.__SetIdleTime(hasp, 0);
                else
                    Dongle.__SetIdleTime(hasp, 8);

                if (user != null)
                {
                    string oldid = DbConn.gettext("SELECT MandConnID FROM aktive_lizenzen WHERE" + sql_condition1 + " FOR UPDATE");
                    if (oldid != null)
                    {
                        dbc.UpdateValues("aktive_lizenzen", sql_condition1, new Parameter("dateAktiviert", user.LoginTime), 
                                                                                    new Parameter("MandConnID", user.VerbindungsID), 
                            new Parameter("dateAlive", dbc.Functions.DateAndTime));
                    }
                    else
                    {
                        dbc.InsertValues("aktive_lizenzen", new Parameter("LizenzCode", (int)lzt),
                                                                    new Parameter("UID", StationKey),
                                                                    new Parameter("aMandant", user.Database),
                                                                    new Parameter("UserID", user.ID),
                                                                    new Parameter("aUser", user.Username),
                                                                    new Parameter("dateAktiviert", user.LoginTime),
                                                                    new Parameter("MandConnID", user.VerbindungsID),
                                                                    new Parameter("Programm", progNr),
                                                                    new Parameter("dateAlive", dbc.Functions.DateAndTime)
                                                        );
                    }
                }
                ref_count=1;
            }
            else
            {
                progNr = uint.MaxValue;
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Lizenz()
        {
            System.Diagnostics.Trace.WriteLine("dtor Lizenz RefCnt=" + ref_count+ "  Ausgeloggt=" +loggedOut, "HASP HL");
            try
            {
                if (!loggedOut)
                    Release();
            } catch
            {}
        }

        /// <summary>
        /// Reference Counter erhöhen
        /// </summary>
        /// <returns></returns>
        internal int Inc_RefCount()
        {
            return ++ref_count;
        }

        /// <summary>
        /// Reference Counter erniedrigen
        /// </summary>
        /// <returns></returns>
        internal int Dec_RefCount()
        {
            if (ref_count > 0)
                ref_count--;
            return ref_count;
        }

        /// <summary>
        /// Lizenz freigeben
        /// </summary>
        internal bool Release()
        {
            return Release(false);
        }
        internal bool Release(bool bNurHASP)
        {
            if (hasp != null)
            {
#if !TEST
                System.Diagnostics.Trace.WriteLine("Logout " + progNr, "HASP HL");
#endif
                if (bNurHASP && progNr == 0)
                {
                    if (Logout0)
                        return true;
                    Dongle.__SetIdleTime(hasp, 0);
                    loggedOut = Dongle.__Logout(hasp);
                    Logout0 = true;
                    return true;
                }

                if (user != null && user.MandantOffline)
                    return true;

                if (dbc.State == System.Data.ConnectionState.Open)
                {
                    string sql = "(DATE_ADD(dateAlive,INTERVAL " + 600
                      + " SECOND)<=NOW())";

                    string whereAnd = "UID=" + DatabaseLibrary.DbTools.ValueToDBValue(Lizenzen.StationKey) + " AND LizenzCode=" + (int)this.lizTyp;


                    IList g = dbc.getSingleColumn_Raw("SELECT " + sql + " AS Zombie FROM aktive_lizenzen WHERE "
                        + whereAnd + " GROUP BY Zombie ORDER BY 1 DESC");
                    if (g != null && g.Count > 0 && g[0] == DBNull.Value)
                        g.RemoveAt(0);
                    if (g != null && g.Count > 0 && Convert.ToBoolean(g[0]))
                    {
                        if (g[0] != DBNull.Value && g.Count == 1)
                            Dongle.__SetIdleTime(hasp, 0);
                        dbc.DeleteMultipleRows("aktive_lizenzen", whereAnd + " AND " + sql);
                    }
                    dbc.DeleteMultipleRows("aktive_lizenzen", sql_condition2);
                }

                loggedOut = Dongle.__Logout(hasp);
            }
            ref_count = 0;
            progNr = uint.MaxValue;
            return true;
        }

        /// <summary>
        /// Freigeschaltetes Programm
        /// </summary>
        public uint Programm
        {
            get { return progNr; }
        }

        /// <summary>
        /// Lizenz gültig
        /// </summary>
        public bool bValid
        {
            get { return progNr != uint.MaxValue; }
        }

        /// <summary>
        /// Key ID
        /// </summary>
        public uint ID
        {
            get
            {
                if (hasp != null)
                    return Dongle.__ID(hasp);
                return 0;
            }
        }

        /// <summary>
        /// NET Lizenz?
        /// </summary>
        public int NetType
        {
            get
            {
                if (hasp != null)
                    return Dongle.__NetType(hasp);
                return -1;
            }
        }

        /// <summary>
        /// KeyType
        /// </summary>
        public string KeyType
        {
            get
            {
                if (hasp != null)
                    return  Dongle.__KeyType(hasp);
                return "";
            }
        }

        /// <summary>
        /// Anzahl maximaler Lizenzen
        /// </summary>
        public int LicCount( int Liz_Num)
        {
            if (hasp != null)
                return Dongle.__LicCount(hasp, Liz_Num);
            return -1;
        }

        /// <summary>
        /// Gibt den Namen des Keyservers zurück
        /// </summary>
        public string KeyServer
        {
            get
            {
                if (hasp != null)
                    return  Dongle.__KeyServer(hasp);
                return "";
            }
        }

        /// <summary>
        /// Gibt die Größe des Lizenz Memory im Key zurück
        /// </summary>
        public int LicenseMemSize
        {
            get
            {
                if (hasp != null)
                    return Dongle.__LicenseMemSize(hasp);
                return -1;
            }
        }

        /// <summary>
        /// Besitzer
        /// </summary>
        public string Owner
        {
            get
            {
                if (hasp != null)
                    return  Dongle.__Owner(hasp);
                return "";
            }
       }

        /// <summary>
        /// Masterzähler
        /// </summary>
        public ushort MasterCounter
        {
            get
            {
                if (hasp != null)
                    return Dongle.__MasterCounter(hasp);
                return ushort.MaxValue;
            }
        }

        /// <summary>
        /// Letzter Fehler
        /// </summary>
        public string GetLastError
        {
            get
            {
                if (hasp != null)
                    return Dongle.__GetLastError(hasp);
                return "";
            }
        }

        /// <summary>
        /// Extended Feature aktiv
        /// </summary>
        public bool CheckExtendedFeature(int FeatureID)
        {
            if (hasp == null)
                return false;
            return Dongle.__CheckExtendedFeature(hasp, Lizenzen.FeatureReqCode, FeatureID, null);
        }

        public bool CheckExtendedFeature(int FeatureID, string FeatureCode, string Password)
        {
            if (FeatureID != -2 && FeatureID != -3)
                return false;
            if (String.IsNullOrEmpty(FeatureCode))
                return false;

            
            string[] FeatureArr = FeatureCode.Split(new char[] { ';' });
            if (FeatureArr.Length < 4)
                return false;

            if (FeatureArr[0] == "DB")
            {
                bool ok = false;
                byte[] dbLicense_File = null;
                FenvitoDate z = null;
                using (DataReaderEx rd = dbc.getResultReaderEx("SELECT dateValidTo,blobLicense,(dateValidTo IS NULL OR dateValidTo>=NOW()) AS OK FROM seckeytable " +
                                        "WHERE Key1=? AND Key2=?", new Parameter("Key1", FeatureArr[1]), new Parameter("Key2", FeatureArr[2])))
                {
                    if (rd.Read())
                    {
                        z = rd.GetFenvitoDate(0);
                        dbLicense_File = rd.GetArray(1);
                        ok = rd.GetBoolean(2);
                        Lizenzen.helperSoftLizenz_ValidTo = z == null ? DateTime.MaxValue : z.Date;
                    }
                }
                if (dbLicense_File != null)
                {
                    if (FeatureID == -3 && string.IsNullOrEmpty(Password))
                    {
                        if (ok)
                            return z == null || z >= DateTime.Now.Date;
                        return false;
                    }
                    FeatureCode = FeatureCode + '|' + Lizenzen.FeatureReqCode + '|' + Convert.ToBase64String(dbLicense_File);
                    if (hasp == null)
                        return false;
                    Dongle.__SetNetDateTime(hasp, dbc.GetDateTime(true));
                    return Dongle.__CheckExtendedFeature(hasp, FeatureCode, FeatureID, Password);
                }
                else if (!string.IsNullOrEmpty(Password))
                {
                    if (hasp == null)
                        return false;
                    Dongle.__SetNetDateTime(hasp, dbc.GetDateTime(true));
                    return Dongle.__CheckExtendedFeature(hasp, FeatureCode, FeatureID, Password);
                }
            }
            return false;
        }

        #region "interne Schnittstellen"
        /// <summary>
        /// Pingt die Lizenz
        /// </summary>
        /// <returns></returns>
        internal bool Ping()
        {
            if (hasp == null)
                return false;
            bool b = false;
            if ((this.Typ & LizenzTyp.ExtendedLicense) == LizenzTyp.ExtendedLicense)
                b = true;
            else
                b = Dongle.__Ping(hasp);
            if (b)
            {
                if (user != null && user.MandantOffline)
                {
                    dtPing = dbc.GetSpecialDateTime();
                }
                else
                     dtPing = dbc.GetDateTime(true);
                return true;
            }
            else
                return false;
        }

        public DateTime LastPing  { get {
            return dtPing;
        } }

        /// <summary>
        /// Meldet die Lizenzen der Verbindung als aktiv
        /// </summary>
        /// <param name="bDelOldKeys"></param>
        public void Alive_Ping(bool bDelOldKeys)
        {
            if (user != null && user.MandantOffline)
                return;

            if (dbc.State == System.Data.ConnectionState.Open)  // Sehr irregulärer Zustand!
            {   // Eventuell ist aber durch Reset der Maschine die DB weg und dafür aber noch eine Interne Verbindung da
                dbc.nonquery("UPDATE aktive_lizenzen SET dateAlive=NOW() WHERE" + sql_condition3);
            }
        }

        /// <summary>
        /// Schiebt alle Lizenzen Online und hindert somit die Löschung durch andere Benutzer
        /// </summary>
        internal void SuspendAll()
        {
            if (user != null && user.MandantOffline)
                return;

            if (dbc.State == System.Data.ConnectionState.Open)
                dbc.nonquery("UPDATE aktive_lizenzen SET dateAlive=DATE_ADD(NOW(dateAlive),INTERVAL 7 DAY)  WHERE" + sql_condition3);
        }

        /// <summary>
        /// Zieht alle Lizenzen wieder rein
        /// </summary>
        internal void ResumeAll()
        {
            Alive_Ping(false);
        }

        internal LizenzStatus CheckHASP()
        {
            if (hasp != null)
                return Dongle.__CheckHASP(hasp);
            return LizenzStatus.UnknownError;
        }

        internal string Get_C2V()
        {
            if (hasp != null)
                return Dongle.__Get_C2V();
            return "";
        }

        internal bool ProgramLicenseFile(string Filename)
        {
            if (hasp != null)
                return Dongle.__ProgramLicenseFile(Filename);
            return false;
        }

        /// <summary>
        /// Gibt Datum zurück, bis wann Lizenzen gültig ist
        /// </summary>
        /// <returns></returns>
        internal DateTime GetEndDate()
        {
            if (hasp != null)
                return Dongle.__GetEndDate(hasp);
            DateTime dt = DateTime.MinValue;
            return dt.AddDays(1);
        }

        #endregion

        public void ResetInit()
        {
            if (hasp != null)
            {
                Dongle.__ResetInit(hasp);
                Lizenzen.Init_DB(KeyType == "PRO");
            }
        }

        public LizenzTyp Typ  {get {return lizTyp;}}

        internal Lizenz HauptLizenz { get { return liz_hp; } set { liz_hp = value; } }
    }


    /// <summary>
    /// Klasse für Dongle Treiber Wrapper
    /// </summary>
    public static class Dongle
    {
        static int error;
        static int warning;

        static Dongle()
        {
            error = 0;
            warning = 0;
        }

        #region Login-Logout-Handling

        /// <summary>
	    /// Login auf Dongle
	    /// </summary>
	    internal static object __Login(uint ProgID)
	    {
            HASP_HL dglt = new HASP_HL(0, 2);
            if (dglt != null && (bool)dglt.F17(null, null, ProgID, null))
                return dglt;
            return null;
	    }

	    /// <summary>
	    /// Logout Dongle
	    /// </summary>
	    internal static bool __Logout(object hasp)
	    {
            ((HASP_HL)hasp).F18(null, null, null, null);
		    return true;
	    }

        #endregion

        #region Key Abfragen

        /// <summary>
	    /// Dongle ID fragen
	    /// </summary>
	    /// <returns></returns>
	    internal static uint __ID(object hasp)
        {
            return ((HASP_HL)hasp).GetKeyID();
	    }

        /// <summary>
		/// Frage, ob es sich um einen 'Net-Lizenz' Dongle handelt
		/// </summary>
		internal static int __NetType( object hasp)
        {
            return ((HASP_HL)hasp).GetNetType();
        }

        /// <summary>
		/// Die Methode liest den Key-Typen des Dongles aus
		/// </summary>
		internal static string __KeyType(object hasp)
        {
            return ((HASP_HL)hasp).GetKeyType();
        }

        internal static int __LicCount(object hasp, int ProgID)
        {
            return ((HASP_HL)hasp).Get_LicCount(ProgID);
        }

		internal static string __Owner(object hasp)
        {
            return ((HASP_HL)hasp).GetOwner();
        }

        internal static ushort __MasterCounter(object hasp)
        {
            return ((HASP_HL)hasp).GetMasterCounter();
        }
        #endregion

        #region Fehlerhandling

        /// <summary>
        /// Last ergangener Fehler
        /// </summary>
        /// <returns></returns>
        internal static int __GetLastStatus(object hasp)
        {
            int lasterror = 0;
            int lasterror2 = 0;
            int lasterror3 = 0;
            error = lasterror2;
            warning = lasterror3;

            return lasterror;
        }

        /// <summary>
        /// Letzter ergangener Fehler Code
        /// </summary>
        /// <returns></returns>
        internal static int __GetLastError()
        {
            return error;
        }

        /// <summary>
        /// Letzter ergangener Warnung Code
        /// </summary>
        /// <returns></returns>
        internal static int __GetLastWarning()
        {
            return warning;
        }

        #endregion

        #region Kommunikation

        /// <summary>
        /// Dongle anpingen
        /// </summary>
        internal static bool __Ping(object hasp)
        {
            return ((HASP_HL)hasp).Ping();
        }

        /// <summary>
        /// Setzte den Idle time dem Key
        /// </summary>
        internal static bool __SetIdleTime(object hasp, ushort IdleTime)
        {
            return ((HASP_HL)hasp).SetIdleTime(IdleTime);
        }

        /// <summary>
        /// Setzt die Serverzeit dem Netz Key
        /// </summary>
        internal static void __SetNetDateTime(object hasp, DateTime NetDateTime)
        {
            ((HASP_HL)hasp).SetNetDateTime(NetDateTime);
        }

        #endregion

        #region Key View

        /// <summary>
		/// Keystatus überprüfen
		/// </summary>
		/// <returns>OK, wenn alles ok ist</returns>
		internal static LizenzStatus __CheckHASP(object hasp)
        {
            return (LizenzStatus)((HASP_HL)hasp).F15(null, null, null, null);
        }

        /// <summary>
        /// Dongle Info generieren
        /// </summary>
        /// <returns></returns>
        internal static string __Get_C2V()
        {
            object hasp = null;
            try
            {
                hasp = __Login(0);
                return ((HASP_HL)hasp).Get_C2V();
            }
            finally
            {
                if (hasp != null)
                    Dongle.__Logout(hasp);
            }
        }

        /// <summary>
        /// Programmiert eine Lizenzdatei auf den Key auf
        /// </summary>
        /// <returns></returns>
        internal static bool __ProgramLicenseFile(string Filename)
        {
            object hasp = null;
            try
            {
                hasp = __Login(0);
                return ((HASP_HL)hasp).ProgramLicenseFile(hasp, Filename) && Dongle.__CheckHASP(hasp) == LizenzStatus.OK;
            }
            finally
            {
                if (hasp != null)
                    Dongle.__Logout(hasp);
            }
        }

        /// <summary>
		/// Name des Keyservers
		/// </summary>
		internal static string __KeyServer(object hasp)
        {
            return ((HASP_HL)hasp).GetKeyServer();
        }

		/// <summary>
		/// Größe des Speicherbereiches im Key der für Lizenz-Zwecke zur Verfügung 
		/// Die Größe des Speicherbereichs auf dem Dongle
		/// </summary>
        internal static int __LicenseMemSize(object hasp)
        {
            return ((HASP_HL)hasp).GetLicenseMemSize();
        }
        #endregion

        #region Andere Abfragen

        /// <summary>
		/// Die Methode gibt das Datum zurück bis zu dem die vorhanden Lizenzen noch gültig sind.
		/// </summary>
		/// <returns>DateTime.MaxValue wenn die Lizenz NICHT ablaufen kann</returns>
		internal static DateTime __GetEndDate(object hasp)
        {
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Fehlermeldung ausgeben
        /// </summary>
        public static void ErrorBox()
        {
        }

        /// <summary>
        /// letztes Fehler
        /// </summary>
        internal static string __GetLastError(object hasp)
        {
            return ((HASP_HL)hasp).GetLastError();
        }
        #endregion


        #region Realtime Funktions

        /// <summary>
        /// Realtimefunktionen
        /// </summary>
        internal static void __ResetInit(object hasp)
        {
            ((HASP_HL)hasp).ResetInit();
        }
       #endregion

        #region Extended Feature

        /// <summary>
        /// Feintuningsfunktionen
        /// </summary>
        internal static bool __CheckExtendedFeature(object hasp,string FeatureReqCode, int FeatureID, string DataString)
        {
            return ((HASP_HL)hasp).CheckExtendedFeature(hasp,FeatureReqCode, FeatureID, DataString);
        }

        #endregion
    }
}
