/*
 * Sends HttpHelper's GET, POST and DELETE calls through the SiteStub proxy shared by the stub
 * collection, and checks the bodies it answers. A failed request is expected to come back as an
 * empty string.
 */
using TianMaoTaoBao_WholePage.common;
using Xunit;

namespace Tests
{
    [Collection("stub")]
    public class HttpHelperTests
    {
        private readonly Stub stub;

        public HttpHelperTests(Stub stub)
        {
            this.stub = stub;
        }

        [Fact]
        public void The_token_is_sent_and_an_unknown_one_gets_an_empty_body()
        {
            string url = "http://mobile.yangkeduo.com/proxy/api/api/galen/v2/regions/1?pdduid=1234567890123";
            // Region 1 asks for the entries whose parent_id is 1, so a province is listed and a
            // city under it is not.
            string provinces = HttpHelper.HttpGet35(url, "", "utf-8", Stub.Token);
            Assert.Contains("\"region_name\":\"浙江省\"", provinces);
            Assert.DoesNotContain("杭州市", provinces);
            // The stub answers an unknown AccessToken with status 200 and an empty body, which
            // comes back as an empty string.
            Assert.Equal("", HttpHelper.HttpGet35(url, "", "utf-8", "expired-token"));
        }

        [Fact]
        public void An_address_is_created_made_default_and_deleted_once()
        {
            string api = "http://mobile.yangkeduo.com/proxy/api/api/origenes/";
            string created = HttpHelper.HttpPost35(api + "address?pdduid=1", "{\"name\":\"张三\",\"province_id\":2}", "utf-8", Stub.Token, "", "");
            string id = Helper.GetZhongjianStr(created, "\"address_id\":\"", "\"", "", "", 1, 0);
            Assert.Contains("\"success\":true", HttpHelper.HttpPost35(api + "address_default/" + id, "{}", "utf-8", Stub.Token, "", ""));
            Assert.Contains("\"success\":true", HttpHelper.HttpDELETE(api + "address/delete/" + id, "", "utf-8", Stub.Token));
            // The id is gone after the first delete, so a second delete is refused.
            Assert.Contains("\"success\":false", HttpHelper.HttpDELETE(api + "address/delete/" + id, "", "utf-8", Stub.Token));
            Assert.True(stub.Has("address deleted " + id));
        }

        [Fact]
        public void The_order_note_goes_over_https_with_the_cookie()
        {
            string url = "https://mms.pinduoduo.com/mars/shop/addOrderNote";
            string body = "{\"orderSn\":\"P001\",\"remark\":\"\"}";
            Assert.Contains("\"success\":true", HttpHelper.HttpPost88(url, body, "", "PASS_ID=abc", "https://mms.pinduoduo.com/orders/list", ""));
            // Without a cookie, the stub refuses the note.
            Assert.Contains("\"success\":false", HttpHelper.HttpPost88(url, body, "", "", "https://mms.pinduoduo.com/orders/list", ""));
        }

        [Fact]
        public void A_failed_request_gives_an_empty_string()
        {
            Assert.Equal("", HttpHelper.HttpGet35("http://mobile.yangkeduo.com/no/such/page", "", "utf-8", Stub.Token));
            // Port 1 on the loopback address normally has no listener, so the connection fails and
            // gives an empty string, like the 404 above.
            Assert.Equal("", HttpHelper.HttpPost35("http://127.0.0.1:1/", "{}", "utf-8", Stub.Token, "", ""));
        }
    }
}
