using System.Collections.Generic;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Fills the tabs of a mask lazily: each tab page gets the method that fills it (Add); a tab is filled
	/// the first time it is shown after the record changed (Zurücksetzen), so only the tabs the user looks
	/// at are read.
	/// </summary>
	public class TabLoader
	{
		private readonly Dictionary<TabPage, MethodInvoker> lader = new Dictionary<TabPage, MethodInvoker>();
		private readonly HashSet<TabPage> geladen = new HashSet<TabPage>();
		private readonly HashSet<TabControl> verbunden = new HashSet<TabControl>();

		/// <summary>
		/// Whether a record is there to be shown: without one no tab is filled.
		/// </summary>
		public bool Aktiv { get; set; }

		/// <summary>
		/// Sets the method that fills the tab page (a second call replaces it).
		/// </summary>
		public void Add(TabPage Seite, MethodInvoker Laden)
		{
			if (Seite == null || Laden == null)
				return;
			this.lader[Seite] = Laden;
			this.geladen.Remove(Seite);
			TabControl tc = Seite.Parent as TabControl;
			if (tc != null && this.verbunden.Add(tc))
				tc.SelectedIndexChanged += this.TabControl_SelectedIndexChanged;
		}

		/// <summary>
		/// Fills the tabs of the tab control when they are chosen.
		/// </summary>
		public void Verbinden(TabControl Formular)
		{
			if (Formular != null && this.verbunden.Add(Formular))
				Formular.SelectedIndexChanged += this.TabControl_SelectedIndexChanged;
		}

		/// <summary>
		/// Marks every tab as not filled (the record changed) and fills the tabs that are shown now.
		/// </summary>
		public void Zurücksetzen()
		{
			this.geladen.Clear();
			this.SichtbareLaden();
		}

		/// <summary>
		/// Fills the given tab page now unless it is filled for the current record already.
		/// </summary>
		public void Laden(TabPage Seite)
		{
			MethodInvoker m;
			if (!this.Aktiv || Seite == null || this.geladen.Contains(Seite) || !this.lader.TryGetValue(Seite, out m))
				return;
			this.geladen.Add(Seite);
			m();
		}

		/// <summary>
		/// Whether the tab page is filled for the current record.
		/// </summary>
		public bool IstGeladen(TabPage Seite)
		{
			return this.geladen.Contains(Seite);
		}

		private void SichtbareLaden()
		{
			foreach (TabPage seite in new List<TabPage>(this.lader.Keys))
			{
				TabControl tc = seite.Parent as TabControl;
				if (tc == null || tc.SelectedTab == seite)
					this.Laden(seite);
			}
		}

		private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Laden(((TabControl)sender).SelectedTab);
		}
	}
}
