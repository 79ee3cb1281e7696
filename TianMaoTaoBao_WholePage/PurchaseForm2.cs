/*
 * Drives an embedded Chromium browser through buying one or more orders on the mobile shopping
 * site, filling in details from local SQLite tables. Load pairs the program's URL and order lists,
 * binds the first order into the side panel, initializes CefSharp and loads the first URL.
 * WebBrowser1_FrameLoadEnd reads the browser cookies and raises flags according to which page
 * loaded. Three background threads started by BindPage poll those flags: Get_xiadan picks the SKU
 * and adds the receiver address through the site's API, AutoRemake clicks a payment option, and
 * Pay records the purchase, deletes the temporary address, posts a shop remark and moves on to the
 * next link.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage.common;

namespace TianMaoTaoBao_WholePage
{
    public partial class PurchaseForm2 : System.Windows.Forms.Form
    {
        #region
        /// <summary>
        /// Delegate types passed to Invoke, so that worker threads can run AddTxt, ShowLoginPanel
        /// and BindPage on the UI thread.
        /// </summary>
        public delegate void AddLable();
        public delegate void AddTxtLog(string name);
        public delegate void Bind();
        /// <summary>
        /// Static, so it is shared by every instance of the form. It maps each cookie name to the
        /// last value that visitor_SendCookie received for it.
        /// </summary>
        public static Dictionary<string, string> MyCookies = new Dictionary<string, string>(); //cookie对象
        public ChromiumWebBrowser webBrowser1;
        /// <summary>
        /// The three database paths are built from the current working directory, not the
        /// executable's folder, so starting the program from another directory points them
        /// elsewhere.
        /// </summary>
        private string Dpshop_Db = System.IO.Directory.GetCurrentDirectory() + @"\Dp.sqlite";
        private string Order_Db = System.IO.Directory.GetCurrentDirectory() + @"\Order.sqlite";
        private string Purchase_Db = System.IO.Directory.GetCurrentDirectory() + @"\Purchase.sqlite";
        /// <summary>
        /// Set by AutoSettingAddress when the province lookup gets an empty response. Pay then
        /// skips deleting the temporary address.
        /// </summary>
        private bool IsShiXiao = false;//token是否失效

        /// <summary>
        /// Rebuilt on each cookie visit as "name=value; " pairs, and saved under "logincookie" when
        /// the checkout or address page loads.
        /// </summary>
        private string ltcook = "";//CHROME登录获取的cookie
        public string uname = "";   //用户名
        public string buy_id = "";//采购账户ID
        public string token = "";
        private string shopid = "";//店铺ID
        private string sellerid = "";//淘宝卖家ID
        /// <summary>
        /// Id of the address created by AutoSettingAddress. Pay deletes that address when this is
        /// not empty.
        /// </summary>
        public string address_id = "";//收货地址ID
        /// <summary>
        /// Set by WebBrowser1_FrameLoadEnd when a goods page loads. Get_xiadan waits on it, and Pay
        /// clears it before loading the next link.
        /// </summary>
        private bool goodurl = false;
        /// <summary>
        /// Set when the checkout page loads. AutoRemake waits on it, and Pay clears it before
        /// loading the next link.
        /// </summary>
        private bool Buyurl = false;
        private bool zhifuflag = false;
        private bool fukuanflag = false;
        private bool remakeflag = false;
        private bool remakesub = false;
        private bool Loginflag = false;
        /// <summary>
        /// Set when a page whose URL contains "/group" loads. Pay waits on it and loops while it
        /// stays true.
        /// </summary>
        private bool kaituan = false;
        /// <summary>
        /// Login code of the default purchase account. BindPage reads it, and Pay writes it into
        /// PurchasingAccount.
        /// </summary>
        public string caigouzh = "";//采购账户
        /// <summary>
        /// Order number that is bound and being bought now. Pay replaces it with the next link's
        /// order before it calls BindPage again.
        /// </summary>
        public string OrderIds = "";
        /// <summary>
        /// Each BindPage call starts three threads and stores them here in turn, so this ends up
        /// referring to the last one, the Pay thread.
        /// </summary>
        private Thread trd;
        /// <summary>
        /// Each entry has the form "url,orderNo", one per pending order. Pay removes finished
        /// entries and loads the first one left.
        /// </summary>
        public List<string> link_list = new List<string>();
        #endregion

        public PurchaseForm2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, a'b becomes a''b.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void PurchaseForm2_Load(object sender, EventArgs e)
        {
            AddTxtLog addxt = new AddTxtLog(AddTxt);
            this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "正在准备采购链接" + "\r\n");
            string url = "";
            // The batch path needs a comma in both lists. They are split in parallel, so the j-th
            // URL pairs with the j-th order number. Example: "u1,u2" and "o1,o2" give the entries
            // "u1,o1" and "u2,o2", and u1 with order o1 is loaded first. With a single value,
            // link_list stays empty and Pay treats the order as the last one.
            if (Program.caigouUrl.Contains(",") && Program.OrderNo.Contains(","))
            {
                string[] url_res = Program.caigouUrl.Split(',');
                string[] order_res = Program.OrderNo.Split(',');
                for (int j = 0; j < url_res.Length; j++)
                {
                    link_list.Add(url_res[j] + "," + order_res[j]);
                }
                txt_wangzhi.Text = url_res[0];
                url = url_res[0];
                OrderIds = order_res[0];
            }
            else
            {
                url = Program.caigouUrl;
                txt_wangzhi.Text = url;
                OrderIds = Program.OrderNo;
            }
            // BindPage reads OrderIds, so it has to run after OrderIds is set above.
            BindPage();
            //缓存
            string cache = System.IO.Directory.GetCurrentDirectory() + "\\Cache\\" + "Pdd";
            // This folder becomes CefSettings.CachePath, so the cache and the cookies that
            // CefSharp persists survive between runs.
            if (!System.IO.Directory.Exists(cache))
            {
                System.IO.Directory.CreateDirectory(cache);
            }
            CefSettings settings = new CefSettings();
            //存储cookie位置
            settings.PersistSessionCookies = true;//保持cookie缓存
            settings.Locale = "zh-CN";
            settings.CachePath = cache;
            settings.AcceptLanguageList = "zh-CN,zh;q=0.8";
            settings.PersistSessionCookies = true;
            settings.UserAgent = "Mozilla/5.0(Windows NT 6.1; WOW64) AppleWebKit/537.36(KHTML, like Gecko) Chrome/70.0.3538.102 Safari/537.36";
            // Global CefSharp setup with the settings above. It runs before the ChromiumWebBrowser
            // is created below.
            Cef.Initialize(settings);
            Cef.EnableHighDPISupport();

            //加载URL
            webBrowser1 = new ChromiumWebBrowser(url, null);
            // Added after panel2, so it sits below panel2 in z-order, and ShowLoginPanel's hint
            // shows on top of the page.
            this.panel1.Controls.Add(webBrowser1);
            //开启跨域访问
            BrowserSettings defaultBrowserSettings = new BrowserSettings();
            //允许跨域运行
            defaultBrowserSettings.FileAccessFromFileUrls = CefState.Enabled;
            defaultBrowserSettings.UniversalAccessFromFileUrls = CefState.Enabled;
            defaultBrowserSettings.WebSecurity = CefState.Enabled;
            webBrowser1.BrowserSettings = defaultBrowserSettings;
            //在新窗口中打开链接
            webBrowser1.LifeSpanHandler = new common.OpenPageSelf();
            webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;

            // Attached after creation. From then on, every loaded frame goes through
            // WebBrowser1_FrameLoadEnd, which releases the worker threads.
            webBrowser1.AddressChanged += WebBrowser1_AddressChanged;
            webBrowser1.FrameLoadEnd += WebBrowser1_FrameLoadEnd;
        }

        private void BindPage()
        {
            AddTxtLog addxt = new AddTxtLog(AddTxt);
            this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "正在准备采购信息" + "\r\n");
            // With no matching row, the panel keeps its designer placeholder texts and empty
            // picture.
            System.Data.DataTable dt = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + SqlText(OrderIds) + "' ", Order_Db);
            if (dt.Rows.Count > 0)
            {
                string shopPic = dt.Rows[0]["Thumb_url"].ToString();
                // The thumbnail is downloaded synchronously on the thread running BindPage, which
                // is the UI thread both from Load and from Pay's Invoke.
                using (WebResponse response = WebRequest.Create(shopPic).GetResponse())
                using (Image image = Image.FromStream(response.GetResponseStream()))
                {
                    // Copying into a new Bitmap lets the response stream and the decoded image be
                    // disposed. An image from Image.FromStream needs its stream kept open for as
                    // long as it is used.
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

            // Selects the default purchase account for platform type '1'. AutoSettingAddress reads
            // the same row for its token.
            System.Data.DataTable dr = SQLiteHelper.QueryData("select * from Purchase_Info where IsDefault='1' and PurchasePlatformType='1' ", Purchase_Db);
            if (dr.Rows.Count > 0)
            {
                caigouzh = dr.Rows[0]["PurchaseLoginCode"].ToString();
                lb_dltb.Text = "拼多多：" + caigouzh;
            }
            //采购匹配SKU网址
            trd = new Thread(() => Get_xiadan());
            trd.IsBackground = true;
            trd.Start();
            //采购设置备注和地址  点击购买页面地址
            trd = new Thread(() => AutoRemake());
            trd.IsBackground = true;
            trd.Start();
            //点击开团购买
            trd = new Thread(() => Pay());
            trd.IsBackground = true;
            trd.Start();
        }

        /// <summary>
        /// Appends to the log box. Worker threads reach it through Invoke with an AddTxtLog
        /// delegate.
        /// </summary>
        private void AddTxt(string value)
        {
            this.txt_caigoulog.AppendText(value);
        }


        private void WebBrowser1_AddressChanged(object sender, AddressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Called once per cookie. A later cookie with the same name overwrites the earlier value
        /// in MyCookies. ltcook holds the visit's cookies, so a name set for several domains can
        /// appear more than once in it.
        /// </summary>
        void visitor_SendCookie(CefSharp.Cookie obj)
        {
            System.Net.Cookie c = new System.Net.Cookie(obj.Name, obj.Value);
            ltcook = ltcook + obj.Name + "=" + obj.Value + "; ";
            // The cookie keeps the browser's domain, so the shared container can associate it with
            // that site.
            c.Domain = obj.Domain;
            //存储cookie
            if (MyCookies.ContainsKey(obj.Name))
            {
                MyCookies[obj.Name] = obj.Value; //重复的cookie进行
            }
            else
            {
                MyCookies.Add(obj.Name, obj.Value);
            }
            BaseToolsCls.container.Add(c);  //为了使用Header里面的Cookie
        }

        /// <summary>
        /// CefSharp cookie visitor that hands each visited cookie to whatever is subscribed to
        /// SendCookie.
        /// </summary>
        public class CookieVisitor : CefSharp.ICookieVisitor
        {
            public event Action<CefSharp.Cookie> SendCookie;
            public void Dispose()
            {
            }

            public bool Visit(CefSharp.Cookie cookie, int count, int total, ref bool deleteCookie)
            {
                // Leaves the cookie in the browser store. Returning true tells CefSharp to go on
                // to the next cookie.
                deleteCookie = false;
                if (SendCookie != null)
                {
                    SendCookie(cookie);
                }
                return true;
            }
        }

        /// <summary>
        /// Runs on a CefSharp thread after any frame loads. It only sets flags, and the worker
        /// threads poll those flags. Flags are never cleared here; only Pay clears goodurl, Buyurl
        /// and kaituan.
        /// </summary>
        private void WebBrowser1_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            //得到cookie
            CookieVisitor visitor = new CookieVisitor();
            // Each visit builds ltcook anew from its first cookie.
            bool first = true;
            // Handlers fire in the order they were added, so this one empties ltcook before
            // visitor_SendCookie appends the visit's first cookie.
            visitor.SendCookie += cookie => { if (first) { ltcook = ""; first = false; } };
            visitor.SendCookie += visitor_SendCookie;
            ICookieManager CookieManager = Cef.GetGlobalCookieManager();
            CookieManager.VisitAllCookies(visitor);
            if (!string.IsNullOrEmpty(uname))
            {
                if (e.Browser.MainFrame.Url.Contains("mobile.yangkeduo.com/login.html"))
                {

                }
            }
            //登录页面
            if (e.Browser.MainFrame.Url.Contains("mobile.yangkeduo.com/login.html"))
            {
                Loginflag = true;
                // Called through Invoke because this handler runs off the UI thread.
                AddLable li2 = new AddLable(ShowLoginPanel);
                this.Invoke(li2);
            }

            //拼多多地址管理
            if (e.Browser.MainFrame.Url.Contains("mobile.yangkeduo.com/order_checkout.html"))
            {
                Buyurl = true;//设置地址和备注
                // Saves the cookie string through Helper.SaveValue once the checkout page is
                // reached.
                TianMaoTaoBao_WholePage.common.Helper.SaveValue("logincookie", ltcook);
            }

            if (e.Browser.MainFrame.Url.Contains("member1.taobao.com/member/fresh/deliver_address.htm"))
            {
                TianMaoTaoBao_WholePage.common.Helper.SaveValue("logincookie", ltcook);
            }

            //商品详情
            if (e.Browser.MainFrame.Url.Contains("mobile.yangkeduo.com/goods.html") || e.Browser.MainFrame.Url.Contains("mobile.yangkeduo.com/goods2.html"))
            {
                // Both goods page variants release Get_xiadan.
                goodurl = true;
            }
            if (e.Browser.MainFrame.Url.Contains("alipay.com/standard/result/payResult.htm") && e.Browser.MainFrame.Url.Contains("statusCode=SUCCESS"))
            {
                zhifuflag = true;
            }
            //到订单详情和备注
            if (e.Browser.MainFrame.Url.Contains("mobile.yangkeduo.com/group"))
            {
                // Releases Pay, which then rereads the page source until one of its success texts
                // appears.
                kaituan = true;
            }

            if (e.Browser.MainFrame.Url.Contains("maliprod.alipay.com/w/trade_pay.do?") || e.Browser.MainFrame.Url.Contains("alipay.com/standard/lightpay/lightPayCashier.htm"))
            {
                fukuanflag = true;
            }
            //到地址和备注
            if (e.Browser.MainFrame.Url.Contains("trade.taobao.com/trade/memo/update_buy_memo.htm"))
            {
                remakeflag = true;
            }
            if (e.Browser.MainFrame.Url.Contains("buyertrade.taobao.com/trade/itemlist/list_bought_items.htm"))
            {
                remakesub = true;
            }
        }


        private void Get_xiadan()
        {
            try
            {
                // Checks once per BaseTools.wait(1) until a goods page has loaded.
                while (!goodurl)
                {
                    BaseTools.wait(1);
                }
                if (goodurl == true)
                {
                    AddTxtLog addxt = new AddTxtLog(AddTxt);
                    this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "正在匹配SKU信息" + "\r\n");
                 
                    // Clicks the first element with the group-buy button class to open the SKU
                    // selector. The source is read right after, with no wait for the click.
                    string slt = "javascript:document.getElementsByClassName('goods-group-btn-new')[0].click()";
                    webBrowser1.ExecuteScriptAsync(slt);
                    // .Result blocks this worker thread until the page source comes back.
                    string con = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                    //规格属性
                    string spec1 = lb_spec.Text;
                    //所有规格
                    List<string> SpecList = new List<string>();
                    List<string> SpecList2 = new List<string>();
                    string ss = "id=\"sku-selector-body\"";
                    string ss1 = "<div data-active=\"red\"";
                    // Continues only if 自动选SKU is ticked and the SKU selector block is present in
                    // the source.
                    List<string> result = BaseTools.str_FindStr(con, ss, ss1, 1, false, false, false, "", "", "", "");
                    //获取所有属性值
                    if (checkBox3.Checked && result.Count > 0)
                    {
                        ss = "class=\"sku-specs\">";
                        ss1 = "</div></div>";
                        List<string> result2 = BaseTools.str_FindStr(con, ss, ss1, 0, false, false, false, "", "", "", "");
                        if (result2.Count > 0)
                        {
                            // With one spec group, each sku-spec-value text is compared with the
                            // whole lb_spec text. An equal entry is clicked by its index among all
                            // elements of that class.
                            if (result2.Count == 1)
                            {
                                ss = "class=\"sku-spec-value\">";
                                ss1 = "</div>";
                                List<string> result3 = BaseTools.str_FindStr(result2[0], ss, ss1, 0, false, false, false, "", "", "", "");
                                for (int j = 0; j < result3.Count; j++)
                                {
                                    SpecList.Add(result3[j]);
                                }
                                if (SpecList.Count > 0)
                                {
                                    for (int f = 0; f < SpecList.Count; f++)
                                    {
                                        if (spec1 == SpecList[f])
                                        {
                                            String js = "javascript:document.getElementsByClassName('sku-spec-value')[" + f + "].click()";
                                            webBrowser1.ExecuteScriptAsync(js);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With two or more groups, the first group's values come from
                                // result2[0] and the second group's from result2[1], which gets
                                // "</div>" appended before it is searched.
                                ss = "class=\"sku-spec-value\">";
                                ss1 = "</div>";
                                List<string> result3 = BaseTools.str_FindStr(result2[0], ss, ss1, 0, false, false, false, "", "", "", "");
                                //规格名称
                                for (int j = 0; j < result3.Count; j++)
                                {
                                    SpecList.Add(result3[j]);
                                }
                                //规格值
                                ss = "class=\"sku-spec-value\">";
                                ss1 = "</div>";
                                List<string> result4 = BaseTools.str_FindStr(result2[1] + "</div>", ss, ss1, 0, false, false, false, "", "", "", "");
                                for (int k = 0; k < result4.Count; k++)
                                {
                                    SpecList2.Add(result4[k]);
                                }
                                // Two spec groups: lb_spec is expected as "first,second". Without
                                // a comma, only the first group is matched.
                                string[] s1 = spec1.Split(',');
                                //先查询规格名称
                                if (SpecList.Count > 0)
                                {
                                    for (int f = 0; f < SpecList.Count; f++)
                                    {
                                        if (s1[0] == SpecList[f])
                                        {
                                            String js = "javascript:document.getElementsByClassName('sku-spec-value')[" + f + "].click()";
                                            webBrowser1.ExecuteScriptAsync(js);
                                            break;
                                        }
                                    }
                                }
                                //再查询规格值
                                if (SpecList2.Count > 0 && s1.Length > 1)
                                {
                                    // The click index counts from the start of the first group.
                                    // With 3 values in the first group, a match at f = 1 makes
                                    // index 2 and total 5, so element 5 of class sku-spec-value is
                                    // clicked.
                                    int index = 0;
                                    for (int f = 0; f < SpecList2.Count; f++)
                                    {
                                        index = index + 1;
                                        if (s1[1] == SpecList2[f])
                                        {
                                            int count = SpecList.Count;
                                            int total = count + index;
                                            String js = "javascript:document.getElementsByClassName('sku-spec-value')[" + total + "].click()";
                                            webBrowser1.ExecuteScriptAsync(js);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Runs once the goods page is reached, whether or not a SKU was clicked.
                    AutoSettingAddress();
                }
            }
            catch (Exception)
            {
                // The IsHandleCreated check keeps the catch from calling Invoke on a form that has
                // no window handle, which would throw again.
                if (IsHandleCreated)
                {
                    this.Invoke(new AddTxtLog(AddTxt), System.DateTime.Now.ToString("HH:mm") + "匹配SKU信息失败，请手动选择规格和收货地址！" + "\r\n");
                }
            }
        }


        /// <summary>
        /// Adds the order's receiver as a new address through the API, then marks it default.
        /// address_id is kept so Pay can delete the address afterwards. A failure is logged, so the
        /// buyer sets the address by hand.
        /// </summary>
        private void AutoSettingAddress()
        {
            try
            {
                AddTxtLog addxt = new AddTxtLog(AddTxt);
                this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "正在自动设置收货地址" + "\r\n");
                // Same account row as in BindPage. The token read here is sent with every region
                // and address request below.
                System.Data.DataTable dr = SQLiteHelper.QueryData("select * from Purchase_Info where IsDefault='1' and PurchasePlatformType='1' ", Purchase_Db);
                if (dr.Rows.Count > 0)
                {
                    token = dr.Rows[0]["PddToken"].ToString();
                    System.Data.DataTable dt = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + SqlText(OrderIds) + "' ", Order_Db);
                    // Assumes the order row exists. With no row, this throws and the failure is
                    // logged.
                    string Address = dt.Rows[0]["ReceiverAddress"].ToString();
                    string people = dt.Rows[0]["ReceiverPeople"].ToString();
                    string tel = dt.Rows[0]["ReceiverPhone"].ToString();
                    // The address must be exactly four space-separated parts: province, city,
                    // district and detail. Any other count skips the address step and logs it.
                    string[] s = Address.Split(' ');
                    // For example, "A B C D" gives 4 parts. A detail part that itself contains a
                    // space gives 5 or more, and the step is skipped.
                    if (s.Length == 4)
                    {
                        // An empty province response returns the sentinel checked here. The else
                        // branch fetches the province list a second time to get the id.
                        if (GetProvinceCode(s[0]) == "token失效")
                        {
                            IsShiXiao = true;
                            this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "登录已失效，请去拼多多采购账号管理重新登录" + "\r\n");
                        }
                        else
                        {
                            // Each lookup uses the previous id as the parent: province id to city
                            // list, then city id to district list. A name not found gives an empty
                            // id.
                            string provice_id = GetProvinceCode(s[0]);
                            string city_id = GetCityCode(s[1], provice_id);
                            string dis_id = GetDistrictCode(s[2], city_id);
                            string dizhi = s[3];
                            string adress_url = "http://mobile.yangkeduo.com/proxy/api/api/origenes/address?pdduid=1234567890123";
                            // The texts are JSON-encoded, so a quote in the name or address stays
                            // inside its string. The region ids are inserted unquoted as numbers, so
                            // an empty id yields invalid JSON.
                            string pencstr = "{\"name\":" + Newtonsoft.Json.JsonConvert.ToString(people) + ",\"mobile\":" + Newtonsoft.Json.JsonConvert.ToString(tel) + ",\"province_id\":" + provice_id + ",\"city_id\":" + city_id + ",\"district_id\":" + dis_id + ",\"address\":" + Newtonsoft.Json.JsonConvert.ToString(dizhi) + ",\"is_default\":\"0\"}";
                            // Creates the address with the token. The address_id in the response
                            // is kept so that Pay can delete the address later.
                            string resAddress = common.HttpHelper.HttpPost35(adress_url, pencstr, "utf-8", token, "", "");
                            adrress_model mod = Newtonsoft.Json.JsonConvert.DeserializeObject<adrress_model>(resAddress);
                            address_id = mod.address_id;
                            //设置默认
                            adress_url = "http://mobile.yangkeduo.com/proxy/api/api/origenes/address_default/" + address_id + "?pdduid=1234567890123";
                            resAddress = common.HttpHelper.HttpPost35(adress_url, pencstr, "utf-8", token, "", "");
                        }
                    }
                    else
                    {
                        this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "自动设置收货地址失败，请手动设置！" + "\r\n");
                    }
                }
            }
            catch (Exception)
            {
                if (IsHandleCreated)
                {
                    this.Invoke(new AddTxtLog(AddTxt), System.DateTime.Now.ToString("HH:mm") + "自动设置收货地址失败，请手动设置！" + "\r\n");
                }
            }
        }

        private void AutoRemake()
        {
            // Waits for the checkout page.
            while (!Buyurl)
            {
                BaseTools.wait(1);
            }
            while (Buyurl == true)
            {
                //点击支付连接
                string str2 = "javascript:document.getElementsByClassName('oc-payment-item')[1].click()";
                // Clicks the second payment option (index 1) once. The return ends the method, so
                // the loop never runs a second pass.
                webBrowser1.ExecuteScriptAsync(str2);
                return;
            }

        }

        private void Pay()
        {
            // Waits until a page with "/group" in its URL has loaded.
            while (!kaituan)
            {
                BaseTools.wait(1);// 如果还没加载完就先等着，直到加载完才继续执行             
            }
            // Each pass logs and rereads the source. Until a success text is present, the loop
            // repeats with no wait between passes.
            while (kaituan == true)
            {
                AddTxtLog addxt = new AddTxtLog(AddTxt);
                this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "正在准备付款页面" + "\r\n");
                //已开团页面
                string content = webBrowser1.GetMainFrame().GetSourceAsync().Result;
                // Any one of three success texts counts as a finished purchase.
                if (content.Contains("</span>拼单成功</div>") || content.Contains("赶快邀请好友来拼单吧") || content.Contains("</span>插队拼单成功</div>"))
                {
                    //保存采购账户信息
                    string ss = "orderSn\":\"";
                    string ss1 = "\",\"payTime";
                    // The first orderSn and price found in the source are taken as the purchase
                    // number and purchase price; one that is not found is saved empty.
                    List<string> result = BaseTools.str_FindStr(content, ss, ss1, 0, false, false, false, "", "", "", "");
                    ss = "price\":\"";
                    ss1 = "\",\"duoPrice";
                    List<string> result2 = BaseTools.str_FindStr(content, ss, ss1, 0, false, false, false, "", "", "", "");
                    //采购单编号 采购价 采购账号 采购日期
                    string sql = " update Order_Info set BuyOrderNo='" + SqlText(result.FirstOrDefault()) + "',PurchasingPrice='" + SqlText(result2.FirstOrDefault()) + "',PurchasingAccount='" + SqlText(caigouzh) + "',PurchasingTime='" + Helper.GetTimeStamp(DateTime.Now) + "' where OrderNo='" + SqlText(OrderIds) + "'   ";
                    SQLiteHelper.CUDData(sql, Order_Db);
                    //删除临时收货地址
                    if (address_id != "" && IsShiXiao != true)
                    {
                        string url = "http://mobile.yangkeduo.com/proxy/api/api/origenes/address/delete/" + address_id + "?pdduid=1234567890123";
                        common.HttpHelper.HttpDELETE(url, "", "utf-8", token);
                    }
                    //添加拼多多备注
                    this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "付款完成" + "\r\n");
                    // The order's ShopName selects a Dp_Info row. That row's Cookie is sent as the
                    // seller session with the remark request, and the remark text is empty.
                    System.Data.DataTable dt = SQLiteHelper.QueryData("select * from Order_Info where OrderNo = '" + SqlText(OrderIds) + "' ", Order_Db);
                    string shopname = "";
                    if (dt.Rows.Count > 0)
                    {
                        shopname = dt.Rows[0]["ShopName"].ToString();
                    }
                    System.Data.DataTable dr = SQLiteHelper.QueryData("select * from Dp_Info where ShopName='" + SqlText(shopname) + "' ", Dpshop_Db);
                    if (dr.Rows.Count > 0)
                    {
                        string cook = dr.Rows[0]["Cookie"].ToString();
                        string remarkn = "";//备注 不需要走订单
                        string urlRemake = "https://mms.pinduoduo.com/mars/shop/addOrderNote";
                        // OrderIds is placed into the JSON as it is, between quotes.
                        string pencRemake = "{\"orderSn\":\"" + OrderIds + "\",\"remark\":\"" + remarkn + "\"}";
                        string Remakefrom = "https://mms.pinduoduo.com/orders/list";
                        string resRemake = common.HttpHelper.HttpPost88(urlRemake, pencRemake, "", cook, Remakefrom, "");
                        // Only a response containing "\"success\":true" is logged as success.
                        // Anything else asks for a manual remark.
                        if (resRemake.Contains("\"success\":true"))
                        {
                            this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "正在添加拼多多备注！" + "\r\n");
                        }
                        else
                        {
                            this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "添加拼多多备注失败，请手动添加！" + "\r\n");
                        }
                    }
                    BaseTools.wait(2);
                    if (link_list.Count > 0)
                    {
                        //先删除已完成的链接订单
                        for (int i = 0; i < link_list.Count; i++)
                        {
                            if (link_list[i].Split(',')[1] == OrderIds)
                            {
                                link_list.Remove(link_list[i]);
                            }
                        }
                        if (link_list.Count > 0)
                        {
                            this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "正在跳转下一单" + "\r\n");
                            // The flags are cleared before loading, so that the new Get_xiadan,
                            // AutoRemake and Pay threads started by BindPage wait for the next
                            // order's pages.
                            goodurl = false;
                            Buyurl = false;
                            kaituan = false;
                            // Loads the next URL, then sets OrderIds after a one-unit wait.
                            // BindPage then runs on the UI thread, rebinding the panel and
                            // starting three new threads. Because kaituan is now false, this loop
                            // ends.
                            webBrowser1.Load(link_list[0].Split(',')[0]);
                            BaseTools.wait(1);
                            OrderIds = link_list[0].Split(',')[1];
                            Bind bin = new Bind(BindPage);
                            this.Invoke(bin);
                        }
                    }
                    // Reached once no link is left: a single order, or the last of a list. The
                    // loop ends here.
                    if (link_list.Count == 0)
                    {
                        // Clearing kaituan ends the loop. The close option then also sets SendUrl
                        // to "1" in the INI file and calls KillProcess with "CaiGou".
                        kaituan = false;
                        if (checkBox1.Checked)
                        {
                            this.Invoke(addxt, System.DateTime.Now.ToString("HH:mm") + "采购结束" + "\r\n");
                            TianMaoTaoBao_WholePage.common.INIhelp.SetValue("SendUrl", "1");
                            TianMaoTaoBao_WholePage.common.Helper.KillProcess("CaiGou");
                        }
                    }
                }
            }
        }

        private void Login()
        {
            while (!Loginflag)
            {
                BaseTools.wait(1);
            }
            while (Loginflag == true)
            {
            }
        }

        /// <summary>
        /// Shows the hint panel above the browser. It must run on the UI thread, so
        /// WebBrowser1_FrameLoadEnd calls it through Invoke.
        /// </summary>
        public void ShowLoginPanel()
        {
            panel2.Visible = true;
        }

        /// <summary>
        /// Shape of the address API response. Only address_id is read.
        /// </summary>
        public class adrress_model
        {
            public string address_id
            {
                get;
                set;
            }
            public string default_id
            {
                get;
                set;
            }
            public int server_time
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Shape of the region list response. Each lookup compares region_name exactly with one
        /// part of the address and takes that region's region_id.
        /// </summary>
        public class PronviceModel
        {
            public int server_time { get; set; }
            public Region[] regions { get; set; }
            public int self_province_id { get; set; }
            public int self_city_id { get; set; }

            public class Region
            {
                public int region_id { get; set; }
                public int parent_id { get; set; }
                public string region_name { get; set; }
                public int region_type { get; set; }
            }
        }

        //后退
        private void btn_houtui_Click(object sender, EventArgs e)
        {
            webBrowser1.Back();
        }
        //前进
        private void btn_Qianjin_Click(object sender, EventArgs e)
        {
            webBrowser1.Forward();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Reloads the main frame's current URL.
            string url = webBrowser1.GetMainFrame().Url;
            webBrowser1.Load(url);
            BaseTools.wait(1);
        }

        /// <summary>
        /// 获取省份编码
        /// </summary>
        /// <param name="name">省份</param>
        /// <returns></returns>
        private string GetProvinceCode(string name)
        {
            // Asks for the regions under parent 1. An empty response returns "token失效". If no name
            // matches, the result is "". If several match, the last one wins.
            string province_id = "";
            string adress_url = "http://mobile.yangkeduo.com/proxy/api/api/galen/v2/regions/1?pdduid=1234567890123";
            string resAddress = common.HttpHelper.HttpGet35(adress_url, "", "utf-8", token);
            if (resAddress == "")
            {
                province_id = "token失效";
            }
            else
            {
                PronviceModel model = Newtonsoft.Json.JsonConvert.DeserializeObject<PronviceModel>(resAddress);

                for (int i = 0; i < model.regions.Length; i++)
                {
                    if (model.regions[i].region_name == name)
                    {
                        province_id = model.regions[i].region_id.ToString();
                    }
                }
            }
            
            return province_id;
        }
        /// <summary>
        /// 获取城市编码
        /// </summary>
        /// <param name="name"></param>
        /// <param name="province_id"></param>
        /// <returns></returns>
        private string GetCityCode(string name, string province_id)
        {
            //截取城市编码
            string adress_url = "http://mobile.yangkeduo.com/proxy/api/api/galen/v2/regions/" + province_id + "?pdduid=1234567890123";
            // No empty-response check here: an empty body deserializes to null, and model.regions
            // then throws, which AutoSettingAddress catches and logs.
            string resAddress = common.HttpHelper.HttpGet35(adress_url, "", "utf-8", token);
            PronviceModel model = Newtonsoft.Json.JsonConvert.DeserializeObject<PronviceModel>(resAddress);
            string city_id = "";
            for (int i = 0; i < model.regions.Length; i++)
            {
                if (model.regions[i].region_name == name)
                {
                    city_id = model.regions[i].region_id.ToString();
                }
            }
            return city_id;
        }

        /// <summary>
        /// 获取区级编码
        /// </summary>
        /// <param name="name"></param>
        /// <param name="city_id"></param>
        /// <returns></returns>
        private string GetDistrictCode(string name, string city_id)
        {
            //截取区级编码
            string adress_url = "http://mobile.yangkeduo.com/proxy/api/api/galen/v2/regions/" + city_id + "?pdduid=1234567890123";
            // Same as GetCityCode, one level down, with the city id as the parent.
            string resAddress = common.HttpHelper.HttpGet35(adress_url, "", "utf-8", token);
            PronviceModel model = Newtonsoft.Json.JsonConvert.DeserializeObject<PronviceModel>(resAddress);
            string dis_id = "";
            for (int i = 0; i < model.regions.Length; i++)
            {
                if (model.regions[i].region_name == name)
                {
                    dis_id = model.regions[i].region_id.ToString();
                }
            }
            return dis_id;
        }

        private void PurchaseForm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Calls KillProcess with "CaiGou", as Pay does when the last order is finished.
            TianMaoTaoBao_WholePage.common.Helper.KillProcess("CaiGou");
        }

        /// <summary>
        /// Starts PurchasingAccount.exe from the working directory with argument "1".
        /// </summary>
        private void label9_Click(object sender, EventArgs e)
        {
            //打开店铺信息录入页面
            StartProc(System.IO.Directory.GetCurrentDirectory() + "\\PurchasingAccount.exe", "1");
        }



        /// <summary>
        /// Same program with argument "2".
        /// </summary>
        private void label8_Click(object sender, EventArgs e)
        {
            //打开采购账户管理
            StartProc(System.IO.Directory.GetCurrentDirectory() + "\\PurchasingAccount.exe", "2");
        }

        /// <summary>
        /// Starts the given executable with the given arguments. If the file can't be started, the
        /// Win32Exception is ignored.
        /// </summary>
        public static void StartProc(string ProcName, string args)
        {
            System.Diagnostics.Process executeprocess = new System.Diagnostics.Process();
            executeprocess.StartInfo.FileName = ProcName;
            executeprocess.StartInfo.Arguments = args;
            // Only Win32Exception is caught. Any other exception from Start reaches the click
            // handler.
            try
            {
                executeprocess.Start();
            }
            catch (Win32Exception)
            {
            }
        }
    }
}
