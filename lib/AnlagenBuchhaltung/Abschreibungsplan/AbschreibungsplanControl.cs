using System.Windows.Forms;
using AnlagenBuchhaltung.AnlagenGüter;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
	/// <summary>
	/// Liste des jährlichen Abschreibungsplans eines Anlageguts (AbschreibungsplanListe): je Jahr Methode,
	/// Anschaffungskosten, Abschreibung, Sonder- und außerplanmäßige Abschreibung, Zuschreibung, Abgang und
	/// Buchwert am Jahresende.
	/// </summary>
	public class AbschreibungsplanControl : UserControl
	{
		private readonly ListView lvPlan;

		public AbschreibungsplanControl()
		{
			this.lvPlan = new ListView();
			this.lvPlan.Dock = DockStyle.Fill;
			this.lvPlan.View = View.Details;
			this.lvPlan.FullRowSelect = true;
			foreach (string spalte in new string[] { "Jahr", "Methode", "Anschaffungskosten", "Abschreibung", "Sonderabschreibung", "Außerplanmäßig", "Zuschreibung", "Abgang", "Buchwert" })
				this.lvPlan.Columns.Add(Sprachtools.Translate(spalte), 100, spalte == "Jahr" || spalte == "Methode" ? HorizontalAlignment.Left : HorizontalAlignment.Right);
			this.Controls.Add(this.lvPlan);
		}

		/// <summary>Die Zeilen der Liste.</summary>
		public ListView.ListViewItemCollection Zeilen
		{
			get { return this.lvPlan.Items; }
		}

		public void Laden(Anlagengut Anlagegut)
		{
			this.Reset();
			if (Anlagegut == null)
				return;
			this.lvPlan.BeginUpdate();
			foreach (AbschreibungsPeriode p in new AbschreibungsplanListe(Anlagegut, PeriodenTyp.Jährlich).AbschreibungsPerioden)
			{
				this.lvPlan.Items.Add(new ListViewItem(new string[] {
					p.Jahr.ToString(), p.Methode != null ? p.Methode.Bezeichnung : string.Empty, p.Anschaffungskosten.ToString("N2"),
					p.Abschreibungsbetrag.ToString("N2"), p.Sonderabschreibungen.ToString("N2"), p.AußerplanmäßgigeAbschreibungen.ToString("N2"),
					p.Zuschreibungen.ToString("N2"), p.Abgänge.ToString("N2"), p.Buchwert.ToString("N2") }));
			}
			this.lvPlan.EndUpdate();
		}

		public void Reset()
		{
			this.lvPlan.Items.Clear();
		}
	}
}
