/*
 * Reads and edits strings that hold several language texts as a chain of code@text; entries, where
 * any @ or ; inside the text is doubled. GetLangString picks one entry's text and unescapes it,
 * while AddLangString and ToLangString escape a value and append it or replace an existing entry.
 */
using System.Text.RegularExpressions;

namespace Eplan.EplAddin.ObteMex.Utils
{
public class MultiLangStringProcessor
{
    private static readonly Regex RxMultiLangString = new Regex(@"^([A-Za-z?]{2}_[A-Za-z?]{2}@.*;)+$", RegexOptions.Singleline | RegexOptions.Compiled);
    private static readonly Regex RxMultiLangStringMatch = new Regex(@"([A-Za-z?]{2}_[A-Za-z?]{2})@(?!@)", RegexOptions.Singleline | RegexOptions.Compiled);

    public bool IsMultiLangString(string multiLangString)
    {
        // Only checks that the string begins with a code followed by @ and ends with a semicolon,
        // since .* can span several entries.
        return RxMultiLangString.IsMatch(multiLangString);
    }
    
    public string GetLangString(string multiLangString, string isoLangCode)
    {
        // The captured codes land at odd indices, with the text after each code at the next index:
        // en_US@Hi;de_DE@Hallo; splits into an empty string, en_US, Hi;, de_DE and Hallo;. A
        // doubled @ is not taken as a separator.
        var parts = RxMultiLangStringMatch.Split(multiLangString);

        for (var i = 1; i < parts.Length; i += 2)
        {
            if (parts[i] == isoLangCode)
            {
                return P8MultiLangStringToString(parts[i + 1]);
            }
        }

        // Falls back to the ??_?? entry, and then to the input unchanged.
        for (var i = 1; i < parts.Length; i += 2)
        {
            if (parts[i] == "??_??")
            {
                return P8MultiLangStringToString(parts[i + 1]);
            }
        }

        return multiLangString;
    }

    public string AddLangString(string multiLangString, string value, string isoLangCode, bool replaceIfExist)
    {
        // An entry is the code, an unescaped '@' and its text up to the first unescaped ';'.
        var rx = new Regex(string.Format(@"{0}@(?!@)(?:[^;]|;;)*;", Regex.Escape(isoLangCode)));
        if (!rx.IsMatch(multiLangString))
        {
            return multiLangString + ToLangString(value, isoLangCode);
        }

        if (!replaceIfExist)
        {
            return multiLangString;
        }

        // An evaluator, so a '$' in the value is not read as a substitution.
        return rx.Replace(multiLangString, m => ToLangString(value, isoLangCode));
    }

    /// <summary>
    /// For example, a;b with en_US gives en_US@a;;b;.
    /// </summary>
    public static string ToLangString(string value, string isoLangCode)
    {
        var langString = StringToP8MultiLangString(value);
        return string.Format("{0}@{1};", isoLangCode, langString);
    }

    private static string P8MultiLangStringToString(string multiLangString)
    {
        var value = multiLangString;

        // Strips only the entry terminator before unescaping, so a;;; becomes a;; and then a;.
        if (value.EndsWith(";"))
        {
            value = value.Remove(value.Length - 1);
        }

        value = value.Replace("@@", "@");
        return value.Replace(";;", ";");
    }

    private static string StringToP8MultiLangString(string multiLangString)
    {
        return 
            multiLangString
            .Replace("@", "@@")
            .Replace(";", ";;");
    }
}
}
