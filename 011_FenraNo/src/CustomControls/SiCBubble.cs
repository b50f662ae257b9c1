/*
 * A speech-bubble content control whose pointer is described by a mode, an offset point and a
 * direction. Its look comes from the default style keyed to this type. It implements
 * SiIConnectorTarget and exposes Disconnected and PositionChanged events, which derived classes
 * raise through protected helpers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace FenraNo.CustomControls
{
    public class SiCBubble : ContentControl, SiIConnectorTarget
    {
        #region public SiEConnectorMode ConnectorMode

        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Enumerationswert, der festlegt, ob der Connector entweder aus der Bubble herausragt oder aber in die Bubble rein geht.")]
        [System.ComponentModel.Category("Evvovik")]
        public SiEConnectorMode ConnectorMode
        {
            get { return (SiEConnectorMode) GetValue(ConnectorModeProperty); }
            set { SetValue(ConnectorModeProperty, value); }
        }

        public static readonly DependencyProperty ConnectorModeProperty = DependencyProperty.Register(
            "ConnectorMode",
            typeof(SiEConnectorMode),
            typeof(SiCBubble),
            new FrameworkPropertyMetadata(SiEConnectorMode.ArrowInnerRect));

        #endregion //public SiEConnectorMode ConnectorMode

        #region ConnectorPosition

        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Offset des Connectors auf Basis der ConnectorDirection.")]
        [System.ComponentModel.Category("Evvovik")]
        public Point ConnectorPoint
        {
            get { return (Point) GetValue(ConnectorPointProperty); }
            set { SetValue(ConnectorPointProperty, value); }
        }

        /// <summary>
        /// Both coordinates default to NaN, so an unset point can be told apart from any real
        /// offset such as (0, 0).
        /// </summary>
        public static readonly DependencyProperty ConnectorPointProperty = DependencyProperty.Register(
            "ConnectorPoint",
            typeof(Point),
            typeof(SiCBubble),
            new FrameworkPropertyMetadata(new Point(Double.NaN, Double.NaN)));

        #endregion //ConnectorPosition

        #region ConnectorDirection

        /// <summary>
        /// Gibt zurück oder setzt die Position eines Connectors (wie z.B. ein Nubsi).
        /// </summary>
        /// <value>The connector position.</value>
        /// <returns>Die ConnectorPosition</returns>
        [Browsable(false)]
        [System.ComponentModel.Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Position eines Connectors (wie z.B. ein Nubsi).")]
        public SiEConnectorDirection ConnectorDirection
        {
            get { return (SiEConnectorDirection) GetValue(ConnectorDirectionProperty); }
            set { SetValue(ConnectorDirectionProperty, value); }

        }

        /// <summary>
        /// Changing the direction measures and renders the bubble again, since the side of the
        /// pointer affects its size and drawing; the default is Auto.
        /// </summary>
        public static readonly DependencyProperty ConnectorDirectionProperty = DependencyProperty.Register(
            "ConnectorDirection",
            typeof(SiEConnectorDirection),
            typeof(SiCBubble),
            new FrameworkPropertyMetadata(SiEConnectorDirection.Auto, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                      FrameworkPropertyMetadataOptions.AffectsRender));

        static SiCBubble()
        {
            // Points the default style key at this type, so the control takes its template from a
            // style keyed by SiCBubble.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCBubble),
                new FrameworkPropertyMetadata(typeof(SiCBubble)));
        }

        #endregion //ConnectorDirection

        #region events

        #region event EventHandler Disconnected

        public event EventHandler Disconnected;

        protected void RaiseDisconnected()
        {
            // Copying the handler to a local before the null check means a subscriber that leaves
            // between the check and the call cannot cause a null invocation.
            EventHandler disconnected = Disconnected;
            if (disconnected != null)
            {
                disconnected(this, EventArgs.Empty);
            }
        }

        #endregion //event EventHandler Disconnected

        public event EventHandler PositionChanged;

        protected void RaisePositionChanged()
        {
            EventHandler positionChanged = PositionChanged;
            // The same copy-then-invoke pattern, written with the null-conditional operator.
            positionChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion //events
    }
}
