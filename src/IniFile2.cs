using System;
using System.IO;
using System.Collections.Generic;  // für List
//
using System.Xml;                 // für XML _dokument
using System.Text.RegularExpressions ;     // Regex für die ini-Dateien werden benötigt
//

    public class IniFile2
{
    /// <summary>
    /// Matches an "entry=value" line with an optional trailing comment. The value may not contain
    /// '=' or a comment character, and it may not be empty, so a line like "key=" does not match.
    /// Neither may the entry contain a comment character, so a commented-out "#key=value" does not
    /// match.
    /// </summary>
    private Regex regEntry;
    private Regex regCaption;


    private List<string> lines = new List<string>();

    private string fileName = "";


    /// <summary>
    /// These characters are used inside regex character classes. The first one, '#', is the one
    /// commentValue puts in front of a line.
    /// </summary>
    private string CommentCharacters = "#;";
    private string regCommentStr = "";

    /// Initializes a new instance of IniFile  class.
    public IniFile2()
    {
        // compile Regex-object
        regCommentStr = "(\\s*[" + CommentCharacters + "](?<comment>.*))?";
        regEntry = new Regex("^[ \\t]*(?<entry>([^=" + CommentCharacters + "])+)=(?<value>([^=" + CommentCharacters + "])+)" + regCommentStr + "$");
        // Matches "[name]", optionally followed by a comment, such as "[A] ;x". SearchCaptionLine
        // compares the whole trimmed line, so it does not find a caption written that way.
        regCaption = new Regex("^[ \\t]*(\\[(?<caption>([^\\]])+)\\]){1}" + regCommentStr + "$");
    }

    /// Initializes a new instance of IniFile  class and loads this ini-file.

    public IniFile2(string filename) : this()
    {
        // Fails here, before anything is loaded, when the file does not exist.
        if (!File.Exists(filename))
            throw (new IOException("File " + filename + "  not found"));

        FileName = filename;
    }


    /// Getter for the ini-file name. Setter loads the file
    public string FileName
    {
        get { return fileName; }
        set
        {
            // Reloads only when the name changes. Assigning the same name keeps the in-memory
            // lines and any unsaved edits.
            if (fileName != value)
            {
                // clear lines

                lines.Clear();

                // load file

                using (StreamReader reader = new StreamReader(value))
                {
                    while (!reader.EndOfStream)
                    {
                        // Trailing whitespace is dropped on load, so Save writes the lines back
                        // without it.
                        lines.Add(reader.ReadLine().TrimEnd());
                    }
                }
            }
            fileName = value;
        }
    }
    ///<summary>Verzeichnisname der INI-Datei</summary>
    public string Directory
    {
        get { return Path.GetDirectoryName(fileName); }
    }

    // Searchs the line of the caption including "[" and "]"
    // return -1 if caption not found
    private int SearchCaptionLine(string Caption, bool CaseSensitive)
    {

        if (!CaseSensitive) Caption = Caption.ToLower();

        for (int i = 0; i < lines.Count; i++)
        {

            // Trimming lets indented captions match. Empty lines are skipped.
            string Line = lines[i].Trim();

            if (Line != "")
            {
                if (!CaseSensitive) Line = Line.ToLower();


                if (Line == "[" + Caption + "]") return i;
                }
            }

        return -1;
    }

    // Searchs the line of the Entry
    // begin search at line CaptionLine + 1
    // return -1 if the Entry not found
    private int SearchEntryLine(string Caption, string Entry, bool CaseSensitive)
    {

        // The caption is always lowercased and searched case-insensitively. CaseSensitive only
        // affects Entry.
        Caption = Caption.ToLower();
        if (!CaseSensitive) Entry = Entry.ToLower();


        int CaptionLine = SearchCaptionLine(Caption, false);
        if (CaptionLine < 0) return -1;  // caption not found

        // search begin line CaptionLine + 1

        for (int i = CaptionLine + 1; i < lines.Count; i++)
        {


            string Line = lines[i].Trim();

            if (Line != "")
            {
                if (!CaseSensitive) Line = Line.ToLower();


                // The section ends at the next non-empty line that starts with '['.
                if (Line.StartsWith("[")) return -1;  // new caption, entry not found


                if (!Regex.IsMatch(Line, "^[ \\t]*[" + CommentCharacters + "]"))  // comment
                {
                    // Compares the whole name before '=', so Entry "abc" does not hit "abcd=1".
                    // The first hit in the section wins.
                    if (Line.Split('=')[0].Trim() == Entry) return i;
                    }
                }

            }
        return -1; // entry not found
    }

    // mit dieser Methode wird in der INI ein einzelner Eintrag auskommentiert
    public bool commentValue(string Caption, string Entry, bool CaseSensitive)
    {
        // Only the first matching line is commented out. The change stays in memory until Save.
        int idx = SearchEntryLine(Caption, Entry, CaseSensitive);
        if (idx < 0) return false;

        // comment the entry (put the CommentChar for this ini-file at the start)
        lines[idx] = CommentCharacters[0] + lines[idx];

        return true;



    }

