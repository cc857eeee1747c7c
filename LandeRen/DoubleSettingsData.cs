/*
 * Double setting definition whose default is returned boxed as DefaultValue.
 */
namespace CyberLock
{
    internal partial class DoubleSettingsData : SettingsItemData
    {
        private double _defaultValue;
        internal override object DefaultValue => _defaultValue;
    }
}
