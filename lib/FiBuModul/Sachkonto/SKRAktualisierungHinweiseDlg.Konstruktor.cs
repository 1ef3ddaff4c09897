using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Sachkonto
{
	/// <summary>
	/// Konstruktor des Dialogs (stand nirgends): die gespeicherten Hinweise zur Sachkontenrahmen-Aktualisierung,
	/// mit Rechten und Lizenz der Sachkontenmaske.
	/// </summary>
	public partial class SKRAktualisierungHinweiseDlg
	{
		public SKRAktualisierungHinweiseDlg(User User)
			: base(User, CallaTia.LizenzTyp.FiBu, "29")
		{
			this.user = User;
			InitializeComponent();
			if (User == null)
				return;
			this.dbConn = User.Datenbankverbindung;
			this.miLöschen2 = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Löschen"), this.miLöschen2Click);
			this.lvHinweise.ContextMenu = new System.Windows.Forms.ContextMenu(new[] { this.miLöschen2 });
			listviewfüllen();
			UpdateButtons();
		}

		/// <summary>Die angezeigten Hinweise.</summary>
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView HinweiseListView
		{
			get { return this.lvHinweise; }
		}
	}
}
