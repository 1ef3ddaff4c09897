/*
 * Gathers what is needed to address one contact, from either a business object implementing
 * IPerson or a picker control. It holds the recipient type, document type, record IDs, display
 * name and e-mail. The two filling constructors dispatch on the runtime type of the passed object.
 * Anything that does not match leaves every ID at -1, the strings empty and the two type fields at
 * their defaults. For customers and suppliers without their own e-mail, GetAnsprechpartnerEmail
 * searches the contact persons and also changes the name and contact person fields.
 */
using WaWi.Geschäftspartner;
using System;
using WindowsControlLibrary.Base;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;
using WindowsControlLibrary;
using PersonalModul;
using PersonalModul.Leiharbeiter;
using static WindowsControlLibrary.Globalization.Sprachtools;

namespace WaWi.Aktionen
{
	public class KontaktObjekt: IKontaktObjekt
    {
        #region private fields

		private empfängerTyp typEmpfänger;
        private dokumentTyp typDokument;

		// Der Primary Key vom Empfänger (Kunden, Lieferant, Personal oder Leiharbeiter)
		private int belegID = -1,
                   kontaktID = -1,
                   postbuchID = -1,
                   anschriftID = -1,
                   ansprechpartnerID = -1,
			       empfängerPrimaryKey = -1;

        /// <summary>
        /// The integer IDs above start at -1, meaning not set. The constructors fill only the IDs
        /// that apply to the given recipient, while BelegID, KontaktID and PostbuchID are set only
        /// through their properties.
        /// </summary>
        private String email = string.Empty, vollName = string.Empty, ansprechpartnerVollName = string.Empty;

        private bool anhangSpeichern = false;

        #endregion

        #region constructors
        /// <summary>
        /// Erzeugt für den betreffenden Empfänger ein generisches KontaktObjekt je nachdem in welcher Klasse der Konstruktor verwendet wird
        /// </summary>
        /// <param name="empfänger"></param>
        /// <param name="typ"></param>
        public KontaktObjekt(object empfänger, dokumentTyp typ)
        {
            // Only IPerson objects are handled. For any other object even the document type stays
            // unset.
            if (empfänger is IPerson)
            {
                ErzeugeObjektAusIPerson(empfänger, typ);
                return;
            }
        }

            /// <summary>
            /// Erzeugt für den betreffenden Empfänger ein generisches KontaktObjekt je nachdem in welcher Klasse der Konstruktor verwendet wird
            /// </summary>
        /// <param name="empfänger"></param>
        /// <param name="typEmpfänger"></param>
        /// <param name="typDokument"></param>
        public KontaktObjekt(object empfänger, empfängerTyp typEmpfänger, dokumentTyp typDokument)
        {
            // Only BasePicker objects are handled. For anything else neither type field nor any ID
            // is set.
            if (empfänger is BasePicker)
            {
                ErzeugeObjektAusBasePicker(empfänger, typEmpfänger, typDokument);
                return;
            }
        }

        /// <summary>
        /// Leaves all fields at their defaults, to be filled through the properties.
        /// </summary>
        public KontaktObjekt()
        {
        }
        #endregion

        #region public properties
        /// <summary>
        /// Absender- oder Empfängerkennnung
        /// </summary>
		public dokumentTyp DokumentTyp
		{
			get { return typDokument; }
			set { typDokument = value; }
		}

        /// <summary>
        /// Absender- oder Empfängerkennung
        /// </summary>
		public empfängerTyp EmpfängerTyp
		{
			get { return typEmpfänger; }
            set { typEmpfänger = value; }
		}

        /// <summary>
        /// Email-Kontakt (Ausgang oder Eingang, je nach Sender/Empfänger)
        /// </summary>
		public string EMail
		{
			get { return email; }
			set { email = value; }
		}

        /// <summary>
        /// Voller Name des Ansprechpartners
        /// Für Personalobjekte, Leiharbeiter und Ansprechpartner gleich VollerName
        /// </summary>
        public string VollName
		{
			get { return vollName; }
			set { vollName = value; }
		}

