/*
 * XML model of a properties document: a root element named properties with an optional comment
 * element and repeated entry elements, each carrying a key attribute and its value as text.
 * XmlSerializer maps comment by property name, so renaming that property changes the element it
 * reads.
 */
using System;
using System.Xml.Serialization;

namespace ObteMex.Configuration.Definitions
{
    [Serializable]
    [XmlRoot("properties")]
    public class Properties {
        
        private string commentField;
        
        private PropertiesEntry[] entryField;
        
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <summary>
        /// No wrapper element, so each entry element sits directly under properties.
        /// </summary>
        [XmlElement("entry")]
        public PropertiesEntry[] entry {
            get {
                return this.entryField;
            }
            set {
                this.entryField = value;
            }
        }
    }

    [XmlType(AnonymousType=true)]
    public class PropertiesEntry {
        
        private string keyField;
        
        private string valueField;
        
        [XmlAttribute]
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <summary>
        /// Element text, e.g. &lt;entry key="a"&gt;b&lt;/entry&gt; gives key a and Value b.
        /// </summary>
        [XmlText]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
