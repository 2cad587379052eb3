/*
 * Models a host PC that reacts to being switched on or off. On power-on it draws its "on" image
 * and, if its address comes from DHCP, runs a discover-then-request exchange through one reused
 * Packet. From the reply it copies the leased address, mask, gateway, domain, server, lease dates
 * and optionally DNS servers into its own Computer properties. On power-off it empties its ARP
 * table and draws the "off" image. Every step is written to ActivityLog as DHCP or ARP info.
 */
using System;

namespace brameTec
{
	public class Client: Computer
	{
		/// <summary>
		/// These field initializers run for each Client, so each instance loads its own copies of
		/// the three bitmaps from resources embedded next to the brameTec type. Construction fails
		/// if a resource name is not found.
		/// </summary>
		System.Drawing.Bitmap imgHostPC = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.HostPC.bmp");
		System.Drawing.Bitmap imgHostPCFocus = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.HostPCFocus.bmp");
		System.Drawing.Bitmap imgHostPCOff = new System.Drawing.Bitmap(typeof(brameTec), "bmpImage.HostPCOff.bmp");
		
		public Client()
		{
		}

		/// <summary>
		/// The DHCP exchange runs synchronously inside this call. When EnableIPDHCP is false,
		/// powering on only redraws the control and leaves the address settings as they were.
		/// </summary>
		public void DeviceOnChanged(bool pDeviceOn)
		{
			if(pDeviceOn==true)
			{
				this.SetImage();

				if(this.EnableIPDHCP==true)
				{
					// 1. Send a Discover packet to DHCP
					// 2. Then send a Request pakcet to DHCP
					// 3. Set the IP address and subnet mask
					ActivityLog.AddToLog(this.ComputerName,"Sending DHCP Discover Packet"+System.Environment.NewLine+"Bootstrap Layer"+System.Environment.NewLine+"Opcode: 1 (Boot Request)"+System.Environment.NewLine+"Client IP Address: 0.0.0.0"+System.Environment.NewLine+"Your IP Address: 0.0.0.0"+System.Environment.NewLine+"Server IP Address: 0.0.0.0"+System.Environment.NewLine+"Client Hardware: "+MACAddress+System.Environment.NewLine+"UDP Layer"+System.Environment.NewLine+"Source Port: 68"+System.Environment.NewLine+"Destination Port: 67"+System.Environment.NewLine+"IP Layer"+System.Environment.NewLine+"Protocol: 0x11 (UDP)"+System.Environment.NewLine+"Source IP: 0.0.0.0"+System.Environment.NewLine+"Destination IP: 255.255.255.255"+System.Environment.NewLine+"Ethernet Layer"+System.Environment.NewLine+"Source: "+MACAddress+System.Environment.NewLine+"Destination: FF-FF-FF-FF-FF-FF",(int)Global.LogType.DHCPInfo);

					Packet lDhcpDiscover = new Packet(this);
					lDhcpDiscover.PacketType	   = (int)Global.PacketType.DHCP;
					lDhcpDiscover.MessageType	   = (int)Global.MessageType.SendMsg;
					lDhcpDiscover.DHCPType		   = "DHCP_DISCOVER";
					lDhcpDiscover.SourceIP		   = "0.0.0.0";
					lDhcpDiscover.SourceMAC		   = this.MACAddress;
					lDhcpDiscover.DestinationIP    = "255.255.255.255";
					lDhcpDiscover.DestinationMAC   = "FF-FF-FF-FF-FF-FF";
					lDhcpDiscover.DHCPClientMAC	   = this.MACAddress;
					lDhcpDiscover.TransmitPacket();
			
					// Check whether the Dhcp Offer was successful
					if(lDhcpDiscover.Success==true)
					{
						ActivityLog.AddToLog(this.ComputerName,"Received DHCP Offer packet from " + lDhcpDiscover.SourceIP,(int)Global.LogType.DHCPInfo);

						ActivityLog.AddToLog(this.ComputerName,"Sending DHCP Request packet"+System.Environment.NewLine+"Bootstrap Layer"+System.Environment.NewLine+"Client IP: 0.0.0.0"+System.Environment.NewLine+"Your IP Address: 0.0.0.0"+System.Environment.NewLine+"Server IP: 0.0.0.0"+System.Environment.NewLine+"Client Hardware: "+MACAddress+System.Environment.NewLine+"UDP Layer"+System.Environment.NewLine+"Source Port: 68"+System.Environment.NewLine+"Destination Port: 67"+System.Environment.NewLine+"IP Layer"+System.Environment.NewLine+"Protocol: 0x11 (UDP)"+System.Environment.NewLine+"Source: 0.0.0.0"+System.Environment.NewLine+"Destination: 255.255.255.255"+System.Environment.NewLine+"Ethernet Layer"+System.Environment.NewLine+"Source: "+MACAddress+System.Environment.NewLine+"Destination: FF-FF-FF-FF-FF-FF",(int)Global.LogType.DHCPInfo);

						// Reuse the Dhcp Discover packet as a Dhcp Request Packet
						lDhcpDiscover.Success		   = false;
						// Success is cleared first so the true left over from the offer is not
						// read as an ack. PacketType stays DHCP and DHCPClientMAC keeps its
						// discover value, because neither is reassigned here.
						lDhcpDiscover.SetPacketFrom(this);
						lDhcpDiscover.MessageType	   = (int)Global.MessageType.SendMsg;
						lDhcpDiscover.DHCPType		   = "DHCP_REQUEST";
						lDhcpDiscover.SourceIP		   = "0.0.0.0";
						lDhcpDiscover.SourceMAC		   = this.MACAddress;
						lDhcpDiscover.DestinationIP    = "255.255.255.255";
						lDhcpDiscover.DestinationMAC   = "FF-FF-FF-FF-FF-FF";
						lDhcpDiscover.TransmitPacket();
			
						// Check whether the Dhcp Request was successful
						if(lDhcpDiscover.Success==true)
						{
							ActivityLog.AddToLog(this.ComputerName,"Received DHCP Ack packet from " + lDhcpDiscover.SourceIP,(int)Global.LogType.DHCPInfo);
						
							// Address and mask go through SetIPAddress together. Gateway, server
							// and both lease dates are copied unconditionally.
							this.SetIPAddress(lDhcpDiscover.DHCPIPAddress,lDhcpDiscover.DHCPSubnet);
							this.GatewayAddress		  = lDhcpDiscover.DHCPGateway;

							// An empty domain name in the reply leaves the existing DomainName in
							// place.
							if(lDhcpDiscover.DHCPDomainName!="") 
								this.DomainName		= lDhcpDiscover.DHCPDomainName;
						
							this.DHCPServerIP			  = lDhcpDiscover.DHCPServer;
							this.DHCPLeaseDate			  = lDhcpDiscover.DHCPLeaseDate;
							this.DHCPExpiryDate			  = lDhcpDiscover.DHCPExpiryDate;

							// Without EnableDNSDHCP, the manually set DNS servers are kept even
							// though the address came from DHCP.
							if(this.EnableDNSDHCP==true)
							{
								this.PrimaryDNS		  = lDhcpDiscover.DHCPPrimaryDNS;
								this.SecondaryDNS	  = lDhcpDiscover.DHCPSecondaryDNS;
							}
						}
						else
							ActivityLog.AddToLog(this.ComputerName,"DHCP Request failed"+System.Environment.NewLine+"Have not yet received a DHCP Ack packet",(int)Global.LogType.DHCPInfo);
					}
					else
						ActivityLog.AddToLog(this.ComputerName,"DHCP Request failed"+System.Environment.NewLine+"Have not yet received a DHCP Offer packet",(int)Global.LogType.DHCPInfo);


					lDhcpDiscover = null;
				}
			}	
			else	
			{
				// Reset ARP Cache
				ActivityLog.AddToLog(this.ComputerName,"PC turned off, Arp cache is lost",(int)Global.LogType.ARPInfo);
				// Only the ARP table is cleared on power-off. The IP, gateway, DNS and lease
				// values stay as they were.
				this.ResetARPTable();
				this.SetImageOff();
			}

		}

		/// <summary>
		/// The on-image is drawn only while DeviceOn is true, so calling this on a switched-off
		/// client leaves the off image showing.
		/// </summary>
		public override void SetImage()
		{
			if(this.DeviceOn==true)
				BitmapRegion.CreateControlRegion(this,imgHostPC);
		}

		/// <summary>
		/// The focus image uses the same DeviceOn guard, so focusing a switched-off client does not
		/// redraw it.
		/// </summary>
		public override void SetImageFocus()
		{
			if(this.DeviceOn==true)
				BitmapRegion.CreateControlRegion(this,imgHostPCFocus);
		}
		
		/// <summary>
		/// This has no DeviceOn check, so it is drawn whenever it is called.
		/// </summary>
		public override void SetImageOff()
		{
			BitmapRegion.CreateControlRegion(this,imgHostPCOff);
		}
	}
}
