/*
 * Acts as an HTTP tunnel that passes a request to the HTTP server whose IP address equals
 * OriginServerIP, using the cache table from HTTPIntermediary when EnableCache is on.
 * ProcessRequest checks the cache first and sends a GET on to ProcessGetRequest. That method
 * forwards the request with the client stored in oComputer and caches the URL on a 200 reply.
 * Unlike the gateway, it keeps no response message and overrides no packet handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
    public class HTTPIntermediaryTunnel : HTTPIntermediary
    {
        Bitmap imgHTTPIntermediaryTunnelPC = new Bitmap(typeof(brameTec), "bmpImage.TunnelServer.bmp");
        Bitmap imgHTTPIntermediaryTunnelFocus = new Bitmap(typeof(brameTec), "bmpImage.TunnelServerFocus.bmp");
        Bitmap imgHTTPIntermediaryTunnelOff = new Bitmap(typeof(brameTec), "bmpImage.TunnelServerOff.bmp");


        Computer oComputer;

        /// <summary>
        /// Power changes are hooked up before the first draw, as in the gateway.
        /// </summary>
        public HTTPIntermediaryTunnel(int pID, int pIntermediaryType)
        {
            IntermediaryType = pIntermediaryType;
            DeviceOnChange += DeviceOnChanged;
            DeviceID = pID;
            DeviceType = "Tunnel";
            SetImage();

            InitTunnel();
        }

        private void InitTunnel()
        {

        }

        /// <summary>
        /// Returns 200 on a cache hit. A GET returns the server's code, or 404. Any other method
        /// returns 0.
        /// </summary>
        public int ProcessRequest(string requestMethod, string URL, Computer pComputer)
        {
            int responseCode = 0;

            // One hop is counted on entry, and a forwarded request adds another. So a cache hit
            // counts 1 and a server reply counts 2.
            Global.numberOfHops++;

            oComputer = pComputer;

            if (EnableCache)
            {
                for (int i = 0; i < Global.MAX_CACHE_ENTRIES; i++)
                {
                    // Matches on the URL column alone.
                    if (URL == GetCacheTableData(i))
                    {
                        ActivityLog.AddToLog(this.ComputerName, "Successfully found cached website " + System.Environment.NewLine + "Sending Response Code: 200 OK", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        ActivityLog.AddToLog(this.ComputerName, "Sending requested content...", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        return 200;
                    }
                }

                ActivityLog.AddToLog(this.ComputerName, "URL not found in Cache", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
            }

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

        private int ProcessGetRequest(string requestedURL)
        {
            int responseCode = 0;

            // we check the server
            for (int i = 0; i < Global.MAX_HTTPSERVER; i++)
            {
                if (Global.oHTTPServer[i] != null)
                {
                    if (OriginServerIP == Global.oHTTPServer[i].IPAddress)
                    {
                        ActivityLog.AddToLog(this.ComputerName, "Forwarding request to HTTP Server", (int)ActivityLog.LogType.LOGTYPE_NETWORKLAYER_HTTP);
                        // The client stored by ProcessRequest is passed on as the requester.
                        responseCode = Global.oHTTPServer[i].ProcessRequest("GET", requestedURL, this.oComputer);
                        if (responseCode == 200)
                            CacheResponse(requestedURL);

                        // Added after the server returns, whatever the response code.
                        Global.numberOfHops++;

                        return responseCode;
                    }
                }
            }

            // Reached when no server slot matches OriginServerIP. This path adds no second hop.
            return 404;



        }

        public override void SetImage()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryTunnelPC);
        }

        public override void SetImageFocus()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryTunnelFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgHTTPIntermediaryTunnelOff);
        }
    }
}
