using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Stammdaten.Rohstoffpreise
{
	/// <summary>
	/// Datei > Stammdaten > Rohstoffpreise: die Rohstoffpreise (Tabelle rohstoffpreise) mit Wert, Bezugsgewicht
	/// und Aufschlag, über die Datenklasse Rohstoffpreis; Speichern setzt das Datum der letzten Änderung.
	/// </summary>
	public class RohstoffpreiseForm : StammdatenListe
	{
		private readonly TextBox tbBezeichnung;
		private readonly TextBox tbWert;
		private readonly TextBox tbProKilogramm;
		private readonly TextBox tbAufschlag;

		public RohstoffpreiseForm() : base(CallaTia.LizenzTyp.Standard, "4C", "Rohstoffpreise", "Rohstoff", "Wert", "pro kg", "Aufschlag %")
		{
			tbBezeichnung = Feld("Bezeichnung", new TextBox());
			tbWert = Feld("Wert", new TextBox());
			tbProKilogramm = Feld("pro Kilogramm", new TextBox());
			tbAufschlag = Feld("Aufschlag %", new TextBox());
			Laden();
		}

		protected override IList Zeilen()
		{
			ArrayList zeilen = new ArrayList();
			foreach (Rohstoffpreis r in Rohstoffpreis.GetAll())
				zeilen.Add(new object[] { r.ID, r.Bezeichnung, r.Wert.ToString("N2"), r.ProKilogramm.ToString("N2"), r.Aufschlag.ToString("N2") });
			return zeilen;
		}

		protected override void Anzeigen(int ID)
		{
			Rohstoffpreis r = ID == 0 ? new Rohstoffpreis() : new Rohstoffpreis(ID);
			tbBezeichnung.Text = r.Bezeichnung ?? "";
			tbWert.Text = r.Wert.ToString(CultureInfo.CurrentCulture);
			tbProKilogramm.Text = r.ProKilogramm.ToString(CultureInfo.CurrentCulture);
			tbAufschlag.Text = r.Aufschlag.ToString(CultureInfo.CurrentCulture);
		}

		private static decimal Zahl(TextBox tb, string name)
		{
			decimal wert;
			if (!decimal.TryParse(tb.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out wert))
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie bei {0} eine Zahl ein.", Sprachtools.Translate(name)));
			return wert;
		}

		protected override int Übernehmen(int ID)
		{
			if (tbBezeichnung.Text.Trim() == "")
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."));
			Rohstoffpreis r = ID == 0 ? new Rohstoffpreis() : new Rohstoffpreis(ID);
			r.Bezeichnung = tbBezeichnung.Text.Trim();
			r.Wert = Zahl(tbWert, "Wert");
			r.ProKilogramm = Zahl(tbProKilogramm, "pro Kilogramm");
			r.Aufschlag = Zahl(tbAufschlag, "Aufschlag %");
			r.LetzteÄnderung = new ZephirDate(DateTime.Today);
			r.Save();
			return r.ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			new Rohstoffpreis(ID).Delete();
		}
	}
}
