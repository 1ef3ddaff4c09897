using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary.Base.Helper;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Einrichtung;
using WaWi.Artikel.Lagerverwaltung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Artikelstamm;
using System.Drawing;

namespace Terminal.WaWi2 {
	public partial class EntnahmeDialog : System.Windows.Forms.Form{
		private class helper {
			public int ArtikelID;
			public WaWi.Artikel.Artikelstamm.Artikel Artikel;
			public bool Chargennummern;
			public int LagerplatzID;
			public decimal Menge;
			public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit WE;
			public FertigungsauftragPosition fap;
			public EntnahmeEinlagerungZuo eezuo;
		}


		private helper hlp = null;
		private int arbeitsgangID = 0;
		private int fertigungsauftragID = 0;
		public DatabaseLibrary.DB_Connection dbConn;

		private List<EntnahmeEinlagerungZuo> zuoList;
		private Fertigungsauftrag fa;

		private int screenWidth;
		private float fontSize;
		Font fettFont;

		public EntnahmeDialog()
			: this(1024) {
		}


		private void Set_SelectFocus (System.Windows.Forms.Control c) {
			c.Select();
			c.Focus();
		}


		#region Lagerplatz
		private void scannertbLager_ScanComplete(object sender, System.EventArgs e) {
			int lagerplatzID;

			string text = scannertbLager.Scantext;
			if(text.StartsWith("99:")){
				text = text.Substring(3);
			}else if(text.StartsWith("R")){
				text = text.Substring(1);
			}

			if(int.TryParse(text, out lagerplatzID)){
				try{
					ucLagerPicker.Lagerplatz = LagerManager.GetLagerPlatz(lagerplatzID);
					Set_SelectFocus(scannertbCN);
				}catch{
					Set_SelectFocus(scannertbLager);
				}
			}else{
				Set_SelectFocus(scannertbLager);
			}
		}

		private void scannertbLager_OnClear(object sender, System.EventArgs e) {
			 ucLagerPicker.Lagerplatz = null;
		}
		#endregion

