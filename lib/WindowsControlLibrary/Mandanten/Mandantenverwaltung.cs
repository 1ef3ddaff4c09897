using System;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Bearbeitet die Firmendaten des Mandanten des Benutzers (Tabelle mandant), seine Anschrift (mit Bundesland) und
	/// seine Bankverbindungen (IBAN/BIC, eine davon Standard). Ändern darf nur, wer das Recht Access.Mandantenverwaltung
	/// hat; alle anderen sehen die Daten nur an.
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
		private readonly AnschriftsFeld ucAnschrift = new AnschriftsFeld();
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
		private readonly ListView lvKonten = new ListView();
		private readonly TextBox tbIBAN = new TextBox();
		private readonly TextBox tbBIC = new TextBox();
		private readonly Bankverbindungen konten;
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
			// eine eigene Kopie der Konten: erst Speichern gibt sie dem Mandanten
			konten = new Bankverbindungen(user, mandant.Bankverbindungen == null ? 0 : mandant.Bankverbindungen.ID);

			AufbauFenster();
			Anzeigen();

			if (AnschriftZeigen)
				ActiveControl = ucAnschrift.tbStraße;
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
			ucAnschrift.User = user;
			ucAnschrift.Height = 130;
			ucAnschrift.Protected = !darfÄndern;
			Zeile("Anschrift", ucAnschrift, 0);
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
			lvKonten.View = View.Details;
			lvKonten.FullRowSelect = true;
			lvKonten.MultiSelect = false;
			lvKonten.HideSelection = false;
			lvKonten.Height = 80;
			foreach (string spalte in new string[] { "IBAN", "BIC", "Standard" })
				lvKonten.Columns.Add(Sprachtools.Translate(spalte), spalte == "IBAN" ? 170 : spalte == "BIC" ? 100 : 70);
			Zeile("Bankverbindungen", lvKonten, 0);
			Zeile("IBAN", tbIBAN, 34);
			Zeile("BIC", tbBIC, 11);
			FlowLayoutPanel kontoKnöpfe = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, Enabled = darfÄndern };
			foreach (string text in new string[] { "Konto hinzufügen", "Als Standard", "Entfernen" })
			{
				Button knopf = new Button { Text = Sprachtools.Translate(text), AutoSize = true };
				knopf.Click += delegate { KontoÄndern(text); };
				kontoKnöpfe.Controls.Add(knopf);
			}
			Zeile("", kontoKnöpfe, 0);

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

		private void Zeile(string Beschriftung, Control Feld, int MaxLänge)
		{
			TextBox textfeld = Feld as TextBox;
			Label label = new Label();
			label.Text = Sprachtools.Translate(Beschriftung);
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			Feld.Dock = DockStyle.Fill;
			if (MaxLänge > 0)
				textfeld.MaxLength = MaxLänge;
			if (!darfÄndern && textfeld != null)
				textfeld.ReadOnly = true;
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
			ucAnschrift.Anschrift = new Anschrift(user, mandant.AnschriftID);
			KontenAnzeigen();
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

		private void KontenAnzeigen()
		{
			lvKonten.Items.Clear();
			foreach (Bankverbindung konto in konten)
				lvKonten.Items.Add(new ListViewItem(new string[] { konto.IBAN, konto.SWIFT, konto.Standard ? Sprachtools.Translate("ja") : "" }) { Tag = konto });
		}

		/// <summary>
		/// Die Knöpfe unter den Bankverbindungen: ein Konto aus IBAN und BIC hinzufügen (das erste wird Standard), das
		/// gewählte zum Standard machen oder entfernen; geschrieben wird erst mit Speichern.
		/// </summary>
		private void KontoÄndern(string Knopf)
		{
			Bankverbindung gewählt = lvKonten.SelectedItems.Count == 1 ? (Bankverbindung)lvKonten.SelectedItems[0].Tag : null;
			if (Knopf == "Konto hinzufügen")
			{
				if (tbIBAN.Text.Trim().Length == 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie die IBAN ein."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
					ActiveControl = tbIBAN;
					return;
				}
				new Bankverbindung(konten) { IBAN = tbIBAN.Text, SWIFT = tbBIC.Text.Trim().ToUpperInvariant() };
				tbIBAN.Text = tbBIC.Text = "";
			}
			else if (gewählt != null && Knopf == "Als Standard")
				gewählt.Standard = true;
			else if (gewählt != null)
			{
				bool standard = gewählt.Standard;
				gewählt.Delete();
				if (standard && konten.Count > 0)
					konten[0].Standard = true;
			}
			KontenAnzeigen();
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
				ucAnschrift.Anschrift.Save();
				konten.Save();
				mandant.Anschrift = ucAnschrift.Anschrift;
				mandant.Bankverbindungen = konten;
				mandant.Save();
				mandant.Refresh();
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
