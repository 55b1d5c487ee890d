/*
 * Drives the static master-parts download: after the user confirms, it reads the chunk size from
 * the definition file, collects every part number from the host, sends them chunk by chunk to the
 * parts update service and hands each answer to the host. The host's events feed the progress
 * view, and the view's stop button sets a flag that halts further chunks and discards an answer
 * still in flight. Once any chunk has been queued, the host's update actions are started.
 */
using System;
using System.Collections.Generic;
using ObteMex.Application.TelmelixServices;
using ObteMex.Localization;
using System.Windows.Forms;
using ObteMex.Configuration;
using ObteMex.Configuration.Constants;
using ObteMex.Application.Services;
using ObteMex.Model;
using ObteMex.Application.Interfaces;
using ObteMex.Notifier;
using ObteMex.Framework;
using ObteMex.GUI;
using ObteMex.Application.EplanWebService.CheckLastUpdate;

namespace ObteMex.Application
{
    public class StaticUpdatePresenter : IDisposable
    {
        private readonly IStaticUpdateForm _view;
        /// <summary>
        /// Set only by the stop handler and never reset, so one stop ends this presenter's whole
        /// run.
        /// </summary>
        private bool _actionStopped;
        /// <summary>
        /// These fields are resolved when the presenter is built, so IAddin and the update service
        /// must already be registered.
        /// </summary>
        private readonly IAddin _addin = ServiceProvider.GetService<IAddin>();
        private readonly IBellaVioDbPartsUpdate _updatePartsService = ServiceProvider.GetService<IBellaVioDbPartsUpdate>();
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();

        public StaticUpdatePresenter(IStaticUpdateForm form)
        {
            _view = form;
            _view.StopClick += _view_StopClick;
            _addin.PinUpdatePartEvent();
            _addin.PartUpdated += AddinLauncher_PartUpdated;
            _addin.CloseProgress += _addin_CloseProgress;
        }

        /// <summary>
        /// A stop tells the host to stop, then raises the flag; a request already awaited still
        /// finishes, but its answer is not passed to the host.
        /// </summary>
        private void _view_StopClick(object sender, EventArgs e)
        {
            _addin.StopUpdate();
            _actionStopped = true;
            _notifier.LogWarning(StringDefinitions.MasterPartsUpdateCancelled);
        }

        private void _addin_CloseProgress(object sender, EventArgs e)
        {
            if (_view != null)
            {
                _view.CloseProgress();
            }
        }

        /// <summary>
        /// As async void this returns to its caller at the first await and cannot be awaited;
        /// failures are handled by the catch blocks inside.
        /// </summary>
        public async void RunDbPartsUpdate()
        {
            Startup.Init(Var.EplanVersion);
            var configManager = ServiceProvider.GetService<IConfigManager>();            
            var defFileService = ServiceProvider.GetService<IBellaVioDefinitionFile>();
            var localConfig = configManager.LocalConfig;

            if (_updatePartsService.ConfirmDialogResult() == DialogResult.OK)
            {
                try
                {
                    // Default chunk size; a definition value that parses as an unsigned integer
                    // replaces it, so "2500" gives 2500 while "abc" or "-5" keep 10000.
                    uint packageSize = 10000;

                    //Change webservice.requestchunksize from tudefinition file (plugin.requestchunksize)                    
                    var newpackageSize = defFileService.ReadDefinitionValue(DefinitionFileKeys.RequestSize);
                    if (!string.IsNullOrEmpty(newpackageSize))
                    {
                        uint newPackageSize;
                        if (uint.TryParse(newpackageSize, out newPackageSize))
                        {
                            packageSize = newPackageSize;
                        }
                    }
                    _notifier.LogInfo(string.Format(StringDefinitions.MasterPartsRequestSizeWebService, packageSize));

                    int startingFreePropertyIndex;
                    int.TryParse(localConfig.PartsDbIndex, out startingFreePropertyIndex);
                    //Cursor is WaitCursor while getting data            
                    Cursor.Current = Cursors.WaitCursor;
                    var allPartsToSend = _addin.GetAllPartNumbers();
                    Cursor.Current = Cursors.Default;
                    var showErrorOnce = true;
                    var updateQueued = false;
                    int index = 0;
                    int sizeAllParts = allPartsToSend.Count;
                    var partsToSend = new List<string>();
                    foreach (string partNumber in allPartsToSend)
                    {
                        // A stop ends the download: no further package is requested.
                        if (_actionStopped)
                        {
                            break;
                        }
                        partsToSend.Add(partNumber);
                        index++;
                        // A chunk is sent when it is full or at the last part: with 25000 parts
                        // and size 10000, requests go out at 10000, 20000 and 25000, the last
                        // carrying 5000 parts.
                        if (index % packageSize == 0 || index == sizeAllParts)
                        {
                            try
                            {
                                var respone = await _updatePartsService.UpdateDbPartsStaticAsync(partsToSend);
                                if (!_actionStopped)
                                {
                                    _addin.UpdateMangerAddData(respone.TuItems, startingFreePropertyIndex);
                                    // Progress is shown only after a chunk succeeds, with the
                                    // maximum set to the total part count, not the chunk count.
                                    _view.ShowProgress();
                                    _view.SetMaxProgresSteps(sizeAllParts);
                                    updateQueued = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed chunk is logged and the loop moves on to the next one,
                                // so one bad chunk does not end the download.
                                _notifier.LogError(string.Format(StringDefinitions.MasterPartsDbDownloadingError,
                                    ex.Message + "\n" + ex.StackTrace));
                                // Only the first failing chunk shows the error dialog and opens
                                // the log.
                                if (showErrorOnce)
                                {
                                    showErrorOnce = false;
                                    ShowErrorMessage(ex);
                                }
                            }
                            finally
                            {
                                // Clearing in finally makes the next chunk start empty whether
                                // this one failed or not.
                                partsToSend.Clear();
                            }
                        }
                    }
                    // The update actions start once every chunk is queued: they end the update, and
                    // close the progress, as soon as they find the queue empty.
                    if (updateQueued)
                    {
                        _addin.CallUpdateActions();
                    }
                }
                catch (Exception e)
                {
                    // Errors outside the per-chunk handling, such as from reading the part numbers
                    // or the chunk size, end the run here.
                    ShowErrorMessage(e);
                }
            }
        }

        /// <summary>
        /// Logs the exception, shows a fatal message and asks the shell to open the log file at the
        /// notifier's path.
        /// </summary>
        private void ShowErrorMessage(Exception e)
        {
            var handling = string.Format(StringDefinitions.MasterPartsDbUpdateFinishWithErrors, "\n");
            _notifier.LogError(StringDefinitions.MasterPartsDbUpdateTitle, e);
            _notifier.ShowFatal(handling, StringDefinitions.MasterPartsDbUpdateTitle);
            System.Diagnostics.Process.Start(_notifier.GetLogFilePath());
        }

        private void AddinLauncher_PartUpdated(object sender, EventArgs e)
        {
            // Only PartUpdatedArgs carry progress data; other event args are ignored.
            var args = e as PartUpdatedArgs;
            if (args != null)
            {
                _view.RefreshProgress(args.NumberUpdatedParts, args.PartNr);
            }
        }

        public void Dispose()
        {
        }
    }
}
