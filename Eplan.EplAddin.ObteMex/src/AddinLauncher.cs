/*
 * Acts as the bridge that the add-on's application layer uses to reach EPLAN. Each member forwards
 * to a shared singleton (UpdatePartsManager, MdbHelper, ProgressHelper), to P8Utils, to Startup or
 * to EPLAN settings, and the class holds no state of its own apart from two events. The Launch
 * methods pass the launcher itself into Startup, so the started GUI can call back into these
 * members. PartUpdated and CloseProgress only fire after PinUpdatePartEvent has relayed the
 * manager's events, and the close event also removes that relay.
 */
using System;
using System.Collections.Generic;
using Eplan.EplAddin.ObteMex.Utils;

using ObteMex.Application;
using ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Application.Interfaces;
using ObteMex.Application.Services;
using ObteMex.Framework;
using ObteMex.Model;

namespace Eplan.EplAddin.ObteMex
{
    class AddinLauncher : IAddin, IService
    {
        /// <summary>
        /// Raised again for each PartUpdated event of UpdatePartsManager while pinned, with the
        /// sender and arguments passed through unchanged.
        /// </summary>
        public event EventHandler PartUpdated;
        public event EventHandler CloseProgress;
        public void InitServices()
        {
            
        }

        

        

        public void AboutLuncher()
        {
            
        }
        
        public  void StopUpdate()
        {
            UpdatePartsManager.Instance.StopUpdate();
        }

        public string GetEplanUserGuiLanguage()
        {
            // Starts empty. GetStringSetting reads value index 0 of the setting, and the Settings
            // object is disposed before the value is returned.
            var language = "";
            using (var settings = new Eplan.EplApi.Base.Settings())
            {
                language = settings.GetStringSetting("USER.SYSTEM.GUI.LANGUAGE", 0);
            }

            return language;
        }

        public List<KeyValuePair<string, List<string>>> GetAllPartNumbersWithFreeProperties(int startingIndex)
        {
            
            return MdbHelper.GetInstance.GetAllPartNumbersWithFreeProperties(startingIndex);
        }

        public List<string> GetAllPartNumbers()
        {
            return MdbHelper.GetInstance.GetAllPartNumbers();
        }

        /// <summary>
        /// warningsFound is passed by ref, so MdbHelper can add to or replace the caller's list.
        /// The returned string comes straight from MdbHelper.
        /// </summary>
        public string UpdateEplanParts(List<ItemInfo> partsDataToUpdate, ref List<string> warningsFound, string progressText, int startingFreepropertyNumber = 1 )
        {
            return MdbHelper.GetInstance.UpdateEplanParts(partsDataToUpdate, ref warningsFound, progressText, startingFreepropertyNumber);

        }


        public void ShowProgress(string title)
        {
            ProgressHelper.Instance.ShowProgress(title);
        }

        public void BeginPart(double step, string title)
        {
            ProgressHelper.Instance.BeginPart(step, title);
        }

        public void EndPart(bool close)
        {
            ProgressHelper.Instance.EndPart(close);
        }

        /// <summary>
        /// DeInit and DeInitMdb release separate singletons and can be called independently.
        /// </summary>
        public void DeInit()
        {
            ProgressHelper.DeInit();
        }

        public void DeInitMdb()
        {
            MdbHelper.DeInit();
        }


        /// <summary>
        /// Subscribes to the shared manager's events until the update run closes its progress.
        /// Each call adds another subscription, so calling it twice raises the events twice.
        /// </summary>
        public void PinUpdatePartEvent()
        {
            UpdatePartsManager.Instance.PartUpdated += Instance_PartUpdated;
            UpdatePartsManager.Instance.CloseProgress += Instance_CloseProgress;
        }

        private void Instance_PartUpdated(object sender, EventArgs e)
        {
            // Checked for null because raising an event that has no subscribers would throw.
            if(PartUpdated != null)
                PartUpdated(sender, e);
        }

        private void Instance_CloseProgress(object sender, EventArgs e)
        {
            // The run is over: the shared manager no longer holds this launcher and its presenter.
            UpdatePartsManager.Instance.PartUpdated -= Instance_PartUpdated;
            UpdatePartsManager.Instance.CloseProgress -= Instance_CloseProgress;
            if (CloseProgress != null)
                CloseProgress(sender, e);
        }

        public void UpdateMangerAddData(ItemInfo[] parts, int freepropertyIndex)
        {
            // Hands the batch and its starting free property index to the shared manager.
            UpdatePartsManager.Instance.UpdateData(parts, freepropertyIndex);
        }

        public void CallUpdateActions()
        {
            UpdatePartsManager.Instance.CallActionsForUpdate();
        }

        public List<IEplanDevice> GetSelectedDevices(int startingIndex)
        {
            return P8Utils.GetSelectedDevices(startingIndex);
        }
        public bool LaunchLoginActionGui()
        {
            
            // Passes this instance, so the login GUI can use it as its IAddin. The return value is
            // always true.
            Startup.RunLoginApplication(this);
            return true;
        }
        public bool LaunchSettingsActionGui()
        {

            Startup.RunSettingsApplication(this);
            return true;
        }

        public bool LaunchDunamicUpdateDbParts()
        {

            // Used by DynamicPartsDataAction. The launcher passed here is a different instance
            // from the one that action registers with ServiceInitializer.
            Startup.RunDynamicDbPartsUpdate(this);
            return true;
        }


    }
}
