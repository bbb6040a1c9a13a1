/*
 * Converts objects to JSON nodes by type and back. Serialize checks a fixed list of primitive and
 * Unity vector types, then enums, lists and dictionaries. Anything else is written as its public
 * fields and, when SerializeProperties is set, its properties. Nested values recurse through the
 * runtime-type overload. Deserialize walks the same cases for a requested Type and builds
 * containers and objects with Activator.CreateInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class JSONSerializer
{
	public JSONSerializer ()
	{
	}

	public bool SerializeProperties { get; set; }

	/// <summary>
	/// Read only when SerializeProperties is set; it adds readable properties that have no setter.
	/// </summary>
	public bool SerializeReadOnlyProperties { get; set; }

	public JSON Serialize (object o)
	{
		if (o == null)
		{
			return new JSON();
		}

		return Serialize(o, o.GetType());
	}

	/// <summary>
	/// type chooses the branch instead of o's runtime type; elements, dictionary values, fields and
	/// properties are serialized with their own runtime types.
	/// </summary>
	public JSON Serialize (object o, Type type)
	{
		if (o == null)
		{
			return new JSON();
		}

		JSON j = new JSON();
		if (type == typeof(bool))
		{
			j = (JSON)(bool)o;
		}
		else if (type == typeof(sbyte))
		{
			j = (JSON)(int)(sbyte)o;
		}
		else if (type == typeof(byte))
		{
			j = (JSON)(int)(byte)o;
		}
		else if (type == typeof(char))
		{
			j = (JSON)((char)o + string.Empty);
		}
		else if (type == typeof(short))
		{
			j = (JSON)(int)(short)o;
		}
		else if (type == typeof(ushort))
		{
			j = (JSON)(int)(ushort)o;
		}
		else if (type == typeof(int))
		{
			j = (JSON)(int)o;
		}
		else if (type == typeof(uint))
		{
			j = (JSON)(uint)o;
		}
		else if (type == typeof(long))
		{
			// A JSON Int holds an int and a Float holds a float, so 64-bit integers are stored as
			// decimal text and doubles as round-trip "R" text. Deserialize parses them back, so
			// 9007199254740993 stays exact.
			j = (JSON)((long)o + string.Empty);
		}
		else if (type == typeof(ulong))
		{
			j = (JSON)((ulong)o + string.Empty);
		}
		else if (type == typeof(float))
		{
			j = (JSON)(float)o;
		}
		else if (type == typeof(double))
		{
			j = (JSON)((double)o).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
		}
		else if (type == typeof(string))
		{
			j = (JSON)(string)o;
		}
		else if (type == typeof(Vector2))
		{
			j = (JSON)(Vector2)o;
		}
		else if (type == typeof(Vector3))
		{
			j = (JSON)(Vector3)o;
		}
		else if (type == typeof(Vector4))
		{
			j = (JSON)(Vector4)o;
		}
		else if (type.IsEnum)
		{
			// Enums are written by name, as ToString gives it; Deserialize reads them back with
			// Enum.Parse.
			j = (JSON)o.ToString();
		}
		else if (typeof(IList).IsAssignableFrom(type))
		{
			// Arrays also take this branch, since they implement IList.
			j = new JSON(JSONType.Array);
			IList l = (IList)o;
			for (int i = 0; i < l.Count; i++)
			{
				j[i] = Serialize(l[i]);
			}
		}
		else if (typeof(IDictionary).IsAssignableFrom(type))
		{
			j = new JSON(JSONType.Object);
			IDictionary d = (IDictionary)o;
			foreach (DictionaryEntry item in d)
			{
				// Keys become their ToString text.
				j[item.Key.ToString()] = Serialize(item.Value);
			}
		}
		else
		{
			j = new JSON(JSONType.Object);
			// GetFields() with no flags lists the type's public fields.
			FieldInfo[] fields = type.GetFields();
			for (int i = 0; i < fields.Length; i++)
			{
				j[fields[i].Name] = Serialize(fields[i].GetValue(o));
			}
			if (this.SerializeProperties)
			{
				PropertyInfo[] properties = type.GetProperties();
				for (int i = 0; i < properties.Length; i++)
				{
					// Indexers are skipped because GetValue with null index arguments cannot read
					// them.
					if (properties[i].CanRead && properties[i].GetIndexParameters().Length == 0)
					{
						if (properties[i].CanWrite || this.SerializeReadOnlyProperties)
						{
							j[properties[i].Name] = Serialize(properties[i].GetValue(o, null));
						}
					}
				}
			}
		}

		return j;
	}


	public object Deserialize (JSON json, Type type)
	{
		// A Null node gives null for any requested type, since it is checked before the type
		// cases.
		if (json.Type == JSONType.Null)
		{
			return null;
		}
		else if (type == typeof(bool))
		{
			return (bool)json;
		}
		else if (type == typeof(sbyte))
		{
			return (sbyte)(int)json;
		}
		else if (type == typeof(byte))
		{
			return (byte)(int)json;
		}
		else if (type == typeof(char))
		{
			// First character of the string; an empty string makes the indexer throw.
			return ((string)json)[0];
		}
		else if (type == typeof(short))
		{
			return (short)(int)json;
		}
		else if (type == typeof(ushort))
		{
			return (ushort)(int)json;
		}
		else if (type == typeof(int))
		{
			return (int)json;
		}
		else if (type == typeof(uint))
		{
			return (uint)json;
		}
		else if (type == typeof(long))
		{
			return long.Parse((string)json);
		}
		else if (type == typeof(ulong))
		{
			return ulong.Parse((string)json);
		}
		else if (type == typeof(float))
		{
			return (float)json;
		}
		else if (type == typeof(double))
		{
			return double.Parse((string)json, System.Globalization.CultureInfo.InvariantCulture);
		}
		else if (type == typeof(string))
		{
			return (string)json;
		}
		else if (type == typeof(Vector2))
		{
			return (Vector2)json;
		}
		else if (type == typeof(Vector3))
		{
			return (Vector3)json;
		}
		else if (type == typeof(Vector4))
		{
			return (Vector4)json;
		}
		else if (type.IsEnum)
		{
			return Enum.Parse(type, (string)json);
		}
		else if (typeof(Array).IsAssignableFrom(type))
		{
			// Tested before IList because arrays also implement IList but cannot grow. The length
			// comes from json.Count and the element type from GetElementType.
			Type elementType = type.GetElementType();
			Array array = Array.CreateInstance(elementType, json.Count);
			for (int i = 0; i < json.Count; i++)
			{
				array.SetValue(Deserialize(json[i], elementType), i);
			}

			return array;
		}
		else if (typeof(IList).IsAssignableFrom(type))
		{
			// Expects a generic list type with a parameterless constructor; its first type
			// argument is the element type.
			Type elementType = type.GetGenericArguments()[0];
			IList list = (IList)Activator.CreateInstance(type);
			for (int i = 0; i < json.Count; i++)
			{
				list.Add(Deserialize(json[i], elementType));
			}
			return list;
		}
		else if (typeof(IDictionary).IsAssignableFrom(type))
		{
			// The second type argument is the value type. Keys are added as the node's strings, so
			// a dictionary whose key type is not string makes Add throw ArgumentException.
			Type elementType = type.GetGenericArguments()[1];
			IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
			foreach (var item in json)
			{
				dictionary.Add(item.Key, Deserialize(item.Value, elementType));
			}
			return dictionary;
		}
		else
		{
			// Needs a parameterless constructor. A name missing from json reads as a Null node, so
			// null is passed for that member.
			object o = Activator.CreateInstance(type);
			FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
			for (int i = 0; i < fields.Length; i++)
			{
				fields[i].SetValue(o, Deserialize(json[fields[i].Name], fields[i].FieldType));
			}
			// Writable properties are read back only when SerializeProperties is set, as Serialize
			// writes them only then; indexers are left out.
			PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i].CanWrite && this.SerializeProperties && properties[i].GetIndexParameters().Length == 0)
				{
					properties[i].SetValue(o, Deserialize(json[properties[i].Name], properties[i].PropertyType), null);
				}
			}

			return o;
		}
	}
}
