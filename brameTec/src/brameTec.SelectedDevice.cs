namespace brameTec {
    public partial class brameTec {
        /// <summary>
        /// Set by right-click; the handlers read DeviceType and DeviceID from it.
        /// </summary>
        private NetworkDevice selectedDevice; //Device not cable
    }
}
