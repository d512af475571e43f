/*
 * Looks up interface text in an INI file that sits beside the executable. The constructor maps a
 * numeric language ID to a section name through the Language section. GetString then reads keys
 * from that section and falls back to the ENG section when a value comes back empty.
 */
using System;
using System.Text;
using System.Runtime.InteropServices; 
using System.Windows.Forms;

namespace MUI
{
    public class MUIString
    {
        private const int DEFAULT_STRING_LEN = 256;
        private const String MAIN_SECTION_NAME = "Language";

       
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileStringW
            (string section, string key, string def, StringBuilder retVal, int size, string filePath);

       private String FilePath;
        public string LanguageString;

        private MUIString() { }

        /// <summary>
        /// The file path is the executable's folder plus file. The ID is written in uppercase hex
        /// with a 0x prefix, so 2052 becomes the key "0x804".
        /// </summary>
        public MUIString(String file, int languageID)
        {
            FilePath = Application.ExecutablePath;
            // remove 'XXX.exe'
   
            // the file lies in the executable's folder
            FilePath = FilePath.Substring(0, FilePath.LastIndexOf("\\")) + @"\" + file;
            
            //convert id (dec) to hex string
            String TargetString = String.Format("{0:X}", languageID);
            TargetString = String.Format("0x{0}", TargetString);

            StringBuilder InnerString = null;
            GetKeyValue(MAIN_SECTION_NAME, TargetString, ref InnerString);
            LanguageString = InnerString.ToString();

            // An ID with no entry in the Language section leaves the section name as ENG.
            if (LanguageString == "")
                LanguageString = "ENG";
        }
       
        public String GetString(String stringID)
        {
            StringBuilder RetString = null;
            GetKeyValue(LanguageString, stringID, ref RetString);
            

            String result = RetString.ToString();
            if (result == "")
            {
                GetKeyValue("ENG", stringID, ref RetString);
                result = RetString.ToString();
            }
            return result;
        }

        /// <summary>
        /// Replaces whatever retString held, so callers pass null. A missing key gives an empty
        /// builder.
        /// </summary>
        protected void GetKeyValue(String sectionName, String keyName, ref StringBuilder retString)
        {
            int len = DEFAULT_STRING_LEN;
            int charSize = 0;
            retString = new StringBuilder(len);

            charSize = GetPrivateProfileStringW(sectionName, keyName, "", retString, len, FilePath);
            // The API returns len - 1 when it cut the value short, so the buffer doubles (256,
            // 512, 1024) until the count comes back smaller.
            while (charSize == (len-1))
            {
				len *= 2;
                retString = new StringBuilder(len);
                charSize = GetPrivateProfileStringW(sectionName, keyName, "", retString, len, FilePath);
            }   
        } 
    }

} 
