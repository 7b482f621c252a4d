/*
 * Reads and updates production order lines through the FennoVia query builders. It uses the parser
 * created in the constructor, and it reaches the order, item, resource, activity and
 * booking-config parsers through BusinessLogic. Lookups either build joined queries in code or
 * append a WHERE clause to a named query script, and they return DTOProductionOrderLine rows that
 * carry the joined columns. The material and by-product queries choose a visual-order window from
 * the booking config, with GetPreviousResource supplying the lower bound. UpdateVisOrders and
 * UpdateVisOrder rewrite the VisualOrder column with raw UPDATE statements.
 */
using System;
using System.Collections.Generic;
using FennoVia;
using ValdeNia.DataObjects;

namespace ValdeNia.BusinessObjects
{
/// <summary>
/// Every member runs inside the caller's transaction, and none of the methods here commits or rolls
/// it back.
/// </summary>
public class BOProductionOrderLine
{
	/// <summary>
	/// Called last by the constructor, after the parser is registered, and does nothing here.
	/// </summary>
	private void OnCreated()
	{
	}
	/// <summary>
	/// Builds a query but does not run it; callers add filters and execute it. Lines are
	/// left-joined to their production order, to the order's product item, and to a resource whose
	/// code equals the line's ItemCode. Because the joins are left joins, a line with no matching
	/// resource still comes back, with its resource columns empty.
	/// </summary>
	public LWComplexQueryBuilder<DTOProductionOrderLine> GetExtendedQuery()
	{
        LWComplexQueryBuilder<DTOProductionOrderLine> qb = new LWComplexQueryBuilder<DTOProductionOrderLine>(Parser);
        qb.AddTable(BL.ProductionOrder.Parser, LWParserJoinType.Left, new[]{
            BL.ProductionOrder.Parser.ColumnDocNum,
            BL.ProductionOrder.Parser.ColumnDueDate,
			BL.ProductionOrder.Parser.ColumnStatus
        }, null, new LWJoinExpression(this.Parser.ColumnDocEntry, BL.ProductionOrder.Parser.ColumnDocEntry)
        );


        // Joins on the production order's ProductCode rather than on a column of the line, so this
        // join relies on the order table added just above being in the query.
        qb.AddTable(BL.Item.Parser, LWParserJoinType.Left, new[]{
            BL.Item.Parser.ColumnItemDescription,
            BL.Item.Parser.ColumnInventoryUoM
        }, null, new LWJoinExpression(BL.ProductionOrder.Parser.ColumnProductCode, BL.Item.Parser.ColumnItemCode)
        );


        qb.AddTable(BL.Resource.Parser, LWParserJoinType.Left, new[]{
            BL.Resource.Parser.ColumnResourceDescription,
            BL.Resource.Parser.ColumnUoM,
            BL.Resource.Parser.ColumnResourceType,
            BL.Resource.Parser.ColumnTimePerResourceUnits,
            BL.Resource.Parser.ColumnNumberOfResourceUnits
        }, null, new LWJoinExpression(this.Parser.ColumnItemCode, BL.Resource.Parser.ColumnResourceCode)
        );
        // Adds the order's ProductCode under the name ProductCode, using the First column type,
        // next to the columns selected from each join.
        qb.AddComplexColumn(BL.ProductionOrder.Parser.ColumnProductCode, LWComplexColumnType.First, "ProductCode");

        return qb;
	}

	/// <summary>
	/// Expects resourceID to be a docEntry and a line number joined by a dash. For example, "15 -
	/// 3" becomes docEntry 15 and lineNum 3 after trimming. Input without a dash throws
	/// IndexOutOfRangeException, and a non-numeric part makes Convert.ToInt32 throw
	/// FormatException.
	/// </summary>
	public DTOProductionOrderLine GetProductionOrderResourceByID(ILWTransaction tr, string resourceID)
	{
		int docEntry = Convert.ToInt32(resourceID.Split('-')[0].Trim());
		int lineNum = Convert.ToInt32(resourceID.Split('-')[1].Trim());

		var cmd		= tr.CreateCommand();
		var where	= this.Parser
						.NewWhereBuilder()
						.Equal(Parser.ColumnDocEntry, docEntry, LWLogicalOperator.None, "T0")
						.Equal(Parser.ColumnLineNum, lineNum, LWLogicalOperator.And, "T0");
		// Runs the stored script named by the module name, "_" and L.Query_RunningJobs, with this
		// WHERE clause appended. The script must therefore end where a WHERE can follow, and it
		// must expose the line table under alias T0, which both conditions use.
		string query = BL.GetQueryScript(tr, this.BL.ModuleName + "_" + L.Query_RunningJobs) + " WHERE " + where.Text;
        DTOProductionOrderLine resource = cmd.ExecuteGet<DTOProductionOrderLine>(Parser, query);
		return resource;
	}

