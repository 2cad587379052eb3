using System.Drawing;

namespace brameTec
{
	/// <summary>
	/// Summary description for Server.
	/// </summary>
	public class Server : Computer
	{
        public int serverType;

        /// <summary>
        /// Images are loaded from embedded resources resolved relative to the brameTec type's
        /// namespace.
        /// </summary>
        private Bitmap imgServerPC = new Bitmap(typeof(brameTec), "bmpImage.Server.bmp");
        private Bitmap imgServerFocus = new Bitmap(typeof(brameTec), "bmpImage.ServerFocus.bmp");
        private Bitmap imgServerOff = new Bitmap(typeof(brameTec), "bmpImage.ServerOff.bmp");

        public Server()
        {
            
        }

        public int ServerType
		{
			get { return serverType; }
			set { serverType = value; }
		}

        /// <summary>
        /// Status of the device on and off state.
        /// </summary>
        /// <param name="pDeviceOn">On/Off state</param>
        public virtual void DeviceOnChanged(bool pDeviceOn)
        {
            // Turning off clears the ARP table before the off image is shown. The cache starts
            // empty when the device comes back on.
            if (pDeviceOn)
                SetImage();
            else
            {
                ActivityLog.AddToLog(ComputerName, "Server turned off, Arp cache is lost", (int)ActivityColor.SYSTEM);
                ResetARPTable();
                SetImageOff();
            }
        }

        public override void SetImage()
        {
            // The normal image is applied only while powered. The off image stays in place
            // otherwise.
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgServerPC);
        }

        public override void SetImageFocus()
        {
            if (DeviceOn)
                BitmapRegion.CreateControlRegion(this, imgServerFocus);
        }

        public override void SetImageOff()
        {
            BitmapRegion.CreateControlRegion(this, imgServerOff);
        }

	}
}
