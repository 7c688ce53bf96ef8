/*
 * Delegates converting an input to another value, one untyped and one from TJson to TValue.
 */
namespace LitJson
{
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
