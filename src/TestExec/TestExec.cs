/*
 * Loads every DLL from the directories listed in the application's config file, creates each
 * exported class that implements ITest, and runs its test() method. Each result is recorded as
 * pass or fail through the inherited logger and echoed to the console. Main calls LoadAndExecute
 * first and only then takes the logger to write results, so every path's entries are logged before
 * anything is written.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;

namespace TestHarness
{
    class TestExec : AbstractTest
    {
      public Logger GetLog() { return logger; }
  
      List<string> GetPaths()
      {
        List<string> paths = new List<string>();
        // Keys are read as "1", "2", "3" and so on; the first missing number ends the list, so a
        // gap drops every later entry, and no key "1" gives an empty list.
        for(int i=0;;)
        {
          string path = ConfigurationSettings.AppSettings[(++i).ToString()];
          if(path == null)
            break;
          paths.Add(path);
        }
        return paths;
      }
      /////////////////////////////////////////////////////////////
      // Load test dll(s) and call test() method on each exported
      // class that implements ITest interface.
     
      public void LoadAndExecute()
      {
        try
        {
          List<string> paths = GetPaths();            // specify what runs
          foreach (string path in paths)              // load for each path
          {
            string fullPath = Path.GetFullPath(path); // resolves any ".." dir refs
            logger.log("path", fullPath);
            Console.Write("\n  {0}", fullPath);
            // A missing directory makes this throw into the outer catch, which skips all remaining
            // paths.
            string[] files = Directory.GetFiles(fullPath, "*.dll");
            if (files.Length == 0)
              logger.log("error", fullPath + "::::no_files");
            else
            {
              foreach (string file in files)
              {
                // This catch is per file: a load error or a throwing test skips that DLL's
                // remaining types, and the next file still runs.
                try
                {
                  Assembly testDll = Assembly.LoadFile(file);
                  Type[] exportedTypes = testDll.GetExportedTypes();
                  foreach (Type t in exportedTypes)              // look for test code
                  {
                    if (t.IsClass && typeof(ITest).IsAssignableFrom(t))
                    {
                      // The class needs a public parameterless constructor; an abstract class or a
                      // missing constructor throws into the per-file catch.
                      ITest test = (ITest)Activator.CreateInstance(t);
                      if (test.test())
                      {
                        logger.log(t.Name, "status - passed");
                        Console.Write("\n  test {0} passed\n", t.Name);
                      }
                      else
                      {
                        logger.log(t.Name, "status - failed");
                        Console.Write("\n  test {0} failed\n", t.Name);
                      }
                    }
                  }
                }
                catch (Exception ex)
                {
                  logger.log("error", file + "::::" + ex.Message);
                  Console.Write("\n\n  {0}", ex.Message);
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          logger.log("error", ex.Message);
          Console.Write("\n\n  {0}", ex.Message);
        }

        Console.Write("\n\n");
      }
      //----< demonstrate testing a set of specified dll files below >-

      static void Main(string[] args)
      {
        Console.Write("\n  Demonstrates Basic TestHarness");
        Console.Write("\n ================================\n");
     
        TestExec exec = new TestExec();

        //----< these test will load and execute tests in app.config >-

        exec.LoadAndExecute();

        //----< prepare result summary >-

        Logger log = exec.GetLog();
        // This runs after LoadAndExecute, so the log already holds every path's results.
        log.write("testData.xml");
        log.writeErrors();
        Console.Write("\n\n");
      }
    }
}
