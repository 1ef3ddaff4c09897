using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// Management > Dokumente: die Dokumente des Mandanten (Tabelle mandantendokumente, Datensatz =
	/// ID des Mandanten), abgelegt im Dokumentenpfad "Mandanten"; Hinzufügen, Öffnen und Löschen
	/// über das DocControl.
	/// </summary>
	public class DocControlDialog : Form
	{
		private readonly DocControl docControl;

		public DocControlDialog(User user)
		{
			Text = Sprachtools.Translate("Dokumente des Mandanten");
			Size = new Size(640, 420);
			docControl = new DocControl();
			docControl.Dock = DockStyle.Fill;
			docControl.TreeViewVisible = true;
			docControl.TableName = "mandantendokumente";
			Controls.Add(docControl);
			string name = user.Mandant == null ? "" : user.Mandant.Bezeichnung;
			docControl.Activate(user.Mandant == null ? 0 : user.Mandant.ID, name, new DocPfad(user).Mandanten, 0);
		}

		public DocControl DocControl
		{
			get { return docControl; }
		}
	}
}
