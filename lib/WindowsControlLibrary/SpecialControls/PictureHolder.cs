using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Zeigt ein Bild, das als Bytes (ImageData) im Datensatz steht, mit Überschrift (Title).
	/// Ungeschützt lädt ein Doppelklick oder das Kontextmenü ein Bild aus einer Datei; Größeändern
	/// verkleinert es beim Laden auf Maxbreite/Maxhöhe.
	/// </summary>
	public class PictureHolder : UserControl
	{
		public event EventHandler ContentChanged;

		private readonly Label lbTitel;
		private readonly PictureBox bild;
		private readonly ContextMenu menü;
		private readonly MenuItem miLaden;
		private readonly MenuItem miEntfernen;
		private byte[] imageData;
		private bool geschützt;
		private bool größeÄndern;
		private int maxBreite = 800;
		private int maxHöhe = 600;
		private bool zentrieren;

		public PictureHolder()
		{
			lbTitel = new Label();
			bild = new PictureBox();
			miLaden = new MenuItem(Texte.T("Bild laden..."), delegate { BildLaden(); });
			miEntfernen = new MenuItem(Texte.T("Bild entfernen"), delegate { ImageData = null; OnContentChanged(); });
			menü = new ContextMenu(new MenuItem[] { miLaden, miEntfernen });
			menü.Popup += delegate
			{
				miLaden.Enabled = !geschützt;
				miEntfernen.Enabled = !geschützt && imageData != null;
			};
			SuspendLayout();
			lbTitel.Dock = DockStyle.Top;
			lbTitel.Height = 16;
			bild.Dock = DockStyle.Fill;
			bild.BorderStyle = BorderStyle.FixedSingle;
			bild.SizeMode = PictureBoxSizeMode.Zoom;
			bild.ContextMenu = menü;
			bild.DoubleClick += delegate { if (!geschützt) BildLaden(); };
			Controls.Add(bild);
			Controls.Add(lbTitel);
			Size = new Size(160, 140);
			ResumeLayout(false);
		}

		/// <summary>
		/// Die Überschrift über dem Bild.
		/// </summary>
		[DefaultValue("")]
		public string Title
		{
			get { return lbTitel.Text; }
			set
			{
				lbTitel.Text = value ?? "";
				lbTitel.Visible = lbTitel.Text.Length > 0;
			}
		}

		/// <summary>
		/// Das Bild als Bytes (wie in der Datenbank); null: kein Bild.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte[] ImageData
		{
			get { return imageData; }
			set
			{
				imageData = value;
				Image alt = bild.Image;
				bild.Image = null;
				if (alt != null)
					alt.Dispose();
				if (value != null && value.Length > 0)
				{
					try
					{
						using (MemoryStream ms = new MemoryStream(value))
						using (Image geladen = Image.FromStream(ms))
							bild.Image = new Bitmap(geladen);
					}
					catch (ArgumentException)
					{
						// keine Bilddaten
					}
				}
			}
		}

		/// <summary>
		/// Geschützt: das Bild lässt sich nicht ändern.
		/// </summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set { geschützt = value; }
		}

		/// <summary>
		/// Ein geladenes Bild auf Maxbreite/Maxhöhe verkleinern.
		/// </summary>
		[DefaultValue(false)]
		public bool Größeändern
		{
			get { return größeÄndern; }
			set { größeÄndern = value; }
		}

		[DefaultValue(800)]
		public int Maxbreite
		{
			get { return maxBreite; }
			set { maxBreite = value; }
		}

		[DefaultValue(600)]
		public int Maxhöhe
		{
			get { return maxHöhe; }
			set { maxHöhe = value; }
		}

		/// <summary>
		/// Das Bild mittig in Originalgröße zeigen statt es einzupassen.
		/// </summary>
		[DefaultValue(false)]
		public bool Zentrieren
		{
			get { return zentrieren; }
			set
			{
				zentrieren = value;
				bild.SizeMode = value ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Zoom;
			}
		}

		private void BildLaden()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = Texte.T("Bilder") + "|*.png;*.jpg;*.jpeg;*.bmp;*.gif|" + Texte.T("Alle Dateien") + "|*.*";
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return;
				try
				{
					using (Image geladen = Image.FromFile(dialog.FileName))
					{
						Image gespeichert = größeÄndern ? Verkleinern(geladen) : new Bitmap(geladen);
						using (gespeichert)
						using (MemoryStream ms = new MemoryStream())
						{
							gespeichert.Save(ms, ImageFormat.Png);
							ImageData = ms.ToArray();
						}
					}
					OnContentChanged();
				}
				catch (Exception ex)
				{
					MessageBox.Show(FindForm(), Texte.T("Das Bild kann nicht geladen werden.") + "\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private Image Verkleinern(Image original)
		{
			double faktor = 1.0;
			if (maxBreite > 0 && original.Width > maxBreite)
				faktor = Math.Min(faktor, (double)maxBreite / original.Width);
			if (maxHöhe > 0 && original.Height > maxHöhe)
				faktor = Math.Min(faktor, (double)maxHöhe / original.Height);
			int breite = Math.Max(1, (int)(original.Width * faktor));
			int höhe = Math.Max(1, (int)(original.Height * faktor));
			Bitmap neu = new Bitmap(breite, höhe);
			using (Graphics g = Graphics.FromImage(neu))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(original, 0, 0, breite, höhe);
			}
			return neu;
		}

		protected virtual void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (bild.Image != null)
					bild.Image.Dispose();
				menü.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
