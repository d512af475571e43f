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
  public class SwitchScheme : UserControl, IComponentConnector
  {
    internal TextBlock HideIconsTxt;
    internal ToggleButton HideIconToggle;
    internal TextBlock HideIconState;
    internal Image DeviceArrow;
    internal TextBlock DeviceManageTxt;
    internal Image DeviceBg;
    internal ScrollViewer DeviceScroll;
    internal StackPanel DeviceStack;
    internal TextBlock PresentationTxt;
    internal ToggleButton PresentationToggle;
    internal TextBlock PresentationState;
    private bool _contentLoaded;
    private readonly string onStr;
    private readonly string offStr;

    public SwitchScheme()
    {
      onStr = (Application.Current as App).MUI.GetString("IDS_ON");
      offStr = (Application.Current as App).MUI.GetString("IDS_OFF");
      InitializeComponent();
      HideIconsTxt.Text = (Application.Current as App).MUI.GetString("IDS_ICON");
      DeviceManageTxt.Text = (Application.Current as App).MUI.GetString("IDS_DEVPWRMNGMNT");
      PresentationTxt.Text = (Application.Current as App).MUI.GetString("IDS_PRESENTATION");
      AppendDeviceEntries();
    }

    public void AppendDeviceEntries()
    {
      P4GSetting p4gData = (Application.Current as App).P4GData;
      int count = p4gData.Count;
      for (int index = 0; index < count; ++index)
      {
        if (p4gData.CheckDeviceExist(index))
        {
          DeviceEntry deviceEntry = new DeviceEntry(index);
          DeviceStack.Children.Add(deviceEntry);
        }
      }
    }

    public void RefreshData()
    {
      P4GSetting p4gData = (Application.Current as App).P4GData;

      HideIconToggle.IsChecked = p4gData.HideDesktopIcon;
      HideIconState.Text = HideIconToggle.IsChecked.Value ? onStr : offStr;

      PresentationToggle.IsChecked = p4gData.Presentation;
      PresentationState.Text = PresentationToggle.IsChecked.Value ? onStr : offStr;

      DataTemp dataStore = (Application.Current as App).DataStore;
      dataStore.HideIcons = HideIconToggle.IsChecked.Value;
      dataStore.PresentationMode = PresentationToggle.IsChecked.Value;

      if (p4gData.ShowDevice)
      {
        DeviceArrow.Visibility = Visibility.Visible;
        DeviceManageTxt.Visibility = Visibility.Visible;
        DeviceBg.Visibility = Visibility.Visible;
        DeviceScroll.Visibility = Visibility.Visible;
        foreach (UIElement child in DeviceStack.Children)
          (child as DeviceEntry).RefreshData();
      }
      else
      {
        DeviceArrow.Visibility = Visibility.Collapsed;
        DeviceManageTxt.Visibility = Visibility.Collapsed;
        DeviceBg.Visibility = Visibility.Collapsed;
        DeviceScroll.Visibility = Visibility.Collapsed;
      }

      dataStore.TurnOnOffModified = true;
    }

    private void PresentationToggle_Checked(object sender, RoutedEventArgs e)
    {
      (Application.Current as App).DataStore.PresentationMode = true;
      PresentationState.Text = onStr;
    }

    private void PresentationToggle_Unchecked(object sender, RoutedEventArgs e)
    {
      (Application.Current as App).DataStore.PresentationMode = false;
      PresentationState.Text = offStr;
    }

    private void HideIconToggle_Checked(object sender, RoutedEventArgs e)
    {
      (Application.Current as App).DataStore.HideIcons = true;
      HideIconState.Text = onStr;
    }

    private void HideIconToggle_Unchecked(object sender, RoutedEventArgs e)
    {
      (Application.Current as App).DataStore.HideIcons = false;
      HideIconState.Text = offStr;
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (_contentLoaded)
        return;
      _contentLoaded = true;
      Application.LoadComponent(this, new Uri("/Power4Gear;component/scenarios/switchscheme.xaml", UriKind.Relative));
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
      switch (connectionId)
      {
        case 1:
          HideIconsTxt = (TextBlock) target;
          break;
        case 2:
          HideIconToggle = (ToggleButton) target;
          HideIconToggle.Checked += new RoutedEventHandler(HideIconToggle_Checked);
          HideIconToggle.Unchecked += new RoutedEventHandler(HideIconToggle_Unchecked);
          break;
        case 3:
          HideIconState = (TextBlock) target;
          break;
        case 4:
          DeviceArrow = (Image) target;
          break;
        case 5:
          DeviceManageTxt = (TextBlock) target;
          break;
        case 6:
          DeviceBg = (Image) target;
          break;
        case 7:
          DeviceScroll = (ScrollViewer) target;
          break;
        case 8:
          DeviceStack = (StackPanel) target;
          break;
        case 9:
          PresentationTxt = (TextBlock) target;
          break;
        case 10:
          PresentationToggle = (ToggleButton) target;
          PresentationToggle.Checked += new RoutedEventHandler(PresentationToggle_Checked);
          PresentationToggle.Unchecked += new RoutedEventHandler(PresentationToggle_Unchecked);
          break;
        case 11:
          PresentationState = (TextBlock) target;
          break;
        default:
          _contentLoaded = true;
          break;
      }
    }
  }
}
