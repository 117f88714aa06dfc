/*
 * A plain data holder with no behavior: the device's name, model, maker, OS version, platform,
 * idiom and type, plus the exception message, app key, page and time of an error, all freely
 * settable.
 */
using System;

namespace torsaTro.Models
{
    /// <summary>
    /// The device description sent with an error report (loginregister/SaveException).
    /// </summary>
    public class clsDeviceDetails
    {
        public string Name { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Version { get; set; }
        public string Platform { get; set; }
        public string Idiom { get; set; }
        public string DeviceType { get; set; }
        public string ExceptionMsg { get; set; }
        public string appKey { get; set; }
        public string exceptionPage { get; set; }
        public DateTime errorDate { get; set; }
    }
}
