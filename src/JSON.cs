/*
 * Represents a JSON value as a tagged node. The type field names the kind of value, and the
 * overlapping Data struct holds a number, string, list or dictionary. Parse sets the static text
 * and cursor, then the recursive Parse* methods advance that one shared cursor and return nodes;
 * Exception reports where the cursor stopped on bad input. Stringify walks a node tree back into
 * text. Indexers return fresh Null nodes for missing entries and, when writing, reshape the node
 * into an Array or Object as needed. Implicit conversions move values between nodes and C# or
 * Unity types.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;

public class JSON : IEnumerable, IEnumerable<KeyValuePair<string, JSON>>
{
	/// <summary>
	/// Parse error that turns a character offset into a line and column by scanning the text being
	/// parsed for newlines.
	/// </summary>
	public class Exception : System.Exception
	{
		private int line;
		private int character;
		private int at;

		public Exception (string message, int at) : base(message)
		{
			this.character = at;
			this.line = 1;
			for (int i = 0; i < at; i++)
			{
				if (JSON.text[i] == '\n')
				{
					this.character = at - i;
					this.line++;
				}
			}
			this.at = at;
		}

		public int Line { get { return this.line; } }
		public int Character { get { return this.character; } }
		public int At { get { return this.at; } }
	}

	/// <summary>
	/// Cursor into text. Parse methods leave it just past what they consumed, except
	/// ParseEscapeSequence, which leaves it on its last character, and the *More helpers, which
	/// stop on the separator they found.
	/// </summary>
	static int at;
	static string text;

	/// <summary>
	/// Null node with a zeroed value; indexers and conversions hand these out for missing entries.
	/// </summary>
	public JSON ()
	{
		this.type = JSONType.Null;
		data.i = 0;
	}

	/// <summary>
	/// String, Array and Object get an empty value so later calls can use data.s, data.a or data.o
	/// directly; other kinds start at zero, so a Bool reads as false.
	/// </summary>
	public JSON (JSONType type)
	{
		this.type = type;
		if (type == JSONType.String)
		{
			this.data.s = string.Empty;
		}
		else if (type == JSONType.Array)
		{
			this.data.a = new List<JSON>();
		}
		else if(type == JSONType.Object)
		{
			this.data.o = new Dictionary<string, JSON>();
		}
		else
		{
			this.data.i = 0;
		}
	}

	IEnumerator IEnumerable.GetEnumerator ()
	{
		return this.GetEnumerator();
	}

	/// <summary>
	/// Reading an Array returns the element, or a new Null node when the index is out of range. An
	/// Object is looked up by the index's text, so this[2] finds key "2". Any other kind gives
	/// Null.
	/// </summary>
	public JSON this[int ix]
	{
		get
		{
			if (this.type == JSONType.Array)
			{
				return GetFromArray(ix);
			}
			else if (this.type == JSONType.Object)
			{
				return GetFromObject(ix.ToString());
			}

			return new JSON();
		}
		// Writing to a node that is neither Array nor Object discards its value and makes it an
		// empty Array first.
		set
		{
			if (this.type == JSONType.Array)
			{
				SetToArray(ix, value);
			}
			else if (this.type == JSONType.Object)
			{
				SetToObject(ix.ToString(), value);
			}
			else
			{
				this.type = JSONType.Array;
				this.data.a = new List<JSON>();
				SetToArray(ix, value);
			}
		}
	}

	/// <summary>
	/// Reading an Array by string works only when the key parses as an int, as "1" for element 1.
	/// Other keys and scalar nodes give a new Null node that is not stored.
	/// </summary>
	public JSON this[string key]
	{
		get
		{
			if (this.type == JSONType.Array)
			{
				int ix;
				if (int.TryParse(key, out ix))
				{
					return GetFromArray(ix);
				}

				return new JSON();
			}
			else if (this.type == JSONType.Object)
			{
				return GetFromObject(key);
			}

			return new JSON();
		}
		// Writing a key to an Array turns it into an Object keyed by the old indexes: [a, b] with
		// key "x" becomes { "0": a, "1": b, "x": value }. A scalar node is replaced by an empty
		// Object before the write.
		set
		{
			if (this.type == JSONType.Array)
			{
				// The list is kept aside first: the dictionary takes its place in the data union.
				List<JSON> a = this.data.a;
				this.type = JSONType.Object;
				this.data.o = new Dictionary<string, JSON>();
				for (int i = 0; i < a.Count; i++)
				{
					this.data.o.Add(i.ToString(), a[i]);
				}
				SetToObject(key, value);
			}
			else if (this.type == JSONType.Object)
			{
				SetToObject(key, value);
			}
			else
			{
				this.type = JSONType.Object;
				this.data.o = new Dictionary<string, JSON>();
				SetToObject(key, value);
			}
		}
	}

	/// <summary>
	/// Element or member count; 0 for scalar and Null nodes.
	/// </summary>
	public int Count
	{
		get
		{
			if (this.type == JSONType.Array)
			{
				return this.data.a.Count;
			}
			else if (this.type == JSONType.Object)
			{
				return this.data.o.Count;
			}
			return 0;
		}
	}

	public JSONType Type
	{
		get { return this.type; }
	}

	/// <summary>
	/// Resets the shared cursor and text, then parses one value from the start; text after that
	/// value is not read. Empty or all-whitespace input yields a Null node.
	/// </summary>
	public static JSON Parse (string str)
	{
		at = 0;
		text = str;

		return ParseValue();
	}

	/// <summary>
	/// Floats are formatted with the invariant culture, as Parse reads them.
	/// </summary>
	public static string Stringify (JSON json)
	{
		if (json.type == JSONType.Bool)
		{
			return json.data.i != 0 ? "true" : "false";
		}
		else if (json.type == JSONType.Int)
		{
			return json.data.i.ToString();
		}
		else if (json.type == JSONType.Float)
		{
			return json.data.f.ToString(CultureInfo.InvariantCulture);
		}
		else if (json.type == JSONType.String)
		{
			// Strings are quoted after EscapeString, so ParseString reads the same characters
			// back.
			return '"' + EscapeString(json.data.s) + '"';
		}
		else if (json.type == JSONType.Array)
		{
			// Arrays print as "[ 1, 2 ]", with a space inside each bracket; an empty one prints "[
			// ]".
			StringBuilder sb = new StringBuilder("[ ");
			if (json.data.a.Count > 0)
			{
				sb.Append(Stringify(json.data.a[0]));
				for (int i = 1; i < json.data.a.Count; i++)
				{
					sb.Append(", ");
					sb.Append(Stringify(json.data.a[i]));
				}
			}
			sb.Append(" ]");
			return sb.ToString();
		}
		else if (json.type == JSONType.Object)
		{
			StringBuilder sb = new StringBuilder("{ ");
			if (json.data.o.Count > 0)
			{
				foreach (var element in json.data.o)
				{
					sb.Append("\"");
					sb.Append(EscapeString(element.Key));
					sb.Append("\" : ");
					sb.Append(Stringify(element.Value));
					sb.Append(", ");
				}
				// Every pair was followed by ", ", so the last two characters are cut, giving {
				// "a" : 1, "b" : 2 }. Pairs come out in the dictionary's enumeration order.
				sb.Remove(sb.Length - 2, 2);
			}
			sb.Append(" }");
			return sb.ToString();
		}
		else if (json.type == JSONType.Null)
		{
			return "null";
		}
		else
		{
			return new JSON();
		}
	}

	/// <summary>
	/// Skips whitespace and dispatches on the first other character. A digit or '-' starts a
	/// number; a quote, '[' or '{' is stepped over before the string, array or object reader runs;
	/// anything else goes to ParseToken. Reaching the end of text gives a Null node.
	/// </summary>
	static JSON ParseValue()
	{
		for (; at < text.Length; at++)
		{
			if ((text[at] >= '0' && text[at] <= '9') || text[at] == '-')
			{
				return ParseNumber();
			}
			else if (text[at] == '"')
			{
				at++;
				return ParseString();
			}
			else if (text[at] == '[')
			{
				at++;
				return ParseArray();
			}
			else if (text[at] == '{')
			{
				at++;
				return ParseObject();
			}
			else if (Char.IsWhiteSpace(text[at]))
			{
				continue;
			}
			return ParseToken();
		}

		return new JSON();
	}

	/// <summary>
	/// Builds the token from an optional '-', then either a lone '0' or a run of digits starting 1
	/// to 9, then an optional '.' and its digits. A fraction makes a Float, otherwise an Int.
	/// "-12.5," yields Float -12.5 with at on the comma, and "42]" yields Int 42 with at on the
	/// bracket. An integer beyond int range makes int.Parse throw OverflowException.
	/// </summary>
	static JSON ParseNumber ()
	{
		string token = string.Empty;

		if (text[at] == '-')
		{
			token += text[at];
			at++;
		}
		if (text[at] >= '1' && text[at] <= '9')
		{
			do
			{
				token += text[at];
				at++;
			}
			while (at < text.Length && text[at] >= '0' && text[at] <= '9');
		}
		else if (text[at] == '0')
		{
			token += text[at];
			at++;
		}
		else
		{
			throw new JSON.Exception("Unexpected '" + text[at] + "'.", at);
		}
		if (at < text.Length && text[at] == '.')
		{
			do
			{
				token += text[at];
				at++;
			}
			while (at < text.Length && text[at] >= '0' && text[at] <= '9');
			return float.Parse(token, CultureInfo.InvariantCulture);
		}
		return int.Parse(token);
	}

	/// <summary>
	/// Runs after the opening quote is skipped and returns with at past the closing quote. On a
	/// backslash it steps to the escape character and appends ParseEscapeSequence's text; the at++
	/// at the loop's end then steps past the escape's last character. If the text ends first, what
	/// was read so far is returned.
	/// </summary>
	static string ParseString ()
	{
		string str = string.Empty;

		while (at < text.Length)
		{
			if (text[at] == '"')
			{
				at++;
				return str;
			}
			else if (text[at] == '\\')
			{
				at++;

				str += ParseEscapeSequence();
			}
			else
			{
				str += text[at];
			}
			at++;
		}

		return str;
	}

	/// <summary>
	/// Reads a run of letters, digits and underscores and accepts only true, false and null. Any
	/// other character that reached ParseValue, such as ':', leaves the token empty and throws with
	/// at on that character.
	/// </summary>
	static JSON ParseToken ()
	{
		string token = string.Empty;

		while (at < text.Length)
		{
			if ((text[at] >= 'a' && text[at] <= 'z') || (text[at] >= 'A' && text[at] <= 'Z') || (text[at] >= '0' && text[at] <= '9') || (text[at] == '_'))
			{
				token += text[at];
			}
			else
			{
				break;
			}
			at++;
		}

		if (token == "true")
		{
			return true;
		}
		else if(token == "false")
		{
			return false;
		}
		else if(token == "null")
		{
			return new JSON();
		}
		 
		throw new JSON.Exception("Unrecognized token '" + token + "'.", at);
	}

	static string ParseEscapeSequence ()
	{
		switch (text[at])
		{
			case '"':
				return "\"";
			case '\\':
				return @"\";
			case '/':
				return @"/";
			case 'b':
				return "\b";
			case 'f':
				return "\f";
			case 'n':
				return "\n";
			case 'r':
				return "\r";
			case 't':
				return "\t";
			case 'u':
				int characterCode = int.Parse(text.Substring(at + 1, 4), System.Globalization.NumberStyles.HexNumber);
				at += 4;
				// A surrogate pair comes as two escapes, one code unit each.
				return ((char)characterCode).ToString();
		}

		throw new JSON.Exception("Unrecognized escape character '" + text[at] + "'", at);
	}

	/// <summary>
	/// Called after '[' is skipped. Each value is parsed, then ParseArrayMore stops on ',' or ']'.
	/// On ',' the loop's at++ steps past it to the next value; on ']' the at++ before break steps
	/// past the bracket. "[1, 2]" adds 1 and 2 and returns with at after ']'.
	/// </summary>
	static JSON ParseArray ()
	{
		JSON json = new JSON();
		json.type = JSONType.Array;
		json.data.a = new List<JSON>();

		for (; at < text.Length; at++)
		{
			if (text[at] == ']')
			{
				at++;
				break;
			}
			else if (Char.IsWhiteSpace(text[at]))
			{
				continue;
			}

			json.data.a.Add(ParseValue());

			if (!ParseArrayMore())
			{
				at++;
				break;
			}
		}

		return json;
	}

	/// <summary>
	/// Skips whitespace to the next ',' (true) or ']' (false) without consuming it; any other
	/// character, or running out of text, throws.
	/// </summary>
	static bool ParseArrayMore ()
	{
		for (; at < text.Length; at++)
		{
			if (text[at] == ']')
			{
				return false;
			}
			else if (text[at] == ',')
			{
				return true;
			}
			else if (Char.IsWhiteSpace(text[at]))
			{
				continue;
			}

			throw new JSON.Exception("Unexpected '" + text[at] + "'.", at);
		}
		throw new JSON.Exception("Expected end of array sequence.", at);
	}

	/// <summary>
	/// Same loop as ParseArray, but each member must start with a quoted key followed by ':' and a
	/// value. A repeated key makes Dictionary.Add throw ArgumentException.
	/// </summary>
	static JSON ParseObject ()
	{
		JSON json = new JSON();
		json.type = JSONType.Object;
		json.data.o = new Dictionary<string, JSON>();

		for (; at < text.Length; at++)
		{
			if (text[at] == '}')
			{
				at++;
				break;
			}
			else if (Char.IsWhiteSpace(text[at]))
			{
				continue;
			}
			if (text[at] == '"')
			{
				at++;

				string key = ParseString();

				ParseObjectColon();

				JSON value = ParseValue();

				json.data.o.Add(key, value);
				if (!ParseObjectMore())
				{
					at++;
					break;
				}
			}
			else
			{
				throw new JSON.Exception("Unexpected '" + text[at] + "'.", at);
			}
		}

		return json;
	}

	/// <summary>
	/// Skips whitespace to the ':' and leaves at just past it; any other character, or the end of
	/// text, throws.
	/// </summary>
	static void ParseObjectColon ()
	{
		for (; at < text.Length; at++)
		{
			if (text[at] == ':')
			{
				at++;
				return;
			}
			else if (Char.IsWhiteSpace(text[at]))
			{
				continue;
			}

			throw new JSON.Exception("Expected ':', but got '" + text[at] + "' instead.", at);
		}

		throw new JSON.Exception("Expected end of object sequence.", at);
	}

	/// <summary>
	/// Object form of ParseArrayMore: stops on ',' (true) or '}' (false) without consuming it.
	/// </summary>
	static bool ParseObjectMore ()
	{
		for (; at < text.Length; at++)
		{
			if (text[at] == '}')
			{
				return false;
			}
			else if (text[at] == ',')
			{
				return true;
			}
			else if (Char.IsWhiteSpace(text[at]))
			{
				continue;
			}

			throw new JSON.Exception("Unexpected '" + text[at] + "'.", at);
		}

		throw new JSON.Exception("Expected end of object sequence.", at);
	}

	/// <summary>
	/// Replaces quote, backslash, slash and the \b \f \n \r \t controls with the two-character
	/// escapes that ParseEscapeSequence reverses; other characters are copied unchanged.
	/// </summary>
	static string EscapeString (string str)
	{
		StringBuilder sb = new StringBuilder(string.Empty);
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] == '"')
			{
				sb.Append("\\\"");
			}
			else if (str[i] == '\\')
			{
				sb.Append("\\\\");
			}
			else if (str[i] == '/')
			{
				sb.Append("\\/");
			}
			else if (str[i] == '\b')
			{
				sb.Append("\\b");
			}
			else if (str[i] == '\f')
			{
				sb.Append("\\f");
			}
			else if (str[i] == '\n')
			{
				sb.Append("\\n");
			}
			else if (str[i] == '\r')
			{
				sb.Append("\\r");
			}
			else if (str[i] == '\t')
			{
				sb.Append("\\t");
			}
			else
			{
				sb.Append(str[i]);
			}
		}
		return sb.ToString();
	}

	JSON GetFromArray (int ix)
	{
		if (ix >= 0 && ix < this.data.a.Count)
		{
			return this.data.a[ix];
		}
		return new JSON();
	}

	/// <summary>
	/// Pads with Null nodes up to ix, so setting index 3 on an empty Array leaves three Nulls
	/// before the value and Count 4. A negative ix skips the padding and makes the list indexer
	/// throw ArgumentOutOfRangeException.
	/// </summary>
	void SetToArray (int ix, JSON value)
	{
		while (ix >= this.data.a.Count)
		{
			this.data.a.Add(new JSON());
		}
		this.data.a[ix] = value;
	}

	JSON GetFromObject (string key)
	{
		if (this.data.o.ContainsKey(key))
		{
			return this.data.o[key];
		}
		return new JSON();
	}

	void SetToObject (string key, JSON value)
	{
		if (this.data.o.ContainsKey(key))
		{
			this.data.o[key] = value;
		}
		else
		{
			this.data.o.Add(key, value);
		}
	}

	/// <summary>
	/// Array elements come out keyed by their index as text ("0", "1", ...), so arrays and objects
	/// enumerate alike; scalar and Null nodes yield nothing.
	/// </summary>
	public IEnumerator<KeyValuePair<string, JSON>> GetEnumerator ()
	{
		if (this.type == JSONType.Array)
		{
			for (int i = 0; i < this.data.a.Count; i++)
			{
				yield return new KeyValuePair<string, JSON>(i + string.Empty, this.data.a[i]);
			}
		}
		else if (this.type == JSONType.Object)
		{
			foreach (var item in this.data.o)
			{
				yield return item;
			}
		}
		else
		{
			yield break;
		}
	}

	/// <summary>
	/// Tag naming which Data field is valid; accessors and conversions branch on it before reading
	/// data.
	/// </summary>
	JSONType type;
	/// <summary>
	/// The references share offset 0 and the two value fields share offset 8, past any reference.
	/// Only the one that matches the type tag holds a valid value.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	struct Data
	{
		[FieldOffset(8)]
		public int i;
		[FieldOffset(8)]
		public float f;
		[FieldOffset(0)]
		public string s;
		[FieldOffset(0)]
		public List<JSON> a;
		[FieldOffset(0)]
		public Dictionary<string, JSON> o;
	}
	Data data;

	#region Operator_Overloading
	/// <summary>
	/// Stored as 1 or 0 in the int slot.
	/// </summary>
	public static implicit operator JSON (bool value)
	{
		JSON json = new JSON();
		json.type = JSONType.Bool;
		json.data.i = value ? 1 : 0;
		return json;
	}

	public static implicit operator JSON (int value)
	{
		JSON json = new JSON();
		json.type = JSONType.Int;
		json.data.i = value;
		return json;
	}

	/// <summary>
	/// Stored through an int cast, which keeps the bits; operator uint casts back the same way, so
	/// the value round-trips.
	/// </summary>
	public static implicit operator JSON (uint value)
	{
		JSON json = new JSON();
		json.type = JSONType.Int;
		json.data.i = (int)value;
		return json;
	}

	public static implicit operator JSON (float value)
	{
		JSON json = new JSON();
		json.type = JSONType.Float;
		json.data.f = value;
		return json;
	}

	public static implicit operator JSON (char value) {
		JSON json = new JSON();
		json.type = JSONType.String;
		json.data.s = char.ToString(value);
		return json;
	}

	public static implicit operator JSON (string value)
	{
		JSON json = new JSON();
		json.type = JSONType.String;
		json.data.s = value;
		return json;
	}

	/// <summary>
	/// Each component becomes a Float element; the empty list made by the constructor is replaced.
	/// </summary>
	public static implicit operator JSON (UnityEngine.Vector2 value)
	{
		JSON json = new JSON(JSONType.Array);
		json.data.a = new List<JSON>(new JSON[] { value.x, value.y });
		return json;
	}

	public static implicit operator JSON (UnityEngine.Vector3 value)
	{
		JSON json = new JSON(JSONType.Array);
		json.data.a = new List<JSON>(new JSON[] { value.x, value.y, value.z });
		return json;
	}

	public static implicit operator JSON (UnityEngine.Vector4 value)
	{
		JSON json = new JSON(JSONType.Array);
		json.data.a = new List<JSON>(new JSON[] { value.x, value.y, value.z, value.w });
		return json;
	}

	/// <summary>
	/// Nonzero numbers and non-empty strings are true, Arrays and Objects are always true, and Null
	/// is false.
	/// </summary>
	public static implicit operator bool (JSON json)
	{
		if (json.type == JSONType.Bool)
		{
			return json.data.i != 0;
		}
		else if (json.type == JSONType.Int)
		{
			return json.data.i != 0;
		}
		else if (json.type == JSONType.Float)
		{
			return json.data.f != 0f;
		}
		else if (json.type == JSONType.String)
		{
			return json.data.s != string.Empty;
		}
		else if (json.type == JSONType.Array)
		{
			return true;
		}
		else if (json.type == JSONType.Object)
		{
			return true;
		}
		else if (json.type == JSONType.Null)
		{
			return false;
		}

		return false;
	}

	/// <summary>
	/// A Float truncates toward zero, so 3.9 gives 3 and -3.9 gives -3. A String goes through
	/// int.Parse, which throws FormatException on text such as "abc". Containers and Null give 0.
	/// </summary>
	public static implicit operator int (JSON json)
	{
		if (json.type == JSONType.Bool)
		{
			return json.data.i;
		}
		else if (json.type == JSONType.Int)
		{
			return json.data.i;
		}
		else if (json.type == JSONType.Float)
		{
			return (int)json.data.f;
		}
		else if (json.type == JSONType.String)
		{
			return int.Parse(json.data.s);
		}
		else if (json.type == JSONType.Array)
		{
			return 0;
		}
		else if (json.type == JSONType.Object)
		{
			return 0;
		}
		else if (json.type == JSONType.Null)
		{
			return 0;
		}

		return 0;
	}

	public static implicit operator uint (JSON json)
	{
		return (uint)(int)json;
	}

	/// <summary>
	/// Follows operator int: Bool and Int widen, a String goes through float.Parse, and containers
	/// and Null give 0.
	/// </summary>
	public static implicit operator float (JSON json)
	{
		if (json.type == JSONType.Bool)
		{
			return (float)json.data.i;
		}
		else if (json.type == JSONType.Int)
		{
			return (float)json.data.i;
		}
		else if (json.type == JSONType.Float)
		{
			return json.data.f;
		}
		else if (json.type == JSONType.String)
		{
			return float.Parse(json.data.s);
		}
		else if (json.type == JSONType.Array)
		{
			return 0;
		}
		else if (json.type == JSONType.Object)
		{
			return 0;
		}
		else if (json.type == JSONType.Null)
		{
			return 0;
		}

		return 0;
	}

	/// <summary>
	/// Arrays and Objects give the placeholders "[Array]" and "{Object}", not their contents;
	/// Stringify writes the full text.
	/// </summary>
	public static implicit operator string (JSON json)
	{
		if (json.type == JSONType.Bool)
		{
			return json.data.i != 0 ? "true" : "false";
		}
		else if (json.type == JSONType.Int)
		{
			return json.data.i.ToString();
		}
		else if (json.type == JSONType.Float)
		{
			return json.data.f.ToString();
		}
		else if (json.type == JSONType.String)
		{
			return json.data.s;
		}
		else if (json.type == JSONType.Array)
		{
			return "[Array]";
		}
		else if (json.type == JSONType.Object)
		{
			return "{Object}";
		}
		else if (json.type == JSONType.Null)
		{
			return "null";
		}

		return new JSON();
	}

	/// <summary>
	/// Reads the first two elements of data.a as floats, so it expects an Array of at least that
	/// length; the Vector3 and Vector4 conversions below read three and four.
	/// </summary>
	public static implicit operator UnityEngine.Vector2 (JSON json)
	{
		List<JSON> j = json.data.a;
		return new UnityEngine.Vector2(j[0], j[1]);
	}

	public static implicit operator UnityEngine.Vector3 (JSON json)
	{
		List<JSON> j = json.data.a;
		return new UnityEngine.Vector3(j[0], j[1], j[2]);
	}

	public static implicit operator UnityEngine.Vector4 (JSON json)
	{
		List<JSON> j = json.data.a;
		return new UnityEngine.Vector4(j[0], j[1], j[2], j[3]);
	}
	#endregion
}
