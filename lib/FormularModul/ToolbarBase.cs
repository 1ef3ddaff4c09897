using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using WindowsControlLibrary.Globalization;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace FormularModul
{
	/// <summary>
	/// Die Werkzeugleiste der Formularansicht mit dem Viewer darunter: Drucken, Faxen, E-Mail (PDF),
	/// Export, Druckereinstellung, Blättern, Zoom, Warnungen und Schließen. Der Viewer und der Kernel
	/// kommen über Init (IKernel.CreateViewer). Jeder Klick wird als CR_TS_Click (ToolStrip-Name, z.B.
	/// "tsDrucken") und als CR_TB_Click (Tag "tbDrucken") an das Formular weitergereicht; Drucken und
	/// Faxen führt das Formular selbst aus, nur wenn keines zuhört, druckt die Leiste über den Kernel.
	/// </summary>
	public partial class ToolbarBase : UserControl, ICR_Toolbar
	{
		private ToolStrip toolStrip1;
		private ToolStripButton tsDrucken, tsFax, tsEMail, tsExport, tsRptExport, tsDruckereinstellung;
		private ToolStripButton tsErste, tsZurück, tsWeiter, tsLetzte;
		private ToolStripLabel tsSeite;
		private ToolStripComboBox tsZoom;
		private ToolStripButton tsLaden, tsInfo, tsWarnung, tsExit;
		private Panel pnlViewer;

		private Control viewerControl;
		private ICrystalViewer viewer;
		private IKernel kbase;

		private ReportDocumentHolder document;
		private ReportDocumentHolder rdh4Export;
		private Benutzerverwaltung.User user;
		private ArrayList docParams;
		private string formCodes;
		private Fenvito.Mailing.MailMessage emailHeader;
		private int formID;
		private DateTime formDate;
		private string parameter;
		private bool ausgedruckt;
		private bool nurAnsichtMöglich;
		private bool autoZoom;
		private short zoom = 100;

		public event ToolStripItemClickedEventHandler CR_TS_Click;
		public event ToolBarButtonEventHandler CR_TB_Click;
		public event ChangeFocus ChangeFocus;

		public ToolbarBase()
		{
			InitializeComponent();
		}

		private ToolStripButton Knopf(string name, string text)
		{
			ToolStripButton b = new ToolStripButton(Sprachtools.Translate(text));
			b.Name = name;
			b.DisplayStyle = ToolStripItemDisplayStyle.Text;
			toolStrip1.Items.Add(b);
			return b;
		}

		private void InitializeComponent()
		{
			toolStrip1 = new ToolStrip();
			toolStrip1.Name = "toolStrip1";
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.Dock = DockStyle.Top;
			tsDrucken = Knopf("tsDrucken", "Drucken");
			tsFax = Knopf("tsFax", "Fax");
			tsEMail = Knopf("tsEMail", "E-Mail");
			tsExport = Knopf("tsExport", "Export");
			tsRptExport = Knopf("tsRptExport", "RPT-Export");
			tsRptExport.Visible = false;
			tsDruckereinstellung = Knopf("tsDruckereinstellung", "Drucker einrichten");
			toolStrip1.Items.Add(new ToolStripSeparator());
			tsErste = Knopf("tsErste", "|<");
			tsZurück = Knopf("tsZurück", "<");
			tsSeite = new ToolStripLabel("0 / 0");
			tsSeite.Name = "tsSeite";
			toolStrip1.Items.Add(tsSeite);
			tsWeiter = Knopf("tsWeiter", ">");
			tsLetzte = Knopf("tsLetzte", ">|");
			toolStrip1.Items.Add(new ToolStripSeparator());
			tsZoom = new ToolStripComboBox("tsZoom");
			tsZoom.DropDownStyle = ComboBoxStyle.DropDownList;
			tsZoom.Items.AddRange(new object[] { "25", "50", "75", "100", "150", "200", "400" });
			tsZoom.SelectedIndexChanged += new EventHandler(tsZoom_SelectedIndexChanged);
			toolStrip1.Items.Add(tsZoom);
			toolStrip1.Items.Add(new ToolStripSeparator());
			tsLaden = Knopf("tsLaden", "Laden");
			tsInfo = Knopf("tsInfo", "Info");
			tsWarnung = Knopf("tsWarnung", "Warnungen");
			tsWarnung.Visible = false;
			tsExit = Knopf("tsExit", "Schließen");
			toolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(toolStrip1_ItemClicked);

			pnlViewer = new Panel();
			pnlViewer.Name = "pnlViewer";
			pnlViewer.Dock = DockStyle.Fill;

			Controls.Add(pnlViewer);
			Controls.Add(toolStrip1);
			Name = "ToolbarBase";
			Size = new Size(600, 400);
			KnöpfeAnpassen();
		}

		/// <summary>
		/// Übernimmt den Viewer (aus IKernel.CreateViewer) und den Kernel, mit dem gedruckt und
		/// exportiert wird.
		/// </summary>
		public void Init(Control Viewer, IKernel Kernel)
		{
			kbase = Kernel;
			if (viewerControl != null)
			{
				pnlViewer.Controls.Remove(viewerControl);
				viewerControl.Dispose();
			}
			viewerControl = Viewer;
			viewer = Viewer as ICrystalViewer;
			if (viewerControl != null)
			{
				viewerControl.Dock = DockStyle.Fill;
				pnlViewer.Controls.Add(viewerControl);
			}
			if (viewer != null)
			{
				viewer.ChangeFocus_EH += new ChangeFocus(viewer_ChangeFocus);
				viewer.Navigate_EH += new CRViewerEvents_Navigate(viewer_Navigate);
				viewer.LastPageKnown_EH += new CRViewerEvents_LastPageKnown(viewer_LastPageKnown);
				viewer.ZoomLevel = zoom;
			}
			KnöpfeAnpassen();
		}

		#region Viewer-Ereignisse
		private void viewer_ChangeFocus(EventArgs e)
		{
			if (ChangeFocus != null)
				ChangeFocus(e);
		}

		private void viewer_Navigate(NavigateEventArgs e)
		{
			SeiteAnzeigen();
		}

		private void viewer_LastPageKnown(EventArgs e)
		{
			SeiteAnzeigen();
		}

		private void tsZoom_SelectedIndexChanged(object sender, EventArgs e)
		{
			short z;
			if (tsZoom.SelectedItem != null && short.TryParse(tsZoom.SelectedItem.ToString(), out z))
				Zoom = z;
		}
		#endregion

		private void SeiteAnzeigen()
		{
			tsSeite.Text = CurrentPage + " / " + Pages;
		}

		private void KnöpfeAnpassen()
		{
			bool hatDokument = document != null && document.ReportDoc != null;
			foreach (ToolStripItem item in new ToolStripItem[] { tsDrucken, tsFax, tsEMail, tsExport, tsRptExport, tsDruckereinstellung, tsErste, tsZurück, tsWeiter, tsLetzte, tsInfo })
				item.Enabled = hatDokument;
			if (hatDokument && document.DenyPreview)
			{
				// Gesperrte Vorschau: nur drucken, nicht weitergeben.
				tsEMail.Enabled = tsExport.Enabled = tsRptExport.Enabled = false;
			}
			if (nurAnsichtMöglich)
			{
				// Der Beleg ist von einem anderen Benutzer gesperrt: nur ansehen, nicht drucken oder weitergeben.
				tsDrucken.Enabled = tsFax.Enabled = tsEMail.Enabled = tsExport.Enabled = tsRptExport.Enabled = false;
			}
			SeiteAnzeigen();
		}

		private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			KnopfGeklickt(e.ClickedItem);
		}

		/// <summary>
		/// Führt die Aktion eines Knopfes aus: Blättern, E-Mail, Export und Druckereinstellung macht die
		/// Leiste selbst, alle Klicks gehen danach an CR_TS_Click und CR_TB_Click.
		/// </summary>
		private void KnopfGeklickt(ToolStripItem item)
		{
			if (viewer != null)
			{
				if (item == tsErste) viewer.ShowFirstPage();
				else if (item == tsZurück) viewer.ShowPreviousPage();
				else if (item == tsWeiter) viewer.ShowNextPage();
				else if (item == tsLetzte) viewer.ShowLastPage();
				SeiteAnzeigen();
			}
			if (item == tsEMail)
				Do_EMailPDF();
			else if (item == tsExport)
				ExportMitDialog();
			else if (item == tsRptExport)
				ExportCrystalRPT();
			else if (item == tsDruckereinstellung)
				Do_PrintSetup();
			else if (item == tsInfo)
				InfoAnzeigen();

			bool weitergegeben = CR_TS_Click != null || CR_TB_Click != null;
			if (CR_TS_Click != null)
				CR_TS_Click(this, new ToolStripItemClickedEventArgs(item));
			if (CR_TB_Click != null)
			{
				ToolBarButton tb = new ToolBarButton(item.Text);
				tb.Tag = "tb" + item.Name.Substring(2);
				CR_TB_Click(this, new ToolBarButtonClickEventArgs(tb));
			}

			if (!weitergegeben)
			{
				// Steht die Leiste allein (ohne Vorschauformular), druckt sie selbst.
				if (item == tsDrucken)
					ausgedruckt = Drucken(false);
				else if (item == tsFax)
					ausgedruckt = Drucken(true);
				else if (item == tsExit)
				{
					Form f = FindForm();
					if (f != null)
						f.Close();
				}
			}
		}

		private bool Drucken(bool fax)
		{
			if (document == null)
				return false;
			if (kbase != null)
				return kbase.StdPrint(document, Pages, CurrentPage, fax);
			ReportDocument rd = document.ReportDoc as ReportDocument;
			if (rd == null)
				return false;
			rd.PrintToPrinter(1, true, 0, 0);
			return true;
		}

		private void InfoAnzeigen()
		{
			if (document == null)
				return;
			MessageBox.Show(FindForm(),
				Sprachtools.Translate("Formular-ID: {0}", formID != 0 ? formID : document.FormID) + Environment.NewLine +
				Sprachtools.Translate("Stand: {0}", formDate) + Environment.NewLine +
				Sprachtools.Translate("Seiten: {0}", Pages) + Environment.NewLine +
				Sprachtools.Translate("Steuercodes: {0}", formCodes ?? ""),
				Sprachtools.Translate("Formularinfo"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ExportMitDialog()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "PDF (*.pdf)|*.pdf|Excel (*.xls)|*.xls|Word (*.doc)|*.doc|RTF (*.rtf)|*.rtf|Text (*.txt)|*.txt";
				if (dlg.ShowDialog(FindForm()) != DialogResult.OK)
					return;
				ExportFormatType[] formate = { ExportFormatType.PortableDocFormat, ExportFormatType.Excel, ExportFormatType.WordForWindows, ExportFormatType.RichText, ExportFormatType.Text };
				if (!ExportToDisk(formate[Math.Max(0, dlg.FilterIndex - 1)], dlg.FileName))
					MessageBox.Show(FindForm(), Sprachtools.Translate("Der Export ist fehlgeschlagen."), Sprachtools.Translate("Export"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#region öffentliche Methoden
		/// <summary>Setzt den Fokus in den Viewer.</summary>
		public void SetFocus()
		{
			if (viewer != null)
				viewer.SetFocus();
			else
				Focus();
		}

		public void SetCRToolbar_RptExport(bool enabled)
		{
			tsRptExport.Visible = enabled;
			tsRptExport.Enabled = enabled && document != null;
		}

		/// <summary>
		/// QuelleN: 0=neu 1=Fax 2=PrintOut 3=EmailPDF 4=Texteditor 5=recall dataset 6=RefreshReport
		/// </summary>
		public void SetCRToolbarStatus(sbyte Status)
		{
			switch (Status)
			{
				case 0:
					ausgedruckt = false;
					break;
				case 1:
				case 2:
				case 3:
					ausgedruckt = true;
					break;
				case 6:
					if (viewer != null)
						viewer.RefreshReport(false);
					break;
			}
			KnöpfeAnpassen();
		}

		/// <summary>Ein eigenes Dokument für den Export (statt des angezeigten).</summary>
		public void SetRDH4Export(ReportDocumentHolder value)
		{
			rdh4Export = value;
		}

		public void RefreshReport()
		{
			if (viewer != null)
				viewer.RefreshReport(true);
			KnöpfeAnpassen();
		}

		public void RefreshReport(ReportDocument Value)
		{
			CRViewerType typ = viewer != null ? viewer.ViewerType : CRViewerType.dotNet;
			ReportDocumentHolder neu = new ReportDocumentHolder(typ, Value,
				document == null ? "" : document.FileName, document == null ? parameter : document.ParamName,
				document == null ? formID : document.FormID);
			if (document != null)
			{
				neu.PP = document.PP;
				neu.FormFlags = document.FormFlags;
			}
			Document = neu;
		}

		public void Do_Print()
		{
			KnopfGeklickt(tsDrucken);
		}

		public void Do_Fax()
		{
			KnopfGeklickt(tsFax);
		}

		/// <summary>
		/// Exportiert das Dokument als PDF in den Temp-Ordner und öffnet den E-Mail-Dialog mit der
		/// Datei als Anhang (vorbelegt aus EmailHeader).
		/// </summary>
		public void Do_EMailPDF()
		{
			if (document == null)
				return;
			string name = emailHeader != null && !string.IsNullOrEmpty(emailHeader.Betreff) ? emailHeader.Betreff : "Formular " + (formID != 0 ? formID : document.FormID);
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			string datei = Path.Combine(Path.GetTempPath(), name + ".pdf");
			if (!ExportToDisk(ExportFormatType.PortableDocFormat, datei))
			{
				MessageBox.Show(FindForm(), Sprachtools.Translate("Die PDF-Datei konnte nicht erstellt werden."), Sprachtools.Translate("E-Mail"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			using (EMail dlg = new EMail())
			{
				dlg.SetEMailHeader(emailHeader);
				dlg.Anhang = string.IsNullOrEmpty(dlg.Anhang) ? datei : dlg.Anhang + ";" + datei;
				string xml = ERechnungAblegen();
				if (xml != null)
					dlg.Anhang += ";" + xml;
				if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
					ausgedruckt = true;
			}
		}

		/// <summary>
		/// Speichert das Dokument als PDF im Temp-Ordner und gibt den Pfad zurück (null, wenn nichts
		/// gespeichert wurde); der Belegdruck hängt die Datei an den Postbucheintrag.
		/// </summary>
		public string SavePDF()
		{
			if (document == null)
				return null;
			string datei = Path.Combine(Path.GetTempPath(), "Formular " + (formID != 0 ? formID : document.FormID) + " " + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf");
			return ExportToDisk(ExportFormatType.PortableDocFormat, datei) ? datei : null;
		}

		/// <summary>Druckerauswahl; die Einstellungen gehen in document.PP und über den Kernel in den Bericht.</summary>
		public void Do_PrintSetup()
		{
			if (document == null)
				return;
			using (PrintDialog dlg = new PrintDialog())
			{
				PrinterSettings ps = document.PP != null && document.PP.PrtSet != null ? (PrinterSettings)document.PP.PrtSet.Clone() : new PrinterSettings();
				dlg.PrinterSettings = ps;
				dlg.AllowSomePages = true;
				dlg.UseEXDialog = true;
				if (dlg.ShowDialog(FindForm()) != DialogResult.OK)
					return;
				if (document.PP == null)
					document.PP = new PRINTER_PARAMS2(dlg.PrinterSettings);
				else
					document.PP.Update(dlg.PrinterSettings);
				document.PP.FormID = document.FormID;
				if (kbase != null)
					kbase.WinToCR(document);
			}
		}

		/// <summary>Speichert den Bericht als Crystal-Datei (.rpt).</summary>
		public void ExportCrystalRPT()
		{
			ReportDocumentHolder rdh = rdh4Export ?? document;
			ReportDocument rd = rdh == null ? null : rdh.ReportDoc as ReportDocument;
			if (rd == null)
				return;
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "Crystal Reports (*.rpt)|*.rpt";
				if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
					rd.SaveAs(dlg.FileName);
			}
		}

		public bool ExportToDisk(ExportFormatType formatType, string fileName)
		{
			ReportDocumentHolder rdh = rdh4Export ?? document;
			if (rdh == null)
				return false;
			try
			{
				if (kbase != null)
					return kbase.ExportToDisk(rdh, (ExportFormatType2)(int)formatType, fileName);
				ReportDocument rd = rdh.ReportDoc as ReportDocument;
				if (rd == null)
					return false;
				rd.ExportToDisk(formatType, fileName);
				return true;
			}
			catch (Exception exc)
			{
				Trace.WriteLine(exc.Message, "ToolbarBase::ExportToDisk");
				return false;
			}
		}
		#endregion

		#region Eigenschaften
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKernel Kernel
		{
			get { return kbase; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control Control
		{
			get { return this; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList DocParams
		{
			get { return docParams; }
			set { docParams = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FormCodes
		{
			get { return formCodes; }
			set { formCodes = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Fenvito.Mailing.MailMessage EmailHeader
		{
			get { return emailHeader; }
			set
			{
				emailHeader = value;
				if (kbase != null)
					kbase.EmailHeader = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PRINTER_PARAMS2 PP
		{
			get { return document == null ? null : document.PP; }
			set
			{
				if (document != null)
					document.PP = value;
			}
		}

		/// <summary>Zoom auf Seitenbreite.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoZoom
		{
			get { return autoZoom; }
			set
			{
				autoZoom = value;
				if (viewer != null)
					viewer.ZoomLevel2 = value ? (short)1 : (short)-1;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FormID
		{
			get { return formID; }
			set { formID = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime FormDate
		{
			get { return formDate; }
			set { formDate = value; }
		}

		[Browsable(false)]
		public int Pages
		{
			get { return viewer == null || document == null ? 0 : viewer.GetLastPageNumber(); }
		}

		[Browsable(false)]
		public int CurrentPage
		{
			get { return viewer == null || document == null ? 0 : viewer.GetCurrentPageNumber(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Benutzerverwaltung.User User
		{
			get { return user; }
			set { user = value; }
		}

		public bool ShowLoadButton
		{
			get { return tsLaden.Visible; }
			set { tsLaden.Visible = value; }
		}

		public bool ShowExitButton
		{
			get { return tsExit.Visible; }
			set { tsExit.Visible = value; }
		}

		public bool ShowInfoButton
		{
			get { return tsInfo.Visible; }
			set { tsInfo.Visible = value; }
		}

		public bool ShowWarningButton
		{
			get { return tsWarnung.Visible; }
			set { tsWarnung.Visible = value; }
		}

		/// <summary>Das angezeigte Dokument; setzen zeigt es im Viewer.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReportDocumentHolder Document
		{
			get { return document; }
			set
			{
				document = value;
				if (value != null && formID == 0)
					formID = value.FormID;
				if (viewer != null)
				{
					viewer.ReportSource = value;
					if (autoZoom)
						viewer.ZoomLevel2 = 1;
				}
				KnöpfeAnpassen();
			}
		}

		/// <summary>Zoom in Prozent (Standard 100).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public short Zoom
		{
			get { return viewer != null ? viewer.ZoomLevel : zoom; }
			set
			{
				zoom = value;
				if (viewer != null)
					viewer.ZoomLevel = value;
				string s = value.ToString();
				if (tsZoom.SelectedItem == null || tsZoom.SelectedItem.ToString() != s)
				{
					int i = tsZoom.Items.IndexOf(s);
					if (i >= 0)
						tsZoom.SelectedIndex = i;
				}
			}
		}

		/// <summary>Nur ansehen: Drucken, Fax, E-Mail und Export sind gesperrt.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool NurAnsichtMöglich
		{
			get { return nurAnsichtMöglich; }
			set { nurAnsichtMöglich = value; KnöpfeAnpassen(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Ausgedruckt
		{
			get { return ausgedruckt; }
			set { ausgedruckt = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && viewerControl != null)
			{
				viewerControl.Dispose();
				viewerControl = null;
				viewer = null;
			}
			base.Dispose(disposing);
		}
	}
}
