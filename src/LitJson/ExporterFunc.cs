/*
 * Delegates that write a value to a JsonWriter, one untyped and one typed by T.
 */
namespace LitJson
{
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
