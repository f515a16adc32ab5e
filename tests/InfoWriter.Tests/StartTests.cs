/*
 * Checks the state the form reaches once loaded in a fresh directory: the list columns, the bound
 * UDP ports, the two ini files, automatic search running and the first MAC counter value.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace InfoWriter.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadSetsUpTheListTheSocketsTheIniFilesAndAutoSearch()
        {
            using (var app = new App())
            {
                var columns = app.Get<ListView>("listView_searchedCamera").Columns.Cast<ColumnHeader>();
                Assert.Equal(new[] { "二维码", "IP地址和端口" }, columns.Select(c => c.Text));
                var ports = app.Get<List<Socket>>("UdpSocketList").Select(s => ((IPEndPoint)s.LocalEndPoint).Port);
                Assert.Contains(12222, ports);
                Assert.Contains(41032, ports);
                // Path.Combine returns a rooted second path unchanged. Where a C:\ path is not
                // rooted, as under Mono on Unix, the file lands inside the temporary directory
                // instead.
                Assert.True(File.Exists(Path.Combine(app.Directory, @"C:\elteto\EltetoDDNS.ini")));
                Assert.True(File.Exists(Path.Combine(app.Directory, @"C:\elteto\MacAddress.ini")));
                Assert.True(app.Get<CheckBox>("checkBox_AutoSearch").Checked);
                Assert.True(app.Get<Timer>("timer_SearchCamera").Enabled);
                Assert.Equal("0000000001", app.Get<TextBox>("textBox_MacAddress").Text);
            }
        }
    }
}
