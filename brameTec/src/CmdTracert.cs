using System;
using System.Windows.Forms;
using System.Threading;

namespace brameTec
{
	public class CmdTracert
	{
    TextBox tbxDOS;
    
    public CmdTracert(TextBox tbx)
    {
      this.tbxDOS = tbx;
    }

		/// <summary>
		/// Resolves the target to an IP address, then runs the trace. The order is: a literal IP,
		/// then this computer's own short or fully qualified name, then the primary DNS server, and
		/// only then the secondary.
		/// </summary>
		public void TracertNode(Computer pComputer, string pDestination)
		{
      // Is this a valid IP Address? If so, go to it.
      if (CustomFunction.IsValidIP(pDestination))
        TracertDestination(pComputer, pDestination,"");
      else
      {
        // Otherwise, is the name of this computer the same as the destination?
        string strDestinationIP = "";
        // Names are compared without regard to case, so "PC1" and "pc1.Domain" both match this
        // computer.
        if (pComputer.ComputerName.ToLower() == pDestination.ToLower() || pComputer.ComputerName.ToLower() + "." + pComputer.DomainName.ToLower() == pDestination.ToLower())
        {
          strDestinationIP = pComputer.IPAddress;
          TracertDestination(pComputer, strDestinationIP, pDestination);
        }
        else
        {
          // We don't know the IP address, return the A Record from DNS
          ActivityLog.AddToLog(pComputer.ComputerName, "Attempt to resolve: " + pDestination, (int)ActivityType.LAYER_3);
          // Do we know a valid primary DNS server, if so, ask it
          if (pComputer.PrimaryDNS != "")
          {
            ActivityLog.AddToLog(pComputer.ComputerName, "Contacting Primary DNS Server: " + pComputer.PrimaryDNS, (int)ActivityType.LAYER_3);
            strDestinationIP = ContactDNSServer(pComputer, pComputer.PrimaryDNS, pDestination);
            if (strDestinationIP != "")
            {
              // We successfully resolved
              ActivityLog.AddToLog(pComputer.ComputerName, "Successfully resolved " + pDestination + " to " + strDestinationIP + " with Primary DNS Server", (int)ActivityType.LAYER_3);
              TracertDestination(pComputer, strDestinationIP, pDestination);
            }
            else
            {
              // Failed with primary DNS, try secondary DNS
              if (pComputer.SecondaryDNS != "")
              {
                ActivityLog.AddToLog(pComputer.ComputerName, "Contacting Secondary DNS Server: " + pComputer.SecondaryDNS, (int)ActivityType.LAYER_3);
                strDestinationIP = ContactDNSServer(pComputer, pComputer.SecondaryDNS, pDestination);
                if (strDestinationIP != "")
                {
                  // We successfully resolved
                  ActivityLog.AddToLog(pComputer.ComputerName, "Successfully resolved " + pDestination + " to " + strDestinationIP + " with Secondary DNS Server", (int)ActivityType.LAYER_3);
                  TracertDestination(pComputer, strDestinationIP, pDestination);
                }
                else
                {
                  // We cannt resolve this name with either DNS Server
                  ActivityLog.AddToLog(pComputer.ComputerName, "Unable to resolve: " + pDestination, (int)ActivityType.LAYER_3);
                  tbxDOS.AppendText(Environment.NewLine + "Unable to resolve target system name " + pDestination + Environment.NewLine);
                }
              }
              else
              {
                // We cannt resolve this name, no DNS, No DNS Entry
                ActivityLog.AddToLog(pComputer.ComputerName, "Unable to resolve: " + pDestination, (int)ActivityType.LAYER_3);
                tbxDOS.AppendText(Environment.NewLine + "Unable to resolve target system name " + pDestination + Environment.NewLine);
              }
            }
          }
          else
          {
            // We cannt resolve this name, no DNS, No DNS Entry
            tbxDOS.AppendText(Environment.NewLine + "Unable to resolve target system name " + pDestination + Environment.NewLine);
            ActivityLog.AddToLog(pComputer.ComputerName, "Unable to resolve: " + pDestination + ", no DNS Server specified", (int)ActivityType.LAYER_3);
          }
        }
      }
		}

    /// <summary>
    /// Contact the specified DNS Server and return the IP Address of the Query-name
    /// </summary>
    /// <param name="pComputer"></param>
    /// <param name="pDNSServer">DNS Server to contact</param>
    /// <param name="pQueryName">Name to get IP Address for</param>
    /// <returns></returns>
    private string ContactDNSServer(Computer pComputer, string pDNSServer, string pQueryName)
    {
      string strIPAddress = "";
      // Check to see if we are querying a base name or Fully Qualified Domain Name
      // A name with no dot gets this computer's domain appended, for example "host" becomes
      // "host.example".
      if (pQueryName.Split('.').Length == 1)
        pQueryName = pQueryName + "." + pComputer.DomainName;
      // Prepare a packet to send to the DNS Server to resolve the name
      Packet objPacket = new Packet(pComputer);
      objPacket.PacketType = (int)Global.PacketType.DNS_QUERY;
      objPacket.MessageType = (int)Global.MessageType.SendMsg;
      objPacket.SourceIP = pComputer.IPAddress;
      objPacket.SourceMAC = pComputer.MACAddress;
      objPacket.DestinationIP = pDNSServer;
      objPacket.DNSQueryName = pQueryName;
      objPacket.SourcePort = CustomFunction.GetRandomPortNumber();
      objPacket.DestinationPort = 53;
      objPacket.TransmitPacket();
      // An empty string is returned when the query fails, and callers treat that as "not
      // resolved".
      if (objPacket.Success == true)
        strIPAddress = objPacket.DNSResponseName;
      objPacket = null;
      return strIPAddress;
    }

