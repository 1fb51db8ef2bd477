using System;
using System.Xml.Serialization;

namespace GalviDex.GTCConverter
{
    /// <summary>
    /// One named value of a tool item (toolItem.properties): the name is an XML attribute, the value
    /// the element text.
    /// </summary>
    [Serializable]
    public class property
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlText]
        public string value { get; set; }
    }
}
