using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using System;

namespace PLM_CAD.Core.Models.CustomProperties
{
    /// <summary>
    /// this will resolve the name of a custom property to it's respective mapping first
    /// if no mapping is found in companysettings, 
    /// then use the default name property to see if we can match one based on that
    /// </summary>
    public class CustomPropertiesManager : ICustomPropertiesManager
    {
        public ICompanySettings _companySettings { get; }

        public CustomPropertiesManager(ICompanySettings companySettings)
        {
            _companySettings = companySettings;
        }

        /// <summary>
        /// Returns the field a document property name stands for, or null when there is none or
        /// when that field is already written through a company mapping.
        /// </summary>
        public CustomPropertyField? ResolvePropertyField(string propertyName)
        {
            // first see if we have a custom mapping for the passed in property name
            CustomPropertyField? propertyMapping = _companySettings.GetCustomPropertyField(propertyName);
            
            // A company mapping wins over the built-in names, so a company can point any property
            // name at a field.
            if (propertyMapping == null)
            {
                // if we didnt find a mapping for the passed in property name, see if we can match with a default name
                propertyMapping = GetCustomPropertyFieldByDefaultName(propertyName);

                // now that we have a propertyMapping, 
                // check to see if the company has a existing mapping 
                // for the mapped out field of the default name
                // if they do, then we should NOT write to these custom properties, because it will get
                // reverted on next save on company mapping to section
                if (propertyMapping != null)
                {
                    var mappedToProperty = _companySettings.GetMappedPropertyName(propertyMapping.Value);
                    // Writing under the default name here would be overwritten on the next save by
                    // the company's mapped property, so the field is reported as unmapped. For
                    // example, "CynoviaCPN" resolves to Cpn, but if the company maps Cpn to "PartNo",
                    // this returns null.
                    if (mappedToProperty != null && !string.IsNullOrEmpty(mappedToProperty))
                    {
                        // null because this property is already mapped out and handled
                        return null;
                    }
                }
            }


            // will be null if no mapping was found
            return propertyMapping;
        }

        /// <summary>
        /// check for a propertyfield mapping in companysettings first
        /// then check for a default property name if not
        /// </summary>
        public string GetResolvedPropertyName(CustomPropertyField propertyType)
        {
            // A mapped name that is null falls back to the built-in name; an empty mapped name is
            // returned as is, unlike the check in ResolvePropertyField, which treats empty as
            // unmapped.
            return _companySettings.GetMappedPropertyName(propertyType)
                ?? GetDefaultPropertyName(propertyType);
        }


        /// <summary>
        /// These names must stay consistent with the lookup in GetCustomPropertyFieldByDefaultName,
        /// so that a name written here resolves back to the same field when read.
        /// </summary>
        private string GetDefaultPropertyName(CustomPropertyField propertyType)
        {
            switch (propertyType)
            {
                case CustomPropertyField.Category:
                    return "Category";
                case CustomPropertyField.CenterOfMassX:
                    return "Center Of Mass X";
                case CustomPropertyField.CenterOfMassY:
                    return "Center Of Mass Y";
                case CustomPropertyField.CenterOfMassZ:
                    return "Center Of Mass Z";
                case CustomPropertyField.ChangeText:
                    return "ChangeText";
                case CustomPropertyField.Cpn:
                    return "CynoviaCPN";
                case CustomPropertyField.Description:
                    return "Description";
                case CustomPropertyField.Distributor:
                    return "CynoviaDistributor";
                case CustomPropertyField.Dpn:
                    return "CynoviaDPN";
                case CustomPropertyField.EcoAuthor:
                    return "CynoviaECOAuthor";
                case CustomPropertyField.EcoApprovalDate:
                    return "CynoviaECOApprovalDate";
                case CustomPropertyField.EcoNumber:
                    return "CynoviaECO#";
                case CustomPropertyField.EcoApprovers:
                    return "CynoviaECO Approvers";
                case CustomPropertyField.Eid:
                    return "CynoviaEID";
                case CustomPropertyField.Family:
                    return "CynoviaFamily";
                case CustomPropertyField.Finish:
                    return "Finish";
                case CustomPropertyField.Id:
                    return "CynoviaID";
                case CustomPropertyField.LastRevision:
                    return "CynoviaLatestRevisionID";
                case CustomPropertyField.Manufacturer:
                    return "CynoviaManufacturer";
                case CustomPropertyField.Mass:
                    return "Mass";
                case CustomPropertyField.Material:
                    return "Material";
                case CustomPropertyField.Mpn:
                    return "CynoviaMPN";
                case CustomPropertyField.Name:
                    return "CynoviaName";
                case CustomPropertyField.Procurement:
                    return "Procurement";
                case CustomPropertyField.Revision:
                    return "CynoviaRevision";
                case CustomPropertyField.Status:
                    return "CynoviaStatus";
                case CustomPropertyField.SurfaceArea:
                    return "Surface Area";
                case CustomPropertyField.UofM:
                    return "UNIT_OF_MEASURE";
                case CustomPropertyField.UofMQty:
                    return "UofMQty";
                case CustomPropertyField.Volume:
                    return "Volume";
                case CustomPropertyField.WorkflowState:
                    return "WorkflowState";
                case CustomPropertyField.PLMPN:
                    return "PLMPN";
            }
            // A field with no built-in name yields null, which GetResolvedPropertyName passes on
            // to its caller.
            return null;
        }


