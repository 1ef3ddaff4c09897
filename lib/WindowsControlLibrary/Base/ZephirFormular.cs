using System.Windows.Forms;
using DatabaseLibrary.Base;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Record mask with tool bar whose record is a ZephirLockableDatenklasse: the subclass makes, loads and copies
	/// it (DatensatzErstellen, DatensatzLaden, DatensatzKopieren), takes the controls into it (DatenÜbernehmen)
	/// and shows it in its list (UpdateListViewItem); Neu, Bearbeiten, Speichern, Verwerfen, Löschen and
	/// Kopieren run on it (see ZephirBaseForm.Formular.cs).
	/// </summary>
	public class ZephirFormular : ZephirBaseForm
	{
		public ZephirFormular()
		{
		}

		public ZephirFormular(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public ZephirFormular(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public ZephirFormular(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}

		/// <summary>
		/// Registers the search panel and the tab control of the mask (see ZephirBaseForm); the tabs are
		/// then filled through TabLoader when they are chosen.
		/// </summary>
		protected virtual void InitZephirBaseClass(SuchPanel SuchPanel, TabControl TabControl, bool Suche)
		{
			base.InitZephirBaseClass(SuchPanel, TabControl, Suche);
			this.TabLoader.Verbinden(TabControl);
		}

		protected override IDatensatz Datensatz
		{
			get { return this.FormularDatensatz; }
		}

		protected override void Neu()
		{
			this.FormularNeu();
		}

		protected override void Bearbeiten()
		{
			this.FormularBearbeiten();
		}

		protected override bool Speichern()
		{
			return this.FormularSpeichern();
		}

		protected override void Verwerfen()
		{
			this.FormularVerwerfen();
		}

		protected override void Löschen()
		{
			this.FormularLöschen();
		}

		protected override void Kopieren()
		{
			this.FormularKopieren();
		}
	}
}
