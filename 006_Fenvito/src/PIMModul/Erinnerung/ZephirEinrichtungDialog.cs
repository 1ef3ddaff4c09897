/*
 * Shows the setup overview for the current client and lets the user open each area's setup dialog,
 * enabling only the areas whose bit is set in the client's Einrichtungsstatus mask. After each
 * dialog closes, SpeicherAbfrage asks whether that setup is finished, clears the area's bit on Yes
 * and disables its button. When the nichtAuswählbar bit is set and matching rows exist in
 * dbwartung, the constructor switches buZephir into an update mode. In that mode OK is disabled
 * and OnClosing refuses to close until UpdatesFertigstellen succeeds or the user exits the
 * application.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;
using CallaTia;
using WindowsControlLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;

using BelegeModul;
using FiBuModul;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

namespace PIMModul.Erinnerung
{
	/// <summary>
	/// Zusammenfassung für ZephirEinrichtungDialog.
	/// </summary>
	public class ZephirEinrichtungDialog:ZephirBaseDialog
	{
		[DllImport("kernel32.dll", CharSet=CharSet.Unicode)]
		private static extern Int32 Beep(Int32 freq, Int32 length);
 

		/// <summary>
		/// Copy of the client's Einrichtungsstatus taken once in the constructor; a set bit means
		/// that area's setup is still open and its button is enabled.
		/// </summary>
		private int key;
		private User user;
		/// <summary>
		/// While true, OnClosing cancels every attempt to close the dialog, whether it comes from a
		/// button, a key or the window frame.
		/// </summary>
		private bool denyClosing;

		/// <summary>
		/// Holds the dbwartung rows only when the constructor found the nichtAuswählbar bit set;
		/// UpdatesFertigstellen walks these rows, and they are not loaded in any other case.
		/// </summary>
		private ZephirDataTable zdt;
		private DB_Connection dbConn;

		private System.Windows.Forms.Button buOK;
		private ZephirLabel label2;
		private ZephirLabel label1;
		
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox3;
		private ZephirLabel label4;
		private ZephirButton buDokumente;
		private ZephirButton buFiBu;
		private ZephirButton buZephir;
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label3;
		private ZephirButton buPPS;
		private ZephirButton buPersonal;
		private ZephirButton buNummer;
		private ZephirButton buWawi;
		private ZephirButton buMandanten;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private ZephirButton buLizenzen;
		private System.Windows.Forms.Button buAbbrechen;

		public ZephirEinrichtungDialog()
		{
			InitializeComponent();

			user = User.Current;
			// In the designer or without a logged-in user, every button keeps its designer state
			// and no status is read.
			if ( this.DesignMode || user == null)
			{
				return;
			}

			key = user.Mandant.Einrichtungsstatus;
			// Each button is enabled exactly when its bit is set; for example, a mask holding only
			// the finanzbuchhaltung and lizenzen bits enables buFiBu and buLizenzen and nothing
			// else.
			buZephir.Enabled = (key & (int)ZephirEinrichtungsstatus.zephir) != 0;
			buFiBu.Enabled = (key & (int)ZephirEinrichtungsstatus.finanzbuchhaltung) != 0;
			buDokumente.Enabled = (key & (int)ZephirEinrichtungsstatus.dokumente) != 0;
			buMandanten.Enabled = (key & (int)ZephirEinrichtungsstatus.mandantendaten) != 0;
			buWawi.Enabled = (key & (int)ZephirEinrichtungsstatus.warenwirtschaft) != 0;
			buNummer.Enabled = (key & (int)ZephirEinrichtungsstatus.nummernkreise) != 0;
			buPersonal.Enabled = (key & (int)ZephirEinrichtungsstatus.personalwesen) != 0;
			buPPS.Enabled = (key & (int)ZephirEinrichtungsstatus.produktion) != 0;
			buLizenzen.Enabled = (key & (int)ZephirEinrichtungsstatus.lizenzen) != 0;

			if ( (key & (int)ZephirEinrichtungsstatus.nichtAuswählbar) != 0)
			{
				dbConn = user.Datenbankverbindung;
				zdt = new ZephirDataTable(
					dbConn,
					"dbwartung",
					"SELECT * FROM dbwartung WHERE eTyp=" + 99 + " ORDER BY aVersion ASC",  
					null,
					new string[] { "WartungID" });
				// Pending rows put the dialog into update mode: the Tag "U" is the marker that
				// buZephir_Click and buAbbrechen_Click check.
				if (zdt.RowCount > 0)
				{
					// Button und Title für die Ausführung der Wartung setzen
					buZephir.Tag = "U";
					buZephir.Enabled = true;
					this.buZephir.Text = "Update(s) fertigstellen";
					this.buOK.Enabled = false;
					this.denyClosing = true;
				}
				else
				{
					// Subtracting the flag clears it only because the bit is known to be set here;
					// subtracting an unset bit would change other bits of the mask.
					if ( (key & (int)ZephirEinrichtungsstatus.nichtAuswählbar) != 0)
					{
						key -= (int)ZephirEinrichtungsstatus.nichtAuswählbar;
						user.Mandant.Einrichtungsstatus = key;
					}
				}
			}
		}

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData)
		{
			// The cancel shortcut closes with OK rather than Cancel, but OnClosing still blocks
			// the close while updates are pending.
			if ( keyData == ZephirTastenBelegung.GetKey( ZephirKeyActions.Abbrechen))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
				return true;
			}

			return base.ProcessCmdKey( ref msg, keyData);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Overwrites any Cancel value set earlier, so denyClosing alone decides whether the
			// form may close.
			e.Cancel = this.denyClosing;
			base.OnClosing (e);
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// In update mode, No leaves denyClosing set, so the dialog stays open; Yes lifts the
			// block and ends the whole application.
			if ( buZephir != null && buZephir.Tag != null && buZephir.Tag.ToString() == "U")
			{
				DialogResult result = MessageBox.Show(this,Sprachtools.Translate( "Möchten sie wirklich vorzeitig abbrechen?\r\rZEPHIR Avenue wird dann automatisch beendet."), Sprachtools.Translate("Achtung"), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if ( result == DialogResult.Yes)
				{
					this.DialogResult = DialogResult.Cancel;
					this.denyClosing = false;
					Application.Exit();
				}
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void buZephir_Click(object sender, System.EventArgs e)
		{
			Control buSender = sender as Control;
			// The same button serves two roles, chosen by the sender's Tag: finishing pending
			// updates, or opening the general setup form.
			if ( buSender != null && buSender.Tag != null && buSender.Tag.ToString() == "U")
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;
					bool fertig = this.UpdatesFertigstellen();
					this.Cursor = Cursors.Default;
					// Only a full success unblocks closing and swaps the available exits, leaving
					// OK as the only way out.
					if (fertig == true)
					{
						this.buOK.Enabled = true;
						this.buAbbrechen.Enabled = false;
						this.buZephir.Enabled = false;
						this.denyClosing = false;
						MessageBox.Show(this,Sprachtools.Translate( "Das Update wurde erfolgreich fertigstellt,\rZEPHIR Avenue steht nun allen Nutzern wieder zur Verfügung."), "Hinweis",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				finally
				{
					// Restores the cursor even when UpdatesFertigstellen throws.
					this.Cursor = Cursors.Default;
				}
			}
			else
			{
				using (ZephirEinrichtungFormular einrichtungFormular = new ZephirEinrichtungFormular())
				{
					einrichtungFormular.ShowDialog();
				}
				// The button stays enabled unless the user confirms that the setup is finished.
				this.buZephir.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.zephir);
			}
		}

		/// <summary>
		/// Only rows with version "2.3.05" whose aBemerkung contains the marker are handled; a
		/// successful consolidation sets eTyp to DB_Wartung.InDatenbank and saves that row. Rows
		/// that are not handled stay as they are, so the method returns false while any of them
		/// remain after Resync.
		/// </summary>
		private bool UpdatesFertigstellen()
		{
			zdt.First();
			while (zdt.EOF == false)
			{
				string version = zdt.GetString("aVersion");
				string bemerkung = zdt.GetString("aBemerkung");

				try
				{
					if (version == "2.3.05")
					{
						if (bemerkung.IndexOf("BLZ_20110307", StringComparison.OrdinalIgnoreCase) != -1)
						{
							// BLZ Updaten
							if (BankenModul.BankenFormular.Consolidierung("20110307") == true)
							{
								// eTyp ändern
								zdt["eTyp"] = DB_Wartung.InDatenbank;
								zdt.Update();
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Errors are only traced, so one failing row does not stop the remaining rows
					// from being processed.
					Trace.WriteLine(ex.Message);
				}
				zdt.Next();
			}
			zdt.Update();
			zdt.Resync();
			if (zdt.RowCount == 0)
			{
				// Clears the whole mask, not just the nichtAuswählbar bit, so afterwards every
				// area counts as set up.
				user.Mandant.Einrichtungsstatus = 0;
				return true;
			}
			return false;
		}

		private void buFiBu_Click(object sender, System.EventArgs e)
		{
			FiBuEinrichtungDialog finanzbuchhaltungFormular = new FiBuEinrichtungDialog(user);
			finanzbuchhaltungFormular.ShowDialog();
			// Every area handler follows the same pattern: it shows the area's modal dialog, then
			// lets SpeicherAbfrage decide whether the button stays enabled.
			this.buFiBu.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.finanzbuchhaltung);
		}

		private void buDokumente_Click(object sender, System.EventArgs e)
		{
			DocPathFormular docForm = new DocPathFormular(user);

			docForm.ShowDialog();
			this.buDokumente.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.dokumente);
		}

		private void buMandanten_Click(object sender, System.EventArgs e)
		{
			Mandantenverwaltung mandantenFormular = new Mandantenverwaltung(user);
			mandantenFormular.ShowDialog();
			this.buMandanten.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.mandantendaten);
		}

		private void buWawi_Click(object sender, System.EventArgs e)
		{
			WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular waWiFormular = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(user, WaWi.Belege.Base.EinkaufVerkauf.Verkauf);
			waWiFormular.ShowDialog();
			this.buWawi.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.warenwirtschaft);
		}

		private void buNummer_Click(object sender, System.EventArgs e)
		{
			NummernEinrichtungFormular nummernFormular = new NummernEinrichtungFormular(user);
			nummernFormular.ShowDialog();
			this.buNummer.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.nummernkreise);
		}

		private void buPersonal_Click(object sender, System.EventArgs e)
		{
			PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog personalEinrichtung = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(user);
			personalEinrichtung.ShowDialog();
			this.buPersonal.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.personalwesen);
		}

		private void buPPS_Click(object sender, System.EventArgs e)
		{
			PPS.Einrichtung.PPSEinrichtungForm ppsFormular = new PPS.Einrichtung.PPSEinrichtungForm();
			ppsFormular.ShowDialog();
			this.buPPS.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.produktion);
		}

		private void buLizenzen_Click(object sender, System.EventArgs e)
		{
			Lizenz license = null;
			try
			{
				// If OpenLicense throws, license is still null when the finally block hands it to
				// CloseLicense. Any error raised while closing is discarded.
				license = Lizenzen.OpenLicense( LizenzTyp.Zephir);
				LizenzManagement lizenzManagement = new LizenzManagement( license);
				lizenzManagement.ShowDialog();
				this.buLizenzen.Enabled = this.SpeicherAbfrage( (int)ZephirEinrichtungsstatus.lizenzen);
			}
			finally
			{
				try
				{
					Lizenzen.CloseLicense(license, false);
				}
				catch {}
			}
		}

		/// <summary>
		/// Vorübergehende Datenkonvertierung (beim Laden des Hauptfensters): die Texte der genannten Spalten jeder
		/// Zeile der Tabelle bekommen ihren Übersetzungsschlüssel (Tabelle stringkey), wie Sprachtools.Upsert_Key ihn
		/// anlegt, damit TranslateVar sie in der Sprache des Benutzers zeigen kann. Zeilen ohne Text bleiben aus.
		/// </summary>
		public void Djaison(string Tabelle, string IDSpalte, params string[] Textspalten)
		{
			// The column names are joined straight into the SQL text; the out value sprache is not
			// used.
			DB_Connection db = user.Datenbankverbindung;
			int sprache;
			foreach (System.Collections.IList zeile in db.getmore("SELECT " + IDSpalte + "," + string.Join(",", Textspalten) + " FROM " + Tabelle))
			{
				// Starting at 1 skips the ID column, which is always selected first.
				for (int i = 1; i < zeile.Count; ++i)
				{
					string text = zeile[i] as string;
					if (!string.IsNullOrEmpty(text))
						Sprachtools.Upsert_Key(text, "", db, out sprache);
				}
			}
		}

		/// <summary>
		/// The parameter hides the key field, so the field is not updated. For example, with key =
		/// finanzbuchhaltung, Yes clears only that bit in the client's mask, leaves all other bits
		/// untouched and returns false, which disables the button.
		/// </summary>
		private bool SpeicherAbfrage( int key)
		{
			DialogResult result = MessageBox.Show(Sprachtools.Translate( "Haben Sie diese Einrichtung abgeschlossen?"), Sprachtools.Translate("Achtung"), 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if ( result == DialogResult.Yes)
			{
				user.Mandant.Einrichtungsstatus &= ~key;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Runs before the disposing check, so it also runs when Dispose is called from a
			// finalizer.
			DialogManager.ZugesendetGeöfnetLeeren();

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZephirEinrichtungDialog));
			this.buOK = new System.Windows.Forms.Button();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buDokumente = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buFiBu = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buZephir = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buPPS = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buPersonal = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buNummer = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buWawi = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buMandanten = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.buLizenzen = new WindowsControlLibrary.BaseControls.ZephirButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(264, 512);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(82, 23);
			this.buOK.TabIndex = 9;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(433, 48);
			this.label2.TabIndex = 7;
			this.label2.Text = "Beachten Sie bitte, dass einige Funktionen wichtig für die Ausführbarkeit des Prog" +
   "ramms sind. Falsche Einstellungen können unter Umständen zu unerwünschten Ergebn" +
   "issen führen.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(352, 512);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(86, 23);
			this.buAbbrechen.TabIndex = 10;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 0;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(8, 232);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(433, 8);
			this.groupBox3.TabIndex = 93;
			this.groupBox3.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(264, 248);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(192, 32);
			this.label4.TabIndex = 97;
			this.label4.Text = "Legen Sie allgemeine Voreinstellungen fest. ";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buDokumente
			// 
			this.buDokumente.Location = new System.Drawing.Point(264, 288);
			this.buDokumente.Name = "buDokumente";
			this.buDokumente.Size = new System.Drawing.Size(176, 23);
			this.buDokumente.TabIndex = 2;
			this.buDokumente.Text = "Dokumentenpfade";
			this.buDokumente.Click += new System.EventHandler(this.buDokumente_Click);
			// 
			// buFiBu
			// 
			this.buFiBu.Location = new System.Drawing.Point(8, 288);
			this.buFiBu.Name = "buFiBu";
			this.buFiBu.Size = new System.Drawing.Size(176, 23);
			this.buFiBu.TabIndex = 1;
			this.buFiBu.Text = "Finanzbuchhaltung";
			this.buFiBu.Click += new System.EventHandler(this.buFiBu_Click);
			// 
			// buZephir
			// 
			this.buZephir.Location = new System.Drawing.Point(8, 248);
			this.buZephir.Name = "buZephir";
			this.buZephir.Size = new System.Drawing.Size(176, 23);
			this.buZephir.TabIndex = 0;
			this.buZephir.Text = "ZEPHIR Einrichtung";
			this.toolTip.SetToolTip(this.buZephir, "Legen Sie im Menüpunkt \"ZEPHIR Einrichtung\" generelle Parameter für das gesamte Pr" +
				"ogramm  fest. Beachten Sie, dass die Einstellungen immer nur für den aktiven Man" +
				"danten gültig sind.");
			this.buZephir.Click += new System.EventHandler(this.buZephir_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 320);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(433, 8);
			this.groupBox1.TabIndex = 98;
			this.groupBox1.TabStop = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 336);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(440, 32);
			this.label3.TabIndex = 104;
			this.label3.Text = "Bitte beachten Sie, dass für die Erhöhung der Effektivität Ihrer Arbeit mit ZEPHI" +
   "R Avenue folgende Voreinstellungen wichtig sind:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buPPS
			// 
			this.buPPS.Location = new System.Drawing.Point(265, 424);
			this.buPPS.Name = "buPPS";
			this.buPPS.Size = new System.Drawing.Size(176, 23);
			this.buPPS.TabIndex = 6;
			this.buPPS.Text = "Produktion";
			this.buPPS.Click += new System.EventHandler(this.buPPS_Click);
			// 
			// buPersonal
			// 
			this.buPersonal.Location = new System.Drawing.Point(265, 384);
			this.buPersonal.Name = "buPersonal";
			this.buPersonal.Size = new System.Drawing.Size(176, 23);
			this.buPersonal.TabIndex = 4;
			this.buPersonal.Text = "Personalwesen";
			this.buPersonal.Click += new System.EventHandler(this.buPersonal_Click);
			// 
			// buNummer
			// 
			this.buNummer.Location = new System.Drawing.Point(8, 464);
			this.buNummer.Name = "buNummer";
			this.buNummer.Size = new System.Drawing.Size(176, 23);
			this.buNummer.TabIndex = 7;
			this.buNummer.Text = "Nummernkreise";
			this.buNummer.Click += new System.EventHandler(this.buNummer_Click);
			// 
			// buWawi
			// 
			this.buWawi.Location = new System.Drawing.Point(8, 424);
			this.buWawi.Name = "buWawi";
			this.buWawi.Size = new System.Drawing.Size(176, 23);
			this.buWawi.TabIndex = 5;
			this.buWawi.Text = "Warenwirtschaft";
			this.buWawi.Click += new System.EventHandler(this.buWawi_Click);
			// 
			// buMandanten
			// 
			this.buMandanten.Location = new System.Drawing.Point(8, 384);
			this.buMandanten.Name = "buMandanten";
			this.buMandanten.Size = new System.Drawing.Size(176, 23);
			this.buMandanten.TabIndex = 3;
			this.buMandanten.Text = "Mandantendaten";
			this.buMandanten.Click += new System.EventHandler(this.buMandanten_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(8, 496);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(440, 8);
			this.groupBox2.TabIndex = 105;
			this.groupBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(450, 176);
			this.pictureBox1.TabIndex = 106;
			this.pictureBox1.TabStop = false;
			// 
			// buLizenzen
			// 
			this.buLizenzen.Location = new System.Drawing.Point(264, 464);
			this.buLizenzen.Name = "buLizenzen";
			this.buLizenzen.Size = new System.Drawing.Size(176, 23);
			this.buLizenzen.TabIndex = 8;
			this.buLizenzen.Text = "Lizenzen";
			this.buLizenzen.Click += new System.EventHandler(this.buLizenzen_Click);
			// 
			// ZephirEinrichtungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(450, 543);
			this.Controls.Add(this.buLizenzen);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buPPS);
			this.Controls.Add(this.buPersonal);
			this.Controls.Add(this.buNummer);
			this.Controls.Add(this.buWawi);
			this.Controls.Add(this.buMandanten);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.buDokumente);
			this.Controls.Add(this.buFiBu);
			this.Controls.Add(this.buZephir);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buOK);
			this.Name = "ZephirEinrichtungDialog";
			this.ShowInTaskbar = true;
			this.Text = "ZEPHIR Avenue - Grundeinrichtung";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
	
#endregion
   }
}
