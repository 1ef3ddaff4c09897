/*
 * Editing form for purchase documents, with the business partner fixed to supplier, and built on
 * the shared document edit form base class. Its conversion menu turns the current document into a
 * follow-up document type. A menu click and a configured hotkey both go through
 * überführungsMenu_Click. That handler first runs the menu's popup handler to refresh which items
 * are enabled, then maps the chosen item to a BelegTyp through GetBelegTyp and passes it to the
 * base conversion. The popup handler enables the storage and picking-slip items from the module
 * settings and from the flags on the document's article positions.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

using CallaTia;
using BelegeModul;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;

namespace EinkaufsModul
{
	/// <summary>
	/// Dialog zur Bearbeitung von Einkaufsbelegen.
	/// </summary>
	public class EinkaufsBelegEditFormular : BelegEditFormularBase
	{
		/// <summary>
		/// Holds toolTip1 and is disposed together with it in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem miPreisanfrage;
		private System.Windows.Forms.MenuItem miBestellung;
		private System.Windows.Forms.MenuItem miWareneingang;
		private System.Windows.Forms.MenuItem miEinlagerung;
		private System.Windows.Forms.MenuItem miProformarechnung;
		private System.Windows.Forms.MenuItem miEingangsrechnung;
		private System.Windows.Forms.MenuItem miRückgabeauftrag;
		private System.Windows.Forms.MenuItem miRüstscheinWR;
		private System.Windows.Forms.MenuItem miRüstscheinLBS;
		private System.Windows.Forms.MenuItem miWarenrückgabe;
		private System.Windows.Forms.MenuItem miGutschrift;
		private System.Windows.Forms.MenuItem miAbrufbestellung;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem miBeistelllieferschein;
		private System.Windows.Forms.MenuItem miVerbrauchsmeldungLBS;
        private System.Windows.Forms.MenuItem miStornierungEK;


		/// <summary>
		/// Erzeugt einen neuen Einkaufsbeleg-Dialog.
		/// </summary>
		/// <param name="beleg">Der zu bearbeitende Beleg</param>
		public EinkaufsBelegEditFormular(IBeleg beleg) : this(beleg, null)
		{
		}

		/// <summary>
		/// Erzeugt einen neuen Einkaufsbeleg-Dialog.
		/// </summary>
		/// <param name="beleg">Der zu bearbeitende Beleg</param>
		/// <param name="belegeFormular">Formular, auf dem der Beleg gedruckt wird</param>
		public EinkaufsBelegEditFormular(IBeleg beleg, BelegeFormularBase belegeFormular) : 
			base(beleg, CallaTia.LizenzTyp.Einkaufsliste, "0B", belegeFormular, false)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// When the form is in design mode, none of the runtime configuration below is applied.
			if (this.DesignMode)
				return;

			// Turns off three base-form areas and selects the input-tax key type before the
			// conversion menu is adjusted and relabelled.
			ShowErträge(false);
			ShowVertreter(false);
			ShowPreisliste(false);
			this.SetSchlüsselart(SchlüsselArt.Vorsteuer);
            this.ÜberführungsMenuAnpassen();

            // Relabels every conversion item: its shortcut display is switched off and the last
            // character of the shortcut's enum name is appended after a tab instead. For example,
            // "Bestellung" with CtrlShift1 is formatted with "1", and "Stornierung" with
            // CtrlShiftS is formatted with "S".
            foreach (MenuItem mi in ÜberführungsMenu.MenuItems)
            {
                // Separators carry no shortcut, so they keep their "-" text.
                if (mi.Text != "-")
                {
                    mi.ShowShortcut = false;
                    mi.Text = Sprachtools.Translate("{0}\t StrgShift{1}",
                        mi.Text, mi.Shortcut.ToString()[mi.Shortcut.ToString().Length - 1]);
                }
            }
		}

        /// <summary>
        /// Overrides for Windows.Forms.UserControl.Size for Designer support
        /// The UC's GUI never changes
        /// </summary>
        public new System.Drawing.Size ClientSize
        {
            // Returns the real size; only writes to this property are suppressed.
            get
            {
                return base.ClientSize;
            }
            // Ignores every assignment, including the 1008×560 set in InitializeComponent, so the
            // size comes from the base form.
            set
            {
                // do not update GUI    
            }
        }

        /// <summary>
        /// Gibt den Geschäftspartnertyp dieses Formulars zurück.
        /// </summary>
        protected override GeschäftspartnerTyp GetGeschäftspartnerTyp()
        {
            // Purchase documents are always exchanged with suppliers.
            return GeschäftspartnerTyp.Lieferant;
        }

		protected override BelegeFormularBase GetBelegeFormular()
		{
			// Supplies the purchase print form for the current document, constructed with the flag
			// set to true.
			return new EinkaufsBelegeFormular(beleg, true);
		}

		/// <summary>
		/// Gibt den Belegtyp, entsprechend des Aufrufers des Ereignises, zurück.
		/// </summary>
		/// <param name="item">Aufrufer für das Ereignis</param>
		protected override BelegTyp GetBelegTyp(MenuItem item)
		{
			// Items are matched by reference, so only the conversion items declared here resolve
			// to a type.
			if (item == miPreisanfrage)
				return BelegTyp.Preisanfrage;
			if (item == miBestellung)
				return BelegTyp.Bestellung;
			if (item == miWareneingang)
				return BelegTyp.Wareneingang;
			if (item == miEinlagerung)
				return BelegTyp.Einlagerung;
			if (item == miProformarechnung)
				return BelegTyp.Proformarechnung;
			if (item == miEingangsrechnung)
				return BelegTyp.Eingangsrechnung;
			if (item == miRückgabeauftrag)
				return BelegTyp.Rückgabeauftrag;
			if (item == miRüstscheinWR)
				return BelegTyp.RüstscheinWR;
			if (item == miRüstscheinLBS)
				return BelegTyp.RüstscheinLBS;
			if (item == miWarenrückgabe)
				return BelegTyp.Warenrückgabe;
			if (item == miGutschrift)
				return BelegTyp.Gutschrift;
            if (item == miAbrufbestellung)
                return BelegTyp.Abrufbestellung;
            if (item == miBeistelllieferschein)
                return BelegTyp.Beistelllieferschein;
            if (item == miVerbrauchsmeldungLBS)
                return BelegTyp.VerbrauchsmeldungLBS;
            // The cancellation item yields the WareneingangLBSGutschrift document type, not a type
            // of its own.
            if (item == miStornierungEK)
                return BelegTyp.WareneingangLBSGutschrift;

            // Separators and any foreign menu item end here with an exception.
            throw new InvalidOperationException();
		}

		/// <summary>
		/// Click-Event des Überführungsmenü's
		/// </summary>
		private void überführungsMenu_Click(object sender, System.EventArgs e)
		{
			// The sender must be a MenuItem; hotkeys pass the item directly.
			MenuItem menu = (MenuItem)sender;
            // Hotkeys never open the menu, so the popup handler is run here to recompute Enabled.
            // Without it, a hotkey could start a conversion that the menu would show as disabled.
            ÜberführungsMenu_Popup(ÜberführungsMenu, EventArgs.Empty);
            // A disabled or hidden item silently ignores the request.
            if (!menu.Enabled || !menu.Visible)
                return;

			Überführung(GetBelegTyp(menu));
		}

		/// <remarks>
		/// Wir können nur Tasten auswerten, die in diesem oder einem untergeordneten Control liegen.
		/// </remarks>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
            // Each configured purchase hotkey is compared in turn, and the first match starts its
            // conversion and consumes the key. There is no hotkey here for the LBS picking slip or
            // the supply delivery note, so those keys reach the base class.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKPreisanfrage))
            {
                überführungsMenu_Click(miPreisanfrage, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKBestellung))
            {
                überführungsMenu_Click(miBestellung, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKEinlagerung))
            {
                überführungsMenu_Click(miEinlagerung, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKEingangsrechnung))
            {
                überführungsMenu_Click(miEingangsrechnung, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKProformarechnung))
            {
                überführungsMenu_Click(miProformarechnung, EventArgs.Empty);
                return true;
            }
            // The LBS storage key leads to the same storage item as the plain storage key above.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKLBSEinlagerung))
            {
                überführungsMenu_Click(miEinlagerung, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKWareneingang))
            {
                überführungsMenu_Click(miWareneingang, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKRückgabeauftrag))
            {
                überführungsMenu_Click(miRückgabeauftrag, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKVerbrauchsmeldungLBS))
            {
                überführungsMenu_Click(miVerbrauchsmeldungLBS, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKRüstscheinWR))
            {
                überführungsMenu_Click(miRüstscheinWR, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKWarenrückgabe))
            {
                überführungsMenu_Click(miWarenrückgabe, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKGutschrift))
            {
                überführungsMenu_Click(miGutschrift, EventArgs.Empty);
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKAbrufbestellung))
            {
                überführungsMenu_Click(miAbrufbestellung, EventArgs.Empty);
                return true;
            }

            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BelegEKStornierung))
            {
                überführungsMenu_Click(miStornierungEK, EventArgs.Empty);
                return true;
            }

			// Keys that match no purchase action are left to the base form.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <remarks>
		/// Beim EK können an mehr Überführungen einige Bedingungen gestellt werden.
		/// Für Einlagerungen wird geprüft, ob es existierende Einlagerungspositionen gibt
		/// falls Einlagerungen beim Artikel selber nicht gestattet sind.
		/// Für Rüstscheine wird geprüft, ob es existierende Rüstscheinpositionen gibt,
		/// falls Rüstscheine beim Artikel selber nicht gestattet sind.
		/// </remarks>
		private void ÜberführungsMenu_Popup(object sender, System.EventArgs e)
		{
			// The two flags record whether at least one position asks for a storage document or a
			// picking slip.
			bool positionMitEinlagerung = false;
			bool positionMitRüstschein = false;
								
			// A null position list or a null position contributes nothing, so both flags stay
			// false.
			if (beleg.ArtikelPositionen != null)
			{
				foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
				{
					if (pos != null)
					{
						if (pos.EinlagerungErzeugen)
							positionMitEinlagerung = true;
						if (pos.RüstscheinErzeugen)
							positionMitRüstschein = true;
						// Once both flags are set, the remaining positions cannot change the
						// result.
						if (positionMitEinlagerung && positionMitRüstschein)
							break;
					}
				}
			}

			// Storage is enabled when the global setting allows it. Otherwise it is enabled only
			// if some position requests it.
			miEinlagerung.Enabled = WaWiEinrichtung.GetEinrichtung().EinlagerungErzeugen ? true : positionMitEinlagerung;

			// Picking slips are never offered from LBS picking slips, supply delivery notes or LBS
			// consumption reports. For any other source type they follow the same rule as storage.
			// For example, an order with the global setting off and one position flagged enables
			// both picking-slip items.
			if (beleg.BelegTyp != BelegTyp.RüstscheinLBS && beleg.BelegTyp != BelegTyp.Beistelllieferschein && beleg.BelegTyp != BelegTyp.VerbrauchsmeldungLBS &&
				(WaWiEinrichtung.GetEinrichtung().RüstscheinErzeugen || positionMitRüstschein))
			{
				miRüstscheinWR.Enabled = true;
				miRüstscheinLBS.Enabled = true;
			}
			else
			{
				miRüstscheinWR.Enabled = false;
				miRüstscheinLBS.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit dispose, not during finalisation.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );			
		}

		#region Von Windows Form Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinkaufsBelegEditFormular));
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.miPreisanfrage = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miBestellung = new System.Windows.Forms.MenuItem();
            this.miStornierungEK = new System.Windows.Forms.MenuItem();
			this.miWareneingang = new System.Windows.Forms.MenuItem();
			this.miEinlagerung = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.miProformarechnung = new System.Windows.Forms.MenuItem();
			this.miEingangsrechnung = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.miRückgabeauftrag = new System.Windows.Forms.MenuItem();
			this.miRüstscheinWR = new System.Windows.Forms.MenuItem();
			this.miRüstscheinLBS = new System.Windows.Forms.MenuItem();
			this.miWarenrückgabe = new System.Windows.Forms.MenuItem();
			this.miGutschrift = new System.Windows.Forms.MenuItem();
			this.miAbrufbestellung = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miBeistelllieferschein = new System.Windows.Forms.MenuItem();
            this.miVerbrauchsmeldungLBS = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // ÜberführungsMenu
            // 
            this.ÜberführungsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPreisanfrage,
            this.menuItem2,
            this.miBestellung,
            this.miRüstscheinLBS,
            this.miBeistelllieferschein,
            this.miWareneingang,
            this.miEinlagerung,
            this.menuItem7,
            this.miProformarechnung,
            this.miEingangsrechnung,
            this.menuItem10,
            this.miRückgabeauftrag,
            this.miRüstscheinWR,
            this.miWarenrückgabe,
            this.miGutschrift,
            this.menuItem4,
            this.miAbrufbestellung,
            this.miStornierungEK,
            this.miVerbrauchsmeldungLBS});
            this.ÜberführungsMenu.Popup += new System.EventHandler(this.ÜberführungsMenu_Popup);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(196, 687);
            this.buAbbrechen.Size = new System.Drawing.Size(115, 26);
            this.buAbbrechen.TabIndex = 4;
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1008, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(323, 687);
            this.buErweitern.Size = new System.Drawing.Size(45, 26);
            this.buErweitern.TabIndex = 5;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(70, 687);
            this.buOK.Size = new System.Drawing.Size(115, 26);
            this.buOK.TabIndex = 3;
            // 
            // miPreisanfrage
            // 
            this.miPreisanfrage.Index = 0;
            this.miPreisanfrage.Shortcut = System.Windows.Forms.Shortcut.CtrlShift0;
            this.miPreisanfrage.Text = "Preisanfrage";
            this.miPreisanfrage.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // miBestellung
            // 
            this.miBestellung.Index = 2;
            this.miBestellung.Shortcut = System.Windows.Forms.Shortcut.CtrlShift1;
            this.miBestellung.Text = "Bestellung";
            this.miBestellung.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miStornierungEK
            // 
            this.miStornierungEK.Index = 17;
            this.miStornierungEK.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            this.miStornierungEK.Text = "Stornierung";
            this.miStornierungEK.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miWareneingang
            // 
            this.miWareneingang.Index = 5;
            this.miWareneingang.Shortcut = System.Windows.Forms.Shortcut.CtrlShift2;
            this.miWareneingang.Text = "Wareneingang";
            this.miWareneingang.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miEinlagerung
            // 
            this.miEinlagerung.Index = 6;
            this.miEinlagerung.Shortcut = System.Windows.Forms.Shortcut.CtrlShift3;
            this.miEinlagerung.Text = "Einlagerung";
            this.miEinlagerung.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 7;
            this.menuItem7.Text = "-";
            // 
            // miProformarechnung
            // 
            this.miProformarechnung.Index = 8;
            this.miProformarechnung.Shortcut = System.Windows.Forms.Shortcut.CtrlShift4;
            this.miProformarechnung.Text = "Proformarechnung";
            this.miProformarechnung.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miEingangsrechnung
            // 
            this.miEingangsrechnung.Index = 9;
            this.miEingangsrechnung.Shortcut = System.Windows.Forms.Shortcut.CtrlShift5;
            this.miEingangsrechnung.Text = "Eingangsrechnung";
            this.miEingangsrechnung.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 10;
            this.menuItem10.Text = "-";
            // 
            // miRückgabeauftrag
            // 
            this.miRückgabeauftrag.Index = 11;
            this.miRückgabeauftrag.Shortcut = System.Windows.Forms.Shortcut.CtrlShift6;
            this.miRückgabeauftrag.Text = "Rückgabeauftrag";
            this.miRückgabeauftrag.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miRüstscheinWR
            // 
            this.miRüstscheinWR.Index = 12;
            this.miRüstscheinWR.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftR;
            this.miRüstscheinWR.Text = "Rüstschein WR";
            this.miRüstscheinWR.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miRüstscheinLBS
            // 
            this.miRüstscheinLBS.Index = 3;
            this.miRüstscheinLBS.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftL;
            this.miRüstscheinLBS.Text = "Rüstschein LBS";
            this.miRüstscheinLBS.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miWarenrückgabe
            // 
            this.miWarenrückgabe.Index = 13;
            this.miWarenrückgabe.Shortcut = System.Windows.Forms.Shortcut.CtrlShift7;
            this.miWarenrückgabe.Text = "Warenrückgabe";
            this.miWarenrückgabe.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miGutschrift
            // 
            this.miGutschrift.Index = 14;
            this.miGutschrift.Shortcut = System.Windows.Forms.Shortcut.CtrlShift8;
            this.miGutschrift.Text = "Gutschrift";
            this.miGutschrift.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miAbrufbestellung
            // 
            this.miAbrufbestellung.Index = 16;
            this.miAbrufbestellung.Shortcut = System.Windows.Forms.Shortcut.CtrlShift9;
            this.miAbrufbestellung.Text = "Abrufbestellung";
            this.miAbrufbestellung.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 15;
            this.menuItem4.Text = "-";
            // 
            // miBeistelllieferschein
            // 
            this.miBeistelllieferschein.Index = 4;
            this.miBeistelllieferschein.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftB;
            this.miBeistelllieferschein.Text = "Beistelllieferschein";
            this.miBeistelllieferschein.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // miVerbrauchsmeldungLBS
            // 
            this.miVerbrauchsmeldungLBS.Index = 18;
            this.miVerbrauchsmeldungLBS.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftM;
            this.miVerbrauchsmeldungLBS.Text = "Verbrauchsmeldung";
            this.miVerbrauchsmeldungLBS.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // EinkaufsBelegEditFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 560);
            this.Name = "EinkaufsBelegEditFormular";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
    }
}
