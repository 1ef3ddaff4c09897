using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Kleiner Knopf mit "i", der zusätzliche Informationen zu einem Feld öffnet.
	/// </summary>
	public class ZephirInfoButton : Button
	{
		public ZephirInfoButton()
		{
			Text = "i";
			Font = new Font("Times New Roman", 9f, FontStyle.Bold | FontStyle.Italic);
			ForeColor = Color.FromArgb(0, 70, 160);
			Size = new Size(21, 21);
			UseVisualStyleBackColor = true;
		}

		/// <summary>Geschützt (Maske ohne Datensatz): der Knopf ist gesperrt.</summary>
		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
