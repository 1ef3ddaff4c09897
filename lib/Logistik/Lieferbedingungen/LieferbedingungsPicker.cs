using System.Windows.Forms;
using WindowsControlLibrary.Base;

namespace Logistik.Lieferbedingungen
{
	/// <summary>
	/// Auswahl einer Lieferbedingung über ihren Code; der Suchknopf öffnet das LieferbedingungsFormular als Suche.
	/// </summary>
	public class LieferbedingungsPicker : BasePicker
	{
		private Lieferbedingung lieferbedingung;

		public LieferbedingungsPicker()
			: base(true)
		{
			this.Name = "LieferbedingungsPicker";
			this.Size = new System.Drawing.Size(208, 21);
		}

		/// <summary>Die gewählte Lieferbedingung; die Textfelder folgen ihr, null leert sie.</summary>
		public Lieferbedingung Lieferbedingung
		{
			get { return lieferbedingung; }
			set
			{
				lieferbedingung = value;
				this.tbNummer.Text = value != null ? value.Code : "";
				this.tbBezeichnung.Text = value != null ? value.Beschreibung : "";
				OnAuswahlGeändert();
			}
		}

		protected override bool Suchen()
		{
			using (LieferbedingungsFormular frm = new LieferbedingungsFormular(User, true, this.tbNummer.Text))
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					this.Lieferbedingung = frm.GewählteLieferbedingung;
					return true;
				}
			return false;
		}

		protected override void PickerValidating()
		{
			if (this.tbNummer.Text == "")
				this.Lieferbedingung = null;
			else
				this.Lieferbedingung = Lieferbedingung.LadenFromMatchcode(User, this.tbNummer.Text);
		}
	}
}
