/*
 * Defines the object shape that XmlSerializer turns into the report XML and back. A Report holds
 * tool items, and each item carries its descriptive fields as XML attributes plus nested graphics
 * and properties lists. Graphics are polymorphic: the runtime subtype picks the element name, and
 * the shared value becomes element text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalviDex.GTCConverter
{
    [Serializable]
    public class Report
    {
        /// <summary>
        /// With no array attributes, this is written as a toolItems element wrapping one toolItem
        /// element per entry.
        /// </summary>
        public List<toolItem> toolItems = new List<toolItem>();
    }

    [Serializable]
    public class toolItem
    {
        /// <summary>
        /// Each string property here becomes an attribute on the toolItem element, and a null value
        /// leaves its attribute out.
        /// </summary>
        [XmlAttribute]
        public string organization { get; set; }

        [XmlAttribute]
        public string coatingCondition { get; set; }

        [XmlAttribute]
        public string grade { get; set; }

        [XmlAttribute]
        public string BSUCode { get; set; }

        [XmlAttribute]
        public string gtcGenericVersion { get; set; }

        [XmlAttribute]
        public string gtcType { get; set; }

        [XmlAttribute]
        public string dinType { get; set; }

        [XmlAttribute]
        public string mcType { get; set; }

        [XmlAttribute]
        public string isoDescription { get; set; }

        [XmlAttribute]
        public string isoType { get; set; }

        [XmlAttribute]
        public string description { get; set; }

        [XmlAttribute]
        public string orderNumber { get; set; }

        [XmlAttribute]
        public string catalogNumber { get; set; }

        [XmlAttribute]
        public string MaskNr { get; set; }

        /// <summary>
        /// Entries go under a graphics element, each child named model, image or drawing by its
        /// runtime type.
        /// </summary>
        [XmlArrayItem(typeof(model))]
        [XmlArrayItem(typeof(image))]
        [XmlArray()]
        [XmlArrayItem(typeof(drawing))]
        public List<graphic> graphics = new List<graphic>();

        public List<property> properties = new List<property>();
    }

    [Serializable]
    public class graphic
    {
        /// <summary>
        /// Subclasses override this with the same mapping, so their attributes sit beside the text
        /// content.
        /// </summary>
        [XmlText]
        public virtual string value { get; set; }
    }

    public class model : graphic
    {
        [XmlText]
        public override string value { get; set; }

        [XmlAttribute()]
        public string complexity { get; set; }

        [XmlAttribute()]
        public string format { get; set; }

    }

    public class drawing : graphic
    {
        [XmlText]
        public override string value { get; set; }

        [XmlAttribute]
        public string format { get; set; }
    }

    public class image : graphic
    {
        [XmlText]
        public override string value { get; set; }

        /// <summary>
        /// This appears in XML as the attribute "type", not as the property name.
        /// </summary>
        [XmlAttribute("type")]
        public string type_prop { get; set; }
    }
}
