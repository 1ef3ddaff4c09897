/*
 * Lets a terminal user enter or pick a production resource by number and shows its description
 * next to it. Typ chooses which kind of resource is loaded, so it must be set before a number is
 * assigned or a search runs. Text and RessourcenNummer build the resource from a number, while
 * Ressource and Suchen assign a finished object. Each path caches the object in one of the akt
 * fields, fills tbBezeichnung, keeps the optional cbExtern combo box in step and ends with
 * OnAuswahlGeändert. PickerValidating runs the number lookup again on the typed text and turns its
 * failures into an error message.
 */
using System;
using System.Windows.Forms;
using PPS.Betriebsmittel;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;

namespace Terminal.Steuerelemente
{
	/// <summary>
	/// Keeps the number box, the description box and the cached resource consistent, and every
	/// public path that changes the selection finishes by raising OnAuswahlGeändert.
	/// </summary>
	public class TerminalRessourcenPicker : BasePicker
	{
		/// <summary>
		/// Raised only when the worker constructor throws in RessourcenNummer. With no subscriber
		/// nothing is raised.
		/// </summary>
		public event TRPFehlerEH TRPFehler;
		public delegate void TRPFehlerEH(string text);

		/// <summary>
		/// Optional combo box kept in step with the current worker or machine; when it is null, all
		/// syncing is skipped. Its items are cast to Arbeitskraft or Maschine depending on the
		/// branch that syncs it.
		/// </summary>
		public ComboBox cbExtern;
        /// <summary>
        /// Set only by Suchen: the machine dialog writes ArbeitskraftID and the worker dialog
        /// writes MaschineID, taking the dialog's value when UseZeiterfassungAuswahl is true and 0
        /// otherwise.
        /// </summary>
        public int ArbeitskraftID = 0;
		public int MaschineID = 0;
		private
			PPS.Ressourcen.Mitarbeiter.Arbeitskraft aktArbeitskraft;
		private PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe aktArbeitskraftgruppe;
		private PPS.Ressourcen.Werkzeug.Werkzeug aktWerkzeug;
		private PPS.Ressourcen.Maschinen.Maschine aktMaschine;
		private PPS.Ressourcen.Pool.PoolBase aktPool;
		/// <summary>
		/// Last value given to RessourcenNummer, including null or empty; it is the argument passed
		/// to the resource constructors, while the getter reads tbNummer instead.
		/// </summary>
		private string ressourcennummer = "";
		/// <summary>
		/// Selects the branch in RessourcenNummer and Suchen; until it is set, it holds the enum's
		/// default value.
		/// </summary>
		private StrukturTyp typ;
		private System.ComponentModel.IContainer components;

		public TerminalRessourcenPicker() : base(true)
		{
			InitializeComponent();
		}

		public bool TextBoxBezeichnungVisible
		{
			// Shows or hides the description box next to the number.
			get { return tbBezeichnung.Visible; }
			set { tbBezeichnung.Visible = value; }
		}

		public bool getFocus
		{
			get
			{
				// True while the number box has input focus.
				return tbNummer.Focused;
			}
		}

