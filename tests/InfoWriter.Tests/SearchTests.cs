/*
 * Checks what a search lists and what selecting a camera sets on the form, using the three cameras
 * App starts on 127.0.0.2. It then calls each camera kind's reply parser directly on hand-made
 * replies. These parser tests fix the formats the form depends on: key=value lines, fixed byte
 * offsets, and var lines whose spacing before the semicolon differs from name to name.
 */
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace InfoWriter.Tests
{
    public class SearchTests
    {
        [Fact]
        public void SearchListsOneCameraOfEachKind()
        {
            using (var app = new App())
            {
                // The first column holds a serial read from the reply. For the 8082 camera this is
                // the fixed field at offset 153, which comes back padded with zero bytes (as the
                // offset test below shows), so the padding is trimmed before comparing.
                var listed = app.Search().Items.Cast<ListViewItem>().Select(item => item.Text.TrimEnd('\0') + " " + item.SubItems[1].Text);
                // Replies arrive in any order, so the listed lines are sorted before comparing.
                Assert.Equal(new[] { "5350C-SW-2.4.1 127.0.0.2:8082", "HXUID-00001 127.0.0.2:8081", "RTUID-00001 127.0.0.2:8083" }, listed.OrderBy(s => s));
            }
        }

        /// <summary>
        /// Each row gives a camera, its kind, the first model offered and whether the brand box
        /// shows. The brand flag also says whether the brand check box is enabled and checked. The
        /// MAC check box is enabled for 8081 and 8082 but checked only for 8081.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.2:8081", "海芯威视", "IPROBOT 3-PIR", true, true, true)]
        [InlineData("127.0.0.2:8082", "5350C", "IPROBOT 2", false, true, false)]
        [InlineData("127.0.0.2:8083", "朗通", "IP391W-HD", true, false, false)]
        public void SelectingACameraSetsItsKindModelsAndOneKeyChoices(string camera, string kind, string firstModel, bool brand, bool macEnabled, bool macChecked)
        {
            using (var app = new App())
            {
                app.Select(camera);
                Assert.Equal(camera, app.Text("textBox_SelectCamera"));
                Assert.Equal(kind, app.Text("textBox_camType"));
                var models = app.Get<ComboBox>("comboBox_CamModel");
                Assert.Equal(firstModel, models.Items[0]);
                Assert.True(models.Visible);
                // Only the 8082 kind comes with a model already chosen; the other two leave the
                // model text empty.
                Assert.Equal(kind == "5350C" ? "IPROBOT 2" : "", models.Text);
                Assert.Equal(brand, app.Get<ComboBox>("comboBox_CamBrand").Visible);
                var boxes = new[] { "checkBox_DDNS", "checkBox_UID", "checkBox_Brand", "checkBox_MAC" }.Select(app.Get<CheckBox>).ToArray();
                Assert.Equal(new[] { true, true, brand, macChecked }, boxes.Select(box => box.Checked));
                Assert.Equal(new[] { brand, macEnabled }, new[] { boxes[2].Enabled, boxes[3].Enabled });
            }
        }

        [Fact]
        public void HichipRepliesAreReadKeyByKeyToTheLineEnd()
        {
            string reply = "HDS/1.0 200 OK\r\nCSeq:1\r\n\r\nIP=10.0.0.7\r\nMASK=255.255.255.0\r\nHttp-Port=81\r\nDevice-ID=D1\r\nUID=U1\r\nSoftware-Version=V1.2.9\r\n";
            Assert.Equal("10.0.0.7", GetHichipCameraProperty.GetCameraInfo(reply, GetHichipCameraProperty.InfoType.IP));
            Assert.Equal("81", GetHichipCameraProperty.GetCameraInfo(reply, GetHichipCameraProperty.InfoType.Port));
            Assert.Equal("U1", GetHichipCameraProperty.GetCameraInfo(reply, GetHichipCameraProperty.InfoType.SN));
            Assert.Equal("V1.2.9", GetHichipCameraProperty.GetCameraInfo(reply, GetHichipCameraProperty.InfoType.SoftVersion));
            // A key that the reply lacks yields an empty string.
            Assert.Equal("", GetHichipCameraProperty.GetCameraInfo(reply, GetHichipCameraProperty.InfoType.Gateway));
            Assert.True(GetHichipCameraProperty.IsReply(reply, "1"));
            Assert.False(GetHichipCameraProperty.IsReply(reply.Replace("CSeq:1", "CSeq:8"), "1"));
            Assert.True(GetHichipCameraProperty.IsSuccess("CSeq:8\r\n[Success] set"));
            // The result depends on the bracketed tag, so the word Success after [Failed] does not
            // count.
            Assert.False(GetHichipCameraProperty.IsSuccess("CSeq:8\r\n[Failed] Success"));
        }

        [Fact]
        public void ReecamRepliesAreReadAtTheirOffsetsAndByteOrders()
        {
            byte[] reply = new byte[183];
            Encoding.ASCII.GetBytes("MO_I").CopyTo(reply, 0);
            reply[4] = 1;
            new byte[] { 192, 168, 1, 10 }.CopyTo(reply, 57);
            reply[85] = 0x1F;
            reply[86] = 0x90;
            reply[87] = 2;
            Encoding.ASCII.GetBytes("V5").CopyTo(reply, 153);
            Assert.Equal(1, GetReecamCameraProperty.GetOPCode(reply));
            Assert.Equal(IPAddress.Parse("192.168.1.10"), GetReecamCameraProperty.ByteToIP(reply, 57));
            // Bytes 0x1F then 0x90 read as 0x1F90 = 8080, so the port is stored high byte first;
            // the 8082 camera writes its port the same way.
            Assert.Equal(8080, GetReecamCameraProperty.GetPort(reply, 85));
            Assert.False(GetReecamCameraProperty.GetDHCPStatus(reply));
            // The string field is returned at its full 30 bytes, with its trailing zeros kept.
            Assert.Equal("V5" + new string('\0', 28), GetReecamCameraProperty.GetStringUTF8(reply, 153));
            // 13 is the length of the text that the 8082 camera writes at offset 23.
            Assert.Equal(13, GetReecamCameraProperty.GetByteArrary(reply, 23).Length);
        }

        [Fact]
        public void RunTopRepliesKeepTheirOwnSpacingBeforeTheSemicolon()
        {
            string reply = "VVVDEVS/2.0\r\ndevice-id:R1\r\ncmdtype:resp_search\r\n\r\nvar ip = \"10.0.0.8\" ;\r\nvar http-port = \"82\";\r\n"
                + "var p2p-id = \"P1\";\r\nvar dhcpflag = \"on\";\r\n";
            Assert.Equal("10.0.0.8", GetRunTopCameraProperty.GetCameraInfo(reply, GetRunTopCameraProperty.InfoType.IP));
            Assert.Equal("82", GetRunTopCameraProperty.GetCameraInfo(reply, GetRunTopCameraProperty.InfoType.Port));
            Assert.Equal("P1", GetRunTopCameraProperty.GetCameraInfo(reply, GetRunTopCameraProperty.InfoType.SN));
            Assert.Equal("R1", GetRunTopCameraProperty.GetCameraInfo(reply, GetRunTopCameraProperty.InfoType.DeviceID));
            // The ip line has a space before its semicolon, while http-port and p2p-id have none,
            // and each is read. The dhcpflag line here has no space where the 8083 camera puts
            // one, so it reads as empty.
            Assert.Equal("", GetRunTopCameraProperty.GetCameraInfo(reply, GetRunTopCameraProperty.InfoType.IsDHCP));
        }
    }
}
