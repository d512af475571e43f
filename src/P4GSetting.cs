/*
 * Reads and writes power-profile settings in a per-user INI file under the local application data
 * folder. Every property goes straight to the file on each access, and the only values held in
 * memory are the two mode fields. Per-mode settings choose between the HIGHPERFORMANCE and
 * BATTERYSAVING sections from currentMode, and currentMode changes only when Mode is read or set.
 * The instant-on times likewise follow instantOnMode, which only the InstantOnMode property
 * updates. Callers must therefore touch Mode or InstantOnMode before the settings that depend on
 * them, or the enum defaults (high performance, instant on) apply.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Power4Gear
{
    /// <summary>
    /// Persisted as text: the Mode key holds the section name BATTERYSAVING or HIGHPERFORMANCE
    /// rather than the enum name.
    /// </summary>
    public enum P4G_MODE
    {
        HIGHPERFOMANCE,
        BATTERYSAVING
    }

    /// <summary>
    /// Persisted as the number 1 for INSTANTON and 2 for LONGSTANDBY in the InstantOn section.
    /// </summary>
    public enum INSTANTON_MODE
    {
        INSTANTON,
        LONGSTANDBY
    }

    public enum SCHEME_PAGE
    {
        ONBATTERY,
        PLUGGEDIN,
        TURNONOFF,
        NOPAGE
    }

    public enum SYSTEM_TABSTATE
    {
        SYSTEM_RUNNING,
        SYSTEM_SLEEP
    }

    public class P4GSetting 
    {
        private const int DEFAULT_STRING_LEN = 256;
        /// <summary>
        /// Appended directly to the LocalApplicationData path, so it must keep its leading
        /// backslash.
        /// </summary>
        private const String FILE_SUB_PATH = @"\BRIVERIA\P4G\P4GUI.ini";

        private const String P4GMODE_SECTION = "P4G";
        private const String HIGHPERFORMANCE_SECTION = "HIGHPERFORMANCE";
        private const String BATTERYSAVING_SECTION = "BATTERYSAVING";
        private const String GLOBAL_SECTION = "GLOBAL";
        private const String DEVICECONTROL_SECTION = "DeviceControl";
        private const String SCENARIOCONTROL_SECTION = "ScenarioControl";
        private const String INSTANTON_SECTION = "InstantOn";

        //p4gMode 
        private const String MODE_KEY = "Mode";
        private const String DISPLAYDIMTIMEDC_KEY = "DisplayDimTimeDc";
        private const String DISPLAYDIMTIMEAC_KEY = "DisplayDimTimeAc";
        private const String DISPLAYOFFTIMEDC_KEY = "DisplayOffTimeDc";
        private const String DISPLAYOFFTIMEAC_KEY = "DisplayOffTimeAc";
        private const String SLEEPAFTERDC_KEY = "SleepAfterDc";
        private const String SLEEPAFTERAC_KEY = "SleepAfterAc";
        private const String DISPLAYBRIGHTNESSDC_KEY = "DisplayBrightnessDc";
        private const String DISPLAYBRIGHTNESSAC_KEY = "DisplayBrightnessAc";

        //global
        private const String PRESENTATION_KEY = "Presentation";
        private const String HIDEDESKTOPICON_KEY = "HideDesktopIcon";

        //device control
        private const String SHOWDEVICE_KEY = "ShowDevice";
        private const String COUNT_KEY = "Count";
        private const String DEVICEPREFIX_KEY = "IDS_Device_";

        //scenario control
        private const String SUPPORTABLE_KEY = "SupportablePLCtrl";
        private const String SHOWONDESKTOP_KEY = "ShowScenarioTimeonDesktop";
        private const String INTERNETTIME_KEY = "ScenarioInternetTime";
        private const String MULTIMEDIATIME_KEY = "ScenarioMultimediaTime";
        private const String GAMETIME_KEY = "ScenarioGameTime";
        private const String OFFICETIME_KEY = "ScenarioOfficeTime";

        //instantOn 
        private const String MODE1TIME = "Mode1Time";
        private const String MODE2TIME = "Mode2Time";
       


       
        /// <summary>
        /// Boolean settings are written as these strings. Readers compare with case-sensitive
        /// Equals, so only exactly "on" reads as true.
        /// </summary>
        private const String ON_VALUE = "on";
        private const String OFF_VALUE = "off";

        private const String S4DISABLED = "S4Disabled";


        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileStringW
            (string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileIntW
            (string section, string key, int defaultValue, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern bool WritePrivateProfileStringW
            (string section, string key, string value, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern bool WritePrivateProfileStructW
            (string section, string key, IntPtr lpStruct, int size, string filePath);

        private String settingFilePath;
        /// <summary>
        /// Chooses the section for every per-mode property. It starts as HIGHPERFOMANCE and is
        /// refreshed only through Mode.
        /// </summary>
        private P4G_MODE currentMode;
        /// <summary>
        /// Chooses Mode1Time or Mode2Time for the instant-on time properties. It is refreshed only
        /// through InstantOnMode.
        /// </summary>
        private INSTANTON_MODE instantOnMode;

        /// <summary>
        /// The path is built once here and never checked for existence. Reads of a missing file
        /// give empty strings and zeros.
        /// </summary>
        public P4GSetting()
        {
           
            string localAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            settingFilePath = localAppDataPath + FILE_SUB_PATH;
        }
        
        /// <summary>
        /// Same growing-buffer read as the interface-text lookup: the Windows API returns size
        /// minus one on truncation, so the buffer doubles until the value fits. The ref builder is
        /// always replaced, and a missing key leaves it empty.
        /// </summary>
        protected void GetKeyString(String sectionName, String keyName, ref StringBuilder retString)
        {
            int len = DEFAULT_STRING_LEN;
            int charSize = 0;
            retString = new StringBuilder(len);
            charSize = GetPrivateProfileStringW(sectionName,keyName, "", retString, len, settingFilePath);
            while (charSize == (len-1))
            {
				len *= 2;
                retString = new StringBuilder(len);
                charSize = GetPrivateProfileStringW(sectionName, keyName, "", retString, len, settingFilePath);
            }   
        }

        /// <summary>
        /// A missing key, or a missing file, yields 0, the default passed to the API.
        /// </summary>
        protected int GetKeyInt(String sectionName, String keyName)
        {
            return GetPrivateProfileIntW(sectionName, keyName,0, settingFilePath);
        }

        /// <summary>
        /// Every write, including integers via ToString, stores plain text. The integer getters
        /// read it back through GetPrivateProfileIntW.
        /// </summary>
        protected void SetKeyString(String sectionName, String keyName, String value)
        {
            WritePrivateProfileStringW(sectionName, keyName, value, settingFilePath);
        }

        /// <summary>
        /// Read-only. A missing key or any text other than "on" gives false.
        /// </summary>
        public bool SupportablePLCtrl
        {
            get 
            {
                StringBuilder retString = null;
                GetKeyString(SCENARIOCONTROL_SECTION, SUPPORTABLE_KEY, ref retString);
                return retString.ToString().Equals(ON_VALUE);
            }
        }

        public bool ShowOnDesktop
        {
            get 
            {
                StringBuilder retString = null;
                GetKeyString(SCENARIOCONTROL_SECTION, SHOWONDESKTOP_KEY, ref retString);
                return retString.ToString().Equals(ON_VALUE);
            }
        }

        /// <summary>
        /// Any stored value other than exactly BATTERYSAVING, including an empty or missing one,
        /// maps to high performance. The getter also refreshes currentMode, which steers all
        /// per-mode properties.
        /// </summary>
        public P4G_MODE Mode
        {
            get
            {
                StringBuilder retString = null;
                GetKeyString(P4GMODE_SECTION, MODE_KEY, ref retString);

                String mode = retString.ToString();
                if (mode.Equals(BATTERYSAVING_SECTION))
                    currentMode = P4G_MODE.BATTERYSAVING;
                else
                    currentMode = P4G_MODE.HIGHPERFOMANCE;

                return currentMode;
            }

            set 
            {
                // Updated before writing, so the per-mode properties follow the new mode even if
                // the file write does not succeed.
                currentMode = value;

                if (value == P4G_MODE.BATTERYSAVING)
                    SetKeyString(P4GMODE_SECTION, MODE_KEY, BATTERYSAVING_SECTION);
                else
                    SetKeyString(P4GMODE_SECTION, MODE_KEY, HIGHPERFORMANCE_SECTION);

            }

        }

        

        /// <summary>
        /// The section comes from currentMode as last seen through Mode. After Mode =
        /// BATTERYSAVING, setting 120 writes DisplayDimTimeDc=120 under [BATTERYSAVING], while
        /// [HIGHPERFORMANCE] keeps its own value.
        /// </summary>
        public int DisplayDimTimeDc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, DISPLAYDIMTIMEDC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, DISPLAYDIMTIMEDC_KEY, value.ToString());
 
            }
        }

        /// <summary>
        /// AC counterpart of DisplayDimTimeDc, following the same currentMode section choice. No
        /// range is enforced on the value.
        /// </summary>
        public int DisplayDimTimeAc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, DISPLAYDIMTIMEAC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, DISPLAYDIMTIMEAC_KEY, value.ToString()); 
            }
        }

        /// <summary>
        /// Per-mode display-off time on DC, read as an integer with 0 for a missing key.
        /// </summary>
        public int DisplayOffTimeDc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, DISPLAYOFFTIMEDC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, DISPLAYOFFTIMEDC_KEY, value.ToString()); 
            }
        }

        /// <summary>
        /// Per-mode display-off time on AC. Setting it under one mode does not change the other
        /// mode's section.
        /// </summary>
        public int DisplayOffTimeAc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, DISPLAYOFFTIMEAC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, DISPLAYOFFTIMEAC_KEY, value.ToString()); 
            }
        }

        /// <summary>
        /// Per-mode sleep time on DC, stored as the integer's decimal text.
        /// </summary>
        public int SleepAfterDc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, SLEEPAFTERDC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, SLEEPAFTERDC_KEY, value.ToString()); 
            }
        }

        /// <summary>
        /// Per-mode sleep time on AC. Negative values are written as given, because nothing clamps
        /// them.
        /// </summary>
        public int SleepAfterAc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, SLEEPAFTERAC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, SLEEPAFTERAC_KEY, value.ToString()); 
            }
        }

        /// <summary>
        /// Brightness is kept per mode like the timeouts. Any integer is accepted and written
        /// unchanged.
        /// </summary>
        public int DisplayBrightnessDc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, DISPLAYBRIGHTNESSDC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, DISPLAYBRIGHTNESSDC_KEY, value.ToString()); 
            }
        }

        /// <summary>
        /// AC brightness for the section chosen by currentMode.
        /// </summary>
        public int DisplayBrightnessAc
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, DISPLAYBRIGHTNESSAC_KEY);
            }

            set 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                SetKeyString(selectSection, DISPLAYBRIGHTNESSAC_KEY, value.ToString()); 
            }
        }

        /// <summary>
        /// Global setting, independent of the current mode. The setter writes "off" for false, and
        /// the getter treats "off", empty and any other text alike as false.
        /// </summary>
        public bool Presentation
        {
            get 
            {
                StringBuilder retstring = null;
                GetKeyString(GLOBAL_SECTION, PRESENTATION_KEY, ref retstring);
                return retstring.ToString().Equals(ON_VALUE);
            }

            set 
            {
                String onOFF = value ? ON_VALUE : OFF_VALUE;
                SetKeyString(GLOBAL_SECTION, PRESENTATION_KEY, onOFF);
            }
        }
        
        /// <summary>
        /// Also global, with the same "on"/"off" encoding as Presentation.
        /// </summary>
        public bool HideDesktopIcon
        {
            get 
            {
                StringBuilder retstring = null;
                GetKeyString(GLOBAL_SECTION, HIDEDESKTOPICON_KEY, ref retstring);
                return retstring.ToString().Equals(ON_VALUE);
            }

            set 
            {
                String onOFF = value ? ON_VALUE : OFF_VALUE;
                SetKeyString(GLOBAL_SECTION, HIDEDESKTOPICON_KEY, onOFF);
            }
        }

        /// <summary>
        /// Read-only, and read from the current mode section rather than ScenarioControl, so its
        /// value depends on the last Mode access.
        /// </summary>
        public int InternetTime
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, INTERNETTIME_KEY);
            }
            
        }

        /// <summary>
        /// Read-only per-mode value, with 0 for a missing key.
        /// </summary>
        public int MultimediaTime
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, MULTIMEDIATIME_KEY);
            }
            
        }

        /// <summary>
        /// Read-only per-mode value, chosen through currentMode like the others.
        /// </summary>
        public int GameTime
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, GAMETIME_KEY);
            }
            
        }

        /// <summary>
        /// Read-only per-mode value, with 0 when absent.
        /// </summary>
        public int OfficeTime
        {
            get 
            {
                String selectSection = (currentMode == P4G_MODE.BATTERYSAVING) ? BATTERYSAVING_SECTION : HIGHPERFORMANCE_SECTION;
                return GetKeyInt(selectSection, OFFICETIME_KEY);
            }
            
        }
        

        
        /// <summary>
        /// Read-only device-control flag. True only for exactly "on".
        /// </summary>
        public bool ShowDevice
        {
            get 
            {
                StringBuilder retString = null;
                GetKeyString(DEVICECONTROL_SECTION, SHOWDEVICE_KEY, ref retString);
                return retString.ToString().Equals(ON_VALUE);
            }

        }
        
        /// <summary>
        /// Taken from the file as written. Nothing ties it to how many IDS_Device_ keys actually
        /// exist.
        /// </summary>
        public int Count
        {
            get 
            {
                return GetKeyInt(DEVICECONTROL_SECTION, COUNT_KEY);
            }
            
        }

        /// <summary>
        /// The key is the prefix plus the decimal index, so 3 gives IDS_Device_3. Any non-empty
        /// value, "off" included, counts as existing.
        /// </summary>
        public bool CheckDeviceExist(int devIndex)
        {
            String keyName = DEVICEPREFIX_KEY + devIndex.ToString();
            StringBuilder retString = null;
            GetKeyString(DEVICECONTROL_SECTION, keyName, ref retString);
            return (retString.Length > 0);
        }


        /// <summary>
        /// A missing device key reads as false, the same as "off".
        /// </summary>
        public bool GetDeviceState(int devIndex)
        {
            String keyName = DEVICEPREFIX_KEY + devIndex.ToString();
            StringBuilder retString = null;
            GetKeyString(DEVICECONTROL_SECTION, keyName, ref retString);
            return retString.ToString().Equals(ON_VALUE);
        }

        /// <summary>
        /// Writing creates the key when absent, so after this call CheckDeviceExist(devIndex)
        /// returns true.
        /// </summary>
        public void SetDeviceState(int devIndex, bool state)
        {
            String onoff = state ? ON_VALUE : OFF_VALUE;
            String keyName = DEVICEPREFIX_KEY + devIndex.ToString();
            
            SetKeyString(DEVICECONTROL_SECTION, keyName, onoff);

        }
       

        /// <summary>
        /// Only a stored 1 means instant on. A 2, a missing key (read as 0) or any other number
        /// gives long standby. The getter also refreshes instantOnMode for the time properties.
        /// </summary>
        public INSTANTON_MODE InstantOnMode
        {
            get 
            {
                int instantmode = GetKeyInt(INSTANTON_SECTION, MODE_KEY);
                instantOnMode = (instantmode == 1) ? INSTANTON_MODE.INSTANTON : INSTANTON_MODE.LONGSTANDBY;

                return instantOnMode;
            }

            set 
            {
                instantOnMode = value;
                // Written as "1" or "2", matching the getter's test for 1.
                SetKeyString(INSTANTON_SECTION, MODE_KEY, (instantOnMode == INSTANTON_MODE.INSTANTON) ? "1" : "2");
            }

        }

        /// <summary>
        /// The time string is split on '_', so "2_13_45" gives day 2, hour 13 and minute 45. An
        /// empty or underscore-free value gives one part and returns 0. A non-numeric part makes
        /// Int32.Parse throw FormatException.
        /// </summary>
        public int InstantOn_Day
        {
            get 
            {
                // Chooses between the Mode1Time and Mode2Time keys (within the InstantOn section)
                // from instantOnMode. That field is still INSTANTON until InstantOnMode has been
                // read or set.
                String selectKey = (instantOnMode == INSTANTON_MODE.INSTANTON) ? MODE1TIME : MODE2TIME;
                StringBuilder retString = null;
                GetKeyString(INSTANTON_SECTION, selectKey, ref retString);
                
                String[] timeParts = retString.ToString().Split('_');
                if (timeParts.Length >= 2)
                    return Int32.Parse(timeParts[0]);
                else 
                    return 0;
            }
           
        }

        /// <summary>
        /// Second underscore-separated field of the same key: "1_8" gives hour 8, while "1" alone
        /// gives 0.
        /// </summary>
        public int InstantOn_Hour
        {
            get 
            {
                String selectKey = (instantOnMode == INSTANTON_MODE.INSTANTON) ? MODE1TIME : MODE2TIME;
                StringBuilder retString = null;
                GetKeyString(INSTANTON_SECTION, selectKey, ref retString);

                String[] timeParts = retString.ToString().Split('_');
                if (timeParts.Length >= 2)
                    return Int32.Parse(timeParts[1]);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Needs three fields. "1_8" returns 0 here even though Day and Hour read 1 and 8.
        /// </summary>
        public int InstantOn_Minute
        {
            get 
            {
                String selectKey = (instantOnMode == INSTANTON_MODE.INSTANTON) ? MODE1TIME : MODE2TIME;
                StringBuilder retString = null;
                GetKeyString(INSTANTON_SECTION, selectKey, ref retString);

                String[] timeParts = retString.ToString().Split('_');
                if (timeParts.Length >= 3)
                    return Int32.Parse(timeParts[2]);
                else
                    return 0;
            }
        }

        
        /// <summary>
        /// Read from the InstantOn section regardless of instantOnMode. A missing key gives 0.
        /// </summary>
        public int InstantOn_S4Disabled
        {
            get 
            {
                return GetKeyInt(INSTANTON_SECTION, S4DISABLED);
            }
        }
        
    }

}
