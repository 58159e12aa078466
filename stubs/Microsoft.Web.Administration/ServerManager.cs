// Plain stand-in for IIS's Microsoft.Web.Administration (IIS can't run here): only the members
// IISHandler uses. The application pools, sites, bindings and applications are kept in one XML
// file, so what one run commits the next one sees: applicationHost.xml in the stand-in machine
// folder ($IIS_STANDIN_ROOT, else /var/lib/iis-standin). A missing file starts a fresh IIS: a default web
// site bound to port 80 with its root application, and the two default pools. As in IIS, a
// manager's configuration is read-only once committed: a further commit through it is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ManagedPipelineMode
    {
        Integrated,
        Classic
    }

    /// <summary>
    /// Unlike IIS's ServerManager, this stub is not IDisposable, so it cannot be used in a using
    /// block.
    /// </summary>
    public class ServerManager
    {
        private readonly string m_file;
        private bool m_committed;

        public ApplicationPoolCollection ApplicationPools { get; private set; }

        /// <summary>
        /// A plain List here; IIS's SiteCollection also has Add(name, physicalPath, port), which
        /// this stub does not offer.
        /// </summary>
        public List<Site> Sites { get; private set; }

        public ServerManager()
        {
            m_file = Path.Combine(Environment.GetEnvironmentVariable("IIS_STANDIN_ROOT") ?? "/var/lib/iis-standin", "applicationHost.xml");
            ApplicationPools = new ApplicationPoolCollection();
            Sites = new List<Site>();
            if (!File.Exists(m_file))
            {
                ApplicationPools.Add("DefaultAppPool").ManagedRuntimeVersion = "v2.0";
                var classic = ApplicationPools.Add("Classic .NET AppPool");
                classic.ManagedRuntimeVersion = "v2.0";
                classic.ManagedPipelineMode = ManagedPipelineMode.Classic;
                var site = new Site("Default Web Site");
                site.Bindings.Add(new Binding(new IPEndPoint(IPAddress.Any, 80)));
                site.Applications.Add("/", "/var/www").ApplicationPoolName = "DefaultAppPool";
                Sites.Add(site);
                return;
            }
            var root = XElement.Load(m_file);
            foreach (var p in root.Elements("applicationPool"))
            {
                var pool = ApplicationPools.Add((string)p.Attribute("name"));
                pool.ManagedRuntimeVersion = (string)p.Attribute("managedRuntimeVersion");
                pool.ManagedPipelineMode = (ManagedPipelineMode)Enum.Parse(typeof(ManagedPipelineMode), (string)p.Attribute("managedPipelineMode"));
                pool.AutoStart = (bool)p.Attribute("autoStart");
                pool.Enable32BitAppOnWin64 = (bool)p.Attribute("enable32BitAppOnWin64");
                pool.ProcessModel.LoadUserProfile = (bool)p.Attribute("loadUserProfile");
            }
            foreach (var s in root.Elements("site"))
            {
                var site = new Site((string)s.Attribute("name"));
                foreach (var b in s.Elements("binding"))
                    site.Bindings.Add(new Binding(new IPEndPoint(IPAddress.Parse((string)b.Attribute("address")), (int)b.Attribute("port"))));
                foreach (var a in s.Elements("application"))
                    site.Applications.Add((string)a.Attribute("path"), (string)a.Attribute("physicalPath")).ApplicationPoolName = (string)a.Attribute("applicationPool");
                Sites.Add(site);
            }
        }

        public void CommitChanges()
        {
            if (m_committed)
                throw new InvalidOperationException("This configuration was already committed and is read-only; a new ServerManager is needed to change it");
            m_committed = true;
            var root = new XElement("iis",
                ApplicationPools.Select(p => new XElement("applicationPool",
                    new XAttribute("name", p.Name),
                    new XAttribute("managedRuntimeVersion", p.ManagedRuntimeVersion ?? ""),
                    new XAttribute("managedPipelineMode", p.ManagedPipelineMode),
                    new XAttribute("autoStart", p.AutoStart),
                    new XAttribute("enable32BitAppOnWin64", p.Enable32BitAppOnWin64),
                    new XAttribute("loadUserProfile", p.ProcessModel.LoadUserProfile))),
                Sites.Select(s => new XElement("site",
                    new XAttribute("name", s.Name),
                    s.Bindings.Select(b => new XElement("binding", new XAttribute("address", b.EndPoint.Address), new XAttribute("port", b.EndPoint.Port))),
                    s.Applications.Select(a => new XElement("application",
                        new XAttribute("path", a.Path),
                        new XAttribute("physicalPath", a.PhysicalPath),
                        new XAttribute("applicationPool", a.ApplicationPoolName ?? ""))))));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_file)));
            root.Save(m_file);
        }
    }

    public class ApplicationPoolCollection : List<ApplicationPool>
    {
        public ApplicationPool Add(string name)
        {
            if (this.Any(p => p.Name == name))
                throw new InvalidOperationException("Cannot add duplicate collection entry of type 'add' with unique key attribute 'name' set to '" + name + "'");
            var pool = new ApplicationPool(name);
            Add(pool);
            return pool;
        }
    }

    public class ApplicationPool
    {
        public ApplicationPool(string name)
        {
            Name = name;
            // AutoStart is left false here, whereas IIS's schema default for a new pool's
            // autoStart is true.
            ManagedPipelineMode = ManagedPipelineMode.Integrated;
            ProcessModel = new ApplicationPoolProcessModel();
        }

        public string Name { get; private set; }
        public bool AutoStart { get; set; }
        public bool Enable32BitAppOnWin64 { get; set; }
        public ManagedPipelineMode ManagedPipelineMode { get; set; }
        public string ManagedRuntimeVersion { get; set; }
        public ApplicationPoolProcessModel ProcessModel { get; private set; }
    }

    public class ApplicationPoolProcessModel
    {
        public bool LoadUserProfile { get; set; }
    }

    public class Site
    {
        public Site(string name)
        {
            Name = name;
            Bindings = new List<Binding>();
            Applications = new ApplicationCollection();
        }

        public string Name { get; private set; }
        public List<Binding> Bindings { get; private set; }
        public ApplicationCollection Applications { get; private set; }
    }

    public class Binding
    {
        public Binding(IPEndPoint endPoint)
        {
            EndPoint = endPoint;
        }

        public IPEndPoint EndPoint { get; private set; }
    }

    public class ApplicationCollection : List<Application>
    {
        public Application this[string path]
        {
            get { return this.FirstOrDefault(a => a.Path == path); }
        }

        public Application Add(string path, string physicalPath)
        {
            if (this[path] != null)
                throw new InvalidOperationException("Cannot add duplicate collection entry of type 'application' with unique key attribute 'path' set to '" + path + "'");
            var application = new Application { Path = path, PhysicalPath = physicalPath };
            Add(application);
            return application;
        }
    }

    public class Application
    {
        public string Path { get; set; }
        public string PhysicalPath { get; set; }
        public string ApplicationPoolName { get; set; }
    }
}
