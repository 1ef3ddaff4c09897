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
		public event EventHandler ContentChanged;

		private readonly ComboBox cobEinheit;
		private bool geschützt;
		private bool intern;
		private WaWiEinheitModus modus = WaWiEinheitModus.Einheitenzeichen;

		public EinheitenPicker2()
		{
			cobEinheit = new ComboBox();
			cobEinheit.Dock = DockStyle.Fill;
			cobEinheit.DropDownStyle = ComboBoxStyle.DropDown;
			cobEinheit.TextChanged += delegate { if (!intern) OnContentChanged(); };
			Controls.Add(cobEinheit);
			Size = new Size(100, 21);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (cobEinheit.Items.Count == 0)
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
				cobEinheit.Enabled = !value;
			}
		}

		protected virtual void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}
	}
}