		#region AG, FA und Materialliste
		private bool FindeAG() {
			System.Collections.IList read = null;
			bool istEingesteuert = false;

			if(this.arbeitsgangID == 0){
				ztbAG.Text = "";
				return istEingesteuert;
			}

			read = dbConn.getSingleRow_Raw( "SELECT ag.Abezeichnung,fap.AuftragID,fa.eStatus "
												+ "FROM fertigungsauftragsposition fap "
												+ "JOIN fertigungsauftrag fa ON fap.AuftragID=fa.AuftragID "
												+ "JOIN arbeitsgang ag ON fap.KomponentenID=ag.ArbeitsgangID "
												+ "WHERE fap.eTyp=" + ((int)WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang).ToString() + " "
													+ "AND ag.ArbeitsgangID=" + arbeitsgangID.ToString());
			if(read != null && read.Count>0){
				ztbAG.Text = read[0].ToString();
				int faID = Convert.ToInt32(read[1]);

				if(faID != this.fertigungsauftragID){
					this.fertigungsauftragID = faID;
					this.FindeFA();
				}else{
					if(fa != null){
						ztbFA.Text = fa.VolleNummer;
					}
				}

				int eStatus = Convert.ToInt32(read[2]);
				if(eStatus==(int)WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert){
					FindeMaterial();
					istEingesteuert = true;
				}else{
					this.listView1.Items.Clear();
					System.Windows.Forms.MessageBox.Show(this,Sprachtools.Translate("Der Fertigungsauftrag\nist nicht eingesteuert."),"",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}else{
				ztbFA.Text = "";
				ztbAG.Text = "";
			}
			return istEingesteuert;
		}


		private void FindeFA() {
			if(this.fertigungsauftragID == 0){
				ztbFA.Text = "";
				return;
			}

			this.fa = new Fertigungsauftrag(this.fertigungsauftragID,true);

			ztbFA.Text = fa.VolleNummer;
		}


		private void FindeMaterial() {
			this.listView1.Items.Clear();

			if(this.fertigungsauftragID == 0 || this.arbeitsgangID==0){
				return;
			}

			try{
				Materialentnahmeschein materialschein;
				if(this.fa.MaterialEntnahmeSchein == null){
					materialschein = new Materialentnahmeschein();
					materialschein.Fertigungsauftrag = this.fa;
					materialschein.Save();
				}else{
					materialschein = this.fa.MaterialEntnahmeSchein;
				}

				bool first = true;

				this.zuoList = EntnahmeEinlagerungZuo.Load(this.fertigungsauftragID, materialschein.ID, true);
				foreach(FertigungsauftragPosition fap in fa.GetGesamtMaterial(true)){
					if(((fap.MengeLager-fap.Entnahme).Wert == 0)){
						continue;
					}
					
					EntnahmeEinlagerungZuo eezuo = null;
					foreach(EntnahmeEinlagerungZuo zu in this.zuoList){
						if(zu.Positionsnummer == fap.PositionsNummer){
							eezuo = zu;
							eezuo.Auftragsposition = fap;
							break;
						}
					}
					if(eezuo == null){
						LagerPlatz lp = fap.TechPosMatzuordnung.Artikel.DefaultLager;
						if(lp == null){
							lp = fap.TechPosMatzuordnung.Artikel.TempDefaultLager;
						}
						eezuo = new EntnahmeEinlagerungZuo(fap, fa.ID,lp.ID,fap.MengeLager, materialschein.ID);
						eezuo.Save();
						this.zuoList.Add(eezuo);
					}

					Artikel artikel = fap.TechPosMatzuordnung.Artikel;
					helper h = new helper();
					h.ArtikelID = artikel.ID;
					h.Artikel = artikel;
					h.fap = fap;
					h.eezuo = eezuo;
					h.WE = fap.MengeLager-fap.Entnahme;
					h.Menge = h.WE.Wert;
					h.Chargennummern = artikel.BasisArtikel.ChargenNrVerw==ChargenNrVerw.LagerPlusVerkauf;
					h.LagerplatzID = eezuo.LagerplatzID;

					System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[4]);
					item.SubItems[0].Text = fap.PositionsNummerText;
					item.SubItems[1].Text = artikel.Artikelnummer;
					item.SubItems[2].Text = artikel.Bezeichnung;
					item.SubItems[3].Text = Format.NKSMinAnzeige(h.Menge);
					item.Tag = h;

					if(first && h.Menge>0){
						item.Selected = true;
						first = false;
					}

					this.listView1.Items.Add(item);
				}
			}catch(System.Exception e){
				string s = e.Message;
				ZephirEvents.Notification(s);
			}
		}


		private void TryEnabled_buEntnahme() {
			buEntnahme.Enabled = dtbMenge.Value != 0
				&& listView1.SelectedItems != null && listView1.SelectedItems.Count>0 && listView1.SelectedItems[0].SubItems[3].Text!="0"
				&& (ucLagerPicker.Protected
					|| (!ucLagerPicker.Protected 
					&& ucLagerPicker.Lagerplatz != null 
					&& (!ucLagerPicker.Lagerplatz.Lager.IstHilfslagerOrt || (WaWi.Artikel.Lagerverwaltung.LagerTyp)ucLagerPicker.Lagerplatz.LagerBereich.LagerTyp==WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenkonsignationslager)))
				&& (scannertbCN.Protected || (!scannertbCN.Protected && scannertbCN.IsScanComplete));
		}


		private void ucLagerPicker_ContentChanged(object sender, System.EventArgs e) {
			this.TryEnabled_buEntnahme();
		}

		private void ucLagerPicker_Validated(object sender, System.EventArgs e) {
			if(ucLagerPicker.Lagerplatz == null){
				this.buEntnahme.Enabled = false;
				return;
			}

			this.TryEnabled_buEntnahme();
		}
		#endregion

		private void buClose_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		#region Entnahme
		private void buEntnahme_Click(object sender, System.EventArgs e) {
			WarteWin ww = null;
			if(this.hlp == null){
				this.buEntnahme.Enabled = false;
				return;
			}

			try{
				this.fa.QueryEditmode();
			}catch{
				ZephirEvents.Notification(Sprachtools.Translate("Der Fertigungsauftrag\nwird schon bearbeitet."));
				return;
			}

			try{
				ww = new WarteWin(Sprachtools.Translate("Entnahme..."),true);
				ww.Show();
				System.Windows.Forms.Application.DoEvents();

				FertigungsauftragPosition fap = this.hlp.fap;
				EntnahmeEinlagerungZuo zuo = this.hlp.eezuo;

				MatZuordnungBase tpmatz = fap.TechPosMatzuordnung;

				PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag entn = new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(tpmatz.Artikel.ID, zuo.LagerplatzID,hlp.fap.ID, zuo.Menge, tpmatz.MatZuOrdnungID);

				decimal menge = this.dtbMenge.Value;

				string charge = scannertbCN.Scantext;
				if(charge.Length==7 || charge.Length==13){
					if(charge.StartsWith("R")){
						charge = charge.Substring(1);
					}
				}

				string chg = scannertbCN.Protected?"":charge;
				zuo.Charge = chg;
				zuo.EntnahmeVorschlagID = entn.ID;
				zuo.Menge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(menge,zuo.Menge.AktEinheit);
				zuo.Save();
				decimal abgebucht = 0;

				int count = 0;
				decimal entme=0, psmenge =0;
				
				List<LagerEinzelobjekt> leoList = LagerEinzelobjekt.GetLagereinzelobjekte(this.hlp.ArtikelID, LEOTyp.Bestand, PPSEinrichtung.GetEinrichtung().Lagerhaltungsstrategie);
				foreach(LagerEinzelobjekt leo in leoList){
					if(leo.FertigungsauftragpositionID == 0 && leo.Charge == chg){
						if(leo.Menge<=0){
							continue;
						}
						if(ucLagerPicker.Lagerplatz!=null && leo.LagerplatzID==ucLagerPicker.Lagerplatz.ID){
							if(leo.Menge<=menge){
								entme = leo.Menge;
								menge -= leo.Menge;
							}else{
								entme = menge;
								menge = 0;
							}

							count++;
							if(count==1){
								if(zuo.Menge.Wert != entme){
									zuo.Menge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(entme, zuo.Menge.AktEinheit);
									zuo.Save();
								}
							}else{
								zuo = new EntnahmeEinlagerungZuo(fap, fa.ID, zuo.LagerplatzID, new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(entme, zuo.Menge.AktEinheit),zuo.Materialschein.ID);
								zuo.EntnahmeVorschlagID = entn.ID;
								zuo.Charge = chg;
								zuo.Save();
							}

							ArrayList al = new ArrayList(1);
							al.Add(leo);
							zuo.EntnahmeEinzelobjekte = al;
							zuo.Materialschein.Positionen.Add(zuo);
							zuo.LagerplatzID = leo.LagerplatzID;

							psmenge = zuo.Auftragsposition.Entnahme.Wert;
							zuo.Materialschein.Entnahme(true);

							if(psmenge != zuo.Auftragsposition.Entnahme.Wert){
								abgebucht += entme;
							}

							if(menge==0){
								break;
							}
						}
					}
				}

				this.fa.LeaveEditmode();
				ww.Hide();

				if(abgebucht > 0){
					ZephirEvents.Notification(Sprachtools.Translate("Es wurden\n{0} Artikel entnommen.",new object[]{Format.NKSMinAnzeige(abgebucht)}));
				}else{
					ZephirEvents.Notification(Sprachtools.Translate("Es wurden\nKEINE Artikel entnommen."));
				}

			}catch(Exception e2){
				this.fa.LeaveEditmode();
				ww.Hide();
				throw e2;
			}finally{
				ww.Hide();
				this.dtbMenge.Value = 0;
				this.scannertbAG_ScanComplete(this.scannertbAG,e);
			}
		}
		#endregion


		private void EntnahmeDialog_Load(object sender, System.EventArgs e) {
			this.Set_SelectFocus(scannertbAG);
		}


		private void EntnahmeDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if(e.KeyData == System.Windows.Forms.Keys.Escape){
				if(this.ActiveControl is WindowsControlLibrary.BaseControls.ScannerTextbox){
					WindowsControlLibrary.BaseControls.ScannerTextbox sender1 = this.ActiveControl as WindowsControlLibrary.BaseControls.ScannerTextbox;
					if(!sender1.Protected && sender1.Scantext != ""){
						return;
					}
				}else if(this.ActiveControl is WindowsControlLibrary.SpecialControls.DecimalTextBox){
					if(!(this.ActiveControl as WindowsControlLibrary.SpecialControls.DecimalTextBox).Protected && this.dtbMenge.Text != ""){
						this.dtbMenge.Value = 0;
						this.dtbMenge.Text = "";
						e.SuppressKeyPress = true;
						e.Handled = true;
						return;
					}
				}else if(this.ActiveControl is WaWi.Artikel.Lagerverwaltung.LagerPicker){
					WaWi.Artikel.Lagerverwaltung.LagerPicker sender2 = this.ActiveControl as WaWi.Artikel.Lagerverwaltung.LagerPicker;
					if(sender2.Lagerplatz!=null){
						sender2.Lagerplatz = null;
						e.SuppressKeyPress = true;
						e.Handled = true;
						return;
					}
				}

				ucLagerPicker.Lagerplatz = null;
				this.Close();
			}else if(e.KeyData == System.Windows.Forms.Keys.Return){
				if(this.ActiveControl==this.listView1 && this.listView1.SelectedItems!=null && this.listView1.SelectedItems.Count>0){
					Set_SelectFocus(this.scannertbCN.Protected?(System.Windows.Forms.Control)this.dtbMenge:this.scannertbCN);
					e.SuppressKeyPress = true;
					e.Handled = true;
					return;
				}else if(this.ActiveControl is WindowsControlLibrary.BaseControls.ScannerTextbox){
					WindowsControlLibrary.BaseControls.ScannerTextbox sender3 = this.ActiveControl as WindowsControlLibrary.BaseControls.ScannerTextbox;
					if(!sender3.Protected && sender3.Scantext == ""){
						Toolkit.Next(this.ActiveControl);
						return;
					}
				}
			}else if(e.KeyData == System.Windows.Forms.Keys.F4){
				buEntnahme.PerformClick();
			}
		}


		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e) {
			helper h;
			decimal menge=0;

			this.hlp = null;

			if(listView1.SelectedItems==null || listView1.SelectedItems.Count==0){
				dtbMenge.Value = 0;
				dtbMenge.Protected = true;
				scannertbCN.Protected = true;
				return;
			}

			h = (helper)this.listView1.SelectedItems[0].Tag;
			this.hlp = h;

			menge = this.hlp.Menge;

			this.ucLagerPicker.Lagerplatz = LagerManager.GetLagerPlatz(h.LagerplatzID);

			scannertbCN.Protected = !h.Chargennummern;
			bool enabled = menge!=0;
			dtbMenge.Protected = !enabled;
			if(enabled){
				dtbMenge.MaxValue = Math.Max((decimal)0,menge);
				dtbMenge.MinValue = Math.Min((decimal)0,menge);
			}
			dtbMenge.Value = menge;
			this.scannertbCN_ScanComplete(scannertbCN, e);


			this.TryEnabled_buEntnahme();
		}


