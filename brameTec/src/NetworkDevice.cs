using System;
using System.Windows.Forms;

namespace brameTec
{
    /// <summary>
    /// A Windows Forms control for a device on a diagram, with an ID, a type string and an on/off
    /// state. Setting DeviceOn stores the value and then calls DeviceStatusChange, which invokes
    /// any subscribed DeviceOnChange handlers. The cable, port and image methods are virtual, and
    /// the base versions only show a message box.
    /// </summary>
    public class NetworkDevice : Control
    {
        private int deviceID;
        private string deviceType;
        private bool deviceOn;
        // Delegate definition
        public delegate void DeviceOnChangeHandler(bool pDeviceOn);
        // Event definition
        public event DeviceOnChangeHandler DeviceOnChange;

        public NetworkDevice()
        {
            // Starts with ID -1 and switched on. Writing the field directly here raises no
            // DeviceOnChange event.
            this.deviceID = -1;
            this.deviceOn = true;
        }

        protected void DeviceStatusChange(bool pDeviceOn)
        {
            if (this.DeviceOnChange != null)
            {
                this.DeviceOnChange(pDeviceOn);
            }
        }

        // Properties

        public int DeviceID
        {
            get { return this.deviceID; }
            set { this.deviceID = value; }
        }

        public string DeviceType
        {
            get { return this.deviceType; }
            set { this.deviceType = value; }
        }

        public bool DeviceOn
        {
            get { return this.deviceOn; }
            set
            {
                this.deviceOn = value;
                // Raised on every assignment, even when the new value equals the old one.
                DeviceStatusChange(value);
            }
        }

        public int DeviceCentreX
        {
            // Integer division truncates: with Left 10 and Width 31 the centre is 10 + 15 = 25.
            get { return this.Left + this.Width / 2; }
        }
        public int DeviceCentreY
        {
            get { return this.Top + this.Height / 2; }
        }

        /// <summary>
        /// The base version shows a message box and reports false, so a subclass that does not
        /// override it reads as having no cable connected.
        /// </summary>
        public virtual bool CableConnected()
        {
            MessageBox.Show("CableConnected() should be overidden");
            return false;
        }

        public virtual bool SparePort()
        {
            MessageBox.Show("SparePort() should be overidden");
            return false;
        }

        public virtual void SetImage()
        {
            MessageBox.Show("SetImage() should be overidden");
        }

        public virtual void SetImageFocus()
        {
            MessageBox.Show("SetImageFocus() should be overidden");
        }

        public virtual void SetImageOff()
        {
            MessageBox.Show("SetImageOff() should be overidden");
        }

    }
}
