using System;

namespace Milaria.Services.Clock.Forms
{
    /* --------------------------------------------------------------------- */
    ///
    /// IClockControl
    ///
    /// <summary>
    /// Shows the local time, the server time and their offset, and asks
    /// for the clock to be synchronized.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public interface IClockControl
    {
        TimeSpan Offset { get; set; }

        event EventHandler Sync;
    }
}
