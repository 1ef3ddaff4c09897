using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using FiBuModul.Base;

namespace FiBuModul.Sachkonto
{
	/// <summary>
	/// Auswahlfeld für ein Sachkonto des aktiven Kontenrahmens: Kontonummer, Suchknopf, Bezeichnung.
	/// Eine eingetippte Nummer lädt das Sachkonto (SachKonto.SachKontoLaden), der Suchknopf öffnet die
	/// Kontosuche nur über Sachkonten, gefiltert nach Funktion (z.B. nur Geldkonten).
	/// </summary>
	public class SachKontoPicker : BasePicker
	{
		private IKontoInterface konto;
		private KontoFunktion kontoFunktion;
		private bool textBoxVisible;

		public SachKontoPicker() : base(true)
		{
			this.Name = "SachKontoPicker";
		}

		/// <summary>
		/// Das gewählte Sachkonto, null ohne Auswahl. Jedes Setzen meldet AuswahlGeändert, auch das Leeren.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKontoInterface Konto
		{
			get { return this.konto; }
			set
			{
				this.konto = value;
				if (value != null)
				{
					this.tbNummer.Text = value.KontoNr.ToString();
					this.tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					this.tbNummer.Text = "";
					this.tbBezeichnung.Text = "";
				}
				this.OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Die ID (SachKontoID) des gewählten Kontos, -1 ohne Auswahl; jede andere ID lädt das Sachkonto.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int KontoID
		{
			get { return this.konto != null ? this.konto.ID : -1; }
			set { this.Konto = value == -1 ? null : new SachKonto(value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return this.KontoID; }
			set { this.KontoID = value; }
		}

		/// <summary>
		/// Die Kontofunktion, nach der die Suche filtert (null = alle Sachkonten).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KontoFunktion Funktion
		{
			get { return this.kontoFunktion; }
			set { this.kontoFunktion = value; }
		}

		/// <summary>
		/// Einstellung der Masken für das Bezeichnungsfeld; angezeigt wird es nach BezeichnungVisible.
		/// </summary>
		[DefaultValue(false)]
		public bool TextBoxVisible
		{
			get { return this.textBoxVisible; }
			set { this.textBoxVisible = value; }
		}

		[DefaultValue(false)]
		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				base.Protected = value;
				// Ein geschütztes Feld wird beim Tabben übersprungen.
				this.TabStop = !value;
			}
		}

		/// <summary>
		/// Lädt das Sachkonto zur eingegebenen Nummer; leer = keine Auswahl.
		/// </summary>
		protected override void PickerValidating()
		{
			string nr = this.tbNummer.Text.Trim();
			if (nr.Length == 0)
				this.Konto = null;
			else
				this.Konto = SachKonto.SachKontoLaden(Int32.Parse(nr));
		}

		/// <summary>
		/// Öffnet die Kontosuche über die Sachkonten mit der eingetippten Nummer; Abbrechen lässt die Auswahl stehen.
		/// </summary>
		protected override bool Suchen()
		{
			using (KontoSuchDialog dlg = new KontoSuchDialog(this.User, KontoArt.Sachkonto, this.tbNummer.Text, false, true))
			{
				if (this.kontoFunktion != null)
					dlg.Funktion = this.kontoFunktion;
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;
				this.Konto = dlg.Konto;
				return true;
			}
		}
	}
}
