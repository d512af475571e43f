/*
 * Checks DataTemp's device-state list, which merges repeated indexes and skips negative ones. Also
 * checks that its Save writes only the groups whose flag is set, as a new P4GSetting then reads
 * back.
 */
using Xunit;

namespace Power4Gear.Tests
{
    public class DataTempTests : SettingsFileTest
    {
        [Fact]
        public void DeviceStateRecordKeepsOneEntryPerIndexInFirstStoredOrder()
        {
            DataTemp store = new DataTemp();
            store.StoreDeviceState(3, true);
            store.StoreDeviceState(5, true);
            // Storing index 3 again replaces its state but keeps its first position, and index -1
            // is not stored, so the count is 2.
            store.StoreDeviceState(3, false);
            store.StoreDeviceState(-1, true);
            Assert.Equal(2, store.DeviceRealCount);

            int index = 0;
            bool state = true;
            Assert.True(store.ReadDeviceState(0, ref index, ref state));
            Assert.Equal(3, index);
            Assert.False(state);
            Assert.True(store.ReadDeviceState(1, ref index, ref state));
            Assert.Equal(5, index);
            Assert.True(state);

            index = 9;
            state = false;
            // Position 2 is past both entries, so the call returns false and leaves both ref
            // values as they were.
            Assert.False(store.ReadDeviceState(2, ref index, ref state));
            Assert.Equal(9, index);
            Assert.False(state);
        }

        [Fact]
        public void SaveWritesOnlyTheGroupsWhoseFlagIsSet()
        {
            DataTemp store = new DataTemp();
            store.OffTimeDC = 600;
            store.BrightnessDC = 55;
            store.OnBatteryModified = true;
            // No flag covers OffTimeAC here, so it is not written and reads back as 0.
            store.OffTimeAC = 900;
            store.PresentationMode = true;
            store.StoreDeviceState(1, true);
            store.TurnOnOffModified = true;
            store.Save(new P4GSetting());

            P4GSetting setting = new P4GSetting();
            Assert.Equal(600, setting.DisplayOffTimeDc);
            Assert.Equal(55, setting.DisplayBrightnessDc);
            Assert.Equal(0, setting.DisplayOffTimeAc);
            Assert.True(setting.Presentation);
            Assert.True(setting.GetDeviceState(1));
        }
    }
}
