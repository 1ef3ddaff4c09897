using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Kostenstelle.Kostenbereiche
{
	/// <summary>
	/// Auswahl eines Kostenbereichs über seine Nummer; die Suche öffnet das KostenbereichFormular.
	/// </summary>
	public class KostenbereichPicker : BasePicker
	{
		private Kostenbereich bereich;
		private bool kostenbereichValidieren = true;

		public KostenbereichPicker() : base(true)
		{
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public Kostenbereich Kostenbereich
		{
			get { return bereich; }
			set
			{
				bereich = value;
				tbNummer.Text = value != null ? value.Nummer.ToString() : "";
				tbBezeichnung.Text = value != null ? value.Bezeichnung : "";
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Die Nummer des Kostenbereichs, wie sie im Feld steht; Setzen lädt den Bereich dieser Nummer.
		/// </summary>
		public string Kennzahl
		{
			get { return tbNummer.Text; }
			set
			{
				if (string.IsNullOrEmpty(value))
					Kostenbereich = null;
				else
					Kostenbereich = Kostenbereich.KostenbereichLaden(User, value);
			}
		}

		/// <summary>
		/// Ob eine Nummer ohne Kostenbereich beim Verlassen des Feldes als Fehler gilt.
		/// </summary>
		public bool KostenbereichValidieren
		{
			get { return kostenbereichValidieren; }
			set { kostenbereichValidieren = value; }
		}

		/// <summary>
		/// Die ID des gewählten Kostenbereichs, 0 ohne Auswahl.
		/// </summary>
		public override int DatensatzID
		{
			get { return bereich != null ? bereich.ID : 0; }
			set { Kostenbereich = value > 0 ? new Kostenbereich(User, value) : null; }
		}

		protected override bool Suchen()
		{
			using (KostenbereichFormular f = new KostenbereichFormular(User, true, tbNummer.Text))
			{
				if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK && f.Kostenbereich != null)
				{
					Kostenbereich = f.Kostenbereich;
					return true;
				}
			}
			return false;
		}

		protected override void PickerValidating()
		{
			if (tbNummer.Text == "")
			{
				Kostenbereich = null;
				return;
			}
			try
			{
				Kostenbereich = Kostenbereich.KostenbereichLaden(User, tbNummer.Text);
			}
			catch (ApplicationException)
			{
				bereich = null;
				if (kostenbereichValidieren)
					throw new ApplicationException(Sprachtools.Translate("Der Kostenbereich {0} ist nicht vorhanden.", tbNummer.Text));
			}
		}
	}
}
