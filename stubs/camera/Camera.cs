// A stand-in for the IP cameras that InfoWriter finds and writes to. A camera is a device and is
// not rebuilt here: this plays one camera of each of the three kinds on one address of this
// machine (127.0.0.2 unless given), answering the program's search messages, and on its own
// HTTP port the program's set and get requests, as those cameras do; it keeps what is set.
// A request that it does not know answers 404. Run: mono Camera.exe [address]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace CameraStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.2"));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts the three cameras on the address, each on its own threads.</summary>
        public static void Start(IPAddress address)
        {
            foreach (Device camera in new Device[] { new Hichip(address), new Reecam(address), new RunTop(address) })
            {
                Listen(address, camera.SearchPort, camera.Answer);
                Serve(address, camera);
            }
        }

        /// <summary>Answers the camera's HTTP requests on its port.</summary>
        static void Serve(IPAddress address, Device camera)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + ":" + camera.HttpPort + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string reply;
                    lock (camera)
                        reply = camera.Http(context.Request.Url.AbsolutePath, context.Request.QueryString);
                    context.Response.StatusCode = reply == null ? 404 : 200;
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                        writer.Write(reply ?? "404 Not Found");
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Answers each UDP message on the port, back to its sender; null answers nothing.</summary>
        static void Listen(IPAddress address, int port, Func<byte[], byte[]> answer)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // The program binds 0.0.0.0:12222 itself.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Bind(new IPEndPoint(address, port));
            new Thread(() =>
            {
                var buffer = new byte[2048];
                while (true)
                {
                    EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    int length = socket.ReceiveFrom(buffer, ref sender);
                    byte[] reply = answer(buffer.Take(length).ToArray());
                    if (reply != null)
                        socket.SendTo(reply, sender);
                }
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>One camera: its search answers and its HTTP requests, and what was set on it.</summary>
    abstract class Device
    {
        protected readonly IPAddress address;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public readonly int SearchPort, HttpPort;

        protected Device(IPAddress address, int searchPort, int httpPort)
        {
            this.address = address;
            SearchPort = searchPort;
            HttpPort = httpPort;
        }

        /// <summary>The reply to a UDP message, or null for none.</summary>
        public abstract byte[] Answer(byte[] message);

        /// <summary>The reply to an HTTP request, or null for 404.</summary>
        public abstract string Http(string path, NameValueCollection query);

        /// <summary>Keeps each parameter of a set request, named without its leading '-'.</summary>
        protected string Keep(NameValueCollection query)
        {
            foreach (string name in query.AllKeys)
                values[name.TrimStart('-')] = query[name];
            return "ok";
        }

        protected string Value(string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : "";
        }
    }

    /// <summary>A "海芯威视" camera: text messages on UDP 12222, CGI requests on HTTP 8081.</summary>
    class Hichip : Device
    {
        public Hichip(IPAddress address) : base(address, 12222, 8081) { }

        public override byte[] Answer(byte[] message)
        {
            string text = Encoding.ASCII.GetString(message);
            if (text.StartsWith("CMD * HDS/1.0\r\n") && Field(text, "Device-ID:") == "HX000001" && text.Contains("netconf set -hwaddr "))
            {
                string mac = Field(text, "netconf set -hwaddr ").Split(' ')[0];
                bool wellFormed = Regex.IsMatch(mac, "^[0-9A-Fa-f]{2}(:[0-9A-Fa-f]{2}){5}$");
                lock (this)
                    if (wellFormed)
                        Keep(new NameValueCollection { { "hwaddr", mac } });
                return Encoding.ASCII.GetBytes("HDS/1.0 200 OK\r\nCSeq:8\r\nClient-ID:" + Field(text, "Client-ID:") + "\r\n\r\n"
                    + (wellFormed ? "[Success] set hwaddr" : "[Failed] macaddr error") + "\r\n\r\n");
            }
            if (!text.StartsWith("SEARCH * HDS/1.0\r\n"))
                return null;
            return Encoding.ASCII.GetBytes("HDS/1.0 200 OK\r\nCSeq:1\r\nClient-ID:" + Field(text, "Client-ID:") + "\r\n"
                + "Content-Type:text/HDP\r\n\r\n"
                + "IP=" + address + "\r\nMASK=255.0.0.0\r\nGateway=127.0.0.1\r\nFdns=127.0.0.1\r\nSdns=127.0.0.1\r\n"
                + "Http-Port=8081\r\nDhcp=0\r\nDdns=1\r\nDevice-ID=HX000001\r\nDevice-Name=HX-CAMERA\r\n"
                + "UID=HXUID-00001\r\nSoftware-Version=V1.2.7\r\n\r\n");
        }

        public override string Http(string path, NameValueCollection query)
        {
            if (path != "/cgi-bin/hi3510/param.cgi")
                return null;
            switch (query["cmd"])
            {
                case "setourddnsattr":
                case "setp2pattr":
                case "setvendorinfo":
                    return Keep(query);
                case "getvendorinfo":
                    return "var vendor=\"" + Value("vendor") + "\";\r\nvar product=\"" + Value("product") + "\";\r\n";
                default:
                    return null;
            }
        }

        /// <summary>The text after the name, to the end of its line.</summary>
        public static string Field(string text, string name)
        {
            int start = text.IndexOf(name);
            return start < 0 ? "" : text.Substring(start + name.Length).Split('\r')[0];
        }
    }

    /// <summary>A "5350C" camera: "MO_I" binary messages on UDP 10000, CGI requests on HTTP 8082.</summary>
    class Reecam : Device
    {
        public Reecam(IPAddress address) : base(address, 10000, 8082) { }

        public override string Http(string path, NameValueCollection query)
        {
            return path == "/set_factory_ddns.cgi" || path == "/p2p.cgi" || path == "/set_mac.cgi" ? Keep(query) : null;
        }

        public override byte[] Answer(byte[] message)
        {
            if (message.Length < 6 || Encoding.ASCII.GetString(message, 0, 4) != "MO_I" || BitConverter.ToUInt16(message, 4) != 0)
                return null;
            byte[] reply = new byte[183];
            Encoding.ASCII.GetBytes("MO_I").CopyTo(reply, 0);
            BitConverter.GetBytes((ushort)1).CopyTo(reply, 4);
            Encoding.ASCII.GetBytes("RC-5350C-0001").CopyTo(reply, 23);
            Encoding.ASCII.GetBytes("00:5C:00:00:00:01").CopyTo(reply, 36);
            address.GetAddressBytes().CopyTo(reply, 57);
            new byte[] { 127, 0, 0, 1 }.CopyTo(reply, 61);
            new byte[] { 255, 0, 0, 0 }.CopyTo(reply, 65);
            new byte[] { 127, 0, 0, 1 }.CopyTo(reply, 69);
            new byte[] { 8082 >> 8, 8082 & 0xFF }.CopyTo(reply, 85);
            Encoding.ASCII.GetBytes("5350C-SW-2.4.1").CopyTo(reply, 153);
            return reply;
        }
    }

    /// <summary>A "朗通" camera: "VVV" text messages on UDP 41030, CGI requests on HTTP 8083.</summary>
    class RunTop : Device
    {
        /// <summary>Each name that a get answers, with the set parameter that sets it.</summary>
        static readonly string[,] Variables =
        {
            { "p2p_enable", "p2p_enable" }, { "p2p_id", "p2p_uid" }, { "p2p_tran", "p2p_tran" }, { "p2p_pwd", "p2p_pwd" },
            { "device_vendor", "vender" }, { "device_model", "model" }, { "ddnsenable_tvs", "ddns_enable" },
            { "ddns_domain", "ddns_domain" }, { "ddns_username", "ddns_username" }, { "ddns_password", "ddns_password" },
        };

        public RunTop(IPAddress address) : base(address, 41030, 8083) { }

        public override string Http(string path, NameValueCollection query)
        {
            if (path != "/cgi-bin/factory_tvs.cgi")
                return null;
            if (query["-action"] == "set")
                return Keep(query);
            if (query["-action"] != "get")
                return null;
            var reply = new StringBuilder();
            for (int i = 0; i < Variables.GetLength(0); i++)
                reply.Append("var " + Variables[i, 0] + " = \"" + Value(Variables[i, 1]) + (Variables[i, 0] == "ddnsenable_tvs" ? "\" ;" : "\";") + "\r\n");
            return reply.ToString();
        }

        public override byte[] Answer(byte[] message)
        {
            string text = Encoding.ASCII.GetString(message);
            if (!text.StartsWith("VVV") || !text.Contains("cmdtype:search\r\n"))
                return null;
            return Encoding.ASCII.GetBytes("VVVDEVS/2.0\r\nclient-id:" + Hichip.Field(text, "client-id:") + "\r\n"
                + "device-id:RT000001\r\ncseq:" + Hichip.Field(text, "cseq:") + "\r\ncmdtype:resp_search\r\n\r\n"
                + "var ip = \"" + address + "\" ;\r\nvar netmask = \"255.0.0.0\" ;\r\nvar gateway = \"127.0.0.1\" ;\r\n"
                + "var fdnsip = \"127.0.0.1\" ;\r\nvar sdnsip = \"127.0.0.1\" ;\r\nvar http-port = \"8083\";\r\n"
                + "var dnsstat = \"1\" ;\r\nvar dhcpflag = \"off\" ;\r\nvar dev-name = \"RT-CAMERA\";\r\n"
                + "var p2p-id = \"RTUID-00001\";\r\nvar ver-sw = \"RT-SW-3.0.2\";\r\n\r\n");
        }
    }
}
