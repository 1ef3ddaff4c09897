/*
 * Builds a collective outgoing invoice for one customer from one or more delivery notes. The
 * invoice comes either from a supplied document controller or from the static factory. Each call
 * to Überführung copies the not-yet-invoiced quantity of every delivery-note position into the
 * invoice. A failed transfer sets a flag that stops this call, and every later call then does
 * nothing. Saving and leaving edit mode are separate calls on the wrapped invoice.
 */
namespace WaWi.Belege.Belegautomation
{
	using System;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary.Belege;
	using WindowsControlLibrary.Benutzerverwaltung;

	internal class Sammelrechnung
	{
		private Interfaces.IBeleg ausgangsrechnung;
		private bool überführungFehlerhaft;

		private Sammelrechnung(Base.BelegController Belegcontroller)
		{
			if (Belegcontroller == null)
			{
				ausgangsrechnung =
					Base.BelegController.BelegErzeugen(BelegTyp.Ausgangsrechnung);
			}
			else
			{
				ausgangsrechnung =
					Belegcontroller.Erzeuge_Beleg(BelegTyp.Ausgangsrechnung);
			}
		}


		public  Sammelrechnung(Geschäftspartner.Geschäftspartner Kunde, Belege.Base.BelegController Contoller) : this(Contoller)
		{
			ausgangsrechnung.Geschäftspartner = Kunde;
			// The contact person is chosen automatically for the new invoice's type and this
			// customer.
			ausgangsrechnung.Ansprechpartner =
				Base.Belege.AnspVorauswahl(ausgangsrechnung.BelegTyp, Kunde, true);
		}

		public Interfaces.IBeleg Ausgangsrechnung
		{
			get { return ausgangsrechnung; }
		}

		public bool ÜberführungFehlerhaft
		{
			get
			{
				return überführungFehlerhaft;
			}
			set { überführungFehlerhaft = value; }
		}

		public string Rechnungnummer
		{
			get { return ausgangsrechnung.BelegNummer.ToString(); }
		}

		public void LeaveEditmode()
		{
			((ILockableDatensatz)ausgangsrechnung).LeaveEditmode();
		}

		public void Speichern()
		{
			((IDatensatz)ausgangsrechnung).Save();
		}

		public void Überführung(Int32 BelegLSID)
		{
			if(!überführungFehlerhaft)
			{
			decimal Mengen = 0;
			Interfaces.IBeleg Lieferschein;
			try
			{
				Lieferschein = Belege.Base.BelegController.BelegLaden(BelegLSID);
			}
			catch(Exception e)
			{
				// Only the message of the load failure is kept in the new exception.
				throw new ApplicationException(e.Message);
			}

			foreach (Interfaces.IArtikelPosition Position in Lieferschein.ArtikelPositionen)
			{
				Mengen=0;
				decimal InRechnung = 0;
				// If several rows match, the values of the last row read are used.
				using (IDataReaderEx lreader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fpMenge,fpInRechnung FROM einkaufartikelpositionen WHERE EinkaufArtikelPositionenID="+Position.ID, new Parameter[0]))
				{
					while(lreader.Read())
					{
						Mengen = lreader.GetDecimal(0);
						InRechnung= lreader.GetDecimal(1);
					}
				}
				if (Mengen != 0)
				{
					if (InRechnung != 0)
					{
						// The remaining amount is the open quantity. For example, fpMenge 10 and
						// fpInRechnung 4 transfer 6, while 10 and 10 give 0, and the position is
						// skipped.
						Mengen = Mengen - InRechnung;
					}
					try
					{
						if(Mengen != 0)
						{
							this.Ausgangsrechnung.ArtikelPositionsÜberführung(Position, Mengen);
                        }
					}
					catch
					{
						// Positions transferred before the failure stay on the invoice, and the
						// rest of this delivery note is not processed.
						überführungFehlerhaft = true;
						return;
					}

				}
			}
			}
		}
	}
}
