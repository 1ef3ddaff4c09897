using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Terminal.WaWi2
{
	public partial class EntnahmeDialog
	{
		/// <summary>
		/// Der Entnahmedialog des Handhelds für eine Bildschirmbreite, wie EinlagernDialog: auf schmalen Geräten
		/// (460 bis 500 Pixel) mit 24-Pixel-Schrift.
		/// </summary>
		public EntnahmeDialog(int ScreenWidth)
		{
			this.InitializeComponent();
			// nur für den VS-Designer beschützen gegen "Object reference not set ..."
			if (User.Current != null)
			{
				this.screenWidth = ScreenWidth;
				if (this.screenWidth <= 500 && this.screenWidth >= 460)
				{
					this.fontSize = 24.0F;
					this.Font = new Font("Arial", fontSize, GraphicsUnit.Pixel);
				}
				else
					this.fontSize = this.Font.Size;
				fettFont = new Font(this.Font, FontStyle.Bold);
				Sprachtools.ControlÜbersetzen(this);
			}
		}
	}
}
