// Stand-in for EPLAN's API (Eplan.EplApi.DataModel, .EObjects, .HEServices): only the members the add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.StandIn;

namespace Eplan.EplApi.DataModel
{
    public class AnyPropertyId
    {
        public int AsInt { get; private set; }

        public int Index { get; set; }

        public void SetPropertyId(int propertyNr)
        {
            AsInt = propertyNr;
        }
    }

    public class PropertyDefinition
    {
        public enum PropertyType
        {
            String,
            MultiLangString,
            DateTime,
        }

        public PropertyDefinition(AnyPropertyId id)
        {
        }

        public PropertyType Type { get; set; }

        public bool IsIndexed { get; set; }

        public bool IsReadOnly { get; set; }

        public int MaxIndex { get; set; }
    }

    /// <summary>One property value: empty, a text or a multi-language text.</summary>
    public class PropertyValue
    {
        private readonly object _value;

        public PropertyValue(object value)
        {
            _value = value;
        }

        public PropertyDefinition Definition
        {
            get { return new PropertyDefinition(null) { Type = _value is MultiLangString ? PropertyDefinition.PropertyType.MultiLangString : PropertyDefinition.PropertyType.String }; }
        }

        public bool IsEmpty
        {
            get { return _value == null || (_value as MultiLangString)?.IsEmpty == true || (_value as string) == string.Empty; }
        }

        public PropertyValue this[int index]
        {
            get { return this; }
        }

        public MultiLangString ToMultiLangString()
        {
            var mls = _value as MultiLangString;
            if (mls == null)
            {
                mls = new MultiLangString();
                mls.SetAsString(Convert.ToString(_value));
            }
            return mls;
        }

        public override string ToString()
        {
            return Convert.ToString(_value);
        }

        public static implicit operator PropertyValue(MultiLangString value)
        {
            return new PropertyValue(value);
        }

        public static implicit operator PropertyValue(string value)
        {
            return new PropertyValue(value);
        }

        public static implicit operator PropertyValue(DateTime value)
        {
            return new PropertyValue(value);
        }

        public static explicit operator MultiLangString(PropertyValue value)
        {
            return value.ToMultiLangString();
        }
    }

    public class StorableObjectPropertyList
    {
        private readonly Dictionary<int, PropertyValue> _values = new Dictionary<int, PropertyValue>();

        public bool Exists(AnyPropertyId id)
        {
            return _values.ContainsKey(id.AsInt);
        }

        public PropertyValue this[AnyPropertyId id]
        {
            get
            {
                PropertyValue value;
                return _values.TryGetValue(id.AsInt, out value) ? value : new PropertyValue(null);
            }
            set { _values[id.AsInt] = value; }
        }

        public PropertyValue PROPUSER_DBOBJECTID
        {
            get { return new PropertyValue(null); }
        }
    }

    public class StorableObject
    {
        private readonly StorableObjectPropertyList _properties = new StorableObjectPropertyList();

        public StorableObjectPropertyList Properties
        {
            get { return _properties; }
        }

        public Project Project { get; internal set; }
    }

    public class Project : StorableObject
    {
        public string ProjectName { get; internal set; }
    }

    public interface IArticleUser
    {
        ArticleReference[] ArticleReferences { get; }
    }

    public class Page : StorableObject
    {
        public string Name { get; internal set; }

        public Function[] Functions { get; internal set; }
    }

    public class Function : StorableObject, IArticleUser
    {
        public string Name { get; internal set; }

        public Function ParentFunction { get; internal set; }

        public ArticleReference[] ArticleReferences { get; internal set; }
    }

    public class Article : StorableObject
    {
        public string PartNr { get; internal set; }

        public string VariantNr { get; internal set; }
    }

    public class ArticleReference : StorableObject
    {
        public int ReferencePos { get; internal set; }

        public int Count { get; internal set; }

        public string PartNr
        {
            get { return Article.PartNr; }
        }

        public Article Article { get; internal set; }
    }

