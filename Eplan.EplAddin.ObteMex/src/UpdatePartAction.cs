/*
 * Writes pending parts from UpdatePartsManager into the EPLAN parts data inside an undo step and a
 * transaction, with project and selection locking turned off by default. When parts are pending,
 * it applies them, logs any warnings, and starts this same action again by name through the remote
 * server connection. When none are pending, it marks the update completed, commits, and closes the
 * undo step.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.HEServices;
using System.Windows.Forms;
using Eplan.EplAddin.MveDgUpdate.Eplan;
using System.Collections.Generic;
using ObteMex.Application;
using ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Framework;
using ObteMex.Notifier;

namespace Eplan.EplAddin.ObteMex
{
    public class UpdatePartAction : IEplAction, IEplActionEnable
    {
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = Var.UpdatePartActionName;
            Ordinal = 20;
            return true;
        }


        public bool Execute(ActionCallingContext oActionCallingContext)
        {
            SelectionSet selectionSet = new Eplan.EplApi.HEServices.SelectionSet();
            selectionSet.LockProjectByDefault = false;
            selectionSet.LockSelectionByDefault = false;

            ProjectManager projectlockSet = new ProjectManager();
            projectlockSet.LockProjectByDefault = false;

            using (var undoStep = new UndoManager().CreateUndoStep())
            {
                using (Transaction transaction = new TransactionManager().CreateTransaction())
                {
                    List<ItemInfo> partsForUpdate =
                        UpdatePartsManager.Instance.GetPartsForUpdate();
                    int freepropertyIndexStart = UpdatePartsManager.Instance.GetFirstIndexOfFreeProperty();

                    List<string> warnings = new List<string>();
                    if (partsForUpdate.Count > 0)
                    {
                        // Free property numbering starts at the index reported by the manager, and
                        // warnings are collected into the local list.
                        Eplan.EplAddin.ObteMex.Utils.MdbHelper.GetInstance.UpdateEplanParts(partsForUpdate, ref warnings, string.Empty, freepropertyIndexStart);
                        if (warnings.Count > 0)
                        {
                            INotifier notifier = ServiceProvider.GetService < INotifier>();
                            warnings.ForEach(w => notifier.LogWarning(w));
                        }
                        // Pending Windows messages are processed before the remote call.
                        Application.DoEvents();
                        // This re-enters Execute through EPLAN's remote server. The return below
                        // leaves before UpdateCompleted, Commit and CloseUndo.
                        EplServDataContainer.Instance.CallAction(Var.UpdatePartActionName);
                    
                        return true;
                    }
                    // Reached only when GetPartsForUpdate returns an empty list, and the method
                    // then returns false.
                    UpdatePartsManager.Instance.UpdateCompleted();
                    transaction.Commit();
                }
                undoStep.CloseUndo();
            }
            return false;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
            
        }

        
        public bool Enabled(string strActionName, ActionCallingContext actionContext)
        {
            return true;
        }
    }
}
