using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Sorted key/value form of a localization Hashtable, for XML output.
/// </summary>
[XmlRoot("localization")]
public class SerializableLanguageMap
{
    public struct Entry
    {
        [XmlAttribute("key")]
        public string key;
        
        [XmlText]
        public string value;
    }
    
    [XmlElement("string")]
    public List<Entry> entries = new List<Entry>();


    /// <summary>
    /// Every key and value must be a string, or the cast throws.
    /// </summary>
    public static explicit operator SerializableLanguageMap(Hashtable h)
    {
        SerializableLanguageMap serializableMap = new SerializableLanguageMap();
        foreach (DictionaryEntry e in h) {
            serializableMap.entries.Add(new Entry { key = (string) e.Key, value = (string) e.Value });
        }
        // Sorting by key gives stable XML output regardless of Hashtable order. A null key would
        // throw here.
        serializableMap.entries.Sort((Entry x, Entry y) => {
            return x.key.CompareTo(y.key);
        });
        return serializableMap;
    }
    
    public static explicit operator Hashtable(SerializableLanguageMap map) 
    {
        Hashtable hashtable = new Hashtable();
        for (int i = 0; i < map.entries.Count; i++) {
            // Duplicate keys in the XML make Hashtable.Add throw.
            hashtable.Add(map.entries[i].key, map.entries[i].value);
        }
        return hashtable;
    }
}
