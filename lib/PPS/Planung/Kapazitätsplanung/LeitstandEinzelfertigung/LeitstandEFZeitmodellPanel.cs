using System;
using System.Drawing;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.BaseControls;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Ein Tag eines Zeitmodells (LEFzeitmodellTag) im Zeitmodell-Dialog und in der Tagesübersicht: Liste der Zeiträume
	/// (von, bis, Anzahl Arbeitskräfte) und darunter die Eingabe eines Zeitraums. Neu legt den eingegebenen Zeitraum über
	/// den Tag, Bearbeiten ersetzt den gewählten, Löschen nimmt ihn heraus (die Regeln stehen in LEFzeitmodellTag).
	/// Wer auf das Panel klickt, wählt es im Dialog aus (Dlg.Select).
	/// </summary>
	public class LeitstandEFZeitmodellPanel : UserControl
	{
		private LEFzeitmodellTag lefZeitmodellTag;
		private ILeitstandEFZeitmodellDialog dlg;
		private bool geschützt;

		private Label laCaption;
		private ListView lvZeiten;
		private WinFormsDateTimePicker dtpVon;
		private WinFormsDateTimePicker dtpBis;
		private NumericUpDown nudAnzahl;

		public LeitstandEFZeitmodellPanel()
		{
			this.laCaption = new Label();
			this.lvZeiten = new ListView();
			this.dtpVon = new WinFormsDateTimePicker();
			this.dtpBis = new WinFormsDateTimePicker();
			this.nudAnzahl = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.SuspendLayout();

			this.laCaption.Dock = DockStyle.Top;
			this.laCaption.Height = 18;
			this.laCaption.Font = new Font(this.Font, FontStyle.Bold);
			this.laCaption.Name = "laCaption";

			this.lvZeiten.Dock = DockStyle.Fill;
			this.lvZeiten.View = View.Details;
			this.lvZeiten.FullRowSelect = true;
			this.lvZeiten.HideSelection = false;
			this.lvZeiten.MultiSelect = false;
			this.lvZeiten.Columns.Add("von", 80);
			this.lvZeiten.Columns.Add("bis", 80);
			this.lvZeiten.Columns.Add("Anzahl", 70, HorizontalAlignment.Right);
			this.lvZeiten.Name = "lvZeiten";
			this.lvZeiten.SelectedIndexChanged += new EventHandler(lvZeiten_SelectedIndexChanged);
			this.lvZeiten.Enter += new EventHandler(Panel_Enter);
			this.lvZeiten.MouseDown += new MouseEventHandler(Panel_MouseDown);

			Panel panelEingabe = new Panel();
			panelEingabe.Dock = DockStyle.Bottom;
			panelEingabe.Height = 26;
			this.dtpVon.Format = DateTimePickerFormat.Custom;
			this.dtpVon.CustomFormat = "HH:mm";
			this.dtpVon.ShowUpDown = true;
			this.dtpVon.SetBounds(0, 2, 70, 22);
			this.dtpVon.Name = "dtpVon";
			this.dtpBis.Format = DateTimePickerFormat.Custom;
			this.dtpBis.CustomFormat = "HH:mm";
			this.dtpBis.ShowUpDown = true;
			this.dtpBis.SetBounds(74, 2, 70, 22);
			this.dtpBis.Name = "dtpBis";
			this.nudAnzahl.Maximum = 10000;
			this.nudAnzahl.SetBounds(148, 2, 60, 22);
			this.nudAnzahl.Name = "nudAnzahl";
			panelEingabe.Controls.Add(this.dtpVon);
			panelEingabe.Controls.Add(this.dtpBis);
			panelEingabe.Controls.Add(this.nudAnzahl);
			foreach (Control c in panelEingabe.Controls)
				c.Enter += new EventHandler(Panel_Enter);

			this.Controls.Add(this.lvZeiten);
			this.Controls.Add(panelEingabe);
			this.Controls.Add(this.laCaption);
			this.Enter += new EventHandler(Panel_Enter);
			this.MouseDown += new MouseEventHandler(Panel_MouseDown);
			this.Size = new Size(320, 204);
			this.ResumeLayout(false);
		}

		public string Caption
		{
			get { return laCaption.Text; }
			set { laCaption.Text = value; }
		}

		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				dtpVon.Enabled = !value;
				dtpBis.Enabled = !value;
				nudAnzahl.Enabled = !value;
				if (dlg != null)
					dlg.UpdateButtons();
			}
		}

		public LEFzeitmodellTag LefZeitmodellTag
		{
			get { return lefZeitmodellTag; }
			set { lefZeitmodellTag = value; }
		}

		public ILeitstandEFZeitmodellDialog Dlg
		{
			get { return dlg; }
			set { dlg = value; }
		}

		public bool NeuEnabled
		{
			get { return !geschützt && lefZeitmodellTag != null; }
		}

		public bool BearbeitenEnabled
		{
			get { return NeuEnabled && GewählterZeitraum() != null; }
		}

		public bool LöschenEnabled
		{
			get { return BearbeitenEnabled; }
		}

		/// <summary>
		/// Zeigt die Zeiträume des Tages in der Liste an.
		/// </summary>
		public void SetAnzeigeZeitmodellTag()
		{
			lvZeiten.BeginUpdate();
			lvZeiten.Items.Clear();
			if (lefZeitmodellTag != null)
			{
				foreach (ArbeitskraftVerfügbarkeit akv in lefZeitmodellTag)
				{
					ListViewItem lvi = new ListViewItem(akv.von.ToString("HH:mm"));
					lvi.SubItems.Add(akv.bis.Date > akv.von.Date ? "24:00" : akv.bis.ToString("HH:mm"));
					lvi.SubItems.Add(akv.Anzahl.ToString());
					lvi.Tag = akv;
					lvZeiten.Items.Add(lvi);
				}
			}
			lvZeiten.EndUpdate();
			if (dlg != null)
				dlg.UpdateButtons();
		}

		/// <summary>
		/// Legt den eingegebenen Zeitraum mit der eingegebenen Anzahl über den Tag.
		/// </summary>
		public void Neu()
		{
			if (!NeuEnabled)
				return;
			int anfang = (int)dtpVon.Value.TimeOfDay.TotalMinutes;
			int ende = (int)dtpBis.Value.TimeOfDay.TotalMinutes;
			lefZeitmodellTag.Add(anfang, ende, (int)nudAnzahl.Value);
			SetAnzeigeZeitmodellTag();
		}

		/// <summary>
		/// Ersetzt den gewählten Zeitraum durch die Eingabe.
		/// </summary>
		public void Bearbeiten()
		{
			ArbeitskraftVerfügbarkeit akv = GewählterZeitraum();
			if (akv == null || !NeuEnabled)
				return;
			lefZeitmodellTag.Remove(akv);
			Neu();
		}

		public void Löschen()
		{
			ArbeitskraftVerfügbarkeit akv = GewählterZeitraum();
			if (akv == null || !NeuEnabled)
				return;
			lefZeitmodellTag.Remove(akv);
			SetAnzeigeZeitmodellTag();
		}

		private ArbeitskraftVerfügbarkeit GewählterZeitraum()
		{
			if (lvZeiten.SelectedItems.Count != 1)
				return null;
			return lvZeiten.SelectedItems[0].Tag as ArbeitskraftVerfügbarkeit;
		}

		private void lvZeiten_SelectedIndexChanged(object sender, EventArgs e)
		{
			ArbeitskraftVerfügbarkeit akv = GewählterZeitraum();
			if (akv != null)
			{
				dtpVon.Value = DateTime.Today.Add(akv.von.TimeOfDay);
				dtpBis.Value = DateTime.Today.Add(akv.bis.TimeOfDay);
				nudAnzahl.Value = Math.Min(nudAnzahl.Maximum, Math.Max(0, akv.Anzahl));
			}
			if (dlg != null)
				dlg.UpdateButtons();
		}

		private void Panel_Enter(object sender, EventArgs e)
		{
			if (dlg != null)
				dlg.Select(this);
		}

		private void Panel_MouseDown(object sender, MouseEventArgs e)
		{
			if (dlg != null)
				dlg.Select(this);
		}
	}
}
