using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Bearbeitet die Firmendaten des Mandanten des Benutzers (Tabelle mandant). Ändern darf nur,
	/// wer das Recht Access.Mandantenverwaltung hat; alle anderen sehen die Daten nur an.
	/// </summary>
	public class Mandantenverwaltung : Form
	{
		private readonly User user;
		private readonly Mandant mandant;
		private readonly bool darfÄndern;

		private readonly TableLayoutPanel tabelle = new TableLayoutPanel();
		private readonly TextBox tbFirma1 = new TextBox();
		private readonly TextBox tbFirma2 = new TextBox();
		private readonly TextBox tbKurzbez = new TextBox();
		private readonly TextBox tbAnschrift = new TextBox();
		private readonly TextBox tbVorwahl = new TextBox();
		private readonly TextBox tbTelefon = new TextBox();
		private readonly TextBox tbFax = new TextBox();
		private readonly TextBox tbEmail = new TextBox();
		private readonly TextBox tbHomepage = new TextBox();
		private readonly TextBox tbUstID = new TextBox();
		private readonly TextBox tbSteuerNr = new TextBox();
		private readonly TextBox tbBufaNr = new TextBox();
		private readonly TextBox tbHandelsregister = new TextBox();
		private readonly TextBox tbGläubigerID = new TextBox();
		private readonly TextBox tbTransportversicherung = new TextBox();
		private readonly Button buSpeichern = new Button();
		private readonly Button buAbbrechen = new Button();

		public Mandantenverwaltung(User User)
			: this(User, false)
		{
		}

		/// <summary>
		/// AnschriftZeigen: das Fenster öffnet mit dem Blick auf die Anschrift des Mandanten
		/// (aus deren Bundesland die Feiertage kommen).
		/// </summary>
		public Mandantenverwaltung(User User, bool AnschriftZeigen)
		{
			if (User == null)
				throw new ArgumentNullException("User");
			user = User;
			mandant = user.Mandant;
			darfÄndern = user.Rechte.Permission(Access.Mandantenverwaltung);

			AufbauFenster();
			Anzeigen();

			if (AnschriftZeigen)
				ActiveControl = tbAnschrift;
		}

		private void AufbauFenster()
		{
			SuspendLayout();
			Text = Sprachtools.Translate("Mandantenverwaltung");
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 520);
			MinimumSize = new Size(420, 400);

			tabelle.Dock = DockStyle.Fill;
			tabelle.ColumnCount = 2;
			tabelle.Padding = new Padding(8);
			tabelle.AutoScroll = true;
			tabelle.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
			tabelle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

			Zeile("Firma", tbFirma1, 60);
			Zeile("Firma (Zusatz)", tbFirma2, 60);
			Zeile("Kurzbezeichnung", tbKurzbez, 20);
			tbAnschrift.Multiline = true;
			tbAnschrift.Height = 64;
			tbAnschrift.ReadOnly = true;
			Zeile("Anschrift", tbAnschrift, 0);
			Zeile("Vorwahl", tbVorwahl, 16);
			Zeile("Telefon", tbTelefon, 32);
			Zeile("Fax", tbFax, 32);
			Zeile("E-Mail", tbEmail, 128);
			Zeile("Homepage", tbHomepage, 128);
			Zeile("USt-IdNr.", tbUstID, 20);
			Zeile("Steuernummer", tbSteuerNr, 20);
			Zeile("Bundesfinanzamtsnummer", tbBufaNr, 4);
			Zeile("Handelsregister", tbHandelsregister, 128);
			Zeile("Gläubiger-ID", tbGläubigerID, 35);
			Zeile("Transportversicherung", tbTransportversicherung, 128);

			FlowLayoutPanel knöpfe = new FlowLayoutPanel();
			knöpfe.Dock = DockStyle.Bottom;
			knöpfe.FlowDirection = FlowDirection.RightToLeft;
			knöpfe.Height = 40;
			knöpfe.Padding = new Padding(4);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Click += (s, e) => Close();
			buSpeichern.Text = Sprachtools.S_Speichern;
			buSpeichern.Enabled = darfÄndern;
			buSpeichern.Click += buSpeichern_Click;
			knöpfe.Controls.Add(buAbbrechen);
			knöpfe.Controls.Add(buSpeichern);

			Controls.Add(tabelle);
			Controls.Add(knöpfe);
			CancelButton = buAbbrechen;
			ResumeLayout(false);
		}

		private void Zeile(string Beschriftung, TextBox Feld, int MaxLänge)
		{
			Label label = new Label();
			label.Text = Sprachtools.Translate(Beschriftung);
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			Feld.Dock = DockStyle.Fill;
			if (MaxLänge > 0)
				Feld.MaxLength = MaxLänge;
			if (!darfÄndern)
				Feld.ReadOnly = true;
			int zeile = tabelle.RowCount++;
			tabelle.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tabelle.Controls.Add(label, 0, zeile);
			tabelle.Controls.Add(Feld, 1, zeile);
		}

		private void Anzeigen()
		{
			tbFirma1.Text = mandant.Firma1;
			tbFirma2.Text = mandant.Firma2;
			tbKurzbez.Text = mandant.Firmenkurzbez;
			tbAnschrift.Text = AnschriftText();
			tbVorwahl.Text = mandant.Vorwahl;
			tbTelefon.Text = mandant.Telefon;
			tbFax.Text = mandant.Fax;
			tbEmail.Text = mandant.Email;
			tbHomepage.Text = mandant.Homepage;
			tbUstID.Text = mandant.UST_ID;
			tbSteuerNr.Text = mandant.SteuerNr;
			tbBufaNr.Text = mandant.BUFA_Nr;
			tbHandelsregister.Text = mandant.Handelsregister;
			tbGläubigerID.Text = mandant.GläubigerID;
			tbTransportversicherung.Text = mandant.Transportversicherung;
		}

		/// <summary>
		/// Die Anschrift des Mandanten (Postfach, Straße, PLZ Ort) zeilenweise.
		/// </summary>
		private string AnschriftText()
		{
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT aPostfach,aStrasse,aPLZ,aOrt FROM anschrift WHERE AnschriftID=?", new Parameter("AnschriftID", mandant.AnschriftID)))
			{
				if (!rd.Read())
					return "";
				string postfach = rd.GetNullsafeString("aPostfach") ?? "";
				string straße = rd.GetNullsafeString("aStrasse") ?? "";
				string ort = ((rd.GetNullsafeString("aPLZ") ?? "") + " " + (rd.GetNullsafeString("aOrt") ?? "")).Trim();
				List<string> zeilen = new List<string>();
				if (straße.Length > 0)
					zeilen.Add(straße);
				if (postfach.Length > 0)
					zeilen.Add(Sprachtools.Translate("Postfach") + " " + postfach);
				if (ort.Length > 0)
					zeilen.Add(ort);
				return string.Join(Environment.NewLine, zeilen.ToArray());
			}
		}

		private void buSpeichern_Click(object sender, EventArgs e)
		{
			if (!darfÄndern)
				return;
			if (tbFirma1.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie den Namen der Firma ein."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				ActiveControl = tbFirma1;
				return;
			}

			mandant.Firma1 = tbFirma1.Text.Trim();
			mandant.Firma2 = tbFirma2.Text.Trim();
			mandant.Firmenkurzbez = tbKurzbez.Text.Trim();
			mandant.Vorwahl = tbVorwahl.Text.Trim();
			mandant.Telefon = tbTelefon.Text.Trim();
			mandant.Fax = tbFax.Text.Trim();
			mandant.Email = tbEmail.Text.Trim();
			mandant.Homepage = tbHomepage.Text.Trim();
			mandant.UST_ID = tbUstID.Text.Trim();
			mandant.SteuerNr = tbSteuerNr.Text.Trim();
			mandant.BUFA_Nr = tbBufaNr.Text.Trim();
			mandant.Handelsregister = tbHandelsregister.Text.Trim();
			mandant.GläubigerID = tbGläubigerID.Text.Trim();
			mandant.Transportversicherung = tbTransportversicherung.Text.Trim();
			try
			{
				mandant.Save();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				mandant.Refresh();
				MessageBox.Show(this, Sprachtools.Translate("Beim Speichern ist ein Fehler aufgetreten:\r\n\r\n{0}", ex.Message), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
