// Stand-in for Unity Pro's UnityProServer library (COM interop): the Unity Pro server application a broker
// starts, kept in memory. It holds one project at a time (created for a CPU, or imported from a .zef archive),
// its hardware topology (buses > drops > racks > modules, each addressed by its topological number), the
// editor window's visibility, and the output window, whose "BUILD" tab receives the analysis messages. An
// export writes the project as a .zef archive (a zip) holding unitpro.xef, whose IOConf section lists the
// topology; an import reads that section back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace UnityProServer
{
    /// <summary>
    /// Only the show state is kept here; the left, top, width and height arguments are ignored,
    /// while the Unity Pro server places its window with them.
    /// </summary>
    public enum epsrHmiOptions
    {
        psrHmiReadOnly,
        psrHmiReadWrite
    }

    public enum epsrShowState
    {
        psrShowStateUnknown,
        psrMaximize,
        psrMinimize,
        psrRestore,
        psrShow,
        psrShowMaximized,
        psrShowMinimized,
        psrShowNormal
    }

    /// <summary>A node of the topology whose children can be listed.</summary>
    public interface IConfNode
    {
        IConfNodes ChildrenList();
    }

    /// <summary>The children of a topology node.</summary>
    public interface IConfNodes : IEnumerable
    {
    }

    public interface IBus
    {
        /// <summary>Opens the bus editor in the Unity Pro window.</summary>
        void DisplayEditor();

        Drops Drops { get; }
    }

    public interface IDrops : IEnumerable
    {
        Drop Item(int lTopoNumber, int lExtendedNumber, int Id, object IndexNameKey);

        Drop AddChild(int lTopoNumber, int lExtendedNumber, string bsPartNumber, string bsVersion);
    }

    public interface IDrop
    {
        Racks Racks { get; }
    }

    public interface IRack
    {
        Modules Modules { get; }
    }

    public interface IOutputWindow
    {
        /// <summary>The lines of one tab of the output window, as a string array.</summary>
        object GetContentsAsString(string Tab);
    }

    /// <summary>The Unity Pro application: one project at a time, its window and its output window.</summary>
    public class Application : APPLICATIONPRIVATElib.IApplicationPrivate
    {
        private const string XefEntryName = "unitpro.xef";
        private const string BuildTab = "BUILD";
        private const string PowerSupplyMarker = "CPS";

        private readonly OutputWindow _outputWindow = new OutputWindow();
        private bool _projectOpen;
        private bool _visible;

        public Application(string xpdfContext)
        {
            XpdfContext = xpdfContext;
            Buses = new Buses(this);
        }

        /// <summary>The start context (XPDF text) the application was started with, if any.</summary>
        public string XpdfContext { get; private set; }

        public string ProjectName { get; private set; }

        public int IsProjectOpen
        {
            get { return _projectOpen ? 1 : 0; }
        }

        public int IsVisible
        {
            get { return _visible ? 1 : 0; }
        }

        public IOutputWindow OutputWindow
        {
            get { return _outputWindow; }
        }

        /// <summary>The buses of the open project's topology.</summary>
        public Buses Buses { get; private set; }

        /// <summary>
        /// Creates a project for the CPU: the local bus (0) with its main drop (0) and rack (0, whose part number
        /// comes with ReplaceChild), the CPU in position 0; an Ethernet CPU (BME) also gets the remote I/O bus (2).
        /// </summary>
        public void NewProject(string projectName, string cpuPartNumber, string cpuVersion)
        {
            if (_projectOpen) throw new InvalidOperationException("A project is already open.");
            if (string.IsNullOrEmpty(cpuPartNumber)) throw new ArgumentException("No CPU part number.", "cpuPartNumber");

            Buses.Clear();
            Bus local = Buses.Add(0);
            Drop main = local.Drops.AddChild(0, 0, null, null);
            Rack rack = main.Racks.AddChild(0, 0, null, null);
            rack.Modules.AddChild(0, 0, cpuPartNumber, cpuVersion);
            if (cpuPartNumber.Replace(" ", "").StartsWith("BME", StringComparison.OrdinalIgnoreCase))
            {
                Buses.Add(2);
            }

            ProjectName = projectName;
            _projectOpen = true;
        }

        /// <summary>Opens the project of a .zef archive: its topology is the IOConf section of its unitpro.xef.</summary>
        public void ImportProject(string fileName)
        {
            if (_projectOpen) throw new InvalidOperationException("A project is already open.");

            XDocument xef;
            using (ZipArchive archive = ZipFile.OpenRead(fileName))
            {
                ZipArchiveEntry entry = archive.GetEntry(XefEntryName);
                if (entry == null) throw new InvalidDataException(fileName + " holds no " + XefEntryName + ".");
                using (Stream stream = entry.Open())
                {
                    xef = XDocument.Load(stream);
                }
            }

            XElement ioConf = xef.Root.Element("IOConf");
            if (ioConf == null) throw new InvalidDataException(fileName + " holds no IOConf section.");

            Buses.Clear();
            foreach (XElement busElement in ioConf.Elements("bus"))
            {
                Bus bus = Buses.Add((int)busElement.Attribute("topoNumber"));
                foreach (XElement dropElement in busElement.Elements("drop"))
                {
                    Drop drop = bus.Drops.AddChild((int)dropElement.Attribute("topoNumber"), 0, (string)dropElement.Attribute("partNumber"), (string)dropElement.Attribute("version"));
                    foreach (XElement rackElement in dropElement.Elements("rack"))
                    {
                        Rack rack = drop.Racks.AddChild((int)rackElement.Attribute("topoNumber"), (int)rackElement.Attribute("extendedNumber"), (string)rackElement.Attribute("partNumber"), (string)rackElement.Attribute("version"));
                        foreach (XElement moduleElement in rackElement.Elements("module"))
                        {
                            rack.Modules.AddChild((int)moduleElement.Attribute("topoNumber"), 0, (string)moduleElement.Attribute("partNumber"), (string)moduleElement.Attribute("version"));
                        }
                    }
                }
            }

            XElement header = xef.Root.Element("contentHeader");
            ProjectName = header == null ? Path.GetFileNameWithoutExtension(fileName) : (string)header.Attribute("name");
            _projectOpen = true;
        }

        /// <summary>Writes the open project as a .zef archive holding unitpro.xef.</summary>
        public void ExportProject(string fileName)
        {
            CheckProjectOpen();

            XElement ioConf = new XElement("IOConf",
                Buses.Select(bus => new XElement("bus", new XAttribute("topoNumber", bus.Number),
                    bus.Drops.Cast<Drop>().Select(drop => new XElement("drop", new XAttribute("topoNumber", drop.TopoNumber), PartAttributes(drop.PartNumber, drop.Version),
                        drop.Racks.Select(rack => new XElement("rack", new XAttribute("topoNumber", rack.TopoNumber), new XAttribute("extendedNumber", rack.ExtendedNumber), PartAttributes(rack.PartNumber, rack.Version),
                            rack.Modules.Select(module => new XElement("module", new XAttribute("topoNumber", module.TopoNumber), PartAttributes(module.PartNumber, module.Version))))))))));
            XDocument xef = new XDocument(new XElement("ZEFExchangeFile",
                new XElement("fileHeader", new XAttribute("company", "Unity Pro server stand-in")),
                new XElement("contentHeader", new XAttribute("name", ProjectName ?? string.Empty)),
                ioConf));

            if (File.Exists(fileName)) File.Delete(fileName);
            using (ZipArchive archive = ZipFile.Open(fileName, ZipArchiveMode.Create))
            {
                using (Stream stream = archive.CreateEntry(XefEntryName).Open())
                {
                    xef.Save(stream);
                }
            }
        }

        /// <summary>
        /// Analyzes the project's configuration into the BUILD tab: a rack of the local bus's drops without a power
        /// supply (a "CPS" module) is reported. Non-zero when the analysis found no error.
        /// </summary>
        public int AnalyzeProject()
        {
            CheckProjectOpen();

            List<string> lines = new List<string> { "Analyze " + ProjectName };
            foreach (Bus bus in Buses)
            {
                foreach (Drop drop in bus.Drops)
                {
                    foreach (Rack rack in drop.Racks)
                    {
                        if (!rack.Modules.Any(module => module.PartNumber != null && module.PartNumber.Replace(" ", "").Contains(PowerSupplyMarker)))
                        {
                            lines.Add(string.Format("{{{0}.{1}.{2}}} : There is no power supply in the rack", bus.Number, drop.TopoNumber, rack.TopoNumber));
                        }
                    }
                }
            }
            lines.Add(string.Format("Process succeeded : {0} Error(s), {1} Warning(s)", 0, lines.Count - 1));
            _outputWindow.SetTab(BuildTab, lines);
            return 1;
        }

        public void ProjectClose()
        {
            CheckProjectOpen();

            Buses.Clear();
            ProjectName = null;
            _projectOpen = false;
        }

        public void SetDisplayPosition(int left, int top, int width, int height, epsrShowState showState)
        {
            DisplayState = showState;
        }

        public epsrShowState DisplayState { get; private set; }

        /// <summary>Shows the Unity Pro window.</summary>
        public void DisplayStart(epsrHmiOptions options, string parameters)
        {
            // The HMI options and parameters are ignored here: the window only counts as shown,
            // with no read-only or read-write mode, unlike the Unity Pro server, which starts its
            // HMI in the mode asked for.
            _visible = true;
        }

        public void HideHMI()
        {
            _visible = false;
        }

        internal void CheckVisible()
        {
            if (!_visible) throw new InvalidOperationException("The Unity Pro window is not displayed.");
        }

        private void CheckProjectOpen()
        {
            if (!_projectOpen) throw new InvalidOperationException("No project is open.");
        }

        private static IEnumerable<XAttribute> PartAttributes(string partNumber, string version)
        {
            if (partNumber != null) yield return new XAttribute("partNumber", partNumber);
            if (version != null) yield return new XAttribute("version", version);
        }
    }

    internal class OutputWindow : IOutputWindow
    {
        private readonly Dictionary<string, string[]> _tabs = new Dictionary<string, string[]>();

        public object GetContentsAsString(string Tab)
        {
            string[] lines;
            return _tabs.TryGetValue(Tab, out lines) ? lines : new string[0];
        }

        internal void SetTab(string tab, IEnumerable<string> lines)
        {
            _tabs[tab] = lines.ToArray();
        }
    }

    /// <summary>The buses of the project.</summary>
    public class Buses : IEnumerable<Bus>
    {
        private readonly Application _application;
        private readonly List<Bus> _buses = new List<Bus>();

        internal Buses(Application application)
        {
            _application = application;
        }

        /// <summary>The bus of this topological number, or null.</summary>
        public Bus Item(int lTopoNumber, int lExtendedNumber, int Id, object IndexNameKey)
        {
            return _buses.FirstOrDefault(bus => bus.Number == lTopoNumber);
        }

        internal Bus Add(int number)
        {
            Bus bus = new Bus(_application, number);
            _buses.Add(bus);
            return bus;
        }

        internal void Clear()
        {
            _buses.Clear();
        }

        public IEnumerator<Bus> GetEnumerator()
        {
            return _buses.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Bus : IBus, IConfNode
    {
        private readonly Application _application;

        internal Bus(Application application, int number)
        {
            _application = application;
            Number = number;
            Drops = new Drops();
        }

        public int Number { get; private set; }

        public Drops Drops { get; private set; }

        /// <summary>Opens the bus editor; it needs the Unity Pro window displayed.</summary>
        public void DisplayEditor()
        {
            _application.CheckVisible();
        }

        public IConfNodes ChildrenList()
        {
            return Drops;
        }
    }

    public class Drops : IDrops, IConfNodes
    {
        private readonly List<Drop> _drops = new List<Drop>();

        public Drop Item(int lTopoNumber, int lExtendedNumber, int Id, object IndexNameKey)
        {
            return _drops.FirstOrDefault(drop => drop.TopoNumber == lTopoNumber);
        }

        public Drop AddChild(int lTopoNumber, int lExtendedNumber, string bsPartNumber, string bsVersion)
        {
            if (Item(lTopoNumber, lExtendedNumber, -1, null) != null) throw new InvalidOperationException("Drop " + lTopoNumber + " already exists.");

            Drop drop = new Drop(lTopoNumber, bsPartNumber, bsVersion);
            _drops.Add(drop);
            return drop;
        }

        public IEnumerator GetEnumerator()
        {
            return _drops.GetEnumerator();
        }
    }

    public class Drop : IDrop
    {
        internal Drop(int topoNumber, string partNumber, string version)
        {
            TopoNumber = topoNumber;
            PartNumber = partNumber;
            Version = version;
            Racks = new Racks();
        }

        public int TopoNumber { get; private set; }

        public string PartNumber { get; private set; }

        public string Version { get; private set; }

        public Racks Racks { get; private set; }
    }

    public class Racks : IEnumerable<Rack>
    {
        private readonly List<Rack> _racks = new List<Rack>();

        public Rack Item(int lTopoNumber, int lExtendedNumber, int Id, object IndexNameKey)
        {
            return _racks.FirstOrDefault(rack => rack.TopoNumber == lTopoNumber && (lExtendedNumber < 0 || rack.ExtendedNumber == lExtendedNumber));
        }

        public Rack AddChild(int lTopoNumber, int lExtendedNumber, string bsPartNumber, string bsVersion)
        {
            if (Item(lTopoNumber, lExtendedNumber, -1, null) != null) throw new InvalidOperationException("Rack " + lTopoNumber + "." + lExtendedNumber + " already exists.");

            Rack rack = new Rack(lTopoNumber, lExtendedNumber, bsPartNumber, bsVersion);
            _racks.Add(rack);
            return rack;
        }

        /// <summary>
        /// Replaces the rack at this place by another part number; its modules stay. Empty old part number and
        /// version match whatever rack is there.
        /// </summary>
        public Rack ReplaceChild(int lTopoNumber, int lExtendedNumber, string bsOldPartNumber, string bsOldVersion, string bsPartNumber, string bsVersion)
        {
            Rack rack = Item(lTopoNumber, lExtendedNumber, -1, null);
            if (rack == null) throw new InvalidOperationException("No rack " + lTopoNumber + "." + lExtendedNumber + ".");
            if (!string.IsNullOrEmpty(bsOldPartNumber) && rack.PartNumber != bsOldPartNumber) throw new InvalidOperationException("Rack " + lTopoNumber + " is no " + bsOldPartNumber + ".");
            if (!string.IsNullOrEmpty(bsOldVersion) && rack.Version != bsOldVersion) throw new InvalidOperationException("Rack " + lTopoNumber + " is not in version " + bsOldVersion + ".");

            rack.PartNumber = bsPartNumber;
            rack.Version = bsVersion;
            return rack;
        }

        public IEnumerator<Rack> GetEnumerator()
        {
            return _racks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Rack : IRack
    {
        internal Rack(int topoNumber, int extendedNumber, string partNumber, string version)
        {
            TopoNumber = topoNumber;
            ExtendedNumber = extendedNumber;
            PartNumber = partNumber;
            Version = version;
            Modules = new Modules();
        }

        public int TopoNumber { get; private set; }

        public int ExtendedNumber { get; private set; }

        public string PartNumber { get; internal set; }

        public string Version { get; internal set; }

        public Modules Modules { get; private set; }
    }

    public class Modules : IEnumerable<Module>
    {
        private readonly List<Module> _modules = new List<Module>();

        /// <summary>The module in this position, or null when the position is free.</summary>
        public Module Item(int lTopoNumber, int lExtendedNumber, int Id, object IndexNameKey)
        {
            return _modules.FirstOrDefault(module => module.TopoNumber == lTopoNumber);
        }

        public Module AddChild(int lTopoNumber, int lExtendedNumber, string bsPartNumber, string bsVersion)
        {
            if (Item(lTopoNumber, lExtendedNumber, -1, null) != null) throw new InvalidOperationException("Position " + lTopoNumber + " is not free.");

            Module module = new Module(lTopoNumber, bsPartNumber, bsVersion);
            _modules.Add(module);
            return module;
        }

        public void DeleteChild(int lTopoNumber, int lExtendedNumber)
        {
            Module module = Item(lTopoNumber, lExtendedNumber, -1, null);
            if (module == null) throw new InvalidOperationException("No module in position " + lTopoNumber + ".");

            _modules.Remove(module);
        }

        public IEnumerator<Module> GetEnumerator()
        {
            return _modules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Module
    {
        internal Module(int topoNumber, string partNumber, string version)
        {
            TopoNumber = topoNumber;
            PartNumber = partNumber;
            Version = version;
        }

        public int TopoNumber { get; private set; }

        public string PartNumber { get; private set; }

        public string Version { get; private set; }
    }
}
