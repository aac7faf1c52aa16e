/*
 * Drives the modal dialogs of Auswahlliste2 and Eingabegrid2 from inside their own message loop.
 * Before each blocking ShowDialog call, Bediene arms a timer whose tick takes the newest open
 * form, sets its controls and clicks a button by its text. The asserts check the list each dialog
 * returns, or null on cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RapportIt_EVTAFEN;
using Xunit;

public class DialogTests
{
    ///<summary>Bedient den nächsten modalen Dialog, sobald er offen ist</summary>
    private static void Bediene(Action<Form> aktion)
    {
        // A Windows Forms timer ticks on the UI thread, so it fires while ShowDialog's modal loop
        // runs, and the action may touch the form directly.
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += (sender, e) =>
        {
            if (Application.OpenForms.Count == 0) return;
            // Stopping before the action keeps it from running a second time on a later tick.
            timer.Stop();
            aktion(Application.OpenForms[Application.OpenForms.Count - 1]);
        };
        timer.Start();
    }

    private static T Steuerelement<T>(Form form) where T : Control
    {
        return form.Controls.OfType<T>().First();
    }

    private static void Druecke(Form form, string text)
    {
        // Button texts carry the ampersand mnemonic, so "&Einschliessen" must match exactly.
        form.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
    }

    [Fact]
    public void Auswahlliste2_Einschliessen_Ausschliessen_Abbrechen()
    {
        List<string> basis = new List<string> { "A", "B", "C" };

        Bediene(form =>
        {
            Steuerelement<CheckedListBox>(form).SetItemChecked(2, true);
            Druecke(form, "&Einschliessen");
        });
        // The pre-checked "A" plus item 2 ("C") gives A and C, with the pressed button's word
        // appended.
        Assert.Equal(new List<string> { "A", "C", "Einschliessen" }, Auswahlliste2.ShowDialog(basis, "Test", new List<string> { "A" }));

        Bediene(form =>
        {
            // Per the expected result, the first CheckBox checks every item, so all three captions
            // come back before "Ausschliessen".
            Steuerelement<CheckBox>(form).Checked = true;
            Druecke(form, "&Ausschliessen");
        });
        Assert.Equal(new List<string> { "A", "B", "C", "Ausschliessen" }, Auswahlliste2.ShowDialog(basis, "Test", new List<string>()));

        Bediene(form => Druecke(form, "Ab&brechen"));
        Assert.Null(Auswahlliste2.ShowDialog(basis, "Test", new List<string> { "A" }));
    }

    [Fact]
    public void Eingabegrid2_Speichern_Abbrechen()
    {
        List<string> felder = new List<string> { "x", "y" };
        List<string> werte = new List<string> { "1", "2" };

        Bediene(form =>
        {
            // Only row 1's "Inhalt" cell changes, so the result keeps "1" and replaces "2" with
            // "3".
            Steuerelement<DataGridView>(form).Rows[1].Cells["Inhalt"].Value = "3";
            Druecke(form, "&Speichern");
        });
        Assert.Equal(new List<string> { "1", "3" }, Eingabegrid2.ShowDialog("Test", felder, werte));

        Bediene(form => Druecke(form, "&Abbrechen"));
        Assert.Null(Eingabegrid2.ShowDialog("Test", felder, werte));
    }
}
