using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Record mask with tool strip, third generation: the same cycle as ZephirBaseForm2; the newer masks derive
	/// from it.
	/// </summary>
	public class ZephirBaseForm3 : ZephirBaseForm2
	{
		/// <summary>Standard entries of the lists' context menu (itemMenu); the masks remove or disable them in OnContextMenuAnpassen.</summary>
		protected MenuItem miNeu;
		protected MenuItem miSeparator1;
		protected MenuItem miBearbeiten;
		protected MenuItem miSeparator2;
		protected MenuItem miLöschen;
		protected MenuItem miSeparator3;
		/// <summary>Further entries the masks put into their context menu themselves (Kopieren, Datensatzänderungen).</summary>
		protected MenuItem miKopieren;
		protected MenuItem miDatensatzÄnderungen;
		/// <summary>Set by masks opened only to show or choose a record.</summary>
		protected bool anzeigen;
		/// <summary>Die Maske löscht selbst (ihr Löschen reicht an Baum oder Liste weiter); der Löschen-Knopf ruft stets das Löschen der Maske.</summary>
		protected bool löschenPassthrough;
		/// <summary>Der Titel der Maske in der zweiten Übersetzungsdomäne (die Auswertungsmasken setzen ihn neben Text).</summary>
		public string Text2 { get; set; }

		public ZephirBaseForm3()
		{
		}

		/// <summary>
		/// As the three-argument form; StartTab: index of the tab page shown first (null: the first).
		/// </summary>
		protected void InitZephirBaseClass(Control SuchPanel, TabControl Formular, bool Suche, int? StartTab)
		{
			this.InitZephirBaseClass(SuchPanel, Formular, Suche);
			if (StartTab.HasValue && Formular != null && StartTab.Value >= 0 && StartTab.Value < Formular.TabPages.Count)
				Formular.SelectedIndex = StartTab.Value;
		}

		protected override void ErstelleLeiste()
		{
			base.ErstelleLeiste();
			this.miNeu = new MenuItem(Globalization.Sprachtools.Translate("Neu"), this.miNeu_Click);
			this.miSeparator1 = new MenuItem("-");
			this.miBearbeiten = new MenuItem(Globalization.Sprachtools.Translate("Bearbeiten"), delegate { this.BearbeitenAusführen(); });
			this.miSeparator2 = new MenuItem("-");
			this.miLöschen = new MenuItem(Globalization.Sprachtools.Translate("Löschen"), delegate { this.Löschen(); });
			this.miSeparator3 = new MenuItem("-");
			this.miKopieren = new MenuItem(Globalization.Sprachtools.Translate("Kopieren"), delegate { this.Kopieren(); });
			this.miDatensatzÄnderungen = new MenuItem(Globalization.Sprachtools.Translate("Datensatzänderungen"), delegate { this.ÄnderungsÜbersicht(); });
			this.itemMenu.MenuItems.AddRange(new MenuItem[] { this.miNeu, this.miSeparator1, this.miBearbeiten, this.miSeparator2, this.miLöschen, this.miSeparator3 });
		}

		/// <summary>The standard entries take the state of their buttons, so both ways allow the same steps.</summary>
		protected override void KontextmenüVorbereiten(ZephirListView Liste)
		{
			this.miNeu.Enabled = this.tsNeu.Enabled;
			this.miBearbeiten.Enabled = this.tsBearbeiten.Enabled;
			this.miLöschen.Enabled = this.tsLöschen.Enabled;
			this.miKopieren.Enabled = this.tsKopieren.Enabled;
			base.KontextmenüVorbereiten(Liste);
		}

		/// <summary>Print step of the tool strip's print button (the drop-down's button part).</summary>
		protected virtual void OnDrucken()
		{
			this.Drucken();
		}

		public ZephirBaseForm3(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm3(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm3(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}
	}
}
