using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;

namespace WindowsControlLibrary.Customizing
{
	/// <summary>
	/// Knopf neben einer Telefonnummer: ein Klick wählt die Nummer aus Vorwahl (VorwahlControl)
	/// und Rufnummer (NachwahlControl) über das Telefonieprogramm des Systems ("tel:"-Verweis).
	/// </summary>
	public class ZephirCallButton : Button
	{
		private Control vorwahlControl;
		private Control nachwahlControl;

		public ZephirCallButton()
		{
			// eigener Wert: das Bild des Knopfs fehlt
			Text = SpecialControls.Texte.T("Anrufen");
		}

		/// <summary>
		/// Das Feld mit der Vorwahl.
		/// </summary>
		[DefaultValue(null)]
		public Control VorwahlControl
		{
			get { return vorwahlControl; }
			set { vorwahlControl = value; }
		}

		/// <summary>
		/// Das Feld mit der Rufnummer.
		/// </summary>
		[DefaultValue(null)]
		public Control NachwahlControl
		{
			get { return nachwahlControl; }
			set { nachwahlControl = value; }
		}

		/// <summary>
		/// Die zu wählende Nummer: Ziffern von Vorwahl und Rufnummer, ein führendes "+" bleibt.
		/// </summary>
		[Browsable(false)]
		public string Rufnummer
		{
			get
			{
				string roh = (vorwahlControl == null ? "" : vorwahlControl.Text) + (nachwahlControl == null ? "" : nachwahlControl.Text);
				StringBuilder sb = new StringBuilder();
				foreach (char c in roh.Trim())
				{
					if (char.IsDigit(c) || (c == '+' && sb.Length == 0))
						sb.Append(c);
				}
				return sb.ToString();
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			string nummer = Rufnummer;
			if (nummer.Length == 0)
				return;
			try
			{
				Process.Start(new ProcessStartInfo("tel:" + nummer) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
	}
}
