/*
 * Calls each web service through the instance ServiceInitializer registered, against the running
 * service, after TestInstall.Start. The checks pin down the data the other tests rely on: chunk
 * size and help URL from the definitions, the credentials that pass or fail, the catalogue date,
 * and the items, prices and stock known per trade item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ObteMex.Application.Interfaces;
using ObteMex.Application.TelmelixServices;
using ObteMex.Configuration;
using ObteMex.Framework;
using Xunit;

namespace ObteMex.Tests
{
    /// <summary>
    /// The services as ServiceInitializer registers them, against the running service stand-in.
    /// </summary>
    public class ServicesTests
    {
        [Fact]
        public void DefinitionFileIsReadFromGlobalConfigUrl()
        {
            TestInstall.Start();
            var definitions = ServiceProvider.GetService<IBellaVioDefinitionFile>();
            Assert.Equal("2", definitions.ReadDefinitionValue("plugin.requestchunksize"));
            Assert.Equal(TestInstall.ServicesUrl + "/help", definitions.ReadDefinitionValue("plugin.help.url"));
            // An unknown key yields an empty string, not null or an exception.
            Assert.Equal(string.Empty, definitions.ReadDefinitionValue("no.such.key"));
        }

        [Fact]
        public void LoginValidatesCredentials()
        {
            TestInstall.Start();
            var login = ServiceProvider.GetService<IBellaVioLoginService>();

            // The status code is the result, and the service's text arrives through the out
            // parameter.
            Assert.Equal(HttpStatusCode.OK, login.LoginValidate("C123", "user1", "p@ss", out var message));
            Assert.Equal("The credentials have been entered correctly.", message);
            Assert.Equal(HttpStatusCode.InternalServerError, login.LoginValidate("C123", "user1", "wrong", out message));
            Assert.Contains("Anonymous access denied", message);
        }

        [Fact]
        public void CheckLastUpdateReturnsCatalogueDate()
        {
            TestInstall.Start();
            Assert.Equal(new DateTime(2024, 5, 17, 10, 30, 0),
                ServiceProvider.GetService<IBellaVioCheckLastUpdate>().GetLastUpdate());
        }

        [Fact]
        public async System.Threading.Tasks.Task PartsUpdateReturnsItemsOfKnownPartsOnly()
        {
            TestInstall.Start();
            var service = ServiceProvider.GetService<IBellaVioDbPartsUpdate>();
            var parts = new List<string> { "PXC.1234", "UNKNOWN.1", "SIE.5678" };

            // Both the async and sync calls are made with the same list, so the loop below checks
            // that they return the same items.
            var asyncItems = (await service.UpdateDbPartsStaticAsync(parts)).TuItems;
            var syncItems = service.UpdateDbPartsStaticSync(parts).TuItems;

            foreach (var items in new[] { asyncItems, syncItems })
            {
                // The unknown part is dropped and the remaining items keep the request order.
                Assert.Equal(new[] { "PXC.1234", "SIE.5678" }, items.Select(i => i.EplanPartNumber));
                Assert.Equal("1001", items[0].TradeItemID);
                Assert.Equal("Circuit breaker C16", items[1].TradeItemDescription);
                Assert.Equal("4001869197412", items[1].GTIN);
            }
        }

        [Fact]
        public void DynamicPartsReturnsPricesByLineId()
        {
            TestInstall.Start();
            var lines = new List<StockAndPriceForItemsRequestLine>
            {
                new StockAndPriceForItemsRequestLine { LineId = 1, TradeItemID = 1002, OrderingUnitQuantity = 2 },
                new StockAndPriceForItemsRequestLine { LineId = 2, TradeItemID = 9999, OrderingUnitQuantity = 1 },
            };

            var response = ServiceProvider.GetService<IBellaVioDynamicParts>().GetStockAndPriceForItems(lines);

            // Response lines are matched by LineId, so the test does not depend on their order.
            var known = response.ResponseLines.Single(l => l.LineId == 1).StockAndPriceResponseLine;
            Assert.Equal(18.40m, known.Price);
            Assert.Equal(40m, known.QuantityAvailable);
            // An unknown trade item still gets a response line, with QuantityAvailable null.
            Assert.Null(response.ResponseLines.Single(l => l.LineId == 2).StockAndPriceResponseLine.QuantityAvailable);

            var single = ServiceProvider.GetService<IBellaVioDynamicParts>()
                .GetStockAndPrice(new StockAndPriceRequestLine { TradeItemID = "1005", OrderingUnitQuantity = 1 });
            // The single-line request takes TradeItemID as a string, while the batch request takes
            // a number.
            Assert.Equal(24.90m, single.Line.Price);
        }

        [Fact]
        public void DynamicPartsWithWrongCredentialsLogsLoginFailed()
        {
            TestInstall.Start(password: "wrong");
            var lines = new List<StockAndPriceForItemsRequestLine>
            {
                new StockAndPriceForItemsRequestLine { LineId = 1, TradeItemID = 1002, OrderingUnitQuantity = 2 },
            };

            // Wrong credentials give a null response rather than an exception, and the failure
            // goes to the log.
            Assert.Null(ServiceProvider.GetService<IBellaVioDynamicParts>().GetStockAndPriceForItems(lines));
            Assert.Contains("Login failed", TestInstall.Log());
        }

        [Fact]
        public void PartsUpdateIsDueWhenCatalogueIsNewerThanLastUpdatePlusInterval()
        {
            TestInstall.Start();
            // The check reads this same LocalConfig object, so these changes take effect without
            // being written to disk.
            var config = ServiceProvider.GetService<IConfigManager>().LocalConfig;
            var check = ServiceProvider.GetService<IBellaVioCheckPartsUpdateIsRequirementService>();

            config.UpdateIntervalInDays = 7;
            config.DateOfLastUpdate = default(DateTime);
            // A never-set DateOfLastUpdate makes an update due.
            Assert.True(check.CheckPartUpdateIsRequirement());
            config.DateOfLastUpdate = new DateTime(2024, 5, 12);
            // 2024-05-12 plus 7 days is 2024-05-19, which is after the catalogue date 2024-05-17
            // 10:30, so no update is due.
            Assert.False(check.CheckPartUpdateIsRequirement());
            config.DateOfLastUpdate = new DateTime(2024, 5, 1);
            // 2024-05-01 plus 7 days is 2024-05-08, which is before the catalogue date, so an
            // update is due.
            Assert.True(check.CheckPartUpdateIsRequirement());
        }
    }
}
