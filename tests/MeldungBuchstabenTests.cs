using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Letters typed while a message box is shown end nothing; a letter that is a button's shortcut chooses it.
	/// </summary>
	public class MeldungBuchstabenTests
	{
		private static readonly MethodInfo Senden = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
			BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);

		// Types "Tasten" into the next box shown, one key a tick as a user does: WM_KEYDOWN and WM_KEYUP to its focused button,
		// which Mono's loop of the box translates into the letters (WM_CHAR). Returns how many keys reached an open box.
		private static T Tippen<T>(string Tasten, Func<T> Zeigen, out int Gesendet)
		{
			int gesendet = 0;
			T ergebnis;
			using (Timer tipper = new Timer { Interval = 50 })
			{
				tipper.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().DeclaringType == typeof(MessageBox) && f.IsHandleCreated);
					if (box == null || gesendet == Tasten.Length)
						return;
					IntPtr ziel = (box.ActiveControl ?? box).Handle;
					IntPtr taste = (IntPtr)(Tasten[gesendet] == '\r' ? (int)Keys.Enter : char.ToUpperInvariant(Tasten[gesendet]));
					Senden.Invoke(null, new object[] { ziel, 0x100, taste, IntPtr.Zero });
					Senden.Invoke(null, new object[] { ziel, 0x101, taste, IntPtr.Zero });
					gesendet++;
				};
				tipper.Start();
				ergebnis = Zeigen();
			}
			Gesendet = gesendet;
			return ergebnis;
		}

		// Rechnungswesen > Anlagenbuchhaltung's notice "Bitte Nutzertyp auswählen" (ZephirEvents), "inv002invinv" typed into it, then
		// Enter: the program goes on ("i" chose Mono's third button, which an OK box has not). A question (YesNo) and the login's
		// Abort/Retry/Ignore box: a letter that is no button's does nothing, "y" chooses Yes, "a" Abort.
		[Fact]
		public void LettersTypedIntoABoxEndNothing()
		{
			ZephirTastenBelegung.MeldungsBuchstabenOhneKnopfVerwerfen();
			int gesendet;
			Tippen("inv002invinv\r", () => { ZephirEvents.Notification(new ApplicationException("Bitte Nutzertyp auswählen")); return 0; }, out gesendet);
			Assert.Equal(13, gesendet);
			Assert.Equal(DialogResult.Yes, Tippen("ixvy", () => MessageBox.Show("Wollen Sie speichern?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question), out gesendet));
			Assert.Equal(DialogResult.Abort, Tippen("xva", () => MessageBox.Show("Die Anmeldung ist fehlgeschlagen.", " Fehler bei der Anmeldung",
				MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2), out gesendet));
		}
	}
}
