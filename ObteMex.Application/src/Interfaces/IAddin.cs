/*
 * Declares the add-in service contract, which extends IService. It covers part-update and
 * progress-close events, progress display calls, part-number and device lookup, and applying
 * ItemInfo results from the web service to parts.
 */
using System;
using System.Collections.Generic;
using ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Framework;
using ObteMex.Model;

namespace ObteMex.Application.Interfaces

{
    public interface IAddin : IService
    {
        event EventHandler PartUpdated;
        event EventHandler CloseProgress;

        void StopUpdate();

        void PinUpdatePartEvent();

        string GetEplanUserGuiLanguage();

        void InitServices();

        List<string> GetAllPartNumbers();

        void CallUpdateActions();

        void UpdateMangerAddData(ItemInfo[] parts, int freepropertyIndex );

        /// <summary>
        /// warningsFound is passed by ref, so the implementation can add to or replace the caller's
        /// list. startingFreepropertyNumber is 1 when the caller leaves it out.
        /// </summary>
        string UpdateEplanParts(List<ItemInfo> partsDataToUpdate, ref List<string> warningsFound, string progressText, int startingFreepropertyNumber = 1);

        void DeInitMdb();

        void ShowProgress(string title);

        void BeginPart(double step, string title);

        void EndPart(bool close);

        void DeInit();
        List<IEplanDevice> GetSelectedDevices(int startingIndex);
    }
}
