<html><head><meta charset="utf-8"><title>支付宝收银台</title></head><body>
<h1>支付宝收银台</h1>
<div class="amount">需付款：<em class="">88.00</em> 元</div>
<a id="J_Pay" href="https://cashier.alipay.com/standard/result/payResult.htm?statusCode=SUCCESS&amp;biz_type=trade">确认付款</a>
</body></html>
