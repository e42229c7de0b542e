/*
 * Implements the SignalR performance counter interface so that nothing is recorded: every counter
 * operation returns zero, writes to RawValue are discarded, and NextSample yields
 * CounterSample.Empty.
 */
using Microsoft.AspNet.SignalR.Infrastructure;
using System.Diagnostics;

internal class NoOpPerformanceCounter : IPerformanceCounter
{
    public string CounterName
    {
        get
        {
            // Uses the runtime type name, so a subclass reports its own name.
            return GetType().Name;
        }
    }

    public long Decrement()
    {
        return 0;
    }

    public long Increment()
    {
        return 0;
    }

    public long IncrementBy(long value)
    {
        return 0;
    }

    public long RawValue
    {
        get { return 0; }
        set { }
    }

    public void Close()
    {
    }

    public void RemoveInstance()
    {
    }

    public CounterSample NextSample()
    {
        return CounterSample.Empty;
    }
}
