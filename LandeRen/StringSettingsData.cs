/*
 * String setting definition whose default is returned as DefaultValue and may be null.
 */
namespace CyberLock
{
    internal partial class StringSettingsData : SettingsItemData
    {
        private string _defaultValue;
        internal override object DefaultValue => _defaultValue;
    }
}