        /// <summary>
        /// Voller Name des Ansprechpartners für Person- und Firmenobjekte (während bei VollName der Firmenname steht)
        /// Sonst gleich VollerName
        /// </summary>
        public string AnsprechpartnerVollName
		{
			get { return ansprechpartnerVollName; }
			set { ansprechpartnerVollName = value; }
		}

        /// <summary>
        /// Postanschrift des Senders/Empfaengers
        /// </summary>
		public int AnschriftID
		{
			get { return anschriftID; }
		    set { anschriftID = value; }
		}

        /// <summary>
        /// Ansprechpartnerkennung
        /// </summary>
		public int AnsprechpartnerID
		{
			get { return ansprechpartnerID; }
		    set { ansprechpartnerID = value; }
		}

        /// <summary>
        /// Die KontaktID des zugehörigen Kontakteintrages in der Tabelle Registratur_Kontaktliste
        /// </summary>
		public int KontaktID
		{
			get { return kontaktID; }
            set { kontaktID = value; }
		}

        /// <summary>
        /// Die PostbuchID des zugehörigen Kontakteintrages in der Tabelle Postbuch
        /// </summary>
		public int PostbuchID
		{
			get { return postbuchID; }
		    set { postbuchID = value; }
		}

        /// <summary>
        /// Primary Key des Kunden/Lieferanten/Personal/Leiharbeiter
        /// </summary>
		public int EmpfängerPrimaryKey
		{
			get { return empfängerPrimaryKey; }
            set { empfängerPrimaryKey = value; }
		}

        /// <summary>
        /// Primary Key des Kontakteintrages in der Tabelle Registratur_Belegliste
        /// </summary>
		public int BelegID
		{
			get { return belegID; }
		    set { belegID = value; }
		}

        #region nur für Speicherung nach Registratur_Belegliste: Flag für Belegdatei-Upload
        /// <summary>
        /// Flag für Datei-Upload
        /// </summary>
        public bool AnhangSpeichern
        {
            get { return anhangSpeichern; }
            set { anhangSpeichern = value; }
        }
        #endregion
        #endregion

