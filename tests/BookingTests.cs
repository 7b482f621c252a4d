/*
 * Books jobs on a fresh company database through the module's CreateOrUpdateJob, then checks with
 * direct SQL the activity row in OCLG and the stock documents that the booking posts. BookingData
 * seeds employees 10 to 12 on top of ReadingData's items, orders and resources, but it adds no
 * activities. xUnit shares that one database among all tests of the class, so each test either
 * uses its own employee or sets back what it changes. NewJob builds the first booking of a
 * resource. Next builds a follow-up that carries the saved job's ID, so a second CreateOrUpdateJob
 * updates the same activity instead of creating another.
 */
using System;
using System.Collections.Generic;
using BXMWData;
using Xunit;

namespace Tests
{
    public class BookingData : ReadingData
    {
        /// <summary>
        /// Passing false skips ReadingData's seeded activities, so OCLG starts empty here. The
        /// three employees, with external numbers W10 to W12, are inserted after the module has
        /// been connected.
        /// </summary>
        public BookingData() : base("BOOKDB", false)
        {
            CompanyDb.Sql(Entry, "INSERT INTO \"OHEM\" (\"empID\", \"lastName\", \"firstName\", \"ExtEmpNo\") VALUES (10, 'Berg', 'Carl', 'W10'), (11, 'Holm', 'Dora', 'W11'), (12, 'Lund', 'Emil', 'W12')");
        }
    }

    /// <summary>Booking jobs through CreateOrUpdateJob on company data (behind the licence check).</summary>
    public class BookingTests : IClassFixture<BookingData>
    {
        private readonly BookingData data;
        private readonly ValdeNia.BusinessLogic bl;

        public BookingTests(BookingData data) { this.data = data; bl = data.BL; }

        private object Sql(string sql, params object[] values) { return CompanyDb.Sql(data.Entry, sql, values); }

        private static Job NewJob(int employee, string resourceID, int hour, int minute = 0, JobTypes type = JobTypes.NotStarted)
        {
            string[] id = resourceID.Split('-');
            return new Job { IsNew = true, JobType = type, EmployeeID = employee, Date = DateTime.Today, Time = new TimeSpan(hour, minute, 0),
                ProductionOrderDocEntry = int.Parse(id[0]), ProductionOrderDocNum = 1000 + int.Parse(id[0]), ProductionOrderLineNum = int.Parse(id[1]),
                ProductionOrderResourceID = resourceID, ResourceCode = "R1", ResourceName = "Lathe cell", ProductCode = "P100", ProductName = "Pump", Comment = "booked" };
        }

        /// <summary>
        /// Keeps the employee and resource of the saved job. It clears IsNew and copies the ID, so
        /// the business logic treats the booking as a change to that activity and not as a new one.
        /// </summary>
        private static Job Next(Job job, JobTypes type, int hour, int minute = 0)
        {
            Job next = NewJob(job.EmployeeID, job.ProductionOrderResourceID, hour, minute, type);
            next.IsNew = false;
            next.ID = job.ID;
            return next;
        }

        /// <summary>
        /// Reads one OCLG column of the given activity as text. The invariant culture keeps
        /// decimals in the form "60.000000" even if the thread culture has been changed elsewhere.
        /// </summary>
        private string Activity(int id, string column) { return Convert.ToString(Sql("SELECT \"" + column + "\" FROM \"OCLG\" WHERE \"ClgCode\" = ?", id), System.Globalization.CultureInfo.InvariantCulture); }

        [Fact]
        public void StartingAJobAndASetupWritesTheirActivities()
        {
            Job job = bl.CreateOrUpdateJob(null, NewJob(10, "1-1", 8));
            Assert.Equal("1", Activity(job.ID, "U_BXPStatus"));
            Assert.Equal("1", Activity(job.ID, "U_BXPSubjectType"));
            Assert.Equal("800", Activity(job.ID, "BeginTime"));
            Assert.StartsWith("Started by " + CompanyDb.Module, Activity(job.ID, "Notes"));
            Assert.True(bl.IsJobAlreadyStarted(null, "1-1", 10, null, 0).Value);
            Assert.Equal("booked", bl.GetJobByCode(null, job.ID).Comment);

            Job setup = bl.CreateOrUpdateJob(null, NewJob(10, "1-4", 8, 5, JobTypes.Setup));
            Assert.Equal("2", Activity(setup.ID, "U_BXPSubjectType"));
            Assert.True(bl.HasJobSetupOpen(null, "1-4", null, 0).Value);
        }

