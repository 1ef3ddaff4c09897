using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Auswahl der Einheit eines Artikels oder einer Position (WaWiEinheit): eine Einheit der
	/// Einheitentabelle aus der Liste oder ein eingegebener Text.
	/// </summary>
	public class EinheitenPicker2 : UserControl, IProtectableControl, IContentchangeableControl
	{
		public delegate void SuchenEventHandler(object sender, ArtikelEinheitenDlg dialog);

		public event EventHandler ContentChanged;

		/// <summary>
		/// Vor dem Öffnen der Einheitenauswahl ("…"): der Empfänger setzt die Einheiten des Artikels
		/// und hebt den Schutz des Dialogs auf.
		/// </summary>
		public event SuchenEventHandler Suchen2
		{
			add { suchen2 += value; buSuchen.Visible = suchen2 != null; }
			remove { suchen2 -= value; buSuchen.Visible = suchen2 != null; }
		}

		private SuchenEventHandler suchen2;

		private readonly ComboBox cobEinheit;
		private readonly Button buSuchen;
		private bool geschützt;
		private bool sperre;
		private bool lagerModus = true;
		private bool intern;
		private WaWiEinheitModus modus = WaWiEinheitModus.Einheitenzeichen;

		public EinheitenPicker2()
		{
			cobEinheit = new ComboBox();
			cobEinheit.Dock = DockStyle.Fill;
			cobEinheit.DropDownStyle = ComboBoxStyle.DropDown;
			cobEinheit.TextChanged += delegate { if (!intern) OnContentChanged(); };
			buSuchen = new Button();
			buSuchen.Text = "…";
			buSuchen.Dock = DockStyle.Right;
			buSuchen.Width = 22;
			buSuchen.TabStop = false;
			buSuchen.Visible = false;
			buSuchen.Click += delegate { Suchen(); };
			Controls.Add(cobEinheit);
			Controls.Add(buSuchen);
			Size = new Size(100, 21);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (cobEinheit.Items.Count == 0 && lagerModus)
				ListeFüllen();
		}

		private void ListeFüllen()
		{
			string text = cobEinheit.Text;
			intern = true;
			try
			{
				cobEinheit.Items.Clear();
				foreach (Einheit e in EinheitenTabelle.GetAllEinheiten())
					if (!e.Gesperrt && e.ID != 0)
						cobEinheit.Items.Add(e.MatchCode);
				cobEinheit.Text = text;
			}
			finally
			{
				intern = false;
			}
		}

		/// <summary>
		/// Die gewählte Einheit; ein Text ohne passende Einheit bleibt als freier Text.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WaWiEinheit WaWiEinheit
		{
			get { return new WaWiEinheit(cobEinheit.Text, modus); }
			set { SetzeEinheit(value); }
		}

		/// <summary>
		/// Zeigt die Einheit (null: leer).
		/// </summary>
		public void SetzeEinheit(WaWiEinheit einheit)
		{
			intern = true;
			try
			{
				if (einheit != null)
					modus = einheit.Modus;
				cobEinheit.Text = einheit != null ? einheit.Bezeichnung : "";
			}
			finally
			{
				intern = false;
			}
		}

		/// <summary>
		/// Der Text im Feld.
		/// </summary>
		[Browsable(false)]
		public string EinheitString
		{
			get { return cobEinheit.Text.Trim(); }
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				cobEinheit.Enabled = !value && !sperre;
				buSuchen.Enabled = !value && !sperre;
			}
		}

		/// <summary>
		/// Prüft die Eingabe und übernimmt sie ohne Fokuswechsel; true, wenn sie angenommen wurde.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.OnValidating(e);
			if (!e.Cancel)
				this.OnValidated(EventArgs.Empty);
			return !e.Cancel;
		}

		/// <summary>
		/// Sperrt die Einheit unabhängig von <see cref="Protected"/> (das Schützen der ganzen Maske hebt sie nicht auf).
		/// </summary>
		public void ProtectedSperreSetzen(bool Sperre)
		{
			sperre = Sperre;
			Protected = geschützt;
		}

		/// <summary>
		/// True: die Liste bietet alle Einheiten der Einheitentabelle; false: nur eingegebener Text und die
		/// Einheiten des Artikels aus der Einheitenauswahl ("…").
		/// </summary>
		[DefaultValue(true)]
		public bool LagerModus
		{
			get { return lagerModus; }
			set
			{
				lagerModus = value;
				if (value)
					ListeFüllen();
				else
				{
					string text = cobEinheit.Text;
					intern = true;
					cobEinheit.Items.Clear();
					cobEinheit.Text = text;
					intern = false;
				}
			}
		}

		/// <summary>
		/// Öffnet die Einheitenauswahl und übernimmt die gewählte Einheit.
		/// </summary>
		private void Suchen()
		{
			using (ArtikelEinheitenDlg dialog = new ArtikelEinheitenDlg())
			{
				if (suchen2 != null)
					suchen2(this, dialog);
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK || dialog.Auswahl == null || geschützt)
					return;
				SetzeEinheit(new WaWiEinheit(dialog.Auswahl, modus));
				OnContentChanged();
			}
		}

		protected virtual void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}
	}
}
