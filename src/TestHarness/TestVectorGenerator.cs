/////////////////////////////////////////////////////////////////////
// TestVectorGenerator.cs - Creates and processes TestRequests     //
/////////////////////////////////////////////////////////////////////

using System;
using System.Threading;
using System.IO;

namespace TestHarness
{
  ///////////////////////////////////////////////////////////////////
  // TestVectorGenerator class
  // - generates test messages by raising events
  public class TestVectorGenerator : ITestVectorGenerator
  {
    /// <summary>
    /// Opened by attach and read by sendStrings, nextString and nextMessage, so attach must succeed
    /// before any of those reads.
    /// </summary>
    private StreamReader reader;
    /// <summary>
    /// Numbers messages from nextMessage and restarts at zero on each successful attach.
    /// </summary>
    private int count;
    //----< TestEventArg takes test request as data >--------------

    public class TestEventArgs : EventArgs
    {
      public string msg
      {
        get;
        set;
      }
    }

    public event EventHandler invoker;

    /// <summary>
    /// Raises invoker number times with one shared args object; zero or a negative number raises
    /// nothing.
    /// </summary>
    public void send(int number, int interval)
    {
      TestEventArgs tArgs = new TestEventArgs();
      tArgs.msg = "a message";

      for (int i = 0; i < number; ++i)
      {
        if (invoker != null)
          invoker(this, tArgs);

        if (interval > 0)
          Thread.Sleep(interval);
      }
    }

    public void sendStrings(string filename, double interval)
    {
      if (invoker == null) return;
      if( attach(filename) ) {
        TestEventArgs tArgs = new TestEventArgs();
        // EndOfStream is checked only after the event is raised, so an empty file still raises it
        // once with a null msg.
        while (true)
        {
          tArgs.msg = reader.ReadLine();
          invoker(this, tArgs);
          // The cast drops the fraction, so an interval of 2.7 sleeps for 2 ms.
          if (interval > 0)
            Thread.Sleep((int)interval);

          if (reader.EndOfStream) break;
        }
      }
    }

    /// <summary>
    /// Any exception from opening the file yields false and leaves reader and count unchanged.
    /// </summary>
    public bool attach(string fileName)
    {
      try
      {
        reader = new StreamReader(fileName);
        count = 0;
        return true;
      }
      catch
      {
        return false;
      }
    }

    public string nextString() { 
      return reader.ReadLine();
    }

    /// <summary>
    /// Ids start at "1" after attach; end of file returns null without using up a number.
    /// </summary>
    public IMessage nextMessage() {
      string line = nextString();
      if (line == null) return null;
      Message msg = new Message();
      msg.id = (++count).ToString();
      msg.body = line;
      return msg;
    }

    public object nextObject() { return nextString(); }
  }
}
