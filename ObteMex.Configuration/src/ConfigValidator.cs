using System;
using System.Xml;
using System.Xml.Schema;

namespace ObteMex.Validator
{
    /// <summary>
    /// Checks an XML file against a schema.
    /// </summary>
    public static class ConfigValidator
    {
        public static bool Validate(string xmlPath, out string message, XmlReader schema)
        {
            message = string.Empty;
            try
            {
                var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
                settings.Schemas.Add(null, schema);
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

                using (var reader = XmlReader.Create(xmlPath, settings))
                {
                    while (reader.Read())
                    {
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                message = $"{xmlPath}: {e.Message}";
                return false;
            }
        }
    }
}
