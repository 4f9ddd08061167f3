/*
 * A split container whose upper panel holds a ClockControl at a fixed 180-pixel height and whose
 * lower panel hosts one child control that can be swapped. The Offset property and the Sync event
 * pass straight through to the inner clock control, so callers never touch that control directly.
 * Setting Aggregator pushes the value to the entries of Controls that implement IControl. Setting
 * Dpi hands the old and new values to UpdateDpi and then raises DpiChanged. Layout is applied in
 * OnCreateControl, so it replaces any split values assigned before the control is created.
 */
using Milaria.Forms;
using Milaria.Forms.Controls;
using Milaria.Services.Clock.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockPanel
    /// 
    /// <summary>
    /// Provides panel for the clock features.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ClockPanel : SplitContainer, IClockControl, IControl, IDpiAwarable
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Aggregator
        /// 
        /// <summary>
        /// Gets or sets the event aggregator.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAggregator Aggregator
        {
            get => _events;
            set
            {
                // Assigning the current aggregator again returns at once, so the children are not
                // walked a second time.
                if (_events == value) return;
                _events = value;

                // Only the immediate entries of Controls are visited. This loop does not descend
                // into controls nested inside them.
                foreach (var obj in Controls)
                {
                    if (obj is IControl control)control.Aggregator = value;
                }
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Dpi
        /// 
        /// <summary>
        /// Gets or sets the Dpi value to draw this instance.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Dpi
        {
            get => _dpi;
            set
            {
                // Exact double equality is used, so any change, however small, goes on to raise
                // the event.
                if (_dpi == value) return;
                // The old value is kept before the field is overwritten so that the event
                // arguments carry both values. For example, a change from 96 to 144 gives OldValue
                // 96 and NewValue 144.
                var previous = _dpi;
                _dpi = value;
                OnDpiChanged(ValueChangedEventArgs.Create(previous, value));
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Offset
        ///
        /// <summary>
        /// Gets or sets the time difference to show.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public TimeSpan Offset
        {
            // Offset has no storage of its own; reads and writes go to the inner clock control.
            get => MainClockControl.Offset;
            set => MainClockControl.Offset = value;
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// DpiChanged
        /// 
        /// <summary>
        /// Occurs when the DPI value is changed.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public event ValueChangedEventHandler<double> DpiChanged;

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Sync
        ///
        /// <summary>
        /// Occurs when the clock synchronization button is clicked.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public event EventHandler Sync
        {
            // Handlers are attached to the inner control's event, so a button click reaches them
            // without this panel raising anything itself.
            add => MainClockControl.Sync += value;
            remove => MainClockControl.Sync -= value;
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Attach
        ///
        /// <summary>
        /// Attaches the specified control to this instance.
        /// </summary>
        ///
        /// <param name="child">Control instance.</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Attach(Control child)
        {
            // Clearing first keeps at most one child in Panel2. Removed controls are taken out of
            // the collection but are not disposed by Controls.Clear.
            Detach();
            Panel2.Controls.Add(child);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Detach
        ///
        /// <summary>
        /// Removes the children to this instance.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Detach() => Panel2.Controls.Clear();

        #endregion

        #region Virtual methods and Event handlers

        /* ----------------------------------------------------------------- */
        /// 
        /// OnDpiChanged
        /// 
        /// <summary>
        /// Raises the DpiChanged event.
        /// </summary>
        /// 
        /// <param name="e">Event arguments.</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected virtual void OnDpiChanged(ValueChangedEventArgs<double> e)
        {
            // UpdateDpi runs with the old and new values before any DpiChanged subscriber is
            // notified.
            this.UpdateDpi(e.OldValue, e.NewValue);
            DpiChanged?.Invoke(this, e);
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// OnCreateControl
        /// 
        /// <summary>
        /// Raises the CreateControl event.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnCreateControl()
        {
            // The base call comes first so that the standard creation handling runs before the
            // layout below is applied.
            base.OnCreateControl();

            BackColor        = SystemColors.Window;
            Dock             = DockStyle.Fill;
            // With Panel1 fixed, resizing the container changes only the lower panel, and the
            // clock keeps its 180 pixels.
            FixedPanel       = FixedPanel.Panel1;
            IsSplitterFixed  = true;
            // Horizontal orientation stacks the panels, so Panel1 is the top one and
            // SplitterDistance is a height.
            Orientation      = Orientation.Horizontal;
            // The 180-pixel minimum matches the splitter distance set below, so the clock panel
            // cannot be dragged or laid out smaller. Panel2MinSize of 1 lets the lower panel
            // shrink almost to nothing.
            Panel1MinSize    = 180;
            Panel2MinSize    = 1;
            SplitterDistance = 180;
            SplitterWidth    = 1;

            MainClockControl.Dock = DockStyle.Fill;
            // The clock control joins Panel1 only here, when the control is created, even though
            // it already exists from the field initializer.
            Panel1.Controls.Add(MainClockControl);
        }

        #endregion

        #region Fields

        private IAggregator _events;
        private double _dpi;

        /// <summary>
        /// Created together with the panel, so Offset and Sync work before OnCreateControl places
        /// this control in Panel1.
        /// </summary>
        private ClockControl MainClockControl = new ClockControl();

        #endregion
    }
}
