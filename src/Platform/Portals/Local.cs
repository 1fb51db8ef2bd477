/*
 * Serializable XML node holding a file name and a path, read from the "file" and "path" elements.
 */
using System;
using System.Xml.Serialization;

namespace GalviDex.Platform.Portals
{
    [Serializable]
    public class Local
    {
        [XmlElement("file")]
        public string FileName { get; set; }
        [XmlElement("path")]
        public string Path { get; set; }
    }
}
