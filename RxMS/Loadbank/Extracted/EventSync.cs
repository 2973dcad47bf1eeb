using System;
using System.Threading;

namespace RxMS.Loadbank.Extracted
{
  /// <summary>
  /// Raises events on a chosen SynchronizationContext (the UI thread).
  /// </summary>
  public static class EventSync
  {
    /// <summary>
    /// Calls the handler through the context, or directly when the context is null. A null
    /// handler (no subscribers) does nothing.
    /// </summary>
    public static void SyncEvent<T>(SynchronizationContext context, EventHandler<T> handler, object sender, T e)
    {
      if (handler == null) return;
      if (context == null)
        handler(sender, e);
      else
        context.Post(_ => handler(sender, e), null);
    }
  }
}
