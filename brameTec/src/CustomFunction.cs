using System;
using System.Text.RegularExpressions;

namespace brameTec
{
	/// <summary>
	/// Summary description for CustomFunction.
	/// </summary>
	public class CustomFunction 
	{
		/// <summary>
		/// This function calculates and returns the network ID from an
		/// IP address and Subnet mask.
		/// </summary>
		/// <param name="pDecimalIPAddress">Decimal IP address</param>
		/// <param name="pDecimalSubnetMask">Decimal subnet mask</param>
		/// <returns>Network ID</returns>
		public static string CalculateNetworkID(string pDecimalIPAddress, string pDecimalSubnetMask)
		{
			string sNetworkID = "";

			//-----split decimal IP address
			string sDecimalIPFirstDigit = pDecimalIPAddress.Substring(0, pDecimalIPAddress.IndexOf('.'));
			pDecimalIPAddress = pDecimalIPAddress.Substring(sDecimalIPFirstDigit.Length + 1, pDecimalIPAddress.Length - sDecimalIPFirstDigit.Length - 1);
			// Each step strips the octet just read plus its dot, so the next IndexOf('.') finds
			// the following boundary. An input with fewer than three dots makes IndexOf return -1
			// and Substring throw.
			string sDecimalIPSecondDigit = pDecimalIPAddress.Substring(0, pDecimalIPAddress.IndexOf('.'));
			pDecimalIPAddress = pDecimalIPAddress.Substring(sDecimalIPSecondDigit.Length + 1, pDecimalIPAddress.Length - sDecimalIPSecondDigit.Length - 1);
			string sDecimalIPThirdDigit = pDecimalIPAddress.Substring(0, pDecimalIPAddress.IndexOf('.'));
			pDecimalIPAddress = pDecimalIPAddress.Substring(sDecimalIPThirdDigit.Length + 1, pDecimalIPAddress.Length - sDecimalIPThirdDigit.Length - 1);
			// After three cuts, whatever is left is taken as the fourth octet without further
			// checks, so "10.1.2.3.4" yields "3.4" here and the conversion below throws.
			string sDecimalIPFourthDigit = pDecimalIPAddress;
			//-----split decimal subnet address
			string sDecimalSubnetFirstDigit = pDecimalSubnetMask.Substring(0, pDecimalSubnetMask.IndexOf('.'));
			pDecimalSubnetMask = pDecimalSubnetMask.Substring(sDecimalSubnetFirstDigit.Length + 1, pDecimalSubnetMask.Length - sDecimalSubnetFirstDigit.Length - 1);
			string sDecimalSubnetSecondDigit = pDecimalSubnetMask.Substring(0, pDecimalSubnetMask.IndexOf('.'));
			pDecimalSubnetMask = pDecimalSubnetMask.Substring(sDecimalSubnetSecondDigit.Length + 1, pDecimalSubnetMask.Length - sDecimalSubnetSecondDigit.Length - 1);
			string sDecimalSubnetThirdDigit = pDecimalSubnetMask.Substring(0, pDecimalSubnetMask.IndexOf('.'));
			pDecimalSubnetMask = pDecimalSubnetMask.Substring(sDecimalSubnetThirdDigit.Length + 1, pDecimalSubnetMask.Length - sDecimalSubnetThirdDigit.Length - 1);
			// The mask is split the same way and has the same three-dot precondition.
			string sDecimalSubnetFourthDigit = pDecimalSubnetMask;
			//-----convert decimal IP octets to binary
			string sBinaryIPFirstDigit = CustomFunction.ConvertDecimalToBinary(sDecimalIPFirstDigit);
			string sBinaryIPSecondDigit = CustomFunction.ConvertDecimalToBinary(sDecimalIPSecondDigit);
			string sBinaryIPThirdDigit = CustomFunction.ConvertDecimalToBinary(sDecimalIPThirdDigit);
			string sBinaryIPFourthDigit = CustomFunction.ConvertDecimalToBinary(sDecimalIPFourthDigit);
			//----convert decimal subnet octets to binary
			string sBinarySubnetFirstDigit = CustomFunction.ConvertDecimalToBinary(sDecimalSubnetFirstDigit);
			string sBinarySubnetSecondDigit = CustomFunction.ConvertDecimalToBinary(sDecimalSubnetSecondDigit);
			string sBinarySubnetThirdDigit = CustomFunction.ConvertDecimalToBinary(sDecimalSubnetThirdDigit);
			string sBinarySubnetFourthDigit = CustomFunction.ConvertDecimalToBinary(sDecimalSubnetFourthDigit);
			//----find network ID binary
			sNetworkID += CustomFunction.ConvertBinaryToDecimal(CustomFunction.CompareBinaryBit(sBinarySubnetFirstDigit, sBinaryIPFirstDigit)) + ".";
			sNetworkID += CustomFunction.ConvertBinaryToDecimal(CustomFunction.CompareBinaryBit(sBinarySubnetSecondDigit, sBinaryIPSecondDigit)) + ".";
			sNetworkID += CustomFunction.ConvertBinaryToDecimal(CustomFunction.CompareBinaryBit(sBinarySubnetThirdDigit, sBinaryIPThirdDigit)) + ".";
			sNetworkID += CustomFunction.ConvertBinaryToDecimal(CustomFunction.CompareBinaryBit(sBinarySubnetFourthDigit, sBinaryIPFourthDigit));

			return sNetworkID;
		}

