/*
 * Contract for login data: customer number, user, password, two link texts and the login service
 * address, all settable.
 */
namespace ObteMex.Model {

    public interface ILoginModel {

        #region Properties (6) 

        string CustomerNumber { get; set; }

        string User { get; set; }

        string Password { get; set; }

        string LinkForgotPassword { get; set; }

        string LinkHowGetMember { get; set; }

        string LoginServiceAdress { get; set; }


        #endregion Properties 
    }
}
