using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace EsiToDict.EsiFile
{
    // 
    // The part of the xsd output for the ESI that the reader uses: the devices, their type,
    // slots, profile dictionary and PDOs.
    // 

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptions
    {
        /// <remarks/>
        [XmlArrayItemAttribute("Device", IsNullable = false)]
        public EtherCATInfoDescriptionsDevice[] Devices { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptionsDevice
    {
        /// <remarks/>
        public EtherCATInfoDescriptionsDeviceType Type { get; set; }

        /// <remarks/>
        public EtherCATInfoDescriptionsDeviceSlots Slots { get; set; }

        /// <remarks/>
        [XmlElementAttribute("Profile")]
        public ProfileType[] Profile { get; set; }

        /// <remarks/>
        [XmlElementAttribute("RxPdo")]
        public PdoType[] RxPdo { get; set; }

        /// <remarks/>
        [XmlElementAttribute("TxPdo")]
        public PdoType[] TxPdo { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptionsDeviceType
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string ProductCode { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string RevisionNo { get; set; }

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptionsDeviceSlots
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string SlotPdoIncrement { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    public class ProfileType
    {
        /// <remarks/>
        [XmlElementAttribute("Dictionary", typeof(DictionaryType))]
        public object Item { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    public class PdoType
    {
        /// <remarks/>
        public PdoTypeIndex Index { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool Fixed { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class PdoTypeIndex
    {
        /// <remarks/>
        [XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    public class DictionaryType
    {
        /// <remarks/>
        [XmlArrayItemAttribute("DataType", IsNullable = false)]
        public DataTypeType[] DataTypes { get; set; }

        /// <remarks/>
        [XmlArrayItemAttribute("Object", IsNullable = false)]
        public ObjectType[] Objects { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    public class DataTypeType
    {
        /// <remarks/>
        public string Name { get; set; }

        /// <remarks/>
        public int BitSize { get; set; }

        /// <remarks/>
        [XmlElementAttribute("SubItem", typeof(SubItemType))]
        public object[] Items { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    public class SubItemType
    {
        /// <remarks/>
        public string SubIdx { get; set; }

        /// <remarks/>
        public string Name { get; set; }

        /// <remarks/>
        public string Type { get; set; }

        /// <remarks/>
        public int BitSize { get; set; }

        /// <remarks/>
        public int BitOffs { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    public class ObjectType
    {
        /// <remarks/>
        public ObjectTypeIndex Index { get; set; }

        /// <remarks/>
        [XmlElementAttribute("Name")]
        public NameType[] Name { get; set; }

        /// <remarks/>
        public string Type { get; set; }

        /// <remarks/>
        public int BitSize { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ObjectTypeIndex
    {
        /// <remarks/>
        [XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    public class VendorSpecificType
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        /// <remarks/>
        Image16x14,

        /// <remarks/>
        ImageData16x14,

        /// <remarks/>
        ImageFile16x14,
    }
}
