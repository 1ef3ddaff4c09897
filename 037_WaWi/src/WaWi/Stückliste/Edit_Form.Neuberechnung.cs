using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

namespace WaWi.Stückliste
{
	/// <summary>
	/// Members the pieces of the form call that only the older StücklistenModul copy held (recalculation,
	/// the handlers of price list, object info, picture tab and the double-click timer), on the WaWi types.
	/// </summary>
	public partial class Edit_Form
	{
		/// <summary>
		/// Recalculates the Stückliste with the given ID from the database (instead of the stored procedure):
		/// EK, unit price and labour minutes of each article, catalogue article and sub-list position (sub-lists
		/// recursively), totals written back to the header. Positions with Kalk_Sperre keep their totals.
		/// </summary>
		private strukturBLN BerechneListeNeu(string id)
		{
			ZephirDataTable HauptTabelle = new ZephirDataTable(dbConn, "Stuecklisten", "SELECT StuecklistenID,PreislisteID,fpEKpreis,fpNetto FROM Stuecklisten WHERE StuecklistenID=" + id, null, new string[] { "StuecklistenID" });
			ZephirDataTable UnterTabelle = new ZephirDataTable(dbConn, "stklst_positionen", "SELECT Stklst_PosID,Art,ArtikelID,fpMenge,fpEK,fpEinzelpreis,fpEPMenge,fpGesamtpreis,DSZ,deziLohnminuten FROM stklst_positionen WHERE StuecklistenID=" + id + " AND Art<>" + (int)PositionsTyp.Text, null, new string[] { "Stklst_PosID" });
			strukturBLN strStrukt = new strukturBLN();
			if (HauptTabelle.RowCount == 0) return strStrukt;
			int prlId = HauptTabelle.GetInt32("PreislisteID");

			UnterTabelle.First();
			while (!UnterTabelle.EOF)
			{
				PositionsTyp art = (PositionsTyp)UnterTabelle.GetInt32("Art");
				if (art == PositionsTyp.Artikel || art == PositionsTyp.K_Artikel || art == PositionsTyp.Stückliste)
				{
					decimal artEinzelpreis = 0, aLohn = 0, artEk = 0, aRabatt = 0;
					decimal menge = UnterTabelle.GetDecimal("fpMenge");
					decimal posTotal = UnterTabelle.GetDecimal("fpGesamtpreis");
					decimal aEpMenge = UnterTabelle.GetDecimal("fpEPMenge");
					int artikelId = UnterTabelle.GetNullsafeInt("ArtikelID");
					if (artikelId == 0) artikelId = -1;
					bool ignoreTotal = (UnterTabelle.GetInt32("DSZ") & (int)DSZType.Kalk_Sperre) != 0;
					bool noError = false;

					if (art == PositionsTyp.Artikel && artikelId != -1)
					{
						aRabatt = Stückliste.sCalcRabatt(UnterTabelle.GetDecimal("fpEinzelpreis"), aEpMenge, posTotal, menge);
						try
						{
							WaWi.Artikel.Artikelstamm.Artikel a = WaWi.Artikel.Artikelstamm.Artikel.Load(artikelId);
							BasisArtikel bk = a.BasisArtikel;
							aLohn = bk.Lohnminuten;
							artEk = FMath.Round(((bk.VKMenge == 0) ? 1 : bk.VKMenge) / ((bk.EKMenge == 0) ? 1 : bk.EKMenge) * a.EP / ((bk.FaktorEkZuLagerZurBerechnung == 0) ? 1 : bk.FaktorEkZuLagerZurBerechnung), 4);
							if (bNachPLrechnen)
							{
								artEinzelpreis = a.GetVK(a.PreisListe[prlId], BruttoNetto.Netto);
								aEpMenge = bk.VKMenge;
							}
							else
								artEinzelpreis = UnterTabelle.GetDecimal("fpEinzelpreis");
							noError = true;
						}
						catch (DatabaseLibrary.Base.ZephirRecordNotFoundException)
						{
							UnterTabelle["ArtikelID"] = -1;
						}
					}
					else if (art == PositionsTyp.K_Artikel && artikelId != -1)
					{
						aRabatt = Stückliste.sCalcRabatt(UnterTabelle.GetDecimal("fpEinzelpreis"), aEpMenge, posTotal, menge);
						try
						{
							WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog la = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog(artikelId);
							artEk = FMath.Round(la.Einkaufspreis / (la.FaktorEkZuLagerZurBerechnung * aEpMenge), 4);
							if (bNachPLrechnen)
							{
								aEpMenge = la.MengeProPreis;
								artEinzelpreis = la.EVP;
							}
							else
								artEinzelpreis = UnterTabelle.GetDecimal("fpEinzelpreis");
							aLohn = la.Lohnminuten;
							noError = true;
						}
						catch (DatabaseLibrary.Base.ZephirRecordNotFoundException)
						{
							UnterTabelle["ArtikelID"] = -1;
						}
					}
					else if (art == PositionsTyp.Stückliste && artikelId != -1)
					{
						rek_tiefe += 1;
						strukturBLN strut = BerechneListeNeu(artikelId.ToString());
						rek_tiefe -= 1;
						artEk = strut.sum_ArtikelEK;
						artEinzelpreis = strut.sum_ArtikelEP;
						posTotal = strut.sum_ArtikelGP;
						aLohn = strut.sum_ArtikelLM;
						aEpMenge = 1;
						noError = true;
					}

					if (noError)
					{
						if (!ignoreTotal)
						{
							decimal gesPre = posTotal;
							posTotal = Stückliste.sCalcGsPreis(artEinzelpreis, aEpMenge, menge, aRabatt);
							if (gesPre != posTotal) UnterTabelle["fpGesamtpreis"] = posTotal;
							if (bNachPLrechnen)
							{
								artEinzelpreis = Stückliste.sRecalcEzPr_Rabatt(artEinzelpreis, aEpMenge, posTotal, menge, ref aRabatt);
								if (UnterTabelle.GetDecimal("fpEinzelpreis") != artEinzelpreis) UnterTabelle["fpEinzelpreis"] = artEinzelpreis;
								if (UnterTabelle.GetDecimal("fpEPMenge") != aEpMenge) UnterTabelle["fpEPMenge"] = aEpMenge;
								if ((int)(aLohn * menge * 10) != UnterTabelle.GetInt32("deziLohnminuten")) UnterTabelle["deziLohnminuten"] = (int)(aLohn * menge * 10);
							}
						}
						if (UnterTabelle.GetDecimal("fpEK") != artEk) UnterTabelle["fpEK"] = artEk;
					}
					else
					{
						artEk = UnterTabelle.GetDecimal("fpEK");
						artEinzelpreis = UnterTabelle.GetDecimal("fpEinzelpreis");
					}
					strStrukt.sum_ArtikelEK += artEk * menge;
					if (aEpMenge != 0) strStrukt.sum_ArtikelEP += (artEinzelpreis / aEpMenge) * menge;
					strStrukt.sum_ArtikelGP += posTotal;
					strStrukt.sum_ArtikelLM += aLohn * menge;
				}
				UnterTabelle.Next();
			}
			if (HauptTabelle.GetDecimal("fpEKpreis") != strStrukt.sum_ArtikelEK) HauptTabelle["fpEKpreis"] = strStrukt.sum_ArtikelEK;
			if (bNachPLrechnen && HauptTabelle.GetDecimal("fpNetto") != strStrukt.sum_ArtikelGP) HauptTabelle["fpNetto"] = strStrukt.sum_ArtikelGP;
			HauptTabelle.Update(false);
			UnterTabelle.Update(false);
			return strStrukt;
		}

