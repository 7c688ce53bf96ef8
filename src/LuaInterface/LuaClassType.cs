/*
 * Struct pairing a System.Type with a jagged array of Type lists held as returnTypes.
 */
namespace LuaInterface
{
    internal struct LuaClassType
    {
        public System.Type klass;

        public System.Type[][] returnTypes;
    }
}
