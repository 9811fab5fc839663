/*
 * Reshapes a deserialized example page. Flat section markers become Section or SectionLink
 * objects, and on normal pages the nodes that follow a marker are moved under that section.
 * Calling SetRootPage before Process switches to root mode. In root mode links become
 * RootSectionLink objects with image paths, and other nodes stay top-level. Process changes and
 * returns the same page instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyvaLor.Examples;

namespace CyvaLor.Deserialization
{
    public class DeserializedExampleAdapter : IDeserializedAdapter<ExamplePage>
    {
        protected bool IsRootPage { get; set; }
        protected string RootImagePath { get; set; }
        protected string RootImageSuffix { get; set; }
        public DeserializedExampleAdapter()
        {
            IsRootPage = false;
            RootImagePath = null;
        }

        /// <summary>
        /// Sets root mode, with the image suffix defaulting to ".png". Example: path "Assets/Roots"
        /// and link "colors" give the image "Assets/Roots/colors.png".
        /// </summary>
        public void SetRootPage(string rootImagePath, string rootImageSuffix=null)
        {
            IsRootPage = true;
            RootImagePath = rootImagePath;
            if (!String.IsNullOrEmpty(rootImageSuffix))
            {
                RootImageSuffix = rootImageSuffix;
            }
            else
            {
                RootImageSuffix = ".png";
            }
        }

        public ExamplePage Process(ExamplePage example)
        {
            return processSections(example);
        }

        private ExamplePage processSections(ExamplePage incoming)
        {
            ExamplePage ret = incoming;

            var processed = new List<ExampleNode>();

            Section currentSection = null;
            foreach (var node in ret.Examples)
            {
                var ds = node as DeserializedSection;
                if (ds == null)
                {
                    // Nodes before the first section, and every node on a root page, stay at the
                    // top level.
                    if (currentSection != null && !IsRootPage)
                    {
                        currentSection.Nodes.Add(node);
                    }
                    else
                    {
                        processed.Add(node);
                    }
                    continue;
                }

                Section s = null;
                // A marker with text becomes a plain Section using only its first text. A marker
                // without text must carry a Link, which becomes the section link.
                if (ds.Texts.Count > 0)
                {
                    var str = ds.Texts.FirstOrDefault();
                    s = new Section();
                    s.Text = str;
                }
                else
                {
                    SectionLink sl = null;
                    if (IsRootPage)
                    {
                        sl = new RootSectionLink();
                    }
                    else
                    {
                        sl = new SectionLink();
                    }
                    var link = ds.Link;
                    sl.Link = link.Link;
                    sl.Text = link.Text;
                    s = sl;

                    if (IsRootPage)
                    {
                        (sl as RootSectionLink).ImageSource = this.RootImagePath + "/" + sl.Link + this.RootImageSuffix;
                    }
                }

                if (s != null)
                {
                    processed.Add(s);
                    currentSection = s;
                }
            }
            // Nodes moved into sections no longer appear in the top-level list.
            ret.Examples = processed;

            return ret;
        }
    }
}
