using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Terminal.Steuerelemente;
using WindowsControlLibrary.BaseControls;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace Terminal
{
	/// <summary>
	/// Startbild des PPS-Terminals (Benutzertyp Terminal_PPS, Menü Terminal aktivieren): die Arbeitskraft
	/// meldet sich mit ihrer Nummer an, wählt Auftrag und Position und startet bzw. stoppt ihre Zeiten
	/// (Rüsten, Bearbeitung Lohn, Bearbeitung Maschine) über Terminal.Zeiterfassung; dazu Einlagern und
	/// Umlagern. Bedient wird es mit Tastatur und Maus.
	/// </summary>
	public partial class TerminalOptionenForm : Form
	{
		private ZephirLabel laMitarbeiter;
		private ZephirTextBox tbMitarbeiter;
		private ZephirButton buMitarbeiterSuchen;
		private ZephirLabel laAuftrag;
		private ZephirTextBox tbAuftrag;
		private ZephirLabel laPosition;
		private ZephirTextBox tbPosition;
		private ZephirButton buRüsten;
		private ZephirButton buLohn;
		private ZephirButton buMaschine;
		private ZephirButton buEinlagern;
		private ZephirButton buUmlagern;
		private ZephirLabel laMeldung;

		private readonly bool ausHauptmenü;
		private int arbeitskraftID;
		// das Recht zu buchen: Lizenz und Rolle des Terminals (wie der Inventur-/Lagerscanner des Terminals)
		private Benutzerverwaltung.DatensatzPermSet dsPermSet;

		/// <summary>Die Position, auf die gebucht wird (nur ihre ID wird gelesen)</summary>
		private sealed class PositionRef : IDatensatz
		{
			public PositionRef(int id) { ID = id; }
			public int ID { get; }
			public bool IsNew => false;
			public bool Modified => false;
			public void Save() { }
			public void Delete() { }
			public void Reject() { }
			public void SetModified() { }
		}

		public TerminalOptionenForm() : this(false)
		{
		}

		/// <param name="AusHauptmenü">true: aus dem Menü geöffnet (das Hauptfenster behält sein Menü)</param>
		public TerminalOptionenForm(bool AusHauptmenü)
		{
			ausHauptmenü = AusHauptmenü;
			dsPermSet = new Benutzerverwaltung.DatensatzPermSet("82", CallaTia.LizenzTyp.Terminal, false, this);
			InitializeComponent();
			BetriebsdatenerfassungErgänzen();
			buRüsten.Enabled = buLohn.Enabled = buMaschine.Enabled = buEinlagern.Enabled = buUmlagern.Enabled = dsPermSet.Edit;
		}

		/// <summary>Fügt die Betriebsdatenerfassung an (mit den Fertigungsauftragsklassen, TerminalOptionenForm.BDE.cs).</summary>
		partial void BetriebsdatenerfassungErgänzen();

		private void InitializeComponent()
		{
			laMitarbeiter = new ZephirLabel();
			tbMitarbeiter = new ZephirTextBox();
			buMitarbeiterSuchen = new ZephirButton();
			laAuftrag = new ZephirLabel();
			tbAuftrag = new ZephirTextBox();
			laPosition = new ZephirLabel();
			tbPosition = new ZephirTextBox();
			buRüsten = new ZephirButton();
			buLohn = new ZephirButton();
			buMaschine = new ZephirButton();
			buEinlagern = new ZephirButton();
			buUmlagern = new ZephirButton();
			laMeldung = new ZephirLabel();
			SuspendLayout();

			Font groß = new Font("Arial", 14.25F);
			Font = groß;
			laMitarbeiter.Location = new Point(16, 20);
			laMitarbeiter.Size = new Size(160, 28);
			laMitarbeiter.Text = "Mitarbeiter-Nr.";
			tbMitarbeiter.Location = new Point(180, 16);
			tbMitarbeiter.Size = new Size(200, 29);
			tbMitarbeiter.Leave += tbMitarbeiter_Leave;
			buMitarbeiterSuchen.Location = new Point(390, 14);
			buMitarbeiterSuchen.Size = new Size(120, 34);
			buMitarbeiterSuchen.Text = "Suchen";
			buMitarbeiterSuchen.Click += buMitarbeiterSuchen_Click;
			laAuftrag.Location = new Point(16, 64);
			laAuftrag.Size = new Size(160, 28);
			laAuftrag.Text = "Auftrag";
			tbAuftrag.Location = new Point(180, 60);
			tbAuftrag.Size = new Size(200, 29);
			laPosition.Location = new Point(16, 108);
			laPosition.Size = new Size(160, 28);
			laPosition.Text = "Position";
			tbPosition.Location = new Point(180, 104);
			tbPosition.Size = new Size(200, 29);

			buRüsten.Location = new Point(16, 160);
			buRüsten.Size = new Size(200, 60);
			buRüsten.Text = "Rüsten";
			buRüsten.Click += delegate { Buchen(Zeitart.TA); };
			buLohn.Location = new Point(226, 160);
			buLohn.Size = new Size(200, 60);
			buLohn.Text = "Bearbeitung Lohn";
			buLohn.Click += delegate { Buchen(Zeitart.TSLohn); };
			buMaschine.Location = new Point(436, 160);
			buMaschine.Size = new Size(200, 60);
			buMaschine.Text = "Bearbeitung Maschine";
			buMaschine.Click += delegate { Buchen(Zeitart.TSMaschine); };
			buEinlagern.Location = new Point(16, 236);
			buEinlagern.Size = new Size(200, 60);
			buEinlagern.Text = "Einlagern";
			buEinlagern.Click += buEinlagern_Click;
			buUmlagern.Location = new Point(226, 236);
			buUmlagern.Size = new Size(200, 60);
			buUmlagern.Text = "Umlagern";
			buUmlagern.Click += buUmlagern_Click;
			laMeldung.Location = new Point(16, 312);
			laMeldung.Size = new Size(620, 90);

			ClientSize = new Size(660, 420);
			Controls.AddRange(new Control[] { laMitarbeiter, tbMitarbeiter, buMitarbeiterSuchen, laAuftrag, tbAuftrag, laPosition, tbPosition,
				buRüsten, buLohn, buMaschine, buEinlagern, buUmlagern, laMeldung });
			Name = "TerminalOptionenForm";
			Text = "Terminal";
			ControlBox = ausHauptmenü;
			ResumeLayout(false);
		}

		/// <summary>Die angemeldete Arbeitskraft (0: keine)</summary>
		public int ArbeitskraftID
		{
			get { return arbeitskraftID; }
		}

		/// <summary>Die letzte Meldung des Terminals</summary>
		public string Meldung
		{
			get { return laMeldung.Text; }
		}

		/// <summary>Meldet die Arbeitskraft mit dieser Nummer (ressourcenheader.aNummer) an; false, wenn es keine gibt.</summary>
		public bool Anmelden(string Nummer)
		{
			tbMitarbeiter.Text = Nummer;
			object id = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
				"SELECT a.ARBEITSKRAFTID FROM arbeitskraft a JOIN ressourcenheader r ON r.RessourcenHeaderID=a.RessourcenHeaderID WHERE r.aNummer=@nr",
				new Parameter("nr", Nummer));
			arbeitskraftID = id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
			laMeldung.Text = arbeitskraftID == 0 ? "Keine Arbeitskraft mit der Nummer " + Nummer + "." : "";
			return arbeitskraftID != 0;
		}

		/// <summary>Wählt Auftrag (Auftragsnummer) und Position (Positionsnummer) für die nächste Buchung.</summary>
		public void AuftragWählen(string AuftragNummer, string PositionsNummer)
		{
			tbAuftrag.Text = AuftragNummer;
			tbPosition.Text = PositionsNummer;
		}

		/// <summary>Die Position zu Auftrags- und Positionsnummer der Eingabe (0: keine)</summary>
		private int PositionSuchen()
		{
			object id = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
				"SELECT p.PositionID FROM fertigungsauftragsposition p JOIN fertigungsauftrag f ON f.AuftragID=p.AuftragID"
				+ " WHERE f.aAuftragNummer=@auftrag AND p.aPositionsNummer=@position",
				new Parameter("auftrag", tbAuftrag.Text.Trim()), new Parameter("position", tbPosition.Text.Trim()));
			return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
		}

		/// <summary>
		/// Startet die Zeit der Art für Arbeitskraft und Position, oder stoppt sie, wenn sie schon läuft.
		/// Gibt die Zeiterfassung zurück (null, wenn Arbeitskraft oder Position fehlen, die Buchung abgelehnt wird oder das
		/// Recht dazu fehlt).
		/// </summary>
		public Zeiterfassung Buchen(Zeitart Art)
		{
			if (!dsPermSet.Edit)
				return null;
			Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
			if (arbeitskraftID == 0 && !Anmelden(tbMitarbeiter.Text.Trim()))
				return null;
			int positionID = PositionSuchen();
			if (positionID == 0)
			{
				laMeldung.Text = "Keine Position " + tbPosition.Text + " im Auftrag " + tbAuftrag.Text + ".";
				return null;
			}
			int id = Zeiterfassung.getID(positionID, arbeitskraftID);
			Zeiterfassung zeit = id == 0 ? new Zeiterfassung(user, new PositionRef(positionID), arbeitskraftID) : new Zeiterfassung(user, id);
			try
			{
				bool gestartet;
				if (Art == Zeitart.TA)
				{
					gestartet = !zeit.TARunning;
					if (gestartet) zeit.StarteTA(); else zeit.StoppeTA();
				}
				else if (Art == Zeitart.TSLohn)
				{
					gestartet = !zeit.TSLohnRunning;
					if (gestartet) zeit.StarteTSLohn(); else zeit.StoppeTSLohn();
				}
				else
				{
					gestartet = !zeit.TSMaschineRunning;
					if (gestartet) zeit.StarteTSMaschine(); else zeit.StoppeTSMaschine();
				}
				laMeldung.Text = Art.ToString() + (gestartet ? " gestartet." : " gestoppt.");
			}
			catch (InvalidOperationException ex)
			{
				laMeldung.Text = ex.Message;
				return null;
			}
			return zeit;
		}

		private void tbMitarbeiter_Leave(object sender, EventArgs e)
		{
			if (tbMitarbeiter.Text.Trim().Length > 0)
				Anmelden(tbMitarbeiter.Text.Trim());
		}

		private void buMitarbeiterSuchen_Click(object sender, EventArgs e)
		{
			using (MitarbeiterSuchDlg dlg = new MitarbeiterSuchDlg(tbMitarbeiter.Text))
			{
				if (dlg.ShowDialog(this) != DialogResult.OK || dlg.GewählteArbeitskraftID == 0)
					return;
				arbeitskraftID = dlg.GewählteArbeitskraftID;
				object nr = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
					"SELECT r.aNummer FROM arbeitskraft a JOIN ressourcenheader r ON r.RessourcenHeaderID=a.RessourcenHeaderID WHERE a.ARBEITSKRAFTID=@id",
					new Parameter("id", arbeitskraftID));
				tbMitarbeiter.Text = nr == null ? "" : nr.ToString();
			}
		}

		private void buEinlagern_Click(object sender, EventArgs e)
		{
			if (!dsPermSet.Edit)
				return;
			using (WaWi2.EinlagernDialog dlg = new WaWi2.EinlagernDialog(Width))
				dlg.ShowDialog(this);
		}

		private void buUmlagern_Click(object sender, EventArgs e)
		{
			if (!dsPermSet.Edit)
				return;
			using (WaWi2.UmlagernDialog dlg = new WaWi2.UmlagernDialog(Width))
				dlg.ShowDialog(this);
		}
	}
}
