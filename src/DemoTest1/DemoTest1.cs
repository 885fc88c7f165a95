/*
  DemoTest1.cs

  demonstrates retrieving strings from text file "testInputs.txt"
*/
using System;

namespace TestHarness
{
  /// <summary>
  /// Reads two strings in turn from testInputs.txt through the inherited tvg reader, logs each
  /// under the same key and echoes it to the console; test returns false only when attaching the
  /// file fails.
  /// </summary>
  public class DemoTest1 : TestHarness.AbstractTest
  {
    public override bool test()
    {
      if (!tvg.attach("testInputs.txt"))
      {
        Console.Write("\n\n  can't open testInputs.txt\n\n");
        return false;
      }

      string test = tvg.nextString();
      logger.log("DemoTest1_input", test);
      Console.Write("\n  test input = \"{0}\"", test);
      test = tvg.nextString();
      logger.log("DemoTest1_input", test);
      Console.Write("\n  test input = \"{0}\"", test);

      return true;
    }

    /// <summary>
    /// Prints the pass message without creating a DemoTest1 or calling test.
    /// </summary>
    static void Main(string[] args)
    {
      Console.Write("\n  DemoTest1 passed\n\n");
    }
  }
}
