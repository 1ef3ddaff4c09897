using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using Stammdaten;
using FiBuModul;
using BelegeModul;

namespace DatevModul
{
// DatevSchema, KennzifferOPOS and BelegZuordnung stand in 003_DatevModul/src/Datev/ (namespace Datev, the copies the built DATEV classes name); this older copy stays out.
#if false
        #region Enumerationtypen

        /// <summary>
        /// Record types of the export. Each instance pairs an id with the caption shown for it, and
        /// instances are created only here because the constructor is private.
        /// </summary>
        public class DatevSchema : EnumWrapper
	{
		public static readonly DatevSchema Bewegungsdaten      = new DatevSchema(21,"Buchungsstapel");
                public static readonly DatevSchema StammKonten         = new DatevSchema(20,"Kontenbeschriftungen");
		public static readonly DatevSchema StammDebKred        = new DatevSchema(16,"Debitoren/Kreditoren");
		
		private DatevSchema(int id, string bez) : base(id, bez)
		{
		}

		public static DatevSchema GetByID(int val)
		{
			return (DatevSchema)EnumWrapper.GetByID(typeof(DatevSchema),val);
		}

                /// <summary>
                /// Only 0 maps to 11. Every other input, including negative values, yields 13.
                /// </summary>
                public static int GetAbrechnungsNr(int val)
                {
                    switch (val)
                    {
                        case 0:
                            return 11;
                        default:
                            return 13;
                    }
                }

		public static DatevSchema[] GetValues()
		{
			return (DatevSchema[])EnumWrapper.GetValues(typeof(DatevSchema));
		}
	}

	/// <summary>
	/// Field codes for customer and supplier master data records. The id is the field code, and
	/// GetByID looks entries up by it, so each id appears only once in this list. The ids are not
	/// contiguous.
	/// </summary>
	public class KennzifferOPOS : EnumWrapper
	{

