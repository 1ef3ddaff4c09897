/*
 * Shows the material requirements of a production order in two tree lists: tlvAnsicht holds the
 * planned quantities and tlvLager holds stock and availability per material.
 * BerechneMaterialMengen works out the target, fixed, variable and scrap quantities for a material
 * or assembly position. CreateAnzeige fills one stock row, computes FIFO availability and colours
 * the availability cell. CreateAnzeige reads aktPPSEintrichtung for stock-managed articles, so it
 * must be set first, and it lowers the stock figures in the LagerInfoMAC it is given. Clear
 * empties both lists, and Protected locks or unlocks both lists together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.PPSUtils;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Einrichtung;
using PPS.Planung;
using WaWi;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.SpecialControls.TreeListView;


namespace PPS.Planung.Technologien.Controls
{
	public partial class MengenAuswertControl : WindowsControlLibrary.Base.ZephirUserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.BaseControls.IEmptyableControl
	{
		#region Variablen

        ArrayList baugruppen = new ArrayList();
        ArrayList materialien = new ArrayList();

		private Fertigungsauftrag aktFertigungsauftrag;
		private Technologie aktTechnologie;
		private WertEinheit oberoberMenge;
		private ZephirEinrichtung aktEinrichtung;
        private PPSEinrichtung aktPPSEintrichtung;

		/// <summary>
		/// This separator follows the article entry in tlvLager's context menu; miSparatorMengen
		/// does the same job in tlvAnsicht's menu.
		/// </summary>
		private System.Windows.Forms.MenuItem miSparator = new System.Windows.Forms.MenuItem("-");
		private System.Windows.Forms.MenuItem miSparatorMengen = new System.Windows.Forms.MenuItem("-");
        private System.Windows.Forms.Timer toolTipTimer;
        private System.Windows.Forms.ToolTip toolTip;
        
        private MaterialClassforTreeListView mattlv;
        private System.Windows.Forms.ColumnHeader chNummer2;
		private TreeListViewItem toolTipListViewItem;
		private System.Windows.Forms.MenuItem miArtikelLager;
		private System.Windows.Forms.MenuItem miArtikelMengen;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader chLagerVersion;
		private System.Windows.Forms.ColumnHeader chLagerNummer2;
		/// <summary>
		/// Starts true because both lists are empty before any data is loaded. Clear sets it back
		/// to true.
		/// </summary>
		private bool isCleared = true;
		private string strOldText = "";

		private int toolTipMouseX;
		private int toolTipMouseY;
		private System.ComponentModel.IContainer components;
		private TreeListView tlvAnsicht;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chBezeichnung2;
		private System.Windows.Forms.ColumnHeader chMengeVar;
		private System.Windows.Forms.ColumnHeader chMengeFix;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chEmpty;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader chMengeKumuliert;
		private TreeListView tlvLager;
		private System.Windows.Forms.ColumnHeader chLagerRoot;
		private System.Windows.Forms.ColumnHeader chLagerTyp;
		private System.Windows.Forms.ColumnHeader chLagerNummer;
		private System.Windows.Forms.ColumnHeader chLagerBez;
		private System.Windows.Forms.ColumnHeader chLagerBenötigt;
		private System.Windows.Forms.ColumnHeader chLagerVerfügbarProzent;
		private System.Windows.Forms.ColumnHeader chLagerGesamt;
		private System.Windows.Forms.ColumnHeader chLagerStandard;
		private System.Windows.Forms.ColumnHeader chLagerReserviert;
		private System.Windows.Forms.ColumnHeader chLagerVerfügt;
		private System.Windows.Forms.ColumnHeader chLagerBestellt;
		private System.Windows.Forms.ColumnHeader chLagerLagerNummer;
		private System.Windows.Forms.ColumnHeader chLagerLagerBez;
		private System.Windows.Forms.ColumnHeader chLagerEntnommen;
		private System.Windows.Forms.ColumnHeader chAusschuss;
		private System.Windows.Forms.ColumnHeader chLagerWBZ;
		private System.Windows.Forms.ColumnHeader chLagerLieferdatum;
		private System.Windows.Forms.ColumnHeader chLagerBez2;
		private System.Windows.Forms.ColumnHeader chZeichnNr;
		private System.Windows.Forms.ColumnHeader chLagerZeichnNr;
		private System.Windows.Forms.ColumnHeader chLagerDatum;
		private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
		private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2;
		#endregion

		#region Konstruktoren
		
		/// <summary>
		/// Builds the designer components first. The tooltip and context-menu wiring are added only
		/// when a user is logged in.
		/// </summary>
		public MengenAuswertControl()
		{
			InitializeComponent();

			// Without a current user the rest is skipped. The tooltip handler is then not attached
			// and miArtikelLager and miArtikelMengen stay null.
			if (User.Current == null)
				return;

			toolTip.ShowAlways = true;
			// Tooltips stay up for 20000 ms, which is 20 seconds, and ShowAlways keeps them
			// visible even when the control is not focused.
			toolTip.AutoPopDelay = 20000;
			tlvLager.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.tlvLager_RequestToolTip);

			// Each list gets its own "Artikel öffnen" item, and both items share one click
			// handler. Inserting at index 0 puts the item above the menu's existing entries.
			this.miArtikelLager = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Artikel öffnen"),new EventHandler(this.miArtikel_Click));
			this.miArtikelMengen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("Artikel öffnen"),new EventHandler(this.miArtikel_Click));
			
			// Each context menu gets its own separator item.
			this.tlvLager.ContextMenu.MenuItems.Add(0,this.miArtikelLager);
			this.tlvLager.ContextMenu.MenuItems.Add(1,this.miSparator);
			// Both context menus share this Popup handler.
			this.tlvLager.ContextMenu.Popup += new EventHandler(this.ContextMenu_Popup);
			
			this.tlvAnsicht.ContextMenu.MenuItems.Add(0,this.miArtikelMengen);
			this.tlvAnsicht.ContextMenu.MenuItems.Add(1,this.miSparatorMengen);
			this.tlvAnsicht.ContextMenu.Popup += new EventHandler(this.ContextMenu_Popup);
		}
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Loads the installation settings on first access and returns the cached instance after
		/// that.
		/// </summary>
		private ZephirEinrichtung AktEinrichtungen 
		{
			get 
			{
				if (aktEinrichtung != null)
					return aktEinrichtung;

				aktEinrichtung = ZephirEinrichtung.GetEinrichtung();
				return aktEinrichtung;
			}
		}

        public bool IsCleared
        {
            get { return isCleared; }
        }

		public bool Protected 
		{
			// The getter reads only tlvAnsicht. The setter always sets both lists to the same
			// value.
			get { return tlvAnsicht.Protected; }
			set 
			{
				tlvAnsicht.Protected = value;
				tlvLager.Protected = value;
			}
		}

        private string formatstring
        {
            // Builds a numeric format string from the configured PPS decimal places; for example,
            // 2 gives "N2".
            get { return "N" + AktEinrichtungen.MengenAngabenNKS_PPS.ToString(); }
        }
		#endregion

		#region Private Methoden
        /// <summary>
        /// Splits an order position's target quantity into a fixed part, a variable part and the
        /// expected scrap, all in the article's PPS unit. The order position supplies the target,
        /// the material or assembly position supplies the fixed quantity, and the in-house work
        /// step supplies the scrap rate.
        /// </summary>
        private bool BerechneMaterialMengen(MatZuordnungBase MatBase, FertigungsauftragPosition FAP,
            out WertEinheit VarMenge, out WertEinheit GeplantFix, out WertEinheit ErwAusschuss, out WertEinheit WEFapSollMenge)
        {
            if (MatBase is MaterialPosition)
            {
                MaterialPosition MatP = (MatBase as MaterialPosition);
                Fertigungsauftrag fapp = FAP.FEAuftrag;
                Planung.Arbeitsgänge.Eigenleistung eigen = null;
                // The in-house work step comes from the order's cache when caching is on and the
                // parent position is cached. Otherwise it is read through the position's
                // technology work step.
                if (fapp.CacheEigenleistungen && fapp.DictEigenleistungenCache.ContainsKey(FAP.OberPositionID))
                {
                    eigen = fapp.DictEigenleistungenCache[FAP.OberPositionID];
                }
                else
                {
                    eigen = FAP.TechPosition.Arbeitsgang.Eigenleistung;
                }

                var matAusschussFixPlanung = eigen.AusschussObjekt.AusschussFix;
                decimal matAusschussProzentPlanung = eigen.AusschussObjekt.AusschussQuote;

                // Direct articles and articles without base article keep the unit of their variable
                // quantity with factor 1. Stock articles are converted into the base article's PPS unit.
                bool ohneBasisArtikel = MatP.IsDirektArtikel || MatP.Artikel.BasisArtikel is null;
                WindowsControlLibrary.SpecialControls.Einheiten.Einheit artikelVk = ohneBasisArtikel ? MatP.GetMengeVar().AktEinheit : MatP.Artikel.BasisArtikel.PPSEinheit;
                decimal artikelFaktor = ohneBasisArtikel ? 1 : MatP.Artikel.BasisArtikel.FaktorLagerZuPPS;

                // The target quantity is wrapped and then converted with the unit and factor
                // chosen above, so every later quantity is in the same unit.
                WEFapSollMenge = new WertEinheit(FAP.SollMenge); ;

                WEFapSollMenge = WertEinheitinStandardPPSEinheit(artikelVk, artikelFaktor, WEFapSollMenge);

                // Without a fixed quantity, the fixed part is zero in the same unit, so the
                // subtraction below still combines matching units.
                if (MatP.MengeFix != null)
                    GeplantFix = WertEinheitinStandardPPSEinheit(artikelVk, artikelFaktor, MatP.MengeFix);
                else
                    GeplantFix = new WertEinheit(0.0m, artikelVk);

                // The variable part is the target minus the fixed part, floored at zero. A target
                // of 10 with a fixed part of 12 gives 0, not -2.
                VarMenge = WEFapSollMenge - GeplantFix;
                if (VarMenge.Wert < 0)
                    VarMenge.Wert = 0;

                // Ausschußberechnung
                if (FAP.FEAuftrag.AusschussNachProduktionsmenge)
                    ErwAusschuss = matAusschussProzentPlanung * WEFapSollMenge / 100;
                else
                    ErwAusschuss = matAusschussProzentPlanung * WEFapSollMenge / (100 + matAusschussProzentPlanung);
            }
            else if (MatBase is BaugruppenPosition)
            {

                BaugruppenPosition BgP = (MatBase as BaugruppenPosition);
                Fertigungsauftrag fapp = FAP.FEAuftrag;
                Planung.Arbeitsgänge.Eigenleistung eigen = null;
                if (fapp.CacheEigenleistungen && fapp.DictEigenleistungenCache.ContainsKey(FAP.OberPositionID))
                {
                    eigen = fapp.DictEigenleistungenCache[FAP.OberPositionID];
                }
                else
                {
                    eigen = FAP.TechPosition.Arbeitsgang.Eigenleistung;
                }
                
                var matAusschussFix = eigen.AusschussObjekt.AusschussFix;
                decimal matAusschussProzent = eigen.AusschussObjekt.AusschussQuote;

                // Assemblies load their article by variant ID and need its base article, whose PPS
                // unit and factor drive the conversion. If either is missing, the method throws.
                WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(BgP.VariantenID);
                if ((artikel == null) || (artikel.BasisArtikel == null))
                {
                    throw new Exception(Sprachtools.Translate("Für die Baugruppe {0} wurde kein Stammartikel gefunden!", BgP.Bezeichnung));
                }
                WindowsControlLibrary.SpecialControls.Einheiten.Einheit artikelVk = artikel.BasisArtikel.PPSEinheit;
                decimal artikelFaktor = artikel.BasisArtikel.FaktorLagerZuPPS;

                WEFapSollMenge = new WertEinheit(FAP.SollMenge);  

                WEFapSollMenge = WertEinheitinStandardPPSEinheit(artikelVk, artikelFaktor, WEFapSollMenge);

                if (BgP.MengeFix != null)
                    GeplantFix = WertEinheitinStandardPPSEinheit(artikelVk, artikelFaktor, BgP.MengeFix);
                else
                    GeplantFix = new WertEinheit(0.0m, artikelVk);

                VarMenge = WEFapSollMenge - GeplantFix;
                if (VarMenge.Wert < 0)
                    VarMenge.Wert = 0;

                // Ausschußberechnung
                ErwAusschuss = matAusschussProzent * WEFapSollMenge / 100;
               
            }
            else
            {
                // Any other position type gets empty quantities. The method returns true here too,
                // as it does on every path that does not throw.
                VarMenge = new WertEinheit();
                GeplantFix = new WertEinheit();
                ErwAusschuss = new WertEinheit();
                WEFapSollMenge = new WertEinheit();
            }

            return true;
        }

		/// <summary>
		/// Empties both lists, which also drops the rows' Tags and the cell texts.
		/// </summary>
		public void Clear() 
		{
			tlvAnsicht.Items.Clear();
            tlvLager.Items.Clear();

			isCleared = true;
		}

	
		/// <summary>
		/// Fills the stock columns of one row for a material assignment: lead time, next delivery
		/// date, drawing data, stock figures and availability percentage, and finally the
		/// availability cell's colour. ALbestelltUndVerfügt acts as a switch. Null selects plain
		/// FIFO availability against current stock. Non-null selects a forecast that also weighs
		/// orders and dispositions up to DispoDate.
		/// </summary>
		private void CreateAnzeige(TreeListViewItem TLvi, MatZuordnungBase Matzuo, WaWi.Artikel.Lagerverwaltung.LagerInfoMAC InfoEntnmlgr, LagerInfoMAC InfoGes, LagerBereich LagerBereich, WertEinheit MengeGesamt, List<Lagerplanung> ALbestelltUndVerfügt, DateTime DispoDate, Fertigungsauftrag Unterauftrag)
		{
			bool unterdeckung = false;

			// The lead time is shown only if the article has one, formatted with the configured
			// PPS decimal places.
			WertEinheit WEWBZ = Matzuo.Artikel.VorlaufBestellung;
			if (WEWBZ != null)
				TLvi.SubItems[chLagerWBZ.Index].Text = WEWBZ.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
			
			// DateTime.MinValue means there is no confirmed delivery, so the cell stays empty.
			DateTime letzterLieferDatum = Matzuo.Artikel.GetNächstenBestätigtenLiefertermin();
			if (letzterLieferDatum != DateTime.MinValue)
				TLvi.SubItems[chLagerLieferdatum.Index].Text = letzterLieferDatum.ToShortDateString();
			
			// A sub-order's drawing number and version take precedence over those of the base
			// article.
			if (Unterauftrag != null)
			{
				TLvi.SubItems[chLagerZeichnNr.Index].Text = Unterauftrag.ZeichnungsNummer;
				TLvi.SubItems[chLagerVersion.Index].Text = Unterauftrag.Version;
			}
			else if (!(Matzuo.Artikel.BasisArtikel is null))
			{
				TLvi.SubItems[chLagerZeichnNr.Index].Text = Matzuo.Artikel.BasisArtikel.Zeichnungsnummer;
				TLvi.SubItems[chLagerVersion.Index].Text = Matzuo.Artikel.BasisArtikel.Version;
			}
			
			TLvi.Tag = Matzuo;
			
			// Stock figures are shown only for stock-managed articles that are not direct
			// articles. All others, and articles without base article, show "-" and count as available.
			if (!Matzuo.IsDirektArtikel && !(Matzuo.Artikel.BasisArtikel is null) && Matzuo.Artikel.BasisArtikel.Bestandführung)
			{                
				// Stock figures from the withdrawal store are converted from the sales unit to the
				// PPS unit for display.
				decimal bestandStandart = Matzuo.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(InfoEntnmlgr.Bestand);
				decimal bestelltStandart = Matzuo.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(InfoEntnmlgr.Bestellt);
				// With chaotic storage, the stock and orders of the manual storage-selection store
				// are added to those of the withdrawal store.
				if (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().ChaotischeLagerführung)
				{
					LagerInfoMAC infoImManuLagerwahlLager = Lagerverwaltung.GetLageInfoImManuLagerwahlLager(Matzuo.Artikel.ID);
					bestandStandart += Matzuo.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(infoImManuLagerwahlLager.Bestand);
					bestelltStandart += Matzuo.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(infoImManuLagerwahlLager.Bestellt);
				}
                TLvi.SubItems[chLagerStandard.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(bestandStandart) + " " + Matzuo.Artikel.BasisArtikel.PPSEinheit.ToString();
				// Gesamtbestand
				decimal bestandGesamt = Matzuo.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(InfoGes.Bestand);
				TLvi.SubItems[chLagerGesamt.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(bestandGesamt) + " " + Matzuo.Artikel.BasisArtikel.PPSEinheit.ToString();

				decimal reserviert = Matzuo.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(InfoEntnmlgr.Reserviert);
				TLvi.SubItems[chLagerReserviert.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(reserviert) + " " + Matzuo.Artikel.BasisArtikel.PPSEinheit.ToString();
				decimal verfügt = Matzuo.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(InfoEntnmlgr.Verfügt);
				TLvi.SubItems[chLagerVerfügt.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(verfügt) + " " + Matzuo.Artikel.BasisArtikel.PPSEinheit.ToString();
				

				TLvi.SubItems[chLagerBestellt.Index].Text =  WindowsControlLibrary.Misc.Format.NKSMinAnzeige(bestelltStandart) + " " + Matzuo.Artikel.BasisArtikel.PPSEinheit.ToString();


				TLvi.SubItems[chLagerLagerNummer.Index].Text = LagerBereich.FullNumber;
				TLvi.SubItems[chLagerLagerBez.Index].Text = LagerBereich.FullName;

				// The required quantity is converted the other way: first into the PPS unit, then
				// into the sales unit, so it matches InfoEntnmlgr.Bestand in the FIFO calculation.
				decimal mengegesamtAlsComponente = Matzuo.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(MengeGesamt.Convert(Matzuo.Artikel.BasisArtikel.PPSEinheit ).Wert );

				decimal bestandVerfügung = 0;

				if (ALbestelltUndVerfügt == null)
				{                    
					decimal VerfügbarMax = BerechneMaterialverfügbarkeitFIFOprozent(Matzuo.MatZuOrdnungID, aktFertigungsauftrag, Matzuo.Artikel, mengegesamtAlsComponente,
						InfoEntnmlgr.Bestand, aktPPSEintrichtung.FifoStartDate, LagerBereich.Lager, out bestandVerfügung);

					// The quantity allocated to this row is subtracted from InfoEntnmlgr.Bestand,
					// so any later use of the same object sees only the remainder.
					InfoEntnmlgr.Bestand = InfoEntnmlgr.Bestand - bestandVerfügung;

					// The icon and percentage are set only when something is required. Icon 2
					// marks full availability and icon 3 marks partial availability.
					if (MengeGesamt.Wert > 0)
					{
						TLvi.ImageIndex = VerfügbarMax >= 100.0m ? 2 : 3;


						// The percentage text is clamped to 0..100: 120 shows as "100,00 %" and -5
						// as "0,00 %".
						if (VerfügbarMax <= 100 && VerfügbarMax >= 0)
						{
                            TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", VerfügbarMax.ToString("n2") );
						}
						else if (VerfügbarMax > 100)
						{
							
							TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100,00 %");
						}
						else if (VerfügbarMax < 0)
						{
							TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("0,00 %");
						}
					}

				}
				else
				{
					decimal bestand100 = 0;
					// The forecast is loaded only when the cumulative and required quantities are
					// positive and a disposition date is set. Otherwise bestand100 stays 0 and the
					// hypothetical calculation below is skipped.
					if (Matzuo.MengeKummuliert.Wert > 0  && DispoDate != DateTime.MinValue && mengegesamtAlsComponente > 0)
					{
						int varID = Matzuo.VariantenID;
						int lagerbereichID = LagerBereich.ID;
						// The parameter is replaced with entries for this variant and storage
						// area, from 14 days before the database date up to DispoDate. The tooltip
						// text below is built from this reloaded list.
						ALbestelltUndVerfügt = Lagerplanung.LoadBestelltUndVerfügtNachLagerbereich(varID, lagerbereichID, User.Current.Datenbankverbindung.GetDate().AddDays(-14), DispoDate, true);

						// bestand100 is the net expected movement: orders add and dispositions
						// subtract. For example, 8 ordered and 3 disposed give 5.
						foreach (Lagerplanung item in ALbestelltUndVerfügt)
						{
							if (item.LagerplanungsTyp == LagerplanungsTyp.Verfügt)
							{
								bestand100 = bestand100 - item.Menge;
							}
							else if (item.LagerplanungsTyp == LagerplanungsTyp.Bestellt)
							{
								bestand100 = bestand100 + item.Menge;
							}
						}
					}
					// Current availability uses the real stock, as in the null-list branch, and
					// again consumes the allocated quantity.
					decimal aktuelleVerfügbarkeit =  BerechneMaterialverfügbarkeitFIFOprozent(Matzuo.MatZuOrdnungID, aktFertigungsauftrag, Matzuo.Artikel, mengegesamtAlsComponente,
						InfoEntnmlgr.Bestand, aktPPSEintrichtung.FifoStartDate, LagerBereich.Lager, out bestandVerfügung);
					InfoEntnmlgr.Bestand = InfoEntnmlgr.Bestand - bestandVerfügung;

					decimal hypVerfügbar = aktuelleVerfügbarkeit;
					// Hypothetical availability adds the net movements to BestandHypothetisch and
					// reduces that figure by its own allocation, separately from the real stock.
					if (bestand100 != 0)
					{
                        decimal bestandVerfügung100 = 0;
						hypVerfügbar = BerechneMaterialverfügbarkeitFIFOprozent(Matzuo.MatZuOrdnungID, aktFertigungsauftrag,
                            Matzuo.Artikel, mengegesamtAlsComponente, InfoEntnmlgr.BestandHypothetisch + bestand100, aktPPSEintrichtung.FifoStartDate, LagerBereich.Lager, out bestandVerfügung100);
                        InfoEntnmlgr.BestandHypothetisch = InfoEntnmlgr.BestandHypothetisch - bestandVerfügung100;
					}


					if (Matzuo.MengeKummuliert.Wert > 0)
					{
						// Same icon and clamping rules as above, based on current availability.
						TLvi.ImageIndex = aktuelleVerfügbarkeit >= 100m ? 2 : 3;


						if (aktuelleVerfügbarkeit <= 100 && aktuelleVerfügbarkeit >=0  )
						{
							TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", aktuelleVerfügbarkeit.ToString("n2"));
						}
						else if (aktuelleVerfügbarkeit > 100)
						{
							
							TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100,00 %");
						}
						else if(aktuelleVerfügbarkeit <  0)
						{
							TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("0,00 %");
						}
						// Flags a shortfall warning when the current and forecast figures disagree
						// about full coverage. Example: required 10 and stock 4 show 40 %, but 8
						// ordered bring the forecast to 100 %. The reverse case also counts: stock
						// covers the need now, but dispositions exceed receipts before DispoDate.
						// The check compares the displayed text with the literal "100,00 %".
						if ((TLvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100,00 %" && hypVerfügbar > 99.99999m) || (TLvi.SubItems[chLagerVerfügbarProzent.Index].Text == "100,00 %" && hypVerfügbar < 99.99999m))
						{
							unterdeckung = true;
						}
					}
					else
					{
						// Nothing is cumulatively required, so the row is tinted in the configured
						// withdrawn-material colour.
						PPSTreeListViewUtils.SetTreeListViewItemColor(TLvi, aktPPSEintrichtung.FarbeEntnommenesMaterial);
					}
				}
			}
			else
			{
				// Non-stock or direct articles: icon 2 when something is required, otherwise no
				// icon (-1).
				TLvi.ImageIndex = MengeGesamt.Wert > 0 ? 2 : -1;
				TLvi.SubItems[chLagerStandard.Index].Text = "-";
				TLvi.SubItems[chLagerGesamt.Index].Text = "-";

				// Direct articles show no percentage, while other non-stock articles count as
				// fully available.
				if (Matzuo.IsDirektArtikel)
				{
					TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = "-";
				}
				else
				{
					TLvi.SubItems[chLagerVerfügbarProzent.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("100,00 %");
				}
				
				TLvi.SubItems[chLagerReserviert.Index].Text = "-";
				TLvi.SubItems[chLagerVerfügt.Index].Text = "-";
				TLvi.SubItems[chLagerBestellt.Index].Text = "-";


				TLvi.SubItems[chLagerLagerNummer.Index].Text = "-";
				TLvi.SubItems[chLagerLagerBez.Index].Text = "-";

				
				// The same withdrawn-material tint applies here when the cumulative quantity is
				// not positive.
				if (!(Matzuo.MengeKummuliert.Wert > 0))
				{
					PPSTreeListViewUtils.SetTreeListViewItemColor(TLvi, aktPPSEintrichtung.FarbeEntnommenesMaterial);
				}
			}
			
			// The cell is coloured only for non-direct articles with a positive required quantity.
			// A warning can only come from the forecast branch; without one, the cell is red below
			// "100,00 %" and green at it.
			if(!Matzuo.IsDirektArtikel )
			{
				if (MengeGesamt.Wert > 0)
				{
					if (unterdeckung)
					{
					   
						// The yellow cell's Tag holds an explanation with the disposition date,
						// followed by the movement list from CreateToolTip in the sales unit.
						// Which message is used depends on whether the cell currently shows full
						// coverage.
						if (TLvi.SubItems[chLagerVerfügbarProzent.Index].Text == "100,00 %")
						{
							TLvi.SubItems[chLagerVerfügbarProzent.Index].Tag = Sprachtools.Translate("Das Material ist momentan vorhanden. Bis zum\r\nEntnahmetermin ({0}) werden aber mehr\r\nLagerentnahmen als Wareneingänge erwartet.\r\n", DispoDate.ToShortDateString()) + this.CreateToolTip(ALbestelltUndVerfügt, Matzuo.Artikel.BasisArtikel.VKEinheit);
						}
						else
						{
							TLvi.SubItems[chLagerVerfügbarProzent.Index].Tag = Sprachtools.Translate("Momentan gibt es nicht genügend Material auf\r\nLager.Bis zum Entnahmetermin ({0}) werden\r\naber noch ausreichend Wareneingänge erwartet.\r\n", DispoDate.ToShortDateString()) + this.CreateToolTip(ALbestelltUndVerfügt, Matzuo.Artikel.BasisArtikel.VKEinheit);
						}
						
						// Yellow marks cases where current stock and the forecast up to DispoDate
						// point in opposite directions.
						TLvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Yellow;
					}
					else
					{
						if (TLvi.SubItems[chLagerVerfügbarProzent.Index].Text != "100,00 %")
						{
						   
							TLvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Red;
						}
						else
						{
						   
							TLvi.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
						}
					}
				}
			}
		}
		#endregion
    }
}