        #region private methods
        /// <summary>
        /// Exert Objektfunktionalität bei Verwendung von IPerson-Objekten
        /// </summary>
        /// <param name="empfänger">Object</param>
        /// <param name="typ">dokumentTyp</param>
        private void ErzeugeObjektAusIPerson(object empfänger, dokumentTyp typ)
        {
            // Every IPerson supplies the document type and full name before the branches run. The
            // branches compare the exact runtime type, so a subclass of one of these types matches
            // none of them and only those two fields are set.
            typDokument = typ;
            vollName = ((IPerson)empfänger).Kontaktdaten.VollName;

            if (empfänger.GetType() == typeof(Kunden))
            {
                Kunden k = empfänger as Kunden;

                if (k == null)
                    return;

                empfängerPrimaryKey = k.ID;
                typEmpfänger = empfängerTyp.Kunde;

                anschriftID = k.Anschrift.ID;

                // The first contact person, if any, becomes the default contact. The e-mail
                // fallback below may replace it.
                if (k.Ansprechpartner.Count > 0)
                {
                    ansprechpartnerID = k.Ansprechpartner[0].ID;
                    ansprechpartnerVollName = k.Ansprechpartner[0].VollName;
                }

                // Without a direct e-mail, the first contact person that has one is used, and
                // VollName and the Ansprechpartner are switched to that person. If none has one,
                // the e-mail is empty.
                email = String.IsNullOrEmpty(k.Email) ? GetAnsprechpartnerEmail(k, typEmpfänger) : k.Email;
            }
            else if (empfänger.GetType() == typeof(Lieferant))
            {
                Lieferant l = empfänger as Lieferant;

                if (l == null)
                    return;

                empfängerPrimaryKey = l.ID;
                typEmpfänger = empfängerTyp.Lieferant;
                anschriftID = l.Anschrift.ID;

                if (l.Ansprechpartner.Count > 0)
                {
                    ansprechpartnerID = l.Ansprechpartner[0].ID;
                    ansprechpartnerVollName = l.Ansprechpartner[0].VollName;
                }

                email = String.IsNullOrEmpty(l.Email) ? GetAnsprechpartnerEmail(l, typEmpfänger) : l.Email;
            }
            else if (empfänger.GetType() == typeof(WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner))
            {
                WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner a = empfänger as WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;

                if (a == null)
                    return;

                // A contact person linked to a customer or supplier is recorded under that
                // company: the company's ID becomes the primary key and the person fills the
                // contact fields. Without a company, or with type Kein, the person's own ID is the
                // key and the type is Kein.
                WaWi.Geschäftspartner.Geschäftspartner gp = a.Firma;
                if (gp != null && gp.Typ != FiBuModul.Base.GeschäftspartnerTyp.Kein)
                {
                    // Ansprechpartnerverknüpfung
                    empfängerPrimaryKey = gp.ID;
                    // Every company type other than Kunde maps to Lieferant; Kein was excluded
                    // above.
                    typEmpfänger = gp.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde ?
                        empfängerTyp.Kunde :
                        empfängerTyp.Lieferant;

                    AnsprechpartnerID = a.ID;
                    AnsprechpartnerVollName = a.VollName;
                }
                else
                {
                    empfängerPrimaryKey = a.ID;
                    typEmpfänger = empfängerTyp.Kein;
                }
                // The address always comes from the contact person, even when the key is the
                // company's.
                anschriftID = a.Anschrift.ID;

                // Unlike customers and suppliers, contact persons, staff and temporary workers get
                // no fallback, so their e-mail stays empty when they have none.
                if (!String.IsNullOrEmpty(a.EMail))
                    email = a.EMail;
            }
            else if (empfänger.GetType() == typeof(Personal))
            {
                Personal persönlich = empfänger as Personal;

                if (persönlich == null)
                    return;

                empfängerPrimaryKey = persönlich.ID;
                typEmpfänger = empfängerTyp.Personal;
                anschriftID = persönlich.Anschrift.ID;

                if (!String.IsNullOrEmpty(persönlich.Email))
                    email = persönlich.Email;
            }
            else if (empfänger.GetType() == typeof(Leiharbeiter))
            {
                Leiharbeiter leiharbeiter = empfänger as Leiharbeiter;

                if (leiharbeiter == null)
                    return;

                empfängerPrimaryKey = leiharbeiter.ID;
                typEmpfänger = empfängerTyp.Leiharbeiter;
                anschriftID = leiharbeiter.Anschrift.ID;

                if (!String.IsNullOrEmpty(leiharbeiter.Email))
                    email = leiharbeiter.Email;
            }
        }

