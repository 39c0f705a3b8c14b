/*
 * Holds UI strings parsed once from CSV text and returns the entry for a LANGUAGE_ID in the
 * selected language. GetString offsets both the row and the column by one, which skips the first
 * row and column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

namespace ConfigTool
{
    public class Localisation
    {
        private LANGUAGE m_Language;
        

        private List<string[]> m_LanguageStrings;
        
        public Localisation(string csvLang)
        {
            m_LanguageStrings = ParseCSV(csvLang);

        }

       

        private List<string[]> ParseCSV(string csvLang)
        {
            List<string[]> lines = new List<string[]>();

            try
            {
                string[] SplitLanguage = csvLang.Split('\n');
                foreach (string line in SplitLanguage)
                {
                    // Every comma splits a cell, even inside quotes; surrounding quotes are
                    // stripped from each piece only afterwards.
                    string[] strLine = line.Trim().Split(',');
                    for (var i=0; i< strLine.Length;i++ )
                    {
                        strLine[i] = strLine[i].Trim().TrimStart('"').TrimEnd('"');
                    }
                    lines.Add(strLine);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
            
            
           

            return lines;
        }

        public LANGUAGE Language
        {
            get
            {
                return m_Language;
            }
            set
            {
                m_Language = value;
            }

        }

        public string GetString(LANGUAGE_ID id)
        {
            // Example: LID_TITLE (0) with LANG_FRENCH (1) reads row 1, column 2.
            return m_LanguageStrings[(int)id+1][(int)m_Language + 1];
        }
        
    }
}
