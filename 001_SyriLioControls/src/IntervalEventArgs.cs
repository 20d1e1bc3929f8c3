using System;
using SyriLio.Core;

namespace SyriLio.Controls
{
    /// <summary>
    /// EventArgs with information on the Interval value
    /// </summary>
    public class IntervalEventArgs : EventArgs
    {
        #region constructors
        /// <summary>
        /// Interval is a public field, so any handler can replace it.
        /// </summary>
        public IntervalEventArgs(Interval interval)
        {
            Interval = interval;
        }
        #endregion

        #region data members
        public Interval Interval;
        #endregion
    }
}
