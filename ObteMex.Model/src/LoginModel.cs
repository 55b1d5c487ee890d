/*
 * Builds login data from the local configuration, read once when the object is created. The stored
 * password is Base64-encoded UTF-8 text and is decoded to plain text here. The link and service
 * address properties stay null until set.
 */
using System.Text;
using ObteMex.Configuration;
using ObteMex.Framework;

namespace ObteMex.Model {
    
    public class LoginModel : ILoginModel {

        #region Fields (1) 

        /// <summary>
        /// Field initializers run before the constructor body, so the manager is already resolved
        /// when the constructor reads LocalConfig.
        /// </summary>
        private readonly IConfigManager _configurationManager = ServiceProvider.GetService<IConfigManager>();

        #endregion Fields 

        #region Constructors (1) 

        public LoginModel() {
            CustomerNumber = _configurationManager.LocalConfig.CustomerNumber;
            User = _configurationManager.LocalConfig.User;
            // FromBase64String throws on null or malformed input, so such a stored password makes
            // construction fail. For example, "YWJj" gives bytes 61 62 63, which become "abc".
            byte[] data = System.Convert.FromBase64String(_configurationManager.LocalConfig.Password);
            Password = Encoding.UTF8.GetString(data);
        }

        #endregion Constructors 

        #region Properties (6) 

        public string CustomerNumber { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string LinkForgotPassword { get; set; }

        public string LinkHowGetMember { get; set; }

        public string LoginServiceAdress { get; set; }


        #endregion Properties 
    }
}
