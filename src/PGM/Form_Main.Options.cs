/*
 * Reacts to option controls on the main form. The power tick box updates the status text and the
 * program tick box enables the target file fields. The PCROP2 and Option buttons open their
 * dialogs only after a part is chosen. Each dialog is looked up by the Name its constructor sets,
 * so a second click focuses the open dialog rather than building another.
 */
using System;
using System.Windows.Forms;

namespace PGM
{
    public partial class Form_Main : Form
    {
        /// <summary>
        /// Shows the TargetPower value that Button_OK writes while the box is ticked.
        /// </summary>
        private void CheckBox_PowerSupply_CheckedChanged(object sender, EventArgs e)
        {
            // Level 0 shows plain ON and any other level N shows ON_N, for example ON_2; unticking
            // clears the text.
            Information(CheckBox_PowerSupply.Checked ? dis.PowerSupply + ": " + (Option_Power_LV == 0 ? "ON" : "ON_" + Option_Power_LV) : "");
        }

        /// <summary>
        /// Without programming Button_OK takes OTP/DUMMY.bin as the target, so the target file
        /// is chosen only while this box is ticked.
        /// </summary>
        private void checkBox_Program_CheckedChanged(object sender, EventArgs e)
        {
            TextBox_TargetHexFile.Enabled = checkBox_Program.Checked;
            PictureBox_TargetHexFile.Enabled = checkBox_Program.Checked;
        }

        private void button_PCROP2_Click(object sender, EventArgs e)
        {
            if (TextBox_PartNo.Text == "")
            {
                Alert(dis.ParameterErr + dis.SelectTargetMCUEmpty);
                return;
            }
            // pcropform2 is reused for Focus, so it must still hold the form that OpenForms found
            // under this Name.
            Form openForm = Application.OpenForms["Form_PCROP2"];
            if (openForm == null)
            {
                pcropform2 = new Form_PCROP2();
                pcropform2.GetForm(this);
                pcropform2.Show();
            }
            else
            {
                // Focus is called on the stored field rather than on openForm, so both must be the
                // same dialog.
                pcropform2.Focus();
            }
        }

        private void Button_Option_Click(object sender, EventArgs e)
        {
            if (TextBox_PartNo.Text == "")
            {
                Alert(dis.ParameterErr + dis.SelectTargetMCUEmpty);
                return;
            }
            Form openForm = Application.OpenForms["Form_Option"];
            if (openForm == null)
            {
                optionform = new Form_Option();
                optionform.GetForm(this);
                optionform.Show();
            }
            else
            {
                optionform.Focus();
            }
        }
    }
}
