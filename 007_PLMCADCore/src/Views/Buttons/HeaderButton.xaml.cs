/*
 * User control that receives its HeaderButtonViewModel through the constructor and sets it as
 * DataContext before the XAML is built.
 */
using PLM_CAD.Core.ViewModels.Buttons;
using System.Windows.Controls;

namespace PLM_CAD.Core.Views.Buttons
{
	public partial class HeaderButton : UserControl
	{
		public HeaderButton(HeaderButtonViewModel viewModel)
		{
			this.DataContext = viewModel;

			InitializeComponent();
		}
	}
}
