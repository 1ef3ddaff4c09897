/*
 * Reads a language XML file into a dictionary of text entries keyed by their original key, and
 * keeps the file's language, description, KeyGen and version in public fields. Importieren walks
 * the file with one forward-only reader and fills a single SprachTupel from the child elements it
 * meets. Once a key is known, it files that tuple into aKeyListe at the next end tag. The caller
 * reads the header fields and the dictionary after the call, and entries accumulate across calls
 * on the same instance. SprachTupel is the per-entry record, and Clone gives a field-by-field copy
 * of it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;



namespace Mehrsprachigkeit
{
    public class ImportSprachdatei
    { 
        public string KeyGen = "";
        public string importSprache = "";
        public string importSpracheBezeichnung = "";
        public int sprachVersion = 0;
        public int importVersion = 0;
        /// <summary>
        /// The capacity of 20000 only presizes the dictionary, which can still grow. Importieren
        /// never clears it, so a second import adds to the same entries, and a key that is already
        /// present stops that import.
        /// </summary>
        public Dictionary<string, SprachTupel> aKeyListe = new Dictionary<string, SprachTupel>(20000);

        public void Importieren(string xmlFileName)
        {
            XmlTextReader textReader = null;
            SprachTupel sprTup;
            try
            {
                textReader = new XmlTextReader(xmlFileName);
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // file references.
                textReader.XmlResolver = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Sprachtools.Translate("Fehler beim Einlesen der XML-Datei '{0}': {1}", xmlFileName, ex.Message),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // When the reader cannot be created, only the message is shown, and every field
                // keeps its previous value.
                return;
            }
            try
            {                        
                // One tuple collects values from several sibling elements and is replaced only
                // after it has been stored.
                sprTup = new SprachTupel();
                while (textReader.Read())           // solange ein Element (XML Knoten) vorhanden ist
                {

                    if (textReader.NodeType == XmlNodeType.Element)		    //Wenn der aktuelle Knoten ein Element-Knoten ist, ihn verarbeiten
                    {
                        if (textReader.Name == "aSprache")
                        {

                            importSprache = textReader.ReadString();
                        }
                        else if (textReader.Name == "aBezeichnung")
                        {
                            importSpracheBezeichnung = textReader.ReadString();
                        }
                        else if (textReader.Name == "KeyGen")
                        {
                            KeyGen = textReader.ReadString();
                        }
                        else if (textReader.Name == "aVersion")
                        {
                            // The version is reset only when an aVersion element appears, so a
                            // file without one keeps the previous value.
                            importVersion = 0;

                            try
                            {
                                string aVerStr = textReader.ReadString();
                                string[] ab = aVerStr.Split('.');
                                int z;
                                // Each dot-separated part gets two decimal places, with weights
                                // 1000000, 10000, 100 and 1. For example, "2.3.15" gives 2*1000000
                                // + 3*10000 + 15*100 = 2031500. A fifth part is ignored because m
                                // reaches 0. A non-numeric part adds nothing but still uses up its
                                // weight.
                                int m = 1000000;
                                foreach (string s in ab)
                                {
                                    if (int.TryParse(s, out z))
                                    {
                                        importVersion += z*m;
                                    }
                                    m = m / 100;
                                    if(m==0) break;
                                }
                            }
                            catch 
                            {                                
                            }                            
                        }
                        else  if (textReader.Name == "StringKey")
                        {
                            // If a StringKey has no aKey attribute, GetAttribute returns null, the
                            // first Replace throws, and the outer catch ends the import. The
                            // marker sequences are turned back into newline, carriage return and
                            // quote characters, the same as for Text and DefaultText.
                            sprTup.aKeyOrg =
                                        textReader.GetAttribute("aKey")
                                            .Replace("&apos;n", "\n")
                                            .Replace("&apos;r", "\r")
                                            .Replace("&apos;\"", "\"")
                                            .Replace("&apos;'", "'");
                        }
                        else if (textReader.Name == "MaxPixel")
                        {
                            if (textReader.MoveToContent() != XmlNodeType.None)
                            {
                                // XmlConvert.ToInt32 throws on non-numeric content, which
                                // also ends the import.
                                sprTup.MaxPixel = XmlConvert.ToInt32(textReader.ReadString());
                            }
                        }
                        else  if (textReader.Name == "Text")
                        {
                            if (textReader.MoveToContent() != XmlNodeType.None)
                            {
                                sprTup.aText =
                                            textReader.ReadString()
                                                .Replace("&apos;n", "\n")
                                                .Replace("&apos;r", "\r")
                                                .Replace("&apos;\"", "\"")
                                                .Replace("&apos;'", "'");
                            }
                        }
                        else if (textReader.Name == "DefaultText")
                        {
                            if (textReader.MoveToContent() != XmlNodeType.None)
                            {
                                sprTup.aDefaultText = 
                                            textReader.ReadString()
                                                 .Replace("&apos;n", "\n")
                                                .Replace("&apos;r", "\r")
                                                .Replace("&apos;\"", "\"")
                                                .Replace("&apos;'", "'");
                            }
                        }
                    }
                    else
                    {
                        if (textReader.NodeType == XmlNodeType.EndElement)
                        {
                            // This check runs on every end tag. Importing never sets aKey, so the
                            // dictionary key comes from aKeyOrg, and end tags seen before a
                            // StringKey store nothing.
                            if ((sprTup.aKey ?? sprTup.aKeyOrg) != null)
                            {
                                // Dictionary.Add throws on a duplicate key, which reaches the
                                // outer catch and ends the import. Entries added before that point
                                // stay in place.
                                aKeyListe.Add(sprTup.aKey ?? sprTup.aKeyOrg, sprTup);
                                sprTup = new SprachTupel();
                            }
                        }
                    } 
                }
                
            }
            catch (Exception ex)
            {
                // Header values and entries read before the failure are kept. The reader is closed
                // here because the return skips the Close at the end.
                MessageBox.Show(Sprachtools.Translate("Fehler beim Einlesen der XML-Datei '{0}': {1}", xmlFileName, ex.Message),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textReader.Close();
                return;
            }
            textReader.Close();
        }
    }
    /// <summary>
    /// Holds one translatable text. Importieren fills only aKeyOrg, aText, aDefaultText and
    /// MaxPixel, and the other fields keep their defaults.
    /// </summary>
    public class SprachTupel
    {
        public string aKey = null;
        public string aKeyOrg = null;
        public string aDefaultText = null;
        public string aText;
        public bool Checked = false;
        public int MaxPixel = 0;

        public int Version = 0;
        public int VersionOrg = 0;
        public int StringKeyID = 0;

        /// <summary>
        /// Copies all nine fields into a new instance. The copy shares the same immutable strings,
        /// so changing a field of one tuple does not affect the other.
        /// </summary>
        public SprachTupel Clone()
        {
            SprachTupel c = new SprachTupel();
            c.aKey = this.aKey;
            c.aKeyOrg = this.aKeyOrg;
            c.aDefaultText = this.aDefaultText;
            c.aText = this.aText;
            c.Checked = this.Checked;
            c.Version = this.Version;
            c.VersionOrg = this.VersionOrg;
            c.StringKeyID = this.StringKeyID;
            c.MaxPixel = this.MaxPixel;
            return c;
        }
    }
}
