using System;
using System.Windows.Forms;

namespace PersonalModul.Unternehmensstruktur
{
	/// <summary>
	/// Was der Werkbereich-Formular der Produktion (PPS.Organisationseinheiten.WerkbereichFormular) vom
	/// Bereichsbaum braucht: Löschen sperren, Ziehen sperren, einen neuen Bereich anlegen und ihn zurückgeben.
	/// </summary>
	public partial class BereicheTreeView
	{
		/// <summary>Der Baum wird im Produktionsmodul (Werkbereiche) gezeigt.</summary>
		public bool PPSmodul { get; set; }

		/// <summary>Gibt den Eintrag "Löschen" des Kontextmenüs frei oder sperrt ihn.</summary>
		public bool löschbar
		{
			get { return this.menuLöschen.Enabled; }
			set { this.menuLöschen.Enabled = value; }
		}

		/// <summary>Bereiche dürfen in den Baum gezogen werden.</summary>
		public bool CanDragDrop
		{
			get { return this.AllowDrop; }
			set { this.AllowDrop = value; }
		}

		/// <summary>
		/// Legt wie InsertNode einen neuen Bereich unter parentID an und gibt ihn zurück (null, wenn keiner angelegt wurde).
		/// </summary>
		public Bereich InsertBereich(string bez, int parentID)
		{
			var vorher = this.SelectedNode;
			this.InsertNode(bez, parentID);
			if (this.SelectedNode == null || this.SelectedNode == vorher || !(this.SelectedNode.Tag is int) || (int)this.SelectedNode.Tag == 0)
				return null;
			return new Bereich((int)this.SelectedNode.Tag);
		}
	}
}
