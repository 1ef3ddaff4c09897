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
	/// The artists (artists) of the streamdb database: search on the left, on the right the artist's
	/// name, address (adressen), bank account (bankverbindungen) and shares in titles and albums
	/// (rolezuordnungen). Built like ArtistRoleFormular.
	/// </summary>
	public class ArtistFormular : ZephirBaseForm2
	{
		private DB_Connection streamdbcon;
		private Artist aktArtist;
		private bool speichert;

		private ArtistSuchPanel ucArtists;
		private ZephirTabControl tcArtists;
		private TabPage tpArtist;
		private FocusableGroupBox gbArtist;
		private ZephirLabel laName;
		private ZephirTextBox tbName;
		private ZephirLabel laVorname;
		private ZephirTextBox tbVorname;
		private ZephirLabel laStrasse;
		private ZephirTextBox tbStrasse;
		private ZephirLabel laPlzOrt;
		private ZephirTextBox tbPlz;
		private ZephirTextBox tbOrt;
		private ZephirLabel laRegion;
		private ZephirTextBox tbRegion;
		private ZephirLabel laLand;
		private ZephirTextBox tbLand;
		private ZephirLabel laIBAN;
		private ZephirTextBox tbIBAN;
		private ZephirLabel laBIC;
		private ZephirTextBox tbBIC;
		private FocusableGroupBox gbZuordnungen;
		private RoleListView lvZuordnungen;

		public ArtistFormular()
			: base(default(CallaTia.LizenzTyp), "")
		{
			InitializeComponent();
		}

		public ArtistFormular(bool dialog) : this()
		{
			isLoading = true;
			Init();
			buOK.Visible = dialog;
			buAbbrechen.Visible = dialog;
			buErweitern.Visible = dialog;
			if (dialog)
				ucArtists.Size = new System.Drawing.Size(ucArtists.Size.Width, ucArtists.Size.Height - 32);
			isLoading = false;
		}

		private void Init()
		{
			InitZephirBaseClass(ucArtists, tcArtists, false);
			if (StreamDBStatic.StreamDbCon == null)
				StreamDBStatic.StreamDbCon = new DB_Connection("streamdb", User.Current.Datenbankverbindung.Server, User.Current.Datenbankverbindung.Port, User.Current.Datenbankverbindung.User, User.Current.Datenbankverbindung.Password);
			StreamDBStatic.OpenForms.Add(this);
			streamdbcon = StreamDBStatic.StreamDbCon;
			tsÄnderungen.Visible = false;

			ucArtists.VorauswahlSetzen(null);
			ucArtists.SucheBeginnen();
			ucArtists.SuchfeldFokussieren();
			ucArtists.ActiveListView.ItemActivate += new EventHandler(ArtistListView_ItemActivate);
			ucArtists.ActiveListView.SelectedIndexChanged += new EventHandler(ArtistListView_SelectedIndexChanged);
			foreach (ZephirTextBox tb in Felder)
				tb.ContentChanged += new EventHandler(ModifiedHandler);
			SetEditable(tcArtists, false);
			UpdateButtons();
		}

		private ZephirTextBox[] Felder
		{
			get { return new ZephirTextBox[] { tbName, tbVorname, tbStrasse, tbPlz, tbOrt, tbRegion, tbLand, tbIBAN, tbBIC }; }
		}

		public Artist AktArtist
		{
			get { return aktArtist; }
		}

		public ArtistSuchPanel SuchPanel
		{
			get { return ucArtists; }
		}

		protected override IDatensatz Datensatz
		{
			get { return aktArtist; }
		}

		protected override void Verwerfen()
		{
			editiermodus = false;
		}

		protected override void UpdateButtons()
		{
			bool geladen = aktArtist != null;
			tsBearbeiten.Enabled = geladen && !editiermodus;
			tsSpeichern.Enabled = geladen && (aktArtist.Modified || aktArtist.IsNew);
			tsVerwerfen.Enabled = tsSpeichern.Enabled;
			tsLöschen.Enabled = geladen && !aktArtist.IsNew;
		}

		protected override void Neu()
		{
			aktArtist = new Artist(streamdbcon);
			LeereMaskeLaden(tcArtists);
			lvZuordnungen.Items.Clear();
			Bearbeiten();
		}

		protected override void Bearbeiten()
		{
			SetEditable(tcArtists, true);
			editiermodus = true;
			UpdateButtons();
		}

		protected override void Löschen()
		{
			if (aktArtist == null || aktArtist.IsNew)
				return;
			try
			{
				aktArtist.Delete();
				aktArtist = null;
				LeereMaskeLaden(tcArtists);
				lvZuordnungen.Items.Clear();
				ucArtists.SucheBeginnen();
				UpdateButtons();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void MaskenLaden()
		{
			tbName.Text = aktArtist.Name;
			tbVorname.Text = aktArtist.Vorname;
			tbStrasse.Text = aktArtist.Adresse.Strasse;
			tbPlz.Text = aktArtist.Adresse.Plz;
			tbOrt.Text = aktArtist.Adresse.Ort;
			tbRegion.Text = aktArtist.Adresse.Region;
			tbLand.Text = aktArtist.Adresse.Land;
			tbIBAN.Text = aktArtist.Bankverbindung.IBAN;
			tbBIC.Text = aktArtist.Bankverbindung.BIC;
			lvZuordnungen.FillListView(null, null, aktArtist, null);
		}

		/// <summary>
		/// Saves address and bank account first (each only when its fields changed), then the artist
		/// with their IDs.
		/// </summary>
		protected override bool Speichern()
		{
			if (aktArtist == null || speichert || !ValidateAllControls(tcArtists))
				return false;
			try
			{
				speichert = true;
				Adresse adresse = aktArtist.Adresse;
				if (adresse.Strasse != tbStrasse.Text || adresse.Plz != tbPlz.Text || adresse.Ort != tbOrt.Text || adresse.Region != tbRegion.Text || adresse.Land != tbLand.Text)
				{
					adresse.Strasse = tbStrasse.Text;
					adresse.Plz = tbPlz.Text;
					adresse.Ort = tbOrt.Text;
					adresse.Region = tbRegion.Text;
					adresse.Land = tbLand.Text;
					adresse.SetModified();
					adresse.Save();
				}
				Bankverbindung bank = aktArtist.Bankverbindung;
				if (bank.IBAN != tbIBAN.Text || bank.BIC != tbBIC.Text)
				{
					bank.IBAN = tbIBAN.Text;
					bank.BIC = tbBIC.Text;
					bank.SetModified();
					bank.Save();
				}
				aktArtist.Name = tbName.Text.Trim();
				aktArtist.Vorname = tbVorname.Text.Trim();
				aktArtist.Adresse = adresse.IsNew ? null : adresse;
				aktArtist.Bankverbindung = bank.IsNew ? null : bank;
				aktArtist.Save();
				editiermodus = false;
				SetEditable(tcArtists, false);
				ucArtists.SucheBeginnen();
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
			if (aktArtist == null || !editiermodus || aktArtist.Modified)
				return;
			aktArtist.SetModified();
			UpdateButtons();
		}

		private void ArtistListView_SelectedIndexChanged(object sender, EventArgs args)
		{
			if (ucArtists.ActiveListView.SelectedItems.Count != 1)
				return;
			editiermodus = false;
			Speicherabfrage();
			if (ucArtists.ActiveListView.SelectedItems.Count > 0)
			{
				aktArtist = new Artist(streamdbcon);
				aktArtist.Load((int)ucArtists.ActiveListView.SelectedItems[0].Tag);
				MaskenLaden();
			}
			SetEditable(tcArtists, false);
			UpdateButtons();
		}

		private void ArtistListView_ItemActivate(object sender, EventArgs args)
		{
			if (aktArtist != null && tsBearbeiten.Enabled)
				Bearbeiten();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			foreach (ZephirTextBox tb in Felder)
				tb.ContentChanged -= new EventHandler(ModifiedHandler);
			base.OnClosing(e);
			if (e.Cancel)
				foreach (ZephirTextBox tb in Felder)
					tb.ContentChanged += new EventHandler(ModifiedHandler);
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

		private ZephirLabel Beschriftung(string text, int x, int y)
		{
			ZephirLabel la = new ZephirLabel();
			la.Location = new System.Drawing.Point(x, y);
			la.Size = new System.Drawing.Size(80, 21);
			la.Text = Sprachtools.Translate(text);
			gbArtist.Controls.Add(la);
			return la;
		}

		private ZephirTextBox Feld(int x, int y, int breite, int länge)
		{
			ZephirTextBox tb = new ZephirTextBox();
			tb.Location = new System.Drawing.Point(x, y);
			tb.Size = new System.Drawing.Size(breite, 21);
			tb.MaxLength = länge;
			gbArtist.Controls.Add(tb);
			return tb;
		}

		private void InitializeComponent()
		{
			ucArtists = new ArtistSuchPanel();
			tcArtists = new ZephirTabControl();
			tpArtist = new TabPage();
			gbArtist = new FocusableGroupBox();
			gbZuordnungen = new FocusableGroupBox();
			lvZuordnungen = new RoleListView();
			tcArtists.SuspendLayout();
			tpArtist.SuspendLayout();
			gbArtist.SuspendLayout();
			gbZuordnungen.SuspendLayout();
			SuspendLayout();
			ucArtists.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			ucArtists.AutomatischeSuche = true;
			ucArtists.Location = new System.Drawing.Point(0, 48);
			ucArtists.Name = "ucArtists";
			ucArtists.ProtectedSperre = true;
			ucArtists.Size = new System.Drawing.Size(394, 544);
			ucArtists.SucheBeimStart = true;
			tcArtists.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcArtists.Controls.Add(tpArtist);
			tcArtists.Location = new System.Drawing.Point(396, 48);
			tcArtists.Size = new System.Drawing.Size(568, 580);
			tpArtist.Controls.Add(gbZuordnungen);
			tpArtist.Controls.Add(gbArtist);
			tpArtist.Text = Sprachtools.Translate("Artist");
			gbArtist.Dock = DockStyle.Top;
			gbArtist.Size = new System.Drawing.Size(554, 190);
			gbArtist.Text = Sprachtools.Translate("Artist");
			laName = Beschriftung("Name", 8, 22);
			tbName = Feld(96, 22, 180, 255);
			laVorname = Beschriftung("Vorname", 284, 22);
			tbVorname = Feld(366, 22, 180, 255);
			laStrasse = Beschriftung("Straße", 8, 50);
			tbStrasse = Feld(96, 50, 450, 255);
			laPlzOrt = Beschriftung("PLZ / Ort", 8, 78);
			tbPlz = Feld(96, 78, 70, 20);
			tbOrt = Feld(172, 78, 374, 255);
			laRegion = Beschriftung("Region", 8, 106);
			tbRegion = Feld(96, 106, 180, 255);
			laLand = Beschriftung("Land", 284, 106);
			tbLand = Feld(366, 106, 180, 255);
			laIBAN = Beschriftung("IBAN", 8, 148);
			tbIBAN = Feld(96, 148, 260, 50);
			laBIC = Beschriftung("BIC", 364, 148);
			tbBIC = Feld(416, 148, 130, 20);
			gbZuordnungen.Controls.Add(lvZuordnungen);
			gbZuordnungen.Dock = DockStyle.Fill;
			gbZuordnungen.Text = Sprachtools.Translate("Zuordnungen");
			lvZuordnungen.Dock = DockStyle.Fill;
			ClientSize = new System.Drawing.Size(966, 630);
			Controls.Add(tcArtists);
			Controls.Add(ucArtists);
			Name = "ArtistFormular";
			Text = Sprachtools.Translate("StreamDB - Artists");
			gbZuordnungen.ResumeLayout(false);
			gbArtist.ResumeLayout(false);
			tpArtist.ResumeLayout(false);
			tcArtists.ResumeLayout(false);
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// Search panel of the artists table.
	/// </summary>
	public class ArtistSuchPanel : StreamDBSuchPanel
	{
		public ArtistSuchPanel()
			: base("artists", "Artists", new string[] { "Name", "Vorname" }, new string[] { "Name", "Vorname" })
		{
		}
	}
}
