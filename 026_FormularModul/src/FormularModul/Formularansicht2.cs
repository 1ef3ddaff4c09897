/*
 * Shows a print preview window for stored report forms that match a module, mask and submask ID,
 * or prints directly when quick print is on. Laden_ is reached from every constructor except the
 * empty one, or from Laden. It builds the controls, restores the user's window settings and
 * creates the kernel. It then either hands everything to QuickPrint, or fills the combo box with
 * the matching forms from the formulare table and selects the one last used. Selecting a form runs
 * Do_Load, which loads and prepares the report once, caches it on the FormZ2 item and gives it to
 * the toolbar viewer, while toolbar clicks, keys and closing route printing, faxing, warnings and
 * saved preferences through the kernel and formular_pref.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using DatabaseLibrary;
using Fenvito;
using Fenvito.Mailing;
using CrystalDecisions.Shared;

namespace FormularModul
{
	/// <summary>
	/// Zusammenfassung für Formularansicht.
	/// </summary>
	public class Formularansicht2 : Form, IPreviewForm, WindowsControlLibrary.INativeForm
	{
		/// <summary>
		/// Stays -1 until Laden_ runs, then becomes 1 for quick print or 0 for preview; Show and
		/// ShowDialog test for 1.
		/// </summary>
		private int schnelldruck = -1;
		private IContainer components;
		private GroupBox groupBox1;
		private Label label1;
		private ToolbarBase crToolbar1;
		private WindowsControlLibrary.FenvitoComboBox cbFormulare;
		private bool firstTimeVisible = true;
		/// <summary>
		/// Index of the form currently shown in cbFormulare, -1 before the first load; a selection
		/// equal to it is not loaded again.
		/// </summary>
		private int currIdx = -1;

		/// <summary>
		/// Forwards the interface event to the Form's own FormClosed, so subscribers through
		/// IPreviewForm get the normal close notification.
		/// </summary>
		event FormClosedEventHandler IPreviewForm.FormClosed { add { FormClosed += value; } remove { FormClosed -= value; } }
		/// <summary>
		/// Raised by Do_Load for each newly loaded report and also passed on to the kernel;
		/// handlers given to Laden_ are added here and never removed.
		/// </summary>
		private ReportDocumentErzeugtHandler reportDocumentErzeugtEvent;
		public event ReportDocumentErzeugtHandler ReportDocumentErzeugt
		{
			add { this.reportDocumentErzeugtEvent += value; }
			remove { this.reportDocumentErzeugtEvent -= value; }
		}
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;
		private bool datenbankAnmeldung = true;
		private FenvitoDataTable zdt1;
		private IKernel kbase;
		private EMailAdresse abs;
		private EMailAdresse empf;
		private MailMessage emailHeader;
		private bool isEmail;
		private bool komplettesDataset;
		/// <summary>
		/// Inclusive FormularID range searched in formulare and formular_pref; both ends equal the
		/// exact ID when a Variante is given.
		/// </summary>
		private int min_id;
		private int max_id;
		private string caption;
		private int iFormularID;
		/// <summary>
		/// Fax number state for tsFax: the number found at the first fax click is kept in alteFaxNr
		/// and put back on later clicks.
		/// </summary>
		bool faxFirstLoad = true;
		string alteFaxNr = "";

		/// <summary>
		/// Column positions in zdt1: FormularID 0 (iFormularID keeps its default 0), aName 1,
		/// Timestamp 2, aFormCodes 3, Version 4, and the appended BlobGeladen column 5.
		/// </summary>
		private int iName = 1;
		private int iTimestamp = 2;
		private int iFormCodes = 3;
		private int iVersion = 4;
		private int iBlobGeladen = 5;

		/// <summary>
		/// Releases the designer components, then the toolbar viewer; crToolbar1 is still null when
		/// Laden_ never ran.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
			if (crToolbar1 != null)
				crToolbar1.Dispose();
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Called from Laden_ rather than from a constructor, so no control exists before loading.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(Formularansicht2));
			this.groupBox1 = new GroupBox();
			this.cbFormulare = new WindowsControlLibrary.FenvitoComboBox();
			this.label1 = new Label();
			this.crToolbar1 = new ToolbarBase();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbFormulare);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(1, -5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(850, 40);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// cbFormulare
			// 
			this.cbFormulare.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.cbFormulare.DisplayMember = "Name";
			this.cbFormulare.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbFormulare.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
			this.cbFormulare.Location = new System.Drawing.Point(137, 12);
			this.cbFormulare.Name = "cbFormulare";
			this.cbFormulare.Size = new System.Drawing.Size(708, 23);
			this.cbFormulare.Sorted = true;
			this.cbFormulare.TabIndex = 1;
			this.cbFormulare.SelectedIndexChanged += new EventHandler(this.cbFormulare_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(131, 22);
			this.label1.TabIndex = 0;
			this.label1.Text = "Verfügbare Formulare";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// crToolbar1
			// 
			this.crToolbar1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.crToolbar1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.crToolbar1.Location = new System.Drawing.Point(0, 39);
			this.crToolbar1.Name = "crToolbar1";
			this.crToolbar1.ShowExitButton = true;
			this.crToolbar1.ShowInfoButton = true;
			this.crToolbar1.ShowLoadButton = false;
			this.crToolbar1.ShowWarningButton = true;
			this.crToolbar1.Size = new System.Drawing.Size(852, 638);
			this.crToolbar1.TabIndex = 1;
			this.crToolbar1.ChangeFocus += new ChangeFocus(this.crToolbar1_ChangeFocus);
			this.crToolbar1.CR_TS_Click += new ToolStripItemClickedEventHandler(this.crToolbar1_CR_TB_Click);
			// 
			// Formularansicht2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(852, 677);
			this.Controls.Add(this.crToolbar1);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "Formularansicht2";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Formularansicht";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewForm_FormClosed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviewForm_KeyDown);
			this.ResizeEnd += new EventHandler(PreviewForm_ResizeEnd);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Creates the form without any controls; Laden must be called before the form is shown or
		/// before a property that touches crToolbar1 is used.
		/// </summary>
		internal Formularansicht2()
		{
		}



		/// <summary>
		/// Sets the komplettesDataset flags again after the chained constructor; DatenbankAnmeldung
		/// stays its inverse.
		/// </summary>
		internal Formularansicht2(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, bool komplettesDataset, DataSet ds)
			: this(user, ModulID, MaskeID, SubMaskeID, Variante, null, null, ds, null, komplettesDataset, false, null, null)
		{
			this.komplettesDataset = komplettesDataset;
			this.DatenbankAnmeldung = !komplettesDataset;
		}
		internal Formularansicht2(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams) :
			this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, null, null, false, false, null, null)
		{
		}
		internal Formularansicht2(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds) :
			this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, null, false, false, null, null)
		{
		}

		internal Formularansicht2(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms) :
			this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, reportDocumentErzeugt, parms)
		{
		}

		internal Formularansicht2(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, params SubreportDataSource[] parms) :
			this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, komplettesDataset, false, null, parms)
		{
			this.DatenbankAnmeldung = !komplettesDataset;
		}
		/// <summary>
		/// An empty Parameter is stored as null so the formular_pref queries use IS NULL; the field
		/// is set directly because crToolbar1 does not exist yet and the Parameter setter writes to
		/// it.
		/// </summary>
		internal Formularansicht2(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, string Parameter, DataSet ds, MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
		{
			this.parameter = string.IsNullOrEmpty(Parameter) ? null : Parameter;
			this.DatenbankAnmeldung = !komplettesDataset;
			Laden_(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, reportDocumentErzeugt, parms);
		}
		#endregion

		#region Properties
		public bool IsEmail
		{
			get { return this.isEmail; }
			set { this.isEmail = value; }
		}
		#endregion
		#region Öffentliche Methoden
		/// <summary>
		/// Reloads with the current user and with the DataSet and KomplettesDataSet already set on
		/// this form, without mail header or sub-reports.
		/// </summary>
		public void Laden(ModulNummer modulnummer, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams)
		{
			Laden_(Benutzerverwaltung.User.Current, (int)modulnummer, MaskeID, SubMaskeID, Variante, DocParams, DataSet, null, this.KomplettesDataSet, null, null);
		}
		public void Laden(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
		{
			Laden_(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, reportDocumentErzeugt, parms);
		}
		/// <summary>
		/// Escapes text for a single-quoted SQL literal, doubling backslashes and then quotes; for
		/// example a'b\c becomes a''b\\c.
		/// </summary>
		private static string SqlText(string s)
		{
			return s.Replace("\\", "\\\\").Replace("'", "''");
		}
		private void Laden_(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
		{
			WindowsControlLibrary.Mandanten.warteWin va = null;
			Cursor vaCursor = this.Cursor;
			// Quick print is read from the global setting once here; everything below branches on
			// it.
			this.schnelldruck = WindowsControlLibrary.FenvitoBaseForm.Schnelldruck ? 1 : 0;

			if (reportDocumentErzeugt != null)
				this.reportDocumentErzeugtEvent += reportDocumentErzeugt;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// The wait window exists only in preview mode and is not shown while a debugger is
				// attached.
				if (this.schnelldruck != 1)
				{
					va = new WindowsControlLibrary.Mandanten.warteWin("Die Druckvorschau wird erstellt ...");
					va.timer1.Start();
					if (!System.Diagnostics.Debugger.IsAttached)
						va.Show();
				}

				// Lets the wait window paint before the slower control creation and database work.
				Application.DoEvents();
				this.InitializeComponent();

				#region Datenbank
				bool hm = false;
				bool vm = false;
				bool s = false;

				// Restores the saved size and position for this form type before it is shown.
				user.GetWindowValues(this.GetType(), this, ref vm, ref hm, ref s);

				this.dataSet = ds;
				this.docParams = DocParams;
				this.emailHeader = EMHeader;
				this.subReportDataSources = parms;
				this.komplettesDataset = komplettesDataset;

				this.user = user;
				dbConn = user.Datenbankverbindung;
				this.kbase = KernelBase.CreateKernel(user);

				// When the mail header has no fax number, the first DocParams entry named
				// Faxnummer supplies it; docParams must be non-null on this path.
				if (this.emailHeader != null && string.IsNullOrEmpty(this.emailHeader.Fax))
				{
					foreach (FormParam fp in this.docParams)
						if (fp.name == "Faxnummer")
						{
							this.emailHeader.Fax = (string)fp.val;
							break;
						}
				}
				this.kbase.EmailHeader = EMHeader;

				// Quick print encodes the ID without Variante and prints through the kernel, so no
				// viewer or form list is set up and Show closes the form at once.
				if (this.schnelldruck == 1) //Schnelldruck
				{
					int ID = Tools.EncodeID(ModulID, MaskeID, SubMaskeID);
					this.kbase.QuickPrint(ID, this.Parameter, this.docParams, !this.komplettesDataset, this.komplettesDataset, reportDocumentErzeugt, ds, parms, this.emailHeader == null ? "" : this.emailHeader.Betreff);
				}
				else
				{
					// Preview encodes the ID with Variante; with Variante 0 GetMinMaxVariante
					// supplies the range of all variants, otherwise the range is this single ID.
					int ID = Tools.EncodeID(ModulID, MaskeID, SubMaskeID, Variante);

					// The toolbar must get the kernel's viewer here, before a selection assigns
					// documents to it.
					this.crToolbar1.Init(this.kbase.CreateViewer(), this.kbase);
					this.crToolbar1.User = this.user;
					this.crToolbar1.DocParams = this.docParams;
					this.crToolbar1.EmailHeader = this.emailHeader;
					// Zoom is a saved per-user value with 100 as default, written back in
					// PreviewForm_FormClosed.
					this.crToolbar1.Zoom = (short)Benutzerverwaltung.User.Current.GetIntValue(typeof(Formularansicht2), "FormularZoom", 100);


					if (Variante == 0)		//keine Variante angegeben
						Tools.GetMinMaxVariante(ID, out min_id, out max_id);
					else
						this.min_id = max_id = ID;

					int selID = 0;
					// Looks up the form this user last used for the same parameter within the ID
					// range; any database error is swallowed and selID stays 0, so the first form
					// is chosen.
					try
					{
						this.dbConn.EnableExceptions();
						object o = dbConn.getScalar("SELECT FormularID FROM formular_pref WHERE UserID=" + Benutzerverwaltung.User.Current.ID +
							" AND aParamName" + (this.parameter == null || this.parameter == "" ? " IS NULL" : "='" + SqlText(this.parameter) + "'") +
							" AND FormularID BETWEEN " + min_id + " AND " + max_id + " LIMIT 1");

						if (o != null)
							selID = Convert.ToInt32(o);
					}
					catch { }

					// Two extra columns are appended after the five selected ones, which is why
					// BlobGeladen sits at index 5.
					ColumnDescriptor[] cds;
					cds = new ColumnDescriptor[2];
					cds[0] = new ColumnDescriptor("BlobGeladen", "tinyint");
					cds[1] = new ColumnDescriptor("blobDaten", "medium blob");

					this.zdt1 = new FenvitoDataTable(this.dbConn, "SELECT FormularID,aName,Timestamp,aFormCodes,Version" +
						" FROM formulare WHERE FormularID BETWEEN " + this.min_id + " AND " + this.max_id + " AND bGesperrt != 1", cds);
					// BeginUpdate only holds back painting; setting SelectedIndex below still
					// raises SelectedIndexChanged and so loads the chosen form during Laden_.
					this.cbFormulare.BeginUpdate();
					this.cbFormulare.Items.Clear();
					this.zdt1.First();
					string selName = "";
					// Each row becomes a FormZ2 item; because the combo box is sorted, item
					// positions differ from row order, so the last used form is found by name
					// afterwards.
					while (!this.zdt1.EOF)
					{
						FormZ2 f = new global::FormularModul.FormZ2(this.zdt1.GetInt32(this.iFormularID),
							this.zdt1.GetString(this.iName),
							this.zdt1.GetString(this.iFormCodes),
							this.zdt1.GetDateTime(iTimestamp),
							this.zdt1.GetNullsafeInt(this.iVersion));
						this.cbFormulare.Items.Add(f);
						if (f.id == selID)
						{
							selName = f.Name;
						}
						this.zdt1[this.iBlobGeladen] = false;
						this.zdt1.Next();
					}
					// Example: if selID matches a row named Rechnung, FindStringExact returns that
					// item's sorted index; with no saved preference or no match the index falls
					// back to 0.
					int selIndex = 0;
					if (selName != "")
						selIndex = this.cbFormulare.FindStringExact(selName);

					if (selIndex < 0)
						selIndex = 0;

					// With no rows, -1 leaves nothing selected and the warning below clears the
					// viewer document.
					this.cbFormulare.SelectedIndex = zdt1.RowCount > 0 ? selIndex : -1;
					this.cbFormulare.EndUpdate();

					if (this.zdt1.RowCount == 0)
					{
						MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden."),
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.crToolbar1.Document = null;
					}
				}
				#endregion
			}
			finally
			{
				// bDenyClosing is cleared first so Close is allowed; the cursor is restored even
				// when loading throws.
				if (va != null)
				{
					va.bDenyClosing = false;
					va.Close();
				}
				this.Cursor = vaCursor;
			}
		}
		#endregion

		/// <summary>
		/// In quick print the printing already happened in Laden_, so the window is closed instead
		/// of shown.
		/// </summary>
		public new void Show()
		{
			if (schnelldruck == 1)
			{
				this.Close();
				return;
			}
			base.Show();
		}

		/// <summary>
		/// Returns OK without showing in quick print mode; unlike the owner overload it does not
		/// restore the modal window settings.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			if (schnelldruck == 1)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
				return this.DialogResult;
			}
			else
				return base.ShowDialog();

		}

		public new DialogResult ShowDialog(IWin32Window owner)
		{
			if (schnelldruck == 1)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				bool vm = false;
				bool hm = false;
				bool s = false;

				// Modal use keeps its layout under a separate $Modal key; PreviewForm_FormClosed
				// saves under the same key when Modal is true.
				string sFensterName = this.GetType().FullName + "$Modal";

				Benutzerverwaltung.User.Current.GetWindowValuesEx(sFensterName, this, true, ref vm, ref hm, ref s);
				this.ShowInTaskbar = true;
				this.MinimizeBox = false;
				this.DialogResult = base.ShowDialog(owner);
			}
			return this.DialogResult;
		}
		public bool Schnelldruck { get { return this.schnelldruck == 1; } }
		public MailMessage MailMessage
		{
			get { return this.emailHeader; }
			set { this.emailHeader = value; }
		}
		public DataSet DataSet
		{
			get { return this.dataSet; }
			set { this.dataSet = value; }
		}
		/// <summary>
		/// KomplettesDataSet and DatenbankAnmeldung are kept as inverses: setting either one sets
		/// the other to its negation.
		/// </summary>
		public bool KomplettesDataSet
		{
			get { return this.komplettesDataset; }
			set
			{
				this.komplettesDataset = value;
				this.datenbankAnmeldung = !this.komplettesDataset;
			}
		}
		public bool DatenbankAnmeldung
		{
			get { return this.datenbankAnmeldung; }
			set
			{
				this.datenbankAnmeldung = value;
				this.komplettesDataset = !this.datenbankAnmeldung;
			}
		}
		string parameter = null;
		ArrayList docParams;
		DataSet dataSet;
		SubreportDataSource[] subReportDataSources;
		/// <summary>
		/// The setter also forwards to crToolbar1, so it needs Laden_ to have run.
		/// </summary>
		public string Parameter
		{
			get { return this.parameter; }
			set
			{
				this.parameter = value;
				this.crToolbar1.Parameter = value;
			}
		}
		private void crToolbar1_ChangeFocus(EventArgs e)
		{
			this.cbFormulare.Focus();
		}

		public bool Ausgedruckt
		{
			get { return this.crToolbar1.Ausgedruckt; }
		}
		public bool NurAnsichtMöglich
		{
			get { return this.crToolbar1.NurAnsichtMöglich; }
			set { this.crToolbar1.NurAnsichtMöglich = value; }
		}
		public string Caption
		{
			get { return this.caption; }
			set
			{
				this.caption = value;
				this.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Formularansicht: {0}", value);
			}
		}

		public Fenvito.Mailing.EMailAdresse EMailAbsender { get { return abs; } set { abs = value; } }
		public Fenvito.Mailing.EMailAdresse EMailEmpfänger { get { return empf; } set { empf = value; } }
		#region Events

		/// <summary>
		/// The combo box is disabled while a form loads so the user cannot change the selection
		/// mid-load; an index of -1 or equal to currIdx loads nothing.
		/// </summary>
		private void cbFormulare_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.cbFormulare.Enabled = false;
			int id;
			id = this.cbFormulare.SelectedIndex;
			if (id >= 0 && id != this.currIdx)
			{
				FormZ2 f2 = (FormZ2)this.cbFormulare.Items[id];
				if (this.Do_Load(f2))
				{
					this.currIdx = id;
				}
			}
			this.cbFormulare.Enabled = true;

			this.crToolbar1.SetFocus();
		}

		/// <summary>
		/// Loads and prepares the report only when the FormZ2 has no cached document, so later
		/// selections of the same form reuse f.RDH. ReportDocumentErzeugt handlers see the loaded
		/// holder before the datasets are exported and PrepareReport fills it. Every path returns
		/// true.
		/// </summary>
		private bool Do_Load(FormZ2 f)
		{
			this.kbase.StartTick = DateTime.Now;
			Trace.WriteLine("Do_Load 1");
			if (f.RDH == null || f.RDH.ReportDoc == null)
			{
				Trace.WriteLine("Do_Load 2");
				ReportDocumentHolder rdh = this.kbase.LoadFormular(f.id, f.timestamp, f.version);
				rdh.ParamName = this.Parameter;
				Trace.WriteLine("Do_Load 4");
				if (this.reportDocumentErzeugtEvent != null)
				{
					ReportDocumentErzeugtEventArgs e2 = new global::FormularModul.ReportDocumentErzeugtEventArgs();
					e2.RDH = rdh;
					this.reportDocumentErzeugtEvent(this, e2);
				}

				Export_DataSets(f);

				Trace.WriteLine("Do_Load 5");
				string attach = null;
				if (this.emailHeader != null)
					attach = emailHeader.Anhang;
				this.kbase.PrepareReport(rdh, this.DatenbankAnmeldung, this.komplettesDataset, reportDocumentErzeugtEvent, this.dataSet, this.subReportDataSources, this.docParams, attach);
				f.RDH = rdh;
				Trace.WriteLine("Do_Load 6");
			}
			this.crToolbar1.Document = f.RDH;
			this.crToolbar1.FormDate = f.timestamp;
			this.crToolbar1.FormCodes = f.formCodes;
			// The warning button appears only when the kernel collected warnings and is not in
			// preview mode.
			this.crToolbar1.ShowWarningButton = (this.kbase.Warnings != "") && !this.kbase.PreviewMode;
			return true;
		}

		/// <summary>
		/// Builds an export path without extension. Example: Name Rechnung and an ID decoding to
		/// 2,1,0,3 gives "Rechnung 2-1-0-3" plus the client's version, under DSExportPath; an empty
		/// name returns an empty string.
		/// </summary>
		public static string GetValidFilename(FormZ2 f)
		{
			if (string.IsNullOrEmpty(f.Name))
				return "";

			StringBuilder fn = new StringBuilder(WindowsControlLibrary.FileSupport.GetValidFilename(f.Name, '_'));
			int ModulID, MaskeID, SubMaskeID, Variante;

			Tools.DecodeID(f.id, out ModulID, out MaskeID, out SubMaskeID, out Variante);
			fn.AppendFormat(" {0}-{1}-{2}-{3} {4}", ModulID, MaskeID, SubMaskeID, Variante, Benutzerverwaltung.User.Current.Mandant.FenvitoVersion);
			string path = System.IO.Path.Combine(Tools.DSExportPath, fn.ToString());
			Trace.WriteLine(path, "Forms");

			return path;
		}

		/// <summary>
		/// When export is switched on, writes the main DataSet as path HB.xml and each sub-report
		/// source as path UB1.xml, UB2.xml and so on, all with schema.
		/// </summary>
		private void Export_DataSets(FormZ2 f)
		{
			if(!Tools.bExportDataSets)
				return;

			string path=null;
			if(this.dataSet!=null)
			{
				path=GetValidFilename(f);
				try{this.dataSet.WriteXml(path+" HB.xml", XmlWriteMode.WriteSchema);}
				catch(Exception ex){System.Diagnostics.Trace.WriteLine(ex.Message,"Export_DataSets");}
			}
			if(this.subReportDataSources!=null && this.subReportDataSources.Length>0)
			{
				if(path==null)
					path=GetValidFilename(f);
				// The counter advances for every entry, including sources that are neither
				// DataTable nor DataSet, so numbers can have gaps; one write failure stops the
				// remaining entries.
				int i=1;
				try
				{
					foreach(SubreportDataSource o in this.subReportDataSources)
					{
						if(o.DataSource is DataTable)
						{
							DataTable dt = o.DataSource as DataTable;
							// A table that belongs to a DataSet is written through that DataSet,
							// so the whole DataSet ends up in the file.
							DataSet s=dt.DataSet;
							if(s==null)
								dt.WriteXml(path+" UB"+i+".xml", XmlWriteMode.WriteSchema);
							else
								s.WriteXml(path+" UB"+i+".xml", XmlWriteMode.WriteSchema);
						}
						else if(o.DataSource is DataSet)
						{
							DataSet ds = o.DataSource as DataSet;
							ds.WriteXml(path+" UB"+i+".xml", XmlWriteMode.WriteSchema);	
						}
						i++;
					}
				}
				catch(Exception ex){System.Diagnostics.Trace.WriteLine(ex.Message,"Export_DataSets");}
			}
		}

		private void PreviewForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Escape)
			{
				this.Close();
				return;
			}

			// F8 toggles focus between the form list and the viewer.
			if (e.KeyData == Keys.F8)
			{
				Trace.WriteLine(e.KeyData.ToString());
				if (this.cbFormulare.Focused)
					this.crToolbar1.SetFocus();
				else
					this.cbFormulare.Focus();
				return;
			}

			if (e.KeyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.F9_Drucken))
			{
				// Without any installed printer F9 falls back to PDF by mail; otherwise the user
				// setting def_F9_Druckaktion picks 1 for fax, 2 for PDF/mail and anything else for
				// print.
				if (Printers2.Count == 0)	//No Printers ?? -> Do Email PDF
					this.crToolbar1.Do_EMailPDF();
				else
					switch (this.user.GetIntValue(typeof(global::FormularModul.Formularansicht2), "def_F9_Druckaktion", 0))
					{
						case 1://Faxen
							this.crToolbar1.Do_Fax();
							break;
						case 2: //PDF/Mail
							this.crToolbar1.Do_EMailPDF();
							break;
						default://Drucken
							this.crToolbar1.Do_Print();
							break;
					}
			}

			if (e.KeyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.F10_DruckeinrichtungAnzeigen))
			{
				this.crToolbar1.Do_PrintSetup();
			}

			return;
		}

		/// <summary>
		/// Dispatches toolbar clicks by item name; printing uses the id of the selected FormZ2 and
		/// the toolbar's page state.
		/// </summary>
		private void crToolbar1_CR_TB_Click(object sender, ToolStripItemClickedEventArgs e)
		{
			string sName;
			sName = e.ClickedItem.Name;

			if (sName == "tsDrucken")
			{
				this.crToolbar1.Ausgedruckt = kbase.StdPrint(((FormZ2)this.cbFormulare.SelectedItem).id, this.Parameter, this.crToolbar1.Document, this.crToolbar1.Pages, this.crToolbar1.CurrentPage, this.docParams, this.datenbankAnmeldung, this.komplettesDataset, this.dataSet, this.subReportDataSources, false);
				this.Activate();
				this.crToolbar1.SetFocus();
			}

			if (sName == "tsFax")
			{
				// Without a configured fax printer the click does nothing.
				PrinterSettings ps = Printers2.GetPrinterSettings(Benutzerverwaltung.User.Current.Konfig.Faxdrucker);
				if (ps == null)
					return;

				// The first fax click records the header's fax number; later clicks restore it, so
				// each fax starts from that number.
				if (this.kbase.EmailHeader != null)
				{
					if (this.faxFirstLoad)
					{
						this.alteFaxNr = this.kbase.EmailHeader.Fax;
						this.faxFirstLoad = false;
					}
					else
						this.kbase.EmailHeader.Fax = this.alteFaxNr;
				}

				ReportDocumentHolder rdh = this.crToolbar1.Document;
				// The document's printer parameters are swapped for fax-mode settings of the fax
				// printer and converted with WinToCR; the finally block puts the original back and
				// converts again so later prints use the normal settings.
				PRINTER_PARAMS2 pp1 = new PRINTER_PARAMS2(ps);
				PRINTER_PARAMS2 pp2 = rdh.PP;
				pp1.Faxmodus = true;
				rdh.PP = pp1;
				this.kbase.WinToCR(rdh);
				try
				{
					this.crToolbar1.Ausgedruckt = this.kbase.StdPrint(((FormZ2)this.cbFormulare.SelectedItem).id, this.Parameter, rdh, this.crToolbar1.Pages, this.crToolbar1.CurrentPage, this.docParams, this.datenbankAnmeldung, this.komplettesDataset, this.dataSet, this.subReportDataSources, true);
				}
				finally
				{
					//Originale PP wiederherstellen (für weitere Konvertierungen)
					rdh.PP = pp2;
					this.kbase.WinToCR(rdh);
				}
				this.Activate();
				this.crToolbar1.SetFocus();
			}

			if (sName == "tsWarnung")
			{
				// The warnings go out as one notification between BeginCacheEvents and
				// EndCacheEvents.
				WindowsControlLibrary.FenvitoEvents.BeginCacheEvents();
				WindowsControlLibrary.FenvitoEvents.Notification(this.kbase.Warnings);
				WindowsControlLibrary.FenvitoEvents.EndCacheEvents(this, true);
			}

			if (sName == "tsExit")
				Close();
		}

		#endregion

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Focus moves to the viewer only on the first visibility change.
			if (this.firstTimeVisible)
			{
				this.crToolbar1.Focus();
				this.firstTimeVisible = false;
			}
		}

		/// <summary>
		/// Converts the Crystal format to ExportFormatType2 by its numeric value, so both enums
		/// must use the same numbers.
		/// </summary>
		public bool ExportToDisk(CrystalDecisions.Shared.ExportFormatType formatType, string fileName)
		{
			return this.kbase.ExportToDisk(this.crToolbar1.Document,
				(ExportFormatType2)System.Enum.ToObject(typeof(ExportFormatType2), formatType), fileName);
		}
		/// <summary>
		/// Disposes every cached report document, then saves the zoom and the form shown last, as
		/// the formular_pref row for this user, parameter and ID range. A missing row is inserted
		/// and an existing one updated, and errors while saving are ignored.
		/// </summary>
		private void PreviewForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			for (int i = 0; i < this.cbFormulare.Items.Count; i++)
			{
				FormZ2 f = (FormZ2)this.cbFormulare.Items[i];
				if (f != null && f.RDH != null)
					this.kbase.DisposeDocument(ref f.RDH);
			}
			try { Benutzerverwaltung.User.Current.SetIntValue(typeof(Formularansicht2), "FormularZoom", (int)this.crToolbar1.Zoom); }
			catch { }

			//die letzte FormularID für die Toolbar speichern
			try
			{
				this.dbConn.EnableExceptions();

				object o = dbConn.getScalar(string.Format("SELECT FormPrefID FROM formular_pref WHERE UserID={0} AND aParamName{1} AND FormularID BETWEEN {2} AND {3} LIMIT 1",
						Benutzerverwaltung.User.Current.ID, string.IsNullOrEmpty(this.parameter) ? " IS NULL" : "='" + SqlText(this.parameter) + "'",
						this.min_id, this.max_id));
				this.dbConn.EnableExceptions();
				if (o == null)
					dbConn.InsertValues("formular_pref", new Parameter("UserID", Benutzerverwaltung.User.Current.ID),
						new Parameter("FormularID", this.crToolbar1.Document.FormID), new Parameter("aParamName", string.IsNullOrEmpty(this.parameter) ? DBNull.Value : this.parameter));
				else
					dbConn.UpdateValues("formular_pref", "FormPrefID=" + o.ToString(), new Parameter("FormularID", this.crToolbar1.Document.FormID));

				// The window key gets $Modal when shown modally, matching the key that
				// ShowDialog(owner) reads.
				string sFensterName = this.GetType().FullName;
				if (this.Modal)
					sFensterName += "$Modal";
				Benutzerverwaltung.User.Current.SetWindowValuesEx(sFensterName, this, false, false, false);
			}
			catch { }
		}

		public Form NativeForm { get { return this; } }

		public ToolbarBase ToolbarBase { get { return crToolbar1; } }

		/// <summary>
		/// Only writes the new height and width to the trace output.
		/// </summary>
		private void PreviewForm_ResizeEnd(object sender, EventArgs e)
		{
			Trace.WriteLine(this.Height + " / " + this.Width, "ENDEEEEEEEEEEEEEEEEEEEEEEEEEE");
		}
	}
}
