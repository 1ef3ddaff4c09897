/*
 * Builds one posting record from a single item position of a document by taking the position's
 * ledger account, collective account, tax key and cost centres, then deriving net, gross and tax
 * amounts from the position's total price. The constructor seeds the item list with that position,
 * so further positions can be grouped into the same record. Amounts are converted through the
 * document's Wert_BW2MW with two places, and the tax share is split off so that net plus tax
 * always equals gross.
 */
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using System;
using System.Collections;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Datev
{
    /// <summary>
    /// Klasse, welche zur Zusammenfassung einzelner Artikelpositionen 
    /// einer Rechnung zu einer Datev-Buchung dient
    /// </summary>
    public class BelegZuordnung
    {

        #region Allgemeine Eigenschaften
        // Welchem Fibu-Konto gehört der Beleg an
        public IKontoInterface FiBuKonto;

        // Welchem Fibu-Sammelkonto gehört der Beleg an
        public IKontoInterface Sammelkonto;

        // In welchem Artikel liegt der Beleg begründet
        public IArtikelPosition ArtikelPosition;
        public Steuerschlüssel Steuerschlüssel;

        public Kostenstelle Kostenstelle;
        public Kostenstelle Kostenträger;

        /// <summary>
        /// Holds the item positions combined into this record; the constructor adds the founding
        /// position as its first entry.
        /// </summary>
        public IList ArtikelListe;
        public decimal AktuellerRundungsFehler;

        public decimal GesamtBruttoWert;
        public decimal GesamtBruttoWertUngerundet;
        public decimal GesamtNettoWert;
        public decimal SteuerBetrag;
        public decimal SteuerBetragUngerundet;
        public decimal tmpSteuerBetragUngerundet;

        #endregion
        #region Konstructor

        /// <summary>
        /// The position and its Beleg must not be null; dereferencing them throws a
        /// NullReferenceException, which the handler below does not catch.
        /// </summary>
        public BelegZuordnung(IArtikelPosition ArtikelPosition)
        {
            try
            {
                this.ArtikelListe = new ArrayList();

                this.ArtikelPosition = ArtikelPosition;

                if (ArtikelPosition.FiBuKonto != null)
                {
                    this.FiBuKonto = ArtikelPosition.FiBuKonto;
                }
                else if (ArtikelPosition.Steuerschlüssel != null)
                {
                    // With no ledger account on the item, purchase documents post to the tax key's
                    // cost account and all other documents to its revenue account. Without a tax
                    // key the account stays empty.
                    if (BelegTypen.IsEinkaufbeleg(ArtikelPosition.Beleg.BelegTyp))
                    {
                        this.FiBuKonto = ArtikelPosition.Steuerschlüssel.Kostenkonto;
                    }
                    else
                    {
                        this.FiBuKonto = ArtikelPosition.Steuerschlüssel.Erlöskonto;
                    }
                }
                this.Sammelkonto = ArtikelPosition.Sammelkonto;
                this.Steuerschlüssel = ArtikelPosition.Steuerschlüssel;
                // For net documents the net price is the starting point; otherwise the gross price
                // is. A missing tax key counts as a rate of 0.
                if (ArtikelPosition.Beleg.BruttoNetto == BruttoNetto.Netto)
                {
                    this.GesamtNettoWert = ArtikelPosition.Beleg.Wert_BW2MW(ArtikelPosition.GesamtPreisNetto, 2);
                    // The tax is the rounded taxed amount minus the net value, e.g. a rounded
                    // 119.00 on a net 100.00 gives 19.00, and gross becomes 119.00 again.
                    this.SteuerBetrag = FMath.Round(FMath.NettoSteuernAufschlagen(this.GesamtNettoWert, ArtikelPosition.Steuerschlüssel == null ? 0 : ArtikelPosition.Steuerschlüssel.Steuersatz)) - this.GesamtNettoWert;
                    this.GesamtBruttoWert = this.GesamtNettoWert + this.SteuerBetrag;
                }
                else
                {
                    this.GesamtBruttoWert = ArtikelPosition.Beleg.Wert_BW2MW(ArtikelPosition.GesamtPreisBrutto, 2);
                    // Mirrors the net case: the tax is the gross value minus its rounded net
                    // share, and the net value is then taken back from gross, so no rounding gap
                    // remains.
                    this.SteuerBetrag = this.GesamtBruttoWert - FMath.Round(FMath.BruttoSteuernAbschlagen(this.GesamtBruttoWert, ArtikelPosition.Steuerschlüssel == null ? 0 : ArtikelPosition.Steuerschlüssel.Steuersatz));
                    this.GesamtNettoWert = this.GesamtBruttoWert - this.SteuerBetrag;
                }

                this.Kostenstelle = ArtikelPosition.Kostenstelle;
                this.Kostenträger = ArtikelPosition.Kostenträger;

                if (!this.ArtikelListe.Contains(ArtikelPosition))
                    this.ArtikelListe.Add(ArtikelPosition);

                // A new record starts with no accumulated rounding difference.
                this.AktuellerRundungsFehler = 0;
            }
            catch (ApplicationException)
            {
                // Only an ApplicationException is replaced by this translated message; all other
                // exception types pass through unchanged.
                throw new ApplicationException(Sprachtools.Translate("Fehler bei der Zuordnung der Artikelpositionen aufgetreten!"));
            }
        }
        #endregion
    }
}
