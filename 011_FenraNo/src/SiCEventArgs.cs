using System;

namespace FenraNo
{
    /// <summary>
    /// Event arguments that carry one value.
    /// </summary>
    public class SiCEventArgs<TData> : EventArgs
    {
        public SiCEventArgs(TData data)
        {
            Data = data;
        }

        public TData Data { get; private set; }
    }
}
