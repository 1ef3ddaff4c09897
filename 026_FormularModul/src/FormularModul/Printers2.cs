/*
 * Keeps a static, name-sorted cache of installed printers, filled with names when the type is
 * initialized and with PRINTER_PARAMS2 entries created on demand by GetPrinterParams. The lookups
 * for settings, paper sizes and paper sources all go through that cache, and the Fill_ methods
 * load WinForms combo boxes from it, keeping the current selection where it still matches.
 * Refresh(bool) rebuilds the name list from the installed printers while keeping entries already
 * loaded, and Refresh(string) reloads one entry. Paper size and source collections are copied once
 * per PRINTER_PARAMS2 and reused afterwards.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Collections;

namespace FormularModul {
    public class Printers2 {
        /// <summary>
        /// Keys are printer names kept in sorted order; a value is null until GetPrinterParams or
        /// Refresh(string) loads a PRINTER_PARAMS2 for it.
        /// </summary>
        static private SortedList sl_printers;
        /// <summary>
        /// Read once in the static constructor from a new PrinterSettings, which names the default
        /// printer; neither Refresh overload updates it.
        /// </summary>
        static string stdPrinterName;

        /// <summary>
        /// Gates only the WriteLineIf traces; the plain Trace.WriteLine calls log regardless.
        /// </summary>
        static bool logging = true;

        static Printers2() {
            Trace.WriteLine(PrinterSettings.InstalledPrinters.Count.ToString(), "Printers::cctor");
            stdPrinterName = new PrinterSettings().PrinterName;
            // Capacity matches the installed count, and every name starts with a null entry.
            sl_printers = new SortedList(PrinterSettings.InstalledPrinters.Count);
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                foreach (string s_printername in PrinterSettings.InstalledPrinters) {
                    sl_printers.Add(s_printername, null);
                }
            }
        }

        public static string StandardPrinterName {
            get {
                return Printers2.stdPrinterName;
            }
        }

        public static int Count {
            get {
                return Printers2.sl_printers.Count;
            }
        }

        /// <summary>
        /// Null or blank names give null, and the name is trimmed first, so " Printer A " and
        /// "Printer A" hit the same key.
        /// </summary>
        public static PRINTER_PARAMS2 GetPrinterParams(string Name) {
            Trace.WriteLineIf(logging, "Printers::GetPrinterParams(" + Name + ")", "|\\/|");
            PrinterSettings ps = null;
            PRINTER_PARAMS2 pm = null;
            try {
                if (Name == null)
                    return null;
                Name = Name.Trim();
                if (Name == "")
                    return null;
                if (Printers2.sl_printers.ContainsKey(Name))
                    pm = Printers2.sl_printers[Name] as PRINTER_PARAMS2;
                else
                    pm = null;
                // On a cache miss or a null entry, settings are built for the name and stored only
                // if valid; the indexer adds the key even for names absent from the installed
                // list.
                if (pm == null) {
                    ps = new PrinterSettings();
                    ps.PrinterName = Name;
                    if (ps.IsValid) {
                        pm = new PRINTER_PARAMS2(ps);
                        Printers2.sl_printers[Name] = pm;
                        Trace.WriteLine(Name, "Prt NEW");
                    }
                }
                else {
                    // When a cached entry's settings are no longer valid, the default printer's
                    // fresh parameters are returned to the caller in place of the requested
                    // printer.
                    ps = pm.PrtSet;
                    if (!ps.IsValid) {
                        ps = new PrinterSettings();
                        Name = ps.PrinterName;
                        // Fresh parameters for the default printer are stored under the default
                        // printer's name.
                        pm = new PRINTER_PARAMS2(ps);
                        Printers2.sl_printers[Name] = pm;
                        Trace.WriteLine(Name, "Prt REFRESH");
                    }
                }
                // A name whose settings were never valid ends here and yields null.
                if (!ps.IsValid) {
                    Trace.WriteLine(Name, "Prt NOT VALID");
                    pm = null;
                }
            }
            catch (Exception exc) {
                // The exception is only traced, and the method returns whatever pm held when it
                // was thrown, which may be a found entry or null.
                Trace.WriteLine(exc.Message + " / " + Name, "Prt EXC");
            }
            return pm;
        }

        public static PrinterSettings GetPrinterSettings(string Name) {
            Trace.WriteLineIf(logging, "Printers::GetPrinterSettings(" + Name + ")", "|\\/|");
            PRINTER_PARAMS2 pm = Printers2.GetPrinterParams(Name);
            // Null whenever GetPrinterParams gives null, i.e. for blank, unknown or invalid names.
            if (pm == null)
                return null;
            return pm.PrtSet;
        }

        public static bool SetPrinterSettings(string Name, PrinterSettings ps) {
            Trace.WriteLineIf(logging, "Printers::SetPrinterSettings", "|\\/|");
            // Reports only whether Name is a key of the cache; a null Name makes
            // SortedList.ContainsKey throw ArgumentNullException.
            if (Printers2.sl_printers.ContainsKey(Name))
                return true;
            return false;
        }

        static public void Refresh(bool Reset) {
            Trace.WriteLineIf(logging, "Printers::Refresh()", "|\\/|");
            // Names no longer installed drop out, while loaded entries for names still installed
            // are carried over unchanged.
            SortedList sl_temp = new SortedList(PrinterSettings.InstalledPrinters.Count);
            foreach (string s_printername in PrinterSettings.InstalledPrinters) {
                if (Printers2.sl_printers.ContainsKey(s_printername))
                    sl_temp.Add(s_printername, Printers2.sl_printers[s_printername]);
                else
                    sl_temp.Add(s_printername, null);
            }
            Printers2.sl_printers = sl_temp;
        }

        static public void Refresh(string Name) {
            Trace.WriteLineIf(logging, "Printers::Refresh(" + Name + ")", "|\\/|");
            // Acts only on a non-empty cache and only for a name that is both installed and
            // already a key; the match is exact, without the trimming GetPrinterParams applies.
            if (Printers2.sl_printers.Count > 0) {
                foreach (string s_printername in PrinterSettings.InstalledPrinters) {
                    if (s_printername == Name) {
                        if (Printers2.sl_printers.ContainsKey(s_printername)) {
                            PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
                            ps.PrinterName = s_printername;
                            // An invalid printer's entry is reset to null, so the next
                            // GetPrinterParams retries it from scratch.
                            if (ps.IsValid) 
								Printers2.sl_printers[s_printername] = new PRINTER_PARAMS2(ps);
							else
								Printers2.sl_printers[s_printername] = null;
						}
                        break;
                    }
                }
            }
        }


	    static public void Fill_PrinterName(ComboBox cb, string Value) {
            Trace.WriteLine(PrinterSettings.InstalledPrinters.Count.ToString(), "Printers::Fill_PrinterName");
            // A null Value keeps the combo box's current text as the name to reselect.
            string s_Selected = (Value == null ? cb.Text : Value);
            cb.BeginUpdate();
            if (cb.DropDownStyle != ComboBoxStyle.DropDownList) cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.Clear();
            if (Printers2.sl_printers.Count > 0) {
           		// Lists the cached names in sorted order, skipping empty ones.
           		foreach (string s_printername in Printers2.sl_printers.Keys) {
               	    if (s_printername != "")
                   	    cb.Items.Add(s_printername);
           		}
            }
            // Selection is matched against the refreshed list, so a name that is no longer cached
            // stays unselected.
            cb.SelectedItem = s_Selected;
            cb.EndUpdate();
	    }

        public static PrinterSettings.PaperSizeCollection GetPaperSizes(PRINTER_PARAMS2 PP) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSizes(1)", "|\\/|");
            if ((PP == null) || (PP.PrtSet == null))
                return null;
            // The printer's PaperSizes are copied into an array and wrapped in a new collection
            // stored on PP, so later calls reuse it without reading PrtSet.PaperSizes again.
            if (PP.PSzC == null) {
                PrinterSettings.PaperSizeCollection psc_temp = PP.PrtSet.PaperSizes;
                PaperSize[] aps_temp = new PaperSize[psc_temp.Count];
                psc_temp.CopyTo(aps_temp, 0);
                PP.PSzC = new PrinterSettings.PaperSizeCollection(aps_temp);
            }
            return PP.PSzC;
            
        }

        public static PrinterSettings.PaperSizeCollection GetPaperSizes(string Printername) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSizes(2)", "|\\/|");
            return Printers2.GetPaperSizes(Printers2.GetPrinterParams(Printername));
        }

        public static PaperSize GetPaperSize(PRINTER_PARAMS2 PP) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSize(1)", "|\\/|");
            PrinterSettings.PaperSizeCollection psc = GetPaperSizes(PP);
            // Matches PP.Papiername exactly against PaperName; with no match, the printer's
            // default paper size is returned.
            string Papiername = PP.Papiername;
            if (psc != null)
                foreach (PaperSize ps in psc) 
                    if (ps.PaperName == Papiername)
                        return ps;
            if (PP.PrtSet == null)
                return null;
            return PP.PrtSet.DefaultPageSettings.PaperSize;
        }

        public static PaperSize GetPaperSize(PrinterSettings ps, string PaperSizeName) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSize(2)", "|\\/|");
            // Sizes come from the cache entry for ps.PrinterName rather than from ps itself; the
            // fallback is ps's own default paper size.
            PrinterSettings.PaperSizeCollection psc = Printers2.GetPaperSizes(ps.PrinterName);
            if (psc != null) {
                foreach (PaperSize pSize in psc) {
                    if (pSize.PaperName == PaperSizeName)
                        return pSize;

                }
            }
            return ps.DefaultPageSettings.PaperSize;
        }

	    static public void Fill_PaperSize(PRINTER_PARAMS2 PP, ComboBox cb) {
            Trace.WriteLineIf(logging, "Printers::Fill_PaperSize", "|\\/|");
            String s_Selected = cb.Text;
            cb.BeginUpdate();
            if (cb.DropDownStyle != ComboBoxStyle.DropDownList) cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.Clear();
            foreach (PaperSize pSize in GetPaperSizes(PP)) {
                if (pSize.PaperName != "")
                    cb.Items.Add(pSize.PaperName);
            }
            // The previous text stays selected when this printer still offers that paper;
            // otherwise the printer's default paper name is selected.
            cb.SelectedItem = s_Selected;
            if (cb.SelectedIndex == -1)
                cb.SelectedItem = PP.PrtSet.DefaultPageSettings.PaperSize.PaperName;
            cb.EndUpdate();
	    }


        public static PrinterSettings.PaperSourceCollection GetPaperSources(PRINTER_PARAMS2 PP) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSources(1)", "|\\/|");
            if ((PP == null) || (PP.PrtSet == null))
                return null;
            // Same copy-once caching as GetPaperSizes, stored in PP.PSrcC.
            if (PP.PSrcC == null) {
                PrinterSettings.PaperSourceCollection psc_temp = PP.PrtSet.PaperSources;
                PaperSource[] aps_temp = new PaperSource[psc_temp.Count];
                psc_temp.CopyTo(aps_temp, 0);
                PP.PSrcC = new PrinterSettings.PaperSourceCollection(aps_temp);
            }
            return PP.PSrcC;
        }

        public static PrinterSettings.PaperSourceCollection GetPaperSources(string Printername) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSources(1)", "|\\/|");
            return Printers2.GetPaperSources(Printers2.GetPrinterParams(Printername));
        }

        public static PaperSource GetPaperSource(PRINTER_PARAMS2 PP) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSource(1)", "|\\/|");
            PrinterSettings.PaperSourceCollection psc = Printers2.GetPaperSources(PP);
            // Matches PP.Papierquelle exactly against SourceName, falling back to the default page
            // settings' paper source.
            string Papierquelle = PP.Papierquelle;
            if (psc != null)
                foreach (PaperSource ps in psc) 
                    if (ps.SourceName == Papierquelle)
                        return ps;
            if (PP.PrtSet == null)
                return null;
            return PP.PrtSet.DefaultPageSettings.PaperSource;
        }

        public static PaperSource GetPaperSource(PrinterSettings ps, string PaperSourceName) {
		    Trace.WriteLineIf(logging, "Printers::GetPaperSource(2)", "|\\/|");
            // Sources are looked up through the cache by ps.PrinterName; the fallback is ps's own
            // default paper source.
            PrinterSettings.PaperSourceCollection psc = Printers2.GetPaperSources(ps.PrinterName);
            if (psc != null) {
                foreach (PaperSource pSource in psc) {
                    if (pSource.SourceName == PaperSourceName)
                        return pSource;

                }
            }
            return ps.DefaultPageSettings.PaperSource;
        }

	    static public void Fill_PaperSource(PRINTER_PARAMS2 PP, ComboBox cb) {
		    Trace.WriteLineIf(logging, "Printers::Fill_PaperSource", "|\\/|");
            String s_Selected = cb.Text;
            cb.BeginUpdate();
            if (cb.DropDownStyle != ComboBoxStyle.DropDownList) cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.Clear();
            foreach (PaperSource pSource in GetPaperSources(PP)) {
                if (pSource.SourceName != "")
                    cb.Items.Add(pSource.SourceName);
            }
            // Keeps the previous source when this printer offers it, else selects the default
            // paper source name.
            cb.SelectedItem = s_Selected;
            if (cb.SelectedIndex == -1)
                cb.SelectedItem = PP.PrtSet.DefaultPageSettings.PaperSource.SourceName;
            cb.EndUpdate();
	    }

        public static void SetDuplex(PrinterSettings ps, object dpx) {
            try {
                // Accepts a Duplex value or its name in any letter case, e.g. "horizontal" gives
                // Duplex.Horizontal.
                if (dpx is Duplex) {
                    ps.Duplex = (Duplex)dpx;
                }
                else {
                    ps.Duplex = (Duplex)Enum.Parse(typeof(Duplex), (string)dpx, true);
                }
            }
            catch {
                // Any value that fails the cast, the parse or the setter, such as null or a boxed
                // int, falls back to Simplex.
                ps.Duplex = Duplex.Simplex;
            }
		}
    }
}
