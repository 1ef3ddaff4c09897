using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Betriebsdatenerfassung (Schnellerfassung): zu einem Arbeitsgang eines Fertigungsauftrags werden
	/// Gutmenge, Ausschuss, Rüst- und Bearbeitungszeit gemeldet und auf die Istwerte der Position
	/// (fertigungsauftragsposition) aufaddiert. Wie am Terminal dürfen nur Daten eingesteuerter Aufträge
	/// erfasst werden.
	/// </summary>
	public class Schnellerfassung : Form
	{
		private ZephirLabel laAuftrag;
		private ZephirTextBox tbAuftrag;
		private ZephirLabel laPosition;
		private ZephirTextBox tbPosition;
		private ZephirLabel laGutmenge;
		private ZephirTextBox tbGutmenge;
		private ZephirLabel laAusschuss;
		private ZephirTextBox tbAusschuss;
		private ZephirLabel laRüstzeit;
		private ZephirTextBox tbRüstzeit;
		private ZephirLabel laBearbeitungszeit;
		private ZephirTextBox tbBearbeitungszeit;
		private ZephirButton buBuchen;
		private ZephirLabel laMeldung;

		public Schnellerfassung()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			laAuftrag = new ZephirLabel();
			tbAuftrag = new ZephirTextBox();
			laPosition = new ZephirLabel();
			tbPosition = new ZephirTextBox();
			laGutmenge = new ZephirLabel();
			tbGutmenge = new ZephirTextBox();
			laAusschuss = new ZephirLabel();
			tbAusschuss = new ZephirTextBox();
			laRüstzeit = new ZephirLabel();
			tbRüstzeit = new ZephirTextBox();
			laBearbeitungszeit = new ZephirLabel();
			tbBearbeitungszeit = new ZephirTextBox();
			buBuchen = new ZephirButton();
			laMeldung = new ZephirLabel();
			SuspendLayout();

			ZephirLabel[] labels = { laAuftrag, laPosition, laGutmenge, laAusschuss, laRüstzeit, laBearbeitungszeit };
			ZephirTextBox[] boxen = { tbAuftrag, tbPosition, tbGutmenge, tbAusschuss, tbRüstzeit, tbBearbeitungszeit };
			string[] texte = { "Auftrag", "Arbeitsgang (Pos.)", "Gutmenge", "Ausschuss", "Rüstzeit", "Bearbeitungszeit" };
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
			buBuchen.Location = new Point(140, 178);
			buBuchen.Size = new Size(100, 26);
			buBuchen.Text = "Buchen";
			buBuchen.Click += buBuchen_Click;
			laMeldung.Location = new Point(8, 212);
			laMeldung.Size = new Size(380, 40);
			Controls.Add(buBuchen);
			Controls.Add(laMeldung);

			ClientSize = new Size(400, 260);
			Name = "Schnellerfassung";
			Text = "Betriebsdatenerfassung";
			ResumeLayout(false);
		}

		/// <summary>Die letzte Meldung der Erfassung</summary>
		public string Meldung
		{
			get { return laMeldung.Text; }
		}

		/// <summary>Trägt die Werte einer Meldung in die Maske ein (Mengen und Zeiten als Text wie eingetippt).</summary>
		public void Eingeben(string Auftrag, string Position, string Gutmenge, string Ausschuss, string Rüstzeit, string Bearbeitungszeit)
		{
			tbAuftrag.Text = Auftrag;
			tbPosition.Text = Position;
			tbGutmenge.Text = Gutmenge;
			tbAusschuss.Text = Ausschuss;
			tbRüstzeit.Text = Rüstzeit;
			tbBearbeitungszeit.Text = Bearbeitungszeit;
		}

		private static decimal Wert(ZephirTextBox tb)
		{
			string s = tb.Text.Trim();
			if (s.Length == 0)
				return 0;
			decimal d;
			if (!decimal.TryParse(s, out d) || d < 0)
				throw new ArgumentException("Ungültiger Wert: " + s);
			return d;
		}

		/// <summary>
		/// Bucht die Eingabe auf die Position; true, wenn gebucht wurde. Sonst steht der Grund in Meldung.
		/// </summary>
		public bool Buchen()
		{
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			decimal gut, ausschuss, rüstzeit, bearbeitungszeit;
			try
			{
				gut = Wert(tbGutmenge);
				ausschuss = Wert(tbAusschuss);
				rüstzeit = Wert(tbRüstzeit);
				bearbeitungszeit = Wert(tbBearbeitungszeit);
			}
			catch (ArgumentException ex)
			{
				laMeldung.Text = ex.Message;
				return false;
			}
			int positionID = 0, status = 0, typ = 0;
			using (DataReaderEx rd = db.getResultReaderEx("SELECT p.PositionID, p.eTyp, f.eStatus FROM fertigungsauftragsposition p"
				+ " JOIN fertigungsauftrag f ON f.AuftragID=p.AuftragID WHERE f.aAuftragNummer=@auftrag AND p.aPositionsNummer=@position",
				new Parameter("auftrag", tbAuftrag.Text.Trim()), new Parameter("position", tbPosition.Text.Trim())))
			{
				if (rd.Read())
				{
					positionID = Convert.ToInt32(rd.GetValue("PositionID"));
					typ = Convert.ToInt32(rd.GetValue("eTyp"));
					status = Convert.ToInt32(rd.GetValue("eStatus"));
				}
			}
			if (positionID == 0)
			{
				laMeldung.Text = "Keine Position " + tbPosition.Text + " im Auftrag " + tbAuftrag.Text + ".";
				return false;
			}
			if (typ != FAPositionsTyp.Arbeitsgang.ID)
			{
				laMeldung.Text = "Die Position ist kein Arbeitsgang.";
				return false;
			}
			if (status != FertigungsauftragStatus.Eingesteuert.ID)
			{
				laMeldung.Text = "Für diesen Auftrag können keine Daten erfasst werden, da er nicht eingesteuert ist.";
				return false;
			}
			db.nonquery("UPDATE fertigungsauftragsposition SET fpIstmenge=fpIstmenge+@gut, fpAusschuss=fpAusschuss+@ausschuss,"
				+ " fpRuestzeitIst=fpRuestzeitIst+@ruestzeit, fpIstzeit=fpIstzeit+@zeit WHERE PositionID=@id",
				new Parameter("gut", gut), new Parameter("ausschuss", ausschuss), new Parameter("ruestzeit", rüstzeit),
				new Parameter("zeit", bearbeitungszeit), new Parameter("id", positionID));
			laMeldung.Text = "Gebucht.";
			tbGutmenge.Text = tbAusschuss.Text = tbRüstzeit.Text = tbBearbeitungszeit.Text = "";
			return true;
		}

		private void buBuchen_Click(object sender, EventArgs e)
		{
			Buchen();
		}
	}
}
