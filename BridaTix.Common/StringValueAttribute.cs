/*
 * Attribute that stores one string given at construction and exposes it read-only through Value.
 */
using System;

namespace BridaTix.Common
{
    public class StringValueAttribute : Attribute
    {
        private string _value;

        public StringValueAttribute(string value)
        {
            _value = value;
        }

        public string Value { get { return _value; } }
    }
}
