/*
 * Turns a parsed query result and everything nested in it into view-model objects for the user
 * interface. All public entry points are overloads of CreateViewModel, chosen by argument type.
 * The QueryResult overload copies the scalar fields, then calls the other overloads for pods,
 * assumptions, banners, generalizations, next steps, examples and query information, and those
 * call further overloads for sub pods, images, states and extras. Most collection overloads return
 * null for null or empty input and build ObservableCollections otherwise. Several of them fill
 * objects through two reflection-based property copiers at the end, and image scale comes from the
 * shared QueryBuilder.Instance.ScaleFactor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyvaLor.Components;
using CyvaLor.Components.Assumptions;
using CyvaLor.Components.Extras;
using CyvaLor.Components.Pods;
using CyvaLor.Components.Pods.Banners;
using CyvaLor.Components.Pods.Info;
using CyvaLor.Components.Pods.States;
using CyvaLor.Components.Warnings;
using CyvaLor.WebCore;

namespace CyvaLor.ViewModels
{
    public static class ViewModelFactory
    {
        /// <summary>
        /// Builds the root view model. A null result gives a null view model, and every nested part
        /// is produced by the overload that matches its type.
        /// </summary>
        public static QueryResultViewModel CreateViewModel(QueryResult result)
        {
            if (result == null) { return null; }

            var vm = new QueryResultViewModel();

            // Cleared on every built model, so a model coming from this factory never reports the
            // initial state.
            vm.InInitialState = false;
            vm.Input = result.Input;
            vm.Success = result.Success;
            vm.Error = result.Error;
            vm.NumPods = result.NumPods;
            vm.DataTypes = result.DataTypes;
            vm.ID = result.ID;
            // RecalculateURL is copied only when the result has no future topic. Otherwise it
            // keeps the view model's default.
            if (result.FutureTopic == null)
            {
                vm.RecalculateURL = result.RecalculateURL;
            }
            vm.Version = result.Version;
            vm.QueryTime = result.QueryTime;
            vm.Timing = result.Timing;
            vm.ParseTiming = result.ParseTiming;
            vm.ParseTimedout = result.ParseTimedout;
            vm.ScannersTimedout = result.ScannersTimedout;
            vm.TimedOutPods = result.TimedOutPods;
            vm.ErrorCode = result.ErrorCode;
            vm.ErrorMessage = result.ErrorMessage;

            // Pods is always a non-null collection, empty when the result has no pods, so views
            // can enumerate it without a null check. Pod order is kept.
            vm.Pods = new System.Collections.ObjectModel.ObservableCollection<PodViewModel>();
            if (result.Pods != null)
            {
                foreach (var p in result.Pods)
                {
                    vm.Pods.Add(CreateViewModel(p));
                }
            }

            // The assumption, banner and generalization overloads return null for missing or empty
            // input, so these three properties can be null.
            vm.Assumptions = CreateViewModel(result.Assumptions);

            vm.Banners = CreateViewModel(result.Banners);

            vm.Generalizations = CreateViewModel(result.Generalizations);

            {
                // NextSteps is always assigned, even when the related queries, sidebar links and
                // sources all come back null. QueryTime is copied here as well as onto the root.
                var ns = new NextStepsViewModel();
                ns.RelatedURL = result.RelatedURL;
                ns.RelatedQueries = CreateViewModel(result.RelatedQueries);
                ns.SidebarLinks = CreateViewModel(result.SidebarLinks);
                ns.Sources = CreateViewModel(result.Sources);
                ns.QueryTime = result.QueryTime;
                vm.NextSteps = ns;
            }

            vm.ExamplePage = CreateViewModel(result.ExamplePage);

            vm.RelatedExamples = CreateViewModel(result.RelatedExamples);


            {
                // Assembled fully, but attached to the root only if it has content (see the check
                // below), so views can test QueryInformation for null.
                var qi = new QueryInformationViewModel();

                {
                    // The language message, when present, goes first, ahead of the ordinary
                    // warnings, in one combined collection.
                    var warnings = new List<Warning>();
                    if (result.LanguageMessage != null)
                    { warnings.Add(result.LanguageMessage); }
                    warnings.AddRange(result.Warnings);
                    qi.Warnings = new System.Collections.ObjectModel.ObservableCollection<Warning>(warnings);    
                }

                if (result.Tips != null)
                {
                    qi.Tips = new System.Collections.ObjectModel.ObservableCollection<Tip>(result.Tips);
                }
                if (result.DidYouMeans != null)
                {
                    qi.DidYouMeans = new System.Collections.ObjectModel.ObservableCollection<DidYouMean>(result.DidYouMeans);
                }

                qi.FutureTopic = CreateViewModel(result.FutureTopic);

                // Example: no warnings, no tips, no suggestions and no future topic leave
                // vm.QueryInformation unset. One tip alone is enough to attach it.
                if (qi.Warnings.Count > 0 || qi.Tips.Count > 0 || qi.DidYouMeans.Count > 0 || qi.FutureTopic != null)
                {
                    vm.QueryInformation = qi;
                }
            }

            return vm;
        }

        /// <summary>
        /// Sorts assumptions into up to four section view models. It converts each one with the
        /// single-assumption overload and files it by its source type. The output order is fixed at
        /// clash, subcategory, description, formula, whatever the input order. Null or empty input
        /// returns null, and sections with no entries are left out.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<CyvaLor.ViewModels.Assumptions.AssumptionViewModelBase> CreateViewModel(IEnumerable<Assumption> assumptions)
        {
            if (assumptions == null || assumptions.Count() == 0)
            {
                return null;
            }
            var list = new System.Collections.ObjectModel.ObservableCollection<CyvaLor.ViewModels.Assumptions.AssumptionViewModelBase>();
            // All four sections and their inner collections are created up front, so the loop can
            // add to any of them without null checks.
            var clashSection = new ViewModels.Assumptions.ClashAssumptionViewModel();
            var formulaSection = new ViewModels.Assumptions.FormulaAssumptionViewModel();
            var descriptionSection = new ViewModels.Assumptions.DescriptionAssumptionViewModel();
            var subCategorySection = new ViewModels.Assumptions.SubCategoryAssumptionViewModel();
            clashSection.Assumptions = new System.Collections.ObjectModel.ObservableCollection<ViewModels.Assumptions.AssumptionViewModelBase>();
            formulaSection.Assumptions = new System.Collections.ObjectModel.ObservableCollection<ViewModels.Assumptions.AssumptionViewModelBase>();
            descriptionSection.Assumptions = new System.Collections.ObjectModel.ObservableCollection<ViewModels.Assumptions.AssumptionViewModelBase>();
            subCategorySection.Assumptions = new System.Collections.ObjectModel.ObservableCollection<ViewModels.Assumptions.AssumptionViewModelBase>();

            foreach (var a in assumptions)
            {
                // Each assumption is converted before it is classified. Kinds that match none of
                // the branches below are converted and then dropped.
                var vma = CreateViewModel(a);
                // Five formula kinds share the formula section. They are tested before the other
                // kinds, so an instance that matches one of them never reaches a later branch.
                if (a is FormulaSelectAssumption || a is FormulaSolveAssumption || a is FormulaVariableAssumption || a is FormulaVariableIncludeAssumption || a is FormulaVariableOptionAssumption)
                {
                    formulaSection.Assumptions.Add(vma);
                }
                else if (a is ClashAssumption)
                {
                    clashSection.Assumptions.Add(vma);
                }
                else if (a is DescriptionAssumption)
                {
                    descriptionSection.Assumptions.Add(vma);
                }
                else if (a is SubCategoryAssumption)
                {
                    subCategorySection.Assumptions.Add(vma);   
                }
                else if (a is DiagramAssumption)
                {
                    // A diagram does not count as a formula entry; it only sets the section's
                    // Diagram. If several diagrams arrive, the last one wins. A diagram with no
                    // formula entries is not shown, because the formula section is added only when
                    // its Assumptions count is above zero.
                    formulaSection.Diagram = vma as ViewModels.Assumptions.FormulaDiagramViewModel;
                }
            }

            // Example: input [FormulaSelect, Clash, Description] gives [clash section, description
            // section, formula section].
            if (clashSection.Assumptions.Count > 0)
            {
                list.Add(clashSection);
            }
            if (subCategorySection.Assumptions.Count > 0)
            {
                list.Add(subCategorySection);
            }
            if (descriptionSection.Assumptions.Count > 0)
            {
                list.Add(descriptionSection);
            }
            if (formulaSection.Assumptions.Count > 0)
            {
                list.Add(formulaSection);
            }
            
            return list;
        }

        /// <summary>
        /// Maps one assumption to its concrete view model by testing types in order, and the first
        /// matching branch wins. That order matters wherever one assumption type derives from
        /// another. Null input, or a kind no branch handles, returns null, because `is` is false
        /// for null.
        /// </summary>
        public static ViewModels.Assumptions.AssumptionViewModelBase CreateViewModel(Assumption a)
        {
            ViewModels.Assumptions.AssumptionViewModelBase vma = null;

            if (a is FormulaVariableAssumption)
            {
                var fva = a as FormulaVariableAssumption;
                // Example: three values give a selector listing all three. A single value gives a
                // text box filled from the selected value's Input.
                if (fva.Values.Count > 1)
                {
                    // Selector stuff
                    vma = new ViewModels.Assumptions.FormulaVariableInputSelectViewModel()
                    {
                        PreTemplate = fva.Description,
                        Values = new System.Collections.ObjectModel.ObservableCollection<AssumptionValue>(fva.Values)
                    };
                }
                else
                {
                    // text box
                    var input = new ViewModels.Assumptions.FormulaVariableInputViewModel()
                    {
                        Description = fva.Description,
                        Input = a.SelectedValue.Input
                    };
                    // Records InputValue as it stands right after Input is set in the initializer,
                    // and stores it as the default value.
                    input.DefaultValue = input.InputValue;
                    vma = input;
                }
            }
            else if (a is FormulaVariableIncludeAssumption)
            {
                vma = new ViewModels.Assumptions.FormulaVariableIncludeViewModel()
                {
                    Values = new System.Collections.ObjectModel.ObservableCollection<AssumptionValue>(a.Values),
                    PreTemplate = ((FormulaVariableIncludeAssumption)a).PreTemplate,
                    PostTemplate = ((FormulaVariableIncludeAssumption)a).PostTemplate
                };
            }
            else if (a is FormulaSelectAssumption)
            {
                vma = new CyvaLor.ViewModels.Assumptions.FormulaSelectViewModel()
                {
                    Values = new System.Collections.ObjectModel.ObservableCollection<AssumptionValue>(a.Values),
                    PreTemplate = ((FormulaSelectAssumption)a).PreTemplate,
                    PostTemplate = ((FormulaSelectAssumption)a).PostTemplate
                };
            }
            else if (a is FormulaVariableOptionAssumption)
            {
                vma = new CyvaLor.ViewModels.Assumptions.FormulaOptionViewModel()
                {
                    Values = new System.Collections.ObjectModel.ObservableCollection<AssumptionValue>(a.Values),
                    PreTemplate = ((FormulaVariableOptionAssumption)a).PreTemplate,
                    PostTemplate = ((FormulaVariableOptionAssumption)a).PostTemplate
                };
            }
            else if (a is FormulaSolveAssumption)
            {
                vma = new CyvaLor.ViewModels.Assumptions.FormulaSolveViewModel()
                {
                    Values = new System.Collections.ObjectModel.ObservableCollection<AssumptionValue>(a.Values),
                    PreTemplate = ((FormulaSolveAssumption)a).PreTemplate,
                    PostTemplate = ((FormulaSolveAssumption)a).PostTemplate
                };
            }
            else if (a is DiagramAssumption)
            {
                // Diagram images get a fixed scale of 1 and fixed alternate text, not the shared
                // scale factor that the Image overload applies.
                vma = new ViewModels.Assumptions.FormulaDiagramViewModel()
                {
                    Image = new ImageViewModel()
                    {
                        Source = ((DiagramAssumption)a).Image,
                        Width = ((DiagramAssumption)a).Width,
                        Height = ((DiagramAssumption)a).Height,
                        Scale = 1,
                        Alternate = "Diagram"
                    }
                };
            }
            else if (a is TemplatedAssumption)
            {
                vma = new CyvaLor.ViewModels.Assumptions.TemplatedAssumptionViewModel()
                {
                    Values = new System.Collections.ObjectModel.ObservableCollection<AssumptionValue>(a.Values),
                    PreTemplate = ((TemplatedAssumption)a).PreTemplate,
                    PostTemplate = ((TemplatedAssumption)a).PostTemplate
                };
            }

            return vma;
        }

        /// <summary>
        /// Weather banners get their own view model. Ad and Belretro banners share the site banner
        /// fields. Any other SiteBanner subtype leaves sb and s null and throws on the field copy
        /// below, and banner kinds outside both branches are skipped.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<BannerViewModel> CreateViewModel(IEnumerable<Banner> banners)
        {
            if (banners == null || banners.Count() == 0)
            {
                return null;
            }
            var list = new System.Collections.ObjectModel.ObservableCollection<BannerViewModel>();
            foreach (var b in banners)
            {
                // Tracks the model created by either branch, so Type is copied in one place after
                // it. It stays null for banner kinds that neither branch handles, and those kinds
                // add nothing to the list.
                BannerViewModel tmp = null;
                if (b is WeatherBanner)
                {
                    var w = b as WeatherBanner;
                    // The WeatherBanner overload already copies Type. The assignment after the
                    // branches writes the same value again.
                    var wvm = CreateViewModel(w);
                    tmp = wvm;
                    list.Add(wvm);
                }
                else if (b is SiteBanner)
                {
                    SiteBanner sb = null;
                    SiteBannerViewModel s = null;
                    if (b is AdBanner)
                    {
                        sb = b as AdBanner;
                        s = new AdBannerViewModel();
                    }
                    else if (b is BelretroBanner)
                    {
                        sb = b as BelretroBanner;
                        s = new BelretroBannerViewModel();
                    }
                    // The four site banner fields are shared by both site banner kinds, so they
                    // are copied once through the base types.
                    s.Text = sb.Text;
                    s.Site = sb.Site;
                    s.Thumbnail = sb.Thumbnail;
                    s.Url = sb.Url;
                    tmp = s;
                    list.Add(s);
                }
                if (tmp != null)
                    tmp.Type = b.Type;
            }

            return list;
        }

        /// <summary>
        /// Builds a weather banner model. Its image and states go through their own overloads, so
        /// States is null when the banner has no states.
        /// </summary>
        public static WeatherBannerViewModel CreateViewModel(WeatherBanner wb)
        {
            if (wb == null)
            {
                return null;
            }
            return new WeatherBannerViewModel()
            {
                Title = wb.Title,
                ID = wb.ID,
                Image = CreateViewModel(wb.Image),
                States = CreateViewModel(wb.States),
                Type = wb.Type
            };
        }


        /// <summary>
        /// Wraps warnings in a WarningsViewModel, copying the sequence into an observable
        /// collection. Empty or null input gives null.
        /// </summary>
        public static WarningsViewModel CreateViewModel(IEnumerable<Warning> warnings)
        {
            if (warnings == null || warnings.Count() == 0)
            {
                return null;
            }

            return new WarningsViewModel()
            {
                Warnings = new System.Collections.ObjectModel.ObservableCollection<Warning>(warnings)
            };
        }

        /// <summary>
        /// Converts one pod. Sub pods are converted in their original order. States is null when
        /// there are none. Extras is always a collection and may be empty. Sounds is null unless at
        /// least one sound exists.
        /// </summary>
        public static PodViewModel CreateViewModel(Pod p)
        {
            if (p == null)
            {
                return null;
            }

            PodViewModel pvm = new PodViewModel();
            pvm.SubPods = new System.Collections.ObjectModel.ObservableCollection<SubPodViewModel>();
            foreach (SubPod sp in p.SubPods)
            {
                pvm.SubPods.Add(CreateViewModel(sp));
            }
            pvm.Title = p.Title;
            pvm.Scanner = p.Scanner;
            pvm.ID = p.ID;
            pvm.Index = p.Index;
            pvm.Position = p.Position;
            pvm.Error = p.Error;
            pvm.AsyncUrl = p.AsyncUrl;
            pvm.NumSubPods = p.NumSubPods;
            pvm.States = CreateViewModel(p.States);
            // Definitions, notes and infos are merged by the three-argument overload into one
            // ordered list of extras sections.
            pvm.Extras = CreateViewModel(p.Definitions, p.Notes, p.Infos);
            if (p.Sounds != null && p.Sounds.Count > 0)
            {
                pvm.Sounds = new System.Collections.ObjectModel.ObservableCollection<Sound>(p.Sounds);
            }
            else
            {
                pvm.Sounds = null;
            }

            return pvm;
        }

        /// <summary>
        /// Converts one sub pod. Images wraps the list from the image overload, which holds one
        /// entry per source image, and ImageMap is null when the sub pod has none.
        /// </summary>
        public static SubPodViewModel CreateViewModel(SubPod sp)
        {
            if (sp == null)
            {
                return null;
            }

            return new SubPodViewModel()
            {
                PodID = sp.PodID,
                Title = sp.Title,
                Plaintext = sp.Plaintext,
                MathematicaInput = sp.MathematicaInput,
                MathematicaOutput = sp.MathematicaOutput,
                MathML = sp.MathML,
                Cell = sp.Cell,
                States = CreateViewModel(sp.States),
                Images = new System.Collections.ObjectModel.ObservableCollection<ImageViewModel>(CreateViewModel(sp.Images)),
                ImageMap = CreateViewModel(sp.ImageMap)
            };
        }

        /// <summary>
        /// Keeps input order and yields one entry per source image, so a null image becomes a null
        /// entry. Only a null sequence gives null.
        /// </summary>
        public static IEnumerable<ImageViewModel> CreateViewModel(IEnumerable<Components.Pods.Image> images)
        {
            if (images == null)
            {
                return null;
            }
            List<ImageViewModel> temp = new List<ImageViewModel>();
            foreach (var i in images)
            {
                temp.Add(CreateViewModel(i));
            }
            return temp;
        }

        /// <summary>
        /// Copies the image's properties by reflection, then replaces Scale with the global scale
        /// factor. Example: ScaleFactor 1.5 gives Scale 1.5, and a null ScaleFactor gives 1.
        /// </summary>
        public static ImageViewModel CreateViewModel(Components.Pods.Image image)
        {
            if (image == null)
            {
                return null;
            }
            ImageViewModel imgVM = new ImageViewModel();
            CopyPropertiesUsingReflection(image, imgVM);
            imgVM.Scale = QueryBuilder.Instance.ScaleFactor ?? 1;
            return imgVM;
        }

        /// <summary>
        /// Like the other wrappers, returns null for an empty sequence, so a pod or sub pod without
        /// states gets a null States.
        /// </summary>
        public static StatesViewModel CreateViewModel(IEnumerable<State> states)
        {
            if (states == null || states.Count() == 0)
            {
                return null;
            }

            return new StatesViewModel()
            {
                States = new System.Collections.ObjectModel.ObservableCollection<State>(states)
            };
        }

        public static RelatedQueriesViewModel CreateViewModel(IEnumerable<RelatedQuery> queries)
        {
            if (queries == null || queries.Count() == 0)
            {
                return null;
            }
            return new RelatedQueriesViewModel()
            {
                RelatedQueries = new System.Collections.ObjectModel.ObservableCollection<RelatedQuery>(queries)
            };
        }

        /// <summary>
        /// Generalizations are copied field by field (topic, description, url, id, server) in input
        /// order. Empty input gives null.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<GeneralizationViewModel> CreateViewModel(IEnumerable<Generalization> gens)
        {
            if (gens == null || gens.Count() == 0)
            {
                return null;
            }
            var gvms = new System.Collections.ObjectModel.ObservableCollection<GeneralizationViewModel>();
            foreach (var g in gens)
            {
                var vm = new GeneralizationViewModel();
                vm.Topic = g.Topic;
                vm.Description = g.Description;
                vm.Url = g.Url;
                vm.Id = g.Id;
                vm.Server = g.Server;
                gvms.Add(vm);
            }
            return gvms;
        }

        public static System.Collections.ObjectModel.ObservableCollection<SidebarLinkViewModel> CreateViewModel(IEnumerable<SidebarLink> links)
        {
            if (links == null || links.Count() == 0)
            {
                return null;
            }
            var slvms = new System.Collections.ObjectModel.ObservableCollection<SidebarLinkViewModel>();
            foreach (var l in links)
            {
                var vm = new SidebarLinkViewModel();
                // The source name is appended in parentheses. Example: Text "Overview" and Source
                // "Reference" give "Overview (Reference)". A null Text gives " (Reference)",
                // because string concatenation treats null as empty.
                vm.Text = l.Text + " (" + l.Source + ")";
                vm.Url = l.Url;
                slvms.Add(vm);
            }
            return slvms;
        }

        /// <summary>
        /// Sources, related examples and future topics are filled by the reflection copier, which
        /// matches properties by name and type.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<SourceViewModel> CreateViewModel(IEnumerable<Source> sources)
        {
            if (sources == null || sources.Count() == 0)
            {
                return null;
            }
            var srvms = new System.Collections.ObjectModel.ObservableCollection<SourceViewModel>();
            foreach (var s in sources)
            {
                var vm = new SourceViewModel();
                CopyPropertiesUsingReflection(s, vm);
                srvms.Add(vm);
            }
            return srvms;
        }

        public static System.Collections.ObjectModel.ObservableCollection<RelatedExampleViewModel> CreateViewModel(IEnumerable<RelatedExample> examples)
        {
            if (examples == null || examples.Count() == 0)
            {
                return null;
            }
            var revms = new System.Collections.ObjectModel.ObservableCollection<RelatedExampleViewModel>();
            foreach (var re in examples)
            {
                var vm = new RelatedExampleViewModel();
                CopyPropertiesUsingReflection(re, vm);
                revms.Add(vm);
            }
            return revms;
        }

        public static FutureTopicViewModel CreateViewModel(FutureTopic ft)
        {
            if (ft == null)
            {
                return null;
            }
            var ftvm = new FutureTopicViewModel();
            CopyPropertiesUsingReflection(ft, ftvm);
            return ftvm;
        }

        /// <summary>
        /// Nothing is copied from the example page itself. The new view model loads its content
        /// from the page's category alone.
        /// </summary>
        public static Examples.ExamplePageViewModel CreateViewModel(ExamplePage ep)
        {
            if (ep == null)
            {
                return null;
            }
            var epvm = new CyvaLor.ViewModels.Examples.ExamplePageViewModel();
            epvm.LoadPage(ep.Category);
            return epvm;
        }

        /// <summary>
        /// Merges definitions and notes into one section. Either argument may be null, and `??
        /// Enumerable.Empty` turns null into an empty sequence. The method appends to the
        /// Definitions and Notes collections the new view model already holds.
        /// </summary>
        private static NotesAndDefinitionsViewModel CreateViewModel(IEnumerable<Definition> definitions, IEnumerable<Note> notes)
        {
            
            if (definitions == null && notes == null)
            {
                return null;
            }
            // Example: an empty definitions list with null notes returns null, so the extras list
            // leaves this section out.
            if ((definitions == null || definitions.Count() == 0) && (notes == null || notes.Count() == 0))
            {
                return null;
            }

            NotesAndDefinitionsViewModel ndvm = new NotesAndDefinitionsViewModel();
            
            foreach (var d in definitions ?? Enumerable.Empty<Definition>())
            {
                var vm = new DefinitionViewModel();
                CopyPropertiesUsingReflection(d, vm);
                ndvm.Definitions.Add(vm);
            }
            
            foreach (var n in notes ?? Enumerable.Empty<Note>())
            {
                var vm = new NoteViewModel();
                CopyPropertiesUsingReflection(n, vm);
                ndvm.Notes.Add(vm);
            }

            return ndvm;
        }

        /// <summary>
        /// Builds a pod's extras sections in a fixed order: units, notes and definitions, info
        /// links, satellite. Each section appears only if something created it, and an empty
        /// collection is returned when none did. Info kinds other than units and links are ignored.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<ExtrasViewModel> CreateViewModel(IEnumerable<Definition> definitions, IEnumerable<Note> notes, IEnumerable<CyvaLor.Components.Pods.Info.InfoBase> infos)
        {
            InfosViewModel IVM = null;
            UnitsViewModel UVM = null;
            SatelliteViewModel SVM = null;

            var NV = CreateViewModel(definitions, notes);
            if (infos != null)
            {
                foreach (InfoBase info in infos)
                {
                    if (info is UnitsInfo)
                    {
                        CyvaLor.Components.Pods.Info.UnitsInfo units = info as UnitsInfo;
                        // Every UnitsInfo feeds one shared UnitsViewModel. Units from all of them
                        // are appended, while Image and Text end up taken from the last one.
                        if (UVM == null)
                        {
                            UVM = new UnitsViewModel();
                        }
                        UVM.Image = CreateViewModel(units.Image);
                        UVM.Text = units.Text;
                        foreach (var u in units.Units)
                        {
                            UVM.Units.Add(u);
                        }
                    }
                    else if (info is LinksInfo)
                    {
                        var links = CreateViewModel(info as LinksInfo);
                        Uri mapUri = null;
                        foreach (var l in links.Links)
                        {
                            // Each link URL is parsed as an absolute URI. The Uri constructor
                            // throws on null or relative strings, which ends the whole extras
                            // build.
                            Uri tempUri = new Uri(l.Url);
                            // Uri.Scheme is lower-case, so this exact comparison matches the
                            // scheme written in any case. When several links in one info match,
                            // the last one is used.
                            if (tempUri != null && tempUri.Scheme == "bingmaps")
                            {
                                mapUri = tempUri;
                            }
                        }
                       
                        // A links info with a map link becomes the satellite section and is not
                        // added to the info links, so it does not appear twice.
                        if (mapUri != null)
                        {
                            if (SVM == null)
                            {
                                SVM = new SatelliteViewModel();
                            }
                            // Across several matching infos the satellite link is overwritten, so
                            // the last one wins.
                            SVM.Link = mapUri.AbsoluteUri;
                        }
                        else
                        {
                            if (IVM == null)
                            {
                                IVM = new InfosViewModel();
                            }
                            IVM.Links.Add(links);
                        }
                    }
                }
            }

            // Added in a fixed order, so views can rely on units coming before notes, info links
            // and the satellite section.
            System.Collections.ObjectModel.ObservableCollection<ExtrasViewModel> coll = new System.Collections.ObjectModel.ObservableCollection<ExtrasViewModel>();
            if (UVM != null)
                coll.Add(UVM);
            if (NV != null)
                coll.Add(NV);
            if (IVM != null)
                coll.Add(IVM);
            if (SVM != null)
                coll.Add(SVM);
            return coll;
        }
        
        /// <summary>
        /// Copies the links info's text and links, and converts its image through the image
        /// overload, which applies the shared scale.
        /// </summary>
        public static LinksInfoViewModel CreateViewModel(LinksInfo li)
        {
            if (li == null)
            {
                return null;
            }
            return new LinksInfoViewModel()
            {
                Text = li.Text,
                Links = new System.Collections.ObjectModel.ObservableCollection<Link>(li.Links),
                Image = CreateViewModel(li.Image)
            };
        }

        /// <summary>
        /// The rect list below drops unusable rects, so the map may end up with no rects.
        /// </summary>
        public static ImageMapViewModel CreateViewModel(ImageMap imageMap)
        {
            if (imageMap == null)
            { return null; }

            return new ImageMapViewModel()
            {
                Rects = new System.Collections.ObjectModel.ObservableCollection<ImageMapRectViewModel>(CreateViewModel(imageMap.Rects))
            };
        }

        public static List<ImageMapRectViewModel> CreateViewModel(IEnumerable<ImageMapRect> rects)
        {
            if (rects == null)
            { return null; }
            var ret = new List<ImageMapRectViewModel>();
            foreach (var r in rects)
            {
                var vm = CreateViewModel(r);
                // The single-rect overload returns null for rects with neither query nor title,
                // and those rects are left out here.
                if (vm != null)
                {
                    ret.Add(vm);
                }
            }
            return ret;
        }

        /// <summary>
        /// A rect needs a query or a title. A missing query is filled with the encoded title, and
        /// this assignment changes the source rect itself. After the copy, the view model's Query
        /// is decoded, so the view model holds the decoded form.
        /// </summary>
        public static ImageMapRectViewModel CreateViewModel(ImageMapRect rect)
        {
            if (rect == null || (rect.Query == null && rect.Title == null))
            { return null; }

            if (rect.Query == null)
            {
                rect.Query = CyvaLor.WebCore.WebUtility.EncodeString(rect.Title);
            }

            var vm = new ImageMapRectViewModel();
            CopyPropertiesUsingReflection(rect, vm);
            vm.Query = CyvaLor.WebCore.WebUtility.DecodeString(vm.Query);
            return vm;
        }


        /// <summary>
        /// Marks properties for the generic copier to skip. The object-based copier does not check
        /// this attribute.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class IgnoreCopyAttribute : Attribute
        {
        }

        /// <summary>
        /// Copies every runtime property of T, including non-public ones returned by
        /// GetRuntimeProperties. It skips properties marked IgnoreCopy and properties without a
        /// setter. A write happens only when the source value is null or is not Equal to the
        /// destination's current value.
        /// </summary>
        public static void CopyPropertiesUsingReflection<T>(T src, T dest)
        {
            Type t = typeof(T);
            var properties = t.GetRuntimeProperties();
            foreach (var p in properties)
            {
                // The source value is read before the ignore check, so every property getter on
                // src runs, even for skipped properties.
                var value = p.GetValue(src);
                var ignore = p.GetCustomAttribute(typeof(IgnoreCopyAttribute)) as IgnoreCopyAttribute;
                if (ignore == null)
                {
                    if (p.CanWrite)
                    {
                        // Example: both Titles "A" means no write. A source Title of null always
                        // writes, which clears the destination value.
                        if (value == null || !value.Equals(p.GetValue(dest)))
                            p.SetValue(dest, p.GetValue(src));
                    }
                }
            }
        }

        /// <summary>
        /// Copies between unrelated types. Each source property is paired with the first
        /// destination property that has the same name and exactly the same property type. The
        /// matched destination property is removed, so it is written at most once even if the
        /// source type reports two properties with that name. Properties that do not match are left
        /// alone.
        /// </summary>
        public static void CopyPropertiesUsingReflection(object src, object dest)
        {
            var srcType = src.GetType();
            var destType = dest.GetType();
            var props = srcType.GetRuntimeProperties();
            var dprops = new List<PropertyInfo>(destType.GetRuntimeProperties());
            foreach (var p in props)
            {
                // i holds the index of the matched destination property, so it can be removed
                // after the inner loop ends. Removing it inside the foreach would invalidate the
                // enumerator.
                var i = -1;
                var matched = false;
                foreach (var dp in dprops)
                {
                    i++;
                    if (dp.Name == p.Name && dp.PropertyType == p.PropertyType)
                    {
                        dp.SetValue(dest, p.GetValue(src));
                        matched = true;
                        break;
                    }
                }
                if (matched)
                {
                    dprops.RemoveAt(i);
                }
            }
        }
    }
}
