// Stand-in for EPLAN's API (Eplan.EplApi.MasterData): the parts database, read from and written
// back to the XML file the host names:
// <parts><part partNr="PXC.1234" variant="1"><free index="1">nl_NL@text;</free></part></parts>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.StandIn;

namespace Eplan.EplApi.MasterData
{
    public class MDPartsManagement
    {
        public MDPartsDatabase OpenDatabase()
        {
            return new MDPartsDatabase(Host.PartsDatabaseFile);
        }
    }

    public class MDPartsDatabase
    {
        private readonly string _file;
        private readonly XDocument _document;
        private readonly List<MDPart> _parts;

        internal MDPartsDatabase(string file)
        {
            _file = file;
            _document = XDocument.Load(file);
            _parts = _document.Root.Elements("part").Select(e => new MDPart(e)).ToList();
            IsOpen = true;
        }

        public bool IsOpen { get; private set; }

        public MDPart GetPart(string partNr)
        {
            return _parts.FirstOrDefault(p => p.PartNr == partNr);
        }

        public MDPart GetPart(string partNr, string variantNr)
        {
            return _parts.FirstOrDefault(p => p.PartNr == partNr && p.Variant == variantNr);
        }

        /// <summary>Parts matching every set field of the filter (all parts for an empty filter).</summary>
        public MDPart[] GetParts(MDPartsDatabaseItemPropertyList filter)
        {
            return _parts.Where(p => filter.ARTICLE_PARTNR == null || p.PartNr == filter.ARTICLE_PARTNR).ToArray();
        }

        public MDPart[] GetParts(MDPartsDatabaseItemPropertyList filter, MDPartsDatabaseItemPropertyList secondFilter)
        {
            return GetParts(filter);
        }

        /// <summary>Writes the parts back to the file and closes the database.</summary>
        public void Close()
        {
            foreach (var part in _parts)
            {
                part.Save();
            }
            _document.Save(_file);
            IsOpen = false;
        }
    }

    public class MDPartsDatabaseItemPropertyList : IDisposable
    {
        public string ARTICLE_PARTNR { get; set; }

        public string ARTICLE_TYPENR { get; set; }

        public void Dispose()
        {
        }
    }

    public class MDPartsDatabaseItem
    {
        public class Enums
        {
            public enum Type
            {
                Article,
                AccessoryList,
            }
        }
    }

    public class MDConnectionPointInfo
    {
    }

    public class MDAccessoryListPosition
    {
        public string PartNr { get; set; }
    }

    public class MDAccessoryList
    {
        public MDAccessoryListPosition[] AccessoryListPositions { get; set; }
    }

    public class MDAccessoryPosition
    {
        public MDPartsDatabaseItem.Enums.Type Type { get; set; }

        public string Name { get; set; }

        public MDAccessoryList AccessoryList { get; set; }
    }

    /// <summary>The free data values of a part, by index.</summary>
    public class MDFreeDataValues
    {
        internal readonly Dictionary<int, MultiLangString> Values = new Dictionary<int, MultiLangString>();

        public PropertyValue this[int index]
        {
            get
            {
                MultiLangString value;
                return new PropertyValue(Values.TryGetValue(index, out value) ? value : null);
            }
            set { Values[index] = value.ToMultiLangString(); }
        }
    }

    public class MDPartPropertyList
    {
        private readonly MDFreeDataValues _freeDataValues = new MDFreeDataValues();

        public MDFreeDataValues ARTICLE_FREE_DATA_VALUE
        {
            get { return _freeDataValues; }
        }
    }

    public class MDPart
    {
        private readonly XElement _element;
        private readonly MDPartPropertyList _properties = new MDPartPropertyList();

        internal MDPart(XElement element)
        {
            _element = element;
            foreach (var free in element.Elements("free"))
            {
                var value = new MultiLangString();
                value.SetAsString(free.Value);
                _properties.ARTICLE_FREE_DATA_VALUE.Values[(int)free.Attribute("index")] = value;
            }
        }

        public string PartNr
        {
            get { return (string)_element.Attribute("partNr"); }
        }

        internal string Variant
        {
            get { return (string)_element.Attribute("variant") ?? "1"; }
        }

        public MDPartPropertyList Properties
        {
            get { return _properties; }
        }

        public MDAccessoryPosition[] AccessoryPositions
        {
            // This stub always returns an empty array, so no part has accessories, whereas EPLAN
            // returns the accessory positions stored with the part.
            get { return new MDAccessoryPosition[0]; }
        }

        internal void Save()
        {
            _element.Elements("free").Remove();
            foreach (var value in _properties.ARTICLE_FREE_DATA_VALUE.Values.OrderBy(v => v.Key).Where(v => !v.Value.IsEmpty))
            {
                _element.Add(new XElement("free", new XAttribute("index", value.Key), value.Value.GetAsString()));
            }
        }
    }
}
