using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen.Werkzeug;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Lets the user pick one worker, machine or tool for a step and rejects any resource whose
	/// header ID is already in headerIDs.
	/// </summary>
	public class RessourcenAddDlg : ZephirDialog
	{
		private IRessourcenInterface initRes = null;
		private IRessourcenInterface lastRes = null;
		private Arbeitsgang arbeitsgang;
		private List<int> headerIDs;
		private bool init = true;
		public RessourcenAddDlg(IRessourcenInterface res, Arbeitsgang arbeitsgang, List<int> headerIDs, bool bearbeiten)
		{
			InitializeComponent();
			// Without a user the dialog stays empty: no type entries and no title are set.
			if (User.Current == null)
			{
				return;
			} //Kann aus Sicherheitsgründen nicht gestartet werden
			// The order of these entries must match the index checks in the constructor and in
			// cobTyp_SelectedIndexChanged.
			cobTyp.Items.Add(Strukturen.GetStrukturTypBezeichnung(StrukturTyp.Arbeitskraft));
			cobTyp.Items.Add(Strukturen.GetStrukturTypBezeichnung(StrukturTyp.Maschine));
			cobTyp.Items.Add(Strukturen.GetStrukturTypBezeichnung(StrukturTyp.Werkzeuge));
			string sBearbeiten = bearbeiten ? Sprachtools.Translate("(Bearbeiten)") : Sprachtools.Translate("(Rüsten)");
			//Wenn die Ressource null ist, handelt es sich um eine neue Zuordnung
			initRes = res;
			lastRes = res;
			this.arbeitsgang = arbeitsgang;
			this.headerIDs = headerIDs;
			ucRessource.Typ = StrukturTyp.Arbeitskraft;
			if (res == null)
			{
				Text = arbeitsgang.Bezeichnung + " " + sBearbeiten + " - " + Sprachtools.Translate("Ressource hinzufügen");
				cobTyp.SelectedIndex = 0;
			}
			else
			{
				Text = arbeitsgang.Bezeichnung + " " + sBearbeiten + " - " + Sprachtools.Translate("Ressource ändern");
				if (res is Arbeitskraft)
				{
					cobTyp.SelectedIndex = 0;
				}
				else if (res is Maschine)
				{
					cobTyp.SelectedIndex = 1;
					ucRessource.Typ = StrukturTyp.Maschine;
				}
				else if (res is Werkzeug)
				{
					cobTyp.SelectedIndex = 2;
					ucRessource.Typ = StrukturTyp.Werkzeuge;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate(
						"Es dürfen nur Ressourcen vom Typ Arbeitskraft, Maschine oder Werkzeug zugeordnet werden."));
				}
			}
			// Cleared only at the end, so setting SelectedIndex above does not run the type-change
			// handler.
			init = false;
		}

		private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (init) return;
			if (cobTyp.SelectedIndex == -1)
			{
				cobTyp.SelectedIndex = 0;
			}
			StrukturTyp typ;
			if (cobTyp.SelectedIndex == 0)
			{
				typ = StrukturTyp.Arbeitskraft;
			}
			else if (cobTyp.SelectedIndex == 1)
			{
				typ = StrukturTyp.Maschine;
			}
			else
			{
				typ = StrukturTyp.Werkzeuge;
			}
			// Changing the type clears the choice, because a resource of the old type does not fit
			// the new picker.
			if (typ != ucRessource.Typ)
			{
				ucRessource.Ressource = null;
				ucRessource.Typ = typ;
				lastRes = null;
			}
		}

		private void ucRessource_AuswahlGeändert(object sender, EventArgs e)
		{
			if (ucRessource.Ressource != null)
			{
				// A new assignment checks every ID; when editing, keeping the original resource is
				// allowed, and only a switch to another one is checked.
				if (initRes == null)
				{
					//Neue Ressource gefunden. Nun prüfen, ob das nicht schon in einem anderen Row vorhanden ist
					foreach (int i in headerIDs)
					{
						if (i == ucRessource.Ressource.RessourcenHeaderID)
						{
							// Restores the previous choice before the message box, so lastRes
							// keeps the last valid resource when line 145 runs.
							ucRessource.Ressource = lastRes;
							MessageBox.Show(this,
								Sprachtools.Translate(
									"Diese Ressource kann dem Arbeitsgang nicht ein zweites Mal zugeordnet werden."),
								Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						}
					}
				}
				else if (ucRessource.Ressource.RessourcenHeaderID != initRes.RessourcenHeaderID)
				{
					//Nun prüfen, ob das nicht schon in einem anderen Row vorhanden ist
					foreach (int i in headerIDs)
					{
						if (i == ucRessource.Ressource.RessourcenHeaderID)
						{
							ucRessource.Ressource = lastRes;
							MessageBox.Show(this,
								Sprachtools.Translate(
									"Diese Ressource kann dem Arbeitsgang nicht ein zweites Mal zugeordnet werden."),
								Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						}
					}
				}
			}
			lastRes = ucRessource.Ressource;
		}
		/// <summary>
		/// Holds the last valid choice; it is null after a type change until a new resource is
		/// picked.
		/// </summary>
		public IRessourcenInterface Ressource
		{
			get { return lastRes; }
		}

		#region Vom Windows Form Designer generierter Code

		private IContainer components;
		private System.Windows.Forms.Label lbTyp;
		private GroupBox gb;
		private System.Windows.Forms.Label lbRes;
		private RessourcenPicker ucRessource;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobTyp;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RessourcenAddDlg));
            this.lbTyp = new System.Windows.Forms.Label();
            this.gb = new System.Windows.Forms.GroupBox();
            this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucRessource = new PPS.Ressourcen.RessourcenPicker();
            this.lbRes = new System.Windows.Forms.Label();
            this.gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTyp
            // 
            this.lbTyp.AutoSize = true;
            this.lbTyp.Location = new System.Drawing.Point(8, 20);
            this.lbTyp.Name = "lbTyp";
            this.lbTyp.Size = new System.Drawing.Size(25, 15);
            this.lbTyp.TabIndex = 1001;
            this.lbTyp.Text = "Typ";
            // 
            // gb
            // 
            this.gb.Controls.Add(this.cobTyp);
            this.gb.Controls.Add(this.ucRessource);
            this.gb.Controls.Add(this.lbRes);
            this.gb.Controls.Add(this.lbTyp);
            this.gb.Location = new System.Drawing.Point(0, 0);
            this.gb.Name = "gb";
            this.gb.Size = new System.Drawing.Size(400, 80);
            this.gb.TabIndex = 1002;
            this.gb.TabStop = false;
            // 
            // cobTyp
            // 
            this.cobTyp.FormattingEnabled = true;
            this.cobTyp.Location = new System.Drawing.Point(80, 16);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.Size = new System.Drawing.Size(313, 23);
            this.cobTyp.TabIndex = 1004;
            this.cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
            // 
            // ucRessource
            // 
            this.ucRessource.Location = new System.Drawing.Point(80, 48);
            this.ucRessource.Name = "ucRessource";
            this.ucRessource.Ressource = null;
            this.ucRessource.RessourcenNummer = "";
            this.ucRessource.Size = new System.Drawing.Size(313, 22);
            this.ucRessource.TabIndex = 1003;
            this.ucRessource.AuswahlGeändert += new System.EventHandler(this.ucRessource_AuswahlGeändert);
            // 
            // lbRes
            // 
            this.lbRes.AutoSize = true;
            this.lbRes.Location = new System.Drawing.Point(8, 52);
            this.lbRes.Name = "lbRes";
            this.lbRes.Size = new System.Drawing.Size(68, 15);
            this.lbRes.TabIndex = 1002;
            this.lbRes.Text = "Ressource";
            // 
            // RessourcenAddDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 126);
            this.Controls.Add(this.gb);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RessourcenAddDlg";
            this.Text = "Ressource bearbeiten";
            this.Controls.SetChildIndex(this.gb, 0);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

    public class RessourcenAuflöser
	{
		/// <summary>
		/// Shared across all calls and never cleared here, so machine picks from earlier calls
		/// still steer later pool resolution.
		/// </summary>
		public static ArrayList maschinen_aus_pools = new ArrayList();

		/// <summary>
		/// Turns the assigned resources into concrete ones: groups become their workers still
		/// employed at verfügbarkeitsdatum, and pools become one best-fitting member unless
		/// poolsIgnorieren is set. Other structure types are dropped.
		/// </summary>
		public static ArrayList RessourcenAuflösen(ArrayList ressourcen, DateTime verfügbarkeitsdatum,
			int minuten, Planungstyp richtung, bool poolsIgnorieren)
		{
			ArrayList returner = new ArrayList();
			foreach (EigenleistungRessourcen elr in ressourcen)
			{
				if (elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
				{
					//Eigenleistungen bleiben unverändert
					returner.Add(elr.Ressource);
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
				{
					returner.AddRange(ArbeitskraftgruppeAuflösen(elr, verfügbarkeitsdatum));
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
				{
					if (!poolsIgnorieren)
					{
						// Only forward planning passes true for vorwärts; every other Planungstyp
						// is treated as backward.
						returner.Add(PoolAuflösen(elr, verfügbarkeitsdatum, minuten, (richtung == Planungstyp.vorwärts)));
					}
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Maschine)
				{
					returner.Add(elr.Ressource);
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
				{
					if (!poolsIgnorieren)
					{
						returner.Add(PoolAuflösen(elr, verfügbarkeitsdatum, minuten, (richtung == Planungstyp.vorwärts)));
					}
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
				{
					returner.Add(elr.Ressource);
				}
			}
			// Walks backwards so RemoveAt does not shift entries that are still to be checked.
			for (int i = returner.Count - 1; i >= 0; i--)
			{
				if (returner[i] == null) returner.RemoveAt(i);
			}
			for (int i = maschinen_aus_pools.Count - 1; i >= 0; i--)
			{
				if (maschinen_aus_pools[i] == null) maschinen_aus_pools.RemoveAt(i);
			}
			return returner;
		}

		/// <summary>
		/// Prüft innerhalb der Gruppe, ob etwaige Arbeitskräfte gekündigt wurden
		/// </summary>
		/// <param name="elr"></param>
		/// <param name="verfügbarkeitsdatum"></param>
		/// <returns></returns>
		private static ArrayList ArbeitskraftgruppeAuflösen(EigenleistungRessourcen elr, DateTime verfügbarkeitsdatum)
		{
			ArrayList returner = new ArrayList();
			ArbeitskraftGruppe agr = elr.Ressource as ArbeitskraftGruppe;
			foreach (Arbeitskraft ak in agr.ArbeitskraftListe)
			{
				if (!Arbeitskraft.ArbeitskraftAusgeschieden(ak.ID, verfügbarkeitsdatum))
				{
					//Zuordnung hinzufügen. Wenn der Mitarbeiter gekündigt ist, diesen nicht hinzufügen
					returner.Add(ak);
				}
			}
			return returner;
		}

		private static IRessourcenInterface PoolAuflösen(EigenleistungRessourcen elr, DateTime verfügbarkeitsdatum,
			int minuten, bool vorwärts)
		{
			IRessourcenInterface returner;
			//Prüfen, ob bereits eine der Ressourcen des Pools im Arbeitsgang vorkommt
			if (elr.Ressource.StrukturTyp == StrukturTyp.Maschinenpool && maschinen_aus_pools.Count != 0)
			{
				foreach (IRessourcenInterface memberNewMachine in maschinen_aus_pools)
				{
					foreach (IRessourcenInterface memberOldPool in ((Maschinenpool) elr.Ressource).MemberList)
					{
						if (memberNewMachine.RessourcenHeaderID == memberOldPool.RessourcenHeaderID)
						{
							return memberNewMachine;
						}
					}
				}
			}
			//Wenn die Maschine nicht im Arbeitsgang schon vorkommt, so diese als die beste verwenden
			returner = ((PoolBase) elr.Ressource).GetBestFitMember(verfügbarkeitsdatum, minuten, vorwärts);
			if (elr.Ressource.StrukturTyp == StrukturTyp.Maschinenpool && returner != null)
			{
				// Only machine picks are remembered; worker pools pick anew each time.
				maschinen_aus_pools.Add(returner);
			}
			return returner;
		}

		/// <summary>
		/// Gibt alle eigenleistungsressourcen aus. Wenn Pools darunter sind, wird die beste Ressource innerhalb des Pools
		/// verwendet.
		/// </summary>
		/// <param name="ressourcen">Liste von Eigenleistungen. Es werden nur die Mitarbeiter und die Maschinen 
		/// verwendet, die auch richtig eingetragen sind.</param>
		/// <param name="bearbeitungstyp">Soll nur nach Ressourcen zu Rüsten oder auch nach nach denen zum Produzieren gesucht werden</param>
		/// <returns></returns>
		public static List<EigenleistungRessourcen> RessourcenAnhandKriterienExtrahieren(
			List<EigenleistungRessourcen> ressourcen, Bearbeitungstyp bearbeitungstyp)
		{
			var returner = new List<EigenleistungRessourcen>();

			if (bearbeitungstyp == Bearbeitungstyp.Rüst)
			{
				returner.AddRange(ArbeitskräfteZumRüstenExtrahieren(ressourcen));
				returner.AddRange(MaschinenZumRüstenExtrahieren(ressourcen));
				returner.AddRange(WerkzeugeZumRüstenExtrahieren(ressourcen));
			}
			else if (bearbeitungstyp == Bearbeitungstyp.Durchlauf)
			{
				returner.AddRange(ArbeitskräfteZumBearbeitenExtrahieren(ressourcen));
				returner.AddRange(MaschinenZumBearbeitenExtrahieren(ressourcen));
				returner.AddRange(WerkzeugeZumBearbeitenExtrahieren(ressourcen));
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Unbekannter Bearbeitungstyp!"));
			}
			return returner;
		}

		/// <summary>
		/// Extrahiert alle Arbeitskräfte (auch in Gruppen- oder Poolform) in der übergebenen Liste, die zum Einrichten im Einsatz kommen.
		/// </summary>
		/// <param name="ressourcen"></param>
		/// <returns></returns>
		private static List<EigenleistungRessourcen> ArbeitskräfteZumRüstenExtrahieren(
			List<EigenleistungRessourcen> ressourcen)
		{
			var returner = new List<EigenleistungRessourcen>();
			//Pools auslagern, damit die am Ende der Liste zu stehen kommen
			var pools = new List<EigenleistungRessourcen>();
			foreach (EigenleistungRessourcen elr in ressourcen)
			{
				//Eigenleistungen bleiben unverändert
				//Gruppen bleiben speziell: Sie nutzen die Arbeitskräfte, die zzt nicht arbeiten. Statt dessen erst am Ende prüfen, ob es keine gibt
				if ((elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft ||
				     elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe) && elr.Einrichter &&
				    elr.BeimTerminierenBerücksichtigen)
				{
					returner.Add(elr);
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool && elr.Einrichter &&
				         elr.BeimTerminierenBerücksichtigen)
				{
					pools.Add(elr);
				}
			}

			//Pools anhängen, damit für diese immer das niemals für etwas freigeplante Element genutzt wird
			returner.AddRange(pools);
			return returner;
		}

		/// <summary>
		/// Extrahiert alle Arbeitskräfte (auch in Gruppen- oder Poolform) in der übergebenen Liste, die zum Bearbeiten im Einsatz kommen.
		/// </summary>
		/// <param name="ressourcen"></param>
		/// <returns></returns>
		private static List<EigenleistungRessourcen> ArbeitskräfteZumBearbeitenExtrahieren(
			List<EigenleistungRessourcen> ressourcen)
		{
			var returner = new List<EigenleistungRessourcen>();
			//Pools auslagern, damit die am Ende der Liste zu stehen kommen
			var pools = new List<EigenleistungRessourcen>();
			foreach (EigenleistungRessourcen elr in ressourcen)
			{
				//Eigenleistungen bleiben unverändert
				//Gruppen bleiben speziell: Sie nutzen die Arbeitskräfte, die zzt nicht arbeiten. Statt dessen erst am Ende prüfen, ob es keine gibt
				if ((elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft ||
				     elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe) && elr.Bearbeiter &&
				    elr.BeimTerminierenBerücksichtigen)
				{
					returner.Add(elr);
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool && elr.Bearbeiter &&
				         elr.BeimTerminierenBerücksichtigen)
				{
					pools.Add(elr);
				}
			}

			//Pools anhängen, damit für diese immer das niemals für etwas freigeplante Element genutzt wird
			returner.AddRange(pools);
			return returner;
		}

		/// <summary>
		/// Extrahiert alle Maschinen (auch in Poolform) in der übergebenen Liste, die zum Einrichten im Einsatz kommen.
		/// </summary>
		/// <param name="ressourcen"></param>
		/// <returns></returns>
		private static List<EigenleistungRessourcen> MaschinenZumRüstenExtrahieren(List<EigenleistungRessourcen> ressourcen)
		{
			//Erstmal die Einzelressourcen in eine neue Liste schreiben, inkl der Eigenleistungsressourcen
			var returner = new List<EigenleistungRessourcen>();

			//Pools auslagern, damit die am Ende der Liste zu stehen kommen
			var pools = new List<EigenleistungRessourcen>();
			foreach (EigenleistungRessourcen elr in ressourcen)
			{
				if (elr.Ressource.StrukturTyp == StrukturTyp.Maschine && elr.Einrichter && elr.BeimTerminierenBerücksichtigen)
				{
					returner.Add(elr);
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Maschinenpool && elr.Einrichter && elr.BeimTerminierenBerücksichtigen)
				{
					pools.Add(elr);
				}
			}

			//Pools anhängen, damit für diese immer das niemals für etwas freigeplante Element genutzt wird
			returner.AddRange(pools);
			return returner;
		}

		/// <summary>
		/// Extrahiert alle Maschinen (auch in Poolform) in der übergebenen Liste, die zum Bearbeiten im Einsatz kommen.
		/// </summary>
		/// <param name="ressourcen"></param>
		/// <returns></returns>
		private static List<EigenleistungRessourcen> MaschinenZumBearbeitenExtrahieren(List<EigenleistungRessourcen> ressourcen)
		{
			//Erstmal die Einzelressourcen in eine neue Liste schreiben, inkl der Eigenleistungsressourcen
			var returner = new List<EigenleistungRessourcen>();
			//Pools auslagern, damit die am Ende der Liste zu stehen kommen
			var pools = new List<EigenleistungRessourcen>();
			foreach (EigenleistungRessourcen elr in ressourcen)
			{
				if (elr.Ressource.StrukturTyp == StrukturTyp.Maschine && elr.Bearbeiter && elr.BeimTerminierenBerücksichtigen)
				{
					returner.Add(elr);
				}
				else if (elr.Ressource.StrukturTyp == StrukturTyp.Maschinenpool && elr.Bearbeiter && elr.BeimTerminierenBerücksichtigen)
				{
					pools.Add(elr);
				}
			}

			//Pools anhängen, damit für diese immer das niemals für etwas freigeplante Element genutzt wird
			returner.AddRange(pools);
			return returner;
		}

		/// <summary>
		/// Extrahiert alle Werkzeuge in der übergebenen Liste, die zum Einrichten im Einsatz kommen.
		/// </summary>
		/// <param name="ressourcen"></param>
		/// <returns></returns>
		private static List<EigenleistungRessourcen> WerkzeugeZumRüstenExtrahieren(List<EigenleistungRessourcen> ressourcen)
		{
			var returner = new List<EigenleistungRessourcen>();
			foreach (EigenleistungRessourcen elr in ressourcen)
			{
				if (elr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge && elr.Einrichter && elr.BeimTerminierenBerücksichtigen)
				{
					returner.Add(elr);
				}
			}

			return returner;
		}

		/// <summary>
		/// Extrahiert alle Werkzeuge in der übergebenen Liste, die zum Bearbeiten im Einsatz kommen.
		/// </summary>
		/// <param name="ressourcen"></param>
		/// <returns></returns>
		private static List<EigenleistungRessourcen> WerkzeugeZumBearbeitenExtrahieren(List<EigenleistungRessourcen> ressourcen)
		{
			var returner = new List<EigenleistungRessourcen>();
			foreach (EigenleistungRessourcen elr in ressourcen)
			{
				if (elr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge && elr.Bearbeiter && elr.BeimTerminierenBerücksichtigen)
				{
					returner.Add(elr);
				}
			}

			return returner;
		}
	}

	public class RessourcenChecker
	{
		private DateTime möglicherStart;
		private IRessourcenInterface iri;
		public RessourcenChecker(DateTime möglicherStart, IRessourcenInterface iri)
		{
			// Thrown here so the queries below can assume a resource with a header ID.
			if (iri == null) throw new NullReferenceException(Sprachtools.Translate("Die übergebene Ressource muss initialisiert sein"));
			this.möglicherStart = möglicherStart;
			this.iri = iri;
		}
		/// <summary>
		/// Der Start, der frühestmöglich ist. Eventuell kommt noch ein Pausenzeitraum o. ä. hinzu
		/// </summary>
		/// <param name="minuten">Zum ersten Start dazuzuaddierende Minuten</param>
		/// <returns></returns>
		public DateTime StartBestimmen(int minuten)
		{
			// Example: minuten = 90 gives 1 hour 30 minutes; gaps between bookings must be longer
			// than this to count.
			var ts = new TimeSpan(0, 0, minuten, 0, 0);
			// Only bookings that end at or after the current minute are read, newest end first;
			// the loop below relies on that order.
			var query = string.Format(
				"SELECT datevon,dateBis " +
				"FROM ressourcenBelegung rb, ressourcenzuordnung rz " +
				"WHERE rb.ressourcenBelegungsID = rz.ressourcenBelegungsID " +
				"AND datebis>= '{0}' AND rz.ressourcenHeaderID = {1} ORDER BY datebis DESC",// heute halt
				new ZephirDate(DateTime.Now).ToString() + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute,
				iri.RessourcenHeaderID);
			bool first = true;
			DateTime letzterStart = default(DateTime);
			DateTime aktuellerStart = DateTime.MaxValue;
			DateTime potenzielleLetzte = DateTime.MaxValue;
			IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query);
			while (dr.Read())
			{
				// The first row switches letzterStart from its default to MaxValue, so the gap
				// test on that row never fires: an open end after the latest booking is not taken
				// as a gap.
				if (first)
				{
					letzterStart = DateTime.MaxValue;
					first = false;
				}
				aktuellerStart = dr.GetDateTime("datebis");
				//gab es direkt zu Beginn des Zeitraums eine freie Stelle (minuten im Pufferzeitraum)
				if (letzterStart.Ticks - aktuellerStart.Ticks > ts.Ticks)
				{
					// Keeps the earliest such slot end; because of the descending order, the last
					// qualifying row read wins.
					if (aktuellerStart < potenzielleLetzte)
					{
						potenzielleLetzte = aktuellerStart;
					}
				}
				letzterStart = dr.GetDateTime("datevon");
			}
			//keine belegungen da von heute aus bis in unendliche Ferne
			if (aktuellerStart == DateTime.MaxValue)
			{
				return User.Current.Datenbankverbindung.GetDateTime();
			}
			else
			{
				//Heute + X minuten
				if (letzterStart.Ticks - User.Current.Datenbankverbindung.GetDateTime().Ticks > ts.Ticks)
				{
					return User.Current.Datenbankverbindung.GetDateTime();
				}
				else
				{
					// A slot end already in the past is moved up to the current database time, so
					// the result is never earlier than now.
					if (potenzielleLetzte < User.Current.Datenbankverbindung.GetDateTime())
					{
						return User.Current.Datenbankverbindung.GetDateTime();
					}
					else
					{
						// If no gap qualified, potenzielleLetzte is still MaxValue and that value
						// is returned.
						return potenzielleLetzte;
					}
				}
			}
		}

		/// <summary>
		/// Zeigt, ob die Ressource zum übergebenen Zeitpunkt durch einen FA gebunden ist. Nur bei diesen Ressourcen
		/// ist ein Start nach jetzt außerhalb des gesetzen Verfügbarkeitsdatums möglich.
		/// </summary>
		/// <param name="date2check">Der zu prüfende Zeitpunkt</param>
		/// <returns></returns>
		public bool IsBelegt(DateTime date2check)
		{
			string query = "SELECT COUNT(*) FROM ressourcenbelegung rb , ressourcenzuordnung rz WHERE rb.ressourcenBelegungsID = rz.ressourcenBelegungsID AND rz.ressourcenHeaderID = " +
			               iri.RessourcenHeaderID + " "+
			               "AND rb.datevon <= '" + DB_Connection.DateTimeToDBString(date2check) +
			               "' AND rb.datebis >= '" + DB_Connection.DateTimeToDBString(date2check) +"'";
			int count = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query));
			if (count > 0) return true;
			return false;
		}

		/// <summary>
		/// Gibt an, ob die Ressource die angeforderte Zeit bereits in Produktion ist
		/// </summary>
		/// <param name="date2check"></param>
		/// <returns></returns>
		public bool InPoduktion(DateTime date2check)
		{
			string sqlBase = "SELECT COUNT(*) FROM fertigungsauftragpositionzeiterfassung WHERE ";
			if (iri.StrukturTyp == StrukturTyp.Arbeitskraft)
			{
				sqlBase += "Mitarbeiter=" + ((IDatabaseRow) iri).ID +
					" AND ((bTArunning && datetimeStartTA<= '" + DB_Connection.DateTimeToDBString(date2check) + "') " +
                    "OR (bTSLohnrunning && datetimeStartTSLohn<= '" + DB_Connection.DateTimeToDBString(date2check) + "'))";
			}
			else if (iri.StrukturTyp == StrukturTyp.Maschine)
			{
				sqlBase += "Maschine=" + ((IDatabaseRow) iri).ID +
					" AND ((bTArunning && datetimeStartTA<= '" + DB_Connection.DateTimeToDBString(date2check) + "') " +
					"OR (bTSMaschinerunning && datetimeStartTSMaschine<= '" + DB_Connection.DateTimeToDBString(date2check) +
					"'))";
			}
			int count = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(sqlBase));
			return count > 0;
		}
	}
}
