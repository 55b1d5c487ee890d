/*
 * Static entry points that the host calls to run each add-in feature. Each Run method except the
 * dynamic one first makes sure the base services are registered through Init and registers the
 * host's IAddin where one is given. Every Run method then builds a form and its presenter, shows
 * the form modally and disposes the presenter when the dialog closes. RunDynamicDbPartsUpdate also
 * turns the selected devices into a stock-and-price request, matches the answer lines back to the
 * devices by line id and shows the result in a grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ObteMex.GUI;
using ObteMex.GUI.Forms;
using System.Windows.Forms;
using ObteMex.Configuration;
using ObteMex.Application.Services;
using ObteMex.Application.TelmelixServices;
using ObteMex.Model;
using ObteMex.Application.Presenters;
using ObteMex.Application.Interfaces;
using ObteMex.Notifier;
using ObteMex.Localization;
using ObteMex.Framework;
using ObteMex.Application.EplanWebService.CheckLastUpdate;

namespace ObteMex.Application
{
    public class Startup
    {
        /// <summary>
        /// Each field holds the view most recently built by the matching Run method and is replaced
        /// on every run.
        /// </summary>
        private static IView _dialogView;
        private static ILoginView _loginView;
        private static ISettingsDialogView _settingsDialogView;
        private static IAboutForm _aboutView;
        private static IDynamicPartsDataForm _dynamicView;

        [STAThread]
        private static void Main()
        {
            Init(Var.EplanVersion);
        }

        public static void Init(string eplanVersion)
        {
            // Init runs again at the start of the about, login and settings entry points and in
            // StaticUpdatePresenter.RunDbPartsUpdate, so StartServices is called on each of those
            // runs.
            Var.EplanVersion = eplanVersion;
            // register the basic services provided by this dll
            ServiceInitializer.StartServices();
        }

      
        /// <summary>
        /// A false result from Initialize only shows an error naming the local config and log file
        /// paths; nothing is thrown and the method simply returns.
        /// </summary>
        public static void InitializeConfiguration()
        {
            var configManager = ServiceProvider.GetService<IConfigManager>();
            var notifier = ServiceProvider.GetService<INotifier>();
          
            if (!configManager.Initialize())
            {
                notifier.ShowError(
                   string.Format(StringDefinitions.ConfigurationInitilizationErrorMessage, CheckConfigurationFolder.GetPathToLocalConfig(), CheckConfigurationFolder.GetPathToLogFile()),
                    StringDefinitions.AppName);
            }
        }
        public static void RunAboutForm(string buildNo)
        {
            Init(Var.EplanVersion);
            _aboutView = new AboutForm();
            using (var aboutFormPresenter = new AboutPresenter(_aboutView, buildNo))
            {
                _aboutView.ShowDialog();
            }
        }

        public static void RunLoginApplication(IAddin addinLauncher)
        {
            Init(Var.EplanVersion);
            // StartServices registers no IAddin, so the host's instance is added here before the
            // form and presenter are created.
            ServiceInitializer.AddEplanAddin(addinLauncher);

            _loginView = new LoginForm();
            var model = new LoginModel();
            using (var loginFormPresenter = new LoginPresenter(_loginView, model))
            {
                _loginView.ShowDialog(StringDefinitions.AppName);
            }
        }

        public static void RunSettingsApplication(IAddin addinLauncher)
        {
            Init(Var.EplanVersion);
            ServiceInitializer.AddEplanAddin(addinLauncher);

            _settingsDialogView = new SettingsDialog();
            var model = new SettingsDialogModel();

            using (var settingsDialogPresenter = new SettingsDialogPresenter(_settingsDialogView, model))
            {
                _settingsDialogView.ShowDialog(StringDefinitions.AppName);
            }
        }

        public static void RunDynamicDbPartsUpdate(IAddin addinLauncher)
        {
            // Unlike the other entry points this one does not call Init, so the services it
            // fetches must already be registered.
            addinLauncher.DeInitMdb();

            var localConfig = ServiceProvider.GetService<IConfigManager>().LocalConfig;
            var startingIndex = 0;
            // A PartsDbIndex that does not parse as an integer leaves the starting index at 0.
            int.TryParse(localConfig.PartsDbIndex, out startingIndex);
            var notifier = ServiceProvider.GetService<INotifier>();

            var selectedDevices = addinLauncher.GetSelectedDevices(startingIndex);
            // A null or empty selection is logged and shown as a warning, and nothing is sent to
            // the service.
            if (selectedDevices == null || selectedDevices.Count == 0)
            {
                notifier.LogWarning(StringDefinitions.DynamicPartsDataNoDevicesInSelection);
                notifier.ShowWarning(StringDefinitions.DynamicPartsDataNoDevicesInSelection, Var.ObteMex);
                return;
            }

            var updateAndGetPrices = new List<StockAndPriceForItemsRequestLine>();
            var id = 1;
            foreach (var selectedDevice in selectedDevices)
            {
                var stockAndPriceForItemRequest = new StockAndPriceForItemsRequestLine();
                int tradeItemId = 0;
                // A trade id that is not an integer is sent as item 0.
                int.TryParse(selectedDevice.TradeId, out tradeItemId);
                stockAndPriceForItemRequest.TradeItemID = tradeItemId;
                stockAndPriceForItemRequest.OrderingUnitQuantity = (decimal)selectedDevice.Quantity;
                stockAndPriceForItemRequest.LineId = id;
                selectedDevice.Id = id;
                updateAndGetPrices.Add(stockAndPriceForItemRequest);
                id++;
            }


            var bellaVioDynamicPartsService = ServiceProvider.GetService<IBellaVioDynamicParts>();
            BindingList<DynamicPartsItem> dynamicParts = new BindingList<DynamicPartsItem>();
            StockAndPriceForItemsResponse response = bellaVioDynamicPartsService.GetStockAndPriceForItems(updateAndGetPrices);
            // A null answer ends the run without showing the grid.
            if (response == null)
            {
                return;
            }


            foreach (StockAndPriceForItemsResponseLine respLine in response.ResponseLines)
            {
                var dynamicPart = new DynamicPartsItem();
                // Answer lines whose id matches no device are dropped.
                var device = selectedDevices.Find(a => a.Id == respLine.LineId);
                if (device != null)
                {
                    dynamicPart.DeviceTag = device.DeviceTag;
                    // A missing available quantity is shown as "0" rather than left blank.
                    if (respLine.StockAndPriceResponseLine.QuantityAvailable == null)
                    {
                        dynamicPart.Availibility = "0";
                    }
                    else
                    {
                        dynamicPart.Availibility = respLine.StockAndPriceResponseLine.QuantityAvailable.ToString();
                    }
                    dynamicPart.NetPrice = respLine.StockAndPriceResponseLine.Price.ToString();
                    dynamicPart.PartNo = device.PartNumber;
                    dynamicPart.TuItemNo = device.TradeId;
                    dynamicParts.Add(dynamicPart);
                }
            }

            _dynamicView = new DynamicPartsDataForm(dynamicParts);

            using (var dynamicDbPartsUpdatePresenter = new DynamicPartsDataPresenter(_dynamicView))
            {
                _dynamicView.ShowDialog(StringDefinitions.AppName);
            }
        }
    }
}
