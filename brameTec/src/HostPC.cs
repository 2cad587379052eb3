/*
 * A host computer device: the constructor wires its change handler, assigns its ID and "HostPC"
 * type, then sets its image.
 */
using System.Windows.Forms;

namespace brameTec
{
    public class HostPC : Client
    {
        public HostPC(int pID)
        {
            // Subscribe to device change events
            DeviceOnChange += new DeviceOnChangeHandler(DeviceOnChanged);

            DeviceID = pID;
            DeviceType = "HostPC";
            SetImage();
        }
    }
}
