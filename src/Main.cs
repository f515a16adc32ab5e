/*
 * Holds the data types and helpers for discovering cameras on the network and for reading or
 * changing their network settings. Camera is the record for one found device, and its display line
 * is built once in the constructor. SendReecamUDP wraps binary content in a 23-byte header that
 * starts with "MO_I" and broadcasts it, and GetReecamCameraProperty reads fields back out of
 * replies at fixed offsets. The Hichip and RunTop helpers pull values out of text replies with the
 * same lookaround regex. SendRunTopUDP broadcasts a text search whose cseq a reply is later
 * checked against. CSV loads a whole text file into memory and hands out 1-based lines and
 * comma-separated fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;


namespace InfoWriter
{
    /// <summary>
    /// Stores one camera's settings as given. The endpoint and display line are derived only in the
    /// constructor, so later changes to IP, Port, SN or Name do not update cameraURL or
    /// cameraShowInfo.
    /// </summary>
    public class Camera
    {
        private IPEndPoint cameraURL_;
        public IPEndPoint cameraURL
        {
            get { return cameraURL_; }
            set { cameraURL_ = value; }
        }

        private string cameraShowInfo_;
        public string cameraShowInfo
        {
            get { return cameraShowInfo_; }
            set { cameraShowInfo_ = value; }
        }

        bool isDHCP_;
        public bool isDHCP
        {
            get { return isDHCP_; }
            set { isDHCP_ = value; }
        }

        private byte[] ID_;
        public byte[] ID
        {
            get { return ID_; }
            set { ID_ = value; }
        }

        /// <summary>
        /// If not ststic IP, read only(not send, not set).
        /// </summary>
        private IPAddress IP_;
        public IPAddress IP
        {
            get { return IP_; }
            set { IP_ = value; }
        }

        private int Port_;
        public int Port
        {
            get { return Port_; }
            set { Port_ = value; }
        }

        private string SN_;
        public string SN
        {
            get { return SN_; }
            set { SN_ = value; }
        }

        /// <summary>
        /// If not ststic IP, read only(not send, not set).
        /// </summary>
        private IPAddress Gateway_;
        public IPAddress Gateway
        {
            get { return Gateway_; }
            set { Gateway_ = value; }
        }

        /// <summary>
        /// If not ststic IP, read only(not send, not set).
        /// </summary>
        private IPAddress SubnetMask_;
        public IPAddress SubnetMask
        {
            get { return SubnetMask_; }
            set { SubnetMask_ = value; }
        }

        /// <summary>
        /// If not ststic IP, read only(not send, not set).
        /// </summary>
        private IPAddress DNS_;
        public IPAddress DNS
        {
            get { return DNS_; }
            set { DNS_ = value; }
        }

        private string Name_;
        public string Name
        {
            get { return Name_; }
            set { Name_ = value; }
        }

        private string CamType_;
        public string CamType
        {
            get { return CamType_; }
            set { CamType_ = value; }
        }

        private byte[] BCASTPARAM_;
        public byte[] BCASTPARAM
        {
            get { return BCASTPARAM_; }
            set { BCASTPARAM_ = value; }
        }

        private string DeviceID_;
        public string DeviceID
        {
            get { return DeviceID_; }
            set { DeviceID_ = value; }
        }

        private string SoftwareVersion_;
        public string SoftwareVersion
        {
            get { return SoftwareVersion_; }
            set { SoftwareVersion_ = value; }
        }

        /// <summary>
        /// sn and name must not be null, because the display-line helpers call Split on them. With
        /// this overload BCASTPARAM stays null; the next overload differs only in also storing it.
        /// </summary>
        public Camera(IPAddress ip, int port, string sn, bool dhcp, byte[] id, string name, IPAddress gateway, IPAddress subnetmask, IPAddress dns, string camtype, string deviceID, string softversion = null)
        {
            // IPEndPoint rejects a null address or a port outside 0-65535, so invalid ip or port
            // values make construction fail here.
            this.cameraURL = new IPEndPoint(ip, port);
            this.isDHCP = dhcp;
            this.ID = id;
            this.IP = ip;
            this.Port = port;
            this.SN = sn;
            this.SubnetMask = subnetmask;
            this.Gateway = gateway;
            this.DNS = dns;
            this.Name = name;
            this.CamType = camtype;
            this.DeviceID = deviceID;
            this.cameraShowInfo = SetTabFormatWith3Tab(sn) + SetTabFormatWith2Tab(name) + cameraURL.ToString();
            this.SoftwareVersion = softversion;
        }

        public Camera(IPAddress ip, int port, string sn, bool dhcp, byte[] id, string name, IPAddress gateway, IPAddress subnetmask, IPAddress dns, string camtype, string deviceID, byte[] BCASTPARAM, string softversion = null)
        {
            this.cameraURL = new IPEndPoint(ip, port);
            this.isDHCP = dhcp;
            this.ID = id;
            this.IP = ip;
            this.Port = port;
            this.SN = sn;
            this.SubnetMask = subnetmask;
            this.Gateway = gateway;
            this.DNS = dns;
            this.Name = name;
            this.CamType = camtype;
            this.DeviceID = deviceID;
            this.cameraShowInfo = SetTabFormatWith3Tab(sn) + SetTabFormatWith2Tab(name) + cameraURL.ToString();
            this.BCASTPARAM = BCASTPARAM;
            this.SoftwareVersion = softversion;
        }

        /// <summary>
        /// Keeps only the text before the first NUL, since strings decoded from fixed-size buffers,
        /// such as GetStringUTF8's, carry trailing zero characters. It then pads by length so the
        /// next column lines up: up to 8 characters get four tabs, 9 to 16 get two, and longer
        /// values get one. For example, a 12-character SN gets two tabs.
        /// </summary>
        private string SetTabFormatWith3Tab(string rawString)
        {
            string resultString = "";
            string[] strarrary = rawString.Split('\0');
            string value = strarrary[0];
            if (value.Length <= 8)
            {
                resultString = resultString + value + "\t\t\t\t";
            }
            else if (value.Length > 8 && value.Length <= 16)
            {
                resultString = resultString + value + "\t\t";
            }
            else
            {
                resultString = resultString + value + "\t";
            }
            return resultString;
        }

        /// <summary>
        /// Trims at the first NUL in the same way. Fewer than 8 characters then get two tabs, and 8
        /// or more get one, so an exactly 8-character name takes the one-tab case.
        /// </summary>
        private string SetTabFormatWith2Tab(string rawString)
        {
            string resultString = "";
            string[] strarrary = rawString.Split('\0');
            string value = strarrary[0];
            if (value.Length < 8)
            {
                resultString = resultString + value + "\t\t";
            }
            else
            {
                resultString = resultString + value + "\t";
            }
            return resultString;
        }
    }

    /// <summary>
    /// Reads the whole file into strList during construction, so ReadLine and ReadField never touch
    /// the file afterwards. Both streams nevertheless stay open until Close or Dispose is called.
    /// </summary>
    public class CSV : IDisposable
    {
        private System.Collections.ArrayList strList = new System.Collections.ArrayList();
        
        /// <summary>
        /// 将CSV文件映射到内存中
        /// </summary>
        System.IO.FileStream fileStream;
        /// <summary>
        /// 读取CSV文件信息
        /// </summary>
        System.IO.StreamReader streamReader;

        private string FileName;
        
        /// <summary>
        ///  Class constructor
        /// </summary>
        public CSV(string strFileName)
        {
            FileName = strFileName;
            OpenFile();
        }

        /// <summary>
        /// 获取读出的行信息
        /// </summary>
        /// <param name="iLineIndex"> 读取行 </param>
        /// <returns>返回行信息</returns>
        public string ReadLine(int iLineIndex)
        {
            // Valid indexes run from 1 to the line count. For a three-line file, ReadLine(3)
            // returns strList[2], while 0 or 4 shows a message box and returns "".
            if ((iLineIndex > 0) && (iLineIndex <= GetLineCount()))
            {

                string strLine = (string)strList[iLineIndex - 1];
                return strLine;
            }
            else
            {
                MessageBox.Show("CSV文件中行数小于0或者超过了总行数");
                return "";
            }
        }

        /// <summary>
        /// 获取读出的列信息
        /// </summary>
        /// <param name="iLineIndex"> 读取行 </param>
        /// <param name="iFieldIndex"> 读取列 </param>
        /// <returns> 返回该列信息 </returns>
        public string ReadField(int iLineIndex, int iFieldIndex)
        {
            // A bad line index already produced "", and "".Split yields one empty field. So
            // ReadField(0, 1) shows only the line message and returns "", while ReadField(0, 2)
            // shows both messages.
            string strLine = ReadLine(iLineIndex);
            string[] strFieldArray;
            // This is a plain comma split, so quoted commas are not handled. A field index out of
            // range shows a message box and returns "". Indexes are 1-based.
            strFieldArray = strLine.Split(',');
            if ((iFieldIndex > 0) && (iFieldIndex <= strFieldArray.Length))
            {

                return strFieldArray[iFieldIndex - 1];
            }
            else
            {
                MessageBox.Show("CSV文件中列数小于0或者根本没有列");
                return "";
            }
        }

        /// <summary>
        /// 获取CSV文件行数
        /// </summary>
        /// <returns>返回总的行数</returns>
        public int GetLineCount()
        {
            // 返回读出的行数
            return strList.Count;
        }

        /// <summary>
        /// 打开CSV文档并将信息读出，存入strList动态数组
        /// </summary>
        private void OpenFile()
        {
            try
            {
                // The file is opened read-only. A missing file is rethrown as a new
                // FileNotFoundException with the same message and file name, and other IO errors
                // propagate unchanged, so the constructor fails either way.
                fileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            }
            catch (System.IO.FileNotFoundException e)
            {
                fileStream = null;
                throw new System.IO.FileNotFoundException(e.Message, e.FileName, e.InnerException);
            }

            // Text is decoded with the system default code page, not UTF-8. The loop ends at the
            // first null from ReadLine, which marks end of stream; empty lines are kept as ""
            // entries.
            streamReader = new System.IO.StreamReader(fileStream, System.Text.Encoding.Default);
            string strLine;

            do
            {
                strLine = streamReader.ReadLine();
                if (null != strLine)
                    strList.Add(strLine);
            }
            while (null != strLine);
        }

        /// <summary>
        ///  Function to close the CSV file.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        #region IDisposable Members

        /// <summary>
        /// 将两个流关闭
        /// </summary>
        public void Dispose()
        {
            // Close and Dispose do the same work: they close the FileStream, then the reader
            // wrapped around it.
            fileStream.Close();
            streamReader.Close();
        }
        #endregion
    }

    /// <summary>
    /// Reads values from text replies made of Key=value lines ending in CRLF, plus a bracketed
    /// status and a CSeq header line.
    /// </summary>
    public static class GetHichipCameraProperty
    {
        public enum InfoType
        {
            IP,
            SubnetMask,
            Gateway,
            PriDNS,
            SecDNS,
            Port,
            IsDHCP,
            IsAutoDNS,
            DeviceID,
            DeviceName,
            SN,
            SoftVersion
        }
        public static string GetCameraInfo(string data, InfoType infotype)
        {
            switch (infotype)
            {
                case InfoType.IP:
                    return GetValue(data, @"IP=", @"\r\n");
                case InfoType.SubnetMask:
                    return GetValue(data, @"MASK=", @"\r\n");
                case InfoType.Gateway:
                    return GetValue(data, @"Gateway=", @"\r\n");
                case InfoType.PriDNS:
                    return GetValue(data, @"Fdns=", @"\r\n");
                case InfoType.SecDNS:
                    return GetValue(data, @"Sdns=", @"\r\n");
                case InfoType.Port:
                    return GetValue(data, @"Http-Port=", @"\r\n");
                case InfoType.IsAutoDNS:
                    return GetValue(data, @"Ddns=", @"\r\n");
                case InfoType.IsDHCP:
                    return GetValue(data, @"Dhcp=", @"\r\n");
                case InfoType.DeviceID:
                    return GetValue(data, @"Device-ID=", @"\r\n");
                case InfoType.DeviceName:
                    return GetValue(data, @"Device-Name=", @"\r\n");
                case InfoType.SN:
                    return GetValue(data, @"UID=", @"\r\n");
                case InfoType.SoftVersion:
                    return GetValue(data, @"Software-Version=", @"\r\n");
                default:
                    return "";
            }
        }

        public static bool IsSuccess(string data)
        {
            // start and end are regex patterns: "[[]" is a character class matching '[' and "[]]"
            // is one matching ']'. So a reply containing "[Success]" returns true, and only the
            // first bracketed text is checked.
            if (GetValue(data, @"[[]", @"[]]") == "Success")
                return true;
            else
                return false;
        }

        public static bool IsReply(string data, string replyCode)
        {
            // The text after "CSeq:" up to CRLF is compared exactly, so a space after the colon
            // becomes part of the value: "CSeq: 5" yields " 5", which does not equal "5".
            if (GetValue(data, @"CSeq:", @"\r\n") == replyCode)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds (?&lt;=start)[.\s\S]*?(?=end), so the match excludes both delimiters, and the
        /// lazy body stops at the first end after the first start. Singleline lets the body span
        /// lines. start and end go in as regex syntax without escaping, and the bracket patterns in
        /// IsSuccess rely on that. A failed match has an empty Value, and a pattern that fails to
        /// compile is caught, so the result is "" rather than null.
        /// </summary>
        private static string GetValue(string str, string start, string end)
        {
            string strResult = "";
            try
            {
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(
                    @"(?<=(" + start + @"))[.\s\S]*?(?=(" + end + @"))",
                    System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline);

                // Match the regular expression pattern against a text string.
                System.Text.RegularExpressions.Match m = r.Match(str);

                strResult = m.Value;
            }
            catch
            {
                strResult = "";
            }
            return strResult;
        }
    }

    /// <summary>
    /// Pulls fields out of binary replies at fixed offsets. Each method copies only the bytes it
    /// needs and throws if the array is too short for the given offset.
    /// </summary>
    public static class GetReecamCameraProperty
    {
        /// <summary>
        /// 通过收到摄像机的信息获得IP地址，用于GetInfo.
        /// </summary>
        public static IPAddress ByteToIP(byte[] contentByte, int startIndex)
        {
            byte[] contentByte2 = new byte[4];
            Array.Copy(contentByte, startIndex, contentByte2, 0, 4);
            string resultResult = null;

            for (int index = 0; index < contentByte2.Length; index++)
            {
                //加.
                if (index != 0)
                {
                    resultResult += ".";
                }
                int intTem = contentByte2[index];
                resultResult += intTem.ToString();
            }
            return IPAddress.Parse(resultResult);
        }
        /// <summary>
        /// 把摄像机的信息转换为Port信息，用于GetInfo。
        /// </summary>
        public static int GetPort(byte[] contentByte, int startIndex)
        {
            byte[] byte3 = new byte[2];

            //3c:6e
            //结果6c:3e
            byte3[0] = contentByte[startIndex + 1];
            byte3[1] = contentByte[startIndex];
            // The two bytes are swapped before BitConverter reads them in machine order. On a
            // little-endian machine the field is therefore read big-endian: 0x1F then 0x90 in the
            // reply gives 0x1F90, which is port 8080.
            return BitConverter.ToUInt16(byte3, 0);
        }
        /// <summary>
        /// 把摄像机的信息转换为SN信息，用于GetInfo。
        /// </summary>
        public static string GetStringUTF8(byte[] contentByte, int startIndex)
        {
            //30是SN，用Unicode解码不对，改为UTF-8。
            byte[] byteSN = new byte[30];
            // Exactly 30 bytes are always decoded, so a shorter value keeps trailing NUL
            // characters in the returned string; Camera's display helpers trim at the first NUL.
            Array.Copy(contentByte, startIndex, byteSN, 0, 30);
            return System.Text.Encoding.GetEncoding("utf-8").GetString(byteSN);
        }

        /// <summary>
        /// 从contentByte返回摄像头DHCP是否打开
        /// </summary>
        public static bool GetDHCPStatus(byte[] contentByte)
        {
            // Only the byte at offset 87 is checked, and only the value 1 counts as on; any other
            // value reads as off.
            if (contentByte[87] == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Get the ID from the camera.
        /// </summary>
        public static byte[] GetByteArrary(byte[] contentByte, int startIndex)
        {
            // Returns a new 13-byte copy, the id length that SendSetIPUDPMessage's fixed username
            // and password offsets are laid out around.
            byte[] byteIDArrary = new byte[13];
            Array.Copy(contentByte, startIndex, byteIDArrary, 0, 13);
            return byteIDArrary;
        }
        /// <summary>
        /// 把摄像机的信息转换操作码，用于GetInfo。
        /// </summary>
        public static int GetOPCode(byte[] contentByte)
        {
            byte[] byte3 = new byte[2];
            // Bytes 4 and 5 follow the 4-byte "MO_I" tag and are read without swapping.
            // SendUDPMessageByMultipleWithByte writes its opcode in the same order, so a sent
            // opcode of 2 reads back as 2.
            byte3[0] = contentByte[4];
            byte3[1] = contentByte[5];
            return BitConverter.ToUInt16(byte3, 0);
        }
        public static int GetSetIPReturn(byte[] contentByte)
        {
            byte[] byte3 = new byte[2];
            // Offset 23 equals the length of the header SendUDPMessageByMultipleWithByte builds (4
            // + 2 + 1 + 8 + 4 + 4). These are therefore the first two bytes after such a header,
            // read in machine order.
            byte3[0] = contentByte[23];
            byte3[1] = contentByte[24];
            return BitConverter.ToUInt16(byte3, 0);
        }
    }

    /// <summary>
    /// Uses the same extraction as the Hichip helper, but for replies made of script-style lines
    /// such as var ip = "..." ;. Spacing around = and ; must match each pattern exactly, except in
    /// CheckTunTopAllHX.
    /// </summary>
    public static class GetRunTopCameraProperty
    {
        public enum InfoType
        {
            IP,
            SubnetMask,
            Gateway,
            PriDNS,
            SecDNS,
            Port,
            IsDHCP,
            IsAutoDNS,
            DeviceID,
            DeviceName,
            SN,
            SoftVersion
        }
        /// <summary>
        /// End patterns differ per key: most expect a space before the semicolon, while http-port,
        /// dev-name, p2p-id and ver-sw expect none. device-id is read from a plain header line
        /// ending in CRLF. A reply with different spacing gives "".
        /// </summary>
        public static string GetCameraInfo(string data, InfoType infotype)
        {
            switch (infotype)
            {
                case InfoType.IP:
                    return GetValue(data, "var ip = \"", "\" ;\r\n");
                case InfoType.SubnetMask:
                    return GetValue(data, "var netmask = \"", "\" ;\r\n");
                case InfoType.Gateway:
                    return GetValue(data, "var gateway = \"", "\" ;\r\n");
                case InfoType.PriDNS:
                    return GetValue(data, "var fdnsip = \"", "\" ;\r\n");
                case InfoType.SecDNS:
                    return GetValue(data, "var sdnsip = \"", "\" ;\r\n");
                case InfoType.Port:
                    return GetValue(data, "var http-port = \"", "\";\r\n");
                case InfoType.IsAutoDNS:
                    return GetValue(data, "var dnsstat = \"", "\" ;\r\n");
                case InfoType.IsDHCP:
                    return GetValue(data, "var dhcpflag = \"", "\" ;\r\n");
                case InfoType.DeviceID:
                    return GetValue(data, "device-id:", "\r\n");
                case InfoType.DeviceName:
                    return GetValue(data, "var dev-name = \"", "\";\r\n");
                case InfoType.SN:
                    return GetValue(data, "var p2p-id = \"", "\";\r\n");
                case InfoType.SoftVersion:
                    return GetValue(data, "var ver-sw = \"", "\";\r\n");
                default:
                    return "";
            }
        }

        /// <summary>
        /// 检查Camera DDNS
        /// </summary>
        public static bool CheckTunTopDDNS(string data, string domain, string username, string password)
        {
            // Returns true only when ddnsenable_tvs reads "0" and domain, username and password
            // all equal the arguments exactly. The end pattern here stops at the semicolon and
            // does not require CRLF.
            if (GetValue(data, "var ddnsenable_tvs = \"", "\" ;") == "0"
                && GetValue(data, "var ddnsdomain_tvs = \"", "\" ;") == domain
                && GetValue(data, "var ddnsusername_tvs = \"", "\" ;") == username
                && GetValue(data, "var ddnspassword_tvs = \"", "\" ;") == password)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查Camera UID
        /// </summary>
        public static bool CheckTunTopUID(string data, string uid)
        {
            // Returns true only when p2p_enable is "1", p2p_id equals uid and p2p_pwd is literally
            // "admin". These keys use underscores, unlike the hyphenated p2p-id read by
            // GetCameraInfo.
            if (GetValue(data, "var p2p_enable = \"", "\";") == "1"
             && GetValue(data, "var p2p_id = \"", "\";") == uid
             && GetValue(data, "var p2p_pwd = \"", "\";") == "admin")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查Camera 所有参数
        /// </summary>
        public static bool CheckTunTopAll(string data, string uid, string p2ptran, string p2penable, string p2ppassword, 
            string vendor, string model, string ddnsenable, string ddnsdomain, string ddnsusername, string ddnspassword)
        {
            // Each expected value that is null or "" is skipped, so a call with every argument
            // empty returns true. The first non-empty argument whose field differs returns false.
            if (uid != null && uid != ""
             && GetValue(data, "var p2p_id = \"", "\";") != uid)
            {
                return false;
            }
            if (p2ptran != null && p2ptran != ""
             && GetValue(data, "var p2p_tran = \"", "\";") != p2ptran)
            {
                return false;
            }
            if (p2penable != null && p2penable != ""
             && GetValue(data, "var p2p_enable = \"", "\";") != p2penable)
            {
                return false;
            }
            if (p2ppassword != null && p2ppassword != ""
             && GetValue(data, "var p2p_pwd = \"", "\";") != p2ppassword)
            {
                return false;
            }
            if (vendor != null && vendor != ""
             && GetValue(data, "var device_vendor = \"", "\";") != vendor)
            {
                return false;
            }
            if (model != null && model != ""
             && GetValue(data, "var device_model = \"", "\";") != model)
            {
                return false;
            }
            // ddnsenable_tvs keeps the space-before-semicolon end. The three ddns_ keys after it
            // use the unspaced end and different key names from CheckTunTopDDNS.
            if (ddnsenable != null && ddnsenable!=""
             && GetValue(data, "var ddnsenable_tvs = \"", "\" ;") != ddnsenable)
            {
                return false;
            }
            if (ddnsdomain != null && ddnsdomain != ""
             && GetValue(data, "var ddns_domain = \"", "\";") != ddnsdomain)
            {
                return false;
            }
            if (ddnsusername != null && ddnsusername != ""
             && GetValue(data, "var ddns_username = \"", "\";") != ddnsusername)
            {
                return false;
            }
            if (ddnspassword != null && ddnspassword != ""
             && GetValue(data, "var ddns_password = \"", "\";") != ddnspassword)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查型号和厂商，无DDNS
        /// </summary>
        public static bool CheckTunTopAllHX(string data, string vendor, string model)
        {
            // These patterns use \s, so both var vendor="x"; and var  vendor = "x" ; match. This
            // relies on .NET allowing the variable-length lookbehind the pattern needs.
            if (vendor != null && vendor != ""
             && GetValue(data, "var\\s+vendor\\s*=\\s*\"", "\"\\s*;") != vendor)
            {
                return false;
            }
            if (model != null && model != ""
             && GetValue(data, "var\\s+product\\s*=\\s*\"", "\"\\s*;") != model)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查摄像机型号和厂商
        /// </summary>
        public static bool CheckTunTopModelAndBrand(string data, string model, string brand)
        {
            // No spaces are allowed around = here, and both values must match. A null model or
            // brand never equals the extracted string, which is "" at worst.
            if (GetValue(data, "var productmodel=\"", "\";") == model
                && GetValue(data, "var vendor=\"", "\";") == brand)
            {
                return true;
            }
            return false;
        }

        public static bool IsSuccess(string data)
        {
            // This is a plain substring test, not a regex: it returns true only if the exact text
            // var respcode = "200" appears anywhere in data.
            if (data.Contains("var respcode = \"200\""))
                return true;
            else
                return false;
        }

        public static bool IsReply(string data, string replyCode)
        {
            // Uses lowercase cseq:, matching what SendSearchUDPMessage writes; regex matching is
            // case-sensitive, so a "CSeq:" header is not found. The comparison is exact: "cseq:7"
            // matches "7".
            if (GetValue(data, "cseq:", "\r\n") == replyCode)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds the same lookaround pattern as the Hichip GetValue. Here start and end are
        /// ordinary C# strings, so CR and LF arrive as real characters and match literally.
        /// </summary>
        private static string GetValue(string str, string start, string end)
        {
            string strResult = "";
            try
            {
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(
                    @"(?<=(" + start + @"))[.\s\S]*?(?=(" + end + @"))",
                    System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline);

                // Match the regular expression pattern against a text string.
                System.Text.RegularExpressions.Match m = r.Match(str);

                    strResult = m.Value;
            }
            catch
            {
                strResult = "";
            }
            return strResult;
        }
    }

    /// <summary>
    /// Builds the binary request format, then sends it as a broadcast.
    /// </summary>
    public static class SendReecamUDP
    {
        public static bool SendUDPMessageNoPort(Socket udpSocket, byte[] message)
        {
            try
            {
                // The decision rests on the text of the socket's local endpoint: a socket bound to
                // port 12222 sends nothing yet reports success. A socket with no local endpoint
                // throws inside the try, so false is returned.
                if (udpSocket.LocalEndPoint.ToString().Contains(":12222"))
                {
                    //C502摄像机的InfoWriter不需要发送GetInfo报文，只需接收摄像机的报文。
                    return true;
                }
                else
                {
                    udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    // Broadcast must be enabled before SendTo can target a broadcast address. The
                    // target is the BroadcastAddress setting on UDP port 10000; a setting that
                    // does not parse as an address throws and yields false.
                    udpSocket.SendTo(message, message.Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.BroadcastAddress), 10000));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a new array holding all of a followed by all of b; neither input is changed.
        /// </summary>
        public static byte[] Combain2ByteArray(byte[] a, byte[] b)
        {
            byte[] c = new byte[a.Length + b.Length];
            a.CopyTo(c, 0);
            b.CopyTo(c, a.Length);
            return c;
        }

        /// <summary>
        /// Wraps the content in a 23-byte header: "MO_I", the opcode in machine byte order, one
        /// zero byte, eight zero bytes, the content length as a 4-byte int, and four zero bytes.
        /// For 61 bytes of content the packet is 84 bytes. The send result is not passed back to
        /// the caller.
        /// </summary>
        public static void SendUDPMessageByMultipleWithByte(Socket udpSocket, short operateCodeShort, byte[] cententMessage)
        {
            byte[] protrol = System.Text.Encoding.ASCII.GetBytes("MO_I");
            byte[] operateCode = BitConverter.GetBytes(operateCodeShort);
            byte[] tailLength = new byte[1];
            byte[] reserve = new byte[8];
            int contentLength = cententMessage.Length;
            byte[] messageLength = BitConverter.GetBytes(contentLength);
            byte[] reserve2 = new byte[4];

            byte[] result7 = SendReecamUDP.Combain2ByteArray(protrol, operateCode);
            byte[] result8 = SendReecamUDP.Combain2ByteArray(result7, tailLength);
            byte[] result9 = SendReecamUDP.Combain2ByteArray(result8, reserve);
            byte[] result10 = SendReecamUDP.Combain2ByteArray(result9, messageLength);
            byte[] result11 = SendReecamUDP.Combain2ByteArray(result10, reserve2);
            byte[] result12 = SendReecamUDP.Combain2ByteArray(result11, cententMessage);

            SendUDPMessageNoPort(udpSocket, result12);
        }
        /// <summary>
        /// With a 13-byte id, the IP sits at 43-46, mask at 47-50, gateway at 51-54, DNS at 55-58
        /// and port at 59-60, 61 bytes in total, and the packet goes out with opcode 2. A different
        /// id length shifts these fields, while the username and password offsets stay fixed.
        /// </summary>
        public static void SendSetIPUDPMessage(Socket udpSocket, byte[] id, string username, string password, string ip, string subnetmask, string gateway, string dns, int port)
        {
            byte[] Tag = new byte[] { 0x00, 0x00, 0x00, 0x01 };
            byte[] Reserve = new byte[26];
            byte[] Username = System.Text.Encoding.ASCII.GetBytes(username);
            byte[] Password = System.Text.Encoding.ASCII.GetBytes(password);
            byte[] IP = GetIPAddressArrary(ip);
            byte[] SubnetMask = GetIPAddressArrary(subnetmask);
            byte[] Gateway = GetIPAddressArrary(gateway);
            byte[] DNS = GetIPAddressArrary(dns);
            // The port is converted to network order before GetBytes, so port 80 goes out as 0x00
            // 0x50.
            short uiPort = System.Net.IPAddress.HostToNetworkOrder((short)port);
            byte[] Port = BitConverter.GetBytes(uiPort);

            byte[] result1 = Combain2ByteArray(Tag, id);
            byte[] result2 = Combain2ByteArray(result1, Reserve);
            byte[] result3 = Combain2ByteArray(result2, IP);
            byte[] result4 = Combain2ByteArray(result3, SubnetMask);
            byte[] result5 = Combain2ByteArray(result4, Gateway);
            byte[] result6 = Combain2ByteArray(result5, DNS);
            byte[] array = Combain2ByteArray(result6, Port);

            // The username is written over the reserved area, not appended: with a 13-byte id the
            // content is tag 0-3, id 4-16, reserve 17-42, then IP, mask, gateway, DNS and port.
            // The username starts at 17 and the password at 30, so each has 13 bytes before the
            // next field begins; longer ones are cut to 13.
            Array.Copy(Username, 0, array, 17, Math.Min(Username.Length, 13));
            Array.Copy(Password, 0, array, 30, Math.Min(Password.Length, 13));



            SendUDPMessageByMultipleWithByte(udpSocket, 2, array);
        }

        private static byte[] GetIPAddressArrary(string ip)
        {
            byte[] ipByte = new byte[4];
            // The first four dot-separated parts are parsed as integers. Fewer than four parts, or
            // a non-numeric part, throws; parts after the fourth are ignored.
            string[] ipArrary = ip.Split(new char[] { '.' });
            for (int i = 0; i < 4; i++)
            {
                int j = int.Parse(ipArrary[i]);
                byte b = (byte)j;
                ipByte.SetValue(b, i);
            }
            return ipByte;
        }
    }

    /// <summary>
    /// Sends text requests as broadcasts, but only from a socket bound to port 41032.
    /// </summary>
    public static class SendRunTopUDP
    {
        public static bool SendUDPMessageNoPort(Socket udpSocket, byte[] message)
        {
            try
            {
                // This is the reverse of the Reecam check: only a socket whose local endpoint text
                // contains ":41032" broadcasts, to port 41030 at the BroadcastAddress setting. Any
                // other socket sends nothing and still gets true.
                if (udpSocket.LocalEndPoint.ToString().Contains(":41032"))
                {
                    udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    udpSocket.SendTo(message, message.Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.BroadcastAddress), 41030));

                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void SendSearchUDPMessage(Socket udpSocket, string clientID)
        {
            // The request is a series of CRLF-separated header lines ending with a blank line. The
            // current Main.csq value goes on the cseq line that IsReply later compares against,
            // and ASCII encoding turns any non-ASCII character in clientID into '?'.
            StringBuilder sb = new StringBuilder("VVVDEVS/2.0\r\n");
            sb.Append("client-id:" + clientID + "\r\n");
            sb.Append("device-id:*\r\n");
            sb.Append("cseq:" + Main.csq + "\r\n");
            sb.Append("cmdtype:search\r\n\r\n");

            byte[] SearchMessage = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
            SendUDPMessageNoPort(udpSocket, SearchMessage);
        }
    }

}
