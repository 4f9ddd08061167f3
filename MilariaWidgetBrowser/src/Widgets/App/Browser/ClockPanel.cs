/*
 * Hosts a clock control in the top pane of a horizontally split container, while the bottom pane
 * holds whatever child Attach last placed there. Offset and Sync pass straight through to the
 * inner clock. That clock exists from construction, so both work before the panel is created. The
 * layout and the child slot take effect only once the control has been created. Before that,
 * Attach and Detach do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Milaria;
using Milaria.Clock.Forms;
using Milaria.Forms;
using Milaria.Collections;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockPanel
    /// 
    /// <summary>
    /// Represents the panel including an ClockControl.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ClockPanel : SplitContainer, IClockView
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// EventAggregator
        /// 
        /// <summary>
        /// Gets or sets the event aggregator.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public IEventAggregator EventAggregator { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Offset
        /// 
        /// <summary>
        /// Gets or sets the offset value of server time.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public TimeSpan Offset
        {
            // Reads and writes go to the inner clock control. The panel keeps no copy, so the
            // value is whatever the clock currently holds.
            get => MainClockControl.Offset;
            set => MainClockControl.Offset = value;
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Sync
        /// 
        /// <summary>
        /// Occurs when the clock is synchronized.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event EventHandler Sync
        {
            // Subscriptions pass straight through to the inner clock, so handlers can be added
            // before the panel is created.
            add    => MainClockControl.Sync += value;
            remove => MainClockControl.Sync -= value;
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        /// 
        /// Attach
        /// 
        /// <summary>
        /// Attaches the specified control to the view.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Attach(Control child)
        {
            // Before creation the child is dropped, not queued. Callers must attach only after the
            // panel has been created.
            if (!Created) return;
            // Clearing first turns Attach into a replace, leaving only the new child in the lower
            // pane.
            Detach();
            // The chained assignment sets both values to 180, restoring the fixed top-pane height
            // in case it changed after creation.
            Panel1MinSize = SplitterDistance = 180;
            Panel2.Controls.Add(child);
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// Detach
        /// 
        /// <summary>
        /// Detaches a child control.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Detach()
        {
            // Controls.Clear removes children without disposing them, so the detached child stays
            // usable and its owner remains responsible for disposing it.
            if (!Created) return;
            Panel2.Controls.Clear();
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// OnCreateControl
        /// 
        /// <summary>
        /// Creates the control.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            BackColor        = SystemColors.Window;
            Size             = new Size(300, 300);
            Dock             = DockStyle.Fill;
            // With Horizontal orientation, Panel1 is the top pane. Fixing Panel1 and the splitter
            // keeps the clock at a constant height while Panel2 absorbs any resize.
            FixedPanel       = FixedPanel.Panel1;
            IsSplitterFixed  = true;
            Orientation      = Orientation.Horizontal;

            // The minimum is set before SplitterDistance so the distance of 180 never falls below
            // Panel1's limit. Panel2 may shrink to 1 pixel.
            Panel1MinSize    = 180;
            Panel2MinSize    = 1;
            SplitterDistance = 180;
            SplitterWidth    = 1;

            // The clock joins the top pane only here, when the panel is created, not in the
            // constructor.
            MainClockControl.Dock = DockStyle.Fill;
            Panel1.Controls.Add(MainClockControl);
        }

        #endregion

        #region Fields
        private ClockControl MainClockControl = new ClockControl();
        #endregion
    }
}
