using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Stammdaten.Kontaktadressen
{
	/// <summary>
	/// My Avenue > MyAdress: die Kontaktadressen (Tabelle kontaktadressen), die der angemeldete Benutzer sieht: seine
	/// eigenen und die nicht privaten der anderen; Name, Firma, Anschrift, Telefon, E-Mail und Notizen über die
	/// Datenklasse Kontaktadressen.
	/// </summary>
	public class KontaktadressenFormular : StammdatenListe
	{
		private readonly TextBox tbName;
		private readonly TextBox tbVorname;
		private readonly TextBox tbFirma;
		private readonly TextBox tbStraße;
		private readonly TextBox tbPlz;
		private readonly TextBox tbOrt;
		private readonly TextBox tbTelefon;
		private readonly TextBox tbEmail;
		private readonly CheckBox cbPrivat;
		private readonly TextBox tbNotizen;

		public KontaktadressenFormular() : base("Kontaktadressen", "Name", "Vorname", "Firma")
		{
			tbName = Feld("Name", new TextBox());
			tbVorname = Feld("Vorname", new TextBox());
			tbFirma = Feld("Firma", new TextBox());
			tbStraße = Feld("Straße", new TextBox());
			tbPlz = Feld("PLZ", new TextBox());
			tbOrt = Feld("Ort", new TextBox());
			tbTelefon = Feld("Telefon", new TextBox());
			tbEmail = Feld("E-Mail", new TextBox());
			cbPrivat = Feld("Privat", new CheckBox());
			tbNotizen = Feld("Notizen", new TextBox { Multiline = true, Height = 60 });
			Laden();
		}

		protected override IList Zeilen()
		{
			return dbConn.getmore("SELECT KontakteID,aName,aVorname,aFirma FROM kontaktadressen WHERE UserID=? OR bPrivat=0 ORDER BY aName,aVorname",
				new Parameter("UserID", User.Current.UserID));
		}

		protected override void Anzeigen(int ID)
		{
			Kontaktadressen k = ID == 0 ? new Kontaktadressen(User.Current) : new Kontaktadressen(ID);
			tbName.Text = k.Name;
			tbVorname.Text = k.Vorname;
			tbFirma.Text = k.Firma;
			tbStraße.Text = k.Anschrift.Straße;
			tbPlz.Text = k.Anschrift.Plz;
			tbOrt.Text = k.Anschrift.Ort;
			tbTelefon.Text = k.Telefon;
			tbEmail.Text = k.Email;
			cbPrivat.Checked = k.Privat;
			tbNotizen.Text = k.Notizen;
		}

		protected override int Übernehmen(int ID)
		{
			Kontaktadressen k = ID == 0 ? new Kontaktadressen(User.Current) : new Kontaktadressen(ID);
			k.QueryEditmode();
			k.Name = tbName.Text.Trim();
			k.Vorname = tbVorname.Text.Trim();
			k.Firma = tbFirma.Text.Trim();
			k.Anschrift.Straße = tbStraße.Text.Trim();
			k.Anschrift.Plz = tbPlz.Text.Trim();
			k.Anschrift.Ort = tbOrt.Text.Trim();
			k.Telefon = tbTelefon.Text.Trim();
			k.Email = tbEmail.Text.Trim();
			k.Privat = cbPrivat.Checked;
			k.Notizen = tbNotizen.Text;
			k.Save();
			k.LeaveEditmode();
			return k.ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			new Kontaktadressen(ID).Delete();
		}
	}
}
