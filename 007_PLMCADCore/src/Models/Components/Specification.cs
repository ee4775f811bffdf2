/*
 * Bindable model of one specification property, filled from a GraphQL Spec through Initialize or
 * left blank for manual or random filling. Each setter goes through SetProperty, which raises
 * PropertyChanged only when the new value differs.
 */
using GraphQLCodeGen.Types;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Models.Components
{
    public class Specification : BindableBase, ISpecification
    {
        private List<string> allowedValues = new List<string>();
        private bool isCustomProp, isDropDown;
        private string id = string.Empty, value = "";
        private bool required;
        private string name;

        public List<string> AllowedValues { get => allowedValues; set => SetProperty(ref allowedValues, value); }
        public string Id { get => id; set => SetProperty(ref id, value); }
        public bool IsCustomProp { get => isCustomProp; set => SetProperty(ref isCustomProp, value); }
        public bool IsDropDown { get => isDropDown;  set => SetProperty(ref isDropDown, value); }
        public bool IsRequired { get => required; set => SetProperty(ref required, value); }

        public string Name { get => name; set => SetProperty(ref name, value); }
        /// <summary>
        /// this.value names the field, since the setter's implicit parameter value hides it.
        /// </summary>
        public string Value { get => value; set => SetProperty(ref this.value, value); }

        public Specification(Spec spec)
        {
            Initialize(spec);
        }

        public Specification()
        {
        }

        public void Initialize(Spec spec)
        {
            // Missing nullable flags, here and for IsDropDown, count as false.
            IsRequired = spec.isRequired.GetValueOrDefault();
            Name = spec.name;
            // The Spec's list is assigned by reference, so later changes to it show here.
            AllowedValues = spec.allowedValues;
            Id = spec.id;
            IsDropDown = spec.isDropDown.GetValueOrDefault();
            // IsCustomProp is true only when the spec's name is one of the managed custom property
            // names.
            isCustomProp = CynoviaCustomProperties.ManagedCustomProperties.Contains(spec.name);
        }

        public static ISpecification Random()
        {
            // Next(0, 9) yields 0 to 8, so names run from Property 00 to Property 88.
            Random random = new Random();
            return new Specification
            {
                Name = string.Format("Property {0}{1}", random.Next(0, 9), random.Next(0, 9)),
                Value = string.Format("Value {0}{1}", random.Next(0, 9), random.Next(0, 9))
            };
        }
    }
}
