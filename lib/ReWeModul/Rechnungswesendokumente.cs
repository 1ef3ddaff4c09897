using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

namespace ReWeModul
{
	/// <summary>
	/// Rechnungswesen > Dokumente (stand nirgends): die Dokumente des Rechnungswesens (Tabelle rechnungswesendokumente,
	/// ein Dokumentensatz 1) im Dokumentensteuerelement, abgelegt unter dem Dokumentenpfad "Rechnungswesen" des Benutzers,
	/// wie die Dokumentenkarten der Masken (z.B. der Anlagengüter).
	/// </summary>
	public class Rechnungswesendokumente : ZephirBaseForm
	{
		/// <summary>Die Dokumente des Rechnungswesens stehen unter einem Datensatz.</summary>
		public const int DokumentenID = 1;

		private DocControl docControl1;

		public Rechnungswesendokumente(User user, CallaTia.LizenzTyp LizenzTyp, string Rolle) : base(user, LizenzTyp, Rolle)
		{
			InitializeComponent();
			if (User.Current == null) return;
			DocPfad docPath = new DocPfad(user);
			docControl1.Initialize("rechnungswesendokumente", DokumentenID, docPath.Rechnungswesen);
			docControl1.Activate(DokumentenID, Sprachtools.Translate("Rechnungswesen"), docPath.Rechnungswesen, 0);
		}

		private void InitializeComponent()
		{
			docControl1 = new DocControl();
			docControl1.Dock = DockStyle.Fill;
			Controls.Add(docControl1);
			ClientSize = new Size(800, 560);
			Text = Sprachtools.Translate("Rechnungswesen - Dokumente");
		}
	}
}
