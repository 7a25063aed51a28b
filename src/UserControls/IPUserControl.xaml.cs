/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace IxtaDex.UserControls
{
    public partial class IPUserControl : UserControl
    {
        public IPUserControl()
        {
            InitializeComponent();
        }
    }
}
