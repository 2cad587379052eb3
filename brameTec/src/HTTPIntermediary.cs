/*
 * Represents an HTTP intermediary device: a Computer that keeps a fixed-size cache table of URL
 * rows and switches its drawn image with its power state. Rows are strings in a two-dimensional
 * array, addressed by index. A row whose type column is "" counts as free, so ResetCacheTable has
 * to run before entries can be added. CacheResponse records a URL through AddCacheTableEntry, and
 * the gateway and tunnel subclasses read rows back by index when checking a request against the
 * cache.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
    public class HTTPIntermediary : Computer
    {
        int intermediaryType = 0;
        string originServerIP;
        bool enableCache = false;
        /// <summary>
        /// Each row holds three strings. A new array has null in every cell, and only "" in the
        /// type column marks a row as free.
        /// </summary>
        string[,] cacheTable = new string[Global.MAX_CACHE_ENTRIES, 3]; //type, data, datetime

        Bitmap imgIntermediaryPC = new Bitmap(typeof(brameTec), "bmpImage.Server.bmp");
        Bitmap imgIntermediaryFocus = new Bitmap(typeof(brameTec), "bmpImage.ServerFocus.bmp");
        Bitmap imgIntermediaryOff = new Bitmap(typeof(brameTec), "bmpImage.ServerOff.bmp");

        public HTTPIntermediary()
        {
            
        }

        public int IntermediaryType
        {
            get { return intermediaryType; }
            set { intermediaryType = value; }
        }

        public string OriginServerIP
        {
            get { return originServerIP; }
            set { originServerIP = value; }
        }

        public bool EnableCache
        {
            get { return enableCache; }
            set { enableCache = value; }
        }

        /// <summary>
        /// Sets every cell to "", which makes every row free for AddCacheTableEntry.
        /// </summary>
        public void ResetCacheTable()
        {
            for (int i = 0; i < Global.MAX_CACHE_ENTRIES; i++)
            {
                cacheTable[i, 0] = "";
                cacheTable[i, 1] = "";
                cacheTable[i, 2] = "";
            }
        }

        /// <summary>
        /// Fills the first row whose type is "", so rows are used in index order. When no row is
        /// free, the entry is dropped without error.
        /// </summary>
        public void AddCacheTableEntry(string pType, string pData, string pDateTime)
        {
            for (int i = 0; i < Global.MAX_CACHE_ENTRIES; i++)
            {
                if (cacheTable[i, 0] == "")
                {
                    cacheTable[i, 0] = pType;
                    cacheTable[i, 1] = pData;
                    cacheTable[i, 2] = pDateTime;
                    break;
                }
            }
        }

        /// <summary>
        /// Overwrites row pID in place. pID must lie in 0 to MAX_CACHE_ENTRIES - 1, or the array
        /// access throws.
        /// </summary>
        public void ModifyCacheTableEntry(int pID ,string pType, string pData, string pDateTime)
        {
            cacheTable[pID, 0] = pType;
            cacheTable[pID, 1] = pData;
            cacheTable[pID, 2] = pDateTime;
        }

        /// <summary>
        /// Shifts later rows up one place so used rows stay packed at the front, and frees the last
        /// row.
        /// </summary>
        public void DeleteCacheTableEntry(int pID)
        {
            cacheTable[pID, 0] = "";
            cacheTable[pID, 1] = "";
            cacheTable[pID, 2] = "";

            // With three rows A, B, C and pID 0, the loop copies B to row 0 and C to row 1, and
            // the last row is then cleared, leaving B, C and a free row.
            for (int i = pID; i < Global.MAX_CACHE_ENTRIES - 1; i++)
            {
                cacheTable[i, 0] = cacheTable[i + 1, 0];
                cacheTable[i, 1] = cacheTable[i + 1, 1];
                cacheTable[i, 2] = cacheTable[i + 1, 2];
            }
            cacheTable[Global.MAX_CACHE_ENTRIES - 1, 0] = "";
            cacheTable[Global.MAX_CACHE_ENTRIES - 1, 1] = "";
            cacheTable[Global.MAX_CACHE_ENTRIES - 1, 2] = "";
        }

        public string GetCacheTableType(int pID)
        {
            return cacheTable[pID, 0];
        }

        public string GetCacheTableData(int pID)
        {
            return cacheTable[pID, 1];
        }

        public string GetCacheTableDateTime(int pID)
        {
            return cacheTable[pID, 2];
        }

        /// <summary>
        /// Stores the URL as a "Website" row, stamped with the current local time in the culture's
        /// default text form. If the table is full, nothing is stored.
        /// </summary>
        public void CacheResponse(string URL)
        {
            AddCacheTableEntry("Website", URL, DateTime.Now.ToString());
            
        }

        /// <summary>
        /// Subclasses attach this to DeviceOnChange, so turning the device on redraws its normal
        /// image and turning it off draws its off image.
        /// </summary>
        public virtual void DeviceOnChanged(bool pDeviceOn)
        {
            if (pDeviceOn)
                SetImage();
            else
                SetImageOff();
        }

        /// <summary>
        /// SetImage and SetImageFocus change the region only while the device is on, whereas
        /// SetImageOff always applies.
        /// </summary>
        public override void SetImage()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgIntermediaryPC);
        }

        public override void SetImageFocus()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgIntermediaryFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgIntermediaryOff);
        }
    }
}
