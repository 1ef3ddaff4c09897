using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Eingabefeld für E-Mail-Adressen: prüft beim Verlassen die Form der Adresse und öffnet mit
	/// Doppelklick das Mailprogramm.
	/// </summary>
	public class EMailTextBox : FenvitoTextBox, IValidatableControl
	{
		private static readonly Regex adresse = new Regex(@"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$", RegexOptions.Compiled);
		private readonly ErrorProvider errorProvider = new ErrorProvider();

		public EMailTextBox()
		{
			errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
		}

		/// <summary>
		/// Ob der Text eine E-Mail-Adresse ist (mehrere durch ';' getrennt); leer gilt als gültig.
		/// </summary>
		[Browsable(false)]
		public bool IstGültig
		{
			get
			{
				string text = Text.Trim();
				if (text.Length == 0)
					return true;
				foreach (string teil in text.Split(';'))
					if (teil.Trim().Length > 0 && !adresse.IsMatch(teil.Trim()))
						return false;
				return true;
			}
		}

		public bool ValidateAndAcceptChanges()
		{
			if (!IstGültig)
			{
				errorProvider.SetError(this, Texte.T("Bitte geben Sie eine gültige E-Mail-Adresse ein."));
				return false;
			}
			errorProvider.SetError(this, "");
			string getrimmt = Text.Trim();
			if (getrimmt != Text)
				Text = getrimmt;
			return true;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (!ReadOnly && Enabled)
				ValidateAndAcceptChanges();
			base.OnValidating(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (Text.Trim().Length > 0 && IstGültig)
			{
				try
				{
					Process.Start("mailto:" + Text.Trim());
				}
				catch (Exception)
				{
					// kein Mailprogramm eingerichtet
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				errorProvider.Dispose();
			base.Dispose(disposing);
		}
	}
}
