using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	/// <summary>
	/// Picker eines Anlageguts (Maschinen-, Werkzeug- und Ressourcenmasken): die Inventarnummer wird
	/// beim Verlassen gesucht, "Suchen" zeigt die Anlagengüter im AnlagenGutSuchPanel zur Auswahl.
	/// </summary>
	public class AnlagengutPicker : WindowsControlLibrary.Base.BasePicker
	{
		private Anlagengut anlagengut;
		private System.ComponentModel.IContainer components;

		public AnlagengutPicker()
		{
			InitializeComponent();
		}

		#region Methoden

		private void UpdatePicker()
		{
			tbNummer.Text = anlagengut != null ? anlagengut.InventarNr : "";
			tbBezeichnung.Text = anlagengut != null ? anlagengut.Bezeichnung : "";
			OnAuswahlGeändert();
		}

		/// <summary>
		/// Auswahl im Suchpanel: Doppelklick oder OK übernimmt die gewählte Zeile (Tag = AnlagengutID).
		/// </summary>
		protected override bool Suchen()
		{
			using (Form dlg = new Form())
			using (AnlagenGutSuchPanel suchPanel = new AnlagenGutSuchPanel())
			{
				Button buOK = new Button();
				Button buAbbrechen = new Button();
				Panel panelButtons = new Panel();
				dlg.Text = Sprachtools.Translate("Anlagegut auswählen");
				dlg.Size = new Size(900, 560);
				dlg.StartPosition = FormStartPosition.CenterParent;
				buOK.Text = Sprachtools.Translate("OK");
				buOK.DialogResult = DialogResult.OK;
				buOK.Dock = DockStyle.Right;
				buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
				buAbbrechen.DialogResult = DialogResult.Cancel;
				buAbbrechen.Dock = DockStyle.Right;
				panelButtons.Height = 30;
				panelButtons.Dock = DockStyle.Bottom;
				panelButtons.Controls.Add(buOK);
				panelButtons.Controls.Add(buAbbrechen);
				suchPanel.Dock = DockStyle.Fill;
				dlg.Controls.Add(suchPanel);
				dlg.Controls.Add(panelButtons);
				dlg.AcceptButton = buOK;
				dlg.CancelButton = buAbbrechen;
				suchPanel.tbSuche.Text = tbNummer.Text;
				suchPanel.AnlageGutListView.DoubleClick += (s, e) => dlg.DialogResult = DialogResult.OK;
				dlg.Shown += (s, e) => suchPanel.SucheBeginnen();
				if (dlg.ShowDialog(this) == DialogResult.OK && suchPanel.AnlageGutListView.SelectedItems.Count > 0)
				{
					this.Anlagengut = new Anlagengut((int)suchPanel.AnlageGutListView.SelectedItems[0].Tag);
					return true;
				}
			}
			return false;
		}

		protected override void PickerValidating()
		{
			// Load liefert zu einer unbekannten Inventarnummer ein Anlagegut mit der ID 0.
			Anlagengut gefunden = tbNummer.Text.Length > 0 ? Anlagengut.Load(tbNummer.Text) : null;
			anlagengut = gefunden != null && gefunden.ID != 0 ? gefunden : null;
			UpdatePicker();
		}
		#endregion

		#region Properties

		public Anlagengut Anlagengut
		{
			get { return anlagengut; }
			set
			{
				anlagengut = value;
				UpdatePicker();
			}
		}

		/// <summary>
		/// Die Inventarnummer im Eingabefeld.
		/// </summary>
		public string AnlagengutNummer
		{
			get { return tbNummer.Text; }
			set { tbNummer.Text = value; }
		}
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// AnlagengutPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AnlagengutPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