        /// <summary>
        /// Exert Objektfunktionalität bei Verwendung von GeschäftspartnerPickern (Kunde/Lieferant), LeiharbeiterPickern und PersonalPickern
        /// </summary>
        /// <param name="empfänger">Object</param>
        /// <param name="typE">empfängerTyp</param>
        /// <param name="typD">dokumentTyp</param>
        private void ErzeugeObjektAusBasePicker(object empfänger, empfängerTyp typE, dokumentTyp typD)
		{
			// The branch is chosen by typE, not by the object's type. The casts throw
			// InvalidCastException when the picker does not implement the expected type, and any
			// other typE sets only the document type.
			DokumentTyp = typD;

            if (typE == empfängerTyp.Kunde || typE == empfängerTyp.Lieferant)
            {
                GeschäftspartnerPicker gp = (GeschäftspartnerPicker)empfänger;

                // A customer or supplier picker without a selected partner throws an
                // ArgumentException with a translated message, which reaches the caller.
                if (gp.Geschäftspartner != null)
                {
                    empfängerPrimaryKey = gp.Geschäftspartner.ID;
                    // typE is already Kunde or Lieferant here, so this stores the same value.
                    typEmpfänger = (typE == empfängerTyp.Kunde) ? empfängerTyp.Kunde : empfängerTyp.Lieferant;
                    anschriftID = gp.Geschäftspartner.Kontaktdaten.Anschrift.ID;

                    // With a contact person chosen, name, e-mail and contact fields all come from
                    // that person, so VollName and AnsprechpartnerVollName are equal. Otherwise
                    // the company's name and e-mail are used and no contact person is recorded.
                    if (gp.Ansprechpartner != null)
                    {
                        EMail = gp.Ansprechpartner.EMail;
                        AnsprechpartnerID = gp.Ansprechpartner.ID;
                        vollName = ansprechpartnerVollName = gp.Ansprechpartner.VollName;
                    }
                    else
                    {
                        vollName = gp.Geschäftspartner.Kontaktdaten.VollName;
                        EMail = gp.Geschäftspartner.Email;
                    }
                }
                else
                    throw new ArgumentException(Translate("Bitte geben Sie einen Geschäftspartner an."));
            }
            else if (typE == empfängerTyp.Leiharbeiter)
            {
                // Temporary workers and staff take key, e-mail, name and address straight from the
                // picker interfaces. No contact person fields are set.
                ILeiharbeiterPicker leiharbeiterpicker = (ILeiharbeiterPicker)empfänger;

                empfängerPrimaryKey = leiharbeiterpicker.LeihArbID;
                EMail = leiharbeiterpicker.Email;
                vollName = leiharbeiterpicker.VollerName;
                typEmpfänger = empfängerTyp.Leiharbeiter;
                anschriftID = leiharbeiterpicker.Anschrift.ID;
            }
            else if (typE == empfängerTyp.Personal)
            {
                IPersonalPicker personalpicker = (IPersonalPicker)empfänger;

                empfängerPrimaryKey = personalpicker.PersID;
                EMail = personalpicker.Email;
                vollName = personalpicker.VollerName;
                typEmpfänger = empfängerTyp.Personal;
                anschriftID = personalpicker.Anschrift.ID;
            }
        }


        /// <summary>
        /// Funktion sucht wenn keine Mailadresse vorhanden ist nach einem geeigneten Ersatz aus entweder
        /// Kunden   oder   Lieferant
        /// </summary>
        /// <param name="o">Kundenobjekt/Lieferantenobjekt</param>
        /// <param name="typ">empfängerTyp.Kunde/empfängerTyp.Lieferant</param>
        /// <returns>String mit eMailadresse</returns>
        private string GetAnsprechpartnerEmail(object o, empfängerTyp typ)
        {
            // Returns the e-mail of the first contact person, in list order, that has one, and
            // sets vollName, ansprechpartnerID and ansprechpartnerVollName to that person.
            // Example: a customer has contacts A without e-mail and B with one. The result is B's
            // address, and the name and contact fields switch from A, set earlier, to B. With none
            // found, or a typ other than Kunde or Lieferant, it returns an empty string and
            // changes nothing.
            if (typ == empfängerTyp.Kunde)
            {
                Kunden k = (Kunden)o;
                for (int i = 0; i < k.Ansprechpartner.Count; i++)
                    if (!String.IsNullOrEmpty(k.Ansprechpartner[i].EMail))
                    {
                        vollName = k.Ansprechpartner[i].VollName;
                        ansprechpartnerID = k.Ansprechpartner[i].ID;
                        ansprechpartnerVollName = k.Ansprechpartner[i].VollName;
                        return k.Ansprechpartner[i].EMail;
                    }
            }
            if (typ == empfängerTyp.Lieferant)
            {
                Lieferant l = (Lieferant)o;

                for (int i = 0; i < l.Ansprechpartner.Count; i++)
                    if (!String.IsNullOrEmpty(l.Ansprechpartner[i].EMail))
                    {
                        VollName = l.Ansprechpartner[i].VollName;
                        ansprechpartnerID = l.Ansprechpartner[i].ID;
                        ansprechpartnerVollName = l.Ansprechpartner[i].VollName;
                        return l.Ansprechpartner[i].EMail;
                    }
            }
            return "";
        }
        #endregion

        #region public override method
        public override string ToString()
        {
            // Yields the name followed by the recipient type's enum name in parentheses. For an
            // object never filled, the name part is empty.
            return vollName + " (" + this.typEmpfänger.ToString() + ")";
        }
        #endregion
    }
}
