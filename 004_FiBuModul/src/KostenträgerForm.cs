/*
 * Binds the shared cost-centre and cost-unit dialog to the Kostenträger kind, always on behalf of
 * the currently logged-in user.
 */
using System.Windows.Forms;
using FiBuModul.Kostenstelle;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Stellt einen Dialog zu Verwaltung von Kostenträgern bereit.
	/// </summary>
	public class KostenträgerForm : KstKtrBaseForm
	{
		public KostenträgerForm() : base(Benutzerverwaltung.User.Current, KstKtrTyp.Kostenträger)
		{
		}

		/// <summary>
		/// Hands the search flag and number unchanged to the base dialog, which decides how they
		/// are used.
		/// </summary>
		public KostenträgerForm(bool suche, string nummer) : base(Benutzerverwaltung.User.Current, KstKtrTyp.Kostenträger, suche, nummer)
		{
		}
	}
}
