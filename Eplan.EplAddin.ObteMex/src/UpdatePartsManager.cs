/*
 * Queues catalogue items for a batched update of parts and reports progress through events, all
 * through one shared, lazily created instance. A caller fills the queue with UpdateData, which
 * also sets the first free-property index to write to. It then takes batches from
 * GetPartsForUpdate until that returns an empty list. RefreshStatus raises PartUpdated for each
 * part, and UpdateCompleted raises CloseProgress, closes the parts database helper, stores the
 * time of the last update and logs how many items were handed out.
 */
using System;
using System.Collections.Generic;
using ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.Localization;
using ObteMex.Model;
using ObteMex.Notifier;

namespace Eplan.EplAddin.ObteMex
{
    public class UpdatePartsManager
    {
        #region INSTANCE

        private static UpdatePartsManager _instance;

        #endregion

        #region VARIABLES

        readonly Queue<ItemInfo> _partsToUpdate = new Queue<ItemInfo>();
        /// <summary>
        /// Counts the items handed out by GetPartsForUpdate since the last UpdateCompleted;
        /// StopUpdate does not reset it.
        /// </summary>
        private int _numberUpdatedParts;
        private int _freePropertyIndex = 1;
        private const int SizeOfPackage = 3;

        #endregion
        public event EventHandler PartUpdated;
        public event EventHandler CloseProgress;

        /// <summary>
        /// Appends to whatever is still queued rather than replacing it, and the new index also
        /// applies to items queued earlier.
        /// </summary>
        public void UpdateData(ItemInfo[] parts, int freepropertyIndex)
        {
            foreach (var part in parts)
            {
                _partsToUpdate.Enqueue(part);
            }
            _freePropertyIndex = freepropertyIndex;
        }

        private UpdatePartsManager()
        {
        }

        #region PROPERTIES

        public static UpdatePartsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UpdatePartsManager();
                }
                return _instance;
            }
        }

        #endregion

        public void RefreshStatus(string partNr)
        {
            if (PartUpdated != null)
            {
                PartUpdated(this,
                            new PartUpdatedArgs { PartNr = partNr, NumberUpdatedParts = _numberUpdatedParts });
            }
        }

        #region METHODS

        // Check what parts of data we need to update
        public List<ItemInfo> GetPartsForUpdate()
        {
            // Takes at most SizeOfPackage items per call: with seven queued, successive calls
            // return 3, 3 and 1 items, then an empty list, and the counter ends at 7.
            var parts = new List<ItemInfo>();
            if (_partsToUpdate != null)
            {
                for (var i = 0; i < SizeOfPackage; i++)
                {
                    if (_partsToUpdate.Count > 0)
                    {
                        _numberUpdatedParts++;
                        parts.Add(_partsToUpdate.Dequeue());
                    }
                }
            }
            return parts;
        }

        public void StopUpdate()
        {
            _partsToUpdate.Clear();
        }

        public int GetFirstIndexOfFreeProperty()
        {
            return _freePropertyIndex;
        }

        /// <summary>
        /// After the helper reset, the next MdbHelper.GetInstance opens the parts database again;
        /// the counter is logged and then zeroed for the next run.
        /// </summary>
        public void UpdateCompleted()
        {
            if (CloseProgress != null)
            {
                CloseProgress(this, new EventArgs());
            }

            Utils.MdbHelper.DeInit();
            var config = ServiceProvider.GetService<IConfigManager>();
            var localConfig = config.ReadLocalConfig();
            localConfig.DateOfLastUpdate = DateTime.Now;
            config.WriteLocalConfig(localConfig);

            ServiceProvider.GetService<INotifier>().LogInfo(
                string.Format(StringDefinitions.EplanStaticUpdateCompleted, _numberUpdatedParts));
            _numberUpdatedParts = 0;
        }

        public void CallActionsForUpdate()
        {
            MveDgUpdate.Eplan.EplServDataContainer.Instance.CallAction(Var.UpdatePartActionName);
        }

        #endregion
    }
}
