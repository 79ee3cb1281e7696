// Plain stand-in for the per-shop chat program that LiaoTianFu embeds: a window titled
// "chatOnline" that shows the shop given as its argument.
using System;
using System.Drawing;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string shop = args.Length > 0 ? args[0] : "";
        Form form = new Form { Text = "chatOnline", BackColor = Color.LightBlue };
        form.Controls.Add(new Label { Text = "客服聊天：" + shop, AutoSize = true, Location = new Point(10, 10) });
        Application.Run(form);
    }
}
