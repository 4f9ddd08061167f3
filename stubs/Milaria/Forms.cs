// Stand-in for the maker's Windows Forms library (namespace Milaria.Forms): the base forms,
// controls, presenters and notice types that the project's views build on.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Milaria.Forms
{
    public interface IForm
    {
        void Close();
    }

    /// <summary>How a notice window draws an item.</summary>
    public class NotifyStyle
    {
        public Image Image { get; set; }
        public Color ImageColor { get; set; }
        public Color TitleColor { get; set; }
        public Color DescriptionColor { get; set; }
    }
}
