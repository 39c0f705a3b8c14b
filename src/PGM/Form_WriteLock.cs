using System.Windows.Forms;

namespace PGM
{
    /// <summary>
    /// Write lock groups of eight pages each, rangeValue of them. On parts with disorder the
    /// ticks choose the disorder groups (DisOrderConfig), otherwise the locked groups
    /// (WriteLockConfig).
    /// </summary>
    public class Form_WriteLock : Form_LockBase
    {
        private CheckBox[] checkBox_Groups;

        public Form_WriteLock()
        {
            this.Name = "Form_WriteLock";
        }

        protected override void ShowValues()
        {
            bool disorder = mainForm.Security_v2_Is_DisorderSupport();
            this.Text = disorder ? dis.EncryptArea : dis.WriteLockArea;
            checkBox_Groups = AddTickGroup(disorder ? dis.EncryptDisorder : dis.WriteLock, mainForm.rangeValue, disorder ? mainForm.DisOrderConfig : mainForm.WriteLockConfig);
        }

        protected override void SaveValues()
        {
            uint mask = mainForm.rangeValue >= 32 ? uint.MaxValue : (1u << mainForm.rangeValue) - 1;
            if (mainForm.Security_v2_Is_DisorderSupport())
                mainForm.DisOrderConfig = TickBits(checkBox_Groups);
            else
                mainForm.WriteLockConfig = mainForm.WriteLockConfig & ~mask | TickBits(checkBox_Groups);
        }
    }
}