		/// <summary>
		/// Get or set the number of the resource.
		/// </summary>
		public string RessourcenNummer
		{
			// Returns what the number box shows, which can be typed text that PickerValidating has
			// not resolved yet.
			get { return tbNummer.Text; }
			set
			{
				try
				{
					ressourcennummer = value;
					// Null or empty clears every cached resource and the description but leaves
					// tbNummer unchanged. A non-empty value dispatches on typ, and a typ with no
					// branch only writes tbNummer.
					if (value != null && value != "")
					{
						if (typ == StrukturTyp.Arbeitskraft)
						{
							try
							{
								// The cached worker is reused when its number equals the new
								// value, so assigning "100" twice constructs only one
								// Arbeitskraft.
								if ((aktArbeitskraft == null) || (aktArbeitskraft.Nummer != value))
								{
									aktArbeitskraft = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(ressourcennummer);
								}
							}
							catch (Exception)
							{
								// The earlier aktArbeitskraft is dropped after a failed lookup, so
								// no previous worker stays selected or described.
								aktArbeitskraft = null;
								tbBezeichnung.Text = "";
								if (TRPFehler != null)
								{
									TRPFehler("Die Mitarbeiternummer wurde nicht gefunden.");
								}
							}
							if (aktArbeitskraft != null)
							{
								tbBezeichnung.Text = aktArbeitskraft.Bezeichnung;
								//Extern
								if (aktArbeitskraft != null && cbExtern != null)
								{
									try
									{
										bool found = false;
										// Looks for the worker in cbExtern by ID and selects it,
										// setting SelectedIndex only when it differs; if the
										// worker is absent, the list is replaced by this one
										// worker at index 0.
										for (int i = 0; i < cbExtern.Items.Count; i++)
										{
											if (((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)cbExtern.Items[i]).ID == aktArbeitskraft.ID)
											{
												if (cbExtern.SelectedIndex != i)
												{
													cbExtern.SelectedIndex = i;
												}
												found = true;
												break;
											}
										}
										if (!found)
										{
											cbExtern.Items.Clear();
											cbExtern.Items.Add(aktArbeitskraft);
											cbExtern.SelectedIndex = 0;
										}
									}
									catch { }
								}
							}
						}
						else if (typ == StrukturTyp.Werkzeuge)
						{
							// Unlike the worker branch, a failing constructor here is not caught
							// locally and reaches the outer catch, which rethrows it.
							if ((aktWerkzeug == null) || (aktWerkzeug.Nummer != value))
							{
								aktWerkzeug = new PPS.Ressourcen.Werkzeug.Werkzeug(ressourcennummer);
							}
							if (aktWerkzeug != null)
							{
								tbBezeichnung.Text = aktWerkzeug.Bezeichnung;
							}
						}
						else if (typ == StrukturTyp.Arbeitskraftgruppe)
						{
							if ((aktArbeitskraftgruppe == null) || (aktArbeitskraftgruppe.Nummer != value))
							{
								aktArbeitskraftgruppe = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(ressourcennummer);
							}
							if (aktArbeitskraftgruppe != null)
							{
								tbBezeichnung.Text = aktArbeitskraftgruppe.Bezeichnung;
							}
						}
						else if (typ == StrukturTyp.Maschine)
						{
							if ((aktMaschine == null) || (aktMaschine.Nummer != value))
							{
								aktMaschine = new PPS.Ressourcen.Maschinen.Maschine(ressourcennummer);
							}
							if (aktMaschine != null)
							{
								tbBezeichnung.Text = aktMaschine.Bezeichnung;
								//Extern
								if (aktMaschine != null && cbExtern != null)
								{
									try
									{
										bool found = false;
										// Same ID lookup as for workers, with the items cast to
										// Maschine.
										for (int i = 0; i < cbExtern.Items.Count; i++)
										{
											if (((PPS.Ressourcen.Maschinen.Maschine)cbExtern.Items[i]).ID == aktMaschine.ID)
											{
												if (cbExtern.SelectedIndex != i)
												{
													cbExtern.SelectedIndex = i;
												}
												found = true;
												break;
											}
										}
										if (!found)
										{
											cbExtern.Items.Clear();
											cbExtern.Items.Add(aktMaschine);
											cbExtern.SelectedIndex = 0;
										}
									}
									catch { }
								}
							}
						}
						else if (typ == StrukturTyp.Arbeitskraftpool)
						{
							if ((aktPool == null) || (aktPool.Nummer != value) || !(aktPool is PPS.Ressourcen.Pool.Lohnpool))
							{
								// Pool.Nummer is compared together with the pool kind, so a machine
								// pool with the same number as a labour pool is reloaded as a
								// Lohnpool.
								aktPool = new PPS.Ressourcen.Pool.Lohnpool(ressourcennummer);
							}
							if (aktPool != null)
							{
								tbBezeichnung.Text = aktPool.Bezeichnung;
							}
						}
						else if (typ == StrukturTyp.Maschinenpool)
						{
							// A Lohnpool with the same number is replaced by a Maschinenpool,
							// mirroring the labour pool branch.
							if ((aktPool == null) || (aktPool.Nummer != value) || !(aktPool is PPS.Ressourcen.Pool.Maschinenpool))
							{
								aktPool = new PPS.Ressourcen.Pool.Maschinenpool(ressourcennummer);
							}
							if (aktPool != null)
							{
								tbBezeichnung.Text = aktPool.Bezeichnung;
							}
						}
						// Reached only when the lookup for the current typ did not throw, so the
						// number box then matches the loaded resource.
						tbNummer.Text = value;
					}
					else
					{
						tbBezeichnung.Text = "";
						aktWerkzeug = null;
						aktArbeitskraft = null;
						aktMaschine = null;
						aktPool = null;
						aktArbeitskraftgruppe = null;
					}
					// Raised for both the empty and the non-empty case.
					OnAuswahlGeändert();
				}
				catch (Exception e)
				{
					// On any failure the entered number stays visible and the change is still
					// announced. The exception then goes back to the caller; PickerValidating, for
					// example, handles three exception kinds.
					tbNummer.Text = value;
					OnAuswahlGeändert();
					throw e;
				}
			}
		}

