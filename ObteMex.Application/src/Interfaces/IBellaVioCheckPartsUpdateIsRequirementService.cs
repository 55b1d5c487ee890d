/*
 * Service contract whose single method returns whether a parts update is required.
 */
using ObteMex.Framework;

namespace ObteMex.Application.Interfaces
{
    public interface IBellaVioCheckPartsUpdateIsRequirementService : IService
    {
        bool CheckPartUpdateIsRequirement();
    }
}
