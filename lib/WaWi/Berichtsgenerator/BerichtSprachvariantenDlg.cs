using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Berichtsgenerator
{
	/// <summary>
	/// Sprachvarianten der Bezeichnung (tabart1) und der Bemerkungen (tabart2) eines Berichts, wie der
	/// Sprachvarianten-Dialog der Formulare: der Text der Basissprache ist der der Maske; hat der Bericht noch
	/// keine Sprachvarianten, bekommt er sie hier (gespeichert werden sie mit dem Bericht).
	/// </summary>
	public class BerichtSprachvariantenDlg : ZephirDialog
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox gbBezeichnung;
		private GroupBox gbBemerkungen;

		public MehrsprachenTextTab tabart1;
		public MehrsprachenTextTab tabart2;

		public BerichtSprachvariantenDlg(BenutzerReport Bericht, string Bezeichnung, string Bemerkungen)
		{
			InitializeComponent();
			// ohne angemeldeten Benutzer (Designer) bleibt der Dialog leer
			if (User.Current == null)
				return;

			if (Bericht.BezeichnungSprachvarianten == null)
				Bericht.BezeichnungSprachvarianten = new MehrsprachenText(User.Current, 0, false);
			if (Bericht.BemerkungenSprachvarianten == null)
				Bericht.BemerkungenSprachvarianten = new MehrsprachenText(User.Current, 0, false);
			TextDerBasisspracheSetzen(Bericht.BezeichnungSprachvarianten, Bezeichnung);
			TextDerBasisspracheSetzen(Bericht.BemerkungenSprachvarianten, Bemerkungen);

			foreach (MehrsprachenTextTab tab in new MehrsprachenTextTab[] { tabart1, tabart2 })
			{
				tab.User = User.Current;
				tab.MandantenspracheModus = false;
				tab.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
				tab.tabcontrolsnichtsynchronisieren = false;
			}
			tabart1.MehrsprachenText = Bericht.BezeichnungSprachvarianten;
			tabart2.MehrsprachenText = Bericht.BemerkungenSprachvarianten;
		}

		/// <summary>
		/// Der Eintrag der Basissprache des Benutzers bekommt den Text der Maske.
		/// </summary>
		private static void TextDerBasisspracheSetzen(MehrsprachenText Text, string Wert)
		{
			Text.RtfModus = false;
			foreach (SprachText st in Text.Texte)
			{
				if (st.SprachID == User.Current.Sprache.BasisSprachID)
				{
					st.Rtf = Converter.ConvertTextToRtf(Wert);
					break;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.gbBezeichnung = new System.Windows.Forms.GroupBox();
			this.tabart1 = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
			this.gbBemerkungen = new System.Windows.Forms.GroupBox();
			this.tabart2 = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
			this.gbBezeichnung.SuspendLayout();
			this.gbBemerkungen.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbBezeichnung
			// 
			this.gbBezeichnung.Controls.Add(this.tabart1);
			this.gbBezeichnung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbBezeichnung.Location = new System.Drawing.Point(0, 0);
			this.gbBezeichnung.Name = "gbBezeichnung";
			this.gbBezeichnung.Size = new System.Drawing.Size(607, 120);
			this.gbBezeichnung.TabIndex = 0;
			this.gbBezeichnung.TabStop = false;
			this.gbBezeichnung.Text = "Bezeichnung";
			// 
			// tabart1
			// 
			this.tabart1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabart1.Name = "tabart1";
			this.tabart1.TabIndex = 0;
			// 
			// gbBemerkungen
			// 
			this.gbBemerkungen.Controls.Add(this.tabart2);
			this.gbBemerkungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBemerkungen.Location = new System.Drawing.Point(0, 120);
			this.gbBemerkungen.Name = "gbBemerkungen";
			this.gbBemerkungen.Size = new System.Drawing.Size(607, 191);
			this.gbBemerkungen.TabIndex = 1;
			this.gbBemerkungen.TabStop = false;
			this.gbBemerkungen.Text = "Bemerkungen";
			// 
			// tabart2
			// 
			this.tabart2.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabart2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabart2.Name = "tabart2";
			this.tabart2.TabIndex = 0;
			// 
			// BerichtSprachvariantenDlg
			// 
			this.ClientSize = new System.Drawing.Size(607, 351);
			this.Controls.Add(this.gbBemerkungen);
			this.Controls.Add(this.gbBezeichnung);
			this.Name = "BerichtSprachvariantenDlg";
			this.Text = "Sprachvarianten";
			this.Controls.SetChildIndex(this.gbBezeichnung, 0);
			this.Controls.SetChildIndex(this.gbBemerkungen, 0);
			this.gbBezeichnung.ResumeLayout(false);
			this.gbBemerkungen.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
