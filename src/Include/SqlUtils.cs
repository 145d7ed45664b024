/*
 * Builds Oracle SQL fragments. The IN builders split values into groups of at most 1000 joined by
 * OR, and ConvertSql wraps a query in a row-number window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TMS.Transport.Include
{
    public class SqlUtils
    {
        public static string getOracleSQLIn(List<int> ids,string field)//不能超过1000的方法
        {
            int batchCount = 1000;//每批count个
            int totalCount = ids.Count;
            // This is ceiling division. For example, 2500 ids give n = 3, with groups covering
            // indices 0–999, 1000–1999 and 2000–2499. An empty list gives n = 0 and returns an
            // empty string.
            int n = totalCount % batchCount == 0 ? totalCount / batchCount : (totalCount / batchCount) + 1;
            string sqlIn = "";
            for (int i = 0; i < n; i++)
            {
                int start = i * batchCount;
                int end = Math.Min(start + batchCount, totalCount);
                string str = string.Join(",", ids.GetRange(start, end - start).ToArray());
                if (i != 0) sqlIn += " or ";
                // The values are written unquoted, so this overload suits numeric columns.
                sqlIn += field+" in (" + str + ") ";
            }
            return sqlIn;
        }
        
        /// <summary>
        /// 转换成Oracle分页SQL语句
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="rowsStart"></param>
        /// <param name="rowsEnd"></param>
        /// <returns></returns>
        public static string ConvertSql(string sql, int rowsStart, int rowsEnd)
        {
            // The inner query keeps rows with rownum up to rowsStart, and the outer query keeps
            // those whose rn is greater than rowsEnd. For example, rowsStart 20 and rowsEnd 10
            // return rows 11 to 20.
            return string.Format(@"select * from (select i.*, rownum rn from ({0}) i where rownum <= {1}) where RN >{2}", sql, rowsStart, rowsEnd);
        }

        internal static object getOracleSQLIn(List<string> list, string field)
        {
            int batchCount = 1000;//每批count个
            int totalCount = list.Count;
            int n = totalCount % batchCount == 0 ? totalCount / batchCount : (totalCount / batchCount) + 1;
            string sqlIn = "";
            for (int i = 0; i < n; i++)
            {
                int start = i * batchCount;
                int end = Math.Min(start + batchCount, totalCount);
                // Quotes inside a value are doubled, and the joiner closes and reopens quotes. For
                // example, the values a and b'c become 'a','b''c'.
                string str = string.Join("','", list.GetRange(start, end - start).Select(s => s?.Replace("'", "''")).ToArray());
                if (i != 0) sqlIn += " or ";
                sqlIn += field + " in ('" + str + "') ";
            }
            return sqlIn;
        }
    }
}
