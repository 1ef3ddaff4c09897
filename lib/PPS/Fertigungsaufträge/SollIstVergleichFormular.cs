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
	/// Soll-Ist-Vergleich eines Fertigungsauftrags: je Position Soll- und Istmenge, Ausschuss und die
	/// Soll- und Istzeiten (Rüsten und Bearbeitung) aus fertigungsauftragsposition in Minuten, dazu die Summen
	/// der Arbeitsgänge (die Kopfzeile trägt deren Summe).
	/// Ohne Auftrags-ID (Menü) wird der Auftrag über seine Nummer gewählt.
	/// </summary>
	public class SollIstVergleichFormular : Form
	{
		private ZephirLabel laAuftrag;
		private ZephirTextBox tbAuftragNummer;
		private ZephirButton buLaden;
		private ZephirLabel laBezeichnung;
		private ListView lvPositionen;
		private ZephirLabel laSumme;

		private int auftragID;
		private decimal summeSollzeit;
		private decimal summeIstzeit;

		public SollIstVergleichFormular()
		{
			InitializeComponent();
		}

		public SollIstVergleichFormular(int AuftragID) : this()
		{
			Laden(AuftragID);
		}

		private void InitializeComponent()
		{
			laAuftrag = new ZephirLabel();
			tbAuftragNummer = new ZephirTextBox();
			buLaden = new ZephirButton();
			laBezeichnung = new ZephirLabel();
			lvPositionen = new ListView();
			laSumme = new ZephirLabel();
			SuspendLayout();

			laAuftrag.Location = new Point(8, 11);
			laAuftrag.Size = new Size(110, 20);
			laAuftrag.Text = "Auftragsnummer";
			tbAuftragNummer.Location = new Point(120, 8);
			tbAuftragNummer.Size = new Size(150, 20);
			tbAuftragNummer.KeyDown += tbAuftragNummer_KeyDown;
			buLaden.Location = new Point(280, 6);
			buLaden.Size = new Size(80, 24);
			buLaden.Text = "Laden";
			buLaden.Click += buLaden_Click;
			laBezeichnung.Location = new Point(370, 11);
			laBezeichnung.Size = new Size(400, 20);

			lvPositionen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvPositionen.Location = new Point(8, 38);
			lvPositionen.Size = new Size(776, 390);
			lvPositionen.View = View.Details;
			lvPositionen.FullRowSelect = true;
			lvPositionen.Columns.Add("Pos.", 60);
			lvPositionen.Columns.Add("Typ", 90);
			lvPositionen.Columns.Add("Sollmenge", 85, HorizontalAlignment.Right);
			lvPositionen.Columns.Add("Istmenge", 85, HorizontalAlignment.Right);
			lvPositionen.Columns.Add("Ausschuss", 85, HorizontalAlignment.Right);
			lvPositionen.Columns.Add("Abweichung", 85, HorizontalAlignment.Right);
			lvPositionen.Columns.Add("Sollzeit (min)", 85, HorizontalAlignment.Right);
			lvPositionen.Columns.Add("Istzeit (min)", 85, HorizontalAlignment.Right);
			lvPositionen.Columns.Add("Zeitabw. (min)", 85, HorizontalAlignment.Right);

			laSumme.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			laSumme.Location = new Point(8, 434);
			laSumme.Size = new Size(776, 20);

			ClientSize = new Size(792, 460);
			Controls.AddRange(new Control[] { laAuftrag, tbAuftragNummer, buLaden, laBezeichnung, lvPositionen, laSumme });
			Name = "SollIstVergleichFormular";
			Text = "Soll-Ist-Vergleich";
			ResumeLayout(false);
		}

		/// <summary>Der angezeigte Auftrag (0: keiner)</summary>
		public int AuftragID
		{
			get { return auftragID; }
		}

		/// <summary>Summe der Sollzeiten (Rüst- und Bearbeitungszeit) der Arbeitsgänge in Minuten</summary>
		public decimal SummeSollzeit
		{
			get { return summeSollzeit; }
		}

		/// <summary>Summe der Istzeiten (Rüst- und Bearbeitungszeit) der Arbeitsgänge in Minuten</summary>
		public decimal SummeIstzeit
		{
			get { return summeIstzeit; }
		}

		public ListView Positionen
		{
			get { return lvPositionen; }
		}

		/// <summary>Sucht den Auftrag zur Nummer und zeigt ihn; false, wenn es keinen gibt.</summary>
		public bool Laden(string AuftragNummer)
		{
			object id = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(
				"SELECT AuftragID FROM fertigungsauftrag WHERE aAuftragNummer=@nr", new Parameter("nr", AuftragNummer));
			if (id == null || id == DBNull.Value)
				return false;
			Laden(Convert.ToInt32(id));
			return true;
		}

		public void Laden(int AuftragID)
		{
			DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
			auftragID = AuftragID;
			summeSollzeit = 0;
			summeIstzeit = 0;
			lvPositionen.BeginUpdate();
			lvPositionen.Items.Clear();
			using (DataReaderEx rd = db.getResultReaderEx("SELECT aAuftragNummer, COALESCE(aBez2,'') AS aBez2 FROM fertigungsauftrag WHERE AuftragID=@id",
				new Parameter("id", AuftragID)))
			{
				if (rd.Read())
				{
					tbAuftragNummer.Text = rd.GetString("aAuftragNummer");
					laBezeichnung.Text = rd.GetString("aBez2");
				}
			}
			using (DataReaderEx rd = db.getResultReaderEx("SELECT PositionID, aPositionsNummer, eTyp,"
				+ " COALESCE(fpSollmenge,0) AS soll, COALESCE(fpIstmenge,0) AS ist, COALESCE(fpAusschuss,0) AS ausschuss,"
				+ " " + Minuten("fpRuestzeitSoll") + "+" + Minuten("fpSollzeit") + " AS sollzeit, " + Minuten("fpRuestzeitIst") + "+" + Minuten("fpIstzeit") + " AS istzeit"
				+ " FROM fertigungsauftragsposition WHERE AuftragID=@id ORDER BY aPositionsNummer, PositionID",
				new Parameter("id", AuftragID)))
			{
				while (rd.Read())
				{
					decimal soll = rd.GetDecimal("soll");
					decimal ist = rd.GetDecimal("ist");
					decimal sollzeit = rd.GetDecimal("sollzeit");
					decimal istzeit = rd.GetDecimal("istzeit");
					FAPositionsTyp typ = FAPositionsTyp.GetByID(Convert.ToInt32(rd.GetValue("eTyp")));
					ListViewItem lvi = new ListViewItem(rd.GetString("aPositionsNummer"));
					lvi.SubItems.Add(typ == null ? "" : typ.ToString());
					lvi.SubItems.Add(soll.ToString("0.###"));
					lvi.SubItems.Add(ist.ToString("0.###"));
					lvi.SubItems.Add(rd.GetDecimal("ausschuss").ToString("0.###"));
					lvi.SubItems.Add((ist - soll).ToString("0.###"));
					lvi.SubItems.Add(sollzeit.ToString("0.##"));
					lvi.SubItems.Add(istzeit.ToString("0.##"));
					lvi.SubItems.Add((istzeit - sollzeit).ToString("0.##"));
					lvi.Tag = Convert.ToInt32(rd.GetValue("PositionID"));
					lvPositionen.Items.Add(lvi);
					if (typ == FAPositionsTyp.Arbeitsgang)
					{
						summeSollzeit += sollzeit;
						summeIstzeit += istzeit;
					}
				}
			}
			lvPositionen.EndUpdate();
			laSumme.Text = "Summe Sollzeit: " + summeSollzeit.ToString("0.##") + "   Summe Istzeit: " + summeIstzeit.ToString("0.##")
				+ "   Abweichung: " + (summeIstzeit - summeSollzeit).ToString("0.##");
		}

		/// <summary>Eine Zeitspalte in Minuten: nach dem Faktor (Sekunden) ihrer Einheit in Spalte…WE, ohne Einheit wie gespeichert.</summary>
		private static string Minuten(string Spalte)
		{
			return "COALESCE(" + Spalte + ",0)*COALESCE((SELECT e.fpFaktor FROM ppseinheit e WHERE e.EinheitID=" + Spalte + "WE),60)/60";
		}

		private void buLaden_Click(object sender, EventArgs e)
		{
			if (!Laden(tbAuftragNummer.Text.Trim()))
			{
				lvPositionen.Items.Clear();
				laSumme.Text = "";
				laBezeichnung.Text = "Kein Fertigungsauftrag mit dieser Nummer.";
			}
		}

		private void tbAuftragNummer_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				buLaden_Click(sender, EventArgs.Empty);
		}
	}
}
