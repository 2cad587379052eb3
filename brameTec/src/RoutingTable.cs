using System;

namespace brameTec {
	/// <summary>
	/// ARPTable structure is used to store information related to a computers ARP table. Refer to RFC 1180-2.1.1 for information on how to use the properties of this structure.
	/// </summary>
	public struct ARPTable {
		/// <summary>
		/// Stores the IP address.
		/// </summary>
		public string IPAddress;
		/// <summary>
		/// Stores the MAC Address.
		/// </summary>
		public string MACAddress;
		/// <summary>
		/// Stores the ARP type, this is usually set to dynamic but can also be static.
		/// </summary>
		public string Type;

	}

	/// <summary>
	/// RouterPort structure stores information related to each one of the router's ports.
	/// </summary>
	public struct RouterPort {
		/// <summary>
		/// CableID should never be modified because it is set to the same ID as the Switch the port is connected to.
		/// </summary>
		public int CableID;
		/// <summary>
		/// MAC Address of the Router port.
		/// </summary>
		public string MACAddress;
		/// <summary>
		/// IP Address of the router port.
		/// </summary>
		public string IPAddress;
		/// <summary>
		/// SubnetMask of the port, different ports generally have the same subnet mask.
		/// </summary>
		public string SubnetMask;
		/// <summary>
		/// NetworkID or subnet of the network attached to the router's port.
		/// </summary>
		public string NetworkID;
		/// <summary>
		/// ARP Table of the router.
		/// </summary>
		public ARPTable[] ArpTable;
	}

	/// <summary>
	/// RoutingTable structure stores routing table data. Refer to RFC 1180-2.1.4 for information on how the properties of this structure work.
	/// </summary>
	public struct RoutingTable {
		/// <summary>
		/// Destination network in a number/number notation where the first number is the address to the network in 32 bits, and the second number is the subnet mask also in 32 bit format. CIDR notation is allowed here too.
		/// </summary>
		public string Destination;
		/// <summary>
		/// Subnet mask for the network. This can also be written in CIDR notation.
		/// </summary>
		public string Netmask;
		/// <summary>
		/// This is the gateway used in case source and target are not on the same network. Accepts an IP address unless the Interface is on the 127.0.0.1 network.
		/// </summary>
		public string Gateway;
		/// <summary>
		/// This is the interface through which packets which met the Destination and Netmask requirements should be sent.
		/// </summary>
		public string Interface;
		/// <summary>
		/// The metric defines how far away the destination is. If two routes both have the same network but the metric differs, the lowest metric is the preferred route when forwarding.
		/// </summary>
		public int Metric;
	}
}
