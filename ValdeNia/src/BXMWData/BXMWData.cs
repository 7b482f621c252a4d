/*
 * Plain data shapes for the module's endpoints, plus a service contract with one operation that
 * passes them along. Apart from JobMaterial.SerialBatchCount, every member is an auto-property
 * with no logic, so each value is whatever the server code or the deserializer puts there. A Job
 * sits at the centre. It names its production order and resource, carries its start and end
 * moments as separate date and time pairs, and holds a MainProduct, a list of ByProducts and a
 * list of Materials, each of which can hold JobSerialBatch entries. No list has an initializer, so
 * any of them can be null until it is set.
 */
using System;
using System.Collections.Generic;
using BxServiceCommon.Data;

namespace BXMWData
{
    /// <summary>
    /// The data the module's endpoints take and return, with the members the server code sets or
    /// reads, spelled as it spells them.
    /// </summary>
    public enum JobTypes
    {
        /// <summary>
        /// A Job whose JobType is never set reads NotStarted, because that is the first member and
        /// so the value 0. Inserting a member before any other, or reordering this list, shifts the
        /// numbers of all later members and so changes the meaning of any stored or transmitted
        /// numeric value.
        /// </summary>
        NotStarted, NotFinished, StartedAndEnded, Ended, Block, Idle,
        Setup, SimpleSetup, SimpleCompleteYes, SimpleCompleteNo, PartialYes, PartialNo
    }

    /// <summary>
    /// An unset ResourceType reads as Labor, the member with value 0.
    /// </summary>
    public enum ResourceTypes { Labor, Machine, Other }

    /// <summary>
    /// Company and session settings. Dates, times and numbers are described by separate separator
    /// and format strings plus digit counts, and the server version comes as four separate integer
    /// parts.
    /// </summary>
    public class AdminInfo
    {
        public string ApplicationName { get; set; }
        public string HostAddOnID { get; set; }
        public string DatabaseName { get; set; }
        public bool OnLine { get; set; }
        public string CompanyName { get; set; }
        public string DateSeparator { get; set; }
        public string DateFormatString { get; set; }
        public string TimeSeparator { get; set; }
        public string TimeFromatString { get; set; }
        public string DecimalSeparator { get; set; }
        public string ThousandSeparator { get; set; }
        /// <summary>
        /// The digit counts are plain ints with no range check here, and any count left unset reads
        /// 0.
        /// </summary>
        public int ValueDigits { get; set; }
        public int PriceDigits { get; set; }
        public int RateDigits { get; set; }
        public int QuantityDigits { get; set; }
        public int PercentDigits { get; set; }
        public int MeasurementDigits { get; set; }
        public string SystemCurrency { get; set; }
        public int SystemCurrencyPosition { get; set; }
        public string Language { get; set; }
        public int ServerVersionMajor { get; set; }
        public int ServerVersionMinor { get; set; }
        public int ServerVersionBuild { get; set; }
        public int ServerVersionRevision { get; set; }
    }

    /// <summary>
    /// Terminal switches. Every bool reads false and both timeouts read 0 when nothing sets them,
    /// so an unset flag cannot be told apart from one set to false.
    /// </summary>
    public class Configuration
    {
        public int GlobalIdleTimeout { get; set; }
        public int GlobalScreenTimeout { get; set; }
        public bool LoginIsPasswordProtected { get; set; }
        public bool EnforcePlannedSetups { get; set; }
        public bool SetupBookingsEnabled { get; set; }
        public bool LogoutAfterBooking { get; set; }
        public bool ResourcePickingEnabled { get; set; }
        public bool PreFillPlannedMaterialQuantities { get; set; }
        public bool PreFillPlannedByProductQuantities { get; set; }
        public bool CanInsertNewMaterialsIntoPOs { get; set; }
        public bool RFPForMainProduct { get; set; }
        public bool SkipMaterialQuantitiesScreen { get; set; }
        public bool SkipByProductQuantitiesScreen { get; set; }
        public bool SkipMaterialSerialBatchQuantitiesScreen { get; set; }
        public bool SkipProductSerialBatchQuantitiesScreen { get; set; }
    }

    /// <summary>
    /// EmpNumber is an int, the same type as Job.LaborEmpNum and
    /// ProductionOrderResource.LaborEmpNum, while ExtEmpId is kept as a string.
    /// </summary>
    public class Employee : DataItemBase
    {
        public bool CanUseMWTerminal { get; set; }
        public string Department { get; set; }
        public int EmpNumber { get; set; }
        public string ExtEmpId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public class Item
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string DefaultWarehouseCode { get; set; }
        public bool IsBatch { get; set; }
        public bool IsSerial { get; set; }
        public string UoM { get; set; }
        /// <summary>
        /// InStock is an int, while the serial and batch quantities below are decimals, so this
        /// field holds only whole stock figures.
        /// </summary>
        public int InStock { get; set; }
        public List<string> Barcodes { get; set; }
    }

    public class Warehouse
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// One serial or batch number offered for selection. AvailableQuantity and SelectedQuantity are
    /// independent decimals, and nothing here keeps SelectedQuantity at or below AvailableQuantity.
    /// </summary>
    public class SerialBatchNumber
    {
        public string Number { get; set; }
        public string Warehouse { get; set; }
        public decimal AvailableQuantity { get; set; }
        public decimal SelectedQuantity { get; set; }
        public int SystemSerial { get; set; }
    }

