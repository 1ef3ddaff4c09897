/*
 * Builds, when an instance is constructed, the flat list of DatosDocumento entries for a
 * ServicioFactura invoice request from an UBLXMLExport template, its document, the company and the
 * business partner. Each entry pairs a numeric idXpath string with a string valor, and repeating
 * groups (order references, tax totals, line items) also carry a running indice.
 * RechnungsdatenErstellen appends the entries in a fixed order: header, company, customer,
 * payment, tax totals, document totals and one block per article or text position. It then stamps
 * every entry with the same document-level fields. The constructor then fills the Autenticacion
 * object from the template's user name and password, and disposes the client before it returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using FiBuModul.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WaWi.WSRechnungErstellen;

namespace WaWi.Belege.UBLXML
{
    /// <summary>
    /// Holds the template, the service client, the login object and the entry list; all of them are
    /// set up and filled inside the constructor.
    /// </summary>
    public class WebService
    {
        /// <summary>
        /// Kind of service call passed to the constructor; the shown code only stores it.
        /// </summary>
        private WebServiceArt art;
        /// <summary>
        /// Source of every value sent: the document (Beleg), the logged-in user and company
        /// (User.Mandant), the WE settings and preformatted strings such as NumFac, ValFac, ValImp1
        /// or NumAdq.
        /// </summary>
        private UBLXMLExport vorlage;
        
        //client erstellung
        private ServicioFactura client;
        /// <summary>
        /// Login object; its Usuario and Contrasenia are copied from the template's WE settings in
        /// RechnungsAuthentifizierungErstellen.
        /// </summary>
        private Autenticacion authentifizierung;
        
        //rechnung erstellung
        private ArrayList rechnunggesamt=new ArrayList();
        
        /// <summary>
        /// Names the service operation an instance stands for: creating an invoice, querying
        /// invoice details or creating the client.
        /// </summary>
        public enum WebServiceArt
        {
            RechnungErstellen,
            RechnungsDetailAbfrage,
            ClientErstellung
        }
        
        /// <summary>
        /// Stores the kind and the template, creates the client and the login object, then builds
        /// the entries and the login data. Both builders dereference vorlage and its Beleg,
        /// User.Mandant and WE, so a null in any of them throws a NullReferenceException inside
        /// this constructor.
        /// </summary>
        public WebService(WebServiceArt WSArt,UBLXMLExport Vorlage)
        {
            art=WSArt;
            vorlage=Vorlage;
            
            // Neither builder below uses the client; it only lives between this line and the
            // Dispose call at the end of the constructor.
            client=new ServicioFactura();

            //daten
            authentifizierung=new Autenticacion();

            // The entry list is filled first and the login data second; neither step reads what
            // the other one writes, so their order has no effect on the result in the shown code.
            RechnungsdatenErstellen();
            RechnungsAuthentifizierungErstellen();

            client.Dispose();
        }
        
        /// <summary>
        /// Copies user name and password from vorlage.WE into the login object; nothing else in
        /// this class writes these two properties.
        /// </summary>
        private void RechnungsAuthentifizierungErstellen()
        {
            authentifizierung.Usuario = vorlage.WE.BenutzerName;
            authentifizierung.Contrasenia = vorlage.WE.BenutzerPW;
        }
        
        /// <summary>
        /// Appends every invoice entry to rechnunggesamt in a fixed order, then stamps all of them
        /// with the document-level fields. The order matters where template state is read:
        /// Dokumentcodeausgeben and Zahlungsartausgeben are each called right before the entries
        /// that read their results. The list is never cleared, so a second call would append a
        /// second full set of entries behind the first.
        /// </summary>
        private void RechnungsdatenErstellen()
        {
            // Running index shared by the repeating groups: it numbers the order references, then
            // the tax-total headers together with their subentries, and is reset to 0 before the
            // document totals and again counted up for the line items.
            int rngzhler;
            rngzhler=0;

            // SUBTOTAL

            DatosDocumento dtstSubtotal1=new DatosDocumento();
            // Each entry is built the same way: idXpath names the target element by number and
            // valor holds the text to send; fixed valor strings like this one are sent exactly as
            // written.
            dtstSubtotal1.idXpath="152"; //Xml Element
            dtstSubtotal1.valor="31"; //Wert
            rechnunggesamt.Add(dtstSubtotal1);

            DatosDocumento dtstSubtotal2=new DatosDocumento();
            dtstSubtotal2.idXpath="153";
            dtstSubtotal2.valor="4";
            rechnunggesamt.Add(dtstSubtotal2);

            DatosDocumento dtstSubtotal3=new DatosDocumento();
            dtstSubtotal3.idXpath="156";									//Software id
            // Taken from vorlage.WE rather than from the document, like the invoice prefix further
            // down, so every invoice built with the same WE carries the same value here.
            dtstSubtotal3.valor=vorlage.WE.SoftwareNummer;
            rechnunggesamt.Add(dtstSubtotal3);

            DatosDocumento dtstSubtotal4=new DatosDocumento();
            dtstSubtotal4.idXpath="172";
            dtstSubtotal4.valor="31";
            rechnunggesamt.Add(dtstSubtotal4);

            DatosDocumento dtstSubtotalCode=new DatosDocumento();			//RECHNUNG ART
            dtstSubtotalCode.idXpath="200";
            // CodeRechnungsart, NumFac, FecFac and HorFac are read as ready-made strings from the
            // template; this method applies no formatting of its own to them.
            dtstSubtotalCode.valor=vorlage.CodeRechnungsart;
            rechnunggesamt.Add(dtstSubtotalCode);
            
            DatosDocumento dtstSubtotalNUMFAC=new DatosDocumento();			//Rechnungsnummer
            dtstSubtotalNUMFAC.idXpath="230";
            dtstSubtotalNUMFAC.valor=vorlage.NumFac;
            rechnunggesamt.Add(dtstSubtotalNUMFAC);
            
            DatosDocumento dtstSubtotalFECHAFAC=new DatosDocumento();		//Datum
            dtstSubtotalFECHAFAC.idXpath="260";
            dtstSubtotalFECHAFAC.valor=vorlage.FecFac;
            rechnunggesamt.Add(dtstSubtotalFECHAFAC);
            
            DatosDocumento dtstSubtotalHORAFAC=new DatosDocumento();		//Uhrzeit
            dtstSubtotalHORAFAC.idXpath="270";
            dtstSubtotalHORAFAC.valor=vorlage.HorFac;
            rechnunggesamt.Add(dtstSubtotalHORAFAC);

            // Adds one 362 entry per referenced document, in the order the Values collection
            // enumerates. With an empty collection the block is skipped, no entry is added and the
            // counter stays 0.
            if(vorlage.Belegnummern.Count>0)
            {
                foreach(IBeleg ib in vorlage.Belegnummern.Values)
                {
                    // Incremented before use, so the first reference gets index 1, the second 2,
                    // and so on.
                    rngzhler+=1;
                    DatosDocumento dtstSubtotalAuftrag=new DatosDocumento();
                    dtstSubtotalAuftrag.idXpath="362";
                    dtstSubtotalAuftrag.valor=ib.BelegNummer.ToString();
                    dtstSubtotalAuftrag.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstSubtotalAuftrag);
                }
                // Reset so the tax-total groups further down start their numbering again at 1.
                rngzhler=0;
            }

            DatosDocumento dtstDEU=new DatosDocumento();
            dtstDEU.idXpath="411";										//Steuerzahler Typ - fix Kolumbien
            // A natural person maps to "2", every other SteuerzahlerTyp to "1"; the business
            // partner gets the same mapping further down.
            dtstDEU.valor=vorlage.User.Mandant.SteuerzahlerTyp==SteuerzahlerTyp.NatürlichePerson?"2":"1";
            rechnunggesamt.Add(dtstDEU);
            
            DatosDocumento dtstSubtotal8=new DatosDocumento();				//*Name Lieferdaten
            dtstSubtotal8.idXpath="450";									
            dtstSubtotal8.valor=vorlage.User.Mandant.Bezeichnung;
            rechnunggesamt.Add(dtstSubtotal8);

            // The region name and, further down, its code are added only when the company address
            // has LandID 480; for other countries both entries are left out, while PLZ, street,
            // country and language are always sent.
            if(vorlage.User.Mandant.Anschrift.LandID==480)					//Nur in Kolumbien verpflichtend
            {
                DatosDocumento dtstSubtotalREGION1=new DatosDocumento();	//*Department
                dtstSubtotalREGION1.idXpath="471";							
                dtstSubtotalREGION1.valor=vorlage.User.Mandant.Anschrift.Bundesland;
                rechnunggesamt.Add(dtstSubtotalREGION1);
            }
            
            DatosDocumento dtstSubtotalCP1=new DatosDocumento();			//*PLZ
            dtstSubtotalCP1.idXpath="490";
            // PLZ5Stellig is sent as the address returns it; this method neither pads nor checks
            // it.
            dtstSubtotalCP1.valor=vorlage.User.Mandant.Anschrift.PLZ5Stellig;
            rechnunggesamt.Add(dtstSubtotalCP1);



            if(vorlage.User.Mandant.Anschrift.LandID==480)					//Nur in Kolumbien verpflichtend
            {
                DatosDocumento dtstSubtotalREGION1code=new DatosDocumento();//*Code Departmet
                dtstSubtotalREGION1code.idXpath="510";					
                dtstSubtotalREGION1code.valor=vorlage.User.Mandant.Anschrift.BundeslandCodeKolumbien.ToString();
                rechnunggesamt.Add(dtstSubtotalREGION1code);
            }
            
            DatosDocumento dtstSubtotalCALLE1=new DatosDocumento();			//*Calle für Lieferadresse
            dtstSubtotalCALLE1.idXpath="530";
            // Street and Postfach are joined with one space; a null or empty Postfach adds
            // nothing. For example "Calle 5" with Postfach "Of. 2" becomes "Calle 5 Of. 2", and
            // without a Postfach it stays "Calle 5".
            dtstSubtotalCALLE1.valor=vorlage.User.Mandant.Anschrift.Straße+(String.IsNullOrEmpty(vorlage.User.Mandant.Anschrift.Postfach)?"":" "+vorlage.User.Mandant.Anschrift.Postfach);
            rechnunggesamt.Add(dtstSubtotalCALLE1);

            DatosDocumento dtstSubtotalPAIS=new DatosDocumento();			//*Landcode
            dtstSubtotalPAIS.idXpath="550";
            // LändercodeDPD serves as the country code here; the final loop also uses it as
            // paisDoc for every entry, but there it is taken from the document address instead of
            // the company address.
            dtstSubtotalPAIS.valor=vorlage.User.Mandant.Anschrift.LändercodeDPD;
            rechnunggesamt.Add(dtstSubtotalPAIS);

            DatosDocumento dtstSubtotalLang=new DatosDocumento();			//*Sprache für Lieferadresse
            dtstSubtotalLang.idXpath="570";
            dtstSubtotalLang.valor=vorlage.User.Mandant.Anschrift.SprachCodeISO639_1;
            rechnunggesamt.Add(dtstSubtotalLang);

            DatosDocumento dtstSubtotal11=new DatosDocumento();						//naturliche Person
            dtstSubtotal11.idXpath="830";
            dtstSubtotal11.valor=vorlage.User.Mandant.Bezeichnung;
            rechnunggesamt.Add(dtstSubtotal11);

            // Must run before the 840 and 1212 entries read Dokumentcode. The second call, with
            // the partner's UStIDArt, comes after them, so moving either call changes which
            // party's code ends up in which entry.
            vorlage.Dokumentcodeausgeben(vorlage.User.Mandant.UStIDArt);

            DatosDocumento dtstSubtotal11a=new DatosDocumento();			//UStID
            dtstSubtotal11a.idXpath="840";
            dtstSubtotal11a.valor=vorlage.Dokumentcode;
            rechnunggesamt.Add(dtstSubtotal11a);

            DatosDocumento dtstSubtotal11c=new DatosDocumento();			//Original ID für Registrier
            dtstSubtotal11c.idXpath="850";
            dtstSubtotal11c.valor="31";
            rechnunggesamt.Add(dtstSubtotal11c);

            DatosDocumento dtstSubtotal11u=new DatosDocumento();			//Steueridentifikationsnummer für Registriernummer
            dtstSubtotal11u.idXpath="860";
            dtstSubtotal11u.valor="3";
            rechnunggesamt.Add(dtstSubtotal11u);

            DatosDocumento dtstSubtotal12=new DatosDocumento();				//Mandant ist Steuerpflichtig
            dtstSubtotal12.idXpath="870";
            // GroßerSteuerzahler yields "O-13", every other Steuerregelung yields "O-47".
            dtstSubtotal12.valor=vorlage.User.Mandant.Steuerregelung==Steuerregelung.GroßerSteuerzahler?"O-13":"O-47";
            rechnunggesamt.Add(dtstSubtotal12);

            DatosDocumento dtstSubtotal13=new DatosDocumento();				//RegimenFiscal
            dtstSubtotal13.idXpath="880";
            // Chosen by the document's total tax, not by a company setting: a SteuerBetrag of
            // exactly 0 gives "49", and any other amount, negative ones included, gives "48".
            dtstSubtotal13.valor=vorlage.Beleg.SteuerBetrag==0m?"49":"48";
            rechnunggesamt.Add(dtstSubtotal13);

            // Second company address block: it repeats the first block's values under other
            // idXpath numbers, with the same LandID 480 condition on the two region entries.
            if(vorlage.User.Mandant.Anschrift.LandID==480)					//Nur in Kolumbien verpflichtend
            {
                DatosDocumento dtstSubtotalREGION2=new DatosDocumento();	//*Department
                dtstSubtotalREGION2.idXpath="901";							
                dtstSubtotalREGION2.valor=vorlage.User.Mandant.Anschrift.Bundesland;
                rechnunggesamt.Add(dtstSubtotalREGION2);
            }
            
            DatosDocumento dtstSubtotalCP2=new DatosDocumento();			//*PLZ
            dtstSubtotalCP2.idXpath="1060";
            dtstSubtotalCP2.valor=vorlage.User.Mandant.Anschrift.PLZ5Stellig;
            rechnunggesamt.Add(dtstSubtotalCP2);

            if(vorlage.User.Mandant.Anschrift.LandID==480)					//Nur in Kolumbien verpflichtend
            {
                DatosDocumento dtstSubtotalREGION2code=new DatosDocumento();//*Code Departmet
                dtstSubtotalREGION2code.idXpath="1080";						
                dtstSubtotalREGION2code.valor=vorlage.User.Mandant.Anschrift.BundeslandCodeKolumbien.ToString();
                rechnunggesamt.Add(dtstSubtotalREGION2code);
            }
            
            DatosDocumento dtstSubtotalCALLE2=new DatosDocumento();			//*Calle für Lieferadresse
            dtstSubtotalCALLE2.idXpath="1130";
            // Same Straße plus Postfach join as the first company street entry.
            dtstSubtotalCALLE2.valor=vorlage.User.Mandant.Anschrift.Straße+(String.IsNullOrEmpty(vorlage.User.Mandant.Anschrift.Postfach)?"":" "+vorlage.User.Mandant.Anschrift.Postfach);
            rechnunggesamt.Add(dtstSubtotalCALLE2);

            DatosDocumento dtstSubtotalPAIS2=new DatosDocumento();			//*Landcode
            dtstSubtotalPAIS2.idXpath="1150";
            dtstSubtotalPAIS2.valor=vorlage.User.Mandant.Anschrift.LändercodeDPD;
            rechnunggesamt.Add(dtstSubtotalPAIS2);

            DatosDocumento dtstSubtotalLang2=new DatosDocumento();  		//*Sprache für Lieferadresse
            dtstSubtotalLang2.idXpath="1170";
            dtstSubtotalLang2.valor=vorlage.User.Mandant.Anschrift.SprachCodeISO639_1;
            rechnunggesamt.Add(dtstSubtotalLang2);

            DatosDocumento dtstSubtotal13a=new DatosDocumento();			//Id Tax Code
            dtstSubtotal13a.idXpath="1190";
            // Fixed tax scheme name; the same string is used for the customer and for every
            // value-added tax group below.
            dtstSubtotal13a.valor="IVA";
            rechnunggesamt.Add(dtstSubtotal13a);

            DatosDocumento dtstSubtotal14=new DatosDocumento();				//*Name Mandant
            dtstSubtotal14.idXpath="1211";
            dtstSubtotal14.valor=vorlage.User.Mandant.Bezeichnung;
            rechnunggesamt.Add(dtstSubtotal14);

            DatosDocumento dtstSubtotal16=new DatosDocumento();				//*NIT Mandant +Digito Control
            dtstSubtotal16.idXpath="1212";
            // Still holds the company's code from the first Dokumentcodeausgeben call, because the
            // call for the partner comes only later.
            dtstSubtotal16.valor=vorlage.Dokumentcode;
            rechnunggesamt.Add(dtstSubtotal16);

            DatosDocumento dtstSubtotal16a=new DatosDocumento();			//Original ID für Registriernummer
            dtstSubtotal16a.idXpath="1213";
            dtstSubtotal16a.valor="31";
            rechnunggesamt.Add(dtstSubtotal16a);

            DatosDocumento dtstSubtotal16u=new DatosDocumento();			//Steueridentifikationsnummer für Registriernummer
            dtstSubtotal16u.idXpath="1214";
            dtstSubtotal16u.valor="3";
            rechnunggesamt.Add(dtstSubtotal16u);

            DatosDocumento dtstSubtotal18=new DatosDocumento();				//*Prefijo Mandant und Nummer Factura -> Facturas para DIAN
            dtstSubtotal18.idXpath="1230";
            // The prefix comes from WE, not from the document, so all invoices built with the same
            // WE share it.
            dtstSubtotal18.valor=vorlage.WE.PräfixRechungsnummer;
            rechnunggesamt.Add(dtstSubtotal18);

            DatosDocumento dtstSubtotal20=new DatosDocumento();				//RegistroMercantil Mandant
            dtstSubtotal20.idXpath="1231";
            dtstSubtotal20.valor=vorlage.User.Mandant.Handelsregister;
            rechnunggesamt.Add(dtstSubtotal20);

            DatosDocumento dtstSubtotal22=new DatosDocumento();				//Telefono Mandant
            dtstSubtotal22.idXpath="1233";
            dtstSubtotal22.valor=vorlage.User.Mandant.Telefon;
            rechnunggesamt.Add(dtstSubtotal22);

            DatosDocumento dtstSubtotal24=new DatosDocumento();				//Email de mandatario
            dtstSubtotal24.idXpath="1234";
            dtstSubtotal24.valor=vorlage.User.Mandant.Email;
            rechnunggesamt.Add(dtstSubtotal24);

            DatosDocumento dtstSubtotal26=new DatosDocumento();				//TipoIdentificacion Clientes, Regimen Fiscal Cliente
            dtstSubtotal26.idXpath="1250";
            // Same natural-person mapping as for the company, here applied to the business
            // partner's SteuerzahlerTyp.
            dtstSubtotal26.valor=vorlage.Beleg.Geschäftspartner.SteuerzahlerTyp==SteuerzahlerTyp.NatürlichePerson?"2":"1";
            rechnunggesamt.Add(dtstSubtotal26);

            DatosDocumento dtstClient=new DatosDocumento();					//Client
            dtstClient.idXpath="1280";
            dtstClient.valor=vorlage.Beleg.Geschäftspartner.FirmBez1;
            rechnunggesamt.Add(dtstClient);

            // The customer region entries depend on the document address (Beleg.Anschrift), not on
            // the partner's master data, and again only on LandID 480.
            if(vorlage.Beleg.Anschrift.LandID==480)							//Nur in Kolumbien verpflichtend
            {
                DatosDocumento dtstSubtotalREGION3=new DatosDocumento();	//*Department
                dtstSubtotalREGION3.idXpath="1311";							
                dtstSubtotalREGION3.valor=vorlage.Beleg.Anschrift.Bundesland;
                rechnunggesamt.Add(dtstSubtotalREGION3);
            }
            
            DatosDocumento dtstSubtotalCP3=new DatosDocumento();			//*PLZ
            dtstSubtotalCP3.idXpath="1330";
            dtstSubtotalCP3.valor=vorlage.Beleg.Anschrift.PLZ5Stellig;
            rechnunggesamt.Add(dtstSubtotalCP3);
            
            if(vorlage.Beleg.Anschrift.LandID==480)							//Nur in Kolumbien verpflichtend
            {
                DatosDocumento dtstSubtotalREGION3code=new DatosDocumento();//*Code Departmet
                dtstSubtotalREGION3code.idXpath="1350";						
                dtstSubtotalREGION3code.valor=vorlage.Beleg.Anschrift.BundeslandCodeKolumbien.ToString();
                rechnunggesamt.Add(dtstSubtotalREGION3code);
            }
            
            DatosDocumento dtstSubtotalCALLE3=new DatosDocumento();			//*Calle für Rechnungsadresse
            dtstSubtotalCALLE3.idXpath="1370";
            dtstSubtotalCALLE3.valor=vorlage.Beleg.Anschrift.Straße+(String.IsNullOrEmpty(vorlage.Beleg.Anschrift.Postfach)?"":" "+vorlage.Beleg.Anschrift.Postfach);
            rechnunggesamt.Add(dtstSubtotalCALLE3);

            DatosDocumento dtstSubtotalPAIS3=new DatosDocumento();			//*Landcode
            dtstSubtotalPAIS3.idXpath="1390";
            dtstSubtotalPAIS3.valor=vorlage.Beleg.Anschrift.LändercodeDPD;
            rechnunggesamt.Add(dtstSubtotalPAIS3);

            DatosDocumento dtstSubtotalLang3=new DatosDocumento();			//*Sprache für Rechnungsadresse
            dtstSubtotalLang3.idXpath="1410";
            dtstSubtotalLang3.valor=vorlage.Beleg.Anschrift.SprachCodeISO639_1;
            rechnunggesamt.Add(dtstSubtotalLang3);
            //Client-Daten Ende

            DatosDocumento dtstSubtotal38=new DatosDocumento();				//*Zusätzliche Kontaktdaten 1 -> Name
            // The contact entries reuse FirmBez1 as the name and take the preformatted NumAdq from
            // the template without change.
            dtstSubtotal38.idXpath="1670";
            dtstSubtotal38.valor=vorlage.Beleg.Geschäftspartner.FirmBez1;
            rechnunggesamt.Add(dtstSubtotal38);

            DatosDocumento dtstSubtotal40=new DatosDocumento();				//*Zusätzliche Kontaktdaten 2 -> NIT Cliente
            dtstSubtotal40.idXpath="1680";
            dtstSubtotal40.valor=vorlage.NumAdq;
            rechnunggesamt.Add(dtstSubtotal40);

            // From here on Dokumentcode is read after the call with the partner's UStIDArt; the
            // 1690 and 1762 entries use it.
            vorlage.Dokumentcodeausgeben(vorlage.Beleg.Geschäftspartner.UStIDArt);

            DatosDocumento dtstSubtotal13aa=new DatosDocumento();				//NIT Cliente
            dtstSubtotal13aa.idXpath="1690";
            dtstSubtotal13aa.valor=vorlage.Dokumentcode;
            rechnunggesamt.Add(dtstSubtotal13aa);

            DatosDocumento dtstSubtotal27B=new DatosDocumento();			//Client ist Steuerpflichtig
            dtstSubtotal27B.idXpath="1710";
            // For the customer, the first code is chosen by GroßerSteuerzahler, as for the company.
            dtstSubtotal27B.valor=vorlage.Beleg.Geschäftspartner.Steuerregelung==Steuerregelung.GroßerSteuerzahler?"O-13":"O-47";
            rechnunggesamt.Add(dtstSubtotal27B);

            DatosDocumento dtstClient28=new DatosDocumento();				//Regimen Fiscal Client General Regimen
            dtstClient28.idXpath="1711";
            // Same zero test on the document's SteuerBetrag as the company's entry, so company and
            // customer always get the same value here.
            dtstClient28.valor=vorlage.Beleg.SteuerBetrag==0m?"49":"48";
            rechnunggesamt.Add(dtstClient28);

            // This block sends only the region code, without the region name, and only for LandID
            // 480 on the document address.
            if(vorlage.Beleg.Anschrift.LandID==480)							//Nur in Kolumbien verpflichtend
            {
                DatosDocumento dtstSubtotalREGION4code=new DatosDocumento();//*Code Departmet
                dtstSubtotalREGION4code.idXpath="1713";						
                dtstSubtotalREGION4code.valor=vorlage.Beleg.Anschrift.BundeslandCodeKolumbien.ToString();
                rechnunggesamt.Add(dtstSubtotalREGION4code);
            }
            
            DatosDocumento dtstSubtotalCP4=new DatosDocumento();			//*PLZ
            dtstSubtotalCP4.idXpath="1715";
            dtstSubtotalCP4.valor=vorlage.Beleg.Anschrift.PLZ5Stellig;
            rechnunggesamt.Add(dtstSubtotalCP4);

            DatosDocumento dtstSubtotalCALLE1B=new DatosDocumento();		//Calle Client
            dtstSubtotalCALLE1B.idXpath="1719";
            // Same Straße plus Postfach join as the other street entries, here from the document
            // address.
            dtstSubtotalCALLE1B.valor=vorlage.Beleg.Anschrift.Straße+(String.IsNullOrEmpty(vorlage.Beleg.Anschrift.Postfach)?"":" "+vorlage.Beleg.Anschrift.Postfach);
            rechnunggesamt.Add(dtstSubtotalCALLE1B);

            DatosDocumento dtstSubtotalPAIS1B=new DatosDocumento();			//Codigo Pais
            dtstSubtotalPAIS1B.idXpath="1721";
            dtstSubtotalPAIS1B.valor=vorlage.Beleg.Anschrift.LändercodeDPD;
            rechnunggesamt.Add(dtstSubtotalPAIS1B);

            DatosDocumento dtstSubtotalLang2B=new DatosDocumento();			//Idioma
            dtstSubtotalLang2B.idXpath="1723";
            dtstSubtotalLang2B.valor=vorlage.Beleg.Anschrift.SprachCodeISO639_1;
            rechnunggesamt.Add(dtstSubtotalLang2B);

            DatosDocumento dtstSubtotal71kk=new DatosDocumento();			//Taxation1
            dtstSubtotal71kk.idXpath="1740";
            dtstSubtotal71kk.valor="IVA";
            rechnunggesamt.Add(dtstSubtotal71kk);

            DatosDocumento dtstSubtotal71kkn=new DatosDocumento();			//Nombre
            dtstSubtotal71kkn.idXpath="1761";
            dtstSubtotal71kkn.valor=vorlage.Beleg.Geschäftspartner.FirmBez1;
            rechnunggesamt.Add(dtstSubtotal71kkn);

            DatosDocumento dtstSubtotal71kku=new DatosDocumento();			//Taxation2
            dtstSubtotal71kku.idXpath="1762";
            // Reads the code left by the Dokumentcodeausgeben call with the partner's UStIDArt.
            dtstSubtotal71kku.valor=vorlage.Dokumentcode;
            rechnunggesamt.Add(dtstSubtotal71kku);

            DatosDocumento dtstSubtotal71kkNIF=new DatosDocumento();		//Digito de Chequeo
            dtstSubtotal71kkNIF.idXpath="1763";
            dtstSubtotal71kkNIF.valor="31";
            rechnunggesamt.Add(dtstSubtotal71kkNIF);

            DatosDocumento dtstSubtotal27e=new DatosDocumento();			//Movil
            dtstSubtotal27e.idXpath="1768";
            dtstSubtotal27e.valor=vorlage.Beleg.Geschäftspartner.Telefon;
            rechnunggesamt.Add(dtstSubtotal27e);

            DatosDocumento dtstSubtotal27f=new DatosDocumento();			//Email
            dtstSubtotal27f.idXpath="1769";
            dtstSubtotal27f.valor=vorlage.Beleg.Geschäftspartner.Email;
            rechnunggesamt.Add(dtstSubtotal27f);

            DatosDocumento dtstSubtotal78=new DatosDocumento();				//Secuencia Zahlungsart
            dtstSubtotal78.idXpath="3800";
            // Cash is detected by comparing IDs with ZahlungsArt.Bar; any other payment method
            // gives "2".
            dtstSubtotal78.valor=vorlage.Beleg.Zahlungsart.ID==ZahlungsArt.Bar.ID?"1":"2";
            rechnunggesamt.Add(dtstSubtotal78); 

            // Must run before the next entry, which reads CodeZahlungsart from the template after
            // this call.
            vorlage.Zahlungsartausgeben(vorlage.Beleg.Zahlungsart);
            DatosDocumento dtstSubtotalcondPago=new DatosDocumento();		//Codigo Pago
            dtstSubtotalcondPago.idXpath="3810";
            dtstSubtotalcondPago.valor=vorlage.CodeZahlungsart;
            rechnunggesamt.Add(dtstSubtotalcondPago);

            // The due date is computed from the document date and the payment terms' NettoTage,
            // FixeTermine and Folgemonat; .Date drops the time of day so only the calendar day is
            // sent.
            DateTime ftl=FiBuModul.Zahlungsbedingungen.Zahlungsbedingung.Fälligkeitsdatumausrechnen(vorlage.Beleg.BelegDatum,vorlage.Beleg.Zahlungsbedingung.NettoTage,vorlage.Beleg.Zahlungsbedingung.FixeTermine,vorlage.Beleg.Zahlungsbedingung.Folgemonat).Date;
            DatosDocumento dtstSubtotalcondPagoFecha=new DatosDocumento();	//Fecha de Pago
            dtstSubtotalcondPagoFecha.idXpath="3820";
            // XmlConvert writes the date with the given pattern (four-digit year, two-digit month
            // and day, hyphen separated) regardless of the current culture.
            dtstSubtotalcondPagoFecha.valor=XmlConvert.ToString(ftl,"yyyy-MM-dd");
            rechnunggesamt.Add(dtstSubtotalcondPagoFecha);

            DatosDocumento dtstSubtotalcondPagoTexto=new DatosDocumento();	//Texto Informativo
            dtstSubtotalcondPagoTexto.idXpath="3830";
            dtstSubtotalcondPagoTexto.valor=vorlage.Beleg.Zahlungsbedingung.Bezeichnung;
            rechnunggesamt.Add(dtstSubtotalcondPagoTexto);

            // The counter goes from 0 to 1: the value-added tax group header always takes index 1,
            // even when no tax key below adds a subentry.
            rngzhler+=1;

            DatosDocumento dtstTotales=new DatosDocumento();				//totales
            dtstTotales.idXpath="4061";
            // ValImp1 is a preformatted template string, while the per-key amounts below are
            // formatted in this method.
            dtstTotales.valor=vorlage.ValImp1;
            dtstTotales.indice=rngzhler.ToString();
            rechnunggesamt.Add(dtstTotales);
            
            DatosDocumento dtstTotalesWAEH=new DatosDocumento();
            dtstTotalesWAEH.idXpath="4070";									//*Waehrung
            // Every currency entry in this method uses the document's Währung.Kurzbez, so all
            // amounts are sent in one currency.
            dtstTotalesWAEH.valor=vorlage.Beleg.Währung.Kurzbez;
            dtstTotalesWAEH.indice=rngzhler.ToString();
            rechnunggesamt.Add(dtstTotalesWAEH);

            DatosDocumento dtstTotalesWAEH2=new DatosDocumento();			//Monto Pagar Gravado?
            dtstTotalesWAEH2.idXpath="4071";
            // This group's flag is always "false"; the withholding groups below take theirs from
            // the company's exemption settings.
            dtstTotalesWAEH2.valor="false";
            dtstTotalesWAEH2.indice=rngzhler.ToString();
            rechnunggesamt.Add(dtstTotalesWAEH2);

            // Walks the document's tax keys by position. SteuerschlüsselGesamtWertNetto,
            // SteuerschlüsselSteuerBetrag and Steuerschlüssel are read with the same index, so the
            // other two must be at least as long as the first, or an IndexOutOfRangeException is
            // thrown.
            for(int i=0;i<vorlage.Beleg.SteuerschlüsselGesamtWertNetto.Length;i++)
            {
                decimal steu=vorlage.Beleg.SteuerschlüsselSteuerBetrag[i];
                
                // Keys whose tax is exactly 0 add no subentry and use no index. Example: three
                // keys with tax 0, 19 and 5 give subentries with indices 2 and 3, after the header
                // at 1.
                if(steu!=0m)
                {
                    rngzhler+=1;
                    DatosDocumento dtstTotalesWAEH1007=new DatosDocumento();//*Basisbetrag
                    dtstTotalesWAEH1007.idXpath="4081";
                    // Default decimal ToString with the comma turned into a point, so under a
                    // culture with a decimal comma 1234,50 becomes "1234.50". The number of
                    // decimals follows the stored value, not a fixed format.
                    dtstTotalesWAEH1007.valor=vorlage.Beleg.SteuerschlüsselGesamtWertNetto[i].ToString().Replace(",",".");
                    dtstTotalesWAEH1007.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstTotalesWAEH1007);

                    DatosDocumento dtstTotalesWAEH1008=new DatosDocumento();
                    dtstTotalesWAEH1008.idXpath="4090";
                    dtstTotalesWAEH1008.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstTotalesWAEH1008.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstTotalesWAEH1008);

                    DatosDocumento dtstTotalesWAEH5=new DatosDocumento();	//Cantidad con Impuestos Gravado
                    dtstTotalesWAEH5.idXpath="4091";
                    // The tax of this key, which the test above guarantees is non-zero.
                    dtstTotalesWAEH5.valor=steu.ToString().Replace(",",".");
                    dtstTotalesWAEH5.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstTotalesWAEH5);

                    DatosDocumento dtstTotalesWAEH6=new DatosDocumento();
                    dtstTotalesWAEH6.idXpath="4100";
                    dtstTotalesWAEH6.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstTotalesWAEH6.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstTotalesWAEH6);

                    DatosDocumento dtstTotalesWAEH3=new DatosDocumento();	//TasaImpuestoGravado
                    dtstTotalesWAEH3.idXpath="4150";
                    // The rate is read from Steuerschlüssel at the same index as the amounts
                    // above.
                    dtstTotalesWAEH3.valor=vorlage.Beleg.Steuerschlüssel[i].Steuersatz.ToString().Replace(",",".");
                    dtstTotalesWAEH3.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstTotalesWAEH3);

                    DatosDocumento dtstTotalesWAEH4=new DatosDocumento();	//IDImpuestoGravado
                    dtstTotalesWAEH4.idXpath="4170";
                    dtstTotalesWAEH4.valor="IVA";
                    dtstTotalesWAEH4.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstTotalesWAEH4);
                }
            }

            Dictionary<string, Quellsteuerzuordnung> quellenstzls;

            // Loaded once here and walked by each of the three withholding blocks below; each
            // block keeps only the assignments of its own kind by QStArt.ID.
            quellenstzls=PositionsToolkit.QuellensteuerzuordnungLaden(vorlage.Beleg,true);

            // A withholding group is added only when its document amount is non-zero. The header
            // takes the next counter value and each matching assignment takes the values after it,
            // so the numbering continues from the value-added tax group.
            if(vorlage.Beleg.QStMwStBetrag!=0m)
            {
                // Example: header 1 and tax subentries 2 and 3 leave the counter at 3, so this
                // header gets 4 and a single matching assignment gets 5.
                rngzhler+=1;
                DatosDocumento dtstTotales2=new DatosDocumento();			//totales
                dtstTotales2.idXpath="4061";
                // ValImp2 is taken ready-formatted from the template.
                dtstTotales2.valor=vorlage.ValImp2;
                dtstTotales2.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotales2);

                DatosDocumento dtstTotalesWAEH2b=new DatosDocumento();		//*Waehrung
                dtstTotalesWAEH2b.idXpath="4070";
                dtstTotalesWAEH2b.valor=vorlage.Beleg.Währung.Kurzbez;
                dtstTotalesWAEH2b.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotalesWAEH2b);

                DatosDocumento dtstTotalesWAEH2bb=new DatosDocumento();		//Monto Pagar Gravado?
                dtstTotalesWAEH2bb.idXpath="4071";
                // The flag follows the company's QStMwStBefreit setting: "true" when it is set,
                // otherwise "false".
                dtstTotalesWAEH2bb.valor=vorlage.User.Mandant.QStMwStBefreit?"true":"false";
                dtstTotalesWAEH2bb.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotalesWAEH2bb);

                // The enumeration order of the assignments decides their order and indices;
                // assignments of other kinds are skipped without using an index.
                foreach(Quellsteuerzuordnung steuerzuordnung in quellenstzls.Values)
                {
                    if(steuerzuordnung.QStArt.ID==SchlüsselArt.QuellensteuerMwSt.ID)
                    {
                        rngzhler+=1;
                        DatosDocumento dtstTotalesWAEH2007=new DatosDocumento();//*Basisbetrag
                        dtstTotalesWAEH2007.idXpath="4081";
                        // Base and amount come from the assignment itself, not from the document
                        // totals.
                        dtstTotalesWAEH2007.valor=steuerzuordnung.BasisBetrag.ToString().Replace(",",".");
                        dtstTotalesWAEH2007.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2007);

                        DatosDocumento dtstTotalesWAEH2008=new DatosDocumento();
                        dtstTotalesWAEH2008.idXpath="4090";
                        dtstTotalesWAEH2008.valor=vorlage.Beleg.Währung.Kurzbez;
                        dtstTotalesWAEH2008.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2008);

                        DatosDocumento dtstTotalesWAEH2005=new DatosDocumento();//Cantidad con Impuestos Gravado
                        dtstTotalesWAEH2005.idXpath="4091";
                        dtstTotalesWAEH2005.valor=steuerzuordnung.Betrag.ToString().Replace(",",".");
                        dtstTotalesWAEH2005.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2005);

                        DatosDocumento dtstTotalesWAEH2008c=new DatosDocumento();
                        dtstTotalesWAEH2008c.idXpath="4100";
                        dtstTotalesWAEH2008c.valor=vorlage.Beleg.Währung.Kurzbez;
                        dtstTotalesWAEH2008c.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2008c);

                        DatosDocumento dtstTotalesWAEH2003=new DatosDocumento();//TasaImpuestoGravado
                        dtstTotalesWAEH2003.idXpath="4150";
                        // The rate comes from the assignment's QStMwSt key; the other two blocks
                        // read QStGewinn and QStGwSt instead.
                        dtstTotalesWAEH2003.valor=steuerzuordnung.QStMwSt.Steuersatz.ToString().Replace(",",".");
                        dtstTotalesWAEH2003.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2003);

                        DatosDocumento dtstTotalesWAEH2004=new DatosDocumento();//IDImpuestoGravado
                        dtstTotalesWAEH2004.idXpath="4170";
                        dtstTotalesWAEH2004.valor="ReteIVA";
                        dtstTotalesWAEH2004.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2004);
                    }
                }
            }

            // Same structure as the block above, selected by QStGewinnBetrag and the
            // QuellensteuerGewinn kind.
            if(vorlage.Beleg.QStGewinnBetrag!=0m)
            {
                rngzhler+=1;
                DatosDocumento dtstTotales2G=new DatosDocumento();			//totales
                dtstTotales2G.idXpath="4061";
                // Unlike the other two withholding headers, which use template strings, this
                // amount is formatted here with two decimals, e.g. 12,3 becomes "12.30" under a
                // culture with a decimal comma.
                dtstTotales2G.valor=vorlage.Beleg.QStGewinnBetrag.ToString("f2").Replace(",",".");
                dtstTotales2G.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotales2G);

                DatosDocumento dtstTotalesWAEH2bG=new DatosDocumento();		//*Waehrung
                dtstTotalesWAEH2bG.idXpath="4070";
                dtstTotalesWAEH2bG.valor=vorlage.Beleg.Währung.Kurzbez;
                dtstTotalesWAEH2bG.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotalesWAEH2bG);

                DatosDocumento dtstTotalesWAEH2bbG=new DatosDocumento();		//Monto Pagar Gravado?
                dtstTotalesWAEH2bbG.idXpath="4071";
                // The flag follows the company's QStGewinnBefreit setting.
                dtstTotalesWAEH2bbG.valor=vorlage.User.Mandant.QStGewinnBefreit?"true":"false";
                dtstTotalesWAEH2bbG.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotalesWAEH2bbG);

                foreach(Quellsteuerzuordnung steuerzuordnung in quellenstzls.Values)
                {
                    if(steuerzuordnung.QStArt.ID==SchlüsselArt.QuellensteuerGewinn.ID)
                    {
                        rngzhler+=1;
                        DatosDocumento dtstTotalesWAEH2007G=new DatosDocumento();//*Basisbetrag
                        dtstTotalesWAEH2007G.idXpath="4081";
                        dtstTotalesWAEH2007G.valor=steuerzuordnung.BasisBetrag.ToString().Replace(",",".");
                        dtstTotalesWAEH2007G.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2007G);

                        DatosDocumento dtstTotalesWAEH2008G=new DatosDocumento();
                        dtstTotalesWAEH2008G.idXpath="4090";
                        dtstTotalesWAEH2008G.valor=vorlage.Beleg.Währung.Kurzbez;
                        dtstTotalesWAEH2008G.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2008G);

                        DatosDocumento dtstTotalesWAEH2005G=new DatosDocumento();//Cantidad con Impuestos Gravado
                        dtstTotalesWAEH2005G.idXpath="4091";
                        dtstTotalesWAEH2005G.valor=steuerzuordnung.Betrag.ToString().Replace(",",".");
                        dtstTotalesWAEH2005G.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2005G);

                        DatosDocumento dtstTotalesWAEH2008cG=new DatosDocumento();
                        dtstTotalesWAEH2008cG.idXpath="4100";
                        dtstTotalesWAEH2008cG.valor=vorlage.Beleg.Währung.Kurzbez;
                        dtstTotalesWAEH2008cG.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2008cG);

                        DatosDocumento dtstTotalesWAEH2003G=new DatosDocumento();//TasaImpuestoGravado
                        dtstTotalesWAEH2003G.idXpath="4150";
                        dtstTotalesWAEH2003G.valor=steuerzuordnung.QStGewinn.Steuersatz.ToString().Replace(",",".");
                        dtstTotalesWAEH2003G.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2003G);

                        DatosDocumento dtstTotalesWAEH2004G=new DatosDocumento();//IDImpuestoGravado
                        dtstTotalesWAEH2004G.idXpath="4170";
                        dtstTotalesWAEH2004G.valor="ReteFuente";
                        dtstTotalesWAEH2004G.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH2004G);
                    }
                }
            }
            
            // Third withholding block, selected by QStGwStBetrag and the QuellensteuerGwSt kind,
            // with the header amount from ValImp3 and the flag from QStGwStBefreit.
            if(vorlage.Beleg.QStGwStBetrag!=0m)
            {
                rngzhler+=1;
                DatosDocumento dtstTotales3=new DatosDocumento();			//totales
                dtstTotales3.idXpath="4061";
                dtstTotales3.valor=vorlage.ValImp3;
                dtstTotales3.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotales3);

                DatosDocumento dtstTotalesWAEH3b=new DatosDocumento();		//*Waehrung
                dtstTotalesWAEH3b.idXpath="4070";
                dtstTotalesWAEH3b.valor=vorlage.Beleg.Währung.Kurzbez;
                dtstTotalesWAEH3b.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotalesWAEH3b);

                DatosDocumento dtstTotalesWAEH3bb=new DatosDocumento();		//Monto Pagar Gravado?
                dtstTotalesWAEH3bb.idXpath="4071";
                dtstTotalesWAEH3bb.valor=vorlage.User.Mandant.QStGwStBefreit?"true":"false";
                dtstTotalesWAEH3bb.indice=rngzhler.ToString();
                rechnunggesamt.Add(dtstTotalesWAEH3bb);

                foreach (Quellsteuerzuordnung steuerzuordnung in quellenstzls.Values)
                {
                    if(steuerzuordnung.QStArt.ID==SchlüsselArt.QuellensteuerGwSt.ID)
                    {
                        rngzhler+=1;
                        DatosDocumento dtstTotalesWAEH3007=new DatosDocumento();//*Basisbetrag
                        dtstTotalesWAEH3007.idXpath="4081";
                        dtstTotalesWAEH3007.valor=steuerzuordnung.BasisBetrag.ToString().Replace(",",".");
                        dtstTotalesWAEH3007.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH3007);

                        DatosDocumento dtstTotalesWAEH3008=new DatosDocumento();
                        dtstTotalesWAEH3008.idXpath="4090";
                        dtstTotalesWAEH3008.valor=vorlage.Beleg.Währung.Kurzbez;
                        dtstTotalesWAEH3008.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH3008);

                        DatosDocumento dtstTotalesWAEH3005=new DatosDocumento();//Cantidad con Impuestos Gravado
                        dtstTotalesWAEH3005.idXpath="4091";
                        dtstTotalesWAEH3005.valor=steuerzuordnung.Betrag.ToString().Replace(",",".");
                        dtstTotalesWAEH3005.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH3005);

                        DatosDocumento dtstTotalesWAEH3008c=new DatosDocumento();
                        dtstTotalesWAEH3008c.idXpath="4100";
                        dtstTotalesWAEH3008c.valor=vorlage.Beleg.Währung.Kurzbez;
                        dtstTotalesWAEH3008c.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH3008c);

                        DatosDocumento dtstTotalesWAEH3003=new DatosDocumento();//TasaImpuestoGravado
                        dtstTotalesWAEH3003.idXpath="4150";
                        dtstTotalesWAEH3003.valor=steuerzuordnung.QStGwSt.Steuersatz.ToString().Replace(",",".");
                        dtstTotalesWAEH3003.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH3003);

                        DatosDocumento dtstTotalesWAEH3004=new DatosDocumento();//IDImpuestoGravado
                        dtstTotalesWAEH3004.idXpath="4170";
                        dtstTotalesWAEH3004.valor="ReteIca";
                        dtstTotalesWAEH3004.indice=rngzhler.ToString();
                        rechnunggesamt.Add(dtstTotalesWAEH3004);
                    }
                }
            }

            // The document totals below carry no indice; the final loop sets it to "1" for them,
            // because their idXpath numbers are below 4420.
            rngzhler=0;
            
            // ValFac and ValTot are template strings; the net and gross totals between them are
            // formatted here from the document.
            DatosDocumento dtstTotales7=new DatosDocumento();				//totales
            dtstTotales7.idXpath="4321";
            dtstTotales7.valor=vorlage.ValFac;
            rechnunggesamt.Add(dtstTotales7);

            DatosDocumento dtstTotalesWAEH7=new DatosDocumento();			//*Waehrung
            dtstTotalesWAEH7.idXpath="4330";
            dtstTotalesWAEH7.valor=vorlage.Beleg.Währung.Kurzbez;
            rechnunggesamt.Add(dtstTotalesWAEH7);

            DatosDocumento dtstTotalesWAEH8=new DatosDocumento();			//Total Cantidad sin Impuestos
            dtstTotalesWAEH8.idXpath="4331";
            // Net total with the default ToString and the comma replaced, so its decimals follow
            // the stored value.
            dtstTotalesWAEH8.valor=vorlage.Beleg.NettoGesamtWert.ToString().Replace(",",".");
            rechnunggesamt.Add(dtstTotalesWAEH8);

            DatosDocumento dtstTotalesWAEH9=new DatosDocumento();
            dtstTotalesWAEH9.idXpath="4340";
            dtstTotalesWAEH9.valor=vorlage.Beleg.Währung.Kurzbez;
            rechnunggesamt.Add(dtstTotalesWAEH9);

            DatosDocumento dtstTotalesWAEH10=new DatosDocumento();			//Total Cantidad con Impuestos
            dtstTotalesWAEH10.idXpath="4341";
            // Gross total, formatted the same way as the net total.
            dtstTotalesWAEH10.valor=vorlage.Beleg.BruttoGesamtWert.ToString().Replace(",",".");
            rechnunggesamt.Add(dtstTotalesWAEH10);

            DatosDocumento dtstTotalesWAEH11=new DatosDocumento();
            dtstTotalesWAEH11.idXpath="4350";
            dtstTotalesWAEH11.valor=vorlage.Beleg.Währung.Kurzbez;
            rechnunggesamt.Add(dtstTotalesWAEH11);

            DatosDocumento dtstTotalesWAEH12=new DatosDocumento();			//4391
            dtstTotalesWAEH12.idXpath="4391";
            dtstTotalesWAEH12.valor=vorlage.ValTot;
            rechnunggesamt.Add(dtstTotalesWAEH12);

            DatosDocumento dtstTotalesWAEH13=new DatosDocumento();
            dtstTotalesWAEH13.idXpath="4400";
            dtstTotalesWAEH13.valor=vorlage.Beleg.Währung.Kurzbez;
            rechnunggesamt.Add(dtstTotalesWAEH13);
            
            // The counter advances only for article and text positions. Only these produce rows,
            // and both use the counter as the item number and as their
            // index.
            foreach(IPosition pos in vorlage.Beleg.Positionen)
            {
                if(pos is FolgeArtikelPosition || pos is ITextPosition) rngzhler++;
                
                // The first type test wins: a position that is both a FolgeArtikelPosition and an
                // ITextPosition is sent as an article. Any other kind of position adds no entries
                // and does not advance the counter.
                if(pos is FolgeArtikelPosition) // Artikel
                {
                    FolgeArtikelPosition fap=pos as FolgeArtikelPosition;

                    DatosDocumento dtstCantidades60=new DatosDocumento();		//Indice Item
                    dtstCantidades60.idXpath="4420";
                    // Item number and index are the same counter value, so the first article or
                    // text position is item 1 with index 1.
                    dtstCantidades60.valor=rngzhler.ToString();
                    dtstCantidades60.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades60);

                    DatosDocumento dtstCantidades80=new DatosDocumento();		//cantidad Ingreso
                    dtstCantidades80.idXpath="4421";
                    dtstCantidades80.valor=fap.Menge.ToString().Replace(",",".");
                    dtstCantidades80.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades80);

                    DatosDocumento dtstCantidades90=new DatosDocumento();		//Einheitencode
                    dtstCantidades90.idXpath="4422";
                    // The unit code is read through WaWiEinheit.Einheit, so a position without a
                    // unit throws a NullReferenceException here.
                    dtstCantidades90.valor=fap.WaWiEinheit.Einheit.CodeKolumbien;
                    dtstCantidades90.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades90);

                    DatosDocumento dtstCantidades99=new DatosDocumento();		//Total Cantidad
                    dtstCantidades99.idXpath="4440";
                    // Total price with default formatting; the 4620 entry sends GesamtPreisNetto
                    // separately.
                    dtstCantidades99.valor=fap.GesamtPreis.ToString().Replace(",",".");
                    dtstCantidades99.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades99);

                    DatosDocumento dtstCantidades100=new DatosDocumento();		//Waehrung
                    dtstCantidades100.idXpath="4441";
                    dtstCantidades100.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstCantidades100.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades100);

                    DatosDocumento dtstCantidades101=new DatosDocumento();		//Produkt Regalo?
                    dtstCantidades101.idXpath="4442";
                    // Marked as a gift when the total price is exactly 0; the 4602 flag below is
                    // always sent as "false" regardless.
                    dtstCantidades101.valor=fap.GesamtPreis==0m?"true":"false";
                    dtstCantidades101.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades101);

                    DatosDocumento dtstCantidades110=new DatosDocumento();		//Cantidad Impuestos MwSt
                    dtstCantidades110.idXpath="4600";
                    // The tax amount is sent twice, here rounded to two decimals and under 4622
                    // with the default ToString, so the two can differ in digits, e.g. 3,8 gives
                    // "3.80" here and "3.8" there.
                    dtstCantidades110.valor=fap.Steuerbetrag.ToString("f2").Replace(",",".");
                    dtstCantidades110.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades110);

                    DatosDocumento dtstCantidades120=new DatosDocumento();
                    dtstCantidades120.idXpath="4601";
                    dtstCantidades120.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstCantidades120.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades120);

                    DatosDocumento dtstCantidades130=new DatosDocumento();		//produkt Regalo?
                    dtstCantidades130.idXpath="4602";
                    dtstCantidades130.valor="false";
                    dtstCantidades130.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades130);

                    // st and et are read once and sent as the position's tax and net amounts
                    // below.
                    decimal st=fap.Steuerbetrag;
                    decimal et=fap.GesamtPreisNetto;
                    DatosDocumento dtstCantidades140Total=new DatosDocumento();	//Einheit Netto
                    dtstCantidades140Total.idXpath="4620";
                    dtstCantidades140Total.valor=et.ToString().Replace(",",".");
                    dtstCantidades140Total.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades140Total);

                    DatosDocumento dtstCantWAEHRUNG=new DatosDocumento();		//Waehrung
                    dtstCantWAEHRUNG.idXpath="4621";
                    dtstCantWAEHRUNG.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstCantWAEHRUNG.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantWAEHRUNG);

                    DatosDocumento dtstCantidades140=new DatosDocumento();		//Impuestos der Position
                    dtstCantidades140.idXpath="4622";
                    dtstCantidades140.valor=st.ToString().Replace(",",".");
                    dtstCantidades140.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades140);

                    DatosDocumento dtstCantWAEHRUNG2=new DatosDocumento();
                    dtstCantWAEHRUNG2.idXpath="4630";
                    dtstCantWAEHRUNG2.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstCantWAEHRUNG2.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantWAEHRUNG2);

                    DatosDocumento dtstCantidades150=new DatosDocumento();		//TasaIVA
                    dtstCantidades150.idXpath="4680";
                    // The rate comes from the position's own tax key and is formatted like the
                    // amounts.
                    dtstCantidades150.valor=fap.Steuerschlüssel.Steuersatz.ToString().Replace(",",".");
                    dtstCantidades150.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades150);

                    DatosDocumento dtstCantidades160=new DatosDocumento();		//IDIVA
                    dtstCantidades160.idXpath="4700";
                    dtstCantidades160.valor="IVA";
                    dtstCantidades160.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades160);

                    // The extended description starts empty, so a position without Artikel sends
                    // an empty text.
                    string text6="";
                    if(fap.Artikel!=null)
                    {
                        // Short and long descriptions are converted from RTF to plain text and
                        // appended directly, short first and without a separator.
                        string text3=Converter.ConvertRtfToText(fap.Artikel.BasisArtikel.KurzBeschreibung.DefaultText);
                        string text4=Converter.ConvertRtfToText(fap.Artikel.BasisArtikel.LangBeschreibung.DefaultText);

                        if(!String.IsNullOrEmpty(text3))
                        {
                            text6+=text3;
                        }

                        if(!String.IsNullOrEmpty(text4))
                        {
                            text6+=text4;
                        }
                        
                        string text9="";
                        
                        // Serial or batch text is added when SerienNrVerw or ChargenNrVerw is
                        // LagerPlusVerkauf on any document, or Verkauf on a document that
                        // IsVerkaufbeleg accepts.
                        if(fap.SerienNrVerwOhneArtikelLaden==WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf ||
                           fap.ChargenNrVerwOhneArtikelLaden==WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf ||
                           BelegTypen.IsVerkaufbeleg(vorlage.Beleg.BelegTyp)&&(fap.SerienNrVerwOhneArtikelLaden==WaWi.Artikel.Artikelstamm.SerienNrVerw.Verkauf ||
                                                                               fap.ChargenNrVerwOhneArtikelLaden==WaWi.Artikel.Artikelstamm.ChargenNrVerw.Verkauf))
							text9=BelegPositionenListView.Stringbauen(fap);
						
                        // The text from Stringbauen is appended after the descriptions, again
                        // without a separator.
                        if(!String.IsNullOrEmpty(text9))
                        {
                            text6+=text9;
                        }
                    }

                    DatosDocumento dtstItemDi=new DatosDocumento();				//Descripción Ampliada Item
                    dtstItemDi.idXpath="4850";
                    dtstItemDi.valor=text6;
                    dtstItemDi.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItemDi);

                    DatosDocumento dtstItem42=new DatosDocumento();				//Descuento Item (normalmente vacío)
                    dtstItem42.idXpath="4910";
                    // Sent as an empty string for every article position.
                    dtstItem42.valor="";
                    dtstItem42.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem42);

                    DatosDocumento dtstItem43=new DatosDocumento();				//Code de Item del cliente
                    dtstItem43.idXpath="5000";
                    dtstItem43.valor=fap.ArtikelNummer;
                    dtstItem43.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem43);

                    DatosDocumento dtstItem44=new DatosDocumento();				//Komma Preis
                    dtstItem44.idXpath="5170";
                    // Net unit price with default formatting and the comma replaced.
                    dtstItem44.valor=fap.EinzelPreisNetto.ToString().Replace(",",".");
                    dtstItem44.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem44);

                    DatosDocumento dtstItem45=new DatosDocumento();				//Waehrung
                    dtstItem45.idXpath="5180";
                    dtstItem45.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstItem45.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem45);

                    DatosDocumento dtstItem46=new DatosDocumento();				//Menge Pro Produkt
                    dtstItem46.idXpath="5190";
                    // This uses the default ToString with the comma replaced, like the other
                    // numbers in this item.
                    dtstItem46.valor=fap.EinheitUmrechnungsFaktorZurBerechnung.ToString().Replace(",",".");
                    dtstItem46.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem46);

                    DatosDocumento dtstItem47=new DatosDocumento();				//Code de Medida pro Produkt
                    dtstItem47.idXpath="5200";
                    // Same unit code as the 4422 entry of this position.
                    dtstItem47.valor=fap.WaWiEinheit.Einheit.CodeKolumbien;
                    dtstItem47.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem47);
                }
                else if(pos is ITextPosition)
                {
                    // Text positions send fixed placeholder values for quantity, unit, totals,
                    // item code and price, and their Text as the only real content; their index
                    // still follows the shared counter.
                    ITextPosition tp=pos as ITextPosition;

                    DatosDocumento dtstCantidades60=new DatosDocumento();		//Indice Item
                    dtstCantidades60.idXpath="4420";
                    dtstCantidades60.valor=rngzhler.ToString();
                    dtstCantidades60.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades60);

                    DatosDocumento dtstCantidades80=new DatosDocumento();		//cantidad Ingreso
                    dtstCantidades80.idXpath="4421";
                    dtstCantidades80.valor="0";
                    dtstCantidades80.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades80);

                    DatosDocumento dtstCantidades90=new DatosDocumento();		//Einheitencode
                    dtstCantidades90.idXpath="4422";
                    dtstCantidades90.valor="C6";
                    dtstCantidades90.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades90);

                    DatosDocumento dtstCantidades99=new DatosDocumento();		//Total Cantidad
                    dtstCantidades99.idXpath="4440";
                    dtstCantidades99.valor="0";
                    dtstCantidades99.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades99);

                    DatosDocumento dtstCantidades100=new DatosDocumento();		//Waehrung
                    dtstCantidades100.idXpath="4441";
                    dtstCantidades100.valor=vorlage.Beleg.Währung.Kurzbez;
                    dtstCantidades100.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstCantidades100);

                    DatosDocumento dtstItemDi=new DatosDocumento();				//Descripción Ampliada Item
                    dtstItemDi.idXpath="4850";
                    // Text is sent as given; unlike the article descriptions, no RTF conversion is
                    // applied here.
                    dtstItemDi.valor=tp.Text;
                    dtstItemDi.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItemDi);

                    DatosDocumento dtstItem43=new DatosDocumento();				//Code de Item del cliente
                    dtstItem43.idXpath="5000";
                    dtstItem43.valor="123";
                    dtstItem43.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem43);

                    DatosDocumento dtstItem44=new DatosDocumento();				//Komma Preis
                    dtstItem44.idXpath="5170";
                    // The price stays an empty string for text positions.
                    dtstItem44.valor="";
                    dtstItem44.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem44);

                    DatosDocumento dtstItem45=new DatosDocumento();				//Waehrung
                    dtstItem45.idXpath="5180";
                    // The 5180 entry carries "0" here, where article positions send the currency
                    // short name.
                    dtstItem45.valor="0";
                    dtstItem45.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem45);

                    DatosDocumento dtstItem46=new DatosDocumento();				//Menge Pro Produkt
                    dtstItem46.idXpath="5190";
                    dtstItem46.valor="1";
                    dtstItem46.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem46);

                    DatosDocumento dtstItem47=new DatosDocumento();				//Code de Medida pro Produkt
                    dtstItem47.idXpath="5200";
                    dtstItem47.valor="CG";
                    dtstItem47.indice=rngzhler.ToString();
                    rechnunggesamt.Add(dtstItem47);
                }
            }

            #region Hinzufügen des UBL Datenstamms
            // Runs after all entries exist, so every entry, item entries included, gets the same
            // document fields; entries added after this loop would lack them.
            foreach(DatosDocumento dd in rechnunggesamt)
            {
                dd.nitOfe=vorlage.NitFE;
                dd.numDoc=vorlage.NumFac;
                // The country comes from the document address, which can differ from the company's
                // country sent in the header.
                dd.paisDoc=vorlage.Beleg.Anschrift.LändercodeDPD;
                // Istrechnung picks "ZFAC", otherwise "ZCRE", for every entry alike.
                dd.tipoDoc=vorlage.Istrechnung?"ZFAC":"ZCRE";
                
                // Entries below idXpath 4420 (header, parties, tax and document totals) whose
                // index is not positive get "1"; a null indice converts to 0 and so also becomes
                // "1". Example: the 4321 total has no indice and becomes "1", while a 4081
                // subentry with "3" keeps it, and item entries from 4420 up keep their counters.
                // Every idXpath must parse as an integer, otherwise Convert throws a
                // FormatException.
                if(Convert.ToInt32(dd.idXpath)<4420 && Convert.ToInt32(dd.indice)<1)
                    dd.indice="1";
            }
            #endregion
        }
    }
}
