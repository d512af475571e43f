/*
 * Checks P4GSetting against a settings file written fresh for each test. Each new P4GSetting reads
 * that file, so a value one instance sets shows up in the next. Per-mode values come from the
 * [BATTERYSAVING] or [HIGHPERFORMANCE] section, and the tests pin down when reading Mode switches
 * between them. They also cover which text counts as on and what a missing file or key gives.
 */
using System.IO;
using Xunit;

namespace Power4Gear.Tests
{
    public class P4GSettingTests : SettingsFileTest
    {
        [Fact]
        public void PerModeValuesFollowTheLastModeAccess()
        {
            P4GSetting setting = new P4GSetting();
            setting.Mode = P4G_MODE.BATTERYSAVING;
            setting.DisplayDimTimeDc = 120;
            setting.DisplayBrightnessAc = 40;
            // Brightness was written only under battery saving, so the high-performance section
            // has no such key and it reads 0.
            setting.Mode = P4G_MODE.HIGHPERFOMANCE;
            setting.DisplayDimTimeDc = 300;
            Assert.Equal(0, setting.DisplayBrightnessAc);
            setting.Mode = P4G_MODE.BATTERYSAVING;

            P4GSetting fresh = new P4GSetting();
            // Before the new instance's Mode is read, per-mode values come from the
            // high-performance section and give 300. Reading Mode yields BATTERYSAVING and moves
            // reads to that section, which gives 120.
            Assert.Equal(300, fresh.DisplayDimTimeDc);
            Assert.Equal(P4G_MODE.BATTERYSAVING, fresh.Mode);
            Assert.Equal(120, fresh.DisplayDimTimeDc);
            Assert.Equal(40, fresh.DisplayBrightnessAc);
        }

        [Fact]
        public void ModeOtherThanExactlyBatterySavingReadsAsHighPerformance()
        {
            // Only upper-case BATTERYSAVING selects battery saving, so the values come from the
            // absent high-performance section and read 0.
            P4GSetting setting = WithFile("[P4G]\nMode=batterysaving\n[BATTERYSAVING]\nSleepAfterDc=60\n");
            Assert.Equal(P4G_MODE.HIGHPERFOMANCE, setting.Mode);
            Assert.Equal(0, setting.SleepAfterDc);
        }

        [Fact]
        public void GlobalFlagsAreTrueOnlyForExactlyOn()
        {
            // Only lower-case on counts, so On reads as false, and writing false stores off.
            P4GSetting setting = WithFile("[GLOBAL]\nPresentation=On\nHideDesktopIcon=on\n");
            Assert.False(setting.Presentation);
            Assert.True(setting.HideDesktopIcon);

            setting.Presentation = true;
            setting.HideDesktopIcon = false;
            Assert.True(setting.Presentation);
            Assert.False(setting.HideDesktopIcon);
            Assert.Contains("HideDesktopIcon=off", File.ReadAllText(SettingsFile));
        }

        [Fact]
        public void DeviceControl()
        {
            P4GSetting setting = WithFile("[DeviceControl]\nShowDevice=on\nCount=3\nIDS_Device_0=on\nIDS_Device_1=off\n");
            Assert.True(setting.ShowDevice);
            Assert.Equal(3, setting.Count);
            // A key that exists counts even when it is off. Device 2 has no key, so it reads as
            // false until SetDeviceState creates the key.
            Assert.True(setting.CheckDeviceExist(1));
            Assert.False(setting.CheckDeviceExist(2));
            Assert.True(setting.GetDeviceState(0));
            Assert.False(setting.GetDeviceState(1));
            Assert.False(setting.GetDeviceState(2));

            setting.SetDeviceState(2, true);
            setting.SetDeviceState(0, false);
            Assert.True(setting.CheckDeviceExist(2));
            Assert.True(setting.GetDeviceState(2));
            Assert.False(setting.GetDeviceState(0));
        }

        [Fact]
        public void ScenarioFlagsAndPerModeTimes()
        {
            P4GSetting setting = WithFile("[P4G]\nMode=BATTERYSAVING\n" +
                "[ScenarioControl]\nSupportablePLCtrl=on\nShowScenarioTimeonDesktop=yes\n" +
                "[HIGHPERFORMANCE]\nScenarioGameTime=5\n" +
                "[BATTERYSAVING]\nScenarioInternetTime=30\nScenarioMultimediaTime=45\nScenarioGameTime=60\nScenarioOfficeTime=90\n");
            Assert.True(setting.SupportablePLCtrl);
            // Yes is not on, so this reads false; GameTime is 5 because Mode has not been read
            // yet.
            Assert.False(setting.ShowOnDesktop);
            Assert.Equal(5, setting.GameTime);

            Assert.Equal(P4G_MODE.BATTERYSAVING, setting.Mode);
            Assert.Equal(30, setting.InternetTime);
            Assert.Equal(45, setting.MultimediaTime);
            Assert.Equal(60, setting.GameTime);
            Assert.Equal(90, setting.OfficeTime);
        }

        [Fact]
        public void InstantOnTimesFollowTheModeAndSplitOnUnderscores()
        {
            P4GSetting setting = WithFile("[InstantOn]\nMode=2\nMode1Time=1_8\nMode2Time=2_13_45\nS4Disabled=1\n");
            // Before InstantOnMode is read, Mode1Time 1_8 gives day 1 and hour 8, and its missing
            // third part reads 0. Once Mode 2 is read as LONGSTANDBY, Mode2Time 2_13_45 gives day
            // 2, hour 13 and minute 45.
            Assert.Equal(1, setting.InstantOn_Day);
            Assert.Equal(8, setting.InstantOn_Hour);
            Assert.Equal(0, setting.InstantOn_Minute);

            Assert.Equal(INSTANTON_MODE.LONGSTANDBY, setting.InstantOnMode);
            Assert.Equal(2, setting.InstantOn_Day);
            Assert.Equal(13, setting.InstantOn_Hour);
            Assert.Equal(45, setting.InstantOn_Minute);
            Assert.Equal(1, setting.InstantOn_S4Disabled);

            setting.InstantOnMode = INSTANTON_MODE.INSTANTON;
            Assert.Equal(INSTANTON_MODE.INSTANTON, new P4GSetting().InstantOnMode);
        }

        [Fact]
        public void MissingFileGivesZerosAndFalse()
        {
            P4GSetting setting = new P4GSetting();
            Assert.Equal(P4G_MODE.HIGHPERFOMANCE, setting.Mode);
            Assert.Equal(0, setting.DisplayOffTimeAc);
            Assert.False(setting.Presentation);
            Assert.False(setting.ShowDevice);
            Assert.Equal(0, setting.Count);
            Assert.False(setting.CheckDeviceExist(0));
            // With no file, Mode reads as high performance and InstantOnMode as LONGSTANDBY, while
            // numbers read 0 and flags false.
            Assert.Equal(INSTANTON_MODE.LONGSTANDBY, setting.InstantOnMode);
            Assert.Equal(0, setting.InstantOn_Day);
        }
    }
}
