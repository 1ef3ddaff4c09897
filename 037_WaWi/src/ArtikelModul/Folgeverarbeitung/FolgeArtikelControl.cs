namespace ArtikelModul.Folgeverarbeitung
{
    using WindowsControlLibrary.ZephirEinrichtung;
    using System;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using WindowsControlLibrary;
using FiBuModul.Base;

    /// <summary>
    /// Beschreibung für Folgeartikel.
    /// </summary>
    public partial class FolgeArtikelControl : FolgeverarbeitungsControl
    {
        private SchwellenTyp typ;
        private Folgeartikel folgeArtikel;

        /// <summary>
        /// Konstruktor für einen leeren Folgearktikel.
        /// </summary>
        public FolgeArtikelControl()
        {
            InitializeComponent();

            // Without a current user, for example when the designer hosts the control, setup stops
            // here: no formats, no area items, and no handlers that keep the total price updated.
            if (Benutzerverwaltung.User.Current == null) 
                return;

            ZephirEinrichtung e = ZephirEinrichtung.GetEinrichtung();
            this.tbMenge.Format = "n" + e.MengenangabenNKS;
            this.tbSchwelle.Format = "n" + e.MengenangabenNKS;
            this.tbEinzelpreis.Format = "n" + e.EinzelpreiseNKS_VK;
            this.tbGesamtpreis.Format = "n" + e.EinzelpreiseNKS_VK;

            // Bereiche initialisieren
            this.cobGültigkeitsbereich.Items.AddRange(WaWiBereich.GetValues());
            // Neuberechnung der Summen bei Änderung von Menge oder Einzelpreis
            this.tbEinzelpreis.TextChanged += new EventHandler(tbMenge_TextChanged);
            // Quantity and unit price share this handler, so a text change in either field
            // recomputes the total.
            this.tbMenge.TextChanged += new EventHandler(tbMenge_TextChanged);
            // Einzeltpreis freischalten
            cbListenpreis_CheckedChanged(this, EventArgs.Empty);
            // The handlers are not attached until after InitializeComponent, so the total is
            // computed once here to match the starting values.
            tbMenge_TextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Hier klickt der Benutzer auf die Vergleichsoption, in einer Weiterführung denkbar, 
        /// dass mehrere Menü-Optionen zu Wahl angeboten werden.
        /// </summary>
        private void buSchwelle_Click(object sender, EventArgs e)
        {
            // The comparison cycles Kleiner, KleinerGleich, Größer, GrößerGleich, then back to
            // Kleiner. Any other value restarts at Kleiner. This order must stay in step with the
            // image indexes in DrawSign.
            if (this.typ == SchwellenTyp.Kleiner)
                this.typ = SchwellenTyp.KleinerGleich;
            else if (this.typ == SchwellenTyp.KleinerGleich)
                this.typ = SchwellenTyp.Größer;
            else if (this.typ == SchwellenTyp.Größer)
                this.typ = SchwellenTyp.GrößerGleich;
            else
                this.typ = SchwellenTyp.Kleiner;

            this.DrawSign();
        } // private void buSchwelle_Click()


        /// <summary>
        /// Ermittelung des aktuellen Typ und das anzuzeigende Schild.
        /// </summary>
        private void DrawSign()
        {
            // Image indexes 0 to 3 follow the order of imageList1. Kleiner and any value not
            // listed here show image 0.
            if (this.typ == SchwellenTyp.KleinerGleich)
                this.buSchwelle.ImageIndex = 1;
            else if (this.typ == SchwellenTyp.Größer)
                this.buSchwelle.ImageIndex = 2;
            else if (this.typ == SchwellenTyp.GrößerGleich)
                this.buSchwelle.ImageIndex = 3;
            else
                this.buSchwelle.ImageIndex = 0;
        } // private void DrawSign()

        /// <summary>
        /// Hier wird das Einzelpreisfeld je nach Listenpreis-Option geschützt oder freigegeben.
        /// </summary>
        private void cbListenpreis_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts the unit price as protected. The constructor call releases it
            // while Listenpreis is unchecked.
            tbEinzelpreis.Protected = cbListenpreis.Checked;
        } // private void cbListenpreis_CheckedChanged()

        /// <summary>
        /// Laden der Werte aus dem Objekt.
        /// </summary>
        public override void Laden(FolgeverarbeitungsObjekt fvobj)
        {
            // Laden must run before Save, which writes into this object. An object of another type
            // makes the cast throw.
            this.folgeArtikel = (Folgeartikel) fvobj;

            // An area is only selected if it is among the items, and items are only added when a
            // user is present.
            this.cobGültigkeitsbereich.SelectedItem = this.folgeArtikel.GültigkeitsBereich;
            cbMengeFixiert.Checked = this.folgeArtikel.MengeFixiert;
            this.ucArtikel.Artikel = this.folgeArtikel.FolgeArtikel;
            this.tbEinzelpreis.Value = this.folgeArtikel.Einzelpreis;
            this.tbMenge.Value = this.folgeArtikel.Menge;
            this.tbSchwelle.Value = folgeArtikel.Schwellenwert;
            this.typ = folgeArtikel.Schwellentyp;
            this.DrawSign();
            // Setting quantity and unit price above already recomputes the total. This sets it
            // directly from the loaded object, for example 2 × 3.50 = 7.00.
            this.tbGesamtpreis.Value = this.folgeArtikel.Menge * this.folgeArtikel.Einzelpreis;
            cbSkontierbar.Checked = folgeArtikel.Skontierbar;
            // Setting this after the unit price also updates the price field's protection through
            // CheckedChanged.
            cbListenpreis.Checked = folgeArtikel.Listenpreis;
            cbKBS.Checked = folgeArtikel.KBS;
            cbLBS.Checked = folgeArtikel.LBS;

            // Any mode other than these two shows "auf Nachfrage", and Save writes that back as
            // ImmerVorschlagen.
            if (folgeArtikel.FolgeartikelAnwendung == FolgeartikelAnwendung.ImmerVerwenden)
                rbImmer.Checked = true;
            else if (folgeArtikel.FolgeartikelAnwendung == FolgeartikelAnwendung.NieVorschlagen)
                rbNie.Checked = true;
            else
                rbNachfrage.Checked = true;
        } // public override void Laden(FolgeverarbeitungsObjekt fvobj)

        /// <summary>
        /// Überträgt die Eingegebenen Werte in das übergebene Objekt
        /// </summary>
        public override void Save()
        {
            // GültigkeitsBereich			
            folgeArtikel.GültigkeitsBereich = (WaWiBereich) cobGültigkeitsbereich.SelectedItem;
			// Folgeartikel
			folgeArtikel.FolgeArtikel = ucArtikel.Artikel;
			// Einzelpreis
			folgeArtikel.Einzelpreis = this.tbEinzelpreis.Value;
			// Menge
			folgeArtikel.Menge = this.tbMenge.Value;
			// Schwelle
			folgeArtikel.Schwellenwert = tbSchwelle.Value;
			// Schwellentyp
			folgeArtikel.Schwellentyp = typ;
			// Skontierbar
			folgeArtikel.Skontierbar = this.cbSkontierbar.Checked;
			// MengeFixiert
			folgeArtikel.MengeFixiert = this.cbMengeFixiert.Checked;
			// Listenpreis
			folgeArtikel.Listenpreis = this.cbListenpreis.Checked;
			// KBS
			folgeArtikel.KBS = this.cbKBS.Checked;
            // LBS
			folgeArtikel.LBS = this.cbLBS.Checked;
            // Folgeartikel
            if (rbImmer.Checked)
                folgeArtikel.FolgeartikelAnwendung = FolgeartikelAnwendung.ImmerVerwenden;
            else if (rbNie.Checked)
                folgeArtikel.FolgeartikelAnwendung = FolgeartikelAnwendung.NieVorschlagen;
            else
                folgeArtikel.FolgeartikelAnwendung = FolgeartikelAnwendung.ImmerVorschlagen; 
		} // public override void Save()

        /// <summary>
        /// Berechnung der Summen bei einer Wertänderung eines der beiden Ausgangswerte.
        /// </summary>
        private void tbMenge_TextChanged(object sender, EventArgs e)
        {
            // For example, quantity 4 and unit price 2.25 give a total of 9.00.
            this.tbGesamtpreis.Value = this.tbEinzelpreis.Value * this.tbMenge.Value;
        } // private void tbMenge_TextChanged()
    } // public class FolgeArtikelControl : FolgeverarbeitungsControl
} // namespace ArtikelModul.Folgeverarbeitung