		/// <summary>
		/// Index of the last article row of the list (rows of serial/batch numbers below it skipped); 0 without one.
		/// </summary>
		private int SucheLetztenArtikelPositionsIndex()
		{
			for (int i = stücklisteEditLV.Items.Count - 1; i >= 0; i--)
			{
				if (stücklisteEditLV.Items[i].Tag is ST1 && ((ST1)stücklisteEditLV.Items[i].Tag).scn == SCNr.None)
					return i;
			}
			return 0;
		}

		/// <summary>
		/// Takes the chosen price list (its index is the price list's number) into the Stückliste.
		/// </summary>
		private void zcbPreisliste_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PreislisteID = zcbPreisliste.SelectedIndex;
			if (stklst != null && stklst.SL_PreislisteID != PreislisteID)
			{
				stklst.SL_PreislisteID = PreislisteID;
				stklst.SetModified();
				UpdateButtons();
				stklst.History.LogUpdate("Preisliste '" + zcbPreisliste.Text + "'");
			}
		}

		private void zcbObjektInfo_CheckedChanged(object sender, EventArgs e)
		{
			if (stklst == null) return;
			stklst.SL_ImportObjekte = zcbObjektInfo.Checked ? 1 : 0;
			DatensatzWurdeVerändert();
		}

		/// <summary>
		/// The picture is read from stklstbild when its tab is first shown (pictureHolder1.Tag false).
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl1.SelectedIndex == 2 && pictureHolder1.Tag != null && pictureHolder1.Tag.Equals(false))
			{
				pictureHolder1.Tag = true;
				IList stats = dbConn.getSingleRow_Raw("SELECT blBild FROM StklstBild WHERE StklstBildID=@id", new Parameter("id", this.stklst.SL_ID));
				if (stats != null)
				{
					pictureHolder1.ImageData = (byte[])stats[0];
					stklst.SL_BildTag = 4;
				}
				else
				{
					pictureHolder1.ImageData = null;
					stklst.SL_BildTag = 0;
				}
			}
		}

		/// <summary>
		/// Runs after a double click: on empty space the context menu for a new position opens.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			((System.Windows.Forms.Timer)sender).Dispose();
			if (stücklisteEditLV.IsDisposed) return;
			if (stücklisteEditLV.SelectedIndices.Count == 0 && !stücklisteEditLV.Protected)
				cmRechteMaustaste.Show(stücklisteEditLV, stücklisteEditLV.PointToClient(Cursor.Position));
		}
	}
}
