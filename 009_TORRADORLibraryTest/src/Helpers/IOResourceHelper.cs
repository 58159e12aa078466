using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace TORRADOR.Library.Test.Helpers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class IOResourceHelper
    {
        /// <summary>
        ///     Extracts a resource in an assembly to a folder, relative to the current working directory, that mirrors the resource name space.
        /// </summary>
        /// <param name="source">Assembly containing the resource.</param>
        /// <param name="resourceNameSpace">Name space of resource.</param>
        /// <param name="resourceFileName">Resource to be used.</param>
        public static string CreateResourceOnDisk(Assembly source, string resourceNameSpace, string resourceFileName)
        {
            // copy from resource to disk
            string path = resourceNameSpace.Replace(".", "\\");
            return CreateResourceAtPath(source, resourceNameSpace, resourceFileName, path);
        }

        public static string CreateResourceAtPath(Assembly source, string resourcePath, string resourceName, string path)
        {
            // get stream to resource
            string strResource = resourcePath + "." + resourceName;
            // Manifest names are the namespace and file name joined by a dot, e.g. "A.B" and
            // "file.txt" give "A.B.file.txt"; the lookup is case-sensitive and returns null when
            // absent.
            var s = source.GetManifestResourceStream(strResource);
            if (s == null)
            {
                string strError = string.Format("TORRADOR.Library.Test.Helpers.IOResourceHelper.CreateResourceAtPath: Unable to locate resource {0} in assembly {1}", strResource, source.Location);
                throw new Exception(strError);
            }

            // ensure directory is created
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Paths are joined with a backslash, so the result is a relative Windows path when
            // path is relative, such as "A\B\file.txt" for namespace "A.B".
            string strPath = path + "\\" + resourceName;
            // create file
            using (var br = new BinaryReader(s))
            // FileMode.Create truncates an existing file, so a repeated extraction overwrites the
            // earlier copy.
            using (var bw = new BinaryWriter(new FileStream(strPath, FileMode.Create)))
            {
                // Copies in 4096-byte chunks; ReadBytes returns an empty array only at end of stream,
                // which ends the loop.
                var buffer = br.ReadBytes(4096);
                while (buffer.Length > 0)
                {
                    bw.Write(buffer);
                    buffer = br.ReadBytes(4096);
                }
                // close file
                bw.Close();
                // Closing the reader also closes the resource stream; on an exception while copying
                // the using blocks close both.
                br.Close();
            }

            // this is the resource path in which the file now exists
            return strPath;
        }

        /// <summary>
        ///     Deletes a resource from disk.
        /// </summary>
        /// <param name="resourceNameSpace">Resource name space.</param>
        /// <param name="resourceFileName">Resource name.</param>
        public static void DeleteResourceFromDisk(string resourceNameSpace, string resourceFileName)
        {
            string path = resourceNameSpace.Replace(".", "\\");
            string resourcePath = path + "\\" + resourceFileName;
            DeleteResourceFromDisk(resourcePath);
        }

        public static void DeleteResourceFromDisk(string resourcePath)
        {
            if (File.Exists(resourcePath))
            {
                File.Delete(resourcePath);
            }

            // The parent is taken from the path text, so this runs even when the file was already
            // gone, and stale empty folders are still pruned.
            string strPathRemaining = Directory.GetParent(resourcePath).FullName;

            if (!Directory.Exists(strPathRemaining))
            {
                return;
            }

            // Climbs while each folder is empty, so a folder that becomes empty once its only
            // child is removed is deleted too. The climb ends at the first folder holding any file
            // or subfolder, which can be the current directory or a drive root.
            while (Directory.GetFiles(strPathRemaining).Length == 0 && Directory.GetDirectories(strPathRemaining).Length == 0)
            {
                Directory.Delete(strPathRemaining);
                strPathRemaining = Directory.GetParent(strPathRemaining).FullName;
            }
        }

        /// <summary>
        ///     Runs an application pretending that it was run from the command line.
        /// </summary>
        /// <param name="workingDir">Working directory to switch to while executing the command.</param>
        /// <param name="fileName">Filename to execute.</param>
        /// <param name="args">Arguments to pass to the executing application.</param>
        /// <returns>The exit code as returned by the launched application.</returns>
        public static int RunFromCommandLine(string workingDir, string fileName, string args)
        {
            Console.Out.WriteLine("Starting command {0} with args {1}", fileName, args);
            // This logs the test process's directory, not workingDir, which the child process
            // starts in.
            Console.Out.WriteLine("Working Directory: {0}", Directory.GetCurrentDirectory());
            using (var p = new Process
                {
                    EnableRaisingEvents = false,
                    StartInfo =
                        {
                            WorkingDirectory = workingDir,
                            FileName = fileName,
                            Arguments = args,
                            UseShellExecute = true
                        }
                })
            {
                // With UseShellExecute true, fileName may be a document opened by its associated
                // program, and no output is redirected.
                p.Start();
                // Blocks without a timeout until the launched program exits.
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>
        ///     Runs a static method on any class.
        /// </summary>
        /// <param name="t">Type of the class.</param>
        /// <param name="strMethod">Method name.</param>
        /// <param name="aobjParams">Array of objects containing parameters.</param>
        public static object RunStaticMethod(Type t, string strMethod, object[] aobjParams)
        {
            // NonPublic lets tests reach private and internal methods.
            BindingFlags eFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            return RunMethod(t, strMethod, null, aobjParams, eFlags);
        }

        public static object RunInstanceMethod(Type t, string strMethod, object objInstance, object[] aobjParams)
        {
            BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return RunMethod(t, strMethod, objInstance, aobjParams, eFlags);
        }

        private static object RunMethod(Type t, string strMethod, object objInstance, object[] aobjParams, BindingFlags eFlags)
        {
            // GetMethod throws AmbiguousMatchException when several overloads share the name under
            // these flags.
            MethodInfo m = t.GetMethod(strMethod, eFlags);
            if (m == null)
            {
                throw new ArgumentException("There is no method '" + strMethod + "' for type '" + t.ToString() + "'.");
            }

            // Exceptions from the called method come back wrapped in TargetInvocationException.
            object objRet = m.Invoke(objInstance, aobjParams);
            return objRet;
        }
    }
}
