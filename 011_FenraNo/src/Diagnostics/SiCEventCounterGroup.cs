/*
 * Keeps named groups of sample collections (counters) in a static registry and samples them on a
 * timer. The static GetCounter creates a group and counter on demand, and removing a group's last
 * counter closes and drops the group. While Enabled, a System.Timers.Timer fires every
 * MeasureInterval; MesureTimes then lets each counter turn its raw count into a snapshot scaled by
 * CalcInterval divided by MeasureInterval, and raises the counters' notifications after leaving
 * the lock. A group's lock object is handed to its counters through Init, so counter updates and
 * sampling serialize on the same lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Timers;
using FenraNo.Collections;


namespace FenraNo.Diagnostics
{

  /// <summary>Events f체r Statistik-Zwecke</summary>
  public class SiCEventCounterGroup : INotifyPropertyChanged, IListSource
  {

    /// <summary>
    /// Lets list-binding consumers treat a group as its read-only counter list.
    /// </summary>
    IList IListSource.GetList() { return (IList)Counters; }
    bool IListSource.ContainsListCollection { get { return true; } }

    /// <summary>
    /// Groups are created only through the static GetCounter, which also adds them to the registry.
    /// </summary>
    private SiCEventCounterGroup(string name)
    {
      Name = name;
    }
    public string Name { get; private set; }
    public object LockObject { get { return _lockObject; } }

    private ReadOnlyObservableCollection<SiCSampleCollection> _roCounters;

    /// <summary>
    /// Created on first access as a read-only live view of _counters; changes go through GetCounter
    /// and RemoveCounter only.
    /// </summary>
    public IList<SiCSampleCollection> Counters
    {
      get { return _roCounters ?? (_roCounters = new ReadOnlyObservableCollection<SiCSampleCollection>(_counters)); }
    }
    /// <summary>Lookup Counter und gibt diesen zur체ck. Falls nicht gefunden wird ein neuer erzeugt.</summary>
    /// <param name="create">Option zum erzeugen falls nicht vorhanden</param>
    public T GetCounter<T>(string name, bool create = true) where T : SiCSampleCollection, new()
    {
      // Linear search by name under the group lock, so concurrent calls cannot add two counters
      // with the same name.
      lock (_lockObject)
      {
        for (int i = 0; i < _counters.Count; i++)
        {
          if (_counters[i].Name == name)
          {
            SiCSampleCollection collection = _counters[i];
            // A name already used by a counter of another type throws instead of creating a second
            // counter with that name.
            if (!(collection is T)) throw new InvalidCastException("Object is not " + typeof(T).FullName + ", but a " + collection.GetType().FullName);
            return (T)collection;
          }
        }
        // With create false a missing counter yields null; a new counter receives this group's
        // lock and its name through Init before it is added.
        if (create)
        {
          T collection = new T();
          collection.Init(this, name);
          _counters.Add(collection);
          return collection;
        }
      }
      return null;
    }

    /// <summary>Counter l철schen</summary>
    public bool RemoveCounter(string name)
    {
      // Unlike the overload taking a counter, this one removes the first counter with the name
      // without calling its Close.
      lock (_lockObject)
      {
        for (int i = 0; i < _counters.Count; i++)
        {
          if (_counters[i].Name == name)
          {
            _counters.RemoveAt(i);
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>Counter l철schen</summary>
    public bool RemoveCounter(SiCSampleCollection counter)
    {
      lock (_lockObject)
      {
        int i = _counters.IndexOf(counter);
        if (i >= 0)
        {
          // Close runs before removal, so the counter's subscribers are cleared while it is still
          // in the list.
          _counters[i].Close();
          _counters.RemoveAt(i);
          return true;
        }
        else
          return false;
      }
    }

    /// <summary>
    /// A new value must be positive; the factor derived from it is recomputed at the next timer
    /// tick.
    /// </summary>
    public TimeSpan CalcInterval
    {
      get { return _calcInterval; }
      set
      {
        CheckDisposed();
        if (_calcInterval != value)
        {
          if (value <= TimeSpan.Zero) throw new System.ArgumentException("Argument must be greater than 0");
          _calcInterval = value;
          OnPropertyChanged("CalcInterval");
        }
      }
    }
    public TimeSpan MeasureInterval
    {
      get { return _measureInterval; }
      set
      {
        CheckDisposed();
        if (_measureInterval != value)
        {
          // Zero or negative intervals are rejected; a new value becomes the timer interval at the
          // next tick or when Enabled is next set to true.
          if (value <= TimeSpan.Zero) throw new System.ArgumentException("Argument must be greater than 0");
          _measureInterval = value;
          OnPropertyChanged("MeasureInterval");
        }
      }
    }

    /// <summary>
    /// True only when a timer exists and is running, so a group that was never enabled or has been
    /// closed reports false.
    /// </summary>
    public bool Enabled
    {
      get
      {
        return _timer != null && _timer.Enabled;
      }
      set
      {
        CheckDisposed();
        // Setting the current value again does nothing and raises no notification.
        if (Enabled == value) return;
        if (value)
        {
          lock (_lockObject)
          {
            InitTimer();
            // Counters are reset both when starting and when stopping, so each run starts counting
            // from zero.
            for (int i = 0; i < _counters.Count; i++) _counters[i].Reset();
            _timer.Enabled = true;
          }
        }
        else if (_timer != null)
        {
          lock (_lockObject)
          {
            _timer.Enabled = false;
            for (int i = 0; i < _counters.Count; i++) _counters[i].Reset();
          }
        }
        OnPropertyChanged("Enabled");
        // After either transition the counters publish their state without a NewSnapShot-style
        // event, signalled by passing false.
        for (int i = 0; i < _counters.Count; i++) _counters[i].OnSnapShot(false);
      }
    }

    private void InitTimer()
    {
      if (_timer == null)
      {
        _timer = new Timer();
        // Elapsed runs on a thread-pool thread, so MesureTimes and the counter notifications it
        // raises run off the UI thread.
        _timer.Elapsed += (param0, param1) => MesureTimes();
      }
      // The assignment sets the timer interval and the result feeds the factor; with CalcInterval
      // 1 s and MeasureInterval 250 ms the factor is 1000 / 250 = 4, so 3 events in one tick
      // become a snapshot of 12 per CalcInterval.
      _timeFactor = _calcInterval.TotalMilliseconds / (_timer.Interval = _measureInterval.TotalMilliseconds);
    }

    private void MesureTimes()
    {
      List<SiCSampleCollection> counters;
      lock (_lockObject)
      {
        // A tick that arrives after Close has cleared the timer does nothing.
        if (_timer == null) return;
        double milliseconds = _measureInterval.TotalMilliseconds;
        // The elapsed period was measured with the previous interval, so its factor scales this
        // snapshot, while the new factor and interval apply from the next tick onward.
        double previousTimeFactor = _timeFactor;
        _timeFactor = _calcInterval.TotalMilliseconds / milliseconds;
        if (_timer.Interval != milliseconds) _timer.Interval = milliseconds;
        for (int i = 0; i < _counters.Count; i++) _counters[i].CalcSnapShot(previousTimeFactor);
        // The counters are copied so their notifications can run outside the lock without holding
        // up Increment calls or list changes.
        counters = new List<SiCSampleCollection>(_counters);
      }
      for (int j = 0; j < counters.Count; j++) counters[j].OnSnapShot(true);
      OnMeasure();
    }

    private void OnMeasure()
    {
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Enabled is cleared before _disposed is set because its setter calls CheckDisposed and would
    /// throw afterwards.
    /// </summary>
    private void Close()
    {
      Enabled = false;
      _disposed = true;
      lock (_lockObject)
      {
        if (_timer != null) _timer.Dispose();
        _timer = null;
      }
      PropertyChanged = null;
    }

    private void CheckDisposed()
    {
      if (_disposed) throw new ObjectDisposedException(Name);
    }

    private static ObservableCollection<SiCEventCounterGroup> s_groups = new ObservableCollection<SiCEventCounterGroup>();

    #region global collection authority

    private static ReadOnlyObservableCollection<SiCEventCounterGroup> s_roGroups;

    /// <summary>
    /// Lazily created read-only live view of the registry.
    /// </summary>
    public static IList<SiCEventCounterGroup> Groups
    {
      get
      {
        if (s_roGroups == null) s_roGroups = new ReadOnlyObservableCollection<SiCEventCounterGroup>(s_groups);
        return s_roGroups;
      }
    }

    private static SiCObservableListSourcesReadOnlyWrapper<SiCSampleCollection, SiCEventCounterGroup> s_roAllCounters;

    /// <summary>
    /// Lazily created read-only wrapper over the registry list, whose elements expose their
    /// counters through IListSource.
    /// </summary>
    public static IList<SiCSampleCollection> AllCounters
    {
      get
      {
        if (s_roAllCounters == null)
          s_roAllCounters = new SiCObservableListSourcesReadOnlyWrapper<SiCSampleCollection, SiCEventCounterGroup>(s_groups);
        return s_roAllCounters;
      }
    }

    /// <summary>
    /// Linear search by name with no lock of its own; the static mutators call it while holding
    /// s_groups.
    /// </summary>
    public static SiCEventCounterGroup GetGroup(string name)
    {
      for (int i = 0; i < s_groups.Count; i++) if (s_groups[i].Name == name) return s_groups[i];
      return null;
    }

    /// <summary>Counter erfragen oder anlegen</summary>
    public static T GetCounter<T>(string groupName, string counterName, bool create = true)
        where T : SiCSampleCollection, new()
    {
      lock (s_groups)
      {
        SiCEventCounterGroup group = GetGroup(groupName);
        if (group == null)
        {
          // With create false a missing group is not created, so lookups never leave empty groups
          // behind.
          if (create == false) return null;
          s_groups.Add(group = new SiCEventCounterGroup(groupName));
        }
        return group.GetCounter<T>(counterName, create);
      }
    }

    /// <summary>Counter l철schen</summary>
    public static bool RemoveCounter(string groupName, string counterName)
    {
      lock (s_groups)
      {
        SiCEventCounterGroup group = GetGroup(groupName);
        if (group == null) return false;
        bool result = group.RemoveCounter(counterName);
        // A group left with no counters is closed, which stops and disposes its timer, and dropped
        // from the registry.
        if (group.Counters.Count == 0)
        {
          group.Close();
          s_groups.Remove(group);
        }
        return result;
      }
    }

    /// <summary>Gruppe l철schen</summary>
    public static bool RemoveGroup(string groupName)
    {
      lock (s_groups)
      {
        SiCEventCounterGroup group = GetGroup(groupName);
        if (group == null) return false;
        group.Close();
        return s_groups.Remove(group);
      }
    }

    #endregion

    private readonly ObservableCollection<SiCSampleCollection> _counters = new ObservableCollection<SiCSampleCollection>();
    /// <summary>
    /// Shared with every counter of the group through Init, so counter increments and the timer's
    /// snapshot calculation exclude each other.
    /// </summary>
    private readonly object _lockObject = new object();
    private TimeSpan _calcInterval = TimeSpan.FromSeconds(1.0);
    private TimeSpan _measureInterval = TimeSpan.FromSeconds(1.0);
    /// <summary>
    /// Ratio of CalcInterval to MeasureInterval in milliseconds; it stays 0 until InitTimer first
    /// runs.
    /// </summary>
    private double _timeFactor;
    private Timer _timer;
    private bool _disposed;
  }
}
