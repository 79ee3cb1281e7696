/*
 * Tests LiaoTianFu's chat-monitor window end to end. Start makes a new working folder holding a
 * two-shop dp.sqlite, the chat program, the sound file and a Config.ini built from a settings
 * string, fills the static Program.args_list, then creates Form1. Played sounds are read back from
 * the mciSendString lines written to descriptor 1, which the constructor points at a temporary
 * file and Dispose points back. Place asks xwininfo where an embedded chat window sits, Rows
 * flattens the shop list with its colours, and Refresh runs the list timer's handler by hand and
 * waits for the rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LiaoTianFu;
using Xunit;

namespace Tests
{
    /// <summary>
    /// LiaoTianFu's Form1, created as Program.Main creates it, with Expiration set ahead of
    /// Servertime. What the winmm stand-in prints is caught from this process's standard output.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int from, int to);

        private readonly string soundLog = Path.GetTempFileName();

        private readonly int savedStdout;

        public Form1Tests()
        {
            using (FileStream file = File.OpenWrite(soundLog))
            {
                // dup keeps a second descriptor for the real standard output so Dispose can put it
                // back; dup2 then makes descriptor 1 refer to the temporary file. Closing the
                // FileStream at the end of the block leaves descriptor 1 open on the file, since
                // it is a separate descriptor.
                savedStdout = dup(1);
                dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
            }
        }

        public void Dispose()
        {
            dup2(savedStdout, 1);
        }

        private string[] Sounds()
        {
            using (FileStream file = new FileStream(soundLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Only open commands are kept, one per sound played, in the order they were
                // played.
                return new StreamReader(file).ReadToEnd().Split('\n').Where(l => l.StartsWith("mciSendString: open")).ToArray();
            }
        }

        private static Dictionary<string, string> Shop(string id, string code, string unread)
        {
            // code 1 shows as 已授权 and 0 as 已失效; msg_state 1 shows as 有 and 0 as 无. An authorised
            // shop with unread messages is yellow, an expired one red, and an authorised one
            // without unread messages white.
            return new Dictionary<string, string> { ["Dp_no"] = id, ["ShopName"] = id, ["code"] = code, ["msg_state"] = unread };
        }

        /// <summary>
        /// Two shops: pelmemex authorised with unread messages, norradex expired.
        /// </summary>
        private static Ui Start(string settings = "", double life = 3600, Action<Form> beforeShow = null, params string[] args)
        {
            Work.NewFolder();
            Work.Db("dp.sqlite", "Dp.sql", Shop("pelmemex", "1", "1"), Shop("norradex", "0", "0"));
            Work.Copy("Child_page.exe");
            Work.Copy("DxTiShi.mp3");
            File.WriteAllText("Config.ini", settings.Replace(';', '\n'));
            // args_list is static and outlives a test, so it is emptied before this test's
            // arguments go in.
            Program.args_list.Clear();
            Program.args_list.AddRange(args);
            // Expiration lies life seconds after Servertime. With life 3, three one-second timer4
            // ticks reach 1003 and end the program.
            return new Ui(() => new Form1 { Servertime = 1000, Expiration = 1000 + life }, beforeShow);
        }

        private static nint Chat(Ui ui)
        {
            // Gets the chat window handle that the form keeps for pelmemex in dic_jubing.
            return ui.Get<Dictionary<string, nint>>("dic_jubing")["pelmemex"];
        }

        /// <summary>
        /// The window's parent and its place in it, as X reports them. The win32 stand-in's
        /// handle carries the X window id in its low 32 bits.
        /// </summary>
        private static string Place(nint window)
        {
            Assert.NotEqual((nint)0, window);
            // Keeps the low 32 bits. For example, handle 0x100400007 gives X window 0x400007,
            // which is passed to xwininfo in decimal as 4194311.
            long id = window & 0xFFFFFFFFL;
            Process p = Process.Start(new ProcessStartInfo("xwininfo", "-tree -id " + id) { UseShellExecute = false, RedirectStandardOutput = true });
            string tree = p.StandardOutput.ReadToEnd();
            p = Process.Start(new ProcessStartInfo("xwininfo", "-id " + id) { UseShellExecute = false, RedirectStandardOutput = true });
            string info = p.StandardOutput.ReadToEnd();
            // Joins the parent's name, quoted as xwininfo prints it, with the position inside that
            // parent. For example, "等待嵌入" 0,0 means the window is embedded at the parent's top
            // left.
            return Regex.Match(tree, "Parent window id: \\S+ (.*)").Groups[1].Value + " " +
                Regex.Match(info, "Relative upper-left X: +(-?\\d+)").Groups[1].Value + "," + Regex.Match(info, "Relative upper-left Y: +(-?\\d+)").Groups[1].Value;
        }

        private static string[] Rows(Ui ui)
        {
            return ui.Read(() => ui.Get<ListView>("lv_DpShow").Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)) + " " + i.BackColor.Name).ToArray());
        }

        private static void Refresh(Ui ui, int rows)
        {
            ui.Do(() => ui.Call("timer1_Tick", null, EventArgs.Empty));
            // A refresh that keeps the row count would pass the count check at once, so this also
            // waits until the first row's Tag is set.
            Assert.True(Ui.WaitFor(() => Rows(ui).Length == rows && ui.Read(() => ui.Get<ListView>("lv_DpShow").Items[0].Tag) != null, 10));
        }

        [Fact]
        public void Embeds_the_chat_window_and_restores_the_voice_settings()
        {
            using (Ui ui = Start("cb_voiceTiXing=1;rb_TiShi=2;txt_mp3path=/tmp/custom.mp3"))
            {
                Assert.Equal("拼多多客服聊天", ui.Read(() => ui.Form.Text));
                Assert.StartsWith("账号: ", ui.Read(() => ui.Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text));
                // The chat window sits at 0,0 inside the window named 等待嵌入, and its handle is
                // written to appInfo.ini as shop=handle.
                Assert.Equal("\"等待嵌入\" 0,0", Place(Chat(ui)));
                Assert.Equal("pelmemex=" + Chat(ui), File.ReadAllText("appInfo.ini").Trim());
                Assert.True(ui.Read(() => ui.Get<CheckBox>("cb_voiceTiXing").Checked && ui.Get<RadioButton>("rb_ZiDingYi").Checked));
                Assert.Equal("/tmp/custom.mp3", ui.Text("txt_mp3path"));
            }
        }

        [Fact]
        public void The_voice_settings_are_saved()
        {
            using (Ui ui = Start())
            {
                ui.Do(() => ui.Get<CheckBox>("cb_voiceTiXing").Checked = true);
                Assert.Equal("1", Work.Setting("cb_voiceTiXing"));
                ui.Do(() => ui.Get<CheckBox>("cb_voiceTiXing").Checked = false);
                Assert.Equal("0", Work.Setting("cb_voiceTiXing"));
                ui.Do(() => ui.Get<RadioButton>("rb_ZiDingYi").Checked = true);
                Assert.Equal("2", Work.Setting("rb_TiShi"));
                ui.Do(() => ui.Get<RadioButton>("rb_MoRenTiShi").Checked = true);
                Assert.Equal("1", Work.Setting("rb_TiShi"));
                ui.Do(() => ui.Get<TextBox>("txt_mp3path").Text = " /tmp/typed.mp3 ");
                Assert.Equal("/tmp/typed.mp3", Work.Setting("txt_mp3path"));
                // The 选择 dialog: a file is chosen and opened.
                string chosen = Path.Combine(Directory.GetCurrentDirectory(), "chosen.mp3");
                File.WriteAllText(chosen, "");
                // BeginInvoke queues the click, so the modal file dialog runs on the form's thread
                // while this thread goes on to find and fill it.
                ui.Form.BeginInvoke(new Action(() => ui.Get<Button>("btn_XuanZe").PerformClick()));
                Form dialog = null;
                Assert.True(Ui.WaitFor(() => (dialog = Ui.Open("DialogForm")) != null, 10));
                FileDialog files = Ui.Field<FileDialog>(dialog, "owner");
                dialog.Invoke(new Action(() =>
                {
                    // Types the path into the dialog's file name box and presses its open button,
                    // both reached through the dialog's private fields.
                    Ui.Field<ComboBox>(files, "fileNameComboBox").Text = chosen;
                    Ui.Field<Button>(files, "openSaveButton").PerformClick();
                }));
                // The chosen file is stored both as mp3SavePath and as txt_mp3path.
                Assert.True(Ui.WaitFor(() => Work.Setting("mp3SavePath") == chosen, 10));
                Assert.Equal(chosen, Work.Setting("txt_mp3path"));
            }
        }

        [Fact]
        public void The_list_loads_within_30_seconds_with_status_colours_and_sounds()
        {
            using (Ui ui = Start("cb_voiceTiXing=1;rb_TiShi=1"))
            {
                Assert.True(Ui.WaitFor(() => Rows(ui).Length == 2, 40));
                Assert.Equal(new[] { "pelmemex 已授权 有 Yellow", "norradex 已失效 无 Red" }, Rows(ui));
                Assert.True(Ui.WaitFor(() => Sounds().Length == 2, 5));
                // The unread sound plays first, for pelmemex. The expiry sound for norradex
                // follows, which with rb_TiShi=1 is DxTiShi.mp3 from the working folder.
                Assert.EndsWith("虾皮未读提醒.mp3\" type mpegvideo alias tishi", Sounds()[0]);
                Assert.EndsWith("DxTiShi.mp3\" type mpegvideo alias tishi", Sounds()[1]);
            }
        }

        [Fact]
        public void A_dead_chat_window_is_restarted_parked_within_60_seconds_and_its_row_shows_it()
        {
            using (Ui ui = Start())
            {
                Size box = ui.Read(() => ui.Get<GroupBox>("groupBox1").Size);
                nint first = Chat(ui);
                string exe = Directory.GetCurrentDirectory() + "\\Child_page.exe";
                Process chat = Work.Running(exe).Single();
                chat.Kill();
                Assert.True(Ui.WaitFor(() => Work.Running(exe).Any(p => p.Id != chat.Id), 70));
                // The new window is parked one pixel past the group box's far corner until its row
                // is clicked. For example, a 600 by 400 box gives "等待嵌入" 601,401.
                Assert.True(Ui.WaitFor(() => Chat(ui) != first && Place(Chat(ui)) == "\"等待嵌入\" " + (box.Width + 1) + "," + (box.Height + 1), 5));
                Refresh(ui, 2);
                ui.Do(() =>
                {
                    ListView list = ui.Get<ListView>("lv_DpShow");
                    list.Items[0].Selected = true;
                    // Selecting the first row and clicking it moves its chat window back to 0,0
                    // and records the handle in lastjubing.
                    ui.Call("lv_DpShow_MouseClick", list, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                });
                Assert.Equal("\"等待嵌入\" 0,0", Place(Chat(ui)));
                Assert.Equal(Chat(ui), ui.Get<nint>("lastjubing"));
                Assert.True(Ui.WaitFor(() => Rows(ui).Length == 2, 10));
            }
        }

        [Fact]
        public void The_test_button_plays_the_chosen_sound()
        {
            using (Ui ui = Start())
            {
                ui.Click("btn_ceshibofang");
                Assert.Equal("mciSendString: open \"" + Directory.GetCurrentDirectory() + "\\DxTiShi.mp3\" type mpegvideo alias tishi", Sounds().Single());
                ui.Do(() => ui.Get<RadioButton>("rb_ZiDingYi").Checked = true);
                ui.Do(() => ui.Get<TextBox>("txt_mp3path").Text = "/tmp/custom.mp3");
                ui.Click("btn_ceshibofang");
                Assert.Equal("mciSendString: open \"/tmp/custom.mp3\" type mpegvideo alias tishi", Sounds().Last());
            }
        }

        [Fact]
        public void The_countdown_ends_the_program_and_its_chat_windows()
        {
            // The countdown is expected to end a process named LiaoTianFu, so one is started for
            // it to end.
            Process host = Work.Dummy("LiaoTianFu");
            using (Ui ui = Start(life: 3))
            {
                Assert.True(host.WaitForExit(10000));
                Assert.Empty(Work.Running("Child_page.exe"));
                Assert.False(ui.Read(() => ui.Get<System.Windows.Forms.Timer>("timer4").Enabled));
            }
        }

        [Fact]
        public void Closing_the_window_ends_the_chat_windows()
        {
            // No using block here, because Dispose is the step under test and must end every
            // Child_page.exe.
            Ui ui = Start();
            Assert.NotEmpty(Work.Running("Child_page.exe"));
            ui.Dispose();
            Assert.True(Ui.WaitFor(() => Work.Running("Child_page.exe").Length == 0, 10));
        }

        [Fact]
        public void A_refresh_plays_the_unread_sound_once_and_the_expiry_sound_as_set()
        {
            using (Ui ui = Start("cb_voiceTiXing=1;rb_TiShi=2;txt_mp3path=/tmp/custom.mp3"))
            {
                Work.Db("dp.sqlite", "Dp.sql", Shop("shop3", "1", "1"), Shop("shop4", "1", "0"));
                Refresh(ui, 4);
                Assert.Equal(new[] { "pelmemex 已授权 有 Yellow", "norradex 已失效 无 Red", "shop3 已授权 有 Yellow", "shop4 已授权 无 White" }, Rows(ui));
                Assert.True(Ui.WaitFor(() => Sounds().Length == 2, 5));
                // pelmemex and shop3 both have unread messages, yet the unread sound plays only
                // once per refresh.
                Assert.Equal(1, Sounds().Count(s => s.Contains("虾皮未读提醒.mp3")));
                Assert.EndsWith("\"/tmp/custom.mp3\" type mpegvideo alias tishi", Sounds()[1]);
                // Without the voice setting an expired shop plays nothing.
                ui.Do(() => ui.Get<CheckBox>("cb_voiceTiXing").Checked = false);
                Refresh(ui, 4);
                // With the voice box cleared, the refresh adds only the unread sound. The expiry
                // sound depends on cb_voiceTiXing; the unread one does not.
                Assert.True(Ui.WaitFor(() => Sounds().Length == 3, 5));
                Assert.Contains("虾皮未读提醒.mp3", Sounds()[2]);
            }
        }

        [Fact]
        public void Timer3_ends_the_program_on_a_zero_second_or_non_positive_fourth_argument()
        {
            using (Ui ui = Start())
            {
                // Each case pairs the arguments with whether the handler must end the program. A
                // second argument of 0 or empty, or a fourth of 0, ends it; no arguments, valid
                // ones, or only two leave it running.
                foreach (Tuple<string[], bool> run in new[]
                {
                    Tuple.Create(new string[0], false),
                    Tuple.Create(new[] { "acct", "1", "x", "5" }, false),
                    Tuple.Create(new[] { "acct", "0", "x", "5" }, true),
                    Tuple.Create(new[] { "acct", "", "x", "5" }, true),
                    Tuple.Create(new[] { "acct", "1", "x", "0" }, true),
                    Tuple.Create(new[] { "acct", "1" }, false)
                })
                {
                    Process host = Work.Dummy("LiaoTianFu");
                    Program.args_list = run.Item1.ToList();
                    ui.Do(() => ui.Call("timer3_Tick", null, EventArgs.Empty));
                    // Waits 5 seconds where an exit is expected and only half a second where none
                    // is. A process still running afterwards is killed so the next case starts
                    // clean.
                    Assert.Equal(run.Item2, host.WaitForExit(run.Item2 ? 5000 : 500));
                    if (!host.HasExited)
                    {
                        host.Kill();
                    }
                }
                Program.args_list = new List<string>();
            }
        }

        [Fact]
        public void Timer4_counts_one_second_a_tick_up_to_the_expiry()
        {
            // timer4 is stopped before the form shows, so only the ticks below advance the
            // countdown.
            using (Ui ui = Start(life: 3, beforeShow: form => Ui.Field<System.Windows.Forms.Timer>(form, "timer4").Enabled = false))
            {
                Process host = Work.Dummy("LiaoTianFu");
                ui.Do(() => ui.Call("timer4_Tick", null, EventArgs.Empty));
                ui.Do(() => ui.Call("timer4_Tick", null, EventArgs.Empty));
                // Two ticks bring Servertime from 1000 to 1002, short of Expiration 1003; the
                // third tick reaches it and ends the program.
                Assert.False(host.WaitForExit(500));
                ui.Do(() => ui.Call("timer4_Tick", null, EventArgs.Empty));
                Assert.True(host.WaitForExit(5000));
            }
        }
    }
}
