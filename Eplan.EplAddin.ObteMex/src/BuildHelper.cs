/*
 * Finds the installed version of an add-on by scanning each add-on install file that EPLAN lists
 * in its settings. It stops at the first file whose INSTALL entry starts with the given name and
 * whose STATION entry holds a Version setting. It returns null when no such file is found.
 */
using Eplan.EplApi.Base;
using System;
using System.Xml;

namespace Eplan.EplAddin.ObteMex
{
    public static class BuildHelper
    {
        public static string GetBuildNumber(string addonName)
        {
            using (var settings = new Settings())
            {
                //Get addons, there could be many addons ADDON1...ADDONn
                var vsCountOfValues = settings.GetCountOfValues("USER.SYSTEM.PATH.ADDONS");
                for (var i = 0; i < vsCountOfValues; ++i)
                {
                    // Any failure for one entry, such as a missing file, invalid XML or an absent
                    // child node, is swallowed, and the next entry is tried.
                    try
                    {
                        var doc = new XmlDocument();
                        var vsAddon = settings.GetStringSetting("USER.SYSTEM.PATH.ADDONS", i);
                        doc.Load(vsAddon);
                        // Is this our addon ?
                        if (!IsMatchingInstallXml(doc, addonName)) continue;
                        foreach (XmlElement cat in doc.GetElementsByTagName("CAT"))
                        {
                            if (!"STATION".Equals(cat.GetAttribute("name"))) continue;

                            foreach (XmlElement setting in ((XmlElement) cat.FirstChild.FirstChild).GetElementsByTagName(
                                "Setting"))
                            {
                                if ("Version".Equals(setting.GetAttribute("name")))
                                {
                                    return setting.InnerText;
                                }
                            }
                            // Only the first STATION category is searched. If it has no Version
                            // setting, this file is abandoned and the next add-on entry is tried.
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return null;
        }

        private static bool IsMatchingInstallXml(XmlDocument doc, string addonName)
        {
            foreach (XmlElement install in doc.GetElementsByTagName("CAT"))
            {
                if (
                    !"INSTALL".Equals(install.GetAttribute("name"))) continue;
                // Match addOnName
                if (!install.FirstChild.InnerText.StartsWith(addonName)) break;
                return true;
            }
            return false;
        }
    }
}
