// Stand-in for CrystalDecisions.Windows.Forms, the viewer control of the Crystal Reports .NET engine (a report
// renderer no registry serves): a plain Windows Forms control that lists the data handed to a stand-in
// ReportDocument as text pages, with paging, printing and export to a file.
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
	/// <summary>
	/// Berichtsansicht für einen ReportDocument: eine Seite, Blättern, Drucken, Export.
	/// </summary>
	public class CrystalReportViewer : Control
	{
		private object reportSource;
		private BerichtSeiten seiten;
		private int seite = 1;
		private int seitenzahl = 1;

		public CrystalReportViewer()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.AppWorkspace;
		}

		/// <summary>Der angezeigte Bericht: ein ReportDocument oder der Pfad einer Berichtsdatei.</summary>
		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				if (value is string)
				{
					ReportDocument rd = new ReportDocument();
					rd.Load((string)value);
					value = rd;
				}
				reportSource = value;
				RefreshReport();
			}
		}

		private ReportDocument Bericht
		{
			get { return reportSource as ReportDocument; }
		}

		public void RefreshReport()
		{
			seiten = Bericht == null ? null : new BerichtSeiten(Bericht.AktuellerInhalt());
			seitenzahl = seiten == null ? 1 : seiten.SeitenzahlA4();
			seite = 1;
			Invalidate();
		}

		public int GetCurrentPageNumber()
		{
			return seite;
		}

		public void ShowNthPage(int pageNumber)
		{
			seite = Math.Max(1, Math.Min(seitenzahl, pageNumber));
			Invalidate();
		}

		public void ShowFirstPage()
		{
			ShowNthPage(1);
		}

		public void ShowLastPage()
		{
			ShowNthPage(seitenzahl);
		}

		public void ShowNextPage()
		{
			ShowNthPage(seite + 1);
		}

		public void ShowPreviousPage()
		{
			ShowNthPage(seite - 1);
		}

		/// <summary>Druckt den Bericht auf dem Drucker seiner Druckoptionen.</summary>
		public void PrintReport()
		{
			if (Bericht != null)
				Bericht.PrintToPrinter(1, true, 0, 0);
		}

		/// <summary>Fragt nach einer Datei und exportiert den Bericht dorthin (PDF, Excel, Text).</summary>
		public void ExportReport()
		{
			if (Bericht == null)
				return;
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "PDF (*.pdf)|*.pdf|Excel (*.xls)|*.xls|Text (*.txt)|*.txt";
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				ExportFormatType format = dlg.FilterIndex == 1 ? ExportFormatType.PortableDocFormat : dlg.FilterIndex == 2 ? ExportFormatType.Excel : ExportFormatType.Text;
				Bericht.ExportToDisk(format, dlg.FileName);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			const float breite = 827f, hoehe = 1169f;
			float faktor = Math.Min((ClientSize.Width - 20) / breite, (ClientSize.Height - 20) / hoehe);
			if (faktor <= 0)
				return;
			e.Graphics.TranslateTransform(10, 10);
			e.Graphics.ScaleTransform(faktor, faktor);
			e.Graphics.FillRectangle(Brushes.White, 0, 0, breite, hoehe);
			e.Graphics.DrawRectangle(Pens.Gray, 0, 0, breite, hoehe);
			if (seiten != null)
				seiten.Zeichne(e.Graphics, new Rectangle(100, 100, (int)breite - 200, (int)hoehe - 200), seite);
		}
	}
}
