using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BankenControls.KontenControls
{
	/// <summary>
	/// Wählt eine Bankverbindung aus einer <see cref="Bankverbindungen"/>-Liste (z.B. der des Mandanten oder eines
	/// Geschäftspartners); daneben steht auf Wunsch der Name der Bank.
	/// </summary>
	public class BankverbindungPicker1 : UserControl, IProtectableControl
	{
		protected readonly ComboBox cobBankverbindung = new ComboBox();
		protected readonly Label laBezeichnung = new Label();
		private Bankverbindungen bankverbindungen;
		private bool mandantenverbindung;
		private bool lädt;
		private bool geschützt;
		private bool komplettGeschützt;

		/// <summary>Der Benutzer des Formulars, in dem der Picker steht.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User user;

		/// <summary>
		/// Ob nur die Standardverbindung (<see cref="Bankverbindungen.DefaultKonto"/>) angezeigt wird statt aller
		/// Verbindungen der Liste; gilt ab dem nächsten Setzen von <see cref="Bankverbindungen"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool standardverbindungenanzeigen;

		/// <summary>Nach jeder Änderung der Auswahl.</summary>
		public event EventHandler AuswahlGeändert;

		public BankverbindungPicker1()
		{
			SuspendLayout();
			cobBankverbindung.DropDownStyle = ComboBoxStyle.DropDownList;
			cobBankverbindung.Name = "cobBankverbindung";
			cobBankverbindung.SelectedIndexChanged += delegate {
				laBezeichnung.Text = Bankverbindung == null || Bankverbindung.Bank == null ? "" : Bankverbindung.Bank.Name;
				if (!lädt && AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			};
			laBezeichnung.Name = "laBezeichnung";
			laBezeichnung.AutoEllipsis = true;
			Controls.Add(cobBankverbindung);
			Controls.Add(laBezeichnung);
			Name = "BankverbindungPicker1";
			Size = new Size(360, 21);
			ResumeLayout(false);
			Anordnen();
		}

		private void Anordnen()
		{
			int breite = laBezeichnung.Visible ? Width / 2 : Width;
			cobBankverbindung.SetBounds(0, 0, breite, 21);
			laBezeichnung.SetBounds(breite + 4, 3, Math.Max(0, Width - breite - 4), 18);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (cobBankverbindung != null)
				Anordnen();
		}

		/// <summary>Ob neben der Auswahl der Name der Bank steht.</summary>
		[DefaultValue(true)]
		public bool BezeichnungVisible
		{
			get { return laBezeichnung.Visible; }
			set
			{
				laBezeichnung.Visible = value;
				Anordnen();
			}
		}

		/// <summary>Schreibgeschützt: die Auswahl kann nicht geändert werden.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt || komplettGeschützt; }
			set
			{
				geschützt = value;
				cobBankverbindung.Enabled = !Protected;
			}
		}

		/// <summary>
		/// Dauerhaft schreibgeschützt (z.B. wo Bankdaten nicht bearbeitet werden dürfen): bleibt es auch, wenn das
		/// Formular <see cref="Protected"/> wieder auf false setzt.
		/// </summary>
		[DefaultValue(false)]
		public bool KomplettProtected
		{
			get { return komplettGeschützt; }
			set
			{
				komplettGeschützt = value;
				cobBankverbindung.Enabled = !Protected;
			}
		}

		/// <summary>Ob die Liste die Bankverbindungen des Mandanten (eigene Konten) sind.</summary>
		[DefaultValue(false)]
		public bool Mandantenverbindung
		{
			get { return mandantenverbindung; }
			set { mandantenverbindung = value; }
		}

		/// <summary>Die Liste, aus der gewählt wird; gewählt ist danach ihre Standardverbindung.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bankverbindungen Bankverbindungen
		{
			get { return bankverbindungen; }
			set
			{
				bankverbindungen = value;
				lädt = true;
				try {
					cobBankverbindung.Items.Clear();
					if (value != null && standardverbindungenanzeigen) {
						if (value.DefaultKonto != null)
							cobBankverbindung.Items.Add(value.DefaultKonto);
					}
					else if (value != null)
						foreach (Bankverbindung b in value)
							cobBankverbindung.Items.Add(b);
				}
				finally {
					lädt = false;
				}
				Bankverbindung = value == null ? null : value.DefaultKonto;
			}
		}

		/// <summary>Die gewählte Bankverbindung oder null.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bankverbindung Bankverbindung
		{
			get { return cobBankverbindung.SelectedItem as Bankverbindung; }
			set { cobBankverbindung.SelectedItem = value; if (value == null) cobBankverbindung.SelectedIndex = -1; }
		}

		/// <summary>Die ID der gewählten Bankverbindung, -1 für keine.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BankverbindungID
		{
			get { return Bankverbindung == null ? -1 : Bankverbindung.ID; }
			set
			{
				foreach (Bankverbindung b in cobBankverbindung.Items)
					if (b.ID == value) {
						Bankverbindung = b;
						return;
					}
				Bankverbindung = null;
			}
		}
	}
}
