/*
 * Sets the Windows system clock from a DateTime by converting it to UTC, copying its parts into a
 * struct and passing it to the kernel32 SetSystemTime call. Any failure, from that call or an
 * exception, becomes false, and exception messages go to the trace.
 */
using System;
using System.Runtime.InteropServices;

namespace DatabaseLibrary
{
    public static class ZeitSetzen
    {

        /// <summary>
        /// Sequential layout keeps the eight Int16 fields in declared order, matching what
        /// SetSystemTime reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct str_Zeit
        {
            public Int16 Jahr;
            public Int16 Monat;
            public Int16 TagInDerWoche;
            public Int16 Tag;
            public Int16 Stunde;
            public Int16 Minute;
            public Int16 Sekunde;
            public Int16 Millisekunde;
        }


        /// <summary>
        /// ACHTUNG MUSS ALS ADMIN LIEFEN!
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        static extern bool SetSystemTime(ref ZeitSetzen.str_Zeit neueZeit);

        public static bool SetzeSystemzeit(DateTime NeueZeit)
        {
            try
            {
                // SetSystemTime takes UTC, so the value is converted first; a DateTime of Kind
                // Unspecified is treated as local here.
                DateTime utc = NeueZeit.ToUniversalTime();
                ZeitSetzen.str_Zeit neueZeit = new ZeitSetzen.str_Zeit()
                {
                    Jahr = (Int16)utc.Year,
                    Monat = (Int16)utc.Month,
                    TagInDerWoche = (Int16)utc.DayOfWeek,
                    Tag = (Int16)utc.Day,
                    Stunde = (Int16)utc.Hour,
                    Minute = (Int16)utc.Minute,
                    Sekunde = (Int16)utc.Second,
                    Millisekunde = (Int16)utc.Millisecond
                };
                if (!ZeitSetzen.SetSystemTime(ref neueZeit))
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
                return false;
            }
            return true;
        }
    }
}
