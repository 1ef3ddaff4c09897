using System;

namespace HASP_Sec
{
    /// <summary>
    /// Shares its name with CallaTia.LizenzStatus but not its numbers from 9 upward: here 9
    /// is UnknownError, there 11 is; casting by value between them changes meaning.
    /// </summary>
    public enum LizenzStatus
    {
        OK = 0,
        InitError = 1,
        TimespanError = 2,
        HP_Error = 3,
        ZM_Error = 4,
        ReadError = 5,
        VersionError = 6,
        LicenseError = 7,
        DemoEndError = 8,
        UnknownError = 9,
        WriteError = 10,
        FormatError = 11
    }
}

namespace CallaTia
{
    public enum SoftLizenzStatus
    {
        Frei = -1,
        Ungültig = 0,
        Gültig = 1,
        TempGültig = 2
    }

    /// <summary>
    /// Bits 20 to 23 (Mask 0x00F00000); WaWi_Logistik_DHL 0x0113753F carries 0x00100000 here, which
    /// is Logistik.
    /// </summary>
    public enum eZusatzmodul : uint
    {
        Logistik = 1048576u,
        Mask = 15728640u
    }

    /// <summary>
    /// The top byte selects the main package: WaWi is 1 &lt;&lt; 24, CRM 5 &lt;&lt; 24. Example:
    /// PPS_KpzPlanung 0x030900D2 AND Mask gives 0x03000000, PPS.
    /// </summary>
    public enum eHauptpaket : uint
    {
        Null = 0u,
        WaWi = 16777216u,
        ReWe = 33554432u,
        PPS = 50331648u,
        Terminal = 67108864u,
        CRM = 83886080u,
        Mask = 4278190080u
    }

    /// <summary>
    /// Layout: top byte main package, bits 20 to 23 add-on module, bits 16 to 19 fLizenzTyp flags,
    /// low 16 bits feature code. Example: WaWi_Personal 0x01037530 is WaWi, flags 3 (GRPL_ZPKT),
    /// feature 30000.
    /// </summary>
    public enum LizenzTyp : uint
    {
        // Standard leer
        Init = 0xFF_FF_FF_FF,
        /// <summary>
        /// Init above has every bit set, so any mask test on it succeeds; compare against Init
        /// before decoding. Null is zero in every field.
        /// </summary>
        Null = 0x0,

        // Programm-Module
        Basis1 = 0x00_08_00_01,
        Basis2 = 0x00_08_00_02,
        Basis3 = 0x00_08_00_03,
        Basis4 = 0x00_08_00_04,
        Basis5 = 0x00_08_00_05,

        WaWi = 0x01_08_00_0A,
        WaWi_Marketing = 0x05_08_00_14,

        RW = 0x02_08_00_64,
        PPS = 0x03_08_00_C8,
        PPS_KpzPlanung = 0x03_09_00_D2,

        Terminal = 0x04_08_03_E8,
        Kasse_POS = 0x04_08_03_F2,

        // Zusatz-Module
        WaWi_Personal = 0x01_03_75_30,
        WaWi_Management = 0x01_03_75_31,
        WaWi_QMS = 0x01_03_75_32,
        WaWi_Logistik = 0x01_03_75_33,
        WaWi_Kardex = 0x01_03_75_34,
        WaWi_E_Rechnung = 0x01_03_75_35,
        WaWi_Werkzeuge = 0x01_03_75_36,
        WaWi_Variantenmanagement = 0x01_03_75_37,
        WaWi_Belegautomation = 0x01_03_75_38,
        WaWi_GAEB_Belegmanagement = 0x01_03_75_39,
        WaWi_Quellensteuer = 0x01_03_75_3A,
        WaWi_VDA = 0x01_03_75_3B,
        WaWi_Beistellungen = 0x01_03_75_3C,
        WaWi_Gebindeverwaltung = 0x01_03_75_3D,
        WaWi_EDIFACT = 0x01_03_75_3E,
        WaWi_Logistik_DHL = 0x01_13_75_3F,

        RW_AlgBh = 0x02_03_75_A2,

        PPS_Fremdfertigung = 0x03_03_76_07,

        WaWi_Webshop = 0x01_03_9C_41,

        /// <summary>
        /// Top byte is 0, so these belong to no main package; 0x029C42 carries GRPL in bits 16 to
        /// 19 and feature 40002.
        /// </summary>
        Lizenzverwaltung = 0x02_9C_42,
        Tobit_Schnittstelle = 0x02_9C_43,
        CAD_CAM = 0x02_9C_44,
        Customizing = 0x02_9C_45,
        Update_Management = 0xC_35_0,

