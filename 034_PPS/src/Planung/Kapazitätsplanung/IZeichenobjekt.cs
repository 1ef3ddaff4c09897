/*
 * Objects that draw themselves at a given position with Graphics.
 */
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// IZeichenobjekt
	/// </summary>
	public interface IZeichenobjekt
	{
		void Draw(Graphics g, int x, int y);
	}
}
