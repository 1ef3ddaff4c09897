/*
 * Collects user notifications in a static buffer between BeginCacheEvents and EndCacheEvents and
 * shows them together in a TerminalEventLogWindow. Outside such a bracket, each notification opens
 * its own message box. Every notification is logged first. EndCacheEvents throws when no buffer is
 * active and discards the buffer afterwards. The state is static and shared by all callers.
 */
namespace PPS.Fertigungsaufträge
{
    using System;
    using System.Collections;
    using System.Text;
    using System.Windows.Forms;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;

    public sealed class ZephirTerminalEvents
    {
        /// <summary>
        /// Null means no caching is active; Notification then shows messages immediately.
        /// </summary>
        static private IList buffer = null;

        private ZephirTerminalEvents()
        {
        }

        static public void BeginCacheEvents()
        {
            // A second call replaces the current buffer and drops the entries collected so far.
            ZephirTerminalEvents.buffer = new ArrayList();
        }

        static public string Messages
        {
            get
            {
                // Returns null when not caching, and an empty string when caching but nothing was
                // collected.
                if (ZephirTerminalEvents.buffer == null)
                {
                    return null;
                }
                StringBuilder sb = new StringBuilder();
                foreach (string m in ZephirTerminalEvents.buffer)
                {
                    sb.Append(m);
                    sb.Append(Environment.NewLine);
                }
                return sb.ToString();
            }
        }

        static public void EndCacheEvents(Form parent, bool show)
        {
            if (ZephirTerminalEvents.buffer == null)
                throw new InvalidOperationException(Sprachtools.Translate("BeginCacheEvents muss vor dem aufruf von EndCacheEvents aufgerufen werden."));
            // The window appears only when showing is requested and at least one message was
            // collected.
            if (show && ZephirTerminalEvents.buffer.Count != 0)
            {
                using (TerminalEventLogWindow tw = new TerminalEventLogWindow(Messages))
                {
                    tw.ShowDialog(parent);
                }
            }
            // Cleared whether or not the window was shown, ending the caching phase.
            ZephirTerminalEvents.buffer = null;
        }

        static public void EndCacheEvents(Form parent)
        {
            ZephirTerminalEvents.EndCacheEvents(parent, true);
        }

        static public void Notification(string message)
        {
            ZephirTerminalEvents.Notification(message, false);
        }

        static public void Notification(string message, bool allowDoubles)
        {
            Logger.Log(message, false);
            if (ZephirTerminalEvents.buffer != null)
            {
                // Trimmed before the duplicate check, so " Lager leer " and "Lager leer" count as
                // one entry; the log receives the untrimmed text.
                message = message.Trim();
                // IndexOf compares by string equality, so only exact, case-sensitive repeats are
                // skipped unless allowDoubles is true.
                if (allowDoubles || ZephirTerminalEvents.buffer.IndexOf(message) == -1)
                {
                    ZephirTerminalEvents.buffer.Add(message);
                }
            }
            else
            {
                // Without an active buffer the message appears at once, owned by the main window.
                MessageBox.Show(ZephirBaseForm4.MainWindow, message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
