using System;
using System.Windows.Forms;

namespace TianMaoTaoBao_WholePage
{
    public static class Program
    {
        /// <summary>
        /// The purchase link; for Pinduoduo a comma list of links.
        /// </summary>
        public static string caigouUrl = "";

        /// <summary>
        /// The order number; for Pinduoduo a comma list paired with the links.
        /// </summary>
        public static string OrderNo = "";

        public static string ShopName = "";

        /// <summary>
        /// CaiGou.exe &lt;url&gt; &lt;orderNo&gt; [shopName]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(MainForm(args));
        }

        /// <summary>
        /// Keeps the arguments and picks the window: PurchaseForm2 for a Pinduoduo link,
        /// PurchaseForm otherwise.
        /// </summary>
        public static Form MainForm(string[] args)
        {
            caigouUrl = args.Length > 0 ? args[0] : "";
            OrderNo = args.Length > 1 ? args[1] : "";
            ShopName = args.Length > 2 ? args[2] : "";
            if (caigouUrl.Contains("mobile.yangkeduo.com"))
            {
                return new PurchaseForm2();
            }
            return new PurchaseForm();
        }
    }
}
