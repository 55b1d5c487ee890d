/*
 * Wraps the master-data parts database in one lazily created instance and uses it to look up, list
 * and update parts. The connection sits in a static field that the constructor opens, so the
 * static check method needs GetInstance to have run first. DeInit closes the connection and drops
 * the instance, so the next GetInstance opens a new one. UpdateEplanParts writes five catalogue
 * fields into consecutive free properties of each part, and GetAllPartNumbersWithFreeProperties
 * reads five free properties back from a given index, so passing the same starting index to both
 * lines the two up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.MasterData;
using ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Framework;
using ObteMex.Localization;

namespace Eplan.EplAddin.ObteMex.Utils
{
    public sealed class MdbHelper
    {
        private static MdbHelper _MDBHelper;
        private static MDPartsDatabase _MdB;

        public List<MDConnectionPointInfo> oConnPointPatterns = new List<MDConnectionPointInfo>();
        
        private MdbHelper()
        {
            ConnectToMDB();
        }

        public static MdbHelper GetInstance
        {
            get
            {
                if (_MDBHelper == null)
                {
                    _MDBHelper = new MdbHelper();
                }
                return _MDBHelper;
            }
        }

        private void ConnectToMDB()
        {
            _MdB = new MDPartsManagement().OpenDatabase();
        }

        /// <summary>
        /// Returns true when the selection on this part number yields any part at all.
        /// </summary>
        public static bool CheckIPartExistInMdbDatabase(string partNr)
        {
            var result = false;
            using (var selectOnlyPartNr = new MDPartsDatabaseItemPropertyList { ARTICLE_PARTNR = partNr })
            {
                var parts = _MdB.GetParts(selectOnlyPartNr);
                if (parts.Length != 0)
                {
                    result = true;
                }
            }
            return result;
        }

        public List<KeyValuePair<string, List<string>>> GetAllPartNumbersWithFreeProperties(int startingIndex)
        {
            var result = new List<KeyValuePair<string, List<string>>>();
            using (var selection1 = new MDPartsDatabaseItemPropertyList())
            using (var selection2 = new MDPartsDatabaseItemPropertyList())
            {
                var parts = _MdB.GetParts(selection1, selection2);
                foreach (MDPart part in parts)
                {
                    var freepropertyStrings = new List<string>();
                    // Reads five properties from the starting index, so index 3 reads properties 3
                    // to 7, giving one list per part keyed by its part number.
                    for (var i = startingIndex; i < startingIndex + 5; i++)
                    {
                        freepropertyStrings.Add(P8Utils.GetFreePropertyInDutch(part, i));
                    }
                    result.Add(new KeyValuePair<string, List<string>>(part.PartNr, freepropertyStrings));
                }
            }
            return result;
        }

        public List<string> GetAllPartNumbers()
        {
            List<string> result = new List<string>();
            using (var selection = new MDPartsDatabaseItemPropertyList())
            {
                result = _MdB.GetParts(selection).Select(p => p.PartNr).ToList();
            }
            return result;
        }


        public MDPart GetPart(string partNumber)
        {
            return _MdB.GetPart(partNumber);
        }


        /// <summary>
        /// Returns an empty string on success. When an exception is thrown it returns a formatted
        /// error naming the part being processed and skips the rest of the list. A part that is not
        /// found only adds an entry to warningsFound, and processing continues.
        /// </summary>
        public string UpdateEplanParts(List<ItemInfo> partsDataToUpdate, ref List<string> warningsFound, string progressText, int startingFreepropertyNumber = 1)
        {
            var result = string.Empty;
            var currentPartNr = string.Empty;
            try
            {
                var partCounter = 1;
                foreach (var partData in partsDataToUpdate)
                {
                    currentPartNr = partData.EplanPartNumber;
                    // Raised before the lookup, so listeners also hear of parts that turn out to
                    // be missing.
                    UpdatePartsManager.Instance.RefreshStatus(partData.EplanPartNumber);
                    var part = GetPart(partData.EplanPartNumber);

                    if (part == null)
                    {
                        warningsFound.Add(string.Format(StringDefinitions.MasterPartsDbUpdatePartCouldNotBeFoundInEplan, partData.EplanPartNumber));
                    }
                    else
                    {
                        // progressText is formatted with the counter and the list size. The
                        // counter rises only for parts that are found, so with three items whose
                        // second is missing the steps read 1 of 3 and 2 of 3.
                        if (!string.IsNullOrEmpty(progressText))
                        {
                            // Each part gets an equal share of the progress.
                            ProgressHelper.Instance.BeginPart(1.0 / partsDataToUpdate.Count, string.Format(progressText, partCounter, partsDataToUpdate.Count));
                        }

                        // With the default start of 1, the fields go to properties 1 to 5 in the
                        // order trade item id, description, GTIN, stock type and replacing item
                        // number.
                        int currentFreepropertyNumber = startingFreepropertyNumber;

                        P8Utils.SetFreePropertyInDutch(part, partData.TradeItemID, currentFreepropertyNumber);
                        currentFreepropertyNumber++;
                        P8Utils.SetFreePropertyInDutch(part, partData.TradeItemDescription, currentFreepropertyNumber);
                        currentFreepropertyNumber++;
                        P8Utils.SetFreePropertyInDutch(part, partData.GTIN, currentFreepropertyNumber);
                        currentFreepropertyNumber++;
                        P8Utils.SetFreePropertyInDutch(part, partData.StockType, currentFreepropertyNumber);
                        currentFreepropertyNumber++;
                        P8Utils.SetFreePropertyInDutch(part, partData.ReplacingItemNumber, currentFreepropertyNumber);

                        if (!string.IsNullOrEmpty(progressText))
                        {
                            ProgressHelper.Instance.EndPart(false);
                        }
                        partCounter++;
                    }
                }
            }
            catch (Exception ex)
            {
                result = string.Format(StringDefinitions.MasterPartsDbUpdateError1, currentPartNr, ex);
            }
            return result;
        }

        public List<MDPart> GetAllParts()
        {
            var parts = new List<MDPart>();
            using (var selection = new MDPartsDatabaseItemPropertyList())
            {
                parts = _MdB.GetParts(selection).ToList();
            }
            return parts;
        }

        /// <summary>
        /// Looks through the entries only when the position is an accessory list, comparing each
        /// entry's part number with the given one.
        /// </summary>
        private static bool CheckIfAccessoryListContainsPartNumber(MDAccessoryPosition accessoryList, string partNumber)
        {
            if (accessoryList.Type == MDPartsDatabaseItem.Enums.Type.AccessoryList)
                foreach (var accessoryListPosition in accessoryList.AccessoryList.AccessoryListPositions)
                {
                    if (accessoryListPosition.PartNr == partNumber)
                    {
                        return true;
                    }
                }

            return false;
        }

        /// <summary>
        /// Looks up the main part with its variant and the accessory by part number alone. Returns
        /// false when the database is unset, when either article is null or when either part is
        /// missing.
        /// </summary>
        public bool CheckIfAccessoryIsOnListOfAccessoriesOfTheMainPart(Article accessory, Article mainPart)
        {
            MDPart part = null;
            MDPart accessoryPart = null;

            if (_MdB != null && mainPart != null && accessory != null)
            {
                part = _MdB.GetPart(mainPart.PartNr, mainPart.VariantNr);
                accessoryPart = _MdB.GetPart(accessory.PartNr);
            }

            if (part != null && accessoryPart != null)
            {
                // Article positions match on their name and accessory-list positions on any
                // entry's part number; the first match returns true.
                foreach (var accessoryPosition in part.AccessoryPositions)
                {
                    if (accessoryPosition.Type == MDPartsDatabaseItem.Enums.Type.Article)
                    {
                        if (accessoryPosition.Name == accessoryPart.PartNr)
                        {
                            return true;
                        }
                    }
                    else if (accessoryPosition.Type == MDPartsDatabaseItem.Enums.Type.AccessoryList)
                    {
                        if (CheckIfAccessoryListContainsPartNumber(accessoryPosition, accessoryPart.PartNr))
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Closes the database only if it is open; the static reference itself is kept.
        /// </summary>
        public static void DeInit()
        {
            if (_MdB != null && _MdB.IsOpen)
            {
                _MdB.Close();
            }

            if (_MDBHelper != null)
            {
                _MDBHelper = null;
            }
        }
    }
}
