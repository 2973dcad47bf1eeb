using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Notice from a load bank connection that its state changed or a read finished.
  /// </summary>
  public class LoadbankEventArgs : EventArgs
  {
    public LoadbankEventArgs(LoadbankNotifyEventType eventType)
    {
      EventType = eventType;
    }
    public LoadbankNotifyEventType EventType { get; }
  }
}