	/// <summary>
	/// Finds the line of order docEntry whose item type is 290 and whose ItemCode equals
	/// resourceID. It uses the same running-jobs script and T0 alias as
	/// GetProductionOrderResourceByID.
	/// </summary>
	public DTOProductionOrderLine GetProductionOrderResourceByResourceID(ILWTransaction tr, int docEntry, string resourceID)
	{
		var cmd		= tr.CreateCommand();
		var where	= this.Parser
						.NewWhereBuilder()
						.Equal(Parser.ColumnDocEntry, docEntry, LWLogicalOperator.None, "T0")
						.Equal(Parser.ColumnItemType, 290, LWLogicalOperator.And, "T0")
						.Equal(Parser.ColumnItemCode, resourceID, LWLogicalOperator.And, "T0");
		string query = BL.GetQueryScript(tr, this.BL.ModuleName + "_" + L.Query_RunningJobs) + " WHERE " + where.Text;
        DTOProductionOrderLine resource = cmd.ExecuteGet<DTOProductionOrderLine>(Parser, query);
		return resource;	
	}

	/// <summary>
	/// Lists lines of item type Resource on orders whose status is Released, with order, product
	/// item and resource description columns. Rows come with the highest DocEntry first and, within
	/// one order, the highest LineNum first.
	/// </summary>
	public List<DTOProductionOrderLine> QueryAvailableResources(ILWTransaction tr)
	{
        LWComplexQueryBuilder<DTOProductionOrderLine> qb = new LWComplexQueryBuilder<DTOProductionOrderLine>(Parser);
        qb.AddTable(BL.ProductionOrder.Parser, LWParserJoinType.Left, new[]{
			BL.ProductionOrder.Parser.ColumnStatus,
            BL.ProductionOrder.Parser.ColumnDocNum,
            BL.ProductionOrder.Parser.ColumnDueDate

        }, null, new LWJoinExpression(this.Parser.ColumnDocEntry, BL.ProductionOrder.Parser.ColumnDocEntry)
        );

        qb.AddTable(BL.Item.Parser, LWParserJoinType.Left, new[]{
            BL.Item.Parser.ColumnItemDescription,
            BL.Item.Parser.ColumnInventoryUoM
        }, null, new LWJoinExpression(BL.ProductionOrder.Parser.ColumnProductCode, BL.Item.Parser.ColumnItemCode)
        );

        qb.AddTable(BL.Resource.Parser, LWParserJoinType.Left, new[]{
            BL.Resource.Parser.ColumnResourceDescription
        }, null, new LWJoinExpression(this.Parser.ColumnItemCode, BL.Resource.Parser.ColumnResourceCode)
        );
        qb.Where
            .Equal(BL.ProductionOrder.Parser.ColumnStatus, BL.ProductionOrder.Parser.VVStatusToString(DTOProductionOrder.VVStatus.Released))
            .Equal(Parser.ColumnItemType, Parser.VVItemTypeToInt(DTOProductionOrderLine.VVItemType.Resource));

        qb.AddComplexColumn(BL.ProductionOrder.Parser.ColumnProductCode, LWComplexColumnType.First, "ProductCode");
        qb.OrderBy
			.Add(Parser.ColumnDocEntry, LWOrderingType.Descending)
			.Add(Parser.ColumnLineNum, LWOrderingType.Descending);
		return tr.CreateCommand().ExecuteQuery<DTOProductionOrderLine>(Parser, qb.Text);
	}

