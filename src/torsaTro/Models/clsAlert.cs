using System;
using System.Collections.Generic;

namespace torsaTro.Models
{
    /// <summary>
    /// Start-up alert settings, kept as JSON in clsSetting.alertFile (written by alertSetting, read
    /// by HomePage.readAlertFile).
    /// </summary>
    public class clsAlert
    {
        public bool alertAmavasya { get; set; }
        public bool alertPurnima { get; set; }
        public bool alertrashi { get; set; }
        public List<clsRashiAlert> lstrashi { get; set; } = new List<clsRashiAlert>();
        public List<clsBirthdayAlert> lstBd { get; set; } = new List<clsBirthdayAlert>();
    }

    /// <summary>
    /// A planet (zero-based index) whose sign is watched.
    /// </summary>
    public class clsRashiAlert
    {
        public int planet { get; set; }
    }

    /// <summary>
    /// A birthday to greet on its day and month.
    /// </summary>
    public class clsBirthdayAlert
    {
        public string Name { get; set; }
        public DateTime dob { get; set; }
    }
}
