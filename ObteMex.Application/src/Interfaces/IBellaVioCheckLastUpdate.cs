/*
 * Service contract that reports a last-update time, which may be null.
 */
using System;
using ObteMex.Framework;

namespace ObteMex.Application.Interfaces
{
    public interface IBellaVioCheckLastUpdate : IService
    {
        DateTime? GetLastUpdate();
    }
}
