/*
 * Service contract that gets a WinForms DialogResult confirmation and fetches parts-management
 * data for a list of part numbers, as a Task or as a blocking call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Framework;

namespace ObteMex.Application.Interfaces
{
    public interface IBellaVioDbPartsUpdate : IService
    {
        DialogResult ConfirmDialogResult();

        Task<EplanPartsManagementResponse> UpdateDbPartsStaticAsync(List<string> parts);

        EplanPartsManagementResponse UpdateDbPartsStaticSync(List<string> parts);

    }
}
