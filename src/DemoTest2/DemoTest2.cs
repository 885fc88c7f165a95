/*
 * Hooks a handler onto tvg.invoker, has tvg send strings from testInputs.txt, and prints each
 * event's message; test returns false if any exception escapes.
 */
using System;

namespace TestHarness
{
  public class DemoTest2 : AbstractTest
  {
      public override bool test()
      {
          try{
            // Subscribing first lets events raised during sendStrings reach processString.
            tvg.invoker += new EventHandler(processString);
            tvg.sendStrings("testInputs.txt",0);
          }catch{
            return false;
          }
      return true;
      }
      public void processString(object sender, EventArgs eva)
      {
              // A differently typed EventArgs makes this cast throw InvalidCastException.
              TestVectorGenerator.TestEventArgs args = (TestVectorGenerator.TestEventArgs)eva;
              Console.Write("\n  {0}", args.msg);
      }

      static void Main(string[] args)
      {
        Console.Write("\n  DemoTest2 failed\n\n");
      }
      public class TestEventArgs: EventArgs
      {
        private String _msg;
        public String msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
      }

  }
}
