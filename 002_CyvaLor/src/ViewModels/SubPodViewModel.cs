/*
 * Holds one subpod's content for binding: its text forms (plaintext, Mathematica input and output,
 * MathML), a Cell, its images with an image map, and a StatesViewModel. Every setter goes through
 * the base class's SetBackingFieldAndNotify, so replacing a whole collection or StatesViewModel
 * takes the same path as setting a string. Changes made inside Images are reported only by the
 * ObservableCollection itself.
 */
using System.Collections.ObjectModel;
using CyvaLor.Components.Pods;
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// One result of a pod: its text forms, images, image map and states.
    /// </summary>
    public class SubPodViewModel : ObservableObject
    {
        private string _podID;
        public string PodID
        {
            get { return _podID; }
            set { SetBackingFieldAndNotify(ref _podID, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetBackingFieldAndNotify(ref _title, value); }
        }

        private string _plaintext;
        public string Plaintext
        {
            get { return _plaintext; }
            set { SetBackingFieldAndNotify(ref _plaintext, value); }
        }

        private string _mathematicaInput;
        public string MathematicaInput
        {
            get { return _mathematicaInput; }
            set { SetBackingFieldAndNotify(ref _mathematicaInput, value); }
        }

        private string _mathematicaOutput;
        public string MathematicaOutput
        {
            get { return _mathematicaOutput; }
            set { SetBackingFieldAndNotify(ref _mathematicaOutput, value); }
        }

        private string _mathML;
        public string MathML
        {
            get { return _mathML; }
            set { SetBackingFieldAndNotify(ref _mathML, value); }
        }

        private Cell _cell;
        public Cell Cell
        {
            get { return _cell; }
            set { SetBackingFieldAndNotify(ref _cell, value); }
        }

        private StatesViewModel _states;
        public StatesViewModel States
        {
            get { return _states; }
            set { SetBackingFieldAndNotify(ref _states, value); }
        }

        /// <summary>
        /// Images is the only member that starts with a value: an empty collection, so a subpod
        /// without images can be enumerated before any setter runs. Every other reference, States
        /// and ImageMap included, starts as null, so readers must allow for null there.
        /// </summary>
        private ObservableCollection<ImageViewModel> _images = new ObservableCollection<ImageViewModel>();
        public ObservableCollection<ImageViewModel> Images
        {
            get { return _images; }
            set { SetBackingFieldAndNotify(ref _images, value); }
        }

        private ImageMapViewModel _imageMap;
        public ImageMapViewModel ImageMap
        {
            get { return _imageMap; }
            set { SetBackingFieldAndNotify(ref _imageMap, value); }
        }
    }
}
