using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace InfoWriter.Tests
{
    public class WriteTests
    {
        /// <summary>
        /// The ip:port of each camera as the list shows it and as textBox_SelectCamera holds it.
        /// </summary>
        const string Hichip = "127.0.0.2:8081", Reecam = "127.0.0.2:8082", RunTop = "127.0.0.2:8083";

        [Theory]
        [InlineData(Hichip)]
        [InlineData(Reecam)]
        [InlineData(RunTop)]
        public void WritingDdnsSendsTheAccountAndAdvancesTheUsedCount(string camera)
        {
            using (var app = new App())
            {
                app.OpenDdnsFile(DdnsFileAndMacCounterTests.WriteAccounts(app));
                app.Select(camera);
                app.Click("button_WriteDDNS");
                Assert.Equal(camera + " 成功写入 user1", app.Text("textBox_DDNSStatus"));
                // After one account is used, the counts show 1 used and 2 left, and the user name
                // box already shows the next account.
                Assert.Equal(new[] { "1", "2", "user2" }, new[] { "textBox_usedCount", "textBox_NonUsed", "textBox_DDNSUsername" }.Select(app.Text));
            }
        }

        [Fact]
        public void DdnsNeedsACameraAnAccountAndAnAccountLeftAndTheLastWriteIsSaved()
        {
            string directory, path;
            using (var app = new App())
            {
                directory = app.Directory;
                // With no camera selected, and then with a camera but no file, the write stops
                // with its own message in the status box.
                app.Click("button_WriteDDNS");
                Assert.Equal("请选择机器！", app.Text("textBox_DDNSStatus"));
                app.Select(Reecam);
                app.Click("button_WriteDDNS");
                Assert.Equal("没有域名可以写！", app.Text("textBox_DDNSStatus"));
                path = DdnsFileAndMacCounterTests.WriteAccounts(app);
                app.OpenDdnsFile(path);
                for (int i = 0; i < 3; i++)
                    app.Click("button_WriteDDNS");
                // Three accounts and three writes bring the used count to 3 with 0 left, so the
                // fourth click reports the file as used up.
                Assert.Equal(new[] { "3", "0" }, new[] { "textBox_usedCount", "textBox_NonUsed" }.Select(app.Text));
                app.Click("button_WriteDDNS");
                Assert.Equal("域名文件写完了！", app.Text("textBox_DDNSStatus"));
            }
            using (var app = new App(directory))
            {
                app.OpenDdnsFile(path);
                // The new App on the same directory restores both counts when the same file is
                // opened again.
                Assert.Equal(new[] { "3", "0" }, new[] { "textBox_usedCount", "textBox_NonUsed" }.Select(app.Text));
            }
        }

        [Theory]
        [InlineData(Reecam, Reecam + " 成功写入 000000000041")]
        [InlineData(Hichip, "MAC地址写入成功!")]
        public void WritingTheMacSendsItAndAdvancesTheCounter(string camera, string status)
        {
            using (var app = new App())
            {
                app.Select(camera);
                app.Get<TextBox>("textBox_MacAddress").Text = "0000000041";
                app.Click("button_WriteMac");
                Assert.True(app.Until(() => app.Text("textBox_MACStatus") == status), app.Text("textBox_MACStatus"));
                // After a write, the box holds the next counter value: 0x41 + 1 = 0x42.
                Assert.Equal("0000000042", app.Text("textBox_MacAddress"));
            }
        }

        [Fact]
        public void TheMacIsRefusedForRunTopAndWhenMissingSpacedOrMalformed()
        {
            using (var app = new App())
            {
                app.Select(RunTop);
                app.Click("button_WriteMac");
                Assert.Equal("暂时不支持写朗通机器的mac地址，朗通机器mac地址会自动生成！", app.Text("textBox_MACStatus"));
                app.Select(Hichip);
                var mac = app.Get<TextBox>("textBox_MacAddress");
                // Empty, spaced and colon-separated input are each refused at once, each with its
                // own message.
                foreach (var refused in new[] { new[] { "", "当前没有MAC地址！" }, new[] { "00000 0001", "请删除多余的空格！" }, new[] { "00:00:00:41", "MAC地址写入失败! 非法的MAC地址！" } })
                {
                    mac.Text = refused[0];
                    app.Click("button_WriteMac");
                    Assert.Equal(refused[1], app.Text("textBox_MACStatus"));
                }
                // This input is not refused at once; its failure text comes later, so the test
                // waits for it.
                mac.Text = "0x00000001";
                app.Click("button_WriteMac");
                Assert.True(app.Until(() => app.Text("textBox_MACStatus") == "MAC地址写入失败! 非法的MAC地址！"), app.Text("textBox_MACStatus"));
            }
        }

        [Fact]
        public void RunTopDdnsAndUidFailWhenTheReadBackIsRefused()
        {
            using (var app = new App())
            {
                app.OpenDdnsFile(DdnsFileAndMacCounterTests.WriteAccounts(app));
                app.Select(RunTop);
                app.Get<TextBox>("textBox_UID").Text = "RT-UID-1";
                foreach (var write in new[] { new[] { "button_WriteDDNS", "textBox_DDNSStatus", " 域名 user1 写入失败" }, new[] { "button_UID", "textBox_UIDStatus", " UID RT-UID-1 写入失败" } })
                {
                    // Each write goes to a fresh one-shot port: the set gets its "ok", and the
                    // read-back after it is refused, so the status must report failure.
                    string camera = AnswersOkOnce();
                    // Only the address changes; the camera kind stays as set by selecting the 8083
                    // camera.
                    app.Get<TextBox>("textBox_SelectCamera").Text = camera;
                    app.Click(write[0]);
                    Assert.Equal(camera + write[2], app.Text(write[1]));
                }
                // A failed DDNS write leaves the used count at 0.
                Assert.Equal("0", app.Text("textBox_usedCount"));
            }
        }

        /// <summary>A port of this machine's loopback that answers one HTTP request "ok", then refuses.</summary>
        static string AnswersOkOnce()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            listener.BeginAcceptTcpClient(accepted =>
            {
                using (TcpClient client = listener.EndAcceptTcpClient(accepted))
                {
                    // Stopping the listener after the first accept makes any later connection to
                    // this port fail.
                    listener.Stop();
                    var reader = new StreamReader(client.GetStream());
                    // Reads the request headers up to the blank line before replying.
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nConnection: close\r\n\r\nok");
                    client.GetStream().Write(reply, 0, reply.Length);
                }
            }, null);
            return "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Theory]
        [InlineData(Hichip)]
        [InlineData(Reecam)]
        [InlineData(RunTop)]
        public void WritingTheUidSendsItAndEmptiesTheBox(string camera)
        {
            using (var app = new App())
            {
                app.Select(camera);
                app.Get<TextBox>("textBox_UID").Text = "UID-" + camera;
                app.Click("button_UID");
                Assert.Equal(camera + " 成功写入 UID-" + camera, app.Text("textBox_UIDStatus"));
                Assert.Equal("", app.Text("textBox_UID"));
            }
        }

        [Fact]
        public void TheUidNeedsACameraAModelForA5350CAndNoSpaces()
        {
            using (var app = new App())
            {
                app.Click("button_UID");
                Assert.Equal("请选择机器！", app.Text("textBox_UIDStatus"));
                app.Select(Reecam);
                foreach (var refused in new[] { new[] { "", "UID为空" }, new[] { "UID 1", "请删除多余的空格！" } })
                {
                    app.Get<TextBox>("textBox_UID").Text = refused[0];
                    app.Click("button_UID");
                    Assert.Equal(refused[1], app.Text("textBox_UIDStatus"));
                }
                // The 8082 camera comes with a model already chosen, so the model must be cleared
                // to reach this refusal.
                app.Get<ComboBox>("comboBox_CamModel").SelectedIndex = -1;
                app.Click("button_UID");
                Assert.Equal("请选择机型！", app.Text("textBox_UIDStatus"));
            }
        }

        [Theory]
        [InlineData(Hichip)]
        [InlineData(RunTop)]
        public void WritingModelAndBrandIsReadBack(string camera)
        {
            using (var app = new App())
            {
                app.Select(camera);
                var model = app.Get<ComboBox>("comboBox_CamModel");
                model.SelectedIndex = 2;
                app.Get<ComboBox>("comboBox_CamBrand").Text = "IPCamera";
                app.Click("button_WriteRuntopModelAndBrand");
                // The camera keeps what is set and returns it on a get, so success here needs the
                // read-back to match.
                Assert.Equal(camera + " 成功写入 IPCamera : " + model.Text, app.Text("textBox_BrandStatus"));
            }
        }

        [Fact]
        public void ModelAndBrandNeedBothAndFailWhereTheCameraAnswers404()
        {
            using (var app = new App())
            {
                app.Select(Reecam);
                var brand = app.Get<ComboBox>("comboBox_CamBrand");
                brand.Text = "";
                // An empty brand is refused with a message box before anything is sent, and Single
                // proves only one box opened.
                Assert.Equal("请选择或者输入机器品牌！", App.Message(app.Answering(() => app.Click("button_WriteRuntopModelAndBrand")).Single()));
                brand.Text = "ELTETO";
                app.Click("button_WriteRuntopModelAndBrand");
                // The 8082 camera answers 404 to every path but its three, so this write fails.
                Assert.Equal(Reecam + " 机型和品牌写入失败", app.Text("textBox_BrandStatus"));
                app.Get<ComboBox>("comboBox_CamModel").Text = "";
                Assert.Equal("请选择或者输入机型！", App.Message(app.Answering(() => app.Click("button_WriteRuntopModelAndBrand")).Single()));
            }
        }

        /// <summary>Loads the DDNS file, selects the camera and chooses a model and the brand ELTETO.</summary>
        static void ReadyForOneKey(App app, string camera, int model)
        {
            app.OpenDdnsFile(DdnsFileAndMacCounterTests.WriteAccounts(app));
            app.Select(camera);
            app.Get<ComboBox>("comboBox_CamModel").SelectedIndex = model;
            app.Get<ComboBox>("comboBox_CamBrand").Text = "ELTETO";
        }

        [Fact]
        public void EnterInTheUidBoxWritesAllToRunTopInOneRequestAndReadsItBack()
        {
            using (var app = new App())
            {
                ReadyForOneKey(app, RunTop, 2);
                // A single message box reports the whole result. The account, the UID, and the
                // brand with the model at index 2 each show success, and one account is used.
                Assert.Equal("全部设置成功！", App.Message(app.EnterUid("RT-ALL-1").Single()));
                Assert.Equal(new[] { RunTop + " 成功写入 user1", RunTop + " 成功写入 RT-ALL-1", RunTop + " 成功写入 ELTETO : IPROBOT 3-C", "1" },
                    new[] { "textBox_DDNSStatus", "textBox_UIDStatus", "textBox_BrandStatus", "textBox_usedCount" }.Select(app.Text));
            }
        }

        [Fact]
        public void OneKeyToRunTopStopsWhenItsReadBackFails()
        {
            using (var app = new App())
            {
                ReadyForOneKey(app, RunTop, 2);
                // The first Enter uses account 1. The second, with DDNS unchecked, must report a
                // partial failure and use no further account.
                app.EnterUid("RT-ALL-2");
                app.Get<CheckBox>("checkBox_DDNS").Checked = false;
                Assert.Equal("存在部分设置失败，请分别点击各个项目手动设置！！！！！", App.Message(app.EnterUid("RT-ALL-3").Single()));
                Assert.Equal("1", app.Text("textBox_usedCount"));
            }
        }

        [Fact]
        public void EnterInTheUidBoxWritesEachCheckedItemToAHichipCamera()
        {
            using (var app = new App())
            {
                ReadyForOneKey(app, Hichip, 0);
                // No message box opens for the 8081 camera, and its MAC status arrives later than
                // the other statuses.
                Assert.Empty(app.EnterUid("HX-ALL-1"));
                Assert.Equal(new[] { Hichip + " 成功写入 user1", Hichip + " 成功写入 HX-ALL-1", Hichip + " 成功写入 ELTETO : IPROBOT 3-PIR" },
                    new[] { "textBox_DDNSStatus", "textBox_UIDStatus", "textBox_BrandStatus" }.Select(app.Text));
                Assert.True(app.Until(() => app.Text("textBox_MACStatus") == "MAC地址写入成功!"), app.Text("textBox_MACStatus"));
            }
        }

        [Fact]
        public void RunTopReadBackChecksOnlyTheGivenValuesWithTheirOwnSpacing()
        {
            string reply = "var p2p_id = \"U1\";\r\nvar p2p_enable = \"1\";\r\nvar device_model = \"M\";\r\nvar ddnsenable_tvs = \"0\" ;\r\nvar ddns_username = \"user\";\r\n";
            // An empty or null expected value is not checked, so only the given values must match.
            Assert.True(GetRunTopCameraProperty.CheckTunTopAll(reply, "U1", "", "1", "", null, "M", "0", "", "user", ""));
            // When nothing is expected, even an empty reply passes.
            Assert.True(GetRunTopCameraProperty.CheckTunTopAll("", "", "", "", "", "", "", "", "", "", ""));
            Assert.False(GetRunTopCameraProperty.CheckTunTopAll(reply, "U2", "", "", "", "", "", "", "", "", ""));
            // An expected value that the reply does not hold makes the check fail.
            Assert.False(GetRunTopCameraProperty.CheckTunTopAll(reply, "", "", "", "admin", "", "", "", "", "", ""));
            // ddnsenable_tvs must keep its space before the semicolon; without the space, the
            // expected "0" is not found.
            Assert.False(GetRunTopCameraProperty.CheckTunTopAll(reply.Replace("\"0\" ;", "\"0\";"), "", "", "", "", "", "", "0", "", "", ""));
        }

        [Fact]
        public void HichipReadBackTakesAnySpacing()
        {
            // Extra spaces around the name, around the = and before the semicolon are all
            // accepted.
            Assert.True(GetRunTopCameraProperty.CheckTunTopAllHX("var  vendor = \"B\" ;\r\nvar product=\"M\";\r\n", "B", "M"));
            Assert.False(GetRunTopCameraProperty.CheckTunTopAllHX("var vendor=\"B\";\r\nvar product=\"N\";\r\n", "B", "M"));
            // The expected vendor "B" has no line in this reply, so the check fails even though a
            // product line is present.
            Assert.False(GetRunTopCameraProperty.CheckTunTopAllHX("var product=\"M\";\r\n", "B", ""));
        }
    }
}
