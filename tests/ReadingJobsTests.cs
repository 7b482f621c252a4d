/*
 * Calls the module's reading methods on the shared READDB fixture and checks each result against
 * ReadingData's seeded rows. Every call passes null as its first argument. Results are sorted
 * before comparing wherever the method's order is not part of the check. Resource IDs have the
 * form "order-line", so "1-1" is the machine R1 and "1-4" the labour resource L1 of order 1.
 */
using System;
using System.Linq;
using BXMWData;
using BxServiceCommon.Data;
using Xunit;

namespace Tests
{
    /// <summary>The reading jobs on company data, called as the controllers call them (behind the licence check).</summary>
    public class ReadingJobsTests : IClassFixture<ReadingData>
    {
        private readonly ValdeNia.BusinessLogic bl;

        public ReadingJobsTests(ReadingData data) { bl = data.BL; }

        [Fact]
        public void EmployeesAndLabours()
        {
            Assert.Equal(new[] { "W7", "W8" }, bl.QueryAllMWEmployees(null).Select(e => e.ExtEmpId).OrderBy(c => c));
            Assert.Equal(new[] { "Anna", "Ben" }, bl.QueryLaborsForResource(null, "1-4").Select(e => e.FirstName).OrderBy(c => c));
            Assert.Equal(2, bl.GetLaborCount(null, "1-4").Value);
            Assert.Equal(0, bl.GetLaborCount(null, "1-1").Value);
            Assert.Null(bl.GetEmployee(null, "W9"));
        }

        [Fact]
        public void ItemsByCodeBarcodeAndWarehouse()
        {
            // M200 is a batch item counted in kg. An unknown code gives null. A barcode and an
            // item code both find the item, and the item lists its barcodes.
            Item steel = bl.GetItemByItemCode(null, "M200");
            Assert.Equal("Steel", steel.Name);
            Assert.True(steel.IsBatch);
            Assert.Equal("kg", steel.UoM);
            Assert.Null(bl.GetItemByItemCode(null, "NOPE"));
            Assert.Equal("M200", bl.GetItemByItemCodeOrBarcode(null, "4000001").Code);
            Assert.Equal("P100", bl.GetItemByItemCodeOrBarcode(null, "P100").Code);
            Assert.Contains("4000001", bl.GetItemByItemCodeOrBarcode(null, "M200").Barcodes);
            // Warehouse 01 lists the items that have a stock row there, M300 included at 0. M200's
            // 10.5 in stock is expected as 10. Warehouse 03 gives nothing.
            var inMain = bl.QueryAvailableItemsInWarehouse(null, "01");
            Assert.Equal(new[] { "M200", "M300", "P100" }, inMain.Select(i => i.Code).OrderBy(c => c));
            Assert.Equal(10, inMain.Single(i => i.Code == "M200").InStock);
            Assert.Empty(bl.QueryAvailableItemsInWarehouse(null, "03"));
        }

        [Fact]
        public void BatchAndSerialNumbers()
        {
            // In warehouse 01 only B1 and B2 count: B0 holds nothing and B9 lies in 02. Without a
            // warehouse, B9 joins them, which gives 3.
            var batches = bl.QueryBatchNumbersForItem(null, "M200", "01");
            Assert.Equal(new[] { "B1", "B2" }, batches.Select(b => b.Number).OrderBy(c => c));
            Assert.Equal(6.5m, batches.Single(b => b.Number == "B2").AvailableQuantity);
            Assert.Equal(3, bl.QueryBatchNumbersForItem(null, "M200", null).Count);
            // Serial S-1 in warehouse 02 has system serial 1 and quantity 1. An unknown serial
            // gives null.
            SerialBatchNumber serial = bl.GetSerialNumberForItem(null, "M300", "S-1", "02");
            Assert.Equal(1, serial.SystemSerial);
            Assert.Equal(1m, serial.AvailableQuantity);
            Assert.Null(bl.GetSerialNumberForItem(null, "M300", "S-9", "02"));
        }

        [Fact]
        public void FixedAssetsAndWarehouses()
        {
            Assert.Equal(2, bl.GetFixedAssetsCount(null, "1-1").Value);
            Assert.Equal(new[] { "FA1", "FA2" }, bl.QueryFixedAssetsForResource(null, "1-1").Select(i => i.Code).OrderBy(c => c));
            Assert.Equal(0, bl.GetFixedAssetsCount(null, "1-4").Value);
            Assert.Equal(new[] { "01", "02" }, bl.QueryAvailableWarehouses(null).Select(w => w.Code).OrderBy(c => c));
        }

        [Fact]
        public void ProductionOrderResources()
        {
            // Resource 1-1 takes its name from the resource and its main product and document
            // number 1001 from order 1. An ID that is not two numbers, or one that names no order,
            // gives null.
            ProductionOrderResource lathe = bl.GetProductionOrderResourceByID(null, "1-1");
            Assert.Equal("Lathe cell", lathe.Name);
            Assert.Equal("P100", lathe.MainProductCode);
            Assert.Equal(1001, lathe.ProductionOrderDocNum);
            Assert.Equal(ResourceTypes.Machine, lathe.ResourceType);
            Assert.True(lathe.IsJobBookingEnabled);
            Assert.Null(bl.GetProductionOrderResourceByID(null, "lathe"));
            Assert.Null(bl.GetProductionOrderResourceByID(null, "9-9"));

            Assert.Equal(new[] { "1-1", "1-4" }, bl.QueryAvailableResources(null).Select(r => r.ID).OrderBy(c => c));

            var filtered = bl.QueryResourcesByManyParameters(null, new UserQueryRequest { UserQueryID = "FilteredResources", NamedParameters = {
                new UserQueryNamedParameter { Name = "ResourceCode", Value = "L%" }, new UserQueryNamedParameter { Name = "ProductCode", Value = "P1%" },
                new UserQueryNamedParameter { Name = "Warehouse", Value = "%" } } });
            Assert.Equal("1-4", filtered.Single().ID);
            Assert.Equal("Fitter", filtered.Single().Name);
        }

