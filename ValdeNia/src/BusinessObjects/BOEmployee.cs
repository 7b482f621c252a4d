/*
 * Reads and updates employee records through a parser that the constructor creates and registers
 * with the shared business logic object. Each query builds its statement from that parser's
 * columns and runs it on a command from the caller's transaction. GetDIObject instead opens an
 * employee DI object on the business logic's company.
 */
using System.Collections.Generic;
using ValdeNia.DataObjects;
using FennoVia;
using ValdeNia;
using ValdeNia.Parsers;

namespace ValdeNia.BusinessObjects {
	public class BOEmployee {
		private void OnCreated() { }
		/// <summary>
		/// Matches the external employee number column, not the numeric key that GetByKey uses, and
		/// compares the worker ID as a string.
		/// </summary>
		public ValdeNia.DataObjects.DTOEmployee GetByWorkerID(ILWTransaction tr, string workerID) {
			LWSimpleQueryBuilder<DTOEmployee> q = Parser.GetNewSimpleQuery();
			q.Where.Equal(Parser.ColumnExtEmployeeNo,workerID);
			return tr.CreateCommand().ExecuteGet<DTOEmployee>(q); }
		/// <summary>
		/// Joins employees to resource-employee links on employee number, then to production order
		/// lines whose item code equals the linked internal resource ID. It keeps only line lineNum
		/// of order docEntry, with both conditions joined by AND.
		/// </summary>
		public List<DTOEmployee> QueryLaborsForResource(ILWTransaction tr, int docEntry,int lineNum) {
			LWComplexQueryBuilder<DTOEmployee> q = new LWComplexQueryBuilder<DTOEmployee>(Parser);
			q.AddTable(BL.ResourcesEmployee.Parser, LWParserJoinType.InnerJoin, new LWColumn[0], null,
			          new LWJoinExpression(BL.ResourcesEmployee.Parser.ColumnEmployeeNo, 
			          	Parser.ColumnEmployeeNumber));
			q.AddTable(BL.ProductionOrderLine.Parser, LWParserJoinType.InnerJoin, new LWColumn[0], null,
			          new LWJoinExpression(BL.ProductionOrderLine.Parser.ColumnItemCode, 
			          	BL.ResourcesEmployee.Parser.ColumnInternalResourceID));
			q.Where.Equal(
				BL.ProductionOrderLine.Parser.ColumnLineNum,lineNum).Equal(
					BL.ProductionOrderLine.Parser.ColumnDocEntry,docEntry,
						LWLogicalOperator.AND);
			return tr.CreateCommand().ExecuteQuery<DTOEmployee>(q);
		}
		#region BL Accessor
		public ValdeNia.BusinessLogic BL { get; set; }
		#endregion
		#region DI Access
		public FennoVia.LWDIObject<SAPbobsCOM.EmployeesInfo> GetDIObject() {
			return new LWDIObject<SAPbobsCOM.EmployeesInfo>(BL.SBOCompany, SAPbobsCOM.BoObjectTypes.oEmployeesInfo); }
		#endregion
		#region CONSTRUCTOR
		/// <summary>
		/// BL is set first because registration goes through it. A parser assigned later through
		/// the Parser setter is not registered by this class.
		/// </summary>
		public BOEmployee(ValdeNia.BusinessLogic bl) {
			BL = bl;
			Parser = new ValdeNia.Parsers.ParserEmployee();
			BL.RegisterParser(Parser);
			OnCreated();}
		#endregion
		#region Parser Accessor
		public ValdeNia.Parsers.ParserEmployee Parser {get;set;}
		#endregion
		#region Standard queries
		public ValdeNia.DataObjects.DTOEmployee GetByKey(ILWTransaction tr, int employeeNumber) {
			LWSimpleQueryBuilder<DTOEmployee> q = Parser.GetNewSimpleQuery();
			q.Where.Equal(Parser.ColumnEmployeeNumber,employeeNumber);
			return tr.CreateCommand().ExecuteGet<DTOEmployee>(q); }
		public List<DTOEmployee> QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOEmployee>(Parser.GetNewSimpleQuery()); }
		public int Update(ILWTransaction tr, DTOEmployee dto) {
			return tr.CreateCommand().ExecuteUpdate<DTOEmployee>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnEmployeeNumber, dto.EmployeeNumber)); }
		#endregion
	}
}
