using ObteMex.Framework;

namespace ObteMex.Application.Interfaces
{
    public interface IBellaVioSettingsService : IService
    {
    }
}
