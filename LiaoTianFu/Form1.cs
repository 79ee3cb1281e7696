/*
 * Hosts several copies of a child chat program inside one window. At load it starts Child_page.exe
 * for each shop name, finds each new top-level window by its title, reparents it into the group
 * box and keeps the handles in dic_jubing. Only one embedded window is shown at a time: switching
 * moves the shown one (lastjubing) just past the group box's size and moves the chosen one to the
 * origin. Timers do the rest: a 30-second background refresh loads shop status from dp.sqlite and
 * plays MCI sound alerts, a one-minute check relaunches closed children, and two checks end the
 * processes based on the launch arguments and an expiry countdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TianMaoTaoBao_WholePage;
using TianMaoTaoBao_WholePage.common;

namespace LiaoTianFu
{
    public class Form1 : Form
    {
        /// <summary>
        /// Control.Invoke needs a delegate, so this one carries a finished row from the background
        /// refresh thread to AddLv on the UI thread.
        /// </summary>
        private delegate void AddLvv(ListViewItem lv);

        /// <summary>
        /// Delegate used to marshal boFangMp3 onto the UI thread from chongxinLv.
        /// </summary>
        private delegate void PalyMp3dele(string path);

        private List<nint> list_Child_jubing = new List<nint>();

        /// <summary>
        /// Maps a shop name (the argument given to Child_page.exe) to the handle of its embedded
        /// window. Bindcontrol fills it, Th_ChongxinLoadExe replaces handles that died, and the
        /// switch handlers read it.
        /// </summary>
        private Dictionary<string, nint> dic_jubing = new Dictionary<string, nint>();

        /// <summary>
        /// Handle of the embedded window that is on view now. Every switch first moves this one out
        /// of sight, then sets it to the new handle.
        /// </summary>
        private nint lastjubing = 0;

        /// <summary>
        /// Group box size captured after embedding. Hiding a window moves it to (fu_Width + 1,
        /// fu_Hight + 1), just beyond the box's visible area, and showing one moves it to (0, 0).
        /// </summary>
        private int fu_Hight = 0;

        private int fu_Width = 0;

        /// <summary>
        /// Set by the caller before the form loads. Form1_Load copies both values into the private
        /// countdown fields that timer4 uses.
        /// </summary>
        public double Expiration = 0.0;

        public double Servertime = 0.0;

        public string zhanghao = "";

        public string youxiaoqi = "";

        private double daoqi_time_ = 0.0;

        private double fuwuqi_time_ = 0.0;

        /// <summary>
        /// This form's own top-level handle. FindWindow locates it by the title that Form1_Load
        /// assigns before calling Bindcontrol.
        /// </summary>
        private nint fujubing = 0;

        /// <summary>
        /// Handle of groupBox1, which becomes the native parent of every child chat window.
        /// </summary>
        private nint QianRujubing = 0;

        private IContainer components = null;

        private GroupBox groupBox1;

        private ListView lv_DpShow;

        private ColumnHeader ch_1;

        private ColumnHeader ch_2;

        private System.Windows.Forms.Timer timer1;

        private CheckBox cb_voiceTiXing;

        private Panel panel1;

        private RadioButton rb_MoRenTiShi;

        private RadioButton rb_ZiDingYi;

        private TextBox txt_mp3path;

        private Button btn_XuanZe;

        private Button btn_ceshibofang;

        private System.Windows.Forms.Timer timer3;

        private System.Windows.Forms.Timer timer4;

        private ColumnHeader columnHeader1;

        private System.Windows.Forms.Timer timer2;

        private Button button1;

        private StatusStrip statusStrip1;

        private ToolStripStatusLabel toolStripStatusLabel1;

        private ToolStripStatusLabel toolStripStatusLabel2;

        private LinkLabel linkLabel1;

        private Label label49;

        private Button button3;

        private Button button2;

        public Form1()
        {
            InitializeComponent();
        }

        [DllImport("user32.dll")]
        public static extern nint FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int IsWindow(nint hWnd);

        [DllImport("user32.dll")]
        private static extern nint FindWindowEx(nint hwndParent, nint hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern long SetParent(nint hWndChild, nint hWndNewParent);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(nint hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(nint hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int MoveWindow(nint hWnd, int x, int y, int nWidth, int nHeight, bool BRePaint);

        [DllImport("winmm.dll")]
        public static extern int mciSendString(string lpstrCommand, string lpstrReturnString, int uReturnLength, nint hwndCallback);

        /// <summary>
        /// Sets the title before Bindcontrol runs, because Bindcontrol finds this form again by
        /// that exact title. Any failure here is swallowed, so the form still opens.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                this.toolStripStatusLabel1.Text = string.Concat("账号: ", this.zhanghao.Replace("\r", "").Replace("\n", ""), "  有效期: ", this.youxiaoqi);
                this.toolStripStatusLabel2.Text = "10000000000";
                base.Text = "拼多多客服聊天";
                this.daoqi_time_ = this.Expiration;
                this.fuwuqi_time_ = this.Servertime;
                this.Bindcontrol();
                if (Helper.GetValue("cb_voiceTiXing") == "1")
                {
                    // Setting Checked or Text fires the matching change handler, which writes the
                    // same value back through Helper.SaveValue.
                    this.cb_voiceTiXing.Checked = true;
                }
                if (Helper.GetValue("rb_TiShi") == "1")
                {
                    this.rb_MoRenTiShi.Checked = true;
                }
                else if (Helper.GetValue("rb_TiShi") == "2")
                {
                    this.rb_ZiDingYi.Checked = true;
                }
                this.txt_mp3path.Text = Helper.GetValue("txt_mp3path");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The list shows one fixed shop. For each name in the list, the method starts a child
        /// process, waits one second for its window, grabs the first top-level window titled
        /// "chatOnline", reparents it and sizes it at the origin. If no such window exists yet,
        /// FindWindow returns 0 and a zero handle is stored. The last child embedded stays visible
        /// as lastjubing. The map is then saved through Program.appInfo, and the box size is
        /// recorded for later show and hide moves.
        /// </summary>
        private void Bindcontrol()
        {
            this.lv_DpShow.Items.Clear();
            List<string> list = new List<string>();
            int row = 0;
            ListViewItem lv0001 = new ListViewItem();
            lv0001.Text = (row + 1).ToString();
            lv0001.SubItems.Add("pelmemex");
            lv0001.SubItems.Add("已授权");
            this.lv_DpShow.Items.Add(lv0001);
            list.Add("pelmemex");
            this.fujubing = Form1.FindWindow(null, "拼多多客服聊天");
            // FindWindowEx looks at the direct children of the form. It matches groupBox1 because
            // the designer sets the box's text to "等待嵌入".
            this.QianRujubing = Form1.FindWindowEx(this.fujubing, 0, null, "等待嵌入");
            int i = 0;
            while (i < list.Count)
            {
                Form1.StartProc(Directory.GetCurrentDirectory() + "\\Child_page.exe", list[i]);
                Thread.Sleep(1000);
                nint jubing = Form1.FindWindow(null, "chatOnline");
                Form1.SetParent(jubing, this.QianRujubing);
                Form1.MoveWindow(jubing, 0, 0, 1325, 660, true);
                // If a name appears twice, only the first handle is kept in the map, but
                // lastjubing still follows the latest window.
                if (!this.dic_jubing.ContainsKey(list[i]))
                {
                    this.dic_jubing.Add(list[i], jubing);
                }
                this.lastjubing = jubing;
                i++;
            }
            Program.appInfo.dic_jubing = this.dic_jubing;
            Program.appInfo.Save();
            this.fu_Width = this.groupBox1.Width;
            this.fu_Hight = this.groupBox1.Height;
        }

        /// <summary>
        /// Starts the program minimized, with the shop name as its command line. If the file cannot
        /// be started, the Win32Exception is swallowed and the caller goes on to look for a window
        /// anyway.
        /// </summary>
        public static void StartProc(string ProcName, string args)
        {
            Process process = new Process();
            process.StartInfo.FileName = ProcName;
            process.StartInfo.Arguments = args;
            try
            {
                process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                process.Start();
            }
            catch (Win32Exception)
            {
            }
        }

        /// <summary>
        /// Looks up windows by fixed test titles, shows both handles in message boxes, then
        /// reparents the child into the parent's "等待嵌入" container.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            nint parent = Form1.FindWindow(null, "测试父窗体");
            nint container = Form1.FindWindowEx(parent, 0, null, "等待嵌入");
            MessageBox.Show(container.ToString());
            nint child = Form1.FindWindow(null, "测试子窗体");
            MessageBox.Show(child.ToString());
            Form1.SetParent(child, container);
        }

        private void btn_Dp1_Click(object sender, EventArgs e)
        {
            try
            {
                // If the key is not in the map, the indexer throws KeyNotFoundException, the catch
                // ends the handler, and no window moves.
                if (this.lastjubing != this.dic_jubing["norradex"])
                {
                    Form1.MoveWindow(this.lastjubing, this.fu_Width + 1, this.fu_Hight + 1, this.fu_Width, this.fu_Hight, true);
                    Form1.MoveWindow(this.dic_jubing["norradex"], 0, 0, this.fu_Width, this.fu_Hight, true);
                    this.lastjubing = this.dic_jubing["norradex"];
                }
            }
            catch (Exception)
            {
            }
        }

        private void btn_Dp2_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lastjubing != this.dic_jubing["evletia"])
                {
                    Form1.MoveWindow(this.lastjubing, this.fu_Width + 1, this.fu_Hight + 1, this.fu_Width, this.fu_Hight, true);
                    Form1.MoveWindow(this.dic_jubing["evletia"], 0, 0, this.fu_Width, this.fu_Hight, true);
                    this.lastjubing = this.dic_jubing["evletia"];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes both process names to Helper.KillProcess: the embedded child program, and the
        /// name that matches this form's designer title.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            Helper.KillProcess("Child_page");
            Helper.KillProcess("面兜兜shoppe聊聊助手");
        }

        /// <summary>
        /// The selected row's Tag holds the Dp_Info id that chongxinLv stored. The row's Dp_no is
        /// used as the dic_jubing key. The switch only happens when that key exists and differs
        /// from the window already shown. Afterwards the list is rebuilt on this same thread.
        /// </summary>
        private void lv_DpShow_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.lv_DpShow.SelectedItems.Count > 0 && e.Button == MouseButtons.Left)
                {
                    string id = this.lv_DpShow.SelectedItems[0].Tag.ToString();
                    // Single quotes in the id are doubled, so an id like a'b is matched as the
                    // literal a''b inside the quoted SQL text.
                    string cmdText = string.Concat("select * from  Dp_Info  where id='", id.Replace("'", "''"), "' ");
                    DataTable dataTable = SQLiteHelper.QueryData(cmdText, Directory.GetCurrentDirectory() + "\\dp.sqlite");
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        string dpNo = dataTable.Rows[0]["Dp_no"].ToString();
                        if (this.dic_jubing.ContainsKey(dpNo) && this.lastjubing != this.dic_jubing[dpNo])
                        {
                            Form1.MoveWindow(this.lastjubing, this.fu_Width + 1, this.fu_Hight + 1, this.fu_Width, this.fu_Hight, true);
                            Form1.MoveWindow(this.dic_jubing[dpNo], 0, 0, this.fu_Width, this.fu_Hight, true);
                            this.lastjubing = this.dic_jubing[dpNo];
                        }
                    }
                    this.lv_DpShow.Items.Clear();
                    this.chongxinLv();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the shop list from the Dp_Info table. It normally runs on a background thread
        /// started by timer1, so every change to a control goes through Invoke. If the database
        /// file does not exist, the method returns and leaves the list as it was.
        /// </summary>
        private void chongxinLv()
        {
            try
            {
                PalyMp3dele playMp3 = boFangMp3;
                string dbFile = Directory.GetCurrentDirectory() + "\\dp.sqlite";
                if (!File.Exists(dbFile))
                {
                    return;
                }
                // expired records that at least one shop is not authorised. It triggers a single
                // alert after the loop, not one per row.
                int expired = 0;
                int unreadPlayed = 0;
                // The list belongs to the UI thread, as in AddLv.
                base.Invoke(new MethodInvoker(this.lv_DpShow.Items.Clear));
                DataTable dataTable = SQLiteHelper.QueryData("select * from Dp_Info", dbFile);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    unreadPlayed = 0;
                    int i = 0;
                    while (i < dataTable.Rows.Count)
                    {
                        ListViewItem listViewItem = new ListViewItem();
                        listViewItem.Text = dataTable.Rows[i]["Dp_no"].ToString();
                        listViewItem.SubItems.Add((dataTable.Rows[i]["code"].ToString() == "1") ? "已授权" : "已失效");
                        listViewItem.SubItems.Add((dataTable.Rows[i]["msg_state"].ToString() == "1") ? "有" : "无");
                        // Colour precedence: red marks an unauthorised shop, yellow then overrides
                        // it when there are unread messages, and white is set only for authorised
                        // rows without unread messages. For example, code "0" with msg_state "1"
                        // ends up yellow, not red.
                        if (dataTable.Rows[i]["code"].ToString() != "1")
                        {
                            listViewItem.BackColor = Color.Red;
                            expired = 1;
                        }
                        if (dataTable.Rows[i]["msg_state"].ToString() == "1")
                        {
                            listViewItem.BackColor = Color.Yellow;
                            // unreadPlayed limits the unread sound to once per refresh, however
                            // many rows have unread messages.
                            if (base.IsHandleCreated && unreadPlayed == 0)
                            {
                                base.Invoke(playMp3, Directory.GetCurrentDirectory() + "\\虾皮未读提醒.mp3");
                                unreadPlayed = 1;
                            }
                        }
                        else if (dataTable.Rows[i]["code"].ToString() == "1")
                        {
                            listViewItem.BackColor = Color.White;
                        }
                        listViewItem.Tag = dataTable.Rows[i]["id"].ToString();
                        // IsHandleCreated guards every Invoke, because Invoke needs the form's
                        // window handle. Rows built before that handle exists are dropped.
                        if (base.IsHandleCreated)
                        {
                            AddLvv addLv = AddLv;
                            base.Invoke(addLv, listViewItem);
                        }
                        i++;
                    }
                    // Plays the expiry sound only when the voice option is saved as "1". Setting
                    // "1" selects the bundled DxTiShi.mp3 and setting "2" selects the saved custom
                    // path.
                    if (expired == 1 && Helper.GetValue("cb_voiceTiXing") == "1")
                    {
                        if (Helper.GetValue("rb_TiShi") == "1")
                        {
                            if (base.IsHandleCreated)
                            {
                                base.Invoke(playMp3, Directory.GetCurrentDirectory() + "\\DxTiShi.mp3");
                            }
                        }
                        else if (Helper.GetValue("rb_TiShi") == "2" && base.IsHandleCreated)
                        {
                            base.Invoke(playMp3, Helper.GetValue("txt_mp3path"));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void AddLv(ListViewItem lv)
        {
            try
            {
                this.lv_DpShow.Items.Add(lv);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closes any sound still open under the alias "tishi" so the alias can be reused, then
        /// opens the new file under it and plays it. The quotes around the path keep paths with
        /// spaces intact.
        /// </summary>
        private void boFangMp3(string mp3Path)
        {
            try
            {
                Form1.mciSendString("close tishi", null, 0, 0);
                Form1.mciSendString("open \"" + mp3Path + "\" type mpegvideo alias tishi", null, 0, 0);
                Form1.mciSendString("play tishi", null, 0, 0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs every 30000 ms on the UI thread. The database work goes to a background thread so
        /// the UI does not wait on it. chongxinLv clears the list again through Invoke before it
        /// refills it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                this.lv_DpShow.Items.Clear();
                Thread thread = new Thread((ThreadStart)delegate
                {
                    this.chongxinLv();
                });
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception)
            {
            }
        }

        private void btn_XuanZe_Click(object sender, EventArgs e)
        {
            try
            {
                // Assigning the chosen file to the text box fires txt_mp3path_TextChanged, which
                // saves it under "txt_mp3path". That is the key Form1_Load and chongxinLv read
                // back.
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "MP3语音文件|*.mp3";
                openFileDialog.RestoreDirectory = true;
                openFileDialog.FilterIndex = 1;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txt_mp3path.Text = openFileDialog.FileName;
                    Helper.SaveValue("mp3SavePath", this.txt_mp3path.Text.Trim(' '));
                }
            }
            catch (Exception)
            {
            }
        }

        private void cb_voiceTiXing_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_voiceTiXing.Checked)
            {
                Helper.SaveValue("cb_voiceTiXing", "1");
            }
            else
            {
                Helper.SaveValue("cb_voiceTiXing", "0");
            }
        }

        private void rb_MoRenTiShi_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rb_MoRenTiShi.Checked)
            {
                Helper.SaveValue("rb_TiShi", "1");
            }
        }

        private void rb_ZiDingYi_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rb_ZiDingYi.Checked)
            {
                Helper.SaveValue("rb_TiShi", "2");
            }
        }

        private void txt_mp3path_TextChanged(object sender, EventArgs e)
        {
            Helper.SaveValue("txt_mp3path", this.txt_mp3path.Text.Trim(' '));
        }

        private void btn_ceshibofang_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.rb_MoRenTiShi.Checked)
                {
                    this.boFangMp3(Directory.GetCurrentDirectory() + "\\DxTiShi.mp3");
                }
                else if (this.rb_ZiDingYi.Checked)
                {
                    this.boFangMp3(this.txt_mp3path.Text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs every 60000 ms. When launch arguments exist and argument 1 is zero, or argument 3
        /// is zero or less, it ends both processes. An empty argument counts as "0".
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            try
            {
                if (Program.args_list.Count > 0 && (Convert.ToInt32((!string.IsNullOrEmpty(Program.args_list[1])) ? Program.args_list[1] : "0") == 0 || Convert.ToInt32((!string.IsNullOrEmpty(Program.args_list[3])) ? Program.args_list[3] : "0") <= 0))
                {
                    Helper.KillProcess("Child_page");
                    Helper.KillProcess("LiaoTianFu");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs every 1000 ms and adds 1.0 per tick, so the two values are counted in seconds. For
        /// example, Expiration 100 with Servertime 95 reaches zero after five ticks, and the
        /// processes are ended.
        /// </summary>
        private void timer4_Tick(object sender, EventArgs e)
        {
            try
            {
                this.fuwuqi_time_ += 1.0;
                if (this.daoqi_time_ - this.fuwuqi_time_ <= 0.0)
                {
                    Helper.KillProcess("Child_page");
                    Helper.KillProcess("LiaoTianFu");
                    this.timer4.Enabled = false;
                    this.timer4.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                Th_ChongxinLoadExe();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs every 60000 ms on the UI thread. IsWindow must return exactly 1 for a handle to
        /// count as alive. Otherwise the shop's child program is started again, and after an 800 ms
        /// pause its "chatOnline" window is embedded at the hidden offset. That way a relaunch
        /// never covers the window being viewed.
        /// </summary>
        private void Th_ChongxinLoadExe()
        {
            try
            {
                if (this.dic_jubing.Keys.Count > 0)
                {
                    foreach (string key in this.dic_jubing.Keys)
                    {
                        if (Form1.IsWindow(this.dic_jubing[key]) != 1)
                        {
                            Form1.StartProc(Directory.GetCurrentDirectory() + "\\Child_page.exe", key);
                            Thread.Sleep(800);
                            nint jubing = Form1.FindWindow(null, "chatOnline");
                            Form1.SetParent(jubing, this.QianRujubing);
                            Form1.MoveWindow(jubing, this.fu_Width + 1, this.fu_Hight + 1, this.fu_Width, this.fu_Hight, true);
                            this.dic_jubing[key] = jubing;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebinds all children unless the user name is "1". Bindcontrol also clears the list and
        /// restarts every child process.
        /// </summary>
        public void load_qiehuan(string username, string passwrord)
        {
            if (username != "1")
            {
                Bindcontrol();
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The timers were created with this container, so disposing it stops and releases them
        /// along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. All four timers start enabled: timer1 every 30 s, timer2 and timer3
        /// every 60 s, and timer4 every 1 s. groupBox1's text and size set the title and the area
        /// that the child windows are embedded into.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.groupBox1 = new GroupBox();
            this.lv_DpShow = new ListView();
            this.ch_1 = new ColumnHeader();
            this.ch_2 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cb_voiceTiXing = new CheckBox();
            this.panel1 = new Panel();
            this.btn_ceshibofang = new Button();
            this.btn_XuanZe = new Button();
            this.txt_mp3path = new TextBox();
            this.rb_ZiDingYi = new RadioButton();
            this.rb_MoRenTiShi = new RadioButton();
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.button1 = new Button();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.linkLabel1 = new LinkLabel();
            this.label49 = new Label();
            this.button3 = new Button();
            this.button2 = new Button();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            this.groupBox1.Location = new Point(251, 55);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(1325, 654);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "等待嵌入";
            this.lv_DpShow.Columns.AddRange(new ColumnHeader[] { this.ch_1, this.ch_2, this.columnHeader1 });
            this.lv_DpShow.FullRowSelect = true;
            this.lv_DpShow.GridLines = true;
            this.lv_DpShow.HideSelection = false;
            this.lv_DpShow.Location = new Point(11, 58);
            this.lv_DpShow.Margin = new Padding(2);
            this.lv_DpShow.Name = "lv_DpShow";
            this.lv_DpShow.Size = new Size(235, 549);
            this.lv_DpShow.TabIndex = 21;
            this.lv_DpShow.UseCompatibleStateImageBehavior = false;
            this.lv_DpShow.View = View.Details;
            this.lv_DpShow.MouseClick += new MouseEventHandler(this.lv_DpShow_MouseClick);
            this.ch_1.Text = "店铺名称";
            this.ch_1.Width = 80;
            this.ch_2.Text = "店铺状态";
            this.ch_2.Width = 72;
            this.columnHeader1.Text = "未读";
            this.columnHeader1.Width = 70;
            this.timer1.Enabled = true;
            this.timer1.Interval = 30000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.cb_voiceTiXing.AutoSize = true;
            this.cb_voiceTiXing.Location = new Point(187, 23);
            this.cb_voiceTiXing.Name = "cb_voiceTiXing";
            this.cb_voiceTiXing.Size = new Size(168, 16);
            this.cb_voiceTiXing.TabIndex = 22;
            this.cb_voiceTiXing.Text = "店铺登录掉线后有声音提醒";
            this.cb_voiceTiXing.UseVisualStyleBackColor = true;
            this.cb_voiceTiXing.CheckedChanged += new EventHandler(this.cb_voiceTiXing_CheckedChanged);
            this.panel1.Controls.Add(this.btn_ceshibofang);
            this.panel1.Controls.Add(this.btn_XuanZe);
            this.panel1.Controls.Add(this.txt_mp3path);
            this.panel1.Controls.Add(this.rb_ZiDingYi);
            this.panel1.Controls.Add(this.rb_MoRenTiShi);
            this.panel1.Location = new Point(375, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(729, 25);
            this.panel1.TabIndex = 23;
            this.btn_ceshibofang.Location = new Point(628, 1);
            this.btn_ceshibofang.Name = "btn_ceshibofang";
            this.btn_ceshibofang.Size = new Size(94, 23);
            this.btn_ceshibofang.TabIndex = 4;
            this.btn_ceshibofang.Text = "播放提示音";
            this.btn_ceshibofang.UseVisualStyleBackColor = true;
            this.btn_ceshibofang.Click += new EventHandler(this.btn_ceshibofang_Click);
            this.btn_XuanZe.Location = new Point(562, 1);
            this.btn_XuanZe.Name = "btn_XuanZe";
            this.btn_XuanZe.Size = new Size(60, 23);
            this.btn_XuanZe.TabIndex = 3;
            this.btn_XuanZe.Text = "选择";
            this.btn_XuanZe.UseVisualStyleBackColor = true;
            this.btn_XuanZe.Click += new EventHandler(this.btn_XuanZe_Click);
            this.txt_mp3path.Location = new Point(236, 2);
            this.txt_mp3path.Name = "txt_mp3path";
            this.txt_mp3path.Size = new Size(319, 21);
            this.txt_mp3path.TabIndex = 2;
            this.txt_mp3path.TextChanged += new EventHandler(this.txt_mp3path_TextChanged);
            this.rb_ZiDingYi.AutoSize = true;
            this.rb_ZiDingYi.Location = new Point(127, 5);
            this.rb_ZiDingYi.Name = "rb_ZiDingYi";
            this.rb_ZiDingYi.Size = new Size(95, 16);
            this.rb_ZiDingYi.TabIndex = 1;
            this.rb_ZiDingYi.TabStop = true;
            this.rb_ZiDingYi.Text = "自定义提示音";
            this.rb_ZiDingYi.UseVisualStyleBackColor = true;
            this.rb_ZiDingYi.CheckedChanged += new EventHandler(this.rb_ZiDingYi_CheckedChanged);
            this.rb_MoRenTiShi.AutoSize = true;
            this.rb_MoRenTiShi.Checked = true;
            this.rb_MoRenTiShi.Location = new Point(9, 5);
            this.rb_MoRenTiShi.Name = "rb_MoRenTiShi";
            this.rb_MoRenTiShi.Size = new Size(107, 16);
            this.rb_MoRenTiShi.TabIndex = 0;
            this.rb_MoRenTiShi.TabStop = true;
            this.rb_MoRenTiShi.Text = "软件默认提示音";
            this.rb_MoRenTiShi.UseVisualStyleBackColor = true;
            this.rb_MoRenTiShi.CheckedChanged += new EventHandler(this.rb_MoRenTiShi_CheckedChanged);
            this.timer3.Enabled = true;
            this.timer3.Interval = 60000;
            this.timer3.Tick += new EventHandler(this.timer3_Tick);
            this.timer4.Enabled = true;
            this.timer4.Interval = 1000;
            this.timer4.Tick += new EventHandler(this.timer4_Tick);
            this.timer2.Enabled = true;
            this.timer2.Interval = 60000;
            this.timer2.Tick += new EventHandler(this.timer2_Tick);
            this.button1.Location = new Point(29, 14);
            this.button1.Name = "button1";
            this.button1.Size = new Size(98, 32);
            this.button1.TabIndex = 24;
            this.button1.Text = "添加店铺";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click_1);
            this.statusStrip1.BackColor = Color.White;
            this.statusStrip1.ImageScalingSize = new Size(20, 20);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel1, this.toolStripStatusLabel2 });
            this.statusStrip1.Location = new Point(0, 712);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new Padding(1, 0, 11, 0);
            this.statusStrip1.Size = new Size(1590, 22);
            this.statusStrip1.TabIndex = 43;
            this.statusStrip1.Text = "statusStrip1";
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(44, 17);
            this.toolStripStatusLabel1.Text = "账号：";
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(55, 17);
            this.toolStripStatusLabel2.Text = "客服QQ:";
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(1229, 7);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(101, 12);
            this.linkLabel1.TabIndex = 70;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "查看自助解绑教程";
            this.label49.AutoSize = true;
            this.label49.Location = new Point(1158, 7);
            this.label49.Name = "label49";
            this.label49.Size = new Size(65, 12);
            this.label49.TabIndex = 69;
            this.label49.Text = "自助解绑：";
            this.button3.Location = new Point(1261, 26);
            this.button3.Name = "button3";
            this.button3.Size = new Size(69, 23);
            this.button3.TabIndex = 72;
            this.button3.Text = "解绑记录";
            this.button3.UseVisualStyleBackColor = true;
            this.button2.Location = new Point(1156, 26);
            this.button2.Name = "button2";
            this.button2.Size = new Size(69, 23);
            this.button2.TabIndex = 71;
            this.button2.Text = "自助解绑";
            this.button2.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1590, 734);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label49);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cb_voiceTiXing);
            this.Controls.Add(this.lv_DpShow);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "Form1";
            this.Text = "面兜兜shoppe聊聊助手";
            this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
