/*
 * Drives the purchase of one stored order in an embedded Chromium browser. On load it reads the
 * order row for Program.OrderNo from a SQLite file into the side panel, starts CEF with a cache
 * folder chosen by the purchase URL, and opens Program.caigouUrl. FrameLoadEnd checks each loaded
 * main-frame URL and sets shared bool flags. Three background workers poll those flags with
 * BaseTools.wait: Get_xiadan on product pages, AutoRemake on the buy page, and Pay through the
 * cashier, result and memo pages. Pay writes the bought order number, amount and account back to
 * the same row. The flags are plain fields read and written across the CEF, UI and worker threads
 * with no locking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Threading;
using TianMaoTaoBao_WholePage.common;
using CefSharp;
using CefSharp.WinForms;
using System.Net;

namespace TianMaoTaoBao_WholePage
{
    public partial class PurchaseForm : Form
    {
        /// <summary>
        /// Created in PurchaseForm_Load, so it is null until the form has loaded; the workers and
        /// button handlers all read it.
        /// </summary>
        public ChromiumWebBrowser webBrowser1;

        /// <summary>
        /// Holds only the most recently started worker; each timer tick overwrites it with a new
        /// thread.
        /// </summary>
        private Thread trd;

       
        public PurchaseForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Resolved against the current directory when the form is constructed; both the load query
        /// and Pay's update use this file.
        /// </summary>
        string Order_Db = Directory.GetCurrentDirectory() + "\\Order.sqlite";

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, and turns null into
        /// an empty string. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void PurchaseForm_Load(object sender, EventArgs e)
        {
            // Only the first returned row is used if several rows share the order number. With no
            // rows, the labels keep their designer text.
            DataTable dt = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + SqlText(Program.OrderNo) + "' ", Order_Db);
            if (dt.Rows.Count > 0)
            {
                string img = dt.Rows[0]["Thumb_url"].ToString();
                // The thumbnail is downloaded synchronously while the form loads.
                using (WebResponse response = WebRequest.Create(img).GetResponse())
                using (Image image = Image.FromStream(response.GetResponseStream()))
                {
                    // Copied into a new Bitmap because an Image from FromStream depends on its
                    // stream, which is disposed at the end of the using block.
                    pictureBox1.Image = new Bitmap(image);
                }

                lb_spec.Text = dt.Rows[0]["Spec1"].ToString();
                lb_num.Text = dt.Rows[0]["Number"].ToString();
                lb_price.Text = dt.Rows[0]["Price"].ToString();
                lb_shouhuoren.Text = dt.Rows[0]["ReceiverPeople"].ToString();
                lb_mobile.Text = dt.Rows[0]["ReceiverPhone"].ToString();
                textBox2.Text = dt.Rows[0]["ReceiverAddress"].ToString();
                textBox1.Text = dt.Rows[0]["PddRemake"].ToString();
            }
            string caigouurl = Program.caigouUrl;
            txt_wangzhi.Text = caigouurl;
            string cacheurl = "";
            // Purchase URLs on mobile.yangkeduo.com get Cache\Pdd and all others get Cache\Taobao,
            // so each site keeps its own persisted cookies and profile.
            if (caigouurl.Contains("mobile.yangkeduo.com"))
            {
                cacheurl = Directory.GetCurrentDirectory() + "\\Cache\\Pdd";
            }
            else
            {
                cacheurl = Directory.GetCurrentDirectory() + "\\Cache\\Taobao";
            }
            if (!Directory.Exists(cacheurl))
            {
                Directory.CreateDirectory(cacheurl);
            }
            // These settings only take effect if they are set before Cef.Initialize, and the
            // browser must be created after that call.
            CefSettings settings = new CefSettings();
            settings.PersistSessionCookies = true;
            settings.Locale = "zh-CN";
            settings.CachePath = cacheurl;
            settings.AcceptLanguageList = "zh-CN,zh;q=0.8";
            //Remember cookie settings
            settings.PersistSessionCookies = true;
            //Define a User Agent
            settings.UserAgent = "Mozilla/5.0(Windows NT 6.1; WOW64) AppleWebKit/537.36(KHTML, like Gecko) Chrome/70.0.3538.102 Safari/537.36";
            Cef.Initialize(settings);

            Cef.EnableHighDPISupport();
            // The browser starts loading caigouUrl as soon as it is created and added to panel1.
            webBrowser1 = new ChromiumWebBrowser(caigouurl);
            panel1.Controls.Add(webBrowser1);

            // Allow the use of local resources in the browser
            BrowserSettings browserSettings = new BrowserSettings();
            browserSettings.FileAccessFromFileUrls = CefState.Enabled;
            browserSettings.UniversalAccessFromFileUrls = CefState.Enabled;
            browserSettings.WebSecurity = CefState.Enabled;

            webBrowser1.BrowserSettings = browserSettings;
            webBrowser1.LifeSpanHandler = new OpenPageSelf();
            webBrowser1.Dock = DockStyle.Fill;
            // FrameLoadEnd is the only handler that drives the flags the workers wait on.
            webBrowser1.AddressChanged += WebBrowser1_AddressChanged;
            webBrowser1.FrameLoadEnd += WebBrowser1_FrameLoadEnd;
            
            // Starts immediately and spins until FrameLoadEnd reports a product page.
            trd = new Thread(new ThreadStart(() => Get_xiadan()));
            trd.IsBackground = true;
            trd.Start();

            // Each timer fires once: its tick handler stops and disposes it, then starts one more
            // worker.
            timer1.Interval = 1000;
            timer1.Start();
            timer2.Interval = 1000;
            timer2.Start();

        }

        /// <summary>
        /// Subscribed but does nothing; address changes are handled through FrameLoadEnd.
        /// </summary>
        private void WebBrowser1_AddressChanged(object sender, AddressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Static, so it is shared by every PurchaseForm in the process. It is keyed by cookie name
        /// only, so same-named cookies from different domains collapse and the last one visited
        /// wins.
        /// </summary>
        public static Dictionary<string, string> MyCookies = new Dictionary<string, string>();
        /// <summary>
        /// Cookie header-style string rebuilt on every cookie visit and saved under "logincookie"
        /// on the buy and address pages.
        /// </summary>
        string ltcook = "";
        /// <summary>
        /// When non-empty, it is written into the username field of the Taobao login page on each
        /// frame load.
        /// </summary>
        public string uname = "";
        public string buy_id = "";
        /// <summary>
        /// shopid and sellerid are filled by Get_xiadan from the product page source; Pay passes
        /// sellerid as buyerId in the memo URL.
        /// </summary>
        string shopid = "";
        string sellerid = "";
        /// <summary>
        /// Called once per cookie by CookieVisitor. It updates three stores: the ltcook string, the
        /// static name-to-value map, and BaseToolsCls.container.
        /// </summary>
        private void visitor_SendCookie(CefSharp.Cookie obj)
        {
            System.Net.Cookie ck = new System.Net.Cookie(obj.Name, obj.Value);
            // Builds "name=value; " pairs, one per cookie of the visit. For example, two cookies
            // give "a=1; b=2; ".
            ltcook += obj.Name + "=" + obj.Value + "; ";

            // Copies the browser's domain so the System.Net cookie keeps the same scope.
            ck.Domain = obj.Domain;
            if (MyCookies.ContainsKey(obj.Name))
            {
                MyCookies[obj.Name] = obj.Value;
            }
            else//如果不存在，则为此字典增加
            {
                MyCookies.Add(obj.Name, obj.Value);
            }
            BaseToolsCls.container.Add(ck);
        }
        /// <summary>
        ///     <para>The sample class for visiting all cookies in the CookieManager.</para>
        /// </summary>
        public class CookieVisitor : ICookieVisitor
        {
            //this event is fired each time the Visit method is executed
            public event Action<CefSharp.Cookie> SendCookie;

            public void Dispose()
            {
            }

            /// <summary>
            /// Never marks a cookie for deletion, and returns true so CEF keeps visiting until
            /// every cookie has been passed on.
            /// </summary>
            public bool Visit(CefSharp.Cookie cookie, int count, int total, ref bool deleteCookie)
            {
                deleteCookie = false;
                if (SendCookie != null)
                {
                    SendCookie(cookie);
                }
                return true;
            }
        }
        bool goodurl = false;
        bool Buyurl = false;
        bool zhifuflag = false;
        bool fukuanflag = false;
        bool remakeflag = false;
        bool remakesub = false;

        /// <summary>
        /// Raised for every frame that finishes, including subframes. Each test below reads the
        /// main frame's URL, so a subframe load re-checks the current page. The flags are only ever
        /// set true here; Pay clears them.
        /// </summary>
        private void WebBrowser1_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            var visitor = new CookieVisitor();
            // Each visit builds the cookie string anew from its first cookie.
            bool first = true;
            // Subscribed before visitor_SendCookie, so on the first cookie the string is emptied
            // before that cookie is appended.
            visitor.SendCookie += cookie => { if (first) { ltcook = ""; first = false; } };
            visitor.SendCookie += new Action<CefSharp.Cookie>(visitor_SendCookie);

            ICookieManager manager = Cef.GetGlobalCookieManager();
            // Walks every cookie in the global store, across all domains.
            manager.VisitAllCookies(visitor);

            if (!string.IsNullOrEmpty(uname))
            {
                if (e.Browser.MainFrame.Url.Contains("login.taobao.com/member/login.jhtml"))
                {
                    // The name is escaped with JavaScriptStringEncode so quotes in it cannot end
                    // the single-quoted script literal.
                    e.Browser.MainFrame.ExecuteJavaScriptAsync("document.getElementById('TPL_username_1').value='" + HttpUtility.JavaScriptStringEncode(uname) + "'", "about:blank", 1);
                }
            }
            // Reaching the buy page releases AutoRemake's first wait and saves the current cookie
            // string.
            if (e.Browser.MainFrame.Url.Contains("buy.taobao.com"))
            {
                Buyurl = true;
                Helper.SaveValue("logincookie", ltcook);
            }
            if (e.Browser.MainFrame.Url.Contains("member1.taobao.com/member/fresh/deliver_address.htm"))
            {
                Helper.SaveValue("logincookie", ltcook);
            }
            // Any of the three product-page forms (mobile detail, Taobao item, Tmall item)
            // releases Get_xiadan.
            if ((e.Browser.MainFrame.Url.Contains("h5.m.taobao.com/awp/core/detail.htm") || e.Browser.MainFrame.Url.Contains("item.taobao.com/item.htm")|| e.Browser.MainFrame.Url.Contains("detail.tmall.com/item.htm")))
             {
                goodurl = true;
            }
            // Needs both the result page path and statusCode=SUCCESS, so a failed payment result
            // does not release Pay's inner wait.
            if (e.Browser.MainFrame.Url.Contains("alipay.com/standard/result/payResult.htm") && e.Browser.MainFrame.Url.Contains("statusCode=SUCCESS"))
            {
                zhifuflag = true;
            }
            // Either cashier page releases Pay's outer wait.
            if (e.Browser.MainFrame.Url.Contains("maliprod.alipay.com/w/trade_pay.do?") || e.Browser.MainFrame.Url.Contains("alipay.com/standard/lightpay/lightPayCashier.htm"))
            {
                fukuanflag = true;
            }
            // Pay waits on remakeflag after loading the memo page, and waits on remakesub for the
            // bought-items list after submitting the memo.
            if (e.Browser.MainFrame.Url.Contains("trade.taobao.com/trade/memo/update_buy_memo.htm"))
            {
                remakeflag = true;
            }
            if (e.Browser.MainFrame.Url.Contains("buyertrade.taobao.com/trade/itemlist/list_bought_items.htm"))
            {
                remakesub = true;
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Blocks until the page source is returned, and extracts the nickname only when the
            // marker text is present.
            string skulist = webBrowser1.GetMainFrame().GetSourceAsync().Result;
            if (skulist.Contains("南郭老先生"))
            {
                string yanqian = "class=\"site-nav-login-info-nick \">";
                string yanhoud = "</a>";
                string username = TianMaoTaoBao_WholePage.common.Helper.GetZhongjianStr(skulist, yanqian, yanhoud, "", "", 1, 1);
            }
        }
        /// <summary>
        /// Used with Invoke so ShowNick runs on the UI thread.
        /// </summary>
        public delegate void AddLable(String name);
        public void ShowNick(String name)
        {
            // Pay recovers the account name by stripping this exact "淘宝：" prefix, so the two
            // formats must stay in step.
            lb_dltb.Text = "淘宝：" + name + "";
        }

        /// <summary>
        /// Runs once on a worker thread. goodurl is never cleared, so after the first product page
        /// this method reads the nickname and shop and seller ids, selects the variant when
        /// 自动选SKU is ticked, and may click buy.
        /// </summary>
        private void Get_xiadan() {
            // The check after this loop is always true once the loop exits.
            while (!goodurl)
            {
                BaseTools.wait(1);
            }
            if (goodurl)
            {
                //获取用户名
                string skulist = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                string yanqian = "class=\"site-nav-login-info-nick \">";
                string yanhoud = "</a>";
                // Takes the text between the nick anchor's opening markup and the next </a>; an
                // empty result leaves the label unchanged.
                string username = TianMaoTaoBao_WholePage.common.Helper.GetZhongjianStr(skulist, yanqian, yanhoud, "", "", 1, 1);
                if (username != "")
                {
                    AddLable add = new AddLable(ShowNick);
                    // Invoke is needed because this runs on a worker thread and the label belongs
                    // to the UI thread.
                    this.Invoke(add, new object[] { username });
                }
                
                //获取shopid 店铺id   sellerid 卖家id
                string gourl = webBrowser1.GetMainFrame().Url;
                // Tmall pages are read with shopId=…; and userid=…;. If a search finds nothing,
                // the [0] index on the result list throws, and the catch shows a message. Ids
                // found before the failure are kept, and the method goes on.
                if (gourl.Contains("detail.tmall.com/item.htm"))
                {
                    try
                    {
                        string str = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                        string z_q1 = "shopId=";
                        string z_h1 = ";";
                        shopid = BaseTools.str_FindStr(str, z_q1, z_h1, 1, false, false, false, "", "", "", "")[0];
                        z_q1 = "userid=";
                        z_h1 = ";";
                        sellerid = BaseTools.str_FindStr(str, z_q1, z_h1, 1, false, false, false, "", "", "", "")[0];
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("获取异常");
                    }
                }
                else {
                    try
                    {
                        string str = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                        string z_q1 = "shopId=";
                        string z_h1 = ";";
                        shopid = BaseTools.str_FindStr(str, z_q1, z_h1, 1, false, false, false, "", "", "", "")[0];
                        try
                        {
                            // First tries ?userId= up to &; if that fails, the inner catch retries
                            // with userId= up to "}.
                            z_q1 = "?userId=";
                            z_h1 = "&";
                            sellerid = BaseTools.str_FindStr(str, z_q1, z_h1, 1, false, false, false, "", "", "", "")[0];
                        }
                        catch (Exception)
                        {
                            z_q1 = "userId=";
                            z_h1 = "\"}";
                            sellerid = BaseTools.str_FindStr(str, z_q1, z_h1, 1, false, false, false, "", "", "", "")[0];
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("获取异常");
                    }
                }
                
                string itemUrl = Program.caigouUrl;
                //获取颜色尺码信息
                string yanse = "";
                string chima = "";
                string sku1 = "";
                string specstr = lb_spec.Text;
                string itemid;
                string matched;
                // Only runs when 自动选SKU is ticked and there is a spec. "红色,XL" splits into colour
                // 红色 and size XL, and only the first two parts are used.
                if (checkBox3.Checked && !string.IsNullOrEmpty(specstr))
                {
                    if (specstr.Contains(','))
                    {
                        yanse = specstr.Split(',')[0];
                        chima = specstr.Split(',')[1];
                         // The result of a two-part match is not checked, so no message appears
                         // when nothing is matched.
                         matched = GetSkuID(itemUrl, yanse, chima,out itemid);
                    }
                    else
                    {
                        sku1 = specstr;
                        matched = GetSkuID(itemUrl, sku1, "", out itemid);
                        // "0" means no list item was clicked for the single spec value.
                        if (matched == "0")
                        {
                            MessageBox.Show("规格未匹配到，请手动选择！");
                        }
                    }

                }
                // Clicks the first J_LinkBuy element without waiting for the script to finish.
                if (ck_lijigoumai.Checked)
                {
                    string lijigoumai = "javascript:document.getElementsByClassName('J_LinkBuy')[0].click()";
                    webBrowser1.ExecuteScriptAsync(lijigoumai);
                }
            }
        }

        /// <summary>
        /// Waits for the buy page, then writes textBox1 into the memo field whose id follows the 选填
        /// placeholder. Nothing shown resets Buyurl, so the loop re-reads the source and rewrites
        /// the field on every pass.
        /// </summary>
        private void AutoRemake() {

            while (!Buyurl)
            {
                BaseTools.wait(1);
            }
            while (Buyurl)
            {
                string source = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                string yanqian = "placeholder=\"选填,请先和商家协商一致\"";
                string yanhoud = "maxlength";
                // The text between the placeholder and maxlength is expected to hold the id
                // attribute; the two Replace calls reduce id="abc" to abc.
                string id = common.Helper.GetZhongjianStr(source, yanqian, yanhoud, "", "", 1, 0);
                if(id != "")
                {
                    id = id.Replace("id=\"", "").Replace("\"", "");
                }
                
                string miaoshu = textBox1.Text;
                // Both the id and the memo are escaped so quotes cannot break the single-quoted
                // script.
                string js = "javascript:document.getElementById('" + HttpUtility.JavaScriptStringEncode(id) + "').value='" + HttpUtility.JavaScriptStringEncode(miaoshu) + "'";
                webBrowser1.ExecuteScriptAsync(js);

            }


        }

        /// <summary>
        /// Runs in two nested waits: the cashier page (fukuanflag), then a successful result
        /// (zhifuflag). It clears both flags itself once the order is recorded and the memo is
        /// submitted.
        /// </summary>
        private void Pay() {
            while (!fukuanflag)
            {
                BaseTools.wait(1);
            }
            while (fukuanflag)
            {
                //获取支付宝订单号，金额
                string alipayno = "";
                string fukuanjine = "";
                string url = webBrowser1.Address;
                string q_f = "";
                if (webBrowser1.Address.Contains("maliprod.alipay.com/w/trade_pay.do?") || webBrowser1.Address.Contains("alipay.com/standard/lightpay/lightPayCashier.htm"))
                {
                    // The order number may appear URL-encoded as OrderId%3D; otherwise orderId= is
                    // used. With ...?orderId=123&x=1 the value is 123.
                    if (url.Contains("OrderId%3D"))
                    {
                        q_f = "OrderId%3D";
                    }
                    else
                    {
                        q_f = "orderId=";
                    }

                    string h_f = "&";
                    alipayno = common.Helper.GetZhongjianStr(url, q_f, h_f, "", "", 1, 0);

                    string source = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                    string yanqian = "<em class=\"\">";
                    string yanhoud = "</em>";
                    // The amount is the text of the first <em class=""> on the cashier page, and
                    // it is later stored in the Price column.
                    fukuanjine = common.Helper.GetZhongjianStr(source, yanqian, yanhoud, "", "", 1, 0);
                }

                while (!zhifuflag)
                {
                    BaseTools.wait(1);
                }
                while (zhifuflag)
                {
                    //获取淘宝订单号，保存至数据库
                    string source = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                    // Until the page shows the payment-received text, the loop repeats and fetches
                    // the source again.
                    if (source.Contains("支付宝已收到您的付款"))
                    {
                        string huoid = Program.OrderNo;
                        string shopname = Program.ShopName;
                        string caigouname = lb_dltb.Text.Replace("淘宝：", "");

                        string q = "biz_order_id=";
                        string h = "&";
                        string biz_order_id = common.Helper.GetZhongjianStr(source, q, h, "", "", 1, 0);
                        // Every value is passed through SqlText before being placed in the quoted
                        // literals. The row is matched by Program.OrderNo.
                        string sql = " update Order_Info set BuyOrderNo='" + SqlText(biz_order_id) + "',Price='" + SqlText(fukuanjine) + "',PurchasingAccount='" + SqlText(caigouname) + "' where OrderNo='" + SqlText(huoid) + "'   ";

                        // The memo URL carries the bought order id and sellerid, passed as
                        // buyerId.
                        string remakeurl = "https://trade.taobao.com/trade/memo/update_buy_memo.htm?spm=a1z09.2.0.0.738f2e8dFprSp3&bizOrderId="+ biz_order_id + "&buyerId="+ sellerid + "&user_type=0&pageNum=1&auctionTitle=null&daetBegin=0&dateEnd=0&commentStatus=&sellerNick=&auctionStatus=&isArchive=false&logisticsService=&visibility=true";

                        SQLiteHelper.CUDData(sql, Order_Db);
                        // Both flags are cleared before loading the memo page, so a true value
                        // left from an earlier page cannot end the waits below early.
                        remakesub = false;
                        remakeflag = false;
                        webBrowser1.Load(remakeurl);
                        while (!remakeflag)
                        {
                            BaseTools.wait(1);
                        }
                        //填写备注
                        string beizhu = "#" + huoid + "#" + shopname + "#";
                        string remakejs = "javascript:document.getElementById('memo').value='" + HttpUtility.JavaScriptStringEncode(beizhu) + "'";
                        webBrowser1.ExecuteScriptAsync(remakejs);
                        // The short waits between scripts give the page time to apply each step
                        // before the next one runs.
                        BaseTools.wait(1);
                        string subclink = "javascript:document.getElementById('flag1').checked=true";
                        webBrowser1.ExecuteScriptAsync(subclink);
                        BaseTools.wait(1);
                        string subform = "javascript:document.getElementById('form1').submit()";
                        webBrowser1.ExecuteScriptAsync(subform);
                        // Waits for the bought-items list that FrameLoadEnd reports after the memo
                        // form is submitted.
                        while (!remakesub)
                        {
                            BaseTools.wait(1);
                        }
                        BaseTools.wait(2);
                        // checkBox1 is ticked by default in the designer.
                        if(checkBox1.Checked==true)
                        {
                            Helper.KillProcess("CaiGou");
                        }
                        // The order is done, so both waits end here.
                        zhifuflag = false;
                        fukuanflag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clicks the page's variant list items whose label equals yanse or chima, and returns "0"
        /// when nothing was clicked or "1" when something was. With two values and exactly one
        /// click, it runs a second pass with the values cut at the first space and returns "".
        /// itemid is the text after "id=" in itemUrl: ...htm?id=123 gives 123, and -1 when nothing
        /// is found.
        /// </summary>
        private string GetSkuID(string itemUrl, string yanse, string chima,out string itemid)

        {
            string sku = "";
         
            string str = webBrowser1.GetMainFrame().GetSourceAsync().Result;
            // Fragments from <li data-value= up to </li> in the page source supply each item's
            // label and data-value.
            List<string> skulist = BaseTools.str_FindStr(str, "<li data-value=", "</li>", 0, true, false, false, "", "", "", "");
            // The live count of li elements is read once here and reused by every DOM scan below.
            Task<JavascriptResponse> jsval = webBrowser1.EvaluateScriptAsync("document.getElementsByTagName('li').length", null);
            string jslen = "";
            jsval.Wait();
            string idqian, idhou;
            idqian = Helper.GetZhongjianStr((itemUrl + "&"), "id=", "&", "", "", 1, 1);
            if (String.IsNullOrEmpty(idqian))
            {
                itemid = "-1";
            }
            else
            {
               itemid = idqian;
            }
            // If the count comes back null, jslen stays empty and no DOM scan or click happens.
            if (jsval.Result.Result != null)
            {
                jslen = jsval.Result.Result.ToString();
            }
            jsval.Dispose();
            string leixing = "";
            int flag = 0;
            if (skulist.Count > 0)

            {
                foreach (string sku1 in skulist)
                {
                    leixing = "";
                    string chanshu = Helper.GetZhongjianStr(sku1, "<span>", "</span>", "", "", 1, 1);
                    // The label inside <span> must equal the value exactly; for a fragment that
                    // matches, its first quoted value is the data-value.
                    if (chanshu == yanse || chanshu == chima)
                    {
                        string dataValue = Helper.GetZhongjianStr(sku1, "\"", "\"", "", "", 1, 1);
                        if (jslen != "")
                        {
                            // Each scan walks every li on the page by index and evaluates two
                            // scripts per element, waiting for each result.
                            for (int i = 0; i < Convert.ToInt32(jslen); i++)
                            {
                                leixing = "";
                                Task<JavascriptResponse> js = webBrowser1.EvaluateScriptAsync("document.getElementsByTagName('li')[" + i + "].getAttribute('data-value')", null);
                                js.Wait();
                                Task<JavascriptResponse> js1 = webBrowser1.EvaluateScriptAsync("document.getElementsByTagName('li')[" + i + "].getAttribute('class')", null);
                                js1.Wait();
                                if (js1.Result.Result != null)
                                {
                                    leixing = js1.Result.Result.ToString();
                                }
                                if (js.Result.Result != null)
                                {
                                    if (dataValue == js.Result.Result.ToString())
                                    {
                                        // The class is compared as a whole string, so only an
                                        // element whose class is exactly tb-selected counts as
                                        // already selected.
                                        if (leixing != "tb-selected")
                                        {
                                            // flag counts the clicks across all fragments; the
                                            // click itself is not awaited.
                                            flag++;
                                            webBrowser1.EvaluateScriptAsync("document.getElementsByTagName('li')[" + i + "].click()", null);

                                        }
                                    }
                                }
                                js.Dispose();
                                js1.Dispose();
                            }
                        }

                    }
                }
            }
            // Two values: 0 clicks gives "0", 1 click triggers the retry below, and 2 or more
            // gives "1".
            if (yanse != "" && chima != "")
            {
                if (flag == 0)
                {
                    sku = "0";
                }
                else if (flag == 1)
                {
                    // Retry pass. The counter restarts, and sku stays "" whatever this pass
                    // clicks.
                    leixing = "";
                    flag = 0;
                    if (skulist.Count > 0)
                    {
                        foreach (string sku1 in skulist)
                        {
                            leixing = "";
                            string chanshu = Helper.GetZhongjianStr(sku1, "<span>", "</span>", "", "", 1, 1);
                            // Keeps only the text before the first space, so "红色 加绒" is compared
                            // as "红色".
                            if (yanse.Contains(" "))
                            {
                                yanse = yanse.Split(' ')[0];
                            }
                            if (chima.Contains(" "))
                            {
                                chima = chima.Split(' ')[0];
                            }
                            if (chanshu == yanse || chanshu == chima)
                            {
                                string dataValue = Helper.GetZhongjianStr(sku1, "\"", "\"", "", "", 1, 1);
                                if (jslen != "")
                                {
                                    for (int i = 0; i < Convert.ToInt32(jslen); i++)
                                    {
                                        leixing = "";
                                        Task<JavascriptResponse> js = webBrowser1.EvaluateScriptAsync("document.getElementsByTagName('li')[" + i + "].getAttribute('data-value')", null);
                                        js.Wait();
                                        Task<JavascriptResponse> js1 = webBrowser1.EvaluateScriptAsync("document.getElementsByTagName('li')[" + i + "].getAttribute('class')", null);
                                        js1.Wait();
                                        if (js1.Result.Result != null)
                                        {
                                            leixing = js1.Result.Result.ToString();
                                        }
                                        if (js.Result.Result != null)
                                        {
                                            if (dataValue == js.Result.Result.ToString())
                                            {
                                                if (leixing != "tb-selected")
                                                {
                                                    flag++;
                                                    webBrowser1.EvaluateScriptAsync("document.getElementsByTagName('li')[" + i + "].click()", null);

                                                }
                                            }
                                        }
                                        js.Dispose();
                                        js1.Dispose();
                                    }
                                }

                            }
                        }

                    }
                }
                else
                {
                    sku = "1";
                }
            }
            else {
                // A single value gives "0" when nothing was clicked and "1" otherwise.
                if (flag == 0)
                {
                    sku = "0";
                }
                else {
                    sku = "1";
                }
            }
            return sku;
        }
        /// <summary>
        /// 后退
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_houtui_Click(object sender, EventArgs e)
        {
            webBrowser1.Back();
        }
        /// <summary>
        /// 前进
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Qianjin_Click(object sender, EventArgs e)
        {
            webBrowser1.Forward();
        }
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Refresh reloads the main frame's current URL rather than calling a browser reload.
            string url = webBrowser1.GetMainFrame().Url;
            webBrowser1.Load(url);
            BaseTools.wait(1);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping and disposing the timer makes this tick run only once, so only one
            // AutoRemake worker is started.
            timer1.Stop();
            timer1.Dispose();
            trd = new Thread(new ThreadStart(() => AutoRemake()));
            trd.IsBackground = true;
            trd.Start();
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // The same one-shot pattern starts the single Pay worker.
            timer2.Stop();
            timer2.Dispose();
            trd = new Thread(new ThreadStart(() => Pay()));
            trd.IsBackground = true;
            trd.Start();
        }

        private void PurchaseForm_FormClosed(object sender, FormClosedEventArgs e)
        {
             // Runs on every close, whatever checkBox1 says.
             Helper.KillProcess("CaiGou");
        }

        #region 界面



        Label label1;
        TextBox txt_wangzhi;

        Button btn_Qianjin;
        Button btn_houtui;
        /// <summary>
        /// 刷新
        /// </summary>
        Button button1;
        /// <summary>
        /// 停止
        /// </summary>
        Button button2;
        GroupBox groupBox2;
        private Panel panel1;



        private Button button3;

        /// <summary>
        /// Container for the two timers, so they are disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CheckBox checkBox1;
        private CheckBox ck_lijigoumai;
        private CheckBox checkBox3;

        private Label lb_price;
        private Label lb_num;
        private Label lb_spec;
        private Label label6;
        private Label label5;
        private Label label4;
        private PictureBox pictureBox1;


        private Label lb_dltb;
        private Label lb_dlpdd;

        /// <summary>
        /// Intervals are set in PurchaseForm_Load; the designer wires only the Tick handlers.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;

        private TextBox textBox2;
        private TextBox textBox1;
        private Label label2;
        private Label lb_mobile;
        private Label lb_shouhuoren;
        private Label label7;
        private Label label3;

        private Label label8;
        private Label label9;

        /// <summary>
        /// Disposes components, which include the timers, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets control defaults the workers depend on: 采购完成后关闭窗口 and 自动选SKU start ticked, and
        /// 自动点击购买 starts unticked. button3 and lb_dlpdd are hidden, and panel1 is the host the
        /// browser is docked into.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_Qianjin = new System.Windows.Forms.Button();
            this.btn_houtui = new System.Windows.Forms.Button();
            this.txt_wangzhi = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lb_mobile = new System.Windows.Forms.Label();
            this.lb_shouhuoren = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_price = new System.Windows.Forms.Label();
            this.lb_num = new System.Windows.Forms.Label();
            this.lb_spec = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ck_lijigoumai = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.lb_dltb = new System.Windows.Forms.Label();
            this.lb_dlpdd = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Qianjin
            // 
            this.btn_Qianjin.Location = new System.Drawing.Point(198, 12);
            this.btn_Qianjin.Name = "btn_Qianjin";
            this.btn_Qianjin.Size = new System.Drawing.Size(49, 24);
            this.btn_Qianjin.TabIndex = 21;
            this.btn_Qianjin.Text = "前进";
            this.btn_Qianjin.UseVisualStyleBackColor = true;
            this.btn_Qianjin.Click += new System.EventHandler(this.btn_Qianjin_Click);
            // 
            // btn_houtui
            // 
            this.btn_houtui.Location = new System.Drawing.Point(143, 12);
            this.btn_houtui.Name = "btn_houtui";
            this.btn_houtui.Size = new System.Drawing.Size(49, 24);
            this.btn_houtui.TabIndex = 20;
            this.btn_houtui.Text = "后退";
            this.btn_houtui.UseVisualStyleBackColor = true;
            this.btn_houtui.Click += new System.EventHandler(this.btn_houtui_Click);
            // 
            // txt_wangzhi
            // 
            this.txt_wangzhi.Location = new System.Drawing.Point(253, 15);
            this.txt_wangzhi.Name = "txt_wangzhi";
            this.txt_wangzhi.Size = new System.Drawing.Size(426, 21);
            this.txt_wangzhi.TabIndex = 22;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(685, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(49, 24);
            this.button1.TabIndex = 87;
            this.button1.Text = "刷新";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(740, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(49, 24);
            this.button2.TabIndex = 88;
            this.button2.Text = "停止";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lb_mobile);
            this.groupBox2.Controls.Add(this.lb_shouhuoren);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lb_price);
            this.groupBox2.Controls.Add(this.lb_num);
            this.groupBox2.Controls.Add(this.lb_spec);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Location = new System.Drawing.Point(1292, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(211, 462);
            this.groupBox2.TabIndex = 90;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "核对订单信息";
            // 
            // lb_mobile
            // 
            this.lb_mobile.AutoSize = true;
            this.lb_mobile.ForeColor = System.Drawing.Color.Red;
            this.lb_mobile.Location = new System.Drawing.Point(65, 283);
            this.lb_mobile.Name = "lb_mobile";
            this.lb_mobile.Size = new System.Drawing.Size(41, 12);
            this.lb_mobile.TabIndex = 93;
            this.lb_mobile.Text = "label8";
            // 
            // lb_shouhuoren
            // 
            this.lb_shouhuoren.AutoSize = true;
            this.lb_shouhuoren.ForeColor = System.Drawing.Color.Red;
            this.lb_shouhuoren.Location = new System.Drawing.Point(65, 257);
            this.lb_shouhuoren.Name = "lb_shouhuoren";
            this.lb_shouhuoren.Size = new System.Drawing.Size(41, 12);
            this.lb_shouhuoren.TabIndex = 92;
            this.lb_shouhuoren.Text = "label8";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 283);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 91;
            this.label7.Text = "电  话：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 257);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 90;
            this.label3.Text = "收货人：";
            // 
            // textBox1
            // 
            this.textBox1.AllowDrop = true;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(65, 375);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(127, 51);
            this.textBox1.TabIndex = 89;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 375);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 88;
            this.label2.Text = "备  注：";
            // 
            // textBox2
            // 
            this.textBox2.AllowDrop = true;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(65, 310);
            this.textBox2.Margin = new System.Windows.Forms.Padding(2);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(127, 49);
            this.textBox2.TabIndex = 87;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 310);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "地  址：";
            // 
            // lb_price
            // 
            this.lb_price.AutoSize = true;
            this.lb_price.ForeColor = System.Drawing.Color.Red;
            this.lb_price.Location = new System.Drawing.Point(65, 231);
            this.lb_price.Name = "lb_price";
            this.lb_price.Size = new System.Drawing.Size(41, 12);
            this.lb_price.TabIndex = 6;
            this.lb_price.Text = "lbbel8";
            // 
            // lb_num
            // 
            this.lb_num.AutoSize = true;
            this.lb_num.ForeColor = System.Drawing.Color.Red;
            this.lb_num.Location = new System.Drawing.Point(65, 204);
            this.lb_num.Name = "lb_num";
            this.lb_num.Size = new System.Drawing.Size(41, 12);
            this.lb_num.TabIndex = 5;
            this.lb_num.Text = "lbbel8";
            // 
            // lb_spec
            // 
            this.lb_spec.AutoSize = true;
            this.lb_spec.ForeColor = System.Drawing.Color.Red;
            this.lb_spec.Location = new System.Drawing.Point(65, 178);
            this.lb_spec.Name = "lb_spec";
            this.lb_spec.Size = new System.Drawing.Size(41, 12);
            this.lb_spec.TabIndex = 4;
            this.lb_spec.Text = "lbbel8";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 231);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "实付款：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 204);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "数  量：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 178);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "规  格：";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Location = new System.Drawing.Point(32, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 150);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(12, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1261, 725);
            this.panel1.TabIndex = 91;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(1309, 539);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 92;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(934, 17);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(132, 16);
            this.checkBox1.TabIndex = 93;
            this.checkBox1.Text = "采购完成后关闭窗口";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // ck_lijigoumai
            // 
            this.ck_lijigoumai.AutoSize = true;
            this.ck_lijigoumai.Location = new System.Drawing.Point(1080, 17);
            this.ck_lijigoumai.Name = "ck_lijigoumai";
            this.ck_lijigoumai.Size = new System.Drawing.Size(96, 16);
            this.ck_lijigoumai.TabIndex = 94;
            this.ck_lijigoumai.Text = "自动点击购买";
            this.ck_lijigoumai.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Location = new System.Drawing.Point(1191, 17);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(78, 16);
            this.checkBox3.TabIndex = 95;
            this.checkBox3.Text = "自动选SKU";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // lb_dltb
            // 
            this.lb_dltb.AutoSize = true;
            this.lb_dltb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_dltb.Location = new System.Drawing.Point(798, 18);
            this.lb_dltb.Name = "lb_dltb";
            this.lb_dltb.Size = new System.Drawing.Size(53, 12);
            this.lb_dltb.TabIndex = 96;
            this.lb_dltb.Text = "登录淘宝";
            // 
            // lb_dlpdd
            // 
            this.lb_dlpdd.AutoSize = true;
            this.lb_dlpdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_dlpdd.Location = new System.Drawing.Point(1319, 505);
            this.lb_dlpdd.Name = "lb_dlpdd";
            this.lb_dlpdd.Size = new System.Drawing.Size(65, 12);
            this.lb_dlpdd.TabIndex = 97;
            this.lb_dlpdd.Text = "登录拼多多";
            this.lb_dlpdd.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label8.Location = new System.Drawing.Point(13, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 98;
            this.label8.Text = "登录淘宝";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label9.Location = new System.Drawing.Point(72, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 99;
            this.label9.Text = "登录拼多多";
            // 
            // PurchaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1515, 800);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lb_dlpdd);
            this.Controls.Add(this.lb_dltb);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.ck_lijigoumai);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txt_wangzhi);
            this.Controls.Add(this.btn_Qianjin);
            this.Controls.Add(this.btn_houtui);
            this.Name = "PurchaseForm";
            this.Text = "PurchaseForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PurchaseForm_FormClosed);
            this.Load += new System.EventHandler(this.PurchaseForm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