		private void listView1_ItemActivate(object sender, System.EventArgs e) {
			this.listView1_SelectedIndexChanged(sender, e);
			if(this.scannertbCN.Protected){
				this.Set_SelectFocus(dtbMenge);
			}
		}


		private void scannertbAG_ContentChanged(object sender, System.EventArgs e) {
			if(this.scannertbAG.Scantext == ""){
				ztbFA.Text = "";
				ztbAG.Text = "";
				this.listView1.Items.Clear();
			}
		}


		#region AG
		private void scannertbAG_ScanComplete(object sender, System.EventArgs e) {
			string text = scannertbAG.Scantext;
			int agID;
			if(text.StartsWith("02:") && int.TryParse(text.Substring(3), out agID)){
				this.arbeitsgangID = agID;
				if(FindeAG()){
					Set_SelectFocus(this.listView1);
				}else{
					Set_SelectFocus(this.scannertbAG);
				}
			}
		}
		#endregion


		#region Chargennummer
		private void scannertbCN_ScanComplete(object sender, System.EventArgs e) {
			string charge = scannertbCN.Scantext;
			if(charge.Length==7 || charge.Length==13){
				if(charge.StartsWith("R")){
					charge = charge.Substring(1);
				}
			}

			string chg = scannertbCN.Protected?"":charge;
			if(this.hlp!=null && chg!=""){
				decimal menge = 0;
				List<LagerEinzelobjekt> ausgewaehlteLEOList = new List<LagerEinzelobjekt>();

				LEOList leol = LagerEinzelobjekt.GetLagereinzelobjekte(this.hlp.ArtikelID, LEOTyp.Bestand , PPSEinrichtung.GetEinrichtung().Lagerhaltungsstrategie);
				if(leol.Count==0){
					this.scannertbCN.Scantext = "";
					this.Set_SelectFocus(scannertbCN);
					return;
				}
				LagerPlatz chaotisch = LagerManager.GetChaotischesLagerDefaultPlatz();
				foreach(LagerEinzelobjekt leo in leol){
					if(leo.Charge == chg && leo.Menge!=0){
						if(this.ucLagerPicker.Lagerplatz==null || (this.ucLagerPicker.Lagerplatz!=null && leo.LagerplatzID==this.ucLagerPicker.Lagerplatz.ID) || this.ucLagerPicker.Lagerplatz==chaotisch){
							if(leo.Menge>0){
								ausgewaehlteLEOList.Add(leo);
							}
							menge += leo.Menge;
							if(this.ucLagerPicker.Lagerplatz==null || this.ucLagerPicker.Lagerplatz==chaotisch){
								this.ucLagerPicker.Lagerplatz = leo.Lagerplatz;
							}
						}
					}
				}

				this.dtbMenge.MaxValue = menge<this.hlp.Menge?menge:this.hlp.Menge;
				this.dtbMenge.Value = (decimal)FMath.Clamp(this.hlp.Menge,0,this.dtbMenge.MaxValue);

				this.TryEnabled_buEntnahme();
				if(buEntnahme.Enabled){
					this.Set_SelectFocus(this.dtbMenge);
				}
			}
		}

