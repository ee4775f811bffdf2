/*
 * Maps the four statuses DESIGN, PROTOTYPE, PRODUCTION and OBSOLETE between Status, the generated
 * DesignStatus, StatusInput and StatusEnum types, and upper-case strings. Each conversion has one
 * case per status and throws ArgumentOutOfRangeException for anything else, so a status added to
 * any of these types fails here at runtime until it gets its own case.
 */
using System;
using GraphQLCodeGen.GatewayTypes;
using GraphQLCodeGen.Types;
using Enum = System.Enum;

namespace PLM_CAD.Core.Enum_e
{
  public static class StatusExtensionMethods
  {

    public static Status ToCynoviaStatus(this DesignStatus? graphQlStatus)
    {
      // Without braces the if guards only the switch; a null status, or a value with no case,
      // skips it and reaches the throw below.
      if (graphQlStatus != null)
        switch (graphQlStatus.Value)
        {
          case DesignStatus.DESIGN:
            return Status.DESIGN;
          case DesignStatus.PROTOTYPE:
            return Status.PROTOTYPE;
          case DesignStatus.PRODUCTION:
            return Status.PRODUCTION;
          case DesignStatus.OBSOLETE:
            return Status.OBSOLETE;
        }

      throw new ArgumentOutOfRangeException();
    }

    public static Status ToCynoviaStatus(this string status)
    {
      // Matching is case-insensitive: "Production" becomes "PRODUCTION" and maps to
      // Status.PRODUCTION; a null string throws NullReferenceException from the ToUpperInvariant
      // call.
      switch (status.ToUpperInvariant())
      {
        case "DESIGN":
          return Status.DESIGN;
        case "PROTOTYPE":
          return Status.PROTOTYPE;
        case "PRODUCTION":
          return Status.PRODUCTION;
        case "OBSOLETE":
          return Status.OBSOLETE;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public static DesignStatus ToDesignStatus(this Status status)
    {
      switch (status)
      {
        case Status.DESIGN:
          return DesignStatus.DESIGN;

        case Status.PROTOTYPE:
          return DesignStatus.PROTOTYPE;

        case Status.PRODUCTION:
          return DesignStatus.PRODUCTION;

        case Status.OBSOLETE:
          return DesignStatus.OBSOLETE;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets the enum value as a string in present-tense (reflecting the cynovia status)
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>
    public static string ToString(this Status status)
    {
      // Each text equals its member name, so passing the result to the string ToCynoviaStatus
      // gives back the same Status.
      switch (status)
      {
        case Status.DESIGN:
          return "DESIGN";

        case Status.PROTOTYPE:
          return "PROTOTYPE";

        case Status.PRODUCTION:
          return "PRODUCTION";

        case Status.OBSOLETE:
          return "OBSOLETE";

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public static StatusInput ToStatusInput(this Status status)
    {
      // StatusInput and StatusEnum get the same four-way mapping as DesignStatus above, name for
      // name.
      switch (status)
      {
        case Status.DESIGN:
          return StatusInput.DESIGN;
        case Status.PROTOTYPE:
          return StatusInput.PROTOTYPE;
        case Status.PRODUCTION:
          return StatusInput.PRODUCTION;
        case Status.OBSOLETE:
          return StatusInput.OBSOLETE;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public static StatusEnum ToStatusEnum(this Status status)
    {
      switch (status)
      {
        case Status.DESIGN:
          return StatusEnum.DESIGN;
        case Status.PROTOTYPE:
          return StatusEnum.PROTOTYPE;
        case Status.PRODUCTION:
          return StatusEnum.PRODUCTION;
        case Status.OBSOLETE:
          return StatusEnum.OBSOLETE;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
