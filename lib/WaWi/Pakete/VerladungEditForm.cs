using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	/// <summary>
	/// Kopfdaten einer Verladung bearbeiten (Beschreibung, Frachtführer- und Sendungsnummer, geliefert); OK speichert
	/// sie. Bearbeiten = false zeigt sie nur an. Darunter die Sendungen der Verladung (sendung3) mit der Zahl ihrer
	/// Positionen: "Neue Sendung" legt eine an (eine neue Verladung wird dazu erst gespeichert), "Überführen" übernimmt
	/// Belegpositionen in die gewählte Sendung (VerladungÜberführungFormular).
	/// </summary>
	public class VerladungEditForm : ZephirDialog
	{
		private readonly Verladung verladung;
		private readonly bool bearbeiten;

		private ZephirLabel laNummer;
		private ZephirLabel laBeschreibung;
		private ZephirLabel laFrachtführer;
		private ZephirLabel laSendung;
		private ZephirTextBox tbNummer;
		private ZephirTextBox tbBeschreibung;
		private ZephirTextBox tbFrachtführer;
		private ZephirTextBox tbSendung;
		private ZephirCheckBox cbGeliefert;
		private ListView lvSendungen;
		private Button btNeueSendung, btÜberführen;

		public VerladungEditForm(Verladung Verladung, bool Bearbeiten)
		{
			InitializeComponent();
			verladung = Verladung;
			bearbeiten = Bearbeiten;
			Text = Sprachtools.Translate("Verladung") + " " + verladung.ToString();
			tbNummer.Text = verladung.Nummer + "/" + verladung.Jahr;
			tbBeschreibung.Text = verladung.Beschreibung;
			tbFrachtführer.Text = verladung.Frachtführernummer;
			tbSendung.Text = verladung.Sendungsnummer;
			cbGeliefert.Checked = verladung.Geliefert;
			tbBeschreibung.ReadOnly = tbFrachtführer.ReadOnly = tbSendung.ReadOnly = !bearbeiten;
			cbGeliefert.Enabled = bearbeiten;
			btNeueSendung.Enabled = btÜberführen.Enabled = bearbeiten;
			SendungenLaden();
		}

		private void SendungenLaden()
		{
			lvSendungen.Items.Clear();
			if (verladung.IsNew)
				return;
			foreach (System.Collections.IList zeile in WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getmore(
				"SELECT s.sendung3id, s.abeschreibung, (SELECT COUNT(*) FROM sendung3position sp JOIN sendung3ls ls ON ls.sendung3lsid=sp.sendung3lsid" +
				" WHERE ls.sendung3id=s.sendung3id) FROM sendung3 s WHERE s.verladungid=@id ORDER BY s.position", new DatabaseLibrary.Parameter("id", verladung.ID)))
			{
				Sendung3 sendung = new Sendung3(Convert.ToInt32(zeile[0]));
				lvSendungen.Items.Add(new ListViewItem(new[] { sendung.ColNummer, Convert.ToString(zeile[1]), Convert.ToString(zeile[2]) }) { Tag = sendung });
			}
		}

		/// <summary>Legt die nächste Sendung der Verladung an (eine neue Verladung wird vorher gespeichert) und wählt sie.</summary>
		public Sendung3 NeueSendung()
		{
			if (verladung.IsNew)
				Speichern();
			DatabaseLibrary.DB_Connection db = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			int position = Convert.ToInt32(db.getScalar("SELECT IFNULL(MAX(position),0)+1 FROM sendung3 WHERE verladungid=@id", new DatabaseLibrary.Parameter("id", verladung.ID)));
			int id = db.InsertValues_ID("sendung3", new DatabaseLibrary.Parameter("verladungid", verladung.ID), new DatabaseLibrary.Parameter("position", position),
				new DatabaseLibrary.Parameter("kundeid", verladung.KundeID), new DatabaseLibrary.Parameter("abeschreibung", verladung.Beschreibung),
				new DatabaseLibrary.Parameter("dtgeaendert", DateTime.Now));
			SendungenLaden();
			foreach (ListViewItem item in lvSendungen.Items)
				item.Selected = ((Sendung3)item.Tag).ID == id;
			return new Sendung3(id);
		}

		private void btNeueSendung_Click(object sender, EventArgs e)
		{
			NeueSendung();
		}

		private void btÜberführen_Click(object sender, EventArgs e)
		{
			if (lvSendungen.SelectedItems.Count == 0)
				return;
			using (WaWi.Belege.Verkauf.VerladungÜberführungFormular dlg = new WaWi.Belege.Verkauf.VerladungÜberführungFormular((Sendung3)lvSendungen.SelectedItems[0].Tag))
				dlg.ShowDialog(this);
			SendungenLaden();
		}

		public Verladung Verladung { get { return verladung; } }

		/// <summary>Übernimmt die Eingaben in die Verladung und speichert sie.</summary>
		public void Speichern()
		{
			verladung.Beschreibung = tbBeschreibung.Text;
			verladung.Frachtführernummer = tbFrachtführer.Text;
			verladung.Sendungsnummer = tbSendung.Text;
			verladung.Geliefert = cbGeliefert.Checked;
			verladung.Speichern();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (DialogResult == DialogResult.OK && bearbeiten && verladung.Editiermodus)
				Speichern();
		}

		private void InitializeComponent()
		{
			laNummer = new ZephirLabel();
			laBeschreibung = new ZephirLabel();
			laFrachtführer = new ZephirLabel();
			laSendung = new ZephirLabel();
			tbNummer = new ZephirTextBox();
			tbBeschreibung = new ZephirTextBox();
			tbFrachtführer = new ZephirTextBox();
			tbSendung = new ZephirTextBox();
			cbGeliefert = new ZephirCheckBox();
			SuspendLayout();
			int y = 14;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { laNummer, tbNummer }, new Control[] { laBeschreibung, tbBeschreibung },
				new Control[] { laFrachtführer, tbFrachtführer }, new Control[] { laSendung, tbSendung } })
			{
				zeile[0].SetBounds(16, y, 120, 22);
				zeile[1].SetBounds(140, y, 220, 22);
				Controls.Add(zeile[0]);
				Controls.Add(zeile[1]);
				y += 30;
			}
			laNummer.Text = "Nummer";
			laBeschreibung.Text = "Beschreibung";
			laFrachtführer.Text = "Frachtführer-Nr.";
			laSendung.Text = "Sendungsnummer";
			tbNummer.ReadOnly = true;
			tbNummer.Name = "tbNummer";
			tbBeschreibung.Name = "tbBeschreibung";
			tbFrachtführer.Name = "tbFrachtführer";
			tbSendung.Name = "tbSendung";
			cbGeliefert.Name = "cbGeliefert";
			cbGeliefert.Text = "geliefert";
			cbGeliefert.SetBounds(140, y, 220, 22);
			Controls.Add(cbGeliefert);
			y += 30;
			lvSendungen = new ListView();
			lvSendungen.View = View.Details;
			lvSendungen.FullRowSelect = true;
			lvSendungen.MultiSelect = false;
			lvSendungen.HideSelection = false;
			lvSendungen.Columns.Add(Sprachtools.Translate("Sendung"), 70);
			lvSendungen.Columns.Add(Sprachtools.Translate("Beschreibung"), 180);
			lvSendungen.Columns.Add(Sprachtools.Translate("Positionen"), 80);
			lvSendungen.SetBounds(16, y, 344, 140);
			lvSendungen.Name = "lvSendungen";
			lvSendungen.ItemActivate += btÜberführen_Click;
			Controls.Add(lvSendungen);
			y += 146;
			btNeueSendung = new Button();
			btNeueSendung.Text = Sprachtools.Translate("Neue Sendung");
			btNeueSendung.SetBounds(16, y, 160, 24);
			btNeueSendung.Click += btNeueSendung_Click;
			btÜberführen = new Button();
			btÜberführen.Text = Sprachtools.Translate("Überführen");
			btÜberführen.SetBounds(200, y, 160, 24);
			btÜberführen.Click += btÜberführen_Click;
			Controls.Add(btNeueSendung);
			Controls.Add(btÜberführen);
			ClientSize = new System.Drawing.Size(380, y + 32 + 40);
			Name = "VerladungEditForm";
			ResumeLayout(false);
		}
	}
}
