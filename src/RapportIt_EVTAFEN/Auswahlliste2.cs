/*
 * Shows a modal checklist of strings and returns the checked ones together with the mode the user
 * picked. The static ShowDialog builds the private form, pre-checks the entries of the given
 * selection, waits for a button and reads the checked items through the form's property before the
 * using block disposes the form. The three buttons map to the dialog results OK, Ignore and
 * Cancel, which ShowDialog turns into an include marker, an exclude marker or null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Drawing;

namespace RapportIt_EVTAFEN
{
    class Auswahlliste2
    {
        ///<summary>Erzeuge eine Liste mit Einschlusselektionen</summary>
        public static List<string> ShowDialog(List<string> basisliste, string title, List<string> basisselektion, int? xPos = null, int? yPos = null)
        {
            using (InputBoxDialog dialog = new InputBoxDialog(basisliste, title, basisselektion, xPos, yPos))
            {
                DialogResult result = dialog.ShowDialog();
                // OK comes from the include button, which is also the form's AcceptButton.
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    List<string> auswahl = dialog.auswahlliste;
                    // The marker is appended after the checked items, so a caller finds the mode
                    // in the last element; with nothing checked the list holds only the marker.
                    auswahl.Add("Einschliessen");
                    return auswahl;
                }
                else if (result == System.Windows.Forms.DialogResult.Ignore)
                {
                    List<string> auswahl = dialog.auswahlliste;
                    auswahl.Add("Ausschliessen");
                    return auswahl;
                }
                // Any other result, such as Cancel from the cancel button or Esc, returns null
                // instead of an empty list.
                return null;
            }
        }

        private class InputBoxDialog : Form
        {
            #region variables_private
 
            private CheckedListBox _checkedLBox;
            private Button _btnEinschliessen;
            private Button _btnAusschliessen;
            private Button _btnCancel;
            private CheckBox _checkAlle;

            private List<string> auswahl = new List<string>();
            #endregion variable_private



            #region Geters_Seters_public
            ///<summary>Gibt die gewählte(n) Selektion/Werte der basisliste zurück</summary>
            public List<string> auswahlliste    
            {
                // Reads the checked items as they are at the time of the call, in list order and
                // as their ToString text, and appends them to the auswahl field before returning
                // that same list.
                get
                {
                    foreach (object item  in _checkedLBox.CheckedItems)
                    {
                        auswahl.Add(item.ToString());
                    }
                    return auswahl;
                }
            }
            #endregion getters_setters_public

            #region constructor
            ///<summary>Erzeuge eine Liste mit Einschlusselektionen</summary>
            public InputBoxDialog(List<string> basisliste, string title, List<string> basisselektion, int? xPos = null, int? yPos = null)
            {
                #region check position
                //  Position der dialogbox berechnen
                if (xPos == null && yPos == null)
                {
                    // With both coordinates null the form is centred over its parent; otherwise
                    // only a missing coordinate is centred on the primary screen.
                    StartPosition = FormStartPosition.CenterParent;
                }
                else
                {
                    StartPosition = FormStartPosition.Manual;
                    if(xPos == null)
                    {
                        // Shift binds weaker than minus, so this is half of the free width,
                        // measured with the form's size before Height and Width are set below; a
                        // 1920-pixel work area and a 300-pixel form give 810.
                        xPos = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width >> 1;   // horizontal mittig
                    }
                    if(yPos == null)
                    {
                        yPos = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Height >> 1; // vertikal mittig
                    }
                    Location = new System.Drawing.Point((int)xPos, (int)yPos);
                }
                #endregion check position
                InitializeComponent();
 
                if (title == null)
                {
                    title = System.Windows.Forms.Application.ProductName;
                }

                Text = title;
                CreateGraphics().Dispose();
 
                _checkedLBox.Location = new Point(5, 5);
                _checkedLBox.Size = new Size(310, 310);

                _checkedLBox.Items.AddRange(basisliste.ToArray());
                // Every item whose text equals a selection string is checked, so duplicate items
                // are all checked and selection strings without a matching item are ignored.
                for (int i=0; i < basisselektion.Count;i++)
                {
                    for (int c=0; c < _checkedLBox.Items.Count; c++)
                    {
                        if (basisselektion[i] == _checkedLBox.Items[c].ToString())
                        {
                            _checkedLBox.SetItemChecked(c, true);
                        }
                    }
                }
                _checkedLBox.CheckOnClick = true;
                _checkedLBox.Focus();
                // The coordinates below put the select-all box at y 308, the include and exclude
                // buttons side by side at 330 and the cancel button under them at 358.
                Height = 420;
                Width = 320;

                _checkAlle.Location = new Point(8, 308);
                _checkAlle.Size = new Size(240, 24);

                _btnEinschliessen.Location = new Point(5, 330);
                _btnEinschliessen.Size = new Size(150, 26);

                _btnAusschliessen.Location = new Point(155, 330);
                _btnAusschliessen.Size = new Size(150, 26);

                _btnCancel.Location = new Point(78, 358);
                _btnCancel.Size = new Size(150, 26);
            }
            #endregion constructor

            #region private funtionen

            protected void InitializeComponent()
            {
                _checkedLBox = new CheckedListBox();
                _checkedLBox.Size = new Size(150, 250);
                _checkedLBox.TabIndex = 1;

                _checkAlle = new CheckBox();
                _checkAlle.Size = new Size(240, 26);
                _checkAlle.Text = "Alle aktivieren / deaktivieren";
                _checkAlle.TabIndex = 3;
                _checkAlle.Checked = false;
                _checkAlle.ForeColor = Color.Blue;
                _checkAlle.CheckedChanged += _checkAlle_CheckedChanged;

                _btnEinschliessen = new Button();
                _btnEinschliessen.TabIndex = 5;
                _btnEinschliessen.Size = new Size(110, 26);
                _btnEinschliessen.Text = "&Einschliessen";
                _btnEinschliessen.DialogResult = System.Windows.Forms.DialogResult.OK;

                _btnAusschliessen = new Button();
                _btnAusschliessen.TabIndex = 7;
                _btnAusschliessen.Size = new Size(110, 26);
                _btnAusschliessen.Text = "&Ausschliessen";
                _btnAusschliessen.DialogResult = System.Windows.Forms.DialogResult.Ignore;

                _btnCancel = new Button();
                _btnCancel.TabIndex = 9;
                _btnCancel.Size = new Size(110, 26);
                _btnCancel.Text = "Ab&brechen";
                _btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                AcceptButton = _btnEinschliessen;
                CancelButton = _btnCancel;

                Controls.Add(_checkedLBox);
                Controls.Add(_btnEinschliessen);
                Controls.Add(_btnAusschliessen);
                Controls.Add(_btnCancel);
                Controls.Add(_checkAlle);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
            }
            /// <summary>
            /// Sets every item to the new state of the select-all box, overwriting any single
            /// checks the user made.
            /// </summary>
            public void _checkAlle_CheckedChanged(object sender, EventArgs e)
            {
               for (int i=0; i < _checkedLBox.Items.Count; i++)
               {
                    if (_checkAlle.Checked)
                    {
                        _checkedLBox.SetItemChecked(i, true);
                    }
                    else
                    {
                        _checkedLBox.SetItemChecked(i, false);
                    }
                }
            }
            #endregion private funtionen
        }
    }
}
