using System;
using System.Linq;
using System.Windows;

namespace Power4Gear
{
    // Data structure to share range data between windows

    public class DataTemp
    {
        // This structure temporarily holds device states
        struct DevConent
        {
            public int index;
            public bool state;
        };

        // The dim, off and sleep settings.
        private int displayDimTimeDc;
        private int displayDimTimeAc;
        private int displayOffTimeAc;
        private int displayOffTimeDc;
        private int sleepAfterAc;
        private int sleepAfterDc;
        private int displayBrightnessAc;
        private int displayBrightnessDc;
        private bool hideIcons;
        private bool presentation;

        // These variables let us track of a setting have changed, so that we can only write valid settings
        private bool onBatteryModified;
        private bool pluggInModified;
        private bool turnOnOffModified;

        // Changed device states
        private System.Collections.ArrayList deviceStates = new System.Collections.ArrayList();

        // outside accessors
        public int DimTimeDC
        {
            set { displayDimTimeDc = value; }
            get { return displayDimTimeDc; }
        }
        public int DimTimeAC
        {
            set { displayDimTimeAc = value; }
            get { return displayDimTimeAc; }
        }

        public int OffTimeDC
        {
            set { displayOffTimeDc = value; }
            get { return displayOffTimeDc; }
        }
        public int OffTimeAC
        {
           set { displayOffTimeAc = value; }
           get { return displayOffTimeAc; }
        }

        public int SleepAfterAC
        {
            set { sleepAfterAc = value; }
            get { return sleepAfterAc; }
        }
        public int SleepAfterDc
        {
            set { sleepAfterDc = value; }
            get { return sleepAfterDc; }
        }

        public int BrightnessDC
        {
            set { displayBrightnessDc = value; }
            get { return displayBrightnessDc; }
        }
        public int BrightnessAC
        {
            get { return displayBrightnessAc; }
            set { displayBrightnessAc = value; }
        }
        
        // indicates if devices are to be displayed
        public bool HideIcons
        {
            get { return hideIcons; }
            set { hideIcons = value; }
        }
        // flags presentation mode
        public bool PresentationMode
        {
            get { return presentation; }
            set { presentation = value; }
        }
        // Record a device state in our own list.
        public void StoreDeviceState(int index, bool state)
        {
            // Negative indexes are dropped silently. Every other index is kept once, so a later
            // call for the same index overwrites the earlier state rather than adding a second
            // entry.
            if (index < 0) return;
            // First check if we have this index already.
            for (int i = 0; i < deviceStates.Count; i++)
            {
                DevConent existing = (DevConent)deviceStates[i];
                if (index == existing.index) // we found it, change it:
                {
                    existing.state = state;
                    // Unboxing the ArrayList entry gives a copy of the struct, so the changed copy
                    // must be stored back at the same slot. Without this the new state would be
                    // lost.
                    this.deviceStates[i] = existing;
                    return;
                }
            }
            // Did not find it, so add it:
            DevConent item = new DevConent();
            item.index = index;
            item.state = state;
            // A new index is appended at the end, after every index already recorded.
            deviceStates.Add(item);
        }

        // How many devices have been recorded?
        // Since this structure only cotains the changed devices,
        // this will indicate how many devices changed.
        public int DeviceRealCount
        {
            // This counts distinct device indexes. For example, storing index 3 twice and index 5
            // once gives 2.
            get { return deviceStates.Count; }
        }

        // Read a recorded device state. We stepp through our array list to get
        // hold of the real index and state values.
        public bool ReadDeviceState(int arrayIndex, ref int devIndex, ref bool devState)
        {
            // An out-of-range position returns false and leaves devIndex and devState as the
            // caller passed them. Positions follow the order in which indexes were first stored.
            if (arrayIndex < 0 || arrayIndex >= deviceStates.Count) return false;
            DevConent item = (DevConent)deviceStates[arrayIndex];
            // Works because we are a struct:
            devIndex = item.index;
            devState = item.state;
            return true;
        }

        // Accessors for tracking changes
        public bool OnBatteryModified
        {
            // None of the setting setters touch these flags. The caller must set them.
            get { return onBatteryModified; }
            set { onBatteryModified = value; }
        }
        public bool PluggInModified
        {
            get { return pluggInModified; }
            set { pluggInModified = value; }
        }
        public bool TurnOnOffModified
        {
            get { return turnOnOffModified; }
            set { turnOnOffModified = value; }
        }

        // Write each group of settings whose flag is set.
        public void Save(P4GSetting setting)
        {
            if (onBatteryModified)
            {
                setting.DisplayDimTimeDc = displayDimTimeDc;
                setting.DisplayOffTimeDc = displayOffTimeDc;
                setting.SleepAfterDc = sleepAfterDc;
                setting.DisplayBrightnessDc = displayBrightnessDc;
            }
            if (pluggInModified)
            {
                setting.DisplayDimTimeAc = displayDimTimeAc;
                setting.DisplayOffTimeAc = displayOffTimeAc;
                setting.SleepAfterAc = sleepAfterAc;
                setting.DisplayBrightnessAc = displayBrightnessAc;
            }
            if (turnOnOffModified)
            {
                setting.HideDesktopIcon = hideIcons;
                setting.Presentation = presentation;
                int devIndex = 0;
                bool devState = false;
                for (int i = 0; ReadDeviceState(i, ref devIndex, ref devState); i++)
                    setting.SetDeviceState(devIndex, devState);
            }
        }
    }
}
