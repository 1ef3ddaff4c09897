/*
 * Sums the stock and committed quantities of a production order item's article over all its stock
 * variants, converts both to the article's PPS unit, and shows them with the available and
 * requested amounts in protected unit controls. From these figures it proposes an amount to
 * produce and an amount to withdraw from stock, which the user can edit. The constructor must run
 * InitializeComponent before Initialisieren, because Initialisieren writes into the controls. When
 * the dialog closes with any result other than Cancel, OnClosing checks both proposals and keeps
 * the dialog open if either check fails. Callers then read the accepted amounts through
 * Produzieren and Lagerentnahme.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace PPS.Fertigungsaufträge
	{
	/// <summary>
	/// Zeigt den aktuellen Lagerbestand an
	/// </summary>
	public class FertigungsauftragLagerDialog : WindowsControlLibrary.Base.ZephirDialog
		{
		
		#region Felder & ihre Properties
		
		/// <summary>
		/// The order item passed to the constructor; OnClosing reads its SollMenge again as the
		/// minimum that must be covered.
		/// </summary>
		FertigungsauftragPosition fap;
		#endregion

		#region Designer Felder
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Each uc control shows a value with its unit, and the matching la label sits to its left
		/// as its caption.
		/// </summary>
		private System.Windows.Forms.GroupBox gbLager;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLagerbestand;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAngefordert;
		private WindowsControlLibrary.BaseControls.ZephirLabel laProduzieren;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucProduzieren;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucAngefordert;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucLagerbestand;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVerfuegt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laVerfügt;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVerfuegbar;
		private WindowsControlLibrary.BaseControls.ZephirLabel laVerfuegbar;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucLagerentnahme;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLagerentnahme;
		#endregion

		#region Properties
		/// <summary>
		/// Returns what the control holds when it is read, so after the dialog closes it reflects
		/// the user's edit, not just the proposal.
		/// </summary>
		public WertEinheit Produzieren
			{
			get {return ucProduzieren.WertEinheit;}
			}
		public WertEinheit Lagerentnahme
			{
			get {return ucLagerentnahme.WertEinheit;}
			}
		#endregion

		#region Konstruktor
		/// <summary>
		/// Needs fap with WaWiArtikel, its BasisArtikel and SollMenge set; Initialisieren reads
		/// them all.
		/// </summary>
		public FertigungsauftragLagerDialog(FertigungsauftragPosition fap)
			{
			// The controls only exist after this call, so it must come before Initialisieren and
			// the caption assignments.
			InitializeComponent();
			this.fap=fap;
			this.Text=Sprachtools.Translate("Lagerbestand für {0}",fap.Bezeichnung);
			gbLager.Text=Sprachtools.Translate("Lagerbestand für {0}",fap.Bezeichnung);
			Initialisieren();
			}
		#endregion

		#region Methoden
		protected void Initialisieren()
			{
			//im Lager vorhanden
			decimal Menge=0.0M;
			decimal verfuegt=0.0M;
			Einheit ziel=EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge);
			
			// With no stock variants, Menge and verfuegt stay 0, so the whole SollMenge is
			// proposed for production and, for a positive SollMenge, the withdrawal proposal is 0.
			foreach(WaWi.Artikel.Lagerverwaltung.LagerVariante lv in fap.WaWiArtikel.LagerVarianten)
				{
				Menge+=lv.Bestand;
				verfuegt+=lv.Verfügt;
				}
			// Stock variants are summed in the sales unit first and converted to the PPS unit
			// once, before ziel is switched to that unit.
			Menge=fap.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(Menge);
			verfuegt=fap.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(verfuegt);
			ziel=fap.WaWiArtikel.BasisArtikel.PPSEinheit;
		
			// Negative when more is committed than held; the Max and Min below then clamp the
			// suggestions.
			decimal verfuegbar=Menge-verfuegt;
			// Required quantity minus available stock, both scaled by unit factors. Example:
			// SollMenge 10 in a unit with factor 1, 4 available in a PPS unit with factor 1: 10 -
			// 4 = 6 to produce.
			decimal produzieren=fap.SollMenge.Wert*fap.SollMenge.AktEinheit.Faktor-verfuegbar*ziel.Faktor;
			
			// The difference is divided back by the PPS unit factor, so it is shown below in
			// the PPS unit ziel.
			produzieren=(produzieren/ziel.Faktor);

			ucLagerbestand.WertEinheit=new WertEinheit(Menge,ziel);
			ucVerfuegbar.WertEinheit=new WertEinheit(verfuegbar,ziel);
			ucVerfuegt.WertEinheit=new WertEinheit(verfuegt,ziel);
			// Shown in the order's own unit, unlike the three stock values above, which use ziel.
			ucAngefordert.WertEinheit=fap.SollMenge;
			// Never suggests a negative production amount when stock covers the whole order.
			ucProduzieren.WertEinheit=new WertEinheit(Math.Max(0.0M,produzieren),ziel);
			// The stock withdrawal is capped at the required quantity and given in the order's own
			// unit.
			ucLagerentnahme.WertEinheit=new WertEinheit(Math.Min(verfuegbar*ziel.Faktor/fap.SollMenge.AktEinheit.Faktor,fap.SollMenge.Wert),fap.SollMenge.AktEinheit);
			// Example for the withdrawal proposal: 4 available in a PPS unit with factor 1 and
			// SollMenge 10 in a unit with factor 2 give 4 * 1 / 2 = 2, and Min(2, 10) = 2.
			ucProduzieren.MinValue=0.0M;
			ucLagerentnahme.MinValue=0.0M;
			//Maximal können nur die verfuegbaren Bereitgestellt werden
			ucLagerentnahme.MaxWertEinheit=new WertEinheit(verfuegbar,ziel);

			

			}

		/// <summary>
		/// Setting e.Cancel to true keeps the dialog open, so the user must correct the values or
		/// cancel.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			
			// Cancel closes without checks, so the Produzieren and Lagerentnahme values are then
			// unchecked.
			if(DialogResult==DialogResult.Cancel)
				return;
			//es muss die SollMenge geliefert werden
			if(ucProduzieren.WertEinheit+ucLagerentnahme.WertEinheit<fap.SollMenge)
			{
				// The format string is "n" followed by the configured number of decimal places for
				// PPS quantities; for example, 3 places give "n3".
				MessageBox.Show(this, Sprachtools.Translate("Für den Auftrag müssen mindestens {0} bereitgestellt werden.",fap.SollMenge.ToString("n"+WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString())),Sprachtools.S_Hinweis,MessageBoxButtons.OK,MessageBoxIcon.Information);
				e.Cancel=true;
			}
			// Both checks run, so the user can get two messages before the dialog stays open.
			if(ucLagerentnahme.WertEinheit>ucVerfuegbar.WertEinheit)
			{
				// The limit shown is the available stock in the PPS unit, the same value that
				// served as the maximum for the withdrawal control.
				MessageBox.Show(this, Sprachtools.Translate("Es können nur maximal {0} aus dem Lager entnommen werden!",ucVerfuegbar.WertEinheit.ToString("n"+WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString())),Sprachtools.S_Hinweis,MessageBoxButtons.OK,MessageBoxIcon.Information);
				e.Cancel=true;
			}

		}
		#endregion
		#region Dispose

		/// <summary>
		/// Bereinigen
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			// Nothing in the shown code assigns components, so this check is what prevents calling
			// Dispose on null.
			if(disposing && components!=null)
				components.Dispose();
			base.Dispose(disposing);
			}
		#endregion

		#region Komponenten-Designer-generierter Code
		/// <summary>
		/// Benötigte Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbLager = new System.Windows.Forms.GroupBox();
			this.ucLagerentnahme = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laLagerentnahme = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucVerfuegbar = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laVerfuegbar = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucVerfuegt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laVerfügt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucProduzieren = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucAngefordert = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucLagerbestand = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laProduzieren = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAngefordert = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laLagerbestand = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbLager.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbLager
			// 
			this.gbLager.Controls.Add(this.ucLagerentnahme);
			this.gbLager.Controls.Add(this.laLagerentnahme);
			this.gbLager.Controls.Add(this.ucVerfuegbar);
			this.gbLager.Controls.Add(this.laVerfuegbar);
			this.gbLager.Controls.Add(this.ucVerfuegt);
			this.gbLager.Controls.Add(this.laVerfügt);
			this.gbLager.Controls.Add(this.ucProduzieren);
			this.gbLager.Controls.Add(this.ucAngefordert);
			this.gbLager.Controls.Add(this.ucLagerbestand);
			this.gbLager.Controls.Add(this.laProduzieren);
			this.gbLager.Controls.Add(this.laAngefordert);
			this.gbLager.Controls.Add(this.laLagerbestand);
			this.gbLager.Location = new System.Drawing.Point(0, 0);
			this.gbLager.Name = "gbLager";
			this.gbLager.Size = new System.Drawing.Size(616, 152);
			this.gbLager.TabIndex = 2;
			this.gbLager.TabStop = false;
			// 
			// ucLagerentnahme
			// 
			this.ucLagerentnahme.ComboboxProtected = false;
			this.ucLagerentnahme.EinheitenListe = null;
			this.ucLagerentnahme.Location = new System.Drawing.Point(480, 104);
			this.ucLagerentnahme.Name = "ucLagerentnahme";
			this.ucLagerentnahme.Protected = false;
			this.ucLagerentnahme.Size = new System.Drawing.Size(128, 22);
			this.ucLagerentnahme.TabIndex = 18;
			this.ucLagerentnahme.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucLagerentnahme.TextboxProtected = false;
			this.ucLagerentnahme.TextboxProtectedSperre = false;
			// 
			// laLagerentnahme
			// 
			this.laLagerentnahme.Location = new System.Drawing.Point(320, 104);
			this.laLagerentnahme.Name = "laLagerentnahme";
			this.laLagerentnahme.Size = new System.Drawing.Size(152, 23);
			this.laLagerentnahme.TabIndex = 17;
			this.laLagerentnahme.Text = "Lagerentnahme:";
			this.laLagerentnahme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucVerfuegbar
			// 
			this.ucVerfuegbar.ComboboxProtected = true;
			this.ucVerfuegbar.EinheitenListe = null;
			this.ucVerfuegbar.Location = new System.Drawing.Point(480, 24);
			this.ucVerfuegbar.Name = "ucVerfuegbar";
			this.ucVerfuegbar.Protected = true;
			this.ucVerfuegbar.Size = new System.Drawing.Size(128, 22);
			this.ucVerfuegbar.TabIndex = 16;
			this.ucVerfuegbar.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucVerfuegbar.TextboxProtected = true;
			this.ucVerfuegbar.TextboxProtectedSperre = false;
			// 
			// laVerfuegbar
			// 
			this.laVerfuegbar.Location = new System.Drawing.Point(320, 24);
			this.laVerfuegbar.Name = "laVerfuegbar";
			this.laVerfuegbar.Size = new System.Drawing.Size(152, 32);
			this.laVerfuegbar.TabIndex = 15;
			this.laVerfuegbar.Text = "verfügbarer Bestand:";
			this.laVerfuegbar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucVerfuegt
			// 
			this.ucVerfuegt.ComboboxProtected = true;
			this.ucVerfuegt.EinheitenListe = null;
			this.ucVerfuegt.Location = new System.Drawing.Point(480, 56);
			this.ucVerfuegt.Name = "ucVerfuegt";
			this.ucVerfuegt.Protected = true;
			this.ucVerfuegt.Size = new System.Drawing.Size(128, 22);
			this.ucVerfuegt.TabIndex = 14;
			this.ucVerfuegt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucVerfuegt.TextboxProtected = true;
			this.ucVerfuegt.TextboxProtectedSperre = false;
			// 
			// laVerfügt
			// 
			this.laVerfügt.Location = new System.Drawing.Point(320, 56);
			this.laVerfügt.Name = "laVerfügt";
			this.laVerfügt.Size = new System.Drawing.Size(152, 32);
			this.laVerfügt.TabIndex = 13;
			this.laVerfügt.Text = "verfügter Bestand:";
			this.laVerfügt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucProduzieren
			// 
			this.ucProduzieren.ComboboxProtected = false;
			this.ucProduzieren.EinheitenListe = null;
			this.ucProduzieren.Location = new System.Drawing.Point(168, 104);
			this.ucProduzieren.Name = "ucProduzieren";
			this.ucProduzieren.Protected = false;
			this.ucProduzieren.Size = new System.Drawing.Size(128, 22);
			this.ucProduzieren.TabIndex = 10;
			this.ucProduzieren.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucProduzieren.TextboxProtected = false;
			this.ucProduzieren.TextboxProtectedSperre = false;
			// 
			// ucAngefordert
			// 
			this.ucAngefordert.ComboboxProtected = true;
			this.ucAngefordert.EinheitenListe = null;
			this.ucAngefordert.Location = new System.Drawing.Point(168, 56);
			this.ucAngefordert.Name = "ucAngefordert";
			this.ucAngefordert.Protected = true;
			this.ucAngefordert.Size = new System.Drawing.Size(128, 22);
			this.ucAngefordert.TabIndex = 8;
			this.ucAngefordert.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAngefordert.TextboxProtected = true;
			this.ucAngefordert.TextboxProtectedSperre = false;
			// 
			// ucLagerbestand
			// 
			this.ucLagerbestand.ComboboxProtected = true;
			this.ucLagerbestand.EinheitenListe = null;
			this.ucLagerbestand.Location = new System.Drawing.Point(168, 24);
			this.ucLagerbestand.Name = "ucLagerbestand";
			this.ucLagerbestand.Protected = true;
			this.ucLagerbestand.Size = new System.Drawing.Size(128, 22);
			this.ucLagerbestand.TabIndex = 7;
			this.ucLagerbestand.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucLagerbestand.TextboxProtected = true;
			this.ucLagerbestand.TextboxProtectedSperre = false;
			// 
			// laProduzieren
			// 
			this.laProduzieren.Location = new System.Drawing.Point(8, 104);
			this.laProduzieren.Name = "laProduzieren";
			this.laProduzieren.Size = new System.Drawing.Size(152, 23);
			this.laProduzieren.TabIndex = 6;
			this.laProduzieren.Text = "Zu Produzieren:";
			this.laProduzieren.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAngefordert
			// 
			this.laAngefordert.Location = new System.Drawing.Point(8, 56);
			this.laAngefordert.Name = "laAngefordert";
			this.laAngefordert.Size = new System.Drawing.Size(152, 23);
			this.laAngefordert.TabIndex = 2;
			this.laAngefordert.Text = "Angeforderte Menge:";
			this.laAngefordert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laLagerbestand
			// 
			this.laLagerbestand.Location = new System.Drawing.Point(8, 24);
			this.laLagerbestand.Name = "laLagerbestand";
			this.laLagerbestand.Size = new System.Drawing.Size(152, 23);
			this.laLagerbestand.TabIndex = 0;
			this.laLagerbestand.Text = "aktueller Lagerbestand:";
			this.laLagerbestand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FertigungsauftragLagerDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(618, 191);
			this.Controls.Add(this.gbLager);
			this.Name = "FertigungsauftragLagerDialog";
			this.Controls.SetChildIndex(this.gbLager, 0);
			this.gbLager.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		}
	}
