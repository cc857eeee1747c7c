using System;

namespace LandeRen
{
    internal partial class DateSettingsData : SettingsItemData
    {
        private DateTime _defaultValue;
        internal override object DefaultValue => _defaultValue;
    }
}
