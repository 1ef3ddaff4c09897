using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using Fenvito.Mailing;
using WindowsControlLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace FormularModul
{
	/// <summary>
	/// Die Druckvorschau, wie sie die Module aufrufen: wählt je nach eingestelltem Crystal-Viewer
	/// (KernelBase.GetViewerType) das Vorschaufenster, PreviewForm1 für den alten .NET-Viewer und sonst
	/// Formularansicht2 (ActiveX- oder .NET-Viewer über IKernel), und reicht alles an dieses weiter
	/// (<see cref="ipvf"/>). Die Konstruktoren laden die Formularvarianten von Modul/Maske/Untermaske
	/// (Variante 0 = alle Varianten) und füllen sie mit den Formularparametern, dem DataSet und den
	/// Unterberichtsdaten; im Schnelldruck wird sofort gedruckt und Show/ShowDialog schließen nur.
	/// </summary>
	public class PreviewForm : IPreviewForm, INativeForm
	{
		/// <summary>Das eigentliche Vorschaufenster.</summary>
		public IPreviewForm ipvf;

		private List<string> tempPictureFiles;
		private List<int> filterIDList;
		private int selectedIndex = -1;

		/// <summary>Wird ausgelöst, wenn das Vorschaufenster geschlossen wurde (sender ist das Fenster).</summary>
		public event EventHandler PreviewClosed;

		#region Konstruktoren
		/// <summary>Legt das Fenster an; geladen wird später mit Laden.</summary>
		public PreviewForm()
		{
			if (KernelBase.GetViewerType() == CRViewerType.Obsolete_dotNet)
				Übernehmen(new PreviewForm1());
			else
				Übernehmen(new Formularansicht2());
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, null, null, false, false, null, null)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, bool komplettesDataset, DataSet ds)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, null, null, ds, null, komplettesDataset, false, null, null)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, null, false, false, null, null)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, null, null)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, reportDocumentErzeugt, parms)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, bool komplettesDataset, params SubreportDataSource[] parms)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, komplettesDataset, false, null, parms)
		{
		}

		/// <summary>
		/// Der vollständige Konstruktor: "Parameter" unterscheidet die gemerkte Formularvariante je Aufruf,
		/// bei komplettesDataset wird ohne Datenbankanmeldung nur aus "ds" gedruckt.
		/// </summary>
		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, string Parameter,
			DataSet ds, MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt,
			params SubreportDataSource[] parms)
		{
			if (KernelBase.GetViewerType() == CRViewerType.Obsolete_dotNet)
				Übernehmen(new PreviewForm1(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms));
			else
				Übernehmen(new Formularansicht2(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms));
		}

		/// <summary>Wie oben; "schnelldruck" erzwingt den Schnelldruck für diesen Aufruf.</summary>
		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, string Parameter,
			DataSet ds, MailMessage EMHeader, bool komplettesDataset, bool bDirect, bool schnelldruck, ReportDocumentErzeugtHandler reportDocumentErzeugt,
			params SubreportDataSource[] parms)
		{
			bool alt = WindowsControlLibrary.ZephirBaseForm.Schnelldruck;
			try
			{
				if (schnelldruck)
					WindowsControlLibrary.ZephirBaseForm.Schnelldruck = true;
				if (KernelBase.GetViewerType() == CRViewerType.Obsolete_dotNet)
					Übernehmen(new PreviewForm1(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms));
				else
					Übernehmen(new Formularansicht2(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms));
			}
			finally
			{
				WindowsControlLibrary.ZephirBaseForm.Schnelldruck = alt;
			}
		}

		/// <summary>Mit Filterliste der Datensätze und vorgewählter Formularvariante (-1 = die zuletzt benutzte).</summary>
		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int iDataID, List<int> iFilterIDList, ArrayList alParameter)
			: this(user, ModulID, MaskeID, SubMaskeID, iDataID, iFilterIDList, -1, alParameter)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, List<int> iFilterIDList, int SelectedIndex, ArrayList DocParams)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, null, null, false, false, null, null)
		{
			Filter(iFilterIDList, SelectedIndex);
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, bool komplettesDataset, List<int> iFilterIDList, int SelectedIndex, DataSet ds)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, null, null, ds, null, komplettesDataset, false, null, null)
		{
			Filter(iFilterIDList, SelectedIndex);
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, List<int> iFilterIDList, int SelectedIndex, DataSet ds)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, null, ds != null, false, null, null)
		{
			Filter(iFilterIDList, SelectedIndex);
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, bool komplettesDataset, List<int> iFilterIDList, int SelectedIndex, params SubreportDataSource[] parms)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, komplettesDataset, false, null, parms)
		{
			Filter(iFilterIDList, SelectedIndex);
		}

		public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, List<int> iFilterIDList, int SelectedIndex, params SubreportDataSource[] parms)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, reportDocumentErzeugt, parms)
		{
			Filter(iFilterIDList, SelectedIndex);
		}

		// Dieselben Aufrufe mit Modulnummer, Maske und Untermaske als Aufzählungen.
		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, bool komplettesDataset, DataSet ds)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, komplettesDataset, ds)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, ds)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, ds, EMHeader)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, ds, EMHeader, reportDocumentErzeugt, parms)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, bool komplettesDataset, params SubreportDataSource[] parms)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, parms)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, string Parameter,
			DataSet ds, MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt,
			params SubreportDataSource[] parms)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int iDataID, List<int> iFilterIDList, ArrayList alParameter)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, iDataID, iFilterIDList, alParameter)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, List<int> iFilterIDList, int SelectedIndex, ArrayList DocParams)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, iFilterIDList, SelectedIndex, DocParams)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, bool komplettesDataset, List<int> iFilterIDList, int SelectedIndex, DataSet ds)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, komplettesDataset, iFilterIDList, SelectedIndex, ds)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, List<int> iFilterIDList, int SelectedIndex, DataSet ds)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, iFilterIDList, SelectedIndex, ds)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, bool komplettesDataset, List<int> iFilterIDList, int SelectedIndex, params SubreportDataSource[] parms)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, iFilterIDList, SelectedIndex, parms)
		{
		}

		public PreviewForm(Benutzerverwaltung.User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, List<int> iFilterIDList, int SelectedIndex, params SubreportDataSource[] parms)
			: this(user, (int)ModulID, (int)MaskeID, (int)SubMaskeID, Variante, DocParams, ds, EMHeader, reportDocumentErzeugt, iFilterIDList, SelectedIndex, parms)
		{
		}
		#endregion

		private void Übernehmen(IPreviewForm form)
		{
			ipvf = form;
			ipvf.FormClosed += new FormClosedEventHandler(ipvf_FormClosed);
		}

		private void Filter(List<int> iFilterIDList, int SelectedIndex)
		{
			filterIDList = iFilterIDList;
			selectedIndex = SelectedIndex;
		}

		/// <summary>
		/// Löscht die temporären Bilddateien des Berichts und meldet PreviewClosed.
		/// </summary>
		private void ipvf_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (tempPictureFiles != null)
			{
				foreach (string datei in tempPictureFiles)
				{
					try
					{
						if (!string.IsNullOrEmpty(datei) && File.Exists(datei))
							File.Delete(datei);
					}
					catch (Exception exc)
					{
						Trace.WriteLine(exc.Message, "PreviewForm::TempPictureFiles");
					}
				}
				tempPictureFiles.Clear();
			}
			if (PreviewClosed != null)
				PreviewClosed(sender, EventArgs.Empty);
		}

		#region Laden
		public void Laden(ModulNummer modulnummer, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams)
		{
			if (ipvf is Formularansicht2)
				((Formularansicht2)ipvf).Laden(modulnummer, MaskeID, SubMaskeID, Variante, DocParams);
			else if (ipvf is PreviewForm1)
				((PreviewForm1)ipvf).Laden(modulnummer, MaskeID, SubMaskeID, Variante, DocParams);
		}

		public void Laden(ModulNummer modulnummer, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams)
		{
			Laden(modulnummer, (int)MaskeID, (int)SubMaskeID, Variante, DocParams);
		}

		public void Laden(ModulNummer modulnummer, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, List<int> iFilterIDList, int SelectedIndex, ArrayList DocParams)
		{
			Filter(iFilterIDList, SelectedIndex);
			Laden(modulnummer, (int)MaskeID, (int)SubMaskeID, Variante, DocParams);
		}

		public void Laden(ModulNummer modulnummer, int MaskeID, int SubMaskeID, int Variante, List<int> iFilterIDList, int SelectedIndex, ArrayList DocParams)
		{
			Filter(iFilterIDList, SelectedIndex);
			Laden(modulnummer, MaskeID, SubMaskeID, Variante, DocParams);
		}
		#endregion

		#region Eigenschaften
		/// <summary>Temporäre Bilddateien, die der Bericht zeigt; sie werden beim Schließen gelöscht.</summary>
		public List<string> TempPictureFiles
		{
			get
			{
				if (tempPictureFiles == null)
					tempPictureFiles = new List<string>();
				return tempPictureFiles;
			}
			set { tempPictureFiles = value; }
		}

		/// <summary>Die IDs der Datensätze, auf die der Aufrufer den Druck beschränkt hat (null = alle).</summary>
		public List<int> FilterIDList
		{
			get { return filterIDList; }
		}

		/// <summary>Die vom Aufrufer vorgewählte Formularvariante (-1 = die zuletzt benutzte).</summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
		}

		public Form NativeForm
		{
			get { return ipvf as Form; }
		}

		public ToolbarBase ToolbarBase
		{
			get { return ipvf.ToolbarBase; }
		}

		public bool IsEmail
		{
			get { return ipvf.IsEmail; }
			set { ipvf.IsEmail = value; }
		}

		public bool Schnelldruck
		{
			get { return ipvf.Schnelldruck; }
		}

		public bool Ausgedruckt
		{
			get { return ipvf.Ausgedruckt; }
		}

		public bool NurAnsichtMöglich
		{
			get { return ipvf.NurAnsichtMöglich; }
			set { ipvf.NurAnsichtMöglich = value; }
		}

		public string Caption
		{
			get { return ipvf.Caption; }
			set { ipvf.Caption = value; }
		}

		public MailMessage MailMessage
		{
			get { return ipvf.MailMessage; }
			set { ipvf.MailMessage = value; }
		}

		public DataSet DataSet
		{
			get { return ipvf.DataSet; }
			set { ipvf.DataSet = value; }
		}

		public bool KomplettesDataSet
		{
			get { return ipvf.KomplettesDataSet; }
			set { ipvf.KomplettesDataSet = value; }
		}

		public bool DatenbankAnmeldung
		{
			get { return ipvf.DatenbankAnmeldung; }
			set { ipvf.DatenbankAnmeldung = value; }
		}

		public string Parameter
		{
			get { return ipvf.Parameter; }
			set { ipvf.Parameter = value; }
		}

		public EMailAdresse EMailAbsender
		{
			get { return ipvf.EMailAbsender; }
			set { ipvf.EMailAbsender = value; }
		}

		public EMailAdresse EMailEmpfänger
		{
			get { return ipvf.EMailEmpfänger; }
			set { ipvf.EMailEmpfänger = value; }
		}
		#endregion

		#region Methoden
		public void Show()
		{
			ipvf.Show();
		}

		public DialogResult ShowDialog()
		{
			return ipvf.ShowDialog();
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			return ipvf.ShowDialog(owner);
		}

		public void Close()
		{
			ipvf.Close();
		}

		public bool ExportToDisk(ExportFormatType formatType, string fileName)
		{
			return ipvf.ExportToDisk(formatType, fileName);
		}

		public void Dispose()
		{
			if (ipvf != null)
				ipvf.Dispose();
		}

		public event FormClosedEventHandler FormClosed
		{
			add { ipvf.FormClosed += value; }
			remove { ipvf.FormClosed -= value; }
		}

		public event ReportDocumentErzeugtHandler ReportDocumentErzeugt
		{
			add { ipvf.ReportDocumentErzeugt += value; }
			remove { ipvf.ReportDocumentErzeugt -= value; }
		}

		/// <summary>Dateiname (ohne Endung) für den Export der Daten einer Formularvariante, siehe Formularansicht2.</summary>
		public static string GetValidFilename(FormZ2 f)
		{
			return Formularansicht2.GetValidFilename(f);
		}

		/// <summary>Das Vorschaufenster, z.B. für MdiHelper.AddChild.</summary>
		public static implicit operator Form(PreviewForm pf)
		{
			return pf == null ? null : pf.ipvf as Form;
		}
		#endregion
	}
}
