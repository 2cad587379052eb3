/*
 * Handles a client's HTTP request on the proxy device. ProcessRequest first counts the hops and
 * checks the cache. On a miss, a GET goes to ProcessGetRequest, which finds a server address
 * through a port-80 TCP connection and then calls SendHTTPRequest. SendHTTPRequest hands the
 * request to the first gateway or to an HTTP server whose address matches, and copies its reply
 * into responseMessage for GetResponseMessage to return. oComputer is shared state set by
 * ProcessRequest, so the private methods rely on ProcessRequest having run first for the current
 * request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
    public class HTTPIntermediaryProxy:HTTPIntermediary
    {
        Bitmap imgHTTPIntermediaryProxyPC = new Bitmap(typeof(brameTec), "bmpImage.ProxyServer.bmp");
        Bitmap imgHTTPIntermediaryProxyFocus = new Bitmap(typeof(brameTec), "bmpImage.ProxyServerFocus.bmp");
        Bitmap imgHTTPIntermediaryProxyOff = new Bitmap(typeof(brameTec), "bmpImage.ProxyServerOff.bmp");

        /// <summary>
        /// Holds only the most recent request's reply, so callers must read it through
        /// GetResponseMessage right after ProcessRequest returns, before another request overwrites
        /// it.
        /// </summary>
        string responseMessage = "";
        /// <summary>
        /// Rebuilt for every GET that is sent on, and only ever written to the activity log.
        /// </summary>
        string requestMessage = "";
        /// <summary>
        /// The client of the current request. It is passed on to the gateway or server, and its
        /// name is used when no device matches the address.
        /// </summary>
        Computer oComputer;

        public HTTPIntermediaryProxy(int pID, int pIntermediaryType)
        {
            IntermediaryType = pIntermediaryType;
            // Subscribing here lets the inherited DeviceOnChanged swap between the normal and off
            // images when power changes.
            DeviceOnChange += DeviceOnChanged;
            DeviceID = pID;
            DeviceType = "Proxy";
            SetImage();

            // Runs after SetImage. Clearing every cache row to "" is what marks the rows as free
            // for AddCacheTableEntry.
            InitProxy();
        }

        private void InitProxy()
        {
            OriginServerIP = "";
            ResetCacheTable();
        }

        /// <summary>
        /// Same flow as the gateway, but a cache hit also builds a fixed response message for the
        /// log.
        /// </summary>
        public int ProcessRequest(string requestMethod, string URL, Computer pComputer)
        {
            int responseCode = 0;

            // Added before the cache check, so a cache hit still costs two hops.
            Global.numberOfHops += 2;

            oComputer = pComputer;
            // Only this request's reply is kept: no origin server leaves none.
            responseMessage = "";

            if (EnableCache)
            {
                for (int i = 0; i < Global.MAX_CACHE_ENTRIES; i++)
                {
                    // Free rows, whose type is "", never count as a hit.
                    if (GetCacheTableType(i) != "" && URL == GetCacheTableData(i))
                    {
                        // The header text is fixed, apart from the current date.
                        responseMessage = "HTTP/1.1 200 OK" + System.Environment.NewLine + "Date: " + DateTime.Now.ToString() + System.Environment.NewLine + "Location: http://www.yahoo.com.au" + System.Environment.NewLine + "Connection: keep alive" + System.Environment.NewLine + "Transfer-Encoding: chunked" + System.Environment.NewLine + "Content-Type: text/html";

                        ActivityLog.AddToLog(this.ComputerName, "Successfully found cached website " + System.Environment.NewLine + "Sending Response Message: " + System.Environment.NewLine + responseMessage, (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        ActivityLog.AddToLog(this.ComputerName, "Sending requested content...", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        return 200;
                    }
                }

                ActivityLog.AddToLog(this.ComputerName, "URL not found in Cache", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
            }

            // Any method that is not GET leaves responseCode at 0, and nothing is forwarded.
            switch (requestMethod)
            {
                case "GET":
                    responseCode = ProcessGetRequest(URL);
                    break;

                case "HEAD":
                    break;

                case "DELETE":
                    break;

                case "OPTIONS":
                    break;

            }

            return responseCode;
        }

        /// <summary>
        /// Returns 400 when no TCP connection could be made. Otherwise it sends the request to the
        /// address found, not to OriginServerIP.
        /// </summary>
        private int ProcessGetRequest(string requestedURL)
        {
            string serverIP = "";
            int responseCode = 0;

            // For example, if the port-80 connection to the URL fails, serverIP is null and the
            // request stops here without building a request message.
            serverIP = EstablishTCPConnection(requestedURL);

            if (serverIP == null)
            {
                ActivityLog.AddToLog(this.ComputerName, "TCP Connection request failed", (int)ActivityLog.LogType.LOGTYPE_TRANSPORTLAYER_TCP);
                return 400;
            }
            else
            {
                // The requested URL is used both as the request target and as the Host value.
                requestMessage = "GET " + requestedURL + " HTTP/1.1" + System.Environment.NewLine + "Host: " + requestedURL + System.Environment.NewLine + "Connection: keep alive" + System.Environment.NewLine + "User-agent: Internet Explorer 6.0 telvaNixs";

                ActivityLog.AddToLog(this.ComputerName, "Sending Request Message" + System.Environment.NewLine + requestMessage, (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                responseCode = SendHTTPRequest(serverIP, requestedURL);

                // Caching happens here whether or not EnableCache is set. With caching off, each
                // successful GET of the same URL takes another row until the table is full, after
                // which new entries are silently dropped.
                if (responseCode == 200)
                {
                    CacheResponse(requestedURL);
                    ActivityLog.AddToLog(this.ComputerName, "Content Received" + System.Environment.NewLine + "Forwarding content to client...", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                }

                return responseCode;
            }
            
        }

        /// <summary>
        /// The first gateway takes priority over the HTTP servers. Either one's reply becomes
        /// responseMessage. An empty address or no match gives 400.
        /// </summary>
        private int SendHTTPRequest(string serverIP, string URL)
        {
            int responseCode = 0;

            // An empty address skips both lookups and falls straight to the 400 result.
            if (serverIP != "")
            {
                // Only the first slot of the gateway array is compared. That gateway's address
                // wins over a server that has the same address.
                if (Global.oHTTPIntermediaryGateway[0] != null)
                {
                    if (serverIP == Global.oHTTPIntermediaryGateway[0].IPAddress)
                    {
                        // The gateway runs its own cache check and adds its own two hops. A
                        // request that misses at both devices therefore adds four hops before it
                        // reaches any server.
                        responseCode = Global.oHTTPIntermediaryGateway[0].ProcessRequest("GET", URL, oComputer);
                        responseMessage = Global.oHTTPIntermediaryGateway[0].GetResponseMessage();
                        return responseCode;
                    }
                }
     
                // The first non-null server whose address matches handles the request. Later
                // servers with the same address are never asked.
                for (int i = 0; i < Global.MAX_HTTPSERVER; i++)
                {
                    if (Global.oHTTPServer[i] != null)
                    {
                        if (serverIP == Global.oHTTPServer[i].IPAddress)
                        {
                            responseCode = Global.oHTTPServer[i].ProcessRequest("GET", URL, oComputer);
                            responseMessage = Global.oHTTPServer[i].GetResponseMessage();
                            return responseCode;
                        }
                    }
                }
                // Logged under the client's name, so oComputer must be set; ProcessRequest sets it
                // first.
                ActivityLog.AddToLog(oComputer.ComputerName, "TCP Persistent Connection closed", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
          
            }
            return 400;
        }

        /// <summary>
        /// Returns the address found by pinging the URL on port 80, or null on failure. That null
        /// is what leads ProcessGetRequest to return 400.
        /// </summary>
        private string EstablishTCPConnection(string url)
        {
            int port = 80;
            string serverIP;

            // A new connection object is made for every request. PingNode is given this device and
            // the URL on port 80.
            TCPConnection oTCPConnection = new TCPConnection(this);
            serverIP = oTCPConnection.PingNode(this, url, port);
            if (serverIP != null)
                return serverIP;
            else
                oTCPConnection = null;
            return null;
        }

        /// <summary>
        /// Returns the first non-null server whose address equals HTTPServerIP, or null when none
        /// matches.
        /// </summary>
        private HTTPServer GetHTTPServer(string HTTPServerIP)
        {
            for (int i = 0; i < Global.MAX_HTTPSERVER; i++)
            {
                if (Global.oHTTPServer[i] != null)
                {
                    if (HTTPServerIP == Global.oHTTPServer[i].IPAddress)
                        return Global.oHTTPServer[i];
                }
            }

            return null;
        }

        public string GetResponseMessage()
        {
            return responseMessage;
        }

        /// <summary>
        /// Nothing is drawn while the device is off, so the off image set by SetImageOff stays in
        /// place.
        /// </summary>
        public override void SetImage()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryProxyPC);
        }

        public override void SetImageFocus()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryProxyFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryProxyOff);
        }
    }
}