		public static readonly KennzifferOPOS Kontonummer        = new KennzifferOPOS(1,"Konto");
		public static readonly KennzifferOPOS Name               = new KennzifferOPOS(2,"Name (Adressattyp Unternehmen)");
		public static readonly KennzifferOPOS Kurzbezeichnung    = new KennzifferOPOS(8,"Kurzbezeichnung");
		public static readonly KennzifferOPOS Land               = new KennzifferOPOS(9,"EU-Land");
		public static readonly KennzifferOPOS UStIDNr            = new KennzifferOPOS(10,"EU-UStID");
		public static readonly KennzifferOPOS Anrede             = new KennzifferOPOS(11,"Anrede");
		public static readonly KennzifferOPOS Straße             = new KennzifferOPOS(16,"Straße");
		public static readonly KennzifferOPOS Postfach           = new KennzifferOPOS(17,"Postfach");
		public static readonly KennzifferOPOS Postleitzahl       = new KennzifferOPOS(18,"Postleitzahl");
		public static readonly KennzifferOPOS Ort                = new KennzifferOPOS(19,"Ort");
		public static readonly KennzifferOPOS NationalitätsKZ    = new KennzifferOPOS(20,"Land");
		public static readonly KennzifferOPOS Telefon            = new KennzifferOPOS(29,"Telefon");
		public static readonly KennzifferOPOS EMail              = new KennzifferOPOS(33,"E-Mail");
		public static readonly KennzifferOPOS URL                = new KennzifferOPOS(35,"Internet");
		public static readonly KennzifferOPOS Telefax            = new KennzifferOPOS(37,"Fax");
		public static readonly KennzifferOPOS Bankleitzahl1      = new KennzifferOPOS(41,"Bankleitzahl 1");
		public static readonly KennzifferOPOS Bankbezeichnung1   = new KennzifferOPOS(42,"Bankbezeichnung 1");
		public static readonly KennzifferOPOS BankKontonummer1   = new KennzifferOPOS(43,"Bank-Kontonummer 1");
		public static readonly KennzifferOPOS LänderKZ1          = new KennzifferOPOS(44,"Länderkennzeichen 1");
		public static readonly KennzifferOPOS IBAN1              = new KennzifferOPOS(45,"IBAN-Nr. 1");
		public static readonly KennzifferOPOS SWIFT1             = new KennzifferOPOS(47,"SWIFT-Code 1");
		public static readonly KennzifferOPOS Bankleitzahl2      = new KennzifferOPOS(52,"Bankleitzahl 2");
		public static readonly KennzifferOPOS Bankbezeichnung2   = new KennzifferOPOS(53,"Bankbezeichnung 2");
		public static readonly KennzifferOPOS BankKontonummer2   = new KennzifferOPOS(54,"Bank-Kontonummer 2");
		public static readonly KennzifferOPOS LänderKZ2          = new KennzifferOPOS(55,"Länderkennzeichen 2");
		public static readonly KennzifferOPOS IBAN2              = new KennzifferOPOS(56,"IBAN-Nr. 2");
		public static readonly KennzifferOPOS SWIFT2             = new KennzifferOPOS(58,"SWIFT-Code 2");
		public static readonly KennzifferOPOS Bankleitzahl3      = new KennzifferOPOS(63,"Bankleitzahl 3");
		public static readonly KennzifferOPOS Bankbezeichnung3   = new KennzifferOPOS(64,"Bankbezeichnung 3");
		public static readonly KennzifferOPOS BankKontonummer3   = new KennzifferOPOS(65,"Bank-Kontonummer 3");
		public static readonly KennzifferOPOS LänderKZ3          = new KennzifferOPOS(66,"Länderkennzeichen 3");
		public static readonly KennzifferOPOS IBAN3              = new KennzifferOPOS(67,"IBAN-Nr. 3");
		public static readonly KennzifferOPOS SWIFT3             = new KennzifferOPOS(69,"SWIFT-Code 3");
		public static readonly KennzifferOPOS Bankleitzahl4      = new KennzifferOPOS(74,"Bankleitzahl 4");
		public static readonly KennzifferOPOS Bankbezeichnung4   = new KennzifferOPOS(75,"Bankbezeichnung 4");
		public static readonly KennzifferOPOS BankKontonummer4   = new KennzifferOPOS(76,"Bank-Kontonummer 4");
		public static readonly KennzifferOPOS LänderKZ4          = new KennzifferOPOS(77,"Länderkennzeichen 4");
		public static readonly KennzifferOPOS IBAN4              = new KennzifferOPOS(78,"IBAN-Nr. 4");
		public static readonly KennzifferOPOS SWIFT4             = new KennzifferOPOS(80,"SWIFT-Code 4");
		public static readonly KennzifferOPOS Bankleitzahl5      = new KennzifferOPOS(85,"Bankleitzahl 5");
		public static readonly KennzifferOPOS Bankbezeichnung5   = new KennzifferOPOS(86,"Bankbezeichnung 5");
		public static readonly KennzifferOPOS BankKontonummer5   = new KennzifferOPOS(87,"Bank-Kontonummer 5");
		public static readonly KennzifferOPOS LänderKZ5          = new KennzifferOPOS(88,"Länderkennzeichen 5");
		public static readonly KennzifferOPOS IBAN5              = new KennzifferOPOS(89,"IBAN-Nr. 5");
		public static readonly KennzifferOPOS SWIFT5             = new KennzifferOPOS(91,"SWIFT 5");
		public static readonly KennzifferOPOS Kundennummer       = new KennzifferOPOS(99,"Kundennummer");
		public static readonly KennzifferOPOS Sprache            = new KennzifferOPOS(101,"Sprache");
		public static readonly KennzifferOPOS Ansprechpartner    = new KennzifferOPOS(102,"Ansprechpartner");
		public static readonly KennzifferOPOS DiverseKonto       = new KennzifferOPOS(105,"Diverse-Konto");
		public static readonly KennzifferOPOS Währungssteuerung  = new KennzifferOPOS(107,"Währungssteuerung");
		public static readonly KennzifferOPOS Kreditlimit        = new KennzifferOPOS(108,"Kreditlimit (Debitor)");
		public static readonly KennzifferOPOS Zahlungskondition  = new KennzifferOPOS(109,"Zahlungsbedingung");
		public static readonly KennzifferOPOS FälligkeitInTagen  = new KennzifferOPOS(110,"Fälligkeit in Tagen (Debitor)");
		public static readonly KennzifferOPOS SkontoInProzent    = new KennzifferOPOS(111,"Skonto in Prozent (Debitor)");
		public static readonly KennzifferOPOS KreditorenZiel1    = new KennzifferOPOS(112,"Kreditoren-Ziel 1 Tg.");
		public static readonly KennzifferOPOS KreditorenSkonto1  = new KennzifferOPOS(113,"Kreditoren-Skonto 1");
		public static readonly KennzifferOPOS KreditorenZiel2    = new KennzifferOPOS(114,"Kreditoren-Ziel 2 Tg.");
		public static readonly KennzifferOPOS KreditorenSkonto2  = new KennzifferOPOS(115,"Kreditoren-Skonto 2");
		public static readonly KennzifferOPOS KreditorenZiel4    = new KennzifferOPOS(117,"Kreditoren-Ziel 4 Tg.");
		public static readonly KennzifferOPOS KreditorenSkonto4  = new KennzifferOPOS(118,"Kreditoren-Skonto 4");
		public static readonly KennzifferOPOS KreditorenZiel5    = new KennzifferOPOS(119,"Kreditoren-Ziel 5 Tg.");
		public static readonly KennzifferOPOS KreditorenSkonto5  = new KennzifferOPOS(120,"Kreditoren-Skonto 5");
		public static readonly KennzifferOPOS Mahnschlüssel      = new KennzifferOPOS(121,"Mahnung");
		public static readonly KennzifferOPOS Kontoauszug        = new KennzifferOPOS(122,"Kontoauszug");
		public static readonly KennzifferOPOS MahnlimitBetrag    = new KennzifferOPOS(127,"Mahnlimit Betrag");
		public static readonly KennzifferOPOS MahnlimitInProzent = new KennzifferOPOS(128,"Mahnlimit %");
		public static readonly KennzifferOPOS ZinssatzMahnung1   = new KennzifferOPOS(130,"Mahnzinssatz 1");
		public static readonly KennzifferOPOS ZinssatzMahnung2   = new KennzifferOPOS(131,"Mahnzinssatz 2");
		public static readonly KennzifferOPOS ZinssatzMahnung3   = new KennzifferOPOS(132,"Mahnzinssatz 3");
		public static readonly KennzifferOPOS Lastschriftverfahren = new KennzifferOPOS(133,"Lastschrift");
		public static readonly KennzifferOPOS Mandantenbank		 = new KennzifferOPOS(135,"Mandantenbank");
		public static readonly KennzifferOPOS Zahlungsträger	 = new KennzifferOPOS(136,"Zahlungsträger");
		public static readonly KennzifferOPOS Datensatzende		 = new KennzifferOPOS(165,"Datensatzende");

