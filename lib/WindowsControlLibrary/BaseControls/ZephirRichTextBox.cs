using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The formatted text field of the program's masks (article texts, notes, descriptions): read-only while
	/// Protected, reports user edits through ContentChanged, can refuse pasted images (BilderNichtMöglich) and
	/// limit the stored size of its RTF (Maxspeicherplatz), and offers the pieces of a RtfPalette in its
	/// context menu.
	/// </summary>
	public partial class ZephirRichTextBox : RichTextBox, IProtectableControl, IContentchangeableControl, IEmptyableControl, IZephirControl
	{
		private bool isProtected = false;
		private bool protectedSperre = false;
		private bool bilderNichtMöglich = false;
		private long maxspeicherplatz = 0;
		private bool isBeschreibung = false;
		private RtfPalette palette = null;
		private int previousTextLenght = 0;
		private string letztesGültigesRtf = null;
		private bool formateWiederherstellen = false;

		public event EventHandler ContentChanged;

		public ZephirRichTextBox()
		{
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				this.isProtected = value;
				this.ReadOnly = this.Protected;
			}
		}

		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				this.protectedSperre = value;
				this.ReadOnly = this.Protected;
			}
		}

		/// <summary>
		/// When set, pasting images into the text is refused (only text and formats are taken).
		/// </summary>
		[DefaultValue(false)]
		public bool BilderNichtMöglich
		{
			get { return this.bilderNichtMöglich; }
			set { this.bilderNichtMöglich = value; }
		}

		/// <summary>
		/// Largest size of the stored RTF in bytes (0: no limit). A change that makes it larger is undone.
		/// </summary>
		[DefaultValue(0L)]
		public long Maxspeicherplatz
		{
			get { return this.maxspeicherplatz; }
			set { this.maxspeicherplatz = value; }
		}

		/// <summary>
		/// Marks the field as the description of a record (its first line is used as the short text).
		/// </summary>
		[DefaultValue(false)]
		public bool IsBeschreibung
		{
			get { return this.isBeschreibung; }
			set { this.isBeschreibung = value; }
		}

		[DefaultValue(null)]
		public RtfPalette Palette
		{
			get { return this.palette; }
			set
			{
				this.palette = value;
				this.PaletteMenüAufbauen();
			}
		}

		/// <summary>
		/// Length of the text before the last change.
		/// </summary>
		[Browsable(false)]
		public int PreviousTextLenght
		{
			get { return this.previousTextLenght; }
			set { this.previousTextLenght = value; }
		}

		/// <summary>
		/// Sets the font family of the selection, keeping size and style.
		/// </summary>
		[Browsable(false)]
		public string SelectionFontName
		{
			get { return this.SelectionFont != null ? this.SelectionFont.FontFamily.Name : this.Font.FontFamily.Name; }
			set
			{
				Font alt = this.SelectionFont ?? this.Font;
				this.SelectionFont = this.CreateFont(new FontFamily(value), alt.Size, alt.Style);
			}
		}

		/// <summary>
		/// The text as RTF; null gives an empty text, as in .NET (Mono's RichTextBox refuses null).
		/// </summary>
		[Browsable(false)]
		public new string Rtf
		{
			get { return base.Rtf; }
			set { base.Rtf = value ?? ""; }
		}

		public bool IsEmpty
		{
			get { return this.Text.Trim().Length == 0; }
		}

		public void Empty()
		{
			this.Clear();
		}

		/// <summary>
		/// A font of the family with the size and style; where the family lacks the style, the nearest it has.
		/// </summary>
		public Font CreateFont(FontFamily Family, float Size, FontStyle Style)
		{
			if (Family.IsStyleAvailable(Style))
				return new Font(Family, Size, Style);
			foreach (FontStyle s in new[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
				if (Family.IsStyleAvailable(s))
					return new Font(Family, Size, s | (Style & (FontStyle.Underline | FontStyle.Strikeout)));
			return new Font(FontFamily.GenericSansSerif, Size, Style);
		}

		/// <summary>
		/// Inserts plain text at the caret, in the format of the text around it.
		/// </summary>
		public void InsertUnformatedText(string Text)
		{
			if (this.ReadOnly)
				return;
			this.SelectedText = Text ?? "";
		}

		public void RichTextBox_ToggleBold(object sender, EventArgs e)
		{
			this.ToggleStyle(FontStyle.Bold);
		}

		public void RichTextBox_ToggleItalic(object sender, EventArgs e)
		{
			this.ToggleStyle(FontStyle.Italic);
		}

		public void RichTextBox_ToggleUnderline(object sender, EventArgs e)
		{
			this.ToggleStyle(FontStyle.Underline);
		}

		public void RichTextBox_ToggleStrikeOut(object sender, EventArgs e)
		{
			this.ToggleStyle(FontStyle.Strikeout);
		}

		private void ToggleStyle(FontStyle Style)
		{
			if (this.ReadOnly)
				return;
			Font f = this.SelectionFont ?? this.Font;
			this.SelectionFont = this.CreateFont(f.FontFamily, f.Size, f.Style ^ Style);
			this.OnContentChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Takes the palette's entries out of the context menu (and drops the palette).
		/// </summary>
		public void miPaletteEntfernen()
		{
			this.palette = null;
			this.PaletteMenüAufbauen();
		}

		private void PaletteMenüAufbauen()
		{
			if (this.palette == null || this.palette.Einträge.Count == 0)
			{
				if (this.ContextMenuStrip != null && (string)this.ContextMenuStrip.Tag == "RtfPalette")
				{
					this.ContextMenuStrip.Dispose();
					this.ContextMenuStrip = null;
				}
				return;
			}
			ContextMenuStrip menü = new ContextMenuStrip();
			menü.Tag = "RtfPalette";
			foreach (var eintrag in this.palette.Einträge)
			{
				string rtf = eintrag.Value;
				menü.Items.Add(eintrag.Key, null, delegate
				{
					if (this.ReadOnly)
						return;
					if (rtf != null && rtf.StartsWith(@"{\rtf"))
						this.SelectedRtf = rtf;
					else
						this.SelectedText = rtf ?? "";
				});
			}
			this.ContextMenuStrip = menü;
		}

		protected void OnContentChanged()
		{
			this.OnContentChanged(EventArgs.Empty);
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			if (this.ContentChanged != null)
				this.ContentChanged(this, e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (this.formateWiederherstellen)
				return;
			if (this.maxspeicherplatz > 0 && this.letztesGültigesRtf != null
				&& Encoding.UTF8.GetByteCount(this.Rtf) > this.maxspeicherplatz)
			{
				int pos = Math.Max(0, this.SelectionStart - 1);
				this.Rtf = this.letztesGültigesRtf;
				this.SelectionStart = Math.Min(pos, this.TextLength);
				return;
			}
			this.letztesGültigesRtf = this.Rtf;
			base.OnTextChanged(e);
			if (this.Focused && !this.ReadOnly)
				this.OnContentChanged(EventArgs.Empty);
			this.previousTextLenght = this.TextLength;
		}

		/// <summary>
		/// Text set before the field is shown keeps its formats (Mono lays a font or colour set before the
		/// handle over the whole text when it makes the handle); the caret stays at the start, no change is reported.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			string rtf = this.TextLength > 0 ? this.Rtf : null;
			base.OnHandleCreated(e);
			if (rtf == null || this.Rtf == rtf)
				return;
			this.formateWiederherstellen = true;
			this.Rtf = rtf;
			this.Select(0, 0);
			this.formateWiederherstellen = false;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (this.bilderNichtMöglich && (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)))
			{
				if (!this.ReadOnly)
				{
					if (Clipboard.ContainsText(TextDataFormat.Rtf))
						this.SelectedRtf = Clipboard.GetText(TextDataFormat.Rtf);
					else if (Clipboard.ContainsText())
						this.SelectedText = Clipboard.GetText();
				}
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
