using System;

namespace FenraNo.Diagnostics
{

  /// <summary>Liefert die Anzahl der Ereignisse</summary>
	public class SiCEventCounter : SiCSampleCollection
	{
		private int _count;
		private double _snapShot;
		private double _oldSnapShot;
		
		/// <summary> NewSnapShot-Event </summary>
		public event EventHandler<SiCEventArgs<double>> NewSnapShot;

		/// <summary>Zurücksetzen aller Werte</summary>
		internal override void Reset()
		{
			_count = 0; _snapShot = 0;
		}

		/// <summary>+1 auf den Zähler rechnen</summary>
		/// <remarks><b>Wird der Zähler in einem genericen Eventhandler verwendet verwenden!</b></remarks>
		public void Increment()
		{
			lock (LockObject)
				++_count;
		}
		/// <summary>Zähler inkrementieren</summary>
		public static SiCEventCounter operator ++(SiCEventCounter counter)
		{
			counter.Increment();
			return counter;
		}

		internal override void CalcSnapShot(double timeFactor)
		{
			_snapShot = _count * timeFactor;
			_count = 0;
		}

		/// <summary>Momentaner TimeSnap Wert</summary>
		public double SnapShot { get { return _snapShot; } }

		internal override void OnSnapShot(bool fireNewSnapshot)
		{
			if (fireNewSnapshot && NewSnapShot != null) NewSnapShot(this, new SiCEventArgs<double>(_snapShot));
			if (_oldSnapShot != _snapShot)
			{
				_oldSnapShot = _snapShot;
				OnAllPropertyChanged();
			}
		}

		internal override void Close()
		{
			base.Close();
			NewSnapShot = null;
		}

		public override string ToString()
		{
			return Name + "=" + _snapShot;
		}
	}
}
