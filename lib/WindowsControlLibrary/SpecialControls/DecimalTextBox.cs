using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Eingabefeld für Dezimalzahlen: typisierter Wert, Grenzen (MinValue/MaxValue), Anzeigeformat
	/// (z.B. "n2") in der Kultur des Benutzers. Beim Verlassen wird die Eingabe geprüft und
	/// formatiert, ein Wert außerhalb der Grenzen wird abgewiesen; Tasten, die in keiner Zahl vorkommen, werden verworfen.
	/// </summary>
	public class DecimalTextBox : FenvitoTextBox, IValidatableControl
	{
		private decimal minValue = decimal.MinValue;
		private decimal maxValue = decimal.MaxValue;
		private string format = "n2";
		private bool allowEmpty = true;
		private bool allowZero = true;
		private bool leererWert;
		private bool betreten;
		private ErrorProvider errorProvider;

		public DecimalTextBox()
		{
			TextAlign = HorizontalAlignment.Right;
			base.Text = FormatWert(0m);
		}

		/// <summary>
		/// Der eingegebene Wert. Ein leeres oder nicht lesbares Feld liefert 0.
		/// Beim Setzen wird der Wert auf MinValue/MaxValue begrenzt und formatiert angezeigt.
		/// </summary>
		[DefaultValue(typeof(decimal), "0")]
		public decimal Value
		{
			get
			{
				decimal wert;
				if (ZahlenEingabe.TryParseDecimal(Text, out wert))
					return wert;
				return 0m;
			}
			set
			{
				decimal wert = value;
				if (wert < minValue) wert = minValue;
				if (wert > maxValue) wert = maxValue;
				Text = FormatWert(wert);
			}
		}

		public decimal MinValue
		{
			get { return minValue; }
			set { minValue = value; }
		}

		public decimal MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; }
		}

		/// <summary>
		/// Zahlenformat wie bei decimal.ToString, z.B. "n2", "F3"; leer bedeutet "n2".
		/// </summary>
		[DefaultValue("n2")]
		public string Format
		{
			get { return format; }
			set
			{
				format = value;
				decimal wert;
				if (ZahlenEingabe.TryParseDecimal(Text, out wert))
					base.Text = FormatWert(wert);
			}
		}

		/// <summary>
		/// false: ein leeres Feld gilt bei der Prüfung als Fehler.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get { return allowEmpty; }
			set { allowEmpty = value; }
		}

		/// <summary>
		/// false: der Wert 0 gilt bei der Prüfung als Fehler.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowZero
		{
			get { return allowZero; }
			set { allowZero = value; }
		}

		/// <summary>
		/// true: ein leeres Feld bleibt leer (wird nicht zu 0 formatiert), z.B. für offene Bis-Grenzen.
		/// </summary>
		[DefaultValue(false)]
		public bool leererValue
		{
			get { return leererWert; }
			set
			{
				leererWert = value;
				if (leererWert && Value == 0m)
					base.Text = "";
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
		/// Prüft die Eingabe (Zahl, Grenzen, leer, 0), zeigt einen Fehler am Feld an und formatiert
		/// bei gültiger Eingabe den Text neu. Liefert, ob die Eingabe gültig ist.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			string fehler = Pruefen();
			SetzeFehler(fehler);
			if (fehler != null)
				return false;
			if (Text.Trim().Length == 0 && leererWert)
				return true;
			string neu = FormatWert(Value);
			if (neu != Text)
				base.Text = neu;
			return true;
		}

		private string Pruefen()
		{
			string text = Text.Trim();
			if (text.Length == 0)
			{
				if (leererWert || allowEmpty)
					return null;
				return Sprachtools.Translate("Bitte geben Sie einen Wert ein.");
			}
			decimal wert;
			if (!ZahlenEingabe.TryParseDecimal(text, out wert))
			{
				if (leererWert)
					return null;
				return Sprachtools.Translate("Bitte geben Sie eine gültige Zahl ein.");
			}
			if (wert < minValue || wert > maxValue)
				return Sprachtools.Translate("Der Wert muss zwischen {0} und {1} liegen.", FormatWert(minValue), FormatWert(maxValue));
			if (wert == 0m && !allowZero)
				return Sprachtools.Translate("Der Wert darf nicht 0 sein.");
			return null;
		}

		private string FormatWert(decimal wert)
		{
			string f = string.IsNullOrEmpty(format) ? "n2" : format;
			try
			{
				return wert.ToString(f, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return wert.ToString("n2", CultureInfo.CurrentCulture);
			}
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

		private void SetzeFehler(string fehler)
		{
			if (fehler == null)
			{
				if (errorProvider != null)
					errorProvider.SetError(this, "");
				return;
			}
			HoleErrorProvider().SetError(this, fehler);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!ReadOnly && !ZahlenEingabe.IstZulaessig(e.KeyChar, true))
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			// a value outside MinValue/MaxValue is refused: the user stays in the field (the dialogs read the value on OK)
			decimal wert;
			if (!ReadOnly && Enabled && !ValidateAndAcceptChanges() && ZahlenEingabe.TryParseDecimal(Text, out wert) && (wert < minValue || wert > maxValue))
				e.Cancel = true;
			base.OnValidating(e);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (!ReadOnly)
				SelectAll();
			betreten = true;
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp(mevent);
			// the click that entered the field put the cursor where it hit: the input replaces the whole value
			if (betreten && !ReadOnly && SelectionLength == 0)
				SelectAll();
			betreten = false;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// entered from the keyboard (Tab) or typed into: clicks put the cursor
			betreten = false;
			base.OnKeyUp(e);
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
