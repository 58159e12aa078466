/*
 * Test support that copies embedded assembly resources to disk and removes them again, runs an
 * external command and returns its exit code, and invokes static or instance methods, including
 * non-public ones, by reflection. The namespace-based create and delete overloads turn the same
 * namespace and file name into the same relative path, so files written by one are found by the
 * other.
 */
namespace TORRADOR.Library.Test
{
  using System;
  using System.IO;
  using System.Reflection;
  using System.ComponentModel;
  using System.Diagnostics;
  
  [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class IOResourceHelper
  {
    public static string CreateResourceOnDisk(
                  Assembly source
                ,string resourceNameSpace
                , string resourceFileName)
    {
      // Each dot becomes a backslash, so namespace "A.B" gives the relative folder A\B, which
      // resolves against the current directory.
      string path = resourceNameSpace.Replace(".", "\\");

      // using the same path as the Namespace of the resource
      // copy a resource embedded into the assembly to the file system
      return CreateResourceAtPath(source, resourceNameSpace, resourceFileName, path);
    }

    /// <summary>
    /// copy a resource embedded into the assembly to the file system
    /// </summary>
    /// <param name="source"></param>
    /// <param name="resourceName"></param>
    public static string CreateResourceAtPath(
                   Assembly source
                 , string resourcePath
                 , string resourceName
                 , string path)
    {
      // For "A.B" and "x.txt" the manifest name is "A.B.x.txt"; an unknown name makes
      // GetManifestResourceStream return null.
      string fullName = resourcePath + "." + resourceName;
      Stream theResource = source.GetManifestResourceStream(fullName);
      if (theResource == null)
      {
        var msgErr=
            string.Format(
              "TORRADOR.Library.Test.IOResourceHelper.CreateResourceAtPath: Unable to locate resource {0} in assembly {1}"
                , fullName
                , source.Location
              );
        throw new Exception(msgErr);
      }
      if (!Directory.Exists(path))
      {
        // Creates any missing intermediate folders as well.
        Directory.CreateDirectory(path);
      }

      string resourceOnDisk = path + "\\" + resourceName;
      using (BinaryReader sourceReader = new BinaryReader(theResource))
      using (BinaryWriter fileWriter = new BinaryWriter(new FileStream(resourceOnDisk, FileMode.Create)))
      {
        // ReadBytes returns a shorter array near the end and an empty one at end of stream, which
        // ends the loop.
        byte[] buffer = sourceReader.ReadBytes(4096); // page size
        while (buffer.Length > 0)
        {
          fileWriter.Write(buffer);
          buffer = sourceReader.ReadBytes(4096);
        }
        fileWriter.Close();
        sourceReader.Close();
      }

      return resourceOnDisk;
    }
    
    public static void DeleteResourceFromDisk(
                  string resourceNameSpace
                , string resourceFileName)
    {
      string path = resourceNameSpace.Replace(".", "\\");
      // Rebuilds the same path that CreateResourceOnDisk produced from these arguments.
      string fullName = path + "\\" + resourceFileName;

      DeleteResourceFromDisk(fullName);
    }
    
    public static void DeleteResourceFromDisk(
                   string resourcePath)
    {
      if (File.Exists(resourcePath))
      {
        File.Delete(resourcePath);
      }
      // remove any empty paths
      string path = Directory.GetParent(resourcePath).FullName;
      if (Directory.Exists(path))
      {
        // Climbs upward, deleting each folder that has no files or subfolders and stopping at the
        // first non-empty one, so it can also remove empty folders above the ones the resource
        // created.
        while (Directory.GetFiles(path).Length == 0 
          &&   Directory.GetDirectories(path).Length == 0)
        {
          Directory.Delete(path);
          path = Directory.GetParent(path).FullName;
        }
      }
    }
    
    public static int RunFromCommandLine(
          string workingDir
        , string fileName
        , string args)
    {
      Console.WriteLine(string.Format("Starting command {0} with args {1}", fileName, args));
      // Prints the process's current directory, not workingDir.
      Console.WriteLine(string.Format("Working Directory: {0}", Directory.GetCurrentDirectory()));

      using (Process proc = new Process())
      {
        proc.EnableRaisingEvents = false;

        proc.StartInfo.WorkingDirectory = workingDir;
        proc.StartInfo.FileName = fileName;
        proc.StartInfo.Arguments = args;
        // With shell execution, output is not redirected and the process starts through the
        // operating system shell.
        proc.StartInfo.UseShellExecute = true;

        proc.Start();
        // Blocks until the process exits with no timeout; ExitCode can only be read after exit.
        proc.WaitForExit();
        return proc.ExitCode;
      }
    }

    public static object RunStaticMethod(Type t, string strMethod, object[] aobjParams)
    {
      BindingFlags eFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
      return RunMethod(t, strMethod, null, aobjParams, eFlags);
    }

    public static object RunInstanceMethod(Type t, string strMethod, object objInstance, object[] aobjParams)
    {
      BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
      return RunMethod(t, strMethod, objInstance, aobjParams, eFlags);
    }

    static private object RunMethod(Type t, string strMethod, object objInstance, object[] aobjParams, BindingFlags eFlags)
    {
      // A lookup by name alone throws AmbiguousMatchException when several overloads share the
      // name.
      MethodInfo m = t.GetMethod(strMethod, eFlags);
      if (m == null)
      {
        throw new ArgumentException("There is no method '" + strMethod + "' for type '" + t.ToString() + "'.");
      }

      // Exceptions thrown by the target arrive wrapped in TargetInvocationException; objInstance
      // is null for static calls.
      object objRet = m.Invoke(objInstance, aobjParams);
      return objRet;
    }
    
  }
}
