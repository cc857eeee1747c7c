using System;

// Written from the callers (VSSettings): the constructor halves of the partial *SettingsData classes,
// which stand nowhere else in the tree.
namespace CyberLock
{
    internal partial class BooleanSettingsData { internal BooleanSettingsData(bool defaultValue) : base(typeof(bool)) { _defaultValue = defaultValue; } }
    internal partial class DateSettingsData { internal DateSettingsData(DateTime defaultValue) : base(typeof(DateTime)) { _defaultValue = defaultValue; } }
    internal partial class DoubleSettingsData { internal DoubleSettingsData(double defaultValue) : base(typeof(double)) { _defaultValue = defaultValue; } }
    internal partial class IntegerSettingsData { internal IntegerSettingsData(int defaultValue) : base(typeof(int)) { _defaultValue = defaultValue; } }
    internal partial class StringSettingsData { internal StringSettingsData(string defaultValue) : base(typeof(string)) { _defaultValue = defaultValue; } }
}
