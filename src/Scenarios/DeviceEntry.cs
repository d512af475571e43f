using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Power4Gear.Scenarios
{
  public class DeviceEntry : UserControl, IComponentConnector
  {
    private const string DEVICEPREFIX_KEY = "IDS_Device_";
    private readonly string onStr;
    private readonly string offStr;
    private int deviceIndex;
    internal TextBlock DeviceName;
    internal TextBlock DeviceState;
    internal ToggleButton DeviceToggle;
    private bool _contentLoaded;

    public DeviceEntry(int devIndex)
    {
      onStr = ((App) Application.Current).MUI.GetString("IDS_ON");
      offStr = ((App) Application.Current).MUI.GetString("IDS_OFF");
      InitializeComponent();
      deviceIndex = devIndex;
      DeviceName.Text = ((App) Application.Current).MUI.GetString(DEVICEPREFIX_KEY + deviceIndex.ToString());
    }

    public void RefreshData()
    {
      bool deviceState = ((App) Application.Current).P4GData.GetDeviceState(deviceIndex);
      DeviceState.Text = deviceState ? onStr : offStr;
      DeviceToggle.IsChecked = deviceState;

      DataTemp dataStore = ((App) Application.Current).DataStore;
      dataStore.StoreDeviceState(deviceIndex, deviceState);
    }

    private void DeviceToggle_Checked(object sender, RoutedEventArgs e)
    {
      ((App) Application.Current).DataStore.StoreDeviceState(deviceIndex, true);
      DeviceState.Text = onStr;
    }

    private void DeviceToggle_Unchecked(object sender, RoutedEventArgs e)
    {
      ((App) Application.Current).DataStore.StoreDeviceState(deviceIndex, false);
      DeviceState.Text = offStr;
    }

    public int DeviceIndex
    {
      get { return deviceIndex; }
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (_contentLoaded)
        return;
      _contentLoaded = true;
      Application.LoadComponent(this, new Uri("/Power4Gear;component/scenarios/deviceentry.xaml", UriKind.Relative));
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    void IComponentConnector.Connect(int connectionId, object target)
    {
      switch (connectionId)
      {
        case 1:
          DeviceName = (TextBlock) target;
          break;
        case 2:
          DeviceState = (TextBlock) target;
          break;
        case 3:
          DeviceToggle = (ToggleButton) target;
          DeviceToggle.Checked += new RoutedEventHandler(DeviceToggle_Checked);
          DeviceToggle.Unchecked += new RoutedEventHandler(DeviceToggle_Unchecked);
          break;
        default:
          _contentLoaded = true;
          break;
      }
    }
  }
}
