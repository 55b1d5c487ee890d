/*
 * Service contract that validates login credentials and returns an HTTP status code, with a
 * message through the out parameter.
 */
using System.Net;
using ObteMex.Framework;

namespace ObteMex.Application.Interfaces
{
    public interface IBellaVioLoginService : IService
    {
        HttpStatusCode LoginValidate(string customerNumber, string user, string password, out string errMsg);
    }
}
