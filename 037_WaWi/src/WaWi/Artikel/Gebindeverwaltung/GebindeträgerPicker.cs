/*
 * Lets the user choose a carrier container either by typing its number or through the search
 * dialog. Typed input is checked in PickerValidating, which passes the text to Artikelnummer; that
 * setter looks the carrier up together with the Stammartikel ID and fills the description box.
 * Suchen opens GebindeträgerDialog and assigns the result through the Gebindeträger property,
 * which fills both text boxes and the ID. The property setter and both outcomes of a non-empty
 * lookup end in OnAuswahlGeändert. The lookup reads Stammartikel.ID, so Stammartikel has to be set
 * before a number is validated.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary.Base;

namespace WaWi.Artikel.Gebindeverwaltung
{
    /// <summary>
    /// Stellt Steuerelement zur Auswahl eines Gebindeträgers zur Verfügung.
    /// </summary>
    public class GebindeträgerPicker : BasePicker
    {
        private Gebindeträger gebindeträger;
        private Artikel.Artikelstamm.Artikel stammartikel;
        /// <summary>
        /// Kept next to the carrier; 0 stands for no carrier.
        /// </summary>
        private int gebindeträgerID;
        private IContainer components;
        /// <summary>
        /// Width in pixels applied to tbNummer in the constructor.
        /// </summary>
        private readonly int TextBoxStandardWidth = 87;
        /// <summary>
        /// Starts empty so the getter does not return null before the first assignment.
        /// </summary>
        private string artikelnummer = "";

        /// <summary>
        /// Initialisiert eine neue Instanz der GebindeträgerPicker-Klasse.
        /// </summary>
        public GebindeträgerPicker()
            : base(true)
        {
            this.InitializeComponent();
            // Set after InitializeComponent so the designer layout does not replace it.
            tbNummer.Width = TextBoxStandardWidth;
        }

        /// <summary>
        /// Gibt den Gebindeträgerstammartikel dessen Gebindeträger Gebindeträgerpicker ist.
        /// </summary>
        public Artikel.Artikelstamm.Artikel Stammartikel
        {
            get { return this.stammartikel; }
            set
            {
                this.stammartikel = value;

                //Beim ändern des Stammartikels den Gebindeträger des Stammartikels entfernen
                if (this.stammartikel != null)
                    this.stammartikel.Gebindeträger = null;
            }
        }
        
        /// <summary>
        /// Gibt den Gebindeträger im Picker an.
        /// </summary>
        public Gebindeträger Gebindeträger
        {
            get { return this.gebindeträger; }
            set
            {
                this.gebindeträger = value;
                if (value != null)
                {
                    // Both boxes come from the carrier's article, with its qualified number in
                    // tbNummer.
                    tbNummer.Text = value.GebindeträgerArtikel.QualifizierteNummer;
                    tbBezeichnung.Text = value.GebindeträgerArtikel.Bezeichnung;
                    // The ID follows the carrier; clearing resets GebindeträgerID.
                    GebindeträgerID = gebindeträger.ID;
                }
                else
                {
                    tbNummer.Text = string.Empty;
                    tbBezeichnung.Text = string.Empty;
                    GebindeträgerID = 0;
                }
                // Raised for both setting and clearing, so listeners also see a reset to null.
                base.OnAuswahlGeändert();
            }
        }

        /// <summary>
        /// Gibt die ID des Gebindeträgers im Picker an. 
        /// </summary>
        public int GebindeträgerID
        {
            get { return this.gebindeträgerID; }
            set { this.gebindeträgerID = value; }
        }

        public string Artikelnummer
        {
            get
            {
                return this.artikelnummer;
            }
            set
            {
                try
                {
                    this.artikelnummer = value;
                    //prüft ob eine Artikelnummer angegeben ist
                    if (!string.IsNullOrEmpty(this.artikelnummer))
                    {
                        // The lookup takes the typed number and the Stammartikel ID; a null result
                        // becomes the not-found exception below.
                        this.gebindeträger = Gebindeträger.Gebindeträgerladen(this.artikelnummer, this.stammartikel.ID);

                        if (this.gebindeträger == null)
                        {
                            throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der von Ihnen gesuchte Gebindeträger existiert nicht."));
                        }

                        // tbNummer keeps the typed text; only the description and the ID come from
                        // the found carrier.
                        tbBezeichnung.Text = this.gebindeträger.GebindeträgerArtikel.Bezeichnung;
                        this.gebindeträgerID = this.gebindeträger.ID;
                        base.OnAuswahlGeändert();
                    }
                    else
                    {
                        // Empty input clears only the carrier and the description.
                        this.gebindeträger = null;
                        this.tbBezeichnung.Text = "";
                    }
                }
                catch (System.Exception exc)
                {
                    // On any failure, the not-found case included, the carrier is cleared, the
                    // typed text goes back into tbNummer, listeners are told, and the exception is
                    // passed on to the caller.
                    this.gebindeträger = null;
                    this.tbNummer.Text = value;
                    base.OnAuswahlGeändert();
                    
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Reports the number in tbNummer, typed or filled in, as the control's text.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.tbNummer.Text;
            }
        }

        /// <summary>
        /// Öffnet den Dialog zur Gebindeträgerauswahl.
        /// </summary>
        protected override bool Suchen()
        {
            //Gebindeträgerdialog öffnen
            using (GebindeträgerDialog dialog = new GebindeträgerDialog())
            {
                // On cancel the current carrier stays as it was and false is returned.
                if(dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Goes through the property setter, so boxes, ID and event follow; if OK was
                    // pressed with nothing selected, the new dialog returns null and the picker is
                    // cleared.
                    this.Gebindeträger = dialog.Gebindeträger;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prüft die Eingabe der Nummer auf Gültigkeit
        /// </summary>
        protected override void PickerValidating()
        {
            try
            {
                // Assigning the text runs the lookup in the Artikelnummer setter.
                this.Artikelnummer = this.tbNummer.Text;
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is caught here; the carrier is cleared and the same
                // exception is rethrown with its stack trace kept.
                this.gebindeträger = null;
                throw;
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
        }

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

        #region Vom Windows Form-Designer generierter Code
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // buSuchen
            // 
            this.toolTip.SetToolTip(this.buSuchen, "F3 - Suchen");
            // 
            // GebindeträgerPicker
            // 
            this.Name = "GebindeträgerPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