		private void dtbMenge_ContentChanged(object sender, System.EventArgs e) {
			this.TryEnabled_buEntnahme();
		}
		#endregion


		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData){
			if(keyData == (System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)){
				HilfeToolkit.SprungMarkenTest(WindowsControlLibrary.Base.Helper.HandBuchTyp.Terminal,"ScannerEntnahmeDialog","ScannerEntnahmeDialogForm");
				return true;
			}
			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ShowDialog)){
				HilfeToolkit.HilfeForm(this, WindowsControlLibrary.Base.Helper.HandBuchTyp.Terminal, "ScannerEntnahmeDialogForm");
				return true;
			}
			return false;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbAG;
		public WindowsControlLibrary.BaseControls.ScannerTextbox scannertbAG;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbLager;
		public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMenge;
		private System.Windows.Forms.Label label5;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cbxLagerplatz;
		public WaWi.Artikel.Lagerverwaltung.LagerPicker ucLagerPicker;
		private System.Windows.Forms.Button buEntnahme;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbFA;
		private WindowsControlLibrary.BaseControls.ZephirTextBox ztbAG;
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView listView1;
		private System.Windows.Forms.ColumnHeader chPos;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chArtNr;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lbCN;
		public WindowsControlLibrary.BaseControls.ScannerTextbox scannertbCN;
		private System.Windows.Forms.Button buClose;
		public WindowsControlLibrary.BaseControls.ScannerTextbox scannertbLager;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntnahmeDialog));
			this.lbAG = new System.Windows.Forms.Label();
			this.scannertbAG = new WindowsControlLibrary.BaseControls.ScannerTextbox();
			this.label1 = new System.Windows.Forms.Label();
			this.lbLager = new System.Windows.Forms.Label();
			this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cbxLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
			this.buEntnahme = new System.Windows.Forms.Button();
			this.ztbFA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbAG = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.listView1 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chArtNr = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lbCN = new System.Windows.Forms.Label();
			this.scannertbCN = new WindowsControlLibrary.BaseControls.ScannerTextbox();
			this.buClose = new System.Windows.Forms.Button();
			this.scannertbLager = new WindowsControlLibrary.BaseControls.ScannerTextbox();
			this.SuspendLayout();
			// 
			// lbAG
			// 
			this.lbAG.AutoSize = true;
			this.lbAG.Location = new System.Drawing.Point(1, 41);
			this.lbAG.Name = "lbAG";
			this.lbAG.Size = new System.Drawing.Size(23, 15);
			this.lbAG.TabIndex = 9;
			this.lbAG.Text = "AG";
			// 
			// scannertbAG
			// 
			this.scannertbAG.DescriptionLabel = this.lbAG;
			this.scannertbAG.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.scannertbAG.Location = new System.Drawing.Point(25, 26);
			this.scannertbAG.Name = "scannertbAG";
			this.scannertbAG.Size = new System.Drawing.Size(208, 21);
			this.scannertbAG.TabIndex = 1;
			this.scannertbAG.ContentChanged += new System.EventHandler(this.scannertbAG_ContentChanged);
			this.scannertbAG.ScanComplete += new System.EventHandler(this.scannertbAG_ScanComplete);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(1, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(20, 15);
			this.label1.TabIndex = 11;
			this.label1.Text = "FA";
			// 
			// lbLager
			// 
			this.lbLager.AutoSize = true;
			this.lbLager.Location = new System.Drawing.Point(1, 203);
			this.lbLager.Name = "lbLager";
			this.lbLager.Size = new System.Drawing.Size(53, 15);
			this.lbLager.TabIndex = 20;
			this.lbLager.Text = "<Lager>";
			// 
			// dtbMenge
			// 
			this.dtbMenge.Location = new System.Drawing.Point(45, 248);
			this.dtbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbMenge.Name = "dtbMenge";
			this.dtbMenge.Size = new System.Drawing.Size(112, 21);
			this.dtbMenge.TabIndex = 8;
			this.dtbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbMenge.ContentChanged += new System.EventHandler(this.dtbMenge_ContentChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(1, 251);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(44, 15);
			this.label5.TabIndex = 19;
			this.label5.Text = "Menge";
			// 
			// cbxLagerplatz
			// 
			this.cbxLagerplatz.BackColor = System.Drawing.Color.Beige;
			this.cbxLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbxLagerplatz.FormattingEnabled = true;
			this.cbxLagerplatz.Location = new System.Drawing.Point(40, 200);
			this.cbxLagerplatz.Name = "cbxLagerplatz";
			this.cbxLagerplatz.Protected = true;
			this.cbxLagerplatz.SelectedID = 0;
			this.cbxLagerplatz.Size = new System.Drawing.Size(117, 23);
			this.cbxLagerplatz.TabIndex = 5;
			this.cbxLagerplatz.TabStop = false;
			// 
			// ucLagerPicker
			// 
			this.ucLagerPicker.LagerAuswahlAusInventur = false;
			this.ucLagerPicker.Location = new System.Drawing.Point(1, 176);
			this.ucLagerPicker.Name = "ucLagerPicker";
			this.ucLagerPicker.Size = new System.Drawing.Size(232, 21);
			this.ucLagerPicker.TabIndex = 4;
			this.ucLagerPicker.ContentChanged += new System.EventHandler(this.ucLagerPicker_ContentChanged);
			this.ucLagerPicker.Validated += new System.EventHandler(this.ucLagerPicker_Validated);
			// 
			// buEntnahme
			// 
			this.buEntnahme.Enabled = false;
			this.buEntnahme.Location = new System.Drawing.Point(159, 247);
			this.buEntnahme.Name = "buEntnahme";
			this.buEntnahme.Size = new System.Drawing.Size(74, 23);
			this.buEntnahme.TabIndex = 9;
			this.buEntnahme.Text = "Entnahme";
			this.toolTip1.SetToolTip(this.buEntnahme, "F4 - Entnahme starten");
			this.buEntnahme.Click += new System.EventHandler(this.buEntnahme_Click);
			// 
			// ztbFA
			// 
			this.ztbFA.BackColor = System.Drawing.Color.Beige;
			this.ztbFA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbFA.Location = new System.Drawing.Point(25, 3);
			this.ztbFA.Name = "ztbFA";
			this.ztbFA.Protected = true;
			this.ztbFA.ProtectedSperre = true;
			this.ztbFA.ReadOnly = true;
			this.ztbFA.Size = new System.Drawing.Size(208, 21);
			this.ztbFA.TabIndex = 0;
			this.ztbFA.TabStop = false;
			// 
			// ztbAG
			// 
			this.ztbAG.BackColor = System.Drawing.Color.Beige;
			this.ztbAG.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbAG.Location = new System.Drawing.Point(25, 49);
			this.ztbAG.Name = "ztbAG";
			this.ztbAG.Protected = true;
			this.ztbAG.ProtectedSperre = true;
			this.ztbAG.ReadOnly = true;
			this.ztbAG.Size = new System.Drawing.Size(208, 21);
			this.ztbAG.TabIndex = 2;
			this.ztbAG.TabStop = false;
			// 
			// listView1
			// 
			this.listView1.AllowColumnReorder = true;
			this.listView1.BackColor = System.Drawing.SystemColors.Window;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chArtNr,
            this.chBez,
            this.chMenge});
			this.listView1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(1, 72);
			this.listView1.MultiSelect = true;
			this.listView1.Name = "listView1";
			this.listView1.Protected = false;
			this.listView1.Size = new System.Drawing.Size(232, 102);
			this.listView1.SpalteAnpassen = true;
			this.listView1.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
			this.listView1.TabIndex = 3;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// chPos
			// 
			this.chPos.Text = "Pos.";
			this.chPos.Width = 40;
			// 
			// chArtNr
			// 
			this.chArtNr.Text = "Art.Nr.";
			// 
			// chBez
			// 
			this.chBez.Text = "Bez.";
			this.chBez.Width = 54;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			// 
			// lbCN
			// 
			this.lbCN.AutoSize = true;
			this.lbCN.Location = new System.Drawing.Point(1, 228);
			this.lbCN.Name = "lbCN";
			this.lbCN.Size = new System.Drawing.Size(28, 15);
			this.lbCN.TabIndex = 26;
			this.lbCN.Text = "C/N";
			// 
			// scannertbCN
			// 
			this.scannertbCN.DescriptionLabel = this.lbCN;
			this.scannertbCN.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.scannertbCN.Location = new System.Drawing.Point(29, 225);
			this.scannertbCN.Name = "scannertbCN";
			this.scannertbCN.Size = new System.Drawing.Size(203, 21);
			this.scannertbCN.TabIndex = 7;
			this.scannertbCN.ScanComplete += new System.EventHandler(this.scannertbCN_ScanComplete);
			// 
			// buClose
			// 
			this.buClose.Location = new System.Drawing.Point(1, 272);
			this.buClose.Name = "buClose";
			this.buClose.Size = new System.Drawing.Size(75, 23);
			this.buClose.TabIndex = 10;
			this.buClose.Text = "Beenden";
			this.buClose.Click += new System.EventHandler(this.buClose_Click);
			// 
			// scannertbLager
			// 
			this.scannertbLager.DescriptionLabel = this.lbLager;
			this.scannertbLager.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.scannertbLager.Location = new System.Drawing.Point(158, 201);
			this.scannertbLager.Name = "scannertbLager";
			this.scannertbLager.Size = new System.Drawing.Size(74, 21);
			this.scannertbLager.TabIndex = 6;
			this.scannertbLager.ScanComplete += new System.EventHandler(this.scannertbLager_ScanComplete);
			this.scannertbLager.Clear += new System.EventHandler(this.scannertbLager_OnClear);
			// 
			// EntnahmeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(234, 296);
			this.Controls.Add(this.scannertbLager);
			this.Controls.Add(this.ztbAG);
			this.Controls.Add(this.scannertbAG);
			this.Controls.Add(this.scannertbCN);
			this.Controls.Add(this.lbCN);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.ztbFA);
			this.Controls.Add(this.buEntnahme);
			this.Controls.Add(this.lbLager);
			this.Controls.Add(this.dtbMenge);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cbxLagerplatz);
			this.Controls.Add(this.ucLagerPicker);
			this.Controls.Add(this.buClose);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbAG);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "EntnahmeDialog";
			this.Text = "Entnahme";
			this.Load += new System.EventHandler(this.EntnahmeDialog_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EntnahmeDialog_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion
	}
}
