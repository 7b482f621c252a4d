using System.Collections.Generic;
using FennoVia.DataObjects;
using FennoVia.Parsers;

namespace FennoVia.BusinessObjects
{
	/// <summary>
	/// Data access for user license records, keyed by the Code column; every method works inside
	/// the transaction passed in.
	/// </summary>
	public class BOUserLicense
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
		/// Referenca na parser za dohvatanje odgovarajuceg DTO, konkretno se koristi u internim metodama za selektovanje, azuriranje i umetanje.
		/// </summary>
		public FennoVia.Parsers.ParserUserLicense Parser { get; set; }

		/// <summary>
		/// Konstruktor, kreira instance BL i Parser datog objekta.
		/// </summary>
		/// <param name="bl">Referenca na poslovnu logiku</param>
		public BOUserLicense(LWBusinessLogic bl)
		{
			this.BL = bl;
			this.Parser = new ParserUserLicense();
			// The parser is registered with the business logic before any query runs, so every
			// query below relies on this registration.
			this.BL.RegisterParser(this.Parser);
			this.OnCreated();
		}

		/// <summary>
		/// Keys come from the shared key sequence for this parser's table name; blocks defaults to
		/// 1 and reserves that many keys in one call.
		/// </summary>
		public string GetNextKey(FennoVia.ILWTransaction tr, ulong blocks = 1)
		{
			return this.BL.KeySequence.GetNextKey(tr, this.Parser.Table.Name, blocks);
		}

		/// <summary>
		/// Metoda za dohvatanje objekta sa specificiranim kljucem.
		/// </summary>
		/// <param name="tr">Postavlja transakciju koja se koristi za rad sa bazom podataka.</param>
		/// <param name="code">Vrednost kolone Code koja se koristi za selekciju.</param>
		/// <returns>Vraca instancu objekta cija vrednost kolone Code je jednaka unetoj vrednosti.</returns>
		public DTOUserLicense GetByKey(FennoVia.ILWTransaction tr, string code)
		{
			var qb = Parser.GetNewSimpleQuery();
			qb.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand().ExecuteGet(qb);
		}


		/// <summary>
		/// Selektuje sve objekte tipa DTOUserLicense iz baze podataka.
		/// </summary>
		/// <param name="tr">Postavlja transakciju koja se koristi za rad sa bazom podataka.</param>
		/// <returns>Vraca listu vrednosti tipa <see cref="DTOUserLicense"/>.</returns>
		public List<DTOUserLicense> QueryAll(FennoVia.ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Matches rows by dto.Code only, so a changed Code updates no row or a different row;
		/// returns the count the command reports.
		/// </summary>
		public int Update(FennoVia.ILWTransaction tr, DTOUserLicense dto)
		{
			return tr.CreateCommand().ExecuteUpdate(this.Parser, dto, new LWWhereBuilder().Equal(this.Parser.ColumnCode, dto.Code));
		}

		/// <summary>
		/// Code is not generated here; get it from GetNextKey first when the record needs a new
		/// key.
		/// </summary>
		public int Insert(FennoVia.ILWTransaction tr, DTOUserLicense dto)
		{
			return tr.CreateCommand().ExecuteInsert(this.Parser, dto);
		}
	}
}
