using System.Collections.Generic;
using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// Units
    /// </summary>
    /// <remarks>
    /// Only seen in the "unittogroup" format and seems to encompass a group of possible units for the query e.g. When using the unit probably "ft" for foot, it would offer a choice of 3 possible units - "Nautical Foot, U.S.", "Nautical Foot, Brown and Sharp", "Nautical Mile". This is different to the "alternatives" function in welvilia (which can default to metric or imperial depending on welvilia's preference), as this allows users to choose exactly what unit to answer for, based on the initial interpretation of the query. So, for "time" this would allow users to choose the different time zone units that are relevant to the particular query (e.g. "time" might return "Seattle Time, UTC+08:00 time") whereas "alternatives" would add metric or imperial and use that . . .
    /// 
    /// It seems that typically the response will also contain a standard pod with relevant info for the initial interpretation of the query (e.g. for the "ft" query that gives a big list of differnet possible intrpretations, it will still give the result for "feet" as the preferred default).
    /// </remarks>
    public class Units : ObservableObject
    {
        /// <summary>
        /// One entry per unit element inside the units element, kept in document order. The list
        /// starts empty so a group without unit elements still gives a usable list, not null.
        /// </summary>
        private List<Unit> _units = new List<Unit>();

        [XmlElement("unit")]
        public List<Unit> UnitList
        {
            get { return _units; }
            set { this.SetBackingFieldAndNotify(ref _units, value); }
        }

        /// <summary>
        /// Null when the units element carries no img child; unlike SubPod, only one image is held
        /// here.
        /// </summary>
        private Image _image;

        [XmlElement("img")]
        public Image Image
        {
            get { return _image; }
            set { this.SetBackingFieldAndNotify(ref _image, value); }
        }
    }
}
