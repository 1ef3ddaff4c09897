/*
 * Builds a recipient record for an action or document from either a person object or a picker
 * control, holding the recipient's key, type, address ID, display name, e-mail and chosen contact
 * person. The IPerson constructor dispatches on the exact runtime type. For customers and
 * suppliers without their own e-mail, GetAnsprechpartnerEmail falls back to a contact person and
 * also overwrites the name and contact fields. The picker constructor reads the same fields from
 * the picker that matches the given recipient type, and ToString combines name and type.
 */
using WindowsControlLibrary.Base;
using System;
using DatabaseLibrary;
using WindowsControlLibrary;
using KundenModul;
using LieferantenModul;
using PersonalModul;
using FiBuModul;
using GeschäftspartnerModul;

namespace AktionenModul
{
	public class KontaktObjekt : IKontaktObjekt
	{
		#region Felder

		private empfängerTyp typEmpfänger;
		private dokumentTyp typDokument;
		/// <summary>
		/// Every ID starts at -1 and keeps it when no branch fills it. For example, contact-person
		/// and staff recipients never get an ansprechpartnerID, and a customer without contact
		/// persons keeps -1.
		/// </summary>
		private int empfängerPrimaryKey			= -1;
		private int kontaktID					= -1;
		private int postbuchID					= -1;
		private int ansprechpartnerID			= -1;
		private int anschriftID					= -1;
		private int belegID						= -1;

		private string email					= string.Empty;
		private string vollName					= string.Empty;
		private string ansprechpartnerVollName	= string.Empty;

		#endregion Felder


		#region Konstruktoren

		/// <summary>
		/// Any object that is not an IPerson leaves every field at its default, and typ is then
		/// ignored as well.
		/// </summary>
		public KontaktObjekt(object empfänger, dokumentTyp typ)
		{
			if(empfänger is Fenvito.Personen.IPerson)
				this.ErzeugeObjektAusIPerson(empfänger, typ);
		}

		/// <summary>
		/// Only BasePicker instances are read; anything else leaves all defaults and ignores both
		/// type arguments.
		/// </summary>
		public KontaktObjekt(object empfänger, empfängerTyp typEmpfänger, dokumentTyp typDokument)
		{
			if (empfänger is BasePicker)
				this.ErzeugeObjektAusBasePicker(empfänger, typEmpfänger, typDokument);
		}

		public KontaktObjekt()
		{
		}

		#endregion Konstruktoren


		#region Eigenschaften

		public dokumentTyp DokumentTyp
		{
			get { return this.typDokument; }
			set { this.typDokument = value; }
		}

		public empfängerTyp EmpfängerTyp
		{
			get { return this.typEmpfänger; }
			set { this.typEmpfänger = value; }
		}

		public string EMail
		{
			get { return this.email; }
			set { this.email = value; }
		}

		public string VollName
		{
			get { return this.vollName; }
			set { this.vollName = value; }
		}

		public string AnsprechpartnerVollName
		{
			get { return this.ansprechpartnerVollName; }
			set { this.ansprechpartnerVollName = value; }
		}

		public int AnschriftID
		{
			get { return this.anschriftID; }
			set { this.anschriftID = value; }
		}

		public int AnsprechpartnerID
		{
			get { return this.ansprechpartnerID; }
			set { this.ansprechpartnerID = value; }
		}

		public int KontaktID
		{
			get { return this.kontaktID; }
			set { this.kontaktID = value; }
		}

		public int PostbuchID
		{
			get { return this.postbuchID; }
			set { this.postbuchID = value; }
		}

		public int EmpfängerPrimaryKey
		{
			get { return this.empfängerPrimaryKey; }
			set { this.empfängerPrimaryKey = value; }
		}

		public int BelegID
		{
			get { return this.belegID; }
			set { this.belegID = value; }
		}

		#endregion Eigenschaften


		#region Methoden