	/// <summary>
	/// Returns the manually issued lines of order docEntry whose PlannedQuantity is zero or more.
	/// The booking config's MaterialQueryType decides how these lines are limited by VisualOrder
	/// relative to visOrder.
	/// </summary>
	public List<DTOProductionOrderLine> QueryMaterialsForResource(ILWTransaction tr, int docEntry, int visOrder)
	{
        LWComplexQueryBuilder<DTOProductionOrderLine> qb = new LWComplexQueryBuilder<DTOProductionOrderLine>(Parser);
        qb.AddTable(BL.Item.Parser, LWParserJoinType.Left, new[]{
            BL.Item.Parser.ColumnItemDescription,
            BL.Item.Parser.ColumnInventoryUoM,
            BL.Item.Parser.ColumnIsBatch,
            BL.Item.Parser.ColumnIsSerial
        }, null, new LWJoinExpression(this.Parser.ColumnItemCode, BL.Item.Parser.ColumnItemCode)
        );

		qb.Where
			.Equal(Parser.ColumnDocEntry, docEntry)
			.Equal(Parser.ColumnIssueType, Parser.VVIssueTypeToString(DTOProductionOrderLine.VVIssueType.Manual))
			.GreaterEqual(Parser.ColumnPlannedQuantity, 0);
		string query = "";
	
		// The config is read through the transaction on every call. Take visOrder 7, with the
		// previous line of item type 290 at visual order 3. All takes every matching line, and
		// AllAbove takes visual orders below 7. ResourceAsMilestone takes visual orders 4 to 6, or
		// everything below 7 when there is no earlier line.
		switch (this.BL.BookingConfig.Get(tr).MaterialQueryType)
		{
			case DTOBookingConfig.VVMaterialQueryType.All:
				query = qb.Text;
				break;
			
			case DTOBookingConfig.VVMaterialQueryType.AllAbove:
				qb.Where.Less(Parser.ColumnVisualOrder, visOrder);
				query = qb.Text;
				break;

			case DTOBookingConfig.VVMaterialQueryType.ResourceAsMilestone:
				// This lower bound stops the window at the nearest earlier line of item type 290.
				DTOProductionOrderLine prevResource = GetPreviousResource(tr, docEntry, visOrder);
				qb.Where.Less(Parser.ColumnVisualOrder, visOrder);

				if (prevResource != null)
				{
					qb.Where.Greater(Parser.ColumnVisualOrder, prevResource.VisualOrder);
				}
				query = qb.Text;
				break;

			case DTOBookingConfig.VVMaterialQueryType.UserQuery:
				break;
		}
		var materials = tr.CreateCommand().ExecuteQuery<DTOProductionOrderLine>(Parser, query);
		return materials;
	}

	/// <summary>
	/// Returns the nearest line before visOrder in order docEntry with item type 290. The filter
	/// keeps lower visual orders, and the descending sort with top 1 keeps the highest of them.
	/// Callers treat a null result as meaning there is no such line.
	/// </summary>
	private DTOProductionOrderLine GetPreviousResource (ILWTransaction tr, int docEntry, int visOrder)
	{
        LWSimpleQueryBuilder<DTOProductionOrderLine> qb = new LWSimpleQueryBuilder<DTOProductionOrderLine>(Parser,top:1);

		qb.Where
			.Equal(Parser.ColumnItemType, 290)
			.Less(Parser.ColumnVisualOrder, visOrder)
			.Equal(Parser.ColumnDocEntry, docEntry);

		qb.OrderBy.Add(Parser.ColumnVisualOrder, LWOrderingType.Descending);
		return tr.CreateCommand().ExecuteGet<DTOProductionOrderLine>(qb);
	}
	
	/// <summary>
	/// Mirrors QueryMaterialsForResource, including its visual-order window, but keeps lines with a
	/// negative PlannedQuantity. The two switch blocks are copies of each other, so changing the
	/// window rules means editing both.
	/// </summary>
	public List<DTOProductionOrderLine> QueryByProductsForResource(LWTransaction tr, int docEntry, int visOrder)
	{
        LWComplexQueryBuilder<DTOProductionOrderLine> qb = new LWComplexQueryBuilder<DTOProductionOrderLine>(Parser);
        qb.AddTable(BL.Item.Parser, LWParserJoinType.Left, new[]{
            BL.Item.Parser.ColumnItemDescription,
            BL.Item.Parser.ColumnInventoryUoM,
            BL.Item.Parser.ColumnIsBatch,
            BL.Item.Parser.ColumnIsSerial
        }, null, new LWJoinExpression(this.Parser.ColumnItemCode, BL.Item.Parser.ColumnItemCode)
        );

		qb.Where
			.Equal(Parser.ColumnDocEntry, docEntry)
			.Equal(Parser.ColumnIssueType, Parser.VVIssueTypeToString(DTOProductionOrderLine.VVIssueType.Manual))
			.Less(Parser.ColumnPlannedQuantity, 0);
		string query = "";
		switch (this.BL.BookingConfig.Get(tr).MaterialQueryType)
		{
			case DTOBookingConfig.VVMaterialQueryType.All:
				query = qb.Text;
				break;
			
			case DTOBookingConfig.VVMaterialQueryType.AllAbove:
				qb.Where.Less(Parser.ColumnVisualOrder, visOrder);
				query = qb.Text;
				break;

			case DTOBookingConfig.VVMaterialQueryType.ResourceAsMilestone:
				DTOProductionOrderLine prevResource = GetPreviousResource(tr, docEntry, visOrder);
				qb.Where.Less(Parser.ColumnVisualOrder, visOrder);

				if (prevResource != null)
				{
					qb.Where.Greater(Parser.ColumnVisualOrder, prevResource.VisualOrder);
				}
				query = qb.Text;
				break;

			case DTOBookingConfig.VVMaterialQueryType.UserQuery:
				break;
		}
		var materials = tr.CreateCommand().ExecuteQuery<DTOProductionOrderLine>(Parser, query);
		return materials;
	}

