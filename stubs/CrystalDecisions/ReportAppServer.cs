// Stand-in for CrystalDecisions.ReportAppServer.ReportDefModel (the layout model inside the Crystal Reports
// engine). Only the two geometry interfaces the form code reaches through the report objects.
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
	/// <summary>Lage und Größe eines Zeichenobjekts in Twips.</summary>
	public interface ISCRDrawingObject
	{
		int Left { get; set; }
		int Top { get; set; }
		int Right { get; set; }
		int Bottom { get; set; }
		int Width { get; set; }
		int Height { get; set; }
	}

	/// <summary>Rahmen mit abgerundeten Ecken.</summary>
	public interface ISCRBoxObject : ISCRDrawingObject
	{
		int CornerEllipseWidth { get; set; }
		int CornerEllipseHeight { get; set; }
	}
}