		/// <summary>
		/// This function finds and returns the broadcast IP address
		/// from a network ID.
		/// </summary>
		/// <param name="pNetworkID">The network ID that accepts</param>
		/// <returns>Broadcast IP address</returns>
		public static string CalculateBroadcastIP(string pNetworkID)
		{
			string[] arrOctets;
			string sBroadcastIP = "";

			// Only the first octet is read to choose the class. The remaining octets are copied
			// through unchanged.
			arrOctets = pNetworkID.Split('.');
			
			//check if it's a Class A network
			if (Convert.ToInt32(arrOctets[0]) >= 1 && Convert.ToInt32(arrOctets[0]) <= 126)
				sBroadcastIP = arrOctets[0] + ".255.255.255";
			//check if it's a Class B network
			else if (Convert.ToInt32(arrOctets[0]) >= 128 && Convert.ToInt32(arrOctets[0]) <= 191)
				sBroadcastIP = arrOctets[0] + "." + arrOctets[1] + ".255.255";
			//check if it's a Class C network
			else if (Convert.ToInt32(arrOctets[0]) >= 192 && Convert.ToInt32(arrOctets[0]) <= 223)
				sBroadcastIP = arrOctets[0] + "." + arrOctets[1] + "." + arrOctets[2] + ".255";

			return sBroadcastIP;
		}

		/// <summary>
		/// This function finds and returns the local broadcast IP
		/// from an IP address and subnet mask.
		/// </summary>
		/// <param name="pIPAddress">IP address</param>
		/// <param name="pSubnetMask">subnet mask</param>
		/// <returns>Local Broadcast IP</returns>
		public static string GetLocalBroadcastIP(string pIPAddress, string pSubnetMask)
		{
			string sNetworkID = CalculateNetworkID(pIPAddress, pSubnetMask);
			string[] arrSubnetOctet, arrNetIDOctet;
			string sBroadcastIP;
			int iOctet;

			arrSubnetOctet = pSubnetMask.Split('.');
			arrNetIDOctet = sNetworkID.Split('.');

			sBroadcastIP = "";
			iOctet = 0;
			// A mask ending in 255 leaves no host bits, so it returns an empty string.
			if (Convert.ToInt32(arrSubnetOctet[3]) != 255)
			{
				// The host bits of each octet are the inverse of the mask, so they are added to
				// the network's octet. With mask .192 and network .64, that is 63 + 64 = 127.
				for (iOctet = 0; iOctet < 4; iOctet++)
					arrNetIDOctet[iOctet] = Convert.ToString(255 - Convert.ToInt32(arrSubnetOctet[iOctet]) + Convert.ToInt32(arrNetIDOctet[iOctet]));
				sBroadcastIP = arrNetIDOctet[0] + "." + arrNetIDOctet[1] + "." + arrNetIDOctet[2] + "." + arrNetIDOctet[3];
			}

			return sBroadcastIP;
		}

