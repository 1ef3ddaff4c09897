/*
 * Lets the user pick a material by typing its number or choosing it in an article search dialog,
 * and shows its number and description side by side. Init and the Material setter fill both boxes
 * from existing data. Leaving the number box or finishing a search runs PickerValidating, which
 * resolves the typed number to a Material and raises OnAuswahlGeändert. The field nummer remembers
 * the last resolved number so unchanged input is not looked up again, and Klick forces a lookup
 * after a search. The article with ID 1 stands for a direct article shown as "*".
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Arbeitsgänge;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using Globalization = WindowsControlLibrary.Globalization;

namespace PPS.Betriebsmittel
{
	public class MaterialPicker : BasePicker
	{
		protected ErrorProvider errorProvider;

		private bool Klick;
		/// <summary>
		/// Current selection, written by Init, the Material setter, PickerValidating and Suchen.
		/// </summary>
		private Material aktMaterial;
		private string nummer = "";
		private string bezeichnung = "";

		public MaterialPicker() : base(true)
		{
			InitializeComponent();
			errorProvider = new ErrorProvider();
		}

		public void Init(EigenleistungMaterial eigenMaterial)
		{
			if (eigenMaterial == null)
				throw new ArgumentNullException();
			if (eigenMaterial.Artikel == null)
				throw new ArgumentNullException();

			aktMaterial = new Material(eigenMaterial.Artikel);

			// Direct articles show "*" instead of a number. Keeping the shown value in nummer
			// means a later PickerValidating with unchanged text does no new lookup.
			nummer = eigenMaterial.IsDirektArtikel ? "*" : eigenMaterial.Nummer;
			SetNummerAndBezeichnung(nummer, eigenMaterial.Bezeichnung);
		}

		public void Init(MaterialPosition matPos)
		{
			if (matPos == null)
				throw new ArgumentNullException();
			if (matPos.Artikel == null)
				throw new ArgumentNullException();

			aktMaterial = new Material(matPos.Artikel);

			nummer = matPos.IsDirektArtikel ? "*" : matPos.PrintNummer;
			SetNummerAndBezeichnung(nummer, matPos.PrintBezeichnung);
		}

		public void PickerLeeren()
		{
			SetNummerAndBezeichnung("","");
		}

		public bool getFocus
		{
			get { return tbNummer.Focused; }
		}

		public void setFocus()
		{
			tbNummer.Focus();
		}

		public bool DirektArtikel
		{
			// True for the ID 1 article, which PickerValidating also uses for empty or "*" input
			// and for numbers it cannot resolve.
			get { return (this.aktMaterial != null && this.aktMaterial.ID == 1); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MaterialNummer
		{
			get { return tbNummer.Text; }
		}

		public Material Material
		{
			get 
			{
				return this.aktMaterial; 
			}
			set 
			{ 
				this.aktMaterial = value;
				if (value != null)
					SetNummerAndBezeichnung(value.Nummer, value.Bezeichnung);
				else
				{
					tbNummer.Text = string.Empty;
					tbBezeichnung.Text = string.Empty;
				}
				// Raised for null as well, so listeners also learn that the selection was cleared.
				OnAuswahlGeändert();
			}
		}

		private void SetNummerAndBezeichnung(string Nummer,string Bezeichnung)
		{
			tbNummer.Text = Nummer;
			tbBezeichnung.Text = Bezeichnung;
		}

		protected override void PickerValidating()
		{
			string nummer = tbNummer.Text.Trim();
			string bez = tbBezeichnung.Text.Trim();
            // Runs only when the box is empty, the text differs from the last resolved number
            // ignoring case, or Suchen has set Klick. For example, with nummer "A100", typing
            // "a100" changes nothing.
            if (nummer.Length == 0 || string.Compare(this.nummer, nummer, true) != 0 || Klick)
            {
                Klick = false;
                try
                {
                    // Set before the lookup so the catch block shows "*" if loading fails.
                    this.nummer = "*";
                    if (nummer.Length == 0 || nummer == "*")
                    {
                        this.aktMaterial = new Material(Artikel.Load(1));
						// For a direct article, the description the user typed is kept.
						this.bezeichnung = bez;
                        SetNummerAndBezeichnung(this.nummer, tbBezeichnung.Text);
                        OnAuswahlGeändert();
                        return;
                    }

                    if (nummer.Length > 0)
                    {
                        this.aktMaterial = new Material(nummer);
                        this.nummer = this.aktMaterial.Nummer;
                        this.bezeichnung = this.aktMaterial.Bezeichnung;
                        SetNummerAndBezeichnung(aktMaterial.Nummer, this.aktMaterial.Bezeichnung);
                        OnAuswahlGeändert();
                    }
                }
                catch
                {
                    // Any lookup failure falls back to the ID 1 article. The number box then shows
                    // "*" and the unresolved input moves to the description, so "X9" becomes "*"
                    // and "X9".
                    this.aktMaterial = new Material(Artikel.Load(1));
                    SetNummerAndBezeichnung(this.nummer, nummer);
                    OnAuswahlGeändert();
                }
            }
		}

		protected override bool Suchen()
		{
			// The search is limited to materials and starts from the current number text. The
			// dialog is owned by the containing form or, if there is none, the main window.
			using (ArtikelFormular fMaterial = new ArtikelFormular(WaWi.Artikel.Artikelstamm.Artikelsuche.SuchePPSinWaWi.nurMaterial, true, tbNummer.Text))
			{
				if (fMaterial.ShowDialog(FindForm() ?? FenvitoBaseForm4.MainWindow) == DialogResult.OK)
				{
					aktMaterial = fMaterial.GewählteVariante != null ? new Material(fMaterial.GewählteVariante) : null;
					if (aktMaterial != null)
					{
						try
						{
							// Choosing the ID 1 article is refused. The exception is caught below,
							// which clears both boxes and puts focus back on the number box.
							if (aktMaterial.ID == 1)
								throw new Exception(Globalization.Sprachtools.Translate("Der Voreinstellungsartikel darf nicht ausgewählt werden."));
							Artikel artikel = Artikel.Load(aktMaterial.ID);
							tbNummer.Text = artikel.Artikelnummer;
							// Klick forces PickerValidating to reload even when the number matches
							// the stored one.
							Klick = true;
							PickerValidating();
						}
						catch 
						{
                            SetNummerAndBezeichnung("","");
							setFocus();
						}
					}
					else
					{
						Klick = true;
						PickerValidating();
					}

				}
				else
				{					
						// After a cancel, the current text is validated again, forced by Klick.
						Klick = true;
						PickerValidating();
				}
			}
			return true;
		}

		public override string Text
		{
			get { return tbNummer.Text; }
		}

		private void OnBezeichnungValidating(object sender, CancelEventArgs e)
		{
			// Cancelling keeps focus in the description box while it is empty.
			e.Cancel = tbBezeichnung.Text.Length == 0;
		}

		private void OnLeaveNummer(object sender, EventArgs e)
		{
			PickerValidating();
		}

		private void OnLeave(object sender,EventArgs e)
		{
			// When the control is left, focus returns to the first empty box.
			if (tbNummer.Text.Length == 0)
			{
				tbNummer.Select();
				tbNummer.Focus();
			}
			else if (tbBezeichnung.Text.Length == 0)
			{
				tbBezeichnung.Select();
				tbBezeichnung.Focus();
			}

		}

		private void OnBezeichnungChanged(object sender, EventArgs e)
		{
			// The error mark applies only while the description is editable, and it shows when a
			// number is present without a description.
			if (!tbBezeichnung.Protected)
			{
				if (tbNummer.Text.Length > 0 && tbBezeichnung.Text.Length == 0)
				{
					errorProvider.SetError(this, Globalization.Sprachtools.Translate("Das Bezeichnungfeld darf nicht leer sein!"));
				}
				else
				{
					errorProvider.SetError(this, "");
				}
			}
		}

		#region Vom Komponenten-Designer verwalteter Code

		/// <summary>
		/// Wird auf die Komponente angewendet. 
		/// </summary>
        private void InitializeComponent()
        {
            this.lBezeichnung = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.Size = new System.Drawing.Size(96, 21);
            this.tbNummer.Leave += new System.EventHandler(this.OnLeaveNummer);
            // 
            // buSuchen
            // 
            this.buSuchen.Location = new System.Drawing.Point(146, 0);
            this.buSuchen.Size = new System.Drawing.Size(19, 22);
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.Dock = System.Windows.Forms.DockStyle.None;
            this.tbBezeichnung.Location = new System.Drawing.Point(208, 0);
            this.tbBezeichnung.Protected = false;
            this.tbBezeichnung.ReadOnly = false;
            this.tbBezeichnung.Size = new System.Drawing.Size(168, 21);
            this.tbBezeichnung.TabStop = true;
            this.tbBezeichnung.ContentChanged += new System.EventHandler(this.OnBezeichnungChanged);
            this.tbBezeichnung.Validating += new System.ComponentModel.CancelEventHandler(this.OnBezeichnungValidating);
            // 
            // lBezeichnung
            // 
            this.lBezeichnung.Location = new System.Drawing.Point(119, 0);
            this.lBezeichnung.Name = "lBezeichnung";
            this.lBezeichnung.Size = new System.Drawing.Size(80, 21);
            this.lBezeichnung.TabIndex = 3;
            this.lBezeichnung.Text = "Bezeichnung";
            this.lBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Controls.Add(this.lBezeichnung);
            // 
            // MaterialPicker
            // 
            this.Name = "MaterialPicker";
            this.Size = new System.Drawing.Size(376, 22);
            this.Leave += new System.EventHandler(this.OnLeave);
            this.Controls.SetChildIndex(this.lBezeichnung, 0);
            this.Controls.SetChildIndex(this.tbNummer, 0);
            this.Controls.SetChildIndex(this.buSuchen, 0);
            this.Controls.SetChildIndex(this.tbBezeichnung, 0);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>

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
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lBezeichnung;
		#endregion
    }
}
