using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Record mask base of the older (Fenvito) masks: the cycle of ZephirBaseForm, with a FenvitoListView as
	/// the active list.
	/// </summary>
	public class FenvitoBaseForm : ZephirBaseForm
	{
		public FenvitoBaseForm()
		{
		}

		public FenvitoBaseForm(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public FenvitoBaseForm(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public FenvitoBaseForm(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}

		protected void InitFenvitoBaseClass(System.Windows.Forms.Control SuchPanel, System.Windows.Forms.TabControl Formular, bool Suche)
		{
			this.InitZephirBaseClass(SuchPanel, Formular, Suche);
		}

		/// <summary>
		/// True while the mask is closing (the older masks set it in OnClosing around their save query).
		/// </summary>
		protected bool isClosing;

		/// <summary>
		/// The search panel given to InitFenvitoBaseClass, or null.
		/// </summary>
		protected SuchPanel SuchPanel
		{
			get { return this.suchPanel as SuchPanel; }
		}

		/// <summary>
		/// Leaves the edit mode without saving or throwing away anything (the older masks have done either before).
		/// </summary>
		protected void BearbeitenVerlassen()
		{
			if (this.editiermodus)
				this.Editiermodus(false);
		}

		/// <summary>
		/// The list the mask's record is chosen in, or null.
		/// </summary>
		public new virtual FenvitoListView ActiveListView
		{
			get { return null; }
		}

		protected override ZephirListView AktiveListe
		{
			get { return this.ActiveListView; }
		}
	}
}