	/// <summary>
	/// Lists the given employee's open activities that are booked against lines of orders with
	/// status "R". Each row carries order, item and resource columns, and the most recently booked
	/// activity comes first.
	/// </summary>
	public List<DTOProductionOrderLine> QueryActivePendings(LWSBOTransaction tr, int employeeID, ActivityDescriptors activityDescriptors)
	{
        LWComplexQueryBuilder<DTOProductionOrderLine> qb = new LWComplexQueryBuilder<DTOProductionOrderLine>(Parser);
        qb.AddTable(BL.ProductionOrder.Parser, LWParserJoinType.Left, new[]{
            BL.ProductionOrder.Parser.ColumnDocNum,
            BL.ProductionOrder.Parser.ColumnDueDate,
			BL.ProductionOrder.Parser.ColumnStatus
        }, null, new LWJoinExpression(this.Parser.ColumnDocEntry, BL.ProductionOrder.Parser.ColumnDocEntry)
        );


        qb.AddTable(BL.Item.Parser, LWParserJoinType.Left, new[]{
            BL.Item.Parser.ColumnItemDescription,
            BL.Item.Parser.ColumnInventoryUoM
        }, null, new LWJoinExpression(BL.ProductionOrder.Parser.ColumnProductCode, BL.Item.Parser.ColumnItemCode)
        );


        qb.AddTable(BL.Resource.Parser, LWParserJoinType.Left, new[]{
            BL.Resource.Parser.ColumnResourceDescription,
            BL.Resource.Parser.ColumnUoM,
			BL.Resource.Parser.ColumnNumberOfResourceUnits,
            BL.Resource.Parser.ColumnTimePerResourceUnits
        }, null, new LWJoinExpression(this.Parser.ColumnItemCode, BL.Resource.Parser.ColumnResourceCode)
        );
        qb.AddComplexColumn(BL.ProductionOrder.Parser.ColumnProductCode, LWComplexColumnType.First, "ProductCode");
        
        // Each activity is linked to a line through two pairs of columns: LinkedDocEntry to
        // DocEntry, and LineNumber to LineNum. A line with several qualifying activities therefore
        // appears once per activity.
        qb.AddTable(BL.Activity.Parser, LWParserJoinType.Left, new[]{
			BL.Activity.Parser.ColumnLaborEmployeeNumber,
			BL.Activity.Parser.ColumnMachineCode,
            BL.Activity.Parser.ColumnSubject,
			BL.Activity.Parser.ColumnEndDate,
			BL.Activity.Parser.ColumnEndTime,
			BL.Activity.Parser.ColumnStartDate,
			BL.Activity.Parser.ColumnStartTime,
			BL.Activity.Parser.ColumnActivityNumber,
			BL.Activity.Parser.ColumnStatus,
			BL.Activity.Parser.ColumnLastBookingDate,
			BL.Activity.Parser.ColumnLastBookingTime,
            BL.Activity.Parser.ColumnBookingStatus,
            BL.Activity.Parser.ColumnBookingType
        }, null, new LWJoinExpression(Parser.ColumnDocEntry, BL.Activity.Parser.ColumnLinkedDocEntry)
		.AddColumns(this.Parser.ColumnLineNum, BL.Activity.Parser.ColumnLineNumber));

		// These conditions on activity columns drop lines that have no matching activity, so here
		// the left join acts like an inner join. The booking status must be either the started or
		// the partial status from activityDescriptors. The activity must not be closed, and its
		// booking type must differ from ErrorSubject.
		qb.Where	.In(BL.Activity.Parser.ColumnBookingStatus, new List<int>(){ activityDescriptors.StartedStatus, activityDescriptors.PartialStatus })
					.Equal(BL.Activity.Parser.ColumnMobileWorkerActivityType, activityDescriptors.MobileWorkerType)
                    .Equal(BL.Activity.Parser.ColumnClosedActivity, "N")
					.Equal(BL.ProductionOrder.Parser.ColumnStatus, "R")
                    .NotEqual(BL.Activity.Parser.ColumnBookingType, activityDescriptors.ErrorSubject)
					.Equal(BL.Activity.Parser.ColumnEmployeeID, employeeID);
		qb.OrderBy
			.Add(BL.Activity.Parser.ColumnLastBookingDate, LWOrderingType.Descending)
			.Add(BL.Activity.Parser.ColumnLastBookingTime, LWOrderingType.Descending);

		return tr.CreateCommand().ExecuteQuery<DTOProductionOrderLine>(qb);
	}

