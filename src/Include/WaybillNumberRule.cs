/*
 * Rewrites a waybill number using regex rules, each written as pattern→replacement with several
 * rules separated by CRLF. The rules are read from the t_config row keyed transfernum.rule and
 * cached in the static RuleStr.
 */
using Common.Utils;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace TMS.Transport.Include
{
    public class WaybillNumberRule
    {
        /// <summary>
        /// 运单号规则
        /// </summary>
        public static string RuleStr { get; set; }

        public static string ReturnNo(string WaybillNumber)
        {
            string num = WaybillNumber;
            if (string.IsNullOrEmpty(RuleStr))
            {
                // The query runs only while RuleStr is empty, so if the config row is missing the
                // query runs again on every call.
                DataTable config = DataAccess.DataRequest.Query("SELECT * FROM t_config where key = 'transfernum.rule'", DataColumnUtils.IsSelectedDefaultFalse);
                if (config.Rows.Count > 0)
                    RuleStr = Converter.Convert<string>(config.Rows[0]["VALUE"]);
            }
            if (!string.IsNullOrEmpty(RuleStr))
            {
                if (RuleStr.Contains("\r\n"))
                {
                    // Every rule is matched against the original number, not against the previous
                    // rule's result, so the last matching rule decides. For example, rules ^A→B
                    // and ^A1→C turn A12 into C2.
                    foreach (string rule in Regex.Split(RuleStr, "\r\n"))
                    {
                        string[] strRule = Regex.Split(rule, "→");
                        string m = strRule[0];
                        // A line without an arrow is skipped.
                        if (strRule.Length > 1 && Regex.IsMatch(WaybillNumber, m))
                        {
                            num = Regex.Replace(WaybillNumber, m, strRule[1]);
                        }
                    }
                }
                else
                {
                    string[] strRule = Regex.Split(RuleStr, "→");
                    string m = strRule[0];
                    if (strRule.Length > 1 && Regex.IsMatch(WaybillNumber, m))
                    {
                        num = Regex.Replace(WaybillNumber, m, strRule[1]);
                    }
                }
            }
            return num;
        }
    }
}
