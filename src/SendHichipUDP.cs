/*
 * Builds text commands for devices on the local network and broadcasts them as ASCII over UDP to
 * port 12222. Each public method writes a request line, CSeq, Client-ID and Accept-Type headers,
 * and for setting commands also Authorization and Device-ID. It then adds a Content-Length header,
 * a blank line and the command body, and passes the bytes to SendUDPMessageNoPort. That method
 * sends only when the caller's socket is already bound to a local endpoint whose text contains
 * :12222, and the builders ignore its result.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace InfoWriter
{
    public static class SendHichipUDP
    {
        public static bool SendUDPMessageNoPort(Socket udpSocket, byte[] message)
        {
            try
            {
                // LocalEndPoint is null on an unbound socket; the exception that follows is caught
                // below and returned as false. A socket bound to another port sends nothing yet
                // still returns true.
                if (udpSocket.LocalEndPoint.ToString().Contains(":12222"))
                {
                    // Broadcast must be enabled on the socket before SendTo can target a broadcast
                    // address.
                    udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    // The destination comes from the BroadcastAddress setting, which defaults to
                    // 255.255.255.255.
                    udpSocket.SendTo(message, message.Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.BroadcastAddress), 12222));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void SendSetIPUDPMessage(Socket udpSocket, string clientID, string deviceID, string username, string password, string ip, string subnetmask, string gateway, string dns, bool isDHCP, bool isAutoDNS)
        {
            // The body is one command line, and ip, subnetmask, gateway and dns are copied into it
            // as given.
            StringBuilder v_command = new StringBuilder("netconf set -ipaddr ");
            v_command.Append(ip);
            v_command.Append(" -netmask ");
            v_command.Append(subnetmask);
            v_command.Append(" -gateway ");
            v_command.Append(gateway);
            v_command.Append(" -dhcp ");
            if (isDHCP)
                v_command.Append("on");
            else
                v_command.Append("off");
            v_command.Append(" -fdnsip ");
            v_command.Append(dns);
            v_command.Append(" -sdnsip 8.8.8.8");
            v_command.Append(" -dnsstat ");
            if (isAutoDNS)
                v_command.Append("1");
            else
                v_command.Append("0");

            StringBuilder v_text = new StringBuilder("CMD * HDS/1.0\r\n");

            // CSeq is fixed for each kind of command: 1 for search, 2 for set IP, 3 for set port,
            // 8 for set MAC address.
            v_text.Append("CSeq:2\r\n");
            v_text.Append("Client-ID:" + clientID + "\r\n");
            v_text.Append("Accept-Type:text/HDP\r\n");
            v_text.Append("Authorization:Basic " + username + ":" + password + "\r\n");
            v_text.Append("Device-ID:" + deviceID + "\r\n");
            // Content-Length counts only the command's characters, not the trailing CRLF pairs.
            // ASCII encoding writes each character as one byte, so this count matches the body's
            // byte length.
            v_text.Append("Content-Length:" + v_command.Length + "\r\n\r\n");
            v_text.Append(v_command);
            v_text.Append("\r\n\r\n");

            byte[] message = Encoding.ASCII.GetBytes(v_text.ToString());
            SendUDPMessageNoPort(udpSocket, message);

        }

        public static void SendSetPortUDPMessage(Socket udpSocket, string clientID, string deviceID, string username, string password, int port)
        {
            StringBuilder v_command = new StringBuilder("httpport set -httpport ");
            // Example: port 81 gives the body httpport set -httpport 81, so Content-Length is 25.
            v_command.Append(port);
            //httpport	set	-httpport	81

            StringBuilder v_text = new StringBuilder("CMD * HDS/1.0\r\n");

            v_text.Append("CSeq:3\r\n");
            v_text.Append("Client-ID:" + clientID + "\r\n");
            v_text.Append("Accept-Type:text/HDP\r\n");
            v_text.Append("Authorization:Basic " + username + ":" + password + "\r\n");
            v_text.Append("Device-ID:" + deviceID + "\r\n");
            v_text.Append("Content-Length:" + v_command.Length + "\r\n\r\n");
            v_text.Append(v_command);
            v_text.Append("\r\n\r\n");

            byte[] message = Encoding.ASCII.GetBytes(v_text.ToString());
            SendUDPMessageNoPort(udpSocket, message);
        }

        public static void SendSetMACAddressUDPMessage(Socket udpSocket, string clientID, string deviceID, string username, string password, string macAddress, string softversion = null)
        {
            StringBuilder v_command = new StringBuilder("netconf set -hwaddr ");
            v_command.Append(macAddress);
            // IndexOf(...) == 0 means softversion begins with V1.2, and only then is DHCP switched
            // on together with the new hardware address. A null version skips this step.
            if (softversion != null && softversion.IndexOf("V1.2") == 0)
            {
                v_command.Append(" -dhcp on");
            }

            StringBuilder v_text = new StringBuilder("CMD * HDS/1.0\r\n");

            v_text.Append("CSeq:8\r\n");
            v_text.Append("Client-ID:" + clientID + "\r\n");
            v_text.Append("Accept-Type:text/HDP\r\n");
            v_text.Append("Authorization:Basic " + username + ":" + password + "\r\n");
            v_text.Append("Device-ID:" + deviceID + "\r\n");
            v_text.Append("Content-Length:" + v_command.Length + "\r\n\r\n");
            v_text.Append(v_command);
            v_text.Append("\r\n\r\n");

            byte[] message = Encoding.ASCII.GetBytes(v_text.ToString());
            SendUDPMessageNoPort(udpSocket, message);
        }

        public static void SendSearchUDPMessage(Socket udpSocket, string clientID)
        {
            // Search carries no body and no credentials, so Content-Length is 0 and the message
            // ends with the blank line.
            StringBuilder v_text = new StringBuilder("SEARCH * HDS/1.0\r\n");
            v_text.Append("CSeq:1\r\n");
            v_text.Append("Client-ID:" + clientID + "\r\n");
            v_text.Append("Accept-Type:text/HDP\r\n");
            v_text.Append("Content-Length:0\r\n\r\n");

            byte[] message = Encoding.ASCII.GetBytes(v_text.ToString());
            SendUDPMessageNoPort(udpSocket, message);

        }

    }
}
