/*
 * Binds one key to a WinForms button and keeps the button caption showing that key in readable,
 * localised text. Assigning Key first filters out the Windows keys and None; a key that passes is
 * stored and RefreshDlg rewrites the caption. GetKeyCodeString takes localised strings for a fixed
 * set of special keys and shortens digit names. For other keys it asks the active Windows keyboard
 * layout for the character through user32, then FormatKeyCodeString capitalises and spaces the
 * result. The Localisation passed in is read on every refresh, so its current Language decides the
 * text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ConfigTool
{
    public class ConfigMap
    {

        /// <summary>
        /// Holds Keys.None, the enum default, until a valid key is assigned.
        /// </summary>
        private Keys m_Key;
        private Button m_BtnDlg;
        private Localisation m_Localisation;

        public ConfigMap(Button BtnDlg, Localisation pLocalisation)
        {
            m_BtnDlg = BtnDlg;
            m_Localisation = pLocalisation;
        }

        public Button Dlg
        {
            get
            {
                return m_BtnDlg;
            }
            set
            {
                m_BtnDlg = value;
            }
        }

        public Keys Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                // A rejected key is ignored: the stored key and the caption stay as they were, and
                // no error is raised.
                if (ValidConfigKey(value))
                {
                    m_Key = value;
                    RefreshDlg();
                }

                
            }

        }


        //pinvoke to get keycode names
        [DllImport("user32.dll")]
        private static extern int GetKeyboardState(byte[] keystate);

       

        [DllImport("user32.dll")]
        private static extern uint GetKeyboardLayout(ushort idThread);

       
        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint uCode, uint uMapType);

       
        [DllImport("user32.dll")]
        private static extern int ToUnicodeEx(uint wVirtKey, uint wScanCode,
        byte[] lpKeyState,
        [Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszBuff,
        int cchBuff, uint wFlags, uint dwhkl);


        /// <summary>
        /// Returns the text the calling thread's keyboard layout gives for a key pressed with no
        /// modifier. The key-state array is freshly allocated and never filled, so Shift and Caps
        /// Lock have no effect. MapVirtualKey mode 0 turns the virtual key into a scan code, and
        /// GetKeyboardLayout(0) selects the current thread's layout. A key that produces no
        /// character yields an empty string.
        /// </summary>
        public static string VKCodeToUnicode(Keys VKCode)
        {
            var sbString = new StringBuilder();
            var vkKeyBuffer = new byte[256];

            uint scanCode = MapVirtualKey((uint)VKCode, 0);

            var activeKeyboardLayout = GetKeyboardLayout(0);
           
            
            ToUnicodeEx((uint)VKCode, scanCode, vkKeyBuffer, sbString, 5, 0, activeKeyboardLayout);

            return sbString.ToString();
        }

                

        /// <summary>
        /// Uses the layout character when it is printable and falls back to the enum name
        /// otherwise. For example, Keys.F5 produces no character, so the caption source becomes
        /// "F5".
        /// </summary>
        private string KeyToString(Keys KeyCode)
        {
            string KeyStr = VKCodeToUnicode(KeyCode);

            // Enter, Backspace, Space, Escape and Tab yield control or blank characters, so their
            // enum names are used instead.
            if (KeyStr.Length == 0 || KeyStr == "\r" || KeyStr == "\b" || KeyStr == " " || KeyStr == "\u001B" || KeyStr == "\t")
            {
                KeyStr = KeyCode.ToString();
            }
            return KeyStr;
        }

       


        /// <summary>
        /// Tests run in a fixed order: None, the arrows, the Alt keys, the mouse buttons, Escape,
        /// Space and left Control take localised strings. Digit and numpad keys take enum names,
        /// and any other key goes through the keyboard-layout lookup.
        /// </summary>
        private string GetKeyCodeString(Keys KeyCode)
        {
           string KeyCodeString;


            if (KeyCode == Keys.None)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_UNDEFINED);
            }
            else if (KeyCode == Keys.Left)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_LEFT);
            }
            else if (KeyCode == Keys.Right)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_RIGHT);
            }
            else if (KeyCode == Keys.Up)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_UP);
            }
            else if (KeyCode == Keys.Down)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_DOWN);
            }
            else if (KeyCode == Keys.LMenu)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_LEFT_ALT);
            }
            else if (KeyCode == Keys.RMenu)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_RIGHT_ALT);
            }
            else if (KeyCode == Keys.LButton)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_LMOUSEBUTTON);
            }
            else if (KeyCode == Keys.RButton)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_RMOUSEBUTTON);
            }
            else if (KeyCode == Keys.Escape)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_ESCAPE);
            }
            else if (KeyCode == Keys.Space)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_SPACE);
            }
            else if (KeyCode == Keys.LControlKey)
            {
                KeyCodeString = m_Localisation.GetString(LANGUAGE_ID.LID_OPTION_LCONTROLKEY);
            }

            // Number keys -> pretty up
            else if (KeyCode >= Keys.D0 && KeyCode <= Keys.D9)
            {
                // Keys.D7 prints as "D7"; dropping the first character leaves "7".
                KeyCodeString = KeyCode.ToString().Substring(1);
            }
            // Numpad num keys -> pretty up
            else if (KeyCode >= Keys.NumPad0 && KeyCode <= Keys.NumPad9)
            {
                // The name is kept whole, so "NumPad3" comes out of FormatKeyCodeString as "Num
                // Pad 3".
                KeyCodeString = KeyCode.ToString();
            }
            else
            {
                KeyCodeString = KeyToString(KeyCode);
            }

            // Localised strings pass through the same formatting, so a translation with capitals
            // inside a word gains spaces too.
            return FormatKeyCodeString(KeyCodeString);
            
        }

        /// <summary>
        /// Upper-cases the first character. It puts a space before each capital not already
        /// preceded by a space, and before each digit that follows a lower-case or other non-digit,
        /// non-capital, non-space character. For example, "LShiftKey" becomes "L Shift Key" and
        /// "F12" stays unchanged. The string needs at least one character, because reading index 0
        /// of an empty string throws.
        /// </summary>
        private string FormatKeyCodeString(string KeyCodeString)
        {
            // A character can be a capital or a digit but not both, so at most one space is added
            // per character after the first. The result therefore fits in twice the input length.
            StringBuilder strBuilder = new StringBuilder(KeyCodeString.Length * 2);
            if (char.IsLower(KeyCodeString[0]))
            {
                strBuilder.Append(char.ToUpper(KeyCodeString[0]));
            }
            else
            {
                strBuilder.Append(KeyCodeString[0]);
            }

            for (int i = 1; i < KeyCodeString.Length; i++)
            {
                if (char.IsUpper(KeyCodeString[i]) && KeyCodeString[i - 1] != ' ')
                {
                    strBuilder.Append(' ');
                }

                if (char.IsNumber(KeyCodeString[i]) && !char.IsNumber(KeyCodeString[i - 1]) && !char.IsUpper(KeyCodeString[i - 1]) && KeyCodeString[i - 1] != ' ')
                {
                    strBuilder.Append(' ');
                }
                strBuilder.Append(KeyCodeString[i]);
            }
            
            return strBuilder.ToString();
        }

        /// <summary>
        /// Only the two Windows keys and None are refused; every other value, mouse buttons
        /// included, is accepted.
        /// </summary>
        private bool ValidConfigKey(Keys val)
        {
            // Can't use these guys

            // Mono reports the Windows keys with no key code, as None.
            if (val == Keys.LWin || val == Keys.RWin || val == Keys.None)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Can be called on its own to redraw the caption, for example after the Localisation
        /// language changes. With no valid key assigned yet, the caption shows the localised
        /// undefined text.
        /// </summary>
        public void RefreshDlg()
        {
            m_BtnDlg.Text = GetKeyCodeString(m_Key);
        }

        
    }
}
