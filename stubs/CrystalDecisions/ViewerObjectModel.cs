// Stand-in for CrystalDecisions.CrystalReports.ViewerObjectModel and EPFPageObjectFactory, the page object
// model of the Crystal Reports engine (a report renderer no registry serves). A page is read from the page
// stream of the stand-in ReportDocument (its text lines): one section with one text object per line, placed
// in twips on an A4 page with 1 inch margins and 6 lines per inch.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using CrystalDecisions.CrystalReports.ViewerObjectModel;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.ViewerObjectModel
{
	/// <summary>Schrift eines Objekts.</summary>
	public class FontColor
	{
		public string FaceName { get; set; } = "Courier New";
		public int FontSize { get; set; } = 10;
		public int Weight { get; set; } = 400;
		public bool Italic { get; set; }
		public bool Underlined { get; set; }
		public Color Color { get; set; } = Color.Black;
	}

	/// <summary>Ein Objekt auf einer Seite; Lage in Twips relativ zum Bereich.</summary>
	public class ReportObjectInstance
	{
		public TwipPoint Offset { get; set; }
		public string Text { get; set; } = "";
		public FontColor FontColor { get; set; } = new FontColor();
	}

	/// <summary>Ein Bereich auf einer Seite mit seinen Objekten.</summary>
	public class SectionInstance
	{
		public TwipPoint OffsetInPage { get; set; }
		public List<ReportObjectInstance> ReportObjectInstances { get; } = new List<ReportObjectInstance>();
	}

	/// <summary>Eine Seite: Größe und Ränder in Twips, Bereiche.</summary>
	public class PageObject
	{
		public Size Size { get; set; }
		public Size PhysSize { get; set; }
		public PageMargins Margins { get; set; }
		public List<SectionInstance> SectionInstances { get; } = new List<SectionInstance>();
	}
}

namespace CrystalDecisions.CrystalReports.EPFPageObjectFactory
{
	/// <summary>Liest eine Seite aus dem Seitenstrom eines Berichts.</summary>
	public class PageObjectFactory
	{
		private const int Zeilenhoehe = 240;

		/// <summary>Die Seite, oder null wenn der Strom leer ist (hinter der letzten Seite).</summary>
		public PageObject GetPage(Stream page)
		{
			if (page == null)
				return null;
			List<string> zeilen = new List<string>();
			using (StreamReader r = new StreamReader(page, Encoding.UTF8))
			{
				string z;
				while ((z = r.ReadLine()) != null)
					zeilen.Add(z);
			}
			if (zeilen.Count == 0)
				return null;
			PageObject seite = new PageObject();
			seite.Size = new Size(11906, 16838);
			seite.PhysSize = seite.Size;
			seite.Margins = new PageMargins(1440, 1440, 1440, 1440);
			SectionInstance bereich = new SectionInstance();
			bereich.OffsetInPage = new TwipPoint(1440, 1440);
			for (int i = 0; i < zeilen.Count; i++)
			{
				ReportObjectInstance o = new ReportObjectInstance();
				o.Offset = new TwipPoint(0, i * Zeilenhoehe);
				o.Text = zeilen[i];
				bereich.ReportObjectInstances.Add(o);
			}
			seite.SectionInstances.Add(bereich);
			return seite;
		}
	}
}
