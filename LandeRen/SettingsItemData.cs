/*
 * Base for typed setting definitions: it holds a declared Type and a default, and rejects any
 * access whose requested type differs from the declared one.
 */
using System;

namespace CyberLock
{
    internal abstract class SettingsItemData
    {
        internal abstract object DefaultValue { get; }

        protected SettingsItemData(Type type)
        {
            _type = type;
        }

        internal void ValidateType(Type type)
        {
            if (_type != type)
            {
                throw new ArgumentException("Type does not match property type.");
            }
        }

        private Type _type;
    }
}
