using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Wählt einen Benutzer (Tabelle user): im Nummernfeld steht der Anmeldename, daneben der volle
	/// Name; der Suchknopf zeigt die Liste der Benutzer.
	/// </summary>
	public class UserPicker : BasePicker2
	{
		private int userID = -1;
		private int persID;
		private bool bewerberAusblenden;
		private string protectedHelperMessage = "";

		public UserPicker()
		{
			Name = "UserPicker";
		}

		/// <summary>
		/// Die ID des gewählten Benutzers, -1 wenn keiner gewählt ist.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return userID; }
			set { Laden(value); }
		}

		/// <summary>
		/// Die ID des gewählten Benutzers, 0 wenn keiner gewählt ist.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int UserID
		{
			get { return userID > 0 ? userID : 0; }
			set { Laden(value); }
		}

		/// <summary>
		/// Der gewählte Benutzer oder null.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User Mitarbeiter
		{
			get { return userID > 0 ? new User(User, userID) : null; }
			set { Laden(value == null ? -1 : value.ID); }
		}

		/// <summary>
		/// Der Personaldatensatz des gewählten Benutzers, 0 wenn keiner.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PersID
		{
			get { return persID; }
		}

		/// <summary>
		/// true: Benutzer, deren Personaldatensatz ein Bewerber ist (personal.bBewerber), erscheinen
		/// nicht in der Auswahl.
		/// </summary>
		[DefaultValue(false)]
		public bool BewerberAusblenden
		{
			get { return bewerberAusblenden; }
			set { bewerberAusblenden = value; }
		}

		/// <summary>
		/// Hinweis, der als Tooltip erscheint, solange der Picker schreibgeschützt ist (warum er es ist).
		/// </summary>
		[DefaultValue("")]
		public string ProtectedHelperMessage
		{
			get { return protectedHelperMessage; }
			set
			{
				protectedHelperMessage = value ?? "";
				TooltipSetzen();
			}
		}

		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				base.Protected = value;
				TooltipSetzen();
			}
		}

		private void TooltipSetzen()
		{
			string text = Protected ? protectedHelperMessage : "";
			toolTip.SetToolTip(tbNummer, text);
			toolTip.SetToolTip(tbBezeichnung, text);
		}

		private void Laden(int ID)
		{
			userID = -1;
			persID = 0;
			string name = "";
			string vollName = "";
			if (ID > 0 && User != null)
			{
				using (DataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
					"SELECT UserID,aUserName,aVName,aName,PersID FROM user WHERE UserID=?", new Parameter("UserID", ID)))
				{
					if (rd.Read())
					{
						userID = rd.GetInt32("UserID");
						persID = rd.GetNullsafeInt("PersID");
						name = rd.GetNullsafeString("aUserName") ?? "";
						vollName = ((rd.GetNullsafeString("aVName") ?? "") + " " + (rd.GetNullsafeString("aName") ?? "")).Trim();
					}
				}
			}
			Nummer = name;
			Bezeichnung = vollName.Length > 0 ? vollName : name;
			OnAuswahlGeändert();
		}

		/// <summary>
		/// Sucht den Benutzer zum eingegebenen Anmeldenamen; leer heißt: kein Benutzer.
		/// </summary>
		protected override void PickerValidating()
		{
			string name = tbNummer.Text.Trim();
			if (name.Length == 0)
			{
				Laden(-1);
				return;
			}
			object id = User.Datenbankverbindung.getScalar("SELECT UserID FROM user WHERE aUserName=?", new Parameter("aUserName", name));
			if (id == null)
				throw new ApplicationException(Sprachtools.Translate("Der Benutzer '{0}' existiert nicht.", name));
			Laden(Convert.ToInt32(id));
		}

		/// <summary>
		/// Zeigt die Benutzer zur Auswahl.
		/// </summary>
		protected override bool Suchen()
		{
			using (Auswahl dlg = new Auswahl(User, bewerberAusblenden, userID))
			{
				if (dlg.ShowDialog(FindForm()) != DialogResult.OK || dlg.GewählteID <= 0)
					return false;
				Laden(dlg.GewählteID);
				return true;
			}
		}

		/// <summary>
		/// Die Liste der Benutzer zur Auswahl.
		/// </summary>
		private sealed class Auswahl : Form
		{
			private readonly ListView liste = new ListView();
			private int gewählteID = -1;

			public Auswahl(User Benutzer, bool OhneBewerber, int Vorauswahl)
			{
				Text = Sprachtools.Translate("Benutzer auswählen");
				StartPosition = FormStartPosition.CenterParent;
				ClientSize = new Size(420, 360);
				MinimizeBox = false;
				MaximizeBox = false;
				ShowInTaskbar = false;

				liste.Dock = DockStyle.Fill;
				liste.View = View.Details;
				liste.FullRowSelect = true;
				liste.MultiSelect = false;
				liste.HideSelection = false;
				liste.Columns.Add(Sprachtools.Translate("Benutzer"), 120);
				liste.Columns.Add(Sprachtools.Translate("Name"), 260);
				liste.DoubleClick += (s, e) => Übernehmen();

				Button ok = new Button();
				ok.Text = Sprachtools.Translate("OK");
				ok.Click += (s, e) => Übernehmen();
				Button abbrechen = new Button();
				abbrechen.Text = Sprachtools.Translate("Abbrechen");
				abbrechen.DialogResult = DialogResult.Cancel;
				FlowLayoutPanel knöpfe = new FlowLayoutPanel();
				knöpfe.Dock = DockStyle.Bottom;
				knöpfe.FlowDirection = FlowDirection.RightToLeft;
				knöpfe.Height = 36;
				knöpfe.Controls.Add(abbrechen);
				knöpfe.Controls.Add(ok);
				Controls.Add(liste);
				Controls.Add(knöpfe);
				AcceptButton = ok;
				CancelButton = abbrechen;

				string sql = OhneBewerber
					? "SELECT u.UserID,u.aUserName,u.aVName,u.aName FROM user u LEFT JOIN personal p ON p.PersID=u.PersID WHERE u.bGesperrt=0 AND IFNULL(p.bBewerber,0)=0 ORDER BY u.aUserName"
					: "SELECT UserID,aUserName,aVName,aName FROM user WHERE bGesperrt=0 ORDER BY aUserName";
				using (DataReaderEx rd = Benutzer.Datenbankverbindung.getResultReaderEx(sql))
				{
					while (rd.Read())
					{
						int id = rd.GetInt32("UserID");
						ListViewItem item = new ListViewItem(rd.GetNullsafeString("aUserName") ?? "");
						item.SubItems.Add(((rd.GetNullsafeString("aVName") ?? "") + " " + (rd.GetNullsafeString("aName") ?? "")).Trim());
						item.Tag = id;
						liste.Items.Add(item);
						if (id == Vorauswahl)
							item.Selected = true;
					}
				}
			}

			public int GewählteID
			{
				get { return gewählteID; }
			}

			private void Übernehmen()
			{
				if (liste.SelectedItems.Count == 0)
					return;
				gewählteID = (int)liste.SelectedItems[0].Tag;
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
