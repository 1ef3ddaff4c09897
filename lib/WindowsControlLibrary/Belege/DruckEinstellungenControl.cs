using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Druckdarstellung der Artikelpositionen eines Belegtyps oder Belegs zum Ankreuzen: links für die im Beleg
	/// erfassten Positionen, rechts für die aus einem Vorbeleg übernommenen (<see cref="ArtikelDruckAnsicht"/>).
	/// </summary>
	public class DruckEinstellungenControl : UserControl, IProtectableControl, IContentchangeableControl
	{
		private readonly Label laPositionen = new Label();
		private readonly Label laVorbeleg = new Label();
		private readonly DruckParameterControl dpPositionen = new DruckParameterControl();
		private readonly DruckParameterControl dpVorbeleg = new DruckParameterControl();
		private bool geschützt;
		private bool lädt;

		/// <summary>Nach jedem Ankreuzen oder Abwählen durch den Benutzer.</summary>
		public event EventHandler ContentChanged;

		public DruckEinstellungenControl()
		{
			SuspendLayout();
			laPositionen.Text = "Positionen";
			laPositionen.Name = "laPositionen";
			laVorbeleg.Text = "Positionen aus Vorbelegen";
			laVorbeleg.Name = "laVorbeleg";
			dpPositionen.Name = "dpPositionen";
			dpVorbeleg.Name = "dpVorbeleg";
			dpPositionen.IntegralHeight = false;
			dpVorbeleg.IntegralHeight = false;
			dpPositionen.ItemCheck += Geändert;
			dpVorbeleg.ItemCheck += Geändert;
			Controls.Add(laPositionen);
			Controls.Add(dpPositionen);
			Controls.Add(laVorbeleg);
			Controls.Add(dpVorbeleg);
			Name = "DruckEinstellungenControl";
			Size = new Size(420, 160);
			ResumeLayout(false);
			Anordnen();
		}

		private void Geändert(object sender, ItemCheckEventArgs e)
		{
			if (!lädt && !geschützt && ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}

		/// <summary>Nebeneinander, wenn das Control breiter als hoch ist, sonst untereinander.</summary>
		private void Anordnen()
		{
			const int labelHöhe = 16;
			if (Width >= Height) {
				int breite = Math.Max(0, (Width - 4) / 2);
				laPositionen.SetBounds(0, 0, breite, labelHöhe);
				dpPositionen.SetBounds(0, labelHöhe, breite, Math.Max(0, Height - labelHöhe));
				laVorbeleg.SetBounds(breite + 4, 0, breite, labelHöhe);
				dpVorbeleg.SetBounds(breite + 4, labelHöhe, breite, Math.Max(0, Height - labelHöhe));
			}
			else {
				int höhe = Math.Max(0, (Height - 2 * labelHöhe - 4) / 2);
				laPositionen.SetBounds(0, 0, Width, labelHöhe);
				dpPositionen.SetBounds(0, labelHöhe, Width, höhe);
				laVorbeleg.SetBounds(0, labelHöhe + höhe + 4, Width, labelHöhe);
				dpVorbeleg.SetBounds(0, 2 * labelHöhe + höhe + 4, Width, höhe);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (dpVorbeleg != null)
				Anordnen();
		}

		/// <summary>Schreibgeschützt: die Häkchen können nicht geändert werden.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				dpPositionen.Protected = value;
				dpVorbeleg.Protected = value;
			}
		}

		/// <summary>
		/// Zeigt die Druckdarstellung für <paramref name="belegTyp"/> (welche Merkmale es gibt, hängt vom Belegtyp ab)
		/// mit den Werten für eigene Positionen und für Positionen aus Vorbelegen.
		/// </summary>
		public void SetDruckeinstellungen(BelegTyp belegTyp, ArtikelDruckAnsicht artikelDruckAnsicht, ArtikelDruckAnsicht artikelDruckAnsichtVorbeleg)
		{
			lädt = true;
			try {
				dpPositionen.FillArtikelDruckAnsicht(belegTyp);
				dpVorbeleg.FillArtikelDruckAnsicht(belegTyp);
				dpPositionen.Flags = (int)artikelDruckAnsicht;
				dpVorbeleg.Flags = (int)artikelDruckAnsichtVorbeleg;
			}
			finally {
				lädt = false;
			}
		}

		/// <summary>Die angekreuzten Werte für eigene Positionen und für Positionen aus Vorbelegen.</summary>
		public void GetDruckeinstellungen(out ArtikelDruckAnsicht artikelDruckAnsicht, out ArtikelDruckAnsicht artikelDruckAnsichtVorbeleg)
		{
			artikelDruckAnsicht = (ArtikelDruckAnsicht)dpPositionen.Flags;
			artikelDruckAnsichtVorbeleg = (ArtikelDruckAnsicht)dpVorbeleg.Flags;
		}
	}
}
