/*
 * Edits one follow-up processing entry for an article: the combo box picks its kind, and each
 * selection swaps a matching editor control into the input panel and, unless the current object
 * already has the matching class, replaces it with a new one bound to the article. One constructor
 * starts a new entry for an article with Packplan preselected; the other opens an existing object
 * with its kind locked. Closing with OK validates, lets the editor control save, then saves the
 * object; any failure keeps the dialog open.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using WindowsControlLibrary;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
	/// <summary>
	/// Summary description for FolgeverarbeitungsDialog.
	/// </summary>
	public class FolgeverarbeitungsDialog : ZephirDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox;
		private ZephirLabel label2;
		private ZephirComboBox cobTyp;
		private System.Windows.Forms.Panel paEingabefelder;
		/// <summary>
		/// Null when the dialog was opened with an existing object.
		/// </summary>
		private Artikel artikel;
		/// <summary>
		/// Editor for the selected kind; null until a supported kind is selected, and disposed on
		/// every switch.
		/// </summary>
		private FolgeverarbeitungsControl folgeverarbeitungsControl;
		/// <summary>
		/// Object being edited; the selection handlers replace it with a fresh instance when its
		/// class does not match the selected kind.
		/// </summary>
		private FolgeverarbeitungsObjekt fvobj;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.paEingabefelder = new System.Windows.Forms.Panel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox.Controls.Add(this.paEingabefelder);
			this.groupBox.Controls.Add(this.label2);
			this.groupBox.Controls.Add(this.cobTyp);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(400, 261);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// paEingabefelder
			// 
			this.paEingabefelder.Location = new System.Drawing.Point(8, 52);
			this.paEingabefelder.Name = "paEingabefelder";
			this.paEingabefelder.Size = new System.Drawing.Size(384, 200);
			this.paEingabefelder.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 25);
			this.label2.TabIndex = 3;
			this.label2.Text = "Typ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobTyp
			// 
			this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTyp.Location = new System.Drawing.Point(104, 24);
			this.cobTyp.Name = "cobTyp";
			this.cobTyp.Size = new System.Drawing.Size(288, 23);
			this.cobTyp.TabIndex = 2;
			this.cobTyp.Validating += new System.ComponentModel.CancelEventHandler(this.FolgeverarbeitungsDialog_Validating);
			this.cobTyp.SelectionChangeCommitted += new System.EventHandler(this.cobTyp_SelectionChangeCommitted);
			this.cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
			// 
			// FolgeverarbeitungsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(403, 301);
			this.Controls.Add(this.groupBox);
			this.Name = "FolgeverarbeitungsDialog";
			this.Text = "Folgeverarbeitung";
			this.Validating += new System.ComponentModel.CancelEventHandler(this.FolgeverarbeitungsDialog_Validating);
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public FolgeverarbeitungsDialog(Artikel artikel)
		{
			InitializeComponent();
			this.artikel = artikel;
			cobTyp.Items.AddRange(FolgeverarbeitungsTyp.GetValues());
			// Assigning the selection runs the SelectedIndexChanged handler, which builds the
			// Packplan editor and, as fvobj is still null, creates a PackplanZuordnung for the
			// article.
			cobTyp.SelectedItem = FolgeverarbeitungsTyp.Packplan;
			ActiveControl = cobTyp;
		}
		public FolgeverarbeitungsDialog(FolgeverarbeitungsObjekt fvobj)
		{
			InitializeComponent();
			// Set before the selection so the handler's class check keeps this object instead of
			// replacing it.
			this.fvobj = fvobj;
			cobTyp.Items.AddRange(FolgeverarbeitungsTyp.GetValues());
			cobTyp.SelectedItem = fvobj.FolgeverarbeitungsTyp;
			cobTyp.Protected = true;
		}
		protected override void  OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Only an OK close is checked; cancelling the dialog saves nothing.
			if(DialogResult == DialogResult.OK)
			{
				try
				{
					// e.Cancel keeps the dialog open when validation fails, no kind is selected or
					// no editor exists, e.g. after an unsupported kind.
					if(!ZephirDialogHelper.ValidateAllControls(this) || cobTyp.SelectedItem == null || folgeverarbeitungsControl == null)
					{
						e.Cancel = true;
						return;
					}

					// The editor saves before the object; the object is then saved through the
					// property.
					folgeverarbeitungsControl.Save();
					this.FolgeverarbeitungsObjekt.Save();
				}
				catch(ApplicationException ex)
				{
					// Only ApplicationException is shown and keeps the dialog open; other
					// exceptions are not caught here.
					ZephirEvents.Notification(ex);
					e.Cancel = true;
					return;
				}
			}
		}
		public FolgeverarbeitungsObjekt FolgeverarbeitungsObjekt
		{
			get 
			{ 
				return fvobj;
			}
		}

		/// <summary>
		/// Same steps as cobTyp_SelectedIndexChanged, run on a user commit. Example: switching from
		/// FolgeArtikel to Rohstoffaufpreis disposes the ZusatzartikelControl and creates a new
		/// RohstoffAufpreis, dropping the unsaved Folgeartikel; switching back creates another
		/// fresh Folgeartikel.
		/// </summary>
		private void cobTyp_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			paEingabefelder.Controls.Clear();
			if(folgeverarbeitungsControl != null)
			{
				folgeverarbeitungsControl.Dispose();
				folgeverarbeitungsControl = null;
			}
			if(cobTyp.SelectedItem == FolgeverarbeitungsTyp.Rohstoffaufpreis)
			{
				folgeverarbeitungsControl = new RohstoffAufpreisControl();
				if(!(fvobj is RohstoffAufpreis))
				{
					fvobj = new RohstoffAufpreis(artikel);
				}
			}
			else if(cobTyp.SelectedItem == FolgeverarbeitungsTyp.FolgeArtikel)
			{
				folgeverarbeitungsControl = new ZusatzartikelControl();
				if(!(fvobj is Folgeartikel))
				{
					fvobj = new Folgeartikel(artikel);
				}
			}
			else if(cobTyp.SelectedItem == FolgeverarbeitungsTyp.AlternativArtikel)
			{
				folgeverarbeitungsControl = new AlternativArtikelControl();
				if(!(fvobj is Alternativartikel))
				{
					fvobj = new Alternativartikel(artikel);
				}
			}
            else if (cobTyp.SelectedItem == FolgeverarbeitungsTyp.Packplan)
            {
                folgeverarbeitungsControl = new PackplanControl();
                ((PackplanControl)folgeverarbeitungsControl).OkButton = OkButton;
                if (!(fvobj is PackplanZuordnung))
                {
                    fvobj = new PackplanZuordnung(artikel);
                }
            }
			else
			{
				// An unknown kind leaves the panel empty and the editor null, so an OK close is
				// cancelled.
				ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("nicht unterstützt"));
				return;
			}
            // OK is enabled before Laden runs, so the editor sees the enabled button while
            // loading.
            OkButton.Enabled = true;
			paEingabefelder.Controls.Add(folgeverarbeitungsControl);
			folgeverarbeitungsControl.Laden(fvobj);
		}

		private void cobTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An empty selection falls back to the first item; that assignment fires this handler
			// again, which builds the editor, so this call stops here.
			if(cobTyp.SelectedIndex == -1)
			{
				cobTyp.SelectedIndex = 0;
				return;
			}
			paEingabefelder.Controls.Clear();
			if(folgeverarbeitungsControl != null)
			{
				folgeverarbeitungsControl.Dispose();
				folgeverarbeitungsControl = null;
			}
			if(cobTyp.SelectedItem == FolgeverarbeitungsTyp.Rohstoffaufpreis)
			{
				folgeverarbeitungsControl = new RohstoffAufpreisControl();
				if(!(fvobj is RohstoffAufpreis))
				{
					fvobj = new RohstoffAufpreis(artikel);
				}
			}
			else if(cobTyp.SelectedItem == FolgeverarbeitungsTyp.FolgeArtikel)
			{
				folgeverarbeitungsControl = new ZusatzartikelControl();
				if(!(fvobj is Folgeartikel))
				{
					fvobj = new Folgeartikel(artikel);
				}
			}
			else if(cobTyp.SelectedItem == FolgeverarbeitungsTyp.AlternativArtikel)
			{
				folgeverarbeitungsControl = new AlternativArtikelControl();
				if(!(fvobj is Alternativartikel))
				{
					fvobj = new Alternativartikel(artikel);
				}
			}
            else if (cobTyp.SelectedItem == FolgeverarbeitungsTyp.Packplan)
            {
                folgeverarbeitungsControl = new PackplanControl();
                ((PackplanControl)folgeverarbeitungsControl).OkButton = OkButton;
                if (!(fvobj is PackplanZuordnung))
                {
                    fvobj = new PackplanZuordnung(artikel);
                }
            }
            else
			{
				ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("nicht unterstützt"));
				return;
			}
            OkButton.Enabled = true;
			paEingabefelder.Controls.Add(folgeverarbeitungsControl);
			folgeverarbeitungsControl.Laden(fvobj);
		}

		/// <summary>
		/// Shared by the combo box and the form: once a kind is chosen, validation locks it;
		/// without a selection validation is cancelled.
		/// </summary>
		private void FolgeverarbeitungsDialog_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(cobTyp.SelectedItem != null)
				cobTyp.Protected = true;
			else
				e.Cancel = true;
		}
	}
}
