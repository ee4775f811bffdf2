/*
 * Copies a family category's name and category from the GraphQL type and builds a display label
 * from them.
 */
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.Models.Components
{
    public class FamilyCategory
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string DisplayName { get; set; }

        public FamilyCategory(GraphQLCodeGen.Types.FamilyCategory familyCategory, int familyCounterLength)
        {
            Name = familyCategory.name;
            this.Category = familyCategory.category;
            // Example: category "AB", familyCounterLength 3 and name "Bolt" give "ABXXX: Bolt"; a
            // null category gives "XXX: Bolt", and a length of zero or less adds no X.
            this.DisplayName = familyCategory.category ?? "";

            for (int i = 0; i < familyCounterLength; i++)
            {
                this.DisplayName += "X";
            }


            this.DisplayName += ": " + familyCategory.name;
        }
    }
}
