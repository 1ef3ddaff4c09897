/*
 * Implements a Windows Forms preview window for Crystal Reports forms that either prints at once
 * or lets the user pick among matching forms. Every constructor ends in Laden, which builds the
 * controls and then branches. In quick print mode it passes all data to Kernel.QuickPrint and
 * returns, and the hiding Show and ShowDialog then close the window. Otherwise it lists the
 * unlocked forms in an ID range and preselects the user's last choice from formular_pref, and that
 * selection triggers Do_Load. Do_Load loads and prepares each report once and hands it to the
 * toolbar. On close, loaded documents are disposed and the chosen form, zoom and window layout are
 * saved.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Diagnostics;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Mailing;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Mandanten;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

namespace FormularModul
{
	public class PreviewForm1 : Form, IPreviewForm, INativeForm
	{
		// --- Felder/Variable/Enums ------------------------------
		#region Variablen

		private bool firstTimeVisible = true;
		private bool datenbankAnmeldung = true;
		/// <summary>
		/// Three states: -1 until Laden runs, 1 for quick print and 0 for the interactive preview;
		/// Schnelldruck reports true only for 1.
		/// </summary>
		private int schnelldruck = -1;

		/// <summary>
		/// Backing delegate for ReportDocumentErzeugt; Laden also adds the handler passed to the
		/// constructor, and Do_Load invokes it once per newly loaded report.
		/// </summary>
		private ReportDocumentErzeugtHandler reportDocumentErzeugtHandler = null;
		public event ReportDocumentErzeugtHandler ReportDocumentErzeugt
		{
			// Synchronized makes each accessor lock on the form instance, so concurrent subscribe
			// and unsubscribe calls do not lose updates to the delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { reportDocumentErzeugtHandler+=value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { reportDocumentErzeugtHandler-=value; }
		}

		private bool isEmail = false;
		private string caption = null;
		private string parameter = "";
		private User user;
		private DB_Connection dbConn;
		private DataSet dataSet;
		private bool komplettesDataset;
		/// <summary>
		/// Inclusive FormularID bounds that Laden sets from the form ID; the same range is used in
		/// the formular_pref lookup on load and again on close.
		/// </summary>
		private int min_id;
		private int max_id;
		/// <summary>
		/// Holds one row per listed form, plus the two extra blob columns that Laden adds.
		/// </summary>
		private ZephirDataTable zdt1;
		private Kernel kernel = null;

		private ArrayList docParams;

		private MailMessage emailHeader;
		private EMailAdresse abs;
		private EMailAdresse empf;

		SubreportDataSource[] subReportDataSources;

		#endregion
		#region Windows Designer
		private Panel panel1;
		private ZephirLabel label1;
		private CR_Toolbar crToolbar1;
		private ZephirComboBox cbFormulare;
		#endregion
		// --- neuer Konstruktor ---------------------------
		#region Konstruktoren
		internal PreviewForm1()
		{
		}
		internal PreviewForm1(User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, bool komplettesDataset, DataSet ds)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, null, null, ds, null, komplettesDataset, false, null, null)
		{
			this.komplettesDataset = komplettesDataset;
			DatenbankAnmeldung = !komplettesDataset;
		}
		internal PreviewForm1(User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, null, null, false, false, null, null)
		{
		}
		internal PreviewForm1(User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, null, false, false, null, null)
		{
		}
		internal PreviewForm1(User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource [] parms)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, reportDocumentErzeugt, parms)
		{
		}
		internal PreviewForm1(User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds,
			MailMessage EMHeader, bool komplettesDataset, params SubreportDataSource [] parms)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, komplettesDataset, false, null, parms)
		{
			DatenbankAnmeldung = !komplettesDataset;
		}

		/// <summary>
		/// The parameter field is set directly rather than through Parameter, because that setter
		/// writes to crToolbar1, which only exists after Laden runs InitializeComponent.
		/// </summary>
		internal PreviewForm1(User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, string Parameter, DataSet ds,
			MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
		{
			string sKey = GetType().FullName;
			if (Modal)
				sKey += "$Modal";

			bool r = false, m = false, s = false;

			// Restores the saved window values under a key built from the type's full name.
			User.Current.GetWindowValuesEx(sKey, this, true, ref r, ref m, ref s);

			parameter = Parameter;

			DatenbankAnmeldung = !komplettesDataset;

			Laden(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, reportDocumentErzeugt, parms);
		}
		#endregion
		// --- Eigenschaften --------------------------------
		#region Eigenschaften
		public bool IsEmail
		{
			get { return isEmail; }
			set { isEmail = value; }
		}
		public void Laden
			(ModulNummer modulnummer,
			int MaskeID,
			int SubMaskeID,
			int Variante,
			ArrayList DocParams
			)
		{
			Laden(
				User.Current,
				(int)modulnummer,
				MaskeID,
				SubMaskeID,
				Variante,
				DocParams,
				DataSet,
				null,
				KomplettesDataSet,
				null, null);
		}
		public void Laden
			(User user,
			int ModulID,
			int MaskeID,
			int SubMaskeID,
			int Variante,
			ArrayList DocParams,
			DataSet ds,
			MailMessage EMHeader,
			bool komplettesDataset,
			ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource [] parms)
		{
			warteWin ww = null;
			Cursor saveCursor = Cursor;

			// The global quick print switch is read once per Laden call and then decides between
			// printing at once and showing the preview.
			schnelldruck = ZephirBaseForm.Schnelldruck ? 1 : 0;

			if (reportDocumentErzeugt != null)
				reportDocumentErzeugtHandler += reportDocumentErzeugt;
			

			try
			{
				Cursor = Cursors.WaitCursor;

				// The wait window is only used for the interactive path, and it is not shown while
				// a debugger is attached.
				if (schnelldruck != 1)
				{
					ww = new warteWin("Die Druckvorschau wird erstellt ...");
					ww.timer1.Start();

					if (!Debugger.IsAttached)
						ww.Show();
				}

				// Lets pending messages run, so the cursor change and the wait window are drawn
				// before the slow work below.
				Application.DoEvents();

				InitializeComponent();

				bool r=false, m=false, s=false;
				user.GetWindowValues(GetType(), this, ref r, ref m, ref s);

				this.dataSet				= ds;
				this.emailHeader			= EMHeader;
				this.subReportDataSources	= parms;
				this.komplettesDataset		= komplettesDataset;
				this.docParams				= DocParams;
				this.user					= user;
				this.dbConn					= user.Datenbankverbindung;
				this.kernel					= new Kernel(user);

				int formID;
				
				// Quick print encodes the ID without the variant, prints, and returns right away;
				// the finally block still closes any wait window and restores the cursor.
				if (schnelldruck == 1)
				{
					formID = Tools.EncodeID(ModulID, MaskeID, SubMaskeID);
					kernel.QuickPrint(	formID, Parameter, docParams, !komplettesDataset, KomplettesDataSet, 
										reportDocumentErzeugt, ds, parms,
										emailHeader == null ? "" : emailHeader.Betreff);
					return;
				}
				formID = Tools.EncodeID(ModulID, MaskeID, SubMaskeID, Variante);

				crToolbar1.User			= user;
				crToolbar1.DocParams	= DocParams;
				crToolbar1.FormID		= formID;
				crToolbar1.EmailHeader	= emailHeader;
				crToolbar1.Parameter	= parameter;
				crToolbar1.Zoom			= (short)User.Current.GetIntValue(typeof(PreviewForm1), "FormularZoom", 100);

				// Variante 0 asks Tools for the ID range covering all variants; any other value
				// narrows the range to the single encoded ID, so min_id equals max_id.
				if (Variante == 0)
					Tools.GetMinMaxVariante(formID, out min_id, out max_id);
				else
					min_id = max_id = formID;

				// suche letzte Formular
				int fID = 0;

				// Looks up the form last used by this user for the same parameter; an empty or
				// null parameter matches rows where aParamName IS NULL. Any failure is ignored and
				// leaves fID at 0, so the first list entry is chosen.
				try
				{
					dbConn.EnableExceptions();

					IList res = dbConn.getSingleColumn_Raw(
						"SELECT FormularID FROM formular_pref WHERE UserID=" + User.Current.ID+
						" AND aParamName" + ((parameter == null || parameter == "") ?
						" IS NULL" : "='" + SqlText(parameter) + "'") + " AND FormularID BETWEEN " + min_id + " AND " + max_id + " LIMIT 1");

					if (res != null && res.Count > 0)
						fID = Convert.ToInt32(res[0]);
				}
				catch {}

				ColumnDescriptor[] cd = new ColumnDescriptor[2];
				cd[0] = new ColumnDescriptor("BlobGeladen", "tinyint");
				cd[1] = new ColumnDescriptor("blobDaten",	"medium blob");

				// Only forms whose bGesperrt is not 1 are listed.
				zdt1 = new ZephirDataTable(dbConn,
					"SELECT FormularID,aName,Timestamp,aFormCodes,Version FROM formulare WHERE FormularID BETWEEN " +
					min_id + " AND " + max_id + " AND bGesperrt != 1", cd);

				cbFormulare.BeginUpdate();
				cbFormulare.Items.Clear();

				zdt1.First();
				string fn = "";
				int DataColumn = zdt1.GetOrdinal("BlobGeladen");
			
				while(!zdt1.EOF)
				{
					// The columns are passed in the order FormularID, aName, aFormCodes,
					// Timestamp, Version, which differs from the SELECT order.
					FormZ2 f = new FormZ2(zdt1.GetInt32(0),
										 zdt1.GetString(1),
										 zdt1.GetString(3),
										 zdt1.GetDateTime(2),
										 zdt1.GetInt32(4));
					cbFormulare.Items.Add(f);

					// Remembers the display name of the stored form, because the sorted combo box
					// can only be searched by text.
					if (f.id == fID)
						fn = f.Name;

					// Marks the row's blob as not yet loaded.
					zdt1[DataColumn] = false;
			
					zdt1.Next();
				}

				int index = 0;

				// FindStringExact returns -1 when the stored form is no longer listed; that case,
				// like a missing stored form, falls back to index 0, the first entry in sorted
				// order.
				if (fn != "")
					index = cbFormulare.FindStringExact(fn);

				if (index < 0)
					index = 0;

				// Setting SelectedIndex raises SelectedIndexChanged, so the first report is loaded
				// by Do_Load during Laden; an empty table gives -1 and nothing is loaded.
				cbFormulare.SelectedIndex = zdt1.RowCount > 0 ? index : -1;
				cbFormulare.EndUpdate();

				if (zdt1.RowCount == 0)
				{
					MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden."),
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					crToolbar1.Document = null;
				}
			}
			finally
			{
				// This runs on every path out of Laden, including exceptions and the quick print
				// return.
				if (ww != null)
				{
					ww.bDenyClosing = false;
					ww.Close();
				}

				Cursor = saveCursor;
			}
		}
		/// <summary>
		/// Hides Form.Show. It takes effect only through a PreviewForm1 or IPreviewForm reference.
		/// In quick print the output was already produced in Laden, so the window closes instead of
		/// appearing.
		/// </summary>
		public new void Show()
		{
			if (schnelldruck == 1)
				Close();
			else
				base.Show();
		}
		public new DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}
		/// <summary>
		/// In quick print the result is forced to OK without showing the window; otherwise the
		/// modal layout stored under the "$Modal" key is applied before showing.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			if (schnelldruck == 1)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				bool r=false, m=false, s=false;

				string sKey = GetType().FullName + "$Modal";
				User.Current.GetWindowValuesEx(sKey, this, false, ref r, ref m, ref s);

				ShowInTaskbar	= true;
				MinimizeBox		= false;
				DialogResult	= base.ShowDialog(owner);
			}
			return DialogResult;
		}
		public ToolbarBase ToolbarBase
		{
			get { return crToolbar1.ToolbarBase; }
		}

		public Form NativeForm
		{
			get
			{
				return this;
			}
		}
		public bool Schnelldruck
		{
			get
			{
				return schnelldruck == 1;
			}
		}
		/// <summary>
		/// The setter also forwards the value to the toolbar, so it needs the controls that Laden
		/// creates.
		/// </summary>
		public MailMessage MailMessage { set { emailHeader = value; crToolbar1.EmailHeader = value; } get { return emailHeader; } }
		public DataSet DataSet { set { dataSet = value; } get { return dataSet; } }
		/// <summary>
		/// KomplettesDataSet and DatenbankAnmeldung are always kept as inverses: setting
		/// KomplettesDataSet to true makes DatenbankAnmeldung false, and the reverse.
		/// </summary>
		public bool KomplettesDataSet { set { komplettesDataset = value; datenbankAnmeldung = !komplettesDataset;} get { return komplettesDataset; } }
		public bool DatenbankAnmeldung { set { datenbankAnmeldung = value; komplettesDataset = !datenbankAnmeldung; } get { return datenbankAnmeldung; } }

		public string Parameter { set { parameter = value; crToolbar1.Parameter = value; } get { return parameter; } }
		#endregion
		// --- Designer-Methoden --------------------------
		#region Designer-Unterstützung
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor bearbeitet werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm1));
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbFormulare = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.crToolbar1 = new CR_Toolbar();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cbFormulare);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1012, 40);
			this.panel1.TabIndex = 0;
			// 
			// cbFormulare
			// 
			this.cbFormulare.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbFormulare.DisplayMember = "Name";
			this.cbFormulare.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFormulare.Items.AddRange(new object[] {
															 "1",
															 "2",
															 "3",
															 "4"});
			this.cbFormulare.Location = new System.Drawing.Point(136, 8);
			this.cbFormulare.Name = "cbFormulare";
			this.cbFormulare.Size = new System.Drawing.Size(872, 23);
			this.cbFormulare.Sorted = true;
			this.cbFormulare.TabIndex = 1;
			this.cbFormulare.SelectedIndexChanged += new System.EventHandler(this.cbFormulare_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Verfügbare Formulare:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// crToolbar1
            // 
            this.crToolbar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.crToolbar1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.crToolbar1.Location = new System.Drawing.Point(0, 41);
			this.crToolbar1.Name = "crToolbar1";
			this.crToolbar1.ShowExitButton = true;
			this.crToolbar1.ShowLoadButton = false;
			this.crToolbar1.Size = new System.Drawing.Size(1012, 612);
			this.crToolbar1.TabIndex = 1;
			this.crToolbar1.CR_TB_Click += new ToolBarButtonEventHandler(this.crToolbar1_CR_TB_Click);
			// 
			// PreviewForm1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1012, 653);
			this.Controls.Add(this.crToolbar1);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(432, 280);
			this.Name = "PreviewForm1";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Formularansicht";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewForm1_FormClosed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviewForm1_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		// --- Dispose --------------------------
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			base.Dispose (disposing);

			crToolbar1.Dispose();
		}
		#endregion
		// --- öffentliche Methoden --------------------------
		#region öffentl. Methoden
		public bool Ausgedruckt { get { return crToolbar1.Ausgedruckt; } }
		/// <summary>
		/// Reads false and ignores writes while the toolbar has no ToolbarBase.
		/// </summary>
		public bool NurAnsichtMöglich { get { return ToolbarBase != null && ToolbarBase.NurAnsichtMöglich; } set { if (ToolbarBase != null) ToolbarBase.NurAnsichtMöglich = value; } }

		public string Caption
		{
			get { return caption; }
			// The title is built with the translated "Formularansicht: {0}" format, while Caption
			// returns the raw value.
			set { caption = value; Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Formularansicht: {0}", value); }
		}
		public EMailAdresse EMailAbsender
		{
			set { abs = value; }
			get { return abs; }
		}
		public EMailAdresse EMailEmpfänger
		{
			set { empf = value; }
			get { return empf; }
		}
		#endregion
		// --- geschützte Methoden --------------------------
		#region geschützte Methoden
		#endregion
		// --- private Methoden --------------------------
		#region Events
		private static string SqlText(string value)
		{
			// Doubles backslashes and single quotes for use inside a quoted SQL literal, so
			// O'Brien becomes O''Brien.
			return value.Replace("\\", "\\\\").Replace("'", "''");
		}
		private void cbFormulare_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo box is disabled while Do_Load runs, so the selection cannot change in the
			// middle of a load.
			cbFormulare.Enabled = false;

			int i = cbFormulare.SelectedIndex;

			if (i >= 0)
			{
				FormZ2 f = (FormZ2)cbFormulare.Items[i];
			
				Do_Load(f);
			}

			cbFormulare.Enabled = true;
		}
		/// <summary>
		/// Each FormZ2 caches its prepared report in f.RDH, so only the first selection of an entry
		/// loads bytes and builds the ReportDocument. It returns false, with the toolbar left
		/// unchanged, when no bytes or no document can be obtained. f.RDH is read before loading,
		/// so every list entry needs a holder object.
		/// </summary>
		private bool Do_Load(FormZ2 f)
		{
			Trace.WriteLine("Do_Load 1");
			if (f.RDH.ReportDoc == null)
			{
				Trace.WriteLine("Do_Load 2");
				byte[] byt = kernel.LoadDataFromCacheEx(f.id);
				if (byt == null)
					return false;

				Trace.WriteLine("Do_Load 3");
				ReportDocument rd = kernel.LoadFormularFromArray(byt);
				if (rd == null)
					return false;

				Trace.WriteLine("Do_Load 4");

				// Subscribers receive a temporary holder for the raw document before data export
				// and PrepareReport run.
				if (reportDocumentErzeugtHandler != null)
				{
					ReportDocumentErzeugtEventArgs ev = new ReportDocumentErzeugtEventArgs();
					ev.RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, rd, null, null, f.id);
					reportDocumentErzeugtHandler(this, ev);
				}

				Export_DataSets(f);

				Trace.WriteLine("Do_Load 5");
				f.RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, rd, "", "", f.id);

				kernel.PrepareReport(f.RDH, DatenbankAnmeldung, komplettesDataset, reportDocumentErzeugtHandler,
					dataSet, subReportDataSources, docParams, "");
				Trace.WriteLine("Do_Load 6");
			}
			
			// This runs for both cached and new documents and switches the toolbar to the selected
			// form's ID, document, date and codes.
			crToolbar1.FormID		= f.id;
			crToolbar1.Document		= f.RDH;
			crToolbar1.FormDate		= f.timestamp;
			crToolbar1.FormCodes	= f.formCodes;

			return true;
		}
		/// <summary>
		/// Runs only when Tools.bExportDataSets is set. The main DataSet goes to "&lt;name&gt;
		/// HB.xml" and subreport sources go to "&lt;name&gt; UB1.xml", "UB2.xml" and so on. Errors
		/// are only traced.
		/// </summary>
		private void Export_DataSets(FormZ2 f)
		{
			if (!Tools.bExportDataSets)
				return;

			string filename = null;
			if (dataSet != null)
			{
				filename = PreviewForm.GetValidFilename(f);
				try{dataSet.WriteXml(filename + " HB.xml", XmlWriteMode.WriteSchema);}
				catch(Exception e){Trace.WriteLine(e.Message, "Export_DataSets");}
			}
		
			if (subReportDataSources != null && subReportDataSources.Length > 0)
			{
				if (filename == null)
					filename = PreviewForm.GetValidFilename(f);

				// nNr counts every subreport source by position, including ones that are neither a
				// table nor a DataSet, so the file numbers match the array index plus one.
				int nNr = 1;
				try
				{
					foreach(SubreportDataSource srds in subReportDataSources)
					{
						if (srds.DataSource is DataTable)
						{
							DataTable dt = srds.DataSource as DataTable;
							DataSet dst = dt.DataSet;

							// A table that belongs to a DataSet is written as its whole DataSet,
							// so related tables appear in the same file.
							if (dst == null)
								dt.WriteXml(filename + " UB" + nNr + ".xml", XmlWriteMode.WriteSchema);
							else
								dst.WriteXml(filename + " UB" + nNr + ".xml", XmlWriteMode.WriteSchema);
						}
						else if (srds.DataSource is DataSet)
						{
							DataSet ds = srds.DataSource as DataSet;
							ds.WriteXml(filename + " UB" + nNr + ".xml", XmlWriteMode.WriteSchema);
						}
						nNr++;
					}
				}
				catch(Exception e){Trace.WriteLine(e.Message, "Export_DataSets");}
			}
		}
		/// <summary>
		/// Escape closes the window; F9 runs the configured default output and F10 opens the print
		/// setup. The keys come from ZephirTastenBelegung rather than being fixed.
		/// </summary>
		private void PreviewForm1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Escape)
				Close();

			if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.FunctionF9))
			{
				// With no printers available, F9 always sends the PDF by e-mail. Otherwise the
				// setting def_F9_Druckaktion chooses: 1 sends a fax, 2 sends an e-mail, and any
				// other value, including the default 0, prints.
				if (Printers2.Count == 0)
					crToolbar1.Do_EMailPDF();
				else
				{
					int defAktion = user.GetIntValue(typeof(PreviewForm1), "def_F9_Druckaktion", 0);
					switch(defAktion)
					{
						// Fax
						case(1):	crToolbar1.Do_Fax();
							break;
						// E-Mail
						case(2):	crToolbar1.Do_EMailPDF();
							break;
						// Drucker
						default:	crToolbar1.Do_Print();
							break;
					}// switch
				}// else
			}// if

			if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.FunctionF10))
			{
				crToolbar1.Do_PrintSetup();
			}// if
		}
		private void crToolbar1_CR_TB_Click(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Toolbar buttons are told apart by the string form of their Tag.
			string str = e.Button.Tag.ToString();
			
			if (str == "tbDrucken")
			{
				crToolbar1.Ausgedruckt = kernel.StdPrint(
						crToolbar1.FormID, Parameter, crToolbar1.Document,
						crToolbar1.Pages, crToolbar1.CurrentPage, docParams, datenbankAnmeldung, komplettesDataset,
						dataSet, subReportDataSources, false);
			}// tbDrucken
			
			if (str == "tbFax")
			{
				// Faxing prints to the user's configured fax printer; if no settings are found for
				// it, nothing is sent.
				System.Drawing.Printing.PrinterSettings ps = Printers2.GetPrinterSettings(Benutzerverwaltung.User.Current.Konfig.Faxdrucker);
				if (ps == null)
					return;

				// The document's printer parameters are swapped for the fax printer only for this
				// print, then put back so later normal prints use the original printer.
				PRINTER_PARAMS2 old = crToolbar1.Document.PP;

				crToolbar1.Document.PP = new PRINTER_PARAMS2(ps);
				crToolbar1.Ausgedruckt = kernel.StdPrint(crToolbar1.Document,
					crToolbar1.Pages, 
					crToolbar1.CurrentPage,
					true);

				crToolbar1.Document.PP = old;
			}// tbFax
			
			if (str == "tbExit")
			{
				Close();
			}// tbExit
		}// crToolbar1_Click
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			
			// Focus moves to the toolbar only the first time the window becomes visible.
			if (firstTimeVisible)
			{
				crToolbar1.Focus();
				firstTimeVisible = false;
			}
		}
		/// <summary>
		/// Disposes the report held by every list entry, then saves the zoom and the chosen form.
		/// All database and settings errors here are ignored so closing is not interrupted.
		/// </summary>
		private void PreviewForm1_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			for (int i = 0; i < cbFormulare.Items.Count; i++)
			{
				FormZ2 f = (FormZ2)cbFormulare.Items[i];
				kernel.DisposeDocument(ref f.RDH);
			}

			try{User.Current.SetIntValue(typeof(PreviewForm1), "FormularZoom", crToolbar1.Zoom);}
			catch{}

			try
			{
				dbConn.EnableExceptions();
				// This is an upsert keyed by user, parameter and the form ID range. With no
				// matching row a new one is inserted; otherwise the existing row's FormularID is
				// replaced with the toolbar's current form.
				IList res = dbConn.getSingleColumn_Raw(
					"SELECT FormPrefID FROM formular_pref WHERE UserID=" + User.Current.ID+
					" AND aParamName" + ((parameter == null || parameter == "") ?
					" IS NULL" : "='" + SqlText(parameter) + "'") + " AND FormularID BETWEEN " + min_id + " AND " + max_id + " LIMIT 1");

					dbConn.EnableExceptions();
				if (res == null || res.Count == 0)
				{
					dbConn.InsertValues("formular_pref",
						new Parameter("UserID",			User.Current.ID),
						new Parameter("FormularID",		crToolbar1.FormID),
						parameter == null || parameter == "" ?
						new Parameter("aParamName",		DBNull.Value) :
						new Parameter("aParamName",		parameter));
				}
				else
				{
					dbConn.UpdateValues("formular_pref",
						"FormPrefID="+res[0].ToString(),
						new Parameter("FormularID",		crToolbar1.FormID));
				}

				string sKey = GetType().FullName;
				if (Modal)
					sKey += "$Modal";

				User.Current.SetWindowValuesEx(sKey, this, false, false, false);
			}
			catch{}
		}
		#endregion
		#region IPreviewForm Member

		public bool ExportToDisk(ExportFormatType formatType, string fileName)
		{
			return crToolbar1.ExportToDisk(formatType, fileName);
		}
		/// <summary>
		/// The interface event is forwarded to the form's own FormClosed event, so subscribing
		/// through IPreviewForm and subscribing directly behave the same.
		/// </summary>
		event System.Windows.Forms.FormClosedEventHandler IPreviewForm.FormClosed
		{
			add
			{
				this.FormClosed += value;
			}
			remove
			{
				this.FormClosed -= value;
			}
		}
		#endregion
	}
}
