/*
 * Builds an annual VAT return for one year from ELSTER positions and stores its header record. The
 * constructor loads each USt2A position of the year in Zeile/Feld order, then runs that year's
 * calculation. The calculation fills total positions by summing or subtracting the Umsatz strings
 * of other positions in the same list. Save replaces any existing annual ustva row for the year
 * with a new one inside a transaction and keeps the new ID.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using PeriodenAbschluss.Umsatzsteuer;

namespace PeriodenAbschluss
{
	public class UStErklärung
	{
		#region Variablendeklaration
			private DB_Connection dbConn;
			private User user;
			private bool isnew;
			public decimal UStZahllast;
			/// <summary>
			/// Stays 1 until Save stores the ID of the inserted ustva row.
			/// </summary>
			private int UStVAID = 1;

			public decimal AnlageUR13;
			public decimal AnlageUR20;
			public decimal AnlageUR30;
			public decimal VerbleibenderBetrag;
			public decimal Umsatzsteuer;
			public decimal VerbleibendeUmsatzsteuer;
			public decimal Zwischensumme;
		
			public int Jahr;
			public bool Berichtigt;
			public ZephirDate DatumVon1;
			public ZephirDate DatumVon2;
			public ZephirDate DatumBis1;
			public ZephirDate DatumBis2;
			public bool is371;
			public bool isVeräußerung;
			public bool isLieferung;
			public bool isÜbergang;
			public bool isVermietung;
			public bool isÄnderung;
			public bool isSonstiges;
			public bool isAnlageUR;
			public string Sonstiges;
			public bool BerichtigteGemeldet;
			public bool Gemeldet;
			public UStVoranmeldungArt Typ;
			/// <summary>
			/// Filled by the constructor; the calculation methods read and update these
			/// ElsterPosition objects in place.
			/// </summary>
			public IList UStEListPos = new ArrayList();
			
		
		#endregion
		#region Eigenschaften
		public int ID
		{
			get{return UStVAID;}
		}

		public bool IsNew
		{
			get{return isnew;}
			set{isnew = value;}
		}

		#endregion
	
		#region Konstruktoren
		public UStErklärung(User user, int jahr)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			Jahr = jahr;

			this.Typ = UStVoranmeldungArt.Jährliche;
			
			Jahr = jahr;
			// jahr is an int, so only digits are concatenated; each row becomes an ElsterPosition
			// keyed by Zuordnungsnummer, and this Zeile/Feld order is the order the calculation
			// walks.
			string sql = "SELECT * FROM elsternummern WHERE Jahr=" + jahr + " AND Vordruck='USt2A' ORDER BY Zeile, Feld";
			using(IDataReaderEx r = dbConn.getResultReaderEx(sql, new Parameter[0]))
			{
				while(r.Read())
				{
					ElsterPosition t = new ElsterPosition(user, r.GetInt32("Zuordnungsnummer"), jahr);
					UStEListPos.Add(t);
				}
			}

			// Years outside 2003 to 2005 run no calculation and keep the values the positions
			// loaded with.
			if(jahr == 2003)
			{
				this.AusrechnenUStE_2003();
			}
			else if (jahr == 2004)
			{
				this.AusrechnenUStE_2004();
			}
			else if (jahr == 2005)
			{
				this.AusrechnenUStE_2005();
			}
	
			isnew = true;
		}
		#endregion


		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				// A null result means no annual record exists yet for the year; otherwise that
				// record is deleted through UStVoranmeldung before the insert.
				string id = dbConn.gettext(
					"SELECT UstVAID FROM ustva " + 
					"WHERE Jahr=" + Jahr + 
					" AND eTyp=" + (int)(EnumWrapper)UStVoranmeldungArt.Jährliche,
					new Parameter[0]);
				if (id != null)
				{
					UStVoranmeldung ustva = new UStVoranmeldung(user,Int32.Parse(id), FiBuParameter.GetFibuParameter(), null);
					ustva.Delete();
				}

					// The new header row carries Zahllast 0, period 0 and every flag false; its
					// returned ID becomes UStVAID.
					UStVAID =  dbConn.InsertValues_ID("ustva", new Parameter[] {
						new Parameter("fpUStZahllast",0),
						new Parameter("dateDatum",dbConn.GetDate()),
						new Parameter("Periode",0),
						new Parameter("Jahr",Jahr),
						new Parameter("eTyp",UStVoranmeldungArt.Jährliche),
						new Parameter("bBerichtigt",false),
						new Parameter("bWiderrufEinzugerm",false),
						new Parameter("bVerrechngErstattgsbetrag",false)
						});

				dbConn.Commit();
			}
			catch(Exception)
			{
				// Any failure undoes delete and insert together; throw; rethrows with the original
				// stack trace.
				dbConn.Rollback();
				throw;
			}
		}


		#region Ausrechnen

		/// <summary>
		/// Walks the positions once in list order and, for each total position, scans the whole
		/// list for its inputs, skipping empty Umsatz strings. An input that is itself a total,
		/// such as 3009201 feeding 3009801, is only current if it comes earlier in the list.
		/// Decimal.Parse uses the current culture and throws FormatException on a non-numeric
		/// Umsatz.
		/// </summary>
		public void AusrechnenUStE_2005()
		{			
			foreach(ElsterPosition z in UStEListPos)
			{
				// Declared inside the loop, so every total starts from zero.
				decimal result = 0;

							#region Ausrechnen der Kz28
				// Example: 3003302 = "100" and 3004402 = "50" with all other inputs empty give
				// 150, which ConvertWert then formats.
				if(z.ID == 3006001)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3003302 || 
								zz.ID == 3003404 ||
								zz.ID == 3003504 ||
								zz.ID == 3003704 ||
								zz.ID == 3003804 ||
								zz.ID == 3004402 ||
								zz.ID == 3005002 ||
								zz.ID == 3005302 ||
								zz.ID == 3005502 ||
								zz.ID == 3005502)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
				#endregion

							#region Ausrechnen der Kz 81
				// Sums nine positions, including the three 30065xx fields.
				if(z.ID == 3006901)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3006201 || 
								zz.ID == 3006301 ||
								zz.ID == 3006401 ||
								zz.ID == 3006503 ||
								zz.ID == 3006502 ||
								zz.ID == 3006501 ||
								zz.ID == 3006601 ||
								zz.ID == 3006701 ||
								zz.ID == 3006801)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
						#endregion

							#region Ausrechnen der Kz 35
				// Copies 3006001's string unchanged, without ConvertWert; if 3006001 is empty this
				// position keeps its own value and result stays unused.
				if(z.ID == 3009201)
				{
					foreach(ElsterPosition w in UStEListPos)
					{
						if(w.Umsatz != "")
						{
							if( w.ID == 3006001)
							{
								z.Umsatz = w.Umsatz;
							}
						}	
					}
					z.UstPositionID = 1;
				}
						#endregion

							#region Ausrechnen der Kz 44
				// Includes 3009201, which was copied from 3006001 above, alongside five other
				// inputs.
				if(z.ID == 3009801)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3009201 || 
								zz.ID == 3009401 ||
								zz.ID == 3009501 ||
								zz.ID == 3009502 ||
								zz.ID == 3009602 ||
								zz.ID == 3009701)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
						#endregion

							#region Ausrechnen der Kz 48
				// Same copy as for 3009201, taking the total of 3006901 instead.
				if(z.ID == 3009901)
				{
					foreach(ElsterPosition w in UStEListPos)
					{
						if(w.Umsatz != "")
						{
							if( w.ID == 3006901)
							{
								z.Umsatz = w.Umsatz;
							}
						}	
					}
					z.UstPositionID = 1;
				}
							#endregion

							#region Ausrechnen der Kz 83
				// 3010201 = 3009801 + 3009901 + 3010001, so it builds on both copied branches.
				if(z.ID == 3010201)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3009801 || 
								zz.ID == 3009901 ||
								zz.ID == 3010001)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
						#endregion

							#region Ausrechnen der Kz 84
				// 3010601 = 3010201 + 3010401 + 3010501.
				if(z.ID == 3010601)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3010201 ||
								zz.ID == 3010401 ||
								zz.ID == 3010501)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());

					z.UstPositionID = 1;
				}
						#endregion		

							#region Ausrechnen der Kz 65
				// Difference, not a sum: 3010601 = "1000" and 3011001 = "250" give 750; an empty
				// 3011001 leaves just 3010601.
				if(z.ID == 3011101)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "" && zz.ID == 3010601)
						{
							result += Decimal.Parse(zz.Umsatz);
						}
						if(zz.Umsatz != "" && zz.ID == 3011001)
						{
							result -= Decimal.Parse(zz.Umsatz);
						}
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
						#endregion	

							#region Ausrechnen der Kz 66
				// Second difference: 3011101 = 750 minus 3011301 = 800 gives -50, kept negative.
				if(z.ID == 3011401)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "" && zz.ID == 3011101)
						{
							result += Decimal.Parse(zz.Umsatz);
						}
						if(zz.Umsatz != "" && zz.ID == 3011301)
						{
							result -= Decimal.Parse(zz.Umsatz);
						}
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
						#endregion	
			}		

		}

		/// <summary>
		/// Applies the same position IDs and rules as AusrechnenUStE_2005; calling it again
		/// recomputes each sum from the current values, since result restarts at zero.
		/// </summary>
		public void AusrechnenUStE_2004()
		{			
			foreach(ElsterPosition z in UStEListPos)
			{
				decimal result = 0;

							#region Ausrechnen der Kz28
				if(z.ID == 3006001)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3003302 || 
								zz.ID == 3003404 ||
								zz.ID == 3003504 ||
								zz.ID == 3003704 ||
								zz.ID == 3003804 ||
								zz.ID == 3004402 ||
								zz.ID == 3005002 ||
								zz.ID == 3005302 ||
								zz.ID == 3005502 ||
								zz.ID == 3005502)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					// ConvertWert receives decimal.ToString(), so its input uses the current
					// culture's decimal separator.
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
							#endregion

							#region Ausrechnen der Kz 81
				if(z.ID == 3006901)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3006201 || 
								zz.ID == 3006301 ||
								zz.ID == 3006401 ||
								zz.ID == 3006503 ||
								zz.ID == 3006502 ||
								zz.ID == 3006501 ||
								zz.ID == 3006601 ||
								zz.ID == 3006701 ||
								zz.ID == 3006801)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
							#endregion

							#region Ausrechnen der Kz 35
				if(z.ID == 3009201)
				{
					foreach(ElsterPosition w in UStEListPos)
					{
						if(w.Umsatz != "")
						{
							if( w.ID == 3006001)
							{
								// Copies only when 3006001 is non-empty; with several such
								// positions the last one in the list wins.
								z.Umsatz = w.Umsatz;
							}
						}	
					}
					z.UstPositionID = 1;
				}
							#endregion

							#region Ausrechnen der Kz 44
				if(z.ID == 3009801)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3009201 || 
								zz.ID == 3009401 ||
								zz.ID == 3009501 ||
								zz.ID == 3009502 ||
								zz.ID == 3009602 ||
								zz.ID == 3009701)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
							#endregion

							#region Ausrechnen der Kz 48
				if(z.ID == 3009901)
				{
					foreach(ElsterPosition w in UStEListPos)
					{
						if(w.Umsatz != "")
						{
							if( w.ID == 3006901)
							{
								z.Umsatz = w.Umsatz;
							}
						}	
					}
					z.UstPositionID = 1;
				}
							#endregion

							#region Ausrechnen der Kz 83
				if(z.ID == 3010201)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3009801 || 
								zz.ID == 3009901 ||
								zz.ID == 3010001)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
							#endregion

							#region Ausrechnen der Kz 84
				if(z.ID == 3010601)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "")
						{
							if(zz.ID == 3010201 ||
								zz.ID == 3010401 ||
								zz.ID == 3010501)
							{
								result += Decimal.Parse(zz.Umsatz);
							}
						}	
					}
					z.Umsatz = z.ConvertWert(result.ToString());

					z.UstPositionID = 1;
				}
							#endregion		
		
							#region Ausrechnen der Kz 65
				// Adding and subtracting are separate checks, so one pass collects both operands
				// whatever their order in the list.
				if(z.ID == 3011101)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "" && zz.ID == 3010601)
						{
							result += Decimal.Parse(zz.Umsatz);
						}
						if(zz.Umsatz != "" && zz.ID == 3011001)
						{
							result -= Decimal.Parse(zz.Umsatz);
						}
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
							#endregion				
								
							#region Ausrechnen der Kz 66
				// Uses the computed 3011101 only if that position came earlier in the list;
				// otherwise its loaded value is used.
				if(z.ID == 3011401)
				{
					foreach(ElsterPosition zz in UStEListPos)
					{
						if(zz.Umsatz != "" && zz.ID == 3011101)
						{
							result += Decimal.Parse(zz.Umsatz);
						}
						if(zz.Umsatz != "" && zz.ID == 3011301)
						{
							result -= Decimal.Parse(zz.Umsatz);
						}
					}
					z.Umsatz = z.ConvertWert(result.ToString());
					z.UstPositionID = 1;
				}
							#endregion	
			}		

		}

		public void AusrechnenUStE_2003()
		{			
		}
		#endregion
	}
}
