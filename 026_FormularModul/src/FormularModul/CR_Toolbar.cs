/*
 * Hosts one of two report toolbar implementations inside a user control and exposes the
 * ICR_Toolbar members, mostly by forwarding them to that inner instance. The constructor builds
 * the inner toolbar only when a current user exists, and the viewer type reported by KernelBase
 * picks the kind. The obsolete .NET viewer gets a CR_ToolbarNET. Any other type except NoViewer
 * gets a ToolbarBase, which is given a kernel for the current user and a viewer created by that
 * kernel. Button clicks from the inner toolbar are raised again as this control's CR_TB_Click, and
 * disposing the control also disposes the inner toolbar.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Diagnostics;
using System.Timers;
using WindowsControlLibrary.Globalization;


namespace FormularModul
{
	public class CR_Toolbar : System.Windows.Forms.UserControl, ICR_Toolbar
	{
		#region Variablendeklarationen, Felder

		/// <summary>
		/// Placeholder label, visible in the designer and whenever Init_CR_Toolbar does not run; it
		/// hides the label once it does run.
		/// </summary>
		private System.Windows.Forms.Label label1;
		
		/// <summary>
		/// The wrapped implementation, either CR_ToolbarNET or ToolbarBase. It stays null when no
		/// current user existed at construction or the viewer type is NoViewer.
		/// </summary>
		private ICR_Toolbar icrToolbar;

		/// <summary>
		/// Set only in the ToolbarBase branch; the same kernel supplies the viewer and is handed to
		/// ToolbarBase.Init with it.
		/// </summary>
		private IKernel kbase;

		/// <summary>
		/// Read once during Init_CR_Toolbar and decides which implementation is built.
		/// </summary>
		private CRViewerType ViewerTyp;
		#endregion
		#region Delegates und Events
		/// <summary>
		/// Raised once per button click of the inner toolbar, with this wrapper as sender instead
		/// of the inner toolbar.
		/// </summary>
		public event ToolBarButtonEventHandler CR_TB_Click;
		public event System.EventHandler CR_Loaded2;
		#endregion

		#region Konstruktoren

		/// <summary>
		/// The toolbar is only built when a current user exists; in the designer no user is set and
		/// the dummy label stays visible.
		/// </summary>
		/// <summary>Die eigentliche Werkzeugleiste (null ohne Viewer).</summary>
		public ToolbarBase ToolbarBase
		{
			// The "as" cast gives null when icrToolbar is null or is not a ToolbarBase.
			get { return icrToolbar as ToolbarBase; }
		}

		/// <summary>
		/// InitializeComponent runs first, so label1 already exists when Init_CR_Toolbar hides it.
		/// </summary>
		public CR_Toolbar()
		{
			InitializeComponent();
			//wird vom Designer aufgerufen
			if (Benutzerverwaltung.User.Current != null)
			{
				Init_CR_Toolbar();
			}
		}
		private void Init_CR_Toolbar()
		{

			// Replaces the Fixed3D border set in InitializeComponent, so the inner toolbar fills
			// the area without a frame.
			this.BorderStyle = BorderStyle.None;
			label1.Visible = false;
			ViewerTyp = KernelBase.GetViewerType();
			if (ViewerTyp == CRViewerType.Obsolete_dotNet)
			{
				CR_ToolbarNET newTBNET = new CR_ToolbarNET();
				newTBNET.Init();
				this.icrToolbar = newTBNET;
				//Ereignisse abonnieren
				icrToolbar.CR_TB_Click += new ToolBarButtonEventHandler(icrToolbar_CR_TB_Click);
			}
			else if (ViewerTyp != CRViewerType.NoViewer)
			{
				ToolbarBase newTB = new ToolbarBase();
				// The kernel must exist before newTB.Init, because both the viewer and the kernel
				// are passed to it.
				this.kbase = KernelBase.CreateKernel(Benutzerverwaltung.User.Current);

				newTB.Init(kbase.CreateViewer(), this.kbase);
				this.icrToolbar = newTB;
				//Ereignisse abonnieren
				icrToolbar.CR_TB_Click += new ToolBarButtonEventHandler(icrToolbar_CR_TB_Click);
			}

			// With NoViewer icrToolbar stays null, so no toolbar is docked or added.
			if (icrToolbar == null) return;
			// Docking with Fill before adding the control makes the inner toolbar take up this
			// control's whole client area.
			icrToolbar.Dock = DockStyle.Fill;
			this.Controls.Add(icrToolbar.Control);
		}

		/// <summary>
		/// Forwards through the virtual OnToolBar_ButtonClick, so a derived class can intercept
		/// clicks before subscribers see them.
		/// </summary>
		private void icrToolbar_CR_TB_Click(object sender, ToolBarButtonClickEventArgs e)
		{
			OnToolBar_ButtonClick(e);
		}

		/// <summary>
		/// The inner toolbar is disposed only on an explicit Dispose (disposing true), not from the
		/// finalizer path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.icrToolbar != null)
				{
					System.Diagnostics.Trace.WriteLine("ICRToolbar Dispose <1>");
					this.icrToolbar.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(147, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(137, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Dummy für CR_Toolbar";
			// 
			// CR_Toolbar
			// 
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Name = "CR_Toolbar";
			this.Size = new System.Drawing.Size(476, 188);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Ereignishandler

		/// <summary>
		/// Only while a user exists and the control becomes visible: the Load and Exit buttons are
		/// hidden unless the hosting form implements IPreviewForm. If FindForm returns null, the
		/// "is" test is false, so the buttons are hidden as well. Each flag is written only while
		/// it is still true.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			System.Diagnostics.Trace.WriteLine("OnVisiChg", "##########");
			if (Benutzerverwaltung.User.Current != null)
			{
				if (this.Visible)
				{
					Form CallerW = this.FindForm();
					if (!(CallerW is IPreviewForm))
					{
						if (icrToolbar.ShowLoadButton) icrToolbar.ShowLoadButton = false;
						if (icrToolbar.ShowExitButton) icrToolbar.ShowExitButton = false;
					}
				}

			}

		}

		/// <summary>
		/// The handler is copied to a local first, so an unsubscribe between the null check and the
		/// call cannot leave it null.
		/// </summary>
		protected virtual void OnToolBar_ButtonClick(ToolBarButtonClickEventArgs e)
		{
			//Ereignis weiterleiten
			ToolBarButtonEventHandler ButtonClick = CR_TB_Click;
			if (ButtonClick != null)
			{
				ButtonClick(this, e);
			}
		}

		#endregion
		#region Implementierung von ICR_Toolbar
		/// <summary>
		/// Browsable(false) with Hidden serialization keeps this and the later runtime-only
		/// properties out of the property grid and out of designer-generated code.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKernel Kernel
		{
			get
			{
				return this.icrToolbar.Kernel;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ArrayList DocParams
		{
			get
			{
				return this.icrToolbar.DocParams;
			}

			set
			{
				this.icrToolbar.DocParams = value;
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FormCodes
        {
            get
            {
                return this.icrToolbar.FormCodes;
            }

            set
            {
                this.icrToolbar.FormCodes = value;
            }
        }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Fenvito.Mailing.MailMessage EmailHeader
		{
			get
			{
				return this.icrToolbar.EmailHeader;
			}

			set
			{
				this.icrToolbar.EmailHeader = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Control Control
		{
			get
			{
				// Returns the wrapper, not the inner toolbar's control, so code that adds
				// ICR_Toolbar.Control to a form adds this control.
				return this;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PRINTER_PARAMS2 PP
		{
			get
			{
				return this.icrToolbar.PP;
			}

			set
			{
				this.icrToolbar.PP = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoZoom
		{
			get
			{
				return this.icrToolbar.AutoZoom;
			}

			set
			{
				this.icrToolbar.AutoZoom = value;
			}
		}

		/// <summary>
		/// These explicit ICR_Toolbar members map Location, Size, Name and TabIndex to this
		/// wrapper's own properties, not the inner toolbar's.
		/// </summary>
		System.Drawing.Point ICR_Toolbar.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		System.Drawing.Size ICR_Toolbar.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		string ICR_Toolbar.Name
		{
			get
			{
				return this.Name;
			}
			set
			{
				this.Name = value;
			}
		}

		int ICR_Toolbar.TabIndex
		{
			get
			{
				return this.TabIndex;
			}
			set
			{
				this.TabIndex = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int FormID
		{
			get
			{
				return this.icrToolbar.FormID;
			}
			set
			{
				this.icrToolbar.FormID = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime FormDate
		{
			get
			{
				return this.icrToolbar.FormDate;
			}
			set
			{
				this.icrToolbar.FormDate = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Pages
		{
			get
			{
				return this.icrToolbar.Pages;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int CurrentPage
		{
			get
			{
				return this.icrToolbar.CurrentPage;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Benutzerverwaltung.User User
		{
			get
			{
				return icrToolbar.User;
			}

			set
			{
				icrToolbar.User = value;
			}
		}

		public bool ShowLoadButton
		{
			get
			{
				// Without an inner toolbar, this property and the Exit and Warning flags read
				// false and ignore writes.
				return ((icrToolbar != null) && icrToolbar.ShowLoadButton);
			}
			set
			{
				if (icrToolbar != null) icrToolbar.ShowLoadButton = value;
			}
		}

		public bool ShowExitButton
		{
			get
			{
				return ((icrToolbar != null) && icrToolbar.ShowExitButton);
			}
			set
			{
				if (icrToolbar != null) icrToolbar.ShowExitButton = value;
			}
		}

		public bool ShowInfoButton
		{
			get
			{
				// Unlike the other button flags, this one reads true when there is no inner
				// toolbar.
				return (icrToolbar == null) || icrToolbar.ShowInfoButton;
			}
			set
			{
				if (icrToolbar != null) icrToolbar.ShowInfoButton = value;
			}
		}

		public bool ShowWarningButton
		{
			get
			{
				return ((icrToolbar != null) && icrToolbar.ShowWarningButton);
			}
			set
			{
				if (icrToolbar != null) icrToolbar.ShowWarningButton = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal ReportDocumentHolder ReportDoc
		{
			get
			{
				// Reads and writes the same inner Document as the public Document property.
				return icrToolbar.Document;
			}

			set
			{
				this.icrToolbar.Document = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ReportDocumentHolder Document
		{
			get
			{
				return icrToolbar.Document;
			}

			set
			{
				this.icrToolbar.Document = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public short Zoom
		{
			get
			{
				// Without an inner toolbar, Zoom reads as 100 and writes are ignored.
				if (icrToolbar != null)
				{
					return icrToolbar.Zoom;
				}
				else return 100;
			}
			set
			{
				if (icrToolbar != null)
				{
					icrToolbar.Zoom = value;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Ausgedruckt
		{
			get
			{
				return this.icrToolbar.Ausgedruckt;
			}
			set
			{
				this.icrToolbar.Ausgedruckt = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string Parameter
		{
			get
			{
				return this.icrToolbar.Parameter;
			}

			set
			{
				this.icrToolbar.Parameter = value;
			}
		}
		#endregion
		#region öffentliche Methoden

		/// <summary>
		/// This method and the following public methods forward the call and any return value
		/// straight to the inner toolbar.
		/// </summary>
		public void SetCRToolbar_RptExport(bool enabled)
		{
			icrToolbar.SetCRToolbar_RptExport(enabled);
		}
		/// <summary>
		/// QuelleN: 0=neu 1=Fax 2=PrintOut 3=EmailPDF 4=Texteditor 5=recall dataset 6=RefreshReport
		/// </summary>
		/// <param name="Status"></param>
		public void SetCRToolbarStatus(sbyte Status)
		{
			icrToolbar.SetCRToolbarStatus(Status);
		}

		public void SetRDH4Export(ReportDocumentHolder value)
		{
			this.icrToolbar.SetRDH4Export(value);
		}

		/// <summary>
		/// RefreshReport in Abhängigkeit vom Viewertyp
		/// </summary>
		public void RefreshReport()
		{
			this.icrToolbar.RefreshReport();
		}

		public void RefreshReport(CrystalDecisions.CrystalReports.Engine.ReportDocument Value)
		{
			this.icrToolbar.RefreshReport(Value);
		}

		/// <summary>
		/// QUELLEN: 0=neu 1=Fax 2=PrintOut 3=EmailPDF 4=Texteditor 5=recall dataset 6=RefreshReport
		/// </summary>
		public void Do_Print()
		{
			this.icrToolbar.Do_Print();
		}

		public void Do_Fax()
		{
			this.icrToolbar.Do_Fax();
		}

		public void Do_EMailPDF()
		{
			this.icrToolbar.Do_EMailPDF();
		}

		public void Do_PrintSetup()
		{
			this.icrToolbar.Do_PrintSetup();
		}

		public void ExportCrystalRPT()
		{
			this.icrToolbar.ExportCrystalRPT();
		}

		public bool ExportToDisk(CrystalDecisions.Shared.ExportFormatType formatType, string fileName)
		{
			return icrToolbar.ExportToDisk(formatType, fileName);
		}
		#endregion


	}

}
