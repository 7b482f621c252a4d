/*
 * Maps data-transfer objects from the data layer into the business objects used by the job booking
 * logic, with one public method per target type, each returning null when given a null source. A
 * production order line can become a resource through GetProductionOrderResource, a consumed
 * material through GetMaterial or a by-product through GetByProduct. The employee, resource and
 * material conversions also copy the source's user fields through FillUserFields. A resource ID is
 * built from DocEntry and LineNum joined by a dash, and GetDocEntryFromResourceID and
 * GetLineNumberFromResourceID split that ID back apart. The converter holds no state, so its
 * methods can be called in any order.
 */
using System.Collections.Generic;
using FennoVia;
using ValdeNia.BusinessObjects;
using ValdeNia.DataObjects;
using BXMWData;

namespace ValdeNia {
    public class BLDataConverter {
        public Employee GetEmployee(DTOEmployee employee) {
            if (employee == null) {
                return null;
            }

            var empl = new Employee
            {
                CanUseMWTerminal = true,
                Department = (employee.Department ?? -1).ToString(),
                EmpNumber = employee.EmployeeNumber,
                ExtEmpId = employee.ExtEmployeeNo,
                FirstName = employee.FirstName,
                LastName = employee.LastName
            };

            FillUserFields(empl, employee);

            return empl;
        }

        /// <summary>
        /// Flattens one production order line into a resource, derives its quantities and
        /// classifies the state of its last job against the given activity descriptor. Missing
        /// dates fall back to today, missing times to LWUtility.Time, and most missing numbers to
        /// zero or -1.
        /// </summary>
        public ProductionOrderResource GetProductionOrderResource(DTOProductionOrderLine poRow, ActivityDescriptors activityDescriptor) {
            if (poRow == null) {
                return null;
            }

            var res = new ProductionOrderResource
            {
                Code = poRow.ItemCode,
                Name = poRow.ResourceDescriptionEx,
                UoM = poRow.ResourceUoMEx,
                CompletedQuantity = poRow.IssuedQuantity ?? 0m,
                DueDate = poRow.DueDateEx ?? System.DateTime.Today,
                ID = $"{poRow.DocEntry}-{poRow.LineNum}",
                IsJobBookingEnabled = poRow.StatusEx == "R",
                LineNum = poRow.LineNum,
                MainProductCode = poRow.MainProductCodeEx,
                MainProductName = poRow.MainProductNameEx,
                SetupPlannedQuantity = poRow.AdditionalQuantity ?? 0m,
                MachineCode = poRow.AssetCodeEx,
                LaborEmpNum = (poRow.LaborEmpNumEx ?? 0),
                Notes = poRow.Notes,
                TimePerResUnit = poRow.TimePerResourceUnitEx ?? 0,
                ResUnitPerTime = poRow.ResourceUnitPerTimeEx ?? 0
            };

            // A resource type outside these three cases leaves ResourceType at its default.
            switch (poRow.ResourceType) {
                case DTOResource.VVResourceType.Labor:
                    res.ResourceType = ResourceTypes.Labor;
                    break;
                case DTOResource.VVResourceType.Machine:
                    res.ResourceType = ResourceTypes.Machine;
                    break;
                case DTOResource.VVResourceType.Other:
                    res.ResourceType = ResourceTypes.Other;
                    break;
            }

            // Without a planned quantity the result is zero, whether BaseQuantity is set or null.
            res.PlannedQuantity = poRow.PlannedQuantity ?? ((decimal.Zero * poRow.BaseQuantity) ?? decimal.Zero);
            res.BaseQuantity = poRow.BaseQuantity ?? decimal.Zero;
            // Job quantity is what remains after setup, so planned 100 with setup 10 gives 90.
            // Open quantity is clamped at zero, so 120 completed of 100 gives 0 instead of -20.
            res.JobPlannedQuantity = res.PlannedQuantity - res.SetupPlannedQuantity;
            res.OpenQuantity = System.Math.Max(decimal.Zero, res.PlannedQuantity - res.CompletedQuantity);
            res.ProductionOrderDocEntry = poRow.DocEntry;
            res.ProductionOrderDocNum = poRow.DocNumEx ?? 0;
            res.VisualOrder = poRow.VisualOrder ?? 0;
            res.LastJobDate = poRow.LastJobEndDateEx ?? System.DateTime.Today;
            res.LastJobTime = poRow.LastJobEndTimeEx ?? LWUtility.Time;
            res.StartDate = poRow.StartDateEx ?? System.DateTime.Today;
            res.StartTime = poRow.StartTimeEx ?? LWUtility.Time;
            res.Duration = poRow.DurationEx;
            res.LastJobID = poRow.LastJobNumberEx ?? -1;
            res.ActivityCode = poRow.ActivityCode ?? -1;

            FillUserFields(res, poRow);

            // A last job number of zero is treated like a missing one, so callers only need to
            // test for -1.
            if (res.LastJobID == 0) {
                res.LastJobID = -1;
            }

            // With no last status the job is NotStarted. When the last status equals
            // StartedStatus, the moment built from the last job end fields is compared with the
            // one from LastJobDateEx and LastJobTimeEx, and each of those two falls back to the
            // end value. If the end moment is strictly later, the result is StartedAndEnded or
            // Ended; otherwise it is NotFinished or NotStarted. In each pair, the first applies
            // when the last subject equals JobSubject. Any other status gives Block or Idle by the
            // same subject test.
            var resType = JobTypes.NotStarted;
            if (poRow.LastStatusEx != null) {
                if (poRow.LastStatusEx == activityDescriptor.StartedStatus) {
                    var activityStart = res.LastJobDate + res.LastJobTime;
                    var jobStart = (poRow.LastJobDateEx ?? res.LastJobDate) + (poRow.LastJobTimeEx ?? res.LastJobTime);

                    if (activityStart > jobStart) {
                        resType = poRow.LastSubjectEx == activityDescriptor.JobSubject ? JobTypes.StartedAndEnded : JobTypes.Ended;
                    }
                    else {
                        resType = poRow.LastSubjectEx == activityDescriptor.JobSubject ? JobTypes.NotFinished : JobTypes.NotStarted;
                    }
                }
                else {
                    resType = poRow.LastSubjectEx == activityDescriptor.JobSubject ? JobTypes.Block : JobTypes.Idle;
                }
            }

            res.LastJobType = resType;

            return res;
        }

