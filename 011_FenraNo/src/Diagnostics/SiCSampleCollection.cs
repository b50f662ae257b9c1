/*
 * Base for the counters held by a sample group: Init gives it the group's lock and its name, and
 * the group calls Reset, CalcSnapShot and OnSnapShot as its timer runs. PropertyChanged is
 * implemented with lock-free add and remove, and raising it reads the handler field once. Close
 * clears all subscribers.
 */
using System.ComponentModel;

namespace FenraNo.Diagnostics
{
	public abstract class SiCSampleCollection : INotifyPropertyChanged
	{
		private PropertyChangedEventHandler _propertyChangedEventHandler;

		internal void Init(SiCEventCounterGroup group, string name)
		{
			LockObject = group.LockObject;
			Name = name;
		}

		public object LockObject { get; private set; }

		public string Name { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Lock-free subscribe: build the combined delegate from the value read, store it
				// only if the field still holds that value, otherwise retry with the value
				// CompareExchange returned; a concurrent add or remove is therefore never lost.
				PropertyChangedEventHandler eventHandler = _propertyChangedEventHandler;
				PropertyChangedEventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChangedEventHandler, value2, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
			}
			remove
			{
				PropertyChangedEventHandler eventHandler = _propertyChangedEventHandler;
				PropertyChangedEventHandler eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref _propertyChangedEventHandler, value2, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
			}
		}

		/// <summary>Event aller Properties aktivieren</summary>
		protected static readonly PropertyChangedEventArgs PropertyChangedEventArgsForAll = new PropertyChangedEventArgs(null);

		/// <summary>Event aller Properties aktivieren</summary>
		protected void OnAllPropertyChanged()
		{
			OnPropertyChanged(PropertyChangedEventArgsForAll);
		}

		/// <summary>Aktiviert das Property Changed Event für das angegebene Property.</summary>
		/// <param name="args"></param>
		protected void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			// The handler is copied to a local so a concurrent unsubscribe cannot leave it null
			// between the check and the call.
			PropertyChangedEventHandler eventHandler = _propertyChangedEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, args);
			}
		}

		/// <summary>Aktiviert das Property Changed Event für das angegebene Property.</summary>
		/// <param name="propertyName"></param>
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler eventHandler = _propertyChangedEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Drops every subscriber; the group calls it when the counter is removed through the
		/// counter overload of RemoveCounter.
		/// </summary>
		internal virtual void Close() { this._propertyChangedEventHandler = null; }
		internal abstract void CalcSnapShot(double timeFactor);
		internal abstract void OnSnapShot(bool fireNewSnapshot);

		/// <summary>
		/// Exposes ToString as a bindable property, so a list view can show each counter's
		/// formatted text.
		/// </summary>
		public string Text { get { return ToString(); } }

		internal abstract void Reset();
	}
}
