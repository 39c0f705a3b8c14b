/*
 * Builds the Option dialog in code: three drop-down lists of levels and a Clear files tick box.
 * ShowValues fills them from the main form's Option_ fields and SaveValues writes them back. Each
 * list's item index equals its level, so SelectedIndex is stored as is.
 */
using System.Windows.Forms;

namespace PGM
{
    /// <summary>
    /// Other options: the target power level (0 is plain ON; levels up to the part's power mode
    /// give ON_1 and ON_2), the power-on and power-off delay levels, and whether the programmer's
    /// files are cleared before the new configuration is copied.
    /// </summary>
    public class Form_Option : Form_LockBase
    {
        private ComboBox comboBox_PowerLV;
        private ComboBox comboBox_PowerOnDelayLV;
        private ComboBox comboBox_PowerOffDelayLV;
        private CheckBox checkBox_ClrFile;

        public Form_Option()
        {
            this.Name = "Form_Option";
        }

        protected override void ShowValues()
        {
            this.Text = "Option";
            // The power list runs from 0 to Mcu_Power_Mode, capped at 2; with a power mode of 1 it
            // offers only 0 and 1.
            comboBox_PowerLV = LevelBox("comboBox_PowerLV", (int)System.Math.Min(mainForm.Mcu_Power_Mode, 2), mainForm.Option_Power_LV);
            comboBox_PowerOnDelayLV = LevelBox("comboBox_PowerOnDelayLV", 3, mainForm.Option_PowerOn_DelayLV);
            comboBox_PowerOffDelayLV = LevelBox("comboBox_PowerOffDelayLV", 3, mainForm.Option_PowerOff_DelayLV);
            checkBox_ClrFile = new CheckBox();
            checkBox_ClrFile.Name = "checkBox_ClrFile";
            checkBox_ClrFile.AutoSize = true;
            checkBox_ClrFile.Text = "Clear files";
            checkBox_ClrFile.Checked = mainForm.Option_Clr_File;
            AddGroup(dis.PowerSupply, comboBox_PowerLV, 46);
            AddGroup("Power-on delay", comboBox_PowerOnDelayLV, 46);
            AddGroup("Power-off delay", comboBox_PowerOffDelayLV, 46);
            AddGroup("", checkBox_ClrFile, 46);
        }

        /// <summary>
        /// Builds a drop-down list of the levels 0 to maxLevel and selects value in it.
        /// </summary>
        private static ComboBox LevelBox(string name, int maxLevel, int value)
        {
            ComboBox box = new ComboBox();
            box.Name = name;
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Location = new System.Drawing.Point(8, 16);
            // Items are the level numbers as text, in order, so index i is level i.
            for (int i = 0; i <= maxLevel; i++) box.Items.Add(i.ToString());
            // A stored level above the list is clamped: value 3 with maxLevel 2 selects 2.
            box.SelectedIndex = System.Math.Min(value, maxLevel);
            return box;
        }

        protected override void SaveValues()
        {
            // Saving SelectedIndex depends on LevelBox keeping index and level equal.
            mainForm.Option_Power_LV = comboBox_PowerLV.SelectedIndex;
            mainForm.Option_PowerOn_DelayLV = comboBox_PowerOnDelayLV.SelectedIndex;
            mainForm.Option_PowerOff_DelayLV = comboBox_PowerOffDelayLV.SelectedIndex;
            mainForm.Option_Clr_File = checkBox_ClrFile.Checked;
        }
    }
}
