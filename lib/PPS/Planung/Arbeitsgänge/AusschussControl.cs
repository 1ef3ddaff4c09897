using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Eingabe des Ausschusses eines Arbeitsgangs (AusschussObjekt der Eigenleistung): Ausschussquote in
	/// Prozent und fester Ausschuss als Menge. Wie das ProduktionZeitEingabeControl meldet es jede
	/// geänderte Eingabe über MyValidating; AusschussObjekt liefert die Werte als neues Objekt.
	/// </summary>
	public class AusschussControl : UserControl
	{
		private ZephirLabel laQuote;
		private DecimalTextBox tbQuote;
		private ZephirLabel laFix;
		private EinheitenControl ucFix;

		private bool loading;
		private bool editMode;

		public event CancelEventHandler MyValidating;

		public AusschussControl()
		{
			InitializeComponent();
			ucFix.EinheitKategorie = EinheitKategorie.Menge;
			tbQuote.Validating += new CancelEventHandler(Eingabe_Validating);
			ucFix.ContentChanged += new EventHandler(ucFix_ContentChanged);
			EditMode = false;
		}

		/// <summary>
		/// Im Editiermodus sind die Eingaben frei, sonst schreibgeschützt.
		/// </summary>
		public bool EditMode
		{
			get { return editMode; }
			set
			{
				editMode = value;
				tbQuote.Protected = !editMode;
				ucFix.Protected = !editMode;
			}
		}

		/// <summary>
		/// Schreibschutz unabhängig vom Editiermodus.
		/// </summary>
		public bool Protected
		{
			get { return !editMode; }
			set { EditMode = !value; }
		}

		/// <summary>
		/// Zeigt die Werte von "ausschuss" (null: kein Ausschuss).
		/// </summary>
		public void Init(AusschussObjekt ausschuss)
		{
			loading = true;
			try
			{
				tbQuote.Value = ausschuss == null ? 0m : ausschuss.AusschussQuote;
				if (ausschuss != null && ausschuss.AusschussFix != null)
					ucFix.WertEinheit = new WertEinheit(ausschuss.AusschussFix);
				else
					ucFix.WertEinheit = null;
			}
			finally
			{
				loading = false;
			}
		}

		/// <summary>
		/// Die eingegebenen Werte als neues AusschussObjekt.
		/// </summary>
		public AusschussObjekt AusschussObjekt
		{
			get
			{
				AusschussObjekt ao = new AusschussObjekt();
				ao.AusschussQuote = tbQuote.Value;
				ao.AusschussFix = ucFix.WertEinheit == null ? null : new WertEinheit(ucFix.WertEinheit);
				return ao;
			}
		}

		private void Eingabe_Validating(object sender, CancelEventArgs e)
		{
			if (!loading && editMode && MyValidating != null)
				MyValidating(this, e);
		}

		private void ucFix_ContentChanged(object sender, EventArgs e)
		{
			if (!loading && editMode && MyValidating != null)
				MyValidating(this, new CancelEventArgs());
		}

		private void InitializeComponent()
		{
			this.laQuote = new ZephirLabel();
			this.tbQuote = new DecimalTextBox();
			this.laFix = new ZephirLabel();
			this.ucFix = new EinheitenControl();
			this.SuspendLayout();
			this.laQuote.SetBounds(3, 6, 110, 20);
			this.laQuote.Text = Sprachtools.Translate("Ausschuss in %");
			this.tbQuote.SetBounds(118, 3, 90, 22);
			this.tbQuote.Name = "tbQuote";
			this.laFix.SetBounds(3, 34, 110, 20);
			this.laFix.Text = Sprachtools.Translate("Ausschuss fix");
			this.ucFix.SetBounds(118, 31, 160, 22);
			this.ucFix.Name = "ucFix";
			this.Controls.AddRange(new Control[] { this.laQuote, this.tbQuote, this.laFix, this.ucFix });
			this.Name = "AusschussControl";
			this.Size = new System.Drawing.Size(290, 60);
			this.ResumeLayout(false);
		}
	}
}
