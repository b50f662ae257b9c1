namespace FenraNo.Data
{
	/// <summary>
	/// An item which implements SiIItemObject can be tracked
	/// in order to monitore its current state in case of a request.
	/// </summary>
	public interface SiIItemObject
	{
		/// <summary>
		/// The identifing element as key-object
		/// </summary>
		object ItemKey
		{
			get;
		}

		/// <summary>
		/// Returns or sets the current activation state
		/// </summary>
		bool IsEnabled
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the current visibility state
		/// </summary>
		bool IsVisible
		{
			get;
			set;
		}
	}
}
