using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.KategorienControls
{
	/// <summary>
	/// Wählt eine Kategorie aus einem Kategorienbaum: ein Textfeld mit dem Pfad der gewählten Kategorie und ein
	/// Knopf, der den Baum zur Auswahl zeigt.
	/// </summary>
	public class KategorienPicker : UserControl
	{
		public TextBox tbPath;
		private Button buSuchen;
		private User user;
		private KategorienTyp kategorienTyp = KategorienTyp.None;
		private Kategorie kategorie;
		private int lieferantID = -1;
		private bool geschützt;
		private bool protectable = true;

		/// <summary>Nach jeder Änderung der Auswahl.</summary>
		public event EventHandler AuswahlGeändert;

		public KategorienPicker()
		{
			tbPath = new TextBox();
			buSuchen = new Button();
			SuspendLayout();
			tbPath.ReadOnly = true;
			tbPath.Location = new Point(0, 0);
			tbPath.Name = "tbPath";
			tbPath.TabIndex = 0;
			buSuchen.Name = "buSuchen";
			buSuchen.Size = new Size(24, 20);
			buSuchen.TabIndex = 1;
			buSuchen.Text = "...";
			buSuchen.Click += new EventHandler(buSuchen_Click);
			Controls.Add(tbPath);
			Controls.Add(buSuchen);
			Name = "KategorienPicker";
			Size = new Size(200, 20);
			ResumeLayout(false);
			PerformLayout();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (tbPath == null)
				return;
			tbPath.Width = Math.Max(0, Width - buSuchen.Width - 2);
			buSuchen.Location = new Point(Width - buSuchen.Width, 0);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get { return user ?? User.Current; }
			set { user = value; }
		}

		/// <summary>Der Baum, aus dem gewählt wird.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KategorienTyp KategorienTyp
		{
			get { return kategorienTyp; }
			set { kategorienTyp = value ?? KategorienTyp.None; }
		}

		/// <summary>Nur Kategorien dieses Lieferanten (und solche ohne Lieferant); -1 für alle.</summary>
		[DefaultValue(-1)]
		public int LieferantID
		{
			get { return lieferantID; }
			set { lieferantID = value; }
		}

		/// <summary>Schreibgeschützt: die Auswahl kann nicht geändert werden.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value && protectable;
				buSuchen.Enabled = !geschützt;
			}
		}

		/// <summary>false: <see cref="Protected"/> wirkt nicht.</summary>
		[DefaultValue(true)]
		public bool Protectable
		{
			get { return protectable; }
			set { protectable = value; }
		}

		/// <summary>
		/// Eine Kategorie ist gewählt und es ist nicht die Wurzel des Typs (deren ID der Wert des Typs ist).
		/// </summary>
		[Browsable(false)]
		public bool KategorieIstAusgewählt => Kategorie != null && KategorienID != (int)KategorienTyp;

		/// <summary>Die gewählte Kategorie oder null.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Kategorie Kategorie
		{
			get { return kategorie; }
			set
			{
				kategorie = value;
				tbPath.Text = value == null ? "" : value.FullPath;
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			}
		}

		/// <summary>Die ID der gewählten Kategorie, 0 wenn keine gewählt ist.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int KategorienID
		{
			get { return kategorie == null ? 0 : kategorie.KategorienID; }
			set { Kategorie = value <= 0 ? null : new Kategorie(User, value); }
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			if (geschützt)
				return;
			using (KategorienAuswahlDialog dlg = new KategorienAuswahlDialog(User, kategorienTyp, lieferantID, KategorienID)) {
				if (dlg.ShowDialog(FindForm()) == DialogResult.OK && dlg.Kategorie != null)
					Kategorie = dlg.Kategorie;
			}
		}
	}
}
