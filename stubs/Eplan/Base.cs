// Stand-in for EPLAN's API (Eplan.EplApi.Base and Eplan.EplApi.System): only the members the add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.StandIn;

namespace Eplan.EplApi.Base
{
    /// <summary>Reads EPLAN's settings from the store the host fills.</summary>
    public class Settings : IDisposable
    {
        private static List<string> Values(string name)
        {
            List<string> values;
            return Host.Settings.TryGetValue(name, out values) ? values : new List<string>();
        }

        public string GetStringSetting(string name, int index)
        {
            var values = Values(name);
            return index < values.Count ? values[index] : string.Empty;
        }

        public int GetCountOfValues(string name)
        {
            return Values(name).Count;
        }

        public int GetCountOfDefaultValues(string name)
        {
            return Values(name).Count;
        }

        public bool ExistSetting(string name)
        {
            return Host.Settings.ContainsKey(name);
        }

        public void Dispose()
        {
        }
    }

    public class ProjectSettings : Settings
    {
        public ProjectSettings(Project project)
        {
        }
    }

    public class SchemeSetting
    {
        public void Init(string name)
        {
        }
    }

    public class ISOCode
    {
        public enum Language
        {
            L___ = 0,
            L_en_US,
            L_en_GB,
            L_de_DE,
            L_nl_NL,
            L_fr_FR,
            L_cs_CZ,
            L_pl_PL,
        }

        private readonly string _code;

        public ISOCode(string code)
        {
            _code = code;
        }

        /// <summary>"nl_NL" gives L_nl_NL; an unknown code the neutral language.</summary>
        public Language GetNumber()
        {
            Language language;
            return Enum.TryParse("L_" + _code, out language) ? language : Language.L___;
        }

        internal static string Code(Language language)
        {
            return language == Language.L___ ? "??_??" : language.ToString().Substring(2);
        }
    }

    public class LanguageList
    {
        internal readonly List<ISOCode.Language> Languages = new List<ISOCode.Language>();

        public bool Contains(ISOCode.Language language)
        {
            return Languages.Contains(language);
        }
    }

    /// <summary>A text in several languages, written as "nl_NL@text;en_US@text;" in the stand-in's files.</summary>
    public class MultiLangString
    {
        private readonly Dictionary<ISOCode.Language, string> _texts = new Dictionary<ISOCode.Language, string>();

        public void AddString(ISOCode.Language language, string text)
        {
            _texts[language] = text;
        }

        public string GetString(ISOCode.Language language)
        {
            string text;
            return _texts.TryGetValue(language, out text) ? text : string.Empty;
        }

        public string GetStringToDisplay(ISOCode.Language language)
        {
            string text;
            return _texts.TryGetValue(language, out text) ? text : _texts.Values.FirstOrDefault() ?? string.Empty;
        }

        public void GetLanguageList(ref LanguageList languageList)
        {
            languageList.Languages.Clear();
            languageList.Languages.AddRange(_texts.Keys);
        }

        public bool IsEmpty
        {
            get { return _texts.Count == 0; }
        }

        public string GetAsString()
        {
            return string.Concat(_texts.Select(t => ISOCode.Code(t.Key) + "@" + t.Value.Replace("@", "@@").Replace(";", ";;") + ";"));
        }

        public void SetAsString(string text)
        {
            _texts.Clear();
            var i = 0;
            while (i + 6 <= text.Length && text[i + 5] == '@')
            {
                var language = new ISOCode(text.Substring(i, 5)).GetNumber();
                var value = new StringBuilder();
                i += 6;
                for (; i < text.Length; i++)
                {
                    var doubled = i + 1 < text.Length && text[i + 1] == text[i];
                    if (text[i] == ';' && !doubled)
                    {
                        i++;
                        break;
                    }
                    if ((text[i] == ';' || text[i] == '@') && doubled)
                    {
                        i++;
                    }
                    value.Append(text[i]);
                }
                _texts[language] = value.ToString();
            }
        }

        public override string ToString()
        {
            return GetAsString();
        }
    }

    public enum MessageLevel
    {
        Message,
        Warning,
        Error,
    }

    /// <summary>FixMessage writes the message to standard error, where the host's messages go.</summary>
    public class BaseException : Exception
    {
        private readonly MessageLevel _level;

        public BaseException(string message, MessageLevel level) : base(message)
        {
            _level = level;
        }

        public void FixMessage()
        {
            Console.Error.WriteLine("EPLAN " + _level + ": " + Message);
        }
    }

    public class Progress : IDisposable
    {
        public Progress(string name)
        {
        }

        public void SetTitle(string title)
        {
        }

        public void ShowImmediately()
        {
        }

        public void BeginPart(double step, string title)
        {
        }

        public void EndPart(bool close)
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Eplan.EplApi.System
{
    public class EplApplication
    {
        public string Version
        {
            get { return Host.Version; }
        }
    }
}
