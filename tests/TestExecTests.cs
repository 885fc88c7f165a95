using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace TestHarness
{
  public class TestExecTests
  {
    // tests/bin/<Configuration>/net10.0 -> the same output folder of each project
    static string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    static string bin = Path.GetRelativePath(Path.Combine(root, "tests"), AppContext.BaseDirectory);

    [Fact]
    public void runsDemoTestsFromConfigAndLogsToTestData()
    {
      string dir = Directory.CreateTempSubdirectory().FullName;
      foreach (string file in Directory.GetFiles(Path.Combine(root, "006_part/src", bin)))
        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
      string empty = Directory.CreateDirectory(Path.Combine(dir, "empty")).FullName;
      File.WriteAllText(Path.Combine(dir, "TestExec.dll.config"),
        "<configuration><appSettings>" +
        $"<add key=\"1\" value=\"{Path.Combine(root, "002_ThirdBigProject/src/TestHarness/230/ThirdBigProject", bin)}\" />" +
        $"<add key=\"2\" value=\"{Path.Combine(root, "004_DemoTest2/src/TestVectorGenerator/DemoTest2", bin)}\" />" +
        "<add key=\"3\" value=\"empty\" /></appSettings></configuration>");
      File.WriteAllLines(Path.Combine(dir, "testInputs.txt"), new[] { "alpha", "beta", "gamma" });

      var start = new ProcessStartInfo("dotnet", "TestExec.dll") { WorkingDirectory = dir, RedirectStandardOutput = true };
      using Process exec = Process.Start(start);
      string output = exec.StandardOutput.ReadToEnd();
      exec.WaitForExit();

      Assert.Contains("test DemoTest1 passed", output);
      Assert.Contains("test DemoTest2 passed", output);
      Assert.Contains("test input = \"beta\"", output);
      Assert.Contains("\n  gamma", output);
      Assert.EndsWith("Error: " + empty + "::::no_files\n\n", output);
      XElement data = XDocument.Load(Path.Combine(dir, "testData.xml")).Root;
      Assert.Equal(3, data.Elements("path").Count());
      Assert.Equal(new[] { "alpha", "beta" }, data.Elements("DemoTest1_input").Select(e => e.Value));
      Assert.Equal("status - passed", data.Element("DemoTest2").Value);
      Assert.Equal(empty + "::::no_files", data.Element("error").Value);
      Directory.Delete(dir, true);
    }
  }
}
