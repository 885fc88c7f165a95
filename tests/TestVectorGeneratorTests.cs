/*
 * Tests TestVectorGenerator: attached file lines come back in turn as string, message and object,
 * then null once exhausted, and the timed send methods raise the invoker event once per item.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TestHarness
{
  public class TestVectorGeneratorTests
  {
    [Fact]
    public void takesLinesOfTheAttachedFileInTurn()
    {
      string file = Path.GetTempFileName();
      File.WriteAllLines(file, new[] { "one", "two", "three" });
      var tvg = new TestVectorGenerator();
      // Attaching a missing file reports false instead of throwing.
      Assert.False(tvg.attach(file + ".missing"));

      Assert.True(tvg.attach(file));
      Assert.Equal("one", tvg.nextString());
      IMessage msg = tvg.nextMessage();
      // Message ids count from 1 since the last successful attach, not from the line position.
      Assert.Equal("1", msg.id);
      Assert.Equal("two", msg.body);
      Assert.Equal("three", tvg.nextObject());
      Assert.Null(tvg.nextString());
      Assert.Null(tvg.nextMessage());
      Assert.Null(tvg.nextObject());

      var msgs = new List<string>();
      tvg.invoker += (sender, e) => msgs.Add(((TestVectorGenerator.TestEventArgs)e).msg);
      var watch = Stopwatch.StartNew();
      tvg.sendStrings(file, 20);
      // Three lines with a 20 ms pause each take at least 60 ms.
      Assert.True(watch.Elapsed.TotalMilliseconds >= 60);
      Assert.Equal(new[] { "one", "two", "three" }, msgs);
      tvg.send(2, 0);
      // send(2, 0) raises two more events, giving 3 + 2 = 5.
      Assert.Equal(5, msgs.Count);

      tvg.attach(file);
      Assert.Equal("1", tvg.nextMessage().id);  // ids count again from the last attach
      File.Delete(file);
    }
  }
}
