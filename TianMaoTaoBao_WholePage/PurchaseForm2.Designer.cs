namespace TianMaoTaoBao_WholePage
{
    partial class PurchaseForm2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lb_mobile = new System.Windows.Forms.Label();
            this.lb_shouhuoren = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_price = new System.Windows.Forms.Label();
            this.lb_num = new System.Windows.Forms.Label();
            this.lb_spec = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lb_dltb = new System.Windows.Forms.Label();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.ck_lijigoumai = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.txt_wangzhi = new System.Windows.Forms.TextBox();
            this.btn_Qianjin = new System.Windows.Forms.Button();
            this.btn_houtui = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txt_caigoulog = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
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
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label9.Location = new System.Drawing.Point(72, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 112;
            this.label9.Text = "登录拼多多";
            this.label9.Click += new System.EventHandler(this.label9_Click);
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
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label8.Location = new System.Drawing.Point(13, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 111;
            this.label8.Text = "登录淘宝";
            this.label8.Click += new System.EventHandler(this.label8_Click);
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
            // lb_dltb
            // 
            this.lb_dltb.AutoSize = true;
            this.lb_dltb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_dltb.Location = new System.Drawing.Point(798, 18);
            this.lb_dltb.Name = "lb_dltb";
            this.lb_dltb.Size = new System.Drawing.Size(0, 12);
            this.lb_dltb.TabIndex = 110;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Location = new System.Drawing.Point(1191, 17);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(78, 16);
            this.checkBox3.TabIndex = 109;
            this.checkBox3.Text = "自动选SKU";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // ck_lijigoumai
            // 
            this.ck_lijigoumai.AutoSize = true;
            this.ck_lijigoumai.Location = new System.Drawing.Point(1080, 17);
            this.ck_lijigoumai.Name = "ck_lijigoumai";
            this.ck_lijigoumai.Size = new System.Drawing.Size(96, 16);
            this.ck_lijigoumai.TabIndex = 108;
            this.ck_lijigoumai.Text = "自动点击购买";
            this.ck_lijigoumai.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(934, 17);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(132, 16);
            this.checkBox1.TabIndex = 107;
            this.checkBox1.Text = "采购完成后关闭窗口";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(418, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(520, 725);
            this.panel1.TabIndex = 106;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.panel2.Controls.Add(this.label10);
            this.panel2.Location = new System.Drawing.Point(0, 159);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(520, 222);
            this.panel2.TabIndex = 0;
            this.panel2.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(72, 52);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(346, 80);
            this.label10.TabIndex = 0;
            this.label10.Text = "1.请到软件上方登录拼多多采购账号\r\n\r\n\r\n2.保存正确的拼多多商品货源网址\r\n";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(102)))));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(740, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(49, 24);
            this.button2.TabIndex = 104;
            this.button2.Text = "停止";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(102)))));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(685, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(49, 24);
            this.button1.TabIndex = 103;
            this.button1.Text = "刷新";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // txt_wangzhi
            // 
            this.txt_wangzhi.Location = new System.Drawing.Point(253, 15);
            this.txt_wangzhi.Name = "txt_wangzhi";
            this.txt_wangzhi.Size = new System.Drawing.Size(426, 21);
            this.txt_wangzhi.TabIndex = 102;
            // 
            // btn_Qianjin
            // 
            this.btn_Qianjin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(102)))));
            this.btn_Qianjin.ForeColor = System.Drawing.Color.White;
            this.btn_Qianjin.Location = new System.Drawing.Point(198, 12);
            this.btn_Qianjin.Name = "btn_Qianjin";
            this.btn_Qianjin.Size = new System.Drawing.Size(49, 24);
            this.btn_Qianjin.TabIndex = 101;
            this.btn_Qianjin.Text = "前进";
            this.btn_Qianjin.UseVisualStyleBackColor = false;
            this.btn_Qianjin.Click += new System.EventHandler(this.btn_Qianjin_Click);
            // 
            // btn_houtui
            // 
            this.btn_houtui.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(102)))));
            this.btn_houtui.ForeColor = System.Drawing.Color.White;
            this.btn_houtui.Location = new System.Drawing.Point(143, 12);
            this.btn_houtui.Name = "btn_houtui";
            this.btn_houtui.Size = new System.Drawing.Size(49, 24);
            this.btn_houtui.TabIndex = 100;
            this.btn_houtui.Text = "后退";
            this.btn_houtui.UseVisualStyleBackColor = false;
            this.btn_houtui.Click += new System.EventHandler(this.btn_houtui_Click);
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
            this.groupBox2.TabIndex = 105;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "核对订单信息";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1291, 502);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 114;
            this.label11.Text = "采购日志";
            // 
            // txt_caigoulog
            // 
            this.txt_caigoulog.AllowDrop = true;
            this.txt_caigoulog.Location = new System.Drawing.Point(1293, 516);
            this.txt_caigoulog.Margin = new System.Windows.Forms.Padding(2);
            this.txt_caigoulog.Multiline = true;
            this.txt_caigoulog.Name = "txt_caigoulog";
            this.txt_caigoulog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_caigoulog.Size = new System.Drawing.Size(211, 273);
            this.txt_caigoulog.TabIndex = 113;
            // 
            // PurchaseForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1515, 800);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txt_caigoulog);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lb_dltb);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.ck_lijigoumai);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txt_wangzhi);
            this.Controls.Add(this.btn_Qianjin);
            this.Controls.Add(this.btn_houtui);
            this.Controls.Add(this.groupBox2);
            this.Name = "PurchaseForm2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "采购下单";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PurchaseForm2_FormClosed);
            this.Load += new System.EventHandler(this.PurchaseForm2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lb_mobile;
        private System.Windows.Forms.Label lb_shouhuoren;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lb_price;
        private System.Windows.Forms.Label lb_num;
        private System.Windows.Forms.Label lb_spec;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label lb_dltb;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox ck_lijigoumai;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txt_wangzhi;
        private System.Windows.Forms.Button btn_Qianjin;
        private System.Windows.Forms.Button btn_houtui;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txt_caigoulog;
    }
}
