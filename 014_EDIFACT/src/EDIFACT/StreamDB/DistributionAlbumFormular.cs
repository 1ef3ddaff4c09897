/*
 * Provides a Windows Forms window for browsing distribution albums in the stream database and
 * editing their name and artist. A search panel lists the albums. Selecting one loads a
 * DistributionAlbum by the int id stored in the item's Tag, then fills the barcode, name and
 * artist boxes and the role and title lists. Fields stay read-only until Bearbeiten turns on
 * editiermodus; after that, text changes mark the album modified, which enables saving and
 * discarding. Every open form shares one static connection, tracked through
 * StreamDBStatic.OpenForms, and the last form to close releases it.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Misc;


namespace EDIFACT.StreamDB
{
	/// <summary>
	/// Zusammenfassung für DistributionAlbumFormular.
	/// </summary>
	public class DistributionAlbumFormular : ZephirBaseForm2
	{

		#region Membervariablen

		/// <summary>
		/// Holds the shared StreamDBStatic connection captured in Init and is passed to each
		/// DistributionAlbum this form creates.
		/// </summary>
		private DatabaseLibrary.DB_Connection streamdbcon;
		/// <summary>
		/// Holds the album currently shown, or null when nothing is selected; UpdateButtons,
		/// Speichern and ModifiedHandler all check it first.
		/// </summary>
		private DistributionAlbum aktAlbum;
		private bool isLoading;
		private bool speichert;
		
		private System.ComponentModel.IContainer components;
		private DistributionAlbumSuchPanel ucAlbum;
		private ToolStripButton tsImport;
		private ZephirTabControl tcAlben;
		private TabPage tpAlben;
		private TabPage tpAuswertungen;
		private FocusableGroupBox gbAlbuminformationen;
		private ZephirTextBox tbAlbumName;
		private ZephirLabel laAlbumName;
		private ZephirTextBox tbArtist;
		private ZephirLabel laArtist;
		private FocusableGroupBox gbZuordnungen;
		private ZephirLabel laBarcode;
		private ZephirTextBox tbBarcode;
		private ZephirSplitter zephirSplitter1;
		private FocusableGroupBox gbTitel;
		private RoleListView lvRollen;
		private AlbumTitleListView lvTitel;

		#endregion

		#region Konstruktoren

		public DistributionAlbumFormular()
			: base(default(CallaTia.LizenzTyp), "")
		{
			//
			// Required für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// In dialog mode the OK, cancel and extend buttons are shown, and the search panel loses
		/// 32 pixels of height to make room (for example, the designer height of 544 becomes 512).
		/// </summary>
		public DistributionAlbumFormular(bool dialog) : this()
		{
			isLoading = true;
			Init();
			if (dialog)
			{
				buOK.Visible = true;
				buAbbrechen.Visible = true;
				buErweitern.Visible = true;
				ucAlbum.Size = new Size(ucAlbum.Size.Width, ucAlbum.Size.Height - 32);
			}
			else
			{
				buAbbrechen.Visible = false;
				buOK.Visible = false;
				buErweitern.Visible = false;
			}
			isLoading = false;
		}

		
		private void Init()
		{
			InitZephirBaseClass(ucAlbum, tcAlben, false);

			// Only the first form creates the connection, using the current user's server, port
			// and credentials against the "streamdb" database; later forms reuse it.
			if (StreamDBStatic.StreamDbCon == null)
			{
				StreamDBStatic.StreamDbCon = new DatabaseLibrary.DB_Connection("streamdb", User.Current.Datenbankverbindung.Server, User.Current.Datenbankverbindung.Port, User.Current.Datenbankverbindung.User, User.Current.Datenbankverbindung.Password);
			}
			toolStripBase.Items.Insert(1, tsImport);
			tsImport.ToolTipText = Sprachtools.Translate("Importiert eine Distributionsliste für Audiostreams");
			
			// Registration here lets OnClosed tell when the last form that uses the shared
			// connection has gone.
			StreamDBStatic.OpenForms.Add(this);

			this.streamdbcon = StreamDBStatic.StreamDbCon;

			// These buttons are hidden because Neu and Löschen do nothing on this form.
			this.tsÄnderungen.Visible = false;
			this.tsNeu.Visible = false;
			this.tsLöschen.Visible = false;

			ucAlbum.VorauswahlSetzen(null);
			ucAlbum.SucheBeginnen();
			ucAlbum.SuchfeldFokussieren();

			ucAlbum.ActiveListView.ItemActivate += new EventHandler(AlbumListView_ItemActivate);
			ucAlbum.ActiveListView.SelectedIndexChanged +=new EventHandler(AlbumListView_SelectedIndexChanged);

			SetModifiedHandler();
			// The detail tabs start read-only; only Bearbeiten makes them editable.
			SetEditable(this.tcAlben, false);
			this.UpdateButtons();

		}

		#endregion

		#region EventHandler

		private void SetModifiedHandler()
		{
			this.tbAlbumName.ContentChanged += new EventHandler(ModifiedHandler);
			this.tbArtist.ContentChanged += new EventHandler(ModifiedHandler);
		}

		/// <summary>
		/// Removing a newly created delegate works because delegates compare equal when their
		/// target and method match.
		/// </summary>
		private void ResetModifiedHandler()
		{
			this.tbAlbumName.ContentChanged -= new EventHandler(ModifiedHandler);
			this.tbArtist.ContentChanged -= new EventHandler(ModifiedHandler);
		}

		#endregion

		#region Allgemeine Methoden

		protected override void Verwerfen()
		{
			// This only leaves edit mode; the shown field values are not reloaded here.
			editiermodus = false;
		}

		/// <summary>
		/// For example, with an album loaded but not yet changed, Bearbeiten is enabled and save
		/// and discard are disabled; with no album, every button in this method is disabled.
		/// </summary>
		protected override void UpdateButtons()
		{
			bool ok = aktAlbum != null;
			this.tsBearbeiten.Enabled = ok && !editiermodus;
			this.tsSpeichern.Enabled = ok && aktAlbum.Modified;
			this.tsVerwerfen.Enabled = this.tsSpeichern.Enabled;
			this.tsLöschen.Enabled = ok;
		}


		protected override void Neu()
		{
			// Das brauchen wir nicht
		}
		

		protected override void Bearbeiten()
		{
			 try
			 {
			 	SetEditable(this.tcAlben, true);
      			editiermodus = true;
			 	this.UpdateButtons();
			 }
			 catch (Exception ex)
			 {
			 	MessageBox.Show(this, ex.Message);
			 }
		}
		

		protected override void Löschen()
		{
			// Das brauchen wir nicht
		}


        /// <summary>
        /// Requires aktAlbum to be non-null. The barcode is only displayed, and DatenAusDialog
        /// copies back only the name and artist.
        /// </summary>
        protected override void MaskenLaden()
        {
        	tbBarcode.Text = aktAlbum.Barcode;
        	tbAlbumName.Text = aktAlbum.AlbumName;
        	tbArtist.Text = aktAlbum.Artist;

			lvRollen.FillListView(null, AktAlbum, null, null);
			lvTitel.FillListView(AktAlbum);
        }
		
		private void DatenAusDialog()
		{
        	aktAlbum.AlbumName = tbAlbumName.Text;
        	aktAlbum.Artist = tbArtist.Text;
		}


		protected override bool Speichern()
		{
			// The speichert flag blocks a second save while one is in progress. It is reset on
			// every path that set it, including the validation failure and the exception path, so a failed
			// save never locks later saves.
			if ((this.aktAlbum != null) && (!speichert))
			{
				try
				{
					// Validation runs before the guard flag is set, so invalid input returns false
					// without any save being attempted.
					if (ValidateAllControls(this.tcAlben))
					{
						speichert = true;
						DatenAusDialog();
      					this.aktAlbum.Save();
						this.UpdateButtons();
						// The buttons are refreshed and the form reloaded after the album is
						// stored, and then focus returns to the album list.
						this.Neuladen();
						speichert = false;
      					ucAlbum.ActiveListView.Focus();
      					return true;

					}
					else
					{
						this.UpdateButtons();
						speichert = false;
	      				return false;
					}
				}
				catch (Exception e)
				{
					speichert = false;
					ZephirEvents.Notification(e);
	      			return false;
				}
			}
			else
	      	{
				return false;
	      	}
		}
		

		#endregion
		#region Properties

		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get {return aktAlbum;}
		}

		public DistributionAlbum AktAlbum
		{
			get
			{
				return this.aktAlbum;
			}
		}

		#endregion

		#region EventHandler

		/// <summary>
		/// EventHandler für zu ändernde Album Controls
		/// </summary>
		private void ModifiedHandler(object sender, System.EventArgs args)
		{
        	// Because the handler ignores changes outside edit mode, the text that MaskenLaden
        	// writes while loading never marks the album modified; only the first change calls
        	// SetModified.
        	if (aktAlbum == null || !editiermodus)
        		return;
        	if (!aktAlbum.Modified)
        	{
        		aktAlbum.SetModified();
				this.UpdateButtons();
        	}
		}

		
		protected override void OnClosing(CancelEventArgs e)
		{
			// The handlers are detached while the base class handles closing, so control changes
			// made then do not mark the album modified; they are reattached if the close is
			// cancelled.
			this.ResetModifiedHandler();
			base.OnClosing(e);
			if (e.Cancel)
				this.SetModifiedHandler();
		}


		protected override void OnClosed(EventArgs e)
		{
			// The Contains check stops a repeated close from removing the form twice. When the
			// count reaches zero, the connection is closed and nulled so the next Init creates a
			// fresh one.
			if (StreamDBStatic.OpenForms.Contains(this))
			{
				StreamDBStatic.OpenForms.Remove(this);
				if (StreamDBStatic.OpenForms.Count == 0)
				{
					StreamDBStatic.StreamDbCon.Close();
					StreamDBStatic.StreamDbCon = null;
				}
			}
			base.OnClosed(e);
		}
		

		public void AlbumListView_SelectedIndexChanged(object sender, System.EventArgs args)
		{
			// Runs only when exactly one album is selected. Edit mode is cleared first so the
			// newly loaded album opens read-only.
			if (ucAlbum.ActiveListView.SelectedItems.Count == 1)
			{
				try
				{
					editiermodus = false;
					this.Speicherabfrage();
					// The selection is checked again after Speicherabfrage, because it can be
					// empty by then; in that case the mask is cleared.
					if (ucAlbum.ActiveListView.SelectedItems.Count > 0)
					{
						aktAlbum = new DistributionAlbum(streamdbcon);
						// The Tag must hold an int id; if it does not, the cast throws and the
						// catch block resets the form.
						aktAlbum.Load((int)ucAlbum.ActiveListView.SelectedItems[0].Tag);
						this.MaskenLaden();
					}
					else
					{
						aktAlbum = null;

						if (ucAlbum.ActiveListView.FocusedItem != null)
							ucAlbum.ActiveListView.FocusedItem.Selected = false;
						LeereMaskeLaden(this.tcAlben);
						SetEditable(this.tcAlben, false);
					}
					SetEditable(this.tcAlben, false);
					this.UpdateButtons();
				}
				catch (Exception ex)
				{
					// On any failure the form falls back to an empty, read-only mask with no
					// current album.
					aktAlbum = null;
					LeereMaskeLaden(this.tcAlben);
					SetEditable(this.tcAlben, false);
					this.UpdateButtons();
					ZephirEvents.Notification(ex);
				}
			}
		}

		public void AlbumListView_ItemActivate(object sender, System.EventArgs args)
		{
			// Activating a list item enters edit mode only when an album is loaded and editing is
			// currently allowed.
			if ((aktAlbum != null) && (tsBearbeiten.Enabled))
				Bearbeiten();
		}
		
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == tsImport)
			{
				try
				{
					// If BeginAddChild refuses, no import window is created; on an exception the
					// pending child is ended with null, license exceptions are swallowed and all
					// others are rethrown.
					if (!MdiHelper.BeginAddChild(typeof(DistributionListImportFormular)))
						return;

					MdiHelper.EndAddChild(new DistributionListImportFormular());
				}
				catch (Exception ex)
				{
					MdiHelper.EndAddChild(null);
					if (!(ex is CallaTia.LicenseException))
						throw;
				}
			}
			else
				base.OnToolstripItemClick(e);
		}




		#endregion

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer's component container before the base form disposes its own
			// resources.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung -
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionAlbumFormular));
			this.tsImport = new ToolStripButton();
			this.ucAlbum = new EDIFACT.StreamDB.DistributionAlbumSuchPanel();
			this.tcAlben = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpAlben = new TabPage();
			this.gbZuordnungen = new WindowsControlLibrary.FocusableGroupBox();
			this.lvRollen = new EDIFACT.StreamDB.RoleListView();
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.gbTitel = new WindowsControlLibrary.FocusableGroupBox();
			this.lvTitel = new EDIFACT.StreamDB.AlbumTitleListView();
			this.gbAlbuminformationen = new WindowsControlLibrary.FocusableGroupBox();
			this.laBarcode = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBarcode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbArtist = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laArtist = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAlbumName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laAlbumName = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tpAuswertungen = new TabPage();
			this.tcAlben.SuspendLayout();
			this.tpAlben.SuspendLayout();
			this.gbZuordnungen.SuspendLayout();
			this.gbTitel.SuspendLayout();
			this.gbAlbuminformationen.SuspendLayout();
			this.SuspendLayout();

			this.buAbbrechen.Location = new System.Drawing.Point(276, 601);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			this.buErweitern.Location = new System.Drawing.Point(356, 601);
			this.buOK.Location = new System.Drawing.Point(198, 601);
			this.tsImport.AutoSize = false;
			this.tsImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsImport.ImageScaling = ToolStripItemImageScaling.None;
			this.tsImport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsImport.Name = "tsImport";
			this.tsImport.Size = new System.Drawing.Size(70, 36);
			this.tsImport.Text = "Import";
			this.tsImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsImport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;

			this.ucAlbum.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			this.ucAlbum.AutomatischeSuche = true;
			this.ucAlbum.Location = new System.Drawing.Point(0, 48);
			this.ucAlbum.Name = "ucAlbum";
			this.ucAlbum.ProtectedSperre = true;
			this.ucAlbum.Size = new System.Drawing.Size(394, 544);
			this.ucAlbum.SucheBeimStart = true;
			this.ucAlbum.TabIndex = 48;

			this.tcAlben.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tcAlben.ControlGuid = new System.Guid("c490979b-dea1-43f8-a18b-a3792a969d59");
			this.tcAlben.Controls.Add(this.tpAlben);
			this.tcAlben.Controls.Add(this.tpAuswertungen);
			this.tcAlben.Location = new System.Drawing.Point(396, 48);
			this.tcAlben.Name = "tcAlben";
			this.tcAlben.SelectedIndex = 0;
			this.tcAlben.Size = new System.Drawing.Size(568, 580);
			this.tcAlben.TabIndex = 1;

			this.tpAlben.BackColor = System.Drawing.SystemColors.Control;
			this.tpAlben.Controls.Add(this.gbZuordnungen);
			this.tpAlben.Controls.Add(this.zephirSplitter1);
			this.tpAlben.Controls.Add(this.gbTitel);
			this.tpAlben.Controls.Add(this.gbAlbuminformationen);
			this.tpAlben.Location = new System.Drawing.Point(4, 24);
			this.tpAlben.Name = "tpAlben";
			this.tpAlben.Padding = new System.Windows.Forms.Padding(3);
			this.tpAlben.Size = new System.Drawing.Size(560, 552);
			this.tpAlben.TabIndex = 0;
			this.tpAlben.Text = "Alben";


			this.gbZuordnungen.Controls.Add(this.lvRollen);
			this.gbZuordnungen.Dock = DockStyle.Fill;
			this.gbZuordnungen.Location = new System.Drawing.Point(3, 270);
			this.gbZuordnungen.Name = "gbZuordnungen";
			this.gbZuordnungen.Size = new System.Drawing.Size(554, 279);
			this.gbZuordnungen.TabIndex = 3;
			this.gbZuordnungen.TabStop = false;
			this.gbZuordnungen.Text = "Zuordnungen";

			this.lvRollen.AllowColumnReorder = true;
			this.lvRollen.AllowDrop = true;
			this.lvRollen.BackColor = System.Drawing.SystemColors.Window;
			this.lvRollen.Dock = DockStyle.Fill;
			this.lvRollen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRollen.FullRowSelect = true;
			this.lvRollen.GridLines = true;
			this.lvRollen.HideSelection = false;
			this.lvRollen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvRollen.Location = new System.Drawing.Point(3, 17);
			this.lvRollen.MultiSelect = true;
			this.lvRollen.Name = "lvRollen";
			this.lvRollen.Protected = false;
			this.lvRollen.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvRollen.RecoverConditions = new bool[5];
			this.lvRollen.RecoverIndexes = new int[2] { -1, -1 };
			this.lvRollen.RecoverText = "";
			this.lvRollen.Size = new System.Drawing.Size(548, 259);
			this.lvRollen.SpalteAnpassen = true;
			this.lvRollen.SpaltenGeschützt = new int[6] {0, 0, 0, 0, 0, 0};
			this.lvRollen.TabIndex = 0;
			this.lvRollen.UseCompatibleStateImageBehavior = false;
			this.lvRollen.View = System.Windows.Forms.View.Details;

			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.zephirSplitter1.Location = new System.Drawing.Point(3, 255);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(554, 15);
			this.zephirSplitter1.TabIndex = 5;
			this.zephirSplitter1.TabStop = false;

			this.gbTitel.Controls.Add(this.lvTitel);
			this.gbTitel.Dock = DockStyle.Top;
			this.gbTitel.Location = new System.Drawing.Point(3, 76);
			this.gbTitel.Name = "gbTitel";
			this.gbTitel.Size = new System.Drawing.Size(554, 179);
			this.gbTitel.TabIndex = 4;
			this.gbTitel.TabStop = false;
			this.gbTitel.Text = "Titel";

			this.lvTitel.AllowColumnReorder = true;
			this.lvTitel.AllowDrop = true;
			this.lvTitel.BackColor = System.Drawing.SystemColors.Window;
			this.lvTitel.Dock = DockStyle.Fill;
			this.lvTitel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTitel.FullRowSelect = true;
			this.lvTitel.GridLines = true;
			this.lvTitel.HideSelection = false;
			this.lvTitel.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvTitel.Location = new System.Drawing.Point(3, 17);
			this.lvTitel.MultiSelect = true;
			this.lvTitel.Name = "lvTitel";
			this.lvTitel.Protected = false;
			this.lvTitel.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvTitel.RecoverConditions = new bool[5];
			this.lvTitel.RecoverIndexes = new int[2] { -1, -1 };
			this.lvTitel.RecoverText = "";
			this.lvTitel.Size = new System.Drawing.Size(548, 159);
			this.lvTitel.SpalteAnpassen = true;
			this.lvTitel.SpaltenGeschützt = new int[3] {0, 0, 0};
			this.lvTitel.TabIndex = 0;
			this.lvTitel.UseCompatibleStateImageBehavior = false;
			this.lvTitel.View = System.Windows.Forms.View.Details;

			this.gbAlbuminformationen.Controls.Add(this.laBarcode);
			this.gbAlbuminformationen.Controls.Add(this.tbBarcode);
			this.gbAlbuminformationen.Controls.Add(this.tbArtist);
			this.gbAlbuminformationen.Controls.Add(this.laArtist);
			this.gbAlbuminformationen.Controls.Add(this.tbAlbumName);
			this.gbAlbuminformationen.Controls.Add(this.laAlbumName);
			this.gbAlbuminformationen.Dock = DockStyle.Top;
			this.gbAlbuminformationen.Location = new System.Drawing.Point(3, 3);
			this.gbAlbuminformationen.Name = "gbAlbuminformationen";
			this.gbAlbuminformationen.Size = new System.Drawing.Size(554, 73);
			this.gbAlbuminformationen.TabIndex = 0;
			this.gbAlbuminformationen.TabStop = false;
			this.gbAlbuminformationen.Text = "Albuminformationen";

			this.laBarcode.AutoSize = true;
			this.laBarcode.Location = new System.Drawing.Point(6, 17);
			this.laBarcode.Name = "laBarcode";
			this.laBarcode.Size = new System.Drawing.Size(53, 15);
			this.laBarcode.TabIndex = 9;
			this.laBarcode.Text = "Barcode";
			this.laBarcode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.tbBarcode.BackColor = System.Drawing.Color.Beige;
			this.tbBarcode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBarcode.Location = new System.Drawing.Point(65, 14);
			this.tbBarcode.MaxLength = 32767;
			this.tbBarcode.Name = "tbBarcode";
			this.tbBarcode.Protected = true;
			this.tbBarcode.ProtectedSperre = true;
			this.tbBarcode.ReadOnly = true;
			this.tbBarcode.Size = new System.Drawing.Size(106, 21);
			this.tbBarcode.TabIndex = 8;
			this.tbBarcode.TabStop = false;
			
			this.tbArtist.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.tbArtist.Location = new System.Drawing.Point(225, 41);
			this.tbArtist.MaxLength = 32767;
			this.tbArtist.Name = "tbArtist";
			this.tbArtist.Size = new System.Drawing.Size(322, 21);
			this.tbArtist.TabIndex = 7;

			this.laArtist.AutoSize = true;
			this.laArtist.Location = new System.Drawing.Point(177, 44);
			this.laArtist.Name = "laArtist";
			this.laArtist.Size = new System.Drawing.Size(34, 15);
			this.laArtist.TabIndex = 6;
			this.laArtist.Text = "Artist";
			this.laArtist.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.tbAlbumName.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.tbAlbumName.Location = new System.Drawing.Point(225, 14);
			this.tbAlbumName.MaxLength = 32767;
			this.tbAlbumName.Name = "tbAlbumName";
			this.tbAlbumName.Size = new System.Drawing.Size(322, 21);
			this.tbAlbumName.TabIndex = 5;

			this.laAlbumName.AutoSize = true;
			this.laAlbumName.Location = new System.Drawing.Point(177, 17);
			this.laAlbumName.Name = "laAlbumName";
			this.laAlbumName.Size = new System.Drawing.Size(42, 15);
			this.laAlbumName.TabIndex = 4;
			this.laAlbumName.Text = "Album";
			this.laAlbumName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.tpAuswertungen.BackColor = System.Drawing.SystemColors.Control;
			this.tpAuswertungen.Location = new System.Drawing.Point(4, 24);
			this.tpAuswertungen.Name = "tpAuswertungen";
			this.tpAuswertungen.Padding = new System.Windows.Forms.Padding(3);
			this.tpAuswertungen.Size = new System.Drawing.Size(560, 552);
			this.tpAuswertungen.TabIndex = 1;
			this.tpAuswertungen.Text = "Auswertungen";
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(964, 630);
			this.Controls.Add(this.tcAlben);
			this.Controls.Add(this.ucAlbum);
			this.Name = "DistributionAlbumFormular";
			this.Text = "StreamDB - Alben";

			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.ucAlbum, 0);
			this.Controls.SetChildIndex(this.tcAlben, 0);
			this.tcAlben.ResumeLayout(false);
			this.tpAlben.ResumeLayout(false);
			this.gbZuordnungen.ResumeLayout(false);
			this.gbTitel.ResumeLayout(false);
			this.gbAlbuminformationen.ResumeLayout(false);
			this.gbAlbuminformationen.PerformLayout();
			this.ResumeLayout(false);
		}
			#endregion

   	}
}
