using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.EObjects;
using Eplan.EplApi.Gui;
using Eplan.EplApi.HEServices;
using Language = Eplan.EplApi.Base.ISOCode.Language;
using System.Globalization;
using System.IO;
using Eplan.EplApi.MasterData;
using ObteMex.Localization;
using ObteMex.Model;
namespace Eplan.EplAddin.ObteMex.Utils
{
    /// <summary>
    /// Static helpers that read and write properties on the selected project, its objects and
    /// master-data parts, and collect the selected devices for quoting.
    /// </summary>
    public static class P8Utils
    {
        /// <summary>
        /// Returns P8 property value of the selected object in Primary languageslist. Automatically select translation- if more exists.
        /// </summary>
        /// <param name="oPl">Selected Object</param>
        /// <param name="oApi">Id of the specified Eplan property</param>
        /// <returns>String value of specified property by property ID and index in Primary languageList</returns>
        public static string GetProperty(StorableObject oPl, AnyPropertyId oApi)
        {
            // The list built here starts with the neutral language, then the project's displayed
            // languages in their setting order.
            var l = GetProjectDisplayedLanguagesList(oPl.Project);

            // The list is passed on by reference, so the overload below may append the neutral
            // language to it.
            return GetProperty(oPl, oApi, l);
        }

        /// <summary>
        /// Returns P8 property value of the selected object.
        /// </summary>
        /// <param name="oPl">Selected Object</param>
        /// <param name="oApi">Id of the specified Eplan property</param>
        /// <param name="lLang">Languages to look for, in order of preference</param>
        /// <returns>String value of specified property by property ID and index in translationList</returns>
        public static string GetProperty(StorableObject oPl, AnyPropertyId oApi, List<Eplan.EplApi.Base.ISOCode.Language> lLang)
        {
            var StObjProp = oPl.Properties;
            var idx = oApi.Index;

            // The neutral language is appended, which changes the caller's list, so a later search
            // always ends with it as a last resort.
            if (!lLang.Contains(Eplan.EplApi.Base.ISOCode.Language.L___))
            {
                lLang.Add(Eplan.EplApi.Base.ISOCode.Language.L___);
            }

            // A missing property does not throw: it is reported through the message system and the
            // method returns an empty string.
            if (StObjProp.Exists(oApi))
            {
                if (oApi != null && StObjProp != null)
                {
                    bool bMLS = Eplan.EplApi.DataModel.PropertyDefinition.PropertyType.MultiLangString == StObjProp[oApi].Definition.Type;

                    // Non-indexed properties ignore the index carried by the id.
                    if (!StObjProp[oApi].Definition.IsIndexed)
                    {
                        if (!bMLS)
                        {
                            try
                            {
                                return StObjProp[oApi].ToString();
                            }
                            catch
                            {

                            }

                            return "";
                        }
                        else
                        {
                            try
                            {
                                // The first language in lLang that the string actually holds wins,
                                // so the order of lLang is the order of preference.
                                MultiLangString mls = (MultiLangString)StObjProp[oApi];

                                LanguageList sl = new LanguageList();
                                mls.GetLanguageList(ref sl);
                                var bIsNeutral = false;

                                foreach (var language in lLang)
                                {
                                    if (language == Eplan.EplApi.Base.ISOCode.Language.L___)
                                    {
                                        bIsNeutral = true;
                                    }
                                    if (sl.Contains(language))
                                    {
                                        return mls.GetString(language);
                                    }
                                }

                                // No listed language was present, so fall back to what the tool
                                // displays for the neutral language.
                                if (bIsNeutral)
                                {
                                    return mls.GetStringToDisplay(Eplan.EplApi.Base.ISOCode.Language.L___);
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                    else
                    {
                        // Indexes are 1-based, so index 0 or one past MaxIndex returns an empty
                        // string without reading anything.
                        if (idx > 0 && idx <= StObjProp[oApi].Definition.MaxIndex)
                        {
                            if (!bMLS)
                            {
                                try
                                {
                                    return StObjProp[oApi][idx].ToString();
                                }
                                catch
                                {

                                }

                                return "";
                            }
                            else
                            {
                                try
                                {
                                    MultiLangString mls = (MultiLangString)StObjProp[oApi][idx];
                                    LanguageList sl = new LanguageList();
                                    mls.GetLanguageList(ref sl);
                                    bool bIsNeutral = false;
                                    foreach (var language in lLang)
                                    {
                                        if (language == Eplan.EplApi.Base.ISOCode.Language.L___)
                                        {
                                            bIsNeutral = true;
                                        }
                                        if (sl.Contains(language))
                                        {
                                            return mls.GetString(language);
                                        }
                                    }

                                    if (bIsNeutral)
                                    {
                                        return mls.GetStringToDisplay(Eplan.EplApi.Base.ISOCode.Language.L___);
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
            }
            else
            {
                new Eplan.EplApi.Base.BaseException(string.Format("Error: Property number '{0}' with index '{1}' does not exist.", oApi.AsInt.ToString(),
                    idx.ToString()), MessageLevel.Error).FixMessage();
            }

            return "";
        }

        /// <summary>
        /// Writes only the nl_NL entry of the part's free data value at this index, keeping the
        /// other languages already stored.
        /// </summary>
        internal static void SetFreePropertyInDutch(Eplan.EplApi.MasterData.MDPart eplanPart, string value, int index)
        {
            var mdp = eplanPart.Properties.ARTICLE_FREE_DATA_VALUE[index];
            List<Language> lliLang = new List<Language>();
            lliLang.Add(Eplan.EplApi.Base.ISOCode.Language.L_nl_NL);

            MultiLangString mls = null;

            if (mdp.IsEmpty)
            {
                mls = new MultiLangString();
            }
            else
            {
                mls = mdp.ToMultiLangString();
            }

            foreach (var lang in lliLang)
            {
                string newstr = value;
                if (!string.IsNullOrEmpty(newstr))
                {
                    // A '¶' in the input becomes a line break in the stored text, for example
                    // "A¶B" is stored as "A", new line, "B".
                    newstr = newstr.Replace("¶", "\n");
                }

                mls.AddString(lang, newstr);
            }

            eplanPart.Properties.ARTICLE_FREE_DATA_VALUE[index] = mls;
        }

        /// <summary>
        /// Returns an empty string when the slot is empty; otherwise returns only the nl_NL text,
        /// whatever other languages it holds.
        /// </summary>
        internal static string GetFreePropertyInDutch(Eplan.EplApi.MasterData.MDPart eplanPart, int index)
        {
            if(eplanPart.Properties.ARTICLE_FREE_DATA_VALUE[index].IsEmpty)
            {
                return string.Empty;
            }
            return eplanPart.Properties.ARTICLE_FREE_DATA_VALUE[index].ToMultiLangString().GetString(Language.L_nl_NL);
        }

        /// <summary>
        /// Sets value to P8 property. By default it sets value to the neutral language in multilang string.
        /// </summary>
        /// <param name="oSt">StorableObject - selected object</param>
        /// <param name="propertyNr">Property number</param>
        /// <param name="value">value to be set</param>
        public static void SetProperty(StorableObject oSt, int propertyNr, string value)
        {
            // When the number is invalid, GetAnyPropId returns null, and the exception that
            // follows is logged and rethrown by the overload below.
            SetProperty(oSt.Properties, GetAnyPropId(propertyNr), value);
        }

        /// <summary>
        /// Sets value to P8 property without indexes. By default it sets value to the neutral language in multilang string.
        /// </summary>
        /// <param name="oSt">StorableObject - selected object</param>
        /// <param name="id">Property Id</param>
        /// <param name="value">value to be set</param>
        public static void SetProperty(StorableObject oSt, AnyPropertyId id, string value)
        {
            SetProperty(oSt.Properties, id, value);
        }

        /// <summary>
        /// Sets value to P8 property without indexes. By default it sets value to the neutral language in multilang string.
        /// </summary>
        /// <param name="props">property list, which contains property</param>
        /// <param name="id">Property Id</param>
        /// <param name="value">value to be set</param>
        public static void SetProperty(StorableObjectPropertyList props, AnyPropertyId id, string value)
        {
            // Only the neutral language entry is written, and the other languages in a
            // multi-language value stay untouched.
            List<Eplan.EplApi.Base.ISOCode.Language> lELang = new List<Eplan.EplApi.Base.ISOCode.Language>();
            lELang.Add(Eplan.EplApi.Base.ISOCode.Language.L___);

            SetProperty(props, id, lELang, value);
        }

        /// <summary>
        /// Sets value to P8 property. A '¶' in the string value is replaced by a new line.
        /// </summary>
        /// <param name="props"></param>
        /// <param name="id"></param>
        /// <param name="lELang"></param>
        /// <param name="value"></param>
        public static void SetProperty(StorableObjectPropertyList props, AnyPropertyId id, List<Eplan.EplApi.Base.ISOCode.Language> lELang, string value)
        {
            try
            {
                if (props != null)
                {
                    // The read-only check uses the definition of the id, before props[id] is read.
                    PropertyDefinition pd = new PropertyDefinition(id);

                    if (!pd.IsReadOnly)
                    {
                        if (props[id].Definition.IsIndexed)
                        {
                            // Indexed properties need an index from 1 to MaxIndex; anything
                            // outside that range is logged and nothing is written.
                            if (id.Index <= 0 || id.Index > props[id].Definition.MaxIndex)
                            {
                                new BaseException("Wrong EPLAN P8 property ID - " + id.AsInt.ToString(), MessageLevel.Error).FixMessage();
                                return;
                            }
                        }

                        if (pd.Type == PropertyDefinition.PropertyType.MultiLangString)
                        {
                            MultiLangString mls = null;

                            // Existing translations are loaded first so that writing one language
                            // does not erase the others.
                            PropertyValue pv = props[id];


                            if (pv.IsEmpty)
                            {
                                mls = new MultiLangString();
                            }
                            else
                            {
                                mls = pv.ToMultiLangString();
                            }

                            foreach (var lang in lELang)
                            {
                                string newstr = value;
                                if (!string.IsNullOrEmpty(newstr))
                                {
                                    newstr = newstr.Replace("¶", "\n");
                                }

                                mls.AddString(lang, newstr);
                            }

                            props[id] = mls;
                        }
                        else if (pd.Type == PropertyDefinition.PropertyType.DateTime)
                        {
                            try
                            {
                                DateTime dt;
                                // The parse formats are tried from most specific to least
                                // specific; TryParse uses the current culture, so the same text
                                // can give another date on another machine.
                                if (DateTime.TryParseExact(value, "MM/dd/yyyy HH:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                                {
                                    props[id] = dt;
                                }
                                else if (DateTime.TryParseExact(value, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                                {
                                    props[id] = dt;
                                }
                                else if (DateTime.TryParse(value, out dt))
                                {
                                    props[id] = dt;
                                }
                                else
                                {
                                    // Text that cannot be parsed is handed to the property as a
                                    // string.
                                    props[id] = value;
                                }
                            }
                            catch
                            {
                                new BaseException("Wrong EPLAN P8 property value of DateTime format - " + id.AsInt.ToString() + ". Format of DD-MM-YYYY needed.", MessageLevel.Error).FixMessage();
                                props[id] = value;
                            }
                        }
                        else
                        {
                            string newstr = value;
                            if (!string.IsNullOrEmpty(newstr))
                            {
                                newstr = newstr.Replace("¶", "\n");
                            }

                            props[id] = newstr;
                        }
                    }
                    else
                    {
                        new BaseException("Wrong EPLAN P8 property ID - " + id.AsInt.ToString() + ". Property is readonly.", MessageLevel.Error).FixMessage();
                    }
                }
                else
                {
                    new BaseException("Wrong EPLAN P8 property ID - " + id.AsInt.ToString() + ". Property does not exist.", MessageLevel.Error).FixMessage();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown, so callers still have to handle the
                // exception.
                new BaseException(string.Format("Wrong EPLAN P8 property ID - " + id?.AsInt.ToString() + ": " + ex.Message), MessageLevel.Error).FixMessage();
                throw;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the number is not accepted as a property id.
        /// </summary>
        public static AnyPropertyId GetAnyPropId(int propertyNr)
        {
            try
            {
                AnyPropertyId id = new AnyPropertyId();
                id.SetPropertyId(propertyNr);

                return id;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The index is set after the id; it is not checked here against MaxIndex.
        /// </summary>
        public static AnyPropertyId GetAnyPropId(int propertyNr, short index)
        {
            try
            {
                AnyPropertyId id = new AnyPropertyId();
                id.SetPropertyId(propertyNr);
                id.Index = index;
                return id;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns Property of selected Project based on P8 Property ID.
        /// </summary>
        /// <param name="propertyNumber">P8 Property ID</param>
        /// <returns>Value of the property in the first displayed project language</returns>
        public static string GetSelectedProjectPropertyValue(int propertyNumber)
        {
            var propertyID = GetAnyPropId(propertyNumber);
            // Only the first displayed language is searched, and GetProperty adds the neutral
            // language as a fallback.
            return GetProperty(GetSelectedProject(), propertyID, new List<Language>() { GetFirstProjectDisplayedLanguage() });
        }

        /// <summary>
        /// Updates Property of selected Project based on P8 Property ID.
        /// </summary>
        /// <param name="propertyNumber">P8 Property ID</param>
        /// <param name="value">Value assign to property</param>
        public static void UpdateProjectPropertyValue(int propertyNumber, string value)
        {
            var propertyID = GetAnyPropId(propertyNumber);
            // The value is written into the first displayed language only, not into the neutral
            // one.
            SetProperty(GetSelectedProject().Properties, propertyID, new List<Language>() { GetFirstProjectDisplayedLanguage() }, value);
        }

        /// <summary>
        /// Gets string from MultiLangString based on language list.
        /// </summary>
        /// <param name="oMLS">MultiLangString</param>
        /// <param name="oProject">Project</param>
        /// <returns>Relevant value from MultiLangString</returns>
        public static string GetValueFromMLString(Eplan.EplApi.Base.MultiLangString oMLS, Project oProject)
        {
            // This list starts with the neutral language, so a neutral entry is preferred over the
            // displayed languages.
            var langList = GetProjectDisplayedLanguagesList(oProject);

            foreach (var language in langList)
            {
                var oTempLanguageList = new LanguageList();
                oMLS.GetLanguageList(ref oTempLanguageList);
                if (oTempLanguageList.Contains(language))
                {
                    return oMLS.GetString(language);
                }
            }
            // Returns an empty string when the string holds none of the project languages.
            return string.Empty;
        }

        /// <summary>
        /// Retrieves the selected project.
        /// </summary>
        /// <returns></returns>
        public static Project GetSelectedProject()
        {
            var selectionSet = new Eplan.EplApi.HEServices.SelectionSet();
            // The project is locked when it is read; GetCurrentProject(false) asks for the current
            // project without a selection dialog.
            selectionSet.LockProjectByDefault = true;
            return selectionSet.GetCurrentProject(false);
        }

        /// <summary>
        /// Retrieves the name of the selected project.
        /// </summary>
        /// <returns></returns>
        public static string GetSelectedProjectName()
        {
            var selectionSet = new Eplan.EplApi.HEServices.SelectionSet();
            selectionSet.LockProjectByDefault = true;
            // This throws a NullReferenceException when no project is current.
            return selectionSet.GetCurrentProject(false).ProjectName;
        }

        /// <summary>
        /// Retrieves the default project path.
        /// </summary>
        /// <returns>Default project path</returns>
        public static string GetDefaultProjectPath()
        {
            var eplanManager = new ProjectManager();
            return eplanManager.Paths.Projects;
        }

        /// <summary>
        /// Retrieves the selected storable objects.
        /// </summary>
        /// <returns></returns>
        public static StorableObject[] GetSelectedStorableObjects()
        {
            SelectionSet oSel = new SelectionSet();
            return oSel.Selection;
        }

        /// <summary>
        /// Retrieves the EPLAN user GUI language.
        /// </summary>
        /// <returns></returns>
        public static string GetEplanUserGuiLanguage()
        {
            string sLanguage = "";
            //Open the setting that contains the GUI language, and return its value (1st parameter)
            using (Settings oSettings = new Settings())
            {
                sLanguage = oSettings.GetStringSetting("USER.SYSTEM.GUI.LANGUAGE", 0);
            }
            return sLanguage;
        }

        /// <summary>
        /// Retrieves the EPLAN user GUI language as language.
        /// </summary>
        /// <returns></returns>
        public static Language GetEplanUserGuiLanguageAsLanguage()
        {
            // The setting text is trimmed before it is converted to a language code.
            return new ISOCode(GetEplanUserGuiLanguage().Trim()).GetNumber();
        }

        /// <summary>
        /// Converts string to language
        /// </summary>
        /// <param name="languageAsString"></param>
        /// <returns></returns>
        static Language GetStringAsLanguage(string languageAsString)
        {
            // Null or empty input maps to the neutral language, so callers never get an exception
            // for blank settings.
            if (string.IsNullOrEmpty(languageAsString))
            {
                return Language.L___;
            }
            return new ISOCode(languageAsString.Trim()).GetNumber();
        }

        /// <summary>
        /// Retrieves the first displayed language of the selected project.
        /// </summary>
        /// <returns></returns>
        public static Language GetFirstProjectDisplayedLanguage()
        {
            var languages = GetProjectDisplayedLanguages().Split(';');
            var language = Language.L___;
            // The entry "##_##" stands for the user's GUI language instead of a fixed language.
            if (languages[0] == "##_##")
            {
                language = GetEplanUserGuiLanguageAsLanguage();
            }
            else
            {
                // Only the first entry of the ';'-separated setting is used.
                language = GetStringAsLanguage(languages[0]);
            }

            return language;
        }

        /// <summary>
        /// Retrieves the displayed languages of the selected project.
        /// </summary>
        /// <returns></returns>
        public static string GetProjectDisplayedLanguages()
        {
            string GUILanguage = "";
            //Open the setting that contains the displayed languages, and return its value (1st parameter)
            using (ProjectSettings oSettings = new ProjectSettings(GetSelectedProject()))
            {
                GUILanguage = oSettings.GetStringSetting("TRANSLATEGUI.DISPLAYED_LANGUAGES", 0);
            }
            return GUILanguage;
        }

        /// <summary>
        /// Retrieves the displayed languages of the selected project.
        /// </summary>
        /// <returns></returns>
        public static string[] GetLanguagesForProject()
        {
            return GetProjectDisplayedLanguages().Split(';');
        }

        /// <summary>
        /// Retrieves the project displayed languages list.
        /// </summary>
        /// <param name="oProject"></param>
        /// <returns></returns>
        public static List<Language> GetProjectDisplayedLanguagesList(Project oProject)
        {
            string langs;
            using (var pSet = new ProjectSettings(oProject))
            {
                langs = pSet.GetStringSetting("TRANSLATEGUI.DISPLAYED_LANGUAGES", 0);
            }
            // An empty setting still yields one empty entry, which is then converted like any
            // other entry.
            var sLanguages = langs.Split(';');
            var langList = new List<Language>();
            // The neutral language goes first, so GetProperty and GetValueFromMLString prefer it
            // over every displayed language.
            langList.Add(Language.L___);
            foreach(var lang in sLanguages)
            {
                var isoLang = new ISOCode(lang.Trim());
                langList.Add(isoLang.GetNumber());
            }
            return langList;
        }

        /// <summary>
        /// Retrieves the labelling schemas.
        /// </summary>
        /// <returns></returns>
        public static SchemeSetting GetLabellingSchemes()
        {
            SchemeSetting scheme = new SchemeSetting();
            scheme.Init("USER.Labelling.Config");
            return scheme;
        }

        public static string GetAddonPath(string name)
        {
            // The add-in's registered module path comes from the station setting, and only its
            // directory is returned.
            string settingString = string.Format("STATION.AF.ApiModules.{0}", name);
            using (Settings eplanAddonSettings = new Settings())
            {
                if (!eplanAddonSettings.ExistSetting(settingString))
                {
                    throw new Exception(string.Format("Can't find {0} Add-on settings!", name));
                }

                // Returns null when the setting exists but has no values; a missing setting throws
                // instead.
                if (eplanAddonSettings.GetCountOfDefaultValues(settingString) > 0)
                {
                    return System.IO.Path.GetDirectoryName(eplanAddonSettings.GetStringSetting(settingString, 0));
                }
            }

            return null;
        }

        /// <summary>
        /// Retrieves all the plcs.
        /// </summary>
        /// <returns></returns>
        public static PLC[] GetAllPLCs()
        {
            var selectedProject = GetSelectedProject();
            var finder = new DMObjectsFinder(selectedProject);
            return finder.GetPLCs(new FunctionsFilter());
        }

        /// <summary>
        /// Retrieves all the terminal strips.
        /// </summary>
        /// <returns></returns>
        public static TerminalStrip[] GetAllTerminalStrips()
        {
            var selectedProject = GetSelectedProject();
            var finder = new DMObjectsFinder(selectedProject);
            return finder.GetTerminalStrips(new FunctionsFilter());
        }

        /// <summary>
        /// This function calls at the project page top level selection object ID to got Internal DbObjectID
        /// </summary>
        /// <param name="oSt"></param>
        /// <returns></returns>
        public static string GetObjectId(StorableObject oSt)
        {
            // Object ids with more than three '/'-separated segments have their first segment cut
            // off; shorter ids are returned unchanged.
            var sID = oSt.Properties.PROPUSER_DBOBJECTID.ToString();
            if (sID == null)
            {
                return string.Empty;
            }
            var index = sID.Split('/');
            if (index.Length <= 3)
            {
                return sID;
            }
            return sID.Substring(sID.IndexOf('/') + 1);
        }

        /// <summary>
        /// This function calls to get first article by article position. 
        /// If not found it will get parent main article 
        /// This function is used to get main article for function
        /// </summary>
        /// <param name="oFunc"></param>
        /// <returns></returns>
        public static Article getMainArticleIncludingParent(Function oFunc)
        {
            // Falls back to the parent function only one level up, not further.
            Article oMainArt = null;
            oMainArt = getMainArticle(oFunc);

            if (oMainArt == null && oFunc.ParentFunction != null)
            {
                oMainArt = getMainArticle(oFunc.ParentFunction);
            }
            return oMainArt;
        }

        /// <summary>
        /// This function calls to get main article(reference position=1) of article reference
        /// This function is used to get main article for function
        /// </summary>
        /// <param name="oFunc"></param>
        /// <returns></returns>
        public static Article getMainArticle(Function oFunc)
        {
            if (oFunc.ArticleReferences != null)
            {
                if (oFunc.ArticleReferences.Length > 0)
                {
                    foreach (ArticleReference objArtRef in oFunc.ArticleReferences)
                    {
                        // Only the reference at position 1 counts as the main article; other
                        // positions are skipped.
                        if (objArtRef.ReferencePos == 1)
                        {
                            return objArtRef.Article;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// idFreepropertyIndex is the free-data slot that holds the trade number; the GTIN is read
        /// from the slot two above it.
        /// </summary>
        public static List<IEplanDevice> GetSelectedDevices(int idFreepropertyIndex)
        {
            List<IEplanDevice> devices = new List<IEplanDevice>();
            var selectionSet = new Eplan.EplApi.HEServices.SelectionSet();
            // A selected page's functions come both from the page and from the recursive
            // selection; each function is analysed once.
            var analysedFunctions = new HashSet<Function>();

            // Union removes duplicates, so an object that appears both directly and recursively is
            // only counted once.
            foreach (StorableObject obj in selectionSet.Selection.Union(selectionSet.SelectionRecursive))
            {
                var page = obj as Page;
                // Pages are expanded into their functions; other objects must be article users to
                // count.
                if (!(obj is IArticleUser) && page == null)
                {
                    continue;
                }

                var func = obj as Function;
                if (page != null)
                {
                    foreach (Function pageFunc in page.Functions)
                    {
                        if (analysedFunctions.Add(pageFunc))
                        {
                            AnalyseFunction(pageFunc, idFreepropertyIndex, ref devices);
                        }
                    }
                }
                else if (func != null && analysedFunctions.Add(func))
                {
                    AnalyseFunction(func, idFreepropertyIndex, ref devices);
                }
            }

            return devices;
        }

        /// <summary>
        /// Merges counts into existing entries: by device tag for parts missing from the database,
        /// by trade number for known parts, and by part number for parts without a trade number.
        /// </summary>
        private static void AnalyseFunction(Function func, int idFreepropertyIndex, ref List<IEplanDevice> outDevices)
        {
            var device_tag = func != null ? func.Name : string.Empty;

            if (func != null)
            {
                foreach (ArticleReference arRef in func.ArticleReferences)
                {
                    var thePart = MdbHelper.GetInstance.GetPart(arRef.PartNr);
                    if(thePart == null)
                    {
                        // Unknown parts are grouped by device tag, so two different unknown parts
                        // on one function become a single entry with a summed quantity; entries of
                        // known parts on the same function stay apart.
                        var part = outDevices.Find(a => a.DeviceTag.Equals(device_tag) && a.TradeId.Equals(StringDefinitions.PartNotInEplanDatabase.Value));

                        if (part != null)
                        {
                            part.Quantity += arRef.Count;
                        }
                        else
                        {
                            part = new EplanDevice(StringDefinitions.PartNotInEplanDatabase, arRef.Count)
                            {
                                GTIN = string.Empty,
                                PartNumber = arRef.PartNr,
                                DeviceTag = device_tag
                            };
                            outDevices.Add(part);
                        }
                    }
                    else
                    {
                        var idNumber = GetFreePropertyInDutch(thePart, idFreepropertyIndex);
                        // The GTIN slot is assumed to be two above the trade number slot; for
                        // example, index 3 reads the GTIN from slot 5.
                        var gtin = GetFreePropertyInDutch(thePart, idFreepropertyIndex + 2);
                        if (!string.IsNullOrEmpty(idNumber))
                        {
                            // Entries with the same trade number are merged even when they come
                            // from different part numbers or device tags; the first entry keeps
                            // its GTIN and tag.
                            var part = outDevices.Find(a => a.TradeId.Equals( idNumber));

                            if (part != null)
                            {
                                part.Quantity += arRef.Count;
                            }
                            else
                            {
                                part = new EplanDevice(idNumber, arRef.Count)
                                {
                                    GTIN = gtin,
                                    PartNumber = arRef.PartNr,
                                    DeviceTag = device_tag
                                };
                                outDevices.Add(part);
                            }
                        }
                        else
                        {
                            // With no trade number the match is on part number, and the entry is
                            // marked as missing from that database.
                            var part = outDevices.Find(a => a.PartNumber.Equals(arRef.PartNr));

                            if (part != null)
                            {
                                part.Quantity += arRef.Count;
                            }
                            else
                            {
                                part = new EplanDevice(StringDefinitions.PartNotInTuDatabase, arRef.Count)
                                {
                                    GTIN = string.Empty,
                                    PartNumber = arRef.PartNr,
                                    DeviceTag = device_tag
                                };
                                outDevices.Add(part);
                            }
                        }
                    }

                }
            }
        }
    }
}
