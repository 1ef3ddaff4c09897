using System;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Zephir_Avenue_HL
{
    public class ZephirAvenue_HASP : Mainproject.MainWindow
    {
        static System.PowerManagement.PowerMonitor pm;
        private static bool logging1;
        private static readonly string Caption = "ZEPHIR Avenue";
        private static object Init(object daten)
        {
            if ((daten != null) && (daten.GetType().Equals(typeof(byte[]))))
            {
                var b = daten as byte[];
                if (b.Length % 16 == 0)
                {
                    // ProtectedMemory works only on lengths that are multiples of 16, which is why
                    // the length is checked first; the caller's buffer is unprotected and then
                    // wiped below.
                    ProtectedMemory.Unprotect(b, MemoryProtectionScope.SameProcess);
                    int o1 = 4, p1 = 9;
                    int o2 = 11, p2 = 17;
                    int o3 = 25, p3 = 28;
                    b[o1] ^= b[p1];
                    b[o2] ^= b[p2];
                    b[o3] ^= b[p3];
                    Array.Reverse(b);
                    var sha = SHA256.Create();
                    var h = sha.ComputeHash(b);
                    Array.Clear(b, 0, b.Length);
                    sha.Clear();
                    // The 32-byte SHA-256 result is itself a multiple of 16, so it can be
                    // protected in place.
                    ProtectedMemory.Protect(h, MemoryProtectionScope.SameProcess);
                    return h;
                }
            }
            // Null, non-byte[] or wrongly sized input yields 16 random bytes instead of a derived
            // value.
            var buf = new byte[16];
            var rnd = RandomNumberGenerator.Create();
            rnd.GetBytes(buf);
            return buf;
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Trace.WriteLineIf(logging1, e.Exception.Message, "ASY$ X1");
        }

        public ZephirAvenue_HASP(bool DEMO)
            : base(null, DEMO)
        {
            if (bExit)
            {
                Application.Exit();
                // Application.Exit only closes message loops; Environment.Exit ends the process,
                // so the return is never reached.
                Environment.Exit(0);
                return;
            }
        }

        private static void appDom_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string Meldung = e.ExceptionObject.ToString();
            if (((Exception)e.ExceptionObject).InnerException != null) Meldung += " || " + ((Exception)e.ExceptionObject).InnerException.Message;
            Trace.WriteLineIf(logging1, Meldung, "UnhandlExc");
            try
            {
                WindowsControlLibrary.Misc.Logger.Log((Exception)e.ExceptionObject);
            }
            catch
            { }
            MessageBox.Show(Meldung, "Unbehandelte Ausnahme");
        }

        static Assembly appDom_TypeResolve(object sender, ResolveEventArgs args)
        {
            Trace.WriteLineIf(logging1, args.Name, "TypeResolve");
            return null;
        }

        static Assembly appDom_ResourceResolve(object sender, ResolveEventArgs args)
        {
            Trace.WriteLineIf(logging1, args.Name, "RscResolve");
            return null;
        }

        static void appDom_ProcessExit(object sender, EventArgs e)
        {
            System.PowerManagement.PM_Support.EnableStandby();
            Trace.WriteLineIf(logging1, "ProcExit");
        }

        static void appDom_DomainUnload(object sender, EventArgs e)
        {
            Trace.WriteLineIf(logging1, "DomUnload");
            throw new Exception("The method or operation is not implemented.");
        }

        private static Assembly appDom_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if ((args.Name.StartsWith("DatabaseLibrary")) || (args.Name.StartsWith("LicenseLibrary")) || (args.Name.StartsWith("HASP_SL")))
            {
                Trace.WriteLineIf(logging1, args.Name, "ASY$RESOLVE");
                // Requests for these library names are answered with this assembly.
                return Assembly.GetExecutingAssembly();
            }
            else if (args.Name.StartsWith("ZEPHIR_Main.resources"))
            {
                var s = args.Name;
                var l = s.Substring(s.IndexOf("Culture=") + 8).Split(new[] { ',' })[0];
                // German cultures get no satellite lookup here and fall through to null.
                if (!l.StartsWith("de"))
                {
                    var minp = Application.StartupPath + @"\" + l + @"\ZEPHIR_Main.resources.dll";
                    // Falls back to the neutral culture folder, e.g. "en" for "en-US".
                    if (!System.IO.File.Exists(minp))
                        minp = Application.StartupPath + @"\" + l.Split(new[] { '-' })[0] + @"\ZEPHIR_Main.resources.dll";
                    if (System.IO.File.Exists(minp))
                    {
                        Trace.WriteLineIf(logging1, args.Name, "ASY$RESOLVE <EN>");
                        return Assembly.LoadFile(minp);
                    }
                }
            }
            Trace.WriteLineIf(logging1, "NOT FOUND: " + args.Name, "ASY$RESOLVE");
            return null;
        }

        static Assembly appDom_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Trace.WriteLineIf(logging1, "NOT FOUND: " + args.Name, "ASY$REFL_O_A_RESOLVE");
            return null;
        }

        static void appDom_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            var la = args.LoadedAssembly;
            var ac = AsyCheck.CheckAssembly(la);
            Trace.WriteLineIf(logging1, ac.FullName, "ASY$LOAD");
            ac.Listed = true;

            if ((ac.SnType == AsyCheck.SNType.None) || (ac.SnType == AsyCheck.SNType.Unknown) || (ac.SnSigCheck != AsyCheck.SNSigCheck.Ok))
            {
                // Assemblies with Rflct set are only recorded in domain data under their full
                // name; all others fail unless they are the ECMA-signed System.Numerics from
                // GAC_MSIL.
                if (ac.Rflct)
                    AppDomain.CurrentDomain.SetData(ac.FullName, true);
                else if (!((ac.SnType == AsyCheck.SNType.ECMA) && ac.FullName.StartsWith("System.Numerics, Version=")
                        && (ac.Location.ToLower().Contains(@"microsoft.net\assembly\gac_msil\system.numerics"))))
                {
                    Trace.WriteLine(la.FullName, "ASY$SN_" + ac.SnSigCheck.ToString());
                    Terminate(true);
                }
            }
            ac.Trace_WL();
        }

        [DebuggerStepThrough()]
        private static void Terminate(bool repeat)
        {
            Trace.WriteLineIf(logging1, "StackOverflow...");
            // With repeat true this recurses until the stack overflows, which .NET cannot catch,
            // so the process ends.
            if (repeat) Terminate(repeat);
        }
    }
}
