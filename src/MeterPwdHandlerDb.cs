using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Logic.SoftwareAccessHelper;

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd
{
    /// <summary>
	/// Meter password handling externally (db).
	/// </summary>
	[Serializable]
    public static partial class MeterPwdHandlerDb
    {
	}
}
