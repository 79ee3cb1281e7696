// Plain stand-in for the purchase-account program that PurchaseForm2's labels start: with "1" it
// stands for the Pinduoduo account page, with "2" for the Taobao one. It only shows which.
using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string which = args.Length > 0 ? args[0] : "";
        Console.WriteLine("PurchasingAccount " + which);
        Form form = new Form { Text = "PurchasingAccount " + which };
        form.Controls.Add(new Label { Text = which == "1" ? "拼多多采购账号" : which == "2" ? "淘宝采购账号" : which, AutoSize = true });
        Application.Run(form);
    }
}
