/*
 * Builds a report table of serial and batch numbers for one bill of materials. Init loads the
 * matching positions with their objects, sorted by position, batch and serial, and replaces
 * missing values. Checker then marks each row with per-position counts and a content type in
 * helper columns. Init reads those counts to fold each position into a header row plus one detail
 * row per batch run, then labels the header or merges it into its single detail row.
 */
using System;
using System.Text;
using System.Data;
using DatabaseLibrary;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Stückliste
{
    /// <summary>
    /// Arbeitet die Datenbanktabelle Stklst_Positionen so durch,
    /// daß die gefundenen Seriennummern und Chargennummern als 
    /// Einträge in die Reportdatenbank geschrieben werden können.
    /// </summary>
    public class SerialDruck
	{
		#region Utilities

		/// <summary>
		/// Needs rows sorted by position and batch. Writes Sum2 (row count of the position), Type
		/// (bit 1 batch seen, bit 2 serial seen) and Sum1 (length of the row's run) into every row.
		/// </summary>
		private static void Checker(ref ZephirDataTable Zdt, int ISum1, int ISum2, int IType)
		{
			if (Zdt.RowCount == 0)
			{
				return;
			}
			int				i;
			int				Type		= 0;
			int				anzSub		= 1;
			int				anzing		= 1;
			int				Start		= 0;
			int				Ende		= 0;
			bool			bReadFile	= false;
			Zdt.First();
			int				currID      = Zdt.GetInt32(0);
			int				retID       = currID;
			string			currStr		= Zdt.GetString(1);
			string			currStr2	= Zdt.GetString(2);
			string			compStr		= currStr;
			Zdt.Next();
			bReadFile = Zdt.EOF;

			while (true)
			{
				// Type collects bits over all rows of the current position, including the row just
				// read.
				if  (currStr != "")
				{
					Type |= 1;
				}
				if  (currStr2 != "")
				{
					Type |= 2;
				}
				if (bReadFile)
				{
					break;
				}

				currID    = Zdt.GetInt32 (0);
				currStr   = Zdt.GetString(1);
				currStr2  = Zdt.GetString(2);
				// On a new position ID, the anzing rows before the cursor get the previous
				// position's Type and count, and the counters restart.
				if (retID != currID)
				{
					Start = Zdt.Cursor;
					i = anzing;
					while(i-- > 0)
					{
						Zdt.Prior();
						Zdt[IType] = Type;
						Zdt[ISum2] = anzing;
					}
					Zdt.MoveTo(Start);
					retID    = currID;
					anzing   = 0;
					Type     = 0;
					// A value taken as never being a batch number, so the next check always closes
					// the run at the position boundary.
					compStr  = "}}}";
				}
				if (compStr != currStr)
				{
					// Runs split on batch changes only once serials have been seen; a batch-only
					// position stays one run. The previous anzSub rows get the run length.
					if ((compStr == "}}}") || (Type > 1))
					{ 
						Ende = Zdt.Cursor;
						i = anzSub;
						while(i-- > 0)
						{
							Zdt.Prior();
							Zdt[ISum1] = anzSub;
						}
						Zdt.MoveTo(Ende);
						compStr = currStr;
						anzSub = 0;
					}
				}
				if (!Zdt.EOF)
				{
					anzSub++;
					anzing++;
					Zdt.Next();
				}
				if(Zdt.EOF)
				{
					retID    = -1;
					bReadFile = true;
				}
			}
			// noch übrig von letztem Durchgang
			Zdt.Last();
			// The loop breaks before writing the last position and run, so they are written here,
			// going backwards from the last row.
			Start = Zdt.Cursor;
			i = anzing;
			while(i-- > 0)
			{
				Zdt[IType] = Type;
				Zdt[ISum2] = anzing;
				Zdt.Prior();
			}
			Zdt.MoveTo(Start);
			i = anzSub;
			while(i-- > 0)
			{
				Zdt[ISum1] = anzSub;
				Zdt.Prior();
			}
		}

		/// <summary>
		/// Init stellt zu einer Stückliste die Seriennummern und Chargennummern zusammen und
		/// gibt diese zurück.
		/// </summary>
		/// <param name="ID">Die ID der Stückliste.</param>
		/// <returns>Die Seriennummern- und Chargennummernliste als DataTable.</returns>
		public static DataTable Init(int ID)
		{
			DataTable t = new DataTable("Stklst_SerialSubReport");
			t.Columns.Add("StklstPosID", typeof(int));
			t.Columns.Add("aCharge"    , typeof(string));
			t.Columns.Add("aSerienNummern", typeof(string));
			t.Columns.Add("eType"      , typeof(int));
			ColumnDescriptor[] Hilf = new ColumnDescriptor[3];
			Hilf[0] = new ColumnDescriptor("Type", "Int");
			Hilf[1] = new ColumnDescriptor("Sum1", "Int");
			Hilf[2] = new ColumnDescriptor("Sum2", "Int");
			ZephirDataTable	Zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT p.Stklst_PosID,o.aCharge,o.aSerial,p.SerialChargenType FROM stklst_positionen p LEFT JOIN stklst_posobj o ON o.StklstPosID=p.Stklst_PosID WHERE p.Art IN (10, 50) AND p.SerialChargenType<>0 AND p.StuecklistenID=" + ID.ToString() + " ORDER BY p.Stklst_PosID,o.aCharge,o.aSerial", Hilf);
			if (Zdt.RowCount == 0)
			{
				return t;
			}

			// Leere Paare aus Serien- und Chargennummer werden je nach Typ mit einem Leerzeichen belegt.
			int doIt   = 0;
			Zdt.First();
			string sOne;
			while (!Zdt.EOF)
			{
				sOne = Zdt.GetString(1);
				if (sOne == null)
				{
					sOne = "";
					Zdt[1] = sOne;
				}
				string sTwo = Zdt.GetString(2);
				if (sTwo == null)
				{
					sTwo = "";
					Zdt[2] = sTwo;
				}
				// Rows without any number get a single space where the SerialChargenType bits ask
				// for it, so Checker counts them as present and they get listed.
				if ((sOne == "") && (sTwo == ""))
				{
					doIt = Zdt.GetInt32(3);
					if ((doIt & (16 + 32)) != 0)
					{
						Zdt[1] = " ";
					}
					if ((doIt & (1 + 2)) != 0)
					{
						Zdt[2] = " ";
					}
				}
				Zdt.Next();
			}
			if (Zdt.RowCount == 0)
			{
				return t;
			}

			int iSum1 = Zdt.GetOrdinal("Sum1");
			int iSum2 = Zdt.GetOrdinal("Sum2");
			int iType = Zdt.GetOrdinal("Type");
			Checker(ref Zdt, iSum1, iSum2, iType);
			
			StringBuilder	C=new StringBuilder();
			StringBuilder	S=new StringBuilder();

			DataRow	currLine  = null;
			DataRow	lastLine  = null;
			int currID        = -1;
			int currSum       = -1;
			int currChar      = 0;
			int currType      = -1;
			int curr2lengthS2 = 0;
			object[] values;
			string	s1;
			string	s2;
			
			Zdt.First();
			while(!Zdt.EOF)
			{
				int icount2 = 0;
				int icount  = 0;
				
				#region Test und Zeilenbildung
				currID = Zdt.GetInt32(0); // StklstPosID
				currSum = Zdt.GetInt32(iSum2);
				currType = Zdt.GetInt32(iType);

				values = new object[] {currID};
				currLine = t.Rows.Add(values);
				// i counts the position's rows (Sum2); each pass consumes one run of Sum1 rows and
				// writes one detail row.
				for (int i = 0; i < currSum; i++)
				{
					currChar = Zdt.GetInt32(iSum1);
					for (int j = 0; j < currChar; j++)
					{
						s1 = Zdt.GetString(1); // aCharge
						s2 = Zdt.GetString(2); // aSerial
						switch(currType)
						{
							case 1: // nur Chargennummer
								if(s1 != "")
								{
									C.Append(s1);
									C.Append(", ");
									icount2++;
								}
								break;
							case 2: // nur Seriennummer
								if(s2 != "")
								{
									S.Append(s2);
									S.Append(", ");
									icount++;
								}
								break;
							case 3: // beides
								// With both kinds, a run's batch is listed once, while an empty
								// serial adds a carriage return instead of an entry.
								if ((j == 0) && (s1 != ""))
								{
									C.Append(s1);
									C.Append(", ");
									icount2++;
								}
								if (s2 == "")
								{
									S.Append("\r");
								}
								else
								{
									S.Append(s2);
									S.Append(", ");
									icount++;
								}
								break;
						}
						Zdt.Next();
					}// for
					// Trailing separators are stripped: "A, B, " becomes "A, B," and then "A, B".
					while ((C.Length > 0) && (C[C.Length - 1] == ' '))
					{
						C.Length -= 1;
					}
					while ((S.Length > 0) && (S[S.Length - 1] == ' '))
					{
						S.Length -= 1;
					}
					if ((C.Length > 1) && (C[C.Length-1] == ','))
					{
						C.Length -= 1;
					}

					if ((S.Length > 1) && (S[S.Length-1] == ','))
					{
						S.Length -= 1;
					}
					values = new object[] {currID, C.ToString(), S.ToString(), currType};

					curr2lengthS2 = S.Length;

					lastLine = t.Rows.Add(values);
					// Längenwerte zurücknullen.
					C.Length = 0;
					S.Length = 0;
					if (currChar > 1)
					{
						// Example: Sum2 5 with runs of 3 and 2 gives i = 3 after the first run and
						// 5 after the second, ending the loop.
						i += currChar - 1;
					}
				}
				#endregion 

				#region Verschmelzen
				values = currLine.ItemArray;
				if (icount2 > 0)
				{
					if (icount == 0)
					{
						// With a single run and a serial text under 82 characters, the header is
						// dropped and the detail row gets the prefix and type 14; otherwise the
						// header is marked 14, or 15 when both kinds occur.
						if ((currSum == currChar) && (curr2lengthS2 < 82) && (lastLine != null))
						{
							values = lastLine.ItemArray;
							values[1] = Sprachtools.Translate("C/N: ") + values[1];
							values[3] = 14;
							lastLine.ItemArray = values;
							t.Rows.Remove(currLine);
							continue;
						}
						else
						{
							values[3] = 14;
						}
					}
					else
					{
						values[3] =15;
					}
					// The header only holds a singular or plural label; the numbers stay in the
					// detail rows.
					values[1] = icount2 < 2
						? Sprachtools.Translate("Chargennummer:")
						: Sprachtools.Translate("Chargennummern:");
				}
				if (icount > 0)
				{
					if (icount2 == 0)
					{
						if ((currSum == currChar) && (curr2lengthS2 < 82) && (lastLine != null))
						{
							values = lastLine.ItemArray;
							values[2] = Sprachtools.Translate("S/N: ") + values[2];
							values[3] = 13;
							lastLine.ItemArray = values;
							t.Rows.Remove(currLine);
							continue;
						}
						else
						{
							values[3] = 13;
						}
					}
					else
					{
						values[3] = 15;
					}
					values[2] = icount < 2
						? Sprachtools.Translate("Seriennummer:")
						: Sprachtools.Translate("Seriennummern:");
				}
				// A position with no listed numbers keeps a header row holding only its ID.
				currLine.ItemArray = values;
				#endregion
			}
			return t;
		}
		#endregion
	}
}
