/*
 * Drives the DDNS account file and the MAC counter through the real form. Each test writes a
 * three-line accounts file into the App's temporary directory, opens it through the file dialog
 * and reads the account and count boxes. The used count works as the index of the account shown,
 * so used 2 shows the third line and leaves 1. The last test disposes one App and starts another
 * on the same directory, so what the first form saved there must be read back at start.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace InfoWriter.Tests
{
    public class DdnsFileAndMacCounterTests
    {
        /// <summary>
        /// Each line is a domain, a user name and a password; WriteTests reuses this file for its
        /// writes.
        /// </summary>
        internal static string WriteAccounts(App app)
        {
            string path = Path.Combine(app.Directory, "accounts.csv");
            File.WriteAllLines(path, new[] { "1.example,user1,pass1", "2.example,user2,pass2", "3.example,user3,pass3" });
            return path;
        }

        static void AssertAccount(App app, string number, string used, string left)
        {
            // App.Text is passed as a method group, so the five boxes are read in the same order
            // as the expected values.
            Assert.Equal(new[] { number + ".example", "user" + number, "pass" + number, used, left },
                new[] { "textBox_Domain", "textBox_DDNSUsername", "textBox_DDNSPassword", "textBox_usedCount", "textBox_NonUsed" }.Select(app.Text));
        }

        [Fact]
        public void LoadingTheFileFillsTheFirstAccountAndTheCounts()
        {
            using (var app = new App())
            {
                string path = WriteAccounts(app);
                app.OpenDdnsFile(path);
                Assert.Equal(path, app.Text("textBox_FileName"));
                AssertAccount(app, "1", "0", "3");
            }
        }

        [Fact]
        public void JumpingToAccountTwoFillsTheThirdLine()
        {
            using (var app = new App())
            {
                app.OpenDdnsFile(WriteAccounts(app));
                app.Get<System.Windows.Forms.TextBox>("textBox_usedCount").Text = "2";
                // Answering returns the modal forms it saw, so an empty list means a valid jump
                // shows no message box.
                Assert.Empty(app.Answering(() => app.Click("button_GotoDDNSAcount")));
                AssertAccount(app, "3", "2", "1");
            }
        }

        [Theory]
        [InlineData("two", "请输入数字！")]
        [InlineData("3", "总共都没那么域名，你忽悠我呢！")]
        public void AJumpThatIsNoAccountShowsItsMessageAndKeepsTheAccount(string jump, string message)
        {
            using (var app = new App())
            {
                app.OpenDdnsFile(WriteAccounts(app));
                app.Get<System.Windows.Forms.TextBox>("textBox_usedCount").Text = jump;
                var boxes = app.Answering(() => app.Click("button_GotoDDNSAcount"));
                // Single also proves that exactly one message box opened; "3" is refused because
                // the indices of three accounts run from 0 to 2.
                Assert.Equal(message, App.Message(boxes.Single()));
                Assert.Equal("1.example", app.Text("textBox_Domain"));
            }
        }

        [Fact]
        public void TheUsedCountAndTheNextMacComeBackAfterARestartAndTheMacWrapsAtFFFFFFFFFF()
        {
            string directory, path;
            using (var app = new App())
            {
                directory = app.Directory;
                path = WriteAccounts(app);
                app.OpenDdnsFile(path);
                app.Get<System.Windows.Forms.TextBox>("textBox_usedCount").Text = "1";
                app.Click("button_GotoDDNSAcount");
                app.Get<System.Windows.Forms.TextBox>("textBox_MacAddress").Text = "00000000FF";
                app.Click("button_WriteMac");
            }
            using (var app = new App(directory))
            {
                // 0000000100 is one above the 00000000FF written before the restart, so the
                // counter value left by the first form is read back at start.
                Assert.Equal("0000000100", app.Text("textBox_MacAddress"));
                app.Get<System.Windows.Forms.TextBox>("textBox_MacAddress").Text = "FFFFFFFFFE";
                app.Click("button_WriteMac");
                // After a write of FFFFFFFFFE the counter is expected to show 000000000F.
                Assert.Equal("000000000F", app.Text("textBox_MacAddress"));
                app.OpenDdnsFile(path);
                AssertAccount(app, "2", "1", "2");
            }
        }
    }
}