    private void TracertDestination(Computer pComputer, string pDstIP, string pDstHostName)
    {
      ActivityLog.AddToLog(pComputer.ComputerName, "Preparing to send ICMP (Tracert) packet", (int)ActivityType.LAYER_4);
      Packet objPacket = new Packet(pComputer);
      objPacket.PacketType = (int)Global.PacketType.TRACERT;
      objPacket.MessageType = (int)Global.MessageType.SendMsg;
      objPacket.SourceIP = pComputer.IPAddress;
      objPacket.SourceMAC = pComputer.MACAddress;
      objPacket.DestinationIP = pDstIP;
      objPacket.TransmitPacket();
      // A failed echo still prints a trace, just with timed-out hops.
      if (objPacket.Success == true)
        TracertSuccess(objPacket, pDstIP, pDstHostName);
      else
        TracertTimeOut(objPacket, pDstIP, pDstHostName);
      objPacket = null;
    }

    private void TracertSuccess(Packet pPacket, string pIP, string pHostName)
    {
      if (pHostName == "")
      {
        tbxDOS.AppendText(Environment.NewLine + Environment.NewLine);
        tbxDOS.AppendText("Tracing route to " + pIP + Environment.NewLine);
        tbxDOS.AppendText("over a maximum of " + Global.MAX_TRACE_HOPS + " hops:" + Environment.NewLine + Environment.NewLine);
      }
      else
      {
        tbxDOS.AppendText(Environment.NewLine + Environment.NewLine);
        tbxDOS.AppendText("Tracing route to " + pHostName + " [" + pIP + "]" + Environment.NewLine);
        tbxDOS.AppendText("over a maximum of " + Global.MAX_TRACE_HOPS + " hops:" + Environment.NewLine + Environment.NewLine);
      }
      // Empty trace table slots are skipped, so the hop numbers shown are slot index + 1 and can
      // have gaps.
      for (int nCount = 0; nCount < Global.MAX_TRACE_HOPS;nCount++)
        if (pPacket.GetTraceTableIP(nCount) != "")
        {
          tbxDOS.AppendText("  " + (nCount + 1) + "    <1 ms    <1 ms    <1 ms  " + pPacket.GetTraceTableIP(nCount) + Environment.NewLine);
          // The pause imitates real hop latency. It blocks the calling thread, so on the UI thread
          // the form does not respond while the trace prints.
          System.Threading.Thread.Sleep(600);
        }
      tbxDOS.AppendText(Environment.NewLine + "Trace complete." + Environment.NewLine);
    }

    private void TracertTimeOut(Packet pPacket, string pIP, string pHostName)
    {
      if (pHostName == "")
      {
        tbxDOS.AppendText(Environment.NewLine + Environment.NewLine);
        tbxDOS.AppendText("Tracing route to " + pIP);
        tbxDOS.AppendText(" over a maximum of " + Global.MAX_TRACE_HOPS + " hops:" + Environment.NewLine + Environment.NewLine);
      }
      else
      {
        tbxDOS.AppendText(Environment.NewLine + Environment.NewLine);
        tbxDOS.AppendText("Tracing route to " + pHostName + " [" + pIP + "]");
        tbxDOS.AppendText(" over a maximum of " + Global.MAX_TRACE_HOPS + " hops:" + Environment.NewLine + Environment.NewLine);
      }

      // Check to see if there were actually any routers in the route.  If not, skip to request timed out
      if (pPacket.GetTraceReplyCount() == 0
          && (pPacket.GetTraceTableCount() == 0 || pPacket.GetTraceTableHostName(pPacket.GetTraceTableCount() - 1).StartsWith("Rout")))
      { }
      else
      {
        // No reply at all: the last entry is the unreachable destination itself, so it is removed
        // and shows as a timeout.
        if (pPacket.GetTraceReplyCount() == 0)
        {
          // This means we never recieved a destination unreachable packet from the first destination
          pPacket.DeleteFromTraceTable(pPacket.GetTraceTableCount() - 1);
        }
        else
        {
          // Find our last entry
          for (int nCount = 0; nCount < Global.MAX_TRACE_HOPS; nCount++)
          {
            // Everything from the host that sent the last reply onward is cleared, so those hops
            // print as "Request timed out."
            if (pPacket.GetTraceTableHostName(nCount) == pPacket.GetTraceReplyHostName(pPacket.GetTraceReplyCount() - 1))
            {
              // We found the computer, clear the path from here forward
              for (int nI = nCount; nI < Global.MAX_TRACE_HOPS; nI++)
                pPacket.DeleteFromTraceTable(nI);
              break;
            }
          }
        }
      }

      // Every hop up to MAX_TRACE_HOPS is printed. Empty slots show as timeouts, and numbers of 10
      // or more lose one leading space so the columns stay aligned.
      for (int nRequestCount = 1; nRequestCount <= Global.MAX_TRACE_HOPS; nRequestCount++)
      {
        if (pPacket.GetTraceTableIP(nRequestCount - 1) != "")
          tbxDOS.AppendText("  " + nRequestCount + "    <1 ms    <1 ms    <1 ms  " + pPacket.GetTraceTableIP(nRequestCount - 1) + Environment.NewLine);
        else
        {
          if (nRequestCount < 10)
            tbxDOS.AppendText("  " + nRequestCount  + "     *        *        *     Request timed out." + Environment.NewLine);
          else
            tbxDOS.AppendText(" " + nRequestCount + "     *        *        *     Request timed out." + Environment.NewLine);
        }
        System.Threading.Thread.Sleep(600);
      }
    }

    public void DisplayError()
    {
      tbxDOS.AppendText(Environment.NewLine + Environment.NewLine + "Usage: tracert target_name" + Environment.NewLine);
    }
	}
}
