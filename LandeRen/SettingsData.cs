/*
 * Holds one stored setting: its type tag and its value encoded as text.
 */
namespace CyberLock
{
    internal class SettingsData
    {
        private DataType dataType;
        private string value;

        internal DataType DataType { get => dataType; set => dataType = value; }
        internal string Value { get => value; set => this.value = value; }
    }
}