    /// <summary>
    /// A serial or batch number as booked on a job line. IsSerial tells which kind the number is,
    /// and SystemSerial has the same int type as SerialBatchNumber.SystemSerial.
    /// </summary>
    public class JobSerialBatch
    {
        public string SerialBatchNumber { get; set; }
        public bool IsSerial { get; set; }
        public decimal Quantity { get; set; }
        public int SystemSerial { get; set; }
    }

    public class JobMaterial : DataItemBase
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string InventoryUoM { get; set; }
        public string WarehouseCode { get; set; }
        public bool IsBatch { get; set; }
        public bool IsSerial { get; set; }
        public bool IsNew { get; set; }
        public int LineNum { get; set; }
        public int VisOrder { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// This read-only count is derived, not stored. It is 0 when SerialBatchNumbers is null and
        /// otherwise the list's Count, so two entries give 2. It always follows the list and cannot
        /// be set on its own.
        /// </summary>
        public int SerialBatchCount { get { return SerialBatchNumbers == null ? 0 : SerialBatchNumbers.Count; } }
        public List<JobSerialBatch> SerialBatchNumbers { get; set; }
        public List<string> Barcodes { get; set; }
    }

    /// <summary>
    /// Unlike JobMaterial, this class neither derives from DataItemBase nor offers a
    /// SerialBatchCount, so code that counts a product's serial or batch entries must read
    /// SerialBatchNumbers itself and allow for null.
    /// </summary>
    public class JobProduct
    {
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string InventoryUoM { get; set; }
        public string Warehouse { get; set; }
        public bool IsBatch { get; set; }
        public bool IsSerial { get; set; }
        public bool IsMainProduct { get; set; }
        public bool IsNew { get; set; }
        public int LineNum { get; set; }
        public int VisOrder { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal CompletedQuantity { get; set; }
        public decimal QuantityBase { get; set; }
        public List<JobSerialBatch> SerialBatchNumbers { get; set; }
        public List<string> Barcodes { get; set; }
    }

    public class Job
    {
        public int ID { get; set; }
        public bool IsNew { get; set; }
        public JobTypes JobType { get; set; }
        public bool IsFinished { get; set; }
        public bool IsSimpleWorkTimeMode { get; set; }
        public int EmployeeID { get; set; }
        public int LaborEmpNum { get; set; }
        public string MachineCode { get; set; }
        /// <summary>
        /// Each moment is split into a DateTime and a TimeSpan (Date with Time, DateFrom with
        /// TimeFrom, DateTo with TimeTo), so code that needs a single instant has to combine the
        /// pair.
        /// </summary>
        public DateTime Date { get; set; }
        public TimeSpan Time { get; set; }
        public DateTime DateFrom { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public DateTime DateTo { get; set; }
        public TimeSpan TimeTo { get; set; }
        public string Comment { get; set; }
        public decimal CompletionRatio { get; set; }
        public decimal CompletedResourceQty { get; set; }
        public string ResoureUoM { get; set; }
        public int ResourcePerTime { get; set; }
        public int TimePerResource { get; set; }
        public int ProductionOrderDocEntry { get; set; }
        public int ProductionOrderDocNum { get; set; }
        public int ProductionOrderLineNum { get; set; }
        public string ProductionOrderResourceID { get; set; }
        public string ResourceCode { get; set; }
        public string ResourceName { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// MainProduct is held apart from ByProducts. It and both lists can be null, because none
        /// of them has an initializer.
        /// </summary>
        public JobProduct MainProduct { get; set; }
        public List<JobProduct> ByProducts { get; set; }
        public List<JobMaterial> Materials { get; set; }
    }

    /// <summary>
    /// ID is a string here, the same type as Job.ProductionOrderResourceID, while Job.ID is an int.
    /// </summary>
    public class ProductionOrderResource : DataItemBase
    {
        public string ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string UoM { get; set; }
        public string Notes { get; set; }
        public ResourceTypes ResourceType { get; set; }
        public int ProductionOrderDocEntry { get; set; }
        public int ProductionOrderDocNum { get; set; }
        public int LineNum { get; set; }
        public int VisualOrder { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime StartDate { get; set; }
        public TimeSpan StartTime { get; set; }
        public string Duration { get; set; }
        public bool IsJobBookingEnabled { get; set; }
        public string MainProductCode { get; set; }
        public string MainProductName { get; set; }
        public string MachineCode { get; set; }
        public int LaborEmpNum { get; set; }
        public int ResUnitPerTime { get; set; }
        public int TimePerResUnit { get; set; }
        public decimal BaseQuantity { get; set; }
        public decimal PlannedQuantity { get; set; }
        public decimal SetupPlannedQuantity { get; set; }
        public decimal JobPlannedQuantity { get; set; }
        public decimal CompletedQuantity { get; set; }
        public decimal OpenQuantity { get; set; }
        public int ActivityCode { get; set; }
        /// <summary>
        /// LastJobType reads NotStarted and LastJobID reads 0 when no job data has been set.
        /// </summary>
        public int LastJobID { get; set; }
        public JobTypes LastJobType { get; set; }
        public DateTime LastJobDate { get; set; }
        public TimeSpan LastJobTime { get; set; }
    }
}

namespace BXMWServices
{
    /// <summary>The module's service contract, as BusinessLogic implements it.</summary>
    public interface IMWServices
    {
        /// <summary>
        /// The contract's single operation takes the request context handed down by the web layer
        /// together with the query request, and returns the query results.
        /// </summary>
        UserQueryResults Customization_ExecuteUserQuery(BLServicesBaseInterfaces.BLRequestContext request, UserQueryRequest userQueryRequest);
    }
}
