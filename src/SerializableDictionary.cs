using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Dictionaries can't go through XmlSerializer directly, so pairs are stored as a list of entry
/// elements.
/// </summary>
[XmlRoot("SerializableDictionary")]
public class SerializableDictionary<TKey, TValue>
{
    [System.Serializable]
    public class Entry<TKey2, TValue2>
    {
        /// <summary>
        /// The key is written as an attribute and the value as element text, so both must be simple
        /// types XML can write in that form.
        /// </summary>
        [XmlAttribute("key")]
        public TKey2 key;
        
        [XmlText]
        public TValue2 value;
    }
    
    [XmlElement("entry")]
    public List<Entry<TKey, TValue>> entries = new List<Entry<TKey, TValue>>();


    /// <summary>
    /// Copies the pairs in the dictionary's enumeration order.
    /// </summary>
    public static explicit operator SerializableDictionary<TKey, TValue>(Dictionary<TKey, TValue> dictionary) 
    {
        SerializableDictionary<TKey, TValue> serializableDictionary = new SerializableDictionary<TKey, TValue>();
        foreach (KeyValuePair<TKey, TValue> pair in dictionary) {
            serializableDictionary.entries.Add(new Entry<TKey, TValue> { key = pair.Key, value = pair.Value });
        }
        return serializableDictionary;
    }
    
    /// <summary>
    /// Dictionary.Add throws if two entries share a key, or if a key is null.
    /// </summary>
    public static explicit operator Dictionary<TKey, TValue>(SerializableDictionary<TKey, TValue> serializableDictionary) 
    {
        Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
        for (int i = 0; i < serializableDictionary.entries.Count; i++) {
            dictionary.Add(serializableDictionary.entries[i].key, serializableDictionary.entries[i].value);
        }
        return dictionary;
    }
}
