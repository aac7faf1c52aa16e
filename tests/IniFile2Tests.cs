/*
 * Exercises IniFile2 against a small INI text written to a fresh temporary file. The tests cover
 * lookup by section and key, listing sections, editing, commenting out, deleting, saving and XML
 * export. The assembly attribute turns off parallel runs for every test class, including the
 * dialog tests.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

// die Dialoge teilen sich einen UI-Thread
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IniFile2Tests
{
    ///<summary>Schreibt den Inhalt in eine test.ini in einem neuen temporären Verzeichnis</summary>
    private static string Datei(string inhalt)
    {
        // A random subfolder gives each test its own file, and the fixed name test.ini becomes the
        // XML root element in the export test.
        string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(ordner);
        string pfad = Path.Combine(ordner, "test.ini");
        File.WriteAllText(pfad, inhalt);
        return pfad;
    }

    /// <summary>
    /// The content covers a key that is a prefix of another (host, hostname), a commented entry
    /// (#user) and a second section with mixed case.
    /// </summary>
    private const string Inhalt = "[db]\nhostname=alpha\nhost=beta\nport=1\n#user=admin\n[Kunde]\nname=Tom\n";

    [Fact]
    public void Lesen()
    {
        IniFile2 ini = new IniFile2(Datei(Inhalt));

        // host ist kein Anfang von hostname
        Assert.Equal("beta", ini.getValue("db", "host", false));
        // With false, section and key match regardless of case; with true, "HOST" misses and an
        // empty string comes back, as it does for a commented key or a missing section.
        Assert.Equal("beta", ini.getValue("DB", "HOST", false));
        Assert.Equal("", ini.getValue("db", "HOST", true));
        Assert.Equal("", ini.getValue("db", "user", false));
        Assert.Equal("", ini.getValue("fehlt", "host", false));

        // getCaption returns the entries sorted by key and leaves out the commented one.
        Assert.Equal(new Dictionary<string, string> { { "host", "beta" }, { "hostname", "alpha" }, { "port", "1" } }, ini.getCaption("db"));
        Assert.Equal(new List<string> { "db", "Kunde" }, ini.getAllCaptions());

        // A missing file surfaces as an IOException, the exception Beispiel.Main catches.
        Assert.Throws<IOException>(() => new IniFile2(Path.Combine(Path.GetTempPath(), "fehlt.ini")));
    }

    [Fact]
    public void AendernUndSpeichern()
    {
        string pfad = Datei(Inhalt);
        IniFile2 ini = new IniFile2(pfad);

        Assert.True(ini.setValue("db", "host", "gamma", false));     // vorhandener Eintrag
        Assert.True(ini.commentValue("db", "port", false));
        // Setting a key that exists only commented out, with the same value, restores that line in
        // place instead of appending it.
        Assert.True(ini.setValue("db", "user", "admin", false));     // auskommentiert mit gleichem Wert
        Assert.True(ini.setValue("db", "timeout", "5", false));      // neuer Eintrag
        Assert.True(ini.deleteValue("kunde", "name", false));
        Assert.True(ini.setValue("Neu", "a", "1", false));           // neue Caption
        Assert.False(ini.deleteValue("db", "fehlt", false));
        Assert.True(ini.Save());

        // Saved lines keep their original order, and new keys go at the end of their section. The
        // deleted name leaves an empty [Kunde], and the new section is written lower-case as
        // "[neu]".
        Assert.Equal(new[] { "[db]", "hostname=alpha", "host=gamma", "#port=1", "user=admin", "timeout=5", "[Kunde]", "[neu]", "a=1" }, File.ReadAllLines(pfad));
        Assert.Equal("gamma", new IniFile2(pfad).getValue("db", "host", false));
    }

    [Fact]
    public void ExportNachXml()
    {
        // die auskommentierte Zeile gehört nicht ins XML
        IniFile2 ini = new IniFile2(Datei("vorne=1\n[kunde]\n#alt=2\nname=Tom & Jerry ;Kommentar\n"));

        // An entry before any section sits directly under the root. The trailing ";Kommentar" and
        // its space are dropped, and & is escaped.
        Assert.Equal("<test><vorne>1</vorne><kunde><name>Tom &amp; Jerry</name></kunde></test>", ini.exportToXml().OuterXml);
    }
}
