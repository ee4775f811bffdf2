using System;
using System.ComponentModel;
using System.Globalization;
using PLM_CAD.Core.Helpers;

namespace PLM_CAD.Core.Infrastructure.Extensions
{
  /// <summary>
  /// Shows an enum value as the text of its Description attribute instead of its member name.
  /// </summary>
  public class EnumDescriptionTypeConverter : EnumConverter
  {
    public EnumDescriptionTypeConverter(Type type) : base(type) { }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is Enum enumValue)
      {
        return enumValue.GetDescription();
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
