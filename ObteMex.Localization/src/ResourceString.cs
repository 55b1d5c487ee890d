/*
 * Pairs a resource id with an English default and resolves the display text on every read through
 * the registered localization manager, so a reload changes what Value returns.
 */
using ObteMex.Framework;

namespace ObteMex.Localization
{
    public class ResourceString
    {
        public string Id { get; private set; }

        public string Value
        {
            get
            {
                var localizationManager = ServiceProvider.GetService<ILocalizationManager>();
                var localized = localizationManager.GetTranslation(Id);
                // An empty lookup gives the default with a "*" prefix: a missing "app.yes" shows
                // "*Yes".
                return string.IsNullOrEmpty(localized)
                    ? "*" + _value
                    : localized;
            }
        }

        private readonly string _value;

        internal string DefaultValue => _value;

        public ResourceString(string id, string value)
        {
            Id = id;
            _value = value;
        }

        public static implicit operator string(ResourceString r)
        {
            return r != null ? r.Value : string.Empty;
        }

        public string Format(params object[] args)
        {
            return string.Format(ToString(), args);
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
