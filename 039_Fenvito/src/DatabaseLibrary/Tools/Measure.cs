/*
 * Collects timed profiling spans into sequences of user interaction in a WinForms application and
 * reports each finished sequence through SequenceFinished. Enable installs a message filter and an
 * Application.Idle handler. The filter opens or extends a sequence on every left mouse button or
 * key press and release. The idle handler closes the sequence once an idle pass finds no span
 * added since the previous one. In between, NextSpan and MeasureSpan append spans, each timed
 * until the next span starts. All static state is guarded by syncRoot, and NextSpan,
 * StartSequence, StopSequence and both hooks catch and discard their own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;
using DatabaseLibrary.Misc;
using DatabaseLibrary.Tools;

namespace DatabaseLibrary.Tools
{
    /// <summary>
    /// This class is used to add span-wise profile measures. Just write "Measure.NextSpan()" wherever you want to start a new measured span.
    /// </summary>
    public static class Measure
    {
        /// <summary>
        /// A mutable counterpart of System.Tuple with three items.
        /// </summary>
        public class TupleMutable<T1, T2, T3>
        {
            public TupleMutable(T1 Item1, T2 Item2, T3 Item3)
            {
                this.Item1 = Item1;
                this.Item2 = Item2;
                this.Item3 = Item3;
            }

            public T1 Item1 { get; set; }
            public T2 Item2 { get; set; }
            public T3 Item3 { get; set; }
        }

        public const int WM_APP = 0x08000;
        public const int WM_NOTIFY = 78;
        public const int WM_REFLECT = 8192;
        public const int WM_USER = 0x400;

        public static Tuple<string, string, string> BreakSpanDescription { get; set; } = default;

        /// <summary>Raised whenever a measured sequence is finished.</summary>
        public static event Action<string, Tuple<string, string, string>, List<Span>> SequenceFinished = default;

        public static bool IsEnabled { get; set; } = false;

        /// <summary>
        /// A sequence is open exactly while spans is non-null; StartSequence creates the list and
        /// StopSequence sets it back to null.
        /// </summary>
        public static bool IsOpenSequence => spans != null;

        public static int? BreakSpanMilliseconds { get; set; } = default;

        private static readonly MessageFilter messageFilter = new MessageFilter();

        private static readonly object syncRoot = new object();

        /// <summary>
        /// Spans of the open sequence in creation order.
        /// </summary>
        private static List<Span> spans = default;
        private static string sequenceKey = default;
        /// <summary>
        /// Form of the first sequence start that supplied one; its Name becomes the first item of
        /// the reported description.
        /// </summary>
        private static Form sequenceShortDescription = default;
        /// <summary>
        /// One entry per StartSequence call in the open sequence (key, form, control description);
        /// StopSequence joins them into the long description.
        /// </summary>
        private static List<Tuple<string, Form, string>> sequenceLongDescription = default;
        private static Func<string> sequenceAutoDescription = default;
        private static Type omittedForm = default;
        private static Func<TupleMutable<string, string, string>, bool> omitSpan = default;
        /// <summary>
        /// Last uncompressed description per span key in the open sequence, recreated for each new
        /// sequence.
        /// </summary>
        private static Dictionary<string, TupleMutable<string, string, string>> previousSpanDescriptions = default;

        /// <summary>
        /// The first idle pass records an "Idle" span, and if nothing else was added before the
        /// next pass, the sequence is stopped. With no sequence open, NextSpan opens one keyed
        /// "Span", so idle passes also start sequences.
        /// </summary>
        private static void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                if (IsOpenSequence && spans.Last().Key == "Idle")
                    StopSequence();
                else NextSpan("Idle");
            }
            catch (Exception) { }
        }

        public static void Disable()
        {
            if (IsEnabled)
            {
                // Runs while IsEnabled is still true, because StopSequence does nothing otherwise,
                // so an open sequence is reported before unhooking.
                StopSequence();
                try
                {
                    Application.Idle -= Application_Idle;
                    Application.RemoveMessageFilter(messageFilter);
                }
                catch (Exception) { }
                IsEnabled = false;
            }
        }

        /// <summary>For message-wise hooking, specify a form type to omit. For sequence-wise hooking, specify null.</summary>
        public static void Enable(Type OmittedForm, Func<string> AutoSequenceDescription, Func<TupleMutable<string, string, string>, bool> OmitSpan)
        {
            try
            {
                // Arguments passed while already enabled are ignored; Disable first to change
                // them.
                if (!IsEnabled)
                {
                    omittedForm = OmittedForm;
                    sequenceAutoDescription = AutoSequenceDescription;
                    omitSpan = OmitSpan;
                    Application.Idle += Application_Idle;
                    Application.AddMessageFilter(messageFilter);
                    IsEnabled = true;
                }
            }
            catch (Exception) { }
        }

        public static void MeasureSpan(Action Action, string Key, Func<string> ShortDescription = null, Func<string> LongDescription = null)
        {
            MeasureSpan<object>(() => { Action(); return default; }, Key, ShortDescription, LongDescription);
        }

        public static T MeasureSpan<T>(Func<T> Func, string Key, Func<string> ShortDescription = null, Func<string> LongDescription = null)
        {
            // After Func, even if it throws, a "…" span is started so later time is not charged to
            // Key; skipped when no span was added (disabled or omitted).
            bool isSpanAdded = NextSpan(Key, ShortDescription, LongDescription);
            try { return Func(); }
            finally { if (isSpanAdded) NextSpan("…"); }
        }

        public static bool NextSpan(string Key, Func<string> ShortDescription = null, Func<string> LongDescription = null)
        {
            // The lock covers the whole if; StartSequence takes the same lock again, which Monitor
            // allows on the same thread.
            lock (syncRoot)
            if (IsEnabled)
            {
                // Opening a sequence here first adds its initial "…" span, so Key's span comes
                // second.
                if (!IsOpenSequence) StartSequence("Span");
                try
                {
                    if (spans.Count > 0)
                    {
                        // Stopping the previous span makes its elapsed time the gap until this
                        // call; e.g. span A created at 0 ms and B at 40 ms leaves A at 40 ms.
                        spans.Last().Stopwatch.Stop();
                    }
                    string shortDescription = ShortDescription?.Invoke();
                    string longDescription = LongDescription?.Invoke();
                    // Null on managed thread 1, so only spans from other threads carry a thread
                    // tag.
                    string threadID = Thread.CurrentThread.ManagedThreadId == 1 ? null : Thread.CurrentThread.ManagedThreadId.ToString();
                    TupleMutable<string, string, string> currentSpanDescription = new TupleMutable<string, string, string>(
                        Item1: shortDescription, Item2: longDescription, Item3: threadID);
                    // An omitted span is not recorded and the previous span's stopwatch resumes,
                    // so the skipped time stays charged to it.
                    if (omitSpan?.Invoke(currentSpanDescription) ?? false)
                    {
                        if (spans.Count > 0) spans.Last().Stopwatch.Start();
                    }
                    else
                    {
                        // For a repeated key the new span's description is compressed against that
                        // key's previous one, while the dictionary keeps an uncompressed copy so
                        // the next comparison uses raw text; each item is compressed only when
                        // both values are non-null.
                        if (previousSpanDescriptions.TryGetValue(Key, out TupleMutable<string, string, string> previousSpanDescription))
                        {
                            TupleMutable<string, string, string> newPreviousSpanDescription = new TupleMutable<string, string, string>(
                                Item1: currentSpanDescription.Item1, Item2: currentSpanDescription.Item2, Item3: currentSpanDescription.Item3);
                            if (currentSpanDescription.Item1 != null && previousSpanDescription.Item1 != null)
                                currentSpanDescription.Item1 = StringHelper.CompressString(previousSpanDescription.Item1, currentSpanDescription.Item1);
                            if (currentSpanDescription.Item2 != null && previousSpanDescription.Item2 != null)
                                currentSpanDescription.Item2 = StringHelper.CompressString(previousSpanDescription.Item2, currentSpanDescription.Item2);
                            if (currentSpanDescription.Item3 != null && previousSpanDescription.Item3 != null)
                                currentSpanDescription.Item3 = StringHelper.CompressString(previousSpanDescription.Item3, currentSpanDescription.Item3);
                            previousSpanDescriptions[Key] = newPreviousSpanDescription;
                        }
                        else previousSpanDescriptions.Add(Key, currentSpanDescription);
                        // IDs are 1-based positions within the sequence.
                        spans.Add(new Span(spans.Count + 1, Key, currentSpanDescription));
                        return true;
                    }
                }
                catch (Exception) { }
            }
            return false;
        }

        public static void StartSequence(string Key, Form Form, ToolStripItem ToolStripItem)
        {
            // The static description is type name and item name joined by "*", e.g.
            // "ToolStripMenuItem*saveItem"; the dynamic one is the item's text.
            StartSequence(Key, Form, StaticDescription: ToolStripItem == null ? null : ToolStripItem.GetType().Name + "*" + ToolStripItem.Name,
                                     DynamicDescription: ToolStripItem == null ? null : ToolStripItem.Text);
        }

        public static void StartSequence(string Key, Form Form = default, Control Control = default)
        {
            StartSequence(Key, Form, StaticDescription: Control == null ? null : Control.GetType().Name + "*" + Control.Name,
                                     DynamicDescription: Control == null ? null : Control.Text);
        }

        private static void StartSequence(string Key, Form Form, string StaticDescription, string DynamicDescription)
        {
            lock (syncRoot)
            if (IsEnabled)
            {
                try
                {
                    // The control part is Static[Dynamic], or null when both are null; e.g.
                    // "Button*ok" and "OK" give "Button*ok[OK]".
                    Tuple<string, Form, string> longDescription = new Tuple<string, Form, string>(Key, Form,
                        StaticDescription == null && DynamicDescription == null ? null : StaticDescription + "[" + DynamicDescription + "]");
                    // While a sequence is open, further input only adds a description entry; spans
                    // and per-key history carry on.
                    if (IsOpenSequence)
                    {
                        sequenceLongDescription.Add(longDescription);
                        if (sequenceShortDescription == null) sequenceShortDescription = Form;
                    }
                    else
                    {
                        sequenceLongDescription = new List<Tuple<string, Form, string>> { longDescription };
                        sequenceKey = Key;
                        sequenceShortDescription = Form;
                        previousSpanDescriptions = new Dictionary<string, TupleMutable<string, string, string>>();
                        spans = new List<Span> { };
                        // Every new sequence begins with a "…" span that runs until the first
                        // NextSpan.
                        NextSpan("…");
                    }
                }
                catch (Exception) { }
            }
        }

        public static void StopSequence()
        {
            lock (syncRoot)
            if (IsEnabled)
            {
                if (IsOpenSequence)
                {
                    try
                    {
                        spans.Last().Stopwatch.Stop();
                        // A trailing Idle span only marks the idle pass that closed the sequence,
                        // so it is dropped.
                        if (spans[spans.Count - 1].Key == "Idle") spans.Remove(spans[spans.Count - 1]);
                        List<Span> closedSpans = spans;
                        // Clearing spans closes the sequence before the event is raised, so a
                        // later NextSpan or StartSequence begins a fresh one.
                        spans = null;
                        string longDescription = null;
                        // Entries become Key/Form/Control joined by " |", with "+" where the form
                        // or control part equals the previous entry's; e.g. MouseDown then MouseUp
                        // on one button of form Main titled App gives
                        // "MouseDown/Main[App]/Button*ok[OK] |MouseUp/+/+".
                        for (int i = 0; i < sequenceLongDescription.Count; i++)
                        {
                            Tuple<string, Form, string> longDescriptionComponents = sequenceLongDescription[i];
                            Tuple<string, Form, string> longDescriptionComponentsPrevious = i == 0 ? null : sequenceLongDescription[i - 1];
                            // Never null, since the concatenation yields at least "[]", so the
                            // form part also repeats as "+" when both entries have no form.
                            string curDescription = longDescriptionComponents.Item2?.Name + "[" + longDescriptionComponents.Item2?.Text + "]";
                            string prevDescription = longDescriptionComponentsPrevious == null ? null : longDescriptionComponentsPrevious.Item2?.Name + "[" + longDescriptionComponentsPrevious.Item2?.Text + "]";
                            longDescription += (i == 0 ? null : " |") +
                                longDescriptionComponents.Item1 + "/" + (curDescription != null && curDescription == prevDescription ? "+" : curDescription) + "/" +
                                (longDescriptionComponents.Item3 != null && longDescriptionComponentsPrevious != null &&
                                 longDescriptionComponents.Item3 == longDescriptionComponentsPrevious.Item3 ? "+" : longDescriptionComponents.Item3);
                        }
                        // Passes the sequence key, then the short form's name, the joined long
                        // description and the auto description callback's result, then the closed
                        // spans.
                        SequenceFinished?.Invoke(sequenceKey, new Tuple<string, string, string>(
                            sequenceShortDescription?.Name, longDescription, sequenceAutoDescription?.Invoke()), closedSpans);
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Each span's Stopwatch starts at construction and is stopped by the next NextSpan or by
        /// StopSequence, so Elapsed is the span's duration; StartTime records wall-clock start.
        /// </summary>
        public class Span
        {
            public Span(int ID, string Key, TupleMutable<string, string, string> Description)
            {
                this.ID = ID;
                this.StartTime = DateTime.Now;
                this.Stopwatch = Stopwatch.StartNew();
                // A null key becomes empty and a null description gets all-null items, so Key and
                // Description are never null.
                this.Key = Key ?? string.Empty;
                this.Description = Description ?? new TupleMutable<string, string, string>(null, null, null);
            }

            public DateTime StartTime { get; }
            public Stopwatch Stopwatch { get; }
            public TupleMutable<string, string, string> Description { get; }
            public int ID { get; }
            public string Key { get; }
        }

        public class MessageFilter : IMessageFilter
        {
            /// <summary>
            /// Returns false in every case, so each message still reaches its window; the filter
            /// only observes.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                try
                {
                    int msg = m.Msg;
                    switch (msg)
                    {
                        // Each left-button or key press and release starts a sequence or extends
                        // the open one, unless Omit reports the target control sits on a form of
                        // the omitted type.
                        case 0x0201 /* WM_LBUTTONDOWN */: if (!Omit(m.HWnd, out Tuple<Form, string, string> bmpDescription)) StartSequence("MouseDown", bmpDescription.Item1, StaticDescription: bmpDescription.Item2, DynamicDescription: bmpDescription.Item3); break;
                        case 0x0202 /* WM_LBUTTONUP   */: if (!Omit(m.HWnd, out Tuple<Form, string, string> bmuDescription)) StartSequence("MouseUp", bmuDescription.Item1, StaticDescription: bmuDescription.Item2, DynamicDescription: bmuDescription.Item3); break;
                        case 0x0100 /* WM_KEYDOWN     */: if (!Omit(m.HWnd, out Tuple<Form, string, string> kdnDescription)) StartSequence("KeyDown", kdnDescription.Item1, StaticDescription: kdnDescription.Item2, DynamicDescription: kdnDescription.Item3); break;
                        case 0x0101 /* WM_KEYUP       */: if (!Omit(m.HWnd, out Tuple<Form, string, string> kupDescription)) StartSequence("KeyUp", kupDescription.Item1, StaticDescription: kupDescription.Item2, DynamicDescription: kupDescription.Item3); break;
                    }
                }
                catch (Exception) { }
                return false;
            }

            private bool Omit(IntPtr Handle, out Tuple<Form, string, string> Description)
            {
                // Null when no control owns the handle, which leaves form and both descriptions
                // null.
                Control control = Control.FromChildHandle(Handle);
                Form form = control?.FindForm();
                string staticDescription = control == null ? null : control.GetType().Name + "*" + control.Name;
                string dynamicDescription = control == null ? null : control.Text;
                // A dropped-down menu has no form of its own, so the form is taken from its owner
                // item's owner and the owner item's name is appended with another "*".
                if (form == null && control is ToolStripDropDownMenu toolStripDropDownMenu && toolStripDropDownMenu.OwnerItem != null)
                {
                    form = toolStripDropDownMenu.OwnerItem.Owner?.FindForm();
                    staticDescription += "*" + toolStripDropDownMenu.OwnerItem.Name;
                }
                Description = new Tuple<Form, string, string>(form, staticDescription, dynamicDescription);
                // Only an exact type match omits; a derived form never matches, and with a null
                // omittedForm nothing is omitted.
                return control != null && form != null && form.GetType() == omittedForm;
            }
        }
    }
}
