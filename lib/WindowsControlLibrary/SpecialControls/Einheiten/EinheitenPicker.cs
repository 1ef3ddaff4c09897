using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Auswahl einer Einheit der Einheitentabelle; zur Auswahl stehen die Einheiten der Kategorie
	/// der gesetzten Einheit (oder von EinheitKategorie).
	/// </summary>
	public class EinheitenPicker : UserControl, IProtectableControl, IContentchangeableControl
	{
		public event EventHandler ContentChanged;

		private readonly ComboBox cobEinheit;
		private EinheitKategorie kategorie;
		private bool geschützt;
		private bool intern;
		private bool festeSuche;
		private bool bezeichnungVisible = true;

		public EinheitenPicker()
		{
			cobEinheit = new ComboBox();
			cobEinheit.Dock = DockStyle.Fill;
			cobEinheit.DropDownStyle = ComboBoxStyle.DropDownList;
			cobEinheit.SelectedIndexChanged += delegate { if (!intern) OnContentChanged(); };
			cobEinheit.Format += delegate (object s, ListControlConvertEventArgs e) { if (!bezeichnungVisible && e.ListItem is Einheit) e.Value = ((Einheit)e.ListItem).Einheitenzeichen; };
			Controls.Add(cobEinheit);
			Size = new Size(100, 21);
		}

		/// <summary>
		/// Die Kategorie, deren Einheiten zur Auswahl stehen.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EinheitKategorie EinheitKategorie
		{
			get { return kategorie; }
			set
			{
				kategorie = value;
				Füllen(Einheit);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Einheit Einheit
		{
			get { return cobEinheit.SelectedItem as Einheit; }
			set
			{
				if (value != null && !festeSuche && (kategorie == null || !EinheitKategorie.SindGleich(kategorie, value.Kategorie)))
					kategorie = value.Kategorie;
				Füllen(value);
			}
		}

		private void Füllen(Einheit auswahl)
		{
			intern = true;
			try
			{
				cobEinheit.Items.Clear();
				if (kategorie != null)
					foreach (Einheit e in EinheitenTabelle.GetEinheitenByKategorie(kategorie))
						if (!e.Gesperrt || e.Equals(auswahl))
							cobEinheit.Items.Add(e);
				if (auswahl != null && !cobEinheit.Items.Contains(auswahl))
					cobEinheit.Items.Add(auswahl);
				cobEinheit.SelectedItem = auswahl;
			}
			finally
			{
				intern = false;
			}
		}

		/// <summary>
		/// Fest: only units of the given category are offered, whatever unit is set.
		/// </summary>
		public void FesteSuche(bool Fest, EinheitKategorie Kategorie)
		{
			festeSuche = Fest;
			EinheitKategorie = Kategorie;
		}

		/// <summary>
		/// False: the list shows the unit signs instead of the names.
		/// </summary>
		[DefaultValue(true)]
		public bool BezeichnungVisible
		{
			get { return bezeichnungVisible; }
			set
			{
				bezeichnungVisible = value;
				Füllen(Einheit);
			}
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
