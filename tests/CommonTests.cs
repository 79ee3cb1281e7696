/*
 * Checks the shared helpers of TianMaoTaoBao_WholePage.common by their results alone: text cut out
 * between two markers, every match or the first match between markers, SQLite writes and reads
 * through a backslash-joined path, and the settings store that Helper and INIhelp both write. The
 * SQLite and settings tests start from a new working folder made by Work.NewFolder, so nothing
 * left by another test is read.
 */
using System.Collections.Generic;
using System.IO;
using TianMaoTaoBao_WholePage.common;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        [Fact]
        public void GetZhongjianStr_takes_the_first_text_between_markers_trimmed_or_empty()
        {
            Assert.Equal("tb_nick", Helper.GetZhongjianStr("<a class=\"nick \">tb_nick</a><a class=\"nick \">other</a>", "class=\"nick \">", "</a>", "", "", 1, 1));
            // The text between the markers is " id="memo" ", and it comes back without its outer
            // spaces.
            Assert.Equal("id=\"memo\"", Helper.GetZhongjianStr("<textarea placeholder=\"x\" id=\"memo\" maxlength=\"9\">", "placeholder=\"x\"", "maxlength", "", "", 1, 0));
            // An ampersand is appended so the last query parameter has an end marker; the
            // open-marker case below shows what happens without one.
            Assert.Equal("123", Helper.GetZhongjianStr("https://item.taobao.com/item.htm?id=123" + "&", "id=", "&", "", "", 1, 1));
            Assert.Equal("ALI2", Helper.GetZhongjianStr("https://maliprod.alipay.com/w/trade_pay.do?p=outOrderId%3DALI2&s=1", "OrderId%3D", "&", "", "", 1, 0));
            Assert.Equal("", Helper.GetZhongjianStr("no markers here", "<em>", "</em>", "", "", 1, 0));
            Assert.Equal("", Helper.GetZhongjianStr("<em>open only", "<em>", "</em>", "", "", 1, 0));
        }

        [Fact]
        public void str_FindStr_takes_every_match_or_count_of_them()
        {
            string html = "<li data-value=\"1\"><span>红色</span></li><li data-value=\"2\"><span>XL</span></li>";
            Assert.Equal(new List<string> { "\"1\"><span>红色</span>", "\"2\"><span>XL</span>" }, BaseTools.str_FindStr(html, "<li data-value=", "</li>", 0, true, false, false, "", "", "", ""));
            Assert.Equal(new List<string> { "\"1\"><span>红色</span>" }, BaseTools.str_FindStr(html, "<li data-value=", "</li>", 1, false, false, false, "", "", "", ""));
            Assert.Empty(BaseTools.str_FindStr(html, "<ul>", "</ul>", 0, false, false, false, "", "", "", ""));
            // A start marker with no end marker after it gives an empty list, not the rest of the
            // text.
            Assert.Empty(BaseTools.str_FindStr("shopId=5 and no end", "shopId=", ";", 1, false, false, false, "", "", "", ""));
        }

        [Fact]
        public void SQLiteHelper_keeps_a_quoted_value_in_a_file_named_with_backslashes()
        {
            string dir = Work.NewFolder();
            // The name is joined with a backslash, yet the check below looks for Order.sqlite in
            // dir itself, so SQLiteHelper is expected to treat the backslash as a separator.
            string file = dir + "\\Order.sqlite";
            SQLiteHelper.CUDData(File.ReadAllText(Path.Combine(Stub.Root, "TianMaoTaoBao_WholePage", "sql", "Order.sql")), file);
            Assert.Equal(1, SQLiteHelper.CUDData("insert into Order_Info (OrderNo, ReceiverPeople) values ('T1', 'O''Neil')", file));
            Assert.True(File.Exists(Path.Combine(dir, "Order.sqlite")));
            Assert.Equal("O'Neil", SQLiteHelper.QueryData("select * from Order_Info where OrderNo = 'T1'", file).Rows[0]["ReceiverPeople"]);
        }

        [Fact]
        public void Settings_are_read_back_and_INIhelp_writes_the_same_store()
        {
            Work.NewFolder();
            Assert.Equal("", Helper.GetValue("logincookie"));
            Helper.SaveValue("logincookie", "a=1; b=2; ");
            // INIhelp writes SendUrl between two Helper saves, and both values are read back. The
            // two classes therefore share one store, and a later save keeps the other key.
            INIhelp.SetValue("SendUrl", "1");
            Helper.SaveValue("logincookie", "sid=3; ");
            Assert.Equal("sid=3; ", Helper.GetValue("logincookie"));
            Assert.Equal("1", Helper.GetValue("SendUrl"));
        }
    }
}
