using System.Collections.Generic;

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd
{
    /// <summary>
    /// Meter password file container.
    /// Contains the complete list of hashed (20 bytes) and cleartext password (12 bytes) levels.
    /// </summary>
    public partial class MeterPwdDb
    {
    }
}
