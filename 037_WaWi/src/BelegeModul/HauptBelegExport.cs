/*
 * Builds a DataSet describing one main document and writes it to an XML file. The constructor does
 * all the collecting: client data and address, the document's address, header, payment terms,
 * optional weight unit, then each exportable position with its single objects, and text positions.
 * SpeichereXML only serializes what the constructor gathered, so it can be called any number of
 * times on one instance.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

using WindowsControlLibrary.Globalization;

namespace BelegeModul
{
    public class HauptBelegExport
    {
        #region Fields (3)

        /// <summary>
        /// Filled entirely in the constructor; each XML helper adds its rows to this set.
        /// </summary>
        private DataSet ds;
        private bool lieferantenArtikelGefunden;
        private bool stücklistenGefunden;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Throws before building anything if the document type is not a main document type.
        /// </summary>
        public HauptBelegExport(BelegBase beleg)
        {
            if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
            { throw new ApplicationException(Sprachtools.Translate("Es können nur Hauptbelege exportiert werden.")); }

            // Hauptblock
            this.ds = new DataSet();
            // Without a business partner an empty string is passed in place of its own number.
            MandantXML.AddMandant(this.ds, Benutzerverwaltung.User.Current.Mandant, beleg.Geschäftspartner == null ? "" : beleg.Geschäftspartner.EigeneNummer);
            AnschriftXML.AddAnschrift(this.ds, Benutzerverwaltung.User.Current.Mandant.Anschrift);
            // The client address is added first and the document's address second, so both rows
            // end up in the set in that order.
            AnschriftXML.AddAnschrift(this.ds, beleg.Anschrift);
            BelegBaseXML.AddBelegBase(this.ds, beleg, false);
            FiBuModul.ZahlungsbedingungXML.AddZahlungsbedingung(this.ds, beleg.Zahlungsbedingung);
            // The weight unit is exported only when a total weight and its current unit both
            // exist.
            if (beleg.Gesamtgewicht != null && beleg.Gesamtgewicht.AktEinheit != null)
            {
                EinheitXML.AddEinheit(this.ds, beleg.Gesamtgewicht.AktEinheit);
            }
            // Positionen
            foreach (IPosition posi in beleg.Positionen)
            {
                if (posi is BasisArtikelPosition)
                {
                    // Article positions of any other type are skipped entirely, including their
                    // single objects.
                    if (posi.PositionsTyp == PositionsTyp.Artikel ||
                          posi.PositionsTyp == PositionsTyp.Rest ||
                          posi.PositionsTyp == PositionsTyp.Saison ||
                          posi.PositionsTyp == PositionsTyp.Schnaeppchen ||
                          posi.PositionsTyp == PositionsTyp.Steuerzeilen ||
                          posi.PositionsTyp == PositionsTyp.Stueckliste)
                    {
                        BasisArtikelPosition pos = posi as BasisArtikelPosition;
                        BasisArtikelPositionXML.AddBestellungArtikelPosition(this.ds, pos, true, true);
                        // Set for both bill-of-material and season positions.
                        if (posi.PositionsTyp == PositionsTyp.Stueckliste)
                        {
                            stücklistenGefunden = true;
                        }
                        else if (posi.PositionsTyp == PositionsTyp.Saison)
                        {
                            stücklistenGefunden = true;
                        }

                        // Einzelpositionen
                        foreach (IPositionsEinzelObjekt ob in pos.EinzelObjekte)
                        {
                            // Only concrete PositionsEinzelObjekt instances are exported; each is
                            // linked by the position's ID and article ID.
                            if (ob is PositionsEinzelObjekt)
                            {
                                PositionsEinzelObjektXML.AddPositionsEinzelObjekt(this.ds, ob as PositionsEinzelObjekt, pos.ID, pos.ArtikelID);
                            }
                        }
                    }
                } 
                else if (posi is BestellungTextPosition)
                {   
                    BestellungTextPositionXML.AddBestellungTextPosition(this.ds, posi as BestellungTextPosition);
                }
            }
        }

        #endregion Constructors

        #region Methods (1)

        public void SpeichereXML(string fileName)
        {
            // WriteSchema embeds the XSD, so the file can be read back with its table structure.
            this.ds.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }

        #endregion Methods
    }
}
