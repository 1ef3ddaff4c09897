using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Bearbeitungsmaske eines Prüfauftrags (aus dem PrüfauftragFormular bei Neu/Bearbeiten geöffnet),
	/// gebaut wie die PrüfplanEditFormular: Nummer, Bezeichnung, Typ, Status und Prüfplan des Auftrags;
	/// Speichern schreibt sie mit Prüfauftrag.Save, beim Schließen wird der Editiermodus verlassen.
	/// </summary>
	public class PrüfauftragEditForm : ZephirBaseForm2
	{
		private Prüfauftrag aktPrüfauftrag;
		private bool speichert;

		private ZephirTabControl tcPrüfauftragEdit;
		private TabPage tpStammdaten;
		private ZephirLabel laNummer;
		private ZephirTextBox tbNummer;
		private ZephirLabel laBezeichnung;
		private ZephirTextBox tbBezeichnung;
		private ZephirLabel laTyp;
		private ZephirComboBox cobTyp;
		private ZephirLabel laStatus;
		private ZephirComboBox cobStatus;
		private ZephirLabel laPrüfplan;
		private PrüfplanPicker ucPrüfplan;

		public PrüfauftragEditForm(Prüfauftrag prüfauftrag) : base(CallaTia.LizenzTyp.WaWi_QMS, "")
		{
			InitializeComponent();

			InitZephirBaseClass(null, tcPrüfauftragEdit, false);

			this.aktPrüfauftrag = prüfauftrag;
			this.Text = Sprachtools.Translate("Prüfauftrag ") + prüfauftrag.Nummer;

			cobTyp.Items.AddRange(Enum.GetNames(typeof(PrüfauftragTyp)));
			cobStatus.Items.AddRange(Enum.GetNames(typeof(PrüfauftragStatus)));

			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			if (aktPrüfauftrag == null)
				return;
			tbNummer.Text = aktPrüfauftrag.Nummer;
			tbBezeichnung.Text = aktPrüfauftrag.Bezeichnung;
			cobTyp.SelectedItem = Enum.GetName(typeof(PrüfauftragTyp), aktPrüfauftrag.Typ);
			cobStatus.SelectedItem = Enum.GetName(typeof(PrüfauftragStatus), aktPrüfauftrag.Status);
			ucPrüfplan.Prüfplan = aktPrüfauftrag.Prüfplan;
		}

		/// <summary>
		/// Überträgt die Eingaben in den Prüfauftrag.
		/// </summary>
		private void DatenAusDialog()
		{
			aktPrüfauftrag.Nummer = tbNummer.Text;
			aktPrüfauftrag.Bezeichnung = tbBezeichnung.Text;
			if (cobTyp.SelectedItem != null)
				aktPrüfauftrag.Typ = (PrüfauftragTyp)Enum.Parse(typeof(PrüfauftragTyp), (string)cobTyp.SelectedItem);
			if (cobStatus.SelectedItem != null)
				aktPrüfauftrag.Status = (PrüfauftragStatus)Enum.Parse(typeof(PrüfauftragStatus), (string)cobStatus.SelectedItem);
			aktPrüfauftrag.Prüfplan = ucPrüfplan.Prüfplan;
			aktPrüfauftrag.SetModified();
		}

		protected override bool Speichern()
		{
			if (aktPrüfauftrag == null || speichert)
				return false;
			speichert = true;
			try
			{
				if (!ValidateAllControls(tcPrüfauftragEdit))
					return false;
				DatenAusDialog();
				if (tbNummer.Text == "")
				{
					MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Nummer ein."),
						Sprachtools.Translate("Prüfauftrag bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
				aktPrüfauftrag.Save();
				MaskenLaden();
				return true;
			}
			catch (ApplicationException exc)
			{
				MessageBox.Show(this, exc.Message);
				return false;
			}
			finally
			{
				speichert = false;
			}
		}

		protected override void Verwerfen()
		{
			aktPrüfauftrag.Reject();
			MaskenLaden();
		}

		protected override void OnClosed(EventArgs e)
		{
			// wie beim Prüfplan: der Editiermodus wird beim Schließen immer verlassen
			aktPrüfauftrag.LeaveEditmode();
			base.OnClosed(e);
		}

		private void InitializeComponent()
		{
			this.tcPrüfauftragEdit = new ZephirTabControl();
			this.tpStammdaten = new TabPage();
			this.laNummer = new ZephirLabel();
			this.tbNummer = new ZephirTextBox();
			this.laBezeichnung = new ZephirLabel();
			this.tbBezeichnung = new ZephirTextBox();
			this.laTyp = new ZephirLabel();
			this.cobTyp = new ZephirComboBox();
			this.laStatus = new ZephirLabel();
			this.cobStatus = new ZephirComboBox();
			this.laPrüfplan = new ZephirLabel();
			this.ucPrüfplan = new PrüfplanPicker();
			this.tcPrüfauftragEdit.SuspendLayout();
			this.tpStammdaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcPrüfauftragEdit
			// 
			this.tcPrüfauftragEdit.Controls.Add(this.tpStammdaten);
			this.tcPrüfauftragEdit.Dock = DockStyle.Fill;
			this.tcPrüfauftragEdit.Name = "tcPrüfauftragEdit";
			// 
			// tpStammdaten
			// 
			this.tpStammdaten.Controls.AddRange(new Control[] { this.laNummer, this.tbNummer, this.laBezeichnung, this.tbBezeichnung, this.laTyp, this.cobTyp, this.laStatus, this.cobStatus, this.laPrüfplan, this.ucPrüfplan });
			this.tpStammdaten.Name = "tpStammdaten";
			this.tpStammdaten.Text = Sprachtools.Translate("Stammdaten");
			int y = 16;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { laNummer, tbNummer }, new Control[] { laBezeichnung, tbBezeichnung },
				new Control[] { laTyp, cobTyp }, new Control[] { laStatus, cobStatus }, new Control[] { laPrüfplan, ucPrüfplan } })
			{
				zeile[0].SetBounds(12, y + 3, 100, 20);
				zeile[1].SetBounds(120, y, 300, 22);
				y += 30;
			}
			this.laNummer.Text = Sprachtools.Translate("Nummer");
			this.laBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			this.laTyp.Text = Sprachtools.Translate("Typ");
			this.laStatus.Text = Sprachtools.Translate("Status");
			this.laPrüfplan.Text = Sprachtools.Translate("Prüfplan");
			this.cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			// 
			// PrüfauftragEditForm
			// 
			this.ClientSize = new System.Drawing.Size(460, 240);
			this.Controls.Add(this.tcPrüfauftragEdit);
			this.Name = "PrüfauftragEditForm";
			this.tpStammdaten.ResumeLayout(false);
			this.tcPrüfauftragEdit.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
