/*
 * Appends a simulated "route print" listing to a text box: a fixed interface list showing the
 * computer's MAC, one right-aligned row per used route table slot, then the default gateway. The
 * constructor stores the output box, and DisplayPrint and DisplayError only append to it, never
 * clear it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace brameTec
{
  public class CmdRoute
  {
    TextBox tbxDOS;

    public CmdRoute(TextBox tbx)
    {
      this.tbxDOS = tbx;
    }

    public void DisplayPrint(Computer pComputer)
    {
      // Print Header
      tbxDOS.AppendText(Environment.NewLine + "===========================================================================" + Environment.NewLine);
      tbxDOS.AppendText("Interface List" + Environment.NewLine);
      tbxDOS.AppendText("0x1 ........................... MS TCP Loopback interface" + Environment.NewLine);
      // The MAC is lowercased with dashes turned to spaces, so "AA-BB" prints as "aa bb".
      tbxDOS.AppendText("0x2 ..." + pComputer.MACAddress.ToLower().Replace("-", " ") + " ...... D-Link DFE-530TX PCI Fast Ethernet Adapter" + Environment.NewLine);
      tbxDOS.AppendText("===========================================================================" + Environment.NewLine);
      tbxDOS.AppendText("===========================================================================" + Environment.NewLine);
      tbxDOS.AppendText("Active Routes:" + Environment.NewLine);
      tbxDOS.AppendText("Network Destination        Netmask          Gateway       Interface  Metric" + Environment.NewLine);
      string strSpDestination;
      string strSpNetmask;
      string strSpGateway;
      string strSpInterface;
      string strSpMetric;
      // Loop through the route table
      for (int nIndex = 0; nIndex < Global.MAX_ROUTE_ENTRIES; nIndex++)
      {
        // Slots whose Destination is empty are unused and print nothing, so every one of the
        // MAX_ROUTE_ENTRIES slots is checked.
        if (pComputer.RouteTable[nIndex].Destination != "")
        {
          // The padding strings grow by concatenation, so they must be reset for each row.
          strSpDestination = strSpNetmask = strSpGateway = strSpInterface = strSpMetric = "";
          for (int nIdx = pComputer.RouteTable[nIndex].Destination.Length; nIdx < 17; nIdx++)
            strSpDestination = strSpDestination + " ";
          for (int nIdx = pComputer.RouteTable[nIndex].Netmask.Length; nIdx < 17; nIdx++)
            strSpNetmask = strSpNetmask + " ";
          for (int nIdx = pComputer.RouteTable[nIndex].Gateway.Length; nIdx < 17; nIdx++)
            strSpGateway = strSpGateway + " ";
          for (int nIdx = pComputer.RouteTable[nIndex].Interface.Length; nIdx < 16; nIdx++)
            strSpInterface = strSpInterface + " ";
          // The metric column is always six spaces followed by the literal "30", whatever the
          // entry holds.
          for (int nIdx = 0; nIdx < 6; nIdx++)
            strSpMetric = strSpMetric + " ";
          tbxDOS.AppendText(strSpDestination + pComputer.RouteTable[nIndex].Destination + strSpNetmask + pComputer.RouteTable[nIndex].Netmask + strSpGateway +
                              pComputer.RouteTable[nIndex].Gateway + strSpInterface + pComputer.RouteTable[nIndex].Interface + strSpMetric + "30" +
                              Environment.NewLine);
        }
      }
      // Print Footer
      strSpGateway = "";
      // The default gateway is right-aligned to the same width of 17 as the Gateway column.
      for (int nIdx = pComputer.GatewayAddress.Length; nIdx < 17; nIdx++)
        strSpGateway = strSpGateway + " ";
      tbxDOS.AppendText("Default Gateway: " + strSpGateway + pComputer.GatewayAddress + Environment.NewLine);
      tbxDOS.AppendText("===========================================================================" + Environment.NewLine);
    }

    public void DisplayError()
    {
      tbxDOS.AppendText(Environment.NewLine + Environment.NewLine + "Usage: route print" + Environment.NewLine);
    }
	}
}
