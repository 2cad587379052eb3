using System.Windows.Forms;

namespace brameTec
{
    /// <summary>
    /// A wireless workstation, counted against MAX_CLIENTS, that joins a wireless router over the air.
    /// </summary>
    public class WirelessWS : Client
    {
        public WirelessWS(int pID)
        {
            // Subscribe to device change events
            DeviceOnChange += new DeviceOnChangeHandler(DeviceOnChanged);

            DeviceID = pID;
            DeviceType = "WirelessWS";
            SetImage();
        }
    }
}
