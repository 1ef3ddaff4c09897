using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// Before the first test: message boxes that nobody answers are closed (see Meldungen).
[assembly: Xunit.TestFramework("Tests.Meldungen", "Tests")]
// Before each test: Mono's WinForms posts to the test's thread; after it, what it left is finalized (see Oberflächenthread).
[assembly: Tests.Oberflächenthread]

namespace Tests
{
	/// <summary>
	/// The program shows its messages (ZephirEvents, Rechte, MessageBox.Show) as modal boxes, which would stop a test
	/// under Xvfb. This test framework watches the open forms from a thread of its own: a message box with the one
	/// button OK that is still open after <see cref="Wartezeit"/> ms (a test's own timer answers within that time) is
	/// closed on its thread, and its caption and text go to the error output, where a test can read them. Boxes that
	/// ask a question are left to the test.
	/// </summary>
	public sealed class Meldungen : Xunit.Sdk.XunitTestFramework
	{
		public const int Wartezeit = 1000;

		public Meldungen(Xunit.Abstractions.IMessageSink Senke) : base(Senke)
		{
			new Thread(Beobachten) { IsBackground = true, Name = "Meldungen" }.Start();
			DisposalTracker.Add(new Ausklang());
		}

		/// <summary>
		/// At the end of the run, before the runner unloads the test domain: Mono aborts the timer thread then, and aborted
		/// while it re-sorts its timers (the database driver changes its timer with every command, the last fixtures' too)
		/// the thread ends with an unhandled exception, which hangs the runner. A pause lets the timers settle first.
		/// </summary>
		private sealed class Ausklang : IDisposable
		{
			public void Dispose()
			{
				Thread.Sleep(2000);
			}
		}

		/// <summary>The text of an open message box of Mono's WinForms.</summary>
		public static string Text(Form Box)
		{
			return (string)Box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Box);
		}

		private static void Beobachten()
		{
			Dictionary<Form, DateTime> gesehen = new Dictionary<Form, DateTime>();
			HashSet<Form> gemeldet = new HashSet<Form>();
			while (true)
			{
				Thread.Sleep(100);
				Form[] boxen;
				try
				{
					boxen = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated
						&& (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f) == MessageBoxButtons.OK).ToArray();
				}
				catch (InvalidOperationException)
				{
					continue; // a form opened or closed meanwhile
				}
				foreach (Form box in gesehen.Keys.Except(boxen).ToList())
				{
					gesehen.Remove(box);
					gemeldet.Remove(box);
				}
				foreach (Form box in boxen)
				{
					if (!gesehen.ContainsKey(box))
						gesehen[box] = DateTime.Now;
					else if ((DateTime.Now - gesehen[box]).TotalMilliseconds > Wartezeit)
					{
						// tried again after each waiting time: a close posted while the box was still being shown is lost
						gesehen[box] = DateTime.Now;
						if (gemeldet.Add(box))
							Console.Error.WriteLine(box.Text + ": " + Text(box));
						try
						{
							box.BeginInvoke(new MethodInvoker(box.Close));
						}
						catch (InvalidOperationException)
						{
							// closed meanwhile
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The program has one UI thread; xunit runs a test on the thread its runner goes on with (the main thread or a pool
	/// thread). Mono's WindowsFormsSynchronizationContext posts (a BackgroundWorker's RunWorkerCompleted, which closes
	/// ProgressDialogBGW) through one static control, made on the thread that made the first control of the process: on any
	/// other thread a modal dialog waits for it for ever. Before each test (on the test's thread), where that control belongs
	/// to another thread, it is made anew on the test's.
	/// Mono frees the fonts, images and graphics that a test leaves to the garbage collector on its finalizer thread, in
	/// libgdiplus, which lays text out with Pango and is not thread-safe: freed while the next test drew, they could end
	/// the run in native code (CI: "malloc_consolidate(): invalid chunk size"). After each test they are finalized while
	/// no test draws. A finalizer that waits for a test's thread holds up the others: after ten seconds the tests go on
	/// without this wait.
	/// </summary>
	public sealed class Oberflächenthread : Xunit.Sdk.BeforeAfterTestAttribute
	{
		private static bool festgehangen;

		public override void Before(MethodInfo Methode)
		{
			FieldInfo feld = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
			if (((Control)feld.GetValue(null)).InvokeRequired)
			{
				Control steuerelement = new Control();
				steuerelement.CreateControl();
				feld.SetValue(null, steuerelement);
			}
		}

		public override void After(MethodInfo Methode)
		{
			if (!festgehangen)
				festgehangen = !System.Threading.Tasks.Task.Run(() => { GC.Collect(); GC.WaitForPendingFinalizers(); }).Wait(TimeSpan.FromSeconds(10));
		}
	}
}