	/// <summary>
	/// Adds delta to the VisualOrder of every line in order docEntry at or after visOrderStart, in
	/// one UPDATE. For example, start 5 and delta 1 move lines at 5, 6 and 7 to 6, 7 and 8, which
	/// frees position 5. A negative delta shifts the lines the other way.
	/// </summary>
	public void UpdateVisOrders(LWSBOTransaction tr, int docEntry, int visOrderStart, int delta)
	{
		string query = "UPDATE " + LWUtility.DBTableName(this.Parser.Table, null) + 
					   " SET " + LWUtility.DBColumnName(this.Parser.ColumnVisualOrder) + " = " + LWUtility.DBColumnName(this.Parser.ColumnVisualOrder) + " + " + LWUtility.ToSQLString(delta) +
					   " WHERE " + this.Parser.NewWhereBuilder()
					   .Equal(Parser.ColumnDocEntry, docEntry)
					   .GreaterEqual(this.Parser.ColumnVisualOrder, visOrderStart).Text;

		tr.CreateCommand().ExecuteNonQuery(query);

	}
	
	/// <summary>
	/// Sets the VisualOrder of the single line identified by docEntry and lineNum without moving
	/// any other line. Two lines can end up with the same visual order unless the caller first
	/// shifts the rest with UpdateVisOrders.
	/// </summary>
	public void UpdateVisOrder(LWSBOTransaction tr, int docEntry, int lineNum, int visOrder)
	{
		string query = "UPDATE " + LWUtility.DBTableName(this.Parser.Table, null) + 
					   " SET " + LWUtility.DBColumnName(this.Parser.ColumnVisualOrder) + " = " + LWUtility.ToSQLString(visOrder) +
					   " WHERE " + this.Parser.NewWhereBuilder()
					   .Equal(Parser.ColumnDocEntry, docEntry)
					   .Equal(this.Parser.ColumnLineNum, lineNum).Text;
		tr.CreateCommand().ExecuteNonQuery(query);
	}
	
	public BusinessLogic BL {get; set;}	
	public ValdeNia.Parsers.ParserProductionOrderLine Parser {get; set;}	
	
	/// <summary>
	/// Creates its own ParserProductionOrderLine and registers it with bl before any query runs.
	/// Every method reads this table's columns from Parser and reaches related tables through BL.
	/// </summary>
	public BOProductionOrderLine (BusinessLogic bl)
	{
		BL = bl;
		
		Parser = new ValdeNia.Parsers.ParserProductionOrderLine();
		BL.RegisterParser(Parser);
		OnCreated();
	}
	
		
	/// <summary>
	/// Looks up one line by DocEntry together with LineNum, without any joined columns.
	/// </summary>
	public DTOProductionOrderLine GetByKey(ILWTransaction tr, int docEntry, int lineNum)
	{
		LWSimpleQueryBuilder<DTOProductionOrderLine> qb = Parser.GetNewSimpleQuery(null);
		
		qb.Where
			.Equal(Parser.ColumnDocEntry, docEntry)
			.Equal(Parser.ColumnLineNum, lineNum);
		
		return tr.CreateCommand().ExecuteGet<DTOProductionOrderLine>(qb);
	}
	
	public List<DTOProductionOrderLine> QueryAll (ILWTransaction tr)
	{
		return tr.CreateCommand().ExecuteQuery<DTOProductionOrderLine>(Parser.GetNewSimpleQuery(null));
	}
	
	/// <summary>
	/// Writes dto back to the row that matches its own DocEntry and LineNum, so those two fields
	/// must hold the stored key. Returns whatever ExecuteUpdate returns.
	/// </summary>
	public int Update(ILWTransaction tr, DTOProductionOrderLine dto)
	{
		return tr.CreateCommand().ExecuteUpdate<DTOProductionOrderLine>(Parser, dto,
			new LWWhereBuilder().Equal(Parser.ColumnDocEntry, dto.DocEntry).Equal(Parser.ColumnLineNum, dto.LineNum));
	}
}
}
