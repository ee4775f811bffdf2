/*
 * Reads the password of a PasswordBox. Without a ControlTemplate it hands back the password and
 * clears the box, or returns an empty string for blank or whitespace input; with a template the
 * password is returned and left in the box.
 */
using System.Windows.Controls;

namespace PLM_CAD.Core.Helpers
{
    public static class Extension
    {
        public static string GetPasswordFromPlaceHolderPasswordBox(this PasswordBox box)
        {
            var template = box.Template as ControlTemplate;
            if (template == null)
            {
                if (!string.IsNullOrWhiteSpace(box.Password))
                {
                    var ret = box.Password;
                    box.Password = string.Empty;

                    return ret;
                }
                else
                {
                    return string.Empty;
                }
            }

            template.FindName("TextBoxHost", box);

            return box.Password;
        }
    }
}
