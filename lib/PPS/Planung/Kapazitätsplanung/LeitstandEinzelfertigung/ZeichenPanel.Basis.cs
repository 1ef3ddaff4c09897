using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Die Namen, unter denen die Zeichenfläche des Leitstands die Teile ihrer Grundfläche (BasePlantafel) nennt:
	/// Plantafel (Draw), Zeitleiste (Zeiten), Ressourcenspalte (Übersicht), Ecke und der angezeigte Zeitraum.
	/// </summary>
	public partial class ZeichenPanel
	{
		protected Panel panelDraw { get { return panelTafel; } }
		protected Panel panelRessourcen { get { return panelRessource; } }
		protected Panel panelObereEcke { get { return panelEcke; } }
		protected Image imageDraw { get { return imageTafel; } }
		protected Graphics graphicsDraw { get { return graphicsTafel; } }
		protected Image imageZeiten { get { return imageZeit; } }
		protected Graphics graphicsZeiten { get { return graphicsZeit; } }
		protected Image imageÜbersicht { get { return imageRessource; } }
		protected Graphics graphicsÜbersicht { get { return graphicsRessource; } }

		protected DateTime anzeigeVonLokal
		{
			get { return AnzeigeVonLokal; }
			set { AnzeigeVonLokal = value; }
		}

		protected DateTime anzeigeBisLokal
		{
			get { return AnzeigeBisLokal; }
			set { AnzeigeBisLokal = value; }
		}

		public DateTime AnzeigeVonUTC
		{
			get { return AnzeigeVonLokal.ToUniversalTime(); }
		}

		public DateTime AnzeigeBisUTC
		{
			get { return AnzeigeBisLokal.ToUniversalTime(); }
		}
	}
}