		private KennzifferOPOS(int id, string bez) : base(id, bez)
		{
		}

		public static KennzifferOPOS GetByID(int val)
		{
			return (KennzifferOPOS)EnumWrapper.GetByID(typeof(KennzifferOPOS),val);
		}

		public static KennzifferOPOS[] GetValues()
		{
			return (KennzifferOPOS[])EnumWrapper.GetValues(typeof(KennzifferOPOS));
		}
	}
        #endregion

        #region Hilfsklasse "BelegZuordnung"

        /// <summary>
        /// One split line of a document, grouped by account and tax key, with its net, tax and
        /// gross totals. Net totals share a rounding carry with earlier lines through the static
        /// Datev.kumulierterRundungsFehler.
        /// </summary>
        public class BelegZuordnung
        {
            public IKontoInterface FiBuKonto;
            public IArtikelPosition artikelPosition;
            public Steuerschlüssel Steuerschlüssel;
            public Kostenstelle Kostenstelle;
            public Kostenstelle Kostenträger;
            public IList ArtikelListe;
            public decimal GesamtBruttoWert;
            public decimal GesamtBruttoWertUngerundet;
            public decimal GesamtNettoWert;
            public decimal SteuerBetrag;
            public decimal SteuerBetragUngerundet;
            public decimal tmpSteuerBetragUngerundet;
            public decimal AktuellerRundungsFehler;

