/*
 * Simulates the ping command. PingNode first turns the target into an address. A valid IP is used
 * as given, the machine's own name or name.domain maps to its own IPAddress, and any other name is
 * sent as a DNS query to the primary and then the secondary server. PingDestination then sends one
 * ICMP Packet. Depending on Success, it prints four canned replies or four timeouts, pausing with
 * Thread.Sleep between lines. Output goes to the TextBox; resolution steps are logged as DNS info
 * and the ping as ICMP info.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace brameTec
{
	public class CmdPing
	{
		private	  TextBox tbxDOS;

		public CmdPing(System.Windows.Forms.TextBox tbx)
		{
			tbxDOS			  = tbx;
		}

		public void PingNode(Computer pComputer,string pDestination)
		{
			// An empty string here means the name has not been resolved.
			string lDestinationIP = "";

			// Check if Destination is an IP Address
			if(CustomFunction.IsValidIP(pDestination)==true)
			{	// Destination is an IP Address so ping it
				// Passing "" as the host name makes the output show only the address, without a
				// bracketed name.
				this.PingDestination(pComputer,pDestination,"");
			}
			else
			{	// Compare the destination address with the source ip address
				// The match ignores case. With ComputerName "pc1" and DomainName "lan", both "PC1"
				// and "pc1.lan" match.
				if(pComputer.ComputerName.ToLower()==pDestination.ToLower() || 
					(pComputer.ComputerName.ToLower()+"."+pComputer.DomainName.ToLower()==pDestination.ToLower()))
				{	// Destination is the local ip address so dont bother creating and sending a packet
					lDestinationIP = pComputer.IPAddress;
					// This still goes through PingDestination, using the machine's own IPAddress
					// and keeping the typed name for display.
					this.PingDestination(pComputer,lDestinationIP,pDestination);
				}
				else
				{	// Destination is not an IP Address
					// Contact the Primary DNS
					ActivityLog.AddToLog(pComputer.ComputerName,"Attempt to resolve: "+pDestination,(int)Global.LogType.DNSInfo);

					// With no primary DNS server, no lookup is tried at all, even if a secondary
					// server is set.
					if(pComputer.PrimaryDNS!="")
					{		
						ActivityLog.AddToLog(pComputer.ComputerName,"Contacting Primary DNS Server: "+pComputer.PrimaryDNS,(int)Global.LogType.DNSInfo);
						// ContactDNSServer returns "" on failure, and that empty string is what
						// triggers the fallback to the secondary server.
						lDestinationIP = this.ContactDNSServer(pComputer,pComputer.PrimaryDNS,pDestination);
						
						if(lDestinationIP!="") 
						{
							ActivityLog.AddToLog(pComputer.ComputerName,"Successfully resolved "+pDestination+System.Environment.NewLine+"to "+lDestinationIP+" using Primary DNS Server",(int)Global.LogType.DNSInfo);
							PingDestination(pComputer,lDestinationIP,pDestination);
						}
						else if(pComputer.SecondaryDNS!="")
						{	
							// The secondary server is queried only after the primary returned no
							// address.
							ActivityLog.AddToLog(pComputer.ComputerName,"Contacting Secondary DNS Server: "+pComputer.SecondaryDNS,(int)Global.LogType.DNSInfo);
							// Resolve using the the Secondary DNS Server
							lDestinationIP = this.ContactDNSServer(pComputer,pComputer.SecondaryDNS,pDestination);
							
							if(lDestinationIP!="")
							{
								ActivityLog.AddToLog(pComputer.ComputerName,"Successfully resolved "+pDestination+System.Environment.NewLine+"to "+lDestinationIP+" using Secondary DNS Server",(int)Global.LogType.DNSInfo);
								PingDestination(pComputer,lDestinationIP,pDestination);
							}
							else
							{
								ActivityLog.AddToLog(pComputer.ComputerName,"Unable to resolve: "+pDestination,(int)Global.LogType.DNSInfo);
								tbxDOS.AppendText(System.Environment.NewLine+"Ping request could not find host "+pDestination+". Please check the name and try again."+System.Environment.NewLine);
							}
						}
						else
						{
							ActivityLog.AddToLog(pComputer.ComputerName,"Unable to resolve: "+pDestination,(int)Global.LogType.DNSInfo);
							tbxDOS.AppendText(System.Environment.NewLine+"Ping request could not find host "+pDestination+". Please check the name and try again."+System.Environment.NewLine);
							// No Secondary DNS Server,so return Unable to Resolve Host
						}
					}
					else
					{
						ActivityLog.AddToLog(pComputer.ComputerName,"Unable to resolve: "+pDestination+", no DNS Server specified",(int)Global.LogType.DNSInfo);
						tbxDOS.AppendText(System.Environment.NewLine+"Ping request could not find host "+pDestination+". Please check the name and try again."+System.Environment.NewLine);
					}
			
				}
			}

		}

		/// <summary>
		/// Returns the resolved address, or "" when the query packet did not succeed.
		/// </summary>
		private string ContactDNSServer(Computer pComputer,string pDNSServer,string pQueryName)
		{
			string lResolvedIP = "";

			// A single-label name gets the computer's domain appended. With domain "lan", "server"
			// becomes "server.lan", while "server.lan" splits into two parts and is left
			// unchanged.
			if(pQueryName.Split('.').Length==1) 
				pQueryName = pQueryName+"."+pComputer.DomainName;

			Packet lDNS = new Packet(pComputer);

			lDNS.PacketType		= (int)Global.PacketType.DNS_QUERY;
			lDNS.MessageType	= (int)Global.MessageType.SendMsg;
			lDNS.SourceIP		= pComputer.IPAddress;
			lDNS.SourceMAC		= pComputer.MACAddress;
			lDNS.DestinationIP	= pDNSServer;
			lDNS.DNSQueryName	= pQueryName;
			// A random source port is used and the destination is the DNS port 53.
			lDNS.SourcePort		= CustomFunction.GetRandomPortNumber();
			lDNS.DestinationPort= 53;
			lDNS.TransmitPacket();
			
			if(lDNS.Success==true)
			{
				// The answer is read from DNSResponseName only when Success is true.
				lResolvedIP = lDNS.DNSResponseName;
			}
			
			lDNS = null;

			return lResolvedIP;
		}

		private void  PingDestination(Computer pComputer,string pDstIP,string pDstHostName)
		{
			ActivityLog.AddToLog(pComputer.ComputerName,"Preparing to send ICMP (Ping) packet",(int)Global.LogType.ICMPInfo);
			// Send ICMP Packet
			Packet lICMP = new Packet(pComputer);

			lICMP.PacketType	 = (int)Global.PacketType.PING;
			lICMP.MessageType	 = (int)Global.MessageType.SendMsg;
			lICMP.SourceIP		 = pComputer.IPAddress;
			lICMP.SourceMAC		 = pComputer.MACAddress;
			lICMP.DestinationIP	 = pDstIP;
			lICMP.TransmitPacket();
			
			// On success the reply address printed is lICMP.SourceIP as read after TransmitPacket,
			// with the packet's TimeToLive. The timeout path prints pDstIP instead.
			if(lICMP.Success==true)
				PingSuccess(lICMP.SourceIP,pDstHostName,lICMP.TimeToLive);
			else
				PingTimeOut(pDstIP,pDstHostName);

			lICMP = null;

		}

		/// <summary>
		/// The reply times and counts are fixed text, not measured values.
		/// </summary>
		private void PingSuccess(string pDstIP,string pDstHostName,int pTTL)
		{
			if(pDstHostName=="")
			{
				tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Pinging "+pDstIP+" with 32 bytes of data:"+System.Environment.NewLine+System.Environment.NewLine);
			}
			else
			{
				tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Pinging "+pDstHostName+" ["+pDstIP+"] with 32 bytes of data:"+System.Environment.NewLine+System.Environment.NewLine);
			}
			
			// Thread.Sleep blocks the calling thread for 600 ms before each of five blocks, about
			// 3 s in total, so the lines appear one at a time.
			System.Threading.Thread.Sleep(600);
			tbxDOS.AppendText("Reply from "+pDstIP+": bytes=32 time=1ms TTL="+pTTL+System.Environment.NewLine);
			System.Threading.Thread.Sleep(600);
			tbxDOS.AppendText("Reply from "+pDstIP+": bytes=32 time=1ms TTL="+pTTL+System.Environment.NewLine);
			System.Threading.Thread.Sleep(600);
			tbxDOS.AppendText("Reply from "+pDstIP+": bytes=32 time=1ms TTL="+pTTL+System.Environment.NewLine);
			System.Threading.Thread.Sleep(600);
			tbxDOS.AppendText("Reply from "+pDstIP+": bytes=32 time=1ms TTL="+pTTL+System.Environment.NewLine+System.Environment.NewLine);
			System.Threading.Thread.Sleep(600);
			tbxDOS.AppendText("Ping statistics for "+pDstIP+":"+System.Environment.NewLine);
			tbxDOS.AppendText("      Packets: Sent = 4, Received = 4, Lost = 0 (0% loss),"+System.Environment.NewLine);
			tbxDOS.AppendText("Approximate round trip times in milli-seconds:"+System.Environment.NewLine);
			tbxDOS.AppendText("      Minimum = 1ms, Maximum = 1ms, Average = 1ms"+System.Environment.NewLine);
		}


		/// <summary>
		/// Prints the header, then four timeout lines one second apart, then a 100% loss summary.
		/// It has no round-trip line.
		/// </summary>
		private void PingTimeOut(string pDstIP,string pDstHostName)
		{
			if(pDstHostName=="")
			{
				tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Pinging "+pDstIP+" with 32 bytes of data:"+System.Environment.NewLine+System.Environment.NewLine);
			}
			else
			{
				tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Pinging "+pDstHostName+" ["+pDstIP+"] with 32 bytes of data:"+System.Environment.NewLine+System.Environment.NewLine);
			}
			
			// Four one-second sleeps block the calling thread for about 4 s in total.
			System.Threading.Thread.Sleep(1000);
			tbxDOS.AppendText("Request timed out."+System.Environment.NewLine);
			System.Threading.Thread.Sleep(1000);
			tbxDOS.AppendText("Request timed out."+System.Environment.NewLine);
			System.Threading.Thread.Sleep(1000);
			tbxDOS.AppendText("Request timed out."+System.Environment.NewLine);
			System.Threading.Thread.Sleep(1000);
			tbxDOS.AppendText("Request timed out."+System.Environment.NewLine+System.Environment.NewLine);
			tbxDOS.AppendText("Ping statistics for "+pDstIP+":"+System.Environment.NewLine);
			tbxDOS.AppendText("      Packets: Sent = 4, Received = 0, Lost = 4 (100% loss),"+System.Environment.NewLine);
			
		}

		/// <summary>
		/// Shown when ping is called without a usable target.
		/// </summary>
		public void DisplayError()
		{
			tbxDOS.AppendText(System.Environment.NewLine+System.Environment.NewLine+"Usage: ping target_name"+System.Environment.NewLine);
		}

	}
}