    /// <summary>Löscht den gesamten Eintrag</summary>
    /// <param name="Caption">Abschnittsname der INI-Datei (EINGABEEN oder AUSGABEN, wie in der INI-Datei angegeben)</param>
    /// <param name="Entry">Kommando, wie es in der INI-Datei stehen muss</param>
    /// <param name="CaseSensitive">Groß-/Kleinschreibung des Eintrags beachten</param>
    public bool deleteValue(string Caption, string Entry, bool CaseSensitive)
    {
        // Removes only the first matching line in the first matching section.
        int idx = SearchEntryLine(Caption, Entry, CaseSensitive);
        if (idx < 0) return false;

        // delete the entry
        lines.RemoveAt(idx);
        return true;
    }
    /// <summary>Holt den Wert aus einer INI-Datei; wenn Caption und Eintrag (mit gleichem Wert!) Mehrfach in der ini-Datei vorkommt, wird der 1 Eintrag verwendet</summary>
    /// <param name="Caption">Abschnittsname der INI-Datei (EINGABEEN oder AUSGABEN, wie in der INI-Datei angegeben)</param>
    /// <param name="Entry">Kommando, wie es in der INI-Datei stehen muss</param>
    /// <param name="CaseSensitive">Groß-/Kleinschreibung des Eintrags beachten</param>
    public string getValue(string Caption, string Entry, bool CaseSensitive)
    {

        // Returns "" when the section or the entry is missing, or when the line has no '='.
        int idx = SearchEntryLine(Caption, Entry, CaseSensitive);
        if (idx < 0) return "";


        int i = lines[idx].IndexOf("=");
        if (i < 0) return "";

        // Takes everything after the first '=', in its original case, including any trailing
        // comment. For example, "key = 5 ;x" gives "5 ;x".
        return lines[idx].Substring(i + 1).Trim();

    }

    /// <summary>setzt einen Schlüsselwert in eine INI-Datei;
    /// fehlt die Caption, wird sie mit dem Eintrag am Dateiende angelegt.
    /// ein vorhandener Eintrag wird überschrieben; ein auskommentierter Eintrag mit demselben Wert wird wieder aktiviert,
    /// sonst wird der neue Eintrag nach dem auskommentierten Eintrag bzw. nach der Caption eingefügt.
    /// </summary>
    /// <param name="Caption">Abschnittsname der INI-Datei (EINGABEEN oder AUSGABEN, wie in der INI-Datei angegeben)</param>
    /// <param name="Entry">Kommando, wie es in der INI-Datei stehen muss</param>  
    /// <param name="Value">Wert, der in die INI-Datei geschrieben wird</param>
    /// <param name="CaseSensitive">Groß-/Kleinschreibung des Eintrags beachten</param>
    public bool setValue(string Caption, string Entry, string Value, bool CaseSensitive)
    {
        // New captions are written in lowercase, and so are entries when CaseSensitive is false.
        // Every path returns true.
        Caption = Caption.ToLower();
        if (!CaseSensitive) Entry = Entry.ToLower();

        int NewFilePos = -1;

        int CaptionPos = SearchCaptionLine(Caption, false);
        if (CaptionPos < 0)
        {
            // no caption, add new caption + entry

            lines.Add("[" + Caption + "]");
            lines.Add(Entry + "=" + Value);
            return true;
        }


        // Used only as a flag. When an active entry exists, commented lines are not considered for
        // reactivation.
        int EntryPos = SearchEntryLine(Caption, Entry, CaseSensitive);


        // If this is the last section, the loop ends without returning. The entry then goes after
        // the last matching commented entry or directly after the caption.
        for (int i = CaptionPos + 1; i < lines.Count; i++)
        {

            string Line = lines[i].Trim();
            if (!CaseSensitive) Line = Line.ToLower();


            if (Line != "")
            {
                if (Line.StartsWith("["))    // new Caption, add new entry
                {

                    // Inserted before the next caption, after any blank lines that precede it.
                    lines.Insert(i, Entry + "=" + Value);
                    return true;
                }


                if ((EntryPos < 0) && (Regex.IsMatch(Line, "^[ \\t]*[" + CommentCharacters + "]")))  // comment
                {


                    // Strips exactly one comment character, so "##k=v" becomes "#k=v". When
                    // CaseSensitive is false, Line2 is already lowercase, and a reactivated line
                    // is written in lowercase.
                    string Line2 = Line.Substring(1).Trim();   // remove comment char and search for entry

                    if (Line2.Split('=')[0].Trim() == Entry)
                    {
                        int j = Line2.IndexOf("=");
                        if (j > 0)
                        {

                            if (Value == Line2.Substring(j + 1).Trim())   // same value
                            {
                                lines[i] = Line2;   // remove comment
                                return true;
                            }
                        }

                        // Keeps the position of the last matching commented entry in the section.
                        NewFilePos = i;   // commented entry found
                    }
                }
                else
                {

                    // entry found

                    if (Line.Split('=')[0].Trim() == Entry)
                    {
                        // Rewrites the whole line, which drops indentation and any trailing
                        // comment.
                        lines[i] = Entry + "=" + Value;
                        return true;
                    }
                }
            }
        }


        // not found

        if (NewFilePos > 0)
            lines.Insert(NewFilePos + 1, Entry + "=" + Value);  // insert after commented entry 
        else
            lines.Insert(CaptionPos + 1, Entry + "=" + Value);  // insert after caption 

        return true;
    }


