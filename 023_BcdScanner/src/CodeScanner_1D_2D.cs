/*
 * Wraps one barcode scanner that is shared across the whole process behind ICodeScanner_1D_2D. The
 * constructor reads per-user registry settings to choose the enabled scanner model and its COM
 * port. It then loads that model through ObjectLoader, initializes and customizes it, and keeps it
 * in a static field and in User.BCD_Scanner so it can be reused. The instance methods forward to
 * that static scanner and return 0 or null when there is none. The finalizer clears the static
 * field only while it still holds the scanner this wrapper set, so a later wrapper can be built.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

using static WindowsControlLibrary.Interfaces.ObjectSupport;

namespace BcdScanner
{
    public class CodeScanner_1D_2D : ICodeScanner_1D_2D
    {

        #region Members
        /// <summary>
        /// Shared by all wrappers. While it is non-null, any further constructor call throws. Every
        /// failure path resets it to null.
        /// </summary>
        private static WindowsControlLibrary.Interfaces.ICodeScanner_1D_2D instance = null;

        /// <summary>
        /// Registry enable flags. If both are set, IT3800 is chosen because it is checked first.
        /// </summary>
        bool it3800 = false, mg1100i = false;

        /// <summary>
        /// The shared scanner that this wrapper set up, or null.
        /// </summary>
        private WindowsControlLibrary.Interfaces.ICodeScanner_1D_2D own = null;
        #endregion

        #region Constructor
        public CodeScanner_1D_2D()
        {
            if (instance == null)
            {

                // Stays true unless Init and Customize both succeed. If it is still true after
                // loading, the new scanner is closed and discarded.
                bool error = true;
                // Constructor arguments for the loaded scanner type: the normalized port name and
                // this wrapper.
                object[] param = new object[2];
                // Schnittstelle 
                using (RegistryKey bcdScannerKeyU = Registry.CurrentUser.CreateSubKey(User.Current.RegistryBasePath + @"\Barcode Scanner"))
                {


                    // A model counts as enabled only when its value is exactly "1". A missing
                    // value reads as "".
                    it3800 = bcdScannerKeyU.GetValue("IT3800", "").ToString() == "1";
                    mg1100i = bcdScannerKeyU.GetValue("MG1100i", "").ToString() == "1";

                    if (!it3800 && !mg1100i)
                    {
                        error = false;
                        throw new NotSupportedException(Sprachtools.Translate("Es ist kein Scanner freigeschaltet."));
                    }
                    string S = bcdScannerKeyU.GetValue("Port", "").ToString();
                    if (S == "")
                    {
                        throw new Exception(Sprachtools.Translate("Der 'Port' ist keine COM-Schnittstelle."));
                    }
                    // Strips the device prefix and any colon. For example, "\\.\com3" becomes
                    // ".com3", then "com3", then "COM3"; "COM4:" becomes "COM4".
                    S = S.Replace("\\", "").Replace(".", "").Replace(":", "").ToUpper();
                    if (!S.StartsWith("COM"))
                    {
                        // A bare number is accepted as a port number: "3" and "03" both give
                        // "COM3". Text that is not a number, or a value above 255, fails
                        // Convert.ToByte and is reported as a port error.
                        byte nr = 0;
                        try
                        {
                            nr = Convert.ToByte(S);
                            S = "COM" + nr.ToString();
                        }
                        catch
                        {
                            throw new Exception(Sprachtools.Translate("Der 'Port' ist keine COM-Schnittstelle."));
                        }
                    }

                    param[0] = S;
                    param[1] = this;
                }
                // With no scanner registered for the user, a new one is loaded. Otherwise the
                // registered one is reused.
                if (User.BCD_Scanner == null)
                {

                    try
                    {
                        if (it3800)
                        {
                            instance = ObjectLoader(Dlls.BcdScanner, "BcdScanner.IT3800", param) as WindowsControlLibrary.Interfaces.ICodeScanner_1D_2D;
                        }
                        else if (mg1100i)
                        {
                            instance = ObjectLoader(Dlls.BcdScanner, "BcdScanner.MG1100i", param) as WindowsControlLibrary.Interfaces.ICodeScanner_1D_2D;
                        }

                        if (instance == null)
                        {
                            Trace.WriteLine("Object nicht geladen", "CodeScanner_1D_2D");
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("CodeScanner_1D_2D = null / " + e.Message, "CodeScanner_1D_2D");
                        instance = null;
                    }



                    // Both calls must return 1. Customize runs only if Init succeeds, and a null
                    // instance fails the test.
                    if (instance?.Init() == 1 && instance.Customize() == 1)
                    {
                        User.BCD_Scanner = instance;
                        error = false;
                    }
                    // A failure returns without throwing. The wrapper then exists but reports
                    // Online as false and forwards nothing.
                    if (error)
                    {
                        Trace.WriteLine("iterm = null", "IT3800");
                        instance?.Close();
                        instance = null;
                        return;
                    }
                }
                else
                {
                    // A reused scanner is initialized again only when it is offline, but Customize
                    // runs every time.
                    instance = User.BCD_Scanner;
                    if (!instance.Online)
                    {
                        if (instance.Init() != 1)
                        {
                            instance = null;
                            return;
                        }
                    }
                    if (instance.Customize() != 1)
                    {
                        instance = null;
                        return;
                    }
                }
                // Recorded so the finalizer clears only the scanner this wrapper installed.
                own = instance;
            }
            else
            {
                throw new Exception(Sprachtools.Translate("Es existiert bereits ein Scannerobjekt."));
            }
        }

        /// <summary>
        /// Clears the shared scanner, if this wrapper set it, so a later constructor can build a new one.
        /// </summary>
        ~CodeScanner_1D_2D()
        {
            // Clears the field only while it still holds own, so a scanner set by a later wrapper
            // is left in place.
            if (own != null)
                System.Threading.Interlocked.CompareExchange(ref instance, null, own);
        }
        #endregion

        #region NewCommand,Close...

        public void Close()
        {
            instance?.Close();
        }

        public virtual int Customize()
        {
            // Returns 0 when no scanner is set, which callers must treat as failure.
            return instance?.Customize() ?? 0;
        }

        public virtual int EnableCode(string Symbol, bool Enabled)
        {
            return instance?.EnableCode(Symbol, Enabled) ?? 0;
        }

        public virtual int Init()
        {
            return instance?.Init() ?? 0;
        }

        public virtual ICodeScanner_1D_2D_Cmd NewCommand()
        {
            return instance?.NewCommand();
        }
        #endregion

        #region Events

        public event RxDataEvent RxDataEventHandler;
        /// <summary>
        /// um darüber liegende Objekte zu benachrichtigen
        /// </summary>
        public void OnRxDataEvent(string S)
        {
            // Passes received text on to subscribers. With none attached, nothing happens.
            if (RxDataEventHandler != null)
                RxDataEventHandler(S);

        }
        #endregion

        #region public Properties

        public bool Online
        {
            get
            {
                // Reports false when no scanner is set.
                if (instance != null)
                    return instance?.Online ?? false;
                return false;
            }
        }
        public event RxEvent RxEventHandler;
        #endregion
    }
}
