namespace brameTec {
    public partial class brameTec {
        /// <summary>
        /// Set by right-click; the handlers read DeviceType and DeviceID from it.
        /// </summary>
        private NetworkDevice selectedDevice; //Device not cable
        /// <summary>
        /// Index into Global.oCable, or -1 once the cable is removed.
        /// </summary>
        private int selectedCable; //To check if a cable is clicked on
    }
}
