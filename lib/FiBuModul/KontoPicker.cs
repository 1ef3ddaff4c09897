using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using FiBuModul.Base;
using FiBuModul.Sachkonto;

namespace FiBuModul
{
	/// <summary>
	/// Auswahlfeld für ein beliebiges Konto der Buchhaltung: links die Kontoart (S = Sachkonto, Kunde,
	/// Lieferant; Kennzeichen nach den FiBu-Parametern), daneben die Kontonummer, der Suchknopf und die
	/// Bezeichnung. Eine eingetippte Nummer wird mit der gewählten Kontoart geladen (KontoFactory), der
	/// Suchknopf öffnet die Kontosuche. SetKontoArt() füllt die Auswahl der Kontoarten, sobald der Benutzer
	/// (und damit die FiBu-Parameter) feststeht; NurPersonKonto beschränkt sie auf Kunden und Lieferanten.
	/// </summary>
	public class KontoPicker : BasePicker
	{
		private ComboBox cobKontoArt;
		private IKontoInterface konto;
		private bool showComboBox = true;
		private bool nurPersonKonto;
		private bool isProtected;

		public KontoPicker() : base(true)
		{
			this.cobKontoArt = new ComboBox();
			this.SuspendLayout();
			this.cobKontoArt.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobKontoArt.Location = new Point(0, 0);
			this.cobKontoArt.Name = "cobKontoArt";
			this.cobKontoArt.Size = new Size(36, 21);
			this.cobKontoArt.TabIndex = 0;
			this.cobKontoArt.SelectedIndexChanged += new EventHandler(this.cobKontoArt_SelectedIndexChanged);
			this.Controls.Add(this.cobKontoArt);
			this.tbNummer.TabIndex = 1;
			this.buSuchen.TabIndex = 2;
			this.tbBezeichnung.TabIndex = 3;
			this.Name = "KontoPicker";
			this.ResumeLayout(false);
			this.GrößeVerändern();
		}

		/// <summary>
		/// Der Benutzer, mit dessen Verbindung die Konten geladen werden (ohne Angabe der angemeldete Benutzer).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User user
		{
			get { return base.User; }
			set { base.User = value; }
		}

