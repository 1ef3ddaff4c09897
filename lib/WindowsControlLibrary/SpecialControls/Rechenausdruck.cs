using System;
using System.Globalization;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Rechnet einfache Ausdrücke mit + - * / und Klammern aus (Zahlen in der Kultur des Benutzers).
	/// </summary>
	internal static class Rechenausdruck
	{
		internal static bool Berechnen(string ausdruck, CultureInfo kultur, out decimal ergebnis)
		{
			ergebnis = 0m;
			if (ausdruck == null)
				return false;
			Leser leser = new Leser(ausdruck, kultur);
			try
			{
				ergebnis = leser.Summe();
				leser.Leerzeichen();
				return leser.AmEnde;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (DivideByZeroException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		private sealed class Leser
		{
			private readonly string text;
			private readonly CultureInfo kultur;
			private int pos;

			internal Leser(string text, CultureInfo kultur)
			{
				this.text = text;
				this.kultur = kultur;
			}

			internal bool AmEnde
			{
				get { return pos >= text.Length; }
			}

			internal void Leerzeichen()
			{
				while (pos < text.Length && char.IsWhiteSpace(text[pos]))
					pos++;
			}

			internal decimal Summe()
			{
				decimal wert = Produkt();
				while (true)
				{
					Leerzeichen();
					if (AmEnde)
						return wert;
					char op = text[pos];
					if (op != '+' && op != '-')
						return wert;
					pos++;
					decimal rechts = Produkt();
					wert = op == '+' ? wert + rechts : wert - rechts;
				}
			}

			private decimal Produkt()
			{
				decimal wert = Faktor();
				while (true)
				{
					Leerzeichen();
					if (AmEnde)
						return wert;
					char op = text[pos];
					if (op != '*' && op != '/' && op != 'x' && op != ':')
						return wert;
					pos++;
					decimal rechts = Faktor();
					wert = op == '/' || op == ':' ? wert / rechts : wert * rechts;
				}
			}

			private decimal Faktor()
			{
				Leerzeichen();
				if (AmEnde)
					throw new FormatException();
				char c = text[pos];
				if (c == '-')
				{
					pos++;
					return -Faktor();
				}
				if (c == '+')
				{
					pos++;
					return Faktor();
				}
				if (c == '(')
				{
					pos++;
					decimal wert = Summe();
					Leerzeichen();
					if (AmEnde || text[pos] != ')')
						throw new FormatException();
					pos++;
					return wert;
				}
				int start = pos;
				string dezimal = kultur.NumberFormat.NumberDecimalSeparator;
				string gruppe = kultur.NumberFormat.NumberGroupSeparator;
				while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == ',' || text[pos] == '.' || gruppe.IndexOf(text[pos]) >= 0 || dezimal.IndexOf(text[pos]) >= 0))
					pos++;
				if (start == pos)
					throw new FormatException();
				return decimal.Parse(text.Substring(start, pos - start), NumberStyles.Number, kultur);
			}
		}
	}
}