		/// <summary>
		/// This function converts a decimal number to binary.
		/// </summary>
		/// <param name="pDecimalIP">Decimal number to convert</param>
		/// <returns>Binary</returns>
		private static string ConvertDecimalToBinary(string pDecimalIP)
		{
			int iResDec = Convert.ToInt32(pDecimalIP);
			string sBinaryIP = "";

			// The loop walks bit weights from 128 down to 1 and always emits exactly 8 characters.
			// A value above 255 sets the top bit and leaves a remainder that is never emitted, so
			// the string no longer matches the value.
			for (int i = 7; i > -1; i--)
			{
				// The value is compared against the current bit weight. The double cast avoids
				// integer division truncating toward zero.
				if (((double)iResDec/Math.Pow(2, i)) >= 1)
				{
					sBinaryIP += 1;
					iResDec -= (int)Math.Pow(2, i);
				}
				else
				{
					sBinaryIP += 0;
				}
			}

			return sBinaryIP;
		}

		/// <summary>
		/// This function converts a binary number to decimal.
		/// </summary>
		/// <param name="pBinaryIP">Binary number to convert</param>
		/// <returns>Decimal</returns>
		private static int ConvertBinaryToDecimal(string pBinaryIP)
		{
			// The input must hold at least 8 characters of '0' or '1'. A shorter string makes
			// Substring throw. The most significant bit comes first, matching
			// ConvertDecimalToBinary.
			int iDecimal = 0;
			int i = 0;
			int pow = 7;
			while (i < 8)
			{
				iDecimal += Convert.ToInt32(pBinaryIP.Substring(i, 1)) * (int)Math.Pow(2, pow);
				i++;
				pow--;
			}

			return iDecimal;
		}

		/// <summary>
		/// This function compares a Binary Subnet against a binary IP address
		/// and returns the Network ID in binary form.
		/// </summary>
		/// <param name="pBinarySubnet">Binary subnet that accepts</param>
		/// <param name="pBinaryIP">Binary IP address that accepts</param>
		/// <returns>The Network ID in binary</returns>
		public static string CompareBinaryBit(string pBinarySubnet, string pBinaryIP)
		{
			string result = "";
			// Both arguments must be 8-character bit strings as produced by
			// ConvertDecimalToBinary.
			for(int i=0; i<8; i++)
			{
				if(pBinaryIP.Substring(i, 1) == "1" && pBinarySubnet.Substring(i, 1) == "1")
					result += "1";
				else
					result += "0";
			}
			return result;
		}

		/// <summary>
		/// This function checks if the given IP address is valid or not.
		/// </summary>
		/// <param name="pIP">IP address</param>
		/// <returns>True = valid IP address</returns>
		public static bool IsValidIP(string pIP)
		{

			//check if the pIP address is valid
			int i = 0;
			// Exactly four parts are required. Each part must be 1–3 digits with a value of at
			// most 255, so leading zeros such as "010" are accepted.
			string[] sIPs = pIP.Split('.');

			if(sIPs.Length == 4)
				for(; i<4; i++)
					if(sIPs[i].Length < 1 || sIPs[i].Length > 3 || !IsWholeNumber(sIPs[i]) || Convert.ToInt32(sIPs[i]) > 255)
						break;

			// i reaches 4 only when all four parts pass. With the wrong part count the loop never
			// runs and i stays 0.
			return i == 4;
		}

		/// <summary>
		/// This function checks if the given MAC address is valid or not.
		/// </summary>
		/// <param name="pMAC">MAC address</param>
		/// <returns>True = valid MAC address</returns>
		public static bool isValidMAC(string pMAC)
		{
			// Only the dash-separated form with six groups of two hex digits is accepted.
			// Colon-separated input gives one group and fails.
			string[] sMAC = pMAC.Split('-');
			char[] cMAC;
			
			//-----check length
			if(sMAC.Length != 6)
				return false;

			//-----check each byte address
			for(int i=0; i<6; i++)
			{
				cMAC = sMAC[i].ToCharArray();
				if(cMAC.Length != 2)
					return false;
				for(int j=0; j<2; j++)
					if((Convert.ToInt32(cMAC[j]) < 48 || Convert.ToInt32(cMAC[j]) > 57) && (Char.ToUpper(cMAC[j]) < 65 || Char.ToUpper(cMAC[j]) > 70))
						return false;
			}

			return true;
		}

		/// <summary>
		/// This function returns a random MAC address that's unique.
		/// </summary>
		/// <param name="pNodeType">Type of device to get a MAC address for</param>
		/// <returns>MAC address</returns>
		public static string GetUniqueMACAddress(string pNodeType)
		{
			string sMAC;
			
			// Generation repeats until the address is absent from the registry for its node type.
			// Each attempt creates a new Random, and attempts in quick succession can share a seed
			// and repeat the same value.
			do
			{
				sMAC = GenerateRandomMAC(pNodeType);
			} while(!CheckUniqueMAC(sMAC, pNodeType));

			return sMAC;
		}

