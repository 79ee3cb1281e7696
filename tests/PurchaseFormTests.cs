/*
 * Drives the purchase form end to end. Each test makes a fresh working folder with one seeded
 * order row, then starts the form on its own UI thread with a product link, order number and shop
 * name. It then checks the form's labels, the browser's address, page script results, the requests
 * the site stub logged, saved settings and the order row afterwards. Request checks take stub.Mark
 * before an action, so only lines printed after it count. Waits poll against time limits, apart
 * from a few fixed pauses where no address change signals readiness.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage;
using TianMaoTaoBao_WholePage.common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Joining the "stub" collection makes xUnit hand every test in the class the same Stub,
    /// started once, through the constructor.
    /// </summary>
    [Collection("stub")]
    public class PurchaseFormTests
    {
        /// <summary>
        /// The item id in this link, 600001, is the value the first GetSkuID call below puts into
        /// its fourth argument.
        /// </summary>
        private const string Tmall = "https://detail.tmall.com/item.htm?id=600001";

        private readonly Stub stub;

        public PurchaseFormTests(Stub stub)
        {
            this.stub = stub;
        }

        /// <summary>
        /// CaiGou started with a Taobao/Tmall link, order T001 and its shop.
        /// </summary>
        private static Ui Start(string url, string spec, Action<Form> beforeShow = null)
        {
            // The folder must be current before the database is made, because Db, Order and
            // Work.Setting all resolve their files against the current directory.
            Work.NewFolder();
            // Spec1 is the value the tests vary; the other columns are what the summary labels are
            // expected to show back.
            Work.Db("Order.sqlite", "Order.sql", new Dictionary<string, string>
            {
                ["OrderNo"] = "T001", ["ShopName"] = "店铺A", ["Thumb_url"] = "http://img.alicdn.com/thumb.png",
                ["Spec1"] = spec, ["Number"] = "2", ["Price"] = "99.00", ["ReceiverPeople"] = "张三",
                ["ReceiverPhone"] = "13800000000", ["ReceiverAddress"] = "浙江省 杭州市 西湖区 文三路1号", ["PddRemake"] = "尽快发货"
            });
            // MainForm receives link, order number and shop name in that order, and Ui returns
            // only once the form has shown.
            return new Ui(() => Program.MainForm(new[] { url, "T001", "店铺A" }), beforeShow);
        }

        private static DataRow Order()
        {
            // Reads back the single seeded row so a test can see what the form wrote into it;
            // Rows[0] expects the row to still exist.
            return SQLiteHelper.QueryData("select * from Order_Info where OrderNo = 'T001'", Directory.GetCurrentDirectory() + "\\Order.sqlite").Rows[0];
        }

        [Fact]
        public void Shows_the_order_summary_and_opens_the_link()
        {
            using (Ui ui = Start(Tmall, "红色,XL"))
            {
                Assert.NotNull(ui.Read(() => ui.Get<PictureBox>("pictureBox1").Image));
                // The two arrays are paired position by position, each control name with the text
                // it should show, so their order must stay matched.
                Assert.Equal(new[] { "红色,XL", "2", "99.00", "张三", "13800000000", "浙江省 杭州市 西湖区 文三路1号", "尽快发货", Tmall },
                    new[] { "lb_spec", "lb_num", "lb_price", "lb_shouhuoren", "lb_mobile", "textBox2", "textBox1", "txt_wangzhi" }.Select(ui.Text));
                Assert.True(ui.At(Tmall));
                // Result blocks this test thread, not the form's, until the page source arrives.
                Assert.Contains("天猫商品", ui.Browser.GetMainFrame().GetSourceAsync().Result);
                // The nick label is filled asynchronously, so it is polled for up to 20 seconds
                // rather than read once.
                Assert.True(Ui.WaitFor(() => ui.Text("lb_dltb") == "淘宝：tb_buyer01", 20));
                // A Cache\Taobao folder must exist under the working folder once the page has
                // loaded.
                Assert.True(Directory.Exists(Path.Combine(Directory.GetCurrentDirectory(), "Cache", "Taobao")));
            }
        }

        [Fact]
        public void Back_forward_and_refresh_move_the_browser()
        {
            using (Ui ui = Start(Tmall, ""))
            {
                Assert.True(ui.At(Tmall));
                // A link aimed at a new window opens in the same browser.
                ui.Browser.ExecuteScriptAsync("document.querySelector('a[target=_blank]').click()");
                Assert.True(ui.At("id=600002"));
                ui.Click("btn_houtui");
                Assert.True(ui.At("id=600001"));
                ui.Click("btn_Qianjin");
                Assert.True(ui.At("id=600002"));
                // The mark is taken just before refreshing, so the earlier load of the same
                // address does not satisfy the check.
                int mark = stub.Mark;
                ui.Click("button1");
                // A refresh leaves the address unchanged, so the proof is a fresh GET for it in
                // the stub's log.
                Assert.True(Ui.WaitFor(() => stub.Has("GET https://detail.tmall.com/item.htm?id=600002", mark), 10));
            }
        }

        [Fact]
        public void Reads_the_nick_and_ids_and_selects_both_parts_of_the_spec()
        {
            using (Ui ui = Start(Tmall, "红色,XL"))
            {
                Assert.True(Ui.WaitFor(() => ui.Text("lb_dltb") == "淘宝：tb_buyer01", 20));
                // The data-value attributes of all selected options, joined with commas, must show
                // one choice from each of the two groups.
                Assert.True(Ui.WaitFor(() => ui.Eval("[].map.call(document.getElementsByClassName('tb-selected'), function (li) { return li.getAttribute('data-value'); }).join()") == "1627207:28320,20509:28317", 20));
                // shopid and sellerid are private fields of the form, read through reflection.
                Assert.Equal("57300001", ui.Get<string>("shopid"));
                Assert.Equal("2200001", ui.Get<string>("sellerid"));
            }
        }

        [Fact]
        public void A_one_part_spec_that_matches_nothing_shows_the_message()
        {
            using (Ui ui = Start(Tmall, "紫色"))
            {
                Form box = null;
                // The assignment inside the lambda keeps the found window for the checks after the
                // wait ends.
                Assert.True(Ui.WaitFor(() => (box = Ui.Open("MessageBoxForm")) != null, 20));
                Assert.Equal("规格未匹配到，请手动选择！", Ui.Field<string>(box, "msgbox_text"));
                // Close must run on the box's own UI thread, hence Invoke.
                box.Invoke(new Action(box.Close));
            }
        }

        [Fact]
        public void Clicks_buy_then_saves_the_cookie_and_fills_the_remark()
        {
            // The check box is set before the form shows, so the first page load already runs with
            // it checked and the test never clicks it.
            using (Ui ui = Start(Tmall, "红色,XL", form => Ui.Field<CheckBox>(form, "ck_lijigoumai").Checked = true))
            {
                Assert.True(ui.At("buy.taobao.com/auction/buy_now.htm"));
                Assert.True(Ui.WaitFor(() => ui.Eval("document.getElementById('J_MemoText').value") == "尽快发货", 20));
                Assert.Contains("sid=", Work.Setting("logincookie"));
                // Each load's visit gives the cookies afresh, once each.
                string[] pairs = Work.Setting("logincookie").Split(new[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                // Distinct keeps first-seen order, so the two sequences are equal only when no
                // cookie pair repeats.
                Assert.Equal(pairs.Distinct(), pairs);
            }
        }

        [Fact]
        public void Saves_the_paid_order_writes_the_memo_and_ends()
        {
            // Started before the form, so its exit later shows that the form ended the process by
            // that name.
            Process caigou = Work.Dummy("CaiGou");
            using (Ui ui = Start(Tmall, ""))
            {
                Assert.True(Ui.WaitFor(() => ui.Text("lb_dltb") == "淘宝：tb_buyer01", 20));
                // The buyer places the order; the cashier page gives the amount.
                ui.Browser.Load("https://cashier.alipay.com/standard/lightpay/lightPayCashier.htm?orderId=ALI20240001&country=CN");
                Assert.True(ui.At("lightPayCashier.htm"));
                // A fixed pause lets the cashier page settle before the pay button is clicked, as
                // no address change marks readiness.
                Thread.Sleep(3000);
                int mark = stub.Mark;
                ui.Browser.ExecuteScriptAsync("document.getElementById('J_Pay').click()");
                Assert.True(Ui.WaitFor(() => stub.Has("POST https://buyertrade.taobao.com/trade/itemlist/list_bought_items.htm", mark), 30));
                // The memo update must carry the bought order id 3100000001 and the id 2200001
                // that the form read as sellerid.
                Assert.True(stub.Has("GET https://trade.taobao.com/trade/memo/update_buy_memo.htm?spm=a1z09.2.0.0.738f2e8dFprSp3&bizOrderId=3100000001&buyerId=2200001", mark));
                // The memo body joins order number and shop name between # marks.
                Assert.True(stub.Has("Body: memo=#T001#店铺A#&flag1=1", mark));
                // The row gets the bought order id, the cashier's amount 88.00 in place of the
                // seeded 99.00, and the nick as buying account.
                Assert.Equal(new object[] { "3100000001", "88.00", "tb_buyer01" }, new[] { "BuyOrderNo", "Price", "PurchasingAccount" }.Select(c => Order()[c]));
                Assert.True(caigou.WaitForExit(15000));
                // The order is done: going back to the result page does not save it again.
                ui.Click("btn_houtui");
                Assert.True(ui.At("update_buy_memo.htm"));
                mark = stub.Mark;
                ui.Click("btn_houtui");
                Assert.True(ui.At("payResult.htm"));
                // After a fixed wait, no memo request logged since the mark shows that the result
                // page did not save again.
                Thread.Sleep(3000);
                Assert.False(stub.Has("update_buy_memo.htm", mark));
            }
        }

        [Fact]
        public void Closing_the_window_ends_the_program()
        {
            Process caigou = Work.Dummy("CaiGou");
            Ui ui = Start(Tmall, "");
            Assert.True(Ui.WaitFor(() => ui.Text("lb_dltb") == "淘宝：tb_buyer01", 20));
            // Disposed only after the nick shows, so the window closes with the page fully loaded.
            ui.Dispose();
            // The dummy process ending shows that closing the window also ended the program by
            // that name.
            Assert.True(caigou.WaitForExit(10000));
        }

        [Fact]
        public void GetSkuID_matches_option_texts_in_two_passes()
        {
            using (Ui ui = Start(Tmall, ""))
            {
                Assert.True(Ui.WaitFor(() => ui.Text("lb_dltb") == "淘宝：tb_buyer01", 20));
                // The array is kept so the fourth slot, which the method writes, can be read after
                // the call.
                object[] args = { Tmall, "紫色", "XXL", null };
                // Neither option text matches, and the id from the link goes into the fourth slot.
                Assert.Equal("0", ui.Call("GetSkuID", args));
                Assert.Equal("600001", args[3]);
                // XL matches at once; the colour matches once its text is cut at the space.
                Assert.Equal("", ui.Call("GetSkuID", Tmall, "红色 加厚", "XL", null));
                // Both option groups now hold a selected option.
                Assert.Equal("2", ui.Eval("document.getElementsByClassName('tb-selected').length"));
                Assert.Equal("1", ui.Call("GetSkuID", Tmall, "黑色", "M", null));
                // An option already selected is neither clicked again nor counted.
                args = new object[] { "https://detail.tmall.com/item.htm", "黑色", "", null };
                // The link has no id, so the fourth slot gets -1.
                Assert.Equal("0", ui.Call("GetSkuID", args));
                Assert.Equal("-1", args[3]);
            }
        }

        [Fact]
        public void The_seller_id_is_read_from_either_taobao_form_and_a_mall_page_without_ids_is_reported()
        {
            // Both the item.taobao.com and the h5 link forms must yield their own seller and shop
            // ids.
            using (Ui ui = Start("https://item.taobao.com/item.htm?id=600002", ""))
            {
                Assert.True(Ui.WaitFor(() => ui.Get<string>("sellerid") == "2200002", 20));
                Assert.Equal("57300002", ui.Get<string>("shopid"));
            }
            using (Ui ui = Start("https://h5.m.taobao.com/awp/core/detail.htm?id=600003", ""))
            {
                Assert.True(Ui.WaitFor(() => ui.Get<string>("sellerid") == "2200003", 20));
                Assert.Equal("57300003", ui.Get<string>("shopid"));
            }
            // This mall page yields no ids, so the error box appears instead of filled fields.
            using (Ui ui = Start("http://chaoshi.detail.tmall.com/item.htm?id=600004", ""))
            {
                Form box = null;
                Assert.True(Ui.WaitFor(() => (box = Ui.Open("MessageBoxForm")) != null, 20));
                Assert.Equal("获取异常", Ui.Field<string>(box, "msgbox_text"));
                box.Invoke(new Action(box.Close));
            }
        }
    }
}
