/*
 * Finds cameras on the local network over UDP and writes factory settings to the selected one: a
 * DDNS account, a P2P UID, a MAC address, and vendor and model strings. Main_Load binds UDP
 * sockets on every local IPv4 address and starts one blocking receive loop per socket, then
 * SearchCamera broadcasts search packets through all of them. DealWithReceiveMessage tells the
 * three camera types apart by the tag that opens each reply (MO_I, HDS, VVV), and AddCameraToList
 * adds each new camera on the UI thread. Selecting a row fills the form, and each write handler
 * branches on the type string in textBox_camType to build its CGI request. Two INI files keep the
 * DDNS progress and the MAC counter across runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace InfoWriter
{
    public partial class Main : Form
    {
        /// <summary>
        /// Signature used to hand a parsed camera from a receive thread to AddCameraToList on the
        /// UI thread through Control.Invoke.
        /// </summary>
        private delegate void DealWithCameraDelegate(Camera camera);

        /// <summary>
        /// SearchCamera increments this shared counter once per search.
        /// </summary>
        public static int csq = 1;
        /// <summary>
        /// Stores, per DDNS file, how many accounts have been used: the file path is the section
        /// and the count is under key Used. ReadIniAndRSV reads and rewrites it.
        /// </summary>
        INI usedDDNSIniFile;
        /// <summary>
        /// Holds the MAC counter in section Current, key MAC. Main_Load restores it into
        /// textBox_MacAddress, and button_WriteMac_Click saves each incremented value.
        /// </summary>
        INI usedMACIniFile;
        /// <summary>
        /// DDNS account list, set by button_OpenDDNSFile_Click. ReadIniAndRSV returns early while
        /// textBox_FileName is empty, and only that handler fills the read-only box, so the CSV is
        /// read only after a file has been opened.
        /// </summary>
        CSV csvFile;

        /// <summary>
        /// Supplies the local addresses that Main_Load binds sockets on, after the wildcard
        /// address.
        /// </summary>
        PCNetwork pcnetwork = new PCNetwork();
        /// <summary>
        /// All bound UDP sockets. For each local address this holds either two sockets (ports 12222
        /// and 41032) or one fallback socket on a random port. SearchCamera and the HDS set-MAC
        /// path send on every entry.
        /// </summary>
        List<Socket> UdpSocketList = new List<Socket>();

        /// <summary>
        /// Cameras in the same order as the rows of listView_searchedCamera. AddCameraToList
        /// appends to both, and SearchCamera clears both on the UI thread. The selection and
        /// double-click handlers index camList with the row index, so the two must stay aligned.
        /// </summary>
        BindingList<Camera> camList = new BindingList<Camera>();

        /// <summary>
        /// Identifier created once in Main_Load and sent in the search and set-MAC packets.
        /// </summary>
        string clientID = "";
        /// <summary>
        /// Device ID of the selected camera, needed by the UDP set-MAC message. It is set on
        /// selection and taken again in AddCameraToList when a camera with the selected URL is
        /// found again after a refresh.
        /// </summary>
        string deviceID = "";

        /// <summary>
        /// Line count of the open DDNS CSV and the upper bound for the used counter. It is zero
        /// until a file is opened.
        /// </summary>
        int DDNSCount = 0;

        /// <summary>
        /// Null until a row is selected. The handlers read its CamType, which keeps the type string
        /// set by the receive branch that created it.
        /// </summary>
        Camera selectedCamera = null;

        /// <summary>
        /// Keeps the bind-error message box from repeating. Index 0 is IPAddress.Any, and the flag
        /// is set after it binds or fails. The message therefore appears only when the wildcard
        /// bind fails, and later per-adapter failures stay silent.
        /// </summary>
        bool isShowBindError = false;

        /// <summary>
        /// Software version of the selected camera. It is null for types whose replies carry none.
        /// The HDS set-MAC message includes it, and the MAC checkbox default depends on whether it
        /// starts with V1.2.
        /// </summary>
        string softv = null;


        public Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form loads. It binds the sockets and starts their receive loops,
        /// makes sure both INI files exist, creates clientID, runs a first search, restores the
        /// saved MAC counter, and ticks auto search. Ticking auto search starts the five-second
        /// search timer through checkBox_CheckedChanged.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            //设置相机列表中的列标题和位置
            listView_searchedCamera.Columns.Add("二维码", 200, HorizontalAlignment.Left);
            // AddCameraToList fills column 0 with the camera's SN and column 1 with its URL text.
            listView_searchedCamera.Columns.Add("IP地址和端口", 200, HorizontalAlignment.Left);

            Random r = new Random();
            // Base of the fallback ports: address i gets port + i. For example, with port 20000
            // the third address (i = 2) falls back to 20002. Next excludes its upper bound, so
            // port is at most 50299.
            int port = r.Next(10300, 50300);

            // IPAddress.Any is placed first so that i == 0 is the wildcard bind, which the
            // isShowBindError logic depends on.
            List<IPAddress> localIPs = new List<IPAddress>();
            localIPs.Add(IPAddress.Any);
            localIPs.AddRange(pcnetwork.GetAllIPs());

            //绑定两个端口，并开始等待接收数据           
            for (int i = 0; i < localIPs.Count; i++)
            {
                int first = UdpSocketList.Count;    //这个网卡的socket在列表中的开始位置
                // Both fixed ports must bind for this address. If either bind, or the start of a
                // receive loop, throws, the catch removes whatever was added for this address.
                try
                {
                    IPEndPoint endpoint = new IPEndPoint(localIPs[i], 12222);
                    // AddressFamily.InterNetwork makes every socket IPv4 only.
                    UdpSocketList.Add(new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp));
                    UdpSocketList[first].Bind(endpoint);

                    IPEndPoint endpoint1 = new IPEndPoint(localIPs[i], 41032);
                    UdpSocketList.Add(new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp));
                    UdpSocketList[first + 1].Bind(endpoint1);

                    // BeginInvoke on the delegate runs ReceiveUDP on a thread-pool thread. Its
                    // loop blocks in Receive, so each bound socket keeps one pool thread busy
                    // while it receives.
                    new Action<Socket>(ReceiveUDP).BeginInvoke(UdpSocketList[first], null, null);
                    new Action<Socket>(ReceiveUDP).BeginInvoke(UdpSocketList[first + 1], null, null);
                    if (i == 0)    //只有第一次的时候才提示错误信息，没必要每个网卡的错误信息都提示出来
                    {
                        isShowBindError = true;
                    }
                }
                catch
                {
                    if (!isShowBindError)   //只有没有提示过错误信息才提示
                    {
                        MessageBox.Show("Port 12222 or port 41032 Bind Error, some HD cameras may not be searched!");
                        isShowBindError = true;
                    }
                    try
                    {
                        //关掉这个网卡绑定失败的socket，换成一个随机端口的socket
                        UdpSocketList.GetRange(first, UdpSocketList.Count - first).ForEach(socket => socket.Close());
                        // Removes only this address's entries, from first to the end. For example,
                        // with first = 2 and Count = 4, indices 2 and 3 go, and the sockets of
                        // earlier addresses stay.
                        UdpSocketList.RemoveRange(first, UdpSocketList.Count - first);
                        // One fallback socket on a random port, so searches can still go out
                        // through this address and replies to that port are still received.
                        IPEndPoint endpoint = new IPEndPoint(localIPs[i], port + i);
                        UdpSocketList.Add(new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp));
                        UdpSocketList[first].Bind(endpoint);
                        new Action<Socket>(ReceiveUDP).BeginInvoke(UdpSocketList[first], null, null);
                    }
                    catch
                    {
                    }
                }
            }

            //检查写入的配置文件和mac地址（或者uid）文件是否存在，不存在创建
            if (!Directory.Exists(@"C:\elteto\"))
            {
                Directory.CreateDirectory(@"C:\elteto\");
            }
            if (!File.Exists(@"C:\elteto\EltetoDDNS.ini"))
            {
                // File.Create returns an open FileStream. Closing it at once releases the handle
                // before the INI object uses the file.
                File.Create(@"C:\elteto\EltetoDDNS.ini").Close();
            }
            usedDDNSIniFile = new INI(@"C:\elteto\EltetoDDNS.ini");

            if (!File.Exists(@"C:\elteto\MacAddress.ini"))
            {
                File.Create(@"C:\elteto\MacAddress.ini").Close();
            }
            usedMACIniFile= new INI(@"C:\elteto\MacAddress.ini");


            // Guid.ToString gives 36 characters with four hyphens. Replacing each hyphen with
            // three letters makes 44, and Substring keeps the first 29. The ID is therefore VVV
            // plus 29 upper-case characters, 32 in all.
            clientID = "VVV" + Guid.NewGuid().ToString().Replace("-", "TVS").ToUpper().Substring(0, 29);

            //进行第一次搜索设备
            SearchCamera();

            // A failed INI read is ignored, so the designer default 0000000001 stays in the MAC
            // box.
            try
            {
                string MacAddress = usedMACIniFile.ReadValue("Current", "MAC");
                // An empty value means no MAC has been saved yet, and the box then keeps its
                // default.
                if (MacAddress != "")
                {
                    textBox_MacAddress.Text = MacAddress;
                }
            }
            catch { }

            //默认选中自动搜索
            checkBox_AutoSearch.Checked = true;
        }

        private void button_Open_Click(object sender, EventArgs e)
        {
            if (textBox_SelectCamera.Text != "")
            {
                System.Diagnostics.Process.Start("http://" + textBox_SelectCamera.Text);
            }
        }

        /// <summary>
        /// Copies the chosen camera's fields into the form and sets up the model and brand controls
        /// and the MAC checkbox for its type. It ticks DDNS and UID every time, so the one-click
        /// write includes them by default. The event also fires on deselection, which the count
        /// check ignores.
        /// </summary>
        private void listView_searchedCamera_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (listView_searchedCamera.SelectedItems.Count > 0)
            {
                // SelectedItems[0] is the only selection, because MultiSelect is off in the
                // designer. Its Index is also the camera's position in camList.
                selectedCamera = camList[listView_searchedCamera.SelectedItems[0].Index];
                textBox_SelectCamera.Text = selectedCamera.cameraURL.ToString();
                textBox_camType.Text = selectedCamera.CamType;
                deviceID = selectedCamera.DeviceID;
                checkBox_DDNS.Checked = true;
                checkBox_UID.Checked = true;
                softv = selectedCamera.SoftwareVersion;

                // MO_I type: the model list is shown. The brand is hidden and kept out of the
                // one-click write. The MAC is writable but unticked by default.
                if (textBox_camType.Text == "5350C")
                {
                    label_CamModel.Visible = true;

                    // Clears the selection first. Any text that is not one of this type's five
                    // models is then blanked, so a model left over from another type is not sent.
                    comboBox_CamModel.SelectedItem = "";
                    if(comboBox_CamModel.Text != "IPROBOT 2" && comboBox_CamModel.Text != "JPT3818W" && comboBox_CamModel.Text != "MINI319W p2p" && comboBox_CamModel.Text != "IP602W p2p" && comboBox_CamModel.Text != "IP391W p2p")
                    {
                        comboBox_CamModel.Text = "";
                    }

                    comboBox_CamModel.Items.Clear();
                    string[] childItem = { "IPROBOT 2", "JPT3818W", "MINI319W p2p", "IP602W p2p", "IP391W p2p" };
                    comboBox_CamModel.Items.AddRange(childItem);
                    comboBox_CamModel.Visible = true;
                    // camModelSelection is the last index reported by
                    // comboBox_CamModel_SelectedIndexChanged. The Count check stops an index from
                    // a longer list, such as 6, from being applied to this five-item list.
                    if (comboBox_CamModel.Items.Count > camModelSelection)
                    {
                        comboBox_CamModel.SelectedIndex = camModelSelection;
                    }

                    label_CamBrand.Visible = false;
                    comboBox_CamBrand.Visible = false;
                    checkBox_Brand.Checked = false;
                    checkBox_Brand.Enabled = false;

                    checkBox_MAC.Enabled = true;
                    checkBox_MAC.Checked = false;
                }
                else if (textBox_camType.Text == "朗通")
                {
                    // VVV type: model and brand are both shown, brand is ticked for the one-click
                    // write, and MAC writing is disabled because button_WriteMac_Click refuses
                    // this type.
                    label_CamModel.Visible = true;

                    comboBox_CamModel.SelectedItem = "";
                    if (comboBox_CamModel.Text != "IP391W-HD" && comboBox_CamModel.Text != "TH671" && comboBox_CamModel.Text != "IPROBOT 3-C" && comboBox_CamModel.Text != "IP661" && comboBox_CamModel.Text != "IP692" && comboBox_CamModel.Text != "IP661S")
                    {
                        comboBox_CamModel.Text = "";
                    }
                    comboBox_CamModel.Items.Clear();
                    string[] childItem = { "IP391W-HD", "TH671", "IPROBOT 3-C", "IP661", "IP692", "IP661S" };
                    comboBox_CamModel.Items.AddRange(childItem);
                    comboBox_CamModel.Visible = true;

                    label_CamBrand.Visible = true;
                    comboBox_CamBrand.Visible = true;
                    checkBox_Brand.Checked = true;
                    checkBox_Brand.Enabled = true;

                    checkBox_MAC.Enabled = false;
                    checkBox_MAC.Checked = false;
                }
                else if (textBox_camType.Text == "海芯威视")
                {
                    // HDS type: the list is rebuilt without clearing any typed text. Model and
                    // brand are shown, and brand is ticked.
                    comboBox_CamModel.Items.Clear();
                    string[] childItem = { "IPROBOT 3-PIR", "TH661-PIR", "TH672", "JPT3818W-HD", "JPT3815W-HD", "TR-3818W", "JPT3815W", "IPROBOT 4" };
                    comboBox_CamModel.Items.AddRange(childItem);
                    label_CamModel.Visible = true;
                    comboBox_CamModel.Visible = true;

                    label_CamBrand.Visible = true;
                    comboBox_CamBrand.Visible = true;
                    checkBox_Brand.Checked = true;
                    checkBox_Brand.Enabled = true;

                    // IndexOf == 0 is a prefix test. For example, V1.2.5 enables and ticks MAC
                    // writing, while V2.0 or a null version disables it.
                    if (softv != null && softv.IndexOf("V1.2") == 0)
                    {
                        checkBox_MAC.Enabled = true;
                        checkBox_MAC.Checked = true;
                    }
                    else
                    {
                        checkBox_MAC.Enabled = false;
                        checkBox_MAC.Checked = false;
                    }
                }
            }
        }

        private void listView_searchedCamera_DoubleClick(object sender, EventArgs e)
        {
            if (listView_searchedCamera.SelectedItems.Count > 0)
            {
                // Same as button_Open, but reads the URL from camList for the selected row instead
                // of from the text box.
                System.Diagnostics.Process.Start("http://" + camList[listView_searchedCamera.SelectedItems[0].Index].cameraURL.ToString());
            }
        }

        /// <summary>
        /// Writes the MAC in textBox_MacAddress to the selected camera and advances the counter.
        /// The box holds the last ten hex digits, and the first byte is always 00. The incremented
        /// value is saved to the INI before the camera is contacted, so a failed write still uses
        /// up the value. HDS cameras get a UDP message whose reply is handled later in
        /// DealWithReceiveMessage. Other types get a blocking HTTP call through SetMacAddress.
        /// </summary>
        private void button_WriteMac_Click(object sender, EventArgs e)
        {
            // The VVV type is refused before any counter change.
            if (textBox_camType.Text == "朗通")
            {
                textBox_MACStatus.BackColor = Color.Red;
                textBox_MACStatus.Text = "暂时不支持写朗通机器的mac地址，朗通机器mac地址会自动生成！";
                return;
            }

            if (textBox_MacAddress.Text == "")
            {
                textBox_MACStatus.BackColor = Color.Red;
                textBox_MACStatus.Text = "当前没有MAC地址！";
                return;
            }

            // A space inside the digits would break the hex parse and the pair split, so it is
            // rejected with its own message.
            if (textBox_MacAddress.Text.Contains(" "))
            {
                textBox_MACStatus.BackColor = Color.Red;
                textBox_MACStatus.Text = "请删除多余的空格！";
                return;
            }

            textBox_MACStatus.BackColor = Color.Blue;
            textBox_MACStatus.ForeColor = Color.White;
            textBox_MACStatus.Text = "正在写入MAC地址";

            //这里直接读取现有的mac地址，然后在此基础上进行加一
            long tmpMacAddress;
            try
            {
                // Convert.ToInt64 in base 16 throws on non-hex text such as 00000000G1. The catch
                // then shows the invalid-MAC message without touching the saved counter.
                tmpMacAddress = GetLongFromString(textBox_MacAddress.Text);
            }
            catch
            {
                ShowError();    //不是十六进制数的mac地址
                return;
            }
            // Worked example: 0000000001 becomes 1, then 2, and is saved as 0000000002. At
            // FFFFFFFFFE the sum reaches the limit and wraps to 15, which is stored as 000000000F.
            tmpMacAddress += 1;
            if (tmpMacAddress >= 1099511627775L)
            {
                tmpMacAddress = 15L;    //mac地址到了00FFFFFFFFFF则重置为00000000000F
            }

            // actualWriteMacAddress is the next value to use, not the one written now. The camera
            // receives the current box text, and the box moves to the new value only afterwards.
            string actualWriteMacAddress = GetStringFromLong(tmpMacAddress);
            usedMACIniFile.Write("Current", "MAC", actualWriteMacAddress);

            if (textBox_camType.Text == "海芯威视")
            {
                //使用UDP设置MAC地址
                //只用不同的socket尝试发送下，看看是否有不同的socket可以正确设置mac地址
                try
                {
                    // The same set-MAC message goes out on every socket, since any adapter may be
                    // the one that reaches the camera. A CSeq:8 reply on any socket stops the
                    // failure timer.
                    foreach (Socket udpSocket in UdpSocketList)
                    {
                        // The full address is built as 00: plus the ten digits split into pairs.
                        // For example, 0000000001 gives 00:00:00:00:00:01. Text shorter than ten
                        // characters makes GetClonMacAddress throw, and the catch reports it.
                        SendHichipUDP.SendSetMACAddressUDPMessage(udpSocket, clientID, deviceID, textBox_CamUsername.Text, textBox_CamPassword.Text, "00:" + GetClonMacAddress(textBox_MacAddress.Text),softv);
                    }
                    textBox_MacAddress.Text = actualWriteMacAddress;
                    // Starts the 6000 ms failure timer. A matching reply disables it in
                    // DealWithReceiveMessage. Otherwise timer_SetMacAddressFailed_Tick shows the
                    // failure.
                    timer_SetMacAddressFailed.Enabled = true;
                }
                catch
                {
                    ShowError();    //mac地址不足十位
                }
            }
            else
            {
                //使用TCP写入mac地址
                if (SetMacAddress(textBox_SelectCamera.Text, "00" + textBox_MacAddress.Text, textBox_CamUsername.Text, textBox_CamPassword.Text))
                {
                    textBox_MACStatus.BackColor = Color.Green;
                    textBox_MACStatus.Text = textBox_SelectCamera.Text + " 成功写入 " + "00" + textBox_MacAddress.Text;
                }
                else
                {
                    textBox_MACStatus.BackColor = Color.Red;
                    textBox_MACStatus.Text = textBox_SelectCamera.Text + " Mac地址 " + "00" + textBox_MacAddress.Text + " 写入失败";
                }

                // The counter moves on whether or not the HTTP write succeeded, matching the value
                // already saved to the INI.
                textBox_MacAddress.Text = actualWriteMacAddress;
                // timer_ClearShow resets green status boxes after its 5000 ms interval, and red
                // results stay visible.
                timer_ClearShow.Enabled = true;
            }
        }

        private void Main_Activated(object sender, EventArgs e)
        {
            // Whenever the form is activated, focus goes back to the UID box, whose Enter key
            // starts the one-click write.
            textBox_UID.Focus();
        }

        /// <summary>
        /// One-click write, also triggered by Enter in the UID box. For the VVV type, all ticked
        /// settings go in one set request, followed by one get request to check them. For other
        /// types it calls the individual handlers in the order DDNS, MAC, UID, brand, and each
        /// reports in its own status box.
        /// </summary>
        private void button_AllEnter_Click(object sender, EventArgs e)
        {
            //朗通机器的一键配置功能
            if (textBox_camType.Text == "朗通")
            {
                if (textBox_SelectCamera.Text == "")
                {
                    textBox_DDNSStatus.BackColor = Color.Red;
                    textBox_DDNSStatus.Text = "请选择机器！";
                    return;
                }
                if (textBox_DDNSUsername.Text == "")
                {
                    textBox_DDNSStatus.BackColor = Color.Red;
                    textBox_DDNSStatus.Text = "没有域名可以写！";
                    return;
                }

                if (selectedCamera.CamType == "5350C")
                {
                    if (comboBox_CamModel.SelectedIndex < 0)
                    {
                        textBox_UIDStatus.BackColor = Color.Red;
                        textBox_UIDStatus.Text = "请选择机型！";
                        return;
                    }
                }
                if (textBox_SelectCamera.Text == "")
                {
                    textBox_UIDStatus.BackColor = Color.Red;
                    textBox_UIDStatus.Text = "请选择机器！";
                    return;
                }
                if (textBox_UID.Text == "")
                {
                    textBox_UIDStatus.BackColor = Color.Red;
                    textBox_UIDStatus.Text = "UID为空";
                    return;
                }
                if (textBox_UID.Text.Contains(" "))
                {
                    textBox_UIDStatus.BackColor = Color.Red;
                    textBox_UIDStatus.Text = "请删除多余的空格！";
                    return;
                }

                // Model and brand are required on this path even when the brand box is unticked.
                if (comboBox_CamModel.Text == "")
                {
                    MessageBox.Show("请选择或者输入机型！");
                    return;
                }
                if (comboBox_CamBrand.Text == "")
                {
                    MessageBox.Show("请选择或者输入机器品牌！");
                    return;
                }

                textBox_DDNSStatus.ForeColor = Color.White;
                textBox_DDNSStatus.BackColor = Color.Blue;
                textBox_DDNSStatus.Text = "正在写入，请稍后";
                // Refresh repaints the status boxes now. The web requests that follow block the UI
                // thread until they finish or reach their 10 s timeout.
                this.Refresh();

                textBox_UIDStatus.ForeColor = Color.White;
                textBox_UIDStatus.BackColor = Color.Blue;
                textBox_UIDStatus.Text = "正在写入，请稍后";
                this.Refresh();

                textBox_BrandStatus.ForeColor = Color.White;
                textBox_BrandStatus.BackColor = Color.Blue;
                textBox_BrandStatus.Text = "正在写入，请稍后";

                try
                {
                    // Lets HttpWebRequest accept camera responses whose headers fail strict HTTP
                    // parsing instead of throwing.
                    SetAllowUnsafeHeaderParsing20();

                    // Parameters are appended only for ticked boxes. For example, with DDNS and
                    // UID ticked the URL is the set command plus the ddns_* and p2p_* pairs. DDNS
                    // values are percent-escaped, and the others are appended as typed.
                    string request_url = "http://" + textBox_SelectCamera.Text + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=set";
                    if (checkBox_DDNS.Checked)
                    {
                        request_url += "&-ddns_enable=0&-ddns_username=" + Uri.EscapeDataString(textBox_DDNSUsername.Text) + "&-ddns_password=" + Uri.EscapeDataString(textBox_DDNSPassword.Text) + "&-ddns_domain=" + Uri.EscapeDataString(textBox_Domain.Text);
                    }
                    if (checkBox_UID.Checked)
                    {
                        request_url += "&-p2p_enable=1&-p2p_tran=tutk_tran&-p2p_pwd=admin&-p2p_uid=" + textBox_UID.Text;
                    }
                    if (checkBox_Brand.Checked)
                    {
                        request_url += "&-vender=" + comboBox_CamBrand.Text + "&-model=" + comboBox_CamModel.Text;
                    }

                    WebRequest request = WebRequest.Create(request_url);
                    request.Timeout = 10000;

                    WebResponse response = request.GetResponse();
                    Stream dataStream = response.GetResponseStream();
                    StreamReader reader = new StreamReader(dataStream);
                    string responseFromServer = reader.ReadToEnd();
                    dataStream.Close();
                    response.Close();

                    // Success is decided by substring: ok, OK, Ok or succe anywhere in the body
                    // counts.
                    if (responseFromServer.Contains("ok") ||
                        responseFromServer.Contains("OK") ||
                        responseFromServer.Contains("Ok") ||
                        responseFromServer.Contains("succe"))
                    {
                        if (textBox_camType.Text == "朗通")
                        {
                            //发一下GET命令查看摄像机是否设置成功
                            SetAllowUnsafeHeaderParsing20();
                            // Reads the settings back with the get action, because an ok reply
                            // alone is not taken as proof.
                            WebRequest myWebRequest = WebRequest.Create("http://" + textBox_SelectCamera.Text + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=get");
                            myWebRequest.Timeout = 10000;

                            WebResponse myWebResponse = myWebRequest.GetResponse();
                            Stream ReceiveStream = myWebResponse.GetResponseStream();
                            StreamReader readerX = new StreamReader(ReceiveStream);
                            string responStr = readerX.ReadToEnd();
                            ReceiveStream.Close();
                            myWebResponse.Close();

                            // Each value just sent is expected in the read-back: the UID, the
                            // fixed P2P values tutk_tran, 1 and admin, brand, model, DDNS enable
                            // 0, domain, user and password.
                            if (!GetRunTopCameraProperty.CheckTunTopAll(responStr, textBox_UID.Text, "tutk_tran", "1", "admin", comboBox_CamBrand.Text, comboBox_CamModel.Text, "0", textBox_Domain.Text, textBox_DDNSUsername.Text, textBox_DDNSPassword.Text))
                            {
                                MessageBox.Show("存在部分设置失败，请分别点击各个项目手动设置！！！！！");
                                return;
                            }
                        }


                        //全部写入成功
                        textBox_DDNSStatus.BackColor = Color.Green;
                        textBox_DDNSStatus.Text = textBox_SelectCamera.Text + " 成功写入 " + textBox_DDNSUsername.Text;
                        // Argument 1 advances the used counter and loads the next CSV account into
                        // the form for the next camera.
                        ReadIniAndRSV(1);

                        textBox_UIDStatus.BackColor = Color.Green;
                        textBox_UIDStatus.Text = textBox_SelectCamera.Text + " 成功写入 " + textBox_UID.Text;
                        // Clears the UID so the next one can be entered straight away.
                        textBox_UID.Text = "";

                        textBox_BrandStatus.BackColor = Color.Green;
                        textBox_BrandStatus.Text = textBox_SelectCamera.Text + " 成功写入 " + comboBox_CamBrand.Text + " : " + comboBox_CamModel.Text;

                        MessageBox.Show("全部设置成功！");
                        timer_ClearShow.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("存在部分设置失败，请分别点击各个项目手动设置！！！！");
                    }
                }
                catch
                {
                    // Network errors, timeouts and read-back failures that throw all end here,
                    // with the same message as a reply without ok.
                    MessageBox.Show("存在部分设置失败，请分别点击各个项目手动设置！！！！");
                }
            }
            else
            {
                //一键写入其他机器的配置
                if (checkBox_DDNS.Checked)
                {
                    // Each handler checks its own inputs and reports in its own status box, so one
                    // failing does not stop the next.
                    button_WriteDDNS_Click(sender, e);
                }
                if (checkBox_MAC.Checked)
                {
                    button_WriteMac_Click(sender, e);
                }
                if (checkBox_UID.Checked)
                {
                    button_UID_Click(sender, e);
                }
                if (checkBox_Brand.Checked)
                {
                    button_WriteRuntopModelAndBrand_Click(sender, e);
                }
            }
        }

        private void textBox_UID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the UID box runs the one-click write, with this text box as sender.
                button_AllEnter_Click(sender, e);
            }
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking starts the search timer (designer interval 5000 ms). Unticking stops it.
            if (checkBox_AutoSearch.Checked)
            {
                timer_SearchCamera.Enabled = true;
            }
            else
            {
                timer_SearchCamera.Enabled = false;
            }
        }

        private void timer_SearchCamera_Tick(object sender, EventArgs e)
        {
            SearchCamera();
        }

        private void button_OpenDDNSFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            // FilterIndex is 1-based, so 1 selects the first filter, all files.
            file.Filter = "文件 (*.*)|*.*|IP3专用 DDNS 文件 (*.ip3ddns)|*.ip3ddns|ELTETO DDNS 文件 (*.ddns)|*.ddns";
            file.FilterIndex = 1;

            if (file.ShowDialog(this) == DialogResult.OK)
            {
                // Loads the chosen CSV, counts its lines, and then ReadIniAndRSV(0) moves to the
                // account stored for this file path. A path seen for the first time starts at 0.
                textBox_FileName.Text = file.FileName; //得到展现文件名           
                csvFile = new CSV(textBox_FileName.Text);//得到文件内容的类
                DDNSCount = csvFile.GetLineCount();
                ReadIniAndRSV(0);
            }
        }

        /// <summary>
        /// Writes the current DDNS account to the selected camera. For the VVV type the result is
        /// checked with a read-back. On success the form moves to the next CSV account.
        /// </summary>
        private void button_WriteDDNS_Click(object sender, EventArgs e)
        {
            if (textBox_SelectCamera.Text == "")
            {
                textBox_DDNSStatus.BackColor = Color.Red;
                textBox_DDNSStatus.Text = "请选择机器！";
                return;
            }
            if (textBox_DDNSUsername.Text == "")
            {
                textBox_DDNSStatus.BackColor = Color.Red;
                textBox_DDNSStatus.Text = "没有域名可以写！";
                return;
            }
            textBox_DDNSStatus.ForeColor = Color.White;
            textBox_DDNSStatus.BackColor = Color.Blue;
            textBox_DDNSStatus.Text = "正在写入，请稍后";
            this.Refresh();

            // textBox_usedCount shows how many accounts have been used. Once it reaches DDNSCount,
            // none are left. For example, with 100 lines and 100 used, nothing is sent.
            if (Convert.ToInt32(textBox_usedCount.Text) >= DDNSCount)
            {
                textBox_DDNSStatus.BackColor = Color.Red;
                textBox_DDNSStatus.Text = "域名文件写完了！";
                return;
            }

            // AALL is the region argument, which only the MO_I-type URL in SetDDNS uses.
            if (SetDDNS(textBox_SelectCamera.Text, textBox_Domain.Text, textBox_DDNSUsername.Text, textBox_DDNSPassword.Text, "AALL",textBox_CamUsername.Text, textBox_CamPassword.Text))
            {
                if (textBox_camType.Text == "朗通")
                {
                    //发一下GET命令查看摄像机是否设置成功
                    SetAllowUnsafeHeaderParsing20();
                    WebRequest myWebRequest = WebRequest.Create("http://" + textBox_SelectCamera.Text + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=get");
                    myWebRequest.Timeout = 10000;

                    string responStr = "";    //读不回来时为空，下面的检查不通过，显示写入失败
                    try
                    {
                        WebResponse myWebResponse = myWebRequest.GetResponse();
                        Stream ReceiveStream = myWebResponse.GetResponseStream();
                        StreamReader reader = new StreamReader(ReceiveStream);
                        responStr = reader.ReadToEnd();
                        ReceiveStream.Close();
                        myWebResponse.Close();
                    }
                    catch
                    {
                    }

                    // Only the DDNS enable flag 0 and the three DDNS values are passed for
                    // checking, and the remaining arguments are empty.
                    if (!GetRunTopCameraProperty.CheckTunTopAll(responStr, "", "", "", "", "", "", "0", textBox_Domain.Text, textBox_DDNSUsername.Text, textBox_DDNSPassword.Text))
                    {
                        textBox_DDNSStatus.BackColor = Color.Red;
                        textBox_DDNSStatus.Text = textBox_SelectCamera.Text + " 域名 " + textBox_DDNSUsername.Text + " 写入失败";
                        return;
                    }
                }
                textBox_DDNSStatus.BackColor = Color.Green;
                textBox_DDNSStatus.Text = textBox_SelectCamera.Text + " 成功写入 " + textBox_DDNSUsername.Text;
                // ReadIniAndRSV(1) runs only on success, so a failed write leaves the same account
                // ready for a retry.
                ReadIniAndRSV(1);//在每一次成功写入域名后，都修改一下配置文件！这个函数和函数button_GotoDDNSAcount_Click很像
            }
            else
            {
                textBox_DDNSStatus.BackColor = Color.Red;
                textBox_DDNSStatus.Text = textBox_SelectCamera.Text + " 域名 " + textBox_DDNSUsername.Text + " 写入失败";
            }

            // Starts the 5 s timer that resets a green status.
            timer_ClearShow.Enabled = true;
        }

        private void timer_ClearShow_Tick(object sender, EventArgs e)
        {
            // Only green boxes are reset, so red failures and blue in-progress states stay on
            // screen. The text is left in place, and only the colours change.
            if (textBox_DDNSStatus.BackColor == Color.Green)
            {
                textBox_DDNSStatus.BackColor = System.Drawing.SystemColors.Control;
                textBox_DDNSStatus.ForeColor = Color.Black;
            }
            if (textBox_MACStatus.BackColor == Color.Green)
            {
                textBox_MACStatus.BackColor = System.Drawing.SystemColors.Control;
                textBox_MACStatus.ForeColor = Color.Black;
            }
            if (textBox_UIDStatus.BackColor == Color.Green)
            {
                textBox_UIDStatus.BackColor = System.Drawing.SystemColors.Control;
                textBox_UIDStatus.ForeColor = Color.Black;
            }
            if (textBox_BrandStatus.BackColor == Color.Green)
            {
                textBox_BrandStatus.BackColor = System.Drawing.SystemColors.Control;
                textBox_BrandStatus.ForeColor = Color.Black;
            }

            // The timer switches itself off, so each enabling gives exactly one reset.
            timer_ClearShow.Enabled = false;
        }

        private void timer_SetMacAddressFailed_Tick(object sender, EventArgs e)
        {
            //设置海芯摄像头成功的话，会将timer_SetMacAddressFailed_Tick取消
            textBox_MACStatus.BackColor = Color.Red;
            textBox_MACStatus.ForeColor = Color.White;
            textBox_MACStatus.Text = "MAC地址写入失败!";

            // One-shot: it fires once per set-MAC attempt unless a reply disabled it first.
            timer_SetMacAddressFailed.Enabled = false;
        }

        private void button_UID_Click(object sender, EventArgs e)
        {
            // For the MO_I type, SetUID picks its URL by model index, so a model must be selected.
            if (selectedCamera != null && selectedCamera.CamType == "5350C")
            {
                if (comboBox_CamModel.SelectedIndex < 0)
                {
                    textBox_UIDStatus.BackColor = Color.Red;
                    textBox_UIDStatus.Text = "请选择机型！";
                    return;
                }
            }
            if (textBox_SelectCamera.Text == "")
            {
                textBox_UIDStatus.BackColor = Color.Red;
                textBox_UIDStatus.Text = "请选择机器！";
                return;
            }
            if (textBox_UID.Text == "")
            {
                textBox_UIDStatus.BackColor = Color.Red;
                textBox_UIDStatus.Text = "UID为空";
                return;
            }
            else
            {
                if (textBox_UID.Text.Contains(" "))
                {
                    textBox_UIDStatus.BackColor = Color.Red;
                    textBox_UIDStatus.Text = "请删除多余的空格！";
                    return;
                }
            }

            textBox_UIDStatus.ForeColor = Color.White;
            textBox_UIDStatus.BackColor = Color.Blue;
            textBox_UIDStatus.Text = "正在写入，请稍后";
            this.Refresh();

            // The text fields are passed as they are, so the UID written is exactly the text
            // checked above.
            if (SetUID(textBox_SelectCamera.Text, textBox_UID.Text, textBox_CamUsername.Text, textBox_CamPassword.Text))
            {
                if (textBox_camType.Text == "朗通")
                {
                    //发一下GET命令查看摄像机是否设置成功
                    SetAllowUnsafeHeaderParsing20();
                    WebRequest myWebRequest = WebRequest.Create("http://" + textBox_SelectCamera.Text + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=get");
                    myWebRequest.Timeout = 10000;

                    string responStr = "";    //读不回来时为空，下面的检查不通过，显示写入失败
                    try
                    {
                        WebResponse myWebResponse = myWebRequest.GetResponse();
                        Stream ReceiveStream = myWebResponse.GetResponseStream();
                        StreamReader reader = new StreamReader(ReceiveStream);
                        responStr = reader.ReadToEnd();
                        ReceiveStream.Close();
                        myWebResponse.Close();
                    }
                    catch
                    {
                    }

                    // Checks the UID and the fixed P2P values tutk_tran, 1 and admin that the set
                    // request sent, and leaves the other fields empty.
                    if (!GetRunTopCameraProperty.CheckTunTopAll(responStr, textBox_UID.Text, "tutk_tran", "1", "admin", "", "", "", "", "", ""))
                    {
                        textBox_UIDStatus.BackColor = Color.Red;
                        textBox_UIDStatus.Text = textBox_SelectCamera.Text + " UID " + textBox_UID.Text + " 写入失败";
                        return;
                    }
                }

                textBox_UIDStatus.BackColor = Color.Green;
                textBox_UIDStatus.Text = textBox_SelectCamera.Text + " 成功写入 " + textBox_UID.Text;
                // Clears the UID after success only, so a failed UID stays in the box for a retry.
                textBox_UID.Text = "";
            }
            else
            {
                textBox_UIDStatus.BackColor = Color.Red;
                textBox_UIDStatus.Text = textBox_SelectCamera.Text + " UID " + textBox_UID.Text + " 写入失败";
            }

            timer_ClearShow.Enabled = true;
            // Puts focus back in the UID box so the next entry and Enter can follow at once.
            textBox_UID.Focus();
        }

        /// <summary>
        /// Last index reported by the model combo. The selection handler re-applies it after
        /// rebuilding the model list.
        /// </summary>
        private int camModelSelection = 0;
        private void comboBox_CamModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            camModelSelection = comboBox_CamModel.SelectedIndex;
        }

        //朗通新机型设置摄像机和相关通用功能！
        private void button_WriteRuntopModelAndBrand_Click(object sender, EventArgs e)
        {
            // Brand and model text can be typed freely as well as picked, so only emptiness is
            // checked.
            if (comboBox_CamModel.Text == "")
            {
                MessageBox.Show("请选择或者输入机型！");
                return;
            }
            if (comboBox_CamBrand.Text == "")
            {
                MessageBox.Show("请选择或者输入机器品牌！");
                return;
            }
            textBox_BrandStatus.ForeColor = Color.White;
            textBox_BrandStatus.BackColor = Color.Blue;
            textBox_BrandStatus.Text = "正在写入，请稍后";

            try
            {
                SetAllowUnsafeHeaderParsing20();
                WebRequest myWebRequest;
                //海芯和Runtop（朗通）的方式不一样的
                if (textBox_camType.Text == "海芯威视")
                {
                    myWebRequest = WebRequest.Create("http://" + textBox_SelectCamera.Text + "/cgi-bin/hi3510/param.cgi?cmd=setvendorinfo&-vendor=" + comboBox_CamBrand.Text + "&-product=" + comboBox_CamModel.Text);
                }
                else
                {
                    myWebRequest = WebRequest.Create("http://" + textBox_SelectCamera.Text + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=set&-vender=" + comboBox_CamBrand.Text + "&-model=" + comboBox_CamModel.Text);
                }
                // The HDS and other-type URLs both receive the same timeout, credentials and
                // User-Agent. The cast to HttpWebRequest holds because the URL uses http.
                myWebRequest.Timeout = 10000;
                string username = textBox_CamUsername.Text;
                string password = textBox_CamPassword.Text;
                myWebRequest.Credentials = new NetworkCredential(username, password);
                ((HttpWebRequest)myWebRequest).UserAgent = "Mozilla/5.0 (Windows NT 6.1; Trident/7.0; rv:11.0) like Gecko";
                WebResponse myWebResponse = myWebRequest.GetResponse();
                Stream ReceiveStream = myWebResponse.GetResponseStream();
                StreamReader reader = new StreamReader(ReceiveStream);
                string responStr = reader.ReadToEnd();
                ReceiveStream.Close();
                myWebResponse.Close();
                // The same substring test as the other writers decides whether the set was
                // accepted.
                if (responStr.Contains("ok") || responStr.Contains("OK") || responStr.Contains("Ok") || responStr.Contains("succe"))
                {
                    //检查是否设置成功
                    bool isCheckSucc = true;
                    //发一下GET命令查看摄像机是否设置成功
                    if (textBox_camType.Text == "朗通")
                    {
                        SetAllowUnsafeHeaderParsing20();
                        WebRequest myWebRequest2 = WebRequest.Create("http://" + textBox_SelectCamera.Text + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=get");
                        myWebRequest2.Timeout = 10000;

                        WebResponse myWebResponse2 = myWebRequest2.GetResponse();
                        Stream ReceiveStream2 = myWebResponse2.GetResponseStream();
                        StreamReader reader2 = new StreamReader(ReceiveStream2);
                        string responStr2 = reader2.ReadToEnd();
                        ReceiveStream2.Close();
                        myWebResponse2.Close();

                        // Only brand and model are compared, and all other expected values are
                        // empty.
                        isCheckSucc = GetRunTopCameraProperty.CheckTunTopAll(responStr2, "", "", "", "", comboBox_CamBrand.Text, comboBox_CamModel.Text, "", "", "", "");
                    }
                    else if (textBox_camType.Text == "海芯威视")
                    {
                        //发一下GET命令查看摄像机是否设置成功
                        SetAllowUnsafeHeaderParsing20();
                        WebRequest myWebRequest2 = WebRequest.Create("http://" + textBox_SelectCamera.Text + "/cgi-bin/hi3510/param.cgi?cmd=getvendorinfo");
                        myWebRequest2.Credentials = new NetworkCredential(username, password);
                        ((HttpWebRequest)myWebRequest2).UserAgent = "Mozilla/5.0 (Windows NT 6.1; Trident/7.0; rv:11.0) like Gecko";
                        myWebRequest2.Timeout = 10000;

                        WebResponse myWebResponse2 = myWebRequest2.GetResponse();
                        Stream ReceiveStream2 = myWebResponse2.GetResponseStream();
                        StreamReader reader2 = new StreamReader(ReceiveStream2);
                        string responStr2 = reader2.ReadToEnd();
                        ReceiveStream2.Close();
                        myWebResponse2.Close();

                        // The HDS type has its own vendor read command, so it is checked with
                        // CheckTunTopAllHX against brand and model.
                        isCheckSucc = GetRunTopCameraProperty.CheckTunTopAllHX(responStr2, comboBox_CamBrand.Text, comboBox_CamModel.Text);
                    }

                    // isCheckSucc keeps its initial true for types without a read-back, so for
                    // them the ok reply alone decides.
                    if (isCheckSucc)
                    {
                        textBox_BrandStatus.BackColor = Color.Green;
                        textBox_BrandStatus.Text = textBox_SelectCamera.Text + " 成功写入 " + comboBox_CamBrand.Text + " : " + comboBox_CamModel.Text;
                    }
                    else
                    {
                        textBox_BrandStatus.BackColor = Color.Red;
                        textBox_BrandStatus.Text = textBox_SelectCamera.Text + " 机型和品牌写入失败";
                    }
                }
                else
                {
                    textBox_BrandStatus.BackColor = Color.Red;
                    textBox_BrandStatus.Text = textBox_SelectCamera.Text + " 机型和品牌写入失败";
                }
            }
            catch
            {
                // Any exception from either request, including a timeout, is shown as a failed
                // brand and model write.
                textBox_BrandStatus.BackColor = Color.Red;
                textBox_BrandStatus.Text = textBox_SelectCamera.Text + " 机型和品牌写入失败";
            }

            timer_ClearShow.Enabled = true;
        }

        private void button_Search_Click(object sender, EventArgs e)
        {
            // A manual search clears the list at once and rebuilds it from the replies.
            SearchCamera();
        }

        /// <summary>
        /// Runs on the UI thread and appends a camera to camList and the list view unless one with
        /// the same cameraShowInfo is already present. The receive threads check against a copy
        /// before they Invoke. Two replies for one camera can both pass that check before either is
        /// added, so this second check is what prevents duplicate rows.
        /// </summary>
        public void AddCameraToList(Camera camera)
        {
            bool isFind = false;
            foreach (Camera cam in camList)
            {
                if (cam.cameraShowInfo == camera.cameraShowInfo)
                {
                    isFind = true;
                }
            }
            if (!isFind)
            {
                camList.Add(camera);

                ListViewItem tmp = new ListViewItem();
                // The SN goes in the first column, and the URL in the second.
                tmp.SubItems[0].Text = camera.SN;
                tmp.SubItems.Add(camera.cameraURL.ToString());
                listView_searchedCamera.Items.Add(tmp);

                // SearchCamera clears the list, so when the selected camera reappears its device
                // ID is taken again.
                if (camera.cameraURL.ToString() == textBox_SelectCamera.Text)
                {
                    deviceID = camera.DeviceID;
                }
            }
        }

        /// <summary>
        /// Moves the DDNS position by addFlag and loads that CSV row into the form. For example,
        /// with Used=4, addFlag=1 and DDNSCount=10, cnt becomes 5, row 6 is shown and 5 remain. If
        /// cnt reaches DDNSCount, it is capped and saved, and the account fields keep their
        /// previous values.
        /// </summary>
        private void ReadIniAndRSV(int addFlag)
        {
            if (textBox_FileName.Text == "")
            {
                // No DDNS file is open, so there is no section to read and no CSV to load.
                return;
            }

            // An empty Used value means this file path has not been seen before. It is stored as
            // 0, and addFlag is ignored on that call.
            int cnt;
            //判断ini配置文件是否存在，存在直接读取数据，不存在返回默认值0
            if (usedDDNSIniFile.ReadValue(textBox_FileName.Text, "Used") == "")
            {
                usedDDNSIniFile.Write(textBox_FileName.Text, "Used", "0");
                cnt = 0;
            }
            else
            {
                //读取
                cnt = Convert.ToInt32(usedDDNSIniFile.ReadValue(textBox_FileName.Text, "Used")) + addFlag;
                // Capping keeps the stored count from passing the line count. For example, with 10
                // lines and Used=10, adding 1 still stores 10 and shows 0 remaining.
                if (cnt >= DDNSCount)
                {
                    cnt = DDNSCount;
                    textBox_usedCount.Text = cnt.ToString();
                    textBox_NonUsed.Text = (DDNSCount - cnt).ToString();
                    usedDDNSIniFile.Write(textBox_FileName.Text, "Used", cnt.ToString());
                    return;
                }
            }

            textBox_usedCount.Text = cnt.ToString();
            usedDDNSIniFile.Write(textBox_FileName.Text, "Used", cnt.ToString());

            textBox_Domain.Text = csvFile.ReadField(cnt + 1, 1); //cnt++前面读取从零开始第一行记录
            textBox_DDNSUsername.Text = csvFile.ReadField(cnt + 1, 2); //然后从配置文件读出该条要写入的数据
            textBox_DDNSPassword.Text = csvFile.ReadField(cnt + 1, 3);

            textBox_NonUsed.Text = (DDNSCount - cnt).ToString();
        }

        /// <summary>
        /// Jumps to the account number typed in textBox_usedCount by resetting the stored count to
        /// 0 and then adding the typed number. For example, typing 7 with 20 lines stores 7, loads
        /// row 8 and shows 13 remaining.
        /// </summary>
        private void button_GotoDDNSAcount_Click(object sender, EventArgs e)
        {
            if (false == IsNumeric(textBox_usedCount.Text))
            {
                MessageBox.Show("请输入数字！");
                return;
            }

            // Only numbers below the line count are accepted, so typing exactly DDNSCount is
            // refused.
            if (Convert.ToInt32(textBox_usedCount.Text) < DDNSCount)
            {
                usedDDNSIniFile.Write(textBox_FileName.Text, "Used", "0");
                ReadIniAndRSV(Convert.ToInt32(textBox_usedCount.Text));
            }
            else
            {
                MessageBox.Show("总共都没那么域名，你忽悠我呢！");
            }
        }

        /// <summary>
        /// Receive loop, one per socket. Each datagram goes into a new 1024-byte buffer and is
        /// passed to DealWithReceiveMessage on another pool thread, so parsing does not hold up the
        /// next Receive. A new buffer per datagram keeps a handler from seeing later data. The
        /// buffer is not trimmed to the received length, so the decoded text ends in zero
        /// characters.
        /// </summary>
        private void ReceiveUDP(Socket udpSocket)
        {
            while (true)
            {
                byte[] receiveData = new byte[1024];
                //UDP的接收没有Connected事件；UDP是无连接的协议
                udpSocket.Receive(receiveData);
                // BeginInvoke runs the parse asynchronously, so several replies can be parsed at
                // the same time on different pool threads.
                new Action<byte[]>(DealWithReceiveMessage).BeginInvoke(receiveData, null, null);
            }
        }

        /// <summary>
        /// Runs on a pool thread and sorts each datagram by its leading ASCII tag. MO_I marks
        /// binary replies read at fixed offsets. HDS or MCTP marks text replies that carry search
        /// results and set-MAC outcomes. VVV marks text search replies of the third type. Cameras
        /// reach the UI through Invoke into AddCameraToList, and set-MAC outcomes through
        /// BeginInvoke into the status methods.
        /// </summary>
        private void DealWithReceiveMessage(byte[] data)
        {
            string responString = Encoding.UTF8.GetString(data);
            string softVersion = null;   //海芯摄像机的软件版本（朗通没有，为了代码写着不麻烦就定义在外面了）
            if (this != null)
            {
                //5350C, 5360W, B3常规摄像机
                if (Encoding.ASCII.GetString(data, 0, 4) == "MO_I")
                {
                    // Only messages whose op code reads 1 are turned into cameras, and other MO_I
                    // messages are dropped.
                    if (GetReecamCameraProperty.GetOPCode(data) == 1)
                    {
                        // Fields sit at fixed byte offsets in the reply, which must match the
                        // packet layout read by GetReecamCameraProperty.
                        IPAddress nodeIP = GetReecamCameraProperty.ByteToIP(data, 57);
                        IPAddress gateway = GetReecamCameraProperty.ByteToIP(data, 61);
                        IPAddress subnetMask = GetReecamCameraProperty.ByteToIP(data, 65);
                        IPAddress dns = GetReecamCameraProperty.ByteToIP(data, 69);
                        int port = GetReecamCameraProperty.GetPort(data, 85);
                        string MAC = GetReecamCameraProperty.GetStringUTF8(data, 36);
                        string reecamSoftV = GetReecamCameraProperty.GetStringUTF8(data, 153);
                        byte[] sn = GetReecamCameraProperty.GetByteArrary(data, 23);
                        bool _isdhcp = GetReecamCameraProperty.GetDHCPStatus(data);//DHCP开启状态

                        // The type string given here is what the selection and write handlers
                        // compare with textBox_camType.
                        Camera camera = new Camera(nodeIP, port, reecamSoftV, _isdhcp, sn, MAC, subnetMask, gateway, dns, "5350C", "", null);

                        try
                        {
                            bool findIP = false;
                            foreach (Camera cam in new List<Camera>(camList))    //复制一份，camList在界面线程中会被修改
                            {
                                if (cam.cameraShowInfo == camera.cameraShowInfo)
                                {
                                    findIP = true;
                                }
                            }
                            if (!findIP)
                            {
                                DealWithCameraDelegate dealWithCamera = new DealWithCameraDelegate(AddCameraToList);
                                // Invoke blocks this pool thread until the UI thread has run
                                // AddCameraToList. The catch covers Invoke throwing, for example
                                // once the form has been disposed.
                                this.Invoke(dealWithCamera, new object[] { camera });
                            }
                        }
                        catch { }
                    }
                }

                //海芯和朗通（M3/B3）机器回复数据报文的处理
                else if (Encoding.ASCII.GetString(data, 0, 3) == "HDS" || Encoding.ASCII.GetString(data, 0, 4) == "MCTP")  
                {
                    if (Encoding.ASCII.GetString(data, 0, 3) == "HDS" && GetHichipCameraProperty.IsReply(responString, "1"))//HDS--->海芯机器回复搜索数据包
                    {
                        string ipHost = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.IP);
                        string ipGateway = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.Gateway);
                        string subnetMask = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.SubnetMask);
                        string dns_first = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.PriDNS);
                        string dns_second = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.SecDNS);
                        // The HDS type reports DHCP as 1, and this string is turned into a bool
                        // below.
                        string isDHCP = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.IsDHCP);
                        string isAutoDNS = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.IsAutoDNS);
                        string deviceID = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.DeviceID);
                        string deviceName = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.DeviceName);
                        string port = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.Port);
                        string macCode = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.SN);
                        softVersion = GetHichipCameraProperty.GetCameraInfo(responString, GetHichipCameraProperty.InfoType.SoftVersion);
                        bool isDHCP_F = false;
                        if (isDHCP == "1")
                        {
                            isDHCP_F = true;
                        }

                        // Unlike the other two branches, this one calls AddCameraToList without a
                        // pre-check on a copy, and the duplicate check there still applies.
                        Camera camera = new Camera(IPAddress.Parse(ipHost), Convert.ToInt32(port), macCode, isDHCP_F, new byte[1], deviceName, IPAddress.Parse(ipGateway), IPAddress.Parse(subnetMask), IPAddress.Parse(dns_first), "海芯威视", deviceID, null, softVersion);
                        try
                        {
                            DealWithCameraDelegate dealWithCamera = new DealWithCameraDelegate(AddCameraToList);
                            this.Invoke(dealWithCamera, new object[] { camera });
                        }
                        catch { }
                    }
                    // These tests run on any HDS or MCTP reply, not only search replies. CSeq:8
                    // marks the set-MAC exchange. Success, macaddr error and set private choose
                    // the matching status, and each first disables the failure timer so it cannot
                    // overwrite the result later.
                    if (responString.Contains("Success") && responString.Contains("CSeq:8"))
                    {
                        timer_SetMacAddressFailed.Enabled = false;
                        //response OK, show success  
                        this.BeginInvoke(new Action(ShowSuccess));
                    }
                    if (responString.Contains("macaddr error") && responString.Contains("CSeq:8"))
                    {
                        timer_SetMacAddressFailed.Enabled = false;
                        this.BeginInvoke(new Action(ShowError));//防止多次开启定时器
                    }
                    if (responString.Contains("set private") && responString.Contains("CSeq:8"))
                    {
                        timer_SetMacAddressFailed.Enabled = false;
                        this.BeginInvoke(new Action(ShowError2));
                    }
                }

                //海芯和朗通机器搜索之后的回复报文
                else if (Encoding.ASCII.GetString(data, 0, 3) == "VVV" && !responString.Contains("cmdtype:search") && !responString.Contains("cmdtype:command"))    //VVV--->朗通机器回复搜索数据包
                {
                    // Only cmdtype:resp_search messages are parsed, and VVV messages with
                    // cmdtype:search or cmdtype:command were excluded above.
                    if (responString.Contains("cmdtype:resp_search"))
                    {
                        //返回的是ASCII编码的字符串
                        string ipHost = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.IP);
                        string ipGateway = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.Gateway);
                        string subnetMask = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.SubnetMask);
                        string dns_first = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.PriDNS);
                        string dns_second = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.SecDNS);
                        string isDHCP = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.IsDHCP);
                        string isAutoDNS = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.IsAutoDNS);
                        string deviceID = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.DeviceID);
                        string deviceName = GetRunTopCameraProperty.GetCameraInfo(Encoding.Default.GetString(data), GetRunTopCameraProperty.InfoType.DeviceName);//参数为data是此处要考虑的得到的字符串不一样的问题
                        string port = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.Port);
                        string macCode = GetRunTopCameraProperty.GetCameraInfo(responString, GetRunTopCameraProperty.InfoType.SN);

                        bool isDHCP_F = false;
                        // This type reports DHCP as on, where the HDS branch uses 1.
                        if (isDHCP == "on")
                        {
                            isDHCP_F = true;
                        }

                        Camera camera;
                        // A missing or malformed address or port throws during parsing, and the
                        // reply is then ignored. softVersion is still null here, because only the
                        // HDS branch sets it.
                        try
                        {
                            camera = new Camera(IPAddress.Parse(ipHost), Convert.ToInt32(port), macCode, isDHCP_F, new byte[1], deviceName, IPAddress.Parse(ipGateway), IPAddress.Parse(subnetMask), IPAddress.Parse(dns_first), "朗通", deviceID, null, softVersion);
                        }
                        catch
                        {
                            return;
                        }
                        try
                        {
                            bool findIP = false;
                            foreach (Camera cam in new List<Camera>(camList))    //复制一份，camList在界面线程中会被修改
                            {
                                if (cam.cameraShowInfo == camera.cameraShowInfo)
                                {
                                    findIP = true;
                                }
                            }
                            if (!findIP)
                            {
                                DealWithCameraDelegate dealWithCamera = new DealWithCameraDelegate(AddCameraToList);
                                this.Invoke(dealWithCamera, new object[] { camera });
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the camera list and sends the three search packets on every socket, and the
        /// replies arrive later through ReceiveUDP. It runs on the UI thread (load, button, timer),
        /// so camList and the list view are cleared together and stay aligned. With auto search on,
        /// the list is rebuilt from fresh replies every five seconds.
        /// </summary>
        public void SearchCamera()
        {
            camList.Clear();
            csq++;
            //every time when you begin to refresh the camera list, the listview clear first
            listView_searchedCamera.Items.Clear();

            // Payload passed with the MO_I search broadcast.
            byte[] command_getMotherboardInfo = { 0, 0, 0, 1 };
            //各个socket发送广播
            foreach (Socket udpSocket in UdpSocketList)
            {
                //在所有网卡发送搜索海芯摄像机的报文
                SendHichipUDP.SendSearchUDPMessage(udpSocket, clientID);
                //在所有网卡发送搜索5350C摄像机的报文
                SendReecamUDP.SendUDPMessageByMultipleWithByte(udpSocket, 0, command_getMotherboardInfo);
                //在所有网卡发送搜索朗通摄像机的报文
                SendRunTopUDP.SendSearchUDPMessage(udpSocket, clientID);
            }
        }

        /// <summary>
        /// Reads the MAC digits as a base-16 number. For example, 00000000FF gives 255. Non-hex
        /// text throws, and button_WriteMac_Click reports that.
        /// </summary>
        private long GetLongFromString(string macAddress)
        {
            return Convert.ToInt64(macAddress, 16);
        }

        /// <summary>
        /// Formats upper-case hex and pads to 10 digits with leading zeros, so 255 becomes
        /// 00000000FF. The wrap in button_WriteMac_Click keeps values within 10 digits.
        /// </summary>
        private string GetStringFromLong(long macAddress)
        {
            string _macAddress = macAddress.ToString("X");
            while (_macAddress.Length < 10)
            {
                _macAddress = "0" + _macAddress;
            }
            return _macAddress;
        }

        /// <summary>
        /// True when the text parses as an Int32. For example, 12 is true, while 1a and an empty
        /// string are false through FormatException.
        /// </summary>
        private bool IsNumeric(object value)
        {
            try
            {
                Convert.ToInt32(value.ToString());
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a type-specific DDNS set URL and sends it with the camera login as HTTP
        /// credentials. Two of the URLs also carry the login in the query. It returns true only for
        /// an ok-style reply. Any exception, including a timeout, gives false, and an unknown type
        /// returns false without sending anything.
        /// </summary>
        private bool SetDDNS(string ipend, string domain, string username, string password, string region,string camUsername,string camPassword)
        {
            try
            {
                SetAllowUnsafeHeaderParsing20();
                WebRequest myWebRequest;

                if (textBox_camType.Text == "海芯威视")
                {
                    // The DDNS domain is sent as both server and domain, with port 80 and interval
                    // 1800, and the update is left disabled with our_enable=0.
                    myWebRequest = WebRequest.Create("http://" + ipend + "/cgi-bin/hi3510/param.cgi?cmd=setourddnsattr&-our_enable=0&-our_server=" + Uri.EscapeDataString(domain) + "&-our_domain=" + Uri.EscapeDataString(domain) + "&-our_port=80&-our_uname=" + Uri.EscapeDataString(username) + "&-our_passwd=" + Uri.EscapeDataString(password) + "&-our_interval=1800&-usr=" + camUsername +"&-pwd=" + camPassword);
                }
                else if (textBox_camType.Text == "5350C")
                {
                    // The region argument is appended without escaping, and the account values are
                    // percent-escaped.
                    myWebRequest = WebRequest.Create("http://" + ipend + "/set_factory_ddns.cgi?service=21&user=" + Uri.EscapeDataString(username) + "&pwd=" + Uri.EscapeDataString(password) + "&host=" + Uri.EscapeDataString(domain) + "&region=" + region + "&cam_user=" + camUsername +"&cam_pwd=" + camPassword);
                }
                else if (textBox_camType.Text == "朗通")
                {
                    myWebRequest = WebRequest.Create("http://" + ipend + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=set&-ddns_enable=0&-ddns_username=" + Uri.EscapeDataString(username) + "&-ddns_password=" + Uri.EscapeDataString(password) + "&-ddns_domain=" + Uri.EscapeDataString(domain));
                }
                else
                {
                    return false;
                }

                myWebRequest.Credentials = new NetworkCredential(camUsername, camPassword);
                myWebRequest.Timeout = 10000;
                WebResponse myWebResponse = myWebRequest.GetResponse();

                Stream ReceiveStream = myWebResponse.GetResponseStream();
                StreamReader reader = new StreamReader(ReceiveStream);
                string responStr = reader.ReadToEnd();
                ReceiveStream.Close();
                myWebResponse.Close();
                if (responStr.Contains("ok") || responStr.Contains("OK") || responStr.Contains("Ok") || responStr.Contains("succe"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern as SetDDNS, for the P2P UID. For the MO_I type the URL depends on the model
        /// list index: index 0 adds IP2=1, index 1 adds IP2=0, and indexes 2 to 4 add neither. The
        /// VVV type sends the fixed P2P values that the callers' read-back later expects.
        /// </summary>
        private bool SetUID(string ipend, string uid,string camUsername,string camPassword)
        {
            try
            {
                SetAllowUnsafeHeaderParsing20();
                WebRequest myWebRequest = WebRequest.Create("http://localhost");

                if (textBox_camType.Text == "海芯威视")
                {
                    // Enables P2P with full function, the UID, and four fixed server entries, and
                    // the camera login is also added to the query.
                    myWebRequest = WebRequest.Create("http://" + ipend + "/cgi-bin/hi3510/param.cgi?cmd=setp2pattr&-p2p_enable=1&-p2p_fullfunc=1&-p2p_uid=" + uid + "&-p2p_server1=50.19.254.134&-p2p_server2=122.248.234.207&-p2p_server3=m2.iotcplatform.com&-p2p_server4=m5.iotcplatform.com&-usr=" + camUsername +"&-pwd="+camPassword);
                    myWebRequest.Timeout = 10000;
                }
                else if (textBox_camType.Text == "5350C")
                {
                    if (comboBox_CamModel.SelectedIndex == 0)
                    {
                        myWebRequest = WebRequest.Create("http://" + ipend + "/p2p.cgi?uid=" + uid + "&IP2=1"+"&user="+camUsername+"&pwd="+camPassword);
                    }
                    else if (comboBox_CamModel.SelectedIndex == 1)
                    {
                        myWebRequest = WebRequest.Create("http://" + ipend + "/p2p.cgi?uid=" + uid + "&IP2=0"+"&user="+camUsername+"&pwd="+camPassword);
                    }
                    else if (comboBox_CamModel.SelectedIndex == 2 || comboBox_CamModel.SelectedIndex == 3 || comboBox_CamModel.SelectedIndex == 4)
                    {
                        myWebRequest = WebRequest.Create("http://" + ipend + "/p2p.cgi?uid=" + uid + "&user="+camUsername+"&pwd="+camPassword);
                    }
                    myWebRequest.Timeout = 10000;
                }
                else if(textBox_camType.Text == "朗通")
                {
                    myWebRequest = WebRequest.Create("http://" + ipend + "/cgi-bin/factory_tvs.cgi?cmd=factory_tvs.cgi&-action=set&-p2p_enable=1&-p2p_tran=tutk_tran&-p2p_pwd=admin&-p2p_uid=" + uid);
                    myWebRequest.Timeout = 10000;
                }
                else
                {
                    return false;
                }

                myWebRequest.Credentials = new NetworkCredential(camUsername, camPassword);

                WebResponse myWebResponse = myWebRequest.GetResponse();

                Stream ReceiveStream = myWebResponse.GetResponseStream();
                StreamReader reader = new StreamReader(ReceiveStream);
                string responStr = reader.ReadToEnd();
                ReceiveStream.Close();
                myWebResponse.Close();
                if (responStr.Contains("ok") || responStr.Contains("OK") || responStr.Contains("Ok") || responStr.Contains("succe"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        //所有写入mac地址的操作都是在自定义的mac地址的基础上进行加一的操作
        private bool SetMacAddress(string ipend, string mac,string camUsername,string camPassword)
        {
            // Only the MO_I type has an HTTP MAC command, so other types return false at once. The
            // mac argument already starts with 00, for example 000000000001.
            try
            {
                WebRequest myWebRequest;

                if (textBox_camType.Text == "5350C")
                {
                    myWebRequest = WebRequest.Create("http://" + ipend + "/set_mac.cgi?mac=" + mac + "&user=" + camUsername +"&pwd=" + camPassword);
                }
                else
                {
                    return false;
                }

                myWebRequest.Credentials = new NetworkCredential(camUsername, camPassword);
                myWebRequest.Timeout = 10000;
                WebResponse myWebResponse = myWebRequest.GetResponse();

                Stream ReceiveStream = myWebResponse.GetResponseStream();
                StreamReader reader = new StreamReader(ReceiveStream);
                string responStr = reader.ReadToEnd();
                ReceiveStream.Close();
                myWebResponse.Close();

                if (responStr.Contains("ok") || responStr.Contains("OK") || responStr.Contains("Ok") || responStr.Contains("succe"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Splits a 10-digit string into five colon-separated pairs, so 0000000001 becomes
        /// 00:00:00:00:01. Shorter input makes StringBuilder.Append throw
        /// ArgumentOutOfRangeException, which the caller reports as an invalid MAC. Characters
        /// after the tenth are ignored.
        /// </summary>
        private string GetClonMacAddress(string macAddress)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(macAddress, 0, 2);
            sb.Append(":");
            sb.Append(macAddress, 2, 2);
            sb.Append(":");
            sb.Append(macAddress, 4, 2);
            sb.Append(":");
            sb.Append(macAddress, 6, 2);
            sb.Append(":");
            sb.Append(macAddress, 8, 2);
            return sb.ToString();
        }

        /// <summary>
        /// Status updates for the set-MAC result. They run on the UI thread through BeginInvoke
        /// from DealWithReceiveMessage, and each starts timer_ClearShow, which resets only the
        /// green success state.
        /// </summary>
        private void ShowSuccess() {
            textBox_MACStatus.BackColor = Color.Green;
            textBox_MACStatus.ForeColor = Color.White;
            textBox_MACStatus.Text = "MAC地址写入成功!";

            timer_ClearShow.Enabled = true;
        }

        /// <summary>
        /// Used both for the invalid-MAC cases in button_WriteMac_Click and for a macaddr error
        /// reply. Its red state stays after the timer tick.
        /// </summary>
        private void ShowError()
        {
            textBox_MACStatus.BackColor = Color.Red;
            textBox_MACStatus.ForeColor = Color.White;
            textBox_MACStatus.Text = "MAC地址写入失败! 非法的MAC地址！";

            timer_ClearShow.Enabled = true;
        }

        /// <summary>
        /// Shown for a set private reply in the CSeq:8 exchange.
        /// </summary>
        private void ShowError2()
        {
            textBox_MACStatus.BackColor = Color.Red;
            textBox_MACStatus.ForeColor = Color.White;
            textBox_MACStatus.Text = "摄像机正工作于无线状态，无法写入！请有线连接摄像机！";

            timer_ClearShow.Enabled = true;
        }

        /// <summary>
        /// Turns on the framework's useUnsafeHeaderParsing setting at run time by writing the
        /// private field of the internal SettingsSectionInternal singleton through reflection. This
        /// is the same switch that the httpWebRequest configuration element sets. It returns false
        /// when the type, instance or field cannot be found, leaving header parsing strict, and
        /// every caller ignores the result. The field belongs to one shared instance, so the change
        /// applies to the whole process.
        /// </summary>
        private static bool SetAllowUnsafeHeaderParsing20()
        {
            //Get the assembly that contains the internal class
            Assembly aNetAssembly = Assembly.GetAssembly(typeof(SettingsSection));
            if (aNetAssembly != null)
            {
                //Use the assembly in order to get the internal type for the internal class
                Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (aSettingsType != null)
                {
                    //Use the internal static property to get an instance of the internal settings class.
                    //If the static instance isn't created allready the property will create it for us.
                    object anInstance = aSettingsType.InvokeMember("Section",
                    BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });

                    if (anInstance != null)
                    {
                        //Locate the private bool field that tells the framework if unsafe header parsing is allowed
                        FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (aUseUnsafeHeaderParsing != null)
                        {
                            aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
