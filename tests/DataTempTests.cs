using Xunit;

namespace Power4Gear.Tests
{
    public class DataTempTests
    {
        [Fact]
        public void DeviceStateRecordKeepsOneEntryPerIndexInFirstStoredOrder()
        {
            DataTemp store = new DataTemp();
            store.StoreDeviceState(3, true);
            store.StoreDeviceState(5, true);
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
            Assert.False(store.ReadDeviceState(2, ref index, ref state));
            Assert.Equal(9, index);
            Assert.False(state);
        }
    }
}
