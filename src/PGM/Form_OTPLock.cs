using System.Windows.Forms;

namespace PGM
{
    /// <summary>
    /// OTP lock blocks, one tick box per bit of OTPLockConfig: 32 blocks, or the given number.
    /// </summary>
    public class Form_OTPLock : Form_LockBase
    {
        private int blockCount = 32;
        private CheckBox[] checkBox_Blocks;

        public Form_OTPLock()
        {
            this.Name = "Form_OTPLock";
        }

        public Form_OTPLock(int blocks) : this()
        {
            blockCount = blocks;
        }

        protected override void ShowValues()
        {
            this.Text = dis.OTPLockArea;
            checkBox_Blocks = AddTickGroup(dis.OTPLock, blockCount, mainForm.OTPLockConfig);
        }

        protected override void SaveValues()
        {
            mainForm.OTPLockConfig = TickBits(checkBox_Blocks);
        }
    }
}
