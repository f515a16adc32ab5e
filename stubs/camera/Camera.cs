// A stand-in for the IP cameras that InfoWriter finds and writes to. A camera is a device and is
// not rebuilt here: this plays one camera of each of the three kinds on one address of this
// machine (127.0.0.2 unless given), answering the program's search messages as those cameras do.
// Run: mono Camera.exe [address]
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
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
            Listen(address, 12222, new Hichip(address).Answer);
            Listen(address, 10000, new Reecam(address).Answer);
            Listen(address, 41030, new RunTop(address).Answer);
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

    /// <summary>A "海芯威视" camera: text messages on UDP 12222.</summary>
    class Hichip
    {
        readonly IPAddress address;
        public Hichip(IPAddress address) { this.address = address; }

        public byte[] Answer(byte[] message)
        {
            string text = Encoding.ASCII.GetString(message);
            if (!text.StartsWith("SEARCH * HDS/1.0\r\n"))
                return null;
            return Encoding.ASCII.GetBytes("HDS/1.0 200 OK\r\nCSeq:1\r\nClient-ID:" + Field(text, "Client-ID:") + "\r\n"
                + "Content-Type:text/HDP\r\n\r\n"
                + "IP=" + address + "\r\nMASK=255.0.0.0\r\nGateway=127.0.0.1\r\nFdns=127.0.0.1\r\nSdns=127.0.0.1\r\n"
                + "Http-Port=8081\r\nDhcp=0\r\nDdns=1\r\nDevice-ID=HX000001\r\nDevice-Name=HX-CAMERA\r\n"
                + "UID=HXUID-00001\r\nSoftware-Version=V1.2.7\r\n\r\n");
        }

        /// <summary>The text after the name, to the end of its line.</summary>
        public static string Field(string text, string name)
        {
            int start = text.IndexOf(name);
            return start < 0 ? "" : text.Substring(start + name.Length).Split('\r')[0];
        }
    }

    /// <summary>A "5350C" camera: "MO_I" binary messages on UDP 10000.</summary>
    class Reecam
    {
        readonly IPAddress address;
        public Reecam(IPAddress address) { this.address = address; }

        public byte[] Answer(byte[] message)
        {
            if (message.Length < 6 || Encoding.ASCII.GetString(message, 0, 4) != "MO_I" || BitConverter.ToUInt16(message, 4) != 0)
                return null;
            byte[] reply = new byte[183];
            Put(reply, 0, Encoding.ASCII.GetBytes("MO_I"));
            Put(reply, 4, BitConverter.GetBytes((ushort)1));
            Put(reply, 23, Encoding.ASCII.GetBytes("RC-5350C-0001"));
            Put(reply, 36, Encoding.ASCII.GetBytes("00:5C:00:00:00:01"));
            Put(reply, 57, address.GetAddressBytes());
            Put(reply, 61, new byte[] { 127, 0, 0, 1 });
            Put(reply, 65, new byte[] { 255, 0, 0, 0 });
            Put(reply, 69, new byte[] { 127, 0, 0, 1 });
            Put(reply, 85, new byte[] { 8082 >> 8, 8082 & 0xFF });
            reply[87] = 0;
            Put(reply, 153, Encoding.ASCII.GetBytes("5350C-SW-2.4.1"));
            return reply;
        }

        static void Put(byte[] reply, int offset, byte[] bytes)
        {
            bytes.CopyTo(reply, offset);
        }
    }

    /// <summary>A "朗通" camera: "VVV" text messages on UDP 41030.</summary>
    class RunTop
    {
        readonly IPAddress address;
        public RunTop(IPAddress address) { this.address = address; }

        public byte[] Answer(byte[] message)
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
