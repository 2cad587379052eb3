/*
 * Simulates an HTTP server device that keeps a fixed-size table of websites and answers requests
 * against it. Rows are kept packed from the front, and an empty name marks a free slot.
 * ProcessRequest sends GET requests to a lookup that matches the URL against each used row's data
 * column, logs the outcome and builds a reply text. That text is stored in responseMessage, so a
 * caller reads GetResponseMessage after ProcessRequest returns. The device image depends on
 * whether the device is switched on.
 */
using System;
using System.Net.Sockets;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
    /*
     * This class implements a HTTP server device.
     */
    public class HTTPServer : Server
    {
        private Computer oComputer;
        /// <summary>
        /// The Bitmap(Type, string) constructor loads these images from resources embedded in the
        /// assembly of the given type.
        /// </summary>
        private Bitmap   imgHTTPServerPC    = new Bitmap(typeof(brameTec), "bmpImage.HTTPServer.bmp");
        private Bitmap   imgHTTPServerFocus = new Bitmap(typeof(brameTec), "bmpImage.HTTPServerFocus.bmp");
        private Bitmap   imgHTTPServerOff   = new Bitmap(typeof(brameTec), "bmpImage.HTTPServerOff.bmp");
        /// <summary>
        /// Holds the reply from the most recent request that built one. It starts empty and is only
        /// replaced for replies 200 and 404.
        /// </summary>
        private string   responseMessage = "";
        /// <summary>
        /// Capacity is fixed at Global.MAX_WEBSITES_ENTRIES rows. A row whose name is "" counts as
        /// free.
        /// </summary>
        private string[ , ] websitesTable = new string[Global.MAX_WEBSITES_ENTRIES, 3];        // [n][0] = Website Name
                                                                                                // [n][1] = Website Type
                                                                                                // [n][2] = Website Data

        public HTTPServer(int pID, int pServerType)
        {
            serverType = pServerType;
            DeviceOnChange += new DeviceOnChangeHandler(DeviceOnChanged);
            DeviceID = pID;
            DeviceType = "HTTPServer";
            SetImage();
            InitHTTPServer();
        }

        private void InitHTTPServer()
        {
            //  Initial Setup
            ResetWebsitesTable();
        }

        //Reset Website Database Table
        public void ResetWebsitesTable()
        {

            // New string arrays hold null, so every cell is set to "". Otherwise the == "" checks
            // in AddWebsitesTableEntry and ProcessGetRequest would never see a row as free or
            // unused.
            for (int i = 0; i < Global.MAX_WEBSITES_ENTRIES; i++)
            {
                websitesTable[i, 0] = "";
                websitesTable[i, 1] = "";
                websitesTable[i, 2] = "";
            }
        }

        public void AddWebsitesTableEntry(string pName, string pType, string pData)
        {
            // Fills the first free row. When the table is full, nothing is stored and nothing
            // signals it. Duplicate names are accepted.
            for (int i = 0; i < Global.MAX_WEBSITES_ENTRIES; i++)
            {
                if (websitesTable[i, 0] == "")
                {   // found an empty entry
                    websitesTable[i, 0] = pName;
                    websitesTable[i, 1] = pType;
                    websitesTable[i, 2] = pData;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes any row directly with no bounds check. An index outside the table throws
        /// IndexOutOfRangeException. Writing an empty name makes the row count as free even if rows
        /// after it are used.
        /// </summary>
        public void ModifyWebsiteTableEntry(int pID, string pName, string pType, string pData)
        {
            websitesTable[pID, 0] = pName;
            websitesTable[pID, 1] = pType;
            websitesTable[pID, 2] = pData;
        }

        public void DeleteWebsiteTableEntry(int pID)
        {
            websitesTable[pID, 0] = "";
            websitesTable[pID, 1] = "";
            websitesTable[pID, 2] = "";

            // Shifts later rows up by one so used rows stay contiguous. Example with 5 rows and
            // pID 1: rows 2..4 move to 1..3, then row 4 is cleared below. This overwrites the
            // clearing above whenever pID is not the last row.
            for (int i = pID; i < Global.MAX_WEBSITES_ENTRIES-1; i++)
            {
                websitesTable[i, 0] = websitesTable[i + 1, 0];
                websitesTable[i, 1] = websitesTable[i + 1, 1];
                websitesTable[i, 2] = websitesTable[i + 1, 2];
            }

            // When pID is the last row, the loop does not run and that row was already cleared
            // above, so only the other case needs the last row blanked.
            if (pID < Global.MAX_WEBSITES_ENTRIES - 1)
            {
                websitesTable[Global.MAX_WEBSITES_ENTRIES - 1, 0] = "";
                websitesTable[Global.MAX_WEBSITES_ENTRIES - 1, 1] = "";
                websitesTable[Global.MAX_WEBSITES_ENTRIES - 1, 2] = "";
            }
        }

        public string   GetWebsitesTableName(int pID)   { return websitesTable[pID, 0]; }
        public string   GetWebsitesTableType(int pID)   { return websitesTable[pID, 1]; }
        public string   GetWebsitesTableData(int pID)   { return websitesTable[pID, 2]; }

        public int ProcessRequest(string requestMethod, string URL, Computer pComputer)
        {
            int returnValue = 0;
            // Two hops are counted for every request, whatever its method.
            Global.numberOfHops += 2;
            oComputer = pComputer;
            // HEAD, DELETE, OPTIONS and any other method return 0 and leave responseMessage as it
            // was.
            switch (requestMethod)
            {
                case "GET":
                    returnValue = ProcessGetRequest(URL);
                    break;
                case "HEAD":
                    break;
                case "DELETE":
                    break;
                case "OPTIONS":
                    break;
            }
            return returnValue;
        }

        private int ProcessGetRequest(string URL)
        {
            for (int i = 0; i < Global.MAX_WEBSITES_ENTRIES; i++)
            {
                // Compares against the Data column of used rows, not the name, and the first
                // matching row wins.
                if (this.GetWebsitesTableName(i) != "" && URL == this.GetWebsitesTableData(i))
                {
                    ActivityLog.AddToLog(this.ComputerName, "Requested website found", (int)Global.LogType.HTTPInfo);
                    SendReplyCode(200);
                    return 200;
                }
            }
            // Also reached when the table is empty. The returned code always equals the reply code
            // that was built.
            ActivityLog.AddToLog(this.ComputerName, "Requested website not found", (int)Global.LogType.HTTPInfo);
            SendReplyCode(404);
            return 404;
        }

        private void SendReplyCode(int replyCode)
        {
            // Only 200 and 404 build a message. Any other code leaves the previous responseMessage
            // in place.
            switch (replyCode)
            {
                case 200:
                    // Header lines are joined with Environment.NewLine and there is no trailing
                    // blank line. The date comes from DateTime.Now.ToString(), so it is local time
                    // in the current culture's format.
                    responseMessage = "HTTP/1.1 200 OK" +                                           Environment.NewLine +
                                      "Date: " + DateTime.Now.ToString() +                          Environment.NewLine +
                                                         "Connection: keep alive" +                 Environment.NewLine +
                                                         "Transfer-Encoding: chunked" +             Environment.NewLine +
                                                         "Content-Type: text/html";
                    ActivityLog.AddToLog(this.ComputerName, "Successfully found website " +  Environment.NewLine +
                                      "Sending Response Message: " + Environment.NewLine + responseMessage, (int)Global.LogType.HTTPInfo);
                    ActivityLog.AddToLog(this.ComputerName, "Sending requested content...", (int)Global.LogType.HTTPInfo);
                    break;
                case 305:
                    break;
                case 400:
                    break;
                case 404:
                    responseMessage = "HTTP/1.1 404 Not Found" +                                    Environment.NewLine +
                                      "Date: " + DateTime.Now.ToString() +                          Environment.NewLine +
                                                         "Connection: keep alive" +                 Environment.NewLine +
                                                         "Transfer-Encoding: chunked" +             Environment.NewLine +
                                                         "Content-Type: text/html";
                    ActivityLog.AddToLog(this.ComputerName, "Website not found" +           Environment.NewLine +
                                      "Sending Response Message: " + Environment.NewLine + responseMessage, (int)Global.LogType.HTTPInfo);
                    break;
                case 500:
                    break;
            }
        }

        /// <summary>
        /// Returns "" until the first GET has been processed.
        /// </summary>
        public string GetResponseMessage() { return responseMessage; }

        //  OVERRIDE METHODS
        //  ================
        public override void SetImage()
        {
            // While the device is off, SetImage and SetImageFocus leave the current region
            // unchanged. SetImageOff draws its image unconditionally.
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPServerPC);
        }
        public override void SetImageFocus()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgHTTPServerFocus);
        }
        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgHTTPServerOff);
        }
    }
}
