/*
 * End-to-end tests that copy the built TestExec into a temp folder, write its config listing test
 * folders, run it with dotnet and check both its console output and the testData.xml it writes
 * there. Each test builds its own folder layout first, then reads the log only after the process
 * has exited.
 */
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
    /// <summary>
    /// Path from the tests folder to its output, e.g. "bin/Debug/net10.0", reused under each
    /// project so the demos resolve to the same configuration and framework.
    /// </summary>
    static string bin = Path.GetRelativePath(Path.Combine(root, "tests"), AppContext.BaseDirectory);
    static string demo1 = Path.Combine(root, "src/DemoTest1", bin);
    static string demo2 = Path.Combine(root, "src/DemoTest2", bin);

    // copies TestExec into a temp folder, configures the given test folders there and runs it
    static string run(string dir, params string[] folders)
    {
      foreach (string file in Directory.GetFiles(Path.Combine(root, "src/TestExec", bin)))
        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
      // Keys count from 1 in argument order, so ("broken", demo1) yields keys "1" and "2"; bare
      // names like "broken" sit inside dir, the process working directory.
      File.WriteAllText(Path.Combine(dir, "TestExec.dll.config"), "<configuration><appSettings>" +
        string.Concat(folders.Select((f, i) => $"<add key=\"{i + 1}\" value=\"{f}\" />")) +
        "</appSettings></configuration>");
      var start = new ProcessStartInfo("dotnet", "TestExec.dll") { WorkingDirectory = dir, RedirectStandardOutput = true };
      using Process exec = Process.Start(start);
      // Reading all output before WaitForExit keeps a full redirected pipe from blocking the child
      // process.
      string output = exec.StandardOutput.ReadToEnd();
      exec.WaitForExit();
      return output;
    }

    [Fact]
    public void runsDemoTestsFromConfigAndLogsToTestData()
    {
      string dir = Directory.CreateTempSubdirectory().FullName;
      string empty = Directory.CreateDirectory(Path.Combine(dir, "empty")).FullName;
      string broken = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "broken")).FullName, "broken.dll");
      File.WriteAllText(broken, "not an assembly");
      // DemoTest1 reads this file from the working directory; the second test shows it fails when
      // the file is absent.
      File.WriteAllLines(Path.Combine(dir, "testInputs.txt"), new[] { "alpha", "beta", "gamma" });

      // The unreadable folder comes first and the empty one last, so errors are checked both
      // before and after the passing demos.
      string output = run(dir, "broken", demo1, demo2, "empty");

      Assert.Contains("test DemoTest1 passed", output);
      Assert.Contains("test DemoTest2 passed", output);
      Assert.Contains("test input = \"beta\"", output);
      Assert.Contains("\n  gamma", output);
      Assert.Contains("Error: " + broken + "::::", output);
      // The empty folder is last in the config, so its no_files error must be the final output.
      Assert.EndsWith("Error: " + empty + "::::no_files\n\n", output);
      XElement data = XDocument.Load(Path.Combine(dir, "testData.xml")).Root;
      // One path element for each of the four configured folders, including the two that fail.
      Assert.Equal(4, data.Elements("path").Count());
      Assert.Equal(new[] { "alpha", "beta" }, data.Elements("DemoTest1_input").Select(e => e.Value));
      Assert.Equal("status - passed", data.Element("DemoTest2").Value);
      Assert.Equal(empty + "::::no_files", data.Elements("error").Last().Value);
      Directory.Delete(dir, true);
    }

    [Fact]
    public void demoTest1FailsWithoutItsInputFile()
    {
      string dir = Directory.CreateTempSubdirectory().FullName;

      string output = run(dir, demo1);

      Assert.Contains("can't open testInputs.txt", output);
      Assert.Contains("test DemoTest1 failed", output);
      XElement data = XDocument.Load(Path.Combine(dir, "testData.xml")).Root;
      Assert.Equal("status - failed", data.Element("DemoTest1").Value);
      // A missing input file counts as a test failure, not as a load error.
      Assert.Empty(data.Elements("error"));
      Directory.Delete(dir, true);
    }
  }
}
