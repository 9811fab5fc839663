/*
 * Turns the example model into view models. Each node is dispatched by its runtime type to a
 * matching Adapt overload, which copies its text fields and recursively adapts its children. Nodes
 * of unhandled types are dropped. For a page, the flat list of adapted nodes is then regrouped so
 * that each section-like view model owns the plain nodes that follow it.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using CyvaLor.Common;
using CyvaLor.Examples;

namespace CyvaLor.ViewModels.Examples
{
	public static class ExampleViewModelAdapter
	{
		public static ExamplePageViewModel Adapt(ExamplePage page)
		{
			ExamplePageViewModel epvm = new ExamplePageViewModel();
			epvm.Category = page.Category;
			epvm.BreadcrumbTrail = new ObservableCollection<string>(page.BreadcrumbTrail);
			TextExampleViewModel te;
			foreach (ExampleNode node in page.Examples)
			{
				te = Adapt(node);
				if (te != null)
					epvm.Nodes.Add(te);
			}

			// examples that follow a section are moved into that section;
			// examples before any section stay at the top level
			SectionViewModel currentSection = null;
			ObservableCollection<TextExampleViewModel> nodes = new ObservableCollection<TextExampleViewModel>();
			// SectionLinkViewModel and RootSectionLinkViewModel derive from SectionViewModel, so
			// they also open a new group here. For [Caption, Section A, Input, SectionLink B,
			// Caption] the result is [Caption, A, B], with Input appended to A's own nodes and the
			// last Caption appended to B's.
			foreach (TextExampleViewModel vm in epvm.Nodes)
			{
				if (vm is SectionViewModel)
				{
					// A group is added to the output only when the next group starts, which keeps
					// sections in their original order.
					if (currentSection != null)
						nodes.Add(currentSection);

					currentSection = vm as SectionViewModel;
				}
				else
				{
					if (null != currentSection)
						currentSection.Nodes.Add(vm);
					else
						nodes.Add(vm);
				}
			}
			// Flushes the last open group, since no later section would add it.
			if (currentSection != null)
				nodes.Add(currentSection);
			epvm.Nodes = nodes;

			return epvm;
		}

		public static List<TextExampleViewModel> Adapt(IEnumerable<TextExample> examples)
		{
			List<TextExampleViewModel> vms = new List<TextExampleViewModel>();
			TextExampleViewModel te;
			foreach (TextExample e in examples)
			{
				te = Adapt(e);
				if (te != null)
					vms.Add(te);
			}
			return vms;
		}

		public static RootSectionLinkViewModel Adapt(RootSectionLink link)
		{
			RootSectionLinkViewModel rsvm = new RootSectionLinkViewModel();
			rsvm.Text = link.Text;
			rsvm.Link = link.Link;
			rsvm.ImageSource = link.ImageSource;

			TextExampleViewModel te;
			foreach (ExampleNode node in link.Nodes)
			{
				te = Adapt(node);
				if (te != null)
					rsvm.Nodes.Add(te);
			}

			return rsvm;
		}

		public static SectionLinkViewModel Adapt(SectionLink link)
		{
			SectionLinkViewModel slvm = new SectionLinkViewModel();
			slvm.Text = link.Text;
			slvm.Link = link.Link;

			TextExampleViewModel te;
			foreach (ExampleNode node in link.Nodes)
			{
				te = Adapt(node);
				if (te != null)
					slvm.Nodes.Add(te);
			}

			return slvm;
		}

		public static SectionViewModel Adapt(Section section)
		{
			SectionViewModel svm = new SectionViewModel();
			svm.Text = section.Text;

			TextExampleViewModel te;
			foreach (ExampleNode node in section.Nodes)
			{
				te = Adapt(node);
				if (te != null)
					svm.Nodes.Add(te);
			}

			return svm;
		}

		public static CaptionViewModel Adapt(Caption cap)
		{
			return new CaptionViewModel() { 
				Text = cap.Text 
			};
		}

		public static InputViewModel Adapt(Input input)
		{
			return new InputViewModel()
			{
				Text = input.Text
			};
		}

		/// <summary>
		/// The first matching type test wins. Any other node type yields null, which every caller
		/// here skips.
		/// </summary>
		public static TextExampleViewModel Adapt(ExampleNode node)
		{
			if(node is RootSectionLink)
				return Adapt(node as RootSectionLink);
			else if(node is SectionLink)
				return Adapt(node as SectionLink);
			else if(node is Section)
				return Adapt(node as Section);
			else if(node is Input)
				return Adapt(node as Input);
			else if(node is Caption)
				return Adapt(node as Caption);
			return null;
		}
	}
}
