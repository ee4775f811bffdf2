/*
 * Decides whether a status option is enabled by looking the status up in the StatusEnabled table.
 * The table comes from whichever of two status modal view models is bound as the second value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.ViewModels;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using PLM_CAD.Core.ViewModels.ReleaseModal;

namespace PLM_CAD.Core.WPF.Converters
{
    public class StatusToEnabledMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] is Status status)
            {
                var viewModel = values[1] as UpdateStatusModalViewModel;
                if (viewModel != null)
                {
                    // ContainsKey guards the indexer, so a status missing from the table reads as
                    // disabled instead of throwing.
                    return viewModel.StatusEnabled.ContainsKey(status) && viewModel.StatusEnabled[status];
                }
            }

            if (values[0] is Status releaseModelStatus)
            {
                var viewModel = values[1] as ReleaseUpdateStatusModalViewModel;
                if (viewModel != null)
                {
                    return viewModel.StatusEnabled.ContainsKey(releaseModelStatus) && viewModel.StatusEnabled[releaseModelStatus];
                }
            }

            // Reached when the first value is not a Status or the second is neither view model
            // type.
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
