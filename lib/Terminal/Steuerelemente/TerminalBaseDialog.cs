using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace Terminal.Steuerelemente
{
	/// <summary>
	/// Grundlage der Suchdialoge des Terminals (Mitarbeiter, Maschinen): oben der Suchbegriff und die
	/// Trefferliste vlv, die die abgeleitete Klasse mit Suche füllt und mit vlv_QueryItem beschriftet;
	/// unten die laufenden Zeiterfassungen. Wird dort eine Zeile gewählt, gelten deren Mitarbeiter und
	/// Maschine (UseZeiterfassungAuswahl, ArbeitskraftID, MaschineID). OK schließt nur, wenn
	/// CancelOKClick nicht widerspricht.
	/// </summary>
	public class TerminalBaseDialog : Form
	{
		protected ZephirTextBox tbSuchbegriff;
		protected ZephirVirtualListView vlv;
		protected GroupBox groupBox1;
		protected ListView lvArbeitsgänge;
		protected ColumnHeader chAuftrag;
		protected ColumnHeader chPosition;
		protected ColumnHeader chMitarbeiter;
		protected ColumnHeader chMaschine;
		protected ColumnHeader chStart;
		private Button buOK;
		private Button buAbbrechen;

		/// <summary>Sprache der mehrsprachigen Bezeichnungen in den Listen.</summary>
		protected ISOcode iso;

		/// <summary>Die zuletzt in der Trefferliste gewählte Arbeitskraft (0: keine).</summary>
		protected int lastAKid;

		public TerminalBaseDialog()
		{
			InitializeComponent();
			iso = User.Current != null ? User.Current.ISO639_2B : null;
			vlv.QueryItem += new QueryItemHandler(vlv_QueryItem);
			tbSuchbegriff.TextChanged += (s, e) => Suche(tbSuchbegriff.Text);
			buOK.Click += (s, e) =>
			{
				if (!CancelOKClick())
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			};
		}

		/// <summary>
		/// Ob die Wahl aus den laufenden Zeiterfassungen kommt (genau eine Zeile gewählt).
		/// </summary>
		public bool UseZeiterfassungAuswahl
		{
			get { return lvArbeitsgänge.SelectedItems.Count == 1; }
		}

		/// <summary>Die Arbeitskraft der gewählten Zeiterfassung (0: keine).</summary>
		public int ArbeitskraftID
		{
			get { return UseZeiterfassungAuswahl ? (int)lvArbeitsgänge.SelectedItems[0].SubItems[chMitarbeiter.Index].Tag : 0; }
		}

		/// <summary>Die Maschine der gewählten Zeiterfassung (0: keine).</summary>
		public int MaschineID
		{
			get { return UseZeiterfassungAuswahl ? (int)lvArbeitsgänge.SelectedItems[0].SubItems[chMaschine.Index].Tag : 0; }
		}

		/// <summary>Füllt die Trefferliste für den Suchbegriff.</summary>
		protected virtual void Suche(string suchbegriff)
		{
		}

		/// <summary>Beschriftet eine Zeile der Trefferliste aus ihrem Datensatz.</summary>
		protected virtual void vlv_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
		}

		/// <summary>TRUE hält den Dialog beim Klick auf OK offen.</summary>
		protected virtual bool CancelOKClick()
		{
			return false;
		}

		/// <summary>
		/// Lädt die laufenden Zeiterfassungen (eine der drei Uhren läuft), eingeschränkt auf die
		/// Auftragsposition, die Maschine und die Arbeitskraft, soweit deren ID nicht 0 ist.
		/// </summary>
		protected void LaufendeZeiterfassungenLaden(int positionID, int maschineID, int arbeitskraftID)
		{
			lvArbeitsgänge.Items.Clear();
			if (User.Current == null)
				return;

			string sql = "SELECT z.Mitarbeiter, z.Maschine, z.datetimeStartTA, z.datetimeStartTSLohn, z.datetimeStartTSMaschine, " +
				"z.bTArunning, z.bTSLohnrunning, p.aPositionsNummer, f.aAuftragNummer, ha.aNummer AS AKNummer, hm.aNummer AS MaschNummer " +
				"FROM fertigungsauftragpositionzeiterfassung z " +
				"LEFT JOIN fertigungsauftragsposition p ON p.PositionID = z.PositionID " +
				"LEFT JOIN fertigungsauftrag f ON f.AuftragID = p.AuftragID " +
				"LEFT JOIN arbeitskraft a ON a.ArbeitskraftID = z.Mitarbeiter " +
				"LEFT JOIN ressourcenheader ha ON ha.RessourcenHeaderID = a.RessourcenHeaderID " +
				"LEFT JOIN maschine m ON m.MaschinenID = z.Maschine " +
				"LEFT JOIN ressourcenheader hm ON hm.RessourcenHeaderID = m.RessourcenHeaderID " +
				"WHERE (z.bTArunning = 1 OR z.bTSLohnrunning = 1 OR z.bTSMaschinerunning = 1)";
			List<Parameter> parameter = new List<Parameter>();
			if (positionID != 0)
			{
				sql += " AND z.PositionID = ?";
				parameter.Add(new Parameter("PositionID", positionID));
			}
			if (maschineID != 0)
			{
				sql += " AND z.Maschine = ?";
				parameter.Add(new Parameter("Maschine", maschineID.ToString()));
			}
			if (arbeitskraftID != 0)
			{
				sql += " AND z.Mitarbeiter = ?";
				parameter.Add(new Parameter("Mitarbeiter", arbeitskraftID.ToString()));
			}
			sql += " ORDER BY f.aAuftragNummer, p.aPositionsNummer";

			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql, parameter.ToArray()))
			{
				while (dr.Read())
				{
					ListViewItem lvi = new ListViewItem(new string[lvArbeitsgänge.Columns.Count]);
					lvi.SubItems[chAuftrag.Index].Text = dr.GetString("aAuftragNummer");
					lvi.SubItems[chPosition.Index].Text = dr.GetString("aPositionsNummer");
					lvi.SubItems[chMitarbeiter.Index].Text = dr.GetString("AKNummer");
					lvi.SubItems[chMitarbeiter.Index].Tag = ID(dr.GetString("Mitarbeiter"));
					lvi.SubItems[chMaschine.Index].Text = dr.GetString("MaschNummer");
					lvi.SubItems[chMaschine.Index].Tag = ID(dr.GetString("Maschine"));
					string start = dr.GetBoolean("bTArunning") ? "datetimeStartTA"
						: dr.GetBoolean("bTSLohnrunning") ? "datetimeStartTSLohn" : "datetimeStartTSMaschine";
					lvi.SubItems[chStart.Index].Text = dr.IsDBNull(start) ? "" : dr.GetDateTime(start).ToString("g");
					lvArbeitsgänge.Items.Add(lvi);
				}
			}
		}

		private static int ID(string wert)
		{
			int id;
			return int.TryParse(wert, out id) ? id : 0;
		}

		private void InitializeComponent()
		{
			this.tbSuchbegriff = new ZephirTextBox();
			this.vlv = new ZephirVirtualListView();
			this.groupBox1 = new GroupBox();
			this.lvArbeitsgänge = new ListView();
			this.chAuftrag = new ColumnHeader();
			this.chPosition = new ColumnHeader();
			this.chMitarbeiter = new ColumnHeader();
			this.chMaschine = new ColumnHeader();
			this.chStart = new ColumnHeader();
			this.buOK = new Button();
			this.buAbbrechen = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.Font = new System.Drawing.Font("Arial", 14.25F);
			this.tbSuchbegriff.Location = new System.Drawing.Point(12, 12);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(444, 29);
			this.tbSuchbegriff.TabIndex = 0;
			// 
			// vlv
			// 
			this.vlv.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vlv.Font = new System.Drawing.Font("Arial", 14.25F);
			this.vlv.FullRowSelect = true;
			this.vlv.HideSelection = false;
			this.vlv.Location = new System.Drawing.Point(12, 48);
			this.vlv.MultiSelect = false;
			this.vlv.Name = "vlv";
			this.vlv.Size = new System.Drawing.Size(934, 360);
			this.vlv.TabIndex = 1;
			this.vlv.View = View.Details;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.lvArbeitsgänge);
			this.groupBox1.Location = new System.Drawing.Point(12, 414);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(934, 290);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = Sprachtools.Translate("Laufende Zeiterfassungen");
			// 
			// lvArbeitsgänge
			// 
			this.lvArbeitsgänge.Columns.AddRange(new ColumnHeader[] {
			this.chAuftrag,
			this.chPosition,
			this.chMitarbeiter,
			this.chMaschine,
			this.chStart});
			this.lvArbeitsgänge.Font = new System.Drawing.Font("Arial", 14.25F);
			this.lvArbeitsgänge.FullRowSelect = true;
			this.lvArbeitsgänge.HideSelection = false;
			this.lvArbeitsgänge.Location = new System.Drawing.Point(8, 24);
			this.lvArbeitsgänge.MultiSelect = false;
			this.lvArbeitsgänge.Name = "lvArbeitsgänge";
			this.lvArbeitsgänge.Size = new System.Drawing.Size(806, 254);
			this.lvArbeitsgänge.TabIndex = 0;
			this.lvArbeitsgänge.View = View.Details;
			// 
			// Spalten der laufenden Zeiterfassungen
			// 
			this.chAuftrag.Text = Sprachtools.Translate("Auftrag");
			this.chAuftrag.Width = 160;
			this.chPosition.Text = Sprachtools.Translate("Position");
			this.chPosition.Width = 120;
			this.chMitarbeiter.Text = Sprachtools.Translate("Mitarbeiter");
			this.chMitarbeiter.Width = 180;
			this.chMaschine.Text = Sprachtools.Translate("Maschine");
			this.chMaschine.Width = 160;
			this.chStart.Text = Sprachtools.Translate("Beginn");
			this.chStart.Width = 160;
			// 
			// buOK
			// 
			this.buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buOK.Font = new System.Drawing.Font("Arial", 14.25F);
			this.buOK.Location = new System.Drawing.Point(692, 715);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(124, 40);
			this.buOK.TabIndex = 3;
			this.buOK.Text = Sprachtools.Translate("OK");
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buAbbrechen.DialogResult = DialogResult.Cancel;
			this.buAbbrechen.Font = new System.Drawing.Font("Arial", 14.25F);
			this.buAbbrechen.Location = new System.Drawing.Point(822, 715);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(124, 40);
			this.buAbbrechen.TabIndex = 4;
			this.buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			// 
			// TerminalBaseDialog
			// 
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(958, 767);
			this.Controls.Add(this.tbSuchbegriff);
			this.Controls.Add(this.vlv);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TerminalBaseDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
