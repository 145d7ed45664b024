/*
 * Integration tests that reach the server through the same request object the program uses. They
 * cover waybill rewriting from a rule stored in t_config, check-in lookup and grid row building in
 * the forwarding view model, and table queries that get a selection column or return null on
 * failure.
 */
using Common;
using Common.Utils;
using Newtonsoft.Json;
using System;
using TMS.Transport.Include;
using TMS.Transport.Models;
using TMS.Transport.ViewModels;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs against the stand-in server that the test command starts, reached as the program
    /// reaches it: through server.url and DataAccess.DataRequest.
    /// </summary>
    public class ServerTests
    {
        public ServerTests()
        {
            // xUnit builds a new instance for each test, so every test starts with a fresh
            // DataRequest.
            DataAccess.DataRequest = new DataRequest(Language.Get("server.url"));
        }

        private static void SetRule(string rule)
        {
            DataAccess.DataRequest.QueryDictionary("insert or replace into t_config (key, value) values ('transfernum.rule', ?)", new object[] { rule });
            // Cleared with each config change; the test relies on the next ReturnNo seeing the new
            // rule.
            WaybillNumberRule.RuleStr = null;
        }

        [Fact]
        public void WaybillNumberRuleRewritesWithTheLastMatchingRule()
        {
            try
            {
                // Rules are CRLF-separated pattern→replacement pairs and a line without an arrow
                // is skipped; X12 matches the first and third, the last wins giving WB9 plus 2, X3
                // matches only the first, and A1 matches none and stays.
                SetRule("^X(\\d+)$→WB$1\r\nno arrow here\r\n^X1(\\d+)$→WB9$1\r\n^Z→Y");
                Assert.Equal("WB92", WaybillNumberRule.ReturnNo("X12"));
                Assert.Equal("WB3", WaybillNumberRule.ReturnNo("X3"));
                Assert.Equal("A1", WaybillNumberRule.ReturnNo("A1"));
                SetRule("^TN→WB");
                Assert.Equal("WB002", WaybillNumberRule.ReturnNo("TN002"));
            }
            finally
            {
                // Removing the rule in finally keeps later tests rule-free; without a rule TN002
                // comes back unchanged.
                DataAccess.DataRequest.QueryDictionary("delete from t_config where key = 'transfernum.rule'", new object[0]);
                WaybillNumberRule.RuleStr = null;
            }
            Assert.Equal("TN002", WaybillNumberRule.ReturnNo("TN002"));
        }

        [Fact]
        public void CheckedInParcelIsFoundAndBuildsItsGridRow()
        {
            var viewModel = new OrderForwardingViewModel { MwbNum = "MWB001" };
            // An empty string means the waybill is not yet checked in.
            Assert.Equal("", viewModel.VerifyTheData("WB005"));

            var json = JsonConvert.SerializeObject(new { waybillNum = "WB005", des = "FR", mwbNum = "MWB001", expressModelCode = "AIRL" });
            // The server answers code 11 and puts the new row id in Data.Value, later compared
            // with the row ID.
            var result = DataAccess.DataRequest.Post<ReturnData>("/order/addByPre", json, 300000);
            Assert.Equal("success", result.Status);
            Assert.Equal("11", result.Data.Code);

            // The message carries today's date, so the server must stamp the same day the test
            // runs.
            Assert.StartsWith("WB005已入库 操作时间:" + DateTime.Now.ToString("yyyy-MM-dd"), viewModel.VerifyTheData("WB005"));
            var row = viewModel.QueryOne("WB005");
            Assert.Equal(Convert.ToInt32(result.Data.Value), row["ID"]);
            Assert.Equal("C005", row["CustomsNumber"]);
            // PackageNum comes from the view model's MwbNum, and Idx 1 marks the first row.
            Assert.Equal("MWB001", row["PackageNum"]);
            Assert.Equal(1, row["Idx"]);
        }

        [Fact]
        public void LabelTemplatesComeWithASelectColumnAndAFailedQueryGivesNull()
        {
            // IsSelected is appended after the query's columns, and the queried column name comes
            // back upper-case.
            var table = DataAccess.DataRequest.Query("select name from t_label where type='ORDER'", DataColumnUtils.IsSelectedDefaultFalse);
            Assert.Equal(new[] { "NAME", "IsSelected" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName });
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(false, table.Rows[1]["IsSelected"]);
            // A failing query yields null instead of throwing.
            Assert.Null(DataAccess.DataRequest.Query("select * from t_no_such_table", DataColumnUtils.IsSelectedDefaultFalse));
        }
    }
}
