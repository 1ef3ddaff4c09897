/*
 * A position dialog for documents whose item is a bill of materials, built on BaseAuswahlDialog,
 * which supplies the shared price, quantity, text and tax controls. The constructor loads the
 * position's list into ucStückliste while loading is set, so the selection handler leaves the
 * stored position data alone. It also protects or hides controls by document type. When the user
 * picks another list, ucStückliste_AuswahlGeändert rejects lists containing supplied parts by
 * disabling OK, or else fills texts, prices, quantity, tax key and cost objects, and builds the
 * long text through PositionsInfoGenerieren. On an OK close, OnClosing validates all controls and
 * writes the chosen list back to the position.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using System.Collections.Generic;
using ArtikelModul;
using WaWi.Stückliste;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using FMath = WindowsControlLibrary.FMath;

namespace WaWi.Belege.BaseGUI
{
    /// <summary>
    /// Summary description for StücklistenAuswahlDialog.
    /// </summary>
    public class StücklistenAuswahlDialog : BaseAuswahlDialog
    {
        private FenvitoCheckBox cbAufteilen;
        private FenvitoLabel label12;
        private WaWi.Stückliste.StücklistenPicker ucStückliste;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Stays null until the selection handler runs for a non-null list, then holds the supplied
        /// parts that handler found. Beistellungen hands out this same reference.
        /// </summary>
        List<StücklistenPosition> beistellungen;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StücklistenAuswahlDialog));
            this.ucStückliste = new WaWi.Stückliste.StücklistenPicker();
            this.cbAufteilen = new WindowsControlLibrary.FenvitoCheckBox();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPageAllgemein.SuspendLayout();
            this.tabPageSteuerung.SuspendLayout();
            this.panelExtension.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.cbSkontierbar, "Für diese Position wird Skonto berechnet");
            // 
            // tabPageAllgemein
            // 
            this.tabPageAllgemein.Controls.Add(this.cbAufteilen);
            this.tabPageAllgemein.Controls.Add(this.ucStückliste);
            this.tabPageAllgemein.Controls.SetChildIndex(this.laWährung, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.artikelnummerPanel, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buKurztext, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buLangtext, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbBez2, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buErweitert, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbEinzelpreis, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbGesamtpreis, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buOK, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbMenge, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbRabatt, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.ucEinheitenPicker, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.tbArtikelnummer2, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.panelExtension, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.ucStückliste, 0);
            this.tabPageAllgemein.Controls.SetChildIndex(this.cbAufteilen, 0);
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            this.toolTip.SetToolTip(this.buLangtext, "Bearbeiten Sie hier den Kurztext der Position - F4");
            this.toolTip.SetToolTip(this.buKurztext, "Bearbeiten Sie hier den Langtext der Position - F5");
            this.toolTip.SetToolTip(this.tbRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für diesen Artikel nicht deaktiviert wurde).");
            this.ucEinheitenPicker.Size = new System.Drawing.Size(104, 23);
            this.cobLagerplatz.Size = new System.Drawing.Size(96, 23);
            this.Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
            this.Bilder.Images.SetKeyName(0, "");
            this.Bilder.Images.SetKeyName(1, "");
            this.toolTip.SetToolTip(this.tbNotizen, "Sie können hier einen Informationstext hinterlegen der nicht auf dem ausgedruckten Beleg erscheinen soll");
            this.toolTip.SetToolTip(this.cbProvisionierbar, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
            this.cobSteuerSchlüssel.Size = new System.Drawing.Size(57, 23);
            this.toolTip.SetToolTip(this.cobSteuerSchlüssel, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steuerschlüssel hinterlegt werden");
            this.toolTip.SetToolTip(this.cbPositionReservieren, "Die komplette Warenmenge in dieser Position soll im Lager für diesen Kunden reserviert werden");
            this.cobVerwSchl.Size = new System.Drawing.Size(136, 23);
            this.toolTip.SetToolTip(this.cobVerwSchl, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steuerschlüssel hinterlegt werden");
            // 
            // ucStückliste
            // 
            this.ucStückliste.BezeichnungVisible = false;
            this.ucStückliste.Location = new System.Drawing.Point(72, 8);
            this.ucStückliste.Name = "ucStückliste";
            this.ucStückliste.Size = new System.Drawing.Size(104, 21);
            this.ucStückliste.StklstValidieren = true;
            this.ucStückliste.Stückliste = null;
            this.ucStückliste.TabIndex = 0;
            this.ucStückliste.AuswahlGeändert += new System.EventHandler(this.ucStückliste_AuswahlGeändert);
            // 
            // cbAufteilen
            // 
            this.cbAufteilen.Location = new System.Drawing.Point(264, 56);
            this.cbAufteilen.Name = "cbAufteilen";
            this.cbAufteilen.Size = new System.Drawing.Size(248, 24);
            this.cbAufteilen.TabIndex = 6;
            this.cbAufteilen.Text = "Stückliste in Einzelpositionen aufteilen";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(16, 88);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(96, 16);
            this.label12.TabIndex = 0;
            this.label12.Text = "Stücklistenimport";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StücklistenAuswahlDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(650, 394);
            this.Name = "StücklistenAuswahlDialog";
            this.Text = "Stücklistenposition";
            this.tabPageAllgemein.ResumeLayout(false);
            this.tabPageAllgemein.PerformLayout();
            this.tabPageSteuerung.ResumeLayout(false);
            this.panelExtension.ResumeLayout(false);
            this.panelExtension.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Opens with nothing protected.
        /// </summary>
        public StücklistenAuswahlDialog(IArtikelPosition pos, bool isnew, bool IstVerkaufsbelegeAufrufer) : this(pos, isnew, BelegEditFormularBase.VorundZurückzuStände.NichtsGeschützt, IstVerkaufsbelegeAufrufer)
        {
        }

        /// <summary>
        /// InitializeComponent must run before Init and before any control is protected, hidden or
        /// filled, because the controls used below are created there.
        /// </summary>
        public StücklistenAuswahlDialog(IArtikelPosition pos, bool isnew, BelegEditFormularBase.VorundZurückzuStände Zustand, bool IstVerkaufsbelegeAufrufer) : base(pos, isnew, Zustand, IstVerkaufsbelegeAufrufer, new decimal(1), false)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Init();

            // wenn dies die urpsrüngliche Position des Beleges war (nicht der Fall, falls die 
            // Position aus Angebot hinzugefügt wurde) oder wenn der Beleg nicht vom Typ Angebot 
            // war, soll der Artikeltyp nicht geändert werden dürfen
            if( pos.HatFolgeposition || !BelegTypen.IsHauptbeleg( pos.Beleg.BelegTyp ) || pos.Beleg.FakturawerteGeschützt )
            {
                ucStückliste.Protected = true;
                cbAufteilen.Protected = true;
            }

            // Assigning Stückliste raises AuswahlGeändert; with loading true the handler returns
            // at once, so an existing position keeps its prices, texts and tax key.
            loading = true;

            // An ApplicationException from assigning the list is swallowed, so the dialog still
            // opens.
            try
            {
                ucStückliste.Stückliste = pos.Stückliste;
            }
            catch( System.ApplicationException )
            {}

            // Reset after the try/catch, so every later user selection runs the full handler.
            loading = false;

            // Aufteilen nur bei Primärbelegen anzeigen
            if( !BelegTypen.IsHauptbeleg( pos.Beleg.BelegTyp ) )
            {
                ucStückliste.Protected = true;
                cbAufteilen.Visible = false;
            }
            else
                cbAufteilen.Visible = isnew;                

            // Storage location and object sections of the base dialog are not used for
            // bill-of-materials positions.
            ShowLager( false );
            ShowObjekte( false );

            // die Stücklistenbezeichnung in die Bezeichnungsbox schreiben lassen
            ucStückliste.SetBezeichnungsBox( tbBez1 );

            // Haben wir eine Stückliste mit Seriennummernführung, muss die Mengeneingabe
            // für den Benutzer gesperrt werden. 

            if( pos.Stückliste != null && pos.Stückliste.HatSeriennummernführung )
            {
                // bei Lieferscheinen nicht sperren
                if( pos.Beleg.BelegTyp != BelegTyp.Kundenlieferschein && pos.Beleg.BelegTyp != BelegTyp.Lieferantenlieferschein )
                {
                    tbMenge.Protected = true;
                    tbMenge.Value = new decimal( 1 );
                }
            }
        }				

		/// <summary>
		/// Gives the base dialog the list picker wherever it works with the item picker, for
		/// example the focus jump in KeyWasPressed.
		/// </summary>
		protected override BasePicker Picker
		{
			get
			{
				return ucStückliste;
			}
		}

		protected override string ArtikelPickerLabel()
		{
			return "Stückliste";
		}		

        /// <summary>
        /// Value of the split checkbox, which is only visible for new positions on main documents.
        /// </summary>
        public bool Aufteilen
        {
            get
            {
                return cbAufteilen.Checked;
            }
        }

        public WaWi.Stückliste.Stückliste Stückliste
        {
            get
            {
                return ucStückliste.Stückliste;
            }
        }

        public List<StücklistenPosition> Beistellungen
        {
            get
            {
                return beistellungen;
            }
        }

		/// <returns>true: an den Steuerungsmonitor übergeben; false: von diesem Code verarbeiten</returns>
		protected override bool KeyWasPressed()
		{
			// Returns true when this code moved the focus itself and false to leave the key to
			// other handling. Picker goes to quantity; Bez1 goes to quantity, or back to the
			// picker while OK is disabled after a rejected list; quantity goes to unit price; unit
			// price sends six Tab keys onward.
			if( ucStückliste.ContainsFocus )
				tbMenge.Focus();
			else if( tbBez1.Focused )
			{
				if( buOK.Enabled )
					tbMenge.Focus();
				else
					Picker.Focus();
			}
			else if( tbMenge.Focused )
				tbEinzelpreis.Focus();
			else if( tbEinzelpreis.Focused )
				SendKeys.Send( "{tab}{tab}{tab}{tab}{tab}{tab}" );
			else
				return false;

			return true;
		}				

		/// <summary>
		/// Takes the list's multi-language text and picks the language of the document's contact
		/// person. Without a contact, language id 0 and empty language codes are passed.
		/// </summary>
		private void KurzTextHolen( WaWi.Stückliste.Stückliste stückliste)
		{
			WindowsControlLibrary.SpecialControls.MehrsprachenText mehr = new WindowsControlLibrary.SpecialControls.MehrsprachenText(stückliste.SL_LangtextID);
			this.pos.KurzText = Base.Belege.SprachTextHolen(mehr, pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.SprachID : 0, pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.Sprachkürzeliso : "", pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.Sprachkürzelcsv : "");
		}


        private void ucStückliste_AuswahlGeändert( object sender, System.EventArgs e )
        {
            // Besides the constructor load, it also stops when no user is logged in, because the
            // tax key objects below are built with the current user.
            if( loading || Benutzerverwaltung.User.Current == null )
                return;
            WaWi.Stückliste.Stückliste stückliste = this.ucStückliste.Stückliste;

            // Clearing the picker (null) changes nothing, so the previous field values stay.
            if( stückliste != null )
            {
                // es muss geprüft werden, ob die Stückliste eine Beistellposition enthält
                beistellungen = new List<StücklistenPosition>();
                string beistellungstext;

                // bei Einkaufbelege suchen wir nach Kundenbeistellungen
                if( BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) )
                {
                    beistellungstext = Sprachtools.Translate("Kundenbeistellung");
                    beistellungen = stückliste.FindKBSinStückliste();
                }
                else // bei allen anderen Belegen suchen wir nach Lieferantenbeistellungen
                {
                    beistellungstext = Sprachtools.Translate("Lieferantenbeistellung");
                    beistellungen = stückliste.FindLBSinStückliste();
                }

                // The message names the supply type and document type, then returns before any
                // field is filled; this handler sets buOK enabled nowhere.
                if( this.beistellungen.Count != 0 )
                {
                    MessageBox.Show( Sprachtools.Translate("Diese Stückliste beinhaltet eine {0} und kann nicht innerhalb eines Belegs vom Typ {1} verwendet werden!",beistellungstext ,BelegTypWrapper.GetWrapperBezeichner(this.pos.Beleg.BelegTyp)),
                        Sprachtools.Translate("Achtung") , MessageBoxButtons.OK );
                                   
                    // verhindern, dass eine Beistellung eingefügt wird
                    this.buOK.Enabled = false;
                    return;
                }                        

                // Bei Seriennummernführung wird die Menge außer bei Lieferscheinen auf 1 festgelegt
                if( stückliste.HatSeriennummernführung && pos.Beleg.BelegTyp != BelegTyp.Kundenlieferschein && pos.Beleg.BelegTyp != BelegTyp.Lieferantenlieferschein)
                {
                    // Quantity is locked to 1 for serial-number lists outside delivery notes and
                    // unlocked again for any other list, so switching lists does not leave a stale
                    // lock.
                    this.tbMenge.Protected = true;
                    tbMenge.Value = new decimal(1);
                }
                else
                {
                    this.tbMenge.Protected = false;
                }

                this.KurzTextHolen(stückliste);

                //Das Flag beim Artikel zu speichern 
		        this.pos.StücklistenImportType = stückliste.SL_ImportOptionen;
                // Both import settings are stored on pos before PositionsInfoGenerieren, which
                // reads them from pos and not from the list.
                this.pos.StücklistenImportObjekte = stückliste.SL_ImportObjekte;
		        
                // die Positionsbeschreibung generieren
                PositionsInfoGenerieren();

                ////////////////////////////////////////////////////////////////////////////////
                //
                //	Die Felder mit den Artikeldaten aus der Stückliste füllen
                //
                //
                tbBez1.Text		= stückliste.SL_Bezeichnung;
                // Description fields are overwritten from the list, replacing anything typed
                // before the selection.
                tbBez2.Text		= stückliste.SL_Bemerkung;
                
                // der Bruttoeinkaufpreis ist nicht das, was der Benutzer sieht. Dafür muss er noch in den für
                // diesen Geschäftspartner erlaubten MwSt-Satz hochgerechnet werden				
                if( this.pos.Beleg.BruttoNetto == BruttoNetto.Brutto )
                    tbSelbstkostenPreis.Value = pos.Beleg.MW_zu_GUI( WindowsControlLibrary.FMath.NettoSteuernAufschlagen( stückliste.SL_EkPreis, new FiBuModul.Steuerschlüssel.Steuerschlüssel(Benutzerverwaltung.User.Current, stückliste.SL_StSchl_VK).Steuersatz)
                                                        , this.beleg.NksPreise, null);
                else                
                    tbSelbstkostenPreis.Value = pos.Beleg.MW_zu_GUI( stückliste.SL_EkPreis, this.beleg.NksPreise, null);
                                
                // Purchase documents take the list's purchase price unchanged; others take
                // SL_GsNetto, grossed up with the VK tax key's rate on gross documents.
                // Gesamtpreis is Einzelpreis × Menge / MengeProPreis, for example 12.00 × 3 / 1 =
                // 36.00, or 3.60 when MengeProPreis is 10.
                if ( BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp))
                {
                    this.tbEinzelpreis.Value = pos.Beleg.MW_zu_GUI( stückliste.SL_EkPreis, Base.Belege.AnzahlEinzelpreisNKS, null);
                    this.tbGesamtpreis.Value = tbEinzelpreis.Value * this.tbMenge.Value / pos.MengeProPreis;
                }
                else
                {
                    if( this.pos.Beleg.BruttoNetto == BruttoNetto.Brutto )
                        this.tbEinzelpreis.Value = pos.Beleg.MW_zu_GUI( WindowsControlLibrary.FMath.NettoSteuernAufschlagen(stückliste.SL_GsNetto, new FiBuModul.Steuerschlüssel.Steuerschlüssel(Benutzerverwaltung.User.Current, stückliste.SL_StSchl_VK).Steuersatz)
                                                                            , Base.Belege.AnzahlEinzelpreisNKS, null);
                    else
                        this.tbEinzelpreis.Value =pos.Beleg.MW_zu_GUI( stückliste.SL_GsNetto, Base.Belege.AnzahlEinzelpreisNKS, null);
                    this.tbGesamtpreis.Value = tbEinzelpreis.Value * this.tbMenge.Value / pos.MengeProPreis;
	            }
	            
                // An empty quantity is prefilled with the position's price quantity; the change
                // recalculates Gesamtpreis. An entered or locked quantity stays.
                if (this.tbMenge.Value == 0)
                    this.tbMenge.Value = pos.MengeProPreis;
                    
                // Purchase documents use the standard EK key. Sales documents use the document's
                // first key when the partner is calculated without VAT, otherwise the list's VK
                // key. A null key or one with ID 0 falls back to the standard VK key.
                FiBuModul.Steuerschlüssel.Steuerschlüssel stst = null;
                if ( BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) )
                {
                    if (stst == null || stst.ID == 0)
                        stst = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselEK(user);
                    
                }
                else
                {
                    if(pos.Beleg.Geschäftspartner.MwStBerechungsart == MwStBerechungsart.Ohne)
                        stst = pos.Beleg.Steuerschlüssel[0];	// hier wird die Standardsteuer des GP geholt (auf dem Steuerkonto des GP)
                    else
                        stst = new FiBuModul.Steuerschlüssel.Steuerschlüssel( user, stückliste.SL_StSchl_VK);	// durch Selektion wird pos.UST.Steuerkonto geholt, was META.STST_SKTO1 oder META.STST_SKTO2 entspricht
                    if (stst == null || stst.ID == 0)
                        stst = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselVK(user);
                }

                
                // A failed check is only reported through a notification; the handler goes on and
                // passes whatever pos.Steuerschlüssel holds to SteuerschlüsselGeändert.
                try
                {                    
                    pos.Steuerschlüssel = pos.Beleg.SteuerschlüsselTest(stst.ID);
                    if( pos.Steuerschlüssel == null )
                        throw new ApplicationException(Sprachtools.Translate("Der Steuerschlüssel darf nicht null sein"));
                }
                catch( ApplicationException x )
                {
                    FenvitoEvents.Notification(x);						
                }

                Base.Belege.SteuerschlüsselGeändert( pos, pos.Steuerschlüssel );

                // Refills the combo after pos's key changed, so the shown tax key matches the
                // position.
                SteuerschlüsselComboFüllen();

                // Cost objects are only overwritten when the list carries a valid id; otherwise
                // the current selection stays.
                if( DatabaseLibrary.Base.DatensatzToolkit.IsValidID(stückliste.SL_KostenstelleID))
                {
                    ucKostenstelle.KostenstelleID = stückliste.SL_KostenstelleID;
                }

                if( DatabaseLibrary.Base.DatensatzToolkit.IsValidID(stückliste.SL_KostenträgerID))
                {
                    ucKostenträger.KostenstelleID = stückliste.SL_KostenträgerID;
                }
            }
        }

        /// <summary>
        /// InPositionHinzufügen gives an empty RTF long text. Otherwise each list position is
        /// checked in turn: article and sub-list lines are written as " - Bezeichnung", all of them
        /// under NurHauptartikel and Langtexte_Artikelbezeichnungen, only marked ones under
        /// NurMarkierte and MengenleisteKomplett. Other position types contribute their RTF as
        /// plain text under Langtexte, Langtexte_Artikelbezeichnungen and NurMarkierte.
        /// </summary>
        private void PositionsInfoGenerieren()
        {
            ExportType _exportart = pos.StücklistenImportType;
            
            if (_exportart == ExportType.InPositionHinzufügen)
            {
                pos.LangText = Converter.ConvertTextToRtf("");
                return;
            }

            // 1000 is only the initial capacity; the builder grows as needed.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(1000);

            foreach( StücklistenPosition stp in ucStückliste.Stückliste )
            {
                // Stücklistenpositionen die für den Geschäftspartner ausgelassen werden sollen (GpSp), sollen
                // auch hier nicht auf die Hauptposition geschrieben werden
                if((stp.DSZ & 0x2000000) != 0) continue;

                if(stp.Art == PositionsTyp.Artikel || stp.Art == PositionsTyp.Stückliste )
                {
                    if((_exportart == ExportType.NurMarkierte && stp.Markiert) || 
                        (_exportart == ExportType.MengenleisteKomplett && stp.Markiert) || 
                        (_exportart == ExportType.NurHauptartikel || _exportart == ExportType.Langtexte_Artikelbezeichnungen))
                    {
                        sb.Append(" - ");
                        sb.Append(stp.Bezeichnung);
                        // Quantities of 1 and 0 are left out; for example Menge 2.5 with Einheit
                        // "m" and Bezeichnung "Schraube" gives " - Schraube (2.5 m)".
                        if(stp.Menge != new decimal(1) && stp.Menge != new decimal(0))
                        {
                            sb.AppendFormat(" ({0} {1})",stp.Menge,stp.Einheit);
                        }
                        sb.Append("\r\n");
                        // Serial number, batch, drawing number and version follow as tab-separated
                        // lines, unless objects are imported from the article master.
                        if(stp.Art == PositionsTyp.Artikel && this.pos.StücklistenImportObjekte != WaWi.Stückliste.StücklistenImportObjekte.Artikelstamm && stp.Objekte != null)
                        {
                            foreach(WaWi.Stückliste.SingleObject so in stp.Objekte)
                            {
                                sb.AppendFormat("\tS/N: {0}\t{1}\t{2}\t{3}\r\n",so.Serial,so.Charge,so.Zeichnungsnummer,so.Version);
                            }
                        }
                    }                
                }
                else if(_exportart == ExportType.Langtexte || _exportart == ExportType.Langtexte_Artikelbezeichnungen  || _exportart == ExportType.NurMarkierte)
                {
                    sb.Append(Converter.ConvertRtfToText(stp.RichText));
                    sb.Append("\r\n");
                }
            }

            // Trailing blank lines and spaces are trimmed before conversion to RTF with the
            // article text font defaults.
            this.pos.LangText = Converter.ConvertTextToRtf( sb.ToString().TrimEnd(), SchriftartVoreinstellungen.ArtikelTexte);
        }
        
        /// <summary>
        /// Only an OK close is checked here; Cancel and other results go straight to the base
        /// handling.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if( DialogResult == DialogResult.OK )
            {
                // A failed validation keeps the dialog open and returns before base.OnClosing
                // runs.
                if( !ZephirDialogHelper.ValidateAllControls( this ) )
                {
                    e.Cancel = true;
                    return;
                }

                // Only BasisArtikelPosition instances get the chosen list and its import type
                // written back; the import type comes from the list, as in the selection handler.
                if( pos is BasisArtikelPosition )
                {
                    pos.Stückliste = this.ucStückliste.Stückliste;
                    pos.StücklistenImportType = pos.Stückliste.SL_ImportOptionen;
                    pos.StücklistenImportObjekte = pos.StücklistenImportObjekte;
                }
            }

            base.OnClosing (e);
        }
    }
}