		/// <summary>
		/// Das gewählte Konto (SachKonto oder PersonKonto), null ohne Auswahl. Das Setzen stellt die Kontoart,
		/// die Nummer und die Bezeichnung ein und meldet die Auswahl mit AuswahlGeändert.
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
					this.KontoArtAuswählen(value.KontoArt);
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

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return this.konto != null ? this.konto.ID : -1; }
			set
			{
				if (value == -1)
					this.Konto = null;
				else
					this.Konto = KontoFactory.CreateKonto(value, this.KontoArt);
			}
		}

		/// <summary>
		/// Die gewählte Kontoart; ohne Auswahl die erste angebotene (Sachkonto, bei NurPersonKonto Kunde).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KontoArt KontoArt
		{
			get
			{
				KontoArt art = this.cobKontoArt.SelectedItem as KontoArt;
				if (art != null)
					return art;
				return this.nurPersonKonto ? KontoArt.Kunde : KontoArt.Sachkonto;
			}
			set { this.KontoArtAuswählen(value); }
		}

		/// <summary>
		/// Ob die Auswahl der Kontoart angezeigt wird; ohne sie gilt die zuletzt gewählte Kontoart.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowComboBox
		{
			get { return this.showComboBox; }
			set
			{
				this.showComboBox = value;
				this.GrößeVerändern();
			}
		}

		/// <summary>
		/// Ob das Feld angezeigt wird.
		/// </summary>
		[DefaultValue(true)]
		public bool Sichtbar
		{
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		/// <summary>
		/// Nur Personenkonten (Kunden und Lieferanten) wählbar: die Kontoart Sachkonto wird aus der Auswahl
		/// genommen, ein gewähltes Sachkonto verworfen.
		/// </summary>
		[DefaultValue(false)]
		public bool NurPersonKonto
		{
			get { return this.nurPersonKonto; }
			set
			{
				this.nurPersonKonto = value;
				if (this.cobKontoArt.Items.Count > 0)
					this.SetKontoArt();
				if (value && this.konto != null && this.konto.KontoArt == KontoArt.Sachkonto)
					this.Konto = null;
			}
		}

		[DefaultValue(false)]
		public override bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				base.Protected = value;
				this.cobKontoArt.Enabled = !value;
			}
		}

		/// <summary>
		/// Füllt die Auswahl der Kontoarten (Sachkonto, Kunde, Lieferant; bei NurPersonKonto nur Kunde und
		/// Lieferant) mit den Kennzeichen, die die FiBu-Parameter vorgeben. Die bisherige Wahl bleibt, wenn sie
		/// noch angeboten wird.
		/// </summary>
		public void SetKontoArt()
		{
			KontoArt bisher = this.cobKontoArt.SelectedItem as KontoArt;
			if (bisher == null && this.konto != null)
				bisher = this.konto.KontoArt;
			this.cobKontoArt.BeginUpdate();
			try
			{
				this.cobKontoArt.Items.Clear();
				if (!this.nurPersonKonto)
					this.cobKontoArt.Items.Add(KontoArt.Sachkonto);
				this.cobKontoArt.Items.Add(KontoArt.Kunde);
				this.cobKontoArt.Items.Add(KontoArt.Lieferant);
			}
			finally
			{
				this.cobKontoArt.EndUpdate();
			}
			if (bisher != null && this.cobKontoArt.Items.Contains(bisher))
				this.cobKontoArt.SelectedItem = bisher;
			else
				this.cobKontoArt.SelectedIndex = 0;
		}

		/// <summary>
		/// Ordnet Kontoart, Nummer, Suchknopf und Bezeichnung nebeneinander an (nach ShowComboBox und der
		/// Breite des Feldes).
		/// </summary>
		public void GrößeVerändern()
		{
			int links = 0;
			this.cobKontoArt.Visible = this.showComboBox;
			if (this.showComboBox)
			{
				this.cobKontoArt.Location = new Point(0, 0);
				links = this.cobKontoArt.Width + 1;
			}
			this.tbNummer.Left = links;
			this.buSuchen.Left = this.tbNummer.Right;
			if (this.tbBezeichnung.Visible)
			{
				this.tbBezeichnung.Left = this.buSuchen.Right + 1;
				this.tbBezeichnung.Width = Math.Max(0, this.ClientSize.Width - this.tbBezeichnung.Left);
			}
			else
			{
				this.tbNummer.Width = Math.Max(20, this.ClientSize.Width - links - this.buSuchen.Width);
				this.buSuchen.Left = this.tbNummer.Right;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (this.cobKontoArt != null)
				this.GrößeVerändern();
		}

		/// <summary>
		/// Lädt das Konto zur eingegebenen Nummer mit der gewählten Kontoart; leer = keine Auswahl.
		/// </summary>
		protected override void PickerValidating()
		{
			string nr = this.tbNummer.Text.Trim();
			if (nr.Length == 0)
			{
				this.Konto = null;
				return;
			}
			int kontoNr;
			if (!int.TryParse(nr, out kontoNr))
				throw new ApplicationException(Sprachtools.Translate("Die Kontonummer ist ungültig."));
			// die KontoFactory lädt ein Sachkonto über seine ID, ein Personenkonto über seine Nummer
			IKontoInterface k = this.KontoArt == KontoArt.Sachkonto ? SachKonto.SachKontoLaden(kontoNr) : KontoFactory.CreateKonto(this.user, kontoNr, this.KontoArt);
			if (k == null)
				throw new ApplicationException(Sprachtools.Translate("Das Konto {0} existiert nicht.", nr));
			this.Konto = k;
		}

		/// <summary>
		/// Öffnet die Kontosuche mit der gewählten Kontoart und der eingetippten Nummer.
		/// </summary>
		protected override bool Suchen()
		{
			bool nurSachKonto = this.showComboBox == false && this.KontoArt == KontoArt.Sachkonto;
			using (KontoSuchDialog dlg = new KontoSuchDialog(this.user, this.KontoArt, this.tbNummer.Text, this.nurPersonKonto, nurSachKonto))
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;
				this.Konto = dlg.Konto;
				return true;
			}
		}

		private void KontoArtAuswählen(KontoArt art)
		{
			if (art == null)
				return;
			if (!this.cobKontoArt.Items.Contains(art))
				this.cobKontoArt.Items.Add(art);
			this.cobKontoArt.SelectedItem = art;
		}

		private void cobKontoArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Eine andere Kontoart macht das gewählte Konto ungültig, wenn es nicht zu ihr gehört.
			if (this.konto != null && this.konto.KontoArt != this.KontoArt)
				this.Konto = null;
		}
	}
}
