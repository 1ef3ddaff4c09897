using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;

namespace Fenvito
{
	public partial class MainWindow
	{
		/// <summary>
		/// Richtet das Hauptfenster nach der Anmeldung (Konstruktor) für den angemeldeten Benutzer ein:
		/// Menü und Fensterliste, Fenstertitel, Termin-Erinnerung und Nachrichten, Lizenz-Ping, gespeicherte
		/// Fensterlage; Terminal-Benutzer bekommen beim Anzeigen ihr Terminal-Formular. false (ohne Benutzer, die Anmeldung
		/// ist gescheitert): der Konstruktor bricht den Programmstart ab.
		/// </summary>
		private bool MainWindow_Init(User User, bool DEMO)
		{
			if (User == null)
				return false;

			this.user = User;
			InitializeComponent();
			ZephirBaseForm4.MainWindow = this;

			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			UpdateWindowTitle(DEMO ? "ZEPHIR Avenue DEMO" : "ZEPHIR Avenue");

			// Die Lizenzen gelten für den angemeldeten Benutzer; der Ping hält die Hauptlizenz, wenn sie offen ist.
			Lizenzen.Init(User);
			main_liz = Lizenzen.OpenLicense(LizenzTyp.WaWi);
			if (main_liz != null)
			{
				alive.Tick += new EventHandler(alive_Tick);
				alive.Interval = 60000;
				alive.Start();
			}

			// Termin-Erinnerung (startet den Timer "termine") und das Nachrichtenfenster der Fensterliste
			dm = new PIMModul.Erinnerung.DialogManager(User, termine);
			fensterliste.Init(this, dm.NachrichtenWindow);

			bool merker1 = false, merker2 = false, merker3 = false;
			User.GetWindowValues(this.GetType(), this, ref merker1, ref merker2, ref merker3);

			// Terminal-Benutzer: ihr Formular öffnet, sobald das Hauptfenster (der MDI-Container) sichtbar ist.
			this.Shown += delegate { OpenTerminalOptionenForm(); };
			return true;
		}
	}
}
