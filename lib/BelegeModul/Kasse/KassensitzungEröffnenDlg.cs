using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BuchungModul;
using ReWeModul.Kassenbuch;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace BelegeModul.Kasse
{
	/// <summary>
	/// Eröffnet die Kassensitzung (Verkauf > Kasse; stand nirgends): der Benutzer wählt ein Kassenbuch, die Sitzung ist
	/// dessen offenes (nicht verbuchtes) Kassenblatt oder, wenn keines offen ist, ein neues Blatt (nur mit dem Recht, das
	/// "Neues Kassenblatt" der Kassenbuchung verlangt). OK mit einer Sitzung,
	/// die der Aufrufer an die Kassenbelegerstellung gibt.
	/// </summary>
	public class KassensitzungEröffnenDlg : ZephirBaseDialog
	{
		private KassenbuchPicker ucKassenbuch;
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;
		private Kassenblatt kassensitzung;
		/// <summary>Das Recht, das "Neues Kassenblatt" der Kassenbuchung (BuchungModul.KassenblattFormular) verlangt: ihre Lizenz und Rolle.</summary>
		private DatensatzPermSet kassenbuchungRecht = new DatensatzPermSet("2A", CallaTia.LizenzTyp.RW, false);

		public KassensitzungEröffnenDlg()
		{
			InitializeComponent();
		}

		/// <summary>Die eröffnete Sitzung (das Kassenblatt), null vor OK.</summary>
		public Kassenblatt Kassensitzung
		{
			get { return kassensitzung; }
		}

		/// <summary>Das gewählte Kassenbuch.</summary>
		public Kassenbuch Kassenbuch
		{
			get { return ucKassenbuch.Kassenbuch; }
			set { ucKassenbuch.Kassenbuch = value; }
		}

		/// <summary>Nimmt das offene Kassenblatt des Kassenbuchs oder legt ein neues an; false ohne Kassenbuch, ohne das Recht für ein neues Blatt oder wenn das Blatt es ablehnt.</summary>
		public bool SitzungEröffnen()
		{
			kassensitzung = null;
			if (Kassenbuch == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie ein Kassenbuch."));
				return false;
			}
			try
			{
				foreach (Kassenblatt blatt in Kassenbuch.Kassenblätter())
					if (!blatt.Verbucht)
						kassensitzung = blatt;
				if (kassensitzung == null)
				{
					// ein neues Blatt (die Zeile legt sein Konstruktor an) nur mit dem Recht zum Anlegen der Kassenbuchung
					if (!kassenbuchungRecht.New)
					{
						ZephirEvents.Notification(RollenRechte_Msg.Message(RollenRechte_Msg.Msg.NichtAusreichendeRechte));
						return false;
					}
					kassensitzung = new Kassenblatt(User.Current, Kassenbuch);
				}
				return true;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !SitzungEröffnen())
			{
				DialogResult = DialogResult.None;
				e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}

		private void InitializeComponent()
		{
			ucKassenbuch = new KassenbuchPicker();
			buOK = new ZephirButton();
			buAbbrechen = new ZephirButton();
			ZephirLabel laKassenbuch = new ZephirLabel();
			laKassenbuch.Text = Sprachtools.Translate("Kassenbuch");
			laKassenbuch.Location = new Point(12, 18);
			laKassenbuch.Size = new Size(90, 21);
			ucKassenbuch.Location = new Point(105, 15);
			ucKassenbuch.Size = new Size(260, 24);
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buOK.Location = new Point(105, 60);
			buOK.Size = new Size(86, 25);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.Location = new Point(200, 60);
			buAbbrechen.Size = new Size(86, 25);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(380, 100);
			Controls.AddRange(new Control[] { laKassenbuch, ucKassenbuch, buOK, buAbbrechen });
			Text = Sprachtools.Translate("Kassensitzung eröffnen");
		}
	}
}
