using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace FormularModul
{
	/// <summary>
	/// Der Dialog zum Schreiben und Versenden einer E-Mail: Absender, Empfänger (An, CC, BCC), Betreff, Text und
	/// Anhänge. Die Aufrufer füllen ihn über <see cref="SetEMailHeader"/> (oder <see cref="SetSender"/> und
	/// <see cref="SetEmpfänger"/>) vor und lesen nach OK <see cref="Betreff"/>, <see cref="Nachricht"/>,
	/// <see cref="Anhang"/> und <see cref="PostbucheintragID"/> zurück.
	/// Versendet wird über System.Net.Mail mit den Einstellungen aus der Konfigurationsdatei des Programms
	/// (system.net/mailSettings: Server, Anmeldung, oder ein Ablageverzeichnis).
	/// </summary>
	public class EMail : Form
	{
		/// <summary>Eine einzelne Adresse (ohne Namen), wie sie in die Empfängerfelder gehört.</summary>
		public static readonly Regex EmailRegex = new Regex(@"^\s*[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}\s*$", RegexOptions.Compiled);

		/// <summary>
		/// Ob die versandte Mail als Kontakt abgelegt wird: 0 = der Benutzer entscheidet, 1 = ohne Kontakt,
		/// 2 = mit Kontakt. Gilt für den nächsten geöffneten Dialog.
		/// </summary>
		public static int EmailDialogKontaktOption = 0;

		private List<IKontaktObjekt> empfängerListe = new List<IKontaktObjekt>();
		private IKontakt kontakt;
		private IDatensatz datensatz;
		private TeilnehmerTyp teilnehmerTyp;
		private int posteintragID;
		private int postbucheintragID;
		private int empfID;
		private int anspID;
		private string absenderName = "";

		private TextBox tbVon;
		private TextBox tbAn;
		private TextBox tbCC;
		private TextBox tbBCC;
		private TextBox tbBetreff;
		private TextBox tbAnhang;
		private TextBox tbNachricht;
		private CheckBox cbKontakt;
		private Button buAnhang;
		private Button buSenden;
		private Button buAbbrechen;

		public EMail()
		{
			InitializeComponent();
			switch (EmailDialogKontaktOption)
			{
				case 1:
					cbKontakt.Checked = false;
					cbKontakt.Enabled = false;
					break;
				case 2:
					cbKontakt.Checked = true;
					cbKontakt.Enabled = false;
					break;
			}
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
				SetSender(WindowsControlLibrary.Benutzerverwaltung.User.Current.VollName ?? "", WindowsControlLibrary.Benutzerverwaltung.User.Current.EMail ?? "");
		}

		#region Properties
		/// <summary>Die Empfänger als Kontaktobjekte (Kunde, Lieferant, Personal, ...).</summary>
		public List<IKontaktObjekt> EmpfängerListe
		{
			get { return empfängerListe; }
			set { empfängerListe = value ?? new List<IKontaktObjekt>(); }
		}

		/// <summary>Der Kontakt, zu dem die Mail abgelegt wird.</summary>
		public IKontakt Kontakt
		{
			get { return kontakt; }
			set { kontakt = value; }
		}

		public IDatensatz Datensatz
		{
			get { return datensatz; }
			set { datensatz = value; }
		}

		public TeilnehmerTyp TeilnehmerTyp
		{
			get { return teilnehmerTyp; }
			set { teilnehmerTyp = value; }
		}

		/// <summary>Der Posteintrag, zu dem die Mail gehört; 0 für eine neue Mail.</summary>
		public int PosteintragID
		{
			get { return posteintragID; }
			set { posteintragID = value; }
		}

		/// <summary>Der Postbucheintrag der Mail; der Aufrufer legt ihn fest und liest ihn nach OK zurück.</summary>
		public int PostbucheintragID
		{
			get { return postbucheintragID; }
			set { postbucheintragID = value; }
		}

		public int EmpfID
		{
			get { return empfID; }
			set { empfID = value; }
		}

		public int AnspID
		{
			get { return anspID; }
			set { anspID = value; }
		}

		public string Betreff
		{
			get { return tbBetreff.Text; }
			set { tbBetreff.Text = value ?? ""; }
		}

		public string Nachricht
		{
			get { return tbNachricht.Text; }
			set { tbNachricht.Text = value ?? ""; }
		}

		/// <summary>Die Anhänge: Dateipfade, mit ";" getrennt.</summary>
		public string Anhang
		{
			get { return tbAnhang.Text; }
			set { tbAnhang.Text = value ?? ""; }
		}

		/// <summary>Ob die Mail als Kontakt abgelegt werden soll.</summary>
		public bool AlsKontaktAblegen
		{
			get { return cbKontakt.Checked; }
		}
		#endregion

		#region Vorbelegung
		public void SetSender(string name, string mail)
		{
			absenderName = name ?? "";
			tbVon.Text = string.IsNullOrEmpty(mail) ? absenderName : (absenderName.Length > 0 ? absenderName + " <" + mail + ">" : mail);
		}

		/// <summary>Setzt die Adressen in das An-Feld, leere Einträge werden übergangen.</summary>
		public void SetEmpfänger(string[] adressen)
		{
			List<string> liste = new List<string>();
			if (adressen != null)
				foreach (string a in adressen)
					if (!string.IsNullOrEmpty(a) && a.Trim().Length > 0)
						liste.Add(a.Trim());
			tbAn.Text = string.Join("; ", liste.ToArray());
		}

		/// <summary>Übernimmt Absender, Empfänger, Betreff, Text und Anhang aus "mail".</summary>
		public void SetEMailHeader(Fenvito.Mailing.MailMessage mail)
		{
			if (mail == null)
				return;
			if (!string.IsNullOrEmpty(mail.AbsenderMail) || !string.IsNullOrEmpty(mail.AbsenderName))
				SetSender(mail.AbsenderName, mail.AbsenderMail);
			if (!string.IsNullOrEmpty(mail.EmpfängerMail))
			{
				if (!string.IsNullOrEmpty(mail.EmpfängerName) && mail.EmpfängerMail.IndexOf(';') < 0)
					tbAn.Text = mail.BuildAddresses(new Fenvito.Mailing.Name_Addr { Name = mail.EmpfängerName, Adresse = mail.EmpfängerMail }).TrimEnd(' ', ';');
				else
					tbAn.Text = mail.EmpfängerMail;
			}
			tbCC.Text = mail.CC;
			tbBCC.Text = mail.BCC;
			Betreff = mail.Betreff;
			Nachricht = mail.Nachricht;
			Anhang = mail.Anhang;
			if (mail.PostbuchID != 0)
				postbucheintragID = mail.PostbuchID;
			if (mail.EmpfID != 0)
				empfID = mail.EmpfID;
		}
		#endregion

		#region Versand
		private static void AdressenEintragen(MailAddressCollection ziel, string text)
		{
			foreach (string teil in (text ?? "").Split(';', ','))
			{
				string a = teil.Trim();
				if (a.Length > 0)
					ziel.Add(new MailAddress(a));
			}
		}

		private MailAddress Absender()
		{
			string von = tbVon.Text.Trim();
			if (von.Length == 0)
				throw new FormatException(Sprachtools.Translate("Es ist kein Absender angegeben."));
			return new MailAddress(von);
		}

		private void Senden()
		{
			if (tbAn.Text.Trim().Length == 0 && tbCC.Text.Trim().Length == 0 && tbBCC.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie mindestens einen Empfänger an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				using (System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage())
				{
					msg.From = Absender();
					AdressenEintragen(msg.To, tbAn.Text);
					AdressenEintragen(msg.CC, tbCC.Text);
					AdressenEintragen(msg.Bcc, tbBCC.Text);
					msg.Subject = tbBetreff.Text;
					msg.Body = tbNachricht.Text;
					msg.SubjectEncoding = System.Text.Encoding.UTF8;
					msg.BodyEncoding = System.Text.Encoding.UTF8;
					foreach (string teil in tbAnhang.Text.Split(';'))
					{
						string datei = teil.Trim();
						if (datei.Length == 0)
							continue;
						if (!File.Exists(datei))
							throw new FileNotFoundException(Sprachtools.Translate("Der Anhang wurde nicht gefunden:") + " " + datei, datei);
						msg.Attachments.Add(new Attachment(datei));
					}

					using (SmtpClient client = new SmtpClient())
					{
						if (client.DeliveryMethod == SmtpDeliveryMethod.Network && string.IsNullOrEmpty(client.Host))
						{
							MessageBox.Show(this, Sprachtools.Translate("Es ist kein Mailserver eingerichtet (system.net/mailSettings in der Konfigurationsdatei)."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						client.Send(msg);
					}
				}
			}
			catch (Exception ex) when (ex is FormatException || ex is SmtpException || ex is IOException || ex is InvalidOperationException)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die E-Mail konnte nicht versendet werden.") + Environment.NewLine + ex.Message, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			DialogResult = DialogResult.OK;
			if (!Modal)
				Close();
		}

		private void buSenden_Click(object sender, EventArgs e)
		{
			Senden();
		}

		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			if (!Modal)
				Close();
		}

		private void buAnhang_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Multiselect = true;
				dlg.Title = Sprachtools.Translate("Anhang hinzufügen");
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				List<string> dateien = new List<string>();
				foreach (string teil in tbAnhang.Text.Split(';'))
					if (teil.Trim().Length > 0)
						dateien.Add(teil.Trim());
				dateien.AddRange(dlg.FileNames);
				tbAnhang.Text = string.Join(";", dateien.ToArray());
			}
		}
		#endregion

		#region Designer
		private static Label NeuesLabel(string text, int y)
		{
			Label l = new Label();
			l.Text = text;
			l.Location = new Point(8, y + 3);
			l.Size = new Size(70, 17);
			return l;
		}

		private static TextBox NeueTextBox(int y)
		{
			TextBox t = new TextBox();
			t.Location = new Point(80, y);
			t.Size = new Size(500, 20);
			t.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			return t;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.tbVon = NeueTextBox(8);
			this.tbAn = NeueTextBox(34);
			this.tbCC = NeueTextBox(60);
			this.tbBCC = NeueTextBox(86);
			this.tbBetreff = NeueTextBox(112);
			this.tbAnhang = NeueTextBox(138);
			this.tbAnhang.Size = new Size(466, 20);
			this.buAnhang = new Button();
			this.buAnhang.Text = "...";
			this.buAnhang.Location = new Point(550, 137);
			this.buAnhang.Size = new Size(30, 22);
			this.buAnhang.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buAnhang.Click += new EventHandler(this.buAnhang_Click);
			this.tbNachricht = new TextBox();
			this.tbNachricht.Multiline = true;
			this.tbNachricht.AcceptsReturn = true;
			this.tbNachricht.ScrollBars = ScrollBars.Vertical;
			this.tbNachricht.Location = new Point(8, 166);
			this.tbNachricht.Size = new Size(572, 230);
			this.tbNachricht.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.cbKontakt = new CheckBox();
			this.cbKontakt.Text = Sprachtools.Translate("Als Kontakt ablegen");
			this.cbKontakt.Location = new Point(8, 406);
			this.cbKontakt.Size = new Size(250, 20);
			this.cbKontakt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buSenden = new Button();
			this.buSenden.Text = Sprachtools.Translate("Senden");
			this.buSenden.Location = new Point(424, 404);
			this.buSenden.Size = new Size(75, 23);
			this.buSenden.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buSenden.Click += new EventHandler(this.buSenden_Click);
			this.buAbbrechen = new Button();
			this.buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			this.buAbbrechen.Location = new Point(505, 404);
			this.buAbbrechen.Size = new Size(75, 23);
			this.buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buAbbrechen.Click += new EventHandler(this.buAbbrechen_Click);

			this.Controls.Add(NeuesLabel(Sprachtools.Translate("Von:"), 8));
			this.Controls.Add(NeuesLabel(Sprachtools.Translate("An:"), 34));
			this.Controls.Add(NeuesLabel(Sprachtools.Translate("CC:"), 60));
			this.Controls.Add(NeuesLabel(Sprachtools.Translate("BCC:"), 86));
			this.Controls.Add(NeuesLabel(Sprachtools.Translate("Betreff:"), 112));
			this.Controls.Add(NeuesLabel(Sprachtools.Translate("Anhang:"), 138));
			this.Controls.Add(this.tbVon);
			this.Controls.Add(this.tbAn);
			this.Controls.Add(this.tbCC);
			this.Controls.Add(this.tbBCC);
			this.Controls.Add(this.tbBetreff);
			this.Controls.Add(this.tbAnhang);
			this.Controls.Add(this.buAnhang);
			this.Controls.Add(this.tbNachricht);
			this.Controls.Add(this.cbKontakt);
			this.Controls.Add(this.buSenden);
			this.Controls.Add(this.buAbbrechen);
			this.AcceptButton = null;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new Size(588, 435);
			this.MinimumSize = new Size(420, 320);
			this.Name = "EMail";
			this.Text = Sprachtools.Translate("E-Mail");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
