/*
 * Shows a modal two-column grid in which each named field gets an editable value, and returns the
 * edited values. The static ShowDialog builds the private form, which fills column 0 with the
 * field names and column 1 with the start values, one row per field. After the dialog closes, the
 * elemente property reads column 1 in row order into a list of strings, and the form is disposed
 * when the using block ends.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Drawing.Text;

namespace RapportIt_EVTAFEN
{
    class Eingabegrid2
    {
        ///<summary>Erstelle einen Eingabe-Dialog, in dem zu jedem Feld der Felderliste ein Wert editiert werden kann </summary> 
        /// <param name="felderliste">Namen der Felder</param>
        public static List<string>  ShowDialog( string title, List<string> felderliste, List<string> initialwerte, int? xPos = null, int? yPos = null)
        {
            
            using (InputBoxDialog dialog = new InputBoxDialog(title, felderliste, initialwerte, xPos, yPos))
            {
                List<string> ergebnis = new List<string>();



                DialogResult result = dialog.ShowDialog();
            
                // OK comes from the save button, which is also the AcceptButton; the values are
                // read here, before the using block disposes the form.
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    return dialog.elemente;
                }
                else if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return null;
                }
                else
                {
                    // Any result other than OK or Cancel yields one entry per field: "Misc" for
                    // the first and empty strings for the rest.
                    for (int i = 0; i < felderliste.Count; i++)
                    {
                        if (i == 0)
                        {
                            ergebnis.Add("Misc");
                        }
                        else
                        {
                            ergebnis.Add("");
                        }
                    }
                    return ergebnis;
                }
            }

        }

        private class InputBoxDialog : Form
        {
            #region variables_private

            /// <summary>2 Spalten Eingabefeld: Feldargument ist gesetzt und im Wert kann editiert werden</summary>
            public DataGridView _dgv;
            /// <summary>Button zum Übernehmen der Eingaben</summary>
            private Button _btnSpeichern;
            /// <summary>Button für Ende ohne Action</summary>
            private Button _btnCancel;

            /// <summary>Liste der aktuellen Eingabewerte</summary>
            public List<string> eingabeliste = new List<string>();
            
            #endregion variable_private

            #region Geters_Setters

            /// <summary>Kopie der Werte-Spalte des Datagrids in eine Liste in der aktuellen Reihenfolge</summary>
            public List<string> elemente
            {
                get
                {
                    // Rows.Count equals the number of fields because the new-row line is switched
                    // off in the constructor; null and empty cells both become "", and each call
                    // appends to the eingabeliste field.
                    for (int i = 0; i < _dgv.Rows.Count; i++)
                    {
                        // in eine Stringliste die Inhaltswerte des Datagrids in Reihenfolge packen
                        if (_dgv.Rows[i].Cells[1].Value == null)
                        {
                            eingabeliste.Add("");
                        }
                        else if (String.IsNullOrEmpty(_dgv.Rows[i].Cells[1].Value.ToString()))
                        {
                            eingabeliste.Add("");
                        }
                        else
                        {
                            eingabeliste.Add(_dgv.Rows[i].Cells[1].Value.ToString());
                        }

                    }
                    return eingabeliste;
                }
            }
            #endregion getters_setters


            #region constructor

            ///<summary>Erzeugt das Eingabe-Grid.</summary> 
            public InputBoxDialog(string title, List<string> felderliste, List<string> initialwerte, int? xPos = null, int? yPos = null)
            {
                #region check position
                //  Position der dialogbox berechnen
                if (xPos == null && yPos == null)
                {
                    StartPosition = FormStartPosition.CenterParent;
                }
                else
                {
                    StartPosition = FormStartPosition.Manual;
                    if (xPos == null)
                    {
                        // Shift binds weaker than minus, so this is half of the free screen width,
                        // using the form's size before Height and Width are set below; 1920 minus
                        // 300, shifted right once, gives 810.
                        xPos = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width >> 1;   // horizontal mittig
                    }
                    if (yPos == null)
                    {
                        yPos = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Height >> 1; // vertikal mittig
                    }
                    Location = new System.Drawing.Point((int)xPos, (int)yPos);
                }
                #endregion check position
                InitializeComponent();    // Zeichnungsaufruf

                if (title == null)
                {
                    title = System.Windows.Forms.Application.ProductName;
                }

                Text = title;
                CreateGraphics().Dispose();

                // Eingabe-Datengrid erstellen
                _dgv.Location = new Point(5, 5);
                _dgv.Size = new Size(324, 440);
                // Setting ColumnCount creates two text columns, which the rest of this class
                // addresses by index 0 and 1.
                _dgv.ColumnCount = 2;
                _dgv.Columns[0].Name = "Feld";
                _dgv.Columns[1].Name = "Inhalt";
                _dgv.Columns[0].Width = 130;
                _dgv.Columns[1].Width = 166;
                _dgv.AllowUserToAddRows = false;

                // With no fields the constructor stops after the message, so the form keeps its
                // earlier size and the buttons are not positioned.
                if (felderliste.Count == 0)
                {
                    MessageBox.Show("keine Verteilung gefunden", "Datenproblem");
                    return;
                }
                // Adds one empty row per field in a single call, so row i matches felderliste[i].
                _dgv.Rows.Add(felderliste.Count);

                _dgv.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;  // ganz wichtig: richtige Spalte angeben; soll nur die rechte Spalte einheitlich darstellen
                for (int i = 0; i < felderliste.Count; i++)
                {
                  
                   
                    _dgv.Rows[i].Cells[0].Value = felderliste[i].ToString();       // die Felderliste reinstellen
                   // initialwerte needs at least as many non-null entries as felderliste, since
                   // each is read by index and converted with ToString.
                   _dgv.Rows[i].Cells[1].Value = initialwerte[i].ToString();       // die Werteliste reinstellen
                }

                 _dgv.Focus();
                 Height = 520;
                 Width = 350;



                  // Both buttons sit below the grid, which ends at y 445 (5 plus 440).
                  _btnSpeichern.Location = new Point(5, 450);
                  _btnSpeichern.Size = new Size(130, 26);

                  _btnCancel.Location = new Point(135, 450);
                 _btnCancel.Size = new Size(130, 26);

            }

          


            #endregion constructor




            #region private funtionen
           
          

            protected void InitializeComponent()
                {
                
                    _dgv = new DataGridView();
                    _dgv.Size = new Size(290, 460);
                    _dgv.TabIndex = 1;
                    _dgv.RowHeadersVisible = false;

                    

                    _btnSpeichern = new Button();
                    _btnSpeichern.TabIndex = 2;
                    _btnSpeichern.Size = new Size(110, 26);
                    _btnSpeichern.Text = "&Speichern"; 
                    _btnSpeichern.DialogResult = System.Windows.Forms.DialogResult.OK;

                    

                    _btnCancel = new Button();
                    _btnCancel.TabIndex = 3;
                    _btnCancel.Size = new Size(110, 26);
                    _btnCancel.Text = "&Abbrechen";
                    _btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    AcceptButton = _btnSpeichern;
                    CancelButton = _btnCancel;

                    Controls.Add(_dgv);
                    Controls.Add(_btnSpeichern);
                    Controls.Add(_btnCancel);
                    FormBorderStyle = FormBorderStyle.FixedDialog;
                    MaximizeBox = false;
                    MinimizeBox = false;
                 }
        /// <summary>
        /// Walks every row and adds the text of its cell at index 2 to the list returned by
        /// elemente; any exception in the loop is caught and shown in a message box.
        /// </summary>
        private void _dgv_CellValueChanged(object sender, EventArgs e)
        {
            try
            {

              for (int i=0; i < _dgv.Rows.Count; i++)
            {
                    elemente.Add(_dgv.Rows[i].Cells[2].Value.ToString());
            }


           
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fehler bei CellValueChanged");
            }

        }
       
            #endregion private funtionen
        }
    }
}
