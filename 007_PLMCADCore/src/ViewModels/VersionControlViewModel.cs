/*
 * Derives from ViewModelBase and exposes a settable MainViewModel property; it declares no other
 * members.
 */
using PLM_CAD.Core.Models;
using Prism.Commands;
using Prism.Events;
using System.Windows;

namespace PLM_CAD.Core.ViewModels
{
    public class VersionControlViewModel : ViewModelBase
    {
        public MainViewModel MainViewModel { get; set; }
        public VersionControlViewModel(MainViewModel mainViewModel)
        {
        }
    }
}