        [Fact]
        public void PartialAndCompleteBookingsPostTheirDocuments()
        {
            Job job = bl.CreateOrUpdateJob(null, NewJob(11, "1-1", 8));
            Job partial = Next(job, JobTypes.PartialYes, 9);
            partial.CompletedResourceQty = 1;
            partial.Materials = new List<JobMaterial> {
                new JobMaterial { ItemCode = "M200", LineNum = 0, Quantity = 3, WarehouseCode = "01", SerialBatchNumbers = new List<JobSerialBatch> { new JobSerialBatch { SerialBatchNumber = "B1", Quantity = 3 } } },
                new JobMaterial { ItemCode = "M300", IsNew = true, Quantity = 1, WarehouseCode = "02",
                    SerialBatchNumbers = new List<JobSerialBatch> { new JobSerialBatch { SerialBatchNumber = "S-1", IsSerial = true, SystemSerial = 1, Quantity = 1 } } },
                new JobMaterial { ItemCode = "M300", LineNum = 2, Quantity = 0, WarehouseCode = "02", SerialBatchNumbers = new List<JobSerialBatch>() } };
            partial.MainProduct = new JobProduct { ProductCode = "P100", CompletedQuantity = 2, SerialBatchNumbers = new List<JobSerialBatch> {
                new JobSerialBatch { SerialBatchNumber = "PS-1", IsSerial = true, SystemSerial = 21, Quantity = 1 }, new JobSerialBatch { SerialBatchNumber = "PS-2", IsSerial = true, SystemSerial = 22, Quantity = 1 } } };
            partial.ByProducts = new List<JobProduct> { new JobProduct { ProductCode = "P200", LineNum = 3, CompletedQuantity = 0.5m,
                SerialBatchNumbers = new List<JobSerialBatch> { new JobSerialBatch { SerialBatchNumber = "SCRAP-1", Quantity = 0.5m } } } };
            Assert.Equal(job.ID, bl.CreateOrUpdateJob(null, partial).ID);

            // Employee 11 started at 8:00 and booked the partial quantity at 9:00, so the activity
            // counts 60 minutes and its status has moved to 3.
            Assert.Equal("3", Activity(job.ID, "U_BXPStatus"));
            Assert.Equal("60.000000", Activity(job.ID, "U_BXPMinutes"));
            Assert.Equal("2.000000", Activity(job.ID, "U_BXPProductQty"));
            // Two OIGE documents carry the activity as their link, and two OIGN documents carry
            // employee 11.
            Assert.Equal(2L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM \"OIGE\" WHERE \"U_BXPLnkAct\" = ?", job.ID)));
            Assert.Equal(2L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM \"OIGN\" WHERE \"U_BXPEmpID\" = 11")));
            string newLine = Convert.ToString(Sql("SELECT \"LineNum\" FROM \"WOR1\" WHERE \"DocEntry\" = 1 AND \"ItemCode\" = 'M300' AND \"IssueType\" = 'M' AND \"LineNum\" > 4"));
            Assert.Equal("1", Convert.ToString(Sql("SELECT \"VisOrder\" FROM \"WOR1\" WHERE \"DocEntry\" = 1 AND \"LineNum\" = ?", int.Parse(newLine))));
            Assert.Equal("2", Convert.ToString(Sql("SELECT \"VisOrder\" FROM \"WOR1\" WHERE \"DocEntry\" = 1 AND \"LineNum\" = 1")));
            Assert.Equal(3.0m, Convert.ToDecimal(Sql("SELECT SUM(I.\"Quantity\") FROM \"IGE1\" I JOIN \"OIGE\" D ON D.\"DocEntry\" = I.\"DocEntry\" WHERE D.\"U_BXPLnkAct\" = ? AND I.\"BaseLine\" = 0", job.ID)));
            // Serial S-1 (system serial 1) is tied to the issue line whose base line is that new
            // order line. Batch B1 is issued with the full 3.
            Assert.Equal(newLine, Convert.ToString(Sql("SELECT I.\"BaseLine\" FROM \"SRI1\" S JOIN \"IGE1\" I ON I.\"DocEntry\" = S.\"BaseEntry\" AND I.\"LineNum\" = S.\"BaseLinNum\" WHERE S.\"BaseType\" = 60 AND S.\"SysSerial\" = 1")));
            Assert.Equal(3.0m, Convert.ToDecimal(Sql("SELECT \"Quantity\" FROM \"IBT1\" WHERE \"BaseType\" = 60 AND \"BatchNum\" = 'B1'")));
            Assert.Equal(2L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM \"SRI1\" WHERE \"BaseType\" = 59 AND \"IntrSerial\" LIKE 'PS-%'")));
            Assert.Equal(2.0m, Convert.ToDecimal(Sql("SELECT I.\"Quantity\" FROM \"IGN1\" I JOIN \"SRI1\" S ON S.\"BaseEntry\" = I.\"DocEntry\" WHERE S.\"IntrSerial\" = 'PS-1'")));
            Assert.Equal(0.5m, Convert.ToDecimal(Sql("SELECT I.\"Quantity\" FROM \"IGN1\" I JOIN \"IBT1\" B ON B.\"BaseEntry\" = I.\"DocEntry\" AND B.\"BaseType\" = 59 WHERE B.\"BatchNum\" = 'SCRAP-1' AND I.\"BaseLine\" = 3")));

            // Completion at 9:30 adds the remaining half hour: 60 + 30 gives 90 minutes, status 2
            // and the finished flag Y.
            Job complete = Next(job, JobTypes.SimpleCompleteYes, 9, 30);
            complete.IsFinished = true;
            bl.CreateOrUpdateJob(null, complete);
            Assert.Equal("2", Activity(job.ID, "U_BXPStatus"));
            Assert.Equal("Y", Activity(job.ID, "U_BXPFinished"));
            Assert.Equal("90.000000", Activity(job.ID, "U_BXPMinutes"));
            Assert.True(bl.GetJobByCode(null, job.ID).IsFinished);
        }

        [Fact]
        public void ASimpleWorkTimeBookingTakesTheCompanysStatusAndSubject()
        {
            // The company booking configuration supplies a subject and a status for activities.
            // The finally block sets both back to NULL, so later tests on the shared database see
            // the default.
            Sql("UPDATE \"@BXPMWBOOKCONF\" SET \"U_ActJobSub\" = 5, \"U_ActCompSt\" = 7");
            try
            {
                Job job = NewJob(10, "1-1", 9);
                job.IsSimpleWorkTimeMode = true;
                job.DateFrom = job.DateTo = DateTime.Today;
                // In simple work time mode the minutes come from TimeFrom and TimeTo, not from
                // Time. Here 7:00 to 8:15 gives 75 minutes, even though Time says 9:00.
                job.TimeFrom = new TimeSpan(7, 0, 0);
                job.TimeTo = new TimeSpan(8, 15, 0);
                job = bl.CreateOrUpdateJob(null, job);
                Assert.Equal("7", Activity(job.ID, "status"));
                Assert.Equal("5", Activity(job.ID, "CntctSbjct"));
                Assert.Equal("2", Activity(job.ID, "U_BXPStatus"));
                Assert.Equal("75.000000", Activity(job.ID, "U_BXPMinutes"));
                // Completing a started job in simple work time mode updates its activity the same way.
                Job started = bl.CreateOrUpdateJob(null, NewJob(11, "1-1", 7));
                Job done = Next(started, JobTypes.SimpleCompleteYes, 9);
                done.IsSimpleWorkTimeMode = true;
                done.DateFrom = done.DateTo = DateTime.Today;
                done.TimeFrom = new TimeSpan(7, 0, 0);
                // The started job is completed with a 7:00 to 9:00 span, so its minutes become 120
                // and it keeps its ID.
                done.TimeTo = new TimeSpan(9, 0, 0);
                done = bl.CreateOrUpdateJob(null, done);
                Assert.Equal(started.ID, done.ID);
                Assert.Equal("7", Activity(done.ID, "status"));
                Assert.Equal("5", Activity(done.ID, "CntctSbjct"));
                Assert.Equal("120.000000", Activity(done.ID, "U_BXPMinutes"));
            }
            finally
            {
                Sql("UPDATE \"@BXPMWBOOKCONF\" SET \"U_ActJobSub\" = NULL, \"U_ActCompSt\" = NULL");
            }
        }

        [Fact]
        public void BookingOneRunningJobRetimesTheEmployeesOthers()
        {
            // Employee 12 runs two jobs from 8:00. Booking the first one at 9:00 splits the hour
            // between both, 30 minutes each. The second job's end time moves to 900, and a note
            // records the change.
            Job first = bl.CreateOrUpdateJob(null, NewJob(12, "1-1", 8));
            Job second = bl.CreateOrUpdateJob(null, NewJob(12, "1-4", 8));
            bl.CreateOrUpdateJob(null, Next(first, JobTypes.PartialNo, 9));
            Assert.Equal("30.000000", Activity(first.ID, "U_BXPMinutes"));
            Assert.Equal("30.000000", Activity(second.ID, "U_BXPMinutes"));
            Assert.Equal("900", Activity(second.ID, "ENDTime"));
            Assert.Contains("job time updated by 30.00 minutes", Activity(second.ID, "Notes"));
        }

        [Fact]
        public void PostingsOnANonReleasedOrderOrAMissingLineFail()
        {
            // Order 2 is seeded with a different status from order 1, and the partial booking on
            // it throws. The activity keeps 0 minutes and no issue line refers to order 2, so
            // nothing of the failed booking stays.
            Job job = bl.CreateOrUpdateJob(null, NewJob(7, "2-0", 8));
            Job partial = Next(job, JobTypes.PartialYes, 9);
            partial.CompletedResourceQty = 1;
            Assert.Contains("Production order 2 is not released", Assert.ThrowsAny<Exception>(() => bl.CreateOrUpdateJob(null, partial)).Message);
            Assert.Equal("0.000000", Activity(job.ID, "U_BXPMinutes"));
            Assert.Equal(0L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM \"IGE1\" WHERE \"BaseEntry\" = 2")));

            Job unknown = NewJob(8, "1-9", 8);
            unknown.CompletedResourceQty = 1;
            Assert.Contains("has no line 9", Assert.ThrowsAny<Exception>(() => bl.CreateOrUpdateJob(null, unknown)).Message);
            Assert.Equal(0L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM \"OCLG\" WHERE \"U_BXPLineNum\" = 9")));
        }
    }
}