		/// <summary>
		/// The name is taken from Kontaktdaten before the type dispatch. Comparing GetType() with
		/// typeof requires the exact class, so an instance of a derived class matches no branch and
		/// keeps only name and document type.
		/// </summary>
		private void ErzeugeObjektAusIPerson(object empfänger, dokumentTyp typ)
		{
			this.typDokument = typ;

			this.vollName = ((Fenvito.Personen.IPerson)empfänger).Kontaktdaten.VollName;

			if (empfänger.GetType() == typeof(Kunden))
			{
				Kunden k = empfänger as Kunden;

				if (k == null)
					return;

				this.empfängerPrimaryKey = k.ID;
				this.typEmpfänger = empfängerTyp.Kunde;
				this.anschriftID = k.Anschrift.ID;

				// The first contact person becomes the default contact, and the e-mail fallback
				// below may replace it. Example: contact persons [A without e-mail, B with e-mail]
				// and no customer e-mail end with ansprechpartnerID, vollName and
				// ansprechpartnerVollName all taken from B.
				if (k.Ansprechpartner.Count > 0)
				{
					this.ansprechpartnerID = k.Ansprechpartner[0].ID;
					this.ansprechpartnerVollName = k.Ansprechpartner[0].VollName;
				}

				if (!string.IsNullOrEmpty(k.Email))
					this.email = k.Email;
				else
					this.email = GetAnsprechpartnerEmail(k, this.typEmpfänger);
			}
			else if (empfänger.GetType() == typeof(Lieferant))
			{
				Lieferant l = empfänger as Lieferant;

				if(l==null)
					return;

				this.empfängerPrimaryKey = l.ID;
				this.typEmpfänger = empfängerTyp.Lieferant;
				this.anschriftID = l.Anschrift.ID;

				if (l.Ansprechpartner.Count > 0)
				{
					this.ansprechpartnerID = l.Ansprechpartner[0].ID;
					this.ansprechpartnerVollName = l.Ansprechpartner[0].VollName;
				}

				if (!string.IsNullOrEmpty(l.Email))
					this.email = l.Email;
				else
					this.email = GetAnsprechpartnerEmail(l, this.typEmpfänger);

			}
			else if (empfänger.GetType() == typeof(Ansprechpartner))
			{
				Ansprechpartner a = empfänger as Ansprechpartner;

				if (a == null)
					return;

				// Here the contact person is the recipient itself, so its own ID is the primary
				// key and ansprechpartnerID stays -1.
				this.empfängerPrimaryKey = a.ID;
				this.typEmpfänger = empfängerTyp.Ansprechpartner;
				this.anschriftID = a.Anschrift.ID;

				if (!string.IsNullOrEmpty(a.EMail))
					this.email = a.EMail;
				else
					return;
			}
			else if (empfänger.GetType() == typeof(Personal))
			{
				Personal p = empfänger as Personal;

				if (p == null)
					return;

				this.empfängerPrimaryKey = p.ID;
				this.typEmpfänger = empfängerTyp.Personal;
				this.anschriftID = p.Anschrift.ID;

				if (!string.IsNullOrEmpty(p.Email))
					this.email = p.Email;
				else
					return;
			}
			else if (empfänger.GetType() == typeof(Leiharbeiter))
			{
				Leiharbeiter l = empfänger as Leiharbeiter;

				if (l == null)
					return;

				this.empfängerPrimaryKey = l.ID;
				this.typEmpfänger = empfängerTyp.Leiharbeiter;
				this.anschriftID = l.Anschrift.ID;

				if (!string.IsNullOrEmpty(l.Email))
					this.email = l.Email;
			}
		}