        //Sprachen
        Sprachen = 0x06_EA_60,
    }

    public static class fLizenzTyp
    {
        /// <summary>
        /// 0x000F0000, bits 16 to 19 of a LizenzTyp; GRPL_ZPKT is GRPL | ZPKT, so test single flags
        /// with AND.
        /// </summary>
        public const uint Mask = 983040u;

        public const uint ZPKT = 65536u;

        public const uint GRPL = 131072u;

        public const uint GRPL_ZPKT = 196608u;

        public const uint GROWING = 524288u;

        public const uint COUNTER = 262144u;
    }

    /// <summary>
    /// The feature code is the low 16 bits (Mask 0xFFFF); valid codes lie from 1 to 65471, so 0 and
    /// 65472 to 65535 fall outside.
    /// </summary>
    public static class FeatureCode
    {
        public const uint MaxFeatureCode = 65471;
        public const uint MinFeatureCode = 1;
        public const uint Mask = 65535;
    }

    public enum IdleTime
    {
        Clean = 0,
        Logout = 1,
        Ping = 5,
        Login = 8,
        Alive = 330,
        Timeout = 600
    }

    public interface ILicenseSupport
    {
        string KeyServer { get; }
    }

    public interface IDongle
    {
        #region Methoden

        /// <summary>
        /// Wird die oben aufgeführten Lizenztypen benutzt, erfolgt automatisch ein Login.
        /// Wird der Dongle nicht gefunden, führt ein Aufruf von IsValid() zu einer Fehlermeldung.
        /// Alle anderen Lizenztypen setzen ein vorhergehendes Login() voraus.
        /// Solange ein Lizenztyp erstellt und versendet wird, bleibt das Feature blockiert,
        /// dies kann z.B. für die Terminallizenzen genutzt werden.
        /// </summary>
        bool Ping(uint FeatureID);

        /// <summary>
        /// Prüfung auf gültige Hardwarelizenz.
        /// Wird vor jedem Aufruf von Ping() geprüft.
        /// Bei Dongle-Nutzung erfolgt bei Fehlern eine Meldung.
        /// </summary>
        bool IsValid();

        /// <summary>
        /// (LEGACY)
        /// Setzt die Idle-Zeit für eine Netzwerkhardwarelizenz.
        /// WICHTIG: Muss bei Netzwerklizenzen mit LogIn_Lizenz festgelegt werden.
        /// Anderenfalls wird ErrorIdentifier(17)-Datenbank ist besetzt... ausgelöst.
        /// </summary>
        /// <param name="IdleTime">Anzugebende Idle Time in Sekunden.</param>
        bool SetIdleTime_Legacy(ushort IdleTime);

        /// <summary>
        /// Programmiert eine Veränderungslizenz.
        /// ACHTUNG: Muss ausserhalb der Lizenz erfolgen!
        /// </summary>
        bool ProgramLicenseFile(object hasp, string Filename);

        /// <summary>
        /// Prüft Features aus der Veränderungslizenz.
        /// ACHTUNG: Muss ausserhalb der Lizenz erfolgen!
        /// </summary>
        /// <param name="FeatureReqCode">Hex-Zahl als String, alle Teil-Features</param>
        /// <param name="FeatureID">Anzuprüfende FeatureID</param>
        bool CheckExtendedFeature(object hasp, string FeatureReqCode, int FeatureID, string DataString);

        /// <summary>
        /// Setzt die Datum/Uhrzeit für zeitabhängige Lizenzen.
        /// </summary>
        void SetNetDateTime(DateTime NetDateTime);

        /// <summary>
        /// Initialisiert eine Lizenz neu.
        /// </summary>
        void ResetInit();

        uint GetKeyID();

        ushort GetProductID();

        int GetNetType();

        int GetLastErrorID();

        int Get_LicCount(uint FeatureID);

        ushort GetUpdateCounter();

        string GetKeyServer();

        string GetLastError();

        string GetKeyType();

        string GetOwner();

        string Get_C2V();

        bool Login(uint FeatureID);

        bool Logout();

        int CheckLicense();

        #endregion Methoden
    }

    public enum LizenzStatus
    {
        OK = 0,
        InitError = 1,
        TimespanError = 2,
        HP_Error = 3,
        ZM_Error = 4,
        ReadError = 5,
        VersionError = 6,
        LicenseError = 7,
        DemoEndError = 8,
        MandantOffline = 9,
        ExpiredError = 10,
        UnknownError = 11
    }
}
