using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The finance screens outside the booking core (set-up, evaluation layouts, fixed assets, evaluations), each
	/// created as its menu handler creates it, on the client of FiBuMandant.
	/// </summary>
	public class FiBuScreensTests
	{
		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		/// <summary>A booking period 2026 of the client's business year with the given status.</summary>
		private static int Periode(FiBuMandant m, int monat, BPStatus status)
		{
			int jahrID = Convert.ToInt32(m.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			return m.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat),
				new Parameter("Jahr", 2026), new Parameter("Nummer", monat), new Parameter("Quartal", (monat - 1) / 3 + 1),
				new Parameter("aBezeichnung", string.Format("{0:D2}/2026", monat)), new Parameter("eStatus", status.ID),
				new Parameter("bGesperrt", false));
		}

		/// <summary>
		/// A set-up bookkeeping: default tax keys for purchase and sale, the current and the follow-up period, and an
		/// account of the chart (the chart's longest account number sets the account-number length shown).
		/// </summary>
		private static void Eingerichtet(FiBuMandant m)
		{
			int vst = m.Db.Conn.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 9), new Parameter("aBezeichnung", "Vorsteuer 19"),
				new Parameter("eSchluesselart", SchlüsselArt.Vorsteuer.ID), new Parameter("fpSteuersatz", 19m), new Parameter("bAktiv", true));
			int mwst = m.Db.Conn.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 3), new Parameter("aBezeichnung", "MwSt 19"),
				new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("fpSteuersatz", 19m), new Parameter("bAktiv", true));
			m.Db.Conn.nonquery("UPDATE fibuparameter SET StSchlEinkaufID=" + vst + ", StSchlVerkaufID=" + mwst + ", bEingerichtet=1, eKontonummern=0");
			Periode(m, 3, BPStatus.Aktuell);
			Periode(m, 4, BPStatus.Folgeperiode);
			// the chart's longest account number sets the account-number length shown
			m.Db.Conn.InsertValues("sachkonto", new Parameter("Nummer", 1200), new Parameter("aBezeichnung", "Bank"), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
		}

		// Job: Rechnungswesen > Einrichtung > Steuerschlüssel MwSt: a new locked key with the rate chosen from the rate
		// list (stored as 19.000000) is saved once at rate 19 and stays: the list's re-sort after saving asks nothing.
		[Fact]
		public void TaxKeyEnteredIsSavedOnceAtTheRateChosen()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("steuersatz", new Parameter("fpSatz", 19m));
				string gefragt = null;
				using (FiBuModul.Steuerschlüssel.SteuerschlüsselDialog dialog = new FiBuModul.Steuerschlüssel.SteuerschlüsselDialog(m.User))
				using (Timer timer = new Timer { Interval = 100 })
				{
					timer.Tick += delegate
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						{
							gefragt = Meldungen.Text(box);
							box.DialogResult = DialogResult.No;
						}
					};
					dialog.Show();
					timer.Start();
					Aufrufen(dialog, "Neu");
					Feld<ComboBox>(dialog, "cobSchlüsselart").SelectedIndex = SchlüsselArt.Mehrwertsteuer.ID;
					Feld<Control>(dialog, "cobSchlNummer").Text = "2";
					Feld<Control>(dialog, "tbBezeichnung").Text = "USt 19%";
					Feld<ComboBox>(dialog, "cobStSatz").SelectedIndex = 0;
					Feld<CheckBox>(dialog, "cbxSperre").Checked = true;
					Assert.True((bool)Aufrufen(dialog, "Speichern"));
				}
				Assert.Null(gefragt);
				Assert.Equal(19m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT fpSteuersatz FROM steuerschluessel WHERE aBezeichnung='USt 19%'")));
				Assert.Equal(1, Convert.ToInt32(m.Db.Conn.getScalar("SELECT COUNT(*) FROM steuersatz")));
			}
		}

		// Rule (Einrichtung > Steuerschlüssel MwSt): a new key thrown away (Verwerfen) goes without asking whether to save it.
		[Fact]
		public void NewTaxKeyThrownAwayAsksNothing()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				string gefragt = null;
				using (FiBuModul.Steuerschlüssel.SteuerschlüsselDialog dialog = new FiBuModul.Steuerschlüssel.SteuerschlüsselDialog(m.User))
				using (Timer timer = new Timer { Interval = 100 })
				{
					timer.Tick += delegate
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						{
							gefragt = Meldungen.Text(box);
							box.DialogResult = DialogResult.No;
						}
					};
					dialog.Show();
					timer.Start();
					Aufrufen(dialog, "Neu");
					// typed by the user: the field's change handler marks the key changed
					Feld<Control>(dialog, "tbBezeichnung").Text = "USt 19%";
					dialog.DatensatzWurdeVerändert(null, EventArgs.Empty);
					Aufrufen(dialog, "VerwerfenAusführen");
				}
				Assert.Null(gefragt);
			}
		}

		// Rule (Einrichtung > Zahlungsbedingungen): a payment term saved without a label gets one made from its days, which
		// the list and the mask show as text.
		[Fact]
		public void PaymentTermWithoutLabelIsListedWithItsMadeLabel()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (FiBuModul.Zahlungsbedingungen.ZahlungsbedingungFormular form = new FiBuModul.Zahlungsbedingungen.ZahlungsbedingungFormular(m.User))
			{
				form.Show();
				FiBuTests.Freigeben(form, "tsNeu");
				Aufrufen(form, "Neu");
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbNettoTage").Value = 14;
				Assert.True((bool)Aufrufen(form, "Speichern"));
				FiBuModul.ZahlungsbedingungSuchPanel panel = Feld<FiBuModul.ZahlungsbedingungSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				ListViewItem zeile = panel.ZahlungsbedingungListView.FindByTag(form.Zahlungsbedingung.ID);
				Assert.StartsWith("14 Tage Netto", zeile.SubItems[Feld<ColumnHeader>(panel, "chBezeichnung").Index].Text);
				// chosen again, the mask shows the label as text too
				panel.ZahlungsbedingungListView.SelectedItems.Clear();
				zeile.Selected = true;
				Assert.StartsWith("14 Tage Netto", Feld<Control>(form, "tbBezeichnung").Text);
			}
		}

		// Job: Rechnungswesen > Einrichtung > Finanzbuchhaltung: the set-up dialog shows the stored parameters
		// and saves the ZM participant number entered.
		[Fact]
		public void BookkeepingSetupEnteredIsSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Eingerichtet(m);
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
				{
					dialog.Show();
					Aufrufen(dialog, "Bearbeiten");
					Feld<Control>(dialog, "tbZMTeilnehmernummer").Text = "4711";
					Assert.True((bool)Aufrufen(dialog, "Speichern"));
				}
				Assert.Equal(4711, Convert.ToInt32(m.Db.Conn.getScalar("SELECT ZMNummer FROM fibuparameter")));
				Assert.Equal(1, Convert.ToInt32(m.Db.Conn.getScalar("SELECT bEingerichtet FROM fibuparameter")));
			}
		}

		// Job: Rechnungswesen > Einrichtung > Finanzbuchhaltung, tab Mahnwesen: the label typed for dunning stage 1 under
		// "Mahntexte festlegen" is saved by Speichern (the save's check of the stage boxes refills them) and shown again.
		[Fact]
		public void DunningStageLabelTypedIsSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Eingerichtet(m);
				// opened once before: the stages are stored and listed in the stage boxes
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
					dialog.Show();
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
				{
					dialog.Show();
					Feld<TabControl>(dialog, "tcFormular").SelectedTab = Feld<TabPage>(dialog, "tpMahnwesen");
					Aufrufen(dialog, "Bearbeiten");
					Feld<Control>(dialog, "tbBezeichnung").Text = "Erinnerung";
					dialog.DatensatzWurdeVerändert(null, EventArgs.Empty);
					Assert.True((bool)Aufrufen(dialog, "SpeichernAusführen"));
				}
				Assert.Equal("Erinnerung", m.Db.Conn.gettext("SELECT aBezeichnung FROM mahnstufe WHERE Nummer=1"));
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
				{
					dialog.Show();
					Assert.Equal("Erinnerung", Feld<Control>(dialog, "tbBezeichnung").Text);
				}
			}
		}

		// Job: Rechnungswesen > Einrichtung > Finanzbuchhaltung: Speichern keeps the stored cash item account, which the
		// dialog does not show.
		[Fact]
		public void BookkeepingSetupSavedKeepsTheCashItemAccount()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Eingerichtet(m);
				int konto = Convert.ToInt32(m.Db.Conn.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=1200"));
				m.Db.Conn.nonquery("UPDATE fibuparameter SET KontoPostenKasse=?", new Parameter("konto", konto));
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
				{
					dialog.Show();
					Aufrufen(dialog, "Bearbeiten");
					Feld<Control>(dialog, "tbZMTeilnehmernummer").Text = "4711";
					Assert.True((bool)Aufrufen(dialog, "Speichern"));
				}
				Assert.Equal(konto, Convert.ToInt32(m.Db.Conn.getScalar("SELECT IFNULL(KontoPostenKasse, 0) FROM fibuparameter")));
			}
		}

		// Job: Rechnungswesen > Einrichtung > Finanzbuchhaltung, tab Mahnwesen: a higher "höchste Mahnstufe" typed in the
		// edit mode lays down the missing stages with the grace days of the stage below.
		[Fact]
		public void DunningStagesAddedTakeTheGraceDaysOfTheStageBelow()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Eingerichtet(m);
				// opened once before: the stages 0 to 3 are stored
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
					dialog.Show();
				m.Db.Conn.nonquery("UPDATE mahnstufe SET Kulanztage=21 WHERE Nummer=3");
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
				{
					dialog.Show();
					Aufrufen(dialog, "Bearbeiten");
					Feld<Control>(dialog, "cobMaxMahnSt").Text = "5";
					// what leaving the box runs
					dialog.GetType().GetMethod("cobMaxMahnSt_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
				}
				Assert.Equal("21 21", m.Db.Conn.gettext("SELECT GROUP_CONCAT(Kulanztage ORDER BY Nummer SEPARATOR ' ') FROM mahnstufe WHERE Nummer IN (4, 5)"));
			}
		}

		// Job: Rechnungswesen > Einrichtung > Finanzbuchhaltung on a client whose bookkeeping is not set up: the
		// dialog opens in edit mode with Speichern on, which saves the set-up with its defaults.
		[Fact]
		public void BookkeepingNotSetUpOpensReadyToSaveItsDefaults()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Eingerichtet(m);
				m.Db.Conn.nonquery("UPDATE fibuparameter SET bEingerichtet=0");
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
				{
					dialog.Show();
					Assert.True(Feld<ToolBarButton>(dialog, "buSpeichern").Enabled);
					Assert.True((bool)Aufrufen(dialog, "SpeichernAusführen"));
				}
				Assert.Equal(1, Convert.ToInt32(m.Db.Conn.getScalar("SELECT bEingerichtet FROM fibuparameter")));
			}
		}

		// Rule: the set-up is not saved while a dunning stage's grace days are shorter than the payment term; the user
		// is told so in a message box (ZephirEvents.Notification), answered here by a timer.
		[Fact]
		public void BookkeepingSetupWithGraceDaysBelowThePaymentTermIsNotSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Eingerichtet(m);
				string gezeigt = null;
				using (FiBuModul.FiBuEinrichtungDialog dialog = new FiBuModul.FiBuEinrichtungDialog(m.User))
				using (Timer timer = new Timer { Interval = 100 })
				{
					timer.Tick += delegate
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						{
							gezeigt = Meldungen.Text(box);
							box.Close();
						}
					};
					dialog.Show();
					Aufrufen(dialog, "Bearbeiten");
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(dialog, "tbZahlungsfrist").Value = 14;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(dialog, "tbKulanz2").Value = 7;
					Feld<Control>(dialog, "tbZMTeilnehmernummer").Text = "4711";
					timer.Start();
					Assert.False((bool)Aufrufen(dialog, "Speichern"));
				}
				Assert.StartsWith("Kulanztage dürfen nicht weniger", gezeigt);
				Assert.Equal(0, Convert.ToInt32(m.Db.Conn.getScalar("SELECT ZMNummer FROM fibuparameter")));
			}
		}

		// Job: Rechnungswesen > Auswertungen > Gewinn- und Verlustrechnung: the figures of the mask are saved
		// as rows of guv (field name, amount), which the print reads.
		[Fact]
		public void ProfitAndLossFiguresAreSavedForThePrint()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (AuswertungModul.GuVFormular form = new AuswertungModul.GuVFormular(m.User))
			{
				form.Show();
				Feld<Control>(form, "tbZ1").Text = "1250";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Assert.Equal(1250m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT fpBetrag FROM guv WHERE aBezeichnung='tbZ1'")));
				Assert.Equal(0m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT fpBetrag FROM guv WHERE aBezeichnung='tbZ2'")));
			}
		}

		// Job: Rechnungswesen > Einrichtung > Auswertungsaufbau > BWA: a position entered under a new root is
		// stored one level down, an account given to it is saved, and the screen opened again shows the tree.
		[Fact]
		public void BusinessEvaluationLayoutPositionAndAccountAreSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("sachkonto", new Parameter("Nummer", 8400), new Parameter("aBezeichnung", "Erlöse 19 %"), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
				int kind;
				using (FiBuModul.BWAaufbauFormular form = new FiBuModul.BWAaufbauFormular(m.User))
				{
					form.Show();
					FiBuModul.AuswertungsAufbau.BWA.BWATreeView baum = Feld<FiBuModul.AuswertungsAufbau.BWA.BWATreeView>(form, "tvBWA");
					baum.InsertNode("Umsatzerlöse", 0);
					baum.InsertNode("Erlöse Inland", (int)baum.SelectedNode.Tag);
					kind = (int)baum.SelectedNode.Tag;
					Assert.Equal(kind, form.AusgewähltePosition.ID);
					Feld<TextBox>(form, "tbKonto").Text = "8400";
					new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
					Aufrufen(form, "KontoZuordnen");
					Assert.Single(Feld<ListView>(form, "lvKonten").Items);
				}
				Assert.Equal(kind, Convert.ToInt32(m.Db.Conn.getScalar("SELECT BWA FROM sachkonto WHERE Nummer=8400")));
				Assert.Equal("1/1", Convert.ToString(m.Db.Conn.getScalar("SELECT CONCAT(GruppeID1,'/',GruppeID2) FROM bwaaufbau WHERE BWApositionID=" + kind)));
				using (FiBuModul.BWAaufbauFormular form = new FiBuModul.BWAaufbauFormular(m.User))
				{
					TreeView baum = Feld<TreeView>(form, "tvBWA");
					Assert.Equal("Umsatzerlöse", baum.Nodes[0].Text);
					Assert.Equal("Erlöse Inland", baum.Nodes[0].Nodes[0].Text);
				}
			}
		}

		/// <summary>The revenue account 8400, saved through the ledger account class, in the BWA position.</summary>
		private static int Erlöskonto(int bwaPosition)
		{
			FiBuModul.Sachkonto.SachKonto konto = new FiBuModul.Sachkonto.SachKonto();
			konto.KontoNr = 8400;
			konto.Bezeichnung = "Erlöse 19 %";
			konto.BWAID = bwaPosition;
			konto.Save_and_LeaveEditmode();
			return konto.ID;
		}

		/// <summary>A booking of the period on the ledger account (credit side), with its origin code.</summary>
		private static void Buchen(FiBuMandant m, int periode, int kontoID, int konto, decimal haben, int herkunft)
		{
			int buchung = m.Db.Conn.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("eHerkunft", herkunft),
				new Parameter("dateBelegDatum", new DateTime(2026, 3, 10)));
			m.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("KontoID", kontoID), new Parameter("Konto", konto),
				new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("fpUmsatzHaben", haben));
		}

		// Job: Rechnungswesen > Auswertungen > Betriebswirtschaftliche Auswertung: the screen opens with its
		// choices; the evaluation it prints fills each position of the layout with the turnover of its accounts
		// in the period and lists the accounts.
		[Fact]
		public void BusinessEvaluationSumsTheTurnoverOfThePositionsAccounts()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int märz = Periode(m, 3, BPStatus.Aktuell);
				int position = m.Db.Conn.InsertValues_ID("bwaaufbau", new Parameter("aBezeichnung", "Umsatzerlöse"), new Parameter("GruppeID1", 1));
				int konto = Erlöskonto(position);
				Buchen(m, märz, konto, 8400, 1000m, (int)Herkunft.SB);
				Buchen(m, märz, konto, 8400, 250m, (int)Herkunft.SB);
				using (AuswertungModul.BWAFormular form = new AuswertungModul.BWAFormular(m.User))
				{
					form.Show();
					Assert.Equal(3, Feld<ComboBox>(form, "cobAuswertungsbereich").Items.Count);
				}

				FiBuModul.AuswertungsAufbau.BWA.BWAposition.BWA(märz, märz, AuswertungModul.AuswertungsBereich.Alle, null, null, false);

				Assert.Equal(1250m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT fpWert1 FROM bwaaufbau WHERE BWApositionID=" + position)));
				Assert.Equal(1250m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT fpWert1 FROM kontenauswertung WHERE Nummer=8400 AND PositionID=" + position)));
			}
		}

		// Rule: the year-end bookings (carry-forwards, origin 4) count in the BWA of the whole year only.
		[Fact]
		public void BusinessEvaluationCountsYearEndBookingsOnlyForTheWholeYear()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int märz = Periode(m, 3, BPStatus.Aktuell);
				int position = m.Db.Conn.InsertValues_ID("bwaaufbau", new Parameter("aBezeichnung", "Umsatzerlöse"), new Parameter("GruppeID1", 1));
				int konto = Erlöskonto(position);
				Buchen(m, märz, konto, 8400, 1000m, (int)Herkunft.SB);
				Buchen(m, märz, konto, 8400, 400m, (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung);

				FiBuModul.AuswertungsAufbau.BWA.BWAposition.BWA(märz, märz, AuswertungModul.AuswertungsBereich.Alle, null, null, false);
				Assert.Equal(1000m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT fpWert1 FROM bwaaufbau WHERE BWApositionID=" + position)));

				FiBuModul.AuswertungsAufbau.BWA.BWAposition.BWA(märz, märz, AuswertungModul.AuswertungsBereich.Alle, null, null, true);
				Assert.Equal(1400m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT fpWert1 FROM bwaaufbau WHERE BWApositionID=" + position)));
			}
		}

		// Job: Rechnungswesen > Auswertungen > Betriebswirtschaftliche Auswertung, "Anteil in %": a position picked as the
		// base that had no turnover in the evaluated period (fpWert1 NULL) gives its group's value 0, not an error.
		[Fact]
		public void BusinessEvaluationPercentBaseWithoutTurnoverIsZero()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int märz = Periode(m, 3, BPStatus.Aktuell);
				int position = m.Db.Conn.InsertValues_ID("bwaaufbau", new Parameter("aBezeichnung", "Umsatzerlöse"), new Parameter("GruppeID1", 1));
				FiBuModul.AuswertungsAufbau.BWA.BWAposition.BWA(märz, märz, AuswertungModul.AuswertungsBereich.Alle, null, null, false);
				using (FiBuModul.BWAPicker picker = new FiBuModul.BWAPicker { User = m.User })
				{
					picker.PositionID = position;
					Assert.Equal(0m, picker.BWAPosition.WertErmitteln());
				}
			}
		}

		// Job: Rechnungswesen > Einrichtung > Auswertungsaufbau > Umsatzsteuer > Umsatzsteuererklärung: a new
		// position entered in the layout is saved as a position of the yearly return for the business year and
		// the client's chart of accounts.
		[Fact]
		public void VatReturnLayoutPositionEnteredIsSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int id;
				using (FiBuModul.UStAufbauFormular form = new FiBuModul.UStAufbauFormular(m.User, UStVoranmeldungArt.Jährliche))
				{
					form.Show();
					Aufrufen(form, "Neu");
					id = form.AusgewähltePosition.ID;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbKZ").Value = 81;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbZeile").Value = 26;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbSpalte").Value = 1;
					Feld<Control>(form, "tbBezeichnung").Text = "Steuerpflichtige Umsätze 19 %";
					Aufrufen(form, "UpdateButtons");
					Assert.True((bool)Aufrufen(form, "Speichern"));
				}
				using (IDataReaderEx dr = m.Db.Conn.getResultReaderEx("SELECT * FROM ustpositionen WHERE UStID=" + id))
				{
					Assert.True(dr.Read());
					Assert.Equal(81, dr.GetInt32("Kennzahl"));
					Assert.Equal(26, dr.GetInt32("UStZeile"));
					Assert.Equal((int)FiBuModul.AuswertungsAufbau.Umsatzsteuer.PositionsTyp.Erklärung, dr.GetInt32("eTyp"));
					Assert.Equal(2026, dr.GetInt32("Jahr"));
					Assert.Equal(SachKontoRahmen.SKR03.ID, dr.GetInt32("eSKR"));
				}
				Assert.Equal("Steuerpflichtige Umsätze 19 %", new FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStPosition(m.User, id).Detailliert);
			}
		}

		// Job: Rechnungswesen > Auswertungen > Kennzahlen: the groups of the key figures are listed, a group shows
		// its figures, and the figure chosen shows its description and one computed row per period of the range.
		[Fact]
		public void KeyFigureChosenShowsItsTextAndAValuePerPeriod()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Periode(m, 3, BPStatus.Aktuell);
				foreach (var (id, gruppe, name) in new[] { (101, "Ergebnis", "Ordentliches Ergebnis"), (102, "Ergebnis", "Ergebnis nach Steuern"), (201, "Rentabilität", "Eigenkapitalrentabilität") })
					m.Db.Conn.InsertValues("kennzahlen", new Parameter("KZID", id), new Parameter("KZNr", id.ToString()), new Parameter("aBezeichnung", gruppe),
						new Parameter("aDetailliert", name), new Parameter("aText", @"{\rtf1 " + name + "}"));
				using (AuswertungModul.KennzahlenFormular form = new AuswertungModul.KennzahlenFormular(m.User))
				{
					form.Show();
					AuswertungModul.KennzahlenSuchPanel panel = Feld<AuswertungModul.KennzahlenSuchPanel>(form, "ucSuchPanel");
					Assert.Equal(new[] { "Ergebnis", "Rentabilität" }, panel.KennzahlenListView.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
					panel.KennzahlenListView.Items[0].Selected = true;
					Assert.Equal(2, panel.KennzahlenDetailliertListView.Items.Count);
					panel.KennzahlenDetailliertListView.Items[1].Selected = true;
					Assert.Contains("Ergebnis nach Steuern", Feld<Control>(form, "ucRTF").Text);
					Assert.Single(Feld<AuswertungModul.FormelSuchPanel>(form, "ucFormelSuchPanel").DataSet.Tables[0].Rows);
				}
			}
		}
		// Job: Rechnungswesen > Auswertungen > Kennzahlen, Deckungsgrad des Umlaufvermögens (308): a receivable due within one
		// year is current assets like the longer-running ones, so the month's 500,00 on such an account is the first operand.
		[Fact]
		public void KeyFigureCurrentAssetsTakeReceivablesDueWithinAYear()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int periode = Periode(m, 3, BPStatus.Aktuell);
				int jahrID = Convert.ToInt32(m.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
				m.Db.Conn.InsertValues("kennzahlen", new Parameter("KZID", 308), new Parameter("KZNr", "308"), new Parameter("aBezeichnung", "Liquidität"),
					new Parameter("aDetailliert", "Deckungsgrad des Umlaufvermögens"));
				int konto = m.Db.Conn.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("aBezeichnung", "Forderungen"),
					new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID), new Parameter("Bilanz1", 1), new Parameter("KategorieID", KontenKategorie.Forderungen_LaufzeitBis1Jahr.ID));
				int buchung = m.Db.Conn.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("eStapelKennzeichen", 1));
				m.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("KontoID", konto), new Parameter("Konto", 1400),
					new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("fpUmsatzSoll", 500m));
				AuswertungModul.FormelSuchPanel figuren = new AuswertungModul.FormelSuchPanel { User = m.User };
				figuren.SucheBeginnen(new AuswertungModul.Kennzahlen(m.User, 308), periode, periode, new GeschaeftsJahr(m.User, jahrID));
				Assert.Equal(500m.ToString("n2"), figuren.KennzahlFormelListView.Items[0].SubItems[Feld<ColumnHeader>(figuren, "chOperand1").Index].Text.TrimStart('-'));
			}
		}
			// Job: Rechnungswesen > Einrichtung > Auswertungsaufbau > Bilanz: a new position is stored on the side of
		// the tab chosen (Aktiva, Passiva) for the client's chart, and the screen opened again shows it in its tree.
		[Fact]
		public void BalanceSheetLayoutPositionIsStoredOnTheSideChosen()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				using (FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular form = new FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular(m.User))
				{
					form.Show();
					Aufrufen(form, "Neu");
					FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauSuchPanel panel = Feld<FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauSuchPanel>(form, "ucSuchPanel");
					panel.Seite = BilanzSeite.Passiva;
					Aufrufen(form, "Neu");
				}
				Assert.Equal("0,1", Convert.ToString(m.Db.Conn.getScalar("SELECT GROUP_CONCAT(eSeite ORDER BY eSeite) FROM bilanzaufbau WHERE SKRNummer=" + SachKontoRahmen.SKR03.ID)));
				using (FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular form = new FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular(m.User, false, BilanzSeite.Passiva))
				{
					FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauSuchPanel panel = Feld<FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauSuchPanel>(form, "ucSuchPanel");
					Assert.Single(panel.TreeViewPassiva.Nodes);
					Assert.True(panel.TreeViewPassiva.Nodes[0].Tag is int);
				}
			}
		}

		// Job: Rechnungswesen > Einrichtung > Auswertungsaufbau > Bilanz, Bearbeiten, the level-2 field of a position of
		// SKR 03 changed and saved: its levels are stored as the mask shows them, not shifted up by one.
		[Fact]
		public void BalanceSheetLayoutLevelsEnteredAreStoredAsShown()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("bilanzaufbau", new Parameter("aBezeichnung", "Umlaufvermögen"), new Parameter("Nummer", 2),
					new Parameter("GruppeID1", 2), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
				int id = m.Db.Conn.InsertValues_ID("bilanzaufbau", new Parameter("aBezeichnung", "Forderungen"), new Parameter("Nummer", 202),
					new Parameter("GruppeID1", 2), new Parameter("GruppeID2", 2), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
				using (FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular form = new FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular(m.User))
				{
					form.Show();
					TreeView baum = Feld<FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauSuchPanel>(form, "ucSuchPanel").TreeViewAktiva;
					baum.SelectedNode = baum.Nodes[0].Nodes[0];
					Aufrufen(form, "Bearbeiten");
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "itb2").Value = 3;
					form.DatensatzWurdeVerändert(null, null);
					Assert.True((bool)Aufrufen(form, "Speichern"));
				}
				Assert.Equal("2/3/0", Convert.ToString(m.Db.Conn.getScalar("SELECT CONCAT(GruppeID1,'/',GruppeID2,'/',GruppeID3) FROM bilanzaufbau WHERE BilanzpositionID=" + id)));
			}
		}

		// Job: Rechnungswesen > Einrichtung > Auswertungsaufbau > Bilanz, Bearbeiten, an account never edited (version 0),
		// Entf, Yes: as the mask does, the side's position cleared, the lock taken and saved: the removal is stored (the lock
		// reloaded the account and the cleared position was lost).
		[Fact]
		public void AccountNeverEditedRemovedFromItsPositionIsStored()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int id = m.Db.Conn.InsertValues_ID("sachkonto", new Parameter("Nummer", 1001), new Parameter("aBezeichnung", "Kasse"),
					new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID), new Parameter("Bilanz1", 7));
				FiBuModul.Sachkonto.SachKonto konto = new FiBuModul.Sachkonto.SachKonto(id);
				konto.Bilanz1ID = 0;
				konto.TryQueryEditmode();
				konto.Save();
				konto.LeaveEditmode();
				Assert.Equal(0, Convert.ToInt32(m.Db.Conn.getScalar("SELECT IFNULL(Bilanz1, 0) FROM sachkonto WHERE SachKontoID=" + id)));
			}
		}

		// Job: Datei > Dienste > Mehrwertsteuerumstellung: the changeover 19 -> 16 % entered is stored (mwstumstellung)
		// and, with the bookkeeping set up, gives new default tax keys of 16 % for purchase and sale.
		[Fact]
		public void VatChangeoverEnteredGivesNewDefaultTaxKeys()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Eingerichtet(m);
				m.Db.Conn.nonquery("UPDATE steuerschluessel SET SKRNummer=" + SachKontoRahmen.SKR03.ID);
				using (WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular form = new WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular(m.User))
				{
					form.Show();
					Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "dpUmstellungsdatum").ZephirValue = new ZephirDate(new DateTime(2026, 1, 1));
					Feld<Control>(form, "cobStSatzNormalAlt").Text = "19";
					Feld<Control>(form, "cobStSatzNormalNeu").Text = "16";
					Feld<Control>(form, "cobStSatzErmäßigtAlt").Text = "7";
					Feld<Control>(form, "cobStSatzErmäßigtNeu").Text = "5";
					Feld<CheckBox>(form, "cbErmäßigung").Checked = false;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbStSchlNeuVKNormal").Value = 4;
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbStSchlNeuEKNormal").Value = 508;
					int konto = 1000;
					foreach (FieldInfo f in form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.Name.EndsWith("Normal") && f.FieldType == typeof(WindowsControlLibrary.SpecialControls.IntegerTextBox) && !f.Name.StartsWith("tbStSchl")))
						((WindowsControlLibrary.SpecialControls.IntegerTextBox)f.GetValue(form)).Value = ++konto;
					// the right that Ausführen asks, given by hand
					new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
					form.Ausführen();
				}
				Assert.Equal("19/16", Convert.ToString(m.Db.Conn.getScalar("SELECT CONCAT(CAST(fpSteuersatzAlt AS SIGNED),'/',CAST(fpSteuersatzNeu AS SIGNED)) FROM mwstumstellung WHERE bErmaesigt=0")));
				Assert.Equal(16m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT s.fpSteuersatz FROM fibuparameter p JOIN steuerschluessel s ON s.SteuerschluesselID=p.StSchlVerkaufID")));
				Assert.Equal(16m, Convert.ToDecimal(m.Db.Conn.getScalar("SELECT s.fpSteuersatz FROM fibuparameter p JOIN steuerschluessel s ON s.SteuerschluesselID=p.StSchlEinkaufID")));
			}
		}
		/// <summary>An asset bought on the given day, depreciated by the given method over the given years down to the given Erinnerungswert.</summary>
		private static AnlagenBuchhaltung.AnlagenGüter.Anlagengut Anlagegut(DateTime kauf, decimal preis, int jahre, AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode methode, decimal restwert)
		{
			AnlagenBuchhaltung.AnlagenGüter.Anlagengut gut = new AnlagenBuchhaltung.AnlagenGüter.Anlagengut();
			gut.Bezeichnung = "Maschine";
			gut.DateKaufdatum = new ZephirDate(kauf);
			gut.Einkaufspreis = preis;
			gut.Nutzungsdauer = jahre;
			gut.AbschreibungsMethode = methode;
			gut.Restwert = restwert;
			return gut;
		}

		private static decimal[] Jahresbeträge(AnlagenBuchhaltung.AnlagenGüter.Anlagengut gut)
		{
			return new AnlagenBuchhaltung.Abschreibungsplan.AbschreibungsplanListe(gut, AnlagenBuchhaltung.Abschreibungsplan.PeriodenTyp.Jährlich)
				.AbschreibungsPerioden.Select(p => p.Abschreibungsbetrag).ToArray();
		}

		// Rule (depreciation schedule of the fixed-asset screens): straight-line from April over three years is
		// pro rata by months in the first year, the yearly amounts sum to the cost less the residual value, and the
		// book value ends at the residual value.
		[Fact]
		public void StraightLinePlanIsProRataAndSumsToCostLessResidualValue()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				var gut = Anlagegut(new DateTime(2024, 4, 15), 12000m, 3, AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode.linear, 1200m);
				Assert.Equal(new[] { 2700m, 3600m, 3600m, 900m }, Jahresbeträge(gut));
				var monate = new AnlagenBuchhaltung.Abschreibungsplan.AbschreibungsplanListe(gut, AnlagenBuchhaltung.Abschreibungsplan.PeriodenTyp.Monatlich).AbschreibungsPerioden;
				Assert.Equal(36, monate.Length);
				Assert.Equal(1200m, monate.Last().Buchwert);
				Assert.Equal(4, monate.First().Monat);
			}
		}

		// Rule: declining balance takes the rate on the book value at the start of each year and changes to
		// straight-line on the remaining value in the switch year; the whole cost is written off by the end.
		[Fact]
		public void DecliningBalancePlanSwitchesToStraightLineInTheSwitchYear()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				var gut = Anlagegut(new DateTime(2010, 1, 10), 9600m, 10, AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode.degressiv, 0m);
				gut.WechseljahrDegNachLin = 2013;
				var jahre = new AnlagenBuchhaltung.Abschreibungsplan.AbschreibungsplanListe(gut, AnlagenBuchhaltung.Abschreibungsplan.PeriodenTyp.Jährlich).AbschreibungsPerioden;
				Assert.Equal(new[] { 2400m, 1800m, 1350m }, jahre.Take(3).Select(p => p.Abschreibungsbetrag).ToArray());
				Assert.Equal(AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode.degressiv, jahre[2].Methode);
				Assert.Equal(AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode.linear, jahre[3].Methode);
				Assert.InRange(jahre[3].Abschreibungsbetrag, 4050m / 7 - 0.10m, 4050m / 7 + 0.10m);
				Assert.Equal(9600m, jahre.Sum(p => p.Abschreibungsbetrag));
				Assert.Equal(0m, jahre.Last().Buchwert);
			}
		}

		// Rule: an immediate write-off of a low-value asset takes the whole cost in the first month.
		[Fact]
		public void LowValueAssetIsWrittenOffInTheFirstMonth()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				var gut = Anlagegut(new DateTime(2024, 6, 3), 640m, 3, AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode.SofortabschreibungGWG, 0m);
				Assert.Equal(new[] { 640m, 0m, 0m, 0m }, Jahresbeträge(gut));
			}
		}
		// Rule: a special write-down lowers the straight-line amounts of the remaining months, and a sale ends the
		// plan in its month with the remaining book value as disposal.
		[Fact]
		public void SpecialWriteDownAndSaleChangeTheRestOfThePlan()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				var gut = Anlagegut(new DateTime(2024, 1, 5), 10800m, 3, AnlagenBuchhaltung.AnlagenGüter.AbschreibungsMethode.linear, 0m);
				foreach (var (art, tag, betrag) in new[] { (AnlagenBuchhaltung.AnlagenGüter.AbZuschreibungsArt.Sonderabschreibung, new DateTime(2025, 1, 31), 1200m),
					(AnlagenBuchhaltung.AnlagenGüter.AbZuschreibungsArt.Verkauf, new DateTime(2026, 6, 30), 2500m) })
				{
					var abzu = new AnlagenBuchhaltung.AbZuschreibungen.AbZuschreibung(gut);
					abzu.AbZuschrArt = art;
					abzu.AbZuschrBetrag = betrag;
					abzu.dateAbZuschr = new ZephirDate(tag);
					gut.AbZuschreibungen.Add(abzu);
				}
				var jahre = new AnlagenBuchhaltung.Abschreibungsplan.AbschreibungsplanListe(gut, AnlagenBuchhaltung.Abschreibungsplan.PeriodenTyp.Jährlich).AbschreibungsPerioden;
				Assert.Equal(new[] { 3600m, 3000m, 1500m }, jahre.Select(p => p.Abschreibungsbetrag).ToArray());
				Assert.Equal(1200m, jahre[1].Sonderabschreibungen);
				Assert.Equal(1500m, jahre[2].Abgänge);
				Assert.Equal(2500m, jahre[2].Verkauf);
				Assert.Equal(0m, jahre[2].Buchwert);
			}
		}
}
}