        /// <summary>
        /// Takes the part before the first dash, so "153-2" gives 153. A non-numeric part makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public int GetDocEntryFromResourceID(string resourceID) {
            return System.Convert.ToInt32(resourceID.Split('-')[0]);
        }

        /// <summary>
        /// Takes the second dash-separated part, so "153-2" gives 2. An ID without a dash makes the
        /// index throw IndexOutOfRangeException.
        /// </summary>
        public int GetLineNumberFromResourceID(string resourceID) {
            return System.Convert.ToInt32(resourceID.Split('-')[1]);
        }

        /// <summary>
        /// Multiplies plannedQuantity by the line's BaseQuantity, so 10 with a base of 2.5 gives
        /// 25. A null BaseQuantity makes the product null, which then becomes zero. Materials start
        /// with zero quantity and no serial or batch numbers selected.
        /// </summary>
        public JobMaterial GetMaterial(DTOProductionOrderLine poLine, decimal plannedQuantity, List<string> barcodes) {
            if (poLine == null) {
                return null;
            }

            var material = new JobMaterial
            {
                InventoryUoM = poLine.ItemInventoryUoMEx,
                IsBatch = poLine.IsBatchEx ?? false,
                IsNew = false,
                IsSerial = poLine.IsSerialEx ?? false,
                ItemCode = poLine.ItemCode,
                ItemName = poLine.ItemDescriptionEx,
                PlannedQuantity = (plannedQuantity * poLine.BaseQuantity) ?? decimal.Zero,
                Quantity = decimal.Zero,
                SerialBatchNumbers = new List<JobSerialBatch>(),
                VisOrder = poLine.VisualOrder ?? 0,
                WarehouseCode = poLine.Warehouse,
                LineNum = poLine.LineNum,
                Barcodes = barcodes
            };

            FillUserFields(material, poLine);

            return material;
        }

        /// <summary>
        /// Copies each user field by key, overwriting any entry with the same key on the business
        /// object. The DTO's UserFields must be a Dictionary&lt;string, object&gt;, or the cast
        /// throws InvalidCastException.
        /// </summary>
        private void FillUserFields(BxServiceCommon.Data.DataItemBase data, LWDataTransferObject dto) {
            foreach (var uf in (Dictionary<string, object>)dto.UserFields) {
                data.UserFields[uf.Key] = uf.Value;
            }
        }

        public Item GetItem(DTOItem item, string companyDefaultWarehouse, List<string> barcodes) {
            if (item == null) {
                return null;
            }

            var newItem = new Item
            {
                Code = item.ItemCode,
                DefaultWarehouseCode = string.IsNullOrEmpty(item.DefaultWarehouse) ? companyDefaultWarehouse : item.DefaultWarehouse,
                IsBatch = item.IsBatch ?? false,
                IsSerial = item.IsSerial ?? false,
                Name = item.ItemDescription,
                UoM = item.InventoryUoM,
                InStock = item.InStockEx ?? 0,
                Barcodes = barcodes
            };

            return newItem;
        }

