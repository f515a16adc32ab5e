/*
 * Finds the computer's active Ethernet and Wi-Fi adapters that carry an IPv4 address, then works
 * out one IP, subnet mask, gateway and DNS server to report for the machine. The constructor
 * filters the adapters once into interfaces. Every other method rereads live settings from those
 * adapters through the private helpers, and each helper keeps IPv4 entries only. GetUniqueIP fills
 * UniqueIP, UniqueSubnetMask, UniqueGateway and DNS1 only when it returns true. It ties an address
 * to a gateway through IsInTheSameSubnet, which compares values produced by IPToLong.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace InfoWriter {
    public class PCNetwork {
        /// <summary>
        /// Adapters kept by the constructor: Ethernet or wireless, with operational status Up, and
        /// holding at least one IPv4 unicast address.
        /// </summary>
        public List<System.Net.NetworkInformation.NetworkInterface> interfaces { get; set; }
        /// <summary>
        /// Set by GetUniqueIP only when it succeeds; until then these stay null.
        /// </summary>
        public IPAddress UniqueIP { get; set; }
        public IPAddress UniqueSubnetMask { get; set; }
        public IPAddress UniqueGateway { get; set; }
        /// <summary>
        /// With one adapter, DNS1 is that adapter's first IPv4 DNS server; with several adapters
        /// sharing a gateway, it is a fixed address.
        /// </summary>
        public IPAddress DNS1 { get; set; }
        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        public IPAddress DNS2 { get; set; }

        public PCNetwork() {
            this.interfaces = new List<System.Net.NetworkInformation.NetworkInterface>();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface netinterface in nics) {
                if (netinterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet || netinterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) {
                    // The status enum is compared by its name, so any state other than Up skips
                    // the adapter.
                    if (netinterface.OperationalStatus.ToString() != "Up") continue;
                    IPInterfaceProperties properties = netinterface.GetIPProperties();
                    // Adapters with only IPv6 addresses are left out, so later code can assume
                    // each kept adapter has an IPv4 address.
                    int count = 0;
                    foreach (UnicastIPAddressInformation Information1 in properties.UnicastAddresses) {
                        if (Information1.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            count++;
                    }
                    if (count == 0) continue;
                    this.interfaces.Add(netinterface);
                }
                // Runs once per enumerated adapter, whether or not that adapter was kept, so DNS2
                // is set whenever the machine reports any adapter at all.
                this.DNS2 = IPAddress.Parse("8.8.4.4");

            }

        }

        /// <summary>
        /// 取得唯一的 IP 以及相關
        /// </summary>
        /// <returns></returns>
        public bool GetUniqueIP() {
            // With exactly one adapter, its own lists are used; with zero or several adapters, the
            // shared-gateway path below is tried instead.
            if (this.interfaces.Count == 1) {
                // The IP and mask lists come from the same IPv4 filter over the same collection,
                // so index i in each belongs to the same address.
                List<IPAddress> iplist = this.GetIPAddressFromNetworkInterface(this.interfaces[0]);
                List<IPAddress> gatewaylist = this.GetGatewayFromNetworkInterface(this.interfaces[0]);
                List<IPAddress> subnetmasklist = this.GetSubnetMaskFromNetworkInterface(this.interfaces[0]);
                List<IPAddress> dnslist = this.GetDNSFromNetworkInterface(this.interfaces[0]);
                if (iplist.Count == 1 && gatewaylist.Count == 1) {
                    // 如果網路卡上的 IP 合 Gateway 只有一個相同的設定，則比較 Subnet Mask 是否相同
                    if (this.IsInTheSameSubnet(iplist[0], subnetmasklist[0], gatewaylist[0])) {
                        this.UniqueIP = iplist[0];
                        this.UniqueSubnetMask = subnetmasklist[0];
                        this.UniqueGateway = gatewaylist[0];
                        // dnslist always has an entry because GetDNSFromNetworkInterface adds a
                        // fallback address.
                        this.DNS1 = dnslist[0];
                        return true;
                    }
                }
                else if (iplist.Count >= 1 && gatewaylist.Count == 1) {
                    for (int i = 0; i < iplist.Count; i++) {
                        if (this.IsInTheSameSubnet(iplist[i], subnetmasklist[i], gatewaylist[0])) {
                            this.UniqueIP = iplist[i];
                            this.UniqueSubnetMask = subnetmasklist[i];
                            this.UniqueGateway = gatewaylist[0];
                            this.DNS1 = dnslist[0];
                            return true;
                        }
                    }
                }
            }
            else if (this.IsAllAdapterHasOnlyOneGateway()) {
                IPAddress ip, subnetmask, gateway;
                if (this.IsAllGatewayTheSame(out ip, out subnetmask, out gateway)) {
                    this.UniqueIP = ip;
                    this.UniqueSubnetMask = subnetmask;
                    this.UniqueGateway = gateway;
                    // Here DNS1 is a fixed address, not any adapter's own DNS setting.
                    this.DNS1 = IPAddress.Parse("8.8.8.8");
                    return true;
                }
            }

            // A false result leaves the Unique properties and DNS1 as they were.
            return false;
        }

        /// <summary>
        /// 取得電腦上網路卡上全部 IP
        /// </summary>
        /// <returns></returns>
        public List<IPAddress> GetAllIPs() {
            List<IPAddress> iplist = new List<IPAddress>();

            foreach (NetworkInterface netInterface in this.interfaces) {
                iplist.AddRange(this.GetIPAddressFromNetworkInterface(netInterface));
            }

            if (iplist.Count == 0) {
                iplist.Add(IPAddress.Any);
            }

            return iplist;
        }

        /// <summary>
        /// 依照 IP 取回在同一網路卡的所有 IP
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public List<IPAddress> GetSameInterfaceIPAddressByIPAddress(IPAddress ip) {
            // Returns the whole IPv4 list of the first kept adapter that holds ip, or null when no
            // adapter has it. IPAddress.Equals compares address values, not references.
            List<IPAddress> iplist;
            foreach (NetworkInterface netInterface in this.interfaces) {
                iplist = this.GetIPAddressFromNetworkInterface(netInterface);
                foreach (IPAddress _ip in iplist) {
                    if (_ip.Equals(ip))
                        return iplist;
                }
            }

            return null;
        }

        /// <summary>
        /// 取得網路卡上的 IP
        /// </summary>
        /// <param name="netInterface"></param>
        /// <returns></returns>
        private List<IPAddress> GetIPAddressFromNetworkInterface(NetworkInterface netInterface) {
            // Reads the adapter's settings on every call, so the result reflects the moment of the
            // call, not the time of construction.
            List<IPAddress> iplist = new List<IPAddress>();

            // Get IP Information
            IPInterfaceProperties properties = netInterface.GetIPProperties();

            // Get Unicast Addresses
            UnicastIPAddressInformationCollection unicastAddresses = properties.UnicastAddresses;
            foreach (UnicastIPAddressInformation Information in unicastAddresses) {
                if (Information.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                    iplist.Add(Information.Address);
                }
            }

            return iplist;
        }

        /// <summary>
        /// Uses the same filter and order as GetIPAddressFromNetworkInterface, so masks pair with
        /// addresses by index. GetUniqueIP and IsAllGatewayTheSame rely on that pairing.
        /// </summary>
        private List<IPAddress> GetSubnetMaskFromNetworkInterface(NetworkInterface netInterface) {
            List<IPAddress> subnetmasklist = new List<IPAddress>();

            // Get IP Information
            IPInterfaceProperties properties = netInterface.GetIPProperties();

            // Get Unicast Addresses
            UnicastIPAddressInformationCollection unicastAddresses = properties.UnicastAddresses;
            foreach (UnicastIPAddressInformation Information in unicastAddresses) {
                if (Information.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                    subnetmasklist.Add(Information.IPv4Mask);
                }
            }

            return subnetmasklist;
        }

        /// <summary>
        /// 取得網路卡上的 Gateway
        /// </summary>
        /// <param name="netInterface"></param>
        /// <returns></returns>
        private List<IPAddress> GetGatewayFromNetworkInterface(NetworkInterface netInterface) {
            List<IPAddress> gatewaylist = new List<IPAddress>();

            // Get IP Information
            IPInterfaceProperties properties = netInterface.GetIPProperties();

            // Get Gateway Addresses
            GatewayIPAddressInformationCollection gatewayAddresses = properties.GatewayAddresses;
            foreach (GatewayIPAddressInformation Information in gatewayAddresses) {
                if (Information.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                    if (Information.Address.ToString() != "0.0.0.0") {
                        gatewaylist.Add(Information.Address);
                    }
                }
            }

            return gatewaylist;
        }

        private List<IPAddress> GetDNSFromNetworkInterface(NetworkInterface netInterface) {
            List<IPAddress> dnslist = new List<IPAddress>();

            // Get IP Information
            IPInterfaceProperties properties = netInterface.GetIPProperties();

            // Get DNS IP Addresses
            IPAddressCollection dnsAddresses = properties.DnsAddresses;
            foreach (IPAddress dnsAdress in dnsAddresses) {
                if (dnsAdress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                    dnslist.Add(dnsAdress);
                }
            }

            // The fixed fallback address keeps the list from ever being empty.
            if (dnslist.Count == 0) {
                dnslist.Add(IPAddress.Parse("8.8.4.4"));
            }

            return dnslist;
        }

        private bool IsInTheSameSubnet(IPAddress ip, IPAddress subnetmask, IPAddress ip2) {
            return (IPToLong(ip) & IPToLong(subnetmask)) == (IPToLong(ip2) & IPToLong(subnetmask));
        }

        private long IPToLong(IPAddress ip) {
            long result;
            long[] ipByte = new long[4];

            string[] address = ip.ToString().Split('.');
            ipByte[0] = long.Parse(address[0]);
            ipByte[1] = long.Parse(address[1]);
            ipByte[2] = long.Parse(address[2]);
            ipByte[3] = long.Parse(address[3]);

            result = ipByte[0] << 24;
            result += ipByte[1] << 16;
            result += ipByte[2] << 8;
            result += ipByte[3];

            return result;
        }

        /// <summary>
        /// 是否每個 Adapter 只有一個 Gateway
        /// </summary>
        /// <returns></returns>
        bool IsAllAdapterHasOnlyOneGateway() {
            // True when every adapter has zero or one gateway, which includes the case of no
            // adapters at all.
            foreach (NetworkInterface netInterface in this.interfaces) {
                if (this.GetGatewayFromNetworkInterface(netInterface).Count > 1) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 是否每個 Adapter 的 Gateway 都與其他 Adapter 一樣
        /// </summary>
        /// <returns></returns>
        bool IsAllGatewayTheSame(out IPAddress ip, out IPAddress subnetmask, out IPAddress gateway) {
            ip = IPAddress.Parse("0.0.0.0");
            subnetmask = IPAddress.Parse("255.255.255.0");
            gateway = IPAddress.Parse("0.0.0.0");

            IPAddress outGateway = IPAddress.Any;

            List<IPAddress> gatewayList = new List<IPAddress>();
            foreach (NetworkInterface netInterface in this.interfaces) {
                gatewayList.AddRange(this.GetGatewayFromNetworkInterface(netInterface));
            }

            if (gatewayList.Count == 0) {
                return false;
            }

            // Comparing each gateway with the next one proves that all are equal, and one mismatch
            // anywhere returns false. Adapters without a gateway add nothing to the list, so they
            // do not block a match.
            if (gatewayList.Count == 1) {
                outGateway = gatewayList[0];
            }
            else {
                for (int i = 0; i < gatewayList.Count - 1; i++) {
                    if (!gatewayList[i].Equals(gatewayList[i + 1])) {
                        return false;
                    }
                    else {
                        outGateway = gatewayList[i];
                    }
                }
            }

            // 取得預設通道
            for (int i = 0; i < this.interfaces.Count; i++) {
                List<IPAddress> currentGateway = this.GetGatewayFromNetworkInterface(this.interfaces[i]);
                List<IPAddress> currentIP = this.GetIPAddressFromNetworkInterface(this.interfaces[i]);
                List<IPAddress> currentSubnetMask = this.GetSubnetMaskFromNetworkInterface(this.interfaces[i]);
                if (currentGateway.Count > 0) {
                    if (currentGateway[0].Equals(outGateway)) {
                        // gateway is set even when no address matches, so it can be non-zero while
                        // the method returns false.
                        gateway = outGateway;

                        //比較通道上的 Ip 是否與 Gateway 在同一網域
                        for (int j = 0; j < currentIP.Count; j++) {
                            if (IsInTheSameSubnet(currentIP[j], currentSubnetMask[j], outGateway)) {
                                ip = currentIP[j];
                                subnetmask = currentSubnetMask[j];
                            }
                        }
                    }
                }
            }

            return !ip.Equals(IPAddress.Any);    // 沒有 IP 與 Gateway 在同一網域時為 false
        }

    }
}
