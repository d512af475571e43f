/*
 * Keeps the WPF application to a single running instance and, in the first instance only, loads
 * language strings and settings. The constructor claims a named mutex. A later instance instead
 * finds the running window by its title, posts that window the foreground message, brings it to
 * the front and shuts itself down. That later instance never builds the MUI or P4GData objects, so
 * those properties return null there.
 */
using System.Windows;
using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace Power4Gear
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application 
    {
    	private const string SingleInstanceMutexName = "BriveriaPower4GearMutex";
        private const string MUIFile = "P4GMultiLanguage.ini";
        /// <summary>
        /// Held as a field so the named mutex stays referenced for the whole life of the first
        /// instance.
        /// </summary>
        private Mutex singleInstMutex;
        private MUI.MUIString m_strMUI;
        private P4GSetting m_ACPISetting;
        
        public MUI.MUIString MUI
        {
            get { return m_strMUI; }
        }

        public P4GSetting P4GData
        {
            get { return m_ACPISetting; }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetUserDefaultUILanguage", SetLastError = true)]
        static extern int GetUserDefaultUILanguage();

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern IntPtr FindWindow([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string lpClassName,
	                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string lpWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int PostMessage(IntPtr hwnd, uint wMsg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetForegroundWindow", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool SetForegroundWindow([System.Runtime.InteropServices.InAttribute()] System.IntPtr hWnd);

        public App()
        {
            bool createdNew;
            // Create or open the single instance mutex
            singleInstMutex = new Mutex(true, SingleInstanceMutexName, out createdNew);          
            // createdNew is false when another process already created this name; in that case
            // this instance does not get ownership.
            if (!createdNew)
            {
                IntPtr hWndApp = FindWindow(null, "Power4Gear Hybrid");
                PostMessage(hWndApp, NotifyForeground, 0, 0);
                SetForegroundWindow(hWndApp);
                App.Current.Shutdown();
                return;
            }

            // Reached only by the first instance; the language ID is handed to MUIString together
            // with the ini file name.
            int currentUILanguage = GetUserDefaultUILanguage();
            m_strMUI = new MUI.MUIString(MUIFile, currentUILanguage);
            m_ACPISetting = new P4GSetting();
        }

        private DataTemp dataStore = new DataTemp();
        public DataTemp DataStore
		{
			get{return this.dataStore;}
		}
		
		/// <summary>
		/// A second instance posts this value to the running window; NotifyForegroundMsg exposes it
		/// so that window can match the message.
		/// </summary>
		private const int NotifyForeground = 0x0464;
        public int NotifyForegroundMsg {
        	get {return NotifyForeground;}
        }
    }
}