		/// <summary>
		/// This function generates a random MAC address based on node's type.
		/// </summary>
		/// <param name="pNodeType">Type of node to generate the MAC address for</param>
		/// <returns>MAC address</returns>
		private static string GenerateRandomMAC(string pNodeType)
		{
			//--decleretion
			int[] iRandom = new int[6];
			string sGenerateMAC = "";
			string sMAC = "";
			//--get a random number
			Random rand = new Random();
			for(int i=0; i<iRandom.Length; i++)
				iRandom[i] = rand.Next(0, 16);
			//--get the first 6 digit of the random mac address
			if(pNodeType == "HostPC" || pNodeType == "SMTPClient")
				sGenerateMAC = "0050BA";
			else if(pNodeType == "DNSServer")
				sGenerateMAC = "0002B3";
			else if(pNodeType == "DHCPServer")
				sGenerateMAC = "0002B3";
			else if(pNodeType == "HTTPServer")
				sGenerateMAC = "0002B3";
			else if(pNodeType == "Proxy")
				sGenerateMAC = "0002B3";
			else if(pNodeType == "Gateway")
				sGenerateMAC = "0002B3";
			else if(pNodeType == "Tunnel")
				sGenerateMAC = "0002B3";
			else if(pNodeType == "SMTPServer")
				sGenerateMAC = "0002B3";
			else if(pNodeType == "Router")
				sGenerateMAC = "00E0A3";
			else if(pNodeType == "WirelessRouter")
				sGenerateMAC = "0080C8";
			else if(pNodeType == "WirelessWS")
				sGenerateMAC = "0150F3";
			//--get the random part of the mac address
			for(int i=0; i<iRandom.Length; i++)
			{
				switch (iRandom[i])
				{
					case 10:
						sGenerateMAC += "A";
						break;
					case 11:
						sGenerateMAC += "B";
						break;
					case 12:
						sGenerateMAC += "C";
						break;
					case 13:
						sGenerateMAC += "D";
						break;
					case 14:
						sGenerateMAC += "E";
						break;
					case 15:
						sGenerateMAC += "F";
						break;
					default:
						sGenerateMAC += iRandom[i];
						break;
				}
			}
			//--append the '-'
			for(int j=0; j<sGenerateMAC.Length; j+=2)
				sMAC = sMAC + sGenerateMAC.Substring(j, 2) + "-";
			
			return sMAC.Substring(0, sMAC.Length-1);
		}

		/// <summary>
		/// This function checks if the MAC address is unique within the range
		/// of it's node.
		/// </summary>
		/// <param name="pMAC">MAC address to check</param>
		/// <param name="pNodeType">The type of node the MAC address supposed to belong</param>
		/// <returns>True if it's unique</returns>
		private static bool CheckUniqueMAC(string pMAC, string pNodeType)
		{
			bool bUnique = true;

			//--check 'HostPC'
			switch (pNodeType)
			{
				case "HostPC":
					for(int i=0; i<Global.MAX_CLIENTS; i++)
						if(Global.oHostPC[i] != null)
							if(Global.oHostPC[i].MACAddress == pMAC)
							{
								bUnique = false;
								break;
							}
					break;
				//--check 'DNSServer'
				case "DNSServer":
					for(int i=0; i<Global.MAX_SERVER; i++)
						if(Global.oDNSServer[i] != null)
							if(Global.oDNSServer[i].MACAddress == pMAC)
							{
								bUnique = false;
								break;
							}
					break;
				//--check 'DHCPServer'
				case "DHCPServer":
					for(int i=0; i<Global.MAX_SERVER; i++)
						if(Global.oDHCPServer[i] != null)
							if(Global.oDHCPServer[i].MACAddress == pMAC)
							{
								bUnique = false;
								break;
							}
					break;
				//--check 'HTTPServer'
				case "HTTPServer":
					for(int i=0; i<Global.MAX_SERVER; i++)
						if(Global.oHTTPServer[i] != null)
							if(Global.oHTTPServer[i].MACAddress == pMAC)
							{
								bUnique = false;
								break;
							}
					break;
				//--check 'SMTPServer'
				case "SMTPServer":
					for(int i=0; i<Global.MAX_SERVER; i++)
						if(Global.oSMTPServer[i] != null)
							if(Global.oSMTPServer[i].MACAddress == pMAC)
							{
								bUnique = false;
								break;
							}
					break;
				//--check 'Router'
				case "Router":
					for(int i=0; i<Global.MAX_ROUTER; i++)
						if(Global.oRouter[i] != null)
						{
							// For a router every port's MAC is checked. The inner break only
							// leaves the port loop, so the outer loop needs its own exit test.
							for(int j=0; j<Global.oRouter[i].Port.Length; j++)
								if(Global.oRouter[i].Port[j].MACAddress == pMAC)
								{
									bUnique = false;
									break;
								}
							if(!bUnique)
								break;
						}
					break;
			}

			//-----return result
			return bUnique;
		}

