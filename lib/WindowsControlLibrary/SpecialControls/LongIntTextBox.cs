using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Eingabefeld für große ganze Zahlen (long): typisierter Wert, Grenzen, Format in der Kultur des Benutzers.
	/// </summary>
	public class LongIntTextBox : FenvitoTextBox, IValidatableControl
	{
		private long minValue = long.MinValue;
		private long maxValue = long.MaxValue;
		private string format;
		private ErrorProvider errorProvider;

		public LongIntTextBox()
		{
			TextAlign = HorizontalAlignment.Right;
			base.Text = FormatWert(0);
		}

		/// <summary>
		/// Der eingegebene Wert. Ein leeres oder nicht lesbares Feld liefert 0.
		/// Beim Setzen wird der Wert auf MinValue/MaxValue begrenzt.
		/// </summary>
		[DefaultValue(0)]
		public long Value
		{
			get
			{
				long wert;
				if (ZahlenEingabe.TryParseLong(Text, out wert) && wert >= long.MinValue && wert <= long.MaxValue)
					return wert;
				return 0;
			}
			set
			{
				long wert = value;
				if (wert < minValue) wert = minValue;
				if (wert > maxValue) wert = maxValue;
				Text = FormatWert(wert);
			}
		}

		public long MinValue
		{
			get { return minValue; }
			set { minValue = value; }
		}

		public long MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; }
		}

		/// <summary>
		/// Zahlenformat wie bei ToString, z.B. "n0"; leer/null: ohne Tausendertrenner.
		/// </summary>
		[DefaultValue(null)]
		public string Format
		{
			get { return format; }
			set
			{
				format = value;
				long wert;
				if (ZahlenEingabe.TryParseLong(Text, out wert))
					base.Text = FormatWert(wert);
			}
		}

		/// <summary>
		/// Das Steuerelement, an dem Eingabefehler angezeigt werden (Standard: das Formular).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContainerControl ErrorProviderHost
		{
			get { return errorProvider != null ? errorProvider.ContainerControl : null; }
			set { HoleErrorProvider().ContainerControl = value; }
		}

		/// <summary>
		/// Prüft die Eingabe (ganze Zahl innerhalb der Grenzen), zeigt einen Fehler am Feld an und
		/// formatiert bei gültiger Eingabe den Text neu. Ein leeres Feld gilt als 0.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			string fehler = null;
			long wert = 0;
			string text = Text.Trim();
			if (text.Length > 0 && !ZahlenEingabe.TryParseLong(text, out wert))
				fehler = Sprachtools.Translate("Bitte geben Sie eine ganze Zahl ein.");
			else if (wert < minValue || wert > maxValue)
				fehler = Sprachtools.Translate("Der Wert muss zwischen {0} und {1} liegen.", FormatWert(minValue), FormatWert(maxValue));
			if (fehler != null)
			{
				HoleErrorProvider().SetError(this, fehler);
				return false;
			}
			if (errorProvider != null)
				errorProvider.SetError(this, "");
			if (text.Length > 0)
			{
				string neu = FormatWert(wert);
				if (neu != Text)
					base.Text = neu;
			}
			return true;
		}

		private string FormatWert(long wert)
		{
			return ZahlenEingabe.FormatGanzzahl(wert, format);
		}

		private ErrorProvider HoleErrorProvider()
		{
			if (errorProvider == null)
			{
				errorProvider = new ErrorProvider();
				errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			}
			return errorProvider;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!ReadOnly && !ZahlenEingabe.IstZulaessig(e.KeyChar, false))
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (!ReadOnly && Enabled)
				ValidateAndAcceptChanges();
			base.OnValidating(e);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (!ReadOnly)
				SelectAll();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && errorProvider != null)
			{
				errorProvider.Dispose();
				errorProvider = null;
			}
			base.Dispose(disposing);
		}
	}
}
