using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.BDE;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Betriebsdatenerfassung (Schnellerfassung): Auftrag und Arbeitsgang (Positionsnummer) werden eingegeben,
	/// "Erfassen" öffnet für diese Position die Betriebsdatenerfassung (BDEDialog): Gutmenge, Ausschuss,
	/// Nacharbeit, Rüst- und Bearbeitungszeit mit Mitarbeiter und Maschine, gebucht über MengenMelden und
	/// ZeitErfassen der Position mit ihrer Historie. Wie am Terminal dürfen nur Daten eingesteuerter Aufträge
	/// erfasst werden.
	/// </summary>
	public class Schnellerfassung : Form
	{
		private ZephirLabel laAuftrag;
		private ZephirTextBox tbAuftrag;
		private ZephirLabel laPosition;
		private ZephirTextBox tbPosition;
		private ZephirButton buBuchen;
		private ZephirLabel laMeldung;
		// das Recht zu buchen: Lizenz der Produktion, Rolle der Betriebsdatenerfassung (wie die BDE-Korrektur)
		private Benutzerverwaltung.DatensatzPermSet dsPermSet;

		public Schnellerfassung()
		{
			dsPermSet = new Benutzerverwaltung.DatensatzPermSet("56", CallaTia.LizenzTyp.PPS, false, this);
			InitializeComponent();
			buBuchen.Enabled = dsPermSet.Edit;
		}

		private void InitializeComponent()
		{
			laAuftrag = new ZephirLabel();
			tbAuftrag = new ZephirTextBox();
			laPosition = new ZephirLabel();
			tbPosition = new ZephirTextBox();
			buBuchen = new ZephirButton();
			laMeldung = new ZephirLabel();
			SuspendLayout();

			ZephirLabel[] labels = { laAuftrag, laPosition };
			ZephirTextBox[] boxen = { tbAuftrag, tbPosition };
			string[] texte = { "Auftrag", "Arbeitsgang (Pos.)" };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Location = new Point(8, 11 + i * 28);
				labels[i].Size = new Size(130, 20);
				labels[i].Text = texte[i];
				boxen[i].Location = new Point(140, 8 + i * 28);
				boxen[i].Size = new Size(160, 20);
				Controls.Add(labels[i]);
				Controls.Add(boxen[i]);
			}
			buBuchen.Location = new Point(140, 66);
			buBuchen.Size = new Size(100, 26);
			buBuchen.Text = "Erfassen";
			buBuchen.Click += buBuchen_Click;
			laMeldung.Location = new Point(8, 100);
			laMeldung.Size = new Size(380, 40);
			Controls.Add(buBuchen);
			Controls.Add(laMeldung);

			AcceptButton = buBuchen;
			ClientSize = new Size(400, 148);
			Name = "Schnellerfassung";
			Text = "Betriebsdatenerfassung";
			ResumeLayout(false);
		}

		/// <summary>Die letzte Meldung der Erfassung</summary>
		public string Meldung
		{
			get { return laMeldung.Text; }
		}

		/// <summary>Trägt Auftrag und Arbeitsgang (Positionsnummer) ein, wie eingetippt.</summary>
		public void Eingeben(string Auftrag, string Position)
		{
			tbAuftrag.Text = Auftrag;
			tbPosition.Text = Position;
		}

		/// <summary>
		/// Die Position der Eingabe, geladen mit ihrem Auftrag; null, wenn es sie nicht gibt, sie kein Arbeitsgang
		/// ist oder der Auftrag nicht eingesteuert ist (der Grund steht dann in Meldung).
		/// </summary>
		public FertigungsauftragPosition Position()
		{
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			int auftragID = 0, positionID = 0, status = 0, typ = 0;
			using (DataReaderEx rd = db.getResultReaderEx("SELECT p.PositionID, p.AuftragID, p.eTyp, f.eStatus FROM fertigungsauftragsposition p"
				+ " JOIN fertigungsauftrag f ON f.AuftragID=p.AuftragID WHERE f.aAuftragNummer=@auftrag AND p.aPositionsNummer=@position",
				new Parameter("auftrag", tbAuftrag.Text.Trim()), new Parameter("position", tbPosition.Text.Trim())))
			{
				if (rd.Read())
				{
					positionID = Convert.ToInt32(rd.GetValue("PositionID"));
					auftragID = Convert.ToInt32(rd.GetValue("AuftragID"));
					typ = Convert.ToInt32(rd.GetValue("eTyp"));
					status = Convert.ToInt32(rd.GetValue("eStatus"));
				}
			}
			laMeldung.Text = "";
			if (positionID == 0)
				laMeldung.Text = "Keine Position " + tbPosition.Text + " im Auftrag " + tbAuftrag.Text + ".";
			else if (typ != FAPositionsTyp.Arbeitsgang.ID)
				laMeldung.Text = "Die Position ist kein Arbeitsgang.";
			else if (status != FertigungsauftragStatus.Eingesteuert.ID)
				laMeldung.Text = "Für diesen Auftrag können keine Daten erfasst werden, da er nicht eingesteuert ist.";
			if (laMeldung.Text != "")
				return null;
			return new Fertigungsauftrag(auftragID).GetPosition(positionID);
		}

		/// <summary>
		/// Öffnet die Betriebsdatenerfassung für die Position der Eingabe; true, wenn dort gebucht wurde. Sonst
		/// steht der Grund in Meldung (ohne das Recht zu buchen öffnet sie nicht).
		/// </summary>
		public bool Buchen()
		{
			FertigungsauftragPosition fap = Position();
			if (fap == null || !dsPermSet.Edit)
				return false;
			using (BDEDialog dlg = new BDEDialog(fap, null, fap.FEAuftrag))
			{
				bool gebucht = dlg.ShowDialog(this) == DialogResult.OK;
				laMeldung.Text = gebucht ? "Gebucht." : "Nicht gebucht.";
				return gebucht;
			}
		}

		private void buBuchen_Click(object sender, EventArgs e)
		{
			Buchen();
		}
	}
}
