using System.Windows.Forms;

namespace PersonalModul
{
	/// <summary>Suche des PersonalPicker im PersonalFormular.</summary>
	public partial class PersonalPicker
	{
		/// <summary>
		/// Öffnet das PersonalFormular als Suche mit dem Text des Nummernfelds; die Auswahl
		/// ändert sich nur mit OK.
		/// </summary>
		protected override bool Suchen()
		{
			using (PersonalFormular f = new PersonalFormular(true, this.tbNummer.Text))
				if (f.ShowDialog(this) == DialogResult.OK)
				{
					this.Mitarbeiter = f.Mitarbeiter;
					return true;
				}
			return false;
		}
	}
}
