// TEMPORARY placeholder for branch query: ViewModels/ViewModelFactory.cs holds the real IgnoreCopyAttribute; delete this file once that file compiles.
using System;

namespace CyvaLor.ViewModels
{
    public static class ViewModelFactory
    {
        [AttributeUsage(AttributeTargets.Property)]
        public class IgnoreCopyAttribute : Attribute
        {
        }
    }
}
