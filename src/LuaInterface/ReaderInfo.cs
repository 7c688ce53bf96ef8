/*
 * Struct carrying chunk data as a string and a flag marking whether reading has finished.
 */
namespace LuaInterface
{
    public struct ReaderInfo
    {
        public string chunkData;

        public bool finished;
    }
}
