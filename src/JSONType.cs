/// <summary>
/// Kinds of value a JSON node holds; Null is 0, the default.
/// </summary>
public enum JSONType
{
	Null,
	Bool,
	Int,
	Float,
	String,
	Array,
	Object
}