    ///<summary>Holt eine komplette Kategorie ohne die auskommentierten Zeilen in eine Sortierliste</summary>
    public SortedList<string, string> getCaption(string Caption)
    {
        // SortedList.Add throws ArgumentException on a duplicate key. Entries are returned sorted
        // by name, not in file order.
        SortedList<string, string> entrylist = new SortedList<string, string>();

        bool First_Line_found = false;
        for (int i = 0; i < lines.Count; i++)
        {

            string Line = lines[i].Trim();


            if (Line != "")
            {
                if (!First_Line_found)
                {
                    // Only the first section with this name is read, because reading stops at the
                    // next caption.
                    if (Line.ToLower() == "[" + Caption?.ToLower() + "]") First_Line_found = true;
                }
                else
                {
                    if (Line.StartsWith("[")) break;	// nach der Zeile der Kategorie kommt die nächste Kategorie

                    if (!Regex.IsMatch(Line, "^[ \\t]*[" + CommentCharacters + "]"))  // comment

                    {
                        int j = Line.IndexOf("=");
                        // A line without '=' is stored as a key with an empty value.
                        if (j < 0)
                            entrylist.Add(Line, "");
                        else
                            entrylist.Add(Line.Substring(0, j).Trim(), Line.Substring(j + 1).Trim());

                    }
                }
            }

        }
        return entrylist;
    }

    /// <summary>Suche alle Kapition und gib sie als Liste zurück </summary>
    /// <returns>Liste der Captions</returns>
    public  List<string> getAllCaptions()
    {
        List<string> captions = new List<string>();

        for (int i = 0; i < lines.Count; i++)
        {

            // Reihenfolge der Captions nach INI-Datei
            // caption suchen
            Match Caption_Match = regCaption.Match(lines[i]);
            if (Caption_Match.Success)
            {
                // Keeps file order and duplicates. Captions with a trailing comment are included
                // here.
                captions.Add(Caption_Match.Groups["caption"].Value.Trim());
            }
        }

        return captions;
    }
    

    /// <summary>Liste in INI_Datei speichern</summary>
    public bool Save()
    {
        // An instance built without a file name cannot be saved.
        if (fileName == "") return false;

        try
        {
            // Overwrites the whole file with the current lines.
            using (StreamWriter Writer = new StreamWriter(fileName))
            {
                foreach (string Line in lines) Writer.WriteLine(Line);
            }
        }
        catch (IOException ex)
        {
            throw (new IOException("Fehler beim Schreiben der Datei " + fileName, ex));
        }
        catch
        {
            // Non-IO failures are rethrown as IOException without the inner exception.
            throw (new IOException("Fehler beim Schreiben der Datei " + fileName));
        }

        return true;
    }


    // convert the ini-data into a xml-document

    ///<summary>XML-Interface</summary>
    public XmlDocument exportToXml()
    {

        XmlDocument xmlDoc = new XmlDocument();
        // XmlDocument.CreateElement throws XmlException for names that are not valid XML names,
        // such as a file or entry name that contains a space. The same applies to caption and
        // entry names below.
        XmlElement rootNode = xmlDoc.CreateElement(Path.GetFileNameWithoutExtension(fileName));   // root-element hat den Namen der INI-Datei 
        xmlDoc.AppendChild(rootNode);
        XmlElement elCaption = null;

        for (int i = 0; i < lines.Count; i++)      // die Datenzeilen aus der *.ini (unbereinigt) auslesen
        {
            // Matched against the untrimmed line. Leading spaces and tabs are allowed by the
            // pattern.
            Match entry_Match = regEntry.Match(lines[i]);   // prüft, ob die Zeile ein Eintrag der Form entry=value (mit optionalem Kommentar) ist

            // caption suchen
            Match Caption_Match = regCaption.Match(lines[i]);      // z. B.  [EINGABEN]
            if (Caption_Match.Success)
            {
                // elCaption gilt für die ganze Methode, damit Einträge der zuletzt gefundenen Caption zugeordnet werden

                elCaption = xmlDoc.CreateElement(Caption_Match.Groups["caption"].Value.Trim());

                rootNode.AppendChild(elCaption);

            }

            // entry suchen
            else if (entry_Match.Success)
            {

                XmlElement el = xmlDoc.CreateElement(entry_Match.Groups["entry"].Value.Trim());   // XML-Element mit dem Namen des Eintrags erzeugen
                el.InnerText = entry_Match.Groups["value"].Value.Trim(); // und der Wert ohne Kommentar als Inhalt

                // Entries that appear before any caption go directly under the root element.
                if (elCaption == null)
                {
                    rootNode.AppendChild(el); // XML-Element unter die Root stellen, wenn vor dem Eintrag keine Caption steht
                }
                else
                {
                    elCaption.AppendChild(el);  // in die passende Caption einfügen
                }
            }

        }

        return xmlDoc;
    }



}
