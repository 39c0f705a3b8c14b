/*
 * Edits the main form's PCROP056Enable flag and its PCROPStartSec056 and PCROPEndSec056 sector
 * numbers. ShowValues puts a tick box and two labelled number boxes into one flowing panel, which
 * is added as a single group. SaveValues copies the three values back.
 */
using System.Windows.Forms;

namespace PGM
{
    /// <summary>
    /// PCROP of the M056_C family: on or off, and the first and last protected sector.
    /// </summary>
    public class Form_PCROP2 : Form_LockBase
    {
        private CheckBox checkBox_Enable;
        private NumericUpDown numericUpDown_StartSec;
        private NumericUpDown numericUpDown_EndSec;

        public Form_PCROP2()
        {
            this.Name = "Form_PCROP2";
        }

        protected override void ShowValues()
        {
            this.Text = dis.PCROP;
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            checkBox_Enable = new CheckBox();
            checkBox_Enable.Name = "checkBox_Enable";
            checkBox_Enable.Text = dis.PCROP;
            checkBox_Enable.Checked = mainForm.PCROP056Enable;
            numericUpDown_StartSec = SectorBox("numericUpDown_StartSec", mainForm.PCROPStartSec056);
            numericUpDown_EndSec = SectorBox("numericUpDown_EndSec", mainForm.PCROPEndSec056);
            panel.Controls.Add(checkBox_Enable);
            panel.Controls.Add(new Label { Text = "Start", AutoSize = true });
            panel.Controls.Add(numericUpDown_StartSec);
            panel.Controls.Add(new Label { Text = "End", AutoSize = true });
            panel.Controls.Add(numericUpDown_EndSec);
            AddGroup(dis.PCROP, panel, 56);
        }

        /// <summary>
        /// Builds a number box for one sector number, with a range from 0 to 0xFFFF.
        /// </summary>
        private static NumericUpDown SectorBox(string name, uint value)
        {
            NumericUpDown box = new NumericUpDown();
            box.Name = name;
            // Minimum stays at NumericUpDown's default of 0, so the uint casts in SaveValues never
            // see a negative value.
            box.Maximum = 0xFFFF;
            box.Width = 70;
            // Value is set after Maximum because a stored sector above the default maximum of 100
            // would make this setter throw.
            box.Value = value;
            return box;
        }

        protected override void SaveValues()
        {
            mainForm.PCROP056Enable = checkBox_Enable.Checked;
            mainForm.PCROPStartSec056 = (uint)numericUpDown_StartSec.Value;
            mainForm.PCROPEndSec056 = (uint)numericUpDown_EndSec.Value;
        }
    }
}
