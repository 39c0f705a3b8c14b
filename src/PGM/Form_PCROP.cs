using System.Windows.Forms;

namespace PGM
{
    /// <summary>
    /// PCROP of the L050 family: 16 protected areas, the bits of PCROPConfig050.
    /// </summary>
    public class Form_PCROP : Form_LockBase
    {
        private CheckBox[] checkBox_Areas;

        public Form_PCROP()
        {
            this.Name = "Form_PCROP";
        }

        protected override void ShowValues()
        {
            this.Text = dis.PCROP;
            checkBox_Areas = AddTickGroup(dis.PCROP, 16, mainForm.PCROPConfig050);
        }

        protected override void SaveValues()
        {
            mainForm.PCROPConfig050 = TickBits(checkBox_Areas);
        }
    }
}