            /// <summary>
            /// Builds the split from a single position. Because it reads and updates the shared
            /// carry, the order in which positions are constructed decides which line absorbs a
            /// rounding difference.
            /// </summary>
            public BelegZuordnung(IArtikelPosition artikelPosition)
            {
                try
                {
                    ArtikelListe = new ArrayList();

                    // The account set on the position wins. Otherwise purchase documents book to
                    // the tax key's cost account and all other documents to its revenue account.
                    if (artikelPosition.FiBuKonto != null)
                    {
                        this.FiBuKonto = artikelPosition.FiBuKonto;
                    }
                    else if (artikelPosition.Steuerschlüssel != null)
                    {
                        if (BelegTypen.IsEinkaufbeleg(artikelPosition.Beleg.BelegTyp))
                        {
                            this.FiBuKonto = artikelPosition.Steuerschlüssel.Kostenkonto;
                        }
                        else
                        {
                            this.FiBuKonto = artikelPosition.Steuerschlüssel.Erlöskonto;
                        }
                    }

                    this.Steuerschlüssel = artikelPosition.Steuerschlüssel;

                    if (artikelPosition.Beleg.BruttoNetto == BruttoNetto.Netto)
                    {
                        #region Netto Beläge

                        // The value 1E+06M marks that no difference has been carried yet. That
                        // first line starts the carry instead of adding to it.
                        if (Datev.kumulierterRundungsFehler == 1E+06M)
                        {
                            this.GesamtNettoWert = artikelPosition.GesamtPreisNetto;
                            // Without a tax key the rate is 0, so tax and rounding difference are
                            // both 0.
                            this.GesamtBruttoWertUngerundet = FMath.NettoSteuernAufschlagen(this.GesamtNettoWert, artikelPosition.Steuerschlüssel == null ? 0 : artikelPosition.Steuerschlüssel.Steuersatz);
                            this.SteuerBetrag = FMath.Round(this.GesamtBruttoWertUngerundet) - this.GesamtNettoWert;
                            this.SteuerBetragUngerundet = this.GesamtBruttoWertUngerundet - this.GesamtNettoWert;
                            this.AktuellerRundungsFehler = this.SteuerBetragUngerundet - this.SteuerBetrag;
                            // Example: if the unrounded tax is 0.0627 and the rounded tax is 0.06,
                            // the carry starts at 0.0027.
                            Datev.kumulierterRundungsFehler = this.AktuellerRundungsFehler;
                            // Gross is net plus rounded tax, so it can differ from
                            // GesamtBruttoWertUngerundet.
                            this.GesamtBruttoWert = this.GesamtNettoWert + this.SteuerBetrag;
                        }
                        else
                        {
                            this.GesamtNettoWert = artikelPosition.GesamtPreisNetto;
                            this.GesamtBruttoWertUngerundet = FMath.NettoSteuernAufschlagen(this.GesamtNettoWert, artikelPosition.Steuerschlüssel == null ? 0 : artikelPosition.Steuerschlüssel.Steuersatz);
                            this.tmpSteuerBetragUngerundet = this.GesamtBruttoWertUngerundet - this.GesamtNettoWert;
                            // The carried difference is added before rounding, so small
                            // differences across lines add up into a whole cent on a later line.
                            this.SteuerBetragUngerundet = this.tmpSteuerBetragUngerundet + Datev.kumulierterRundungsFehler;
                            this.SteuerBetrag = FMath.Round(this.SteuerBetragUngerundet);
                            // The current difference is measured against the tax without the
                            // carry. This keeps the carry equal to the total unrounded tax minus
                            // the total rounded tax so far. Continuing the example: with a carry
                            // of 0.0027 and a new unrounded tax of 0.0627, rounding 0.0654 gives
                            // 0.07, the difference is -0.0073, and the carry becomes -0.0046,
                            // which is 0.1254 - 0.13.
                            this.AktuellerRundungsFehler = this.tmpSteuerBetragUngerundet - this.SteuerBetrag;
                            Datev.kumulierterRundungsFehler += this.AktuellerRundungsFehler;
                            this.GesamtBruttoWert = this.GesamtNettoWert + this.SteuerBetrag;
                        }

                        #endregion
                    }
                    else
                    {
                        #region Brutto Beläge

                        // Gross documents take no part in the carry. Tax is the gross amount minus
                        // the rounded net, so net plus tax always equals the gross amount exactly.
                        this.GesamtBruttoWert = artikelPosition.GesamtPreisBrutto;
                        this.SteuerBetrag = this.GesamtBruttoWert - FMath.Round(FMath.BruttoSteuernAbschlagen(this.GesamtBruttoWert, artikelPosition.Steuerschlüssel == null ? 0 : artikelPosition.Steuerschlüssel.Steuersatz));
                        this.GesamtNettoWert = this.GesamtBruttoWert - this.SteuerBetrag;

                        #endregion
                    }

                    this.Kostenstelle = artikelPosition.Kostenstelle;
                    this.Kostenträger = artikelPosition.Kostenträger;

                    if (!ArtikelListe.Contains(artikelPosition))
                        ArtikelListe.Add(artikelPosition);

                    this.AktuellerRundungsFehler = 0;
                }
                catch (ApplicationException)
                {
                    throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler bei der Zuordnung der Artikelpositionen aufgetreten!"));
                }
            }
        }
        #endregion       
#endif

