using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Power4Gear
{
  //此对话框类用于显示当前程序的简介和功能表
  public class InfoDialog : Window,IComponentConnector
  {
    internal Canvas InfoCanvas;
    internal TextBlock InfoTitle;
    internal TextBlock InfoIntroduce;
    internal TextBlock InfoTip1;
    internal TextBlock InfoTip2;
    internal TextBlock NoteLabel;
    internal TextBlock InfoNote1;
    internal TextBlock InfoNote2;
    internal TextBlock InfoNote3;
    private bool _contentLoaded;

    public InfoDialog()
    {
      InitializeComponent();
      if ((Application.Current as App).MUI.LanguageString == "ARA")
        FlowDirection = FlowDirection.RightToLeft;
      else
        FlowDirection = FlowDirection.LeftToRight;

      InfoTitle.Text = (Application.Current as App).MUI.GetString("IDS_INFODLGTITLE");
      InfoIntroduce.Text = (Application.Current as App).MUI.GetString("IDS_INFODLGINTRODUCE");
      InfoTip1.Text = (Application.Current as App).MUI.GetString("IDS_INFOTIP1");
      InfoTip2.Text = (Application.Current as App).MUI.GetString("IDS_INFOTIP2");
      NoteLabel.Text = (Application.Current as App).MUI.GetString("IDS_NOTE");
      InfoNote1.Text = (Application.Current as App).MUI.GetString("IDS_INFONOTE1");
      InfoNote2.Text = (Application.Current as App).MUI.GetString("IDS_INFONOTE2");
      InfoNote3.Text = (Application.Current as App).MUI.GetString("IDS_INFONOTE3");
    }

    private void InfoDlg_Deactivated(object sender, EventArgs e)
    {
      Storyboard target = (Storyboard) FindResource("FadeOut");
      target.Completed += new EventHandler(fadeOutCompleted);
      BeginStoryboard(target);
    }

    private void InfoDlg_MouseUp(object sender, MouseButtonEventArgs e)
    {
      if (Owner == null)
        InfoDlg_Deactivated(sender, e);
      else
        Owner.Activate();
    }

    private void fadeOutCompleted(object sender, EventArgs e)
    {
      Close();
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
      if (_contentLoaded)
        return;
      _contentLoaded = true;
      Application.LoadComponent(this, new Uri("/Power4Gear;component/infodialog.xaml",UriKind.Relative));
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
      switch (connectionId)
      {
        case 1:
          (target as InfoDialog).Deactivated += new EventHandler(InfoDlg_Deactivated);
          (target as InfoDialog).MouseUp += new MouseButtonEventHandler(InfoDlg_MouseUp);
          break;
        case 2:
          InfoCanvas = (Canvas) target;
          break;
        case 3:
          InfoTitle = (TextBlock) target;
          break;
        case 4:
          InfoIntroduce = (TextBlock) target;
          break;
        case 5:
          InfoTip1 = (TextBlock) target;
          break;
        case 6:
          InfoTip2 = (TextBlock) target;
          break;
        case 7:
          NoteLabel = (TextBlock) target;
          break;
        case 8:
          InfoNote1 = (TextBlock) target;
          break;
        case 9:
          InfoNote2 = (TextBlock) target;
          break;
        case 10:
          InfoNote3 = (TextBlock) target;
          break;
        default:
          _contentLoaded = true;
          break;
      }
    }
  }
}