        public Job GetJob(DTOActivity activity) {
            if (activity == null) {
                return null;
            }

            var job = new Job
            {
                ID = activity.ActivityNumber,
                Comment = activity.Details,
                DateFrom = activity.StartDate ?? System.DateTime.Today,
                TimeFrom = GetTimeSpan(activity.StartTime ?? 0) is var sTime && sTime.TotalMinutes > 0 ? sTime : System.DateTime.Now.TimeOfDay,
                DateTo = activity.EndDate ?? System.DateTime.Today,
                TimeTo = GetTimeSpan(activity.EndTime ?? 0) is var eTime && eTime.TotalMinutes > 0 ? eTime : System.DateTime.Now.TimeOfDay,
                CompletionRatio = activity.CompletionPercentage ?? decimal.Zero,
                IsFinished = activity.Finished ?? false
            };

            return job;
        }

        public SerialBatchNumber GetSerialBatchNumber(DTOSerialNumber serialNumber) {
            if (serialNumber == null) {
                return null;
            }

            var sbn = new SerialBatchNumber
            {
                AvailableQuantity = serialNumber.Status == BatchSerialStatuses.InStock ? serialNumber.Quantity ?? decimal.Zero : decimal.Zero,
                Number = serialNumber.SerialNumber,
                SelectedQuantity = decimal.Zero,
                Warehouse = serialNumber.WarehouseCode,
                SystemSerial = serialNumber.SystemNumber
            };

            return sbn;
        }

        public SerialBatchNumber GetSerialBatchNumber(DTOBatchNumber batchNumber) {
            if (batchNumber == null) {
                return null;
            }

            var sbn = new SerialBatchNumber
            {
                AvailableQuantity = batchNumber.Quantity ?? decimal.Zero,
                Number = batchNumber.BatchNumber,
                SelectedQuantity = decimal.Zero,
                Warehouse = batchNumber.WarehouseCode
            };

            return sbn;
        }

        public JobProduct GetByProduct(DTOProductionOrderLine poLine, decimal completedQuantity, decimal plannedQuantity, List<string> barcodes) {
            if (poLine == null) {
                return null;
            }

            var bpd = new JobProduct
            {
                CompletedQuantity = decimal.Zero,
                LineNum = poLine.LineNum,
                InventoryUoM = poLine.ItemInventoryUoMEx,
                IsBatch = poLine.IsBatchEx ?? false,
                IsMainProduct = false,
                IsNew = false,
                IsSerial = poLine.IsSerialEx ?? false,
                PlannedQuantity = (poLine.PlannedQuantity ?? decimal.Zero) * (completedQuantity / (plannedQuantity == decimal.Zero ? decimal.One : plannedQuantity)),
                ProductCode = poLine.ItemCode,
                ProductName = poLine.ItemDescriptionEx,
                QuantityBase = poLine.BaseQuantity ?? decimal.Zero,
                SerialBatchNumbers = new List<JobSerialBatch>(),
                VisOrder = poLine.VisualOrder ?? 0,
                Warehouse = poLine.Warehouse,
                Barcodes = barcodes
            };

            // decimal.Round rounds to a whole number using banker's rounding, so 2.5 becomes 2 and
            // 3.5 becomes 4.
            bpd.PlannedQuantity = decimal.Round(bpd.PlannedQuantity);

            return bpd;
        }

        public JobProduct GetMainProduct(DTOProductionOrder prodOrder, DTOItem item, decimal completedQuantity, decimal plannedQuantity) {
            if (prodOrder == null) {
                return null;
            }

            // Code, name, unit and serial/batch flags come from the item, while planned quantity
            // and warehouse come from the production order; completedQuantity is passed through
            // unchanged.
            var bpd = new JobProduct
            {
                CompletedQuantity = completedQuantity,
                InventoryUoM = item.InventoryUoM,
                IsBatch = item.IsBatch ?? false,
                IsMainProduct = true,
                IsNew = false,
                IsSerial = item.IsSerial ?? false,
                PlannedQuantity = prodOrder.PlannedQuantity ?? decimal.Zero,
                ProductCode = item.ItemCode,
                ProductName = item.ItemDescription,
                SerialBatchNumbers = new List<JobSerialBatch>(),
                Warehouse = prodOrder.Warehouse
            };

            return bpd;
        }

        public Warehouse GetWarehouse(DTOWarehouse wh) {
            if (wh == null) {
                return null;
            }

            var newWh = new Warehouse
            {
                Name = wh.WarehouseName,
                Code = wh.WarehouseCode
            };

            return newWh;
        }

        private System.TimeSpan GetTimeSpan(int time) {
            // Splits an HHMM integer into hours and minutes, so 945 gives 9 h 45 min. The TimeSpan
            // constructor carries excess minutes into hours, so 175 gives 2 h 15 min.
            return new System.TimeSpan(time / 100, time % 100, 0);
        }
    }
}
