/*
 * Loads the INI file named by the first argument and lets the user pick sections in a checklist
 * dialog. Each chosen section is shown in an input grid, and the edited values are written back.
 * The file is then saved and its XML export is printed to standard output. The selection dialog
 * returns the checked captions followed by a mode word, which decides whether checked sections are
 * kept or skipped. Main returns 1 when loading throws an IOException, otherwise 0.
 */
using System.Collections.Generic;
using System;
using System.IO;

namespace RapportIt_EVTAFEN
{
    class Beispiel
    {
        ///<summary>Abschnitte der INI-Datei auswählen, ihre Einträge im Eingabegrid bearbeiten, speichern und als XML ausgeben</summary>
        /// <param name="args">Pfad der INI-Datei</param>
        [STAThread]
        static int Main(string[] args)
        {
            IniFile2 ini;
            try
            {
                ini = new IniFile2(args[0]);
            }
            catch (IOException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            List<string> captions = ini.getAllCaptions();
            List<string> auswahl = Auswahlliste2.ShowDialog(captions, "Abschnitte", new List<string>());
            if (auswahl == null) return 0;   // Abbrechen

            // das letzte Element sagt, ob die angehakten Abschnitte ein- oder ausgeschlossen werden
            bool einschliessen = auswahl[auswahl.Count - 1] == "Einschliessen";
            auswahl.RemoveAt(auswahl.Count - 1);

            foreach (string caption in captions)
            {
                // A caption is edited when its checked state matches the mode; for example, with A
                // checked and mode "Ausschliessen", only B and C are shown.
                if (auswahl.Contains(caption) != einschliessen) continue;

                SortedList<string, string> eintraege = ini.getCaption(caption);
                // The keys are copied into a list so that index i pairs each returned value with
                // its key.
                List<string> keys = new List<string>(eintraege.Keys);
                List<string> werte = Eingabegrid2.ShowDialog(caption, keys, new List<string>(eintraege.Values));
                if (werte == null) continue;   // Abbrechen

                for (int i = 0; i < keys.Count; i++)
                {
                    ini.setValue(caption, keys[i], werte[i], true);
                }
            }

            // Saving happens once, after all dialogs; a cancelled section keeps its entries
            // unchanged.
            ini.Save();
            Console.WriteLine(ini.exportToXml().OuterXml);
            return 0;
        }
    }
}
