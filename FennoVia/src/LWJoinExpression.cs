/*
 * Builds an equality join condition from an ordered list of column pairs. Pairs come in through
 * the constructor or chained AddColumns calls. Text walks them in insertion order, formats each
 * column with its optional alias through LWUtility.DBColumnName, and joins the pairs with AND.
 * Enumeration yields the same pairs in the same order.
 */
using System.Collections;
using System.Collections.Generic;

namespace FennoVia
{
    public class LWJoinExpression : IEnumerable<LWJoinExpression.LWJoinPair>
    {
        public class LWJoinPair
        {
            public LWColumn Column1 { get; private set; }
            public LWColumn Column2 { get; private set; }
            /// <summary>
            /// Both aliases may be null, and code in the same assembly can reassign them after
            /// construction.
            /// </summary>
            public string TableAlias1 { get; internal set;  }
            public string TableAlias2 { get; internal set; }

            public LWJoinPair(LWColumn column1, LWColumn column2, string tableAlias1, string tableAlias2)
            {
                Column1 = column1;
                Column2 = column2;
                TableAlias1 = tableAlias1;
                TableAlias2 = tableAlias2;
            }
        }

        private List<LWJoinPair> Columns {get;set;}
        public int Count {
            get
            {
                return Columns.Count;
            }
        }

        public LWJoinExpression() 
        {
            Columns = new List<LWJoinPair>();
        }

        public LWJoinExpression(LWColumn column1, LWColumn column2, string tableAlias1 = null, string tableAlias2 = null)
            :this()
        {
            AddColumns(column1, column2, tableAlias1, tableAlias2);
        }

        /// <summary>
        /// Returns this so pairs can be chained, as in new LWJoinExpression(a, b).AddColumns(c, d).
        /// </summary>
        public LWJoinExpression AddColumns(LWColumn column1, LWColumn column2, string tableAlias1 = null, string tableAlias2 = null)
        {
            Columns.Add(new LWJoinPair(column1, column2, tableAlias1, tableAlias2));
            return this;
        }

        public string Text{
            get
            {
                // With no pairs the loop never runs and Text is an empty string.
                string rs = "";
                foreach (var item in Columns)
                {
                    // AND is added only once rs already holds text, so two pairs give "A = B AND C
                    // = D".
                    rs += (string.IsNullOrEmpty(rs) ? "" : " AND ") +
                        LWUtility.DBColumnName(item.Column1, item.TableAlias1) + " = " +
                        LWUtility.DBColumnName(item.Column2, item.TableAlias2);
                }

                return rs;
            }
        }

        public IEnumerator<LWJoinPair> GetEnumerator()
        {
            return (IEnumerator<LWJoinPair>) Columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Columns.GetEnumerator();
        }
    }
}