		/// <summary>
		/// This function returns a random port number.
		/// </summary>
		public static ushort GetRandomPortNumber()
		{
			ushort uLower = 1024;
			ushort uUpper = 65535;

			//-----get a random number
			Random rand = new Random();
			// Next's upper bound is exclusive, so ports fall in 1024–65534.
			return (ushort)rand.Next(uLower, uUpper);
		}

		/// <summary>
		/// This function generates and returns a random checksum in
		/// a hex value.
		/// </summary>
		public static string GetRandomChecksum()
		{
			string sChecksum = "0x";
			string sConvert;

			//get a random number
			Random rand = new Random();

			for(int i=0; i<4; i++)
			{
				// Each of the four draws yields 0–15, mapped to one uppercase hex digit, giving
				// "0x" plus four digits such as "0x3A0F".
				sConvert = rand.Next(0,16).ToString();
				switch (sConvert)
				{
					case "10":
						sChecksum += "A";
						break;
					case "11":
						sChecksum += "B";
						break;
					case "12":
						sChecksum += "C";
						break;
					case "13":
						sChecksum += "D";
						break;
					case "14":
						sChecksum += "E";
						break;
					case "15":
						sChecksum += "F";
						break;
					default:
						sChecksum += sConvert;
						break;
				}
			}

			return sChecksum;

		}

		/// <summary>
		/// This function checks if the FQDN entered is valid or not.
		/// </summary>
		/// <param name="pFQDN">The FQDN to verify</param>
		/// <returns>True, if the FQDN entered is valid.</returns>
		public static bool IsValidFQDN(string pFQDN)
		{
			string[] sFQDN = pFQDN.Split('.');
			
			//--check if it's a domain name
			if(sFQDN.Length > 2)
			{
				if(!IsValidDomainName(pFQDN))
					return false;
			}
			else
				return false;
			
			return true;
		}

		/// <summary>
		/// This function checks if the domain name entered is valid or not.
		/// </summary>
		/// <param name="pDomainName">The domain name to verify</param>
		/// <returns>True, if the domain name entered is valid.</returns>
		public static bool IsValidDomainName(string pDomainName)
		{
			int iCharIndex;
			char[] cDomainName = pDomainName.ToCharArray();

			//--check for empty string
			if(pDomainName == "")
				return false;

			//--check against invalid characters
			if(pDomainName.Split('.').Length > 0)
			{
				for(int i=0; i<cDomainName.Length; i++)
				{
					iCharIndex = Convert.ToInt32(cDomainName[i]);
					// Letters, digits, '.' (46) and '-' (45) are allowed. Label length and
					// placement of dots or hyphens are not checked.
					if(!IsNumber(iCharIndex) && !IsAlphabet(iCharIndex) && iCharIndex != 46 && iCharIndex != 45)
						return false;
				}
			}
			else
				return false;

			return true;
		}

		/// <summary>
		/// This function checks if the email address entered is valid or not.
		/// </summary>
		/// <returns>True, if the email address entered is valid.</returns>
		public static bool IsValidEmailAddress(string pEmailAddress)
		{
			int iCharIndex;
			char[] cEmailAddress = pEmailAddress.ToCharArray();
			string[] sEmail = pEmailAddress.Split('@');
			string[] sDomainName;

			//--check for empty string
			if(pEmailAddress == "")
				return false;

			//--check the number of '@' used
			if(sEmail.Length == 2)
			{
				//--check the email part and domain part
				for(int i=0; i<sEmail.Length; i++)
				{
					sDomainName = sEmail[i].Split('.');
					for(int x=0; x<sDomainName.Length; x++)
					{
						if(sDomainName[x].Length > 0)
							foreach(Char ch in sDomainName[x].ToCharArray())
							{
								iCharIndex = Convert.ToInt32(ch);
								if(!IsNumber(iCharIndex) && !IsAlphabet(iCharIndex) && iCharIndex != 46 && iCharIndex != 45)
									return false;
							}
						else
							return false;
					}
				}
			}
			else
				return false;

			return true;
		}

