using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace AnlagenBuchhaltung.AnlageTeile
{
	/// <summary>
	/// Eingabe einer Veränderung der Anschaffungskosten eines Anlagegutes (Zugang, nachträgliche AK,
	/// AK-Minderung, Zuschuss, Teilabgang …), nach dem Muster der BestandTeileForm: OK speichert den
	/// Eintrag, bei einem Fehler bleibt der Dialog offen.
	/// </summary>
	public class AkVeränderungenForm : ZephirDialog
	{
		private AnlageTeil aktVeränderung;
		private FlowLayoutPanel fluss;
		private ZephirDatePicker dateDatum;
		private ZephirTextBox tbBezeichnung;
		private ZephirComboBox cobArt;
		private DecimalTextBox tbEinkaufspreis;
		private DecimalTextBox tbAnschNK;
		private DecimalTextBox tbPreisnachlass;
		private ZephirTextBox tbBelegNr;

		public AkVeränderungenForm(AnlageTeil Veränderung)
		{
			InitializeComponent();
			aktVeränderung = Veränderung;
			foreach (AkVeränderung art in new AkVeränderung[] { AkVeränderung.Zugang, AkVeränderung.NachträglicheAk, AkVeränderung.AkMinderung, AkVeränderung.Zuschuss, AkVeränderung.Teilabgang })
				cobArt.Items.Add(art);
			MaskenLaden();
			if (!aktVeränderung.IsNew)
				aktVeränderung.QueryEditmode();
		}

		private void MaskenLaden()
		{
			dateDatum.ZephirValue = aktVeränderung.DateKaufdatum;
			tbBezeichnung.Text = aktVeränderung.Bezeichnung;
			foreach (AkVeränderung art in cobArt.Items)
				if (aktVeränderung.AkVeränderung != null && art.ID == aktVeränderung.AkVeränderung.ID)
					cobArt.SelectedItem = art;
			if (cobArt.SelectedIndex < 0)
				cobArt.SelectedIndex = 0;
			tbEinkaufspreis.Value = aktVeränderung.Einkaufspreis;
			tbAnschNK.Value = aktVeränderung.Anschaffungsnebenkosten;
			tbPreisnachlass.Value = aktVeränderung.Preisnachlass;
			tbBelegNr.Text = aktVeränderung.BelegNr;
		}

		private bool Speichern()
		{
			if (!ZephirDialogHelper.ValidateAllControls(fluss))
				return false;
			try
			{
				aktVeränderung.DateKaufdatum = dateDatum.ZephirValue;
				aktVeränderung.Bezeichnung = tbBezeichnung.Text;
				aktVeränderung.AkVeränderung = (AkVeränderung)cobArt.SelectedItem;
				aktVeränderung.Einkaufspreis = tbEinkaufspreis.Value;
				aktVeränderung.Anschaffungsnebenkosten = tbAnschNK.Value;
				aktVeränderung.Preisnachlass = tbPreisnachlass.Value;
				aktVeränderung.BelegNr = tbBelegNr.Text;
				aktVeränderung.Save();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			return true;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (DialogResult == DialogResult.OK && !Speichern())
			{
				DialogResult = DialogResult.Cancel;
				e.Cancel = true;
				return;
			}
			if (!aktVeränderung.IsNew)
				aktVeränderung.LeaveEditmode();
		}

		private void InitializeComponent()
		{
			fluss = new FlowLayoutPanel();
			dateDatum = new ZephirDatePicker();
			tbBezeichnung = new ZephirTextBox();
			cobArt = new ZephirComboBox();
			tbEinkaufspreis = new DecimalTextBox();
			tbAnschNK = new DecimalTextBox();
			tbPreisnachlass = new DecimalTextBox();
			tbBelegNr = new ZephirTextBox();
			cobArt.DropDownStyle = ComboBoxStyle.DropDownList;
			fluss.Dock = DockStyle.Fill;
			fluss.FlowDirection = FlowDirection.TopDown;
			Feld("Datum", dateDatum);
			Feld("Bezeichnung", tbBezeichnung);
			Feld("Art", cobArt);
			Feld("Einkaufspreis / HK", tbEinkaufspreis);
			Feld("Anschaffungsnebenkosten", tbAnschNK);
			Feld("Preisnachlass", tbPreisnachlass);
			Feld("Beleg-Nr.", tbBelegNr);
			Controls.Add(fluss);
			ClientSize = new Size(360, 420);
			Text = Sprachtools.Translate("AK-Veränderung");
		}

		private void Feld(string Text, Control Feld)
		{
			ZephirLabel label = new ZephirLabel();
			label.Text = Sprachtools.Translate(Text);
			label.AutoSize = true;
			Feld.Width = 200;
			fluss.Controls.Add(label);
			fluss.Controls.Add(Feld);
		}
	}
}
