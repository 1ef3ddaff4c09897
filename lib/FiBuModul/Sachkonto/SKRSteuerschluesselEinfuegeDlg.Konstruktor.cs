using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Sachkonto
{
	/// <summary>
	/// Konstruktor des Dialogs (stand nirgends): die Steuerschlüssel, die dem eingestellten Sachkontenrahmen
	/// für die Steuersätze der Aktualisierung (SKRAktualisierungFormular.steuersätze) fehlen.
	/// </summary>
	public partial class SKRSteuerschlüsselEinfügeDlg
	{
		public SKRSteuerschlüsselEinfügeDlg(User User)
		{
			this.user = User;
			this.dbConn = User.Datenbankverbindung;
			this.fibuParam = FiBuParameter.GetFibuParameter(User);
			this.fehlendeSteuerschlüssel = FehlendeSteuerschlüsselFinden(this.fibuParam);
			InitializeComponent();
			this.tbHinweis.Text = Sprachtools.Translate("Für diese Steuersätze fehlen dem Sachkontenrahmen Steuerschlüssel. Mit Neu oder Doppelklick legen Sie den gewählten an; "
				+ "die noch fehlenden werden beim Schließen als Hinweis gespeichert.");
			this.buOK.Click += this.OkButton_Click;
			this.buNeu.Enabled = false;
			this.miNeu = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Neu"), this.lvSteuerschlüssel_DoubleClick);
			this.miNeu.Visible = false;
			this.lvSteuerschlüssel.ContextMenu = new System.Windows.Forms.ContextMenu(new[] { this.miNeu });
			listviewfüllen();
		}

		/// <summary>Die fehlenden Schlüssel als "Satz;M" (Mehrwertsteuer) oder "Satz;V" (Vorsteuer).</summary>
		public System.Collections.Generic.List<string> FehlendeSteuerschlüssel
		{
			get { return this.fehlendeSteuerschlüssel; }
		}
	}
}
