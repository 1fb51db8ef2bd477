/*
 * XML serialization shape of a document whose root element is "root". It holds a "header" with id,
 * name, version, date, type and file details, and a "local" element with a file name and path.
 */
using System;
using System.Xml.Serialization;

namespace GalviDex.Platform.Portals.XMLNodes
{
    [Serializable]
    [XmlRoot("root")]
    public class Root
    {
       
        [XmlElement("header")]
        public Header HeaderXml { get; set; }

        [XmlElement("local")]
        public Local LocalXml { get; set; }
    }

    [Serializable]
    public class Header
    {
        [XmlElement("id")]
        public int Id { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("version")]
        public decimal Version { get; set; }

        [XmlElement("date")]
        public DateTime Date { get; set; }

        [XmlElement("type")]
        public string TypeString { get; set; }

        [XmlElement("file")]
        public string FileName { get; set; }
        
        [XmlElement("pic")]
        public string PicName { get; set; }

        /// <summary>
        /// Here the "local" element maps to a boolean flag, unlike the "local" element under root.
        /// </summary>
        [XmlElement("local")]
        public bool LocalOption { get; set; }
    }
}
