/*
 * A Dictionary that can be written and read both by XmlSerializer and by the runtime formatters
 * that use ISerializable. For XML, each entry becomes an Item element holding a Key element and a
 * Value element. The contents of those elements are written by per-type XmlSerializers that are
 * created on first use and cached per instance. For runtime serialization, GetObjectData stores
 * the count under ItemCount plus one KeyValueSerialization pair per entry, named Item0, Item1 and
 * so on. The streaming constructor reads them back using the same numbering.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

using System.Runtime.Serialization;
using System.Security.Permissions;

[Serializable]
public class SerializableDictionary<TKey, TVal> : Dictionary<TKey, TVal>, IXmlSerializable, ISerializable
{
    #region Constants
    /// <summary>
    /// Element names shared by WriteXml and ReadXml; changing one stops XML written with the old
    /// name from being read.
    /// </summary>
    private const string ItemNodeName = "Item";
    private const string KeyNodeName = "Key";
    private const string ValueNodeName = "Value";
    #endregion

    #region Constructors
    public SerializableDictionary() { }
    public SerializableDictionary(IDictionary<TKey, TVal> dictionary) : base(dictionary) { }
    public SerializableDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }
    public SerializableDictionary(int capacity) : base(capacity) { }
    public SerializableDictionary(IDictionary<TKey, TVal> dictionary, IEqualityComparer<TKey> comparer) : base(dictionary, comparer) { }
    public SerializableDictionary(int capacity, IEqualityComparer<TKey> comparer) : base(capacity, comparer) { }

    /// <summary>
    /// Reads ItemCount, then fetches Item0 through Item{ItemCount-1}; with ItemCount 2 it reads
    /// Item0 and Item1. The default comparer is used because none is restored, and Add throws if
    /// two stored pairs share a key.
    /// </summary>
    public SerializableDictionary(SerializationInfo info, StreamingContext context)
    {
        int itemCount = info.GetInt32("ItemCount");
        for(int i=0; i<itemCount; i++)
        {
            KeyValueSerialization<TKey, TVal> kvp = (KeyValueSerialization<TKey, TVal>)info.GetValue(string.Format("Item{0}", i), typeof(KeyValueSerialization<TKey, TVal>));
        
                
            this.Add(kvp.Key, kvp.Value);
        }   
    }
    #endregion

    #region ISerializable Members

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("ItemCount", this.Count);
        int itemIdx = 0;
        foreach (KeyValuePair<TKey, TVal> kvp in this)
        {
            KeyValueSerialization<TKey, TVal> keyVal = new KeyValueSerialization<TKey, TVal>();
            keyVal.Key = kvp.Key;
            keyVal.Value = kvp.Value;
            
            info.AddValue(string.Format("Item{0}", itemIdx), keyVal, typeof(KeyValueSerialization<TKey, TVal>));
            itemIdx++;
        }
    }
    #endregion

    #region IXmlSerializable Members
    /// <summary>
    /// Writes only the items; the enclosing element is written by the calling XmlSerializer.
    /// </summary>
    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
        foreach (KeyValuePair<TKey, TVal> kvp in this)
        {
            writer.WriteStartElement(ItemNodeName);
            writer.WriteStartElement(KeyNodeName);
            KeySerializer.Serialize(writer, kvp.Key);
            writer.WriteEndElement();
            writer.WriteStartElement(ValueNodeName);
            ValueSerializer.Serialize(writer, kvp.Value);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

    void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
    {
        // A self-closing container has no children and no separate end element, so the loop and
        // the final ReadEndElement are skipped.
        if (reader.IsEmptyElement)
        {
            return;
        }

        // Move past container
        if (!reader.Read())
        {
            throw new System.Xml.XmlException("Error in Deserialization of Dictionary");
        }

        // Each pass consumes one Item with its Key then its Value, in that fixed order.
        // MoveToContent skips whitespace so the check sees either the next Item or the container's
        // end tag.
        while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
        {
            reader.ReadStartElement(ItemNodeName);
            reader.ReadStartElement(KeyNodeName);
            TKey key = (TKey)KeySerializer.Deserialize(reader);
            reader.ReadEndElement();
            reader.ReadStartElement(ValueNodeName);
            TVal value = (TVal)ValueSerializer.Deserialize(reader);
            reader.ReadEndElement();
            reader.ReadEndElement();


            // Add throws on a repeated key, so duplicate keys in the XML stop reading.
            this.Add(key, value);
            reader.MoveToContent();
        }
        reader.ReadEndElement(); // Read End Element to close Read of containing node

    }

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
    {
        // this is just a bunch of key/value pairs, no schema
        return null;
    }
    #endregion
    #region Helpers
    /// <summary>
    /// Created once and kept, so one serializer per value type serves every entry of this instance.
    /// </summary>
    protected XmlSerializer ValueSerializer
    {
        get
        {
            if (valueSerializer == null)
            {
                valueSerializer = new XmlSerializer(typeof(TVal));
            }
            return valueSerializer;
        }
    }

    private XmlSerializer KeySerializer
    {
        get
        {
            if (keySerializer == null)
            {
                keySerializer = new XmlSerializer(typeof(TKey));
            }
            return keySerializer;
        }
    }
    #endregion

    private XmlSerializer keySerializer = null;
    private XmlSerializer valueSerializer = null;        
}
