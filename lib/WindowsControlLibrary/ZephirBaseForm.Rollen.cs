using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Masks whose tab pages belong to roles of their own (Mitarbeiter, Betriebskalender, …): the role
	/// of the page in use (aktRolle) decides what may be edited.
	/// </summary>
	public partial class ZephirBaseForm
	{
		/// <summary>
		/// The role of the tab page in use (at the start: see RolleBeimStartFestlegen).
		/// </summary>
		protected string aktRolle;

		/// <summary>
		/// The role of the tab page in use, under the name the masks give it (the same field as aktRolle).
		/// </summary>
		protected string AktRolle
		{
			get { return aktRolle; }
			set { aktRolle = value; }
		}

		/// <summary>
		/// The role at the start is the first of the page roles (in the order of the pages) that the user
		/// may see; when he may see none of them (or none is given), the role of the mask.
		/// </summary>
		protected void RolleBeimStartFestlegen(string Rolle, string Rolle1, string Rolle2, string Rolle3, string Rolle4, string Rolle5, string Rolle6)
		{
			this.aktRolle = Rolle;
			foreach (string r in new string[] { Rolle1, Rolle2, Rolle3, Rolle4, Rolle5, Rolle6 })
				if (!string.IsNullOrEmpty(r) && User.Current != null && User.Current.RolePermission(r, RoleAccess.View))
				{
					this.aktRolle = r;
					return;
				}
		}

		/// <summary>
		/// Removes from the tab control each page (Seite1..Seite6) whose role (Rolle1..Rolle6) the user
		/// may not see; pages without a role stay.
		/// </summary>
		protected void TabPagesAnzeigeAnpassen(TabControl Tabs, string Rolle1, string Rolle2, string Rolle3, string Rolle4, string Rolle5, string Rolle6,
			TabPage Seite1, TabPage Seite2, TabPage Seite3, TabPage Seite4, TabPage Seite5, TabPage Seite6)
		{
			string[] rollen = { Rolle1, Rolle2, Rolle3, Rolle4, Rolle5, Rolle6 };
			TabPage[] seiten = { Seite1, Seite2, Seite3, Seite4, Seite5, Seite6 };
			for (int i = 0; i < rollen.Length; i++)
				if (seiten[i] != null && !string.IsNullOrEmpty(rollen[i]) && User.Current != null
					&& !User.Current.RolePermission(rollen[i], RoleAccess.View))
					Tabs.TabPages.Remove(seiten[i]);
		}

		/// <summary>
		/// The role check after a mask's own buttons: Bearbeiten goes off when no record of the list is chosen or the user
		/// may not edit at the role in use; it never turns on what the mask turned off (in edit mode).
		/// </summary>
		protected void ButtonsAnpassen(ListView Liste, ToolBarButton Bearbeiten)
		{
			Bearbeiten.Enabled = Bearbeiten.Enabled && this.BearbeitenErlaubt(Liste);
		}

		/// <summary>
		/// As ButtonsAnpassen(ListView, ToolBarButton), for a tool strip.
		/// </summary>
		protected void ButtonsAnpassen(ListView Liste, ToolStripItem Bearbeiten)
		{
			Bearbeiten.Enabled = Bearbeiten.Enabled && this.BearbeitenErlaubt(Liste);
		}

		/// <summary>
		/// For masks that edit one record without a list (setup dialogs): Bearbeiten is enabled when the user may
		/// edit at the role in use.
		/// </summary>
		protected void ButtonsAnpassen(ToolStripItem Bearbeiten)
		{
			Bearbeiten.Enabled = string.IsNullOrEmpty(this.aktRolle) || User.Current == null
				|| User.Current.RolePermission(this.aktRolle, RoleAccess.Edit);
		}

		private bool BearbeitenErlaubt(ListView Liste)
		{
			bool gewählt = Liste != null && Liste.SelectedItems.Count > 0;
			return gewählt && (string.IsNullOrEmpty(this.aktRolle) || User.Current == null
				|| User.Current.RolePermission(this.aktRolle, RoleAccess.Edit));
		}
	}
}
