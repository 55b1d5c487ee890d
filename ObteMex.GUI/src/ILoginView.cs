using System;
using ObteMex.Model;

namespace ObteMex.GUI
{
    public interface ILoginView
    {
        event EventHandler LoginClick;
        event EventHandler CancelClick;
        event EventHandler ForgotPassLinkClick;
        event EventHandler GetMemberLinkClick;
        event EventHandler BenefitLinkClick;

        ILoginModel LoginModel { get; set; }
        string CustomerNumberValue { get; set; }
        string UserValue { get; set; }
        string PasswordValue { get; set; }

        void Close();
        void ShowDialog(string title);
    }
}
