/*
 * Builds the main settings window. It localizes its controls through App's MUI strings, puts one
 * page in each tab and loads every page from App's shared P4GData. The mode radios switch
 * P4GData's mode and reload the two scheme pages, and Apply passes P4GData to App's DataStore. A
 * window hook lets a later start of the program bring this window to the front.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Power4Gear.Scenarios;

namespace Power4Gear
{
    /// <summary>
    /// Creates the pages, loads the stored settings into them and saves the changes.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly PowerScheme onBatteryPage;
        private readonly PowerScheme pluggedInPage;
        private readonly SwitchScheme switchPage;

        public MainWindow()
        {
            InitializeComponent();
            App app = Application.Current as App;
            // Arabic is the only language checked here; it mirrors the whole layout, and any other
            // language string gets left to right.
            if (app.MUI.LanguageString == "ARA")
                FlowDirection = FlowDirection.RightToLeft;
            else
                FlowDirection = FlowDirection.LeftToRight;

            // Read before anything else: the per-mode settings follow the last Mode access.
            if (app.P4GData.Mode == P4G_MODE.BATTERYSAVING)
                BatterySavingRadio.IsChecked = true;
            else
                HighPerformanceRadio.IsChecked = true;

            HighPerformanceRadio.Content = app.MUI.GetString("IDS_HIGHPERFORMANCE");
            BatterySavingRadio.Content = app.MUI.GetString("IDS_BATTERYSAVING");
            OnBatteryTab.Header = app.MUI.GetString("IDS_ONBATTERY");
            PluggedInTab.Header = app.MUI.GetString("IDS_PLUGGEDIN");
            SwitchTab.Header = app.MUI.GetString("IDS_TURNONOFF");
            InfoButton.Content = app.MUI.GetString("IDS_INFO");
            ApplyButton.Content = app.MUI.GetString("IDS_APPLY");

            onBatteryPage = new PowerScheme(SCHEME_PAGE.ONBATTERY);
            pluggedInPage = new PowerScheme(SCHEME_PAGE.PLUGGEDIN);
            switchPage = new SwitchScheme();
            OnBatteryTab.Content = onBatteryPage;
            PluggedInTab.Content = pluggedInPage;
            SwitchTab.Content = switchPage;

            // Pages are filled only once they sit in their tabs and once Mode has been read above,
            // so the scheme pages show the stored mode's values.
            onBatteryPage.RefreshData(SCHEME_PAGE.ONBATTERY);
            pluggedInPage.RefreshData(SCHEME_PAGE.PLUGGEDIN);
            switchPage.RefreshData();
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // The window handle exists only from SourceInitialized on, so the hook cannot be added
            // in the constructor.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        // A second start posts App's NotifyForegroundMsg to this window to bring it forward.
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (Application.Current as App).NotifyForegroundMsg)
            {
                if (WindowState == WindowState.Minimized)
                    WindowState = WindowState.Normal;
                Activate();
                handled = true;
            }
            // Any other message is left unhandled, and WPF processes it as usual.
            return IntPtr.Zero;
        }

        private void ModeRadio_Click(object sender, RoutedEventArgs e)
        {
            (Application.Current as App).P4GData.Mode = BatterySavingRadio.IsChecked.Value ?
                P4G_MODE.BATTERYSAVING : P4G_MODE.HIGHPERFOMANCE;
            // Mode is set first so that these reloads read the newly chosen mode's values; only
            // the two scheme pages are reloaded.
            onBatteryPage.RefreshData(SCHEME_PAGE.ONBATTERY);
            pluggedInPage.RefreshData(SCHEME_PAGE.PLUGGEDIN);
        }

        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            InfoDialog dialog = new InfoDialog();
            dialog.Owner = this;
            dialog.Show();
        }

        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {
            App app = Application.Current as App;
            // Save receives the shared P4GData, the same object the pages were loaded from.
            app.DataStore.Save(app.P4GData);
        }
    }
}
