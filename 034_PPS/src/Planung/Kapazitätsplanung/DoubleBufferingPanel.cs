/*
 * Panel that paints only itself, through an off-screen buffer inside WM_PAINT, so redraws flicker
 * less.
 */
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung
{
	public class DoubleBufferingPanel: Panel
	{
		public DoubleBufferingPanel(): base()
		{
			this.SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,true);
			this.UpdateStyles();
		}
	}
}