		/// <summary>
		/// Assigning Text runs the full lookup of RessourcenNummer, including its exceptions.
		/// </summary>
		public override string Text
		{
			get { return tbNummer.Text; }
			set { RessourcenNummer = value; }
		}
		/// <summary>
		/// Get or set the resource.
		/// </summary>
		public IRessourcenInterface Ressource
		{
			get
			{
				// The order matters if more than one field is set. The setter below clears the
				// other fields first, so a leftover worker cannot hide a machine assigned later.
				if (aktArbeitskraft != null)
					return aktArbeitskraft;
				if (aktWerkzeug != null)
					return aktWerkzeug;
				if (aktMaschine != null)
					return aktMaschine;
				if (aktPool != null)
					return aktPool;
				if (aktArbeitskraftgruppe != null)
					return aktArbeitskraftgruppe;
				return null;
			}
			set
			{
				// A non-null value is cached by its runtime type, both text boxes are filled from
				// it, and cbExtern is synced for the worker and machine kinds.
				if (value != null)
				{
                    try
                    {
                        aktArbeitskraft = null;
                        aktMaschine = null;
                        aktWerkzeug = null;
                        aktPool = null;
                        aktArbeitskraftgruppe = null;
                        // The pool kinds are checked against the concrete types Maschinenpool and
                        // Lohnpool. A resource of any other type clears the held fields and only
                        // updates the two text boxes.
                        if (value is PPS.Ressourcen.Werkzeug.Werkzeug)
                        {
                            aktWerkzeug = (PPS.Ressourcen.Werkzeug.Werkzeug)value;
                        }
                        else if (value is PPS.Ressourcen.Mitarbeiter.Arbeitskraft)
                        {
                            aktArbeitskraft = (PPS.Ressourcen.Mitarbeiter.Arbeitskraft)value;
                        }
                        else if (value is PPS.Ressourcen.Maschinen.Maschine)
                        {
                            aktMaschine = (PPS.Ressourcen.Maschinen.Maschine)value;
                        }
                        else if (value is PPS.Ressourcen.Pool.Maschinenpool)
                        {
                            aktPool = (Maschinenpool)value;
                        }
                        else if (value is PPS.Ressourcen.Pool.Lohnpool)
                        {
                            aktPool = (Lohnpool)value;
                        }
                        else if (value is PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe)
                        {
                            aktArbeitskraftgruppe = (PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe)value;
                        }
                        // This cast requires every assigned resource to derive from
                        // AbstractDetaildatensatz.
                        tbNummer.Text = ((AbstractDetaildatensatz)value).Nummer;
                        tbBezeichnung.Text = ((AbstractDetaildatensatz)value).Bezeichnung;
                        //Extern
                        if (Typ == StrukturTyp.Arbeitskraft && cbExtern != null)
                        {
                            if (aktArbeitskraft != null)
                            {
                                try
                                {
                                    bool found = false;
                                    for (int i = 0; i < cbExtern.Items.Count; i++)
                                    {
                                        if (((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)cbExtern.Items[i]).ID == aktArbeitskraft.ID)
                                        {
                                            if (cbExtern.SelectedIndex != i)
                                            {
                                                cbExtern.SelectedIndex = i;
                                            }
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        cbExtern.Items.Clear();
                                        cbExtern.Items.Add(aktArbeitskraft);
                                        cbExtern.SelectedIndex = 0;
                                    }
                                }
                                catch { }
                            }
                            else if (cbExtern.SelectedIndex != -1)
                            {
                                cbExtern.Items.Clear();
                                cbExtern.SelectedIndex = -1;
                            }
                        }
                        if (Typ == StrukturTyp.Maschine && cbExtern != null)
                        {
                            if (aktMaschine != null)
                            {
                                try
                                {
                                    bool found = false;
                                    for (int i = 0; i < cbExtern.Items.Count; i++)
                                    {
                                        if (((PPS.Ressourcen.Maschinen.Maschine)cbExtern.Items[i]).ID == aktMaschine.ID)
                                        {
                                            if (cbExtern.SelectedIndex != i)
                                            {
                                                cbExtern.SelectedIndex = i;
                                            }
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        cbExtern.Items.Clear();
                                        cbExtern.Items.Add(aktMaschine);
                                        cbExtern.SelectedIndex = 0;
                                    }
                                }
                                catch { }
                            }
                            else if (cbExtern.SelectedIndex != -1)
                            {
                                cbExtern.Items.Clear();
                                cbExtern.SelectedIndex = -1;
                            }
                        }
                    }
                    catch (DatabaseLibrary.Base.ZephirRecordNotFoundException ex)
                    {
                        // Shows a notification and drops all cached resources. The text boxes keep
                        // whatever was written before the exception, and OnAuswahlGeändert still
                        // runs below.
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
                        aktArbeitskraft = null;
                        aktMaschine = null;
                        aktWerkzeug = null;
                        aktPool = null;
                        aktArbeitskraftgruppe = null;
                    }
                }
				else
				{
					// Null clears the cache and both text boxes, and clears the combo box only if
					// an entry was selected.
					aktArbeitskraft = null;
					aktMaschine = null;
					aktWerkzeug = null;
					aktPool = null;
					aktArbeitskraftgruppe = null;
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
					if (cbExtern != null && cbExtern.SelectedIndex != -1)
					{
						cbExtern.Items.Clear();
						cbExtern.SelectedIndex = -1;
					}
				}
				// Raised on every assignment, null included.
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Get or set the type of the resource.
		/// </summary>
		public StrukturTyp Typ
        {
            get { return typ; }
            // Changing Typ neither reloads nor clears the current resource; the new kind applies
            // from the next number, assignment or search.
            set { typ = value; }
        }

        public void setFocus()
        {
            tbNummer.Focus();
        }

        protected override void PickerValidating()
		{
			// An empty number box clears everything through Ressource = null; otherwise the typed
			// text is resolved again by number.
			if (tbNummer.Text == "")
			{
				Ressource = null;
			}
			else
			{
				try
				{
					RessourcenNummer = tbNummer.Text;
				}
				catch (ApplicationException)
				{
					// An ApplicationException drops all cached resources and the description.
					// FormatException and ArgumentNullException below only set the error and keep
					// the cache. Other exception types are not caught here.
					aktArbeitskraft = null;
					aktMaschine = null;
					aktWerkzeug = null;
					aktPool = null;
					aktArbeitskraftgruppe = null;
					tbBezeichnung.Text = "";
					error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
				}
				catch (FormatException)
				{
					error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
				}
				catch (ArgumentNullException)
				{
					error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
				}
			}
		}

		internal void RessourcenSuchen()
		{
			// Lets code in this assembly open the search dialog, since Suchen is protected.
			Suchen();
		}
		/// <summary>
		/// Shows a search dialog with the corresponding fields, if you want to start a search from your code.
		/// </summary>
		/// <returns>True, if the operation is successful.</returns>
		protected override bool Suchen()
		{
			// Each kind opens its own dialog prefilled with the current number. OK assigns the
			// chosen resource through the Ressource setter and returns true, while cancel or a typ
			// without a branch returns false.
			if (typ == StrukturTyp.Arbeitskraft)
			{
                using (MitarbeiterSuchDlg frm = new MitarbeiterSuchDlg(tbNummer.Text))
				{
					if (frm.ShowDialog(this) == DialogResult.OK)
					{
						// The worker is constructed from the chosen ID. MaschineID is written
						// after this assignment, so during OnAuswahlGeändert it still holds its
						// old value.
						Ressource = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(frm.GewählteArbeitskraftID);
						if (frm.UseZeiterfassungAuswahl)
						{
							MaschineID = frm.MaschineID;
						}
						else
						{
							MaschineID = 0;
						}
						return true;
					}
				}
			}
			else if (typ == StrukturTyp.Arbeitskraftgruppe)
			{
                using (PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular frm = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular(true, tbNummer.Text))
				{
                    // The list font follows the picker's font in regular style, and the form opens
                    // at 1000 by 700 pixels in the top-left corner.
                    frm.ActiveListView.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
                    frm.Size = new System.Drawing.Size(1000, 700);
                    frm.Location = new System.Drawing.Point(0, 0);
                    if (frm.ShowDialog(this) == DialogResult.OK)
					{
						Ressource = frm.GewaehlteArbeitskraftGruppe;
						return true;
					}
				}
			}
			else if (typ == StrukturTyp.Werkzeuge)
			{
				using (PPS.Ressourcen.Werkzeug.WerkzeugeFormular frm = new PPS.Ressourcen.Werkzeug.WerkzeugeFormular(true, tbNummer.Text))
				{
                    frm.ActiveListView.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
                    frm.Size = new System.Drawing.Size(1000, 700);
                    frm.Location = new System.Drawing.Point(0, 0);
                    if (frm.ShowDialog(this) == DialogResult.OK)
					{
						Ressource = frm.GewaehltesWerkzeug;
						return true;
					}
				}
			}
			else if (typ == StrukturTyp.Maschine)
			{
				using (MaschineSuchDlg frm = new MaschineSuchDlg(tbNummer.Text))
				{
					if (frm.ShowDialog(this) == DialogResult.OK)
					{
						if (frm.UseZeiterfassungAuswahl)
						{
							// ArbeitskraftID is written before Ressource, so it already holds the
							// new value when OnAuswahlGeändert is raised.
							ArbeitskraftID = frm.ArbeitskraftID;
						}
						else
						{
							ArbeitskraftID = 0;
						}
						// A chosen machine is assigned and the search reports success.
						Ressource = frm.Maschine;
						return true;
					}
				}
			}
			else if (typ == StrukturTyp.Arbeitskraftpool)
			{
                // The labour pool and machine pool searches share ResPoolFormular and differ only
                // in the PoolTyp passed.
                using (ResPoolFormular frm = new ResPoolFormular(true, tbNummer.Text, PoolTyp.LohnPool))
				{
                    frm.ActiveListView.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
                    frm.Size = new System.Drawing.Size(1000, 700);
                    frm.Location = new System.Drawing.Point(0, 0);
                    if (frm.ShowDialog(this) == DialogResult.OK)
					{
						Ressource = frm.GewaehlterPool;
						return true;
					}
				}
			}
			else if (typ == StrukturTyp.Maschinenpool)
			{
                using (ResPoolFormular frm = new ResPoolFormular(true, tbNummer.Text, PoolTyp.MaschinenPool))
				{
                    frm.ActiveListView.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
                    frm.Size = new System.Drawing.Size(1000, 700);
                    frm.Location = new System.Drawing.Point(0, 0);
                    if (frm.ShowDialog(this) == DialogResult.OK)
					{
						Ressource = frm.GewaehlterPool;
						return true;
					}
				}
			}
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The search button starts hidden. The description box sits at x 237 with width 3 inside a
		/// 240-pixel control.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			this.tbNummer.Size = new System.Drawing.Size(168, 21);
			this.buSuchen.Location = new System.Drawing.Point(218, 0);
			this.buSuchen.Size = new System.Drawing.Size(19, 22);
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			this.buSuchen.Visible = false;
			this.tbBezeichnung.Location = new System.Drawing.Point(237, 0);
			this.tbBezeichnung.Size = new System.Drawing.Size(3, 21);
			this.Name = "TerminalRessourcenPicker";
			this.Size = new System.Drawing.Size(240, 22);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

    }
}
