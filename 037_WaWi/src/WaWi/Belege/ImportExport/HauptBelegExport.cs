/*
 * Collects one main document and everything it refers to into a single DataSet and writes it as an
 * XML file. The constructor does all the gathering, each part through its own XML helper: the
 * tenant, the tenant's address and the document's address, the document header, the payment terms,
 * the total-weight unit and the positions. SpeichereXML then only serialises the finished DataSet,
 * so it can be called any number of times once the object exists.
 */
using System;

namespace WaWi.Belege.ImportExport
{
    public class HauptBelegExport
    {
        private System.Data.DataSet ds;

        public HauptBelegExport(WaWi.Belege.Base.BelegBase beleg)
        {
            // Any other document type is rejected before the DataSet is created, so no partial
            // export object exists.
            if (!WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(beleg.BelegTyp))
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es können nur Hauptbelege exportiert werden."));
            }
            this.ds = new System.Data.DataSet();
            // A document without a business partner passes an empty string as the partner's own
            // number. A logged-in current user is needed here, since its tenant is read.
            WindowsControlLibrary.Mandanten.MandantXML.AddMandant(this.ds, WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant, (beleg.Geschäftspartner == null) ? "" : beleg.Geschäftspartner.EigeneNummer, FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID);
            WindowsControlLibrary.AnschriftControls.AnschriftXML.AddAnschrift(this.ds, WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Anschrift);
            // Both addresses go into the same DataSet, the tenant's first and then the document's.
            WindowsControlLibrary.AnschriftControls.AnschriftXML.AddAnschrift(ds, beleg.Anschrift);
            BelegBaseXML.AddBelegBase(this.ds, beleg, false);
            FiBuModul.ZahlungsbedingungXML.AddZahlungsbedingung(this.ds, beleg.Zahlungsbedingung);
            // The unit is added only when a total weight with a current unit exists.
            if (beleg.Gesamtgewicht != null && beleg.Gesamtgewicht.AktEinheit != null)
            {
                WindowsControlLibrary.SpecialControls.Einheiten.EinheitXML.AddEinheit(this.ds, beleg.Gesamtgewicht.AktEinheit);
            }
            foreach (WaWi.Belege.Interfaces.IPosition pos in beleg.Positionen)
            {
                if (pos is WaWi.Belege.Base.BasisArtikelPosition)
                {
                    // Only these six position types are exported. Article positions of any other
                    // type are skipped, together with their single objects.
                    if (pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.WareVerkauf ||
                        pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.WarenKorbVerkauf ||
                        pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Co_Produkt ||
                        pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Co_Service ||
                        pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Verpackung ||
                        pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Dienstleistungsbestandteil)
                    {
                        WaWi.Belege.Base.BasisArtikelPosition posArtikel = pos as WaWi.Belege.Base.BasisArtikelPosition;
                        BelegeModul.BasisArtikelPositionXML.AddBestellungArtikelPosition(this.ds, posArtikel, true, true);
                        foreach (WaWi.Belege.Serials.IPositionsEinzelObjekt posEinzelObjekt in posArtikel.EinzelObjekte)
                        {
                            if (posEinzelObjekt is WaWi.Belege.Serials.PositionsEinzelObjekt)
                            {
                                // Each single object is linked to its position through the
                                // position ID and the article ID.
                                PositionsEinzelObjektXML.AddPositionsEinzelObjekt(this.ds, posEinzelObjekt as WaWi.Belege.Serials.PositionsEinzelObjekt, posArtikel.ID, posArtikel.ArtikelID);
                            }
                        }
                    }

                }
                else if (pos is WaWi.Belege.Base.BestellungTextPosition)
                {
                    // Text positions are exported with no type filter. Positions that are neither
                    // article nor text positions are left out.
                    BestellungTextPositionXML.AddBestellungTextPosition(this.ds, pos as WaWi.Belege.Base.BestellungTextPosition);
                }
            }

        }

        public void SpeichereXML(String fileName)
        {
            // WriteSchema puts the table schema into the file, so column types can be restored
            // when it is read back. A file of the same name is overwritten.
            this.ds.WriteXml(fileName, System.Data.XmlWriteMode.WriteSchema);
        }



    }
}