		/// <summary>
		/// This function checks if the computer name enered is valid or not.
		/// </summary>
		/// <returns>True, if the computer name entered is valid.</returns>
		public static bool IsValidComputerName(string pComputerName)
		{
			int iChar;
			char[] cComputerName = pComputerName.ToCharArray();

			//--check for empty string
			if(pComputerName == "")
				return false;

			//--check against invalid characters
			for(int i=0; i<cComputerName.Length; i++)
			{
				iChar = Convert.ToInt32(cComputerName[i]);
				// Only ASCII letters and digits are allowed, so hyphens and spaces are rejected.
				if(!IsNumber(iChar) && !IsAlphabet(iChar))
					return false;
			}

			return true;
		}

		/// <summary>
		/// This function checks whether a character is an alphabet.
		/// </summary>
		/// <param name="c">Character to check</param>
		/// <returns>True, if it's a alphabet.</returns>
		public static bool IsAlphabet(int c)
		{
			// 65–90 are 'A'–'Z' and 97–122 are 'a'–'z'. Non-ASCII letters are rejected.
			if((c >= 65 && c <= 90) || (c >= 97 && c <= 122)) 
				return true;
			else
				return false;
		}

		/// <summary>
		/// This function checks whether a character is a number.
		/// </summary>
		/// <param name="c">Character to check</param>
		/// <returns>True, if it's a number.</returns>
		public static bool IsNumber(int c)
		{
			if(c >= 48 && c <= 57) 
				return true;
			else
				return false;
		}

		/// <summary>
		/// This function checks if the passed number is an int or not.
		/// </summary>
		/// <param name="pNumber">Number to check</param>
		/// <returns>True, if it's an int.</returns>
		private static bool IsWholeNumber(string pNumber)
		{
			// True when no character outside 0–9 is found. An empty string also returns true,
			// which is why IsValidIP checks the length first.
			Regex notWholePattern = new Regex("[^0-9]");
			return !notWholePattern.IsMatch(pNumber);
		}

		/// <summary>
		/// This function returns the default subnet mask for RIP.
		/// </summary>
		/// <param name="pIP">IP address to check</param>
		/// <returns>Subnet mask</returns>
		public static string RIPSubnetMask(string pIP)
		{
			string[] sOctet;
			string sSubnet = "";

			//-----split the IP address into 4 parts
			sOctet = pIP.Split('.');

			//-----check for RIP subnet mask
			if (Convert.ToInt32(sOctet[0]) >= 1 && Convert.ToInt32(sOctet[0]) <= 126)
				sSubnet = "255.0.0.0";
			else if (Convert.ToInt32(sOctet[0]) >= 128 && Convert.ToInt32(sOctet[0]) <= 191)
				sSubnet = "255.255.0.0";
			else if (Convert.ToInt32(sOctet[0]) >= 192 && Convert.ToInt32(sOctet[0]) <= 223)
				sSubnet = "255.255.255.0";

			return sSubnet;
		}

		/// <summary>
		/// This function returns the default subnet address from the IP address
		/// entered.
		/// </summary>
		/// <param name="pIP">IP address</param>
		/// <returns>Subnet</returns>
		public static string GetDefaultSubnet(string pIP)
		{
			string sSubnet = "";
			// Everything before the first dot is parsed. A string without a dot makes Substring
			// throw.
			int iFirstOctet = Convert.ToInt32(pIP.Substring(0, pIP.IndexOf('.')));

			//--check if it's a Class A subnet
			if(iFirstOctet >= 1 && iFirstOctet <= 126)
				sSubnet = "255.0.0.0";
			//--check if it's a Class B subnet
			else if(iFirstOctet >= 128 && iFirstOctet <= 191)
				sSubnet = "255.255.0.0";
			//--check if it's a Class C subnet
			else if(iFirstOctet >= 192 && iFirstOctet <= 223)
				sSubnet = "255.255.255.0";

			return sSubnet;
		}

		
	}
}