        #region Rechnungsnummern Aktualisieren

        public class RechnungsnummerAktualisierungDlg : ZephirDialog
        {
            private string datumvon;
            private System.ComponentModel.IContainer components;
            private ZephirLabel lbDatum;
            private ZephirTextBox tbInfo;
            private ZephirDatePicker zdDatum;

            public RechnungsnummerAktualisierungDlg()
            {
                InitializeComponent();

                // The read-only info text gets the control background and no scrollbars.
                tbInfo.BackColor = SystemColors.Control;
                tbInfo.ScrollBars = ScrollBars.None;

                // The update runs from the OK click.
                this.OkButton.Click += new System.EventHandler(OkButton_Click);

                this.datumvon = "";
            }

            /// <summary>
            /// Runs the renumbering from the chosen date, then reports success. The message is only
            /// reached if RechnungsnummerAktualisierung returns without throwing.
            /// </summary>
            protected void OkButton_Click(object sender, System.EventArgs e)
            {
                if (this.zdDatum.ZephirValue != null)
                {
                    // Only the date part is passed, converted to the database string form.
                    this.datumvon = DB_Connection.DateTimeToDBString(this.zdDatum.ZephirValue.Date.Date);
                    Datev.Datev.RechnungsnummerAktualisierung(this.datumvon);
                }
                else
                {
                    // With no date chosen, datumvon still holds the date from an earlier click on
                    // this dialog instance, or the empty string set in the constructor if there
                    // was none.
                    Datev.Datev.RechnungsnummerAktualisierung(this.datumvon);
                }

                MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Aktualisierung war erfolgreich!"),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Aktualisierung war erfolgreich!"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }

            protected override void Dispose(bool disposing)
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

            /// <summary> 
            /// Erforderliche Methode für die Designerunterstützung. 
            /// Der Inhalt der Methode darf nicht mit dem Code-Editor bearbeitet werden. 
            /// </summary> 
            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RechnungsnummerAktualisierungDlg));
                this.tbInfo = new WindowsControlLibrary.BaseControls.ZephirTextBox();
                this.zdDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
                this.lbDatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
                this.SuspendLayout();
                // 
                // tbInfo
                // 
                this.tbInfo.AcceptsReturn = true;
                this.tbInfo.AcceptsTab = true;
                this.tbInfo.ForeColor = System.Drawing.SystemColors.ControlText;
                this.tbInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
                this.tbInfo.Location = new System.Drawing.Point(2, 12);
                this.tbInfo.MaxLength = 32000;
                this.tbInfo.Multiline = true;
                this.tbInfo.Name = "tbInfo";
                this.tbInfo.Protected = true;
                this.tbInfo.ReadOnly = true;
                this.tbInfo.Size = new System.Drawing.Size(410, 76);
                this.tbInfo.TabForwardHandling = false;
                this.tbInfo.TabIndex = 1;
                this.tbInfo.TabStop = false;
                this.tbInfo.Text = resources.GetString("tbInfo.Text");
                // 
                // zdDatum
                // 
                this.zdDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
                this.zdDatum.Location = new System.Drawing.Point(71, 94);
                this.zdDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
                this.zdDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
                this.zdDatum.Name = "zdDatum";
                this.zdDatum.Size = new System.Drawing.Size(87, 21);
                this.zdDatum.TabIndex = 1001;
                // 
                // lbDatum
                // 
                this.lbDatum.AutoSize = true;
                this.lbDatum.Location = new System.Drawing.Point(12, 94);
                this.lbDatum.Name = "lbDatum";
                this.lbDatum.Size = new System.Drawing.Size(44, 15);
                this.lbDatum.TabIndex = 1002;
                this.lbDatum.Text = "Datum";
                this.lbDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // RechnungsnummerAktualisierungDlg
                // 
                this.ClientSize = new System.Drawing.Size(419, 158);
                this.Controls.Add(this.tbInfo);
                this.Controls.Add(this.lbDatum);
                this.Controls.Add(this.zdDatum);
                this.Name = "RechnungsnummerAktualisierungDlg";
                this.Text = "Rechnungsnummeraktualisierung von Sammelzahlungsbuchungen";
                this.Controls.SetChildIndex(this.zdDatum, 0);
                this.Controls.SetChildIndex(this.lbDatum, 0);
                this.Controls.SetChildIndex(this.tbInfo, 0);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
        #endregion
}
