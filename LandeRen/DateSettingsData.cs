/*
 * DateTime setting definition whose default is returned boxed as DefaultValue.
 */
using System;

namespace CyberLock
{
    internal partial class DateSettingsData : SettingsItemData
    {
        private DateTime _defaultValue;
        internal override object DefaultValue => _defaultValue;
    }
}
