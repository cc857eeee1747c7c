/*
 * Wraps a DeviceSettings instance for an event, and only this assembly can construct it. The
 * Settings property cannot be reassigned, but the settings object's own properties stay writable.
 */
using System;
using LandeRen.API.Entities;

namespace LandeRen.API.EventArgs
{
    public class DeviceSettingsEventArgs : System.EventArgs
    {
        private DeviceSettings settings;
        internal DeviceSettingsEventArgs(DeviceSettings settings)
        {
            this.Settings = settings;
        }
        public DeviceSettings Settings
        {
            get
            {
                return settings;
            }

            private set
            {
                settings = value;
            }
        }
    }
}
