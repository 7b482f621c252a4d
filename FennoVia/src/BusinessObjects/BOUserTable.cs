using System.Collections.Generic;
using FennoVia.DataObjects;
using FennoVia.Parsers;
using SAPbobsCOM;

namespace FennoVia.BusinessObjects
{
	/// <summary>
	/// Data access for user-defined table definitions, keyed by TableName; it has no insert method,
	/// only read and update.
	/// </summary>
	public class BOUserTable
	{
		/// <summary>
		/// Metoda koja se poziva po zavrsetku konstruktora.
		/// </summary>
		void OnCreated()
		{
		}

		/// <summary>
		/// Referenca na poslovnu logiku.
		/// </summary>
		public LWBusinessLogic BL { get; set; }

		/// <summary>
		/// Referenca na parser za dohvatanje odgovarajuceg DTO, konkretno se koristi u internim metodama za selektovanje i azuriranje.
		/// </summary>
		public FennoVia.Parsers.ParserUserTable Parser { get; set; }

		/// <summary>
		/// Each call builds a new wrapper over the SDK user tables object on the business logic's
		/// company connection, nothing is cached.
		/// </summary>
		public LWDIObject<UserTablesMD> GetDIObject()
		{
			return new LWDIObject<UserTablesMD>(this.BL.SBOCompany, BoObjectTypes.oUserTables);
		}

		/// <summary>
		/// Konstruktor, kreira instance BL i Parser datog objekta.
		/// </summary>
		/// <param name="bl">Referenca na poslovnu logiku</param>
		public BOUserTable(LWBusinessLogic bl)
		{
			this.BL = bl;
			this.Parser = new ParserUserTable();
			// Registration happens before OnCreated, matching BOUserLicense, so the parser is
			// known before any query is built.
			this.BL.RegisterParser(Parser);
			this.OnCreated();
		}

		/// <summary>
		/// Metoda za dohvatanje objekta sa specificiranim kljucem.
		/// </summary>
		/// <param name="tr">Postavlja transakciju koja se koristi za rad sa bazom podataka.</param>
		/// <param name="tableName">Vrednost kolone TableName koja se koristi za selekciju.</param>
		/// <returns>Vraca instancu objekta cija vrednost kolone TableName je jednaka unetoj vrednosti.</returns>
		public DTOUserTable GetByKey(FennoVia.ILWTransaction tr, string tableName)
		{
			var qb = Parser.GetNewSimpleQuery();
			qb.Where.Equal(Parser.ColumnTableName, tableName);
			return tr.CreateCommand().ExecuteGet(qb);
		}


		/// <summary>
		/// Selektuje sve objekte tipa DTOUserTable iz baze podataka.
		/// </summary>
		/// <param name="tr">Postavlja transakciju koja se koristi za rad sa bazom podataka.</param>
		/// <returns>Vraca listu vrednosti tipa <see cref="DTOUserTable"/>.</returns>
		public List<DTOUserTable> QueryAll(FennoVia.ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		public int Update(FennoVia.ILWTransaction tr, DTOUserTable dto)
		{
			// The row is matched by dto.TableName, so renaming a table through this method cannot
			// work; the key must stay unchanged.
			return tr.CreateCommand().ExecuteUpdate(this.Parser, dto, new LWWhereBuilder().Equal(this.Parser.ColumnTableName, dto.TableName));
		}
	}
}
