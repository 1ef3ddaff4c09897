/*
 * Two WinForms dialogs for shop-floor data entry. BDEHilfeDlg shows a hint in one of two layouts:
 * a message only, built by CustomInitializeComponent, or a reject-reason code plus a second text,
 * built by InitializeComponent. The constructor sets dlgHasAGCode, and the Paint handler reads it
 * to choose the icon and its position. BDEKorrekturArbeitsgangAutoKorrekturDialog lists the
 * CachedFAP objects passed in, all checked at first. On OK it copies the still-checked ones into
 * the list that ZuKorrigierendeFAP returns.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge.BDE
{
	///<summary>
	/// Summary description for BDEHilfeDlg.
	///</summary>
	public class BDEHilfeDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		/// <summary>
		///  der neue positionswert5BDEhilfeDlg nach umstrukturierung.
		/// </summary>
		private static int icon_posX_variante2 = 30;
		/// <summary>
		/// Used by the Paint handler when dlgHasAGCode is true, so the icon sits at the top left,
		/// above gbAllgemein, which starts at y 55 in that layout.
		/// </summary>
		private static int icon_posY_variante2 = 15;

		/// <summary>
		///  der alte positionswert5BDEhilfeDlg wurde aus quellcode abgeleitet.
		/// </summary>
		private const int icon_posX_variante1 = 28;
		/// <summary>
		/// Used for the message-only layout, where gbAllgemein starts at x 88 and leaves a left
		/// margin for the icon.
		/// </summary>
		private const int icon_posY_variante1 = 35;

		/// <summary>
		/// die bedingung wird getestet in dieser klasse
		/// </summary>
		private bool dlgHasAGCode;
		
		///<summary>
		/// Required designer variable.
		///</summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.GroupBox    gbAllgemein;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbAllgemeinMsg;
		private System.Windows.Forms.GroupBox gbSprachenAGText;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbAGText;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbCode;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		
		///<summary>
		/// Parameterloser Konstruktor, der von BADHTMLForm benutzt wird.
		/// Im Designer darf er nicht gelöscht werden!
		///</summary>
		public BDEHilfeDlg() : base()
		{
			// No Paint handler is attached here, so an instance built this way draws no icon.
			CustomInitializeComponent();
			// Must follow CustomInitializeComponent, because that method sets Protected back to
			// false.
			rtbAllgemeinMsg.Protected = true;
		}

		/// <summary>Konstruktor</summary>
		/// <param name="msg">Einzelvariante mit einem Standardhinweis.</param>
		public BDEHilfeDlg(string msg)
			:base()
		{


			CustomInitializeComponent();

			BackColor = System.Drawing.Color.WhiteSmoke;
			
			rtbAllgemeinMsg.Protected = true;
			dlgHasAGCode = false;
			// Hides the cancel button, so OK is the only button left in the message-only layout.
			buAbbrechen.Visible = false;
			// dlgHasAGCode is false, so the handler draws the exclamation icon at the variante1
			// position.
			Paint += new PaintEventHandler(BDEHilfeDlg_Paint);
			// A null msg leaves the box with the empty text set by the layout.
			if (msg != null)
				rtbAllgemeinMsg.Rtf = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(msg);
		}	


		
		
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="aCode">Ausschussgrund als string</param>
		/// <param name="sp">'Array von Strings' als string um 2 Texte (allgemein, ausschussgrund) zu übergeben. </param>
		public BDEHilfeDlg(string aCode, string [] sp)
		{
			// Uses the full layout, which also creates tbCode, zephirLabel1 and the second text
			// group that this constructor fills.
			InitializeComponent();

			BackColor = System.Drawing.Color.WhiteSmoke;

			zephirLabel1.Text  =  WindowsControlLibrary.Globalization.Sprachtools.Translate("Ausschussgrund") + ":";
			
			
			// Same position as in the layout. With AutoSize on, a longer translated text grows to
			// the right toward tbCode at x 256.
			zephirLabel1.Location = new System.Drawing.Point(145, 21);
			
			Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Hinweis");
			gbSprachenAGText.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ausschussgrundtext");
			gbAllgemein.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Allgemein");
			dlgHasAGCode = true;

			tbCode.Text = aCode;

			Paint += new PaintEventHandler (BDEHilfeDlg_Paint);
			rtbAllgemeinMsg.Protected = true;

			// A non-null sp needs at least two entries: index 0 is the general text and index 1
			// the reject-reason text. A shorter array throws IndexOutOfRangeException.
			if (sp != null) 
			{
				rtbAllgemeinMsg.Rtf = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(sp[0]);
				rtbAGText.Rtf = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(sp[1]);
			}

		}

		
		/// <summary>
		/// Builds a new 45x45 icon on every repaint and draws it at its native size inside a
		/// rectangle the size of the system icon.
		/// </summary>
		private void BDEHilfeDlg_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			System.Drawing.Icon hint;
			if (!dlgHasAGCode )
			{
				hint = new Icon(SystemIcons.Exclamation, 45, 45);
				g.DrawIconUnstretched(hint, new Rectangle(icon_posX_variante1, icon_posY_variante1, 
					SystemIcons.Exclamation.Width, SystemIcons.Exclamation.Height));
			}
			else
			{
				hint = new Icon(SystemIcons.Information, 45, 45);
				g.DrawIconUnstretched(hint, new Rectangle(icon_posX_variante2, icon_posY_variante2, 
					SystemIcons.Information.Width, SystemIcons.Information.Height));
			}
			// Needed because a new Icon object is created on each Paint call.
			hint.Dispose();

		}


		/// <summary>
		/// Creates only gbAllgemein and rtbAllgemeinMsg in a 376x141 client area and moves the
		/// buttons to fit. gbSprachenAGText, rtbAGText, tbCode and zephirLabel1 stay null in this
		/// layout, so code that uses them must only run when dlgHasAGCode is true.
		/// </summary>
		public void CustomInitializeComponent()
		{
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.rtbAllgemeinMsg = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();


			this.buttonPanel.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			this.SuspendLayout();

			
			this.buAbbrechen.Location = new System.Drawing.Point(290, 8);
			this.buOK.Location = new System.Drawing.Point(202, 8);
			this.buttonPanel.Location = new System.Drawing.Point(0, 101);
			this.buttonPanel.Size = new System.Drawing.Size(376, 40);


			//gbAllgemein
			this.gbAllgemein.Controls.Add(this.rtbAllgemeinMsg);
			this.gbAllgemein.Location = new System.Drawing.Point(88, 4);
			this.gbAllgemein.Name = "groupBox1";
			this.gbAllgemein.Size = new System.Drawing.Size(276, 89);
			this.gbAllgemein.TabIndex = 501;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = "Allgemein";
			
			//rtbAllgemeinMsg
			this.rtbAllgemeinMsg.AcceptsTab = true;
			this.rtbAllgemeinMsg.BilderNichtMöglich = false;
			this.rtbAllgemeinMsg.Location = new System.Drawing.Point(7, 17);
			this.rtbAllgemeinMsg.Maxspeicherplatz = 0;
			this.rtbAllgemeinMsg.Name = "rtbAllgemeinMsg";
			this.rtbAllgemeinMsg.Palette = null;
			this.rtbAllgemeinMsg.Protected = false;
			this.rtbAllgemeinMsg.Size = new System.Drawing.Size(263, 64);
			this.rtbAllgemeinMsg.TabIndex = 0;
			this.rtbAllgemeinMsg.Text = "";
			

			this.AutoScaleDimensions = new System.Drawing.SizeF(7, 15);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 141);
			this.Controls.Add(this.gbAllgemein);
			this.Name = "BDEHilfeDlg";
			this.Text = "Hinweis";
			
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbAllgemein, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbAllgemein.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		
		///<summary>
		/// Clean up any resources being used.
		///</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		
		#region Code generated by the Windows Form Designer
		///<summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.rtbAllgemeinMsg = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.gbSprachenAGText = new System.Windows.Forms.GroupBox();
			this.rtbAGText = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.tbCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			this.gbSprachenAGText.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(275, 10);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(187, 10);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 259);
			this.buttonPanel.Size = new System.Drawing.Size(361, 42);
			// 
			// gbAllgemein
			// 
			this.gbAllgemein.Controls.Add(this.rtbAllgemeinMsg);
			this.gbAllgemein.Location = new System.Drawing.Point(10, 55);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(340, 90);
			this.gbAllgemein.TabIndex = 501;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = "Allgemein";
			// 
			// rtbAllgemeinMsg
			// 
			this.rtbAllgemeinMsg.AcceptsTab = true;
			this.rtbAllgemeinMsg.BackColor = System.Drawing.Color.Beige;
			this.rtbAllgemeinMsg.BilderNichtMöglich = false;
			this.rtbAllgemeinMsg.Location = new System.Drawing.Point(7, 17);
			this.rtbAllgemeinMsg.Maxspeicherplatz = ((int)(0));
			this.rtbAllgemeinMsg.Name = "rtbAllgemeinMsg";
			this.rtbAllgemeinMsg.Palette = null;
			this.rtbAllgemeinMsg.Protected = true;
			this.rtbAllgemeinMsg.ReadOnly = true;
			this.rtbAllgemeinMsg.Size = new System.Drawing.Size(326, 65);
			this.rtbAllgemeinMsg.TabIndex = 0;
			this.rtbAllgemeinMsg.Text = "";
			// 
			// gbSprachenAGText
			// 
			this.gbSprachenAGText.Controls.Add(this.rtbAGText);
			this.gbSprachenAGText.Location = new System.Drawing.Point(10, 160);
			this.gbSprachenAGText.Name = "gbSprachenAGText";
			this.gbSprachenAGText.Size = new System.Drawing.Size(340, 90);
			this.gbSprachenAGText.TabIndex = 502;
			this.gbSprachenAGText.TabStop = false;
			this.gbSprachenAGText.Text = "Ausschussgrundtext";
			// 
			// rtbAGText
			// 
			this.rtbAGText.AcceptsTab = true;
			this.rtbAGText.BackColor = System.Drawing.Color.Beige;
			this.rtbAGText.BilderNichtMöglich = false;
			this.rtbAGText.Location = new System.Drawing.Point(6, 21);
			this.rtbAGText.Maxspeicherplatz = ((int)(0));
			this.rtbAGText.Name = "rtbAGText";
			this.rtbAGText.Palette = null;
			this.rtbAGText.Protected = true;
			this.rtbAGText.ReadOnly = true;
			this.rtbAGText.Size = new System.Drawing.Size(326, 65);
			this.rtbAGText.TabIndex = 0;
			this.rtbAGText.Text = "";
			// 
			// tbCode
			// 
			this.tbCode.BackColor = System.Drawing.Color.Beige;
			this.tbCode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbCode.Location = new System.Drawing.Point(256, 19);
			this.tbCode.MaxLength = 32767;
			this.tbCode.Name = "tbCode";
			this.tbCode.Protected = true;
			this.tbCode.ReadOnly = true;
			this.tbCode.Size = new System.Drawing.Size(87, 21);
			this.tbCode.TabIndex = 503;
			this.tbCode.TabStop = false;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(145, 21);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(160, 15);
			this.zephirLabel1.TabIndex = 504;
			this.zephirLabel1.Text = "Ausschussgrund";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BDEHilfeDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(361, 301);
			this.Controls.Add(this.zephirLabel1);
			this.Controls.Add(this.tbCode);
			this.Controls.Add(this.gbSprachenAGText);
			this.Controls.Add(this.gbAllgemein);
			this.Name = "BDEHilfeDlg";
			this.Text = "Hinweis";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbAllgemein, 0);
			this.Controls.SetChildIndex(this.gbSprachenAGText, 0);
			this.Controls.SetChildIndex(this.tbCode, 0);
			this.Controls.SetChildIndex(this.zephirLabel1, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbAllgemein.ResumeLayout(false);
			this.gbSprachenAGText.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
			
		}
		#endregion
	}




	/// <summary>
	/// Dialogbox, die automatisch angezeigt wird, falls bei einem ausschliesslich zurückgemeldeten
	/// Arbeitsgang bewegte und zu bewegende Plos nicht den Zugangssummen des AGs entsprechen.
	/// </summary>
	public class BDEKorrekturArbeitsgangAutoKorrekturDialog : System.Windows.Forms.Form
	{		
		/// <summary>
		/// Filled only by buOK_Click, so it is empty until OK is pressed.
		/// </summary>
		private System.Collections.ArrayList zuKorrigieren;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckedListBox lbArbeitsgänge;
		private System.Windows.Forms.Label laHinweis;
		private System.Windows.Forms.Button buOK;

		/// <summary>
		/// Designerkonstruktor
		/// </summary>
		public BDEKorrekturArbeitsgangAutoKorrekturDialog()
		{			
			InitializeComponent();
			zuKorrigieren = new ArrayList();
		}
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="lwFaps">CachedFaps,die zur Info angezeigt werden sollen.</param>
		public BDEKorrekturArbeitsgangAutoKorrekturDialog(ArrayList lwFaps)
		{
			InitializeComponent();
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			zuKorrigieren = new ArrayList();
			
			laHinweis.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bei ein oder mehreren Arbeitsgängen stimmt die Summe der zurückgemeldeten Positionen nicht mit den Werten des Arbeitsgangs überein. Geben Sie an, für welche Arbeitsgänge automatische Meldungen zur Korrektur angelegt werden sollen.");
			
			// With no current user, the method returns before translating and before filling the
			// list, so the dialog shows an empty list.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			WindowsControlLibrary.Globalization.Sprachtools.ControlÜbersetzen(this);


			// lwFaps must not be null here. Each element is cast to CachedFAP, and an element of
			// any other type throws InvalidCastException.
			foreach (CachedFAP fap in lwFaps)
			{
				this.lbArbeitsgänge.Items.Add(fap); // nicht AGNummer da sind z.B. nachlaufops!
				// Checks the entry just added, so every entry starts out checked.
				lbArbeitsgänge.SetItemChecked(lbArbeitsgänge.Items.Count-1,true);
			}				
		}

		/// <summary>
		/// liefert alle CachedFAP deren Fortschrittszahl im BDE korrigiert werden soll.
		/// Length == 0 <=> keine
		/// </summary>
		public ArrayList ZuKorrigierendeFAP
		{
			get {return zuKorrigieren;}
		}
		
		/// <summary>
		/// Okay as Okay can
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The Enter and Apply keys, as mapped by ZephirTastenBelegung, act as a click on OK.
			// Returning true stops further handling of the key.
			if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Enter) ||
				keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Apply))		
			{
				buOK.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		///<summary>
		/// OK - Knopf
		///</summary>		
		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Appends the checked entries in list order. If none is checked, the list stays at
			// Count 0.
			for (int i=0;i<lbArbeitsgänge.Items.Count;i++)
				if (lbArbeitsgänge.GetItemChecked(i)) 
					zuKorrigieren.Add(lbArbeitsgänge.Items[i]);
		}

		///<summary>
		/// Clean up any resources being used.
		///</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Code

		/// <summary>
		/// buOK has DialogResult.OK, so one click runs buOK_Click and also closes a modal dialog
		/// with OK.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BDEKorrekturArbeitsgangAutoKorrekturDialog));
			this.lbArbeitsgänge = new System.Windows.Forms.CheckedListBox();
			this.laHinweis = new System.Windows.Forms.Label();
			this.buOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbArbeitsgänge
			// 
			this.lbArbeitsgänge.FormattingEnabled = true;
			this.lbArbeitsgänge.Location = new System.Drawing.Point(8, 104);
			this.lbArbeitsgänge.Name = "lbArbeitsgänge";
			this.lbArbeitsgänge.Size = new System.Drawing.Size(272, 109);
			this.lbArbeitsgänge.TabIndex = 0;
			// 
			// laHinweis
			// 
			this.laHinweis.Location = new System.Drawing.Point(8, 8);
			this.laHinweis.Name = "laHinweis";
			this.laHinweis.Size = new System.Drawing.Size(272, 96);
			this.laHinweis.TabIndex = 1;
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(80, 232);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(128, 24);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			this.buOK.UseVisualStyleBackColor = true;
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// BDEKorrekturArbeitsgangAutoKorrekturDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(289, 273);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.laHinweis);
			this.Controls.Add(this.lbArbeitsgänge);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BDEKorrekturArbeitsgangAutoKorrekturDialog";
			this.Text = "BDE-Korrektur";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
