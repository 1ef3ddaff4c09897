using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// The artists' roles (artistroles) of the streamdb database: search on the left, the role's name
	/// and its shares in titles and albums on the right. As a dialog (ArtistRolePicker) OK hands the
	/// chosen role back in AktRolle. Built like DistributionAlbumFormular.
	/// </summary>
	public class ArtistRoleFormular : ZephirBaseForm2
	{
		private DB_Connection streamdbcon;
		private ArtistRole aktRolle;
		private bool speichert;

		private ArtistRoleSuchPanel ucRollen;
		private ZephirTabControl tcRollen;
		private TabPage tpRolle;
		private FocusableGroupBox gbRolle;
		private ZephirLabel laRolle;
		private ZephirTextBox tbRolle;
		private FocusableGroupBox gbZuordnungen;
		private RoleListView lvZuordnungen;

		public ArtistRoleFormular()
			: base(default(CallaTia.LizenzTyp), "")
		{
			InitializeComponent();
		}

		public ArtistRoleFormular(bool dialog) : this()
		{
			isLoading = true;
			Init();
			buOK.Visible = dialog;
			buAbbrechen.Visible = dialog;
			buErweitern.Visible = dialog;
			if (dialog)
				ucRollen.Size = new System.Drawing.Size(ucRollen.Size.Width, ucRollen.Size.Height - 32);
			isLoading = false;
		}

		private void Init()
		{
			InitZephirBaseClass(ucRollen, tcRollen, false);
			if (StreamDBStatic.StreamDbCon == null)
				StreamDBStatic.StreamDbCon = new DB_Connection("streamdb", User.Current.Datenbankverbindung.Server, User.Current.Datenbankverbindung.Port, User.Current.Datenbankverbindung.User, User.Current.Datenbankverbindung.Password);
			StreamDBStatic.OpenForms.Add(this);
			streamdbcon = StreamDBStatic.StreamDbCon;
			tsÄnderungen.Visible = false;

			ucRollen.VorauswahlSetzen(null);
			ucRollen.SucheBeginnen();
			ucRollen.SuchfeldFokussieren();
			ucRollen.ActiveListView.ItemActivate += new EventHandler(RollenListView_ItemActivate);
			ucRollen.ActiveListView.SelectedIndexChanged += new EventHandler(RollenListView_SelectedIndexChanged);
			tbRolle.ContentChanged += new EventHandler(ModifiedHandler);
			SetEditable(tcRollen, false);
			UpdateButtons();
		}

		public ArtistRole AktRolle
		{
			get { return aktRolle; }
		}

		protected override IDatensatz Datensatz
		{
			get { return aktRolle; }
		}

		protected override void Verwerfen()
		{
			editiermodus = false;
		}

		protected override void UpdateButtons()
		{
			bool geladen = aktRolle != null;
			tsBearbeiten.Enabled = geladen && !editiermodus;
			tsSpeichern.Enabled = geladen && (aktRolle.Modified || aktRolle.IsNew);
			tsVerwerfen.Enabled = tsSpeichern.Enabled;
			tsLöschen.Enabled = geladen && !aktRolle.IsNew;
		}

		protected override void Neu()
		{
			aktRolle = new ArtistRole(streamdbcon);
			LeereMaskeLaden(tcRollen);
			lvZuordnungen.Items.Clear();
			Bearbeiten();
		}

		protected override void Bearbeiten()
		{
			SetEditable(tcRollen, true);
			editiermodus = true;
			UpdateButtons();
		}

		protected override void Löschen()
		{
			if (aktRolle == null || aktRolle.IsNew)
				return;
			try
			{
				aktRolle.Delete();
				aktRolle = null;
				LeereMaskeLaden(tcRollen);
				ucRollen.SucheBeginnen();
				UpdateButtons();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void MaskenLaden()
		{
			tbRolle.Text = aktRolle.RoleName;
			lvZuordnungen.FillListView(null, null, null, aktRolle);
		}

		/// <summary>
		/// A role name stands once: a new role, or a renamed one, whose name another role has is refused.
		/// </summary>
		protected override bool Speichern()
		{
			if (aktRolle == null || speichert || !ValidateAllControls(tcRollen))
				return false;
			try
			{
				speichert = true;
				string name = tbRolle.Text.Trim();
				if (name != aktRolle.RoleName && ArtistRole.RoleSchonVorhanden(name))
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Rolle {0} gibt es schon.", name));
					return false;
				}
				aktRolle.RoleName = name;
				aktRolle.Save();
				editiermodus = false;
				SetEditable(tcRollen, false);
				ucRollen.SucheBeginnen();
				UpdateButtons();
				return true;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			finally
			{
				speichert = false;
			}
		}

		private void ModifiedHandler(object sender, EventArgs args)
		{
			if (aktRolle == null || !editiermodus || aktRolle.Modified)
				return;
			aktRolle.SetModified();
			UpdateButtons();
		}

		private void RollenListView_SelectedIndexChanged(object sender, EventArgs args)
		{
			if (ucRollen.ActiveListView.SelectedItems.Count != 1)
				return;
			editiermodus = false;
			Speicherabfrage();
			if (ucRollen.ActiveListView.SelectedItems.Count > 0)
			{
				aktRolle = new ArtistRole(streamdbcon);
				aktRolle.Load((int)ucRollen.ActiveListView.SelectedItems[0].Tag);
				MaskenLaden();
			}
			SetEditable(tcRollen, false);
			UpdateButtons();
		}

		private void RollenListView_ItemActivate(object sender, EventArgs args)
		{
			if (aktRolle != null && tsBearbeiten.Enabled)
				Bearbeiten();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			tbRolle.ContentChanged -= new EventHandler(ModifiedHandler);
			base.OnClosing(e);
			if (e.Cancel)
				tbRolle.ContentChanged += new EventHandler(ModifiedHandler);
		}

		protected override void OnClosed(EventArgs e)
		{
			if (StreamDBStatic.OpenForms.Contains(this))
			{
				StreamDBStatic.OpenForms.Remove(this);
				if (StreamDBStatic.OpenForms.Count == 0)
				{
					StreamDBStatic.StreamDbCon.Close();
					StreamDBStatic.StreamDbCon = null;
				}
			}
			base.OnClosed(e);
		}

		private void InitializeComponent()
		{
			ucRollen = new ArtistRoleSuchPanel();
			tcRollen = new ZephirTabControl();
			tpRolle = new TabPage();
			gbRolle = new FocusableGroupBox();
			laRolle = new ZephirLabel();
			tbRolle = new ZephirTextBox();
			gbZuordnungen = new FocusableGroupBox();
			lvZuordnungen = new RoleListView();
			tcRollen.SuspendLayout();
			tpRolle.SuspendLayout();
			gbRolle.SuspendLayout();
			gbZuordnungen.SuspendLayout();
			SuspendLayout();
			ucRollen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			ucRollen.AutomatischeSuche = true;
			ucRollen.Location = new System.Drawing.Point(0, 48);
			ucRollen.Name = "ucRollen";
			ucRollen.ProtectedSperre = true;
			ucRollen.Size = new System.Drawing.Size(394, 544);
			ucRollen.SucheBeimStart = true;
			tcRollen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcRollen.Controls.Add(tpRolle);
			tcRollen.Location = new System.Drawing.Point(396, 48);
			tcRollen.Size = new System.Drawing.Size(568, 580);
			tpRolle.Controls.Add(gbZuordnungen);
			tpRolle.Controls.Add(gbRolle);
			tpRolle.Text = Sprachtools.Translate("Rolle");
			gbRolle.Controls.Add(tbRolle);
			gbRolle.Controls.Add(laRolle);
			gbRolle.Dock = DockStyle.Top;
			gbRolle.Size = new System.Drawing.Size(554, 56);
			gbRolle.Text = Sprachtools.Translate("Rolle");
			laRolle.Location = new System.Drawing.Point(8, 22);
			laRolle.Size = new System.Drawing.Size(80, 21);
			laRolle.Text = Sprachtools.Translate("Rollenname");
			tbRolle.Location = new System.Drawing.Point(96, 22);
			tbRolle.Size = new System.Drawing.Size(300, 21);
			tbRolle.MaxLength = 255;
			gbZuordnungen.Controls.Add(lvZuordnungen);
			gbZuordnungen.Dock = DockStyle.Fill;
			gbZuordnungen.Text = Sprachtools.Translate("Zuordnungen");
			lvZuordnungen.Dock = DockStyle.Fill;
			ClientSize = new System.Drawing.Size(966, 630);
			Controls.Add(tcRollen);
			Controls.Add(ucRollen);
			Name = "ArtistRoleFormular";
			Text = Sprachtools.Translate("Rollen");
			gbZuordnungen.ResumeLayout(false);
			gbRolle.ResumeLayout(false);
			tpRolle.ResumeLayout(false);
			tcRollen.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
