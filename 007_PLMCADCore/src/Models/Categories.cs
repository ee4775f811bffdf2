/*
 * Builds category lists for the company from server categories, keeping only those tagged MCAD,
 * and looks up a category by name. Initialize must run before GetCategoryFromName, because the
 * lookup reads MCADList, which is null until Initialize sets it.
 */
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Category = PLM_CAD.Core.Models.Components.Category;

namespace PLM_CAD.Core.Models
{
    public class Categories : ICategories
    {
        protected ILogger logger = LogManager.GetCurrentClassLogger();

        public List<Category> List { get; set; }
        public List<Category> AssemblyList { get; set; }
        public List<Category> PartList { get; set; }
        public List<Category> MCADList { get; set; }
        public Category DropDownSelectionItem { get; set; }

        public void Initialize(List<GraphQLCodeGen.Types.Category> categories, ICompanySettings companySettings)
        {
            try
            {
                // Each call replaces all four lists, so a second Initialize discards earlier
                // contents instead of appending.
                this.List = new List<Category>();
                this.AssemblyList = new List<Category>();
                this.PartList = new List<Category>();
                this.MCADList = new List<Category>();

                // When name ordering is off, the input is sorted by code, so codes "B", "A" become
                // "A", "B". Otherwise the incoming order is kept.
                if (companySettings.ShouldOrderCategoriesByName is false)
                {
                    categories = categories.OrderBy(c => c.code).ToList();
                }

                foreach (var category in categories)
                {
                    if (category.tags.Any(t => t == CategoryTag.MCAD) is false)
                    {
                        continue;
                    }

                    var dynamicCategory = new Category(category, companySettings);

                    // Only part-eligible categories go into PartList, while List, AssemblyList and
                    // MCADList receive every MCAD-tagged category.
                    if (dynamicCategory.IsAllowedInPart || dynamicCategory.Type == "MECHANICAL" || dynamicCategory.Type == "ELECTRICAL")
                    {
                        this.PartList.Add(dynamicCategory);
                    }

                    this.List.Add(dynamicCategory);
                    this.AssemblyList.Add(dynamicCategory);

                    this.MCADList.Add(dynamicCategory);
                }

            }
            catch (Exception ex)
            {
                // A failure leaves the lists partly filled with whatever was added before the
                // exception.
                this.logger.Error("Exception During Category Initialization, Message: " + ex.Message + " \n Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Used for the Properties Auto Fill Category ComboBox
        /// </summary>
        public Category GetCategoryFromName(string name, bool showWarning = true)
        {
            Category category = null;
            if (string.IsNullOrEmpty(name) is false)
            {
                // Both sides are upper-cased, so "bolt" matches a category named "Bolt". A null or
                // empty name skips the lookup and yields null.
                var upperName = name.ToUpper();
                category = this.MCADList.FirstOrDefault(c => c.Name.ToUpper() == upperName);
            }

            // The single & evaluates both operands. A miss with showWarning true logs the error
            // and shows a blocking warning that lists every supported name.
            if (category == null&showWarning)
            {
                var errorStatement = $"{name} is not a supported Cynovia Category and will not be saved.\r\nThe supported Categories are:\r\n" + string.Join(" , ", this.MCADList.Select(c => c.Name));
                this.logger.Error(errorStatement);
                MessageBox.Show(errorStatement, "Category Warning", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.DefaultDesktopOnly);
            }

            return category;
        }

    }
}
