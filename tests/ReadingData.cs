/*
 * Builds a seeded company database and connects the module to it, for use as an xUnit class
 * fixture. The constructor creates the database and inserts warehouses, items, stock, batches,
 * serials, resources, employees and two production orders by direct SQL. It then initializes
 * BLDispatcher with this one entry and takes its BusinessLogic, and that connect sets the module
 * up. Activities can only be inserted after that step. BookingData skips them through the
 * protected constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FennoVia;
using ValdeNia;

namespace Tests
{
    /// <summary>A company with warehouses, items, a released production order with materials, a
    /// machine and a labour resource, and some activities; the module connected to it.</summary>
    public class ReadingData
    {
        /// <summary>
        /// Entry serves the direct SQL checks. BL is the module instance the tests call.
        /// </summary>
        public DatabaseEntry Entry { get; private set; }
        public BusinessLogic BL { get; private set; }

        /// <summary>
        /// The reading tests use READDB with the four seeded activities.
        /// </summary>
        public ReadingData() : this("READDB", true) { }

        protected ReadingData(string database, bool withActivities)
        {
            Entry = CompanyDb.Create(database);
            // The reading tests rely on these rows. Warehouse 03 has Y last and drops out of
            // warehouse and item lists. M200 is batch-managed, with B0 empty and B9 in 02. M300
            // has serials S-1 and S-2. R1 is a machine with fixed assets FA1 and FA2. L1 is a
            // labour resource linked to employees 7 and 8. Order 1's lines are 0 M200, 1 R1, 2
            // M300, 3 P200 with negative quantities, and 4 L1, so IDs 1-1 and 1-4 name R1 and L1.
            foreach (string sql in new[] {
                "INSERT INTO \"OWHS\" VALUES ('01', 'Main', 'N'), ('02', 'Second', 'N'), ('03', 'Closed', 'Y')",
                "INSERT INTO \"OITM\" VALUES ('P100', 'Pump', 'N', 'N', 1, 'pcs', 'Y', '01'), ('M200', 'Steel', 'N', 'Y', 1, 'kg', 'Y', '01'), " +
                    "('M300', 'Motor', 'Y', 'N', 1, 'pcs', 'Y', '02'), ('FA1', 'Lathe', 'N', 'N', 2, 'pcs', 'N', '01'), ('FA2', 'Press', 'N', 'N', 2, 'pcs', 'N', '01'), " +
                    "('P200', 'Scrap', 'N', 'N', 1, 'kg', 'Y', '01')",
                "INSERT INTO \"OITW\" VALUES ('P100', '01', 5, 0, 0), ('M200', '01', 10.5, 0, 0), ('M300', '02', 3, 0, 0), ('M300', '01', 0, 0, 0)",
                "INSERT INTO \"OBCD\" VALUES (1, '4000001', 'Steel bar', 'M200', 1, NULL, NULL)",
                "INSERT INTO \"OIBT\" (\"ItemCode\", \"BatchNum\", \"WhsCode\", \"ItemName\", \"OnOrder\", \"Quantity\", \"SysNumber\", \"Status\") VALUES " +
                    "('M200', 'B1', '01', 'Steel', 0, 4, 1, '0'), ('M200', 'B2', '01', 'Steel', 0, 6.5, 2, '0'), ('M200', 'B0', '01', 'Steel', 0, 0, 3, '0'), ('M200', 'B9', '02', 'Steel', 0, 2, 4, '0')",
                "INSERT INTO \"OSRI\" (\"ItemCode\", \"SysSerial\", \"IntrSerial\", \"WhsCode\", \"Quantity\", \"Status\") VALUES ('M300', 1, 'S-1', '02', 1, '0'), ('M300', 2, 'S-2', '02', 1, '1')",
                "INSERT INTO \"ORSC\" VALUES ('R1', 'R1', 'Lathe cell', 'M', 1, 'h', 'M', '01', 1, 60, 'S'), ('L1', 'L1', 'Fitter', 'L', 1, 'h', 'M', '01', 1, 60, 'S')",
                "INSERT INTO \"RSC3\" VALUES ('R1', 'FA1'), ('R1', 'FA2')",
                "INSERT INTO \"RSC4\" VALUES ('L1', '7'), ('L1', '8')",
                "INSERT INTO \"OHEM\" (\"empID\", \"lastName\", \"firstName\", \"dept\", \"ExtEmpNo\") VALUES (7, 'Smith', 'Anna', 2, 'W7'), (8, 'Jones', 'Ben', 3, 'W8')",
                "INSERT INTO \"OWOR\" VALUES (1, 1001, 'P100', 'R', 10, 0, 0, '2026-12-20', '01', 1), (2, 1002, 'P100', 'P', 5, 0, 0, '2026-12-21', '01', 1)",
                "INSERT INTO \"WOR1\" VALUES (1, 0, 'M200', 2, 20, 0, 'M', '01', 0, 4, 0, NULL), (1, 1, 'R1', 1, 10, 0, 'M', '01', 1, 290, 0, 'S'), " +
                    "(1, 2, 'M300', 1, 10, 0, 'M', '02', 2, 4, 0, NULL), (1, 3, 'P200', -0.2, -2, 0, 'M', '01', 3, 4, 0, NULL), (1, 4, 'L1', 1, 10, 0, 'M', '01', 4, 290, 0, 'S'), " +
                    "(2, 0, 'R1', 1, 5, 0, 'M', '01', 0, 290, 0, 'S')",
            })
                CompanyDb.Sql(Entry, sql);
            // Initialize gets a list holding only this entry. GetBL then connects to it by name,
            // which also runs the module setup.
            BLDispatcher.Initialize(DatabaseEntry.FromList(new List<DatabaseEntry> { Entry }));
            BL = BLDispatcher.GetBL(database);
            // BookingData returns here, so its database has no activities.
            if (!withActivities) return;
            // Activities (their U_ fields exist once the module is set up): 1 a started job of
            // employee 7 on 1-1, 2 a started setup of employee 8 on 1-1, 3 a started labour job of
            // employee 8 on 1-4, 4 a closed job of employee 7 on 1-1.
            CompanyDb.Sql(Entry, "INSERT INTO \"OCLG\" (\"ClgCode\", \"Action\", \"AttendEmpl\", \"DocEntry\", \"DocType\", \"Recontact\", \"BeginTime\", \"endDate\", \"ENDTime\", \"Closed\", \"Details\", " +
                "\"U_BXPLineNum\", \"U_BXPStatus\", \"U_BXPSubjectType\", \"U_BXPMWActType\", \"U_BXPMinutes\", \"U_BXPLabEmpNo\", \"U_BXPLstBDt\", \"U_BXPLstBTm\") VALUES " +
                "(1, 'T', 7, '1', '202', ?, 800, ?, 830, 'N', 'first job', 1, 1, 1, 'Y', 30, NULL, ?, 830), " +
                "(2, 'T', 8, '1', '202', ?, 700, ?, 715, 'N', 'setup', 1, 1, 2, 'Y', 15, NULL, ?, 715), " +
                "(3, 'T', 8, '1', '202', ?, 900, ?, 900, 'N', 'labour', 4, 1, 1, 'Y', 0, 8, ?, 900), " +
                "(4, 'T', 7, '1', '202', ?, 600, ?, 610, 'Y', 'old job', 1, 2, 1, 'Y', 10, NULL, ?, 610)",
                Enumerable.Repeat<object>(DateTime.Today, 12).ToArray());
        }
    }
}
