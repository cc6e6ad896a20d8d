/*
 * Delegates for custom JSON conversion: exporters write objects to a JsonWriter, importers convert
 * inputs, and factories create wrappers.
 */
namespace LitJson
{
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
	public delegate IJsonWrapper WrapperFactory ();
	internal delegate object ImporterFunc (object input);
}
