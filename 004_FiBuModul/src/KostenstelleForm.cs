/*
 * Binds the shared cost-centre and cost-unit dialog to the Kostenstelle kind, always on behalf of
 * the currently logged-in user.
 */
using System.Windows.Forms;
using FiBuModul.Kostenstelle;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Stellt einen Dialog zu Verwaltung von Kostenstellen bereit.
	/// </summary>
	public class KostenstelleForm : KstKtrBaseForm
	{
		public KostenstelleForm() : base(Benutzerverwaltung.User.Current, KstKtrTyp.Kostenstelle)
		{
		}

		/// <summary>
		/// Hands the search flag and number unchanged to the base dialog, which decides how they
		/// are used.
		/// </summary>
		public KostenstelleForm(bool suche, string nummer) : base(Benutzerverwaltung.User.Current, KstKtrTyp.Kostenstelle, suche, nummer)
		{
		}
	}
}
