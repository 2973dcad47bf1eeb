/*
 * Routes Trace output into a Windows Forms TextBox by posting each message to the UI
 * synchronization context, so writers on other threads never touch the control directly; WriteLine
 * adds an HH:mm:ss timestamp prefix and a newline.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;


namespace LoadBankUI
{
   class OutputWindow : TraceListener
   {
      protected System.Windows.Forms.TextBox textbox;
      /// <summary>
      /// Shared by all instances; when false, messages are dropped rather than queued.
      /// </summary>
      static bool enabled = true;

      public static bool Enabled
      {
         set { enabled = value; }
         get { return enabled; }
      }
      protected WindowsFormsSynchronizationContext uiContext = new WindowsFormsSynchronizationContext();
      public OutputWindow(System.Windows.Forms.TextBox t, object context)
      {
         textbox = t;
         uiContext = context as WindowsFormsSynchronizationContext;
      }

      public override void Write(string message)
      {
         if (enabled)
         {
            uiContext.Post(ThreadSafeAppendText, message);
         }
      }

      public override void WriteLine(string message)
      {
         if (enabled)
         {
            string timestamp = DateTime.Now.ToString("HH:mm:ss: ");
            uiContext.Post(ThreadSafeAppendText, timestamp + message + Environment.NewLine);
         }
      }
      public void ThreadSafeAppendText(object state)
      {
         try
         {
            // Runs on the UI thread, and any exception from appending is swallowed.
            textbox.AppendText(state as string);            
         }
         catch
         {
         }
      }
   }
}
