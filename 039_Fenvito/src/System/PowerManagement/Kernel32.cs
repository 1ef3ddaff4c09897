/*
 * P/Invoke declarations and constants for keeping Windows awake: SetThreadExecutionState with the
 * ES_ flags, and PowerCreateRequest, PowerSetRequest and PowerClearRequest with their context
 * struct. LoadLibrary and GetProcAddress allow an export to be looked up at run time.
 */
using System.Runtime.InteropServices;

namespace System.PowerManagement
{
    internal static class Kernel32
    {
        internal const uint ES_AWAYMODE_REQUIRED = 0x00000040;

        /// <summary>
        /// Combined with other flags it makes the state persist. For example, ES_CONTINUOUS |
        /// ES_SYSTEM_REQUIRED = 0x80000001 keeps the system awake until a later call passes
        /// ES_CONTINUOUS alone.
        /// </summary>
        internal const uint ES_CONTINUOUS = 0x80000000;

        internal const uint ES_DISPLAY_REQUIRED = 0x00000002;

        internal const uint ES_SYSTEM_REQUIRED = 0x00000001;

        internal const uint ES_USER_PRESENT = 0x00000004;

        internal const int POWER_REQUEST_CONTEXT_DETAILED_STRING = 2;

        internal const int POWER_REQUEST_CONTEXT_SIMPLE_STRING = 1;

        internal const int POWER_REQUEST_CONTEXT_VERSION = 0;

        /// <summary>
        /// Ansi with ThrowOnUnmappableChar because export names are ANSI; a name with unmappable
        /// characters throws instead of being best-fit mapped.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool PowerClearRequest(IntPtr PowerRequestHandle, PowerRequestType RequestType);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr PowerCreateRequest(ref POWER_REQUEST_CONTEXT Context);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool PowerSetRequest(IntPtr PowerRequestHandle, PowerRequestType RequestType);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern uint SetThreadExecutionState(uint esFlags);

        /// <summary>
        /// Used with Version = POWER_REQUEST_CONTEXT_VERSION (0) and Flags =
        /// POWER_REQUEST_CONTEXT_SIMPLE_STRING (1) when SimpleReasonString carries the reason.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct POWER_REQUEST_CONTEXT
        {
            public uint Version;

            public uint Flags;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string SimpleReasonString;
        }

        /// <summary>
        /// The values follow the native enum order and are passed as ints to PowerSetRequest and
        /// PowerClearRequest.
        /// </summary>
        internal enum PowerRequestType
        {
            PowerRequestDisplayRequired = 0,
            PowerRequestSystemRequired = 1,
            PowerRequestAwayModeRequired = 2,
            PowerRequestExecutionRequired = 3
        }
    }
}
