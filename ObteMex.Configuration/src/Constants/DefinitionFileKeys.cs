/*
 * Holds constant lookup keys for a key/value definitions source, grouped by dotted prefix: web
 * service addresses under webservice., plugin links and settings under plugin.
 */
namespace ObteMex.Configuration.Constants
{
    //Keys from Definitions.xml file
    public static class DefinitionFileKeys
    {
        public const string LoginUrlService = "webservice.checklastupdate.url";

        public const string CheckLastUpdateService = "webservice.checklastupdate.url";
        /// <summary>
        /// Paired with the address key above, this one selects the SOAP setting of the same
        /// service.
        /// </summary>
        public const string CheckLastUpdateSoap = "webservice.checklastupdate.soap";

        public const string ForgottenPasswordUrl = "plugin.forgotpassword.url";

        public const string BenefitsUrl = "plugin.benefits.url";
        
        public const string HowTogetCustomerUrl = "plugin.becomingacustomer.url";

        public const string GetStockAndPriceUrl = "webservice.getstockprice.url";

        public const string RefreshpartsManagementService = "webservice.refreshpartsmanagement.url";
        
        public const string HelpUrl = "plugin.help.url";

        /// <summary>
        /// Unlike most keys here, this names a size setting rather than an address.
        /// </summary>
        public const string RequestSize = "plugin.requestchunksize";
    }
}
