/*
 * Reads and writes production-booking activities for a mobile worker through SAP Business One.
 * Simple lookups and updates go through the registered ParserActivity and the transaction's
 * command object, while creating, resetting and updating job activities goes through the DI API
 * ActivitiesService. GetDescriptors builds the ActivityDescriptors that the booking methods take,
 * pairing fixed internal status and subject codes with the company codes from the booking
 * configuration. CreateJobActivity and UpdateJobActivity post the goods issues and receipts for
 * the job, and if one of them throws an LWDIException, CreateErrorActivities adds note activities
 * for the failed step before the exception is rethrown. GetCommentText fills the configured note
 * templates, and the GetJobMinutes overloads turn time spans into booked minutes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValdeNia.DataObjects;
using SAPbobsCOM;
using FennoVia;
using ValdeNia.Parsers;
using ValdeNia;
using BXMWData;
using ValdeNia.BusinessObjects;

namespace ValdeNia.BusinessObjects
{
    /// <summary>
    /// Holds the BusinessLogic it was created with and reaches the SAP company, booking
    /// configuration, employees, production orders and goods documents through it; every method
    /// works inside the transaction passed to it.
    /// </summary>
    public class BOActivity
    {
        /// <summary>
        /// Set once in the constructor; every method that touches SAP objects, configuration or
        /// other business objects goes through it.
        /// </summary>
        public BusinessLogic BL { get; set; }

        /// <summary>
        /// Maps DTOActivity to the activity table and supplies the column names used in every query
        /// below.
        /// </summary>
        public ParserActivity Parser { get; set; }

        /// <summary>
        /// Creates the parser and registers it with BL before OnCreated runs, so the registration
        /// is done by the time the constructor returns.
        /// </summary>
        public BOActivity(BusinessLogic bl)
        {
            BL = bl;
            Parser = new ParserActivity();
            BL.RegisterParser(Parser);
            OnCreated();
        }

        /// <summary>
        /// Empty hook, called as the last step of the constructor.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Each call returns a new wrapper around the DI API object of type oContacts, the DI API's
        /// activity object, bound to BL's company.
        /// </summary>
        public LWDIObject<Contacts> GetDIObject()
        {
            return new LWDIObject<Contacts>(BL.SBOCompany, BoObjectTypes.oContacts);
        }

        /// <summary>
        /// Looks up one activity by its activity number through the parser's simple query; no other
        /// column is filtered.
        /// </summary>
        public DTOActivity GetByKey(ILWTransaction tr, int activityNumber)
        {
            var qry = Parser.GetNewSimpleQuery();
            qry.Where.Equal(Parser.ColumnActivityNumber, activityNumber);
            return tr.CreateCommand().ExecuteGet<DTOActivity>(qry);
        }

        /// <summary>
        /// Returns every row of the parser's unfiltered simple query, with no filter on status,
        /// booking type or closed flag.
        /// </summary>
        public List<DTOActivity> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTOActivity>(Parser.GetNewSimpleQuery());
        }

        /// <summary>
        /// Writes the DTO back through the parser, matching rows on dto.ActivityNumber only, and
        /// returns whatever ExecuteUpdate returns.
        /// </summary>
        public int Update(ILWTransaction tr, DTOActivity dto)
        {
            return tr.CreateCommand().ExecuteUpdate<DTOActivity>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnActivityNumber, dto.ActivityNumber));
        }

        /// <summary>
        /// Builds the descriptor set passed into the booking methods. The fixed fields carry the
        /// enum values stored in the U_BXPStatus and U_BXPSubjectType user fields and the "Y"
        /// marker compared against the mobile-worker activity type column. The Company* fields hold
        /// the configured SAP status and subject codes; they are nullable, and the booking methods
        /// set the SAP Status or Subject only when a code is present.
        /// </summary>
        public ActivityDescriptors GetDescriptors(ILWTransaction tr)
        {
            var ret = new ActivityDescriptors
                {
                    MobileWorkerType = "Y",
                    JobSubject = (short)BookingSubject.Job,
                    SetupSubject = (short)BookingSubject.Setup,
                    ErrorSubject = (short)BookingSubject.Error,
                    StartedStatus = (short)BookingStatus.Start,
                    PartialStatus = (short)BookingStatus.Partial,
                    CompletedStatus = (short)BookingStatus.Complete
                };

            // The booking configuration is read inside the same transaction and is the only source
            // of the company codes.
            var bookingConfig = BL.BookingConfig.Get(tr);
            ret.CompanyJobSubject = (short?)bookingConfig.ActivityJobSubjectCode;
            ret.CompanySetupSubject = (short?)bookingConfig.ActivitySetupSubjectCode;
            ret.CompanyErrorSubject = (short?)bookingConfig.ActivityErrorSubjectCode;

            ret.CompanyStartedStatus = bookingConfig.ActivityStartedStatusCode;
            ret.CompanyPartialStatus = bookingConfig.ActivityPartialStatusCode;
            ret.CompanyCompletedStatus = bookingConfig.ActivityCompletedStatusCode;

            return ret;
        }

        /// <summary>
        /// Finds the employee's started, not closed job activity on one production order line. The
        /// asset code and labor number pick one of three filters, and each filter requires the
        /// column it does not match on to be null, so an activity booked on a machine is not found
        /// by a labor-number lookup and the reverse. Example: assetCode "M01" with laborNumber 0
        /// takes the second branch, which matches machine code M01 and a null labor employee
        /// number.
        /// </summary>
        public DTOActivity GetStartedJobByEmployeeOnAsset(LWTransaction tr, int docEntry, int lineNum, int employeeID, string assetCode, int laborNumber, ActivityDescriptors activityDescriptors)
        {
            LWCommand cmd = tr.CreateCommand();

            var qry = Parser.GetNewSimpleQuery();
            // With no asset and a labor number, this branch matches that labor number and a null
            // machine code.
            if (string.IsNullOrEmpty(assetCode) && laborNumber != 0)
            {
                // Besides the labor condition, the row must belong to this employee, document
                // entry and line, be started, have the job subject, carry the mobile-worker marker
                // and not be closed.
                qry.Where
                    .Equal(Parser.ColumnEmployeeID, employeeID)
                    .And.Equal(Parser.ColumnLinkedDocEntry, docEntry)
                    .And.Equal(Parser.ColumnLineNumber, lineNum)
                    .And.IsNull(Parser.ColumnMachineCode)
                    .And.Equal(Parser.ColumnLaborEmployeeNumber, laborNumber)
                    .And.Equal(Parser.ColumnBookingStatus, activityDescriptors.StartedStatus)
                    .And.Equal(Parser.ColumnBookingType, activityDescriptors.JobSubject)
                    .And.Equal(Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                    .And.Equal(Parser.ColumnClosedActivity, "N");
                return cmd.ExecuteGet<DTOActivity>(qry);
            }
            else if (laborNumber == 0 && !string.IsNullOrEmpty(assetCode))
            {
                // Asset given without a labor number: the machine code must match and the labor
                // employee number must be null.
                qry.Where
                    .Equal(Parser.ColumnEmployeeID, employeeID)
                    .And.Equal(Parser.ColumnLinkedDocEntry, docEntry)
                    .And.Equal(Parser.ColumnLineNumber, lineNum)
                    .And.IsNull(Parser.ColumnLaborEmployeeNumber)
                    .And.Equal(Parser.ColumnMachineCode, assetCode)
                    .And.Equal(Parser.ColumnBookingStatus, activityDescriptors.StartedStatus)
                    .And.Equal(Parser.ColumnBookingType, (short)activityDescriptors.JobSubject)
                    .And.Equal(Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                    .And.Equal(Parser.ColumnClosedActivity, "N");
                return cmd.ExecuteGet<DTOActivity>(qry);
            }
            else if (laborNumber == 0 && string.IsNullOrEmpty(assetCode))
            {
                // Neither given: machine code and labor employee number must both be null, so only
                // activities booked without an asset or labor number match.
                qry.Where
                    .Equal(Parser.ColumnEmployeeID, employeeID)
                    .And.Equal(Parser.ColumnLinkedDocEntry, docEntry)
                    .And.Equal(Parser.ColumnLineNumber, lineNum)
                    .And.IsNull(Parser.ColumnLaborEmployeeNumber)
                    .And.IsNull(Parser.ColumnMachineCode)
                    .And.Equal(Parser.ColumnBookingStatus, activityDescriptors.StartedStatus)
                    .And.Equal(Parser.ColumnBookingType, activityDescriptors.JobSubject)
                    .And.Equal(Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                    .And.Equal(Parser.ColumnClosedActivity, "N");
                return cmd.ExecuteGet<DTOActivity>(qry);
            }
            // Only reached when both a labor number and an asset code are given.
            return null;
        }


        /// <summary>
        /// Finds a not closed mobile-worker setup activity on the production order line. Unlike
        /// GetOpenSetupJobOnResource it filters on no booking status, employee, machine or labor
        /// number, so a setup activity in any status matches as long as it is not closed.
        /// </summary>
        public DTOActivity GetSetupJobOnResource(LWTransaction tr, int docEntry, int lineNum, ActivityDescriptors activityDescriptors)
        {
            LWCommand cmd = tr.CreateCommand();

            var qry = Parser.GetNewSimpleQuery();
            qry.Where
                .Equal(Parser.ColumnLinkedDocEntry, docEntry)
                .And.Equal(Parser.ColumnLineNumber, lineNum)
                .And.Equal(Parser.ColumnBookingType, activityDescriptors.SetupSubject)
                .And.Equal(Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                .And.Equal(Parser.ColumnClosedActivity, "N");
            return cmd.ExecuteGet<DTOActivity>(qry);
        }


        /// <summary>
        /// Same three-way choice as GetStartedJobByEmployeeOnAsset, but for setup activities in
        /// started status and without an employee filter, so a setup started by any employee on the
        /// line is found. Returns null when both an asset code and a labor number are given.
        /// </summary>
        public DTOActivity GetOpenSetupJobOnResource(LWTransaction tr, int docEntry, int lineNum, string assetCode, int laborNumber, ActivityDescriptors activityDescriptors)
        {
            LWCommand cmd = tr.CreateCommand();

            var qry = Parser.GetNewSimpleQuery();
            if (string.IsNullOrEmpty(assetCode) && laborNumber != 0)
            {
                // Labor number given without an asset: the machine code must be null.
                qry.Where
                    .Equal(Parser.ColumnLinkedDocEntry, docEntry)
                    .And.Equal(Parser.ColumnLineNumber, lineNum)
                    .And.Equal(Parser.ColumnBookingType, activityDescriptors.SetupSubject)
                    .And.IsNull(Parser.ColumnMachineCode)
                    .And.Equal(Parser.ColumnLaborEmployeeNumber, laborNumber)
                    .And.Equal(Parser.ColumnBookingStatus, activityDescriptors.StartedStatus)
                    .And.Equal(Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                    .And.Equal(Parser.ColumnClosedActivity, "N");
                return cmd.ExecuteGet<DTOActivity>(qry);
            }
            else if (laborNumber == 0 && !string.IsNullOrEmpty(assetCode))
            {
                qry.Where
                    .Equal(Parser.ColumnLinkedDocEntry, docEntry)
                    .And.Equal(Parser.ColumnLineNumber, lineNum)
                    .And.Equal(Parser.ColumnBookingType, activityDescriptors.SetupSubject)
                    .And.Equal(Parser.ColumnMachineCode, assetCode)
                    .And.IsNull(Parser.ColumnLaborEmployeeNumber)
                    .And.Equal(Parser.ColumnBookingStatus, activityDescriptors.StartedStatus)
                    .And.Equal(Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                    .And.Equal(Parser.ColumnClosedActivity, "N");
                return cmd.ExecuteGet<DTOActivity>(qry);
            }
            else if (laborNumber == 0 && string.IsNullOrEmpty(assetCode))
            {
                // Neither given: both the machine code and the labor employee number must be null.
                qry.Where
                    .Equal(Parser.ColumnLinkedDocEntry, docEntry)
                    .And.Equal(Parser.ColumnLineNumber, lineNum)
                    .And.Equal(Parser.ColumnBookingType, activityDescriptors.SetupSubject)
                    .And.IsNull(Parser.ColumnMachineCode)
                    .And.IsNull(Parser.ColumnLaborEmployeeNumber)
                    .And.Equal(Parser.ColumnBookingStatus, activityDescriptors.StartedStatus)
                    .And.Equal(Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                    .And.Equal(Parser.ColumnClosedActivity, "N");
                return cmd.ExecuteGet<DTOActivity>(qry);
            }
            return null;
        }


        /// <param name="tr">Transaction</param>
        /// <param name="empNum">Employee number</param>
        /// <param name="date">Date</param>
        public int GetJobMinutesForEmployeeOnDate(LWTransaction tr, int empNum, DateTime date)
        {
            // Builds the SQL text directly: the SUM of the duration-in-minutes column over the
            // parser's table for that employee where the start date equals date.Date, so the time
            // of day in date is dropped. Unlike the parser queries it filters on no closed flag,
            // booking type or status. Names come from LWUtility.DBColumnName and DBTableName,
            // values from LWUtility.ToSQLString.
            string sql = "SELECT SUM(" + LWUtility.DBColumnName(Parser.ColumnDurationInMinutes, null) + ") FROM " + LWUtility.DBTableName(Parser.Table, null) +
               " WHERE " + LWUtility.DBColumnName(Parser.ColumnEmployeeID, null) + "=" + LWUtility.ToSQLString(empNum) +
               " AND " + LWUtility.DBColumnName(Parser.ColumnStartDate, null) + "=" + LWUtility.ToSQLString(date.Date);

            var cmd = tr.CreateCommand();
            // The sum is read as Int16 and then widened to the int return type, so the value read
            // is bounded by 32767.
            return cmd.ExecuteScalar<Int16>(sql);
        }

        /// <summary>
        /// Parses an operation ID of the form docEntry-lineNum-activityNum and returns the matching
        /// activity for that employee if it is neither closed nor finished, otherwise whatever
        /// ExecuteGet returns for no match. Example: "120 - 3 - 4567" splits on '-' and trims to
        /// docEntry 120, lineNum 3 and activity 4567.
        /// </summary>
        public DTOActivity HasPrecreatedJob(ILWTransaction tr, string operationID, int empNum)
        {
            // Each part is split again from the whole string. Fewer than three parts throw
            // IndexOutOfRangeException, a non-numeric part throws FormatException from
            // Convert.ToInt32, and parts after the third are ignored.
            int docEntry = Convert.ToInt32(operationID.Split('-')[0].Trim());
            int lineNum = Convert.ToInt32(operationID.Split('-')[1].Trim());
            int activityNum = Convert.ToInt32(operationID.Split('-')[2].Trim());

            LWCommand cmd = tr.CreateCommand();
            var qry = Parser.GetNewSimpleQuery();
            // All four keys must match and both flags must be "N", so a precreated activity that
            // was finished or closed is not returned.
            qry.Where
                .Equal(Parser.ColumnLinkedDocEntry, docEntry)
                .And.Equal(Parser.ColumnLineNumber, lineNum)
                .And.Equal(Parser.ColumnActivityNumber, activityNum)
                .And.Equal(Parser.ColumnEmployeeID, empNum)
                .And.Equal(Parser.ColumnClosedActivity, "N")
                .And.Equal(Parser.ColumnFinished, "N");
            return cmd.ExecuteGet<DTOActivity>(qry);
        }

        /// <summary>
        /// Reads the SAP user linked to the employee in OHEM. COALESCE turns a null userId into 0,
        /// which the callers treat as no user and then assign the employee as handler instead.
        /// empId is formatted straight into the SQL text.
        /// </summary>
        public int GetUserIdForEmployee(ILWTransaction tr, int empId)
        {
            string sql = string.Format("SELECT COALESCE(\"userId\", 0) FROM OHEM WHERE \"empID\" = {0}", empId);
            LWCommand cmd = tr.CreateCommand();

            int userId = cmd.ExecuteScalar<int>(sql);
            return userId;
        }

        /// <summary>
        /// Creates a new task activity for a job booking and returns its activity code, which is
        /// also written to job.ID. Order matters: the production order materials call runs first,
        /// the activity object is filled, the four goods documents are posted, and the activity is
        /// added only if all four succeed. In simple work-time mode the activity is created already
        /// completed with its full time span; otherwise it starts in started status with zero
        /// minutes and its start equal to its end.
        /// </summary>
        public int CreateJobActivity(LWSBOTransaction tr, Job job, ActivityDescriptors activityDescriptors)
        {
            // Runs before any goods document is posted for the job.
            BL.ProductionOrder.InsertNewMaterialsToProductionOrder(tr, job);

            // The nested usings dispose the activity, then the service, then the company service
            // wrapper when the block exits, also when an exception propagates.
            using (var lwCompSrv = new LWDIObject<CompanyService>(tr.SBOCompany.GetCompanyService()))
            using (var activityService = new LWDIObject<ActivitiesService>(lwCompSrv.Object.GetBusinessService(SAPbobsCOM.ServiceTypes.ActivitiesService)))
            using (var activity = new LWDIObject<Activity>(activityService.Object.GetDataInterface(ActivitiesServiceDataInterfaces.asdiActivity)))
            {
                // Job bookings are created as tasks, while CreateErrorActivity adds notes, which
                // keeps the two kinds apart in SAP.
                activity.Object.Activity = BoActivities.cn_Task;

                // "Y" marks a mobile-worker activity; it is the value the parser queries filter on
                // and UpdateJobActivity checks before updating in place.
                activity.Object.UserFields.Item("U_BXPMWActType").Value = "Y";
                activity.Object.ActivityDate = job.Date;
                // Time fields take a full DateTime built as job.Date plus the job.Time TimeSpan; a
                // Date at midnight plus a Time of 14:30 gives 14:30 on that day.
                activity.Object.ActivityTime = job.Date + job.Time;
                // DocEntry is a string property here, so the production order's number is
                // converted with ToString.
                activity.Object.DocEntry = job.ProductionOrderDocEntry.ToString();
                activity.Object.DocTypeEx = C.ACTIVITY__LINKEDDOCUMENT__PRODUCTIONORDER; // Added for BO Validation (must have selected linked document before setting status and business partner)
                activity.Object.DurationType = BoDurations.du_Seconds;

                // Assigns the activity to the employee's SAP user when OHEM links one (userId >
                // 0); otherwise the employee is set as handler.
                int userId = GetUserIdForEmployee(tr, job.EmployeeID);
                if (userId > 0) activity.Object.HandledBy = userId;
                else
                    activity.Object.HandledByEmployee = job.EmployeeID;

                activity.Object.Personalflag = BoYesNoEnum.tYES;
                activity.Object.Priority = BoMsgPriorities.pr_Normal;
                activity.Object.Reminder = BoYesNoEnum.tNO;
                activity.Object.UserFields.Item("U_BXPResCode").Value = job.ResourceCode;
                activity.Object.UserFields.Item("U_BXPResName").Value = job.ResourceName;
                // Quantities are stored as doubles in the user fields; U_BXPProductQty is 0 when
                // the job has no main product.
                activity.Object.UserFields.Item("U_BXPResourceQty").Value = Convert.ToDouble(job.CompletedResourceQty);
                activity.Object.UserFields.Item("U_BXPProductQty").Value = job.MainProduct != null ? (double)job.MainProduct.CompletedQuantity : 0;
                activity.Object.UserFields.Item("U_BXPLineNum").Value = job.ProductionOrderLineNum;
                activity.Object.UserFields.Item("U_BXPLstBDt").Value = job.Date;
                activity.Object.UserFields.Item("U_BXPLstBTm").Value = job.Date + job.Time;

                // Machine code, labor number and resource UoM are written only when present, so
                // the user field stays unset otherwise.
                if (!string.IsNullOrEmpty(job.MachineCode))
                    activity.Object.UserFields.Item("U_BXPMachCode").Value = job.MachineCode;
                if (job.LaborEmpNum != 0)
                    activity.Object.UserFields.Item("U_BXPLabEmpNo").Value = job.LaborEmpNum;

                if (!string.IsNullOrEmpty(job.ResoureUoM))
                    activity.Object.UserFields.Item("U_BXPResUoM").Value = job.ResoureUoM;

                activity.Object.UserFields.Item("U_BXPResUpTP").Value = job.ResourcePerTime;
                // TimePerResource is taken as seconds and stored as TimeSpan text in the constant
                // format: 5400 seconds becomes "01:30:00", and 90000 seconds becomes "1.01:00:00".
                TimeSpan ts = TimeSpan.FromSeconds(job.TimePerResource);
                activity.Object.UserFields.Item("U_BXPResTpRU").Value = ts.ToString();

                activity.Object.UserFields.Item("U_BXPCompletionPctg").Value = (double)job.CompletionRatio;

                // U_BXPFinished is only ever set to "Y" here; an unfinished job leaves it unset.
                if (job.IsFinished)
                    activity.Object.UserFields.Item("U_BXPFinished").Value = "Y";

                // PreviousActivity points to the precreated header whose code is still in job.ID;
                // job.ID is overwritten with the new code once the activity is added.
                if (job.ID > 0) // if header is precreated
                    activity.Object.PreviousActivity = job.ID;

                // The create-text template is optional; when configured, its expansion becomes the
                // whole of Notes.
                string activityCreateText = BL.BookingConfig.Get(tr).ActivityCreateText;
                if (!string.IsNullOrEmpty(activityCreateText))
                    activity.Object.Notes = GetCommentText(tr, activityCreateText, job);

                activity.Object.Details = job.Comment;

                // Simple work-time mode books a finished span: completed status, the job subject
                // whatever the JobType, start and end from DateFrom/TimeFrom and DateTo/TimeTo,
                // and the minutes of that span. Example: 08:00 to 09:30 on the same day stores 90
                // minutes.
                if (job.IsSimpleWorkTimeMode)
                {
                    activity.Object.UserFields.Item("U_BXPStatus").Value = activityDescriptors.CompletedStatus;
                    // The internal U_BXPStatus code is always written; the SAP Status is set only
                    // when the booking configuration supplies a company code.
                    if (activityDescriptors.CompanyCompletedStatus.HasValue)
                        activity.Object.Status = activityDescriptors.CompanyCompletedStatus.Value;
                    activity.Object.UserFields.Item("U_BXPSubjectType").Value = activityDescriptors.JobSubject;
                    if (activityDescriptors.CompanyJobSubject.HasValue)
                        activity.Object.Subject = (int)activityDescriptors.CompanyJobSubject.Value;

                    activity.Object.StartDate = job.DateFrom;
                    activity.Object.StartTime = job.DateFrom + job.TimeFrom;
                    activity.Object.EndDuedate = job.DateTo;
                    activity.Object.EndTime = job.DateTo + job.TimeTo;

                    double jobMinutes = GetJobMinutes(job.DateFrom, job.TimeFrom,
                                job.DateTo, job.TimeTo);
                    activity.Object.UserFields.Item("U_BXPMinutes").Value = jobMinutes;
                }
                else
                {
                    // Otherwise the activity opens in started status with zero length; minutes are
                    // added later by UpdateJobActivity or UpdateJobTime as the end moves forward.
                    if (activityDescriptors.CompanyStartedStatus.HasValue)
                        activity.Object.Status = activityDescriptors.CompanyStartedStatus.Value;
                    activity.Object.UserFields.Item("U_BXPStatus").Value = activityDescriptors.StartedStatus;
                    // Only JobTypes.Setup picks the setup subject; every other job type,
                    // SimpleSetup included, gets the job subject.
                    int? subjectNumber = job.JobType == JobTypes.Setup
                            ? activityDescriptors.CompanySetupSubject
                            : activityDescriptors.CompanyJobSubject;
                    if (subjectNumber.HasValue)
                        activity.Object.Subject = subjectNumber.Value;
                    activity.Object.UserFields.Item("U_BXPSubjectType").Value = job.JobType == JobTypes.Setup
                            ? (short)activityDescriptors.SetupSubject
                            : (short)activityDescriptors.JobSubject;
                    activity.Object.StartDate = job.Date;
                    activity.Object.StartTime = job.Date + job.Time;
                    activity.Object.EndDuedate = job.Date;
                    activity.Object.EndTime = job.Date + job.Time;
                    activity.Object.UserFields.Item("U_BXPMinutes").Value = 0;
                }
                // errorTyle counts the goods documents that succeeded, so in the catch it names
                // the step that threw: 0 materials issue, 1 product receipt, 2 by-product receipt,
                // 3 resource issue. CreateErrorActivities uses it to choose what to report.
                int errorTyle = 0;
                try
                {
                    BL.GoodsIssue.CreateIssueForMaterials(tr, job);
                    errorTyle++;
                    BL.GoodsReceipt.CreateReceiptForProduct(tr, job);
                    errorTyle++;
                    BL.GoodsReceipt.CreateReceiptForByProduct(tr, job);
                    errorTyle++;
                    BL.GoodsIssue.CreateIssueForResource(tr, job);
                }
                catch (LWDIException ex)
                {
                    // Error notes are added through the same service and the exception is then
                    // rethrown unchanged; since any exception leaves before AddActivity below, the
                    // job activity is not added when a goods document fails.
                    CreateErrorActivities(tr, activityService, job, activityDescriptors, ex.Message, errorTyle);
                    throw;
                }


                // The returned ActivityCode replaces job.ID, so the caller's Job refers to the new
                // activity afterwards.
                job.ID = activityService.Object.AddActivity(activity.Object).ActivityCode;

                return job.ID;
            }
        }

        /// <summary>
        /// Restarts the existing activity job.ID in place, as UpdateJobActivity does for setup
        /// bookings: quantities, completion, minutes and the finished flag are zeroed, status goes
        /// back to started, start and end both move to the job's date and time, and the update text
        /// is appended to the notes. Returns job.ID unchanged and posts no goods documents.
        /// </summary>
        public int ResetJobActivity(LWSBOTransaction tr, Job job, ActivityDescriptors activityDescriptors)
        {
            using (var lwCompSrv = new LWDIObject<CompanyService>(tr.SBOCompany.GetCompanyService()))
            using (var activityService = new LWDIObject<ActivitiesService>(lwCompSrv.Object.GetBusinessService(SAPbobsCOM.ServiceTypes.ActivitiesService)))
            using (var activityParams = new LWDIObject<ActivityParams>(activityService.Object.GetDataInterface(ActivitiesServiceDataInterfaces.asdiActivityParams)))
            {
                // Loads the stored activity by its code; the values set below overwrite it and
                // UpdateActivity saves them in one call.
                activityParams.Object.ActivityCode = job.ID;
                using (var activity = new LWDIObject<Activity>(activityService.Object.GetActivity(activityParams.Object)))
                {
                    activity.Object.UserFields.Item("U_BXPMWActType").Value = "Y";
                    activity.Object.UserFields.Item("U_BXPResCode").Value = job.ResourceCode;
                    activity.Object.UserFields.Item("U_BXPResName").Value = job.ResourceName;
                    // Product and resource quantities restart at 0 here, whereas UpdateJobActivity
                    // adds to the stored values.
                    activity.Object.UserFields.Item("U_BXPProductQty").Value = 0;
                    activity.Object.UserFields.Item("U_BXPResourceQty").Value = 0;
                    activity.Object.UserFields.Item("U_BXPLstBDt").Value = job.Date;
                    activity.Object.UserFields.Item("U_BXPLstBTm").Value = job.Date + job.Time;

                    if (!string.IsNullOrEmpty(job.MachineCode))
                        activity.Object.UserFields.Item("U_BXPMachCode").Value = job.MachineCode;
                    if (job.LaborEmpNum != 0)
                        activity.Object.UserFields.Item("U_BXPLabEmpNo").Value = job.LaborEmpNum;

                    if (!string.IsNullOrEmpty(job.ResoureUoM))
                        activity.Object.UserFields.Item("U_BXPResUoM").Value = job.ResoureUoM;

                    activity.Object.UserFields.Item("U_BXPResUpTP").Value = job.ResourcePerTime;
                    TimeSpan ts = TimeSpan.FromSeconds(job.TimePerResource);
                    activity.Object.UserFields.Item("U_BXPResTpRU").Value = ts.ToString();

                    activity.Object.UserFields.Item("U_BXPCompletionPctg").Value = 0;
                    activity.Object.UserFields.Item("U_BXPFinished").Value = "N";


                    // When the comment changed, the previous Details are kept in U_BXPOrigRemark
                    // before being replaced, so only the most recent earlier text is kept; an
                    // unchanged comment leaves both fields alone.
                    if (job.Comment != activity.Object.Details)
                    {
                        activity.Object.UserFields.Item("U_BXPOrigRemark").Value = activity.Object.Details;
                        activity.Object.Details = job.Comment;
                    }

                    // Notes grow with each update because the expansion, which ends with a
                    // newline, is appended rather than assigned.
                    string activityUpdateText = BL.BookingConfig.Get(tr).ActivityUpdateText;
                    if (!string.IsNullOrEmpty(activityUpdateText))
                        activity.Object.Notes += GetCommentText(tr, activityUpdateText, job);

                    if (activityDescriptors.CompanyStartedStatus.HasValue)
                        activity.Object.Status = activityDescriptors.CompanyStartedStatus.Value;
                    activity.Object.UserFields.Item("U_BXPStatus").Value = activityDescriptors.StartedStatus;

                    // As in CreateJobActivity, only Setup picks the setup subject.
                    int? subjectNumber = job.JobType == JobTypes.Setup
                          ? activityDescriptors.CompanySetupSubject
                          : activityDescriptors.CompanyJobSubject;
                    if (subjectNumber.HasValue)
                        activity.Object.Subject = subjectNumber.Value;
                    activity.Object.UserFields.Item("U_BXPSubjectType").Value = job.JobType == JobTypes.Setup
                            ? (short)activityDescriptors.SetupSubject
                            : (short)activityDescriptors.JobSubject;

                    activity.Object.StartDate = job.Date;
                    activity.Object.StartTime = job.Date + job.Time;
                    activity.Object.EndDuedate = job.Date;
                    activity.Object.EndTime = job.Date + job.Time;
                    activity.Object.UserFields.Item("U_BXPMinutes").Value = 0;

                    activityService.Object.UpdateActivity(activity.Object);
                    return job.ID;
                }
            }
        }

        /// <summary>
        /// Books a further step on an existing job activity and returns -1 when it updated that
        /// activity in place, or the activity code when it handed over to ResetJobActivity or
        /// CreateJobActivity. The stored activity is loaded first so that its marker, status and
        /// finished flag can choose the path; quantities and minutes are then added to the stored
        /// values, the goods documents are posted, and the activity is saved only if all of them
        /// succeed. ratio scales the minutes between the stored end and the new booking time.
        /// </summary>
        public int UpdateJobActivity(LWSBOTransaction tr, Job job, ActivityDescriptors activityDescriptors, decimal ratio)
        {
            // Runs before a possible redirect to CreateJobActivity, which calls it again; the
            // materials inserted here are no longer new then.
            BL.ProductionOrder.InsertNewMaterialsToProductionOrder(tr, job);

            using (var lwCompSrv = new LWDIObject<CompanyService>(tr.SBOCompany.GetCompanyService()))
            using (var activityService = new LWDIObject<ActivitiesService>(lwCompSrv.Object.GetBusinessService(SAPbobsCOM.ServiceTypes.ActivitiesService)))
            using (var activityParams = new LWDIObject<ActivityParams>(activityService.Object.GetDataInterface(ActivitiesServiceDataInterfaces.asdiActivityParams)))
            {
                activityParams.Object.ActivityCode = job.ID;
                using (var activity = new LWDIObject<Activity>(activityService.Object.GetActivity(activityParams.Object)))
                {
                    // Outside simple mode, a setup booking on a mobile-worker activity never adds
                    // to it: a known activity is reset, otherwise a new one is created.
                    if (!job.IsSimpleWorkTimeMode)
                    {
                        if (activity.Object.UserFields.Item("U_BXPMWActType").Value.ToString() == "Y" &&
                            (job.JobType == JobTypes.SimpleSetup || job.JobType == JobTypes.Setup))
                        {
                            if (job.ID > 0) return ResetJobActivity(tr, job, activityDescriptors);
                            else return CreateJobActivity(tr, job, activityDescriptors);
                        }
                    }

                    // if completing job and its already completed, create new activity
                    if (activity.Object.UserFields.Item("U_BXPMWActType").Value.ToString() == "Y" &&
                        activity.Object.UserFields.Item("U_BXPStatus").Value.ToString() == ((int)BookingStatus.Complete).ToString())
                    {
                        //create duplicate
                        if (activity.Object.UserFields.Item("U_BXPFinished").Value.ToString() == "Y" || !job.IsFinished)
                        {
                            // A completed activity is updated in place only when it is not yet
                            // finished and this booking finishes the job; if the stored flag is
                            // already "Y" or the job is not finished, a new activity is created,
                            // and CreateJobActivity posts the goods documents itself.
                            return CreateJobActivity(tr, job, activityDescriptors);
                        }
                    }

                    // From here on the loaded activity is updated in place.
                    activity.Object.UserFields.Item("U_BXPMWActType").Value = "Y";
                    activity.Object.UserFields.Item("U_BXPResCode").Value = job.ResourceCode;
                    activity.Object.UserFields.Item("U_BXPResName").Value = job.ResourceName;

                    // Quantities accumulate as the stored value plus this booking's completed
                    // quantity: a stored product quantity of 5 and a booking of 3 leave 8. The
                    // (double) casts expect the user fields to hold doubles.
                    activity.Object.UserFields.Item("U_BXPProductQty").Value = (double)activity.Object.UserFields.Item("U_BXPProductQty").Value + (job.MainProduct != null ? (double)job.MainProduct.CompletedQuantity : 0);
                    activity.Object.UserFields.Item("U_BXPResourceQty").Value = (double)activity.Object.UserFields.Item("U_BXPResourceQty").Value + Convert.ToDouble(job.CompletedResourceQty);
                    activity.Object.UserFields.Item("U_BXPLstBDt").Value = job.Date;
                    activity.Object.UserFields.Item("U_BXPLstBTm").Value = job.Date + job.Time;

                    if (!string.IsNullOrEmpty(job.MachineCode))
                        activity.Object.UserFields.Item("U_BXPMachCode").Value = job.MachineCode;
                    if (job.LaborEmpNum != 0)
                        activity.Object.UserFields.Item("U_BXPLabEmpNo").Value = job.LaborEmpNum;

                    if (!string.IsNullOrEmpty(job.ResoureUoM))
                        activity.Object.UserFields.Item("U_BXPResUoM").Value = job.ResoureUoM;

                    activity.Object.UserFields.Item("U_BXPResUpTP").Value = job.ResourcePerTime;
                    TimeSpan ts = TimeSpan.FromSeconds(job.TimePerResource);
                    activity.Object.UserFields.Item("U_BXPResTpRU").Value = ts.ToString();

                    // The completion percentage is overwritten with the job's current ratio, not
                    // added up.
                    activity.Object.UserFields.Item("U_BXPCompletionPctg").Value = (double)job.CompletionRatio;

                    if (job.IsFinished)
                        activity.Object.UserFields.Item("U_BXPFinished").Value = "Y";

                    if (job.Comment != activity.Object.Details)
                    {
                        activity.Object.UserFields.Item("U_BXPOrigRemark").Value = activity.Object.Details;
                        activity.Object.Details = job.Comment;
                    }

                    // In simple mode the stored start and end go to the plan fields first, because
                    // the lines below overwrite them with DateFrom/DateTo.
                    if (job.IsSimpleWorkTimeMode)
                    {
                        activity.Object.UserFields.Item("U_BXPPlanStartDate").Value = activity.Object.StartDate;
                        activity.Object.UserFields.Item("U_BXPPlanStartTime").Value = activity.Object.StartTime;
                        activity.Object.UserFields.Item("U_BXPPlanStopDate").Value = activity.Object.EndDuedate;
                        activity.Object.UserFields.Item("U_BXPPlanStopTime").Value = activity.Object.EndTime;

                        activity.Object.UserFields.Item("U_BXPStatus").Value = activityDescriptors.CompletedStatus;
                        if (activityDescriptors.CompanyCompletedStatus.HasValue)
                            activity.Object.Status = activityDescriptors.CompanyCompletedStatus.Value;
                        activity.Object.UserFields.Item("U_BXPSubjectType").Value = activityDescriptors.JobSubject;
                        if (activityDescriptors.CompanyJobSubject.HasValue)
                            activity.Object.Subject = (int)activityDescriptors.CompanyJobSubject.Value;

                        activity.Object.StartDate = job.DateFrom;
                        activity.Object.StartTime = job.DateFrom + job.TimeFrom;
                        activity.Object.EndDuedate = job.DateTo;
                        activity.Object.EndTime = job.DateTo + job.TimeTo;

                        // Simple mode assigns the span's minutes; the other path adds to the
                        // stored U_BXPMinutes instead.
                        double jobMinutes = GetJobMinutes(job.DateFrom, job.TimeFrom,
                                    job.DateTo, job.TimeTo);
                        activity.Object.UserFields.Item("U_BXPMinutes").Value = jobMinutes;
                    }
                    else
                    {
                        string activityUpdateText = BL.BookingConfig.Get(tr).ActivityUpdateText;
                        if (!string.IsNullOrEmpty(activityUpdateText))
                            activity.Object.Notes += GetCommentText(tr, activityUpdateText, job);

                        // jobMinA is what this booking adds to the stored minutes; setup bookings
                        // add none because start and end both move to the booking time.
                        double jobMinA;
                        if (job.JobType == JobTypes.SimpleSetup || job.JobType == JobTypes.Setup)
                        {
                            if (activityDescriptors.CompanyStartedStatus.HasValue)
                                activity.Object.Status = activityDescriptors.CompanyStartedStatus.Value;
                            activity.Object.UserFields.Item("U_BXPStatus").Value = activityDescriptors.StartedStatus;
                            activity.Object.StartDate = job.Date;
                            activity.Object.StartTime = job.Date + job.Time;
                            activity.Object.EndDuedate = job.Date;
                            activity.Object.EndTime = job.Date + job.Time;
                            jobMinA = 0;
                        }
                        else
                        {
                            // Completion and partial job types change the status; any other
                            // non-setup type keeps the stored status and only extends the time.
                            if (job.JobType == JobTypes.SimpleCompleteYes || job.JobType == JobTypes.SimpleCompleteNo)
                            {
                                if (activityDescriptors.CompanyCompletedStatus.HasValue)
                                    activity.Object.Status = activityDescriptors.CompanyCompletedStatus.Value;
                                activity.Object.UserFields.Item("U_BXPStatus").Value = activityDescriptors.CompletedStatus;
                            }
                            else if (job.JobType == JobTypes.PartialYes || job.JobType == JobTypes.PartialNo)
                            {
                                if (activityDescriptors.CompanyPartialStatus.HasValue)
                                    activity.Object.Status = activityDescriptors.CompanyPartialStatus.Value;
                                activity.Object.UserFields.Item("U_BXPStatus").Value = activityDescriptors.PartialStatus;
                            }

                            // Must run before EndDuedate and EndTime are overwritten below, since
                            // the minutes are measured from the stored end to the booking time.
                            // Example: stored end 10:15, booking at 11:00 and ratio 0.5 give 45 ×
                            // 0.5 = 22.5, which rounds to 22.
                            jobMinA = GetJobMinutes(activity.Object.EndDuedate, activity.Object.EndTime,
                                    job.Date, job.Time, ratio);

                            activity.Object.EndDuedate = job.Date;
                            activity.Object.EndTime = job.Date + job.Time;
                        }
                        // Adds this booking's minutes to the stored total.
                        activity.Object.UserFields.Item("U_BXPMinutes").Value = (double)activity.Object.UserFields.Item("U_BXPMinutes").Value + jobMinA;
                    }

                    // Same step counter and error handling as in CreateJobActivity; on failure the
                    // activity is not saved.
                    int errorTyle = 0;
                    try
                    {
                        BL.GoodsIssue.CreateIssueForMaterials(tr, job);
                        errorTyle++;
                        BL.GoodsReceipt.CreateReceiptForProduct(tr, job);
                        errorTyle++;
                        BL.GoodsReceipt.CreateReceiptForByProduct(tr, job);
                        errorTyle++;
                        BL.GoodsIssue.CreateIssueForResource(tr, job);
                    }
                    catch (LWDIException ex)
                    {
                        CreateErrorActivities(tr, activityService, job, activityDescriptors, ex.Message, errorTyle);
                        throw;
                    }

                    // Reached only when all four goods documents were posted.
                    activityService.Object.UpdateActivity(activity.Object);

                    // -1 tells the caller the existing activity was updated and no new activity
                    // code was produced.
                    return -1;
                }
            }
        }

        /// <summary>
        /// Adds note activities describing what the failed goods step was to post: errorCode 0
        /// reports materials, 1 the main product, 2 by-products and 3 the resource, and any other
        /// value adds nothing. Lines with zero or negative quantity are skipped.
        /// </summary>
        public void CreateErrorActivities(LWSBOTransaction tr, LWDIObject<ActivitiesService> activityService, Job job, ActivityDescriptors activityDescriptors,
            string errorText, int errorCode)
        {
            switch (errorCode)
            {
                case 0:
                    // Serial materials get activities with their serial numbers joined by ", ";
                    // batch materials get one activity per batch with positive quantity; other
                    // materials get one activity without serial or batch text.
                    if (job.Materials != null && job.Materials.Count > 0)
                    {
                        foreach (var item in job.Materials)
                        {
                            if (item.Quantity > 0)
                            {
                                if (item.IsSerial)
                                {
                                    string serialBatch = "";
                                    // Serial numbers are packed into chunks of at most 254
                                    // characters: when appending the next one would pass 254, the
                                    // current chunk becomes its own activity and a new chunk
                                    // starts with that number. Example: a 250-character chunk plus
                                    // ", SN123" (7 characters) gives 257, so the 250 characters
                                    // are written first. Every chunk carries the material's full
                                    // Quantity.
                                    foreach (var serialNo in item.SerialBatchNumbers)
                                    {
                                        var nextSN = (string.IsNullOrEmpty(serialBatch) ? "" : ", ") + serialNo.SerialBatchNumber;
                                        if ((serialBatch.Length + nextSN.Length) > 254)
                                        {
                                            CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, item.ItemCode, item.Quantity, serialBatch, errorCode);
                                            serialBatch = serialNo.SerialBatchNumber;
                                        }
                                        else
                                            serialBatch += nextSN;
                                    }

                                    // Writes the last chunk; with no serial numbers it is empty,
                                    // and CreateErrorActivity then leaves the serial/batch field
                                    // unset.
                                    CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, item.ItemCode, item.Quantity, serialBatch, errorCode);
                                }
                                else if (item.IsBatch)
                                {
                                    foreach (var serialNo in item.SerialBatchNumbers)
                                    {
                                        // Each batch with positive quantity gets its own activity,
                                        // and the quantity passed is the material's total
                                        // Quantity, not the batch's.
                                        if (serialNo.Quantity > 0)
                                            CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, item.ItemCode, item.Quantity, serialNo.SerialBatchNumber, errorCode);
                                    }
                                }
                                else
                                {
                                    CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, item.ItemCode, item.Quantity, null, errorCode);
                                }
                            }

                        }
                    }
                    break;
                case 1:
                    // Same serial, batch and plain handling as for materials, applied to the main
                    // product and its CompletedQuantity.
                    if (job.MainProduct != null && job.MainProduct.CompletedQuantity > 0)
                    {
                        if (job.MainProduct.IsSerial)
                        {
                            string serialBatch = "";
                            foreach (var serialNo in job.MainProduct.SerialBatchNumbers)
                            {
                                var nextSN = (string.IsNullOrEmpty(serialBatch) ? "" : ", ") + serialNo.SerialBatchNumber;
                                if ((serialBatch.Length + nextSN.Length) > 254)
                                {
                                    CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, job.MainProduct.ProductCode, job.MainProduct.CompletedQuantity, serialBatch, errorCode);
                                    serialBatch = serialNo.SerialBatchNumber;
                                }
                                else
                                    serialBatch += nextSN;
                            }

                            CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, job.MainProduct.ProductCode, job.MainProduct.CompletedQuantity, serialBatch, errorCode);
                        }
                        else if (job.MainProduct.IsBatch)
                        {
                            foreach (var serialNo in job.MainProduct.SerialBatchNumbers)
                            {
                                if (serialNo.Quantity > 0)
                                    CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, job.MainProduct.ProductCode, job.MainProduct.CompletedQuantity, serialNo.SerialBatchNumber, errorCode);
                            }
                        }
                        else
                        {
                            CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, job.MainProduct.ProductCode, job.MainProduct.CompletedQuantity, null, errorCode);
                        }
                    }
                    break;
                case 2:
                    if (job.ByProducts != null && job.ByProducts.Count > 0)
                    {
                        // Each by-product with positive completed quantity is reported the same
                        // way as the main product.
                        foreach (var byProduct in job.ByProducts)
                        {
                            if (byProduct.CompletedQuantity > 0)
                            {
                                if (byProduct.IsSerial)

                                {
                                    string serialBatch = "";
                                    foreach (var serialNo in byProduct.SerialBatchNumbers)
                                    {
                                        var nextSN = (string.IsNullOrEmpty(serialBatch) ? "" : ", ") + serialNo.SerialBatchNumber;
                                        if ((serialBatch.Length + nextSN.Length) > 254)
                                        {
                                            CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, byProduct.ProductCode, byProduct.CompletedQuantity, serialBatch, errorCode);
                                            serialBatch = serialNo.SerialBatchNumber;
                                        }
                                        else
                                            serialBatch += nextSN;
                                    }

                                    CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, byProduct.ProductCode, byProduct.CompletedQuantity, serialBatch, errorCode);
                                }
                                else if (byProduct.IsBatch)
                                {
                                    foreach (var serialNo in byProduct.SerialBatchNumbers)
                                    {
                                        if (serialNo.Quantity > 0)
                                            CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, byProduct.ProductCode, byProduct.CompletedQuantity, serialNo.SerialBatchNumber, errorCode);
                                    }
                                }
                                else
                                {
                                    CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, byProduct.ProductCode, byProduct.CompletedQuantity, null, errorCode);
                                }
                            }

                        }
                    }
                    break;
                case 3:
                    // The resource is reported once, with its completed quantity and no serial or
                    // batch text.
                    if (job.CompletedResourceQty > 0)
                    {
                        CreateErrorActivity(tr, activityService, job, activityDescriptors, errorText, job.ResourceCode, job.CompletedResourceQty, null, errorCode);
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds one note activity for a failed goods step on the production order line. Notes hold
        /// the expanded error template, if configured, followed by the raw error text, and Details
        /// hold at most its first 99 characters. errorCode sets one of four error flags, matching
        /// the step counter in CreateJobActivity and UpdateJobActivity. The activity is added at
        /// once through the service passed in.
        /// </summary>
        public void CreateErrorActivity(LWSBOTransaction tr, LWDIObject<ActivitiesService> activityService, Job job, ActivityDescriptors activityDescriptors,
            string errorText, string itemCode, decimal quantity, string serialBatch, int errorCode)
        {
            // The booking configuration is read for each error activity, so one failure with many
            // serial chunks or batches reads it several times.
            string activityErrorText = BL.BookingConfig.Get(tr).ActivityErrorText;
            using (var activity = new LWDIObject<Activity>(activityService.Object.GetDataInterface(ActivitiesServiceDataInterfaces.asdiActivity)))
            {
                activity.Object.Activity = BoActivities.cn_Note;

                // Carries the mobile-worker marker like job activities; the error subject in
                // U_BXPSubjectType is what tells these notes apart.
                activity.Object.UserFields.Item("U_BXPMWActType").Value = activityDescriptors.MobileWorkerType;
                activity.Object.ActivityDate = job.Date;
                activity.Object.ActivityTime = job.Date + job.Time;
                activity.Object.DocEntry = job.ProductionOrderDocEntry.ToString();
                activity.Object.DocTypeEx = C.ACTIVITY__LINKEDDOCUMENT__PRODUCTIONORDER;

                // Same handler choice as for job activities: the linked SAP user if there is one,
                // otherwise the employee.
                int userId = GetUserIdForEmployee(tr, job.EmployeeID);
                if (userId > 0) activity.Object.HandledBy = userId;
                else activity.Object.HandledByEmployee = job.EmployeeID;

                activity.Object.Personalflag = BoYesNoEnum.tYES;
                activity.Object.Reminder = BoYesNoEnum.tNO;
                // Only the start is set; no end date, end time or duration is written for error
                // notes.
                activity.Object.StartDate = job.Date;
                activity.Object.StartTime = job.Date + job.Time;
                if (!string.IsNullOrEmpty(activityErrorText))
                    activity.Object.Notes = GetCommentText(tr, activityErrorText, job);
                activity.Object.Notes += errorText;
                // Substring(0, 99) keeps Details at 99 characters or fewer; errorText is
                // dereferenced here and must not be null.
                activity.Object.Details = errorText.Length > 99 ? errorText.Substring(0, 99) : errorText;
                if (activityDescriptors.CompanyErrorSubject.HasValue)
                    activity.Object.Subject = (int)activityDescriptors.CompanyErrorSubject.Value;
                activity.Object.UserFields.Item("U_BXPResourceQty").Value = Convert.ToDouble(job.CompletedResourceQty);
                activity.Object.UserFields.Item("U_BXPLstBDt").Value = job.Date;
                activity.Object.UserFields.Item("U_BXPLstBTm").Value = job.Date + job.Time;

                if (!string.IsNullOrEmpty(job.MachineCode))
                    activity.Object.UserFields.Item("U_BXPMachCode").Value = job.MachineCode;
                if (job.LaborEmpNum != 0)
                    activity.Object.UserFields.Item("U_BXPLabEmpNo").Value = job.LaborEmpNum;

                if (!string.IsNullOrEmpty(job.ResoureUoM))
                    activity.Object.UserFields.Item("U_BXPResUoM").Value = job.ResoureUoM;

                activity.Object.UserFields.Item("U_BXPResUpTP").Value = job.ResourcePerTime;
                TimeSpan ts = TimeSpan.FromSeconds(job.TimePerResource);
                activity.Object.UserFields.Item("U_BXPResTpRU").Value = ts.ToString();

                activity.Object.UserFields.Item("U_BXPProductQty").Value = job.MainProduct != null ? (double)job.MainProduct.CompletedQuantity : 0;
                activity.Object.UserFields.Item("U_BXPResCode").Value = job.ResourceCode;
                activity.Object.UserFields.Item("U_BXPResName").Value = job.ResourceName;
                // U_BXPSubjectType always carries the internal error subject, while the SAP
                // Subject is set above only when a company error code exists.
                activity.Object.UserFields.Item("U_BXPSubjectType").Value = activityDescriptors.ErrorSubject;
                activity.Object.UserFields.Item("U_BXPLineNum").Value = job.ProductionOrderLineNum;
                activity.Object.UserFields.Item("U_BXPErrorDesc").Value = errorText;
                activity.Object.UserFields.Item("U_BXPItemCode").Value = itemCode;
                activity.Object.UserFields.Item("U_BXPItemQty").Value = Convert.ToDouble(quantity);
                // The serial/batch field stays unset for plain items and for empty serial chunks.
                if (!string.IsNullOrEmpty(serialBatch))
                    activity.Object.UserFields.Item("U_BXPItemSerialBatch").Value = serialBatch;

                // Any other errorCode value sets no error flag.
                switch (errorCode)
                {
                    case 0:
                        activity.Object.UserFields.Item("U_BXPMatError").Value = "Y";
                        break;
                    case 1:
                        activity.Object.UserFields.Item("U_BXPProdError").Value = "Y";
                        break;
                    case 2:
                        activity.Object.UserFields.Item("U_BXPByProdError").Value = "Y";
                        break;
                    case 3:
                        activity.Object.UserFields.Item("U_BXPResError").Value = "Y";
                        break;
                }

                // Each error activity is added on its own; if AddActivity throws, the later
                // activities are not created and this exception leaves the caller's catch block
                // before its rethrow runs.
                activityService.Object.AddActivity(activity.Object);
            }
        }

        /// <summary>
        /// Expands placeholders in a configured template for a job. string.Replace matches
        /// ordinally and case-sensitively, so {date} is left as written, and a null replacement,
        /// such as a missing resource UoM, removes the placeholder. The result always ends with a
        /// newline, so texts appended one after another to Notes each start on a new line. Example:
        /// "{RESOURCEQTY} {RESOURCEUOM}{NL}" with 2.5 and h gives "2.5 h" in the current culture
        /// followed by two newlines.
        /// </summary>
        public string GetCommentText(ILWTransaction tr, String comment, Job job)
        {
            // The employee record supplies the first and last name placeholders and is read on
            // every call, even when the template does not use them.
            DTOEmployee empData = BL.Employee.GetByKey(tr, job.EmployeeID);

            comment = comment.Replace("{MODULENAME}", BL.ModuleName);
            comment = comment.Replace("{RESOURCEQTY}", job.CompletedResourceQty.ToString());
            comment = comment.Replace("{PRODUCTQTY}", job.MainProduct != null ? job.MainProduct.CompletedQuantity.ToString() : "");
            comment = comment.Replace("{RESOURCEUOM}", job.ResoureUoM);
            comment = comment.Replace("{PRODUCTUOM}", job.MainProduct != null ? job.MainProduct.InventoryUoM : "");
            // Dates and times use the current culture's short formats; {SERVERDATE} and
            // {SERVERTIME} take the local clock at expansion, not the booking time.
            comment = comment.Replace("{DATE}", job.Date.ToShortDateString());
            comment = comment.Replace("{TIME}", (job.Date + job.Time).ToShortTimeString());
            comment = comment.Replace("{SERVERDATE}", DateTime.Now.ToShortDateString());
            comment = comment.Replace("{SERVERTIME}", DateTime.Now.ToShortTimeString());
            comment = comment.Replace("{EMPLOYEEID}", job.EmployeeID.ToString());
            comment = comment.Replace("{ACTIVITYNUMBER}", job.ID.ToString());
            // The job type text is the resource string named "JobType_" plus the enum name, such
            // as JobType_Setup; a missing resource gives null, which removes the placeholder.
            comment = comment.Replace("{JOBTYPE}", L.ResourceManager.GetString("JobType_" + job.JobType.ToString()));
            comment = comment.Replace("{MAINPRODUCTCODE}", job.ProductCode);
            comment = comment.Replace("{MAINPRODUCTNAME}", job.ProductName);
            comment = comment.Replace("{PRODUCTIONORDERNO}", job.ProductionOrderDocNum.ToString());
            comment = comment.Replace("{PRODUCTIONORDERLINE}", job.ProductionOrderLineNum.ToString());
            comment = comment.Replace("{RESOURCEID}", job.ProductionOrderResourceID);
            comment = comment.Replace("{RESOURCECODE}", job.ResourceCode);
            comment = comment.Replace("{RESOURCENAME}", job.ResourceName);
            comment = comment.Replace("{EMPLOYEEFIRSTNAME}", empData.FirstName);
            comment = comment.Replace("{EMPLOYEELASTNAME}", empData.LastName);
            comment = comment.Replace("{NL}", Environment.NewLine);

            return comment + Environment.NewLine;
        }


        /// <summary>
        /// Moves an existing activity's end to a new booking time and adds the scaled minutes in
        /// between, leaving status and quantities untouched, then appends a note with the minutes
        /// added. The minutes run from the stored end to jobDate plus jobTime.
        /// </summary>
        public void UpdateJobTime(LWSBOTransaction tr, int activityNumber, decimal ratio, ActivityDescriptors ActivityDescriptors, DateTime jobDate, TimeSpan jobTime)
        {
            using (var lwCompSrv = new LWDIObject<CompanyService>(tr.SBOCompany.GetCompanyService()))
            using (var activityService = new LWDIObject<ActivitiesService>(lwCompSrv.Object.GetBusinessService(SAPbobsCOM.ServiceTypes.ActivitiesService)))
            using (var activityParams = new LWDIObject<ActivityParams>(activityService.Object.GetDataInterface(ActivitiesServiceDataInterfaces.asdiActivityParams)))
            {
                activityParams.Object.ActivityCode = activityNumber;
                using (var activity = new LWDIObject<Activity>(activityService.Object.GetActivity(activityParams.Object)))
                {
                    // Computed first because the next lines overwrite the stored end it is
                    // measured from.
                    var jobTimeMin = GetJobMinutes(
                        activity.Object.EndDuedate, activity.Object.EndTime,
                        jobDate, jobTime, ratio);
                    activity.Object.UserFields.Item("U_BXPMWActType").Value = "Y";
                    activity.Object.EndDuedate = jobDate;
                    activity.Object.EndTime = jobDate + jobTime;
                    activity.Object.UserFields.Item("U_BXPMinutes").Value = (double)activity.Object.UserFields.Item("U_BXPMinutes").Value + jobTimeMin;
                    // {MODULENAME} is replaced before string.Format runs, since Format would
                    // reject that brace token as a format item; Format then fills item 0 with the
                    // minutes in two-decimal form and item 1 with a newline. GetJobMinutes returns
                    // whole minutes, so 22 appears as 22.00 in the current culture.
                    activity.Object.Notes += string.Format(L.ActivityJobTimeUpdate.Replace("{MODULENAME}", BL.ModuleName),
                    jobTimeMin.ToString("F2"), Environment.NewLine);
                    activityService.Object.UpdateActivity(activity.Object);
                }
            }
        }

        /// <summary>
        /// Minutes from a stored end to a booking time, scaled by ratio. The end is rebuilt from
        /// endDate's date and endTime's hour and minute with seconds dropped, so a stored end of
        /// 10:15:40 counts from 10:15. The product is rounded to a whole number with ties to even:
        /// 45 minutes at ratio 0.5 gives 22.5, which rounds to 22, and at ratio 1.5 gives 67.5,
        /// which rounds to 68. A booking before the stored end gives a negative result.
        /// </summary>
        private double GetJobMinutes(DateTime endDate, DateTime endTime, DateTime jobDate, TimeSpan jobTime, decimal ratio)
        {
            DateTime dtJobEnd = new DateTime(endDate.Year, endDate.Month, endDate.Day, endTime.Hour, endTime.Minute, 0);
            return Math.Round((jobDate + jobTime - dtJobEnd).TotalMinutes * Convert.ToDouble(ratio), MidpointRounding.ToEven);
        }
        /// <summary>
        /// Whole minutes from one date plus time to another, rounded with ties to even; seconds
        /// count, so 08:00:00 to 08:02:30 is 2.5 and rounds to 2, while 08:00:00 to 08:03:30 is 3.5
        /// and rounds to 4. Used for the full span in simple work-time mode.
        /// </summary>
        private double GetJobMinutes(DateTime dateFrom, TimeSpan timeFrom, DateTime dateTo, TimeSpan timeTo)
        {
            return Math.Round((dateTo + timeTo - (dateFrom + timeFrom)).TotalMinutes, MidpointRounding.ToEven);
        }
    }
}
