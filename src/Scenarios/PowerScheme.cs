using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Power4Gear.Scenarios
{
  public class PowerScheme : UserControl, IComponentConnector
  {
    private SCHEME_PAGE currentPage;
    internal TextBlock TurnOffDisplayTxt;
    internal ComboBox TurnOffDisplayCombo;
    internal TextBlock SleepTxt;
    internal ComboBox SleepCombo;
    internal TextBlock BrightnessTxt;
    internal Slider BrightnessSlider;
    internal TextBlock BrightnessPercent;
    internal Image DimTheDisplayArrowImage;
    internal TextBlock DimTheDisplayTxt;
    internal ComboBox DimTheDisplayCombo;
    private bool _contentLoaded;

    public PowerScheme(SCHEME_PAGE schemePage)
    {
      InitializeComponent();
      currentPage = schemePage;

      DimTheDisplayTxt.Text = (Application.Current as App).MUI.GetString("IDS_TXTDIM");
      TurnOffDisplayTxt.Text = (Application.Current as App).MUI.GetString("IDS_TXTDISPLAY");
      SleepTxt.Text = (Application.Current as App).MUI.GetString("IDS_TXTS3");
      BrightnessTxt.Text = (Application.Current as App).MUI.GetString("IDS_TXTBRIGHTNESS");

      AddItemsToComboBox(DimTheDisplayCombo);
      AddItemsToComboBox(TurnOffDisplayCombo);
      AddItemsToComboBox(SleepCombo);

      if ((Environment.OSVersion.Version.Major != 6) || (Environment.OSVersion.Version.Minor != 3))
        return;

      DimTheDisplayTxt.Visibility = Visibility.Collapsed;
      DimTheDisplayCombo.Visibility = Visibility.Collapsed;
      DimTheDisplayArrowImage.Visibility = Visibility.Collapsed;
    }

    private void AddItemsToComboBox(ComboBox obj)
    {
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_1MINUTE"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_2MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_3MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_5MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_10MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_15MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_20MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_25MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_30MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_45MINUTES"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_1HOUR"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_2HOURS"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_3HOURS"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_4HOURS"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_5HOURS"));
      obj.Items.Add((Application.Current as App).MUI.GetString("IDS_NEVER"));
    }

    public void RefreshData(SCHEME_PAGE pageState)
    {
      if (pageState == SCHEME_PAGE.TURNONOFF)
        return;
      currentPage = pageState;
      P4GSetting p4gData = (Application.Current as App).P4GData;
      int displayDimTimeDc = p4gData.DisplayDimTimeDc;
      int displayDimTimeAc = p4gData.DisplayDimTimeAc;
      int displayOffTimeAc = p4gData.DisplayOffTimeAc;
      int displayOffTimeDc = p4gData.DisplayOffTimeDc;
      int sleepAfterAc = p4gData.SleepAfterAc;
      int sleepAfterDc = p4gData.SleepAfterDc;
      int displayBrightnessAc = p4gData.DisplayBrightnessAc;
      int displayBrightnessDc = p4gData.DisplayBrightnessDc;

      DimTheDisplayCombo.SelectedIndex = pageState == SCHEME_PAGE.ONBATTERY ? 
          ConvertSecondToIndex(displayDimTimeDc) : ConvertSecondToIndex(displayDimTimeAc);

      TurnOffDisplayCombo.SelectedIndex = pageState == SCHEME_PAGE.ONBATTERY ? 
          ConvertSecondToIndex(displayOffTimeDc) : ConvertSecondToIndex(displayOffTimeAc);

      SleepCombo.SelectedIndex = pageState == SCHEME_PAGE.ONBATTERY ? 
          ConvertSecondToIndex(sleepAfterDc) : ConvertSecondToIndex(sleepAfterAc);

      BrightnessSlider.Value = pageState == SCHEME_PAGE.ONBATTERY ? displayBrightnessDc : displayBrightnessAc;
      
      BrightnessPercent.Text = BrightnessSlider.Value.ToString() + "%";

      DataTemp dataStore = (Application.Current as App).DataStore;
      if (pageState == SCHEME_PAGE.PLUGGEDIN)
      {
        dataStore.DimTimeAC = displayDimTimeAc;
        dataStore.OffTimeAC = displayOffTimeAc;
        dataStore.SleepAfterAC = sleepAfterAc;
        dataStore.BrightnessAC = displayBrightnessAc;
        dataStore.PluggInModified = true;
      }
      else if (pageState == SCHEME_PAGE.ONBATTERY)
      {
        dataStore.DimTimeDC = displayDimTimeDc;
        dataStore.OffTimeDC = displayOffTimeDc;
        dataStore.SleepAfterDc = sleepAfterDc;
        dataStore.BrightnessDC = displayBrightnessDc;
        dataStore.OnBatteryModified = true;
      }
    }

    private int ConvertSecondToIndex(int secondNum)
    {
      switch (secondNum)
      {
        case 60:
          return 0;
        case 120:
          return 1;
        case 180:
          return 2;
        case 300:
          return 3;
        case 600:
          return 4;
        case 900:
          return 5;
        case 1200:
          return 6;
        case 1500:
          return 7;
        case 1800:
          return 8;
        case 2700:
          return 9;
        case 3600:
          return 10;
        case 7200:
          return 11;
        case 10800:
          return 12;
        case 14400:
          return 13;
        case 18000:
          return 14;
        default:
          return 15;
      }
    }

    private int ConvertIndexToSecond(int index)
    {
      switch (index)
      {
        case 0:
          return 60;
        case 1:
          return 120;
        case 2:
          return 180;
        case 3:
          return 300;
        case 4:
          return 600;
        case 5:
          return 900;
        case 6:
          return 1200;
        case 7:
          return 1500;
        case 8:
          return 1800;
        case 9:
          return 2700;
        case 10:
          return 3600;
        case 11:
          return 7200;
        case 12:
          return 10800;
        case 13:
          return 14400;
        case 14:
          return 18000;
        default:
          return 0;
      }
    }

    private void BrightnessSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      if (currentPage == SCHEME_PAGE.PLUGGEDIN)
        (Application.Current as App).DataStore.BrightnessAC = (int) e.NewValue;
      else if (currentPage == SCHEME_PAGE.ONBATTERY)
        (Application.Current as App).DataStore.BrightnessDC = (int) e.NewValue;
      BrightnessPercent.Text = e.NewValue.ToString() + "%";
    }

    private void DimTheDisplayCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      int seconds = ConvertIndexToSecond((sender as ComboBox).SelectedIndex);
      if (currentPage == SCHEME_PAGE.PLUGGEDIN)
        (Application.Current as App).DataStore.DimTimeAC = seconds;
      else if (currentPage == SCHEME_PAGE.ONBATTERY)
        (Application.Current as App).DataStore.DimTimeDC = seconds;
    }

    private void TurnOffDisplayCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      int seconds = ConvertIndexToSecond((sender as ComboBox).SelectedIndex);
      if (currentPage == SCHEME_PAGE.PLUGGEDIN)
        (Application.Current as App).DataStore.OffTimeAC = seconds;
      else if (currentPage == SCHEME_PAGE.ONBATTERY)
        (Application.Current as App).DataStore.OffTimeDC = seconds;
    }

    private void SleepCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      int seconds = ConvertIndexToSecond((sender as ComboBox).SelectedIndex);
      if (currentPage == SCHEME_PAGE.PLUGGEDIN)
        (Application.Current as App).DataStore.SleepAfterAC = seconds;
      else if (currentPage == SCHEME_PAGE.ONBATTERY)
        (Application.Current as App).DataStore.SleepAfterDc = seconds;
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (_contentLoaded)
        return;
      _contentLoaded = true;
      Application.LoadComponent(this, new Uri("/Power4Gear;component/scenarios/powerscheme.xaml", UriKind.Relative));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    void IComponentConnector.Connect(int connectionId, object target)
    {
      switch (connectionId)
      {
        case 1:
          TurnOffDisplayTxt = (TextBlock) target;
          break;
        case 2:
          TurnOffDisplayCombo = (ComboBox) target;
          TurnOffDisplayCombo.SelectionChanged += new SelectionChangedEventHandler(TurnOffDisplayCombo_SelectionChanged);
          break;
        case 3:
          SleepTxt = (TextBlock) target;
          break;
        case 4:
          SleepCombo = (ComboBox) target;
          SleepCombo.SelectionChanged += new SelectionChangedEventHandler(SleepCombo_SelectionChanged);
          break;
        case 5:
          BrightnessTxt = (TextBlock) target;
          break;
        case 6:
          BrightnessSlider = (Slider) target;
          BrightnessSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(BrightnessSlider_ValueChanged);
          break;
        case 7:
          BrightnessPercent = (TextBlock) target;
          break;
        case 8:
          DimTheDisplayArrowImage = (Image) target;
          break;
        case 9:
          DimTheDisplayTxt = (TextBlock) target;
          break;
        case 10:
          DimTheDisplayCombo = (ComboBox) target;
          DimTheDisplayCombo.SelectionChanged += new SelectionChangedEventHandler(DimTheDisplayCombo_SelectionChanged);
          break;
        default:
          _contentLoaded = true;
          break;
      }
    }
  }
}
