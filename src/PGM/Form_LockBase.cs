/*
 * Provides a shared dialog frame for Form_Main's lock and option settings: groups stacked in a
 * top-down panel, with OK and Cancel in the bottom-right corner. Subclasses add their groups with
 * AddGroup or AddTickGroup, then fill them in ShowValues, which GetForm calls once mainForm is
 * set. On load the window height is fitted to the groups. OK calls SaveValues and then closes,
 * while Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PGM
{
    /// <summary>
    /// Base of the lock and option dialogs: a column of groups above OK and Cancel. GetForm
    /// remembers Form_Main and shows its current values; OK writes the dialog's values back into
    /// Form_Main's fields and closes.
    /// </summary>
    public class Form_LockBase : Form
    {
        /// <summary>
        /// Null until GetForm is called, and ShowValues and SaveValues rely on it.
        /// </summary>
        protected Form_Main mainForm;
        protected NS_Config.DisplayText dis = new NS_Config.DisplayText();
        protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Groups;
        protected System.Windows.Forms.Button button_OK;
        protected System.Windows.Forms.Button button_Cancel;

        public Form_LockBase()
        {
            // Texts are loaded before the controls are built, because button_OK takes dis.OK,
            // falling back to "OK" when it is null.
            new NS_Config.XMLProcess().GetText(ref dis);
            InitializeComponent();
        }

        public void GetForm(Form_Main form)
        {
            mainForm = form;
            ShowValues();
        }

        /// <summary>
        /// Sets the controls from mainForm's fields.
        /// </summary>
        protected virtual void ShowValues() { }

        /// <summary>
        /// Writes the controls into mainForm's fields.
        /// </summary>
        protected virtual void SaveValues() { }

        private void InitializeComponent()
        {
            this.flowLayoutPanel_Groups = new System.Windows.Forms.FlowLayoutPanel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.flowLayoutPanel_Groups.AutoSize = true;
            this.flowLayoutPanel_Groups.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel_Groups.Location = new System.Drawing.Point(6, 6);
            this.flowLayoutPanel_Groups.Name = "flowLayoutPanel_Groups";

            this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = dis.OK ?? "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);

            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);

            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 200);
            this.Controls.Add(this.flowLayoutPanel_Groups);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Form_LockBase_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds a group of tick boxes numbered 0..count-1, box i ticked where bit i of value is set.
        /// </summary>
        protected CheckBox[] AddTickGroup(string title, int count, uint value)
        {
            FlowLayoutPanel ticks = new FlowLayoutPanel();
            ticks.Dock = DockStyle.Fill;
            CheckBox[] boxes = new CheckBox[count];
            for (int i = 0; i < count; i++)
            {
                boxes[i] = new CheckBox();
                boxes[i].Name = "checkBox_" + i;
                boxes[i].Size = new Size(40, 20);
                boxes[i].Text = i.ToString();
                boxes[i].Checked = (value >> i & 1) != 0;
                ticks.Controls.Add(boxes[i]);
            }
            // Allows one 26 px row per 8 boxes plus 24 px for the title; for example, 12 boxes
            // give (19 / 8) × 26 + 24 = 76 px.
            AddGroup(title, ticks, (count + 7) / 8 * 26 + 24);
            return boxes;
        }

        protected void AddGroup(string title, Control content, int height)
        {
            GroupBox group = new GroupBox();
            group.Text = title;
            group.Size = new Size(400, height);
            group.Controls.Add(content);
            flowLayoutPanel_Groups.Controls.Add(group);
        }

        /// <summary>
        /// The ticked boxes as bits: box i gives bit i.
        /// </summary>
        protected static uint TickBits(CheckBox[] boxes)
        {
            uint bits = 0;
            for (int i = 0; i < boxes.Length; i++)
            {
                if (boxes[i].Checked) bits |= 1u << i;
            }
            return bits;
        }

        private void Form_LockBase_Load(object sender, EventArgs e)
        {
            // Load runs after the groups have been added, so the height follows the bottom of the
            // group panel, with room for the buttons.
            ClientSize = new Size(420, flowLayoutPanel_Groups.Bottom + 40);
            button_OK.Location = new Point(ClientSize.Width - 170, ClientSize.Height - 32);
            button_Cancel.Location = new Point(ClientSize.Width - 88, ClientSize.Height - 32);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Values are written back before closing, so Form_Main has them when the dialog
            // returns.
            SaveValues();
            Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
