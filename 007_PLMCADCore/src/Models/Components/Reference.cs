/*
 * Reference model with name, id, document type and revision, plus a factory for placeholder
 * instances.
 */
using System;

namespace PLM_CAD.Core.Models.Components
{
    public class Reference : IReference
    {
        /// <summary>
        /// One shared generator, so successive CreateDummy calls draw from one sequence.
        /// </summary>
        private static System.Random RNG = new Random();

        public string Name { get; set; }
        public string id { get; set; }
        public string DocType { get; set; }

        public string Rev { get; set; }

        public static IReference CreateDummy()
        {
            // Rev is a random whole number from 1 to 499, since Next excludes its upper bound; id
            // is left null.
            return new Reference
            {
                DocType = "SLDPRT",
                Name = "Reference file",
                Rev = RNG.Next(1, 500).ToString()
            };
        }

        private static T RandomEnum<T>()
        {
            Type type = typeof(T);
            var enumValues = Enum.GetValues(type);

            lock (RNG)
            {
                return (T)Convert.ChangeType(enumValues.GetValue(RNG.Next(enumValues.Length)), type);
            }
        }
    }
}
