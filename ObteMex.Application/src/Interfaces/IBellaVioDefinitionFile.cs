/*
 * Service contract that reads a key-value definition file, either whole or one key at a time.
 */
using System.Collections.Generic;
using ObteMex.Framework;

namespace ObteMex.Application.Interfaces
{
    public interface IBellaVioDefinitionFile : IService
    {
        Dictionary<string, string> ReadDefinitionFile();
        string ReadDefinitionValue(string definitionKey);
    }
}
