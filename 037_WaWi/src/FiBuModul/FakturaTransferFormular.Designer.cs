using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using WindowsControlLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul
{
	public class FakturaTransferFormular : ZephirBaseForm
	{
		private System.ComponentModel.IContainer components;
		private GroupBox gbSteuerschlüssel;
		private ZephirLabel label43;
		private ZephirLabel label42;
		private SteuerschlüsselPicker ucStSchlVerkauf;
		private SteuerschlüsselPicker ucStSchlEinkauf;
		private ImageList imageList;
		private IntegerTextBox tbStSchlNeuEK;
		private ZephirRichTextBox riInfo;
		private ZephirLabel label3;
		private ZephirLabel label4;
		private GroupBox groupBox1;
		private ZephirLabel label1;
		private IntegerTextBox tbMwStNFalt;
		private ZephirLabel label2;
		private ZephirLabel label5;
		private IntegerTextBox tbVorstalt;
		private IntegerTextBox tbVorstneu;
		private IntegerTextBox tbMwStNFneu;
		private ZephirLabel label9;
		private ZephirLabel label10;
		private ZephirLabel label11;
		private IntegerTextBox tbMwStalt;
		private IntegerTextBox tbMwStneu;
		private IntegerTextBox tbStSchlNeuVK;
		private FiBuParameter fibuParameter;
		private ToolBarButton buAusführen;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FakturaTransferFormular));
			this.gbSteuerschlüssel = new GroupBox();
			this.label4 = new ZephirLabel();
			this.label3 = new ZephirLabel();
			this.tbStSchlNeuEK = new IntegerTextBox();
			this.tbStSchlNeuVK = new IntegerTextBox();
			this.label43 = new ZephirLabel();
			this.label42 = new ZephirLabel();
			this.ucStSchlVerkauf = new SteuerschlüsselPicker();
			this.ucStSchlEinkauf = new SteuerschlüsselPicker();
			this.imageList = new ImageList(this.components);
			this.riInfo = new ZephirRichTextBox();
			this.groupBox1 = new GroupBox();
			this.label1 = new ZephirLabel();
			this.tbMwStNFalt = new IntegerTextBox();
			this.tbMwStalt = new IntegerTextBox();
			this.label2 = new ZephirLabel();
			this.label5 = new ZephirLabel();
			this.tbVorstalt = new IntegerTextBox();
			this.tbVorstneu = new IntegerTextBox();
			this.tbMwStneu = new IntegerTextBox();
			this.tbMwStNFneu = new IntegerTextBox();
			this.label9 = new ZephirLabel();
			this.label10 = new ZephirLabel();
			this.label11 = new ZephirLabel();
			this.gbSteuerschlüssel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buNeu
			// 
			this.buNeu.ToolTipText = "Lädt die Voreinstellungen aus der FiBu-Einrichtung - F7";
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(760, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(176, 408);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(96, 408);
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(256, 408);
			this.buErweitern.Name = "buErweitern";
			// 
			// gbSteuerschlüssel
			// 
			this.gbSteuerschlüssel.Controls.Add(this.label4);
			this.gbSteuerschlüssel.Controls.Add(this.label3);
			this.gbSteuerschlüssel.Controls.Add(this.tbStSchlNeuEK);
			this.gbSteuerschlüssel.Controls.Add(this.tbStSchlNeuVK);
			this.gbSteuerschlüssel.Controls.Add(this.label43);
			this.gbSteuerschlüssel.Controls.Add(this.label42);
			this.gbSteuerschlüssel.Controls.Add(this.ucStSchlVerkauf);
			this.gbSteuerschlüssel.Controls.Add(this.ucStSchlEinkauf);
			this.gbSteuerschlüssel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbSteuerschlüssel.Location = new System.Drawing.Point(0, 317);
			this.gbSteuerschlüssel.Name = "gbSteuerschlüssel";
			this.gbSteuerschlüssel.Size = new System.Drawing.Size(760, 104);
			this.gbSteuerschlüssel.TabIndex = 47;
			this.gbSteuerschlüssel.TabStop = false;
			this.gbSteuerschlüssel.Text = "Steuerschlüssel";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(424, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 21);
			this.label4.TabIndex = 59;
			this.label4.Text = "Verkauf neu";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(424, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 21);
			this.label3.TabIndex = 59;
			this.label3.Text = "Einkauf neu";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStSchlNeuEK
			// 
			this.tbStSchlNeuEK.Location = new System.Drawing.Point(504, 32);
			this.tbStSchlNeuEK.MaxLength = 11;
			this.tbStSchlNeuEK.Name = "tbStSchlNeuEK";
			this.tbStSchlNeuEK.Size = new System.Drawing.Size(64, 21);
			this.tbStSchlNeuEK.TabIndex = 64;
			// 
			// tbStSchlNeuVK
			// 
			this.tbStSchlNeuVK.Location = new System.Drawing.Point(504, 64);
			this.tbStSchlNeuVK.MaxLength = 11;
			this.tbStSchlNeuVK.Name = "tbStSchlNeuVK";
			this.tbStSchlNeuVK.Size = new System.Drawing.Size(64, 21);
			this.tbStSchlNeuVK.TabIndex = 64;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(16, 64);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(88, 22);
			this.label43.TabIndex = 60;
			this.label43.Text = "Verkauf alt";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(16, 32);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(88, 22);
			this.label42.TabIndex = 59;
			this.label42.Text = "Einkauf alt";
			this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucStSchlVerkauf
			// 
			this.ucStSchlVerkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucStSchlVerkauf.Location = new System.Drawing.Point(112, 64);
			this.ucStSchlVerkauf.Name = "ucStSchlVerkauf";
			this.ucStSchlVerkauf.NullZulässig = false;
			this.ucStSchlVerkauf.Nummer = "";
			this.ucStSchlVerkauf.Protected = true;
			this.ucStSchlVerkauf.ProtectedSperre = true;
			this.ucStSchlVerkauf.Size = new System.Drawing.Size(280, 22);
			this.ucStSchlVerkauf.TabIndex = 57;
			this.ucStSchlVerkauf.TabStop = false;
			// 
			// ucStSchlEinkauf
			// 
			this.ucStSchlEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucStSchlEinkauf.Location = new System.Drawing.Point(112, 32);
			this.ucStSchlEinkauf.Name = "ucStSchlEinkauf";
			this.ucStSchlEinkauf.NullZulässig = false;
			this.ucStSchlEinkauf.Nummer = "";
			this.ucStSchlEinkauf.Protected = true;
			this.ucStSchlEinkauf.ProtectedSperre = true;
			this.ucStSchlEinkauf.Size = new System.Drawing.Size(280, 21);
			this.ucStSchlEinkauf.TabIndex = 56;
			this.ucStSchlEinkauf.TabStop = false;
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// riInfo
			// 
			this.riInfo.AcceptsTab = true;
			this.riInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.riInfo.BackColor = System.Drawing.Color.Beige;
			this.riInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.riInfo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.riInfo.HideSelection = false;
			this.riInfo.Location = new System.Drawing.Point(16, 56);
			this.riInfo.Name = "riInfo";
			this.riInfo.Protected = true;
			this.riInfo.ProtectedSperre = true;
			this.riInfo.ReadOnly = true;
			this.riInfo.Size = new System.Drawing.Size(736, 160);
			this.riInfo.TabIndex = 50;
			this.riInfo.Text = "Für die Mehrwertsteuerumstellung ist es erforderlich, dass jeweils im Einkauf un" +
				"d im Verkauf ein neuer Steuerschlüssel für die 19% angelegt wird. \r\nBitte verg" +
				"eben Sie die neuen Nummern.\r\n\r\nBitte beachten Sie, dass Sie ggf. noch weitere" +
				" Konten anlegen bzw. ändern müssen. Nähere Informat" +
				"ionen dazu holen Sie sich bi" +
				"tte bei Ihrem Zephir-Händler oder Ihrem Steuerberater ein.";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbMwStNFalt);
			this.groupBox1.Controls.Add(this.tbMwStalt);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.tbVorstalt);
			this.groupBox1.Controls.Add(this.tbVorstneu);
			this.groupBox1.Controls.Add(this.tbMwStneu);
			this.groupBox1.Controls.Add(this.tbMwStNFneu);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox1.Location = new System.Drawing.Point(0, 217);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(760, 100);
			this.groupBox1.TabIndex = 51;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Sachkonten";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 21);
			this.label1.TabIndex = 59;
			this.label1.Text = "Mehrwertsteuer NF alt";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMwStNFalt
			// 
			this.tbMwStNFalt.BackColor = System.Drawing.Color.Beige;
			this.tbMwStNFalt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMwStNFalt.Location = new System.Drawing.Point(160, 24);
			this.tbMwStNFalt.MaxLength = 11;
			this.tbMwStNFalt.Name = "tbMwStNFalt";
			this.tbMwStNFalt.Protected = true;
			this.tbMwStNFalt.ProtectedSperre = true;
			this.tbMwStNFalt.ReadOnly = true;
			this.tbMwStNFalt.Size = new System.Drawing.Size(64, 21);
			this.tbMwStNFalt.TabIndex = 64;
			this.tbMwStNFalt.TabStop = false;
			// 
			// tbMwStalt
			// 
			this.tbMwStalt.BackColor = System.Drawing.Color.Beige;
			this.tbMwStalt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMwStalt.Location = new System.Drawing.Point(160, 48);
			this.tbMwStalt.MaxLength = 11;
			this.tbMwStalt.Name = "tbMwStalt";
			this.tbMwStalt.Protected = true;
			this.tbMwStalt.ProtectedSperre = true;
			this.tbMwStalt.ReadOnly = true;
			this.tbMwStalt.Size = new System.Drawing.Size(64, 21);
			this.tbMwStalt.TabIndex = 64;
			this.tbMwStalt.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 21);
			this.label2.TabIndex = 59;
			this.label2.Text = "Mehrwertsteuer alt";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 21);
			this.label5.TabIndex = 59;
			this.label5.Text = "Vorsteuer alt";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVorstalt
			// 
			this.tbVorstalt.Location = new System.Drawing.Point(160, 72);
			this.tbVorstalt.MaxLength = 11;
			this.tbVorstalt.Name = "tbVorstalt";
			this.tbVorstalt.Size = new System.Drawing.Size(64, 21);
			this.tbVorstalt.TabIndex = 64;
			// 
			// tbVorstneu
			// 
			this.tbVorstneu.Location = new System.Drawing.Point(384, 72);
			this.tbVorstneu.MaxLength = 11;
			this.tbVorstneu.Name = "tbVorstneu";
			this.tbVorstneu.Size = new System.Drawing.Size(64, 21);
			this.tbVorstneu.TabIndex = 64;
			// 
			// tbMwStneu
			// 
			this.tbMwStneu.Location = new System.Drawing.Point(384, 48);
			this.tbMwStneu.MaxLength = 11;
			this.tbMwStneu.Name = "tbMwStneu";
			this.tbMwStneu.Size = new System.Drawing.Size(64, 21);
			this.tbMwStneu.TabIndex = 64;
			// 
			// tbMwStNFneu
			// 
			this.tbMwStNFneu.Location = new System.Drawing.Point(384, 24);
			this.tbMwStNFneu.MaxLength = 11;
			this.tbMwStNFneu.Name = "tbMwStNFneu";
			this.tbMwStNFneu.Size = new System.Drawing.Size(64, 21);
			this.tbMwStNFneu.TabIndex = 64;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(240, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(128, 21);
			this.label9.TabIndex = 59;
			this.label9.Text = "Umsatzsteuer neu";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(240, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(136, 21);
			this.label10.TabIndex = 59;
			this.label10.Text = "Mehrwertsteuer NF neu";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(240, 72);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(136, 21);
			this.label11.TabIndex = 59;
			this.label11.Text = "Vorsteuer neu";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FakturaTransferFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(760, 421);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.riInfo);
			this.Controls.Add(this.gbSteuerschlüssel);
			this.Name = "FakturaTransferFormular";
			this.Text = "Mehrwertsteuerumstellung";
			this.Controls.SetChildIndex(this.gbSteuerschlüssel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.riInfo, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.gbSteuerschlüssel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		public FakturaTransferFormular() : base(CallaTia.LizenzTyp.Otto, "40")
		{
			if(!this.DesignMode)
			{
				fibuParameter = FiBuParameter.GetFibuParameter(user);
				if(fibuParameter.SteuerschlüsselEinkauf.Steuersatz == 19)
					throw new DatabaseLibrary.Base.ZephirIllegalOperationException(Sprachtools.Translate("Der Mandant wurde bereits umgestellt!"));
			}
			this.InitializeComponent();
		}

		public FakturaTransferFormular(Benutzerverwaltung.User user) : base(CallaTia.LizenzTyp.Otto, "40")
		{
			if(!this.DesignMode)
			{
				fibuParameter = FiBuParameter.GetFibuParameter(user);
				if(fibuParameter.SteuerschlüsselEinkauf.Steuersatz == 19)
					throw new DatabaseLibrary.Base.ZephirIllegalOperationException(Sprachtools.Translate("Der Mandant wurde bereits umgestellt!"));
			}
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			this.InitializeComponent();

			// Mit ZephirBaseClass verknüpfen
			if(this.DesignMode) return;
			this.InitZephirBaseClass(null, null, false);
			this.HandBuchTyp=WindowsControlLibrary.Base.Helper.HandBuchTyp.FiBu_Mehrwertsteuerumstellung;
			ucStSchlEinkauf.Schlüsselart = SchlüsselArt.Vorsteuer;
			ucStSchlVerkauf.Schlüsselart= SchlüsselArt.Mehrwertsteuer;
			LoadDefaultButtons();
			Editiermodus(false);
			LeereMaskeLaden(gbSteuerschlüssel);
		}

		private void LoadDefaultButtons()
		{
			buAusführen = new ToolBarButton("Ausführen");
			buAusführen.ToolTipText = Sprachtools.Translate("Übernimmt die Voreinstellungen in den Artikelstamm und in die FiBu-Einrichtung - F2");
			buAusführen.ImageIndex = this.AddImageToImageList(imageList.Images[0]);
			toolBar.Buttons.Clear();			
			toolBar.Buttons.AddRange(new ToolBarButton[]{this.buNeu,this.buAusführen,this.buHilfe,this.buBeenden});
		}

		protected override void UpdateButtons()
		{
			this.buAusführen.Enabled = this.fibuParameter!= null && this.editiermodus;
			this.buNeu.Enabled = this.fibuParameter != null && !this.editiermodus;
		}

		protected override void Neu()
		{
			if(!this.buNeu.Enabled) return;
			if (this.UserTest() >1)
			{
				MessageBox.Show(Sprachtools.Translate("Während der Umstellung müssen ALLE anderen Nutzer das Programm verlassen."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);	
				return;
			}	
			this.MaskenLaden();	
			Editiermodus(true);
		}

		protected  override void Drucken()
		{
		}

		protected  override void Schnelldrucken()
		{
		}
	
		protected  override void Kopieren()
		{
		}

		protected  override bool Speichern()
		{
			return true;		
		}

		protected  override void Bearbeiten()
		{
		}		

		protected override void Löschen()
		{	
		}		

		protected override void Verwerfen()
		{
		}

		protected override void MaskenLaden()
		{
			if(fibuParameter != null) 
			{
				ucStSchlEinkauf.Steuerschlüssel = fibuParameter.SteuerschlüsselEinkauf;
				ucStSchlVerkauf.Steuerschlüssel = fibuParameter.SteuerschlüsselVerkauf;
				FiBuParameter neu = FiBuParameter.GetFibuParameter();
				tbMwStalt.Value =neu.MwStkonto!=null?neu.MwStkonto.KontoNr:0;
				tbVorstalt.Value =neu.Vorsteuerkonto!=null?neu.Vorsteuerkonto.KontoNr:0;
				tbMwStNFalt.Value =1765;
				tbMwStneu.Value =1776;
				tbVorstneu.Value =1576;
				tbMwStNFneu.Value =1766;
				
			}
			else LeereMaskeLaden(gbSteuerschlüssel);			
		}

		public void Ausführen()
		{
			if ( this.UserTest()>1)
			{
				MessageBox.Show(Sprachtools.Translate("Während der Umstellung müssen ALLE anderen Nutzer das Programm verlassen."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			TransferDialog formular = new TransferDialog();
			if (formular.ShowDialog() == DialogResult.OK) 
			{
				try
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
					Mehrwertsteuerumstellung mwst = new Mehrwertsteuerumstellung();
					mwst.StSchlEinkaufID = ucStSchlEinkauf.DatensatzID;
					mwst.StSchlVerkaufID = ucStSchlVerkauf.DatensatzID;
					mwst.StSchlEinkaufNeuID = tbStSchlNeuEK.Value;
					mwst.StSchlVerkaufNeuID = tbStSchlNeuVK.Value;
					mwst.MehrwertsteuerAlt = tbMwStalt.Value;
					mwst.VorsteuerAlt = tbVorstalt.Value;
					mwst.MehrwertsteuerNFAlt = tbMwStNFalt.Value;
					mwst.MehrwertsteuerNeu = tbMwStneu.Value;
					mwst.VorsteuerNeu = tbVorstneu.Value;
					mwst.MehrwertsteuerNFNeu = tbMwStNFneu.Value;
					WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this,Sprachtools.Translate("Daten werden übernommen..."));
					try
					{
						mwst.Validieren();
						if (formular.FiBu)
							mwst.ÜbernehmenInFiBu();
						if (formular.Artikelstamm)
							mwst.ÜbernehmenInArtikelstamm();
						mwst.VorlageBelegeUmstellen();
						mwst.UpdateUstVaKontenzuordnung();
					}
					finally
					{
						WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
					}
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
					ZephirEvents.Notification(Sprachtools.Translate("Die Umstellung wurde erfolgreich ausgeführt. Bitte beachten Sie dass Sie ggf. noch weitere Konten anlegen bzw. ändern müssen. Nähere Informationen dazu holen Sie sich bitte bei Ihrem Zephir-Händler oder Ihrem Steuerberater ein."));
					this.Close();
				}
				catch(Exception ex)
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
					ZephirEvents.Notification(ex);
				}	
			}
		}

		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get{return null;}
		}

		#region Private Methoden

		private int UserTest()
		{
			IList nutzer = CallaTia.Lizenzen.GetUserList(user.Mandant.Datenbank);
			string usercons="";
			foreach (ArrayList al in nutzer)
			{
				usercons = usercons + al[2].ToString()+',';
			}
			if (usercons.Length>0)
			{
				usercons = usercons.Substring(0,usercons.Length-1);
				DatabaseLibrary.ZephirDataTable zdt = new DatabaseLibrary.ZephirDataTable(dbConn,	"SELECT u.aUsername,CONCAT(u.aVName,' ',u.aName),u.dateEingeloggt,u.UserID,u.CurrentPort FROM User u, DbVerbindungen v"
					+ " WHERE v.ConnID in ("+usercons+") AND u.UserID=v.UserID");
				return zdt.RowCount;
			}
			else return 1;
		}
		#endregion

		#region BaseFormOverrides
		
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick(e);
			if(e.Button == this.buAusführen)
			{
				Ausführen();
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
		{
			if(keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateNew))
			{
				Ausführen();
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion

	}
}
