using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Inhalt eines Reiters der Sprachverwaltung (SprachModul, ein Reiter je Mandantensprache): der deutsche Text
	/// des gewählten Schlüssels (tbNeuDeutsch), sein Text in dieser Sprache (tbNeueSprache) mit Kommentar (tbComment),
	/// die Pixelbreite gegen stringkey.MaxPixelBreite und die Zahl der leeren Texte der Sprache. Den Datensatz
	/// (SSH2, Schlüssel KeyX) lädt und speichert das SprachModul; das Panel zeigt ihn.
	/// </summary>
	public class Sprachpanel : UserControl
	{
		/// <summary>Die Sprache dieses Reiters.</summary>
		public SpracheHelper SpracheHelper;

		public DB_Connection dbConn;

		/// <summary>Der angezeigte Text (StringKeyID und MandantenspracheID als ein Schlüssel, Util.JoinUInt64).</summary>
		public UInt64 KeyX;

		/// <summary>Solange die Felder aus SSH2 gefüllt werden, gilt eine Textänderung nicht als Eingabe.</summary>
		public bool isLoading;

		private SprachStringHelper2 ssh2 = new SprachStringHelper2();
		private readonly bool master;

		public Panel panel1;
		public Label lbSprache;
		public Label lbDeutsch;
		public TextBox tbNeuDeutsch;
		public TextBox tbNeueSprache;
		public Label lbComment;
		public TextBox tbComment;
		public Label lbMaxPixel;
		public Label lbMaxPixelWert;
		public Label lbPixelFrei;
		public Label lbPixelFreiWert;
		public Label lbLeer;
		public TextBox tbLeer;
		public Label lbBenutzerdef;
		public Button btnNeuVorher;
		public Button btnNeuWeiter;

		/// <param name="Master">Der Reiter der deutschen Standardsprache (deren Texte die Schlüssel tragen).</param>
		public Sprachpanel(bool Master)
		{
			master = Master;
			InitializeComponent();
			lbDeutsch.Text = Sprachtools.Translate("Deutsch");
			lbComment.Text = Sprachtools.Translate("Kommentar");
			lbMaxPixel.Text = Sprachtools.Translate("Max Pixel");
			lbPixelFrei.Text = Sprachtools.Translate("Pixel frei");
			lbLeer.Text = Sprachtools.Translate("Leere Datensätze");
			lbBenutzerdef.Text = Sprachtools.Translate("Benutzerdefiniert");
			btnNeuVorher.Text = Sprachtools.Translate("Vorher");
			btnNeuWeiter.Text = Sprachtools.Translate("Weiter");
			SetEditierModus(false);
		}

		/// <summary>Der angezeigte Sprachtext (vom SprachModul geladen; nach der ersten Änderung dessen Kopie).</summary>
		public SprachStringHelper2 SSH2
		{
			get { return ssh2; }
			set { ssh2 = value ?? new SprachStringHelper2(); }
		}

		/// <summary>Überschrift des Textfelds dieser Sprache.</summary>
		public void SetSpracheBezeichung(string Bezeichnung)
		{
			lbSprache.Text = Bezeichnung;
		}

		/// <summary>Zahl der leeren Texte dieser Sprache (ohne die beim Import angelegten, aTextupdate 65535).</summary>
		public void UpdateLeereFelder()
		{
			if (dbConn == null || SpracheHelper == null)
				return;
			tbLeer.Text = dbConn.gettext("SELECT COUNT(*) FROM sprachstring WHERE MandantenspracheID=@id AND aText='' AND aTextupdate<>65535",
				new Parameter("id", SpracheHelper.MandSprachID));
		}

		/// <summary>Breite des Textes in Pixeln gegen die erlaubte Breite des Schlüssels (MaxPixelBreite, -1/0: keine).</summary>
		public void UpdatePixels()
		{
			int breite = 0;
			foreach (string zeile in (tbNeueSprache.Text ?? "").Replace("\r", "").Split('\n'))
				breite = Math.Max(breite, TextRenderer.MeasureText(zeile, Font).Width);

			int max = ssh2.MaxPixelBreite;
			lbMaxPixelWert.Text = max > 0 ? max.ToString() : "-";
			lbPixelFreiWert.Text = max > 0 ? (max - breite).ToString() : "-";
			lbPixelFreiWert.ForeColor = max > 0 && breite > max ? Color.Red : SystemColors.ControlText;
		}

		/// <summary>Kein Text gewählt: leere Felder.</summary>
		public void LeereMaskeLaden()
		{
			isLoading = true;
			try
			{
				KeyX = 0;
				ssh2 = new SprachStringHelper2();
				tbNeuDeutsch.Text = "";
				tbNeueSprache.Text = "";
				tbComment.Text = "";
				lbBenutzerdef.Visible = false;
				UpdatePixels();
			}
			finally
			{
				isLoading = false;
			}
		}

		/// <summary>Zeigt SSH2: deutscher Text, Text dieser Sprache, Kommentar.</summary>
		public void SetzeFremdsprachTexte2()
		{
			bool warLoading = isLoading;
			isLoading = true;
			try
			{
				tbNeuDeutsch.Text = ssh2.Sprachstring_GER ?? "";
				tbNeueSprache.Text = ssh2.Sprachstring_CUR ?? "";
				tbComment.Text = ssh2.Comment_CUR ?? "";
				UpdatePixels();
			}
			finally
			{
				isLoading = warLoading;
			}
		}

		/// <summary>Text und Kommentar nur im Bearbeitungsmodus änderbar.</summary>
		public void SetEditierModus(bool Editieren)
		{
			tbNeueSprache.ReadOnly = !Editieren;
			tbComment.ReadOnly = !Editieren;
		}

		/// <summary>Beim deutschen Reiter: ob der gewählte Text benutzerdefiniert ist (SprachstringFlags.RuntimeModifiable).</summary>
		public void Custom_German(bool Benutzerdefiniert)
		{
			lbBenutzerdef.Visible = master && Benutzerdefiniert;
		}

		/// <summary>Verteilt die Höhe auf den deutschen Text und den Text dieser Sprache.</summary>
		public void panel1_Resize(object sender, EventArgs e)
		{
			const int rand = 4, zeile = 20;
			int breite = Math.Max(100, panel1.ClientSize.Width - 2 * rand);
			int frei = panel1.ClientSize.Height - 3 * zeile - tbComment.Height - 6 * rand;
			int feld = Math.Max(40, frei / 2);

			int y = rand;
			lbDeutsch.SetBounds(rand, y, breite, zeile);
			y += zeile;
			tbNeuDeutsch.SetBounds(rand, y, breite, feld);
			y += feld + rand;
			lbSprache.SetBounds(rand, y, breite, zeile);
			y += zeile;
			tbNeueSprache.SetBounds(rand, y, breite, feld);
			y += feld + rand;
			lbComment.SetBounds(rand, y, breite, zeile);
			y += zeile;
			tbComment.SetBounds(rand, y, breite, tbComment.Height);
		}

		/// <summary>Öffnet einen Übersetzungsvorschlag im Browser: Text aus der Sprache VonSprache in die Sprache dieses Reiters.</summary>
		public void sprachpanelWebTranslate(string Text, string VonSprache, string Name)
		{
			if (string.IsNullOrEmpty(Text) || SpracheHelper == null)
				return;

			string von = VonSprache != null && VonSprache.ToLower().StartsWith("engl") ? "en" : "de";
			string nach = "en";
			try
			{
				if (!string.IsNullOrEmpty(SpracheHelper.CultureName))
					nach = new CultureInfo(SpracheHelper.CultureName.Split(',')[0].Trim()).TwoLetterISOLanguageName;
			}
			catch (CultureNotFoundException) { }

			Process.Start("https://translate.google.com/?sl=" + von + "&tl=" + nach + "&text=" + Uri.EscapeDataString(Text) + "&op=translate");
		}

		/// <summary>Übersetzung auf dem Umweg über Englisch: der englische Text des Schlüssels, sonst der deutsche.</summary>
		public void panelUmweguebersetzer()
		{
			if (dbConn == null)
				return;
			string englisch = dbConn.gettext("SELECT s.aText FROM sprachstring s JOIN mandantensprache m ON s.MandantenspracheID=m.MandantenspracheID WHERE m.ISO639_2B='eng' AND s.StringKeyID=@key AND s.aText<>'' LIMIT 1",
				new Parameter("key", ssh2.StringKeyID));
			if (!string.IsNullOrEmpty(englisch))
				sprachpanelWebTranslate(englisch, "englisch", Name);
			else
				sprachpanelWebTranslate(tbNeuDeutsch.Text, "deutsch", Name);
		}

		private void InitializeComponent()
		{
			panel1 = new Panel();
			lbSprache = new Label();
			lbDeutsch = new Label();
			tbNeuDeutsch = new TextBox();
			tbNeueSprache = new TextBox();
			lbComment = new Label();
			tbComment = new TextBox();
			lbMaxPixel = new Label();
			lbMaxPixelWert = new Label();
			lbPixelFrei = new Label();
			lbPixelFreiWert = new Label();
			lbLeer = new Label();
			tbLeer = new TextBox();
			lbBenutzerdef = new Label();
			btnNeuVorher = new Button();
			btnNeuWeiter = new Button();
			panel1.SuspendLayout();
			SuspendLayout();

			tbNeuDeutsch.Multiline = true;
			tbNeuDeutsch.ReadOnly = true;
			tbNeuDeutsch.ScrollBars = ScrollBars.Vertical;
			tbNeuDeutsch.BackColor = Color.Beige;
			tbNeuDeutsch.TabStop = false;
			tbNeuDeutsch.Name = "tbNeuDeutsch";
			tbNeueSprache.Multiline = true;
			tbNeueSprache.AcceptsReturn = true;
			tbNeueSprache.ScrollBars = ScrollBars.Vertical;
			tbNeueSprache.MaxLength = 65000;
			tbNeueSprache.Name = "tbNeueSprache";
			tbComment.Height = 21;
			tbComment.Name = "tbComment";
			panel1.Dock = DockStyle.Fill;
			panel1.Name = "panel1";
			panel1.Controls.AddRange(new Control[] { lbDeutsch, tbNeuDeutsch, lbSprache, tbNeueSprache, lbComment, tbComment });
			panel1.Resize += panel1_Resize;

			Panel panelUnten = new Panel();
			panelUnten.Dock = DockStyle.Bottom;
			panelUnten.Height = 64;
			lbMaxPixel.SetBounds(4, 6, 80, 18);
			lbMaxPixelWert.SetBounds(86, 6, 50, 18);
			lbPixelFrei.SetBounds(140, 6, 80, 18);
			lbPixelFreiWert.SetBounds(222, 6, 50, 18);
			lbBenutzerdef.SetBounds(280, 6, 120, 18);
			lbBenutzerdef.ForeColor = Color.Blue;
			lbBenutzerdef.Visible = false;
			lbLeer.SetBounds(4, 34, 110, 18);
			tbLeer.SetBounds(116, 32, 60, 21);
			tbLeer.ReadOnly = true;
			tbLeer.TabStop = false;
			tbLeer.Name = "tbLeer";
			btnNeuVorher.SetBounds(200, 30, 80, 25);
			btnNeuVorher.Name = "btnNeuVorher";
			btnNeuWeiter.SetBounds(286, 30, 80, 25);
			btnNeuWeiter.Name = "btnNeuWeiter";
			panelUnten.Controls.AddRange(new Control[] { lbMaxPixel, lbMaxPixelWert, lbPixelFrei, lbPixelFreiWert, lbBenutzerdef, lbLeer, tbLeer, btnNeuVorher, btnNeuWeiter });

			Controls.Add(panel1);
			Controls.Add(panelUnten);
			Name = "Sprachpanel";
			Size = new Size(400, 360);
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
