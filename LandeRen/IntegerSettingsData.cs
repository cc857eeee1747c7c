/*
 * Integer setting definition whose default is returned boxed as DefaultValue.
 */
namespace CyberLock
{
    internal partial class IntegerSettingsData : SettingsItemData
    {
        private int _defaultValue;
        internal override object DefaultValue => _defaultValue;
    }
}
