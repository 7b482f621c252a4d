/*
 * Runs SQL upgrade scripts and records each run, so that a module's script is tracked per name and
 * content hash. IsUpdateScriptInstalled looks for a row matching module, script name and hash.
 * InstallUpdateScript executes the script in GO-separated batches, then inserts such a row under a
 * code from the key sequence. Install does not check by itself, so calling it twice runs the
 * script twice and writes two rows.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FennoVia.BusinessObjects
{
using SAPbobsCOM;
using TYPE = FennoVia.Parsers.ParserUpgradeScript;
using DTO = FennoVia.DataObjects.DTOUpgradeScript;
using PARSER = FennoVia.Parsers.ParserUpgradeScript;

    public class BOUpgradeScript
    {
        private void OnCreated()
        {
        }

        /// <summary>
        /// A script whose hash differs from the recorded one counts as not installed, even when its
        /// name and module match.
        /// </summary>
        public bool IsUpdateScriptInstalled(ILWTransaction tr, String scriptName, String script, String hash, String moduleName)
        {
            LWCommand cmd = tr.CreateCommand();
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnModule , moduleName)
                .Equal(Parser.ColumnScriptName, scriptName, LWLogicalOperator.And)
                .Equal(Parser.ColumnScriptHash, hash, LWLogicalOperator.And);
            return cmd.ExecuteGet<DTO>(qb) != null;
        }

        /// <summary>
        /// The record is inserted only after every batch has run. If a batch throws, no record is
        /// written, the script looks uninstalled next time, and the code taken first is left
        /// without a row.
        /// </summary>
        public void InstallUpdateScript(ILWTransaction tr, String scriptName, String script, String hash, String moduleName)
        {
            // Create new code
            String code = GetNextKey(tr, 1);
            LWCommand cmd = tr.CreateCommand();
            // Execute update script in batches separated by GO
            ExecuteUpdateScript(cmd, script);
            // Register installed script
            DTO dto = new DTO();
            dto.Code = code;
            dto.Name = code;
            dto.Module = moduleName;
            dto.ScriptName = scriptName;
            dto.ScriptHash = hash;
            Insert(tr, dto);
        }

        /// <summary>
        /// A line equal to GO, in any letter case, executes the collected batch. Lines starting
        /// with "--" after trimming are dropped, and all other lines are joined with newlines.
        /// Example: "A\ngo\n-- note\nB" runs "A", then "B". A "--" after code on the same line
        /// stays part of the SQL.
        /// </summary>
        private void ExecuteUpdateScript(LWCommand c, String script)
        {
            script = script.Trim();
            using (StringReader sr = new StringReader(script.Trim()))
            {
                String sqlLine = "";
                while (sr.Peek() > 0)
                {
                    String line = sr.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    // SQL Server Management studio uses GO as keyword for execute 
                    if (line.Trim().ToUpper() == "GO")
                    {
                        c.ExecuteNonQuery(sqlLine);
                        sqlLine = "";
                    }
                    else if (!line.Trim().ToUpper().StartsWith("--"))
                    {
                        sqlLine += (sqlLine == "" ? "" : Environment.NewLine) + line;
                    }
                }
                // Remaining sql left over
                if (sqlLine != "") c.ExecuteNonQuery(sqlLine);
            }

        }

        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        public BOUpgradeScript(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
        public String GetNextKey(ILWTransaction tr, UInt64 blocks = 1)
        {
            return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
        }
        public DTO GetByKey(ILWTransaction tr, String code)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnCode, code);
            return tr.CreateCommand().ExecuteGet<DTO>(qb);
        }
        public List<DTO> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTO>(Parser.GetNewSimpleQuery());
        }
        public int Update(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
        }
        public int Insert(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteInsert(Parser, dto);

        }
    }
}