		/// <summary>
		/// Customers and suppliers need a GeschäftspartnerPicker with a partner selected; otherwise
		/// the cast throws InvalidCastException, or an ArgumentException with a translated prompt
		/// is thrown. A selected contact person takes precedence: its e-mail is used as it is, even
		/// if empty, and vollName equals ansprechpartnerVollName. Recipient type Ansprechpartner
		/// matches no branch and sets only the document type.
		/// </summary>
		private void ErzeugeObjektAusBasePicker(object empfänger, empfängerTyp typE, dokumentTyp typD)
		{
			this.DokumentTyp = typD;
			GeschäftspartnerPicker gep;

			if (typE == empfängerTyp.Kunde || typE == empfängerTyp.Lieferant)
			{
				gep = (GeschäftspartnerPicker)empfänger;

				if (gep.Geschäftspartner != null)
				{
					this.empfängerPrimaryKey = gep.Geschäftspartner.ID;
					
					if (typE == empfängerTyp.Kunde)
						this.typEmpfänger = empfängerTyp.Kunde;
					else
						this.typEmpfänger = empfängerTyp.Lieferant;

					this.anschriftID = gep.Geschäftspartner.Kontaktdaten.Anschrift.ID;

					if (gep.Ansprechpartner != null)
					{
						this.email = gep.Ansprechpartner.EMail;
						this.ansprechpartnerID = gep.Ansprechpartner.ID;
						this.vollName = this.ansprechpartnerVollName = gep.Ansprechpartner.VollName;
					}
					else
					{
						this.vollName = gep.Geschäftspartner.Kontaktdaten.VollName;
						this.email = gep.Geschäftspartner.Email;
					}
				}
				else
					throw new System.ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie einen Geschäftspartner an."));
			}
			else if (typE == empfängerTyp.Leiharbeiter)
			{
				// A picker that does not implement the interface for typE throws
				// InvalidCastException.
				ILeiharbeiterPicker lep = (ILeiharbeiterPicker)empfänger;

				this.empfängerPrimaryKey	= lep.LeihArbID;
				this.email					= lep.Email;
				this.vollName				= lep.VollerName;
				this.typEmpfänger			= empfängerTyp.Leiharbeiter;
				this.anschriftID			= lep.Anschrift.ID;
			}
			else if (typE == empfängerTyp.Personal)
			{
				IPersonalPicker pp			= (IPersonalPicker)empfänger;

				this.empfängerPrimaryKey	= pp.PersID;
				this.email					= pp.Email;
				this.vollName				= pp.VollerName;
				this.typEmpfänger			= empfängerTyp.Personal;
				this.anschriftID			= pp.Anschrift.ID;
			}
		}

		/// <summary>
		/// Scans contact persons in list order and returns the first non-empty e-mail. As a side
		/// effect it sets vollName and both contact fields to that person, so ToString then shows
		/// the contact's name. If nothing matches, or typ is neither Kunde nor Lieferant, it
		/// returns an empty string and changes nothing; o must match typ for the cast.
		/// </summary>
		private string GetAnsprechpartnerEmail(object o, empfängerTyp typ)
		{
			if (typ == empfängerTyp.Kunde)
			{
				Kunden k = (Kunden)o;

				for (int i = 0; i < k.Ansprechpartner.Count; i++)
				{
					if (!string.IsNullOrEmpty(k.Ansprechpartner[i].EMail))
					{
						this.vollName = k.Ansprechpartner[i].VollName;
						this.ansprechpartnerID = k.Ansprechpartner[i].ID;
						this.ansprechpartnerVollName = k.Ansprechpartner[i].VollName;
						return k.Ansprechpartner[i].EMail;
					}
				}
			}
			else if (typ == empfängerTyp.Lieferant)
			{
				Lieferant l = (Lieferant)o;

				for (int i = 0; i < l.Ansprechpartner.Count; i++)
				{
					if (!string.IsNullOrEmpty(l.Ansprechpartner[i].EMail))
					{
						this.VollName = l.Ansprechpartner[i].VollName;
						this.ansprechpartnerID = l.Ansprechpartner[i].ID;
						this.ansprechpartnerVollName = l.Ansprechpartner[i].VollName;
						return l.Ansprechpartner[i].EMail;
					}
				}
			}

			return string.Empty;
		}

		public override string ToString()
		{
			// Example: vollName "X" and type Lieferant give "X (Lieferant)".
			return this.vollName + " (" + this.typEmpfänger.ToString() + ")";
		}

		#endregion Methoden
	}
}
