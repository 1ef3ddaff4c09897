using System;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Auswahl eines Mitarbeiters (Tabelle personal) über die Personalnummer oder die Suche im
	/// PersonalFormular.
	/// </summary>
	public partial class PersonalPicker : BasePicker, WindowsControlLibrary.IPersonalPicker
	{
		private Personal mitarbeiter = null;
		private bool bewerberAusblenden = true;
		private IContainer components;

		#region Constructors: PersonalPicker()
		public PersonalPicker()
			: base(true)
		{
			InitializeComponent();
		}
		#endregion

		#region Properties: Mitarbeiter/PersID/Anschrift/Image/BereichID/BewerberAusblenden
		/// <summary>
		/// Der gewählte Mitarbeiter; die Textfelder folgen ihm, und die Änderung wird auch bei
		/// null gemeldet.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Personal Mitarbeiter
		{
			get
			{
				return mitarbeiter;
			}
			set
			{
				this.mitarbeiter = value;
				if (value != null)
				{
					this.tbNummer.Text = value.Nummer.ToString();
					this.tbBezeichnung.Text = value.VollName;
				}
				else
				{
					this.tbNummer.Text = "";
					this.tbBezeichnung.Text = "";
				}
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Bewerber werden bei der Eingabe der Nummer nicht gefunden (Voreinstellung), nur
		/// Mitarbeiter.
		/// </summary>
		[DefaultValue(true)]
		public bool BewerberAusblenden
		{
			get { return bewerberAusblenden; }
			set { bewerberAusblenden = value; }
		}

		/// <summary>PersID des gewählten Mitarbeiters, 0 = keiner.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PersID
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.PersID;
				return 0;
			}
			set
			{
				if (value <= 0)
				{
					this.Mitarbeiter = null;
					return;
				}
				this.Mitarbeiter = new Personal(value);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return this.PersID; }
			set { this.PersID = value; }
		}

		[Browsable(false)]
		public Anschrift Anschrift
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.Anschrift;
				return null;
			}
		}

		[Browsable(false)]
		public byte[] Image
		{
			get
			{
				if (this.mitarbeiter != null)
					return this.mitarbeiter.ImageData;
				return null;
			}
		}
		#endregion

		#region Projected Properties: Abteilung/Anrede/Email/Fax/FaxVorw/Funktion/Handy/HandyVorw/Nachname/Tel/Titel/VollerName/Vorname/Vorw
		/// <summary>Ohne gewählten Mitarbeiter geben sie "" zurück.</summary>
		[Browsable(false)]
		public string Abteilung
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Abteilung : ""; }
		}

		[Browsable(false)]
		public string Anrede
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Anrede ?? "" : ""; }
		}

		[Browsable(false)]
		public string Email
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Email : ""; }
		}

		[Browsable(false)]
		public string Fax
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Fax : ""; }
		}

		[Browsable(false)]
		public string FaxVorw
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.FaxVorw : ""; }
		}

		[Browsable(false)]
		public string Funktion
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Funktion : ""; }
		}

		[Browsable(false)]
		public string Handy
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Handy : ""; }
		}

		[Browsable(false)]
		public string HandyVorw
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.HandyVorw : ""; }
		}

		[Browsable(false)]
		public string Nachname
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Name : ""; }
		}

		[Browsable(false)]
		public string Tel
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Tel : ""; }
		}

		[Browsable(false)]
		public string Titel
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Titel ?? "" : ""; }
		}

		/// <summary>Anrede, Titel, Vorname und Nachname; leere Teile werden übersprungen.</summary>
		[Browsable(false)]
		public string VollerName
		{
			get
			{
				string x = "";
				if (Anrede != "")
					x += Anrede + " ";
				if (Titel != "")
					x += Titel + " ";
				if (Vorname != "")
					x += Vorname + " ";
				if (Nachname != "")
					x += Nachname + " ";
				return x.Trim();
			}
		}

		[Browsable(false)]
		public string Vorname
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Vorname : ""; }
		}

		[Browsable(false)]
		public string Vorw
		{
			get { return this.mitarbeiter != null ? this.mitarbeiter.Vorw : ""; }
		}
		#endregion

		/// <summary>
		/// Lädt den Mitarbeiter zur eingegebenen Personalnummer; ein leeres Feld heißt keine
		/// Auswahl. Bei BewerberAusblenden werden nur Mitarbeiter (keine Bewerber) gefunden.
		/// </summary>
		protected override void PickerValidating()
		{
			if (tbNummer.Text == "")
			{
				Mitarbeiter = null;
				return;
			}

			try
			{
				int nummer = int.Parse(this.tbNummer.Text);
				string sql = "SELECT PersID FROM personal WHERE Nummer=?";
				if (bewerberAusblenden)
					sql += " AND bBewerber=0";
				object persID = User.Current.Datenbankverbindung.getScalar(sql, new Parameter("Nummer", nummer));
				if (persID == null || persID is DBNull)
					throw new ApplicationException(Sprachtools.Translate("Ein Mitarbeiter mit dieser Nummer existiert nicht."));
				this.Mitarbeiter = new Personal(Convert.ToInt32(persID));
			}
			catch (Exception)
			{
				// kein Mitarbeiter, die Nummer bleibt mit dem Fokus und der Markierung zur Korrektur stehen (die Basis bricht ab)
				this.mitarbeiter = null;
				this.tbBezeichnung.Text = "";
				throw;
			}
		}

		/// <summary>
		/// Der Standard-Mitarbeiter (Vorlage neuer Mitarbeiter) darf nicht gewählt werden.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			if (mitarbeiter != null && mitarbeiter.PersID == Personal.VordefinierterMitarbeiter)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Standardmitarbeiter darf nicht verwendet werden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			((ISupportInitialize)this.error).BeginInit();
			this.SuspendLayout();
			this.Name = "PersonalPicker";
			((ISupportInitialize)this.error).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
