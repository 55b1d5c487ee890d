using System.Xml.Serialization;

namespace ObteMex.Application.EplanWebService.CheckLastUpdate
{
}
