/*
 * Boolean setting definition whose default is returned boxed as DefaultValue.
 */
namespace CyberLock
{
    internal partial class BooleanSettingsData : SettingsItemData
    {
        private bool _defaultValue;
        internal override object DefaultValue => _defaultValue;
    }
}