        [Fact]
        public void ActivePendingJobsOfAnEmployee()
        {
            // Employee 7's open activity is on 1-1, and the closed activity 4 is left out.
            // Employee 8 has open activities on 1-1 and 1-4. Employee 9 has none.
            Assert.Equal(new[] { "1-1" }, bl.QueryActivePendingJobs(null, 7).Select(r => r.ID));
            Assert.Equal(new[] { "1-1", "1-4" }, bl.QueryActivePendingJobs(null, 8).Select(r => r.ID).OrderBy(c => c));
            Assert.Empty(bl.QueryActivePendingJobs(null, 9));
        }

        [Fact]
        public void MaterialsByProductsAndMainProduct()
        {
            Assert.Equal(new[] { "M200" }, bl.QueryMaterialsForResource(null, "1-1", JobTypes.NotStarted, 5).Select(m => m.ItemCode));
            Assert.Equal(new[] { "M300" }, bl.QueryMaterialsForResource(null, "1-4", JobTypes.NotStarted, 5).Select(m => m.ItemCode));
            Assert.Equal(new[] { "P200" }, bl.QueryByProductsForResource(null, "1-4", JobTypes.NotStarted, 5, 5).Select(m => m.ProductCode));
            JobProduct main = bl.GetMainProductForResource(null, "1-1", JobTypes.NotStarted, 5, 5);
            Assert.Equal("Pump", main.ProductName);
            Assert.True(main.IsMainProduct);
        }

        [Fact]
        public void JobLookups()
        {
            // Employee 8's activity on 1-1 is a setup, so no job counts as started there. On 1-4,
            // the labour employee number 8 passed last matches activity 3.
            Assert.True(bl.IsJobAlreadyStarted(null, "1-1", 7, null, 0).Value);
            Assert.False(bl.IsJobAlreadyStarted(null, "1-1", 8, null, 0).Value);
            Assert.True(bl.IsJobAlreadyStarted(null, "1-4", 8, null, 8).Value);
            Assert.True(bl.HasJobSetup(null, "1-1").Value);
            Assert.False(bl.HasJobSetup(null, "1-4").Value);
            // The open setup on 1-1 has no fixed asset, so asking for FA1 gives false.
            Assert.True(bl.HasJobSetupOpen(null, "1-1", null, 0).Value);
            Assert.False(bl.HasJobSetupOpen(null, "1-1", "FA1", 0).Value);
            // Employee 7's minutes for today add up activities 1 and 4: 30 + 10 = 40.
            Assert.Equal(40, bl.GetJobMinutesForEmployeeOnDate(null, 7, DateTime.Today).Value);
            Assert.Equal(0, bl.GetJobMinutesForEmployeeOnDate(null, 7, DateTime.Today.AddDays(-1)).Value);
            Assert.True(bl.HasPrecreatedJob(null, "1-1-1", 7).Value);
            Assert.False(bl.HasPrecreatedJob(null, "1-1-4", 7).Value);
            // A two-part ID gives null rather than false.
            Assert.Null(bl.HasPrecreatedJob(null, "1-1", 7));
            // Details becomes the comment, and BeginTime 800 becomes a TimeFrom of 8:00.
            Job job = bl.GetJobByCode(null, 1);
            Assert.Equal("first job", job.Comment);
            Assert.Equal(new TimeSpan(8, 0, 0), job.TimeFrom);
            Assert.Null(bl.GetJobByCode(null, 99));
        }

        [Fact]
        public void UserQueriesWithNamedParameters()
        {
            var request = new UserQueryRequest { UserQueryID = bl.ModuleName + "_FS_ActivityLineNum", NamedParameters = {
                new UserQueryNamedParameter { Name = "OCLG.\"DocEntry\"", Type = "Int32", Value = "1" } } };
            UserQueryResults lines = bl.Customization_ExecuteUserQuery(null, request);
            Assert.Equal(new[] { "LineNum", "ItemCode" }, lines.Header.ColumnNames);
            Assert.Equal(new[] { "1:R1", "4:L1" }, lines.Rows.Select(r => r.Values[0] + ":" + r.Values[1]));
            // The parameters come back as $[...] markers in the order the query uses them. An
            // unknown query gives an empty list.
            Assert.Equal(new[] { "$[ResourceCode]", "$[ProductCode]", "$[Warehouse]" }, bl.Customization_GetQueryParameters(null, bl.ModuleName + "_FilteredResources"));
            Assert.Empty(bl.Customization_GetQueryParameters(null, "NoSuchQuery"));
            // The server time must lie within one minute of the local clock.
            Assert.InRange(bl.GetServerTime(null).Value, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }
    }
}
