/*
 * Builds a settings window in code with three tab pages: key and mouse bindings with mouse
 * sensitivity, graphics options with an analytics choice, and a language picker. Every
 * translatable control is registered with its text id through Add, or AddRow for option lists, so
 * RefreshDlg can redraw all texts whenever the language changes. On start the defaults are shown,
 * and any saved name=value lines are then applied through SetValue. Save writes GetValue for each
 * ConfigId in enum order and then calls the glyph generator. A binding is changed in two steps:
 * OnMapMouseDown marks a button as waiting, then the next mouse press or key goes through Bind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ConfigTool
{
    /// <summary>
    /// The settings window: Input, Graphics and Language tabs. Settings are kept as name=value
    /// lines in settings.txt beside the program, and Save also writes the key glyphs to glyphs/.
    /// </summary>
    public class Form1 : Form
    {
        internal static readonly string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt");
        internal static readonly string GlyphFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "glyphs");

        /// <summary>
        /// Indexed by binding number, in step with DefaultKeys and m_ConfigMaps, so both arrays
        /// need at least NUM_INPUT_CONFIG_BUTTONS entries.
        /// </summary>
        private static readonly string[] ButtonLabels = { "Left Stick Up", "Left Stick Down", "Left Stick Left", "Left Stick Right",
            "Right Stick Up", "Right Stick Down", "Right Stick Left", "Right Stick Right", "D-Pad Up", "D-Pad Down", "D-Pad Left",
            "D-Pad Right", "A", "B", "X", "Y", "LB", "LT", "RB", "RT", "Select", "Start" };
        private static readonly Keys[] DefaultKeys = { Keys.W, Keys.S, Keys.A, Keys.D, Keys.Up, Keys.Down, Keys.Left, Keys.Right,
            Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.Space, Keys.LControlKey, Keys.LButton, Keys.RButton, Keys.Q, Keys.Z, Keys.E, Keys.C,
            Keys.Tab, Keys.Escape };
        /// <summary>
        /// Candidate resolutions; FillResolutions keeps only those that fit the chosen screen.
        /// </summary>
        private static readonly Size[] Resolutions = { new Size(1024, 768), new Size(1280, 720), new Size(1280, 1024), new Size(1366, 768),
            new Size(1600, 900), new Size(1920, 1080), new Size(2560, 1440), new Size(3840, 2160) };

        private Localisation m_Localisation;
        internal ConfigMap[] m_ConfigMaps = new ConfigMap[(int)INPUT_CONFIG_BUTTON.NUM_INPUT_CONFIG_BUTTONS];
        /// <summary>
        /// The binding waiting for its next key or mouse press, or null when none is waiting.
        /// </summary>
        private ConfigMap m_Waiting;
        /// <summary>
        /// Text id of each registered control, which RefreshDlg applies in the current language.
        /// </summary>
        private Dictionary<Control, LANGUAGE_ID> m_Texts = new Dictionary<Control, LANGUAGE_ID>();
        /// <summary>
        /// Option ids of each translated list; the stored setting is the position in this array.
        /// </summary>
        private Dictionary<ComboBox, LANGUAGE_ID[]> m_Options = new Dictionary<ComboBox, LANGUAGE_ID[]>();
        /// <summary>
        /// The resolutions now listed in m_Resolution, in the same order as its items.
        /// </summary>
        private List<Size> m_Resolutions = new List<Size>();
        private TrackBar m_Sensitivity = new TrackBar { Minimum = 1, Maximum = 20, Value = 10, Width = 300 };
        private ComboBox m_Adapter, m_Resolution, m_Antialiasing, m_VFXQuality, m_ShadowQuality;
        private CheckBox m_Windowed, m_Analytics;

        public Form1(LANGUAGE lang)
        {
            m_Localisation = new Localisation(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "localisation.csv")));
            m_Localisation.Language = lang;
            ClientSize = new Size(620, 560);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;

            // The bare name TabControl is used below for page indices, so the control type is
            // written out in full.
            var tabs = new System.Windows.Forms.TabControl { Location = new Point(8, 8), Size = new Size(604, 500) };
            // Pages are created in this order, so their positions must match the TabControl values
            // used to pick them.
            var pages = new[] { LANGUAGE_ID.LID_INPUT_TITLE, LANGUAGE_ID.LID_GFX_TITLE, LANGUAGE_ID.LID_LANG_TITLE }
                .Select(id => Add(new TabPage(), id, tabs)).ToArray();

            // Input: the 22 bindings in two columns, reset and mouse sensitivity.
            TabPage input = pages[(int)TabControl.Input];
            input.Controls.Add(Add(new Label { Location = new Point(10, 10), Size = new Size(570, 32) }, LANGUAGE_ID.LID_INPUT_INFO));
            for (int i = 0; i < m_ConfigMaps.Length; i++)
            {
                // Bindings 0 to 10 go in the left column and 11 to 21 in the right, 30 px apart;
                // for example, i = 13 gives x 300 and y 108.
                int x = 10 + (i / 11) * 290, y = 48 + (i % 11) * 30;
                input.Controls.Add(new Label { Text = ButtonLabels[i], Location = new Point(x, y + 4), Size = new Size(120, 20) });
                var button = new Button { Location = new Point(x + 125, y), Size = new Size(150, 26) };
                button.MouseDown += OnMapMouseDown;
                input.Controls.Add(button);
                m_ConfigMaps[i] = new ConfigMap(button, m_Localisation);
                m_ConfigMaps[i].Key = DefaultKeys[i];
            }
            var reset = Add(new Button { Location = new Point(10, 385), Size = new Size(200, 28) }, LANGUAGE_ID.LID_INPUT_RESET, input);
            // Defaults are restored by position, in the same way the constructor sets them.
            reset.Click += (s, e) => { for (int i = 0; i < m_ConfigMaps.Length; i++) m_ConfigMaps[i].Key = DefaultKeys[i]; };
            Add(new Label { Location = new Point(10, 428), Size = new Size(180, 20) }, LANGUAGE_ID.LID_INPUT_MOUSE_SENSITIVITY, input);
            m_Sensitivity.Location = new Point(195, 422);
            input.Controls.Add(m_Sensitivity);

            // Graphics: one row per Gfx setting, then the analytics choice.
            TabPage gfx = pages[(int)TabControl.Graphics];
            // The adapter list is screen device names, not translated text, so it is given no
            // option ids.
            m_Adapter = AddRow(gfx, 0, LANGUAGE_ID.LID_GFX_GRAPHICS_ADAPTER, null);
            m_Adapter.Items.AddRange(Screen.AllScreens.Select(s => (object)s.DeviceName).ToArray());
            // An index is selected before the handler is attached, because FillResolutions needs
            // m_Resolution, which does not exist until the next line.
            m_Adapter.SelectedIndex = 0;
            m_Adapter.SelectedIndexChanged += (s, e) => FillResolutions();
            m_Resolution = AddRow(gfx, 1, LANGUAGE_ID.LID_GFX_RESOLUTION, null);
            // This check box takes row 2 of the AddRow grid, at y 80.
            m_Windowed = Add(new CheckBox { Location = new Point(10, 80), Size = new Size(300, 24) }, LANGUAGE_ID.LID_GFX_WINDOWED, gfx);
            m_Antialiasing = AddRow(gfx, 3, LANGUAGE_ID.LID_GFX_ANTIALIASING, new[] { LANGUAGE_ID.LID_OPTION_OFF, LANGUAGE_ID.LID_OPTION_LOW, LANGUAGE_ID.LID_OPTION_MEDIUM, LANGUAGE_ID.LID_OPTION_HIGH });
            m_VFXQuality = AddRow(gfx, 4, LANGUAGE_ID.LID_GFX_VFX_QUALITY, new[] { LANGUAGE_ID.LID_OPTION_LOW, LANGUAGE_ID.LID_OPTION_MEDIUM, LANGUAGE_ID.LID_OPTION_HIGH });
            m_ShadowQuality = AddRow(gfx, 5, LANGUAGE_ID.LID_GFX_SHADOW_QUALITY, new[] { LANGUAGE_ID.LID_OPTION_OFF, LANGUAGE_ID.LID_OPTION_LOW, LANGUAGE_ID.LID_OPTION_MEDIUM, LANGUAGE_ID.LID_OPTION_HIGH });
            var analytics = Add(new GroupBox { Location = new Point(10, 210), Size = new Size(575, 150) }, LANGUAGE_ID.LID_ANALYTICS_TITLE, gfx);
            for (int i = 0; i < 3; i++)
                Add(new Label { Location = new Point(10, 22 + i * 26), Size = new Size(555, 24) }, LANGUAGE_ID.LID_ANALYTICS_1 + i, analytics);
            m_Analytics = Add(new CheckBox { Location = new Point(10, 105), Size = new Size(555, 24) }, LANGUAGE_ID.LID_ANALYTICS_OPTION, analytics);

            // Language: one choice per language; picking one redraws every text.
            TabPage language = pages[(int)TabControl.Language];
            for (LANGUAGE l = 0; l < LANGUAGE.NUM_LANGUAGES; l++)
            {
                // A for loop shares one variable across all iterations, so each lambda needs its
                // own copy to remember its language.
                LANGUAGE choice = l;
                var radio = Add(new RadioButton { Location = new Point(10, 10 + (int)l * 28), Size = new Size(300, 24), Checked = l == lang },
                    LANGUAGE_ID.LID_LANG_ENGLISH + (int)l, language);
                // CheckedChanged fires on the radio being unchecked as well, so only the newly
                // checked one switches language.
                radio.CheckedChanged += (s, e) => { if (radio.Checked) { m_Localisation.Language = choice; RefreshDlg(); } };
            }

            Controls.Add(tabs);
            Add(new Button { Location = new Point(192, 520), Size = new Size(130, 30) }, LANGUAGE_ID.LID_OPTION_SAVE, this).Click += (s, e) => Save();
            Add(new Button { Location = new Point(332, 520), Size = new Size(150, 30) }, LANGUAGE_ID.LID_OPTION_SAVE_QUIT, this).Click += (s, e) => { Save(); Close(); };
            Add(new Button { Location = new Point(492, 520), Size = new Size(120, 30) }, LANGUAGE_ID.LID_OPTION_CANCEL, this).Click += (s, e) => Close();

            // Lists are filled before the saved values are applied, because SetValue selects
            // entries by index or, for the resolution, by text.
            RefreshDlg();
            if (File.Exists(SettingsFile))
                foreach (string[] pair in File.ReadAllLines(SettingsFile).Select(line => line.Split('=')))
                    SetValue((ConfigId)Enum.Parse(typeof(ConfigId), pair[0]), pair[1]);
        }

        /// <summary>
        /// Registers the control's text id, adds it to parent when one is given, and returns it
        /// with its own type so calls can be chained.
        /// </summary>
        private T Add<T>(T control, LANGUAGE_ID id, Control parent = null) where T : Control
        {
            m_Texts[control] = id;
            if (parent != null) parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Rows are 33 px apart, with the label 4 px lower than its list; row 3, for example, puts
        /// the label at y 113 and the list at y 109.
        /// </summary>
        private ComboBox AddRow(TabPage page, int row, LANGUAGE_ID id, LANGUAGE_ID[] options)
        {
            Add(new Label { Location = new Point(10, 14 + row * 33), Size = new Size(200, 20) }, id, page);
            var box = new ComboBox { Location = new Point(215, 10 + row * 33), Size = new Size(300, 24), DropDownStyle = ComboBoxStyle.DropDownList };
            page.Controls.Add(box);
            if (options != null) m_Options[box] = options;
            return box;
        }

        /// <summary>
        /// Refills the list but keeps the selection by position, clamped to the new count; a list
        /// with nothing selected (-1) ends up on entry 0.
        /// </summary>
        private static void Fill(ComboBox box, IEnumerable<string> items)
        {
            int selected = box.SelectedIndex;
            box.Items.Clear();
            box.Items.AddRange(items.ToArray());
            box.SelectedIndex = Math.Max(0, Math.Min(selected, box.Items.Count - 1));
        }

        /// <summary>
        /// Items in m_Adapter follow Screen.AllScreens in order, so the selected index names the
        /// chosen screen.
        /// </summary>
        private Size Recommended { get { return Screen.AllScreens[m_Adapter.SelectedIndex].Bounds.Size; } }

        private static string SizeText(Size size) { return size.Width + "x" + size.Height; }

        private void FillResolutions()
        {
            Size rec = Recommended;
            // Union removes a duplicate size when the screen matches a preset, and the list is
            // ordered by pixel count. For example, a 1680x1050 screen gives 1024x768, 1280x720,
            // 1366x768, 1280x1024, 1600x900 and 1680x1050.
            m_Resolutions = Resolutions.Where(r => r.Width <= rec.Width && r.Height <= rec.Height).Union(new[] { rec })
                .OrderBy(r => r.Width * r.Height).ToList();
            string mark = " " + m_Localisation.GetString(LANGUAGE_ID.LID_GFX_RESOLUTION_RECOMMENDED);
            // On the first fill the screen's own size is preselected; after that the earlier
            // position is kept.
            int selected = m_Resolution.SelectedIndex < 0 ? m_Resolutions.IndexOf(rec) : m_Resolution.SelectedIndex;
            Fill(m_Resolution, m_Resolutions.Select(r => SizeText(r) + (r == rec ? mark : "")));
            // This overrides the clamp made in Fill with the chosen index, limited to the last
            // entry.
            m_Resolution.SelectedIndex = Math.Min(selected, m_Resolutions.Count - 1);
        }

        /// <summary>Redraws every text in the current language, the key buttons included.</summary>
        public void RefreshDlg()
        {
            Text = m_Localisation.GetString(LANGUAGE_ID.LID_TITLE);
            foreach (var text in m_Texts) text.Key.Text = m_Localisation.GetString(text.Value);
            // Translated lists are rebuilt in the new language while keeping their selected
            // positions.
            foreach (var options in m_Options) Fill(options.Key, options.Value.Select(m_Localisation.GetString));
            // The recommended marker is translated text, so the resolution list is rebuilt as
            // well.
            FillResolutions();
            foreach (ConfigMap map in m_ConfigMaps) map.RefreshDlg();
        }

        private string GetValue(ConfigId id)
        {
            switch (id)
            {
                // Key codes are stored in binding order, for example "87,83,..." for W and S.
                case ConfigId.InputMap: return string.Join(",", m_ConfigMaps.Select(m => (int)m.Key));
                case ConfigId.InputMouseSensitivity: return m_Sensitivity.Value.ToString();
                case ConfigId.GfxAdapter: return m_Adapter.SelectedIndex.ToString();
                // The resolution is stored as text such as "1920x1080" because the list, and so
                // the positions in it, depend on the screen.
                case ConfigId.GfxResolution: return SizeText(m_Resolutions[m_Resolution.SelectedIndex]);
                case ConfigId.GfxResolutionRecommended: return SizeText(Recommended);
                case ConfigId.GfxWindowed: return m_Windowed.Checked ? "1" : "0";
                case ConfigId.GfxAntialiasing: return m_Antialiasing.SelectedIndex.ToString();
                case ConfigId.GfxVFXQuality: return m_VFXQuality.SelectedIndex.ToString();
                case ConfigId.GfxShadowQuality: return m_ShadowQuality.SelectedIndex.ToString();
                // Any id not handled above, AnalyticsEnabled among them, gives the analytics box.
                default: return m_Analytics.Checked ? "1" : "0";
            }
        }

        private void SetValue(ConfigId id, string value)
        {
            switch (id)
            {
                case ConfigId.InputMap:
                    int[] keys = value.Split(',').Select(int.Parse).ToArray();
                    // Codes are applied by position, binding i taking the i-th number.
                    for (int i = 0; i < m_ConfigMaps.Length; i++) m_ConfigMaps[i].Key = (Keys)keys[i];
                    break;
                case ConfigId.InputMouseSensitivity: m_Sensitivity.Value = int.Parse(value); break;
                // The index is clamped to the last screen in case fewer screens are connected now.
                case ConfigId.GfxAdapter: m_Adapter.SelectedIndex = Math.Min(int.Parse(value), m_Adapter.Items.Count - 1); break;
                // A size that is not in the current list falls back to the first entry, because
                // FindIndex returns -1.
                case ConfigId.GfxResolution: m_Resolution.SelectedIndex = Math.Max(0, m_Resolutions.FindIndex(r => SizeText(r) == value)); break;
                case ConfigId.GfxResolutionRecommended: break; // always taken from the adapter
                case ConfigId.GfxWindowed: m_Windowed.Checked = value == "1"; break;
                case ConfigId.GfxAntialiasing: m_Antialiasing.SelectedIndex = int.Parse(value); break;
                case ConfigId.GfxVFXQuality: m_VFXQuality.SelectedIndex = int.Parse(value); break;
                case ConfigId.GfxShadowQuality: m_ShadowQuality.SelectedIndex = int.Parse(value); break;
                case ConfigId.AnalyticsEnabled: m_Analytics.Checked = value == "1"; break;
            }
        }

        internal void Save()
        {
            // Replaces the file with one name=value line per ConfigId, in enum order.
            File.WriteAllLines(SettingsFile, Enum.GetValues(typeof(ConfigId)).Cast<ConfigId>().Select(id => id + "=" + GetValue(id)));
            // Does nothing if the folder already exists.
            Directory.CreateDirectory(GlyphFolder);
            KeyboardButtonGlyphGenerator.Generate(GlyphFolder, m_ConfigMaps.Length, ref m_ConfigMaps);
        }

        // A click on a key button waits for the next key or mouse button, which it binds.
        private void OnMapMouseDown(object sender, MouseEventArgs e)
        {
            if (m_Waiting == null)
            {
                // The first press picks the binding whose button was clicked and highlights it
                // until a key or mouse button is bound.
                m_Waiting = m_ConfigMaps.First(m => m.Dlg == sender);
                m_Waiting.Dlg.BackColor = Color.Khaki;
                return;
            }
            // While a binding is waiting, a press on any key button binds the mouse button,
            // whichever button it lands on; buttons other than left and right become MButton.
            Bind(e.Button == MouseButtons.Left ? Keys.LButton : e.Button == MouseButtons.Right ? Keys.RButton : Keys.MButton);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (m_Waiting == null) return base.ProcessCmdKey(ref msg, keyData);
            // Modifier flags are masked off, so Ctrl+Q binds Q. Returning true stops the key from
            // acting, for example as Tab navigation.
            Bind(keyData & Keys.KeyCode);
            return true;
        }

        private void Bind(Keys key)
        {
            m_Waiting.Key = key;
            m_Waiting.Dlg.BackColor = SystemColors.Control;
            // Goes back to the themed look that was replaced by the highlight color.
            m_Waiting.Dlg.UseVisualStyleBackColor = true;
            m_Waiting = null;
        }
    }
}
