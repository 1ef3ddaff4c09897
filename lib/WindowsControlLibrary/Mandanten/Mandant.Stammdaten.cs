using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Der Teil des Mandanten, der Stammdaten anderer Bereiche liefert (Anschrift, Bankverbindungen,
	/// Steuerarten).
	/// </summary>
	public partial class Mandant
	{
		private Anschrift anschrift;
		private Bankverbindungen bankverbindungen;

		partial void StammdatenVerwerfen()
		{
			anschrift = null;
			bankverbindungen = null;
		}

		partial void StammdatenÜbernehmen()
		{
			if (anschrift != null && anschrift.ID > 0)
				anschriftID = anschrift.ID;
			if (bankverbindungen != null)
				bankverbindungenID = bankverbindungen.ID;
		}

		public Anschrift Anschrift
		{
			get
			{
				if (anschrift == null)
					anschrift = new Anschrift(anschriftID);
				return anschrift;
			}
			set { anschrift = value; }
		}

		public Bankverbindungen Bankverbindungen
		{
			get
			{
				if (bankverbindungen == null && bankverbindungenID > 0)
					bankverbindungen = new Bankverbindungen(User.Current, bankverbindungenID);
				return bankverbindungen;
			}
			set { bankverbindungen = value; }
		}

		public Steuerregelung Steuerregelung
		{
			get { return Steuerregelung.GetByID(eSteuerregelung); }
		}

		public SteuerzahlerTyp SteuerzahlerTyp
		{
			get { return SteuerzahlerTyp.GetByID(eSteuerzahlerTyp); }
		}

		public UmsatzsteuerIDArt UStIDArt
		{
			get { return UmsatzsteuerIDArt.GetByID(eUStIDArt); }
		}
	}
}
