/*
 * Declares internal helpers: a Condition enum, a struct pairing a member's reflection info with
 * its type and a field flag, and a delegate producing IJsonWrapper instances.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
