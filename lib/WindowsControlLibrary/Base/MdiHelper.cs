using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Öffnet die Formulare als MDI-Kinder des Hauptfensters. Ein Menüpunkt ruft
	/// BeginAddChild(typ) auf: ist ein Formular dieses Typs schon offen, wird es nach vorne
	/// geholt und false zurückgegeben; sonst wird das Öffnen gezählt, das Formular erzeugt und
	/// mit EndAddChild(form) angezeigt (EndAddChild(null), wenn das Erzeugen fehlschlug).
	/// </summary>
	public static class MdiHelper
	{
		private static int formCounter;

		/// <summary>
		/// Wird ausgelöst, bevor ein Formular als MDI-Kind angezeigt wird (sender ist das Formular).
		/// </summary>
		public static event EventHandler MdiChildAdding;

		/// <summary>
		/// Die Zahl der Formulare, deren Öffnen begonnen, aber noch nicht beendet wurde.
		/// </summary>
		public static int FormCounter
		{
			get { return formCounter; }
		}

		/// <summary>
		/// Das Hauptfenster (das offene Formular, das MDI-Container ist), null wenn es keines gibt.
		/// </summary>
		public static Form MainWindow
		{
			get
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.IsMdiContainer && !f.IsDisposed)
						return f;
				}
				return null;
			}
		}

		/// <summary>
		/// Gibt false zurück (und holt das Formular nach vorne), wenn schon ein Formular vom Typ
		/// "formTyp" offen ist; sonst wird das Öffnen gezählt und true zurückgegeben.
		/// </summary>
		public static bool BeginAddChild(Type formTyp)
		{
			Form offen = FindeFormular(formTyp, null);
			if (offen != null)
			{
				Aktivieren(offen);
				return false;
			}
			formCounter++;
			return true;
		}

		/// <summary>
		/// Wie BeginAddChild(formTyp); der zweite Wert (true bei allen Aufrufern) ändert hier nichts.
		/// </summary>
		public static bool BeginAddChild(Type formTyp, bool nachVorneHolen)
		{
			return BeginAddChild(formTyp);
		}

		/// <summary>
		/// Wie BeginAddChild(formTyp), für Formulare eines Typs, die mehrfach offen sein können:
		/// nur eines mit dem Titel "text" gilt als schon offen.
		/// </summary>
		public static bool BeginAddChild(Type formTyp, bool nachVorneHolen, string text)
		{
			Form offen = FindeFormular(formTyp, text);
			if (offen != null)
			{
				Aktivieren(offen);
				return false;
			}
			formCounter++;
			return true;
		}

		/// <summary>
		/// Beendet das mit BeginAddChild begonnene Öffnen: zählt herunter und zeigt "form" an,
		/// wenn es nicht null ist.
		/// </summary>
		public static void EndAddChild(Form form)
		{
			if (formCounter > 0)
				formCounter--;
			if (form != null)
				AddChild(form, null);
		}

		public static void AddChild(Form form)
		{
			AddChild(form, null);
		}

		/// <summary>
		/// Zeigt "form" als MDI-Kind des Hauptfensters an; gibt es keines, als eigenes Fenster
		/// mit "parent" als Besitzer.
		/// </summary>
		public static void AddChild(Form form, Form parent)
		{
			if (form == null || form.IsDisposed)
				return;

			if (MdiChildAdding != null)
				MdiChildAdding(form, EventArgs.Empty);

			Form main = MainWindow;
			if (main != null && form != main && !form.IsMdiContainer && !form.Modal)
			{
				form.MdiParent = main;
			}
			else if (main == null && parent != null && parent != form && form.Owner == null)
			{
				Form owner = parent.MdiParent ?? parent;
				if (owner != form)
					form.Owner = owner;
			}

			if (!form.Visible)
				form.Show();
			Aktivieren(form);
		}

		/// <summary>
		/// Sucht ein offenes Formular vom Typ "formTyp" (und, wenn "text" nicht null ist, mit diesem
		/// Titel); mit "aktivieren" wird es nach vorne geholt. Gibt null zurück, wenn keines offen ist.
		/// </summary>
		public static Form CheckFormularInstance_ReturnForm(Type formTyp, string text, bool aktivieren)
		{
			Form form = FindeFormular(formTyp, text);
			if (form != null && aktivieren)
				Aktivieren(form);
			return form;
		}

		private static Form FindeFormular(Type formTyp, string text)
		{
			if (formTyp == null)
				return null;
			Form main = MainWindow;
			if (main != null)
			{
				foreach (Form f in main.MdiChildren)
				{
					if (Passt(f, formTyp, text))
						return f;
				}
			}
			foreach (Form f in Application.OpenForms)
			{
				if (f != main && Passt(f, formTyp, text))
					return f;
			}
			return null;
		}

		private static bool Passt(Form f, Type formTyp, string text)
		{
			if (f == null || f.IsDisposed || f.GetType() != formTyp)
				return false;
			return text == null || f.Text == text;
		}

		private static void Aktivieren(Form form)
		{
			if (form.WindowState == FormWindowState.Minimized)
				form.WindowState = FormWindowState.Normal;
			form.BringToFront();
			form.Activate();
		}
	}
}
