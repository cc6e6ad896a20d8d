/*
 * Internal context labels: inside an array, inside an object, property or plain value.
 */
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
}