    public class FunctionsFilter
    {
    }

    public class DMObjectsFinder
    {
        public DMObjectsFinder(Project project)
        {
        }

        public PLC[] GetPLCs(FunctionsFilter filter)
        {
            return new PLC[0];
        }

        public TerminalStrip[] GetTerminalStrips(FunctionsFilter filter)
        {
            return new TerminalStrip[0];
        }
    }

    public class Transaction : IDisposable
    {
        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class TransactionManager
    {
        public Transaction CreateTransaction()
        {
            return new Transaction();
        }
    }

    public class UndoStep : IDisposable
    {
        public void CloseUndo()
        {
        }

        public void Dispose()
        {
        }
    }

    public class UndoManager
    {
        public UndoStep CreateUndoStep()
        {
            return new UndoStep();
        }
    }
}

namespace Eplan.EplApi.DataModel.EObjects
{
    public class PLC : Function
    {
    }

    public class TerminalStrip : Function
    {
    }
}

namespace Eplan.EplApi.HEServices
{
    using Eplan.EplApi.DataModel;

    /// <summary>
    /// The selection of the host's project file: selected pages and functions, each function with
    /// its article references. Functions on a selected page or nested in a selected function belong
    /// to SelectionRecursive.
    /// </summary>
    public class SelectionSet
    {
        private Project _project;
        private readonly List<StorableObject> _selection = new List<StorableObject>();
        private readonly List<StorableObject> _recursive = new List<StorableObject>();

        public bool LockProjectByDefault { get; set; }

        public bool LockSelectionByDefault { get; set; }

        public Project GetCurrentProject(bool showDialog)
        {
            Load();
            return _project;
        }

        public StorableObject[] Selection
        {
            get
            {
                Load();
                return _selection.ToArray();
            }
        }

        public StorableObject[] SelectionRecursive
        {
            get
            {
                Load();
                return _recursive.ToArray();
            }
        }

        private void Load()
        {
            if (_project != null || Host.ProjectFile == null)
            {
                return;
            }

            var root = XDocument.Load(Host.ProjectFile).Root;
            _project = new Project { ProjectName = (string)root.Attribute("name") };
            foreach (var pageElement in root.Elements("page"))
            {
                var page = new Page { Name = (string)pageElement.Attribute("name"), Project = _project };
                page.Functions = pageElement.Elements("function").Select(f => ReadFunction(f, null, IsSelected(f) || IsSelected(pageElement))).ToArray();
                if (IsSelected(pageElement))
                {
                    _selection.Add(page);
                    _recursive.Add(page);
                }
            }
        }

        private Function ReadFunction(XElement element, Function parent, bool inSelection)
        {
            var function = new Function { Name = (string)element.Attribute("name"), ParentFunction = parent, Project = _project };
            function.ArticleReferences = element.Elements("article").Select((a, i) => new ArticleReference
            {
                ReferencePos = i + 1,
                Count = (int?)a.Attribute("count") ?? 1,
                Article = new Article { PartNr = (string)a.Attribute("partNr"), VariantNr = (string)a.Attribute("variant") ?? "1" },
                Project = _project
            }).ToArray();

            if (IsSelected(element))
            {
                _selection.Add(function);
            }
            if (inSelection)
            {
                _recursive.Add(function);
            }
            foreach (var child in element.Elements("function"))
            {
                ReadFunction(child, function, inSelection || IsSelected(child));
            }
            return function;
        }

        private static bool IsSelected(XElement element)
        {
            return (bool?)element.Attribute("selected") ?? false;
        }
    }

    public class ProjectPaths
    {
        public string Projects { get; internal set; }
    }

    public class ProjectManager
    {
        public bool LockProjectByDefault { get; set; }

        public ProjectPaths Paths
        {
            get { return new ProjectPaths { Projects = global::System.IO.Path.GetDirectoryName(Host.ProjectFile ?? string.Empty) }; }
        }
    }
}
