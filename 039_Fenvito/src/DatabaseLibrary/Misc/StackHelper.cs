/*
 * Describes the current call stack as text. Each method catches any failure and returns a fixed
 * fallback string.
 */
using System;
using System.Linq;
using System.Diagnostics;


namespace DatabaseLibrary.Misc
{
    public static class StackHelper
    {
        /// <summary>
        /// Frame 0 is this method itself, so 1 names the direct caller. A depth past the stack
        /// gives "exception".
        /// </summary>
        public static string GetMethodFromStack(int SkipFrames)
        {
            try
            {
                StackFrame Frame = new StackFrame(SkipFrames);
                return Frame.GetMethod().Name;
            }
            catch (Exception)
            {
                return "exception";
            }
        }

        public static string GetStack(out int Count, bool fNeedFileInfo = false)
        {
            try
            {
                StackFrame[] Stack = new StackTrace(fNeedFileInfo).GetFrames();
                Count = Stack.Length;
                return String.Join("|", Stack.Select((StackFrame s) => s.GetMethod().DeclaringType.Name + "." + s.GetMethod().Name + (fNeedFileInfo ? ("." + s.GetFileLineNumber().ToString()) : null)));
            }
            catch (Exception)
            {
                Count = 0;
                return "exception";
            }
        }

        /// <summary>
        /// Joins an 8-digit hex string hash of the frame list with the frame count. String hash
        /// codes are only comparable within one process.
        /// </summary>
        public static string GetStackHash()
        {
            try
            {

                int Count;
                return GetStack(out Count).GetHashCode().ToString("X8") + "|" + Count.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
