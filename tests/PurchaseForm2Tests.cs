/*
 * Drives the TianMaoTaoBao_WholePage purchase window against the stub site's Pinduoduo pages,
 * started through Program.MainForm with comma-separated goods links and order numbers. Start
 * writes Order, Purchase and Dp databases into a new working folder. The tests then follow one
 * purchase: links paired with orders, the group buy and spec clicked, the receiver's address
 * created and made default through the API, and the second payment picked. On the bought page the
 * order is saved, the address deleted and a merchant note added, then the next link opens or
 * CaiGou ends. What the stub stored is checked in its log from a mark taken before the step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage;
using TianMaoTaoBao_WholePage.common;
using Xunit;

namespace Tests
{
    [Collection("stub")]
    public class PurchaseForm2Tests
    {
        private const string Goods = "https://mobile.yangkeduo.com/goods.html?goods_id=1";

        private const string Goods2 = "https://mobile.yangkeduo.com/goods2.html?goods_id=2";

        /// <summary>
        /// Lists, in page order and joined by commas, the text of every element carrying
        /// data-clicked. For example, 发起拼单,红色,L after the group buy and two spec values.
        /// </summary>
        private const string Clicked = "[].map.call(document.querySelectorAll('[data-clicked]'), function (e) { return e.textContent; }).join()";

        private readonly Stub stub;

        public PurchaseForm2Tests(Stub stub)
        {
            this.stub = stub;
        }

        private static Dictionary<string, string> Order(string orderNo, string spec)
        {
            // ReceiverAddress holds province, city, district and street separated by spaces. The
            // address call is expected to carry the first three as region ids and 文三路1号 as the
            // address.
            return new Dictionary<string, string>
            {
                ["OrderNo"] = orderNo, ["ShopName"] = "店铺A", ["Thumb_url"] = "http://img.alicdn.com/thumb.png",
                ["Spec1"] = spec, ["Number"] = "1", ["Price"] = "12.00", ["ReceiverPeople"] = "李四",
                ["ReceiverPhone"] = "13900000000", ["ReceiverAddress"] = "浙江省 杭州市 西湖区 文三路1号", ["PddRemake"] = ""
            };
        }

        /// <summary>
        /// CaiGou started with Pinduoduo link(s) and order(s); P001 wants 红色,L, P002 套餐二, P003 蓝色,M
        /// and P004 蓝色.
        /// </summary>
        private static Ui Start(string links, string orders, string token = Stub.Token)
        {
            Work.NewFolder();
            Work.Db("Order.sqlite", "Order.sql", Order("P001", "红色,L"), Order("P002", "套餐二"), Order("P003", "蓝色,M"), Order("P004", "蓝色"));
            // Only pdd_buyer is the default account, and the window is expected to show and use it
            // rather than the first row.
            Work.Db("Purchase.sqlite", "Purchase.sql",
                new Dictionary<string, string> { ["PurchaseLoginCode"] = "other", ["PddToken"] = token, ["IsDefault"] = "0", ["PurchasePlatformType"] = "1" },
                new Dictionary<string, string> { ["PurchaseLoginCode"] = "pdd_buyer", ["PddToken"] = token, ["IsDefault"] = "1", ["PurchasePlatformType"] = "1" });
            // The merchant note is sent with this shop's cookie; the stub refuses a note without
            // one.
            Work.Db("Dp.sqlite", "Dp.sql", new Dictionary<string, string> { ["Dp_no"] = "pelmemex", ["ShopName"] = "店铺A", ["Cookie"] = "PASS_ID=abc", ["code"] = "1", ["msg_state"] = "0" });
            // The links and the order numbers go in as the first and second arguments, paired by
            // position.
            return new Ui(() => Program.MainForm(new[] { links, orders }));
        }

        private static bool Logged(Ui ui, string text, int seconds = 20)
        {
            return Ui.WaitFor(() => ui.Text("txt_caigoulog").Contains(text), seconds);
        }

        private static DataRow Row(string orderNo)
        {
            // The database path is joined with a backslash, which SQLiteHelper's own test shows it
            // accepts.
            return SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + orderNo + "'", Directory.GetCurrentDirectory() + "\\Order.sqlite").Rows[0];
        }

        /// <summary>
        /// Waits until this window has set the order's address through the API.
        /// </summary>
        private bool AddressSet(Ui ui)
        {
            // Waits for both a non-empty address_id and the stub's log line making that id
            // default, so the address call has reached the site.
            return Ui.WaitFor(() => ui.Get<string>("address_id") != "" && stub.Has("address default " + ui.Get<string>("address_id")), 20);
        }

        /// <summary>
        /// The buyer confirms the spec and pays; the group page follows.
        /// </summary>
        private static void ConfirmAndPay(Ui ui)
        {
            ui.Browser.ExecuteScriptAsync("document.getElementById('J_Confirm').click()");
            // Checkout counts as ready only once the second payment item carries data-clicked=1.
            Assert.True(Ui.WaitFor(() => ui.At("order_checkout.html") && ui.Eval("document.getElementsByClassName('oc-payment-item')[1].getAttribute('data-clicked')") == "1", 20));
            ui.Browser.ExecuteScriptAsync("document.getElementById('J_Pay').click()");
            Assert.True(ui.At("mobile.yangkeduo.com/group.html"));
        }

        [Fact]
        public void Pairs_the_links_with_the_orders_and_shows_the_first()
        {
            using (Ui ui = Start(Goods + "," + Goods2, "P001,P002"))
            {
                Assert.True(Logged(ui, "正在准备采购链接"));
                Assert.True(Logged(ui, "正在准备采购信息"));
                // Each link is kept with its order number as link,order.
                Assert.Equal(new List<string> { Goods + ",P001", Goods2 + ",P002" }, ui.Get<List<string>>("link_list"));
                // The first order's spec, receiver, default account and link fill the labels.
                Assert.Equal(new[] { "红色,L", "李四", "拼多多：pdd_buyer", Goods }, new[] { "lb_spec", "lb_shouhuoren", "lb_dltb", "txt_wangzhi" }.Select(ui.Text));
                Assert.NotNull(ui.Read(() => ui.Get<PictureBox>("pictureBox1").Image));
                Assert.True(ui.At(Goods));
            }
        }

        [Fact]
        public void The_login_page_shows_the_overlay()
        {
            using (Ui ui = Start("https://mobile.yangkeduo.com/login.html", "P001"))
            {
                Assert.True(Ui.WaitFor(() => ui.Read(() => ui.Get<Panel>("panel2").Visible), 20));
            }
        }

        [Fact]
        public void Clicks_group_buy_and_the_spec_then_sets_the_address()
        {
            // Taken before start, so only this test's log lines are searched.
            int mark = stub.Mark;
            using (Ui ui = Start(Goods, "P001"))
            {
                Assert.True(AddressSet(ui));
                Assert.Equal("发起拼单,红色,L", ui.Eval(Clicked));
                // The JSON the window posted, as the stub logged it: region ids 2, 20 and 200
                // looked up for the province, city and district, and the street as the address.
                Assert.True(stub.Has("\"name\":\"李四\",\"mobile\":\"13900000000\",\"province_id\":2,\"city_id\":20,\"district_id\":200,\"address\":\"文三路1号\"", mark));
                Assert.True(Logged(ui, "正在自动设置收货地址"));
            }
        }

        [Fact]
        public void On_checkout_saves_the_cookie_and_picks_the_second_payment()
        {
            using (Ui ui = Start(Goods, "P001"))
            {
                Assert.True(AddressSet(ui));
                ui.Browser.ExecuteScriptAsync("document.getElementById('J_Confirm').click()");
                Assert.True(ui.At("order_checkout.html"));
                Assert.True(Ui.WaitFor(() => ui.Eval(Clicked) == "支付宝", 20));
                // The stub sends a new visitor an sid cookie with the first page, and the window
                // saves its cookies as logincookie.
                Assert.Contains("sid=", Work.Setting("logincookie"));
            }
        }

        [Fact]
        public void Saves_the_bought_order_cleans_up_notes_it_and_ends()
        {
            Process caigou = Work.Dummy("CaiGou");
            int mark = stub.Mark;
            using (Ui ui = Start(Goods, "P001"))
            {
                Assert.True(AddressSet(ui));
                string addressId = ui.Get<string>("address_id");
                ConfirmAndPay(ui);
                Assert.True(Logged(ui, "采购结束", 30));
                Assert.True(caigou.WaitForExit(5000));
                // The bought page's order number, the paid 12.50 rather than the order's 12.00,
                // and the default account are written to the order.
                Assert.Equal(new object[] { "201214-000000001", "12.50", "pdd_buyer" }, new[] { "BuyOrderNo", "PurchasingPrice", "PurchasingAccount" }.Select(c => Row("P001")[c]));
                // PurchasingTime is in Unix seconds and must fall within the last two minutes.
                Assert.InRange(long.Parse(Row("P001")["PurchasingTime"].ToString()), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 120, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                Assert.True(stub.Has("address deleted " + addressId, mark));
                Assert.True(stub.Has("order note stored for P001", mark));
                Assert.True(Logged(ui, "正在添加拼多多备注！"));
                Assert.Equal("1", Work.Setting("SendUrl"));
                // The order is done once.
                Thread.Sleep(4000);
                // After four more seconds the note for P001 is still stored only once, so the
                // bought page is not handled twice.
                Assert.Single(stub.Since(mark), l => l.Contains("order note stored for P001"));
            }
        }

        [Fact]
        public void Back_forward_and_refresh_move_the_browser()
        {
            using (Ui ui = Start(Goods, "P001"))
            {
                Assert.True(ui.At(Goods));
                // Loading a second page gives the browser a history to move back and forward
                // through.
                ui.Browser.Load(Goods2);
                Assert.True(ui.At(Goods2));
                ui.Click("btn_houtui");
                Assert.True(ui.At(Goods));
                ui.Click("btn_Qianjin");
                Assert.True(ui.At(Goods2));
                int mark = stub.Mark;
                ui.Click("button1");
                // button1 reloads the page, which shows as a fresh GET of Goods2 at the stub.
                Assert.True(Ui.WaitFor(() => stub.Has("GET " + Goods2, mark), 10));
            }
        }

        [Fact]
        public void The_login_labels_start_the_account_program()
        {
            using (Ui ui = Start("https://mobile.yangkeduo.com/login.html", "P001"))
            {
                Work.Copy("PurchasingAccount.exe");
                ui.Do(() => ui.Call("label8_Click", null, EventArgs.Empty));
                ui.Do(() => ui.Call("label9_Click", null, EventArgs.Empty));
                Process[] started = null;
                Assert.True(Ui.WaitFor(() => (started = Work.Running("PurchasingAccount.exe")).Length == 2, 20));
                // label8 starts the account program with 1 as its last argument, and label9 with
                // 2.
                Assert.Equal(new[] { "1", "2" }, started.Select(p => Work.Arguments(p).Last()).OrderBy(a => a));
                // Killed here so the programs do not outlive the test.
                Array.ForEach(started, p => p.Kill());
            }
        }

        [Fact]
        public void Closing_the_window_ends_the_program()
        {
            Process caigou = Work.Dummy("CaiGou");
            // Disposing closes the window, which is expected to end the process named CaiGou.
            Start(Goods, "P001").Dispose();
            Assert.True(caigou.WaitForExit(10000));
        }

        [Fact]
        public void Spec_values_are_matched_in_one_group_or_in_two()
        {
            using (Ui ui = Start(Goods2, "P002"))
            {
                Assert.True(AddressSet(ui));
                // 套餐二 is found in goods2's single spec group.
                Assert.Equal("发起拼单,套餐二", ui.Eval(Clicked));
            }
            using (Ui ui = Start(Goods, "P003"))
            {
                // The second group's values are counted after the first group's.
                Assert.True(AddressSet(ui));
                Assert.Equal("发起拼单,蓝色,M", ui.Eval(Clicked));
            }
            using (Ui ui = Start(Goods, "P004"))
            {
                // One value for two groups is matched in the first.
                Assert.True(AddressSet(ui));
                Assert.Equal("发起拼单,蓝色", ui.Eval(Clicked));
            }
        }

        [Fact]
        public void An_expired_token_or_a_missing_order_is_logged_and_makes_no_address()
        {
            using (Ui ui = Start(Goods, "P001", "expired-token"))
            {
                Assert.True(Logged(ui, "登录已失效，请去拼多多采购账号管理重新登录"));
                // IsShiXiao records the expired login, and no address is created.
                Assert.True(ui.Get<bool>("IsShiXiao"));
                Assert.Equal("", ui.Get<string>("address_id"));
            }
            using (Ui ui = Start(Goods, "P009"))
            {
                // P009 is not in the order database, so there is no receiver to set.
                Assert.True(Logged(ui, "自动设置收货地址失败，请手动设置！"));
                Assert.Equal("", ui.Get<string>("address_id"));
            }
        }

        [Fact]
        public void A_bought_page_without_its_number_saves_the_rest_and_ends()
        {
            using (Ui ui = Start(Goods, "P001"))
            {
                Assert.True(AddressSet(ui));
                // group2.html is a bought page with no order number or price on it.
                ui.Browser.Load("https://mobile.yangkeduo.com/group2.html");
                Assert.True(Logged(ui, "采购结束", 30));
                // Only the account is saved; the number and price stay empty, and the purchase
                // still ends.
                Assert.Equal(new object[] { "", "", "pdd_buyer" }, new[] { "BuyOrderNo", "PurchasingPrice", "PurchasingAccount" }.Select(c => Row("P001")[c]));
            }
        }

        [Fact]
        public void The_next_link_waits_for_its_goods_page()
        {
            using (Ui ui = Start(Goods + ",https://mobile.yangkeduo.com/login.html", "P001,P002"))
            {
                Assert.True(AddressSet(ui));
                ConfirmAndPay(ui);
                Assert.True(Logged(ui, "正在跳转下一单", 30));
                Assert.True(ui.At("login.html"));
                // OrderIds moves on to P002 even though the next link is the login page.
                Assert.True(Ui.WaitFor(() => ui.Get<string>("OrderIds") == "P002", 20));
                Thread.Sleep(3000);
                // After three more seconds, SKU matching has been logged only once, for the first
                // order; the login page starts no matching.
                Assert.Single(ui.Text("txt_caigoulog").Split('\n'), l => l.Contains("正在匹配SKU信息"));
            }
        }

        [Fact]
        public void After_a_bought_order_the_next_link_opens_with_its_summary_and_the_last_ends()
        {
            Process caigou = Work.Dummy("CaiGou");
            int mark = stub.Mark;
            using (Ui ui = Start(Goods + "," + Goods2, "P001,P002"))
            {
                Assert.True(AddressSet(ui));
                ConfirmAndPay(ui);
                Assert.True(Logged(ui, "正在跳转下一单", 30));
                Assert.True(ui.At(Goods2));
                // The second link's page opens, and its order's spec 套餐二 fills the label.
                Assert.True(Ui.WaitFor(() => ui.Text("lb_spec") == "套餐二", 20));
                Assert.Equal("P002", ui.Get<string>("OrderIds"));
                // The finished pair is taken off link_list, leaving only Goods2,P002.
                Assert.Equal(new List<string> { Goods2 + ",P002" }, ui.Get<List<string>>("link_list"));
                Assert.Equal("201214-000000001", Row("P001")["BuyOrderNo"]);
                Assert.Equal("", Row("P002")["BuyOrderNo"].ToString());
                // CaiGou keeps running while links remain.
                Assert.False(caigou.HasExited);
                string first = ui.Get<string>("address_id");
                // The second order gets a new address, made default before it is paid.
                Assert.True(Ui.WaitFor(() => ui.Get<string>("address_id") != first, 20) && AddressSet(ui));
                ConfirmAndPay(ui);
                Assert.True(Logged(ui, "采购结束", 30));
                Assert.True(caigou.WaitForExit(5000));
                Assert.Single(stub.Since(mark), l => l.Contains("order note stored for P002"));
                // The stub's bought page gives the same number again, now saved for P002.
                Assert.Equal("201214-000000001", Row("P002")["BuyOrderNo"]);
                Assert.Empty(ui.Get<List<string>>("link_list"));
            }
        }
    }
}
