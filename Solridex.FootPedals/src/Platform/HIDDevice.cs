namespace Solridex.FootPedals.Platform
{
    /// <summary>
    /// What a foot pedal device is initialised from: the HID device path, the length of its input
    /// reports (report id byte included) and its USB product id.
    /// </summary>
    public class HIDDevice
    {
        public string Path { get; set; }

        public int InputReportLength { get; set; }

        public int ProductId { get; set; }
    }
}
