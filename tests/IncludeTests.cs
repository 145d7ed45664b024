/*
 * Unit tests that need no server, covering language lookup with argument fill-in and key fallback,
 * speech prompt defaults and speed clamping, Oracle IN-clause and paging SQL, optional enum lists,
 * and shared settings written to a JSON file. They depend on the resource texts and on the
 * settings file location under local application data.
 */
using Common.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TMS.Transport.Data;
using TMS.Transport.Include;
using Xunit;

namespace Tests
{
    public class IncludeTests
    {
        [Fact]
        public void LanguageFillsArgumentsAndFallsBackToTheKey()
        {
            // The argument Lang.Order is itself looked up, so the result holds its text rather
            // than the key, while the file name in the next call is inserted as given.
            Assert.Equal("确定删除选中的运单吗？", Language.Get("Lang.Alert.ConfirmDeleteSelected", "Lang.Order"));
            Assert.Equal("文件WB001.pdf不存在", Language.Get("Lang.Alert.NotExist", "WB001.pdf"));
            // An unknown key comes back unchanged instead of throwing or giving an empty string.
            Assert.Equal("Lang.NoSuchKey", Language.Get("Lang.NoSuchKey"));
        }

        [Fact]
        public void BlankPromptFallsBackToTheResourceTextAndASetTextStays()
        {
            var setting = new SpeechSettingModel();
            // Whitespace-only and empty values both count as blank and read back the resource
            // text, while a non-blank value is returned as set.
            setting.CheckIn.OrderRequired = " ";
            setting.CheckOut.OrderRepeated = "";
            setting.CheckIn.InputSuccess = "OK";
            Assert.Equal("预录单不存在", setting.CheckIn.OrderRequired);
            Assert.Equal("运单重复", setting.CheckOut.OrderRepeated);
            Assert.Equal("OK", setting.CheckIn.InputSuccess);
        }

        [Fact]
        public void SpeechSpeedIsClamped()
        {
            // Speed is kept within -10 to 10 when set, so 15 reads back as 10 and -11 as -10.
            var setting = new SpeechSettingModel { Speed = 15 };
            Assert.Equal(10, setting.Speed);
            setting.Speed = -11;
            Assert.Equal(-10, setting.Speed);
        }

        [Fact]
        public void SqlInSplitsIntoGroupsOfAThousand()
        {
            // 2500 ids make groups 1–1000, 1001–2000 and 2001–2500 joined by " or ", giving three;
            // each group ends with ") ", so the last ends ",2500) ".
            var sql = SqlUtils.getOracleSQLIn(Enumerable.Range(1, 2500).ToList(), "t.id");
            var groups = sql.Split(new[] { " or " }, System.StringSplitOptions.None);
            Assert.Equal(3, groups.Length);
            Assert.StartsWith("t.id in (1,2,", groups[0]);
            Assert.EndsWith(",2500) ", groups[2]);
            // Strings are quoted with single quotes doubled, so a'b becomes 'a''b'.
            Assert.Equal("t.num in ('a''b','c') ", SqlUtils.getOracleSQLIn(new List<string> { "a'b", "c" }, "t.num"));
            // With 20 and 10, rownum paging keeps rows 11 to 20: the upper bound is inclusive and
            // the lower one exclusive.
            Assert.Equal("select * from (select i.*, rownum rn from (q) i where rownum <= 20) where RN >10", SqlUtils.ConvertSql("q", 20, 10));
        }

        [Fact]
        public void OptionalListsPutTheNoneEntryFirst()
        {
            Assert.Equal(17, new OrderStatus().ProvideValue().Count);
            // Optional adds one entry at index 0, so 17 statuses become 18 and the first real
            // status, value 10, moves to index 1.
            var status = new OrderStatus { Optional = true }.ProvideValue();
            Assert.Equal(18, status.Count);
            Assert.Equal("无", status[0].Name);
            Assert.Equal(10, status[1].Value);
            var dates = new DetaType { Optional = true }.ProvideValue();
            // In the date type list the added entry has a null Value.
            Assert.Null(dates[0].Value);
            Assert.Equal("操作日期", dates[1].Value);
        }

        [Fact]
        public void SettingsAreOneSharedInstanceAndKeepTheRuleColumnsInOrder()
        {
            // Get returns one cached instance per type, so changes made to it are what Save
            // writes.
            var setting = SerializeUtils.Get<OrderInputPreSettingModel>();
            Assert.Same(setting, SerializeUtils.Get<OrderInputPreSettingModel>());
            var rules = new DataTable();
            foreach (var name in new[] { "IsSelected", "Name", "AlphabetLength", "DigitLength", "BagType", "BagRule", "Description" })
            {
                rules.Columns.Add(name, name == "IsSelected" ? typeof(bool) : typeof(string));
            }
            rules.Rows.Add(false, "A", "2", "8,10", "Out", "^[A-Z]{2}\\d{8,10}$", "");
            setting.BagRuleData = rules;
            // Save writes the shared instance to LocalApplicationData/TMS/<full type name>.json,
            // the path the test reads back.
            SerializeUtils.Save<OrderInputPreSettingModel>();
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TMS", typeof(OrderInputPreSettingModel).FullName + ".json");
            var saved = JsonConvert.DeserializeObject<OrderInputPreSettingModel>(File.ReadAllText(path)).BagRuleData;
            // The DataTable must survive the JSON round trip with its row values and column order,
            // so BagType stays fifth.
            Assert.Equal(rules.Rows[0].ItemArray, saved.Rows[0].ItemArray);
            Assert.Equal("BagType", saved.Columns[4].ColumnName);
        }
    }
}
