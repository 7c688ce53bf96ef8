/*
 * Struct holding one argument's index, its extractor delegate, and whether it is a params array
 * and of what type.
 */
using System;

namespace LuaInterface
{
    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }
}