        /// <summary>
        /// Matching ignores case: "DUROCPN", "CynoviaCPN" and "cpn" all give Cpn. A null property name
        /// throws.
        /// </summary>
        private CustomPropertyField? GetCustomPropertyFieldByDefaultName(string propertyName)
        {
            // Each field accepts its built-in name in lower case with "cynovia" dropped, along with
            // a short or prefixed alias; a new field needs a case here as well as a name in
            // GetDefaultPropertyName.
            switch (propertyName.ToLowerInvariant().Replace("cynovia", string.Empty))
            {
                case "changetext":
                    return CustomPropertyField.ChangeText;
                case "durocategory":
                case "category":
                    return CustomPropertyField.Category;
                case "center of mass x":
                case "sw-centerofmassx":
                    return CustomPropertyField.CenterOfMassX;
                case "center of mass y":
                case "sw-centerofmassy":
                    return CustomPropertyField.CenterOfMassY;
                case "center of mass z":
                case "sw-centerofmassz":
                    return CustomPropertyField.CenterOfMassZ;
                case "cpn":
                case "durocpn":
                    return CustomPropertyField.Cpn;
                case "description":
                    return CustomPropertyField.Description;
                case "distributor":
                case "durodistributor":
                    return CustomPropertyField.Distributor;
                case "dpn":
                case "durodpn":
                    return CustomPropertyField.Dpn;
                case "ecoauthor":
                case "duroecoauthor":
                    return CustomPropertyField.EcoAuthor;
                case "ecoapprovaldate":
                case "duroecoapprovaldate":
                    return CustomPropertyField.EcoApprovalDate;
                case "duroeco#":
                case "eco#":
                    return CustomPropertyField.EcoNumber;
                case "eco approvers":
                    return CustomPropertyField.EcoApprovers;
                case "eid":
                case "duroeid":
                    return CustomPropertyField.Eid;
                case "durofamily":
                case "family":
                    return CustomPropertyField.Family;
                case "finish":
                    return CustomPropertyField.Finish;
                case "duroid":
                case "id":
                    return CustomPropertyField.Id;
                // The built-in name for LastRevision is "CynoviaLatestRevisionID", so both that and
                // the unprefixed form are accepted here.
                case "latestrevisionid":
                case "durolatestrevisionid":
                    return CustomPropertyField.LastRevision;
                case "manufacturer":
                case "duromanufacturer":
                    return CustomPropertyField.Manufacturer;
                case "mass":
                    return CustomPropertyField.Mass;
                case "material":
                    return CustomPropertyField.Material;
                case "mpn":
                case "durompn":
                    return CustomPropertyField.Mpn;
                case "duroname":
                case "name":
                    return CustomPropertyField.Name;
                case "procurement":
                    return CustomPropertyField.Procurement;
                case "durorevision":
                case "revision":
                    return CustomPropertyField.Revision;
                case "durostatus":
                case "status":
                    return CustomPropertyField.Status;
                case "surface area":
                    return CustomPropertyField.SurfaceArea;
                // Unit of measure has only its upper-case built-in name, so "uofm" alone is not
                // recognised.
                case "unit_of_measure":
                    return CustomPropertyField.UofM;
                case "uofmqty":
                    return CustomPropertyField.UofMQty;
                case "volume":
                    return CustomPropertyField.Volume;
                case "workflowstate":
                    return CustomPropertyField.WorkflowState;
                case "plmpn":
                    return CustomPropertyField.PLMPN;
            }

            // Unknown names give null, which lets ResolvePropertyField report no mapping.
            return null;
        }
    }
}
