/*
 * Stops a Calendar from offering days before a chosen first selectable date. Setting BlackoutDate
 * runs the change callback, which rebuilds BlackoutDates through AddBlackoutDatesBeforeDate.
 * OnInitialized runs the same method once, because the callback does not fire for the registered
 * default. Mouse capture left over after a click is released.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace FenraNo.CustomControls
{
    public class SiCCalendar : System.Windows.Controls.Calendar
    {
        #region DependencyProperties
        /// <summary>
        /// DateTime.Today is evaluated once, when the metadata is registered, so the default is the
        /// day the type was first used.
        /// </summary>
        public static readonly DependencyProperty BlackoutDateProperty =
            DependencyProperty.Register("BlackoutDate", typeof(DateTime?), typeof(SiCCalendar), new FrameworkPropertyMetadata(DateTime.Today, BlackoutDatePropertyChanged));

        #endregion

        #region Properties
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt ein Datum, welches das erste selektierbare Datum darstellt. D.h. alle Daten vor dem BlackoutDate werden zu den BlackoutDates hinzugefügt. Der Default ist DateTime.Today.")]
        public DateTime? BlackoutDate
        {
            get { return (DateTime?)GetValue(BlackoutDateProperty); }
            set { SetValue(BlackoutDateProperty, value); }
        }
        #endregion

        #region Property Changed Callbacks

        private static void BlackoutDatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCCalendar view = sender as SiCCalendar;
            if (view != null)
            {
                DateTime? dt = args.NewValue as DateTime?;
                view.AddBlackoutDatesBeforeDate(dt);
            }
        }
        #endregion

        #region Constructor
        static SiCCalendar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCalendar),
                new FrameworkPropertyMetadata(typeof(SiCCalendar)));

        }
        #endregion


        #region Überlieferungen

        public void AddBlackoutDatesBeforeDate(DateTime? currentDate)
        {
            // Clearing first makes each call replace the previous restriction instead of adding to
            // it.
            this.BlackoutDates.Clear();
            // Ausgewählte Daten vor dem ersten selektierbaren Datum werden abgewählt.
            DateTime limit = (currentDate ?? DateTime.Today).Date;
            // Calendar throws if a new blackout range covers a selected date, so those dates are
            // removed first. Walking backwards keeps the remaining indices valid during removal.
            for (int i = this.SelectedDates.Count - 1; i >= 0; i--)
            {
                if (this.SelectedDates[i].Date < limit)
                {
                    this.SelectedDates.RemoveAt(i);
                }
            }
            // Wenn ein Blackoutdates angegeben ist, dann wird dieses Datum für die Einschränkungen genommen, 
            // ansonsten wird das das aktuelle Datum genommen.
            if (currentDate != null&&currentDate.HasValue)
            {
                // For a BlackoutDate on day D, this blacks out DateTime.MinValue through D minus
                // one day, which leaves D as the first selectable day.
                this.BlackoutDates.Add(new System.Windows.Controls.CalendarDateRange(DateTime.MinValue, currentDate.Value.AddDays(-1)));
            }
            else
            {
                // Null falls back to the calendar's own past-dates range, which ends yesterday and
                // matches the limit computed above.
                this.BlackoutDates.AddDatesInPast();
            }
        }


        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            // Calendar keeps mouse capture after a click. Without releasing it here, the first
            // click on another control would only end the capture.
            if (Mouse.Captured is System.Windows.Controls.Calendar || Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
            {
                Mouse.Capture(null);
            }
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            AddBlackoutDatesBeforeDate(BlackoutDate);
        }
        #endregion
    }


}
