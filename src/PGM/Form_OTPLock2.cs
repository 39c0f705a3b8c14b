using System.Windows.Forms;

namespace PGM
{
    /// <summary>
    /// OTP lock of the M020 family: the 32 OTP blocks (OTPLockConfig) and the 16 lock bits of
    /// the second word (OTPLockConfig050).
    /// </summary>
    public class Form_OTPLock2 : Form_LockBase
    {
        private CheckBox[] checkBox_Blocks;
        private CheckBox[] checkBox_Blocks050;

        public Form_OTPLock2()
        {
            this.Name = "Form_OTPLock2";
        }

        protected override void ShowValues()
        {
            this.Text = dis.OTPLockArea;
            checkBox_Blocks = AddTickGroup(dis.OTPLock, 32, mainForm.OTPLockConfig);
            checkBox_Blocks050 = AddTickGroup(dis.OTPLock + " 2", 16, mainForm.OTPLockConfig050);
        }

        protected override void SaveValues()
        {
            mainForm.OTPLockConfig = TickBits(checkBox_Blocks);
            mainForm.OTPLockConfig050 = TickBits(checkBox_Blocks050);
        }
    }
}
