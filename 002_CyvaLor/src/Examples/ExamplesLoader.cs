using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CyvaLor.Core;
using CyvaLor.Deserialization;
using CyvaLor.ViewModels.Examples;
using Windows.Storage;

namespace CyvaLor.Examples
{
    /// <summary>
    /// Holds the example pages: the ones the app ships (ms-appx:///Assets/Examples/NAME.xml,
    /// reached from the root page "Examples" through its section links) or the ones saved by Save.
    /// </summary>
    public class ExamplesLoader
    {
        public const string RootPageName = "Examples";
        private const string PackageFolder = "ms-appx:///Assets/Examples/";

        private static ExamplesLoader _instance;
        public static ExamplesLoader Instance
        {
            get { return _instance ?? (_instance = new ExamplesLoader()); }
        }

        private readonly Dictionary<string, ExamplePage> _pages = new Dictionary<string, ExamplePage>();

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Every example input of the loaded pages, for the random query.
        /// </summary>
        public IList<string> InputsCollection { get; private set; }

        private ExamplesLoader()
        {
            InputsCollection = new List<string>();
        }

        /// <summary>
        /// Reads the pages saved under fileName, or else every page the app ships.
        /// </summary>
        public async Task Load(string fileName)
        {
            List<ExamplePage> saved = await SerializeReaderWriter.Read<List<ExamplePage>>(fileName, false);
            if (saved != null && saved.Count > 0)
            {
                foreach (ExamplePage page in saved)
                    _pages[page.FileName] = page;
            }
            else
            {
                await LoadPackagePages(RootPageName, new HashSet<string>());
            }

            InputsCollection = _pages.Values.SelectMany(p => p.Examples).OfType<Input>().Select(i => i.Text).ToList();
            IsLoaded = true;
        }

        private async Task LoadPackagePages(string name, HashSet<string> visited)
        {
            if (!visited.Add(name))
                return;
            ExamplePage page;
            if (!_pages.TryGetValue(name, out page))
                page = await ReadPackagePage(name);
            if (page == null)
                return;
            foreach (DeserializedSection section in page.Examples.OfType<DeserializedSection>().ToList())
            {
                if (section.Link != null)
                    await LoadPackagePages(section.Link.Link, visited);
            }
        }

        /// <summary>
        /// Null when the app has no page of that name.
        /// </summary>
        private async Task<ExamplePage> ReadPackagePage(string name)
        {
            try
            {
                StorageFile file = await StorageFile.GetFileFromApplicationUriAsync(new Uri(PackageFolder + name + ".xml"));
                ExamplePage page;
                using (Stream stream = await file.OpenStreamForReadAsync())
                {
                    page = (ExamplePage)new XmlSerializer(typeof(ExamplePage)).Deserialize(stream);
                }
                page.FileName = name;
                _pages[name] = page;
                return page;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<ExamplePageViewModel> getExamplePage(string name)
        {
            ExamplePage page;
            if (!_pages.TryGetValue(name, out page))
                page = await ReadPackagePage(name);
            if (page == null)
                return null;

            // The adapter regroups the node list it is given, so it gets a copy of the list.
            var adapter = new DeserializedExampleAdapter();
            if (name == RootPageName)
                adapter.SetRootPage(PackageFolder + "Images");
            return ExampleViewModelAdapter.Adapt(adapter.Process(new ExamplePage()
            {
                FileName = page.FileName,
                Category = page.Category,
                BreadcrumbTrail = page.BreadcrumbTrail ?? new List<string>(),
                Examples = new List<ExampleNode>(page.Examples)
            }));
        }

        public Task Save(string fileName)
        {
            return SerializeReaderWriter.Write(_pages.Values.ToList(), fileName);
        }
    }
}
